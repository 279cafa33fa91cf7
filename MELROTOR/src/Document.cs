/*
 * Holds the program-wide state in static fields and moves it to and from Settings.txt beside the
 * executable. ReadLang is separate from Read so the language can be loaded before anything else.
 * Read and Save both go through frmWorkSpace.Instance.mapViewer1, so that form must be reachable
 * when they run. Save copies the open project's path into lastProject before rewriting every key,
 * and ReadLastProject reopens that path on the next start. The time-zone offset drives the
 * GPS-to-local time conversions, and lang picks both the UI and data-format cultures.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using PostProcess;
using NetAdjust;
using QUADATIA.CoordLib;
using Graphic;

namespace MELROTOR
{
    /// <summary>
    /// Document.lang的取值
    /// </summary>
    public static class Doc_Language
    {
        /// <summary>
        /// The values double as indexes into uiCultures, so a new language needs a culture entry at
        /// the same position.
        /// </summary>
        public const int Chinese = 0, English = 1, Russian = 2, Portuguese = 3, Spanish = 4;
    }

    /// <summary>
    /// 程序的全局状态：当前工程与平差，语言、时区、绘图选项，授权与试用。
    /// 设置保存在程序目录的Settings.txt中，每行一个key=value（长度单位的比例与名称以;分隔）。
    /// </summary>
    public static class Document
    {
        /// <summary>当前工程，null表示没有打开工程</summary>
        public static PostProjectDoc ProcessMain;
        /// <summary>当前工程的控制点与网平差</summary>
        public static NetAdjustMain AjustMain;

        /// <summary>0中文 1英文 2俄文 3葡萄牙文 4西班牙文</summary>
        public static int lang = Doc_Language.English;
        /// <summary>本版本是海外版</summary>
        public const bool IsAbroad = true;
        /// <summary>试用期内（由基线解算时的Hi.bin检查设置）</summary>
        public static bool IsProbation;
        /// <summary>只由CheckAuthorize设置</summary>
        public static bool IsAuthorized { get; private set; }

        public static bool IsDrawRinexCode;
        public static bool IsDrawRinexComment;
        /// <summary>椭球表（程序目录的Ellipse.csv），Read时读入</summary>
        public static QUADATIATempPar myTempPar = new QUADATIATempPar();
        /// <summary>本地时间与UTC之差</summary>
        public static int tzHour;
        /// <summary>
        /// Added with the same sign as tzHour, so a zone such as UTC-3:30 needs both values
        /// negative.
        /// </summary>
        public static int tzMinute;
        public static string defaultLoadFileDir = "";
        /// <summary>最后打开或保存的工程文件</summary>
        static string lastProject = "";

        /// <summary>
        /// Indexed by lang: 0 gives zh-CN and 4 gives es-AR, so the order must follow Doc_Language.
        /// </summary>
        static readonly string[] uiCultures = { "zh-CN", "en", "ru", "pt", "es-AR" };

        static string ProgramFile(string name)
        {
            // Resolves against the assembly's folder rather than the working directory, so the
            // settings file and the ellipse table are found however the program is started.
            return Path.Combine(Path.GetDirectoryName(typeof(Document).Assembly.Location), name);
        }

        static Dictionary<string, string> ReadSettings()
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            if (File.Exists(ProgramFile("Settings.txt")))
            {
                foreach (string line in File.ReadAllLines(ProgramFile("Settings.txt")))
                {
                    // Splits only at the first '=', so a value such as a path may itself contain
                    // '='. Lines without '=' are skipped, and a repeated key keeps its last value.
                    string[] kv = line.Split(new[] { '=' }, 2);
                    if (kv.Length == 2)
                        settings[kv[0].Trim()] = kv[1].Trim();
                }
            }
            return settings;
        }

        /// <summary>界面语言，在设置区域性之前调用</summary>
        public static void ReadLang()
        {
            string value;
            // A missing file or key leaves lang at its English default.
            if (ReadSettings().TryGetValue("Language", out value))
                int.TryParse(value, out lang);
        }

        /// <summary>时区、绘图选项、默认目录、最后的工程，以及椭球表</summary>
        public static void Read()
        {
            Dictionary<string, string> settings = ReadSettings();
            string value;
            // Missing keys leave the current static values untouched, so Read only overrides what
            // the file holds.
            if (settings.TryGetValue("TimeZoneHour", out value))
                int.TryParse(value, out tzHour);
            if (settings.TryGetValue("TimeZoneMinute", out value))
                int.TryParse(value, out tzMinute);
            if (settings.TryGetValue("IsDrawRinexCode", out value))
                bool.TryParse(value, out IsDrawRinexCode);
            if (settings.TryGetValue("IsDrawRinexComment", out value))
                bool.TryParse(value, out IsDrawRinexComment);
            if (settings.TryGetValue("DefaultLoadFileDir", out value))
                defaultLoadFileDir = value;
            if (settings.TryGetValue("LastProject", out value))
                lastProject = value;
            // GridType and UnitType use int.Parse, unlike the TryParse calls above. A malformed
            // value therefore throws out of Read, and the lines after it, including the ellipse
            // table, are not read.
            if (settings.TryGetValue("GridType", out value))
                frmWorkSpace.Instance.mapViewer1.GridType = int.Parse(value);
            if (settings.TryGetValue("UnitType", out value))
                Unit.UnitType = int.Parse(value);
            // Parsed with the invariant culture to match the round-trip R format that Save writes,
            // so ratios survive a change of regional settings; for example 1;0.5 gives {1, 0.5}.
            if (settings.TryGetValue("UnitRatio", out value))
                Unit.UnitRatio = Array.ConvertAll(value.Split(';'), r => double.Parse(r, CultureInfo.InvariantCulture));
            if (settings.TryGetValue("UnitLabel", out value))
                Unit.Unitlable = value.Split(';');
            myTempPar.pEllipser = DatumReader.ReadEllipses(ProgramFile("Ellipse.csv"));
        }

        /// <summary>
        /// 写回全部设置；有工程时它成为最后的工程。主窗口在工程新建、打开、保存和设置之后调用。
        /// </summary>
        public static void Save()
        {
            // With no project open, the previous path is kept.
            if (ProcessMain != null)
                lastProject = ProcessMain.ProInfo.ProExeFullPath;
            // The whole file is rewritten from the current statics, so any key not listed here is
            // dropped.
            File.WriteAllLines(ProgramFile("Settings.txt"), new[] {
                "Language=" + lang,
                "TimeZoneHour=" + tzHour,
                "TimeZoneMinute=" + tzMinute,
                "IsDrawRinexCode=" + IsDrawRinexCode,
                "IsDrawRinexComment=" + IsDrawRinexComment,
                "DefaultLoadFileDir=" + defaultLoadFileDir,
                "LastProject=" + lastProject,
                "GridType=" + frmWorkSpace.Instance.mapViewer1.GridType,
                "UnitType=" + Unit.UnitType,
                "UnitRatio=" + string.Join(";", Array.ConvertAll(Unit.UnitRatio, r => r.ToString("R", CultureInfo.InvariantCulture))),
                "UnitLabel=" + string.Join(";", Unit.Unitlable) });
        }

        /// <summary>打开最后的工程；文件不在或打不开时不打开工程</summary>
        public static void ReadLastProject()
        {
            if (lastProject == "" || !File.Exists(lastProject))
                return;
            try
            {
                ProcessMain = PostProjectDoc.OpenProject(lastProject);
            }
            catch (Exception)
            {
                // Any exception from OpenProject is swallowed and leaves no current project.
                ProcessMain = null;
            }
        }

        /// <summary>
        /// 海外版的授权检查。本版本没有授权来源，总是拒绝：IsAuthorized保持false，只有试用期（Hi.bin）能打开完整解算。
        /// </summary>
        public static void CheckAuthorize()
        {
            IsAuthorized = false;
        }

        /// <summary>界面区域性</summary>
        public static string GetUILanguageString()
        {
            // An out-of-range lang, for example 7 from a hand-edited file, falls back to en
            // instead of throwing.
            return lang >= 0 && lang < uiCultures.Length ? uiCultures[lang] : "en";
        }

        /// <summary>数据格式区域性：中文版用中文，其余用英文</summary>
        public static string GetThreadLanguageString()
        {
            return lang == Doc_Language.Chinese ? "zh-CN" : "en";
        }

        /// <summary>UTC（GPS时）转本地时间</summary>
        public static DateTime GetLocalTime(DateTime time)
        {
            // Example: tzHour 8 and tzMinute 0 turn 00:00 GPS time into 08:00. GetSTDUTCTime
            // applies the opposite signs and undoes this exactly.
            return time.AddHours(tzHour).AddMinutes(tzMinute);
        }

        /// <summary>本地时间转UTC（GPS时）</summary>
        public static DateTime GetSTDUTCTime(DateTime time)
        {
            return time.AddHours(-tzHour).AddMinutes(-tzMinute);
        }
    }
}

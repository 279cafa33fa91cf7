/*
 * Holds the program's language setting. Read takes the number after '=' on the first line, and the
 * getters map it to culture names for the interface and for data formatting.
 */
using System;
using System.IO;

namespace Convert2Rinex
{
    /// <summary>
    /// 程序的设置：程序目录的Con2RinexSettings.txt，一行 Language=N（语言代码同MELROTOR：0中文 1英文 2俄文 3葡萄牙文 4西班牙文）
    /// </summary>
    public static class Document
    {
        public static int lang;

        static readonly string[] cultures = { "zh-CN", "en", "ru", "pt", "es-AR" };

        /// <summary>读语言；格式不对时抛出异常，lang不变</summary>
        public static void Read(StreamReader sr)
        {
            string line = sr.ReadLine();
            // With no '=', IndexOf gives -1 and the whole line is parsed. "Language=2" gives 2.
            lang = int.Parse(line.Substring(line.IndexOf('=') + 1));
        }

        /// <summary>界面区域性</summary>
        public static string GetUILanguageString()
        {
            return lang >= 0 && lang < cultures.Length ? cultures[lang] : "en";
        }

        /// <summary>数据格式区域性：中文版用中文，其余用英文</summary>
        public static string GetThreadLanguageString()
        {
            return lang == 0 ? "zh-CN" : "en";
        }

        /// <summary>界面与数据格式共用的区域性（Startup）</summary>
        public static string GetLanguageString()
        {
            return GetUILanguageString();
        }
    }
}

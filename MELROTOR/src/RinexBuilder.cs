/*
 * Writes selected observation epochs as a RINEX 2.11 or 3.02 observation file, and each chosen
 * system's ephemerides as a navigation file of the same version. All options are static fields
 * that must be set before Convert2RinexFile runs. The conversion filters epochs by time and
 * interval, scans them once to find which observation types carry data, writes the header, then
 * writes each epoch's satellite lines. It raises ConvertStepMsg as epochs are written, then hands
 * each system's ephemerides to WriteNav as rows of doubles.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using GPSData;
using PostProcess;

namespace MELROTOR.Code
{
    public delegate void ConStepEvent(object sender, ConStepEventArgs e);

    /// <summary>
    /// Progress payload: CurrentStep is 1-based and TotalSteps is the number of epochs being
    /// written.
    /// </summary>
    public class ConStepEventArgs : EventArgs
    {
        public int CurrentStep, TotalSteps;
        public string StepMsg = "";
    }

    /// <summary>
    /// 把观测文件的历元写成RINEX观测文件（2.11或3.02），星历写成同一版本的导航文件（每个系统一个），存入RnxPath（空时为打开的工程的Rinex目录）。
    /// 选项由frmRinexBuilderOption设置：时段StartTime..EndTime，采样间隔Interval（0为文件原来的间隔），
    /// 系统UsedSys（GPS、GLONASS、北斗、Galileo），是否写信噪比、多普勒与2.11的第三频点，天线高AntHeightType（0参考点，1 L1相位中心）
    /// </summary>
    public static class RinexBuilder
    {
        public static string RnxPath = "";
        /// <summary>转换结果的目录：RnxPath，空时为打开的工程的Rinex目录</summary>
        public static string Folder { get { return RnxPath == "" ? Document.ProcessMain.ProInfo.RinexDirect : RnxPath; } }
        public static DateTime StartTime = new DateTime(1980, 1, 1);
        public static DateTime EndTime = DateTime.Now;
        public static string Version = "3.02";
        public static bool IsWriteSNR = true, IsWriteDOP, IsWriteL3;
        /// <summary>
        /// Index 0 is GPS, 1 GLONASS, 2 BeiDou and 3 Galileo, and a value of 1 selects the system.
        /// Galileo appears only in navigation output, because Sats yields only G, R and C.
        /// </summary>
        public static int[] UsedSys = { 1, 1, 1, 1 };
        public static int Interval;
        public static int AntHeightType;
        public static event ConStepEvent ConvertStepMsg;

        /// <summary>
        /// Numbers use the invariant culture so decimals always print with '.', whatever the
        /// machine's locale.
        /// </summary>
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        const string HeadTime = "{0,6}{1,6}{2,6}{3,6}{4,6}{5,13:0.0000000}     GPS";
        // 观测值依次为GPSData的C1 P1 P2 P5 L1 L2 L5 D1 D2 D5 S1 S2 S5（同RinexReader）；2.11的类型与3.02各系统的代码，空为不写
        static readonly string[] Types2 = { "C1", "P1", "P2", "C5", "L1", "L2", "L5", "D1", "D2", "D5", "S1", "S2", "S5" };
        /// <summary>
        /// Keys cover only the systems Sats can yield, so Types3[letter] is always found in the
        /// observation path.
        /// </summary>
        static readonly Dictionary<char, string[]> Types3 = new Dictionary<char, string[]>
        {
            { 'G', new[] { "C1C", "C1W", "C2W", "C5Q", "L1C", "L2W", "L5Q", "D1C", "D2W", "D5Q", "S1C", "S2W", "S5Q" } },
            { 'R', new[] { "C1C", "C1P", "C2P", "", "L1C", "L2P", "", "D1C", "D2P", "", "S1C", "S2P", "" } },
            { 'C', new[] { "C1I", "", "C7I", "C6I", "L1I", "L7I", "L6I", "D1I", "D7I", "D6I", "S1I", "S7I", "S6I" } },
        };

        /// <summary>
        /// Reading the observation through dynamic lets the GPS, GLONASS and BeiDou observation
        /// types share one mapping by member name. The array order must match the indices of Types2
        /// and Types3.
        /// </summary>
        static Tuple<char, int, double[]> Sat(char sys, dynamic o)
        {
            return Tuple.Create(sys, (int)o.Prn, new double[] { o.C1, o.P1, o.P2, o.P5, o.L1, o.L2, o.L5, o.D1, o.D2, o.D5, o.S1, o.S2, o.S5 });
        }

        /// <summary>一个历元中所选系统的卫星：系统字母、PRN与观测值</summary>
        static IEnumerable<Tuple<char, int, double[]>> Sats(EpochObserv e)
        {
            // The UsedSys test sits in the loop condition, so a deselected system yields nothing
            // at all.
            for (int i = 0; i < e.Gps.obsnum && UsedSys[0] == 1; i++) yield return Sat('G', e.Gps.GpsObsevN[i]);
            for (int i = 0; i < e.Glo.obsnum && UsedSys[1] == 1; i++) yield return Sat('R', e.Glo.GlonassObsevN[i]);
            for (int i = 0; i < e.Cmp.obsnum && UsedSys[2] == 1; i++) yield return Sat('C', e.Cmp.CmpObsevN[i]);
        }

        /// <summary>
        /// Content is padded to 60 columns so the label starts at column 61. Longer content is not
        /// truncated.
        /// </summary>
        static void Head(StreamWriter sw, string content, string label)
        {
            sw.WriteLine(content.PadRight(60) + label);
        }

        /// <summary>
        /// Format argument {6} is the two-digit year used by 2.11 epoch lines. Seconds include the
        /// fractional part returned by ConvertToDatetime.
        /// </summary>
        static string Time(GPStime t, string format)
        {
            double frac;
            DateTime d = t.ConvertToDatetime(out frac);
            return string.Format(Inv, format, d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second + frac, d.Year % 100);
        }

        static string VersionLine(string type, char sys)
        {
            return string.Format(Inv, "{0,9}{1,11}{2,-20}{3,-20}", Version, "", type, sys);
        }

        public static void Convert2RinexFile(ObsFile file, EpochObserv[] epochs, NavData[] gpsEph, GLONav[] gloEph, CMPNav[] cmpEph, NavData[] galEph)
        {
            bool v3 = !Version.StartsWith("2");
            // Epochs are kept inside the inclusive window and, when Interval is nonzero, only if
            // Second lies within 1e-3 of a multiple of Interval. With Interval 30, a Second of
            // 60.0 gives remainder 0 and is kept; 45 gives IEEERemainder -15 and is dropped.
            List<EpochObserv> used = epochs.Where(e => e.EpochTime.datetime >= StartTime && e.EpochTime.datetime <= EndTime
                && (Interval == 0 || Math.Abs(Math.IEEERemainder(e.EpochTime.Second, Interval)) < 1e-3)).ToList();
            // 各系统有值的观测值：多普勒、信噪比按选项，第三频点（P5 L5 D5 S5）在2.11中按IsWriteL3；2.11各系统共用一组
            SortedDictionary<char, SortedSet<int>> types = new SortedDictionary<char, SortedSet<int>>();
            // A type is listed for a system if any selected satellite has a nonzero value for it,
            // since zero means absent. Indices 0–6 (codes and phases) always qualify, 7–9 need
            // IsWriteDOP, and 10–12 need IsWriteSNR. Third-frequency indices 3, 6, 9 and 12 need
            // IsWriteL3 in 2.11, while C1 at index 0 is exempt. In 3.02, types with an empty code
            // are skipped.
            foreach (Tuple<char, int, double[]> s in used.SelectMany(Sats))
            {
                if (!types.ContainsKey(s.Item1)) types[s.Item1] = new SortedSet<int>();
                for (int k = 0; k < 13; k++)
                    if (s.Item3[k] != 0 && (k < 7 || (k < 10 ? IsWriteDOP : IsWriteSNR)) && (k % 3 != 0 || k == 0 || v3 || IsWriteL3) && (!v3 || Types3[s.Item1][k] != ""))
                        types[s.Item1].Add(k);
            }
            List<int> all = types.Values.SelectMany(t => t).Distinct().OrderBy(k => k).ToList();
            // 2.11 has one type list for all systems, so every system receives the union.
            if (!v3) types.Keys.ToList().ForEach(s => types[s] = new SortedSet<int>(all));

            ObsFileHeader h = file.OFileHeader;
            string dir = Folder.TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            // The name takes its year from the first selected epoch, so at least one epoch must
            // pass the filter.
            string name = Path.GetFileNameWithoutExtension(file.ObsBinName) + "." + used[0].EpochTime.datetime.ToString("yy", Inv);
            Directory.CreateDirectory(dir);
            // With AntHeightType 1 and antenna data present, the first B_N entry's biasU is added
            // to the true height.
            double height = h.trueAntiHeight + (AntHeightType == 1 && h.ant.isHaveAntaData ? h.ant.B_N[0].biasU : 0);
            using (StreamWriter sw = new StreamWriter(dir + name + "o"))
            {
                // A single system gives its own letter; otherwise the file type is 'M'.
                Head(sw, VersionLine("OBSERVATION DATA", types.Count == 1 ? types.Keys.First() : 'M'), "RINEX VERSION / TYPE");
                Head(sw, "MELROTOR".PadRight(40) + DateTime.UtcNow.ToString("yyyyMMdd HHmmss", Inv) + " UTC", "PGM / RUN BY / DATE");
                Head(sw, h.MarkerName, "MARKER NAME");
                Head(sw, h.MarkerNumber, "MARKER NUMBER");
                Head(sw, "", "OBSERVER / AGENCY");
                Head(sw, string.Format("{0,-20}{1,-20}{2,-20}", h.RoverID, h.rover.ReceiverType, h.rover.Version), "REC # / TYPE / VERS");
                Head(sw, string.Format("{0,-20}{1,-20}", h.ant.SERIAL_No, h.ant.TYPE), "ANT # / TYPE");
                Head(sw, string.Format(Inv, "{0,14:0.0000}{1,14:0.0000}{2,14:0.0000}", h.ApproxPos.x, h.ApproxPos.y, h.ApproxPos.z), "APPROX POSITION XYZ");
                Head(sw, string.Format(Inv, "{0,14:0.0000}{1,14:0.0000}{2,14:0.0000}", height, h.deltaE, h.deltaN), "ANTENNA: DELTA H/E/N");
                if (!v3)
                {
                    Head(sw, "     1     1", "WAVELENGTH FACT L1/2");
                    // The count fills six columns and nine types go on each line, with
                    // continuation lines starting blank. With 11 types, the first line shows "
                    // 11" and 9 types and the second shows 2. The i == 0 test writes one line even
                    // when no types exist.
                    for (int i = 0; i == 0 || i < all.Count; i += 9)
                        Head(sw, (i == 0 ? all.Count.ToString().PadLeft(6) : "      ") + string.Concat(all.Skip(i).Take(9).Select(k => Types2[k].PadLeft(6))), "# / TYPES OF OBSERV");
                }
                else foreach (KeyValuePair<char, SortedSet<int>> t in types)
                    for (int i = 0; i == 0 || i < t.Value.Count; i += 13)
                        Head(sw, (i == 0 ? t.Key + t.Value.Count.ToString().PadLeft(5) : "      ") + string.Concat(t.Value.Skip(i).Take(13).Select(k => " " + Types3[t.Key][k])), "SYS / # / OBS TYPES");
                // The larger of the chosen interval and the header's Internal is written.
                Head(sw, Math.Max(Interval, h.Internal).ToString("0.000", Inv).PadLeft(10), "INTERVAL");
                Head(sw, Time(used[0].EpochTime, HeadTime), "TIME OF FIRST OBS");
                Head(sw, Time(used[used.Count - 1].EpochTime, HeadTime), "TIME OF LAST OBS");
                // 3.02的相位周跳改正：每个系统一行，系统字母与其第一个载波相位类型，改正值空（未改正）
                if (v3) foreach (KeyValuePair<char, SortedSet<int>> t in types)
                    Head(sw, t.Key + " " + t.Value.Where(k => k >= 4 && k < 7).Select(k => Types3[t.Key][k]).FirstOrDefault(), "SYS / PHASE SHIFT");
                Head(sw, "", "END OF HEADER");
                for (int i = 0; i < used.Count; i++)
                {
                    List<Tuple<char, int, double[]>> sats = Sats(used[i]).ToList();
                    if (v3)
                        sw.WriteLine(Time(used[i].EpochTime, "> {0,4} {1,2:00} {2,2:00} {3,2:00} {4,2:00}{5,11:0.0000000}  0") + sats.Count.ToString().PadLeft(3));
                    else
                    {
                        // 2.11 lists satellites after the count, 12 per line, with continuation
                        // lines indented 32 spaces. For 14 satellites, 12 go on the first line and
                        // 2 on the next.
                        string line = Time(used[i].EpochTime, " {6:00} {1,2} {2,2} {3,2} {4,2}{5,11:0.0000000}  0") + sats.Count.ToString().PadLeft(3);
                        for (int j = 0; j < sats.Count; j++)
                            line += (j > 0 && j % 12 == 0 ? Environment.NewLine + new string(' ', 32) : "") + sats[j].Item1 + sats[j].Item2.ToString("00");
                        sw.WriteLine(line);
                    }
                    foreach (Tuple<char, int, double[]> s in sats)
                    {
                        // Each value is 14 wide with three decimals plus two blank flag columns,
                        // and a zero becomes 16 blanks. TrimEnd drops the trailing blanks.
                        List<string> values = types[s.Item1].Select(k => s.Item3[k] == 0 ? new string(' ', 16) : s.Item3[k].ToString("0.000", Inv).PadLeft(14) + "  ").ToList();
                        if (v3)
                            sw.WriteLine((s.Item1 + s.Item2.ToString("00") + string.Concat(values)).TrimEnd());
                        else for (int j = 0; j < values.Count; j += 5)
                            sw.WriteLine(string.Concat(values.Skip(j).Take(5)).TrimEnd());
                    }
                    // Progress fires about every 1% of epochs and on the last one. With 250 epochs
                    // it fires when i is even and at i = 249.
                    if (ConvertStepMsg != null && (i % Math.Max(1, used.Count / 100) == 0 || i == used.Count - 1))
                        ConvertStepMsg(null, new ConStepEventArgs { CurrentStep = i + 1, TotalSteps = used.Count, StepMsg = name + "o" });
                }
            }

            // 导航文件：每条星历是PRN、钟的参考时刻与（首行3个，其后每行4个）参数
            Func<NavData, Tuple<int, DateTime, double[]>> nav = n => Tuple.Create((int)n.ulPRN, new GPStime((int)n.lWeek, n.lToc).datetime, new double[] {
                n.dAf0, n.dAf1, n.dAf2, n.iIODE, n.dCrs, n.dDlta_N, n.dM0, n.dCuc, n.dE, n.dCus, n.dSqr_A, n.lToe, n.dCic, n.dOmega, n.dCis, n.dI,
                n.dCrc, n.dW, n.dOmegaDot, n.dIdot, n.iL2, n.lWeek, n.iL2p, n.dSatPrec, n.iSatHealth, n.dTGD, n.dIODC, n.tom, n.Fit_Interval, 0, 0 });
            WriteNav(dir + name, v3, 'G', UsedSys[0] == 1 ? gpsEph.Select(nav) : null, 0);
            // GLONASS rows hold 15 values, which is 3 plus three lines of 4. The leap seconds come
            // from the first record, or 0 when there are none.
            WriteNav(dir + name, v3, 'R', UsedSys[1] == 1 ? gloEph.Select(g => Tuple.Create(g.prn, g.referenceTime.datetime, new double[] {
                -g.TauN, g.GammaN, g.Tk, g.x, g.u, g.xls, g.status, g.y, g.v, g.yls, g.channel, g.z, g.w, g.zls, 0 })) : null, gloEph.Select(g => g.leapseconds).FirstOrDefault());
            WriteNav(dir + name, v3, 'C', UsedSys[2] == 1 ? cmpEph.Select(c => Tuple.Create((int)c.ulPRN, new GPStime((int)c.lWeek, c.lToc).datetime, new double[] {
                c.dAf0, c.dAf1, c.dAf2, c.iIODE, c.dCrs, c.dDlta_N, c.dM0, c.dCuc, c.dE, c.dCus, c.dSqr_A, c.lToe, c.dCic, c.dOmega, c.dCis, c.dI,
                c.dCrc, c.dW, c.dOmegaDot, c.dIdot, 0, c.lWeek - 1356, 0, c.dSatPrec, c.iSatHealth, c.dTGD, 0, c.tom, 0, 0, 0 })) : null, 0);
            WriteNav(dir + name, v3, 'E', UsedSys[3] == 1 ? galEph.Select(nav) : null, 0);
        }

        /// <summary>一个系统的导航文件（GPS .yyn，GLONASS .yyg，北斗 .yyc，Galileo .yyl）；没有星历时不写</summary>
        static void WriteNav(string path, bool v3, char sys, IEnumerable<Tuple<int, DateTime, double[]>> records, int leap)
        {
            // A null sequence means the system was deselected. An empty one has no records, so no
            // file is made.
            if (records == null || !records.Any())
                return;
            // The extension letter follows the system: G gives n, R gives g, C gives c and E gives
            // l. The path already ends in ".yy".
            using (StreamWriter sw = new StreamWriter(path + "ngcl"["GRCE".IndexOf(sys)]))
            {
                // 2.11 GPS and GLONASS keep their own type strings with a blank system letter.
                // Every other case writes "N: GNSS NAV DATA" with the letter.
                Head(sw, VersionLine(!v3 && sys == 'G' ? "N: GPS NAV DATA" : !v3 && sys == 'R' ? "G: GLONASS NAV DATA" : "N: GNSS NAV DATA", v3 || sys == 'C' || sys == 'E' ? sys : ' '), "RINEX VERSION / TYPE");
                Head(sw, "MELROTOR".PadRight(40) + DateTime.UtcNow.ToString("yyyyMMdd HHmmss", Inv) + " UTC", "PGM / RUN BY / DATE");
                if (leap != 0)
                    Head(sw, leap.ToString().PadLeft(6), "LEAP SECONDS");
                Head(sw, "", "END OF HEADER");
                foreach (Tuple<int, DateTime, double[]> r in records)
                {
                    DateTime t = r.Item2;
                    // 3.02 writes the letter, a two-digit PRN and time to whole seconds. 2.11
                    // writes the bare PRN, a two-digit year and seconds with one decimal,
                    // milliseconds included.
                    string line = v3 ? string.Format(Inv, "{0}{1:00} {2:yyyy MM dd HH mm ss}", sys, r.Item1, t)
                        : string.Format(Inv, "{0,2} {1:yy} {2,2} {3,2} {4,2} {5,2}{6,5:0.0}", r.Item1, t, t.Month, t.Day, t.Hour, t.Minute, t.Second + t.Millisecond / 1000.0);
                    for (int k = 0; k < r.Item3.Length; k++)
                    {
                        // The break comes before indices 3, 7, 11 and so on, so the first line
                        // holds three values and each later line holds four.
                        if (k > 0 && k % 4 == 3)
                        {
                            sw.WriteLine(line);
                            line = new string(' ', v3 ? 4 : 3);
                        }
                        // The mantissa has twelve decimals and 'E' becomes 'D', padded to 19. For
                        // example, 1.5e-5 becomes " 1.500000000000D-05".
                        line += r.Item3[k].ToString("0.000000000000E+00", Inv).Replace('E', 'D').PadLeft(19);
                    }
                    sw.WriteLine(line);
                }
            }
        }
    }

    /// <summary>
    /// Holds only a static Interval setting.
    /// </summary>
    public static class Rinex301
    {
        public static int Interval;
    }
}

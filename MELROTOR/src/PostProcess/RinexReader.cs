/*
 * Parses RINEX 2.x and 3.x text files by fixed column positions. Every numeric field goes through
 * Num, so a blank or unparsable field becomes 0 instead of throwing. ReadObs reads the header by
 * the label in columns 61 onward and collects the observation type lists. It then hands the same
 * open reader to ReadEpochs2 or ReadEpochs3, which build each epoch through EpochBuilder and
 * append it to the caller's list. ReadNav first calls ReadType to learn the version and file type,
 * skips the header, and splits each navigation record into a flat value array. That array is then
 * mapped onto GPS/Galileo, GLONASS or BeiDou ephemeris objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using AntennaAndReceiver;
using GPSData;
using Position;

namespace PostProcess
{
    /// <summary>
    /// 读取RINEX 2.x/3.x观测文件与导航文件（GPS、GLONASS、北斗、Galileo）
    /// </summary>
    public static class RinexReader
    {
        /// <summary>
        /// Invariant culture, so '.' is always the decimal separator whatever the machine's locale.
        /// </summary>
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>
        /// Reads a fixed-width field starting at zero-based column start, clipped to the end of the
        /// line. Fortran-style exponents such as 0.123D+02 become 0.123E+02 before parsing. A line
        /// too short to reach start, a blank field or text that does not parse all give 0, so
        /// callers cannot tell a missing value from a true zero.
        /// </summary>
        static double Num(string line, int start, int length)
        {
            if (line.Length <= start)
                return 0;
            string s = line.Substring(start, Math.Min(length, line.Length - start)).Trim().Replace('D', 'E').Replace('d', 'e');
            double v;
            return double.TryParse(s, NumberStyles.Float, Inv, out v) ? v : 0;
        }

        /// <summary>
        /// Everything from column 61 on, trimmed; lines of 60 characters or fewer give an empty
        /// label and so match no header case.
        /// </summary>
        static string Label(string line)
        {
            return line.Length > 60 ? line.Substring(60).Trim() : "";
        }

        /// <summary>
        /// The file's RINEX version and type letter (O, N, G, ...), or false when the first line is
        /// not a RINEX version line.
        /// </summary>
        public static bool ReadType(string path, out double version, out char type, out char system)
        {
            version = 0;
            type = system = ' ';
            using (StreamReader sr = new StreamReader(path))
            {
                string first = sr.ReadLine();
                if (first == null || Label(first) != "RINEX VERSION / TYPE")
                    return false;
                // Version comes from columns 1-9, the type letter from zero-based column 20 and
                // the system letter from column 40; short lines leave a blank.
                version = Num(first, 0, 9);
                type = first.Length > 20 ? char.ToUpper(first[20]) : ' ';
                system = first.Length > 40 ? char.ToUpper(first[40]) : ' ';
                // A line with the right label but an unparsable version still returns false.
                return version > 0;
            }
        }

        /// <summary>
        /// Two-digit years below 80 map to 20xx and 80-99 to 19xx (05 gives 2005, 98 gives 1998);
        /// four-digit years pass through unchanged. Seconds are added after the date is built, so
        /// fractional seconds such as 29.9999 are kept; an out-of-range month or day throws from
        /// DateTime.
        /// </summary>
        static GPStime Time(int y, int m, int d, int h, int min, double s)
        {
            if (y < 100) y += y < 80 ? 2000 : 1900;
            return new GPStime(new DateTime(y, m, d, h, min, 0).AddSeconds(s));
        }

        /// <summary>
        /// Reads an observation file: its header and the epochs of GPS, GLONASS and BeiDou.
        /// </summary>
        public static ObsFileHeader ReadObs(string path, List<EpochObserv> epochs)
        {
            ObsFileHeader head = new ObsFileHeader { ObsType = ObsFileType.RINEX_FORMAT };
            // RINEX 3 type lists are kept per system letter; RINEX 2 uses the single list types2
            // for every system.
            Dictionary<char, List<string>> types = new Dictionary<char, List<string>>();
            List<string> types2 = new List<string>();
            using (StreamReader sr = new StreamReader(path))
            {
                string line;
                // Holds the system of the previous SYS / # / OBS TYPES line, because continuation
                // lines leave column 1 blank and must append to that system's list.
                char sysOfTypes = 'G';
                while ((line = sr.ReadLine()) != null)
                {
                    string label = Label(line);
                    if (label == "RINEX VERSION / TYPE")
                    {
                        head.iObsVersion = (int)Num(line, 0, 9);
                        if (line.Length > 40 && line[40] == 'R')
                            head.ObsType = ObsFileType.RNEX_GLONASS;
                    }
                    else if (label == "MARKER NAME") head.MarkerName = line.Substring(0, 60).Trim();
                    else if (label == "MARKER NUMBER") head.MarkerNumber = line.Substring(0, 20).Trim();
                    else if (label == "REC # / TYPE / VERS")
                    {
                        head.RoverID = line.Substring(0, 20).Trim();
                        head.rover = new Receiver(line.Substring(20, 20).Trim(), line.Substring(40, 20).Trim(), "");
                    }
                    else if (label == "ANT # / TYPE") head.ant = new Antenna(line.Substring(20, 20).Trim()) { SERIAL_No = line.Substring(0, 20).Trim() };
                    else if (label == "APPROX POSITION XYZ") head.ApproxPos = new SpatialPosition(Num(line, 0, 14), Num(line, 14, 14), Num(line, 28, 14));
                    else if (label == "ANTENNA: DELTA H/E/N")
                    {
                        head.AntiHeight = head.trueAntiHeight = Num(line, 0, 14);
                        head.deltaE = Num(line, 14, 14);
                        head.deltaN = Num(line, 28, 14);
                    }
                    else if (label == "INTERVAL") head.Internal = Num(line, 0, 10);
                    else if (label == "# / TYPES OF OBSERV")
                    {
                        // A RINEX 2 line holds up to nine six-character type codes starting at
                        // column 7; continuation lines carry the same label, so they keep
                        // appending to types2.
                        for (int i = 0; i < 9 && 10 + 6 * i < 60; i++)
                        {
                            string t = line.Substring(6 + 6 * i, 6).Trim();
                            if (t != "") types2.Add(t);
                        }
                    }
                    else if (label == "SYS / # / OBS TYPES")
                    {
                        if (line[0] != ' ') sysOfTypes = line[0];
                        if (!types.ContainsKey(sysOfTypes)) types[sysOfTypes] = new List<string>();
                        // Up to 13 three-character codes per line, at zero-based columns 7, 11,
                        // 15, …; blank slots are skipped.
                        for (int i = 0; i < 13; i++)
                        {
                            string t = line.Substring(7 + 4 * i, 3).Trim();
                            if (t != "") types[sysOfTypes].Add(t);
                        }
                    }
                    else if (label == "END OF HEADER")
                        break;
                }
                // The header loop stops right after END OF HEADER, so the epoch readers continue
                // from the first data line of the same reader; the major version picks the record
                // layout.
                if (head.iObsVersion >= 3)
                    ReadEpochs3(sr, types, epochs);
                else
                    ReadEpochs2(sr, types2, epochs);
            }
            // Epoch count, start and end are taken from the epochs actually read, not from the
            // header.
            head.EpochNum = epochs.Count;
            if (epochs.Count > 0)
            {
                head.startTime = epochs[0].EpochTime.Clone();
                head.endTime = epochs[epochs.Count - 1].EpochTime.Clone();
                // If the header had no INTERVAL (Num gave 0), the interval falls back to the
                // difference between the first two epoch times.
                if (head.Internal <= 0 && epochs.Count > 1)
                    head.Internal = epochs[1].EpochTime - epochs[0].EpochTime;
            }
            return head;
        }

        /// <summary>
        /// A RINEX 2 epoch line has a two-digit year in columns 2-3, then month, day, hour, minute
        /// and seconds. The event flag is at columns 27-29, the satellite count at 30-32, and up to
        /// 12 three-character satellite IDs follow per line.
        /// </summary>
        static void ReadEpochs2(StreamReader sr, List<string> types, List<EpochObserv> epochs)
        {
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                // Blank or short lines cannot be epoch lines and are passed over.
                if (line.Trim() == "" || line.Length < 32)
                    continue;
                int flag = (int)Num(line, 26, 3), n = (int)Num(line, 29, 3);
                // Flags above 1 mark event records; the count field then gives the number of
                // following lines, which are consumed unread.
                if (flag > 1)
                {
                    for (int i = 0; i < n; i++) sr.ReadLine();
                    continue;
                }
                GPStime t = Time((int)Num(line, 1, 2), (int)Num(line, 4, 2), (int)Num(line, 7, 2), (int)Num(line, 10, 2), (int)Num(line, 13, 2), Num(line, 15, 11));
                List<string> sats = new List<string>();
                for (int i = 0; i < n; i++)
                {
                    // Lists longer than 12 continue on extra lines: with 14 satellites, IDs 0-11
                    // come from the epoch line and IDs 12-13 from the next line.
                    if (i > 0 && i % 12 == 0) line = sr.ReadLine();
                    string sv = line.Substring(32 + 3 * (i % 12), 3);
                    // A blank system letter means GPS, so " 05" becomes "G05".
                    sats.Add((sv[0] == ' ' ? 'G' : sv[0]) + sv.Substring(1));
                }
                EpochBuilder b = new EpochBuilder(t);
                foreach (string sv in sats)
                {
                    string values = "";
                    // Each satellite takes ceil(types/5) lines of five 16-character values.
                    // Padding each line to 80 characters joins them into one string where value i
                    // starts at 16*i. For example, 7 types use 2 lines and value 6 starts at 96.
                    for (int k = 0; k < (types.Count + 4) / 5; k++)
                        values += (sr.ReadLine() ?? "").PadRight(80);
                    b.Add(sv[0], (int)Num(sv, 1, 2), types, values, 0);
                }
                epochs.Add(b.Build());
            }
        }

        /// <summary>
        /// RINEX 3 epoch lines start with '&gt;', with a four-digit year at columns 3-6, the event
        /// flag at column 32 and the satellite count at columns 33-35. Lines outside a counted
        /// block are skipped until the next '&gt;'.
        /// </summary>
        static void ReadEpochs3(StreamReader sr, Dictionary<char, List<string>> types, List<EpochObserv> epochs)
        {
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                if (!line.StartsWith(">"))
                    continue;
                int flag = (int)Num(line, 31, 1), n = (int)Num(line, 32, 3);
                if (flag > 1)
                {
                    for (int i = 0; i < n; i++) sr.ReadLine();
                    continue;
                }
                EpochBuilder b = new EpochBuilder(Time((int)Num(line, 2, 4), (int)Num(line, 7, 2), (int)Num(line, 10, 2), (int)Num(line, 13, 2), (int)Num(line, 16, 2), Num(line, 18, 11)));
                for (int i = 0; i < n; i++)
                {
                    string s = sr.ReadLine() ?? "";
                    // Each satellite line carries its own ID in columns 1-3 and its values from
                    // column 4; systems with no type list in the header are consumed but not
                    // stored.
                    if (s.Length >= 3 && types.ContainsKey(s[0]))
                        b.Add(s[0], (int)Num(s, 1, 2), types[s[0]], s, 3);
                }
                epochs.Add(b.Build());
            }
        }

        /// <summary>Collects one epoch's satellites into GPSData's observation records.</summary>
        class EpochBuilder
        {
            readonly GPStime time;
            /// <summary>
            /// One list per system; Build copies each into the epoch's array together with its
            /// count.
            /// </summary>
            readonly List<GpsObsev> gps = new List<GpsObsev>();
            readonly List<GlonassObsev> glo = new List<GlonassObsev>();
            readonly List<CmpObsev> cmp = new List<CmpObsev>();

            public EpochBuilder(GPStime time) { this.time = time; }

            public void Add(char sys, int prn, List<string> types, string values, int offset)
            {
                // GPSData's fields by band: 1, 2, 5; BeiDou B1 (2), B2 (7), B3 (6) take them in turn.
                double[] v = new double[13];
                // Slot order matches the 13-value array v and the field order used for every
                // observation record below.
                string[] names = { "C1", "P1", "P2", "P5", "L1", "L2", "L5", "D1", "D2", "D5", "S1", "S2", "S5" };
                for (int i = 0; i < types.Count; i++)
                {
                    // Value i starts 16*i characters after offset (0 for the joined RINEX 2
                    // string, 3 after a RINEX 3 satellite ID). A zero from Num, including a blank
                    // field, is treated as absent.
                    double x = Num(values, offset + 16 * i, 14);
                    if (x == 0) continue;
                    string t = types[i];
                    // RINEX 2 'P' codes and all 'C' codes are pseudoranges; the other kinds (L, D,
                    // S) keep their letter.
                    char kind = t[0] == 'P' ? 'C' : t[0];
                    char band = t[1];
                    if (sys == 'C') band = band == '2' ? '1' : band == '7' ? '2' : band == '6' ? '5' : band;
                    // GPS C1C maps to C1, C1W or P1 to P1, C2W to P2 and C5Q to P5; BeiDou C2I
                    // maps to C1 and L7I to L2. Band-1 pseudoranges split into C1 and P1 by a
                    // tracking letter of P, W or Y.
                    string key = kind == 'C' ? (band == '1' ? (t[0] == 'P' || (t.Length > 2 && "PWY".IndexOf(t[2]) >= 0) ? "P1" : "C1") : "P" + band) : kind.ToString() + band;
                    int k = Array.IndexOf(names, key);
                    // The first nonzero value for a slot wins, so header type order decides
                    // priority when two codes map to one field; codes with no slot (a GPS band 6
                    // code gives "P6") are dropped.
                    if (k >= 0 && v[k] == 0) v[k] = x;
                }
                // Only G, R and C records are kept; other system letters are ignored.
                if (sys == 'G')
                    gps.Add(new GpsObsev { Prn = (short)prn, C1 = v[0], P1 = v[1], P2 = v[2], P5 = v[3], L1 = v[4], L2 = v[5], L5 = v[6], D1 = v[7], D2 = v[8], D5 = v[9], S1 = v[10], S2 = v[11], S5 = v[12] });
                else if (sys == 'R')
                    glo.Add(new GlonassObsev { Prn = (short)prn, C1 = v[0], P1 = v[1], P2 = v[2], P5 = v[3], L1 = v[4], L2 = v[5], L5 = v[6], D1 = v[7], D2 = v[8], D5 = v[9], S1 = v[10], S2 = v[11], S5 = v[12] });
                else if (sys == 'C')
                    cmp.Add(new CmpObsev { Prn = (short)prn, C1 = v[0], P1 = v[1], P2 = v[2], P5 = v[3], L1 = v[4], L2 = v[5], L5 = v[6], D1 = v[7], D2 = v[8], D5 = v[9], S1 = v[10], S2 = v[11], S5 = v[12] });
            }

            public EpochObserv Build()
            {
                EpochObserv e = new EpochObserv { EpochTime = time };
                e.Gps.GpsObsevN = gps.ToArray();
                e.Gps.obsnum = gps.Count;
                e.Glo.GlonassObsevN = glo.ToArray();
                e.Glo.obsnum = glo.Count;
                e.Cmp.CmpObsevN = cmp.ToArray();
                e.Cmp.obsnum = cmp.Count;
                return e;
            }
        }

        /// <summary>
        /// Reads a navigation file: GPS and Galileo records into NavData, GLONASS into GLONav,
        /// BeiDou into CMPNav.
        /// </summary>
        public static void ReadNav(string path, List<NavData> gps, List<GLONav> glo, List<CMPNav> cmp, List<NavData> gal)
        {
            double version;
            char type, system;
            // Opens the file once only for the version line; the header is then read again from
            // the start below.
            ReadType(path, out version, out type, out system);
            // Used when the header has no LEAP SECONDS line, and stored only in GLONASS records.
            int leap = 18;
            using (StreamReader sr = new StreamReader(path))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (Label(line) == "LEAP SECONDS") leap = (int)Num(line, 0, 6);
                    if (Label(line) == "END OF HEADER") break;
                }
                int shift = version >= 3 ? 1 : 0;   // RINEX 3 records carry the system letter and a four-digit year
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.Trim() == "") continue;
                    // RINEX 3 records start with their system letter. In RINEX 2 the whole file
                    // has one system: a type letter G is the GLONASS navigation type, a C in type
                    // or system means BeiDou, and anything else means GPS.
                    char sys = version >= 3 ? line[0] : (type == 'G' ? 'R' : system == 'C' || type == 'C' ? 'C' : 'G');
                    int prn = (int)Num(line, shift, 2);
                    int p = version >= 3 ? 4 : 3, w = version >= 3 ? 4 : 2;
                    int yearPos = version >= 3 ? 4 : 3;
                    int y = (int)Num(line, yearPos, w);
                    // The month starts one character after the year field: zero-based column 9 for
                    // RINEX 3 ("G01 yyyy mm ...") and column 6 for RINEX 2 (" 1 yy mm ...").
                    int off = version >= 3 ? 4 + w + 1 : 3 + w + 1;
                    int mo = (int)Num(line, off, 2), d = (int)Num(line, off + 3, 2), h = (int)Num(line, off + 6, 2), mi = (int)Num(line, off + 9, 2);
                    double sec = version >= 3 ? Num(line, off + 12, 2) : Num(line, off + 11, 5);
                    // GLONASS and SBAS records have three orbit lines after the first line, the
                    // others seven. f[0] is unused, f[1..3] hold the first line's three values,
                    // and orbit line r fills f[4+4r] to f[7+4r]. For example, f[12] is the first
                    // value of the third orbit line.
                    int lines = sys == 'R' || sys == 'S' ? 3 : 7;
                    double[] f = new double[4 + 4 * lines];
                    int valStart = version >= 3 ? 23 : 22;
                    for (int k = 0; k < 3; k++) f[1 + k] = Num(line, valStart + 19 * k, 19);
                    for (int r = 0; r < lines; r++)
                    {
                        string o = sr.ReadLine() ?? "";
                        int start = version >= 3 ? 4 : 3;
                        for (int k = 0; k < 4; k++) f[4 + 4 * r + k] = Num(o, start + 19 * k, 19);
                    }
                    // Same two-digit year rule as Time.
                    DateTime toc = new DateTime(y < 100 ? y + (y < 80 ? 2000 : 1900) : y, mo, d, h, mi, 0).AddSeconds(sec);
                    if (sys == 'R')
                    {
                        GPStime t = new GPStime(toc);
                        // TauN takes the negated first clock value, and Tb is the seconds of day
                        // of the reference time.
                        glo.Add(new GLONav
                        {
                            prn = prn, referenceTime = t, Tb = toc.TimeOfDay.TotalSeconds, TauN = -f[1], GammaN = f[2], Tk = f[3], leapseconds = leap,
                            x = f[4], u = f[5], xls = f[6], status = (int)f[7], y = f[8], v = f[9], yls = f[10], channel = (int)f[11], z = f[12], w = f[13], zls = f[14]
                        });
                        continue;
                    }
                    // SBAS and other systems were still read line by line above, so the reader
                    // stays aligned on the next record before they are dropped.
                    if (sys != 'G' && sys != 'E' && sys != 'C')
                        continue;
                    if (sys == 'C')
                    {
                        // BeiDou time on the GPS week scale (BDT week 0 is GPS week 1356).
                        int week = (int)f[22] + 1356;
                        GPStime tocTime = new GPStime(toc);
                        // BeiDou records fill the same fields as GPS, but with the shifted week;
                        // iL2, iL2p, dIODC and the fit interval are not set.
                        cmp.Add(new CMPNav
                        {
                            ulPRN = (ulong)prn, referenceTime = new GPStime(week, f[12]), lToc = tocTime.Second, lWeek = week, dAf0 = f[1], dAf1 = f[2], dAf2 = f[3],
                            iIODE = (int)f[4], dCrs = f[5], dDlta_N = f[6], dM0 = f[7], dCuc = f[8], dE = f[9], dCus = f[10], dSqr_A = f[11], lToe = f[12], dCic = f[13],
                            dOmega = f[14], dCis = f[15], dI = f[16], dCrc = f[17], dW = f[18], dOmegaDot = f[19], dIdot = f[20], ulRefWeek = (ulong)week,
                            dSatPrec = f[24], iSatHealth = (int)f[25], dTGD = f[26], tom = f[28]
                        });
                        continue;
                    }
                    // GPS and Galileo share the NavData layout: the reference time is built from
                    // week f[22] and toe f[12], and the record goes to gal or gps by its system
                    // letter.
                    GPStime tc = new GPStime(toc);
                    NavData nav = new NavData
                    {
                        ulPRN = (ulong)prn, referenceTime = new GPStime((int)f[22], f[12]), lToc = tc.Second, lWeek = (long)f[22], dAf0 = f[1], dAf1 = f[2], dAf2 = f[3],
                        iIODE = (int)f[4], dCrs = f[5], dDlta_N = f[6], dM0 = f[7], dCuc = f[8], dE = f[9], dCus = f[10], dSqr_A = f[11], lToe = f[12], dCic = f[13],
                        dOmega = f[14], dCis = f[15], dI = f[16], dCrc = f[17], dW = f[18], dOmegaDot = f[19], dIdot = f[20], iL2 = (int)f[21], ulRefWeek = (ulong)f[22],
                        iL2p = (int)f[23], dSatPrec = f[24], iSatHealth = (int)f[25], dTGD = f[26], dIODC = f[27], tom = f[28], Fit_Interval = (long)f[29]
                    };
                    (sys == 'E' ? gal : gps).Add(nav);
                }
            }
        }
    }
}

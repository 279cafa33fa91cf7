// Stand-in for the collections and helpers of the field controller's data library (BaseObsData): the raw point file
// (the controller's survey file, whose own layout is not known here, in its plainest form: a header line naming the
// fields, then one point a line, the fields of GPSRawData separated by commas, numbers in invariant form, angles in
// radians, times in Java time), its CSV export, and the small helpers MELROTOR calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using QUADATIA.Data;

namespace BaseObsData
{
    [Serializable]
    public class BaseCollection<T>
    {
        protected List<T> items = new List<T>();

        public int size()
        {
            return items.Count;
        }

        public T get(int index)
        {
            return items[index];
        }

        public void add(T item)
        {
            items.Add(item);
        }
    }

    [Serializable]
    public class GPSRawdataCollection : BaseCollection<GPSRawData>
    {
        const string Header = "Name,Description,Type,StartTime,RecTime,B,L,H,BaseB,BaseL,BaseH,N,E,Z,Nrms,Erms,Zrms,Pdop,Ratio,Sats,"
            + "Station,AntH,AntHType,TargetH,AntRadius,AntL1,AntL2,Cutoff,Tilt,TiltAzimuth,BaseAntH,BaseAntRadius,BaseAntL1,BaseAntL2,"
            + "Code1,Code2,Code3,InfoCode,LineCode";

        /// <summary>读入原始点文件（代替已有的点）；读不了或有一行不成立时返回false，点不变</summary>
        public bool loadFile(string path)
        {
            List<GPSRawData> points = new List<GPSRawData>();
            try
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    if (line.Trim() == "" || line == Header)
                        continue;
                    string[] f = line.Split(',');
                    if (f.Length != Header.Split(',').Length)
                        return false;
                    Func<int, double> d = i => double.Parse(f[i], CultureInfo.InvariantCulture);
                    Func<int, float> s = i => float.Parse(f[i], CultureInfo.InvariantCulture);
                    GPSRawData p = new GPSRawData();
                    p.name = f[0];
                    p.description = f[1];
                    p.type = (SolutionType)Enum.Parse(typeof(SolutionType), f[2]);
                    p.startTime = long.Parse(f[3], CultureInfo.InvariantCulture);
                    p.recTime = long.Parse(f[4], CultureInfo.InvariantCulture);
                    p.obs = new Blh(d(5), d(6), d(7));
                    p.baseBlh = new Blh(d(8), d(9), d(10));
                    p.nez = new NEZ(d(11), d(12), d(13));
                    p.setPrecise(s(14), s(15), s(16));
                    p.pdop = d(17);
                    p.ratio = d(18);
                    p.svs = int.Parse(f[19], CultureInfo.InvariantCulture);
                    p.station = d(20);
                    p.antH = d(21);
                    p.antHType = (AntHeightType)Enum.Parse(typeof(AntHeightType), f[22]);
                    p.targetHeight = d(23);
                    p.antenna.radius = d(24);
                    p.antenna.l1PhaseBias = d(25);
                    p.antenna.l2PhaseBias = d(26);
                    p.cutoff = d(27);
                    p.tilt = d(28);
                    p.tiltAzimuth = d(29);
                    p.baseAntH = d(30);
                    p.baseAntenna.radius = d(31);
                    p.baseAntenna.l1PhaseBias = d(32);
                    p.baseAntenna.l2PhaseBias = d(33);
                    p.code1 = f[34];
                    p.code2 = f[35];
                    p.code3 = f[36];
                    p.infoCode = f[37];
                    p.lineCode = f[38];
                    points.Add(p);
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is FormatException
                || e is OverflowException || e is ArgumentException)
            {
                return false;
            }
            items = points;
            return true;
        }

        public bool saveFile(string path)
        {
            Func<double, string> r = v => v.ToString("R", CultureInfo.InvariantCulture);
            List<string> lines = new List<string> { Header };
            foreach (GPSRawData p in items)
                lines.Add(string.Join(",", new[] { p.name, p.description, p.type.ToString(), p.startTime.ToString(CultureInfo.InvariantCulture),
                    p.recTime.ToString(CultureInfo.InvariantCulture), r(p.obs.B), r(p.obs.L), r(p.obs.H), r(p.baseBlh.B), r(p.baseBlh.L),
                    r(p.baseBlh.H), r(p.nez.N), r(p.nez.E), r(p.nez.Z), p.nrms.ToString("R", CultureInfo.InvariantCulture),
                    p.erms.ToString("R", CultureInfo.InvariantCulture), p.zrms.ToString("R", CultureInfo.InvariantCulture), r(p.pdop),
                    r(p.ratio), p.svs.ToString(CultureInfo.InvariantCulture), r(p.station), r(p.antH), p.antHType.ToString(),
                    r(p.targetHeight), r(p.antenna.radius), r(p.antenna.l1PhaseBias), r(p.antenna.l2PhaseBias), r(p.cutoff), r(p.tilt),
                    r(p.tiltAzimuth), r(p.baseAntH), r(p.baseAntenna.radius), r(p.baseAntenna.l1PhaseBias), r(p.baseAntenna.l2PhaseBias),
                    p.code1, p.code2, p.code3, p.infoCode, p.lineCode }));
            try
            {
                File.WriteAllLines(path, lines);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }
    }

    public static class DataExchanger<T>
    {
        /// <summary>
        /// 原始点写成CSV：点名、地面点的B、L（度.分秒）与H、平面坐标与高程、解的类型、观测时间（加时区timezone小时）；
        /// reversed为真时从最后一点写起
        /// </summary>
        public static bool rawToCsv(BaseCollection<GPSRawData> data, bool reversed, string path, double timezone)
        {
            FieldContent[] fields = { FieldContent.X, FieldContent.Y, FieldContent.H, FieldContent.North, FieldContent.East,
                FieldContent.Height, FieldContent.SolutionType, FieldContent.Observtime };
            List<string> lines = new List<string> { "Name,B,L,H,N,E,Z,Solution,Time" };
            for (int k = 0; k < data.size(); k++)
            {
                GPSRawData p = data.get(reversed ? data.size() - 1 - k : k);
                lines.Add(p.getName() + "," + string.Join(",", fields.Select(f => p.getString(f, 4, AngleType.DMS, false, timezone))));
            }
            try
            {
                File.WriteAllLines(path, lines);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }
    }

    /// <summary>shapefile的点类型（ESRI的代码）</summary>
    public enum ShapeTypes { point = 1, pointZ = 11, pointM = 21 }

    public static class U
    {
        public static string toString(int digits, double value)
        {
            return value.ToString("F" + digits, CultureInfo.InvariantCulture);
        }

        public static string padRight(string text, int length, char c)
        {
            return text.PadRight(length, c);
        }

        /// <summary>Java时间（毫秒）加上时区（小时）的.NET时刻（Ticks）</summary>
        public static long javaDateToDonetDate(double timezone, long javaTime)
        {
            return new DateTime(1970, 1, 1).Ticks + javaTime * TimeSpan.TicksPerMillisecond + (long)(timezone * TimeSpan.TicksPerHour);
        }
    }
}

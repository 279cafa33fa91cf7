// Stand-in for the field and angle types of the field controller's data library (QUADATIA.Data): the items a raw
// point's getString gives, under both sets of names MELROTOR uses (the workspace's and the HTML report's), and the
// angle text.
using System;
using System.Globalization;

namespace QUADATIA.Data
{
    /// <summary>
    /// X、Y、H为地面点的B、L、H；RCX、RCY、RCZ为它在工程坐标系中的平面坐标与高程，RCH为天线相位中心的大地高；
    /// BB、BL、BH为基准站的B、L、H；ANTH天线高，HT量高方式，HQ解的类型，Observtime观测（结束）时间
    /// </summary>
    public enum FieldContent
    {
        X, Y, H, RCX, RCY, RCZ, RCH, BB, BL, BH, ANTH, HT, HQ, Code1, Code2, Code3, InfoCode, LineCode, Observtime,
        StartTime, AntennaRadius, AntennaPhaseCenterHeight, ElevationAngleCutoff, BaseAntennaHeight, BaseAntennaRadius,
        BaseAntennaPhaseCenterHeight, NumberOfSatellites, hrms, Pdop, Ratio,
        North = RCX, East = RCY, Height = RCZ, AntennaHeight = ANTH, SolutionType = HQ, EndTime = Observtime
    }

    /// <summary>角度的写法：DMS为度.分秒（DDD.MMSSss）</summary>
    public enum AngleType { DMS }

    public static class Dms
    {
        /// <summary>
        /// 弧度的角写成度.分秒，秒保留digits位小数（例如30°15'20.1234"为30.15201234）；hemisphere为真时
        /// 以N/S（isLatitude）或E/W代替负号
        /// </summary>
        public static string ToString(double radian, AngleType type, bool hemisphere, bool isLatitude, int digits = 4)
        {
            double seconds = Math.Round(Math.Abs(radian) * 180 / Math.PI * 3600, digits);
            double d = Math.Floor(seconds / 3600), m = Math.Floor((seconds - d * 3600) / 60);
            double s = seconds - d * 3600 - m * 60;
            string text = d.ToString(CultureInfo.InvariantCulture) + "." + m.ToString("00") + s.ToString("00." + new string('0', digits), CultureInfo.InvariantCulture).Replace(".", "");
            if (hemisphere)
                return text + (isLatitude ? (radian < 0 ? "S" : "N") : (radian < 0 ? "W" : "E"));
            return (radian < 0 ? "-" : "") + text;
        }
    }
}

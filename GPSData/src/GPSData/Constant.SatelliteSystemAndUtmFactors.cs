using System;
using Position;

namespace GPSData
{
    public partial class Constant
    {
        /// <summary>
        /// Standard GPS Procss
        /// </summary>
        public const int Standard = 7;
        /// <summary>
        /// 北斗坐标系--地球的引力常数
        /// </summary>
        public const double GM_BD = 3.986004418e+14;	//GM=地球质量*万有引力常数
        /// <summary>
        /// 北斗坐标系--地球自转角速度
        /// </summary>
        public const double we_BD = 7.292115e-5;
        /// <summary>
        /// 光速
        /// </summary>
        public const double GPS_LIGHT = C;
        /// <summary>
        /// WGS-84地球自转角速度
        /// </summary>
        public const double OMGE = we;
        /// <summary>
        /// PZ-90地球自转角速度
        /// </summary>
        public const double OMGE1 = GLO_We;
        public const double PI = Math.PI;

        /// <summary>
        /// 卫星系统，GetSatSys的返回值
        /// </summary>
        public static class SatSys
        {
            public const int GPS = 0;
            public const int GLO = 1;
            public const int COMBINE = 2;
            public const int GAL = 3;
        }

        /// <summary>
        /// 得到卫星系统
        /// </summary>
        /// <param name="Prn"></param>
        /// <returns></returns>
        public static int GetSatSys(int Prn)
        {
            // The observation arrays hold GPS PRN 1–35, GLONASS slot+35 and BeiDou PRN+67 (up to
            // GNSSTotalNumber); numbers past that are Galileo.
            if (Prn <= satelliteTotalNumber)
            {
                return SatSys.GPS;
            }
            if (Prn <= satelliteTotalNumber + GlosatelliteTotalNumber)
            {
                return SatSys.GLO;
            }
            if (Prn <= GNSSTotalNumber)
            {
                return SatSys.COMBINE;
            }
            return SatSys.GAL;


        }

        public static double GetUTMSacleFactor(GeoPosition point, double e, double L0)
        {
            // Gauss-Krüger point scale factor times the UTM central scale 0.9996; e is the second
            // eccentricity squared, L0 the central meridian in radians.
            double l = point.l - L0;
            double c2 = Math.Cos(point.b) * Math.Cos(point.b);
            double t2 = Math.Tan(point.b) * Math.Tan(point.b);
            double ita2 = e * c2;
            return 0.9996 * (1 + l * l * c2 * (1 + ita2) / 2 + Math.Pow(l, 4) * c2 * c2 * (5 - 4 * t2) / 24);
        }

        /// <summary>
        /// Elevation factor R / (R + h) of the point's ellipsoidal height, with R the WGS84 Gaussian
        /// mean radius at its latitude.
        /// </summary>
        public static double GetUTMEleFactor(GeoPosition point)
        {
            double w2 = 1 - ee * Math.Sin(point.b) * Math.Sin(point.b);
            double R = A * Math.Sqrt(1 - ee) / w2;
            return R / (R + point.h);
        }
    }
}

/*
 * Converts between geodetic latitude/longitude and Cassini-Soldner plane coordinates on an
 * ellipsoid. The constructor derives e² and caches M0, the meridian arc at the origin latitude.
 * ForwardValue and ReverseValue both measure the northing from M0. Nothing changes after
 * construction, so one instance can serve any number of calls.
 */
using System;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 卡西尼-索德纳投影（椭球），x向北、y向东，单位：米，角度：弧度
    /// </summary>
    public class CassiniSoldner
    {
        private readonly double B0, L0, a, e2, M0;

        /// <param name="B0">原点纬度</param>
        /// <param name="L0">中央子午线</param>
        /// <param name="invF">扁率的倒数</param>
        /// <param name="a">长半轴</param>
        public CassiniSoldner(double B0, double L0, double invF, double a)
        {
            double f = 1.0 / invF;
            this.B0 = B0;
            this.L0 = L0;
            this.a = a;
            // Squared eccentricity from flattening: invF 298.257223563 gives f ≈ 0.00335281 and e²
            // ≈ 0.00669438.
            e2 = f * (2 - f);
            M0 = MeridianArc(B0);
        }

        /// <summary>
        /// 子午线弧长
        /// </summary>
        private double MeridianArc(double B)
        {
            double e4 = e2 * e2, e6 = e4 * e2;
            // Series in e² up to e⁶ for the arc length from the equator; B = 0 gives 0.
            return a * ((1 - e2 / 4 - 3 * e4 / 64 - 5 * e6 / 256) * B - (3 * e2 / 8 + 3 * e4 / 32 + 45 * e6 / 1024) * Math.Sin(2 * B)
                + (15 * e4 / 256 + 45 * e6 / 1024) * Math.Sin(4 * B) - 35 * e6 / 3072 * Math.Sin(6 * B));
        }

        /// <summary>
        /// 正算：由B、L求x、y
        /// </summary>
        public void ForwardValue(double B, double L, ref double x, ref double y)
        {
            double N = a / Math.Sqrt(1 - e2 * Math.Sin(B) * Math.Sin(B));
            double T = Math.Tan(B) * Math.Tan(B);
            double C = e2 / (1 - e2) * Math.Cos(B) * Math.Cos(B);
            // At the central meridian A is 0, so y is 0 and x reduces to MeridianArc(B) − M0.
            double A = (L - L0) * Math.Cos(B);
            y = N * (A - T * Math.Pow(A, 3) / 6 - (8 - T + 8 * C) * T * Math.Pow(A, 5) / 120);
            x = MeridianArc(B) - M0 + N * Math.Tan(B) * (A * A / 2 + (5 - T + 6 * C) * Math.Pow(A, 4) / 24);
        }

        /// <summary>
        /// 反算：由x、y求B、L
        /// </summary>
        public void ReverseValue(double x, double y, ref double B, ref double L)
        {
            // Rectifying latitude; the divisor is the leading coefficient of MeridianArc, so x = 0
            // maps to mu of the origin latitude.
            double mu = (M0 + x) / (a * (1 - e2 / 4 - 3 * e2 * e2 / 64 - 5 * Math.Pow(e2, 3) / 256));
            double e1 = (1 - Math.Sqrt(1 - e2)) / (1 + Math.Sqrt(1 - e2));
            // B1 is the footpoint latitude whose meridian arc equals M0 + x; the B and L series
            // below expand around it in D = y/N1.
            double B1 = mu + (3 * e1 / 2 - 27 * Math.Pow(e1, 3) / 32) * Math.Sin(2 * mu) + (21 * e1 * e1 / 16 - 55 * Math.Pow(e1, 4) / 32) * Math.Sin(4 * mu)
                + 151 * Math.Pow(e1, 3) / 96 * Math.Sin(6 * mu) + 1097 * Math.Pow(e1, 4) / 512 * Math.Sin(8 * mu);
            double w = 1 - e2 * Math.Sin(B1) * Math.Sin(B1);
            double N1 = a / Math.Sqrt(w);
            double R1 = a * (1 - e2) / Math.Pow(w, 1.5);
            double T1 = Math.Tan(B1) * Math.Tan(B1);
            double D = y / N1;
            B = B1 - N1 * Math.Tan(B1) / R1 * (D * D / 2 - (1 + 3 * T1) * Math.Pow(D, 4) / 24);
            L = L0 + (D - T1 * Math.Pow(D, 3) / 3 + (1 + 3 * T1) * T1 * Math.Pow(D, 5) / 15) / Math.Cos(B1);
        }
    }
}

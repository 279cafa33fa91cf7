/*
 * Converts between geodetic latitude, longitude and height (radians and metres) and earth-centred
 * X, Y, Z on an ellipsoid given by semi-major axis and f, where the code treats f as inverse
 * flattening. BtoX computes the result directly. XtoB takes L from Atn180to180, then iterates B
 * until it settles and derives H from it. Both methods read the shared e2formula flag, which picks
 * fixed squared-eccentricity constants for three exact (a, f) pairs. Atn0to360 and GetAppPath
 * stand alone.
 */
using System;
namespace QUADATIA.CoordLib
{
    public partial class Coord
    {
        /// <summary>
        /// n is the prime-vertical radius. For example, B = 0, L = 0 and H = 0 give n = a, so X =
        /// a, Y = 0 and Z = 0.
        /// </summary>
        public static void BtoX(double a, double f, double B, double L, double H, ref double m_X, ref double m_Y, ref double m_Z)
        {
            double n;
            // This equals (a² − b²)/a² with b = a(1 − 1/f). For example, f = 300 gives 1 −
            // (299/300)² ≈ 0.0066556.
            double e2 = 1.0 - Math.Pow(1.0 - 1.0 / f, 2.0);
            double semiMinor;
            // The comparisons are exact, so only these literal pairs use the fixed constants. Any
            // other pair recomputes e2 from the semi-minor axis, which gives the same value up to
            // rounding.
            if (e2formula == 1)
            {
                if (a == 6378137.0 && f == 298.2572236)
                {
                    e2 = 0.0066943799013;
                }
                else if (a == 6378245.0 && f == 298.3)
                {
                    e2 = 0.006693421622966;
                }
                else if (a == 6378140.0 && f == 298.257)
                {
                    e2 = 0.006693421622965862;
                }
                else
                {
                    semiMinor = a * ((f - 1.0) / f);
                    e2 = (a * a - semiMinor * semiMinor) / (a * a);
                }
            }
            n = a / Math.Sqrt(1.0 - e2 * Math.Pow(Math.Sin(B), 2.0));
            m_X = (n + H) * Math.Cos(B) * Math.Cos(L);
            m_Y = (n + H) * Math.Cos(B) * Math.Sin(L);
            // The factor (1 − e2) makes the pole come out right: at B = π/2, Z = a·√(1 − e2) + H,
            // which is the semi-minor axis plus H.
            m_Z = (n * (1.0 - e2) + H) * Math.Sin(B);
        }
        public static void XtoB(double A, double f, double X, double Y, double Z, ref double B, ref double L, ref double H)
        {
            // A − A/f equals A(f − 1)/f, so this e2 matches the else branch below.
            double semiMinor = A - A / f;
            double e2 = (A * A - semiMinor * semiMinor) / (A * A);
            double n, previous;
            if (e2formula == 1)
            {
                if (A == 6378137.0 && f == 298.2572236)
                {
                    e2 = 0.0066943799013;
                }
                else if (A == 6378245.0 && f == 298.3)
                {
                    e2 = 0.006693421622966;
                }
                else if (A == 6378140.0 && f == 298.257)
                {
                    e2 = 0.006693421622965862;
                }
                else
                {
                    semiMinor = A * ((f - 1.0) / f);
                    e2 = (A * A - semiMinor * semiMinor) / (A * A);
                }
            }
            L = Atn180to180(Y, X);
            // The iteration starts on the equator. Each pass recomputes n from the latest B and
            // refines B from Z + n·e2·sin B over √(X² + Y²). The loop has no pass limit and ends
            // only when B moves by no more than 1e-14 rad.
            B = 0.0;
            do
            {
                previous = B;
                n = A * Math.Pow(1.0 - e2 * Math.Pow(Math.Sin(B), 2.0), -0.5);
                B = Atn90to90(Z + n * e2 * Math.Sin(previous), Math.Pow(Math.Pow(X, 2.0) + Math.Pow(Y, 2.0), 0.5));
            }
            while (Math.Abs(B - previous) > 1E-14);
            n = A * Math.Pow(1.0 - e2 * Math.Pow(Math.Sin(B), 2.0), -0.5);
            // As a trace, X = a and Y = Z = 0 converge at B = 0, where n = a, so H = a/1 − a = 0.
            H = Math.Pow(Math.Pow(X, 2.0) + Math.Pow(Y, 2.0), 0.5) / Math.Cos(B) - n;
        }
        /// <summary>
        /// Returns the counter-clockwise angle of (X, Y) from the positive X axis, in radians
        /// within [0, 2π). The checks are independent and each non-NaN input meets exactly one of
        /// them. For example, (−1, −1) gives π + π/4 and (1, −1) gives 2π − π/4. The origin gives
        /// 0.
        /// </summary>
        public static double Atn0to360(double Y, double X)
        {
            double angle = 0.0;
            if (X > 0.0 && Y > 0.0)
            {
                angle = Math.Atan(Y / X);
            }
            if (X > 0.0 && Y < 0.0)
            {
                angle = 2.0 * Math.PI + Math.Atan(Y / X);
            }
            if (X < 0.0 && Y > 0.0)
            {
                angle = Math.PI + Math.Atan(Y / X);
            }
            if (X < 0.0 && Y < 0.0)
            {
                angle = Math.PI + Math.Atan(Y / X);
            }
            if (X == 0.0 && Y > 0.0)
            {
                angle = Math.PI / 2.0;
            }
            if (X == 0.0 && Y < 0.0)
            {
                angle = 4.71238898038469;
            }
            if (X > 0.0 && Y == 0.0)
            {
                angle = 0.0;
            }
            if (X < 0.0 && Y == 0.0)
            {
                angle = Math.PI;
            }
            if (X == 0.0 && Y == 0.0)
            {
                angle = 0.0;
            }
            return angle;
        }


        /// <summary>
        /// Returns the folder of the executing assembly with a trailing backslash, ready for a file
        /// name to be appended.
        /// </summary>
        public static string GetAppPath()
        {

            string p = "";
            //得到运行文件所在的目录

            p = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\";
            return p;

        }
    }
}

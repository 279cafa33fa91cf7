/*
 * Keeps one ellipsoid and a reference point (B0, L0, H0) in static fields, and from them computes
 * changes to the ellipsoid's axis and flattening and to a point's latitude, longitude and height.
 * Init fills the ellipsoid and point fields. The static expandmethod field, which Init leaves
 * alone, picks the branch that every GetDelta method takes. GetDeltaB and GetDeltaH call GetDeltaA
 * and GetDeltaF, so every result depends on the same shared state, and Init and expandmethod must
 * be set before any GetDelta call. Angles are taken in radians, since they go straight into
 * Math.Sin and Math.Cos.
 */
using System;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 椭球扩容算法
    /// </summary>
    public static class EllipsoidExpand
    {
        /// <summary>
        /// 初始化椭球
        /// </summary>
        /// <param name="a"></param>
        /// <param name="f"></param>
        /// <param name="iB0"></param>
        /// <param name="iL0"></param>
        /// <param name="iH0"></param>
        public static void Init(double a, double f, double iB0, double iL0, double iH0)
        {
            A = a;
            F = f;
            // b = a(1 − 1/f), so f is used as the reciprocal of flattening; f = 298.257223563
            // gives 1/f ≈ 0.0033528.
            double b = a * ((f - 1) / f);
            // E1 = (a² − b²)/a², the square of the first eccentricity; with 1/f ≈ 0.0033528 it is
            // 2·0.0033528 − 0.0033528² ≈ 0.0066944.
            E1 = (a * a - b * b) / (a * a);
            B0 = iB0;
            L0 = iL0;
            H0 = iH0;
        }

        /// <summary>
        /// 半径增量
        /// </summary>
        /// <returns></returns>
        public static double GetDeltaA()
        {
            // The expand branch gives H0·W0 with W0 = √(1 − E1·sin²B0); since N0 = A/W0, this
            // equals A·H0/N0.
            if (expandmethod == ExpandMethod.expand)
            {
                double tempda = H0 * Math.Sqrt(1 - E1 * Math.Sin(B0) * Math.Sin(B0));
                return tempda;
            }
            else if (expandmethod == ExpandMethod.translation)
            {

                double tempda = 0;
                return tempda;
            }
            else if (expandmethod == ExpandMethod.morph)
            {

                double N0 = A / Math.Sqrt(1 - E1 * Math.Sin(B0) * Math.Sin(B0));
                // New axis length minus A. With H0 = 0 the root becomes W0, so the value is N0·W0
                // − A = 0.
                double tempda = (N0 + H0) * Math.Sqrt(1 - (N0) * E1 * Math.Sin(B0) * Math.Sin(B0) / (N0 + H0)) - A;
                return tempda;
            }
            else
            {

                // Reached for unknow and for any value not tested above: W0²/√(1 − E1)·H0, where
                // W0² = 1 − E1·sin²B0.
                double tempda = ((1 - E1 * Math.Sin(B0) * Math.Sin(B0))) / Math.Sqrt(1 - E1) * H0;
                return tempda;
            }
        }

        /// <summary>
        /// 扁率增量
        /// </summary>
        /// <returns></returns>
        public static double GetDeltaF()
        {

            // Only the morph branch changes the flattening; every other branch returns 0.
            if (expandmethod == ExpandMethod.expand)
            {

                return 0;
            }
            else if (expandmethod == ExpandMethod.translation)
            {

                return 0;
            }
            else if (expandmethod == ExpandMethod.morph)
            {

                double N0 = A / Math.Sqrt(1 - E1 * Math.Sin(B0) * Math.Sin(B0));
                // 1 − √(1 − N0·E1/(N0 + H0)) is a flattening built from a reduced squared
                // eccentricity, and 1/F is subtracted from it, so the result is a change of
                // flattening, not of the reciprocal F that Init received. With H0 = 0 it is 0,
                // because 1 − E1 = (1 − 1/F)².
                double tempdf = 1 - Math.Sqrt(1 - (N0) * E1 / (N0 + H0)) - 1 / F;
                return tempdf;
            }
            else
                return 0;
        }

        /// <summary>
        /// 纬度B增量
        /// </summary>
        /// <param name="B"></param>
        /// <param name="L"></param>
        /// <param name="H"></param>
        /// <returns></returns>
        public static double GetDeltaB(double B, double L, double H)
        {
            // A zero H0 gives a zero latitude change for every method; this matters for the final
            // branch, whose value does not scale with H0.
            if (H0 != 0)
            {
                if (expandmethod == ExpandMethod.expand)
                {
                    // N is the prime-vertical radius of curvature and M the meridian radius of
                    // curvature at B; dividing by M + H0 turns a length into radians.
                    double N = A / Math.Sqrt(1 - E1 * Math.Sin(B) * Math.Sin(B));
                    double M = A * (1 - E1) / Math.Sqrt((Math.Pow((1 - E1 * Math.Sin(B) * Math.Sin(B)), 3)));
                    double deltaa = GetDeltaA();
                    // H0, not the point's own H, sets the height in the denominator.
                    double tempda = deltaa * (N * E1 * Math.Sin(B) * Math.Cos(B) / (M + H0) / A);
                    return tempda;
                }
                else if (expandmethod == ExpandMethod.translation)
                {
                    //地心为原点假设

                    double xo = H0 * Math.Cos(B0) * Math.Cos(L0);
                    // xo, yo, zo scale the unit vector (cos B0 cos L0, cos B0 sin L0, sin B0) by
                    // H0, giving a shift of length H0 toward the reference point's direction.
                    double yo = H0 * Math.Cos(B0) * Math.Sin(L0);
                    double zo = H0 * Math.Sin(B0);
                    double N = A / Math.Sqrt(1 - E1 * Math.Sin(B) * Math.Sin(B));
                    double M = A * (1 - E1) / Math.Sqrt((Math.Pow((1 - E1 * Math.Sin(B) * Math.Sin(B)), 3)));
                    // Projects the shift onto the north direction at (B, L), which is (−sinB cosL,
                    // −sinB sinL, cosB).
                    double tempda = -Math.Sin(B) * Math.Cos(L) / (M + H0) * xo - Math.Sin(B) * Math.Sin(L) / (M + H0) * yo + Math.Cos(B) / (M + H0) * zo;
                    return tempda;
                }
                else if (expandmethod == ExpandMethod.morph)
                {
                    double N = A / Math.Sqrt(1 - E1 * Math.Sin(B) * Math.Sin(B));
                    double M = A * (1 - E1) / Math.Sqrt((Math.Pow((1 - E1 * Math.Sin(B) * Math.Sin(B)), 3)));
                    double deltaa = GetDeltaA();
                    double deltaf = GetDeltaF();
                    // The first term is the expand formula driven by Δa; the second adds the
                    // effect of Δf scaled by 1/(1 − 1/F).
                    double tempda = N * E1 * Math.Sin(B) * Math.Cos(B) / (M + H0) / A * deltaa + M * (2 - E1 * Math.Sin(B) * Math.Sin(B)) * Math.Sin(B) * Math.Cos(B) / (M + H0) / (1 - 1 / F) * deltaf;
                    return tempda;
                }
                else
                {
                    double tempw = 1 - E1 * Math.Sin(B) * Math.Sin(B);
                    double M = A * (1 - E1) / Math.Sqrt((Math.Pow((1 - E1 * Math.Sin(B) * Math.Sin(B)), 3)));
                    double tempda = A / tempw;
                    // Uses the point's own height H and divides by W², since tempw is 1 −
                    // E1·sin²B.
                    double tempdb = E1 * Math.Sin(B) * Math.Cos(B) / (M + H) / tempw;
                    return tempdb;
                }
            }
            else
                return 0;
        }

        /// <summary>
        /// 经度L增量
        /// </summary>
        /// <param name="B"></param>
        /// <param name="L"></param>
        /// <param name="H"></param>
        /// <returns></returns>
        public static double GetDeltaL(double B, double L, double H)
        {
            // Only the translation branch changes longitude. There is no H0 guard, but with H0 = 0
            // xo and yo are zero, so the result is still 0.
            if (expandmethod == ExpandMethod.expand)
            {

                return 0;
            }
            else if (expandmethod == ExpandMethod.translation)
            {
                double xo = H0 * Math.Cos(B0) * Math.Cos(L0);
                double yo = H0 * Math.Cos(B0) * Math.Sin(L0);
                double zo = H0 * Math.Sin(B0);
                double N = A / Math.Sqrt(1 - E1 * Math.Sin(B) * Math.Sin(B));
                // Projects the shift onto the east direction (−sinL, cosL, 0) and divides by (N +
                // H0)·cosB; near a pole cosB is tiny and the value grows without bound.
                double tempdl = -Math.Sin(L) / (N + H0) / Math.Cos(B) * xo + Math.Cos(L) / (N + H0) / Math.Cos(B) * yo;

                return tempdl;
            }
            else if (expandmethod == ExpandMethod.morph)
            {

                return 0;
            }
            else if (expandmethod == ExpandMethod.unknow)
            {

                return 0;
            }
            else
                return 0;
        }

        /// <summary>
        /// 高程变化
        /// </summary>
        /// <param name="B"></param>
        /// <param name="L"></param>
        /// <param name="H"></param>
        /// <returns></returns>
        public static double GetDeltaH(double B, double L, double H)
        {
            // N·(E1·sin²B − 1)/A equals −W because N/A = 1/W, so the height change is −Δa·W.
            if (expandmethod == ExpandMethod.expand)
            {
                double N = A / Math.Sqrt(1 - E1 * Math.Sin(B) * Math.Sin(B));
                double deltaa = GetDeltaA();
                double tempdh = deltaa * (N * (E1 * Math.Sin(B) * Math.Sin(B) - 1) / A);
                return tempdh;
            }
            else if (expandmethod == ExpandMethod.translation)
            {
                double xo = H0 * Math.Cos(B0) * Math.Cos(L0);
                double yo = H0 * Math.Cos(B0) * Math.Sin(L0);
                double zo = H0 * Math.Sin(B0);
                // Projects the shift onto the up direction at (B, L); at B = B0, L = L0 this gives
                // exactly H0.
                double tempdh = Math.Cos(B) * Math.Cos(L) * xo + Math.Cos(B) * Math.Sin(L) * yo + Math.Sin(B) * zo;
                return tempdh;
            }
            else if (expandmethod == ExpandMethod.morph)
            {
                double N = A / Math.Sqrt(1 - E1 * Math.Sin(B) * Math.Sin(B));
                double M = A * (1 - E1) / Math.Sqrt((Math.Pow((1 - E1 * Math.Sin(B) * Math.Sin(B)), 3)));
                double deltaa = GetDeltaA();
                double deltaf = GetDeltaF();
                // This uses (1 − 1/F) as GetDeltaB does, so the two morph branches treat F the
                // same way.
                double tempdh = N * (E1 * Math.Sin(B) * Math.Sin(B) - 1) / A * deltaa + M * (1 - E1 * Math.Sin(B) * Math.Sin(B)) * Math.Sin(B) * Math.Sin(B) / (1 - 1 / F) * deltaf;
                return tempdh;
            }
            else if (expandmethod == ExpandMethod.unknow)
            {
                // unknow leaves heights unchanged here, whereas GetDeltaA sends unknow to its
                // final branch.
                return 0;
            }
            else
            {
                // Reached only for a method other than the four tested; N0 equals what GetDeltaA's
                // final branch returns, and the result is −N0·W².
                double N0 = (1 - E1 * Math.Sin(B0) * Math.Sin(B0)) / Math.Sqrt(1 - E1) * H0;
                double tempw = 1 - E1 * Math.Sin(B) * Math.Sin(B);
                double tempdh = -N0 * tempw;
                return tempdh;
            }
        }


        /// <summary>
        /// 初始椭球长轴
        /// </summary>
        public static double A = 0;
        /// <summary>
        /// 初始椭球扁率
        /// </summary>
        public static double F = 0;
        /// <summary>
        /// 初始椭球第一偏心率
        /// </summary>
        public static double E1 = 0;
        /// <summary>
        /// 初始椭球的改正点
        /// </summary>
        public static double B0 = 0;
        /// <summary>
        /// 初始椭球的改正点
        /// </summary>
        public static double L0 = 0;
        /// <summary>
        /// 初始椭球的改正点
        /// </summary>
        public static double H0 = 0;


        /// <summary>
        /// Chooses the branch in every GetDelta method; it starts as unknow and changes only by
        /// direct assignment.
        /// </summary>
        public static ExpandMethod expandmethod = ExpandMethod.unknow;
    }

}

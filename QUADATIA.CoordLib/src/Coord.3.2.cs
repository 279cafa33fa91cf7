/*
 * Converts grid coordinates to latitude and longitude for six projection formulas: a transverse
 * Mercator offset from a reference latitude, Lambert conic with one or two standard parallels,
 * oblique stereographic, and two oblique Mercator forms, the latter two also mapped forward. It
 * also evaluates height-correction surfaces. Every projection method derives the squared
 * eccentricity e2 from the inverse flattening f, works in radians and returns results through ref
 * parameters; nothing is kept between calls. Several methods rely on other members of the partial
 * class: n2fpdiLcU as a logarithm and power base, WmIy4T8h3 for the Lambert latitude, and the
 * flags e2formula, IsEncrypted and processingmode. The private Math wrappers feed the oblique
 * Mercator methods.
 */
using System;
using System.Windows.Forms;
namespace QUADATIA.CoordLib
{
    public partial class Coord
    {
        /// <summary>
        /// Inverse transverse Mercator. x is subtracted from the meridian arc at latitude Bc, a
        /// footpoint latitude is solved from that arc by series, and B and L are expanded in powers
        /// of d = −y/N around it. h is not read. Example: f = 298.257223563 gives e2 ≈ 0.0066944
        /// and ep2 ≈ 0.0067395.
        /// </summary>
        public static void UTM_South_xtoB(double a, double f, double h, double Bc, double x, double y, double L0, ref double m_B, ref double m_L)
        {
            double e2 = 1.0 - Math.Pow(1.0 - 1.0 / f, 2.0);
            double ep2 = e2 / (1.0 - e2);
            double n, rho, footLat, e1, mu, t, c, d, arc, arc0;
            // c0 to c6 are the meridian-arc series coefficients truncated at e2 cubed; arc0 is the
            // arc length from the equator to Bc.
            double c0 = 1.0 - e2 / 4.0 - Math.Pow(e2, 2.0) * 3.0 / 64.0 - Math.Pow(e2, 3.0) * 5.0 / 256.0;
            double c2 = e2 * 3.0 / 8.0 + Math.Pow(e2, 2.0) * 3.0 / 32.0 + Math.Pow(e2, 3.0) * 45.0 / 1024.0;
            double c4 = Math.Pow(e2, 2.0) * 15.0 / 256.0 + Math.Pow(e2, 3.0) * 45.0 / 1024.0;
            double c6 = Math.Pow(e2, 3.0) * 35.0 / 3072.0;
            arc0 = a * (c0 * Bc - c2 * Math.Sin(2.0 * Bc) + c4 * Math.Sin(4.0 * Bc) - c6 * Math.Sin(6.0 * Bc));
            // A larger x shortens the arc, so the footpoint moves to a lower latitude; x = 0 keeps
            // the footpoint near Bc.
            arc = arc0 - x;
            mu = arc / (a * (1.0 - e2 / 4.0 - 3.0 * Math.Pow(e2, 2.0) / 64.0 - 5.0 * Math.Pow(e2, 3.0) / 256.0));
            // e1 and the four sine terms below invert the arc series, turning the rectifying
            // latitude mu into the footpoint latitude.
            e1 = (1.0 - Math.Sqrt(1.0 - e2)) / (1.0 + Math.Sqrt(1.0 - e2));
            footLat = mu + (e1 * 3.0 / 2.0 - Math.Pow(e1, 3.0) * 27.0 / 32.0) * Math.Sin(2.0 * mu);
            footLat += (Math.Pow(e1, 2.0) * 21.0 / 16.0 - Math.Pow(e1, 4.0) * 55.0 / 32.0) * Math.Sin(4.0 * mu);
            footLat += Math.Pow(e1, 3.0) * 151.0 / 96.0 * Math.Sin(6.0 * mu);
            footLat += Math.Pow(e1, 4.0) * 1097.0 / 512.0 * Math.Sin(8.0 * mu);
            rho = a * (1.0 - e2) / Math.Pow(1.0 - e2 * Math.Pow(Math.Sin(footLat), 2.0), 1.5);
            n = a / Math.Sqrt(1.0 - e2 * Math.Pow(Math.Sin(footLat), 2.0));
            t = Math.Pow(Math.Tan(footLat), 2.0);
            c = ep2 * Math.Pow(Math.Cos(footLat), 2.0);
            // y is negated, so a positive y yields m_L below L0.
            d = -y / n;
            // Only even powers of d appear, so the latitude correction ignores the sign of y; at y
            // = 0, m_B equals footLat and m_L equals L0.
            m_B = Math.Pow(d, 2.0) / 2.0 - (5.0 + 3.0 * t + 10.0 * c - 4.0 * Math.Pow(c, 2.0) - 9.0 * ep2) * Math.Pow(d, 4.0) / 24.0 + (61.0 + 90.0 * t + 298.0 * c + 45.0 * Math.Pow(t, 2.0) - 252.0 * ep2 - 3.0 * Math.Pow(c, 2.0)) * Math.Pow(d, 6.0) / 720.0;
            m_B = footLat - n * Math.Tan(footLat) / rho * m_B;
            m_L = d - (1.0 + 2.0 * t + c) * Math.Pow(d, 3.0) / 6.0 + (5.0 - 2.0 * c + 28.0 * t - 3.0 * Math.Pow(c, 2.0) + 8.0 * ep2 + 24.0 * Math.Pow(t, 2.0)) * Math.Pow(d, 5.0) / 120.0;
            m_L = L0 + m_L / Math.Cos(footLat);
        }
        /// <summary>
        /// Inverse Lambert conic with one standard parallel B0 scaled by k0. n = sin B0, the origin
        /// radius r0 is rebuilt, and (x, y) become the polar angle theta and radius rho about the
        /// cone apex. Longitude is set directly. Latitude is left to WmIy4T8h3, which receives m_B
        /// by reference together with a tolerance of 1e-08, the value 20, t and e.
        /// </summary>
        public static void Lambert_CC1SP_xtoB(double a, double f, double B0, double L0, double k0, double x, double y, ref double m_B, ref double m_L)
        {
            double m0, t0, e;
            double e2 = 1.0 - Math.Pow(1.0 - 1.0 / f, 2.0);
            e = Math.Sqrt(e2);
            m0 = Math.Cos(B0) / Math.Sqrt(1.0 - e2 * Math.Pow(Math.Sin(B0), 2.0));
            // t0 is tan(π/4 − B/2) divided by ((1 − e sinB)/(1 + e sinB))^(e/2) at the origin; the
            // same form gives every t below.
            t0 = Math.Tan(Math.PI / 4.0 - B0 / 2.0) / Math.Pow((1.0 - e * Math.Sin(B0)) / (1.0 + e * Math.Sin(B0)), e / 2.0);
            double n = Math.Sin(B0);
            // At B0 = 0, n is zero and this divides by zero.
            double fConst = m0 / (n * Math.Pow(t0, n));
            double r0 = a * fConst * Math.Pow(t0, n) * k0;
            // r0 − x is the distance from the apex along the central meridian. Math.Atan keeps
            // theta within (−π/2, π/2).
            double theta = Math.Atan(y / (r0 - x));
            m_L = theta / n + L0;
            double rho = Math.Sqrt(Math.Pow(y, 2.0) + Math.Pow(r0 - x, 2.0));
            // Gives rho the sign of n. When n < 0, fConst is also negative, so the ratio below
            // stays positive and t is real.
            rho = Math.Abs(rho) * n / Math.Abs(n);
            double t = Math.Pow(rho / (a * fConst * k0), 1.0 / n);
            WmIy4T8h3(ref m_B, 1e-08, 20, t, e);
        }
        /// <summary>
        /// Same inversion as Lambert_CC1SP_xtoB, but the cone constant comes from the two standard
        /// parallels B1 and B2 and no scale factor enters. B0 only sets the origin radius r0.
        /// </summary>
        public static void Lambert_CC2SP_xtoB(double a, double f, double B0, double L0, double B1, double B2, double x, double y, ref double m_B, ref double m_L)
        {
            double m1, m2, t1, t2, t0, e;
            double e2 = 1.0 - Math.Pow(1.0 - 1.0 / f, 2.0);
            e = Math.Sqrt(e2);
            m1 = Math.Cos(B1) / Math.Sqrt(1.0 - e2 * Math.Pow(Math.Sin(B1), 2.0));
            m2 = Math.Cos(B2) / Math.Sqrt(1.0 - e2 * Math.Pow(Math.Sin(B2), 2.0));
            t1 = Math.Tan(Math.PI / 4.0 - B1 / 2.0) / Math.Pow((1.0 - e * Math.Sin(B1)) / (1.0 + e * Math.Sin(B1)), e / 2.0);
            t2 = Math.Tan(Math.PI / 4.0 - B2 / 2.0) / Math.Pow((1.0 - e * Math.Sin(B2)) / (1.0 + e * Math.Sin(B2)), e / 2.0);
            t0 = Math.Tan(Math.PI / 4.0 - B0 / 2.0) / Math.Pow((1.0 - e * Math.Sin(B0)) / (1.0 + e * Math.Sin(B0)), e / 2.0);
            // The logarithm base cancels in the ratio, so Log10 gives the same n as natural logs.
            // If B1 equals B2, both logs are zero and n is NaN.
            double n = Math.Log10(m1 / m2) / Math.Log10(t1 / t2);
            // fConst is anchored on B1. B2 would give the same value, because n makes m/(n·t^n)
            // equal at both parallels.
            double fConst = m1 / (n * Math.Pow(t1, n));
            double r0 = a * fConst * Math.Pow(t0, n);
            double theta = Math.Atan(y / (r0 - x));
            m_L = theta / n + L0;
            double rho = Math.Sqrt(Math.Pow(y, 2.0) + Math.Pow(r0 - x, 2.0));
            rho = Math.Abs(rho) * n / Math.Abs(n);
            double t = Math.Pow(rho / (a * fConst), 1.0 / n);
            WmIy4T8h3(ref m_B, 1e-08, 20, t, e);
        }
        /// <summary>
        /// Inverse oblique stereographic through a conformal sphere. Constants from B0 give the
        /// sphere radius, exponent n, constant c and conformal origin latitude chi0. The planar
        /// point becomes conformal latitude chi and longitude, and the geodetic latitude is then
        /// refined iteratively. k0 multiplies m_x, m_y and the radius alike, so it cancels in every
        /// ratio that uses them.
        /// </summary>
        public static void Stereo_Oblique_xtoB(double a, double f, double B0, double L0, double k0, double m_x, double m_y, ref double m_B, ref double m_L)
        {
            double e;
            double e2 = 1.0 - Math.Pow(1.0 - 1.0 / f, 2.0);
            e = Math.Sqrt(e2);
            double radius, n, c;
            double rho0 = a * (1.0 - e2) / Math.Pow(1.0 - e2 * Math.Pow(Math.Sin(B0), 2.0), 1.5);
            double nu0 = a / Math.Sqrt(1.0 - e2 * Math.Pow(Math.Sin(B0), 2.0));
            // radius is the geometric mean of the meridian and prime-vertical radii at B0.
            radius = Math.Sqrt(rho0 * nu0);
            n = Math.Sqrt(1.0 + e2 * Math.Pow(Math.Cos(B0), 4.0) / (1.0 - e2));
            double sinRatio = (1.0 + Math.Sin(B0)) / (1.0 - Math.Sin(B0));
            double eRatio = (1.0 - e * Math.Sin(B0)) / (1.0 + e * Math.Sin(B0));
            double w1 = Math.Pow(sinRatio * Math.Pow(eRatio, e), n);
            double w0;
            // sinChi derived from w1 feeds c, which is chosen so that w0 = c·w1 yields chi0.
            double sinChi = (w1 - 1.0) / (w1 + 1.0);
            c = (n + Math.Sin(B0)) * (1.0 - sinChi) / ((n - Math.Sin(B0)) * (1.0 + sinChi));
            w0 = c * w1;
            double chi0 = Math.Asin((w0 - 1.0) / (w0 + 1.0));
            double lambda0 = L0;
            double gConst = 2.0 * radius * k0 * Math.Tan(Math.PI / 4.0 - chi0 / 2.0);
            double hConst = 4.0 * radius * k0 * Math.Tan(chi0) + gConst;
            // angleI and angleJ are the two auxiliary angles of the inverse; lambda is built from
            // angleJ plus twice angleI.
            double angleI = Math.Atan(m_y * k0 / (hConst + m_x * k0));
            double angleJ = Math.Atan(m_y * k0 / (gConst - m_x * k0)) - angleI;
            double chi;
            double lambda = angleJ + 2.0 * angleI + lambda0;
            chi = chi0 + 2.0 * Math.Atan((m_x * k0 - m_y * k0 * Math.Tan(angleJ / 2.0)) / (2.0 * radius * k0));
            // Dividing by n undoes the longitude scaling of the sphere. A conformal offset of 0.02
            // rad with n = 1.001 becomes about 0.01998 rad from L0.
            m_L = (lambda - lambda0) / n + lambda0;
            // psi is the isometric latitude of chi, taken in logarithms to the base n2fpdiLcU and
            // divided by n. The next line turns it into the starting latitude.
            double psi = 0.5 * Math.Log10((1.0 + Math.Sin(chi)) / (c * (1.0 - Math.Sin(chi)))) / Math.Log10(n2fpdiLcU) / n;
            m_B = 2.0 * Math.Atan(Math.Pow(n2fpdiLcU, psi)) - Math.PI / 2.0;
            double psiB, delta;
            int iteration = 0;
            bool again;
            do
            {
                // Each pass compares the isometric value of the current m_B with psi. It then
                // moves m_B by the gap scaled by cos B·(1 − e2 sin²B)/(1 − e2).
                psiB = Math.Log10(Math.Tan(m_B / 2.0 + Math.PI / 4.0) * Math.Pow((1.0 - e * Math.Sin(m_B)) / (1.0 + e * Math.Sin(m_B)), e / 2.0)) / Math.Log10(n2fpdiLcU);
                delta = (psiB - psi) * Math.Cos(m_B) * (1.0 - e2 * Math.Pow(Math.Sin(m_B), 2.0)) / (1.0 - e2);
                m_B = m_B - delta;
                iteration++;
                // The loop runs at least once. It stops when the step is at most 1e-08 or after 10
                // passes, and m_B keeps the last estimate either way.
                again = Math.Abs(delta) > 1E-08 && iteration < 10;
            }
            while (again);
        }
        /// <summary>
        /// Returns 1, −1 or 0. NaN fails both comparisons and gives 0, which zeroes every oblique
        /// Mercator term it multiplies.
        /// </summary>
        private static int SignOf(double value)
        {
            int sign = 0;
            if (value > 0.0)
            {
                sign = 1;
            }
            else if (value < 0.0)
            {
                sign = -1;
            }
            return sign;
        }
        /// <summary>
        /// Single-call wrappers around System.Math. InverseSinOf and InverseTanOf return the same
        /// as AsinOf and AtanOf, and NaturalLogOf differs from Log10Of only in base.
        /// </summary>
        private static double SqrtOf(double value)
        {
            return Math.Sqrt(value);
        }
        private static double PowOf(double value, double power)
        {
            return Math.Pow(value, power);
        }
        private static double SinOf(double value)
        {
            return Math.Sin(value);
        }
        private static double CosOf(double value)
        {
            return Math.Cos(value);
        }
        private static double TanOf(double value)
        {
            return Math.Tan(value);
        }
        private static double AsinOf(double value)
        {
            return Math.Asin(value);
        }
        private static double AtanOf(double value)
        {
            return Math.Atan(value);
        }
        private static double AbsOf(double value)
        {
            return Math.Abs(value);
        }
        private static double Log10Of(double value)
        {
            return Math.Log10(value);
        }
        private static double InverseSinOf(double value)
        {
            return Math.Asin(value);
        }
        private static double NaturalLogOf(double value)
        {
            return Math.Log(value);
        }
        private static double InverseTanOf(double value)
        {
            return Math.Atan(value);
        }
        /// <summary>
        /// Forward oblique Mercator. Constants at the centre B0 and azimuth B1 give the aposphere
        /// parameters and the origin longitude lambda0. The point is mapped to skew coordinates
        /// (uCoord, vCoord), shifted by uc, rotated by B2 and divided by Kc. Mecator_Oblique_xtoB
        /// repeats the same constants and undoes each step in reverse order.
        /// </summary>
        public static void Mecator_Oblique_Btox(double a, double f, double B0, double L0, double Kc, double B1, double B2, double B, double L, ref double x, ref double y)
        {
            double e;
            double e2 = 1.0 - PowOf(1.0 - 1.0 / f, 2.0);
            e = SqrtOf(e2);
            double bConst, aConst, t0, d, fConst, eConst, g, gamma0, lambda0, uc, t, q, s, tConst, v, u, vCoord, uCoord;
            // For this exact a/f pair, e and e2 are replaced by fixed values; any other pair, even
            // one differing in the last digit, keeps the values derived from f.
            if (a == 6377298.556 && f == 300.8017)
            {
                e = 0.081472981;
                e2 = 0.006637847;
            }
            bConst = SqrtOf(1.0 + e2 * PowOf(CosOf(B0), 4.0) / (1.0 - e2));
            aConst = a * bConst * Kc * SqrtOf(1.0 - e2) / (1.0 - e2 * PowOf(SinOf(B0), 2.0));
            t0 = TanOf(Math.PI / 4.0 - B0 / 2.0) / PowOf((1.0 - e * SinOf(B0)) / (1.0 + e * SinOf(B0)), e / 2.0);
            d = bConst * SqrtOf(1.0 - e2) / (CosOf(B0) * SqrtOf(1.0 - e2 * PowOf(SinOf(B0), 2.0)));
            // With d below 1, d·d − 1 would be negative under the square root, so fConst takes d
            // itself and uc is set to 0 below.
            if (d < 1.0)
            {
                fConst = d;
            }
            else
            {
                // SignOf(B0) picks the root matching the hemisphere of the centre; at B0 = 0 the
                // root term drops out.
                fConst = d + SqrtOf(d * d - 1.0) * SignOf(B0);
            }
            eConst = fConst * PowOf(t0, bConst);
            g = (fConst - 1.0 / fConst) / 2.0;
            // sin B1 / d above 1 makes Asin return NaN, which spreads to every result.
            gamma0 = AsinOf(SinOf(B1) / d);
            lambda0 = L0 - AsinOf(g * TanOf(gamma0)) / bConst;
            if (d < 1.0)
            {
                uc = 0.0;
            }
            else
            {
                uc = aConst / bConst * AtanOf(SqrtOf(d * d - 1.0) / CosOf(B1)) * SignOf(B0);
            }
            t = TanOf(Math.PI / 4.0 - B / 2.0) / PowOf((1.0 - e * SinOf(B)) / (1.0 + e * SinOf(B)), e / 2.0);
            q = eConst / PowOf(t, bConst);
            s = (q - 1.0 / q) / 2.0;
            tConst = (q + 1.0 / q) / 2.0;
            v = SinOf(bConst * (L - lambda0));
            u = (-1.0 * v * CosOf(gamma0) + s * SinOf(gamma0)) / tConst;
            // The Log10 ratio yields a logarithm to the base n2fpdiLcU.
            vCoord = aConst * Log10Of((1.0 - u) / (1.0 + u)) / (2.0 * bConst) / Log10Of(n2fpdiLcU);
            // Shifts the u origin by |uc| in the direction of the sign of B0.
            uCoord = aConst * AtanOf((s * CosOf(gamma0) + v * SinOf(gamma0)) / CosOf(bConst * (L - lambda0))) / bConst - AbsOf(uc) * SignOf(B0);
            // Rotation by B2: B2 = 0 gives y = vCoord and x = uCoord.
            y = vCoord * CosOf(B2) + uCoord * SinOf(B2);
            x = uCoord * CosOf(B2) - vCoord * SinOf(B2);
            // Every length term is proportional to aConst, which contains Kc, so these divisions
            // cancel Kc from the returned x and y.
            x = x / Kc;
            y = y / Kc;
        }
        /// <summary>
        /// Inverse of Mecator_Oblique_Btox with the same constants and the same fixed-value case
        /// for one a/f pair. x and y are multiplied by Kc, rotated back by B2 and shifted by uc.
        /// They are then turned into q, s, tConst, v and u, then into the conformal latitude chi,
        /// which a sine series converts to B. L follows from lambda0.
        /// </summary>
        public static void Mecator_Oblique_xtoB(double a, double f, double B0, double L0, double Kc, double B1, double B2, double x, double y, ref double B, ref double L)
        {
            double e;
            double e2 = 1.0 - PowOf(1.0 - 1.0 / f, 2.0);
            e = SqrtOf(e2);
            double bConst, aConst, t0, d, fConst, eConst, g, gamma0, lambda0, uc, vCoord, uCoord, q, s, tConst, v, u, t, chi;
            if (a == 6377298.556 && f == 300.8017)
            {
                e = 0.081472981;
                e2 = 0.006637847;
            }
            bConst = SqrtOf(1.0 + e2 * PowOf(CosOf(B0), 4.0) / (1.0 - e2));
            aConst = a * bConst * Kc * SqrtOf(1.0 - e2) / (1.0 - e2 * PowOf(SinOf(B0), 2.0));
            t0 = TanOf(Math.PI / 4.0 - B0 / 2.0) / PowOf((1.0 - e * SinOf(B0)) / (1.0 + e * SinOf(B0)), e / 2.0);
            d = bConst * SqrtOf(1.0 - e2) / (CosOf(B0) * SqrtOf(1.0 - e2 * PowOf(SinOf(B0), 2.0)));
            if (d < 1.0)
            {
                fConst = d;
            }
            else
            {
                fConst = d + SqrtOf(d * d - 1.0) * SignOf(B0);
            }
            eConst = fConst * PowOf(t0, bConst);
            g = (fConst - 1.0 / fConst) / 2.0;
            gamma0 = AsinOf(SinOf(B1) / d);
            lambda0 = L0 - AsinOf(g * TanOf(gamma0)) / bConst;
            if (d < 1.0)
            {
                uc = 0.0;
            }
            else
            {
                uc = aConst / bConst * AtanOf(SqrtOf(d * d - 1.0) / CosOf(B1)) * SignOf(B0);
            }
            // Undoes the final division by Kc in Mecator_Oblique_Btox before the rotation.
            x *= Kc;
            y *= Kc;
            vCoord = y * CosOf(B2) - x * SinOf(B2);
            uCoord = x * CosOf(B2) + y * SinOf(B2) + AbsOf(uc) * SignOf(B0);
            // Inverts the base-n2fpdiLcU logarithm of the forward map; vCoord = 0 gives q = 1, s =
            // 0 and tConst = 1.
            q = PowOf(n2fpdiLcU, -1.0 * bConst * vCoord / aConst);
            s = (q - 1.0 / q) / 2.0;
            tConst = (q + 1.0 / q) / 2.0;
            v = SinOf(bConst * uCoord / aConst);
            u = (v * CosOf(gamma0) + s * SinOf(gamma0)) / tConst;
            // u = ±1 makes the square-root ratio zero or infinite, so such points have no finite
            // latitude.
            t = PowOf(eConst / SqrtOf((1.0 + u) / (1.0 - u)), 1.0 / bConst);
            chi = Math.PI / 2.0 - 2.0 * AtanOf(t);
            // Series in sin 2χ to sin 8χ, with coefficients up to e2 to the fourth power; at chi =
            // 0 every sine vanishes and B = 0.
            B = chi + SinOf(2.0 * chi) * (0.5 * e2 + 0.20833333333333334 * PowOf(e2, 2.0) + 0.08333333333333333 * PowOf(e2, 3.0) + 0.03611111111111111 * PowOf(e2, 4.0)) + SinOf(4.0 * chi) * (0.14583333333333334 * PowOf(e2, 2.0) + 0.12083333333333333 * PowOf(e2, 3.0) + 0.07039930555555556 * PowOf(e2, 4.0)) + SinOf(6.0 * chi) * (0.058333333333333334 * PowOf(e2, 3.0) + 0.07232142857142858 * PowOf(e2, 4.0)) + SinOf(8.0 * chi) * (0.026531498015873015 * PowOf(e2, 4.0));
            L = lambda0 - AtanOf((s * CosOf(gamma0) - v * SinOf(gamma0)) / CosOf(bConst * uCoord / aConst)) / bConst;
        }
        /// <summary>
        /// Forward oblique Mercator in two variants chosen by B1. Within 1e-06 rad of π/2 it maps
        /// through a conformal sphere oriented by B0. Otherwise it uses the aposphere steps of
        /// Mecator_Oblique_Btox with natural logarithms, no uc shift and no final division by Kc.
        /// e2formula equal to 1 enables the eccentricity overrides below.
        /// </summary>
        public static void Mecator_HotineOblique_Btox(double a, double f, double B0, double L0, double Kc, double B1, double B2, double B, double L, ref double x, ref double y)
        {
            double e;
            double e2 = 1.0 - PowOf(1.0 - 1.0 / f, 2.0);
            e = SqrtOf(e2);
            double semiMinor, bConst, aConst, chi0, k, w, chi, lambda, lng, lat, east, north;
            double t0, d, fConst, eConst, g, gamma0, lambda0, t, q, s, tConst, v, u, vCoord, uCoord;
            if (e2formula == 1)
            {
                if (a == 6377298.556 && f == 300.8017)
                {
                    e = 0.081472981;
                    e2 = 0.006637847;
                }
                else
                {
                    // Rebuilds e2 from the semi-minor axis, which algebraically equals the value
                    // from f; e is left unchanged here.
                    semiMinor = a * ((f - 1.0) / f);
                    e2 = (a * a - semiMinor * semiMinor) / (a * a);
                }
            }
            // This branch reads neither Kc nor B2: aConst omits Kc and the result is not rotated.
            if (Math.Abs(B1 - Math.PI / 2.0) < 1e-06)
            {
                // e is rebuilt from e2, so for the fixed-value a/f pair it becomes the square root
                // of the fixed e2.
                e = SqrtOf(e2);
                aConst = a * SqrtOf(1.0 - e2) / (1.0 - e2 * PowOf(SinOf(B0), 2.0));
                bConst = SqrtOf(1.0 + e2 * PowOf(CosOf(B0), 4.0) / (1.0 - e2));
                chi0 = InverseSinOf(SinOf(B0) / bConst);
                // k makes w below return chi0 when B equals B0, tying the sphere to the ellipsoid
                // at the centre.
                k = NaturalLogOf(TanOf(Math.PI / 4.0 + chi0 / 2.0)) - bConst * NaturalLogOf(TanOf(Math.PI / 4.0 + B0 / 2.0)) + bConst * e / 2.0 * NaturalLogOf((1.0 + e * SinOf(B0)) / (1.0 - e * SinOf(B0)));
                w = bConst * NaturalLogOf(TanOf(Math.PI / 4.0 + B / 2.0)) - bConst * e / 2.0 * NaturalLogOf((1.0 + e * SinOf(B)) / (1.0 - e * SinOf(B))) + k;
                chi = 2.0 * (InverseTanOf(PowOf(Math.E, w)) - Math.PI / 4.0);
                lambda = bConst * (L - L0);
                // lng and lat are coordinates on the rotated sphere; at B = B0 and L = L0 both are
                // 0, so the point maps to the origin.
                lng = InverseTanOf(SinOf(lambda) / (SinOf(chi0) * TanOf(chi) + CosOf(chi0) * CosOf(lambda)));
                lat = InverseSinOf(CosOf(chi0) * SinOf(chi) - SinOf(chi0) * CosOf(chi) * CosOf(lambda));
                east = aConst * lng;
                // Spherical Mercator northing: half of ln((1 + sin lat)/(1 − sin lat)), scaled by
                // aConst.
                north = aConst / 2.0 * NaturalLogOf((1.0 + SinOf(lat)) / (1.0 - SinOf(lat)));
                // Easting goes to y and northing to x, the same axis convention as the other
                // branch.
                y = east;
                x = north;
            }
            else
            {
                bConst = SqrtOf(1.0 + e2 * PowOf(CosOf(B0), 4.0) / (1.0 - e2));
                aConst = a * bConst * Kc * SqrtOf(1.0 - e2) / (1.0 - e2 * PowOf(SinOf(B0), 2.0));
                t0 = TanOf(Math.PI / 4.0 - B0 / 2.0) / PowOf((1.0 - e * SinOf(B0)) / (1.0 + e * SinOf(B0)), e / 2.0);
                d = bConst * SqrtOf(1.0 - e2) / (CosOf(B0) * SqrtOf(1.0 - e2 * PowOf(SinOf(B0), 2.0)));
                if (d < 1.0)
                {
                    fConst = d;
                }
                else
                {
                    fConst = d + SqrtOf(d * d - 1.0) * SignOf(B0);
                }
                eConst = fConst * PowOf(t0, bConst);
                g = (fConst - 1.0 / fConst) / 2.0;
                gamma0 = AsinOf(SinOf(B1) / d);
                lambda0 = L0 - AsinOf(g * TanOf(gamma0)) / bConst;
                t = TanOf(Math.PI / 4.0 - B / 2.0) / PowOf((1.0 - e * SinOf(B)) / (1.0 + e * SinOf(B)), e / 2.0);
                q = eConst / PowOf(t, bConst);
                s = (q - 1.0 / q) / 2.0;
                tConst = (q + 1.0 / q) / 2.0;
                v = SinOf(bConst * (L - lambda0));
                u = (-1.0 * v * CosOf(gamma0) + s * SinOf(gamma0)) / tConst;
                vCoord = aConst * Math.Log((1.0 - u) / (1.0 + u)) / (2.0 * bConst);
                // No uc offset is applied, so u is measured from the natural origin.
                uCoord = aConst / bConst * AtanOf((s * CosOf(gamma0) + v * SinOf(gamma0)) / CosOf(bConst * (L - lambda0)));
                y = vCoord * CosOf(B2) + uCoord * SinOf(B2);
                x = uCoord * CosOf(B2) - vCoord * SinOf(B2);
            }
        }
        /// <summary>
        /// Inverse of Mecator_HotineOblique_Btox with the same split on B1. Near π/2 it undoes the
        /// spherical Mercator and the rotation, then iterates the latitude. Otherwise it follows
        /// Mecator_Oblique_xtoB without the Kc scaling or uc shift. e2formula equal to 1 only
        /// applies the fixed-value case for the single a/f pair.
        /// </summary>
        public static void Mecator_HotineOblique_xtoB(double a, double f, double B0, double L0, double Kc, double B1, double B2, double x, double y, ref double B, ref double L)
        {
            double e;
            double e2 = 1.0 - PowOf(1.0 - 1.0 / f, 2.0);
            e = SqrtOf(e2);
            double bConst, aConst, chi0, k, w, chi, lambda, lng, lat, east, north, previous;
            double t0, d, fConst, eConst, g, gamma0, lambda0, vCoord, uCoord, q, s, tConst, v, u, t;
            if (e2formula == 1)
            {
                if (a == 6377298.556 && f == 300.8017)
                {
                    e = 0.081472981;
                    e2 = 0.006637847;
                }
            }
            if (Math.Abs(B1 - Math.PI / 2.0) < 1e-06)
            {
                // Constants match the forward branch, so k again maps B0 to chi0.
                aConst = a * SqrtOf(1.0 - e2) / (1.0 - e2 * PowOf(SinOf(B0), 2.0));
                bConst = SqrtOf(1.0 + e2 * PowOf(CosOf(B0), 4.0) / (1.0 - e2));
                chi0 = InverseSinOf(SinOf(B0) / bConst);
                k = NaturalLogOf(TanOf(Math.PI / 4.0 + chi0 / 2.0)) - bConst * NaturalLogOf(TanOf(Math.PI / 4.0 + B0 / 2.0)) + bConst * e / 2.0 * NaturalLogOf((1.0 + e * SinOf(B0)) / (1.0 - e * SinOf(B0)));
                east = y;
                north = x;
                lng = east / aConst;
                // Inverse spherical Mercator: north = 0 gives lat = 0.
                lat = 2.0 * (InverseTanOf(Math.Exp(north / aConst)) - Math.PI / 4.0);
                // Rotates back to conformal latitude chi and longitude lambda; at the origin chi =
                // chi0 and lambda = 0, so L = L0.
                chi = InverseSinOf(CosOf(chi0) * SinOf(lat) + SinOf(chi0) * CosOf(lat) * CosOf(lng));
                lambda = InverseTanOf(SinOf(lng) / (CosOf(chi0) * CosOf(lng) - SinOf(chi0) * TanOf(lat)));
                L = L0 + lambda / bConst;
                // chi is the first guess. Each pass rebuilds w from chi and the previous B and
                // converts it back with 2·atan(e^w) − π/2.
                B = chi;
                do
                {
                    previous = B;
                    w = (NaturalLogOf(TanOf(Math.PI / 4.0 + chi / 2.0)) - k) / bConst + e * NaturalLogOf(TanOf(Math.PI / 4.0 + InverseSinOf(e * SinOf(previous)) / 2.0));
                    // The loop ends only when two successive B differ by at most 1e-14; there is
                    // no pass limit.
                    B = 2.0 * InverseTanOf(Math.Exp(w)) - Math.PI / 2.0;
                }
                while (Math.Abs(B - previous) > 1E-14);
            }
            else
            {
                bConst = SqrtOf(1.0 + e2 * PowOf(CosOf(B0), 4.0) / (1.0 - e2));
                aConst = a * bConst * Kc * SqrtOf(1.0 - e2) / (1.0 - e2 * PowOf(SinOf(B0), 2.0));
                t0 = TanOf(Math.PI / 4.0 - B0 / 2.0) / PowOf((1.0 - e * SinOf(B0)) / (1.0 + e * SinOf(B0)), e / 2.0);
                d = bConst * SqrtOf(1.0 - e2) / (CosOf(B0) * SqrtOf(1.0 - e2 * PowOf(SinOf(B0), 2.0)));
                if (d < 1.0)
                {
                    fConst = d;
                }
                else
                {
                    fConst = d + SqrtOf(d * d - 1.0) * SignOf(B0);
                }
                eConst = fConst * PowOf(t0, bConst);
                g = (fConst - 1.0 / fConst) / 2.0;
                gamma0 = AsinOf(SinOf(B1) / d);
                lambda0 = L0 - AsinOf(g * TanOf(gamma0)) / bConst;
                // Rotation back by B2 without multiplying by Kc or adding uc, matching a forward
                // transform that applies neither.
                vCoord = y * CosOf(B2) - x * SinOf(B2);
                uCoord = x * CosOf(B2) + y * SinOf(B2);
                q = PowOf(n2fpdiLcU, -1.0 * bConst * vCoord / aConst);
                s = (q - 1.0 / q) / 2.0;
                tConst = (q + 1.0 / q) / 2.0;
                v = SinOf(bConst * uCoord / aConst);
                u = (v * CosOf(gamma0) + s * SinOf(gamma0)) / tConst;
                t = PowOf(eConst / SqrtOf((1.0 + u) / (1.0 - u)), 1.0 / bConst);
                chi = Math.PI / 2.0 - 2.0 * AtanOf(t);
                B = chi + SinOf(2.0 * chi) * (0.5 * e2 + 0.20833333333333334 * PowOf(e2, 2.0) + 0.08333333333333333 * PowOf(e2, 3.0) + 0.03611111111111111 * PowOf(e2, 4.0)) + SinOf(4.0 * chi) * (0.14583333333333334 * PowOf(e2, 2.0) + 0.12083333333333333 * PowOf(e2, 3.0) + 0.07039930555555556 * PowOf(e2, 4.0)) + SinOf(6.0 * chi) * (0.058333333333333334 * PowOf(e2, 3.0) + 0.07232142857142858 * PowOf(e2, 4.0)) + SinOf(8.0 * chi) * (0.026531498015873015 * PowOf(e2, 4.0));
                L = lambda0 - AtanOf((s * CosOf(gamma0) - v * SinOf(gamma0)) / CosOf(bConst * uCoord / aConst)) / bConst;
            }
        }
        /// <summary>
        /// Evaluates a height correction at (x, y) from the model selected by Model and the
        /// coefficients in par. When IsEncrypted is 1, par is decrypted with par.EncryptionPWD
        /// before any coefficient is read and encrypted again before returning.
        /// </summary>
        public static double HFixCalus(HFixEnum Model, ZHDHFixPar par, double x, double y)
        {
            if (IsEncrypted == 1)
            {
                par.Decrypt(par.EncryptionPWD);
            }
            double fix = 0.0;
            // Model values without a case leave fix at 0.
            switch (Model)
            {
                case HFixEnum.None:
                    fix = 0.0;
                    break;
                case HFixEnum.Constant:
                    // processingmode other than 0 reverses the sign of the constant model only;
                    // the plane and curve results are never negated.
                    if (processingmode == 0)
                    {
                        fix = par.A;
                    }
                    else
                    {
                        fix = -par.A;
                    }
                    break;
                case HFixEnum.Pane:
                    // Plane example: A = 0.1, B = 0.001, C = 0 at x = 100 gives 0.1 + 0.1 = 0.2.
                    fix = par.A + par.B * x + par.C * y;
                    break;
                case HFixEnum.Curve:
                    // Quadratic surface in x and y with the cross term F·x·y.
                    fix = par.A + par.B * x + par.C * y + par.D * Math.Pow(x, 2.0) + par.E * Math.Pow(y, 2.0) + par.F * x * y;
                    break;
            }
            if (IsEncrypted == 1)
            {
                par.Encrypt(par.EncryptionPWD);
            }
            return fix;
        }
        /// <summary>
        /// Plane correction around the origin (N0, E0) with slopes Kb and Kl scaled by 1e-06,
        /// returned with reversed sign. Example: H0 = 0.5, Kb = 2, Kl = 0 and x − N0 = 1000 give
        /// 0.5 + 0.002 = 0.502, returned as −0.502.
        /// </summary>
        public static double TGOHFixCalus(ZHDTGOHFixPar par, double x, double y)
        {
            double fix = -(par.H0 + par.Kb * 1E-06 * (x - par.N0) + par.Kl * 1E-06 * (y - par.E0));
            return fix;
        }
        /// <summary>
        /// Plane in the latitude and longitude differences from B0 and L0, with no 1e-06 scaling
        /// and no sign reversal; dB = B0 and dL = L0 return H0.
        /// </summary>
        public static double FreeHFixCalus(QUADATIAFreeHFixPar par, double dB, double dL)
        {
            double fix = par.H0 + par.Kb * (dB - par.B0) + par.Kl * (dL - par.L0);
            return fix;
        }
    }
}

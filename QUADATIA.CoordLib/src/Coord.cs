/*
 * Converts between geodetic latitude and longitude (B, L, in radians) and plane grid coordinates
 * for several projections on an ellipsoid given by semi-major axis a and inverse flattening f. It
 * covers transverse Mercator (northern and southern UTM, Gauss), Lambert conic with one or two
 * standard parallels, Mercator, Web Mercator, oblique stereographic and oblique Mercator. Each
 * public method is static, derives e² from f itself and returns its results through ref
 * parameters, so the calls can run in any order. In the transverse Mercator, conic, Mercator and
 * stereographic methods, x runs along the meridian (north) and y across it. Gauss_xtoB and the
 * inverse Lambert and Mercator methods also use the shared members e2formula, expandmethod,
 * EllipsoidExpand, IterateLatitude and FindRoots.
 */
using System;

namespace QUADATIA.CoordLib
{
    public partial class Coord
    {
        /// <summary>
        /// Forward southern transverse Mercator: x is the meridian arc from Bc to B plus the series
        /// terms, y is the easting series, and both are negated before they are returned.
        /// </summary>
        public static void UTM_South_Btox(double a, double f, double h, double Bc, double B, double L, double L0, ref double m_x, ref double m_y)
        {
            // e² = 1 − (1 − 1/f)², which equals (a² − b²)/a² with b = a(1 − 1/f); for f ≈ 298.257
            // it gives about 0.00669.
            double e2 = 1 - Math.Pow(1 - 1 / f, 2);
            // eta2 is e²/(1 − e²); n2 = eta2·cos²B and t2 = tan²B are the latitude terms of the
            // series below.
            double eta2 = e2 / (1 - e2);
            double n2 = eta2 * Math.Pow(Math.Cos(B), 2);
            double t2 = Math.Pow(Math.Tan(B), 2);
            // The series run in powers of (L − L0)·cos B, so L and L0 must be in radians.
            double l = (L - L0) * Math.Cos(B);

            double single;
            double m;
            // D, E, F and G are the meridian arc series coefficients, arc(φ) = a(Dφ − E sin2φ + F
            // sin4φ − G sin6φ); single is the arc to B and m the arc to Bc, so x is 0 at latitude
            // Bc.
            double D = 1 - e2 / 4 - Math.Pow(e2, 2) * 3 / 64 - Math.Pow(e2, 3) * 5 / 256;
            double E = e2 * 3 / 8 + Math.Pow(e2, 2) * 3 / 32 + Math.Pow(e2, 3) * 45 / 1024;
            double F = Math.Pow(e2, 2) * 15 / 256 + Math.Pow(e2, 3) * 45 / 1024;
            double G = Math.Pow(e2, 3) * 35 / 3072;
            single = a * (D * B - E * Math.Sin(2 * B) + F * Math.Sin(4 * B) - G * Math.Sin(6 * B));
            m = a * (D * Bc - E * Math.Sin(2 * Bc) + F * Math.Sin(4 * Bc) - G * Math.Sin(6 * Bc));

            // W is the prime vertical radius N = a/√(1 − e² sin²B).
            double W = a / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B), 2));
            m_y = -(W * (l + (1 - t2 + n2) * Math.Pow(l, 3) / 6 + (5 - 18 * t2 + Math.Pow(t2, 2) + 72 * n2 - 58 * eta2) * Math.Pow(l, 5) / 120));
            // m_x first holds the l²/2, l⁴ and l⁶ bracket; the next line scales it by N·tan B and
            // adds the arc difference. Example: B = Bc and L = L0 give l = 0, so both outputs are
            // zero.
            m_x = Math.Pow(l, 2) / 2 + (5 - t2 + 9 * n2 + 4 * Math.Pow(n2, 2)) * Math.Pow(l, 4) / 24 + (61 - 58 * t2 + Math.Pow(t2, 2) + 600 * n2 - 330 * eta2) * Math.Pow(l, 6) / 720;
            m_x = -(single - m + W * Math.Tan(B) * m_x);
        }
        /// <summary>
        /// Lambert conic with one standard parallel B0 and scale k0: the radius is r =
        /// a·C·t(B)^n0·k0 with cone constant n0 = sin B0, and r0 is the radius at B0.
        /// </summary>
        public static void Lambert_CC1SP_Btox(double a, double f, double B0, double L0, double k0, double B, double L, ref double x, ref double y)
        {
            double e, R0, m;
            double e2 = 1 - Math.Pow(1 - 1 / f, 2);
            e = Math.Sqrt(e2);
            // R0 is cos B0/√(1 − e² sin²B0), the parallel radius at B0 divided by a; m and n are
            // t(φ) = tan(π/4 − φ/2)/((1 − e sinφ)/(1 + e sinφ))^(e/2) at B0 and at B.
            R0 = Math.Cos(B0) / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B0), 2));
            m = Math.Tan(Math.PI / 4 - B0 / 2) / Math.Pow((1 - e * Math.Sin(B0)) / (1 + e * Math.Sin(B0)), e / 2);
            double n;
            n = Math.Tan(Math.PI / 4 - B / 2) / Math.Pow((1 - e * Math.Sin(B)) / (1 + e * Math.Sin(B)), e / 2);
            double n0 = Math.Sin(B0);
            // C is chosen so that a·C·m^n0 = a·R0/n0, the cone radius along the standard parallel.
            double C = R0 / (n0 * Math.Pow(m, n0));
            
            double r = a * C * Math.Pow(n, n0) * k0;
            double r0 = 0.0;
            // When B0 is within 1e-12 of π/2, r0 stays 0 and the grid origin sits at the cone
            // apex.
            if (Math.Abs(B0 - Math.PI / 2) > 1e-12)
            {
                r0 = a * C * Math.Pow(m, n0) * k0;
            }
            
            // Example: B = B0 and L = L0 give theta = 0 and r = r0, so x = y = 0.
            double theta = n0 * (L - L0);
            x = r0 - r * Math.Cos(theta);
            y = r * Math.Sin(theta);
        }
        /// <summary>
        /// Lambert conic with two standard parallels B1 and B2 and origin latitude B0; there is no
        /// scale factor here.
        /// </summary>
        public static void Lambert_CC2SP_Btox(double a, double f, double B0, double L0, double B1, double B2, double B, double L, ref double x, ref double y)
        {
            double e, R1, R2, n1, n2, m0, m;
            double e2 = 1 - Math.Pow(1 - 1 / f, 2);
            e = Math.Sqrt(e2);
            R1 = Math.Cos(B1) / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B1), 2));
            R2 = Math.Cos(B2) / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B2), 2));
            n1 = Math.Tan(Math.PI / 4 - B1 / 2) / Math.Pow((1 - e * Math.Sin(B1)) / (1 + e * Math.Sin(B1)), e / 2);
            n2 = Math.Tan(Math.PI / 4 - B2 / 2) / Math.Pow((1 - e * Math.Sin(B2)) / (1 + e * Math.Sin(B2)), e / 2);
            m0 = Math.Tan(Math.PI / 4 - B0 / 2) / Math.Pow((1 - e * Math.Sin(B0)) / (1 + e * Math.Sin(B0)), e / 2);
            m = Math.Tan(Math.PI / 4 - B / 2) / Math.Pow((1 - e * Math.Sin(B)) / (1 + e * Math.Sin(B)), e / 2);

            // The cone constant is a ratio of logarithms, so the base-10 logs give the same value
            // as natural logs. If B1 equals B2, both logs are 0 and m1 is NaN.
            double m1 = Math.Log10(R1 / R2) / Math.Log10(n1 / n2);
            // C makes a·C·n1^m1 equal a·R1/m1, the cone radius on parallel B1.
            double C = R1 / (m1 * Math.Pow(n1, m1));
            double r = a * C * Math.Pow(m, m1);
            double r0 = 0;
            if (Math.Abs(B0 - Math.PI / 2) > 1e-12)
            {
                r0 = a * C * Math.Pow(m0, m1);
            }
            double theta = m1 * (L - L0);
            y = r * Math.Sin(theta);
            x = r0 - r * Math.Cos(theta);
        }
        /// <summary>
        /// Spherical Mercator on radius R, with FN and FE added to x and y. Example: B = 0 gives ln
        /// tan(π/4) = ln 1 = 0, so x = FN; L = L0 gives y = FE.
        /// </summary>
        public static void Web_Mecator_Btox(double B0, double L0, double FN, double FE, double R, double B, double L, ref double x, ref double y)
        {
            x = FN + R * Math.Log(Math.Tan(Math.PI/4+B/2));
            y = FE + R * (L - L0);

        }
        /// <summary>
        /// Oblique stereographic: the ellipsoid is first mapped to a conformal sphere of radius R0,
        /// then projected stereographically from the conformal image of (B0, L0).
        /// </summary>
        public static void Stereo_Oblique_Btox(double a, double f, double B0, double L0, double k0, double B, double L, ref double m_x, ref double m_y)
        {
            double e, e2;
            e2 = 1 - Math.Pow(1 - 1 / f, 2);
            e = Math.Sqrt(e2);

            double R0, v0, c;
            // M and N are the meridian and prime vertical radii at B0; their geometric mean R0 is
            // the radius of the conformal sphere.
            double M = a * (1 - e2) / Math.Pow(1 - e2 * Math.Pow(Math.Sin(B0), 2), 1.5);
            double N = a / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B0), 2));
            R0 = Math.Sqrt(M * N);
            // v0 scales longitude differences on the sphere. c is chosen from w and t so that z
            // gives the conformal latitude a0 of the origin through sin a0 = (z − 1)/(z + 1).
            v0 = Math.Sqrt(1 + e2 * Math.Pow(Math.Cos(B0), 4) / (1 - e2));
            double r = (1 + Math.Sin(B0)) / (1 - Math.Sin(B0));
            double s = (1 - e * Math.Sin(B0)) / (1 + e * Math.Sin(B0));
            double w = Math.Pow(r * Math.Pow(s, e), v0);
            double z, a0;
            double t = (w - 1) / (w + 1);
            c = (v0 + Math.Sin(B0)) * (1 - t) / ((v0 - Math.Sin(B0)) * (1 + t));
            z = c * w;
            a0 = Math.Asin((z - 1) / (z + 1));

            double u0 = L0;
            // The point goes through the same chain: w1 includes c, z1 is its conformal latitude,
            // and a1 − u0 = v0·(L − L0).
            double r1 = (1 + Math.Sin(B)) / (1 - Math.Sin(B));
            double s1 = (1 - e * Math.Sin(B)) / (1 + e * Math.Sin(B));
            double w1 = c * Math.Pow(r1 * Math.Pow(s1, e), v0);
            double z1, a1;
            a1 = v0 * (L - u0) + u0;
            z1 = Math.Asin((w1 - 1) / (w1 + 1));

            // co1 is 1 plus the cosine of the angular distance from the origin, and it approaches
            // 0 near the antipode. Example: B = B0 and L = L0 give w1 = z, so z1 = a0 and a1 = u0,
            // and both outputs are 0.
            double co1 = 1 + Math.Sin(z1) * Math.Sin(a0) + Math.Cos(z1) * Math.Cos(a0) * Math.Cos(a1 - u0);
            m_x = 2 * R0 * (Math.Sin(z1) * Math.Cos(a0) - Math.Cos(z1) * Math.Sin(a0) * Math.Cos(a1 - u0)) / co1;
            m_y = 2 * R0 * Math.Cos(z1) * Math.Sin(a1 - u0) / co1;


        }
        /// <summary>
        /// Inverse Gauss transverse Mercator, with x measured from the equator. When H0 is nonzero,
        /// the ellipsoid is adjusted through EllipsoidExpand, the only place Bc is used.
        /// </summary>
        public static void Gauss_xtoB(double a, double f, double H0, double Bc, double x, double y, double h, double L0, ref double m_B, ref double m_L, ref double m_H)
        {
            double e2 = 1 - Math.Pow(1 - 1 / f, 2);
            double B, B2, l, p, t;
            double Bf, db, eb, fb, gb, V, bb, cb;

            // With e2formula equal to 1, three exact (a, f) pairs take fixed e² values; any other
            // pair recomputes e² from the semi-minor axis db = a(f − 1)/f.
            if (e2formula == 1)
            {
                if (a == 6378137 && f == 298.2572236)
                {
                    e2 = 0.0066943799013;
                }
                else
                    if (a == 6378245 && f == 298.3)
                {
                    e2 = 0.006693421622966;
                }
                else
                        if (a == 6378140 && f == 298.257)
                {
                    e2 = 0.006693421622965862;
                }
                else
                {
                    db = a * ((f - 1) / f);
                    e2 = (a * a - db * db) / (a * a);
                }
            }

            double delta_a = 0;
            double delta_f = 0;

            // Init must run before the GetDelta calls, because they read the state Init sets; the
            // translation mode passes −H0.
            if (H0 != 0)
            {
                switch (expandmethod)
                {
                    case ExpandMethod.expand:
                        EllipsoidExpand.Init(a, f, Bc, L0, H0, expandmethod);
                        break;
                    case ExpandMethod.translation:
                        EllipsoidExpand.Init(a, f, Bc, L0, -H0, expandmethod);

                        break;
                    case ExpandMethod.morph:
                        EllipsoidExpand.Init(a, f, Bc, L0, H0, expandmethod);
                        break;
                }


                delta_a = EllipsoidExpand.GetDeltaA();
                delta_f = EllipsoidExpand.GetDeltaF();
                // The delta is added to the inverse flattening 1/f, not to f, and f is then
                // rebuilt from it.
                double one_over_f = 1 / f + delta_f;
                a = a + delta_a;
                f = 1 / one_over_f;
                // e² is recomputed from the adjusted a and f, which overrides the e2formula choice
                // above.
                db = a * ((f - 1) / f);
                e2 = (a * a - db * db) / (a * a);



            }
            // These are the footpoint latitude series: eb = x/(fb·a(1 − e²)) is the first
            // estimate, and Bf adds the nested sin(2eb) correction. fb equals 1 + 2·gb.
            gb = 0.5 * (0.75 * e2 + 0.703125 * Math.Pow(e2, 2) + 0.68359375 * Math.Pow(e2, 3) + 0.67291259765625 * Math.Pow(e2, 4));
            V = -1.0 / 3 * (0.984375 * Math.Pow(e2, 2) + 2.1640625 * Math.Pow(e2, 3) + 3.55462646484375 * Math.Pow(e2, 4));
            bb = 1.0 / 3 * (1.1796875 * Math.Pow(e2, 3) + 4.179931640625 * Math.Pow(e2, 4));
            cb = -0.53564453125 * Math.Pow(e2, 4);
            fb = 1 + 0.75 * e2 + 0.703125 * Math.Pow(e2, 2) + 0.68359375 * Math.Pow(e2, 3) + 0.67291259765625 * Math.Pow(e2, 4);
            eb = x / (fb * a * (1 - e2));
            Bf = (eb + Math.Sin(2 * eb) * (gb + Math.Pow(Math.Sin(eb), 2) * (V + Math.Pow(Math.Sin(eb), 2) * (bb + cb * Math.Pow(Math.Sin(eb), 2)))));
            // p = tan Bf and t = e'²cos²Bf; B holds N at Bf and B2² = 1 + t. Example: y = 0 leaves
            // m_B = Bf and m_L = L0.
            p = Math.Tan(Bf);
            t = e2 / (1 - e2) * Math.Pow(Math.Cos(Bf), 2);
            B = a / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(Bf), 2));
            B2 = Math.Sqrt(1 + t);
            m_B = Bf - 0.5 * Math.Pow(B2, 2) * p * Math.Pow(y / B, 2)
                + 1.0 / 24 * (5 + 3 * Math.Pow(p, 2) + t - 9 * t * Math.Pow(p, 2)) * Math.Pow(B2, 2) * p * Math.Pow(y / B, 4)
                - 1.0 / 720 * (61 + 90 * Math.Pow(p, 2) + 45 * Math.Pow(p, 4)) * Math.Pow(B2, 2) * p * Math.Pow(y / B, 6);
            l = 1.0 / Math.Cos(Bf) * y / B
                - 1.0 / 6 * (1 + 2 * Math.Pow(p, 2) + t) * (1.0 / Math.Cos(Bf)) * Math.Pow(y / B, 3)
                + 1.0 / 120 * (5 + 28 * Math.Pow(p, 2) + 24 * Math.Pow(p, 4) + 6 * t + 8 * t * Math.Pow(p, 2)) * (1.0 / Math.Cos(Bf)) * Math.Pow(y / B, 5);
            m_L = l + L0;
            // The shifts are computed at the result and subtracted. When H0 is 0, m_H is never
            // assigned and keeps the caller's value.
            if (H0 != 0)
            {
                double delta_Bs = EllipsoidExpand.GetDeltaB(m_B, m_L, H0);
                double delta_Ls = EllipsoidExpand.GetDeltaL(m_B, m_L, H0);
                double delta_Hs = EllipsoidExpand.GetDeltaH(m_B, m_L, H0);

                m_B = m_B - delta_Bs;
                m_L = m_L - delta_Ls;
                m_H = h - delta_Hs;
            }
        }
        /// <summary>
        /// Inverse Mercator. _A = h(1 − e² sin²Bc)/√(1 − e²) is added to a first, so h = 0 leaves
        /// the ellipsoid unchanged.
        /// </summary>
        public static void Mercator_xtoB(double a, double f, double h, double Bc, double x, double y, double B0, double L0, ref double m_B, ref double m_L)
        {
            double e, e2, _A, X, C, T, f1;
            double[] f4 = new double[2];
            e2 = 1 - Math.Pow(1 - 1 / f, 2);
            _A= h*(1-(e2 * Math.Pow(Math.Sin(Bc), 2)))/Math.Sqrt(1-e2);
            a = a + _A;
            e = Math.Sqrt(1 - Math.Pow(1 - 1 / f, 2));
            // X is the parallel radius at B0, so longitude is linear in y.
            X = a * Math.Cos(B0) / Math.Sqrt(1 - Math.Pow(e * Math.Sin(B0), 2));
            m_L = L0 + y / X;

            // T is the isometric latitude of B0; the natural log is formed as
            // Log10(v)/Log10(2.718…). At B0 = 0, T = ln 1 = 0, so C comes out 0 in either branch.
            T = Math.Tan(Math.PI / 4 + B0 / 2) * Math.Pow((1 - e * Math.Sin(B0)) / (1 + e * Math.Sin(B0)), e / 2);
            T = Math.Log10(T) / Math.Log10(2.71828182845904);
            if (Math.Abs(B0) < 1e-12)
                C = -X * T;
            else
                C = 0;
            // f1 = exp((x − C)/X), formed as 10^(v·log10 e). f4 starts as two zeros, and m_B is
            // read from f4[0] after FindRoots runs with the bounds 0 and π/2.
            f1 = (x - C) / X;
            f1 = Math.Pow(10, f1 * Math.Log10(2.71828182845904));
            FindRoots(e, f1, 0, Math.PI / 2, 0.2, 1e-12, f4, 1);
            m_B = f4[0];

        }
        /// <summary>
        /// Inverse northern UTM. x is added to the arc length at Bc, the footpoint latitude B is
        /// found from that total arc, and the series in V = y/N are applied.
        /// </summary>
        public static void UTM_xtoB(double a, double f, double h, double Bc, double x, double y, double L0, ref double m_B, ref double m_L)
        {
            double e2 = 1 - Math.Pow(1 - 1 / f, 2);
            double eta2 = e2 / (1 - e2);
            double Bf, V, t2, n2, X;
            double D = 1 - e2 / 4 - Math.Pow(e2, 2) * 3 / 64 - Math.Pow(e2, 3) * 5 / 256;
            double E = e2 * 3 / 8 + Math.Pow(e2, 2) * 3 / 32 + Math.Pow(e2, 3) * 45 / 1024;
            double F = Math.Pow(e2, 2) * 15 / 256 + Math.Pow(e2, 3) * 45 / 1024;
            double G = Math.Pow(e2, 3) * 35 / 3072;
            X = a * (D * Bc - E * Math.Sin(2 * Bc) + F * Math.Sin(4 * Bc) - G * Math.Sin(6 * Bc));
            X = X + x;

            double c;
            double B;
            double betrea, m;
            // The divisor equals a·D, so c is the rectifying latitude μ. betrea is (1 − √(1 −
            // e²))/(1 + √(1 − e²)); for example e² = 0 gives betrea = 0 and B = c.
            c = X / (a * (1 - e2 / 4 - 3 * Math.Pow(e2, 2) / 64 - 5 * Math.Pow(e2, 3) / 256));
            betrea = (1 - Math.Sqrt(1 - e2)) / (1 + Math.Sqrt(1 - e2));
            B = c + (3 * betrea / 2 - 27 * Math.Pow(betrea, 3) / 32) * Math.Sin(2 * c);
            B = B + ((21 * Math.Pow(betrea, 2) / 16 - 55 * Math.Pow(betrea, 4) / 32) * Math.Sin(4 * c));
            B = B + 151 * Math.Pow(betrea, 3) / 96 * Math.Sin(6 * c);
            B = B + 1097 * Math.Pow(betrea, 4) / 512 * Math.Sin(8 * c);
            

            // Bf holds the meridian radius a(1 − e²)/(1 − e² sin²B)^(3/2) and m holds N at the
            // footpoint. Example: y = 0 gives V = 0, so m_B = B and m_L = L0.
            Bf = a * (1 - e2) / Math.Pow(1 - e2 * Math.Pow(Math.Sin(B), 2), 3d / 2);
            m = a / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B), 2));
            t2 = Math.Pow(Math.Tan(B), 2);
            n2 = eta2 * Math.Pow(Math.Cos(B), 2);

            V = y / m;
            m_B = Math.Pow(V, 2) / 2 - (5 + 3 * t2 + 10 * n2 - 4 * Math.Pow(n2, 2) - 9 * eta2) * Math.Pow(V, 4) / 24
                + (61 + 90 * t2 + 298 * n2 + 45 * Math.Pow(t2, 2) - 252 * eta2 - 3 * Math.Pow(n2, 2)) * Math.Pow(V, 6) / 720;
            m_B = B - m * Math.Tan(B) / Bf * m_B;

            m_L = V - (1 + 2 * t2 + n2) * Math.Pow(V, 3) / 6
                + (5 - 2 * n2 + 28 * t2 - 3 * Math.Pow(n2, 2) + 8 * eta2 + 24 * Math.Pow(t2, 2)) * Math.Pow(V, 5) / 120;
            m_L = L0 + m_L / Math.Cos(B);

        }
        /// <summary>
        /// Southern inverse: X = arc(Bc) − x and V = −y/N reverse the two negations made in
        /// UTM_South_Btox.
        /// </summary>
        public static void UTM_South_xtoB(double a, double f, double h, double Bc, double x, double y, double L0, ref double m_B, ref double m_L)
        {
            double e2 = 1 - Math.Pow(1 - 1 / f, 2);
            double eta2 = e2 / (1 - e2);
            double Bf, V, t2, n2, X;
            double D = 1 - e2 / 4 - Math.Pow(e2, 2) * 3 / 64 - Math.Pow(e2, 3) * 5 / 256;
            double E = e2 * 3 / 8 + Math.Pow(e2, 2) * 3 / 32 + Math.Pow(e2, 3) * 45 / 1024;
            double F = Math.Pow(e2, 2) * 15 / 256 + Math.Pow(e2, 3) * 45 / 1024;
            double G = Math.Pow(e2, 3) * 35 / 3072;
            X = a * (D * Bc - E * Math.Sin(2 * Bc) + F * Math.Sin(4 * Bc) - G * Math.Sin(6 * Bc));
            X = X - x;

            double c;
            double B;
            double betrea, m;
            c = X / (a * (1 - e2 / 4 - 3 * Math.Pow(e2, 2) / 64 - 5 * Math.Pow(e2, 3) / 256));
            betrea = (1 - Math.Sqrt(1 - e2)) / (1 + Math.Sqrt(1 - e2));
            B = c + (3 * betrea / 2 - 27 * Math.Pow(betrea, 3) / 32) * Math.Sin(2 * c);
            B = B + ((21 * Math.Pow(betrea, 2) / 16 - 55 * Math.Pow(betrea, 4) / 32) * Math.Sin(4 * c));
            B = B + 151 * Math.Pow(betrea, 3) / 96 * Math.Sin(6 * c);
            B = B + 1097 * Math.Pow(betrea, 4) / 512 * Math.Sin(8 * c);


            Bf = a * (1 - e2) / Math.Pow(1 - e2 * Math.Pow(Math.Sin(B), 2), 3d / 2);
            m = a / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B), 2));
            t2 = Math.Pow(Math.Tan(B), 2);
            n2 = eta2 * Math.Pow(Math.Cos(B), 2);

            V = -y / m;
            m_B = Math.Pow(V, 2) / 2 - (5 + 3 * t2 + 10 * n2 - 4 * Math.Pow(n2, 2) - 9 * eta2) * Math.Pow(V, 4) / 24
                + (61 + 90 * t2 + 298 * n2 + 45 * Math.Pow(t2, 2) - 252 * eta2 - 3 * Math.Pow(n2, 2)) * Math.Pow(V, 6) / 720;
            m_B = B - m * Math.Tan(B) / Bf * m_B;

            m_L = V - (1 + 2 * t2 + n2) * Math.Pow(V, 3) / 6
                + (5 - 2 * n2 + 28 * t2 - 3 * Math.Pow(n2, 2) + 8 * eta2 + 24 * Math.Pow(t2, 2)) * Math.Pow(V, 5) / 120;
            m_L = L0 + m_L / Math.Cos(B);

        }
        /// <summary>
        /// Inverse of Lambert_CC1SP_Btox, using the same constants R0, m, n0, C and r0.
        /// </summary>
        public static void Lambert_CC1SP_xtoB(double a, double f, double B0, double L0, double k0, double x, double y, ref double m_B, ref double m_L)
        {
            double e, R0, m;
            double e2 = 1 - Math.Pow(1 - 1 / f, 2);
            e = Math.Sqrt(e2);
            R0 = Math.Cos(B0) / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B0), 2));
            m = Math.Tan(Math.PI / 4 - B0 / 2) / Math.Pow((1 - e * Math.Sin(B0)) / (1 + e * Math.Sin(B0)), e / 2);

            double n0 = Math.Sin(B0);
            double C = R0 / (n0 * Math.Pow(m, n0));

            double r0 = 0.0;
            if (Math.Abs(B0 - Math.PI / 2) > 1e-12)
            {
                r0 = a * C * Math.Pow(m, n0) * k0;
            }
            // Math.Atan gives theta in (−π/2, π/2), and the longitude follows as theta/n0 + L0.
            double theta =Math.Atan(y / (r0 - x));

            m_L = theta / n0 + L0;

            double r = Math.Sqrt(Math.Pow(y, 2) + Math.Pow(r0 - x, 2));
            // r takes the sign of n0, so it becomes negative for B0 south of the equator. B0 = 0
            // makes n0 = 0, and this line then yields NaN.
            r = Math.Abs(r) * n0 / Math.Abs(n0);
            // Raising to 1/n0 inverts r = a·C·k0·t^n0 to recover t; IterateLatitude receives t, e,
            // 1e-8 and 20, and writes m_B.
            double n1 = Math.Pow(r / (a * C * k0), 1 / n0);
            IterateLatitude(ref m_B, 1e-8, 20, n1, e);

     
        }
        /// <summary>
        /// Inverse of Lambert_CC2SP_Btox, with the same cone constant m1, the same C and r0, and no
        /// scale factor.
        /// </summary>
        public static void Lambert_CC2SP_xtoB(double a, double f, double B0, double L0, double B1, double B2, double x, double y, ref double m_B, ref double m_L)
        {
            double m1 = 0; 
            double e, R1, R2, n1, n2, m0;
            double e2 = 1 - Math.Pow(1 - 1 / f, 2);
            e = Math.Sqrt(e2);
            R1 = Math.Cos(B1) / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B1), 2));
            R2 = Math.Cos(B2) / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B2), 2));
            n1 = Math.Tan(Math.PI / 4 - B1 / 2) / Math.Pow((1 - e * Math.Sin(B1)) / (1 + e * Math.Sin(B1)), e / 2);
            n2 = Math.Tan(Math.PI / 4 - B2 / 2) / Math.Pow((1 - e * Math.Sin(B2)) / (1 + e * Math.Sin(B2)), e / 2);
            m0 = Math.Tan(Math.PI / 4 - B0 / 2) / Math.Pow((1 - e * Math.Sin(B0)) / (1 + e * Math.Sin(B0)), e / 2);

            m1 = Math.Log10(R1 / R2) / Math.Log10(n1 / n2);
            double C = R1 / (m1 * Math.Pow(n1, m1));
            double r0 = 0;
            if (Math.Abs(B0 - Math.PI / 2) > 1e-12)
            {
                r0 = a * C * Math.Pow(m0, m1);
            }
            double theta = Math.Atan(y / (r0 - x));
            m_L = theta / m1 + L0;
            

            double r = Math.Sqrt(Math.Pow(y, 2) + Math.Pow(r0 - x, 2));
            r = Math.Abs(r) * m1 / Math.Abs(m1);
            // Raising to 1/m1 inverts r = a·C·t^m1, and IterateLatitude turns that t into m_B.
            double n = Math.Pow(r / (a * C), 1 / m1);
            IterateLatitude(ref m_B, 1e-8, 20, n, e);

        }
        /// <summary>
        /// Inverse oblique stereographic: rebuilds the forward method's R0, v0, c and a0, recovers
        /// the conformal latitude a12 and longitude a1, then solves for the geodetic latitude.
        /// </summary>
        public static void Stereo_Oblique_xtoB(double a, double f, double B0, double L0, double k0, double m_x, double m_y, ref double m_B, ref double m_L)
        {
            double e, e2;
            e2 = 1 - Math.Pow(1 - 1 / f, 2);
            e = Math.Sqrt(e2);

            double R0, v0, c;
            double M = a * (1 - e2) / Math.Pow(1 - e2 * Math.Pow(Math.Sin(B0), 2), 1.5);
            double N = a / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B0), 2));
            R0 = Math.Sqrt(M * N);
            v0 = Math.Sqrt(1 + e2 * Math.Pow(Math.Cos(B0), 4) / (1 - e2));
            double r = (1 + Math.Sin(B0)) / (1 - Math.Sin(B0));
            double s = (1 - e * Math.Sin(B0)) / (1 + e * Math.Sin(B0));
            double w = Math.Pow(r * Math.Pow(s, e), v0);
            double z, a0;
            double t = (w - 1) / (w + 1);
            c = (v0 + Math.Sin(B0)) * (1 - t) / ((v0 - Math.Sin(B0)) * (1 + t));
            z = c * w;
            
            
            
            double u0 = L0;

            a0 = Math.Asin((z - 1) / (z + 1));

            // k4 and k5 are scaled distances built from a0. Example: m_x = m_y = 0 gives x0 = y0 =
            // 0, so a1 = u0 and m_L = L0, and a12 = a0.
            double k4 = 2 * R0 * k0 * Math.Tan(Math.PI / 4 - a0 / 2);
            double k5 = 4 * R0 * k0 * Math.Tan(a0) + k4;
            double x0 = Math.Atan(m_y*k0/(k5+m_x*k0));
            double y0 = Math.Atan(m_y*k0 / (k4 - m_x*k0))-x0;
            double a1;
            a1 = y0 + 2*x0 + u0;
            double a12 = a0 + 2 * Math.Atan((m_x*k0 - m_y*k0 * Math.Tan(y0 / 2)) / (2 * R0 * k0));
            

            m_L = (a1 - u0) / v0 + u0;
            // b is ln((1 + sin a12)/(c(1 − sin a12)))/(2·v0), the isometric latitude the
            // ellipsoidal latitude must match; the starting guess treats it as spherical.
            double b = 0.5*Math.Log10((1 + Math.Sin(a12)) / (c * (1 - Math.Sin(a12)))) / Math.Log10(2.71828182845904) / v0;

            m_B = 2 * Math.Atan(Math.Pow(2.71828182845904, b)) - Math.PI / 2;
            int t0 = 0;
            double b1, d1;
            // Each pass moves m_B by the isometric latitude error times cos B(1 − e² sin²B)/(1 −
            // e²). The loop runs at least once and stops when the step is within 1e-8 or after 10
            // passes.
            do
            {
                b1 = Math.Log10(Math.Tan(m_B / 2 + Math.PI / 4) * Math.Pow((1 - e * Math.Sin(m_B)) / (1 + e * Math.Sin(m_B)), e / 2)) / Math.Log10(2.71828182845904);
                d1 = (b1 - b) * Math.Cos(m_B) * (1 - e2 * Math.Pow(Math.Sin(m_B), 2)) / (1 - e2);
                m_B = m_B - d1;
                t0 = t0 + 1;
            } while (Math.Abs(d1) > 1e-8 && t0 < 10);


        }
        /// <summary>
        /// Returns 1 or −1 by sign; both zero and NaN return 0, because both comparisons are false.
        /// </summary>
        private static int Sign(double value)
        {
            int sign = 0;
            if (value > 0)
            {
                sign = 1;
            }
            else if (value < 0)
            {
                sign = -1;
            }
            return sign;
        }
        private static double Sqrt(double value)
        {
            double result = Math.Sqrt(value);
            return result;
        }
        private static double Pow(double value, double power)
        {
            double result = Math.Pow(value, power);
            return result;
        }
        private static double Sin(double value)
        {
            double result = Math.Sin(value);
            return result;
        }
        private static double Cos(double value)
        {
            double result = Math.Cos(value);
            return result;
        }
        private static double Tan(double value)
        {
            double result = Math.Tan(value);
            return result;
        }
        private static double Asin(double value)
        {
            double result = Math.Asin(value);
            return result;
        }
        private static double Atan(double value)
        {
            double result = Math.Atan(value);
            return result;
        }
        private static double Abs(double value)
        {
            double result = Math.Abs(value);
            return result;
        }
        private static double Log10(double value)
        {
            double result = Math.Log10(value);
            return result;
        }
        private static double ArcSin(double value)
        {
            double result = Math.Asin(value);
            return result;
        }
        /// <summary>
        /// Natural logarithm through Math.Log; the projection methods instead form ln as
        /// Log10(v)/Log10(2.71828182845904).
        /// </summary>
        private static double Ln(double value)
        {
            double result = Math.Log(value);
            return result;
        }
        private static double ArcTan(double value)
        {
            double result = Math.Atan(value);
            return result;
        }
        /// <summary>
        /// Forward oblique Mercator. Here n2 holds e² and epsilon holds e, and one exact (a, f)
        /// pair replaces both with fixed values.
        /// </summary>
        public static void Mecator_Oblique_Btox(double a, double f, double B0, double L0, double Kc, double B1, double B2, double B, double L, ref double x, ref double y)
        {
            double epsilon;
            double n2 = 1 - Pow(1 - 1 / f, 2);
            epsilon = Sqrt(n2);

            if (a == 6377298.556 && f == 300.8017)
            {
                epsilon = 0.081472981;
                n2 = 0.006637847;
            }

            // Z scales longitudes, Ng is the radius term (it includes Kc), Tn is t at B0, and W is
            // a ratio built from B0.
            double Z = Sqrt(1 + n2 * Pow(Cos(B0) , 4) / (1 - n2));
            double Ng = a * Z * Kc * Sqrt(1 - n2) / (1 - n2
                * Pow(Sin(B0) , 2));
            double Tn = Tan(Math.PI / 4 - B0 / 2) / Pow((1 - epsilon
                * Sin(B0)) / (1 + epsilon
                * Sin(B0)) , epsilon / 2);
            double W = Z * Sqrt(1 - n2) / (Cos(B0)
                * Sqrt(1 - n2 * Pow(Sin(B0) , 2)));
            double U;
            double U_1;
            double m;
            double fw;

            // When W < 1, U stays W, so the square root never sees a negative argument; otherwise
            // the root takes the sign of B0.
            if (W < 1)
            {
                U = W;
            }
            else
            {
                U = W + Sqrt(W * W - 1) * Sign(B0);
            }

            m = Pow(Tn , Z);
            fw = U * m;

            U_1 = (U - 1 / U) / 2;
  
            double U_01 = 0.0f;
            // U_01 = asin(sin B1/W), and Long0 is the longitude at which the rotated frame is
            // anchored.
            U_01 = Asin(Sin(B1) / W);

            double Long0;
            Long0 = L0 - Asin(U_1 * Tan(U_01)) / Z;

            double Ng_asist;

            // Ng_asist is the u offset of the frame origin; it is 0 when W < 1, and Sign(B0) = 0
            // at B0 = 0 also makes it 0.
            if (W < 1)
                Ng_asist = 0;
            else
                Ng_asist = Ng / Z * Atan(Sqrt(W * W - 1) / Cos(B1)) * Sign(B0);

            double Tn_Q = Tan(Math.PI / 4 - B / 2) / Pow((1 - epsilon
                * Sin(B)) / (1 + epsilon
                * Sin(B)) , epsilon / 2);
            double m_Us = fw / Pow(Tn_Q , Z);

            // D and U_s are (Q − 1/Q)/2 and (Q + 1/Q)/2, so U_s² − D² = 1; for example Q = 2 gives
            // 0.75 and 1.25.
            double D = (m_Us - 1 / m_Us) / 2;

            double U_s=(m_Us + 1 / m_Us) / 2;

            double v=Sin(Z * (L - Long0));

            double Ng_as= (-1 * v * Cos(U_01) + D * Sin(U_01)) / U_s;

            // The natural log is formed again as Log10/Log10(2.718…); Bcm is the along-line
            // coordinate, shifted by the origin offset.
            double vOblique= Ng * Log10((1 - Ng_as) / (1 + Ng_as)) / (2 * Z) / Log10(2.71828182845904);

            double Bcm = Ng * Atan((D * Cos(U_01) + v * Sin(U_01)) / Cos(Z
                * (L - Long0))) / Z -
                (Abs(Ng_asist) * Sign(B0));

            // Rotating by angle B2 turns (Bcm, vOblique) into (x, y), and both are then divided by
            // Kc.
            y = vOblique * Cos(B2) + Bcm * Sin(B2);
            x = Bcm * Cos(B2) - vOblique * Sin(B2);

            x = x / Kc;
            y = y / Kc;
        }
    }
}

/*
 * Converts between geodetic latitude/longitude (B, L in radians) and plane coordinates (x, y) for
 * several map projections on an ellipsoid given by its semi-major axis a and flattening
 * denominator f. Each method is static and returns its results through ref parameters. The …_Btox
 * methods go from B, L to x, y, and the …_xtoB methods go the other way. Each method derives e² =
 * 1 − (1 − 1/f)² itself and needs no prior call, except that Gauss_xtoB reads the static e2formula
 * flag and the EllipsoidExpand settings, and Mercator_xtoB relies on n2fpdiLcU, jPtAkVRXg and
 * Cal_L_D_B. No false easting or northing is added or removed, so x and y are offsets from the
 * origin parallel and central meridian, or from the equator where the method uses it.
 */
using System;
namespace QUADATIA.CoordLib
{
    public partial class Coord
    {


        #region 函数名:静态函数UTM_South_Btox-已知B,L正求x,y

        /// <summary>
        /// 采用UTM South投影,基于B，L正算x，y坐标
        /// </summary>
        /// <param name="a"></param>
        /// <param name="f"></param>
        /// <param name="B"></param>
        /// <param name="L"></param>
        /// <param name="L0"></param>
        /// <param name="m_x"></param>
        /// <param name="m_y"></param>
        public static void UTM_South_Btox(double a, double f, double h, double Bc,
            double B, double L, double L0,
            ref double m_x, ref double m_y)
        {
            // Because f is the denominator of the flattening, e² = 2/f − 1/f². For example, f =
            // 298.257223563 gives about 0.0066944.
            double m = 1 - Math.Pow(1 - 1 / f, 2); //e2
            double r = m / (1 - m);  //e'2
            double x = r * Math.Pow(Math.Cos(B), 2); //η2
            double y = Math.Pow(Math.Tan(B), 2); //t2
            // z is the longitude offset scaled by cos B. Both series expand in powers of z, so at
            // L = L0 they vanish and only the meridian-arc difference remains.
            double z = (L - L0) * Math.Cos(B);
            double r_XT, r_XT0;
            // These are the meridian-arc coefficients in powers of e². The arc from the equator is
            // computed at B and at Bc, so their difference measures x from the parallel Bc rather
            // than from the equator.
            double r_M_Bef = 1.0 - m / 4.0 - m * m * 3 / 64.0 - m * m * m * 5 / 256.0;
            double r_M_1 = m * 3 / 8.0 + m * m * 3 / 32.0 + m * m * m * 45 / 1024.0;
            double r_M_2 = m * m * 15 / 256.0 + m * m * m * 45 / 1024.0;
            double r_M_3 = m * m * m * 35 / 3072.0;
            r_XT = a * (r_M_Bef * B - r_M_1 * Math.Sin(2 * B) + r_M_2 * Math.Sin(4 * B) - r_M_3 * Math.Sin(6 * B));
            r_XT0 = a * (r_M_Bef * Bc - r_M_1 * Math.Sin(2 * Bc) + r_M_2 * Math.Sin(4 * Bc) - r_M_3 * Math.Sin(6 * Bc));
            double r_N = a / Math.Sqrt(1 - m * Math.Pow(Math.Sin(B), 2));
            // The easting-like series N·(z + (1 − t² + η²)z³/6 + …) is negated before it is
            // stored.
            m_y = -(r_N * (z + (1 - y + x) * Math.Pow(z, 3) / 6 + (5 - 18 * y + y * y + 72 * x - 58 * r) * Math.Pow(z, 5) / 120));
            // m_x temporarily holds the bracketed series in z. It is multiplied by N·tan B in the
            // next step.
            m_x = Math.Pow(z, 2) / 2 + (5 - y + 9 * x + 4 * Math.Pow(x, 2)) * Math.Pow(z, 4) / 24 + (61 - 58 * y + Math.Pow(y, 2) + 600 * x - 330 * r) * Math.Pow(z, 6) / 720;
            // The northing-like result is also negated. Worked case: B = Bc and L = L0 give z = 0
            // and equal arcs, so both outputs are zero.
            m_x = -(r_XT - r_XT0 + r_N * Math.Tan(B) * m_x);
        }

        #endregion

        #region 函数名:静态函数Lambert_CC1SP_Btox-已知B,L正求x,y

        /// <summary>
        /// 采用Lambert CC1SP投影,基于B，L正算x，y坐标
        /// </summary>
        /// <param name="a"></param>
        /// <param name="f"></param>
        /// <param name="B0"></param>
        /// <param name="L0"></param>
        /// <param name="k0"></param>
        /// <param name="B"></param>
        /// <param name="L"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public static void Lambert_CC1SP_Btox(double a, double f, double B0,
            double L0, double k0, double B, double L, ref double x, ref double y)
        {
            double N;
            double M;
            double T;
            // e is needed as well as e², because the latitude function below uses e/2 as an
            // exponent.
            double e2 = 1 - Math.Pow(1 - 1 / f, 2);
            double e = Math.Sqrt(e2);

            // N here is cos B0 / √(1 − e² sin²B0), the radius of the parallel divided by a, not
            // the prime-vertical radius.
            N = Math.Cos(B0) / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B0), 2));
            // M and T evaluate the same function tan(π/4 − φ/2)/((1 − e sin φ)/(1 + e sin
            // φ))^(e/2), at B0 and at B respectively.
            M = Math.Tan(Math.PI / 4 - B0 / 2) / Math.Pow((1 - e * Math.Sin(B0)) / (1 + e * Math.Sin(B0)), e / 2);
            T = Math.Tan(Math.PI / 4 - B / 2) / Math.Pow((1 - e * Math.Sin(B)) / (1 + e * Math.Sin(B)), e / 2);
            // With one standard parallel the cone constant is sin B0. At B0 = 0 it is zero, and
            // the division in F is then by zero.
            double n = Math.Sin(B0);
            double F = N / (n * Math.Pow(M, n));
            // rn is the cone radius at B and r the radius at the origin, both scaled by k0. Since
            // F·Mⁿ = N/n, r reduces to a·k0·N/n.
            double rn = a * F * Math.Pow(T, n) * k0;
            double r = a * F * Math.Pow(M, n) * k0;
            double theta = n * (L - L0);

            // At B = B0 and L = L0 we get T = M, so rn = r and theta = 0, which gives x = y = 0. x
            // grows along the central meridian and y across it.
            x = r - rn * Math.Cos(theta);
            y = rn * Math.Sin(theta);
        }

        #endregion

        #region 函数名:静态函数Lambert_CC2SP_Btox-已知B,L正求x,y

        /// <summary>
        /// 采用Lambert CC2SP投影,基于B，L正算x，y坐标
        /// </summary>
        /// <param name="a"></param>
        /// <param name="f"></param>
        /// <param name="B0"></param>
        /// <param name="L0"></param>
        /// <param name="B1"></param>
        /// <param name="B2"></param>
        /// <param name="B"></param>
        /// <param name="L"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public static void Lambert_CC2SP_Btox(double a, double f, double B0,
            double L0, double B1, double B2, double B,
            double L, ref double x, ref double y)
        {
            double N1;
            double N2;
            double M1;
            double M2;
            double M0;
            double T;
            double e2 = 1 - Math.Pow(1 - 1 / f, 2);
            double e = Math.Sqrt(e2);

            // These are the same two functions as in the one-parallel case, evaluated at the
            // standard parallels B1 and B2, plus M0 at the origin latitude B0.
            N1 = Math.Cos(B1) / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B1), 2));
            N2 = Math.Cos(B2) / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B2), 2));
            M1 = Math.Tan(Math.PI / 4 - B1 / 2) / Math.Pow((1 - e * Math.Sin(B1)) / (1 + e * Math.Sin(B1)), e / 2);
            M2 = Math.Tan(Math.PI / 4 - B2 / 2) / Math.Pow((1 - e * Math.Sin(B2)) / (1 + e * Math.Sin(B2)), e / 2);
            M0 = Math.Tan(Math.PI / 4 - B0 / 2) / Math.Pow((1 - e * Math.Sin(B0)) / (1 + e * Math.Sin(B0)), e / 2);
            T = Math.Tan(Math.PI / 4 - B / 2) / Math.Pow((1 - e * Math.Sin(B)) / (1 + e * Math.Sin(B)), e / 2);

            // The cone constant is ln(N1/N2)/ln(M1/M2). Using Log10 for both parts gives the same
            // value because the base cancels. B1 = B2 makes the ratio 0/0.
            double n = Math.Log10(N1 / N2) / Math.Log10(M1 / M2);
            // F is fixed from B1. The chosen n makes N1/M1ⁿ equal N2/M2ⁿ, so B2 would give the
            // same F.
            double F = N1 / (n * Math.Pow(M1, n));

            double rn = a * F * Math.Pow(T, n);
            // Using M0 places the origin at B0, which need not be either standard parallel. No
            // scale factor enters this variant.
            double r = a * F * Math.Pow(M0, n);
            double theta = n * (L - L0);

            x = r - rn * Math.Cos(theta);
            y = rn * Math.Sin(theta);
        }

        #endregion

        #region 函数名:静态函数Stereo_Oblique_Btox-已知B,L正求x,y

        /// <summary>
        /// 采用Double_Stereographic/Oblique_Stereo投影,基于B，L正算x，y坐标
        /// </summary>
        /// <param name="a"></param>
        /// <param name="f"></param>
        /// <param name="B0"></param>
        /// <param name="L0"></param>
        /// <param name="k0"></param>
        /// <param name="B"></param>
        /// <param name="L"></param>
        /// <param name="m_x"></param>
        /// <param name="m_y"></param>
        public static void Stereo_Oblique_Btox(double a, double f, double B0, double L0,
            double k0, double B, double L, ref double m_x, ref double m_y)
        {
            double e, R, rho, nai;
            double m = 1 - Math.Pow(1 - 1 / f, 2);
            e = Math.Sqrt(m);

            // rho and v are the meridian and prime-vertical radii at B0. R = √(rho·v) is the
            // radius of the sphere the point is carried onto.
            rho = a * (1 - m) / Math.Pow(1 - m * Math.Pow(Math.Sin(B0), 2), 1.5);
            double v = a / Math.Sqrt(1 - m * Math.Pow(Math.Sin(B0), 2));
            R = Math.Sqrt(rho * v);
            // nai scales longitude onto the conformal sphere. It equals 1 when e² = 0.
            nai = Math.Sqrt(1 + m * Math.Pow(Math.Cos(B0), 4) / (1 - m));

            double BW = (1 + Math.Sin(B0)) / (1 - Math.Sin(B0));
            double TPRR = (1 - e * Math.Sin(B0)) / (1 + e * Math.Sin(B0));
            // EASDF combines the spherical and eccentricity terms at B0. LXJS = (EASDF − 1)/(EASDF
            // + 1) serves only to build gamma0.
            double EASDF = Math.Pow(BW * Math.Pow(TPRR, e), nai);
            double s0, gamma0;
            double LXJS = (EASDF - 1) / (EASDF + 1);
            // gamma0 rescales the same expression so that s0 = gamma0·EASDF. asin((s0 − 1)/(s0 +
            // 1)) then gives the origin's latitude B0_ on the sphere.
            gamma0 = (nai + Math.Sin(B0)) * (1 - LXJS) / ((nai - Math.Sin(B0)) * (1 + LXJS));
            s0 = gamma0 * EASDF;
            double B0_ = Math.Asin((s0 - 1) / (s0 + 1));
            double L0_ = L0;
            BW = (1 + Math.Sin(B)) / (1 - Math.Sin(B));
            TPRR = (1 - e * Math.Sin(B)) / (1 + e * Math.Sin(B));
            // The same expression is evaluated at B and multiplied by gamma0. At B = B0 it
            // reproduces s0, so B_ = B0_.
            double s = gamma0 * Math.Pow(BW * Math.Pow(TPRR, e), nai);
            double B_;
            // Only the longitude difference is scaled, so L_ − L0_ = nai·(L − L0).
            double L_ = nai * (L - L0_) + L0_;
            B_ = Math.Asin((s - 1) / (s + 1));

            // z is 1 plus the cosine of the spherical distance from the origin. It reaches 0 for
            // the antipodal point, where the divisions below have no finite result.
            double z = 1 + Math.Sin(B_) * Math.Sin(B0_) + Math.Cos(B_) * Math.Cos(B0_) * Math.Cos(L_ - L0_);
            // At the origin the sine and cosine terms cancel, so m_x = m_y = 0. Away from it, both
            // coordinates scale with 2R/z.
            m_x = 2 * R * (Math.Sin(B_) * Math.Cos(B0_) - Math.Cos(B_) * Math.Sin(B0_) * Math.Cos(L_ - L0_)) / z;
            m_y = 2 * R * Math.Cos(B_) * Math.Sin(L_ - L0_) / z;
        }

        #endregion

        #region 函数名:静态函数Gauss_xtoB-已知x,y反求B,L
        /// <summary>
        /// 静态函数Gauss_xtoB-已知x,y反求B,L
        /// </summary>
        /// <param name="a">椭球体长半径，单位：米</param>
        /// <param name="f">椭球体扁率，取分母值</param>
        /// <param name="x">X坐标，单位：米</param>
        /// <param name="y">Y坐标，单位：米</param>
        /// <param name="L0">中央子午线经度，单位：弧度</param>
        /// <param name="m_B">输出纬度，单位：弧度</param>
        /// <param name="m_L">输出经度，单位：弧度</param>
        public static void Gauss_xtoB(double a, double f, double H0, double Bc, double x, 
            double y, double h, double L0, ref double m_B, ref double m_L, ref double m_H)
        {
            // This is the default e². It may be overwritten by the e2formula branch or by the
            // ellipsoid expansion below.
            double m = 1 - Math.Pow(1 - 1 / f, 2);
            double r;
            double @as;
            double az;
            double by;
            double cm;
            double cn;
            double co;
            double cp;
            double cq;
            double cr;
            double cs;
            double ct;

            // When e2formula is 1, three exact (a, f) literal pairs take fixed e² values. Any
            // other pair uses (a² − b²)/a² with b = a(f − 1)/f, which algebraically equals the
            // default.
            if (e2formula == 1)
            {
                if (a == 6378137 && f == 298.2572236)
                {
                    m = 0.0066943799013;
                }
                else if (a == 6378245 && f == 298.3)
                {
                    m = 0.006693421622966;
                }
                else if ((a == 6378140) && (f == 298.257))
                {
                    m = 0.006693421622965862;
                }
                else
                {
                    double dB = a * ((f - 1) / f);
                    m = (a * a - dB * dB) / (a * a);
                }
            }

            double dDeltaA = 0;
            double dDeltaF = 0;
            // A nonzero H0 switches to a modified ellipsoid. Init receives these inputs, with −H0
            // for translation, before the GetDelta calls read back the changes.
            if (H0 != 0)
            {
                switch (EllipsoidExpand.expandmethod)
                {
                    case ExpandMethod.expand:
                        EllipsoidExpand.Init(a, f, Bc, L0, H0);
                        break;
                    case ExpandMethod.translation:
                        EllipsoidExpand.Init(a, f, Bc, L0, -H0);
                        break;
                    case ExpandMethod.morph:
                        EllipsoidExpand.Init(a, f, Bc, L0, H0);
                        break;
                }

                dDeltaA = EllipsoidExpand.GetDeltaA();
                dDeltaF = EllipsoidExpand.GetDeltaF();
                // dDeltaF is added to the flattening 1/f, then f is turned back into a
                // denominator. a and f are value parameters, so the caller's values stay
                // unchanged, and e² is recomputed from the new pair.
                double dcf = 1.0 / f + dDeltaF;
                a = a + dDeltaA;
                f = 1 / dcf;
                double dB = a * ((f - 1) / f);

                m = (a * a - dB * dB) / (a * a);
            }

            // cn and cq…ct are series coefficients in e² up to the fourth power, used to find the
            // footpoint latitude.
            cq = 0.5 * (0.75 * m + 0.703125 * Math.Pow(m, 2) + 0.68359375 * Math.Pow(m, 3) + 0.67291259765625 * Math.Pow(m, 4));
            cr = -1.0 / 3 * (0.984375 * Math.Pow(m, 2) + 2.1640625 * Math.Pow(m, 3) + 3.55462646484375 * Math.Pow(m, 4));
            cs = 1.0 / 3 * (1.1796875 * Math.Pow(m, 3) + 4.179931640625 * Math.Pow(m, 4));
            ct = -0.53564453125 * Math.Pow(m, 4);
            cn = 1 + 0.75 * m + 0.703125 * Math.Pow(m, 2) + 0.68359375 * Math.Pow(m, 3) + 0.67291259765625 * Math.Pow(m, 4);
            // co approximates the latitude from x, taken as the meridian arc from the equator. The
            // next step refines it with sin(2co) times powers of sin²co to give the footpoint
            // latitude cp.
            co = x / (cn * a * (1 - m));
            cp = co + Math.Sin(2 * co) * (cq + Math.Pow(Math.Sin(co), 2) * (cr + Math.Pow(Math.Sin(co), 2) * (cs + ct * Math.Pow(Math.Sin(co), 2))));
            // At the footpoint, az is tan, @as is η², by is the prime-vertical radius N, and cm² =
            // 1 + η².
            az = Math.Tan(cp);
            @as = m / (1 - m) * Math.Pow(Math.Cos(cp), 2);
            by = a / Math.Sqrt(1 - m * Math.Pow(Math.Sin(cp), 2));
            cm = Math.Sqrt(1 + @as);
            // The latitude series uses even powers of y/N up to the sixth. At y = 0 it leaves m_B
            // = cp and r = 0, so m_L = L0.
            m_B = cp - 0.5 * Math.Pow(cm, 2) * az * Math.Pow(y / by, 2) + 0.0416666666666667 * (5 + 3 * Math.Pow(az, 2) + @as - 9 * Math.Pow(@as, 2)) * Math.Pow(cm, 2) * az * Math.Pow(y / by, 4) - 0.0013888888888889 * (61 + 90 * Math.Pow(az, 2) + 45 * Math.Pow(@as, 2)) * Math.Pow(cm, 2) * az * Math.Pow(y / by, 6);
            // The longitude difference uses odd powers of y/N, each multiplied by sec cp.
            r = 1 / Math.Cos(cp) * y / by - 0.166666666666667 * (1 + 2 * Math.Pow(az, 2) + @as) * (1 / Math.Cos(cp)) * Math.Pow(y / by, 3) + 0.00833333333333333 * (5 + 28 * Math.Pow(az, 2) + 24 * Math.Pow(az, 4) + 6 * @as + 8 * @as * Math.Pow(az, 2)) * (1 / Math.Cos(cp)) * Math.Pow(y / by, 5);
            m_L = r + L0;

            // The deltas are evaluated at the B, L just found and subtracted. m_H is assigned only
            // in this branch, so with H0 = 0 the caller's m_H stays as passed.
            if (H0 != 0)
            {
                double ddeltaB = EllipsoidExpand.GetDeltaB(m_B, m_L, H0);
                double ddeltaL = EllipsoidExpand.GetDeltaL(m_B, m_L, H0);
                double ddeltaH = EllipsoidExpand.GetDeltaH(m_B, m_L, H0);

                m_B = m_B - ddeltaB;
                m_L = m_L - ddeltaL;
                m_H = h - ddeltaH;
            }
        }
        #endregion

        #region 函数名:静态函数Mercator_xtoB-已知x,y反求B,L

        /// <summary>
        /// 采用麦卡投影,基于x，y反算B，L坐标
        /// </summary>
        /// <param name="a"></param>
        /// <param name="f"></param>
        /// <param name="h"></param>
        /// <param name="Bc"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="B0"></param>
        /// <param name="L0"></param>
        /// <param name="m_B"></param>
        /// <param name="m_L"></param>
        public static void Mercator_xtoB(double a, double f, double h, double Bc, 
            double x, double y, double B0, double L0, 
            ref double m_B, ref double m_L)
        {
            double m; //偏心率
            double r_n;
            double r;
            double @as;
            double y0;
            double[] az = new double[2];
            double x0;

            double e2 = 1 - Math.Pow(1 - 1 / f, 2);
            // a is enlarged by x0 = h(1 − e² sin²Bc)/√(1 − e²) before any radius is computed. This
            // makes every later quantity refer to the raised ellipsoid.
            x0 = h * (1 - e2 * Math.Pow(Math.Sin(Bc), 2)) / Math.Sqrt(1 - e2);
            a = a + x0;
            // Here m is e, not e². It is used as e in the following expressions.
            m = Math.Sqrt(1 - Math.Pow(1 - 1 / f, 2));
            // r_n is the parallel radius at B0 on the raised ellipsoid. Longitude is linear in y,
            // so y = 0 returns L0.
            r_n = a * Math.Cos(B0) / Math.Sqrt(1 - Math.Pow(m * Math.Sin(B0), 2));
            m_L = L0 + y / r_n;
            y0 = Math.Tan(Math.PI / 4 + B0 / 2) * Math.Pow((1 - m * Math.Sin(B0)) / (1 + m * Math.Sin(B0)), m / 2);
            // The latitude term at B0 is turned into a logarithm to base n2fpdiLcU.
            y0 = Math.Log10(y0) / Math.Log10(n2fpdiLcU);

            // Only when |B0| is below jPtAkVRXg is x shifted by −r_n·y0. Otherwise no shift is
            // applied.
            if (Math.Abs(B0) < jPtAkVRXg)
            {
                r = -r_n * y0;
            }
            else
            {
                r = 0;
            }

            @as = (x - r) / r_n;
            // Raising n2fpdiLcU to (x − r)/r_n undoes the logarithm, putting @as on the same scale
            // as the unlogged y0 term.
            @as = Math.Pow(10, @as * Math.Log10(n2fpdiLcU));

            // Cal_L_D_B receives e, @as, the bounds 0 and π/2, and the two-element array az. The
            // latitude is read from az[0] after the call.
            Cal_L_D_B(m, @as, 0, Math.PI / 2, 0.2, jPtAkVRXg, az, 1);

            m_B = az[0];
        }

        #endregion

        #region 函数名:静态函数UTM_xtoB-已知x,y反求B,L

        /// <summary>
        /// 采用UTM投影,基于x，y反算B，L坐标
        /// </summary>
        /// <param name="a"></param>
        /// <param name="f"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="L0"></param>
        /// <param name="m_B"></param>
        /// <param name="m_L"></param>
        public static void UTM_xtoB(double a, double f, double h, double Bc,
            double x, double y, double L0,
            ref double m_B, ref double m_L)
        {
            double m = 1 - Math.Pow(1 - 1 / f, 2); //e2
            double r = m / (1 - m);  //e'2
            double @as, az, by, cm, cn, co, cp, cq, cr, cs;
            // These are the meridian-arc coefficients also used by UTM_South_Btox.
            double ct = 1 - m / 4 - m * m * 3 / 64 - m * m * m * 5 / 256;
            double cu = m * 3 / 8 + m * m * 3 / 32 + m * m * m * 45 / 1024;
            double cv = m * m * 15 / 256 + m * m * m * 45 / 1024;
            double cw = m * m * m * 35 / 3072;
            // cs is the arc from the equator to Bc. Adding x converts a northing measured from Bc
            // into an arc from the equator.
            cs = a * (ct * Bc - cu * Math.Sin(2 * Bc) + cv * Math.Sin(4 * Bc) - cw * Math.Sin(6 * Bc));
            cr = cs + x;
            // cn is the rectifying latitude: the arc divided by a(1 − e²/4 − 3e⁴/64 − 5e⁶/256).
            cn = cr / (a * (1 - m / 4 - 3 * m * m / 64 - 5 * m * m * m / 256));
            // cm = (1 − √(1 − e²))/(1 + √(1 − e²)). The following series in sin 2cn … sin 8cn
            // turns cn into the footpoint latitude by.
            cm = (1 - Math.Sqrt(1 - m)) / (1 + Math.Sqrt(1 - m));
            by = cn + (cm * 3 / 2 - Math.Pow(cm, 3) * 27 / 32) * Math.Sin(2 * cn);
            by = by + (Math.Pow(cm, 2) * 21 / 16 - Math.Pow(cm, 4) * 55 / 32) * Math.Sin(4 * cn);
            by = by + Math.Pow(cm, 3) * 151 / 96 * Math.Sin(6 * cn);
            by = by + Math.Pow(cm, 4) * 1097 / 512 * Math.Sin(8 * cn);
            // At the footpoint, az is the meridian radius and @as the prime-vertical radius. co is
            // tan², cp is e′²cos², and cq = y/N.
            az = a * (1 - m) / Math.Pow(1 - m * Math.Pow(Math.Sin(by), 2), 1.5);
            @as = a / Math.Sqrt(1 - m * Math.Pow(Math.Sin(by), 2));
            co = Math.Pow(Math.Tan(by), 2);
            cp = r * Math.Pow(Math.Cos(by), 2);
            cq = y / @as;
            m_B = Math.Pow(cq, 2) / 2 - (5 + 3 * co + 10 * cp - 4 * Math.Pow(cp, 2) - 9 * r) * Math.Pow(cq, 4) / 24 + (61 + 90 * co + 298 * cp + 45 * Math.Pow(co, 2) - 252 * r - 3 * Math.Pow(cp, 2)) * Math.Pow(cq, 6) / 720;
            // Latitude is the footpoint latitude minus N·tan/ρ times the series. At y = 0, cq = 0,
            // so m_B = by and m_L = L0.
            m_B = by - @as * Math.Tan(by) / az * m_B;
            m_L = cq - (1 + 2 * co + cp) * Math.Pow(cq, 3) / 6 + (5 - 2 * cp + 28 * co - 3 * Math.Pow(cp, 2) + 8 * r + 24 * Math.Pow(co, 2)) * Math.Pow(cq, 5) / 120;
            // The division by cos(by) is needed because cq was scaled by N rather than by the
            // parallel radius N·cos(by).
            m_L = L0 + m_L / Math.Cos(by);
        }

        #endregion
    }
}

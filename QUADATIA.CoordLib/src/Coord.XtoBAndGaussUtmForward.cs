/*
 * Converts between plane projected coordinates and geodetic latitude and longitude, in radians.
 * xtoB runs the inverse path in a fixed order: it decrypts the projection parameters when the
 * class-level IsEncrypted flag is 1, and fills in the zone number and central meridian for 3° and
 * 6° Gauss zones that lack one. It then undoes the axis directions, strips a zone-number prefix
 * from the easting, and removes the false origin and scale factor. After that it hands off to one
 * inverse routine per projection and encrypts the parameters again. The other methods are forward
 * solutions: a Gauss-Krüger series in two variants, a Mercator on an ellipsoid enlarged by a
 * height, and a transverse Mercator series with northing measured from an origin latitude.
 */
using System;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// Coordinates projector.
    /// </summary>
    public partial class Coord
    {
        #region 静态成员

        /// <summary>
        /// 基于投影参数由平面坐标反算大地坐标，逆问题
        /// </summary>
        /// <param name="nModel">投影类型</param>
        /// <param name="ea">椭球体长半径，单位：米</param>
        /// <param name="ef">椭球体扁率，取分母值</param>
        /// <param name="par">投影参数</param>
        /// <param name="dx">X坐标，单位：米</param>
        /// <param name="dy">Y坐标，单位：米</param>
        /// <param name="dh">高程，单位：米</param>
        /// <param name="dB">输出纬度，单位：弧度</param>
        /// <param name="dL">输出经度，单位：弧度</param>
        /// <param name="dH">输出高程，单位：米</param>
        /// <param name="bNorth">X轴是否向北</param>
        /// <param name="bEast">Y轴是否向东</param>
        public static void xtoB(Coord.ProjectionEnum nModel, double ea, double ef, QUADATIAProjPars par, double dx, double dy, double dh, ref double dB, ref double dL, ref double dH, bool bNorth, bool bEast)
        {
            // Only the 3° and 6° Gauss models set this flag, so only they go through the
            // zone-prefix removal further down.
            bool bGauss = false;

             // The parameters must be decrypted before any field is read; the matching Encrypt
             // call at the end puts them back.
             if (IsEncrypted == 1) 
             {
                 par.Decrypt(par.EncryptionPWD);
             }

            //参数数据类型特殊处理
            switch (nModel)
            {
                case ProjectionEnum.Guas3:
                    bGauss = true;
                    if (par.Add == 0)
                    {
                        // The zone number is the central meridian in degrees divided by 3 and
                        // truncated, and Lo is then snapped to that zone's meridian. For example,
                        // 118° gives (int)39.33 = 39, so Lo becomes 117° in radians.
                        par.Add = (int)(par.Lo * 180 / Math.PI / 3);
                        par.Lo = (double)par.Add * 3 * Math.PI / 180;
                    }

                    break;
                case ProjectionEnum.Guass6:
                    bGauss = true;
                    if (par.Add == 0)
                    {
                        // The cast applies to (degrees + 3) before the integer division by 6, so
                        // the quotient is truncated.
                        par.Add = (int)(par.Lo * 180 / Math.PI + 3) / 6;
                        par.Lo = (double)par.Add * 6 * Math.PI / 180;
                    }

                    break;
                default:
                    break;
            }

            // The axes are flipped so that every later step sees x growing northward and y
            // eastward.
            if (!bNorth)
            {
                dx = -dx;
            }

            if (!bEast)
            {
                dy = -dy;
            }

            if (bGauss && par.bAdd)
            {
                if (par.Add != 0)
                {
                    // The easting is formatted with five decimals, and as many leading characters
                    // as Add has digits are cut off. For example, dy = 39500000.12345 with Add =
                    // 39 gives "500000.12345". The absolute value is parsed, so the sign is put
                    // back afterwards.
                    string strTy = Math.Abs(dy).ToString("f5");
                    string str = par.Add.ToString();
                    string strTmp = strTy.Substring(str.Length, strTy.Length - str.Length);
                    if (dy < 0)
                    {
                        dy = -(double.Parse(strTmp));
                    }
                    else
                    {
                        dy = double.Parse(strTmp);
                    }
                }
            }

            // False northing and easting are subtracted only after the prefix is gone, because the
            // prefix is part of the raw easting.
            dx -= par.NF;
            dy -= par.EF;

            // The scale factor is divided out here for every model except the three whose inverse
            // routines receive par.Ko and apply it themselves.
            if (nModel != Coord.ProjectionEnum.Mecator_Oblique && nModel != Coord.ProjectionEnum.Mecator_Hotine_Oblique && nModel != Coord.ProjectionEnum.Lambert_1CCP)
            {
                dx /= (par.Ko);
                dy /= (par.Ko);

            }

            // All three Gauss models share Gauss_xtoB, which is the only routine that also takes
            // and returns a height. Every other branch leaves dH as passed in, and an unlisted
            // model leaves all outputs unchanged.
            switch (nModel)
            {
                case ProjectionEnum.Guas3:
                    Gauss_xtoB(ea, ef, par.PH, par.Bc, dx, dy, dh, par.Lo, ref dB, ref dL, ref dH);
                    break;

                case ProjectionEnum.Guass6:
                    Gauss_xtoB(ea, ef, par.PH, par.Bc, dx, dy, dh, par.Lo, ref dB, ref dL, ref dH);
                    break;
                case ProjectionEnum.Guass_Userdefine:
                    Gauss_xtoB(ea, ef, par.PH, par.Bc, dx, dy, dh, par.Lo, ref dB, ref dL, ref dH);
                    break;
                case ProjectionEnum.Mecator:
                    Mercator_xtoB(ea, ef, par.PH, par.Bc, dx, dy, par.Bo, par.Lo, ref dB, ref dL);

                    break;
                case ProjectionEnum.UTM:
                    UTM_xtoB(ea, ef, par.PH, par.Bc, dx, dy, par.Lo, ref dB, ref dL);

                    break;
                case ProjectionEnum.TM_South:
                    UTM_South_xtoB(ea, ef, par.PH, par.Bc, dx, dy, par.Lo, ref dB, ref dL);

                    break;
                case ProjectionEnum.Lambert_1CCP:
                    Lambert_CC1SP_xtoB(ea, ef, par.Bo, par.Lo, par.Ko, dx, dy, ref dB, ref dL);
                    break;
                case ProjectionEnum.Lambert_2CCP:
                    Lambert_CC2SP_xtoB(ea, ef, par.Bo, par.Lo, par.B1, par.B2, dx, dy, ref dB, ref dL);

                    break;
                case ProjectionEnum.Oblique_Stereo:
                case ProjectionEnum.Double_Stereographic:
                    Stereo_Oblique_xtoB(ea, ef, par.Bo, par.Lo, par.Ko, dx, dy, ref dB, ref dL);
                    break;

                case ProjectionEnum.Mecator_Oblique:
                    Mecator_Oblique_xtoB(ea, ef, par.Bo, par.Lo, par.Ko, par.B1, par.B2, dx, dy, ref dB, ref dL);

                    break;
                case ProjectionEnum.Mecator_Hotine_Oblique:
                    Mecator_HotineOblique_xtoB(ea, ef, par.Bo, par.Lo, par.Ko, par.B1, par.B2, dx, dy, ref dB, ref dL);

                    break;
                case ProjectionEnum.Web_Mecator:
                    Web_Mecator_xtoB(par.Bo, par.Lo, 0, 0, ea, dx, dy, ref dB, ref dL);
                    break;
                case ProjectionEnum.CassiniSoldner:
                    // The constructor receives the flattening denominator before the semi-major
                    // axis.
                    CassiniSoldner cs = new CassiniSoldner(par.Bo, par.Lo, ef, ea);
                    cs.ReverseValue(dx, dy, ref dB, ref dL);

                    break;
                default:
                    break;
            }

            // This restores the encrypted form of the parameters so the caller gets them back as
            // they were.
            if (IsEncrypted == 1)
            {
                par.Encrypt(par.EncryptionPWD);
            }
        }

        #endregion

        #region 函数名:静态函数Gauss_BL2xy-已知B,L正求x,y
        /// <summary>
        /// 静态函数Gauss_BL2xy-已知B,L正求x,y
        /// </summary>
        /// <param name="a">椭球体长半径，单位：米</param>
        /// <param name="f">椭球体扁率，取分母值</param>
        /// <param name="B">纬度，单位：弧度</param>
        /// <param name="L">经度，单位：弧度</param>
        /// <param name="L0">中央子午线经度，单位：弧度</param>
        /// <param name="m_x">输出X坐标，单位：米</param>
        /// <param name="m_y">输出Y坐标，单位：米</param>
        public static void Gauss_BL2xy(double a, double f, double B, double L, double L0, ref double m_x, ref double m_y)
        {
            // The first eccentricity squared is derived from f given as a denominator: e² = 1 − (1
            // − 1/f)². For example, f = 298.257223563 gives about 0.0066944.
            double h = 1 - Math.Pow(1 - 1 / f, 2);
            double m;
            double r;
            double x;
            double y;
            double @as;
            // These are the coefficients of the meridian-arc series in powers of e² up to the
            // fourth. Combined in cp below, they give the arc length from the equator to B.
            double az = 1 + 0.75 * h + 0.703125 * Math.Pow(h, 2) + 0.68359375 * Math.Pow(h, 3) + 0.67291259765625 * Math.Pow(h, 4);
            double by = -0.5 * (0.75 * h + 0.9375 * Math.Pow(h, 2) + 1.025390625 * Math.Pow(h, 3) + 1.07666015625 * Math.Pow(h, 4));
            double cm = 0.25 * (0.234375 * Math.Pow(h, 2) + 0.41015625 * Math.Pow(h, 3) + 0.538330078125 * Math.Pow(h, 4));
            double cn = -1.0 / 6 * (0.068359375 * Math.Pow(h, 3) + 0.15380859375 * Math.Pow(h, 4));
            double co = 0.00240325927734375 * Math.Pow(h, 4);
            // Here m is the longitude difference, r is tan B, x is m·cos B, and y is e'²·cos²B,
            // since h/(1−h) equals e'². @as is the prime-vertical radius N.
            m = L - L0;
            r = Math.Tan(B);
            x = m * Math.Cos(B);
            y = h / (1 - h) * Math.Pow(Math.Cos(B), 2);
            @as = a / Math.Sqrt(1 - h * Math.Pow(Math.Sin(B), 2));
            double cp = a * (1 - h) * (az * B + by * Math.Sin(2 * B) + cm * Math.Sin(4 * B) + cn * Math.Sin(6 * B) + co * Math.Sin(8 * B));
            // The northing adds terms in x², x⁴ and x⁶ to the meridian arc; the constants are 1/24
            // and 1/720. The easting uses x, x³ and x⁵ with 1/6 and 1/120. When L equals L0, x is
            // 0, so the easting is 0 and the northing is the bare arc.
            m_x = cp + 0.5 * @as * r * Math.Pow(x, 2) + 0.0416666666666667 * (5 - Math.Pow(r, 2) + 9 * y + 4 * Math.Pow(y, 2)) * @as * r * Math.Pow(x, 4) + 0.0013888888888889 * (61 - 58 * Math.Pow(r, 2) + Math.Pow(r, 4)) * @as * r * Math.Pow(x, 6);
            m_y = @as * x + 0.166666666666667 * (1 - Math.Pow(r, 2) + y) * @as * Math.Pow(x, 3) + 0.00833333333333333 * (5 - 18 * Math.Pow(r, 2) + Math.Pow(r, 4) + 14 * y - 58 * y * Math.Pow(r, 2)) * @as * Math.Pow(x, 5);
        }

        /// <summary>
        /// This uses the same series as Gauss_BL2xy, but it can first swap to an alternative e²
        /// formula and adjust the ellipsoid and the point for a projection height H0. B0 is used
        /// only for that adjustment; the northing still starts at the equator.
        /// </summary>
        public static void Gauss_Btox(double a, double f, double H0, double B0, double B, double L, 
            ref double H, double L0, ref double m_x, ref double m_y)
        {
            double h = 1 - Math.Pow(1 - 1 / f, 2);
            double m;
            double r;
            double x;
            double y;
            double @as;
            double az;
            double by;
            double cm;
            double cn;
            double co;
            double cp;

            // b = a(f−1)/f, and e² = (a²−b²)/a² is computed from it instead of the direct formula.
            if (e2formula == 1)
            {
                double dB = a * ((f - 1) / f);
                h = (a * a - dB * dB) / (a * a);
            }

            double dDeltaA = 0;
            double dDeltaF = 0;
            if (H0 != 0)
            {
                // EllipsoidExpand must be initialised with the reference point before any of its
                // Get calls. The translation method receives the height with its sign reversed.
                switch (expandmethod)
                {
                    case ExpandMethod.expand:
                        EllipsoidExpand.Init(a, f, B0, L0, H0, expandmethod);
                        break;
                    case ExpandMethod.translation:
                        EllipsoidExpand.Init(a, f, B0, L0, -H0, expandmethod);
                        break;
                    case ExpandMethod.morph:
                        EllipsoidExpand.Init(a, f, B0, L0, H0, expandmethod);
                        break;
                    case ExpandMethod.unknow:
                        EllipsoidExpand.Init(a, f, B0, L0, H0, expandmethod);
                        break;
                }

                dDeltaA = EllipsoidExpand.GetDeltaA();
                dDeltaF = EllipsoidExpand.GetDeltaF();
                // The flattening shift applies to 1/f, the real flattening, so f is turned back
                // into a denominator afterwards. e² is then recomputed from the new a and f.
                double dcf = 1.0 / f + dDeltaF;
                a = a + dDeltaA;
                f = 1 / dcf;
                double dB = a * ((f - 1) / f);

                h = (a * a - dB * dB) / (a * a);

                double ddeltaB = EllipsoidExpand.GetDeltaB(B, L, H);
                double ddeltaL = EllipsoidExpand.GetDeltaL(B, L, H);
                double ddeltaH = EllipsoidExpand.GetDeltaH(B, L, H);

                // The point itself is shifted too, and H is a ref parameter, so the caller
                // receives the adjusted height.
                B += ddeltaB;
                L += ddeltaL;
                H += ddeltaH;
            }

            az = 1 + 0.75 * h + 0.703125 * Math.Pow(h, 2) + 0.68359375 * Math.Pow(h, 3) + 0.67291259765625 * Math.Pow(h, 4);
            by = -0.5 * (0.75 * h + 0.9375 * Math.Pow(h, 2) + 1.025390625 * Math.Pow(h, 3) + 1.07666015625 * Math.Pow(h, 4));
            cm = 0.25 * (0.234375 * Math.Pow(h, 2) + 0.41015625 * Math.Pow(h, 3) + 0.538330078125 * Math.Pow(h, 4));
            cn = -1.0 / 6 * (0.068359375 * Math.Pow(h, 3) + 0.15380859375 * Math.Pow(h, 4));
            co = 0.00240325927734375 * Math.Pow(h, 4);
            m = L - L0;
            r = Math.Tan(B);
            x = m * Math.Cos(B);
            y = h / (1 - h) * Math.Pow(Math.Cos(B), 2);
            @as = a / Math.Sqrt(1 - h * Math.Pow(Math.Sin(B), 2));
            cp = a * (1 - h) * (az * B + by * Math.Sin(2 * B) + cm * Math.Sin(4 * B) + cn * Math.Sin(6 * B) + co * Math.Sin(8 * B));
            m_x = cp + 0.5 * @as * r * Math.Pow(x, 2) + 0.0416666666666667 * (5 - Math.Pow(r, 2) + 9 * y + 4 * Math.Pow(y, 2)) * @as * r * Math.Pow(x, 4) + 0.0013888888888889 * (61 - 58 * Math.Pow(r, 2) + Math.Pow(r, 4)) * @as * r * Math.Pow(x, 6);
            m_y = @as * x + 0.166666666666667 * (1 - Math.Pow(r, 2) + y) * @as * Math.Pow(x, 3) + 0.00833333333333333 * (5 - 18 * Math.Pow(r, 2) + Math.Pow(r, 4) + 14 * y - 58 * y * Math.Pow(r, 2)) * @as * Math.Pow(x, 5);
        }
        #endregion

        #region 函数名:静态函数Mercator_Btox-已知B,L正求x,y

        /// <summary>
        /// 采用麦卡投影,基于B，L正算x，y坐标
        /// </summary>
        /// <param name="a"></param>
        /// <param name="f"></param>
        /// <param name="h"></param>
        /// <param name="Bc"></param>
        /// <param name="B"></param>
        /// <param name="L"></param>
        /// <param name="B0"></param>
        /// <param name="L0"></param>
        /// <param name="m_x"></param>
        /// <param name="m_y"></param>
        public static void Mercator_Btox(double a, double f, double h, double Bc,
            double B, double L, double B0, double L0,
            ref double m_x, ref double m_y)
        {
            double m; //偏心率
            double r_n;
            double r;
            double x;
            double y;
            double x0;

            double e2 = 1 - Math.Pow(1 - 1 / f, 2);
            // The height h is scaled by (1 − e²·sin²Bc)/√(1 − e²) and added to the semi-major
            // axis, so the projection runs on an enlarged ellipsoid.
            x0 = h * (1 - e2 * Math.Pow(Math.Sin(Bc), 2)) / Math.Sqrt(1 - e2);
            a = a + x0;
            // Unlike the other methods, m here is the first eccentricity e itself, not e².
            m = Math.Sqrt(1 - Math.Pow(1 - 1 / f, 2));

            // r_n is the radius of the parallel at the standard latitude B0, N·cos B0. It scales
            // both axes.
            r_n = a * Math.Cos(B0) / Math.Sqrt(1 - Math.Pow(m * Math.Sin(B0), 2));
            y = Math.Tan(Math.PI / 4 + B0 / 2) * Math.Pow((1 - m * Math.Sin(B0)) / (1 + m * Math.Sin(B0)), m / 2);
            // This takes the logarithm of the isometric-latitude term in the base held by
            // e1. The inverse uses the same base, so the two stay consistent.
            y = Math.Log10(y) / Math.Log10(e1);
            // r is the northing of the standard parallel, negated so that adding it moves the
            // origin there.
            r = -r_n * y;
            x = Math.Tan(Math.PI / 4 + B / 2) * Math.Pow((1 - m * Math.Sin(B)) / (1 + m * Math.Sin(B)), m / 2);
            x = Math.Log10(x) / Math.Log10(e1);

            // Below the threshold JZERO, the B0 offset r is added to x. Above it, x is
            // measured from the equator without that offset.
            if (Math.Abs(B0) < JZERO)
            {
                m_x = r_n * x + r;
            }
            else
            {
                m_x = r_n * x;
            }

            // The easting is linear in longitude. For example, r_n = 6,378,137 m and L − L0 = 0.01
            // rad give 63,781.37 m.
            m_y = r_n * (L - L0);
        }

        #endregion

        #region 函数名:静态函数UTM_Btox-已知B,L正求x,y

        /// <summary>
        /// 采用UTM投影,基于B，L正算x，y坐标
        /// </summary>
        /// <param name="a"></param>
        /// <param name="f"></param>
        /// <param name="B"></param>
        /// <param name="L"></param>
        /// <param name="L0"></param>
        /// <param name="m_x"></param>
        /// <param name="m_y"></param>
        public static void UTM_Btox(double a, double f, double h, double Bc,
            double B, double L, double L0,
            ref double m_x, ref double m_y)
        {
            // The comments name the standard transverse Mercator quantities: e², e'², η² and t². z
            // is the longitude difference times cos B.
            double m = 1 - Math.Pow(1 - 1 / f, 2); //e2
            double r = m / (1 - m);  //e'2
            double x = r * Math.Pow(Math.Cos(B), 2); //η2
            double y = Math.Pow(Math.Tan(B), 2); //t2
            double z = (L - L0) * Math.Cos(B);
            double r_XT, r_XT0;
            // These meridian-arc coefficients run up to e⁶, and multiplying by a gives the arc
            // length directly.
            double r_M_Bef = 1.0 - m / 4.0 - m * m * 3 / 64.0 - m * m * m * 5 / 256.0;
            double r_M_1 = m * 3 / 8.0 + m * m * 3 / 32.0 + m * m * m * 45 / 1024.0;
            double r_M_2 = m * m * 15 / 256.0 + m * m * m * 45 / 1024.0;
            double r_M_3 = m * m * m * 35 / 3072.0;
            r_XT = a * (r_M_Bef * B - r_M_1 * Math.Sin(2 * B) + r_M_2 * Math.Sin(4 * B) - r_M_3 * Math.Sin(6 * B));
            // The arc to Bc is subtracted, so the northing is measured from the origin latitude Bc
            // rather than from the equator. No scale factor is applied inside this method.
            r_XT0 = a * (r_M_Bef * Bc - r_M_1 * Math.Sin(2 * Bc) + r_M_2 * Math.Sin(4 * Bc) - r_M_3 * Math.Sin(6 * Bc));
            double r_N = a / Math.Sqrt(1 - m * Math.Pow(Math.Sin(B), 2));
            m_y = r_N * (z + (1 - y + x) * Math.Pow(z, 3) / 6 + (5 - 18 * y + y * y + 72 * x - 58 * r) * Math.Pow(z, 5) / 120);
            // m_x first holds only the bracketed series in z. The next line scales it by N·tan B
            // and adds the arc difference. At B = Bc and L = L0, both outputs are 0.
            m_x = Math.Pow(z, 2) / 2 + (5 - y + 9 * x + 4 * Math.Pow(x, 2)) * Math.Pow(z, 4) / 24 + (61 - 58 * y + Math.Pow(y, 2) + 600 * x - 330 * r) * Math.Pow(z, 6) / 720;
            m_x = r_XT - r_XT0 + r_N * Math.Tan(B) * m_x;
        }

        #endregion
    }
}

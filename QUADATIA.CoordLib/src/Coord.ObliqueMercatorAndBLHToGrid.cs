/*
 * Converts between geodetic latitude/longitude in radians and plane grid coordinates for oblique
 * Mercator projections and a spherical Mercator inverse, and drives the full geodetic-to-grid
 * pipeline for a configured datum. The three oblique routines build the same projection constants
 * from a, f, B0, L0, Kc, B1 and B2, and the two xtoB routines invert the plane formulas used by
 * Mecator_HotineOblique_Btox. BLHtoxyh first applies the datum's device and expiry restrictions,
 * then uses either latitude/longitude shift grids or a datum transformation chosen by
 * ConvertModel, projects the result, and applies optional plane and height corrections. It reads
 * and writes static state shared across the partial class, such as e2formula, processingmode,
 * IsEncrypted and IsMsgBoxShowed, and stores file paths and models into grid objects held by
 * datumPar.
 */
namespace QUADATIA.CoordLib
{
    using System;
    using System.IO;
    using QUADATIA.CoordLib.Properties;
    using System.Windows.Forms;

    public partial class Coord
    {
        /// <summary>
        /// Inverse oblique Mercator: turns plane x, y into latitude B and longitude L in radians.
        /// Unlike Mecator_HotineOblique_xtoB, it always applies the fixed e/e² override for the one
        /// hard-coded a, f pair and scales x and y by Kc before inverting.
        /// </summary>
        public static void Mecator_Oblique_xtoB(double a, double f, double B0, double L0, double Kc, double B1, double B2, double x, double y, ref double B, ref double L)
        {
            // num is the squared eccentricity, 1 - (1 - 1/f)². For example, f = 300 gives 1/f ≈
            // 0.0033333, (0.9966667)² ≈ 0.9933444 and num ≈ 0.0066556.
            double num = 1.0 - Math.Pow((double) (1.0 - (1.0 / f)), (double) 2.0);
            double e = Math.Sqrt(num);
            // This exact a, f pair gets fixed e and e² values instead of the ones derived from f.
            // The test uses exact floating-point equality, so a or f differing in the last digit
            // skips it.
            if ((a == 6377298.556) && (f == 300.8017))
            {
                e = 0.081472981;
                num = 0.006637847;
            }
            // num3 is the exponent applied to the t-style latitude function. num4 is the
            // radius-like scale, including Kc, that converts between plane distance and the skew
            // u/v coordinates.
            double num3 = Math.Sqrt(1.0 + ((num * Math.Pow(Math.Cos(B0), 4.0)) / (1.0 - num)));
            double num4 = (((a * num3) * Kc) * Math.Sqrt(1.0 - num)) / (1.0 - (num * Math.Pow(Math.Sin(B0), 2.0)));
            // num5 is the t function of the centre latitude B0: tan(π/4 - B0/2) divided by the
            // ellipsoidal correction term.
            double num5 = Math.Tan(0.78539816339744828 - (B0 / 2.0)) / Math.Pow((1.0 - (e * Math.Sin(B0))) / (1.0 + (e * Math.Sin(B0))), e / 2.0);
            double num6 = (num3 * Math.Sqrt(1.0 - num)) / (Math.Cos(B0) * Math.Sqrt(1.0 - (num * Math.Pow(Math.Sin(B0), 2.0))));
            // When num6 is below 1, num7 is simply num6 and the square root is skipped. This
            // avoids taking the square root of a negative number.
            double num7 = (num6 < 1.0) ? num6 : (num6 + (Math.Sqrt((num6 * num6) - 1.0) * Sign(B0)));
            double num8 = num7 * Math.Pow(num5, num3);
            double num9 = (num7 - (1.0 / num7)) / 2.0;
            // B1 is used as the azimuth of the central line, and num10 is the resulting skew angle
            // of that line. If |sin B1| exceeds num6, Math.Asin returns NaN and every output
            // becomes NaN.
            double num10 = Math.Asin(Math.Sin(B1) / num6);
            double num11 = L0 - (Math.Asin(num9 * Math.Tan(num10)) / num3);
            // num12 is the offset along u of the projection centre. It is zero when num6 < 1 and
            // otherwise takes the direction given by Sign(B0).
            double num12 = (num6 < 1.0) ? 0.0 : (((num4 / num3) * Math.Atan(Math.Sqrt((num6 * num6) - 1.0) / Math.Cos(B1))) * Sign(B0));
            x *= Kc;
            y *= Kc;
            // Rotates x, y by B2 into the skew axes: d is the v coordinate across the central line
            // and num13 is u along it. u is shifted by num12 so that the centre matches the origin
            // used in the forward formulas.
            double d = (y * Math.Cos(B2)) - (x * Math.Sin(B2));
            double num13 = ((x * Math.Cos(B2)) + (y * Math.Sin(B2))) + (Math.Abs(num12) * Sign(B0));
            // num14 is exp(-num3·v/num4). num15 and num16 are its hyperbolic sine and cosine,
            // computed directly from num14 and its reciprocal.
            double num14 = Math.Pow(2.71828182845904, ((-1.0 * num3) * d) / num4);
            double num15 = (num14 - (1.0 / num14)) / 2.0;
            double num16 = (num14 + (1.0 / num14)) / 2.0;
            double num17 = Math.Sin((num3 * num13) / num4);
            double num18 = ((num17 * Math.Cos(num10)) + (num15 * Math.Sin(num10))) / num16;
            // Undoes the forward t mapping to get angle, and num19 is the conformal-type latitude
            // derived from it. If num18 reaches ±1, the square root or the division fails and
            // produces infinity or NaN.
            double angle = Math.Pow(num8 / Math.Sqrt((1.0 + num18) / (1.0 - num18)), 1.0 / num3);
            double num19 = 1.5707963267948966 - (2.0 * Math.Atan(angle));
            // A four-term sine series in num (powers of e² up to 4) converts num19 back to
            // geodetic latitude. At num19 = 0 every sine term vanishes, so B = 0.
            B = ((num19 + (Math.Sin(2.0 * num19) * ((0.5 * num) + (0.20833333333333334 * Math.Pow(num, 2.0)) + (0.083333333333333329 * Math.Pow(num, 3.0)) + (0.036111111111111108 * Math.Pow(num, 4.0))))) + (Math.Sin(4.0 * num19) * ((0.14583333333333334 * Math.Pow(num, 2.0)) + (0.12083333333333333 * Math.Pow(num, 3.0)) + (0.070399305555555552 * Math.Pow(num, 4.0))))) + (Math.Sin(6.0 * num19) * ((0.058333333333333334 * Math.Pow(num, 3.0)) + (0.072321428571428578 * Math.Pow(num, 4.0)))) + (Math.Sin(8.0 * num19) * (0.026531498015873015 * Math.Pow(num, 4.0)));
            // Longitude is num11, the longitude where the central line crosses the equator, minus
            // the angle recovered from the skew coordinates and divided by num3.
            L = num11 - (Math.Atan(((num15 * Math.Cos(num10)) - (num17 * Math.Sin(num10))) / Math.Cos((num3 * num13) / num4)) / num3);
        }

        /// <summary>
        /// Forward oblique Mercator: turns B, L in radians into plane x, y. y comes out as the
        /// easting-like term and x as the northing-like term after rotation by B2.
        /// </summary>
        public static void Mecator_HotineOblique_Btox(double a, double f, double B0, double L0, double Kc, double B1, double B2, double B, double L, ref double x, ref double y)
        {
            double num = 1.0 - Math.Pow((double) (1.0 - (1.0 / f)), (double) 2.0);
            double e = Math.Sqrt(num);
            // When the shared e2formula flag is 1, e² is either the fixed pair for the hard-coded
            // a, f or recomputed from the semi-minor axis. In the second case e keeps the value
            // derived at the start.
            if (e2formula == 1)
            {
                if ((a == 6377298.556) && (f == 300.8017))
                {
                    e = 0.081472981;
                    num = 0.006637847;
                }
                else
                {
                    // num5 is the semi-minor axis b = a(f - 1)/f, and num becomes (a² - b²)/a².
                    // This is algebraically the same e² as before, computed by a different route.
                    double num5 = a * ((f - 1.0) / f);
                    num = ((a * a) - (num5 * num5)) / (a * a);
                }
            }
            // A central-line azimuth within 1e-6 rad of π/2 uses a separate sphere-based
            // formulation instead of the general skew one. This branch ignores Kc and B2.
            if (Math.Abs((double) (B1 - 1.5707963267948966)) < 1E-06)
            {
                // Resets e from num so that e and e² agree even after the override or the
                // recomputation above.
                e = Math.Sqrt(num);
                double num8 = (a * Math.Sqrt(1.0 - num)) / (1.0 - (num * Math.Pow(Math.Sin(B0), 2.0)));
                // num9 is the latitude exponent and num10 the latitude of the centre on the
                // auxiliary sphere. num12 is the constant that makes B0 map exactly onto num10.
                double num9 = Math.Sqrt(1.0 + ((num * Math.Pow(Math.Cos(B0), 4.0)) / (1.0 - num)));
                double num10 = Math.Asin(Math.Sin(B0) / num9);
                double num12 = (Math.Log(Math.Tan(0.78539816339744828 + (num10 / 2.0))) - (num9 * Math.Log(Math.Tan(0.78539816339744828 + (B0 / 2.0))))) + ((num9 * e) / 2.0) * Math.Log((1.0 + (e * Math.Sin(B0))) / (1.0 - (e * Math.Sin(B0))));
                double num13 = (num9 * Math.Log(Math.Tan(0.78539816339744828 + (B / 2.0)))) - ((num9 * e) / 2.0) * Math.Log((1.0 + (e * Math.Sin(B))) / (1.0 - (e * Math.Sin(B)))) + num12;
                // d is the latitude on the sphere for the point, recovered from the isometric
                // value num13 via 2·(atan(exp(num13)) - π/4).
                double d = 2.0 * (Math.Atan(Math.Pow(2.718281828459045, num13)) - 0.78539816339744828);
                double angle = num9 * (L - L0);
                // num16 and num17 rotate the spherical point so that the centre moves to the
                // origin. num16 becomes the along-line angle and num17 the cross-line angle.
                double num16 = Math.Atan(Math.Sin(angle) / ((Math.Sin(num10) * Math.Tan(d)) + (Math.Cos(num10) * Math.Cos(angle))));
                double num17 = Math.Asin((Math.Cos(num10) * Math.Sin(d)) - ((Math.Sin(num10) * Math.Cos(d)) * Math.Cos(angle)));
                double num18 = num8 * num16;
                // x is the Mercator-style log of the rotated latitude times the radius num8, and y
                // is num8 times the rotated longitude.
                double num19 = (num8 / 2.0) * Math.Log((1.0 + Math.Sin(num17)) / (1.0 - Math.Sin(num17)));
                y = num18;
                x = num19;
            }
            else
            {
                double num20 = Math.Sqrt(1.0 + ((num * Math.Pow(Math.Cos(B0), 4.0)) / (1.0 - num)));
                double num21 = (((a * num20) * Kc) * Math.Sqrt(1.0 - num)) / (1.0 - (num * Math.Pow(Math.Sin(B0), 2.0)));
                double num22 = Math.Tan(0.78539816339744828 - (B0 / 2.0)) / Math.Pow((1.0 - (e * Math.Sin(B0))) / (1.0 + (e * Math.Sin(B0))), e / 2.0);
                double num23 = (num20 * Math.Sqrt(1.0 - num)) / (Math.Cos(B0) * Math.Sqrt(1.0 - (num * Math.Pow(Math.Sin(B0), 2.0))));
                double num24 = (num23 < 1.0) ? num23 : (num23 + (Math.Sqrt((num23 * num23) - 1.0) * Sign(B0)));
                double num25 = num24 * Math.Pow(num22, num20);
                double num26 = (num24 - (1.0 / num24)) / 2.0;
                double num27 = Math.Asin(Math.Sin(B1) / num23);
                double num28 = L0 - (Math.Asin(num26 * Math.Tan(num27)) / num20);
                double num29 = Math.Tan(0.78539816339744828 - (B / 2.0)) / Math.Pow((1.0 - (e * Math.Sin(B))) / (1.0 + (e * Math.Sin(B))), e / 2.0);
                // num30 is num25 divided by t(B) raised to num20, and num31 and num32 are its
                // hyperbolic sine and cosine. At a pole t(B) becomes 0 or grows without bound, so
                // the result is not finite.
                double num30 = num25 / Math.Pow(num29, num20);
                double num31 = (num30 - (1.0 / num30)) / 2.0;
                double num32 = (num30 + (1.0 / num30)) / 2.0;
                double num33 = Math.Sin(num20 * (L - num28));
                // val is the U term. v (num35) comes from its log ratio and u (num36) from the
                // arctangent. When val is ±1 the logarithm diverges.
                double val = (((-1.0 * num33) * Math.Cos(num27)) + (num31 * Math.Sin(num27))) / num32;
                double num35 = (num21 * Math.Log((1.0 - val) / (1.0 + val))) / (2.0 * num20);
                // u here is not shifted by num29's counterpart num12; the inverse routines decide
                // how to treat the centre offset themselves.
                double num36 = (num21 / num20) * Math.Atan((num31 * Math.Cos(num27) + (num33 * Math.Sin(num27))) / Math.Cos(num20 * (L - num28)));
                // Rotates the skew u/v coordinates by B2 into y (east-like) and x (north-like).
                y = (num35 * Math.Cos(B2)) + (num36 * Math.Sin(B2));
                x = (num36 * Math.Cos(B2)) - (num35 * Math.Sin(B2));
            }
        }

        /// <summary>
        /// Inverse of Mecator_HotineOblique_Btox: turns x, y back into B, L, using the same
        /// e2formula rule and the same π/2 special case. Unlike Mecator_Oblique_xtoB, x and y are
        /// not scaled by Kc here.
        /// </summary>
        public static void Mecator_HotineOblique_xtoB(double a, double f, double B0, double L0, double Kc, double B1, double B2, double x, double y, ref double B, ref double L)
        {
            double num = 1.0 - Math.Pow((double) (1.0 - (1.0 / f)), (double) 2.0);
            double e = Math.Sqrt(num);
            // Only applies the fixed e/e² override. Unlike the forward routine, it does not
            // recompute e² from b for other ellipsoids.
            if (e2formula == 1)
            {
                if ((a == 6377298.556) && (f == 300.8017))
                {
                    e = 0.081472981;
                    num = 0.006637847;
                }
            }
            if (Math.Abs((double) (B1 - 1.5707963267948966)) < 1E-06)
            {
                double num5;
                double num3 = (a * Math.Sqrt(1.0 - num)) / (1.0 - (num * Math.Pow(Math.Sin(B0), 2.0)));
                double num4 = Math.Sqrt(1.0 + ((num * Math.Pow(Math.Cos(B0), 4.0)) / (1.0 - num)));
                double num9 = Math.Asin(Math.Sin(B0) / num4);
                double num2 = (Math.Log(Math.Tan(0.78539816339744828 + (num9 / 2.0))) - (num4 * Math.Log(Math.Tan(0.78539816339744828 + (B0 / 2.0))))) + ((num4 * e) / 2.0) * Math.Log((1.0 + (e * Math.Sin(B0))) / (1.0 - (e * Math.Sin(B0))));
                double num7 = y;
                double num8 = x;
                // num6 is the along-line angle on the sphere (y/num3), and d is the spherical
                // cross-line latitude recovered from x/num3. Together they reverse the last
                // rotation in the forward special branch.
                double num6 = num7 / num3;
                double d = 2.0 * (Math.Atan(Math.Exp(num8 / num3)) - 0.78539816339744828);
                double num10 = Math.Asin((Math.Cos(num9) * Math.Sin(d)) + ((Math.Sin(num9) * Math.Cos(d)) * Math.Cos(num6)));
                double angle = Math.Atan(Math.Sin(num6) / ((Math.Cos(num9) * Math.Cos(num6)) - (Math.Sin(num9) * Math.Tan(d))));
                // Longitude comes out directly, but num10 is still a spherical latitude. The loop
                // below refines it into geodetic latitude.
                L = L0 + (angle / num4);
                B = num10;
                // Fixed-point iteration starting from the spherical latitude. Each pass
                // re-evaluates the ellipsoidal correction at the previous B and stops once
                // successive values differ by at most 1e-14 rad. There is no cap on the number of
                // passes.
                do
                {
                    num5 = B;
                    double num12 = ((Math.Log(Math.Tan(0.78539816339744828 + (num10 / 2.0))) - num2) / num4) + (e * Math.Log(Math.Tan(0.78539816339744828 + (Math.Asin(e * Math.Sin(num5)) / 2.0))));
                    B = (2.0 * Math.Atan(Math.Exp(num12))) - 1.5707963267948966;
                }
                while (Math.Abs((double) (B - num5)) > 1E-14);
            }
            else
            {
                double num13 = Math.Sqrt(1.0 + ((num * Math.Pow(Math.Cos(B0), 4.0)) / (1.0 - num)));
                double num14 = (((a * num13) * Kc) * Math.Sqrt(1.0 - num)) / (1.0 - (num * Math.Pow(Math.Sin(B0), 2.0)));
                double num15 = Math.Tan(0.78539816339744828 - (B0 / 2.0)) / Math.Pow((1.0 - (e * Math.Sin(B0))) / (1.0 + (e * Math.Sin(B0))), e / 2.0);
                double num16 = (num13 * Math.Sqrt(1.0 - num)) / (Math.Cos(B0) * Math.Sqrt(1.0 - (num * Math.Pow(Math.Sin(B0), 2.0))));
                double num17 = (num16 < 1.0) ? num16 : (num16 + (Math.Sqrt((num16 * num16) - 1.0) * Sign(B0)));
                double num18 = num17 * Math.Pow(num15, num13);
                double num19 = (num17 - (1.0 / num17)) / 2.0;
                double num20 = Math.Asin(Math.Sin(B1) / num16);
                double num21 = L0 - (Math.Asin(num19 * Math.Tan(num20)) / num13);
                double num22 = (num16 < 1.0) ? 0.0 : (((num14 / num13) * Math.Atan(Math.Sqrt((num16 * num16) - 1.0) / Math.Cos(B1))) * Sign(B0));
                // Same steps as the general inverse above, except that x and y enter unscaled.
                // num23 is v, and num24 is u without the num22 centre offset added.
                double num23 = (y * Math.Cos(B2)) - (x * Math.Sin(B2));
                double num24 = (x * Math.Cos(B2)) + (y * Math.Sin(B2));
                double num25 = Math.Pow(2.71828182845904, ((-1.0 * num13) * num23) / num14);
                double num26 = (num25 - (1.0 / num25)) / 2.0;
                double num27 = (num25 + (1.0 / num25)) / 2.0;
                double num28 = Math.Sin((num13 * num24) / num14);
                double num29 = ((num28 * Math.Cos(num20)) + (num26 * Math.Sin(num20))) / num27;
                double num30 = Math.Pow(num18 / Math.Sqrt((1.0 + num29) / (1.0 - num29)), 1.0 / num13);
                double z = 1.5707963267948966 - (2.0 * Math.Atan(num30));
                B = ((z + (Math.Sin(2.0 * z) * ((0.5 * num) + (0.20833333333333334 * Math.Pow(num, 2.0)) + (0.083333333333333329 * Math.Pow(num, 3.0)) + (0.036111111111111108 * Math.Pow(num, 4.0))))) + (Math.Sin(4.0 * z) * ((0.14583333333333334 * Math.Pow(num, 2.0)) + (0.12083333333333333 * Math.Pow(num, 3.0)) + (0.070399305555555552 * Math.Pow(num, 4.0))))) + (Math.Sin(6.0 * z) * ((0.058333333333333334 * Math.Pow(num, 3.0)) + (0.072321428571428578 * Math.Pow(num, 4.0)))) + (Math.Sin(8.0 * z) * (0.026531498015873015 * Math.Pow(num, 4.0)));
                L = num21 - (Math.Atan(((num26 * Math.Cos(num20)) - (num28 * Math.Sin(num20))) / Math.Cos((num13 * num24) / num14)) / num13);
            }
        }

        /// <summary>
        /// Spherical Mercator inverse with radius R. x is measured north from FN and y east from
        /// FE. For example, x = FN gives num = 0 and B = π/2 - 2·atan(1) = 0, while y = FE + R
        /// gives L = L0 + 1 rad.
        /// </summary>
        public static void Web_Mecator_xtoB(double B0, double L0, double FN, double FE, double R, double x, double y, ref double B, ref double L)
        {
            double num = (FN - x) / R;
            B = 1.5707963267948966 - (2.0 * Math.Atan(Math.Exp(num)));
            L = ((y - FE) / R) + L0;
        }

        /// <summary>
        /// 大地坐标转换为平面坐标及高程
        /// </summary>
        public static void BLHtoxyh(QUADATIADatumPar datumPar, QUADATIATempPar tempPar, double B, double L, double H, ref double x, ref double y, ref double h)
        {
            // flag records that the latitude/longitude shift grids produced x and y. When it is
            // set, the whole datum-transformation block below is skipped.
            bool flag = false;
            // Copies the datum's encryption flag into the shared static IsEncrypted field that
            // other code in the partial class reads.
            IsEncrypted = datumPar.IsEncrypted;
            if (IsEncrypted == 1)
            {
                if (datumPar.IsLimitDevice)
                {
                    // LimitedDeviceID is a comma-separated list compared exactly, with case and
                    // spaces significant, against the shared ReceiverID. "A1, B2" splits into "A1"
                    // and " B2", so "B2" would not match.
                    string[] strArray = datumPar.LimitedDeviceID.Split(new char[] { ',' });
                    bool flag2 = false;
                    for (int i = 0; i < strArray.Length; i++)
                    {
                        if (strArray[i] == ReceiverID)
                        {
                            flag2 = true;
                            break;
                        }
                    }
                    if (!flag2)
                    {
                        // -9999.0 in all three outputs is the rejection value returned when the
                        // device is not listed.
                        x = -9999.0;
                        y = -9999.0;
                        h = -9999.0;
                        return;
                    }
                }
                DateTime time = new DateTime(datumPar.expirDateYear, datumPar.expirDateMonth, datumPar.expirDateDay);
                DateTime time2 = new DateTime(Now_Year, Now_Month, Now_Day);
                // Compares dates only, so the expiry day itself still passes. The message box is
                // shown at most once while IsMsgBoxShowed stays true, but every call after expiry
                // still returns -9999.0.
                if (time < time2)
                {
                    if (!IsMsgBoxShowed)
                    {
                        MessageBox.Show(Resources.DataIsExpired);
                        IsMsgBoxShowed = true;
                    }
                    x = -9999.0;
                    y = -9999.0;
                    h = -9999.0;
                    return;
                }
            }
            // num5 keeps the input height, and num12/num13 keep the input latitude/longitude.
            // Later steps reuse them after B, L and H may have been overwritten by the
            // transformations.
            double num2 = 0.0;
            double num3 = 0.0;
            double num4 = 0.0;
            double num5 = H;
            double num6 = 0.0;
            double num7 = 0.0;
            double num8 = 0.0;
            // Starts h at the input height. Paths that do not assign h later return it unchanged
            // apart from what the Btox calls do through ref.
            double num10 = h = H;
            double num12 = B;
            double num13 = L;
            double num15 = 0.0;
            double num16 = 0.0;
            // Shift grids are used only when both enable flags are set and both file names are
            // non-empty. The file is looked for under GridDir first and then under CoordDir; if
            // neither exists, the grid object keeps its previous FilePath.
            if (((datumPar.IsEnableBGrid != 0) && (datumPar.IsEnableLGrid != 0)) && ((datumPar.BGridFile != "") && (datumPar.LGridFile != "")))
            {
                string appPath = GetAppPath();
                datumPar.pBFixGrid.Model = 4;
                if (File.Exists(appPath + Resources.GridDir + datumPar.BGridFile))
                {
                    datumPar.pBFixGrid.FilePath = appPath + Resources.GridDir + datumPar.BGridFile;
                }
                else if (File.Exists(appPath + Resources.CoordDir + datumPar.BGridFile))
                {
                    datumPar.pBFixGrid.FilePath = appPath + Resources.CoordDir + datumPar.BGridFile;
                }
                double num17 = Grid.GridFixHeight(datumPar.pBFixGrid, num12, num13);
                // The grid value is treated as ten-thousandths of an arcsecond and converted to
                // radians. For example, 36000 becomes 3.6″, which is 0.001°, or about 1.745e-5
                // rad.
                num17 = ((num17 / 10000.0) / 3600.0) / 180.0 * 3.1415926535897931;
                num15 = num12 - num17;
                datumPar.pLFixGrid.Model = 4;
                if (File.Exists(appPath + Resources.GridDir + datumPar.LGridFile))
                {
                    datumPar.pLFixGrid.FilePath = appPath + Resources.GridDir + datumPar.LGridFile;
                }
                else if (File.Exists(appPath + Resources.CoordDir + datumPar.LGridFile))
                {
                    datumPar.pLFixGrid.FilePath = appPath + Resources.CoordDir + datumPar.LGridFile;
                }
                double num18 = Grid.GridFixHeight(datumPar.pLFixGrid, num12, num13);
                num18 = ((num18 / 10000.0) / 3600.0) / 180.0 * 3.1415926535897931;
                num16 = num13 - num18;
                // The shifted latitude/longitude is projected on the local ellipsoid, writing
                // straight into x and y.
                Btox((ProjectionEnum) datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, datumPar.PPs, num15, num16, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                flag = true;
            }
            // Always projects the original B, L on the source ellipsoid into num6/num7. The
            // HFixModel correction in processingmode 0 later reads these values.
            Btox((ProjectionEnum) datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, datumPar.PPs, B, L, ref h, ref num6, ref num7, datumPar.PPs.North, datumPar.PPs.Eath);
            if (!flag)
            {
                if (datumPar.ConvertModel != 3)
                {
                    double num19 = num10;
                    double num20 = 0.0;
                    double num21 = 0.0;
                    // num20/num21 hold the source-ellipsoid projection of the original point.
                    // Plane models 1 (outside processingmode 1) and 4 start from these values
                    // instead of from x, y.
                    Btox((ProjectionEnum) datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, datumPar.PPs, B, L, ref num19, ref num20, ref num21, datumPar.PPs.North, datumPar.PPs.Eath);
                    // ConvertModel 1, 2 and 5 run a 3-D datum shift. The point goes to Cartesian
                    // X, Y, Z on the source ellipsoid, is transformed with SPs, converted back to
                    // B, L, H on the local ellipsoid, and is then projected.
                    if ((datumPar.ConvertModel == 1) || (datumPar.ConvertModel == 2) || (datumPar.ConvertModel == 5))
                    {
                        BtoX(tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, B, L, H, ref num2, ref num3, ref num4);
                        XtoX((ConvertEnum) datumPar.ConvertModel, datumPar.SPs, ref num2, ref num3, ref num4);
                        XtoB(tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, num2, num3, num4, ref B, ref L, ref H);
                        h = H;
                        Btox((ProjectionEnum) datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                        // For UserType 3 and above, the reported height is cleared to 0.
                        if (datumPar.UserType >= 3)
                        {
                            h = 0.0;
                        }
                    }
                    else if (datumPar.ConvertModel == 4)
                    {
                        // ConvertModel 4 applies a polynomial regression directly to B, L, H
                        // before projecting on the local ellipsoid.
                        Malaysian.CalPolyRegForward(ref B, ref L, ref H, datumPar.PolyRegression);
                        h = H;
                        Btox((ProjectionEnum) datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                        if (datumPar.UserType >= 3)
                        {
                            h = 0.0;
                        }
                    }
                    else if (processingmode == 1)
                    {
                        QUADATIASevenPar par = new QUADATIASevenPar();
                        par.DX = 0.0;
                        par.DY = 0.0;
                        par.DZ = 0.0;
                        par.WX = 0.0;
                        par.WZ = 0.0;
                        par.WY = 0.0;
                        par.K = 0.0;
                        if (datumPar.IsEncrypted == 1)
                        {
                            par.Encrypt(datumPar.EncryptionPWD);
                        }
                        BtoX(tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, B, L, H, ref num2, ref num3, ref num4);
                        XtoX(ConvertEnum.Bursa, par, ref num2, ref num3, ref num4);
                        XtoB(tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, num2, num3, num4, ref B, ref L, ref H);
                        h = H;
                        Btox((ProjectionEnum) datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, datumPar.PPs, B, L, ref h, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                        if (datumPar.UserType >= 3)
                        {
                            h = 0.0;
                        }
                    }
                    else
                    {
                        // Otherwise no datum shift is applied, and the point is projected on the
                        // source ellipsoid.
                        Btox((ProjectionEnum) datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                        h = H;
                    }
                    // Plane corrections are chosen by PaneModel. Model 1 runs first on its own,
                    // and models 5, 2, 4 and 3 are exclusive. Model 3 adds grid offsets only when
                    // the grid file exists and GridFixXY does not return -1.
                    if (datumPar.PaneModel != 0)
                    {
                        if (datumPar.PaneModel == 1)
                        {
                            if (processingmode == 1)
                            {
                                xtox(datumPar.FPs, ref x, ref y);
                            }
                            else
                            {
                                xtox(datumPar.FPs, ref num20, ref num21);
                                x = num20;
                                y = num21;
                            }
                        }
                        if (datumPar.PaneModel == 5)
                        {
                            Malaysian.CalPolyFitForward(ref x, ref y, datumPar.PolyFit);
                        }
                        else if (datumPar.PaneModel == 2)
                        {
                            TGO_xtox(datumPar.TFPs, ref x, ref y);
                        }
                        else if (datumPar.PaneModel == 4)
                        {
                            Free_xtox(datumPar.FFPs, ref num20, ref num21);
                            x = num20;
                            y = num21;
                        }
                        else if ((datumPar.PaneModel == 3) && (datumPar.XYGridFile != null))
                        {
                            double num22 = 0.0;
                            double num23 = 0.0;
                            if (File.Exists(datumPar.pXYGrid.FilePath))
                            {
                                // GridFixXY fills num23 and num22 through the ref arguments in
                                // that order. num22 is then added to x and num23 to y.
                                double num24 = Grid.GridFixXY(datumPar.pXYGrid, x, y, ref num23, ref num22);
                                if (num24 != -1.0)
                                {
                                    x += num22;
                                    y += num23;
                                }
                            }
                        }
                    }
                    // Height corrections subtract a modelled value from h. In processingmode 0,
                    // HFixModel first restores the input height num5 and evaluates the model at
                    // the source-ellipsoid projection, not at the final x, y.
                    if ((datumPar.HeightModel == 1) && (datumPar.HFixModel != 0))
                    {
                        if (processingmode == 0)
                        {
                            h = num5;
                            h -= HFixCalus((HFixEnum) datumPar.HFixModel, datumPar.HPs, num6, num7);
                        }
                        else
                        {
                            h -= HFixCalus((HFixEnum) datumPar.HFixModel, datumPar.HPs, x, y);
                        }
                    }
                    else if (datumPar.HeightModel == 2)
                    {
                        h -= TGOHFixCalus(datumPar.THPs, x, y);
                    }
                    else if (datumPar.HeightModel == 4)
                    {
                        // FreeHFixCalus receives B and L, which by now may be the transformed
                        // local values rather than the input ones.
                        h -= FreeHFixCalus(datumPar.FHPs, B, L);
                    }
                }
                else
                {
                    // ConvertModel 3 projects first and then applies XtoX to the plane x, y and
                    // height h instead of to Cartesian coordinates.
                    Btox((ProjectionEnum) datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                    h = H;
                    XtoX((ConvertEnum) datumPar.ConvertModel, datumPar.SPs, ref x, ref y, ref h);
                }
            }
            // A second XY grid is applied after every other path, including the shift-grid path,
            // provided it is enabled, named and its file exists.
            if ((datumPar.IsEnable2ndXYGrid != 0) && (datumPar.XYGridFile2 != ""))
            {
                double num25 = 0.0;
                double num26 = 0.0;
                if (File.Exists(datumPar.pXYGrid2.FilePath))
                {
                    double num27 = Grid.GridFixXY(datumPar.pXYGrid2, x, y, ref num26, ref num25);
                    if (num27 != -1.0)
                    {
                        x += num25;
                        y += num26;
                    }
                }
            }
            // Geoid-style height grid for HeightModel 3, used only when UserType is 1 or lower.
            // The last three letters of the file name pick the grid Model; for example, "h.rmt"
            // becomes "RMT", which gives Model 4. An unknown extension leaves Model unchanged, and
            // names of three characters or fewer are skipped.
            if ((datumPar.HeightModel == 3) && (datumPar.UserType <= 1))
            {
                if ((datumPar.HGridFile != "") && (datumPar.HGridFile.Length > 3))
                {
                    string appPath = GetAppPath();
                    string str3 = datumPar.HGridFile.Substring(datumPar.HGridFile.Length - 3, 3).ToUpper();
                    switch (str3)
                    {
                        case "RMO":
                            datumPar.pHFixGrid.Model = 1;
                            break;
                        case "RMS":
                            datumPar.pHFixGrid.Model = 2;
                            break;
                        case "RMM":
                            datumPar.pHFixGrid.Model = 3;
                            break;
                        case "RMT":
                            datumPar.pHFixGrid.Model = 4;
                            break;
                    }
                    if (File.Exists(appPath + Resources.GridDir + datumPar.HGridFile))
                    {
                        datumPar.pHFixGrid.FilePath = appPath + Resources.GridDir + datumPar.HGridFile;
                    }
                    else if (File.Exists(appPath + Resources.CoordDir + datumPar.HGridFile))
                    {
                        datumPar.pHFixGrid.FilePath = appPath + Resources.CoordDir + datumPar.HGridFile;
                    }
                    if (File.Exists(datumPar.pHFixGrid.FilePath))
                    {
                        // The grid is sampled at the input latitude/longitude, and h becomes the
                        // input height minus the grid value, discarding any earlier height
                        // correction.
                        num8 = Grid.GridFixHeight(datumPar.pHFixGrid, num12, num13);
                        h = num5 - num8;
                    }
                }
            }
        }
    }
}

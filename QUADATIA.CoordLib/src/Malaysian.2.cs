/*
 * Applies fitted polynomial corrections to coordinates in forward and backward pairs. The
 * regression pair shifts latitude, longitude and height by bilinear functions of the point, and
 * the fit pair maps north and east values through a quadratic. When Coord.IsEncrypted is 1, each
 * method removes the parameter offsets before use and restores them afterwards. The parameter
 * structs are passed by value, so those calls change only the method's own copy.
 */
using System;
using QUADATIA.CoordLib;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 马来西亚坐标转换-函数模型
    /// </summary>
    public class Malaysian
    {
        /// <summary>
        /// 正向多项式回归法
        /// </summary>
        /// <param name="B">纬度</param>
        /// <param name="L">经度</param>
        /// <param name="H">高程</param>
        /// <param name="reg">回归多项式参数</param>
        public static void CalPolyRegForward(ref double B, ref double L, ref double H, ParaPolyRegression reg)
        {
            if (Coord.IsEncrypted == 1)
            {
                reg.Decrypt(reg.EncryptionPWD);
            }

            // B and L arrive in radians and are turned into degrees for the polynomials.
            double tempb = B / Math.PI * 180;
            double templ = L / Math.PI * 180;

            // N and E results divided by 30 are taken as arc-seconds and converted to radians: a
            // CalZ value of 30 gives 1″, about 4.848e-6 rad. U is added as is, in H's unit.
            double deltaB = reg.N.CalZ(tempb, templ) / 30 / 3600 / 180 * Math.PI; ;
            double deltaL = reg.E.CalZ(tempb, templ) / 30 / 3600 / 180 * Math.PI;
            double deltaH = reg.U.CalZ(tempb, templ);

            B = B + deltaB;
            L = L + deltaL;
            H = H + deltaH;

            if (Coord.IsEncrypted == 1)
            {
                reg.Encrypt(reg.EncryptionPWD);
            }
        }

        /// <summary>
        /// 逆向多项式回归法
        /// </summary>
        /// <param name="B">纬度</param>
        /// <param name="L">经度</param>
        /// <param name="H">高程</param>
        /// <param name="reg">回归多项式参数</param>
        public static void CalPolyRegBackward(ref double B, ref double L, ref double H, ParaPolyRegression reg)
        {
            if (Coord.IsEncrypted == 1)
            {
                reg.Decrypt(reg.EncryptionPWD);
            }

            double tempb = B / Math.PI * 180;
            double templ = L / Math.PI * 180;

            double deltaB = reg.N.CalZ(tempb, templ) / 30 / 3600 / 180 * Math.PI; ;
            double deltaL = reg.E.CalZ(tempb, templ) / 30 / 3600 / 180 * Math.PI;
            double deltaH = reg.U.CalZ(tempb, templ);

            // Corrections are evaluated at the input point, so a forward-then-backward round trip
            // matches only as far as the polynomials change little over the shift.
            B = B - deltaB;
            L = L - deltaL;
            H = H - deltaH;

            if (Coord.IsEncrypted == 1)
            {
                reg.Encrypt(reg.EncryptionPWD);
            }
        }


        /// <summary>
        /// 拟合多项式正向
        /// </summary>
        /// <param name="N">北坐标</param>
        /// <param name="E">东坐标</param>
        /// <param name="fit">拟合多项式参数</param>
        public static void CalPolyFitForward(ref double N, ref double E, ParaPolyFit fit)
        {
            if (Coord.IsEncrypted == 1)
            {
                fit.Decrypt(fit.EncryptionPWD);
            }

            double rho = 20.11678249;
            // The input is divided by rho, OriRso is removed, and the result is scaled by 1/10000
            // for the polynomial.
            double n1 = (N / rho - fit.N.OriRso) / 10000;
            double e1 = (E / rho - fit.E.OriRso) / 10000;
            // Inverts CalPolyFitBackward, which gives y = x + P(x/10000), by solving x = y −
            // P(x/10000) from the start x = y; this is the first step.
            double n2 = n1 * 10000 - fit.N.Forward(n1, e1);
            double e2 = e1 * 10000 - fit.E.Forward(n1, e1);
            n1 = n2; e1 = e2;
            // The second step evaluates P at the first estimate, then OriCsni is added back and
            // rho restores the input units.
            N = N / rho - fit.N.OriRso - fit.N.Forward(n1 / 10000, e1 / 10000);
            E = E / rho - fit.E.OriRso - fit.E.Forward(n1 / 10000, e1 / 10000);
            N = (N + fit.N.OriCsni) * rho;
            E = (E + fit.E.OriCsni) * rho;

            if (Coord.IsEncrypted == 1)
            {
                fit.Encrypt(fit.EncryptionPWD);
            }
        }

        /// <summary>
        /// 拟合多项式反向
        /// </summary>
        /// <param name="N">北坐标</param>
        /// <param name="E">东坐标</param>
        /// <param name="fit">拟合多项式参数</param>
        public static void CalPolyFitBackward(ref double N, ref double E, ParaPolyFit fit)
        {
            if (Coord.IsEncrypted == 1)
            {
                fit.Decrypt(fit.EncryptionPWD);
            }

            double rho = 20.11678249;
            double n1 = (N / rho - fit.N.OriCsni) / 10000;
            double e1 = (E / rho - fit.E.OriCsni) / 10000;
            // A direct formula, with no iteration: removes OriCsni, adds OriRso and the polynomial
            // at the scaled point.
            double n2 = n1 * 10000 + fit.N.OriRso + fit.N.Backward(n1, e1);
            double e2 = e1 * 10000 + fit.E.OriRso + fit.E.Backward(n1, e1);
            N = n2 * rho; E = e2 * rho;

            if (Coord.IsEncrypted == 1)
            {
                fit.Encrypt(fit.EncryptionPWD);
            }
        }
    }
}

/*
 * Converts coordinates with grids and with datum parameters. GridFixHeight and GridFixXY take
 * values from a grid file described by ZHDBINHead: EGM96 grids go to Interpolation_1D or
 * Interpolation_2D, and the other models are sampled from the file through GetValueAt by bilinear,
 * nine-point or smooth interpolation. The remaining methods apply a seven-parameter spatial
 * transform or one of three four-parameter plane transforms. Each has a forward form and an
 * inverse ("_False"/"_false") form, and the plane inverses solve a 2×2 system through
 * m_C_Siolve_v. When IsEncrypted == 1, the QUADATIA parameter objects are decrypted before their
 * fields are read and encrypted again afterwards.
 */
using System;
using System.IO;
namespace QUADATIA.CoordLib
{
    public partial class Coord
    {

        /// <summary>
        /// 返回指定坐标(纬度：弧度，经度：弧度)处的高程异常值
        /// </summary>
        /// <param name="head"></param>
        /// <param name="dB">弧度</param>
        /// <param name="dL">弧度</param>
        /// <returns></returns>
        public static double GridFixHeight(ZHDBINHead head, double dB, double dL)
        {
            // Stays 0 when the model has no branch or the EGM96 interpolation reports an error, so
            // a failed lookup returns 0 just like a NaN input or an out-of-range point does.
            double high = 0;

            if (double.IsNaN(dB)) 
            {
                return 0;
            }

            if (double.IsNaN(dL)) 
            {
                return 0;
            }          

            //格网文件采用EGM96模型
            if (head.Model == QUADATIAModel.Model_EGM96)
            {
                int error = 0;
                // Converts the radian inputs to degrees for the EGM96 interpolator, e.g. dB = π/6
                // becomes 30.
                Interpolation_1D inter_1D = new Interpolation_1D((dB / Math.PI) * (180),
                                (dL / Math.PI) * (180), head.FilePath);
            
                // When the header carries the grid bytes in memory, they are copied into a
                // MemoryStream and assigned to memfs before doInterpolation runs.
                if (head.buffer != null && head.buffer.Length > 0)
                {
                    MemoryStream ms = new MemoryStream();
                    ms.Write(head.buffer, 0, head.buffer.Length);
                    inter_1D.memfs = new BinaryReader(ms);
                }

                error = inter_1D.doInterpolation();

                // A nonzero error code leaves high at 0.
                if (error == 0)
                {
                    high = inter_1D.getShift_value1();
                }

            }
            else
            {
                double dBto, dLto;
                dBto = dB * 180 / Math.PI;
                dLto = dL * 180 / Math.PI;


                // Moves negative longitudes into the 0–360 range before the bounds test, e.g. −75°
                // becomes 285°. Only one turn is added, so a value below −360 stays negative and
                // fails the check.
                if (dLto < 0)
                {
                    dLto = dLto + 360;
                }


                // Points outside the grid rectangle return 0 instead of being extrapolated.
                if (dBto > head.GLAMX || dBto < head.GLAMN || dLto > head.GLOMX || dLto < head.GLOMN)
                {
                    return 0;
                }

                switch (head.Model)
                {
                    case QUADATIAModel.Model_BIL:
                        // Height lookups pass m = 1, r = 1 to the interpolators, while GridFixXY
                        // passes m = 2 with r = 1 for north and r = 2 for east.
                        high = Interpolation_BIL(head, dBto, dLto, 1, 1);
                        break;
                    case QUADATIAModel.Model_GIS:
                        high = Interpolation_GIS(head, dBto, dLto, 1, 1);
                        break;
                    case QUADATIAModel.Model_Smooth:
                        high = Interpolation_Smooth(head, dBto, dLto, 1, 1);
                        break;
                    default:
                        break;
                }
            }
          
            return high;
        }

        /// <summary>
        /// 返回指定坐标处的纬度差、经度差
        /// </summary>
        /// <param name="head"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="dEast"></param>
        /// <param name="dNorth"></param>
        /// <returns></returns>
        public static double GridFixXY(ZHDBINHead head, double X, double Y, ref double dEast, ref double dNorth)
        {
            double ret;
            // Returns −1 on NaN input, on EGM96 failure or when the point is outside the grid, and
            // 0 otherwise. dEast and dNorth are written only on success.
            if (double.IsNaN(X))
            {
                ret = -1;
                return ret;
            }

            if (double.IsNaN(Y))
            {
                ret = -1;
                return ret;
            }

            //格网文件采用EGM96模型
            if (head.Model == QUADATIAModel.Model_EGM96)
            {
                int error = 0;
                // Interpolation_2D receives Y before X.
                Interpolation_2D inter_2D = new Interpolation_2D(Y, X,
                                                                head.FilePath);

                error = inter_2D.doInterpolation();

                if (error == 0)
                {
                    dNorth = inter_2D.getShift_value_N();
                    dEast = inter_2D.getShift_value_E();
                    ret = 0;
                }
                else
                {
                    ret = -1;
                }
                
                return ret;
            }

            // X is checked against the latitude bounds and Y against the longitude bounds with no
            // degree conversion or longitude wrap, so callers must pass values in the grid's own
            // units.
            if (X > head.GLAMX || X < head.GLAMN || Y > head.GLOMX || Y < head.GLOMN)
            {
                ret = -1;
                return ret;
            }


            // A model with no case still returns 0 and leaves dEast and dNorth unchanged.
            switch (head.Model)
            {
                case QUADATIAModel.Model_BIL:
                    dNorth = Interpolation_BIL(head, X, Y, 2, 1);
                    dEast = Interpolation_BIL(head, X, Y, 2, 2);
                    break;
                case QUADATIAModel.Model_GIS:
                    dNorth = Interpolation_GIS(head, X, Y, 2, 1);
                    dEast = Interpolation_GIS(head, X, Y, 2, 2);
                    break;
                case QUADATIAModel.Model_Smooth:
                    dNorth = Interpolation_Smooth(head, X, Y, 2, 1);
                    dEast = Interpolation_Smooth(head, X, Y, 2, 2);
                    break;
                default:
                    break;
            }

            ret = 0;
            return ret;
        }

        /// <summary>
        /// 采用双线性模型BIL测算某点转换元素，内插法程序
        /// </summary>
        /// <param name="a"></param>
        /// <param name="f"></param>
        /// <param name="h"></param>
        /// <param name="m"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        private static float Interpolation_BIL(ZHDBINHead a, double f, double h, int m, int r)
        {
            float ret = 0;

            float w11, w21, w12, w22;
            int i0, j0;
            double X0, Y0;
            FileStream fs;
            BinaryReader br;

            // Rounds to the nearest node; the checks below step back one when that node lies past
            // the point, giving the lower-left corner of the enclosing cell. Example: GLAMN = 20,
            // DLA = 0.5, f = 21.3 gives (1.3/0.5)+0.5 = 3.1 → 3; node 21.5 > 21.3, so i0 becomes 2
            // (node 21.0).
            i0 = (int)(((f - a.GLAMN) / a.DLA) + 0.5);
            j0 = (int)(((h - a.GLOMN) / a.DLO) + 0.5);
            X0 = a.GLAMN + i0 * a.DLA;
            Y0 = a.GLOMN + j0 * a.DLO;
            if ((f - X0) < 0)
            {
                i0 = i0 - 1;
            }

            if ((h - Y0) < 0)
            {
                j0 = j0 - 1;
            }

            // A point on the last row or column would need index NLA or NLO for its upper
            // neighbour, so it is moved into the last full cell.
            if (i0 == a.NLA - 1)
            {
                i0 = i0 - 1;
            }

            if (j0 == a.NLO - 1)
            {
                j0 = j0 - 1;
            }

            // The grid file is opened on every call and closed in finally, even if GetValueAt
            // throws. GridFixXY therefore opens it twice per point.
            fs = new FileStream(a.FilePath, FileMode.Open, FileAccess.Read);
            try
            {
                br = new BinaryReader(fs);
                // w12 is the next column (longitude) and w21 the next row (latitude).
                w11 = a.GetValueAt(br, i0, j0, m, r);
                w12 = a.GetValueAt(br, i0, j0 + 1, m, r);
                w21 = a.GetValueAt(br, i0 + 1, j0, m, r);
                w22 = a.GetValueAt(br, i0 + 1, j0 + 1, m, r);
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
            // ttt and uuu are the point's offsets from the cell's lower-left node, in degrees (or
            // grid units), e.g. 0.3 in the example above.
            double ttt = f - ((a.GLAMN + i0 * a.DLA));
            double uuu = h - ((a.GLOMN + j0 * a.DLO));

            // Standard bilinear form: at ttt = uuu = 0 it gives w11, and at ttt = DLA, uuu = DLO
            // the terms reduce to w22.
            ret = (float)((w11) + (w12 - w11) * uuu / (a.DLO) + (w21 - w11) * ttt / (a.DLA) + (w11 - w12 - w21 + w22) * ttt * uuu / (a.DLA * a.DLO));
            return ret;
           
        }

        /// <summary>
        /// 采用通用卫星格网文件格式测算某点转换元素，曲面拟合变步长法程序
        /// </summary>
        /// <param name="a"></param>
        /// <param name="f"></param>
        /// <param name="h"></param>
        /// <param name="m"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        private static float Interpolation_GIS(ZHDBINHead a, double f, double h, int m, int r)
        {
            float ret = 0;

            float w11, w12, w13, w21, w22, w23, w31, w32, w33;

            FileStream fs;
            BinaryReader br;

            // Picks the nearest node as the centre of a 3×3 window. The clamps below keep the
            // window inside the grid, so the centre is never on the first or last row or column.
            int m0 = (int)(((f - a.GLAMN) / a.DLA) + 0.5);
            int n0 = (int)(((h - a.GLOMN) / a.DLO) + 0.5);
            if (m0 == 0)
            {
                m0 = m0 + 1;
            }

            if (m0 == a.NLA - 1)
            {
                m0 = m0 - 1;
            }

            if (n0 == 0)
            {
                n0 = n0 + 1;
            }

            if (n0 == a.NLO - 1)
            {
                n0 = n0 - 1;
            }

            fs = new FileStream(a.FilePath, FileMode.Open, FileAccess.Read);
            try
            {
                br = new BinaryReader(fs);

                // Reads the nine surrounding values: rows m0−1..m0+1 by columns n0−1..n0+1.
                w11 = a.GetValueAt(br, m0 - 1, n0 - 1, m, r);
                w12 = a.GetValueAt(br, m0 - 1, n0, m, r);
                w13 = a.GetValueAt(br, m0 - 1, n0 + 1, m, r);
                w21 = a.GetValueAt(br, m0, n0 - 1, m, r);
                w22 = a.GetValueAt(br, m0, n0, m, r);
                w23 = a.GetValueAt(br, m0, n0 + 1, m, r);
                w31 = a.GetValueAt(br, m0 + 1, n0 - 1, m, r);
                w32 = a.GetValueAt(br, m0 + 1, n0, m, r);
                w33 = a.GetValueAt(br, m0 + 1, n0 + 1, m, r);
            }
            finally 
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
            // Offsets are measured in cells from the window's first row and column. Near the
            // centre they fall between 0.5 and 1.5, and up to 0 or 2 after an edge clamp. Example:
            // GLAMN = 20, DLA = 0.5, f = 21.3 gives m0 = 3, window start 21.0, deltaX = 0.3/0.5 =
            // 0.6.
            double deltaY = (h - (a.GLOMN + (n0 - 1) * a.DLO)) / a.DLO;
            double deltaX = (f - (a.GLAMN + (m0 - 1) * a.DLA)) / a.DLA;

            // Each row of three values is reduced along longitude first, and the three row results
            // are then reduced along latitude.
            float temp1 = QuadraticInterpolation(deltaY, w11, w12, w13);
            float temp2 = QuadraticInterpolation(deltaY, w21, w22, w23);
            float temp3 = QuadraticInterpolation(deltaY, w31, w32, w33);
            ret = QuadraticInterpolation(deltaX, temp1, temp2, temp3);
            return ret;
        }

        /// <summary>
        /// 布尔莎公式
        /// </summary>
        /// <param name="sPar"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        public static void XtoX_Bursa(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            double x0, y0, z0, ct, cb, cr, st, sb, sr;

            if (IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }

            // WX, WY and WZ go straight into Math.Cos and Math.Sin, so they are in radians. The
            // full rotation matrix is used, not a small-angle approximation.
            ct = Math.Cos(sPar.WX);
            cb = Math.Cos(sPar.WY);
            cr = Math.Cos(sPar.WZ);
            st = Math.Sin(sPar.WX);
            sb = Math.Sin(sPar.WY);
            sr = Math.Sin(sPar.WZ);

            // K is in parts per million: K = 2 scales by 1.000002. Rotation and scale are applied
            // first, then the DX, DY, DZ shift.
            x0 = sPar.DX + (1 + sPar.K * 1e-6) * (cb * cr * X + (ct * sr + st * sb * cr) * Y + (st * sr - ct * sb * cr) * Z);
            y0 = sPar.DY + (1 + sPar.K * 1e-6) * (-cb * sr * X + (ct * cr - st * sb * sr) * Y + (st * cr + ct * sb * sr) * Z);
            z0 = sPar.DZ + (1 + sPar.K * 1e-6) * (sb * X + (-st * cb) * Y + ct * cb * Z);

            // The results are staged in x0, y0, z0 because every output row reads the original X,
            // Y and Z.
            X = x0;
            Y = y0;
            Z = z0;
            if (IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }

        /// <summary>
        /// 图板角公式
        /// </summary>
        /// <param name="sPar"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        public static void XtoX_Bursa_False(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            if (IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }

            double ct = Math.Cos(sPar.WX);
            double cb = Math.Cos(sPar.WY);
            double cr = Math.Cos(sPar.WZ);
            double st = Math.Sin(sPar.WX);
            double sb = Math.Sin(sPar.WY);
            double sr = Math.Sin(sPar.WZ);

            // Inverts XtoX_Bursa: removes the shift, divides by the scale, then multiplies by the
            // transpose of the forward rotation matrix. For a rotation matrix the transpose is its
            // inverse.
            double dnm = 1 / (1 + sPar.K * 1e-6);

            double Xp = dnm * (X - sPar.DX);
            double Yp = dnm * (Y - sPar.DY);
            double Zp = dnm * (Z - sPar.DZ);

            double x0 = cb * cr * Xp + (-cb * sr) * Yp + sb * Zp;
            double y0 = (ct * sr + st * sb * cr) * Xp + (ct * cr - st * sb * sr) * Yp + (-st * cb) * Zp;
            double z0 = (st * sr - ct * sb * cr) * Xp + (st * cr + ct * sb * sr) * Yp + ct * cb * Zp;

            X = x0;
            Y = y0;
            Z = z0;

            if (IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }

        /// <summary>
        /// 对坐标值X、Y按照四参数进行转换
        /// </summary>
        /// <param name="fPar"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public static void xtox(QUADATIAFourPar fPar, ref double x, ref double y)
        {
            double x0, y0;

            if (IsEncrypted == 1)
            {
                fPar.Decrypt(fPar.EncryptionPWD);
            }

            // Rotates by T, multiplies by K as a plain factor (not ppm), then shifts. T = 0 and K
            // = 1 give a pure translation.
            x0 = fPar.DX + ((x * Math.Cos(fPar.T) - y * Math.Sin(fPar.T)) * fPar.K);
            y0 = fPar.DY + ((y * Math.Cos(fPar.T) + x * Math.Sin(fPar.T)) * fPar.K);
            x = x0;
            y = y0;

            if (IsEncrypted == 1)
            {
                fPar.Encrypt(fPar.EncryptionPWD);
            }
        }

        public static void xtox_false(QUADATIAFourPar fPar, ref double x, ref double y)
        {
            double DX, DY, K, T, x0, y0;
            double[] R, xx;
            int[] jf;
            bool ret;

            if (IsEncrypted == 1)
            {
                fPar.Decrypt(fPar.EncryptionPWD);
            }

            DX = fPar.DX;
            DY = fPar.DY;
            T = fPar.T;
            K = fPar.K;
            x0 = x;
            y0 = y;

            // R is the forward matrix of xtox in row order, and xx is the shifted point. When
            // m_C_Siolve_v returns true, xx is read back as the original coordinates; otherwise x
            // and y are left unchanged.
            R = new double[4] { K * Math.Cos(T), -1 * K * Math.Sin(T), K * Math.Sin(T), K * Math.Cos(T) };
            xx = new double[2] { x0 - DX, y0 - DY };

            jf = new int[2];

            ret = m_C_Siolve_v(R, 2, xx, jf);

            if (ret == true)
            {
                x = xx[0];
                y = xx[1];
            }

            if (IsEncrypted == 1)
            {
                fPar.Encrypt(fPar.EncryptionPWD);
            }
        }

        public static void TGO_xtox(ZHDTGOFourPar tfPar, ref double x, ref double y)
        {
            // Rotates and scales about the pivot (X0, Y0), then shifts by DX, DY. Unlike xtox, no
            // decryption is done here.
            double nx = tfPar.K * (Math.Cos(tfPar.T) * (x - tfPar.X0) - Math.Sin(tfPar.T) * (y - tfPar.Y0)) + tfPar.DX + tfPar.X0;
            double ny = tfPar.K * (Math.Sin(tfPar.T) * (x - tfPar.X0) + Math.Cos(tfPar.T) * (y - tfPar.Y0)) + tfPar.DY + tfPar.Y0;
            x = nx;
            y = ny;
        }

        public static void TGO_xtox_false(ZHDTGOFourPar tfPar, ref double x, ref double y)
        {
            double K = tfPar.K, T = tfPar.T, DX = tfPar.DX, DY = tfPar.DY, X0 = tfPar.X0, Y0 = tfPar.Y0;

            double[] R = new double[4] { K * Math.Cos(T), -K * Math.Sin(T), K * Math.Sin(T), K * Math.Cos(T) };
            // The forward formula is expanded so the unknowns appear only in R·p. Constants are
            // moved across: x_tmp[0] = x − DX − X0 + K·cos·X0 − K·sin·Y0, and likewise for y.
            double[] x_tmp = new double[2] {
                x + K * Math.Cos(T) * X0 - K * Math.Sin(T) * Y0 - DX - X0,
                y + K * Math.Sin(T) * X0 + K * Math.Cos(T) * Y0 - DY - Y0
            };
            int[] jf = new int[2];
            bool ret = m_C_Siolve_v(R, 2, x_tmp, jf);
            if (ret)
            {
                x = x_tmp[0];
                y = x_tmp[1];
            }
        }

        public static void Free_xtox(QUADATIAFreeFourPar fPar, ref double x, ref double y)
        {
            // Divides by K and rotates by −T about the point shifted by (X0, Y0), then adds DX,
            // DY. K = 0 yields an infinite result.
            double nx = 1 / fPar.K * (Math.Cos(fPar.T) * (x + fPar.X0) + Math.Sin(fPar.T) * (y + fPar.Y0)) + fPar.DX;
            double ny = 1 / fPar.K * (-Math.Sin(fPar.T) * (x + fPar.X0) + Math.Cos(fPar.T) * (y + fPar.Y0)) + fPar.DY;
            x = nx;
            y = ny;
        }

        public static void Free_xtox_false(QUADATIAFreeFourPar fpar, ref double x, ref double y)
        {
            // Here K holds 1/fpar.K, and T and G hold the cosine and sine rather than the angle.
            double K = 1 / fpar.K, T = Math.Cos(fpar.T), G = Math.Sin(fpar.T);
            // R matches the matrix used in Free_xtox. The right-hand side subtracts DX, DY and the
            // rotated, scaled X0, Y0 terms so that R·p equals the given x, y minus those
            // constants.
            double[] R = new double[4] { K * T, K * G, -K * G, K * T };
            double[] x_tmp = new double[2] {
                x - fpar.DX - K * T * fpar.X0 - K * G * fpar.Y0,
                y - fpar.DY + K * G * fpar.X0 - K * T * fpar.Y0
            };
            int[] jf = new int[2];
            bool ret = m_C_Siolve_v(R, 2, x_tmp, jf);
            if (ret)
            {
                x = x_tmp[0];
                y = x_tmp[1];
            }
        }
    }
}

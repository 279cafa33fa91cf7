/*
 * Implements three-dimensional seven-parameter datum transforms (Bursa forward and inverse, and a
 * linearised Molodensky-Badekas inverse) and two-dimensional four-parameter plane transforms with
 * their inverses. It also evaluates height-correction surfaces and fits their coefficients by
 * least squares. Forward transforms apply closed formulas; most inverses build the forward linear
 * system and hand it to SolveLinearEquations. The fitting path runs GetHFixPar, then one of the
 * GetHFixPar* fitters, then HFixCalus, which applies the stored coefficients and origin (X0, Y0).
 * The class-level IsEncrypted and processingmode flags are shared by every method that reads them.
 */
#region using

using System;
using System.Collections.Generic;

using Algorithm;

#endregion


namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 抽象了坐标计算的函数接口。
    /// </summary>
    public partial class Coord
    {
        /// <summary>
        /// 莫洛金诺斯基-巴德卡斯空间三参数发展后的自反变换。
        /// WX正值时顺时针旋转,WX负值时逆时针旋转
        /// WY正值时逆时针旋转,WY负值时顺时针旋转
        /// WZ正值时顺时针旋转,WZ负值时逆时针旋转
        /// </summary>
        /// <param name="sPar">七参数模型的转换参数。</param>
        /// <param name="X">X</param>
        /// <param name="Y">Y</param>
        /// <param name="Z">Z</param>
        public static void XtoX_MolodenskiBadekas_Reverse(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            // When IsEncrypted is 1, the parameter object is decrypted in place for the
            // computation and encrypted again before the method returns, so callers always get it
            // back in its stored form.
            if (IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }

            // K is in parts per million, so K = 2 gives ds = 0.000002 and a diagonal of 1.000002.
            double ds = sPar.K * 1e-6;
            double dx = sPar.DX;
            double dy = sPar.DY;
            double dz = sPar.DZ;
            double eps_x = sPar.WX;
            double eps_y = sPar.WY;
            double eps_z = sPar.WZ;
            double x = sPar.X0;
            double y = sPar.Y0;
            double z = sPar.Z0;

            // This is the linearised rotation-and-scale matrix: the rotations go in directly as
            // small angles, not through sin and cos. With K and all three rotations at zero, A is
            // the identity matrix.
            double[] A = new double[] {
                1 + ds, eps_z, -eps_y,
                -eps_z, 1 + ds, eps_x,
                eps_y, -eps_x, 1 + ds
            };
            // The right-hand side is the input minus the translation and minus the rotation centre
            // (X0, Y0, Z0). Solving A·v = B therefore undoes the scale and rotation about that
            // centre.
            double[] B = new double[] { X - dx -x, Y - dy - y, Z - dz - z};

            int[] ipr;
            ipr = new int[3];
            // When SolveLinearEquations reports failure the coordinates are left unchanged.
            if (SolveLinearEquations(A, 3, B, ipr))
            {
                // The solution is read back from B, and the centre is added back. With zero
                // rotations and scale, X comes out as X − DX.
                X = B[0] + x;
                Y = B[1] + y;
                Z = B[2] + z;
            }

            if (IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }

        /// <summary>
        /// 布尔莎空间直角坐标转换模型函数。
        /// WX正值时逆时针旋转,WX负值时顺时针旋转
        /// WY正值时顺时针旋转,WY负值时逆时针旋转
        /// WZ正值时逆时针旋转,WZ负值时顺时针旋转
        /// </summary>
        /// <param name="sPar">七参数模型的转换参数。</param>
        /// <param name="X">X</param>
        /// <param name="Y">Y</param>
        /// <param name="Z">Z</param>
        public static void XtoX_Bursa(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            if (IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }

            double wx, wy, wz;

            // The rotation angles go through Math.Cos and Math.Sin, so WX, WY and WZ must be in
            // radians here.
            double cosWx = Math.Cos(sPar.WX);
            double cosWy = Math.Cos(sPar.WY);
            double cosWz = Math.Cos(sPar.WZ);
            double sinWx = Math.Sin(sPar.WX);
            double sinWy = Math.Sin(sPar.WY);
            double sinWz = Math.Sin(sPar.WZ);
            // Each output is the translation plus the scaled row of the full rotation matrix
            // applied to the input. With all angles and K at zero, the result is the input plus
            // (DX, DY, DZ).
            wx = sPar.DX
                + (1 + sPar.K * 1e-6) * (cosWy * cosWz * X   + (cosWx * sinWz + sinWx * sinWy *cosWz) * Y  +  (sinWx*sinWz - cosWx*sinWy*cosWz)*Z);
            wy = sPar.DY
                + (1 + sPar.K * 1e-6) * ((-1)*cosWy*sinWz*X  +  (cosWx*cosWz-sinWx*sinWy*sinWz)*Y        +  (sinWx*cosWz+cosWx*sinWy*sinWz)*Z);
            wz = sPar.DZ
                + (1 + sPar.K * 1e-6) * (sinWy*X            +  (-1.0)*sinWx*cosWy*Y                       +  cosWx*cosWy*Z);

            // The results are assigned only after all three are computed, because each formula
            // still needs the original X, Y and Z.
            X = wx;
            Y = wy;
            Z = wz;

            if (IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }

        /// <summary>
        /// 布尔莎空间直角坐标转换模型函数的退转换模型。
        /// WX正值时逆时针旋转,WX负值时顺时针旋转
        /// WY正值时顺时针旋转,WY负值时逆时针旋转
        /// WZ正值时逆时针旋转,WZ负值时顺时针旋转
        /// 参数正负个与布尔莎直角坐标转换模型函数相同。
        /// </summary>
        /// <param name="sPar">七参数模型的转换参数。</param>
        /// <param name="X">X</param>
        /// <param name="Y">Y</param>
        /// <param name="Z">Z</param>
        public static void XtoX_Bursa_False(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            if (IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }

            double wx, wy, wz;

            double cosWx = Math.Cos(sPar.WX);
            double cosWy = Math.Cos(sPar.WY);
            double cosWz = Math.Cos(sPar.WZ);
            double sinWx = Math.Sin(sPar.WX);
            double sinWy = Math.Sin(sPar.WY);
            double sinWz = Math.Sin(sPar.WZ);
            // The inverse first removes the translation and divides out the ppm scale factor.
            double ki = 1 / (1 + sPar.K * 1e-6);
            double x1 = ki * (X - sPar.DX);
            double y1 = ki * (Y - sPar.DY);
            double z1 = ki * (Z - sPar.DZ);

            // These rows are the columns of the forward rotation matrix. Multiplying by the
            // transpose inverts an orthogonal rotation, so this undoes XtoX_Bursa for the same
            // parameters.
            wx = cosWy * cosWz*x1         + (-1) * cosWy * sinWz * y1        + sinWy * z1;
            wy = (cosWx*sinWz+sinWx*sinWy*cosWz)*x1      + (cosWx * cosWz - sinWx * sinWy * sinWz) * y1      + (-1) * sinWx*cosWy*z1;
            wz = (sinWx * sinWz - cosWx * sinWy * cosWz) * x1      + (sinWx * cosWz+cosWx * sinWy * sinWz) * y1      + cosWx*cosWy*z1;

            X = wx;
            Y = wy;
            Z = wz;

            if (IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }

        /// <summary>
        /// CGCS2000坐标系与最佳椭球体下的坐标系的转换（x, y，Gauss投影坐标）。
        /// </summary>
        /// <param name="fPar">四参数模型的转换参数。</param>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        public static void xtox(QUADATIAFourPar fPar, ref double x, ref double y)
        {
            if (IsEncrypted == 1)
            {
                fPar.Decrypt(fPar.EncryptionPWD);
            }

            // This is a plane similarity transform: rotate by T (radians), multiply by K used
            // directly rather than in ppm, then shift. With T = π/2, K = 1 and no shift, (1, 0)
            // maps to (0, 1).
            double wx = fPar.DX + (x * Math.Cos(fPar.T) - y * Math.Sin(fPar.T)) * fPar.K;
            double wy = fPar.DY + (y * Math.Cos(fPar.T) + x * Math.Sin(fPar.T)) * fPar.K;
            // Both outputs are computed before either input is overwritten, since each one needs
            // the original x and y.
            x = wx;
            y = wy;

            if (IsEncrypted == 1)
            {
                fPar.Encrypt(fPar.EncryptionPWD);
            }
        }

        /// <summary>
        /// 70系与最佳椭球体下的坐标系的转换（x, y，Gauss投影坐标）。
        /// </summary>
        /// <param name="fPar">四参数模型的转换参数。</param>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        public static void xtox_false(QUADATIAFourPar fPar, ref double x, ref double y)
        {
            if (IsEncrypted == 1)
            {
                fPar.Decrypt(fPar.EncryptionPWD);
            }

            double t, k;
            double dX = fPar.DX;
            double dY = fPar.DY;
            t = fPar.T;
            k = fPar.K;
            double X = x;
            double Y = y;

            // Row-major 2×2 matrix of the forward transform in xtox. Solving it against the
            // shifted point inverts xtox for the same parameters.
            double[] A = new double[] {
                k * Math.Cos(t), -1 * k * Math.Sin(t),
                k * Math.Sin(t), k * Math.Cos(t)
            };
            double[] B = new double[] { X - dX, Y - dY };

            int[] ipr;
            ipr = new int[2];
            // If the solve reports failure, x and y are left unchanged.
            bool f = SolveLinearEquations(A, 2, B, ipr);
            if (f)
            {
                x = B[0];
                y = B[1];
            }

            if (IsEncrypted == 1)
            {
                fPar.Encrypt(fPar.EncryptionPWD);
            }
        }

        /// <summary>
        /// TG0系到用户旧坐标系的坐标转换。
        /// </summary>
        /// <param name="tfPar">TGO工程坐标系转换四参数。</param>
        /// <param name="x">x，火星坐标，和测图相比，X半轴和Y半轴都收缩了k这么多倍，而旋转是一致的。</param>
        /// <param name="y">y</param>
        public static void TGO_xtox(ZHDTGOFourPar tfPar, ref double x, ref double y)
        {
            // The point is rotated by T and scaled by K about (X0, Y0), then shifted by (DX, DY).
            // The point (X0, Y0) itself maps to (X0 + DX, Y0 + DY).
            double x1 = tfPar.K * (Math.Cos(tfPar.T) * (x - tfPar.X0) - Math.Sin(tfPar.T) * (y - tfPar.Y0)) + tfPar.DX + tfPar.X0;
            double y1 = tfPar.K * (Math.Sin(tfPar.T) * (x - tfPar.X0) + Math.Cos(tfPar.T) * (y - tfPar.Y0)) + tfPar.DY + tfPar.Y0;
            x = x1;
            y = y1;
        }

        /// <summary>
        /// 用户旧坐标系到TG0系的坐标转换。
        /// </summary>
        /// <param name="tfPar">TGO工程坐标系转换四参数。</param>
        /// <param name="x">x，测图坐标，和火星系相比，X半轴和Y半轴都放大了k这么多倍，而旋转是一致的。</param>
        /// <param name="y">y</param>
        public static void TGO_xtox_false(ZHDTGOFourPar tfPar, ref double x, ref double y)
        {
            double a = tfPar.K, b = tfPar.T;
            double ua, ub;
            double dx = tfPar.DX;
            double dy = tfPar.DY;
            double x0 = tfPar.X0;
            double y0 = tfPar.Y0;

            // The matrix is the linear part of TGO_xtox. Expanding TGO_xtox, K·cos·x − K·sin·y
            // equals x1 + K·cos·X0 − K·sin·Y0 − DX − X0, and that is the first entry of B.
            double[] A = new double[] {
                a * Math.Cos(b), -1 * a * Math.Sin(b),
                a * Math.Sin(b), a * Math.Cos(b)
            };
            double[] B = new double[] { 
                x + a * Math.Cos(b) * x0 - a * Math.Sin(b) * y0 - dx - x0,
                y + a * Math.Sin(b) * x0 + a * Math.Cos(b) * y0 - dy - y0,
            };

            int[] ipr;
            ipr = new int[2];
            // The solved point is read back from B. On failure the input coordinates stay as they
            // were.
            bool f = SolveLinearEquations(A, 2, B, ipr);
            if (f)
            {
                x = B[0];
                y = B[1];
            }
        }

        /// <summary>
        /// 独立坐标系到CGCS2000的坐标转换。
        /// </summary>
        /// <param name="fPar">自由设站四参数。</param>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        public static void Free_xtox(QUADATIAFreeFourPar fPar, ref double x, ref double y)
        {
            // (X0, Y0) is added first, then the point is rotated by −T, divided by K, and shifted.
            // With K = 2, T = 0 and all offsets zero, (4, 6) maps to (2, 3).
            double x1 = 1 / fPar.K * (Math.Cos(fPar.T) * (x + fPar.X0) + Math.Sin(fPar.T) * (y + fPar.Y0)) + fPar.DX;
            double y1 = 1 / fPar.K * (-Math.Sin(fPar.T) * (x + fPar.X0) + Math.Cos(fPar.T) * (y + fPar.Y0)) + fPar.DY;
            x = x1;
            y = y1;
        }

        /// <summary>
        /// CGCS2000到独立坐标系的坐标转换。
        /// </summary>
        /// <param name="fpar">自由设站四参数。</param>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        public static void Free_xtox_false(QUADATIAFreeFourPar fpar, ref double x, ref double y)
        {
            double k = fpar.K;
            double cost = Math.Cos(fpar.T);
            double sint = Math.Sin(fpar.T);

            // The matrix and right-hand side come from expanding Free_xtox: every term holding X0
            // or Y0 is moved to the right-hand side, so the solve returns the original x and y.
            double[] A = new double[] {
                    1/k*cost, 1/k*sint,
                    -1 / k * sint, 1 / k * cost
                };
            double[] B = new double[] { 
                    x - fpar.DX - 1 / k * cost * fpar.X0 - 1 / k * sint * fpar.Y0,
                    y - fpar.DY + 1 / k * sint * fpar.X0 - 1 / k * cost * fpar.Y0
                };

            int[] ipr;
            ipr = new int[2];
            bool f = SolveLinearEquations(A, 2, B, ipr);
            if (f)
            {
                x = B[0];
                y = B[1];
            }
        }

        /// <summary>
        /// 按平面多项式模型进行坐标转换的高斯校正值计算（yaw）。
        /// </summary>
        /// <param name="Model">高斯投影的计算模型。</param>
        /// <param name="par">高斯投影多项式参数。</param>
        public static double HFixCalus(HFixEnum Model, ZHDHFixPar par, double x, double y)
        {
            if (IsEncrypted == 1)
            {
                par.Decrypt(par.EncryptionPWD);
            }

            // The uncentred input is kept for the CurveLine radius, which is measured from the
            // stored origin.
            double wx = x;
            double wy = y;
            // The coefficients are fitted on coordinates relative to (X0, Y0), so the same origin
            // is removed here before evaluating.
            x -= par.X0;
            y -= par.Y0;
            double results = 0;
            switch (Model)
            {
                case HFixEnum.None:
                    results = 0;
                    break;
                case HFixEnum.Constant:
                    // In the Constant model, processingmode selects the sign: mode 0 returns A,
                    // and any other mode returns −A.
                    if (processingmode == 0)
                    {
                        results = par.A;
                    }
                    else
                    {
                        results = -par.A;
                    }
                    break;
                case HFixEnum.Pane:
                    results = (par.A + par.B * x + par.C * y);
                    break;
                case HFixEnum.Curve:
                    results = (par.A + par.B * x + par.C * y + par.D * Math.Pow(x, 2) + par.E * Math.Pow(y, 2) + par.F * x * y);
                    break;
                case HFixEnum.CurveLine:
                    // CurveLine is a quadratic in the distance r from (X0, Y0). A point at (X0 +
                    // 3, Y0 + 4) gives r = 5 and the result A + 5B + 25C.
                    x = Math.Sqrt(
                            (wx - par.X0) * (wx - par.X0) + (wy - par.Y0) * (wy - par.Y0));
                    results = (par.A + par.B * x + par.C * x * x);
                    break;
            }

            if (IsEncrypted == 1)
            {
                par.Encrypt(par.EncryptionPWD);
            }
            return results;
        }

        /// <summary>
        ///  火星系对测出的高程进行计算。
        ///  目前2种算法，修改请调整界面可选择模型。
        /// </summary>
        public static double TGOHFixCalus(ZHDTGOHFixPar par, double x, double y)
        {
            // Kb and Kl are stored scaled by 1e6, matching GetTGOHFixPar, and the 0.000001 factor
            // restores per-unit slopes. The whole plane value is returned negated.
            return -(par.H0 + par.Kb * 0.000001 * (x - par.N0) + par.Kl * 0.000001 * (y - par.E0));
        }

        /// <summary>
        ///  CGCS2000系对坐标系统投影变形制作的GYH高程异常面进行计算高程异常。
        ///  目前2种算法，修改请调整界面可选择模型。
        /// </summary>
        public static double FreeHFixCalus(QUADATIAFreeHFixPar par, double dB, double dL)
        {
            // A plane in the dB and dL differences from (B0, L0). Its slopes are used unscaled.
            return par.H0 + par.Kb * (dB - par.B0) + par.Kl * (dL - par.L0);
        }

        /// <summary>
        /// 按常量模型进行坐标转换的高斯校正值计算（yaw）。
        /// </summary>
        static private ZHDHFixPar GetHFixParConstant(QUADATIACalusH[] pXYZArray, ref double rms, ref double sigma, ref Matrix D)
        {
            int i;
            // Every element of the array is used. Each observation is the difference Z − H.
            int nUsed = pXYZArray.Length;
            double[] pX = { 0 };
            Matrix pDMatrix = new Matrix(nUsed, 1);
            Matrix pCMatrix = new Matrix(0, 0);
            double u = 1.0, w = 100;
            int iNumPar = 0;
            double sigremp = 0.0;
            double siggma = 1000000.0;
            double vv = 0.0;
            // Each point gets a 1×1 weight of 1, so the fit is unweighted.
            List<Matrix> aR = new List<Matrix>();
            for (i = 0; i < nUsed; i++)
            {
                Matrix aPitem = new Matrix(1, 1);
                aPitem[0, 0] = 1.0;
                aR.Add(aPitem);
            }

            // This loop refines the estimate by least-squares corrections. It stops after 10
            // passes or once the correction is no larger than 0.005.
            long ztmInterate = 0;
            do
            {
                Matrix zName1 = new Matrix(1, 1);
                Matrix lab = new Matrix(1, 1);
                Matrix lnn = new Matrix(1, 1);
                Matrix jattr = new Matrix(1, 1);
                Matrix ats = new Matrix(1, 1);
                sigremp = 0;
                sigma = 0;
                for (i = 0; i < nUsed; i++)
                {
                    ats[0, 0] = 1.0;
                    // The residual is the observation minus the current estimate. Z − H = 1.0, 1.2
                    // and 1.4 give residuals 1.0, 1.2 and 1.4 on the first pass.
                    jattr[0, 0] = (pXYZArray[i].Z - pXYZArray[i].H) - pX[0];//Process h to H
                    sigma += ((jattr.Transpose()) * jattr)[0, 0];
                    sigremp += ((jattr.Transpose()) * aR[i] * jattr)[0, 0];
                    // The normal matrix sums the weights, so it equals nUsed. lab sums the
                    // weighted residuals, which in the example is 3.6.
                    zName1 += (ats.Transpose()) * aR[i] * ats;
                    lab += (ats.Transpose()) * aR[i] * jattr;
                    lnn += (ats.Transpose()) * jattr;
                }
                int rank = zName1.ComputeRankGauss();
                // The correction is the inverse of the normal matrix times lab, here 3.6 / 3 =
                // 1.2. The model is linear, so the second pass gives a near-zero correction and
                // the loop ends.
                pCMatrix = zName1.InvertGaussJordan();
                pDMatrix = pCMatrix * lab ;
                sigremp -= ((lab.Transpose()) * pDMatrix)[0, 0];
                // Redundancy is nUsed − 1, and one point yields zero. In the example the second
                // pass gives sqrt(0.08 / 2) = 0.2.
                if (nUsed - 1 == 0)
                    sigremp = 0;
                else
                    sigremp = System.Math.Sqrt(sigremp / (nUsed - 1));
                sigma -= ((lnn.Transpose()) * pDMatrix)[0, 0];
                // This is the root-mean-square residual over all nUsed points. In the example it
                // is sqrt(0.08 / 3) ≈ 0.163.
                sigma = System.Math.Sqrt(sigma / nUsed);
                w = sigma;
                siggma = sigremp;
                // D is the coefficient covariance: the inverted normal matrix scaled by the
                // squared standard error. HFixCalus uses it to propagate sigma.
                Matrix qQxbvbCmW = pCMatrix * (sigremp * sigremp);
                D = qQxbvbCmW;
                for (i = 0; i < 1; i++)
                    pX[i] += pDMatrix[i, 0];
                ztmInterate++;
            } while (ztmInterate < 10 && System.Math.Abs(pDMatrix[0, 0]) > 0.005);
            // The root-mean-square value is returned through rms, and the redundancy-based
            // standard error through sigma.
            rms = sigma;
            sigma = sigremp;

            // Only A is set, and X0 and Y0 stay at their defaults. The Constant evaluation does
            // not subtract an origin that matters.
            return new ZHDHFixPar() { A = pX[0] };
        }

        /// <summary>
        /// 按平面多项式模型进行坐标转换的高斯校正值计算（yaw）。
        /// </summary>
        static public ZHDHFixPar GetHFixParPolyCurve(QUADATIACalusH[] iXYHh, ref double rms, ref double sigma, ref Matrix D)
        {
            int nUsed = iXYHh.Length;

            double X0 = 0, Y0 = 0;
            // The centroid of the points becomes the origin of the radial model.
            for (int i = 0; i < nUsed; i++)
            {
                X0 += iXYHh[i].X;
                Y0 += iXYHh[i].Y;
            }
            X0 = X0 / nUsed;
            Y0 = Y0 / nUsed;
            for (int i = 0; i < nUsed; i++)
            {
                // The caller's array is overwritten in place: X becomes the distance r from the
                // centroid, and Y becomes r². The same three-term plane fitter then fits A + B·r +
                // C·r².
                iXYHh[i].X = Math.Sqrt(
                    (iXYHh[i].X - X0) * (iXYHh[i].X - X0) +
                    (iXYHh[i].Y - Y0) * (iXYHh[i].Y - Y0));
                iXYHh[i].Y = iXYHh[i].X * iXYHh[i].X;
            }

            double[] pX = { 0, 0, 0 };
            Matrix pDMatrix = new Matrix(nUsed, 1);
            Matrix pCMatrix = new Matrix(0, 0);
            double w = 100;
            int iNumPar = 3;
            double sigremp = 0.0;
            double siggma = 1000000.0;
            double vv = 0.0;
            List<Matrix> aR = new List<Matrix>();
            for (int i = 0; i < nUsed; i++)
            {
                Matrix aPitem = new Matrix(1, 1);
                aPitem[0, 0] = 1.0;
                aR.Add(aPitem);
            }

            long ztmInterate = 0;
            do
            {
                Matrix pB = new Matrix(3, 3);
                Matrix pAtPLPArray = new Matrix(3, 1);
                Matrix atLl = new Matrix(3, 1);
                Matrix subA = new Matrix(1, 3);
                Matrix subL = new Matrix(1, 1);
                sigremp = 0;
                vv = 0;
                for (int i = 0; i < nUsed; i++)
                {
                    subA[0, 0] = 1.0;
                    subA[0, 1] = iXYHh[i].X;
                    subA[0, 2] = iXYHh[i].Y;

                    // Residual of Z − H against the current A + B·r + C·r².
                    subL[0, 0] = iXYHh[i].Z - iXYHh[i].H - (subA[0, 0] * pX[0] + subA[0, 1] * pX[1] + subA[0, 2] * pX[2]);//Process h to H
                    sigremp += ((subL.Transpose()) * subL)[0, 0];
                    vv += ((subL.Transpose()) * aR[i] * subL)[0, 0];
                    pB += (subA.Transpose()) * aR[i] * subA;
                    pAtPLPArray += (subA.Transpose()) * aR[i] * subL;
                    atLl += (subA.Transpose()) * subL;
                }
                int rank = pB.ComputeRankGauss();

                Matrix pBTemp = new Matrix(pB);
                Matrix pUU = new Matrix(), pVV = new Matrix(), analy = new Matrix();
                // pCMatrix is replaced only when InvertUV reports success.
                if (pBTemp.InvertUV(pUU, pVV, analy, analy.Eps))
                    pCMatrix = pUU;
                pDMatrix = pCMatrix * pAtPLPArray;
                vv = vv - ((pAtPLPArray.Transpose()) * pDMatrix)[0, 0];
                // With exactly three points there is no redundancy, so the standard error is set
                // to zero.
                if (nUsed - iNumPar == 0)
                {
                    vv = 0;
                }
                else
                {
                    vv = System.Math.Sqrt(vv / (nUsed - 3));
                }
                sigremp = sigremp - ((atLl.Transpose()) * pDMatrix)[0, 0];
                sigremp = System.Math.Sqrt(sigremp / (nUsed));
                w = sigremp;
                siggma = vv;

                Matrix qQxbvbCmW = pCMatrix * (vv * vv);
                D = qQxbvbCmW;
                for (int i = 0; i < iNumPar; i++)
                    pX[i] += pDMatrix[i, 0];
                ztmInterate++;

            } while (ztmInterate < 10 &&
                (System.Math.Abs(pDMatrix[0, 0]) > 0.005 ||
                System.Math.Abs(pDMatrix[1, 0]) > 0.0000001 ||
                System.Math.Abs(pDMatrix[2, 0]) > 0.0000001));
            rms = sigremp;
            sigma = vv;

            // The centroid is returned as X0/Y0, so HFixCalus measures its CurveLine radius from
            // the same point.
            return new ZHDHFixPar() { A = pX[0], B = pX[1], C = pX[2], X0 = X0, Y0 = Y0 };
        }
        

        /// <summary>
        /// 按平面多项式模型进行坐标转换的高斯校正值计算（abcdef）
        /// </summary>
        static private ZHDHFixPar GetHFixParPane(QUADATIACalusH[] pXYZArray, ref double rms, ref double sigma, ref Matrix D)
        {
            int nUsed = pXYZArray.Length;
            // The last point becomes the origin, so after the shift it sits at (0, 0). This origin
            // is returned as X0/Y0.
            double pdX0 = pXYZArray[nUsed - 1].X;
            double pdY0 = pXYZArray[nUsed - 1].Y;
            int i;

            for (i = 0; i < nUsed; i++)
            {
                // The shift is written into the caller's array elements.
                pXYZArray[i].X = pXYZArray[i].X - pdX0;
                pXYZArray[i].Y = pXYZArray[i].Y - pdY0;
            }
            double[] pX = { 0, 0, 0 };
            Matrix pDMatrix = new Matrix(nUsed, 1);
            Matrix pCMatrix = new Matrix(0, 0);
            double u = 1.0, w = 100;
            int iNumPar = 3;
            double sigremp = 0.0;
            double siggma = 1000000.0;
            double vv = 0.0;
            List<Matrix> aR = new List<Matrix>();
            for (i = 0; i < nUsed; i++)
            {
                Matrix aPitem = new Matrix(1, 1);
                aPitem[0, 0] = 1.0;
                aR.Add(aPitem);
            }

            long ztmInterate = 0;

            do
            {
                Matrix pB = new Matrix(3, 3);
                Matrix pAtPLPArray = new Matrix(3, 1);
                Matrix atLl = new Matrix(3, 1);
                Matrix subA = new Matrix(1, 3);
                Matrix subL = new Matrix(1, 1);
                sigremp = 0;
                vv = 0;
                for (i = 0; i < nUsed; i++)
                {
                    subA[0, 0] = 1.0;
                    subA[0, 1] = pXYZArray[i].X;
                    subA[0, 2] = pXYZArray[i].Y;

                    // The plane residual is Z − H minus A + B·x + C·y at the current estimate.
                    subL[0, 0] = pXYZArray[i].Z - pXYZArray[i].H - (subA[0, 0] * pX[0] + subA[0, 1] * pX[1] + subA[0, 2] * pX[2]);//Process h to H
                    sigremp += ((subL.Transpose()) * subL)[0, 0];
                    vv += ((subL.Transpose()) * aR[i] * subL)[0, 0];
                    pB += (subA.Transpose()) * aR[i] * subA;
                    pAtPLPArray += (subA.Transpose()) * aR[i] * subL;
                    atLl += (subA.Transpose()) * subL;
                }
                int rank = pB.ComputeRankGauss();
                Matrix pBTemp = new Matrix(pB);
                Matrix pUU = new Matrix(), pVV = new Matrix(), analy = new Matrix();
                if (pBTemp.InvertUV(pUU, pVV, analy, analy.Eps))
                    pCMatrix = pUU;
                pDMatrix = pCMatrix * pAtPLPArray;
                vv = vv - ((pAtPLPArray.Transpose()) * pDMatrix)[0, 0];
                if (nUsed - iNumPar == 0)
                {
                    vv = 0;
                }
                else
                {
                    // Redundancy is nUsed − 3. Exactly three points give a zero standard error.
                    vv = System.Math.Sqrt(vv / (nUsed - 3));
                }
                sigremp = sigremp - ((atLl.Transpose()) * pDMatrix)[0, 0];
                sigremp = System.Math.Sqrt(sigremp / (nUsed));
                w = sigremp;
                siggma = vv;

                Matrix qQxbvbCmW = pCMatrix * (vv * vv);
                D = qQxbvbCmW;
                for (i = 0; i < iNumPar; i++)
                    pX[i] += pDMatrix[i, 0];
                ztmInterate++;

            } while (ztmInterate < 10 &&
                (System.Math.Abs(pDMatrix[0, 0]) > 0.005 ||
                System.Math.Abs(pDMatrix[1, 0]) > 0.0000001 ||
                System.Math.Abs(pDMatrix[2, 0]) > 0.0000001));

            rms = sigremp;
            sigma = vv;
            // The returned origin matches the shift applied above, which the Pane case of
            // HFixCalus subtracts again.
            return new ZHDHFixPar() { A = pX[0], B = pX[1], C = pX[2], X0 = pdX0, Y0 = pdY0 };
        }

        /// <summary>
        /// 按平面多项式模型进行坐标转换的高斯校正值计算。
        /// </summary>
        static private ZHDHFixPar GetHFixParCurve(QUADATIACalusH[] pXYZArray, ref double rms, ref double sigma, ref Matrix D)
        {
            int nUsed = pXYZArray.Length;

            double[] pX = new double[6];
            // As in the Pane fit, the last point is the origin, and the caller's coordinates are
            // shifted in place.
            double pdX0 = pXYZArray[nUsed - 1].X;
            double pdY0 = pXYZArray[nUsed - 1].Y;

            int i;
            for (i = 0; i < nUsed; i++)
            {
                pXYZArray[i].X = pXYZArray[i].X - pdX0;
                pXYZArray[i].Y = pXYZArray[i].Y - pdY0;
            }
            Matrix pDMatrix = new Matrix(nUsed, 1);
            Matrix pCMatrix = new Matrix(0, 0);
            double u = 1.0, w = 100;
            int iNumPar = 6;
            double sigremp = 0.0;
            double siggma = 1000000.0;

            double vv = 0.0;

            List<Matrix> aR = new List<Matrix>();
            for (i = 0; i < nUsed; i++)
            {
                Matrix aPitem = new Matrix(1, 1);
                aPitem[0, 0] = 1.0;
                aR.Add(aPitem);
            }

            long ztmInterate = 0;
            do
            {
                Matrix pB = new Matrix(6, 6);
                Matrix pAtPLPArray = new Matrix(6, 1);
                Matrix atLl = new Matrix(6, 1);
                Matrix subA = new Matrix(1, 6);
                Matrix subL = new Matrix(1, 1);
                sigremp = 0;
                vv = 0;
                for (i = 0; i < nUsed; i++)
                {
                    subA[0, 0] = 1.0;
                    subA[0, 1] = pXYZArray[i].X;
                    subA[0, 2] = pXYZArray[i].Y;
                    // The design row holds 1, x, y, x², y² and x·y, matching the coefficient order
                    // A to F.
                    subA[0, 3] = pXYZArray[i].X * pXYZArray[i].X;
                    subA[0, 4] = pXYZArray[i].Y * pXYZArray[i].Y;
                    subA[0, 5] = pXYZArray[i].X * pXYZArray[i].Y;
                    subL[0, 0] = pXYZArray[i].Z - pXYZArray[i].H - (
                        subA[0, 0] * pX[0] + subA[0, 1] * pX[1] + subA[0, 2] * pX[2] + subA[0, 3] * pX[3] + subA[0, 4] * pX[4] + subA[0, 5] * pX[5]);//Process h to H
                    sigremp += ((subL.Transpose()) * subL)[0, 0];
                    vv += ((subL.Transpose()) * aR[i] * subL)[0, 0];
                    pB += (subA.Transpose()) * aR[i] * subA;
                    pAtPLPArray += (subA.Transpose()) * aR[i] * subL;
                    atLl += (subA.Transpose()) * subL;
                }
                int rank = pB.ComputeRankGauss();
                Matrix pBTemp = new Matrix(pB);
                Matrix pUU = new Matrix(), pVV = new Matrix(), analy = new Matrix();
                if (pBTemp.InvertUV(pUU, pVV, analy, analy.Eps))
                    pCMatrix = pUU;
                pDMatrix = pCMatrix * pAtPLPArray;
                vv = vv - ((pAtPLPArray.Transpose()) * pDMatrix)[0, 0];
                if (nUsed - iNumPar == 0)
                {
                    vv = 0;
                }
                else
                {
                    // Redundancy is nUsed − 6. Six points give a zero standard error.
                    vv = System.Math.Sqrt(vv / (nUsed - 6));
                }
                sigremp = sigremp - ((atLl.Transpose()) * pDMatrix)[0, 0];
                sigremp = System.Math.Sqrt(sigremp / (nUsed));
                w = sigremp;
                siggma = vv;

                Matrix qQxbvbCmW = pCMatrix * (vv * vv);
                D = qQxbvbCmW;
                for (i = 0; i < iNumPar; i++)
                    pX[i] += pDMatrix[i, 0];
                ztmInterate++;
            } while (ztmInterate < 10 &&
                (System.Math.Abs(pDMatrix[0, 0]) > 0.005 ||
                System.Math.Abs(pDMatrix[1, 0]) > 0.0000001 ||
                System.Math.Abs(pDMatrix[2, 0]) > 0.0000001 ||
                System.Math.Abs(pDMatrix[3, 0]) > 0.0000001 ||
                System.Math.Abs(pDMatrix[4, 0]) > 0.0000001 ||
                System.Math.Abs(pDMatrix[5, 0]) > 0.0000001));


            rms = sigremp;
            sigma = vv;
            // The six coefficients and the last-point origin are returned for evaluation by
            // HFixCalus.
            return new ZHDHFixPar() { A = pX[0], B = pX[1], C = pX[2], D = pX[3], E = pX[4], F = pX[5], X0 = pdX0, Y0 = pdY0 };
        }


        /// <summary>
        /// 根据满足长江口高层的已知坐标，获取每个点的转换参数。
        /// </summary>
        /// <param name="pXYZArray"></param>
        /// <param name="Model"></param>
        /// <param name="par"></param>
        /// <param name="D"></param>
        /// <param name="rms"></param>
        /// <param name="sigma"></param>
        static public bool GetHFixPar(QUADATIACalusH[] pXYZArray, HFixEnum Model, ref ZHDHFixPar par, ref Matrix D, ref double rms, ref double sigma)
        {

            try
            {
                // A plane needs three points, so with two points a third one is built and the
                // plane fit runs on all three.
                if (Model == HFixEnum.Pane && pXYZArray.Length == 2)
                {
                    QUADATIACalusH pt1 = pXYZArray[0];
                    QUADATIACalusH pt2 = pXYZArray[1];

                    double deta_X = pt2.X - pt1.X;
                    double deta_Y = pt2.Y - pt1.Y;
                    // Bearing of pt1→pt2 measured from +X toward +Y and folded into [0, 2π) by
                    // quadrant. For example, dX = −1 and dY = 1 gives π − π/4 = 3π/4.
                    double dtat = Math.Atan(Math.Abs(deta_Y) / Math.Abs(deta_X));
                    if (deta_X >= 0 && deta_Y >= 0)
                        dtat = dtat;
                    else if (deta_X <= 0 && deta_Y >= 0)
                        dtat = Math.PI - dtat;
                    else if (deta_X >= 0 && deta_Y <= 0)
                        dtat = 2 * Math.PI - dtat;
                    else if (deta_X <= 0 && deta_Y <= 0)
                        dtat = Math.PI + dtat;
                    if (dtat >= 2 * Math.PI)
                        dtat = dtat - 2 * Math.PI;
                    if (dtat < 0)
                        dtat = dtat + 2 * Math.PI;

                    // Adding π/2 turns the bearing a quarter turn counter-clockwise. With pt1 =
                    // (0, 0) and pt2 = (10, 0), the bearing is 0 and alaph is π/2.
                    double alaph = (dtat - Math.PI / 2.0 + Math.PI);
                    if (alaph >= 2 * Math.PI)
                        alaph = alaph - 2 * Math.PI;
                    if (alaph < 0)
                        alaph = alaph + 2 * Math.PI;

                    double l = Math.Sqrt(deta_Y * deta_Y + deta_X * deta_X);
                    // The new point lies at the same distance l from pt1 along the turned bearing.
                    // In the example it lands at (≈0, 10).
                    double deta_X2 = pt1.X + l * Math.Cos(alaph);
                    double deta_Y2 = pt1.Y + l * Math.Sin(alaph);

                    // The third point takes the mean Z and mean H of the two given points.
                    QUADATIACalusH pt3 = new QUADATIACalusH()
                    {
                        X = deta_X2,
                        Y = deta_Y2,
                        Z = (pt1.Z + pt2.Z) / 2,
                        H = (pt1.H + pt2.H) / 2,
                    };
                    // Only the local parameter is redirected. The caller's array variable still
                    // refers to the original array.
                    pXYZArray = new QUADATIACalusH[]{ 
                        pt1,
                        pt2,
                        pt3,
                    };
                }

                // 按模型的计算参数。
                switch (Model)
                {
                    // For Model None no fitter runs, and par keeps the value passed in.
                    case HFixEnum.Constant:
                        par = GetHFixParConstant(pXYZArray, ref rms, ref sigma, ref D);
                        break;
                    case HFixEnum.Pane:
                        par = GetHFixParPane(pXYZArray, ref rms, ref sigma, ref D);
                        break;
                    case HFixEnum.Curve:
                        par = GetHFixParCurve(pXYZArray, ref rms, ref sigma, ref D);
                        break;
                    case HFixEnum.CurveLine:
                        par = GetHFixParPolyCurve(pXYZArray, ref rms, ref sigma, ref D);
                        break;
                }

                // 结果校验，不合理结果返回否，调用要检查结果是否为空。
                if (double.IsNaN(par.A)
                    || double.IsNaN(par.B)
                    || double.IsNaN(par.C)
                    || double.IsNaN(par.D)
                    || double.IsNaN(par.E)
                    || double.IsNaN(par.F))
                {
                    // If any coefficient is NaN, par is reset to a new instance and the method
                    // returns false. Any exception also returns false.
                    par = new ZHDHFixPar();
                    return false;
                }

            }
            catch (Exception)
            {
                return false;
            }

            return true;

        }

        /// <summary>
        ///  按平面多项式模型进行坐标转换的高斯校正值转换。
        /// </summary>
        public static double HFixCalus(HFixEnum Model, ZHDHFixPar par, double x, double y, Matrix D, ref double sigma)
        {
            if (IsEncrypted == 1)
            {
                par.Decrypt(par.EncryptionPWD);
            }

            // The uncentred inputs are kept here, though the CurveLine case below uses the centred
            // x and y.
            double wx = x;
            double wy = y;
            x -= par.X0;
            y -= par.Y0;
            double results = 0;
            double[] A = new double[] { };
            Matrix pCMatrix = new Matrix(0, 0), sigremp = new Matrix(0, 0);
            switch (Model)
            {
                case HFixEnum.None:
                    results = 0;
                    break;
                case HFixEnum.Constant:
                    A = new double[] { 1.0 };
                    pCMatrix = new Matrix(1, 1, A);
                    // sigma is the propagated standard error a·D·aᵀ for design row a. In the
                    // Constant case a = [1], so sigma = sqrt(D[0,0]).
                    sigremp = pCMatrix * D * pCMatrix.Transpose();
                    sigma = System.Math.Sqrt(sigremp[0, 0]);

                    if (processingmode == 0)
                    {
                        results = par.A;
                    }
                    else
                    {
                        results = -par.A;
                    }
                    break;
                case HFixEnum.Pane:
                    A = new double[] { 1.0, x, y };
                    pCMatrix = new Matrix(1, 3, A);
                    // For the plane the design row is [1, x, y] in origin-relative coordinates,
                    // matching the D that GetHFixParPane produced.
                    sigremp = pCMatrix * D * pCMatrix.Transpose();
                    sigma = System.Math.Sqrt(sigremp[0, 0]);
                    results = (par.A + par.B * x + par.C * y);
                    break;
                case HFixEnum.Curve:
                    A = new double[] { 1.0, x, y, x * x, y * y, x * y };
                    pCMatrix = new Matrix(1, 6, A);
                    // The six-term row must line up with the 6×6 D that GetHFixParCurve produced.
                    sigremp = pCMatrix * D   * pCMatrix.Transpose();
                    sigma = System.Math.Sqrt(sigremp[0, 0]);
                    results = (par.A + par.B * x + par.C * y + par.D * Math.Pow(x, 2) + par.E * Math.Pow(y, 2) + par.F * x * y);
                    break;
                // This branch and None leave sigma unchanged. CurveLine is evaluated on the
                // distance from (X0, Y0), as in the overload without D.
                case HFixEnum.CurveLine:
                    x = Math.Sqrt(x * x + y * y);
                    results = (par.A + par.B * x + par.C * x * x);
                    break;
            }

            if (IsEncrypted == 1)
            {
                par.Encrypt(par.EncryptionPWD);
            }
            return results;
        }

        /// <summary>
        /// 以nUsed个坐标计算所选模型的转换参数。其中pXYZArray为转换点坐标的X、Y和H。
        /// </summary>
        public static bool GetHFixPar(QUADATIACalusH[] pXYZArray, int nUsed, HFixEnum Model, ref ZHDHFixPar par)
        {
            Matrix D = new Matrix(0,0);
            double rms = 0, sigma = 0;
            try
            {
                // nUsed must lie between 1 and the array length. Otherwise the method returns
                // false before any fit.
                if (nUsed > pXYZArray.Length || nUsed < 1) return false;
                int little = 0;

                // little is the number of unknowns per model. For None it stays 0, so no fit runs
                // and par is left as passed.
                switch (Model)
                {
                    case HFixEnum.Constant:
                        little = 1;
                        break;
                    case HFixEnum.Pane:
                        little = 3;
                        break;
                    case HFixEnum.Curve:
                        little = 6;
                        break;
                    case HFixEnum.CurveLine:
                        little = 3;
                        break;
                }
                // X is an nUsed × little row-major design matrix, and VBuffer holds one
                // observation per point.
                double[] X = new double[nUsed * little];
                double[] VBuffer = new double[nUsed];
                double[] a = new double[nUsed * nUsed];

                int row = nUsed;
                int column = little;

                int result = 0;
                switch (Model)
                {
                    case HFixEnum.Constant:
                        for (int i = 0; i < nUsed; i++)
                        {
                            X[i * little] = 1.0;
                            if (processingmode == 0)
                            {
                                // processingmode picks the sign of the observation: Z − H in mode
                                // 0, and H − Z in any other mode.
                                VBuffer[i] = pXYZArray[i].Z - pXYZArray[i].H;
                            }
                            else
                            {
                                VBuffer[i] = pXYZArray[i].H - pXYZArray[i].Z;
                            }
                        }
                        // The solved coefficient is read from VBuffer[0] only when
                        // LeastSquaresSolve returns nonzero. Otherwise par.A keeps its previous
                        // value.
                        result = LeastSquaresSolve(X, row, column, VBuffer, a);
                        if (result != 0)
                        {
                            par.A = VBuffer[0];
                        }
                        break;
                    case HFixEnum.Pane:
                        // The other models call the iterative fitters, which read every element of
                        // pXYZArray and shift or overwrite its coordinates in place.
                        par = GetHFixParPane(pXYZArray, ref rms, ref sigma, ref D);
                        break;
                    case HFixEnum.Curve:
                        par = GetHFixParCurve(pXYZArray, ref rms, ref sigma, ref D);
                        break;
                    case HFixEnum.CurveLine:
                        par = QUADATIA.CoordLib.Coord.GetHFixParPolyCurve(pXYZArray, ref rms, ref sigma, ref D);
                        break;
                }

                if (double.IsNaN(par.A)
                    || double.IsNaN(par.B)
                    || double.IsNaN(par.C)
                    || double.IsNaN(par.D)
                    || double.IsNaN(par.E)
                    || double.IsNaN(par.F))
                {
                    par = new ZHDHFixPar();
                    return false;
                }

            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }

        #region 高程异常面的采用。
        /// <summary>
        /// 按平面多项式模型进行坐标转换的高斯校正值计算,线路。
        /// </summary>
        /// <param name="pCornerPoint"></param>
        /// <param name="nUsed"></param>
        /// <param name="fPar"></param>
        private static bool GetTGOHFixPar(QUADATIACalusH[] pCornerPoint, int nUsed, ref ZHDTGOHFixPar fPar)
        {
            // Rejects a count outside 1 to the array length, as the general GetHFixPar overload
            // does.
            if (nUsed > pCornerPoint.Length || nUsed < 1) return false;
            int little = 3;

            double[] X = new double[nUsed * little];
            double[] VBuffer = new double[nUsed];
            double[] a = new double[nUsed * nUsed];

            int row = nUsed;
            int column = little;

            int result = 0;
            double dX = 0;
            double dY = 0;

            // The centroid of the first nUsed points becomes the origin, returned as N0/E0 for
            // TGOHFixCalus.
            for (int i = 0; i < nUsed; i++)
            {
                dX += pCornerPoint[i].X;
                dY += pCornerPoint[i].Y;
            }
            dX /= nUsed;
            dY /= nUsed;

            for (int i = 0; i < nUsed; i++)
            {
                // Each design row is [1, x − centroid, y − centroid], and each observation is H −
                // Z.
                X[i * little] = 1.0;
                X[i * little + 1] = pCornerPoint[i].X - dX;
                X[i * little + 2] = pCornerPoint[i].Y - dY;
                VBuffer[i] = pCornerPoint[i].H - pCornerPoint[i].Z;
            }
            result = LeastSquaresSolve(X, row, column, VBuffer, a);
            if (result != 0)
            {
                // The solution is read from the first three VBuffer entries only when
                // LeastSquaresSolve returns nonzero. Otherwise fPar is left untouched.
                fPar.H0 = VBuffer[0];
                // Slopes are stored multiplied by 1e6, and TGOHFixCalus multiplies them by
                // 0.000001. A solved slope of 0.00002 is stored as 20.
                fPar.Kb = VBuffer[1] * 1000000;
                fPar.Kl = VBuffer[2] * 1000000;
                fPar.N0 = dX;
                fPar.E0 = dY;
            }

            // Success follows the solver's result, so zero means no fit and false.
            return result != 0;
        }
        #endregion
    }
}

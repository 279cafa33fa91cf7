/*
 * Seven-parameter coordinate transforms on Cartesian X, Y, Z (three shifts, three rotation angles
 * in radians, scale K in parts per million), plus two arctangent helpers. XtoX is the forward
 * entry point: it picks either the linearized formula or the full rotation-matrix formula, using
 * the shared static helmertformula setting. The inverse methods undo the forward steps in reverse
 * order: subtract the shifts, divide out the scale, then solve a 3x3 linear system. Every method
 * that reads sPar decrypts it in place first when the shared IsEncrypted flag is 1, and encrypts
 * it again before returning.
 */
using System;
using Algorithm;
using System.IO;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// Coordinate System Convert
    /// </summary>
    public partial class Coord
    {
        /// <summary>
        /// 返回180度范围内的反正切函数，X轴正向过渡，Y反向顺时针过渡
        /// </summary>
        /// <param name="Y"></param>
        /// <param name="X"></param>
        /// <returns></returns>
        public static double Atn180to180(double Y, double X)
        {
            // The branches do not overlap, so exactly one sets ret. They build an angle in [0, 2π)
            // measured counterclockwise from +X, and the fold at the end maps it into (-π, π].
            // Example: X=1, Y=-1 gives Atan(-1) = -π/4, plus 2π is 7π/4; that is above π, so it
            // becomes -(2π - 7π/4) = -π/4. The origin returns 0, and so do NaN inputs, because
            // every comparison fails for them.
            double ret = 0;

            if (X > 0 && Y > 0 )
            { 
                ret = Math.Atan(Y / X);
            }

            if (X > 0 && Y < 0)
            {
                ret = Math.PI * 2 + Math.Atan(Y / X);
            }

            if (X < 0 && Y > 0)
            {
                ret = Math.PI  +  Math.Atan(Y / X);
            }

            if (X < 0 && Y < 0)
            {
                ret = Math.PI  +  Math.Atan(Y / X);
            }

            if (X == 0 && Y > 0)
            {
                ret = Math.PI / 2;
            }

            if (X == 0 && Y < 0)
            {
                ret = Math.PI * 3 / 2;
            }

            if (X > 0 && Y == 0)
            {
                ret = 0;
            }

            if (X < 0 && Y == 0)
            {
                ret = Math.PI ;
            }

            if (X == 0 && Y == 0)
            {
                ret = 0;
            }

            if (ret > Math.PI )
            {
                ret = -(Math.PI * 2 - ret);
            }

            return ret;
        }

        /// <summary>
        /// 返回-90-90度范围内的反正切函数，X轴正向过渡，Y反向顺时针过渡
        /// </summary>
        /// <param name="Y"></param>
        /// <param name="X"></param>
        /// <returns></returns>
        public static double Atn90to90(double Y, double X)
        {
            // The origin gives 0. Otherwise Atan(Y/X) lies in (-π/2, π/2) and loses the quadrant:
            // X=-1, Y=-1 returns π/4, the same as X=1, Y=1.
            double ret = 0;

            if (X == 0)
            {
                if (Y > 0)
                {
                    ret = Math.PI / 2;
                }

                if (Y < 0)
                {
                    ret = -Math.PI / 2;
                }
            }
            else
            {
                ret = Math.Atan(Y / X);
            }
            return ret;
        }

        /// <summary>
        /// 对坐标值X、Y、Z按照七参数转换公式转换
        /// </summary>
        /// <param name="nModel"></param>
        /// <param name="sPar"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        public static void XtoX(ConvertEnum nModel, QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            // None, and any value not listed, leave X, Y, Z unchanged. Bursa and Modensky take
            // identical paths here: helmertformula 0 selects the linearized formula, and any other
            // value selects the rotation-matrix form.
            switch (nModel)
            {
                case ConvertEnum.None:
                    break;
                case ConvertEnum.Bursa:
                    if (helmertformula == 0)
                    {
                        XtoX_Bursa_Simple__(sPar, ref X, ref Y, ref Z);
                    }
                    else
                    {
                        X2XBursa(sPar, ref X, ref Y, ref Z);
                    }
                    break;
                case ConvertEnum.Modensky:
                    if (helmertformula == 0)
                    {
                        XtoX_Bursa_Simple__(sPar, ref X, ref Y, ref Z);
                    }
                    else
                    {
                        X2XBursa(sPar, ref X, ref Y, ref Z);
                    }
                    break;
                case ConvertEnum.Onetouch:
                    XtoX_Bursa_False(sPar, ref X, ref Y, ref Z);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 七参数简化计算公式，其他公式转入X2XBursa方法
        /// </summary>
        /// <param name="sPar"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        public static void XtoX_Bursa_Simple__(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            double X0, Y0, Z0;

            // Decryption changes sPar in place, so the fields below must be read only after it
            // runs.
            if (IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }

            // Small-angle linearization: each rotation angle is used directly as the sine of
            // itself. The scale 1 + K·1e-6 multiplies only the original coordinate, not the
            // rotation terms; for example, K=2 gives a factor of 1.000002.
            X0 = sPar.DX + (1 + sPar.K * 1e-6) * X + sPar.WZ * Y - sPar.WY * Z;
            Y0 = sPar.DY + (1 + sPar.K * 1e-6) * Y - sPar.WZ * X + sPar.WX * Z;
            Z0 = sPar.DZ + (1 + sPar.K * 1e-6) * Z + sPar.WY * X - sPar.WX * Y;

            // The results are held in temporaries first because each of the three formulas reads
            // all of the original X, Y and Z.
            X = X0; Y = Y0; Z = Z0;

            if (IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }

        /// <summary>
        /// Same linear form as the method above, except that the scale multiplies the whole rotated
        /// vector, rotation terms included. XtoX_Bursa_Simple_False is the inverse of this form.
        /// </summary>
        public static void XtoX_Bursa_Simple111(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            double X0, Y0, Z0;

            if (IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }

            X0 = sPar.DX + (1 + sPar.K * 1e-6) * (X + sPar.WZ * Y - sPar.WY * Z);
            Y0 = sPar.DY + (1 + sPar.K * 1e-6) * (Y - sPar.WZ * X + sPar.WX * Z);
            Z0 = sPar.DZ + (1 + sPar.K * 1e-6) * (Z + sPar.WY * X - sPar.WX * Y);

            X = X0; Y = Y0; Z = Z0;

            if (IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }

        /// <summary>
        /// 七参数XYZ转换公式，采用旋转矩阵
        /// </summary>
        /// <param name="sPar"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        public static void X2XBursa(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            double X0, Y0, Z0, a1, a2, a3, a4, a5, a6, a7, a8, a9;

            if (IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }

            // a1..a9 are the rows of the full rotation matrix built from WX, WY and WZ. For small
            // angles a2≈WZ, a3≈-WY and a4≈-WZ, which reduces to the linear formula. With all
            // angles at zero the matrix is the identity, and the result is simply (1+K·1e-6)·X +
            // DX, and likewise for Y and Z.
            a1 = Math.Cos(sPar.WY) * Math.Cos(sPar.WZ);
            a2 = Math.Cos(sPar.WY) * Math.Sin(sPar.WZ);
            a3 = -Math.Sin(sPar.WY);
            a4 = (Math.Sin(sPar.WX) * Math.Sin(sPar.WY) * Math.Cos(sPar.WZ) - Math.Cos(sPar.WX) * Math.Sin(sPar.WZ));
            a5 = (Math.Sin(sPar.WX) * Math.Sin(sPar.WY) * Math.Sin(sPar.WZ) + Math.Cos(sPar.WX) * Math.Cos(sPar.WZ));
            a6 = Math.Sin(sPar.WX) * Math.Cos(sPar.WY);
            a7 = (Math.Cos(sPar.WX) * Math.Sin(sPar.WY) * Math.Cos(sPar.WZ) + Math.Sin(sPar.WX) * Math.Sin(sPar.WZ));
            a8 = (Math.Cos(sPar.WX) * Math.Sin(sPar.WY) * Math.Sin(sPar.WZ) - Math.Sin(sPar.WX) * Math.Cos(sPar.WZ));
            a9 = Math.Cos(sPar.WX) * Math.Cos(sPar.WY);

            X0 = a1 * X + a2 * Y + a3 * Z;
            Y0 = a4 * X + a5 * Y + a6 * Z;
            Z0 = a7 * X + a8 * Y + a9 * Z;

            // The order is rotate, then scale, then translate; the inverse methods must undo these
            // steps in reverse.
            X0 = X0 * (1 + sPar.K * 1e-6);
            Y0 = Y0 * (1 + sPar.K * 1e-6);
            Z0 = Z0 * (1 + sPar.K * 1e-6);

            X0 = X0 + sPar.DX;
            Y0 = Y0 + sPar.DY;
            Z0 = Z0 + sPar.DZ;

            X = X0; Y = Y0; Z = Z0;

            if (IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }

        /// <summary>
        /// 七参数XYZ逆转换，通过解线性方程组求解
        /// </summary>
        /// <param name="sPar"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        public static void X2XBursa_Inverse(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            ZHDPT pt = new ZHDPT();

            double A1, A2, A3, A4, A5, A6, A7, A8, A9;
            double[,] R;
            double[] W, x;

            Matrix m = new Matrix();
            Matrix n = new Matrix();
            Matrix f = new Matrix();
            Matrix u = new Matrix();
            Matrix v = new Matrix();
            Matrix S = new Matrix();

            LEquations LEq;

            if (IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }

            A1 = Math.Cos(sPar.WY) * Math.Cos(sPar.WZ);
            A2 = Math.Cos(sPar.WY) * Math.Sin(sPar.WZ);
            A3 = -Math.Sin(sPar.WY);
            A4 = (Math.Sin(sPar.WX) * Math.Sin(sPar.WY) * Math.Cos(sPar.WZ) - Math.Cos(sPar.WX) * Math.Sin(sPar.WZ));
            A5 = (Math.Sin(sPar.WX) * Math.Sin(sPar.WY) * Math.Sin(sPar.WZ) + Math.Cos(sPar.WX) * Math.Cos(sPar.WZ));
            A6 = Math.Sin(sPar.WX) * Math.Cos(sPar.WY);
            A7 = (Math.Cos(sPar.WX) * Math.Sin(sPar.WY) * Math.Cos(sPar.WZ) + Math.Sin(sPar.WX) * Math.Sin(sPar.WZ));
            A8 = (Math.Cos(sPar.WX) * Math.Sin(sPar.WY) * Math.Sin(sPar.WZ) - Math.Sin(sPar.WX) * Math.Cos(sPar.WZ));
            A9 = Math.Cos(sPar.WX) * Math.Cos(sPar.WY);

            // This undoes the forward steps of X2XBursa in reverse order. The shifts come off
            // first, then the scale is divided out; K = -1e6 would divide by zero and produce
            // infinities or NaN.
            pt.X = X - sPar.DX;
            pt.Y = Y - sPar.DY;
            pt.Z = Z - sPar.DZ;

            pt.X = pt.X / (sPar.K * 1e-6 + 1);
            pt.Y = pt.Y / (sPar.K * 1e-6 + 1);
            pt.Z = pt.Z / (sPar.K * 1e-6 + 1);

            R = new double[3, 3];
            W = new double[3];
            x = new double[3];

            // The rotation matrix is rebuilt exactly as in X2XBursa, so solving R·x = pt recovers
            // the coordinates as they were before rotation.
            R[0, 0] = A1; R[0, 1] = A2; R[0, 2] = A3;
            R[1, 0] = A4; R[1, 1] = A5; R[1, 2] = A6;
            R[2, 0] = A7; R[2, 1] = A8; R[2, 2] = A9;
            W[0] = pt.X; W[1] = pt.Y; W[2] = pt.Z;

            m = new Matrix(R);
            n = new Matrix(3, 1, W);

            LEq = new LEquations(m, n);
            // The solution of m·x = n is written into f with tolerance 1e-10; u, v and S receive
            // further outputs that are not used here.
            LEq.GetRootsetGinv(f, u, v, S, 1e-10);

            x = f.GetData();

            X = x[0];
            Y = x[1];
            Z = x[2];

            if (IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }

        //图板角公式第一种方法：参数矩阵
        public static void XtoX_Bursa_Simple_False(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            if (IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }

            // The shift and scale come off before the solve, matching XtoX_Bursa_Simple111, where
            // the scale multiplies the whole rotated vector.
            X = X - sPar.DX;
            Y = Y - sPar.DY;
            Z = Z - sPar.DZ;

            X = X / (1 + sPar.K * 1e-6);
            Y = Y / (1 + sPar.K * 1e-6);
            Z = Z / (1 + sPar.K * 1e-6);

            double[] Wx = new double[3];
            Wx[0] = X;
            Wx[1] = Y;
            Wx[2] = Z;

            // Row-major matrix with unit diagonal, matching the coefficients of the linear formula
            // in XtoX_Bursa_Simple111.
            double[] R = new double[9];
            R[0] = 1;
            R[1] = sPar.WZ;
            R[2] = -sPar.WY;
            R[3] = -sPar.WZ;
            R[4] = 1;
            R[5] = sPar.WX;
            R[6] = sPar.WY;
            R[7] = -sPar.WX;
            R[8] = 1;

            double[] A = new double[9];
            int m = 3;
            int n = 3;

            // The solution is read back from Wx, so LeastSquaresSolve is expected to overwrite its
            // right-hand side.
            int nSucc = LeastSquaresSolve(R, m, n, Wx, A);

            // A result of 0 from LeastSquaresSolve is treated as failure.
            if (nSucc != 0)
            {
                // When nSucc is 0, X, Y and Z keep the shifted and scaled values from above, not
                // the caller's original input.
                X = Wx[0];
                Y = Wx[1];
                Z = Wx[2];
            }

            if (IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }

        //图板角公式第二种方法：fk()特殊形式
        public static void XtoX_Bursa_Simple_False__(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            if (IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }

            double SK = sPar.K * 1e-6;
            double DX = sPar.DX;
            double DY = sPar.DY;
            double DZ = sPar.DZ;
            double WX = sPar.WX;
            double WY = sPar.WY;
            double WZ = sPar.WZ;

            // 1+SK sits only on the diagonal, so this inverts XtoX_Bursa_Simple__, where the scale
            // multiplies only the original coordinate. The shifts are removed in x before the
            // solve.
            double[] R = new double[]{1 + SK,   WZ,     -WY,
                                      -WZ,      1 + SK, WX,
                                      WY,       -WX,    1 + SK};

            double[] x = new double[]{X - DX, Y - DY, Z - DZ};
            int[] jgyz = new int[3];

            bool nSolve = SolveLinearEquations(R, 3, x, jgyz);

            // The solution is read back from x. On failure X, Y and Z stay untouched, because the
            // shifted values were written only into x.
            if (nSolve)
            {
                X = x[0];
                Y = x[1];
                Z = x[2];
            }


            // Re-encrypting restores sPar to the state the caller passed in, as every transform
            // here does before returning.
            if (IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }
    }
}

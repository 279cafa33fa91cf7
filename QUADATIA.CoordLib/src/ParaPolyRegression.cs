/*
 * Holds three bilinear polynomials, for north, east and up corrections, that the regression
 * transformation evaluates at a latitude and longitude in degrees. DataTextOut writes or reads the
 * twelve coefficients as text. Encrypt and Decrypt add and remove keyed integer offsets. Clone and
 * the operators copy and compare the coefficients.
 */
namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 回归多项式参数
    /// </summary>
    public struct ParaPolyRegression
    {
        /// <summary>
        /// 转换向量
        /// </summary>
        public ParaPolyRegressionOne N;

        /// <summary>
        /// 转换向量
        /// </summary>
        public ParaPolyRegressionOne E;

        /// <summary>
        /// 转换向量
        /// </summary>
        public ParaPolyRegressionOne U;

       


        /// <summary>
        /// 以文本文件写入读取数据
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="rw"></param>
        /// <param name="bStore">是否存储，否为返回</param>
        public void DataTextOut(System.IO.StreamWriter sw, System.IO.StreamReader rw, bool bStore)
        {
            // The order is N, E, U, each as A00, A01, A10, A11, and reading must match it.
            // IsEncrypted and EncryptionPWD are not written, and both writing and parsing use the
            // current culture.
            if (bStore)
            {
                sw.WriteLine(N.A00.ToString());
                sw.WriteLine(N.A01.ToString());
                sw.WriteLine(N.A10.ToString());
                sw.WriteLine(N.A11.ToString());
                
                // ---
                sw.WriteLine(E.A00.ToString());
                sw.WriteLine(E.A01.ToString());
                sw.WriteLine(E.A10.ToString());
                sw.WriteLine(E.A11.ToString());
                
                // ---
                sw.WriteLine(U.A00.ToString());
                sw.WriteLine(U.A01.ToString());
                sw.WriteLine(U.A10.ToString());
                sw.WriteLine(U.A11.ToString());
            }
            else
            {
                string temp;
                // A missing line makes ReadLine return null and double.Parse throw, with the
                // earlier fields already overwritten.
                temp = rw.ReadLine();
                N.A00 = double.Parse(temp);
                temp = rw.ReadLine();
                N.A01 = double.Parse(temp);
                temp = rw.ReadLine();
                N.A10 = double.Parse(temp);
                temp = rw.ReadLine();
                N.A11 = double.Parse(temp);

                // ---
                temp = rw.ReadLine();
                E.A00 = double.Parse(temp);
                temp = rw.ReadLine();
                E.A01 = double.Parse(temp);
                temp = rw.ReadLine();
                E.A10 = double.Parse(temp);
                temp = rw.ReadLine();
                E.A11 = double.Parse(temp);

                // ---
                temp = rw.ReadLine();
                U.A00 = double.Parse(temp);
                temp = rw.ReadLine();
                U.A01 = double.Parse(temp);
                temp = rw.ReadLine();
                U.A10 = double.Parse(temp);
                temp = rw.ReadLine();
                U.A11 = double.Parse(temp);
            }
        }

        /// <summary>
        /// 是否加密
        /// </summary>
        public int IsEncrypted;

        /// <summary>
        /// 加密密码
        /// </summary>
        public double EncryptionPWD;

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="pwd"></param>
        public void Encrypt(double pwd)
        {
            // The seed is pwd + 10, followed by four draws. Each draw is added to the same
            // coefficient in N, E and U, so all three components share the four offsets.
            rand.r = pwd + 10;
            int temp0 = rand.NextInt(100);
            int temp1 = rand.NextInt(100);
            int temp2 = rand.NextInt(100);
            int temp3 = rand.NextInt(100);
            N.A00 += temp0;
            N.A01 += temp1;
            N.A10 += temp2;
            N.A11 += temp3;

            E.A00 += temp0;
            E.A01 += temp1;
            E.A10 += temp2;
            E.A11 += temp3;

            U.A00 += temp0;
            U.A01 += temp1;
            U.A10 += temp2;
            U.A11 += temp3;
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="pwd"></param>
        public void Decrypt(double pwd)
        {
            // Reseeding with Encrypt's pwd repeats its draws so that they can be subtracted;
            // IsEncrypted is left unchanged.
            rand.r = pwd + 10;
            int temp0 = rand.NextInt(100);
            int temp1 = rand.NextInt(100);
            int temp2 = rand.NextInt(100);
            int temp3 = rand.NextInt(100);
            N.A00 -= temp0;
            N.A01 -= temp1;
            N.A10 -= temp2;
            N.A11 -= temp3;

            E.A00 -= temp0;
            E.A01 -= temp1;
            E.A10 -= temp2;
            E.A11 -= temp3;

            U.A00 -= temp0;
            U.A01 -= temp1;
            U.A10 -= temp2;
            U.A11 -= temp3;
        }
        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public ParaPolyRegression Clone()
        {
            // Every field is a value type, so this equals a plain assignment copy.
            ParaPolyRegression par = new ParaPolyRegression();
            par.N.A00 = N.A00;
            par.N.A01 = N.A01;
            par.N.A10 = N.A10;
            par.N.A11 = N.A11;
            par.E.A00 = E.A00;
            par.E.A01 = E.A01;
            par.E.A10 = E.A10;
            par.E.A11 = E.A11;
            par.U.A00 = U.A00;
            par.U.A01 = U.A01;
            par.U.A10 = U.A10;
            par.U.A11 = U.A11;
            par.EncryptionPWD = EncryptionPWD;
            par.IsEncrypted = IsEncrypted;
            return par;
        }

        /// <summary>
        /// 相同
        /// </summary>
        /// <param name="par1"></param>
        /// <param name="par2"></param>
        /// <returns></returns>
        public static bool operator ==(ParaPolyRegression par1, ParaPolyRegression par2)
        {
            // Exact double comparison of the twelve coefficients; IsEncrypted and EncryptionPWD
            // are ignored, and a NaN coefficient makes a value unequal to itself.
            return ((par1.N.A00 == par2.N.A00) && (par1.N.A01 == par2.N.A01) && (par1.N.A10 == par2.N.A10) && (par1.N.A11 == par2.N.A11) && (par1.E.A00 == par2.E.A00) && (par1.E.A01 == par2.E.A01) && (par1.E.A10 == par2.E.A10) && (par1.E.A11 == par2.E.A11) && (par1.U.A00 == par2.U.A00) && (par1.U.A01 == par2.U.A01) && (par1.U.A10 == par2.U.A10) && (par1.U.A11 == par2.U.A11));
        }

        /// <summary>
        /// 不同
        /// </summary>
        /// <param name="par1"></param>
        /// <param name="par2"></param>
        /// <returns></returns>
        public static bool operator !=(ParaPolyRegression par1, ParaPolyRegression par2)
        {
            // The field-by-field negation of ==, ignoring the same two fields.
            return ((par1.N.A00 != par2.N.A00) || (par1.N.A01 != par2.N.A01) || (par1.N.A10 != par2.N.A10) || (par1.N.A11 != par2.N.A11) || (par1.E.A00 != par2.E.A00) || (par1.E.A01 != par2.E.A01) || (par1.E.A10 != par2.E.A10) || (par1.E.A11 != par2.E.A11) || (par1.U.A00 != par2.U.A00) || (par1.U.A01 != par2.U.A01) || (par1.U.A10 != par2.U.A10) || (par1.U.A11 != par2.U.A11));
        }
       
    }

    /// <summary>
    /// 回归多项式参数
    /// </summary>
    public struct ParaPolyRegressionOne
    {
        /// <summary>
        /// 转换向量
        /// </summary>
        public double A00;

        /// <summary>
        /// 转换向量
        /// </summary>
        public double A01;

        /// <summary>
        /// 转换向量
        /// </summary>
        public double A10;

        /// <summary>
        /// 转换向量
        /// </summary>
        public double A11;

        /// <summary>
        /// 根据S,G求Z
        /// </summary>
        /// <param name="N"></param>
        /// <param name="E"></param>
        /// <returns></returns>
        public double CalZ(double N, double E)
        {
            // A00 + A01·N + A10·E + A11·N·E. The regression transformation passes latitude degrees
            // as N and longitude degrees as E. For example, A00 = 1, A01 = 2, A10 = 3, A11 = 4, N
            // = 1 and E = 2 give 1 + 2 + 6 + 8 = 17.
            double Z = A00 + (A01 * N) + (A10 * E) + (A11 * E * N);
            return Z;
        }
    }
}

/*
 * Holds the north and east quadratic-fit parameters used by the fit transformation, together with
 * a flag and a key for the offset scheme. DataTextOut writes or reads the sixteen coefficients as
 * text lines in a fixed order. Encrypt and Decrypt add and remove the same keyed integer offsets.
 * Clone and the equality operators copy or compare the coefficients. ParaPolyFitOne evaluates the
 * quadratic, and its Forward and Backward share one formula, so the caller decides the direction.
 */
namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 拟合多项式参数
    /// </summary>
    public struct ParaPolyFit
    {

        /// <summary>
        /// 拟合南北参数
        /// </summary>
        public ParaPolyFitOne N;

        /// <summary>
        /// 拟合东西参数
        /// </summary>
        public ParaPolyFitOne E;

        /// <summary>
        /// 是否加密
        /// </summary>
        public int IsEncrypted;

        /// <summary>
        /// 加密密码
        /// </summary>
        public double EncryptionPWD;

        /// <summary>
        /// 以文本文件写入读取数据
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="rw"></param>
        /// <param name="bStore">是否存储，否为返回</param>
        public void DataTextOut(System.IO.StreamWriter sw, System.IO.StreamReader rw, bool bStore)
        {
            // The order is N then E, each as OriRso, OriCsni, R and A1 to A5, and the read branch
            // must follow it. IsEncrypted and EncryptionPWD are not stored, and values are written
            // in whatever state they hold, offset or not.
            if (bStore)
            {
                // ToString here and double.Parse below both use the current culture, so a file
                // should be read under the culture that wrote it.
                sw.WriteLine(N.OriRso.ToString());
                sw.WriteLine(N.OriCsni.ToString());
                sw.WriteLine(N.R.ToString());
                sw.WriteLine(N.A1.ToString());
                sw.WriteLine(N.A2.ToString());
                sw.WriteLine(N.A3.ToString());
                sw.WriteLine(N.A4.ToString());
                sw.WriteLine(N.A5.ToString());

                // ---
                sw.WriteLine(E.OriRso.ToString());
                sw.WriteLine(E.OriCsni.ToString());
                sw.WriteLine(E.R.ToString());
                sw.WriteLine(E.A1.ToString());
                sw.WriteLine(E.A2.ToString());
                sw.WriteLine(E.A3.ToString());
                sw.WriteLine(E.A4.ToString());
                sw.WriteLine(E.A5.ToString());
            }
            else
            {
                string temp;
                // At end of stream ReadLine returns null and double.Parse throws, leaving the
                // fields read so far already changed.
                temp = rw.ReadLine();
                N.OriRso = double.Parse(temp);
                temp = rw.ReadLine();
                N.OriCsni = double.Parse(temp);
                temp = rw.ReadLine();
                N.R = double.Parse(temp);
                temp = rw.ReadLine();
                N.A1 = double.Parse(temp);
                temp = rw.ReadLine();
                N.A2 = double.Parse(temp);
                temp = rw.ReadLine();
                N.A3 = double.Parse(temp);
                temp = rw.ReadLine();
                N.A4 = double.Parse(temp);
                temp = rw.ReadLine();
                N.A5 = double.Parse(temp);

                // ---
                temp = rw.ReadLine();
                E.OriRso = double.Parse(temp);
                temp = rw.ReadLine();
                E.OriCsni = double.Parse(temp);
                temp = rw.ReadLine();
                E.R = double.Parse(temp);
                temp = rw.ReadLine();
                E.A1 = double.Parse(temp);
                temp = rw.ReadLine();
                E.A2 = double.Parse(temp);
                temp = rw.ReadLine();
                E.A3 = double.Parse(temp);
                temp = rw.ReadLine();
                E.A4 = double.Parse(temp);
                temp = rw.ReadLine();
                E.A5 = double.Parse(temp);
            }
        }

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="pwd"></param>
        public void Encrypt(double pwd)
        {
            // Setting rand.r first makes the eight draws follow from pwd; Decrypt resets it the
            // same way so that its offsets match. The +11 differs from ParaPolyRegression's +10,
            // so one pwd seeds the two types differently.
            rand.r = pwd + 11;
            int temp0 = rand.NextInt(100);
            int temp1 = rand.NextInt(100);
            int temp2 = rand.NextInt(100);
            int temp3 = rand.NextInt(100);
            int temp4 = rand.NextInt(100);
            int temp5 = rand.NextInt(100);
            int temp6 = rand.NextInt(100);
            int temp7 = rand.NextInt(100);

            // The k-th offset goes to the k-th field of both N and E; the IsEncrypted field is not
            // changed here.
            N.OriRso += temp0;
            N.OriCsni += temp1;
            N.R += temp2;
            N.A1 += temp3;
            N.A2 += temp4;
            N.A3 += temp5;
            N.A4 += temp6;
            N.A5 += temp7;

            E.OriRso += temp0;
            E.OriCsni += temp1;
            E.R += temp2;
            E.A1 += temp3;
            E.A2 += temp4;
            E.A3 += temp5;
            E.A4 += temp6;
            E.A5 += temp7;
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="pwd"></param>
        public void Decrypt(double pwd)
        {
            // Must use Encrypt's pwd. Adding and then subtracting an integer can alter the low
            // bits of a double, so a round trip is exact only when no rounding occurs.
            rand.r = pwd + 11;
            int temp0 = rand.NextInt(100);
            int temp1 = rand.NextInt(100);
            int temp2 = rand.NextInt(100);
            int temp3 = rand.NextInt(100);
            int temp4 = rand.NextInt(100);
            int temp5 = rand.NextInt(100);
            int temp6 = rand.NextInt(100);
            int temp7 = rand.NextInt(100);

            N.OriRso -= temp0;
            N.OriCsni -= temp1;
            N.R -= temp2;
            N.A1 -= temp3;
            N.A2 -= temp4;
            N.A3 -= temp5;
            N.A4 -= temp6;
            N.A5 -= temp7;

            E.OriRso -= temp0;
            E.OriCsni -= temp1;
            E.R -= temp2;
            E.A1 -= temp3;
            E.A2 -= temp4;
            E.A3 -= temp5;
            E.A4 -= temp6;
            E.A5 -= temp7;
        }
        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public ParaPolyFit Clone()
        {
            // Every field is a value type, so this matches a plain assignment copy.
            ParaPolyFit para = new ParaPolyFit();
            para.N.OriCsni = N.OriCsni;
            para.N.OriRso = N.OriRso;
            para.N.R = N.R;
            para.N.A1 = N.A1;
            para.N.A2 = N.A2;
            para.N.A3 = N.A3;
            para.N.A4 = N.A4;
            para.N.A5 = N.A5;
            para.E.OriCsni = E.OriCsni;
            para.E.OriRso = E.OriRso;
            para.E.R = E.R;
            para.E.A1 = E.A1;
            para.E.A2 = E.A2;
            para.E.A3 = E.A3;
            para.E.A4 = E.A4;
            para.E.A5 = E.A5;
            para.EncryptionPWD = EncryptionPWD;
            para.IsEncrypted = IsEncrypted;
            return para;
        }

        /// <summary>
        /// 相同
        /// </summary>
        /// <param name="par1"></param>
        /// <param name="par2"></param>
        /// <returns></returns>
        public static bool operator ==(ParaPolyFit par1, ParaPolyFit par2)
        {
            // Exact double comparison. IsEncrypted and EncryptionPWD are not
            // compared, so values that differ only there count as equal.
            return ((par1.N.OriCsni == par2.N.OriCsni) && (par1.N.OriRso == par2.N.OriRso) && (par1.N.R == par2.N.R) && (par1.N.A1 == par2.N.A1) && (par1.N.A2 == par2.N.A2) && (par1.N.A3 == par2.N.A3) && (par1.N.A4 == par2.N.A4) && (par1.N.A5 == par2.N.A5) && (par1.E.OriCsni == par2.E.OriCsni) && (par1.E.OriRso == par2.E.OriRso) && (par1.E.R == par2.E.R) && (par1.E.A1 == par2.E.A1) && (par1.E.A2 == par2.E.A2) && (par1.E.A3 == par2.E.A3) && (par1.E.A4 == par2.E.A4) && (par1.E.A5 == par2.E.A5) );
        }

        /// <summary>
        /// 不同
        /// </summary>
        /// <param name="par1"></param>
        /// <param name="par2"></param>
        /// <returns></returns>
        public static bool operator !=(ParaPolyFit par1, ParaPolyFit par2)
        {
            // The field-by-field negation of ==, and it also ignores IsEncrypted and
            // EncryptionPWD. A NaN field makes a value unequal to itself.
            return ((par1.N.OriCsni != par2.N.OriCsni) || (par1.N.OriRso != par2.N.OriRso) || (par1.N.R != par2.N.R) || (par1.N.A1 != par2.N.A1) || (par1.N.A2 != par2.N.A2) || (par1.N.A3 != par2.N.A3) || (par1.N.A4 != par2.N.A4) || (par1.N.A5 != par2.N.A5) || (par1.E.OriCsni != par2.E.OriCsni) || (par1.E.OriRso != par2.E.OriRso) || (par1.E.R != par2.E.R) || (par1.E.A1 != par2.E.A1) || (par1.E.A2 != par2.E.A2) || (par1.E.A3 != par2.E.A3) || (par1.E.A4 != par2.E.A4) || (par1.E.A5 != par2.E.A5));
        }
    }

    /// <summary>
    /// 拟合多项式参数
    /// </summary>
    public struct ParaPolyFitOne
    {
        /// <summary>
        /// 平射原点的map坐标
        /// </summary>
        public double OriRso;

        /// <summary>
        ///  椭球上的中央子午线的投影长度
        /// </summary>
        public double OriCsni;

        /// <summary>
        /// 多项式系数-(1)
        /// </summary>
        public double R;

        /// <summary>
        /// 多项式系数-(n)
        /// </summary>
        public double A1;

        /// <summary>
        /// 多项式系数-(e)
        /// </summary>
        public double A2;

        /// <summary>
        /// 多项式系数-(n*e)
        /// </summary>
        public double A3;

        /// <summary>
        /// 多项式系数-(n*n)
        /// </summary>
        public double A4;

        /// <summary>
        /// 多项式系数-(e*e)
        /// </summary>
        public double A5;

        /// <summary>
        /// 正向多项式计算
        /// </summary>
        /// <param name="N"></param>
        /// <param name="E"></param>
        /// <returns></returns>
        public double Forward(double N, double E)
        {
            // R + A1·x + A2·y + A3·x·y + A4·x² + A5·y²; for R = 1, A1 = 2, the other coefficients
            // 0 and x = 0.5, the result is 2. The fit transformation passes arguments already
            // divided by 10000.
            double x = N;
            double y = E;
            double Result = R + x * A1 + y * A2 + x * y * A3 + x * x * A4 + y * y * A5;
            return Result;
        }

        /// <summary>
        /// 反向多项式计算
        /// </summary>
        /// <param name="N"></param>
        /// <param name="E"></param>
        /// <returns></returns>
        public double Backward(double N, double E)
        {
            // Same polynomial as Forward; the direction comes from how CalPolyFitBackward adds the
            // value, not from the coefficients.
            double x = N;
            double y = E;
            double Result = R + x * A1 + y * A2 + x * y * A3 + x * x * A4 + y * y * A5;
            return Result;
        }
    }
}

/*
 * Holds the parameter sets used by the coordinate transformation models. These are a planar
 * four-parameter set, two direction and height-anomaly correction sets, a seven-parameter set, a
 * six-coefficient local correction set, a 3D point struct and a temporary holder for an array.
 * Each ICustomClass type persists its doubles through DataTextOut, one value per line in a fixed
 * order, and builds labelled text through GetString, taking some labels from Resources. Clone
 * copies the numeric fields into a new instance, and the overloaded == and != compare those fields
 * exactly. The seven-parameter and local correction sets also have Encrypt/Decrypt pairs that
 * reseed rand from a password and must draw values in the same order to undo each other.
 */
using System;
using System.IO;
using System.Windows.Forms;
using TerraSoftLib;
using QUADATIA.CoordLib.Properties;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 实现商用平面坐标转换所用的四参数模型
    /// </summary>
    public class QUADATIAFreeFourPar : ICustomClass
    {
        /// <summary>
        /// Translation along X, exposed as DX. It is the first value written and read by
        /// DataTextOut.
        /// </summary>
        private double m_dX;
        /// <summary>
        /// Each instance starts with its own empty PropertyList. DataTextOut does not store it,
        /// Clone does not copy it, and == does not compare it.
        /// </summary>
        private PropertyList m_publicProperty = new PropertyList();
        private double m_dY;
        /// <summary>
        /// Rotation value. It is read and written raw through T, and as text through szT via the
        /// Coord helpers. Both paths change this one field.
        /// </summary>
        private double m_dT;
        /// <summary>
        /// Scale value, exposed as K. It is printed under the txtScale label.
        /// </summary>
        private double m_dK;
        /// <summary>
        /// Origin values X0 and Y0. GetString prints them before the shifts, but DataTextOut stores
        /// them last.
        /// </summary>
        private double m_dX0;
        private double m_dY0;

        #region 接口方法

        public PropertyList PublicProperties
        {
            get { return m_publicProperty; }
            set { m_publicProperty = value; }
        }

        /// <summary>
        /// Handles both directions in one routine. With bStore true it writes only to sw, and with
        /// false it reads only from rw, so the stream that is not used is never touched. The order
        /// is X, Y, T, K, X0, Y0, and reading must follow it exactly. If nVersion is below 1,
        /// nothing is written or read. ToString and double.Parse both use the current culture, so a
        /// file must be read under a culture with the same decimal separator it was written with.
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            string szReadText;
            if (bStore)
            {
                if (nVersion >= 1)
                {
                    sw.WriteLine(m_dX.ToString());
                    sw.WriteLine(m_dY.ToString());
                    sw.WriteLine(m_dT.ToString());
                    sw.WriteLine(m_dK.ToString());
                    sw.WriteLine(m_dX0.ToString());
                    sw.WriteLine(m_dY0.ToString());
                }
            }
            else
            {
                if (nVersion >= 1)
                {
                    // At end of stream ReadLine returns null and double.Parse throws
                    // ArgumentNullException, while a non-numeric line throws FormatException. In
                    // either case, fields read before the failure keep their new values.
                    szReadText = rw.ReadLine();
                    m_dX = double.Parse(szReadText);
                    szReadText = rw.ReadLine();
                    m_dY = double.Parse(szReadText);
                    szReadText = rw.ReadLine();
                    m_dT = double.Parse(szReadText);
                    szReadText = rw.ReadLine();
                    m_dK = double.Parse(szReadText);
                    szReadText = rw.ReadLine();
                    m_dX0 = double.Parse(szReadText);
                    szReadText = rw.ReadLine();
                    m_dY0 = double.Parse(szReadText);
                }
            }
        }

        /// <summary>
        /// Prints the origin first, then the shifts, rotation and scale. Each label comes from
        /// Resources and is followed directly by the value and CRLF. A missing resource key gives
        /// null, which concatenates as empty text.
        /// </summary>
        public string GetString()
        {
            string str = "";
            str = str + Resources.txtX0 + m_dX0.ToString() + "\r\n";
            str = str + Resources.txtY0 + m_dY0.ToString() + "\r\n";
            str = str + Resources.txtDX + m_dX.ToString() + "\r\n";
            str = str + Resources.txtDY + m_dY.ToString() + "\r\n";
            str = str + Resources.txtRoatation + m_dT.ToString() + "\r\n";
            str = str + Resources.txtScale + m_dK.ToString() + "\r\n";
            return str;
        }

        #endregion

        #region 属性

        /// <summary>
        /// 获取或设置X坐标轴平移
        /// </summary>
        public double DX
        {
            get { return m_dX; }
            set { m_dX = value; }
        }

        /// <summary>
        /// 获取或设置Y坐标轴平移
        /// </summary>
        public double DY
        {
            get { return m_dY; }
            set { m_dY = value; }
        }

        /// <summary>
        /// 获取或设置坐标轴旋转
        /// </summary>
        public double T
        {
            get { return m_dT; }
            set { m_dT = value; }
        }

        /// <summary>
        /// Text form of the rotation. The getter formats m_dT through Coord.Radian2DMS, and the
        /// setter parses through Coord.DMSParser with the same first argument 3.
        /// </summary>
        public string szT
        {
            get { return Coord.Radian2DMS(3, m_dT, false, true); }
            set { m_dT = Coord.DMSParser(3, value); }
        }

        /// <summary>
        /// 获取或设置尺度比
        /// </summary>
        public double K
        {
            get { return m_dK; }
            set { m_dK = value; }
        }

        /// <summary>
        /// 获取或设置中央子午线横坐标自然值
        /// </summary>
        public double X0
        {
            get { return m_dX0; }
            set { m_dX0 = value; }
        }

        /// <summary>
        /// 获取或设置中央子午线纵坐标自然值
        /// </summary>
        public double Y0
        {
            get { return m_dY0; }
            set { m_dY0 = value; }
        }

        /// <summary>
        /// 复制本对象
        /// </summary>
        /// <returns></returns>
        public QUADATIAFreeFourPar Clone()
        {
            // The copy gets the six numbers but a fresh, empty PropertyList from the field
            // initializer.
            QUADATIAFreeFourPar par = new QUADATIAFreeFourPar();
            par.m_dX = m_dX;
            par.m_dY = m_dY;
            par.m_dK = m_dK;
            par.m_dT = m_dT;
            par.m_dX0 = m_dX0;
            par.m_dY0 = m_dY0;
            return par;
        }

        /// <summary>
        /// 重载相等号确定两个参数相等
        /// </summary>
        /// <param name="par1">第一个参数</param>
        /// <param name="par2">第二个参数</param>
        /// <returns>两个参数是否相等</returns>
        public static bool operator ==(QUADATIAFreeFourPar par1, QUADATIAFreeFourPar par2)
        {
            // Compares doubles exactly, so values that differ only by rounding are unequal, and
            // NaN in any field makes the result false. A null operand throws, because fields are
            // read directly; this includes par == null.
            return par1.m_dX == par2.m_dX && par1.m_dY == par2.m_dY && par1.m_dK == par2.m_dK && par1.m_dT == par2.m_dT &&
                   par1.m_dX0 == par2.m_dX0 && par1.m_dY0 == par2.m_dY0;
        }

        /// <summary>
        /// 重载不等号确定两个参数不相等
        /// </summary>
        /// <param name="par1">第一个参数</param>
        /// <param name="par2">第二个参数</param>
        /// <returns>两个参数不相等</returns>
        public static bool operator !=(QUADATIAFreeFourPar par1, QUADATIAFreeFourPar par2)
        {
            // Exact negation of ==, field by field. It also throws on a null operand.
            return par1.m_dX != par2.m_dX || par1.m_dY != par2.m_dY || par1.m_dK != par2.m_dK || par1.m_dT != par2.m_dT ||
                   par1.m_dX0 != par2.m_dX0 || par1.m_dY0 != par2.m_dY0;
        }

        #endregion
    }

    /// <summary>
    /// 方向和高程异常改正模型
    /// </summary>
    public class QUADATIAFreeHFixPar : ICustomClass
    {
        /// <summary>
        /// Not persisted, cloned or compared, like the property list in the other parameter
        /// classes.
        /// </summary>
        private PropertyList m_publicProperty = new PropertyList();

        #region 接口方法

        public PropertyList PublicProperties
        {
            get { return m_publicProperty; }
            set { m_publicProperty = value; }
        }

        /// <summary>
        /// Stores or loads five values in the order H0, Kb, Kl, B0, L0. Read order must match write
        /// order. Nothing happens for nVersion below 1.
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            string szReadText;
            if (bStore)
            {
                if (nVersion >= 1)
                {
                    sw.WriteLine(m_dH0.ToString());
                    sw.WriteLine(m_dKb.ToString());
                    sw.WriteLine(m_dKl.ToString());
                    sw.WriteLine(m_dDB0.ToString());
                    sw.WriteLine(m_dDL0.ToString());
                }
            }
            else
            {
                if (nVersion >= 1)
                {
                    // Each ReadLine must yield a parseable double. A short file throws at the
                    // first missing line, leaving the earlier fields updated.
                    szReadText = rw.ReadLine();
                    m_dH0 = double.Parse(szReadText);
                    szReadText = rw.ReadLine();
                    m_dKb = double.Parse(szReadText);
                    szReadText = rw.ReadLine();
                    m_dKl = double.Parse(szReadText);
                    szReadText = rw.ReadLine();
                    m_dDB0 = double.Parse(szReadText);
                    szReadText = rw.ReadLine();
                    m_dDL0 = double.Parse(szReadText);
                }
            }
        }

        /// <summary>
        /// Labels H0, Kb and Kl are literal text, while B0 and L0 use localized labels. Values are
        /// printed raw, not through szB0/szL0.
        /// </summary>
        public string GetString()
        {
            string str = "";
            str = str + "H0" + m_dH0.ToString() + "\r\n";
            str = str + "Kb:" + m_dKb.ToString() + "\r\n";
            str = str + "Kl:" + m_dKl.ToString() + "\r\n";
            str = str + Resources.txtLatitude + m_dDB0.ToString() + "\r\n";
            str = str + Resources.txtLongitude + m_dDL0.ToString() + "\r\n";
            return str;
        }

        #endregion

        /// <summary>
        /// Sets all five values to zero, which is what the fields would hold anyway, so a new
        /// instance stores and prints five zeros.
        /// </summary>
        public QUADATIAFreeHFixPar()
        {
            m_dH0 = 0;
            m_dKb = 0;
            m_dKl = 0;
            m_dDB0 = 0;
            m_dDL0 = 0;
        }

        #region 属性

        /// <summary>
        /// Backing fields for H0, Kb, Kl, B0 and L0. B0 and L0 are also reachable as text through
        /// szB0 and szL0.
        /// </summary>
        private double m_dH0;
        private double m_dKb;
        private double m_dKl;
        private double m_dDB0;
        private double m_dDL0;

        /// <summary>
        /// 获取或设置参考椭球体与地面的平均高差
        /// </summary>
        public double H0
        {
            get { return m_dH0; }
            set { m_dH0 = value; }
        }

        /// <summary>
        /// 获取或设置纬圈曲率半径方差与归化纬度的比值
        /// </summary>
        public double Kb
        {
            get { return m_dKb; }
            set { m_dKb = value; }
        }

        /// <summary>
        /// 获取或设置法截弧曲率半径方差与大地经度的比值
        /// </summary>
        public double Kl
        {
            get { return m_dKl; }
            set { m_dKl = value; }
        }

        /// <summary>
        /// 获取或设置中央子午线上归化纬度
        /// </summary>
        public double B0
        {
            get { return m_dDB0; }
            set { m_dDB0 = value; }
        }

        /// <summary>
        /// Text form of B0 through Coord.RadianStrOut and Coord.GetRadian with argument 3 and flag
        /// true. szL0 makes the same calls with flag false, which is the only difference between
        /// them.
        /// </summary>
        public string szB0
        {
            get { return Coord.RadianStrOut(3, m_dDB0, true); }
            set { m_dDB0 = Coord.GetRadian(3, value, true); }
        }

        /// <summary>
        /// 获取或设置中央子午线上的大地经度
        /// </summary>
        public double L0
        {
            get { return m_dDL0; }
            set { m_dDL0 = value; }
        }

        public string szL0
        {
            // Same helpers as szB0 but with flag false. Setting szL0 overwrites the same field as
            // L0.
            get { return Coord.RadianStrOut(3, m_dDL0, false); }
            set { m_dDL0 = Coord.GetRadian(3, value, false); }
        }

        #endregion

        /// <summary>
        /// 克隆本对象
        /// </summary>
        /// <returns></returns>
        public QUADATIAFreeHFixPar Clone()
        {
            // Copies all five values. The new instance has its own empty PropertyList.
            QUADATIAFreeHFixPar par = new QUADATIAFreeHFixPar();
            par.m_dDB0 = m_dDB0;
            par.m_dDL0 = m_dDL0;
            par.m_dKb = m_dKb;
            par.m_dKl = m_dKl;
            par.m_dH0 = m_dH0;
            return par;
        }

        /// <summary>
        /// 重载等号
        /// </summary>
        /// <param name="par1"></param>
        /// <param name="par2"></param>
        /// <returns></returns>
        public static bool operator ==(QUADATIAFreeHFixPar par1, QUADATIAFreeHFixPar par2)
        {
            // Exact comparison of all five doubles. A null operand throws.
            return par1.m_dDB0 == par2.m_dDB0 && par1.m_dDL0 == par2.m_dDL0 && par1.m_dKb == par2.m_dKb &&
                   par1.m_dKl == par2.m_dKl && par1.m_dH0 == par2.m_dH0;
        }

        /// <summary>
        /// 重载不等号
        /// </summary>
        /// <param name="par1"></param>
        /// <param name="par2"></param>
        /// <returns></returns>
        public static bool operator !=(QUADATIAFreeHFixPar par1, QUADATIAFreeHFixPar par2)
        {
            // Logical negation of ==. It throws on a null operand.
            return par1.m_dDB0 != par2.m_dDB0 || par1.m_dDL0 != par2.m_dDL0 || par1.m_dKb != par2.m_dKb ||
                   par1.m_dKl != par2.m_dKl || par1.m_dH0 != par2.m_dH0;
        }
    }

    /// <summary>
    /// 7参数数学模型
    /// </summary>
    public class QUADATIASevenPar : ICustomClass
    {
        //目标坐标系相对于原始坐标系的平移参数（Unit：米）
        private double m_dX;
        /// <summary>
        /// Translation parameters, in metres according to the field comment above.
        /// </summary>
        private double m_dY;
        private double m_dZ;
        //目标坐标系相对于原始坐标系的旋转参数（Unit：弧度）
        private double m_dRX;
        /// <summary>
        /// Rotations are held in radians. DataTextOut and GetString go through the sW* properties,
        /// which work in arc seconds.
        /// </summary>
        private double m_dRY;
        private double m_dRZ;
        //目标坐标系相对于原始坐标系的尺度参数
        private double m_dK;

        //公有属性
        private PropertyList m_publicProperty = new PropertyList();

        /// <summary>
        /// IsEncrypted and EncryptionPWD are public fields. Encrypt and Decrypt neither read nor
        /// set them, DataTextOut does not store them and == does not compare them, but Clone copies
        /// them. The caller must keep them in step with the actual state of the numbers.
        /// </summary>
        public int IsEncrypted = 0;
        public double EncryptionPWD = 0;

        /// <summary>
        /// 接口方法
        /// </summary>
        public PropertyList PublicProperties
        {
            get { return m_publicProperty; }
            set { m_publicProperty = value; }
        }

        /// <summary>
        /// Writes seven lines: DX, DY, DZ, the three rotations in arc seconds, then K. Nothing is
        /// written or read for nVersion below 1.
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            if (bStore)
            {
                if (nVersion >= 1)
                {
                    sw.WriteLine(m_dX.ToString());
                    sw.WriteLine(m_dY.ToString());
                    sw.WriteLine(m_dZ.ToString());
                    // Rotations are written through sWX/sWY/sWZ, so the file holds arc seconds,
                    // not the radians kept in memory.
                    sw.WriteLine(sWX.ToString());
                    sw.WriteLine(sWY.ToString());
                    sw.WriteLine(sWZ.ToString());
                    sw.WriteLine(m_dK.ToString());
                }
            }
            else
            {
                if (nVersion >= 1)
                {
                    string szReadText = rw.ReadLine();
                    m_dX = double.Parse(szReadText);
                    szReadText = rw.ReadLine();
                    m_dY = double.Parse(szReadText);
                    szReadText = rw.ReadLine();
                    m_dZ = double.Parse(szReadText);
                    szReadText = rw.ReadLine();
                    // Reading through the sWX setter converts back to radians. For example, a
                    // stored 1.5 becomes 1.5·π/648000 ≈ 7.272e-6 rad.
                    sWX = double.Parse(szReadText);
                    szReadText = rw.ReadLine();
                    sWY = double.Parse(szReadText);
                    szReadText = rw.ReadLine();
                    sWZ = double.Parse(szReadText);
                    szReadText = rw.ReadLine();
                    m_dK = double.Parse(szReadText);
                }
            }
        }

        /// <summary>
        /// Prints seven labelled lines in the same order as the stored data, with rotations in arc
        /// seconds.
        /// </summary>
        public string GetString()
        {
            var str = "";
            var str1 = Resources.txtDX;
            var str2 = Resources.txtDY;
            var str3 = Resources.txtDZ;
            var str4 = Resources.txtRX;
            var str5 = Resources.txtRY;
            var str6 = Resources.txtRZ;
            var str7 = Resources.txtScale;
            // Each localized label goes through Coord.myPadLeft with width 60 before the value is
            // appended.
            str = str + Coord.myPadLeft(str1, 60) + m_dX.ToString() + "\r\n";
            str = str + Coord.myPadLeft(str2, 60) + m_dY.ToString() + "\r\n";
            str = str + Coord.myPadLeft(str3, 60) + m_dZ.ToString() + "\r\n";
            str = str + Coord.myPadLeft(str4, 60) + sWX.ToString() + "\r\n";
            str = str + Coord.myPadLeft(str5, 60) + sWY.ToString() + "\r\n";
            str = str + Coord.myPadLeft(str6, 60) + sWZ.ToString() + "\r\n";
            str = str + Coord.myPadLeft(str7, 60) + m_dK + "\r\n";

            return str;
        }

        /// <summary>
        /// Sets rand.r to pwd + 7, then draws seven values. The first three, drawn with bound
        /// 10000000, are added to the translations. The next four, drawn with bound 100, divide the
        /// three rotations and the scale. Decrypt must repeat exactly this seeding and draw order
        /// to undo the changes.
        /// </summary>
        public void Encrypt(double pwd)
        {
            rand.r = pwd + 7;
            double tempx = rand.NextInt(10000000);
            double tempy = rand.NextInt(10000000);
            double tempz = rand.NextInt(10000000);

            // Draw order matters: a, b, c and k are used for WX, WY, WZ and K. Reordering these
            // draws here without doing the same in Decrypt breaks the round trip.
            double tempa = rand.NextInt(100);
            double tempb = rand.NextInt(100);
            double tempc = rand.NextInt(100);
            double tempk = rand.NextInt(100);

            DX += tempx;
            DY += tempy;
            DZ += tempz;

            // Rotations are divided in radians through WX/WY/WZ, not in arc seconds.
            WX /= tempa;
            WY /= tempb;
            WZ /= tempc;
            K /= tempk;
        }

        /// <summary>
        /// Uses the same seed offset 7 and the same draw sequence as Encrypt, then subtracts the
        /// translation offsets and multiplies the rotations and scale back. Dividing and then
        /// multiplying doubles can change the last bits, so exact == against a copy taken before
        /// Encrypt may report inequality.
        /// </summary>
        public void Decrypt(double pwd)
        {
            rand.r = pwd + 7;
            double tempx = rand.NextInt(10000000);
            double tempy = rand.NextInt(10000000);
            double tempz = rand.NextInt(10000000);

            double tempa = rand.NextInt(100);
            double tempb = rand.NextInt(100);
            double tempc = rand.NextInt(100);
            double tempk = rand.NextInt(100);

            DX -= tempx;
            DY -= tempy;
            DZ -= tempz;

            WX *= tempa;
            WY *= tempb;
            WZ *= tempc;
            K *= tempk;
        }

        /// <summary>
        /// 重载负号得到反转换所用参数
        /// </summary>
        /// <param name="par"></param>
        /// <returns></returns>
        public static QUADATIASevenPar operator -(QUADATIASevenPar par)
        {
            // Builds a new set with each of the seven values negated, including K. For example, DX
            // 100 and K 2e-6 become -100 and -2e-6. The encryption fields of the result stay at 0.
            QUADATIASevenPar tempPar = new QUADATIASevenPar();
            tempPar.m_dX = -par.m_dX;
            tempPar.m_dY = -par.m_dY;
            tempPar.m_dZ = -par.m_dZ;
            tempPar.m_dRX = -par.m_dRX;
            tempPar.m_dRY = -par.m_dRY;
            tempPar.m_dRZ = -par.m_dRZ;
            tempPar.m_dK = -par.m_dK;
            return tempPar;
        }

        #region 属性

        /// <summary>
        /// x方向坐标平移量（Unit：米）
        /// </summary>
        public double DX
        {
            get { return m_dX; }
            set { m_dX = value; }
        }

        /// <summary>
        /// y方向坐标平移量（Unit：米）
        /// </summary>
        public double DY
        {
            get { return m_dY; }
            set { m_dY = value; }
        }

        /// <summary>
        /// z方向坐标平移量（Unit：米）
        /// </summary>
        public double DZ
        {
            get { return m_dZ; }
            set { m_dZ = value; }
        }

        /// <summary>
        /// x方向的坐标旋转量（Unit：弧度）
        /// </summary>
        public double WX
        {
            get { return m_dRX; }
            set { m_dRX = value; }
        }

        /// <summary>
        /// x方向的坐标旋转量（Unit：角秒）
        /// </summary>
        public double sWX
        {
            // 180·3600 = 648000 arc seconds correspond to π radians. The getter multiplies by
            // 180·3600/π and the setter multiplies by π/648000, so the two are inverse
            // conversions. For example, 1 arc second ≈ 4.848e-6 rad.
            get { return m_dRX*180*3600/Math.PI; }
            set { m_dRX = value*Math.PI/648000.0; }
        }

        /// <summary>
        /// y方向的坐标旋转量（Unit：弧度）
        /// </summary>
        public double WY
        {
            get { return m_dRY; }
            set { m_dRY = value; }
        }

        /// <summary>
        /// y方向的坐标旋转量（Unit：角秒）
        /// </summary>
        public double sWY
        {
            // Same arc-second conversion as sWX, applied to the Y rotation.
            get { return m_dRY*180*3600/Math.PI; }
            set { m_dRY = value*Math.PI/648000.0; }
        }

        /// <summary>
        /// z方向的坐标旋转量（Unit：弧度）
        /// </summary>
        public double WZ
        {
            get { return m_dRZ; }
            set { m_dRZ = value; }
        }

        /// <summary>
        /// z方向的坐标旋转量（Unit：角秒）
        /// </summary>
        public double sWZ
        {
            // Same arc-second conversion, applied to the Z rotation.
            get { return m_dRZ*180*3600/Math.PI; }
            set { m_dRZ = value*Math.PI/648000.0; }
        }

        public double K
        {
            get { return m_dK; }
            set { m_dK = value; }
        }

        /// <summary>
        /// 重载相等号确定两个参数相等
        /// </summary>
        /// <param name="par1">第一个参数</param>
        /// <param name="par2">第二个参数</param>
        /// <returns>两个参数是否相等</returns>
        public static bool operator ==(QUADATIASevenPar par1, QUADATIASevenPar par2)
        {
            // Compares translations, scale and the radian rotations exactly. The encryption fields
            // are ignored, and a null operand throws.
            return par1.m_dX == par2.m_dX && par1.m_dY == par2.m_dY && par1.m_dZ == par2.m_dZ && par1.m_dK == par2.m_dK &&
                   par1.m_dRX == par2.m_dRX && par1.m_dRY == par2.m_dRY && par1.m_dRZ == par2.m_dRZ;
        }

        /// <summary>
        /// 克隆本对象
        /// </summary>
        /// <returns></returns>
        public QUADATIASevenPar Clone()
        {
            // Unlike ==, the copy carries over EncryptionPWD and IsEncrypted as well as the seven
            // numbers.
            QUADATIASevenPar par = new QUADATIASevenPar();
            par.m_dX = m_dX;
            par.m_dY = m_dY;
            par.m_dZ = m_dZ;
            par.m_dK = m_dK;

            par.m_dRX = m_dRX;
            par.m_dRY = m_dRY;
            par.m_dRZ = m_dRZ;
            par.EncryptionPWD = EncryptionPWD;
            par.IsEncrypted = IsEncrypted;
            return par;
        }

        /// <summary>
        /// 重载不等号确定两个参数不相等
        /// </summary>
        /// <param name="par1">第一个参数</param>
        /// <param name="par2">第二个参数</param>
        /// <returns>两个参数不相等</returns>
        public static bool operator !=(QUADATIASevenPar par1, QUADATIASevenPar par2)
        {
            // Exact negation of ==. It throws on a null operand.
            return par1.m_dX != par2.m_dX || par1.m_dY != par2.m_dY || par1.m_dZ != par2.m_dZ || par1.m_dK != par2.m_dK ||
                   par1.m_dRX != par2.m_dRX || par1.m_dRY != par2.m_dRY || par1.m_dRZ != par2.m_dRZ;
        }

        #endregion
    }

    /// <summary>
    /// 三维坐标点
    /// </summary>
    public struct ZHDPT
    {
        /// <summary>
        /// Value type: assignment copies all three coordinates, and default(ZHDPT) has X, Y and Z
        /// equal to zero.
        /// </summary>
        private double m_dX;
        private double m_dY;
        private double m_dZ;

        public double X
        {
            get { return m_dX; }
            set { m_dX = value; }
        }

        public double Y
        {
            get { return m_dY; }
            set { m_dY = value; }
        }

        public double Z
        {
            get { return m_dZ; }
            set { m_dZ = value; }
        }
    }

    /// <summary>
    /// 投影面下的局部差异改正模型
    /// </summary>
    public class ZHDHFixPar : ICustomClass
    {
        /// <summary>
        /// Six coefficients A–F. Encrypt and Decrypt shift A by an additive offset and scale B–F by
        /// dividing and multiplying.
        /// </summary>
        private double m_A;
        private double m_B;
        private double m_C;
        private double m_D;
        private double m_E;
        private double m_F;

        //公有属性
        private PropertyList m_publicProperty = new PropertyList();

        /// <summary>
        /// As in the seven-parameter set, these fields are copied by Clone, ignored by ==, and not
        /// stored by DataTextOut.
        /// </summary>
        public int IsEncrypted = 0;
        public double EncryptionPWD = 0;

        /// <summary>
        /// 接口方法
        /// </summary>
        public PropertyList PublicProperties
        {
            get { return m_publicProperty; }
            set { m_publicProperty = value; }
        }

        /// <summary>
        /// Stores or loads the six coefficients in the order A–F, one per line. Nothing happens for
        /// nVersion below 1.
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            string szReadText;
            if (bStore)
            {
                if (nVersion >= 1)
                {
                    sw.WriteLine(m_A.ToString());
                    sw.WriteLine(m_B.ToString());
                    sw.WriteLine(m_C.ToString());
                    sw.WriteLine(m_D.ToString());
                    sw.WriteLine(m_E.ToString());
                    sw.WriteLine(m_F.ToString());
                }
            }
            else
            {
                if (nVersion >= 1)
                {
                    // A missing or non-numeric line throws during parsing, and the fields read
                    // before it keep their new values.
                    szReadText = rw.ReadLine();
                    m_A = double.Parse(szReadText);
                    szReadText = rw.ReadLine();
                    m_B = double.Parse(szReadText);
                    szReadText = rw.ReadLine();
                    m_C = double.Parse(szReadText);
                    szReadText = rw.ReadLine();
                    m_D = double.Parse(szReadText);
                    szReadText = rw.ReadLine();
                    m_E = double.Parse(szReadText);
                    szReadText = rw.ReadLine();
                    m_F = double.Parse(szReadText);
                }
            }
        }

        /// <summary>
        /// Seeds with pwd + 6, compared with pwd + 7 in the seven-parameter set. It then draws one
        /// value with bound 10000000, which is added to A, and five values with bound 100, which
        /// divide B–F in order.
        /// </summary>
        public void Encrypt(double pwd)
        {
            rand.r = pwd + 6;
            double tempA = rand.NextInt(10000000);
            double tempB = rand.NextInt(100);
            double tempC = rand.NextInt(100);
            double tempD = rand.NextInt(100);
            double tempE = rand.NextInt(100);
            double tempF = rand.NextInt(100);

            A += tempA;
            B /= tempB;
            C /= tempC;
            D /= tempD;
            E /= tempE;
            F /= tempF;
        }

        /// <summary>
        /// Repeats Encrypt's seed and draw order, then subtracts from A and multiplies B–F back. As
        /// with the seven-parameter set, the result may differ from the original in the last bits.
        /// </summary>
        public void Decrypt(double pwd)
        {
            rand.r = pwd + 6;
            double tempA = rand.NextInt(10000000);
            double tempB = rand.NextInt(100);
            double tempC = rand.NextInt(100);
            double tempD = rand.NextInt(100);
            double tempE = rand.NextInt(100);
            double tempF = rand.NextInt(100);

            A -= tempA;
            B *= tempB;
            C *= tempC;
            D *= tempD;
            E *= tempE;
            F *= tempF;
        }


        /// <summary>
        /// Labels are literal letters, printed in storage order A–F with one coefficient per line.
        /// </summary>
        public string GetString()
        {
            var str = "";
            var strA = "A:"+m_A;
            var strB = "B:"+m_B;
            var strC = "C:"+m_C;
            var strD = "D:"+m_D;
            var strE = "E:"+m_E;
            var strF = "F:"+m_F;
            str += strA + "\r\n";
            str += strB + "\r\n";
            str += strC + "\r\n";
            str += strD + "\r\n";
            str += strE + "\r\n";
            str += strF + "\r\n";
            return str;
        }


        /// <summary>
        /// Sets all six coefficients to zero, the same as their default values.
        /// </summary>
        public ZHDHFixPar()
        {
            m_A = 0;
            m_B = 0;
            m_C = 0;
            m_D = 0;
            m_E = 0;
            m_F = 0;
        }

        #region 属性

        /// <summary>
        /// 构网点X平移量
        /// </summary>
        public double A
        {
            get { return m_A; }
            set { m_A = value; }
        }

        /// <summary>
        /// 构网点X比例
        /// </summary>
        public double B
        {
            get { return m_B; }
            set { m_B = value; }
        }

        /// <summary>
        /// 构网点X方向的旋转系数
        /// </summary>
        public double C
        {
            get { return m_C; }
            set { m_C = value; }
        }

        /// <summary>
        /// 构网点Y平移量
        /// </summary>
        public double D
        {
            get { return m_D; }
            set { m_D = value; }
        }

        /// <summary>
        /// 构网点Y比例
        /// </summary>
        public double E
        {
            get { return m_E; }
            set { m_E = value; }
        }

        /// <summary>
        /// 构网点Y方向的旋转系数
        /// </summary>
        public double F
        {
            get { return m_F; }
            set { m_F = value; }
        }

        /// <summary>
        /// 克隆本对象
        /// </summary>
        /// <returns></returns>
        public ZHDHFixPar Clone()
        {
            // Copies all six coefficients and the two encryption fields into a new instance.
            ZHDHFixPar par = new ZHDHFixPar();
            par.m_A = m_A;
            par.m_B = m_B;
            par.m_C = m_C;
            par.m_D = m_D;
            par.m_E = m_E;
            par.m_F = m_F;
            par.EncryptionPWD = EncryptionPWD;
            par.IsEncrypted = IsEncrypted;
            return par;
        }

        /// <summary>
        /// 重载相等号确定两个赤道面下的局部差异改正模型相等
        /// </summary>
        /// <param name="par1">第一个参数</param>
        /// <param name="par2">第二个参数</param>
        /// <returns>两个参数是否相等</returns>
        public static bool operator ==(ZHDHFixPar par1, ZHDHFixPar par2)
        {
            // Exact comparison of A–F only. A null operand throws.
            return par1.m_A == par2.m_A && par1.m_B == par2.m_B && par1.m_C == par2.m_C && par1.m_D == par2.m_D &&
                   par1.m_E == par2.m_E && par1.m_F == par2.m_F;
        }

        /// <summary>
        /// 重载不等号确定两个赤道面下的局部差异改正模型不相等
        /// </summary>
        /// <param name="par1">第一个参数</param>
        /// <param name="par2">第二个参数</param>
        /// <returns>两个参数不相等</returns>
        public static bool operator !=(ZHDHFixPar par1, ZHDHFixPar par2)
        {
            // Logical negation of ==, with the same null behaviour.
            return par1.m_A != par2.m_A || par1.m_B != par2.m_B || par1.m_C != par2.m_C || par1.m_D != par2.m_D ||
                   par1.m_E != par2.m_E || par1.m_F != par2.m_F;
        }

        #endregion
    }

    /// <summary>
    /// 方向和高程异常改正模型,新添加，加入要求的参数E0
    /// </summary>
    public class ZHDTGOHFixPar : ICustomClass
    {
        /// <summary>
        /// Same H0, Kb and Kl as the other correction set, but this set carries N0 and E0 instead
        /// of the latitude and longitude pair.
        /// </summary>
        private double m_dH0;
        private double m_dKb;
        private double m_dKl;
        private double m_dN0;
        private double m_dE0;

        private PropertyList m_publicProperty = new PropertyList();

        #region 接口方法

        public PropertyList PublicProperties
        {
            get { return m_publicProperty; }
            set { m_publicProperty = value; }
        }

        /// <summary>
        /// Stores or loads five lines in the order H0, Kb, Kl, N0, E0. Nothing happens for nVersion
        /// below 1.
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            string szReadText;
            if (bStore)
            {
                if (nVersion >= 1)
                {
                    sw.WriteLine(m_dH0.ToString());
                    sw.WriteLine(m_dKb.ToString());
                    sw.WriteLine(m_dKl.ToString());
                    sw.WriteLine(m_dN0.ToString());
                    sw.WriteLine(m_dE0.ToString());
                }
            }
            else
            {
                if (nVersion >= 1)
                {
                    // Reading fails with an exception on a missing or non-numeric line, leaving
                    // the earlier fields already replaced.
                    szReadText = rw.ReadLine();
                    m_dH0 = double.Parse(szReadText);
                    szReadText = rw.ReadLine();
                    m_dKb = double.Parse(szReadText);
                    szReadText = rw.ReadLine();
                    m_dKl = double.Parse(szReadText);
                    szReadText = rw.ReadLine();
                    m_dN0 = double.Parse(szReadText);
                    szReadText = rw.ReadLine();
                    m_dE0 = double.Parse(szReadText);
                }
            }
        }

        #endregion

        /// <summary>
        /// Starts all five parameters at zero.
        /// </summary>
        public ZHDTGOHFixPar()
        {
            m_dH0 = 0;
            m_dKb = 0;
            m_dKl = 0;
            m_dN0 = 0;
            m_dE0 = 0;
        }

        #region 属性

        public double H0
        {
            get { return m_dH0; }
            set { m_dH0 = value; }
        }

        public double Kb
        {
            get { return m_dKb; }
            set { m_dKb = value; }
        }

        public double Kl
        {
            get { return m_dKl; }
            set { m_dKl = value; }
        }

        public double N0
        {
            get { return m_dN0; }
            set { m_dN0 = value; }
        }

        public double E0
        {
            get { return m_dE0; }
            set { m_dE0 = value; }
        }

        #endregion

        /// <summary>
        /// 克隆本对象
        /// </summary>
        /// <returns></returns>
        public ZHDTGOHFixPar Clone()
        {
            // Copies the five numbers. The new instance gets a fresh PropertyList.
            ZHDTGOHFixPar par = new ZHDTGOHFixPar();
            par.m_dE0 = m_dE0;
            par.m_dH0 = m_dH0;
            par.m_dKb = m_dKb;
            par.m_dKl = m_dKl;
            par.m_dN0 = m_dN0;
            return par;
        }

        /// <summary>
        /// Prints E0 first, although DataTextOut stores it last. All labels are literal.
        /// </summary>
        public string GetString()
        {
            string str = "";
            str = str + "E0" + m_dE0.ToString() + "\r\n";
            str = str + "H0:" + m_dH0.ToString() + "\r\n";
            str = str + "Kb:" + m_dKb.ToString() + "\r\n";
            str = str + "Kl:" + m_dKl.ToString() + "\r\n";
            str = str + "N0:" + m_dN0.ToString() + "\r\n";
            return str;
        }

        /// <summary>
        /// 重载等号
        /// </summary>
        /// <param name="par1"></param>
        /// <param name="par2"></param>
        /// <returns></returns>
        public static bool operator ==(ZHDTGOHFixPar par1, ZHDTGOHFixPar par2)
        {
            // Exact comparison of all five doubles. A null operand throws.
            return par1.m_dH0 == par2.m_dH0 && par1.m_dKb == par2.m_dKb && par1.m_dKl == par2.m_dKl &&
                   par1.m_dN0 == par2.m_dN0 && par1.m_dE0 == par2.m_dE0;
        }

        /// <summary>
        /// 重载不等号
        /// </summary>
        /// <param name="par1"></param>
        /// <param name="par2"></param>
        /// <returns></returns>
        public static bool operator !=(ZHDTGOHFixPar par1, ZHDTGOHFixPar par2)
        {
            // Exact negation of ==.
            return par1.m_dH0 != par2.m_dH0 || par1.m_dKb != par2.m_dKb || par1.m_dKl != par2.m_dKl ||
                   par1.m_dN0 != par2.m_dN0 || par1.m_dE0 != par2.m_dE0;
        }
    }

    /// <summary>
    /// 转向椭球面的临时数据
    /// </summary>
    public class QUADATIATempPar
    {
        /// <summary>
        /// Public array that starts as null. Callers must assign an array before indexing it.
        /// </summary>
        public QUADATIAEllipser[] pEllipser;

        public QUADATIATempPar()
        {
            pEllipser = null;
        }
    }
}

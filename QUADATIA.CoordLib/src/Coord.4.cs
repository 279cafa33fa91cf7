/*
 * Defines value-type parameter sets for coordinate conversions: a station set (height, two
 * curvature radii, latitude, longitude), a seven-parameter set (origin, three shifts, three
 * rotations, scale), a plain three-component point, a six-coefficient set with a centre, and a
 * five-value height set. Each parameter set saves and loads itself one number per line through
 * DataTextOut, which writes when bStore is true and reads otherwise, so the write order and the
 * read order must stay identical. Fields added in later formats are guarded by nVersion checks so
 * that older files still load. Clone copies fields, == and != compare the numeric fields exactly,
 * and two of the sets mask and unmask their values from a password through the shared rand
 * generator.
 */
using System;
using System.IO;
using System.Windows.Forms;
namespace QUADATIA.CoordLib
{
    //自由设站坐标转换参数
    public struct QUADATIAFreeHFixPar
    {
        /// <summary>
        /// Printed by GetString as the station height.
        /// </summary>
        private double _H0;       
        private double _Kb;          //子午圈曲率半径
        private double _Kl;		     //卯圈曲率半径
        private double _B0;             //测站纬度
        private double _L0;             //测站经度

        /// <summary>
        /// With bStore true, writes H0, Kb, Kl, B0 and L0 to sw, one per line. Otherwise reads five
        /// lines from rw in that same order into the fields. Each branch touches only its own
        /// stream, so the unused one may be null. An nVersion below 1 reads and writes nothing.
        /// Because this is a struct, the loaded values land only in the variable the method is
        /// called on, not in a copy.
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            string temp;
            if (bStore)
            {

                if (nVersion >= 1)
                {
                    sw.WriteLine(this._H0.ToString());
                    sw.WriteLine(this._Kb.ToString());
                    sw.WriteLine(this._Kl.ToString());
                    sw.WriteLine(this._B0.ToString());
                    sw.WriteLine(this._L0.ToString());
                }
            }
            else
            {
                if (nVersion >= 1)
                {
                    // At end of stream ReadLine returns null and double.Parse throws, so a short
                    // file stops the load partway, with the fields read so far already replaced.
                    temp = rw.ReadLine();
                    this._H0 = double .Parse(temp);

                    temp = rw.ReadLine();
                    this._Kb = double .Parse(temp);

                    temp = rw.ReadLine();
                    this._Kl = double.Parse(temp);

                    temp = rw.ReadLine();
                    this._B0 = double.Parse(temp);

                    temp = rw.ReadLine();
                    _L0 = double.Parse(temp);
                }
            }
        }
        /// <summary>
        /// Builds a five-line CRLF report. B0 and L0 are printed as their raw stored numbers, not
        /// in the szB0/szL0 text form, under labels taken from the resource file.
        /// </summary>
        public string GetString()
        {
            string HN = "";
            HN += "测站高度= " + this._H0.ToString() + "\r\n";

            HN += "子午圈曲率半径= " + this._Kb.ToString() + "\r\n";

            HN += "卯圈曲率半径= " + this._Kl.ToString() + "\r\n";
            HN +=  Properties.Resources.txtLatitude + this._B0.ToString() + "\r\n";
            HN +=  Properties.Resources.txtLongitude + this._L0.ToString() + "\r\n";
            return HN ;
        }
     
        public double H0
        {
            get { return this._H0; }
            set { this._H0 = value; }
        }
        public double Kb
        {
            get { return this._Kb; }
            set { this._Kb = value; }
        }
        public double Kl
        {
            get { return this._Kl; }
            set { this._Kl = value; }
        }
        public double B0
        {
            get { return this._B0; }
            set { this._B0 = value; }
        }
        /// <summary>
        /// The text form goes out through Coord.RadianStrOut and comes back through Coord.GetRadian
        /// with the same arguments (3 and true), so B0 holds whatever GetRadian returns for the
        /// text. szL0 passes false where this passes true.
        /// </summary>
        public string szB0
        {
            get { return Coord.RadianStrOut(3, this._B0, true); }
            set { this._B0 = Coord.GetRadian(3, value, true); }
        }
        public double L0
        {
            get { return this._L0; }
            set { this._L0 = value; }
        }
        public string szL0
        {
            get { return Coord.RadianStrOut(3, this._L0, false); }
            set { this._L0 = Coord.GetRadian(3, value, false); }
        }
        /// <summary>
        /// Copies all five fields into a new struct. Plain struct assignment would copy the same
        /// values.
        /// </summary>
        public QUADATIAFreeHFixPar Clone()
        {
            QUADATIAFreeHFixPar par = new QUADATIAFreeHFixPar();
            par._B0 = _B0;
            par._L0 = _L0;
            par._Kb = _Kb;
            par._Kl = _Kl;
            par._H0 = _H0;

            return par;
        }
        /// <summary>
        /// Uses exact double equality, so values that differ only by rounding count as different,
        /// and a field holding NaN makes a set unequal to itself.
        /// </summary>
        public static bool  operator ==(QUADATIAFreeHFixPar par1, QUADATIAFreeHFixPar par2)
        {
            if (par1._B0 == par2._B0 && par1._L0 == par2._L0 && par1._Kb == par2._Kb && par1._Kl == par2._Kl && par1._H0 == par2._H0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// The negation of the == test. Any field added to one operator has to be added to the
        /// other, or the two stop agreeing.
        /// </summary>
        public static bool operator !=(QUADATIAFreeHFixPar par1, QUADATIAFreeHFixPar par2)
        {
            if (par1._B0 == par2._B0 && par1._L0 == par2._L0 && par1._Kb == par2._Kb && par1._Kl == par2._Kl && par1._H0 == par2._H0)
                return false;
            else
                return true;
        }
    }
    //七参数转换参数
    public struct QUADATIASevenPar
    {
        /// <summary>
        /// Copied by Clone, but never written by DataTextOut, set by Encrypt or Decrypt, or
        /// compared by == and !=.
        /// </summary>
        public int IsEncrypted;
        /// <summary>
        /// Like IsEncrypted, this is carried only by Clone; Encrypt and Decrypt take the password
        /// as an argument instead.
        /// </summary>
        public double EncryptionPWD;
        private double _X0;
        private double _Y0;
        private double _Z0;
        private double _DX;
        private double _DY;
        private double _DZ;
        private double _WX;
        private double _WY;
        private double _WZ;
        private double _K;
        /// <summary>
        /// nVersion 12 and later put X0, Y0 and Z0 before the shifts; any nVersion from 1 then adds
        /// DX, DY, DZ, the three rotations and K. Rotations pass through sWX, sWY and sWZ, so the
        /// file holds arc-seconds while the fields hold radians. For example, a stored line of 1
        /// reads back as about 4.848e-6.
        /// </summary>
        public void DataTextOut(StreamWriter sw,StreamReader rw,int nVersion,bool bStore)
        {
            string temp;
            if (bStore)
            {
                if (nVersion >= 12)
                {
                    sw.WriteLine(this._X0.ToString());
                    sw.WriteLine(this._Y0.ToString());
                    sw.WriteLine(this._Z0.ToString());
                }
                if (nVersion >= 1)
                {
                    sw.WriteLine(this._DX.ToString());
                    sw.WriteLine(this._DY.ToString());
                    sw.WriteLine(this._DZ.ToString());
                    sw.WriteLine(this.sWX.ToString());
                    sw.WriteLine(this.sWY.ToString());
                    sw.WriteLine(this.sWZ.ToString());
                    sw.WriteLine(this._K.ToString());
                }
            }

            else
            {
                // A file with an nVersion below 12 has no origin lines, so X0, Y0 and Z0 keep
                // whatever this struct held before the call.
                if (nVersion >= 12)
                {

                    temp = rw.ReadLine();
                    this._X0 = double.Parse(temp);

                    temp = rw.ReadLine();
                    this._Y0 = double.Parse(temp);

                    temp = rw.ReadLine();
                    this._Z0 = double.Parse(temp);
                }
                if (nVersion >= 1)
                {
                    temp = rw.ReadLine();
                    this._DX = double.Parse(temp);

                    temp = rw.ReadLine();
                    this._DY = double.Parse(temp);

                    temp = rw.ReadLine();
                    this._DZ = double.Parse(temp);
                    temp = rw.ReadLine();
                    this.sWX = double.Parse(temp);

                    temp = rw.ReadLine();
                    this.sWY = double.Parse(temp);

                    temp = rw.ReadLine();
                    this.sWZ = double.Parse(temp);
                    temp = rw.ReadLine();
                    this._K = double.Parse(temp);
                }

            }

        }
        /// <summary>
        /// Prints ten lines, each label padded to 60 by Coord.myPadLeft: the origin under the same
        /// three labels as the shifts, then the shifts, the rotations in arc-seconds, and K.
        /// </summary>
        public string GetString()
        {
            string HN = "";

            HN += Coord.myPadLeft(Properties.Resources.txtDX, 60) + this._X0.ToString() + "\r\n";
            HN += Coord.myPadLeft(Properties.Resources.txtDY, 60) + this._Y0.ToString() + "\r\n";
            HN += Coord.myPadLeft(Properties.Resources.txtDZ, 60) + this._Z0.ToString() + "\r\n";
            HN += Coord.myPadLeft(Properties.Resources.txtDX, 60) + this._DX.ToString() + "\r\n";
            HN += Coord.myPadLeft(Properties.Resources.txtDY, 60) + this._DY.ToString() + "\r\n";
            HN += Coord.myPadLeft(Properties.Resources.txtDZ, 60) + this._DZ.ToString() + "\r\n";
            HN += Coord.myPadLeft(Properties.Resources.txtRX, 60) + this.sWX.ToString() + "\r\n";
            HN += Coord.myPadLeft(Properties.Resources.txtRY, 60) + this.sWY.ToString() + "\r\n";
            HN += Coord.myPadLeft(Properties.Resources.txtRZ, 60) + this.sWZ.ToString() + "\r\n";
            HN += Coord.myPadLeft(Properties.Resources.txtScale, 60) + this._K.ToString() + "\r\n";
            return HN;
        }

        /// <summary>
        /// Sets rand.r from pwd plus 7, then makes seven NextInt calls: three from a range of
        /// 10000000 become offsets and four from a range of 100 become divisors. X0, Y0 and Z0 are
        /// left unchanged. Decrypt with the same pwd repeats these calls and applies the inverse
        /// operations.
        /// </summary>
        public void Encrypt(double pwd)
        {
            // Assigning rand.r resets the shared generator, so any other rand use between here and
            // the last draw would change the values. The +7 differs from the +6 used by
            // ZHDHFixPar.
            rand.r = pwd + 7;
            double c1 = rand.NextInt(10000000); ;
            double c2 = rand.NextInt(10000000); ;
            double c3 = rand.NextInt(10000000); ;
            double k1 = rand.NextInt(100);
            double k2 = rand.NextInt(100);
            double k3 = rand.NextInt(100);
            double k4 = rand.NextInt(100);
            // Offsets go to the shifts and divisors go to the rotations (in radians, through
            // WX..WZ) and to K. For example, with k1 = 4 a WX of 0.001 becomes 0.00025.
            DX += c1;
            DY += c2;
            DZ += c3;
            WX /= k1;
            WY /= k2;
            WZ /= k3;
            K = K / k4;
        }
        /// <summary>
        /// Must draw in exactly the order Encrypt used (c1..c3, then k1..k4) so that each value
        /// meets its own inverse.
        /// </summary>
        public void Decrypt(double pwd)
        {
            rand.r = pwd + 7;
            double c1 = rand.NextInt(10000000); ;
            double c2 = rand.NextInt(10000000); ;
            double c3 = rand.NextInt (10000000); ;
            double k1 = rand.NextInt(100); ;
            double k2 = rand.NextInt(100); ;
            double k3 = rand.NextInt(100); ;
            double k4 = rand.NextInt(100); ;

            // Subtracting undoes the added offsets and multiplying undoes the divisions. For
            // example, 0.00025 × 4 gives back 0.001, though floating-point results can differ from
            // the starting value in the last bits.
            DX -= c1;
            DY -= c2;
            DZ -= c3;
            WX *= k1;
            WY *= k2;
            WZ *= k3;
            K *= k4;
        }
        public double X0
        {
            get { return this._X0; }
            set { this._X0 = value; }
        }
        public double Y0
        {
            get { return this._Y0; }
            set { this._Y0 = value; }
        }
        public double Z0
        {
            get { return this._Z0; }
            set { this._Z0 = value; }
        }
        public double DX
        {
            get { return this._DX; }
            set { this._DX = value; }
        }
        public double DY
        {
            get { return this._DY; }
            set { this._DY = value; }
        }
        public double DZ
        {
            get { return this._DZ; }
            set { this._DZ = value; }
        }
        public double WX
        {
            get { return this._WX; }
            set { this._WX = value; }
        }
        /// <summary>
        /// Converts between radians and arc-seconds: the getter multiplies by 180·3600/π and the
        /// setter multiplies by π/(180·3600). One arc-second therefore stores as π/648000, about
        /// 4.848e-6.
        /// </summary>
        public double sWX
        {
            get { return this._WX *180*3600/ Math.PI ; }
            set { this._WX = value *Math.PI  / (180 * 3600); }
        }
        public double WY
        {
            get { return this._WY; }
            set { this._WY = value; }
        }

        /// <summary>
        /// Same arc-second conversion as sWX, applied to the Y rotation.
        /// </summary>
        public double sWY
        {
            get { return this._WY*180*3600/ Math.PI ; }
            set { this._WY = value *Math.PI / (180 * 3600); }
        }
        public double WZ
        {
            get { return this._WZ; }
            set { this._WZ = value; }
        }
        /// <summary>
        /// Same arc-second conversion as sWX, applied to the Z rotation.
        /// </summary>
        public double sWZ
        {
            get { return this._WZ*180*3600/ Math.PI ; }
            set { this._WZ = value *Math.PI /  (180 * 3600); }
        }
        public double K
        {
            get { return this._K; }
            set { this._K = value; }
        }
        /// <summary>
        /// Compares the ten numeric fields exactly. IsEncrypted and EncryptionPWD are ignored, so a
        /// masked copy and an unmasked copy with equal numbers compare equal.
        /// </summary>
        public static bool operator ==(QUADATIASevenPar par1, QUADATIASevenPar par2)
        {
            if (par1._X0 == par2._X0 && par1._Y0 == par2._Y0 && par1._Z0 == par2._Z0 && par1._DX == par2._DX && par1._DY == par2._DY && par1._DZ == par2._DZ && par1._K == par2._K && par1._WX == par2._WX && par1._WY == par2._WY && par1._WZ == par2._WZ)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Unlike ==, this also carries IsEncrypted and EncryptionPWD across.
        /// </summary>
        public QUADATIASevenPar Clone()
        {
            QUADATIASevenPar par = new QUADATIASevenPar();
            par._X0 = _X0;
            par._Y0 = _Y0;
            par._Z0 = _Z0;
            par._DX = _DX;
            par._DY = _DY;
            par._DZ = _DZ;
            par._K = _K;
            par._WX = _WX;
            par._WY = _WY;
            par._WZ = _WZ;
            par.EncryptionPWD = this.EncryptionPWD;
            par.IsEncrypted = this.IsEncrypted;
            return par;
        }
        public static bool operator !=(QUADATIASevenPar par1, QUADATIASevenPar par2)
        {
            if (par1._X0 == par2._X0 && par1._Y0 == par2._Y0 && par1._Z0 == par2._Z0 && par1._DX == par2._DX && par1._DY == par2._DY && par1._DZ == par2._DZ && par1._K == par2._K && par1._WX == par2._WX && par1._WY == par2._WY && par1._WZ == par2._WZ)
                return false;
            else
                return true;
        }

        /// <summary>
        /// A shorter report without the origin, with labels padded only to 10: three shifts, three
        /// rotations in arc-seconds, then K.
        /// </summary>
        public string GetString2()
        {
            string HN = "";
            
            HN += Coord.myPadLeft(Properties.Resources.txtDX, 10) + this._DX.ToString() + "\r\n";
            HN += Coord.myPadLeft(Properties.Resources.txtDY, 10) + this._DY.ToString() + "\r\n";
            HN += Coord.myPadLeft(Properties.Resources.txtDZ, 10) + this._DZ.ToString() + "\r\n";
            HN += Coord.myPadLeft(Properties.Resources.txtRX, 10) + this.sWX.ToString() + "\r\n";
            HN += Coord.myPadLeft(Properties.Resources.txtRY, 10) + this.sWY.ToString() + "\r\n";
            HN += Coord.myPadLeft(Properties.Resources.txtRZ, 10) + this.sWZ.ToString() + "\r\n";
            HN += Coord.myPadLeft(Properties.Resources.txtScale, 10) + this._K.ToString() + "\r\n";
            return HN;
        }
    }
    /// <summary>
    /// Holds one point as three doubles behind plain properties, with no serialization, comparison
    /// or cloning of its own.
    /// </summary>
    public struct ZHDPT
    {
        /// <summary>
        /// 空间直角坐标值X分量(米)
        /// </summary>
        private double _X;
        /// <summary>
        /// 空间直角坐标值Y分量（米）
        /// </summary>
        private double _Y;
        /// <summary>
        /// 空间直角坐标值Z分量（米）
        /// </summary>
        private double _Z;
        public double X
        {
            get { return this._X; }
            set { this._X = value; }
        }
        public double Y
        {
            get { return this._Y; }
            set { this._Y = value; }
        }
        public double Z
        {
            get { return this._Z; }
            set { this._Z = value; }
        }
    }
    /// <summary>
    /// Holds coefficients A–F and a centre X0/Y0, following the same save/load, clone, compare and
    /// password-masking pattern as QUADATIASevenPar.
    /// </summary>
    public struct ZHDHFixPar
    {
        /// <summary>
        /// 标识该点的坐标值是否加密，１表示已加密，否则未加密
        /// </summary>
        public int IsEncrypted;
        /// <summary>
        /// 当坐标值加密时，加密时所采用的口令
        /// </summary>
        public double EncryptionPWD;

        private double _A;
        private double _B;
        private double _C;
        private double _E;
        private double _F;
        private double _D;
        private double _X0;
        private double _Y0;

        /// <summary>
        /// nVersion 11 and later write X0 and Y0 first; any nVersion from 1 then adds A through F
        /// in letter order. Reading mirrors this exactly, so a file from before version 11 leaves
        /// the centre unchanged.
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            string temp;
            if (bStore)
            {
                if (nVersion >= 11)
                {
                    sw.WriteLine(this._X0.ToString());
                    sw.WriteLine(this._Y0.ToString());
                }
                if (nVersion >= 1)
                {
                    sw.WriteLine(this._A.ToString());
                    sw.WriteLine(this._B.ToString());
                    sw.WriteLine(this._C.ToString());
                    sw.WriteLine(this._D.ToString());
                    sw.WriteLine(this._E.ToString());
                    sw.WriteLine(this._F.ToString());
                }
            }
            else
            {
                if (nVersion >= 11)
                {
                    temp = rw.ReadLine();
                    this._X0 = double .Parse(temp);

                    temp = rw.ReadLine();
                    this._Y0 = double.Parse(temp);
                }
                if (nVersion >= 1)
                {    
                    temp = rw.ReadLine();
                    this._A = double .Parse(temp);

                    temp = rw.ReadLine();
                    this._B = double.Parse(temp);

                    temp = rw.ReadLine();
                    this._C = double.Parse(temp);

                    temp = rw.ReadLine();
                    this._D = double.Parse(temp);

                    temp = rw.ReadLine();
                    this._E = double.Parse(temp);

                    temp = rw.ReadLine();
                    this._F = double.Parse(temp);
                }
            }
        }
      
        /// <summary>
        /// Sets rand.r from pwd plus 6 and draws one offset (range 10000000) and five divisors
        /// (range 100). The offset is added to A and the divisors divide B, C, D, E and F in turn,
        /// while X0 and Y0 are left unchanged.
        /// </summary>
        public void Encrypt(double pwd)
        {
            rand.r = pwd + 6;
            double c1 = rand.NextInt(10000000);
            double k1 = rand.NextInt(100);
            double k2 = rand.NextInt(100);
            double k3 = rand.NextInt(100);
            double k4 = rand.NextInt(100);
            double k5 = rand.NextInt(100);

            A += c1;
            B /= k1;
            C /= k2;
            D /= k3;
            E /= k4;
            F /= k5;
        }
        /// <summary>
        /// Repeats Encrypt's seeding and draw order, then subtracts the offset from A and
        /// multiplies B–F back. The result depends on no other rand call falling between the
        /// seeding and the last draw.
        /// </summary>
        public void Decrypt(double pwd)
        {
            rand.r = pwd + 6;
            double c1 = rand.NextInt(10000000);
            double k1 = rand.NextInt(100);
            double k2 = rand.NextInt(100);
            double k3 = rand.NextInt(100);
            double k4 = rand.NextInt(100);
            double k5 = rand.NextInt(100);

            A -= c1;
            B *= k1;
            C *= k2;
            D *= k3;
            E *= k4;
            F *= k5;
        }
        /// <summary>
        /// Lists a–f and then the centre, one per CRLF-terminated line, with fixed Chinese labels.
        /// </summary>
        public string GetString()
        {
            string HN = "";

            HN += "a= " + this._A.ToString() + "\r\n";
            HN += "b= " + this._B.ToString() + "\r\n";
            HN += "c= " + this._C.ToString() + "\r\n";
            HN += "d= " + this._D.ToString() + "\r\n";
            HN += "e= " + this._E.ToString() + "\r\n";
            HN += "f= " + this._F.ToString() + "\r\n";
            HN += "转换中心x= " + this._X0.ToString() + "\r\n";
            HN += "转换中心y= " + this._Y0.ToString() + "\r\n";

            return HN;
        }
        #region //6参变换参数
        /// <summary>
        /// 对x'，x方向平移量
        /// </summary>
        public double A
        {
            get { return this._A; }
            set { this._A = value; }
        }
        /// <summary>
        /// 对x'，x'的x分量的系数
        /// </summary>
        public double B
        {
            get { return this._B; }
            set { this._B = value; }
        }
        /// <summary>
        /// 对x'，x'的y方向尺度系数
        /// </summary>
        public double C
        {
            get { return this._C; }
            set { this._C = value; }
        }
        /// <summary>
        /// 对y',x方向平移量
        /// </summary>
        public double D
        {
            get { return this._D; }
            set { this._D = value; }
        }
        /// <summary>
        /// 对y',x'的x尺度系数
        /// </summary>
        public double E
        {
            get { return this._E; }
            set { this._E = value; }
        }
        /// <summary>
        /// 对y',y'的y尺度系数
        /// </summary>
        public double F
        {
            get { return this._F; }
            set { this._F = value; }
        }
        #endregion
        /// <summary>
        /// 转换负进行６参数转换的数据，是一个以第一个数据点作为转换中心的转换参数。
        /// </summary>
        public double X0
        {
            get { return this._X0; }
            set { this._X0 = value; }
        }
        /// <summary>
        /// 转换负进行６参数转换的数据，是一个以第一个数据点作为转换中心的转换参数。
        /// </summary>
        public double Y0
        {
            get { return this._Y0; }
            set { this._Y0 = value; }
        }
        /// <summary>
        /// Copies the eight numeric fields plus IsEncrypted and EncryptionPWD.
        /// </summary>
        public ZHDHFixPar Clone()
        {
            ZHDHFixPar par = new ZHDHFixPar();
            par._A = _A;
            par._B = _B;
            par._C = _C;
            par._D = _D;
            par._E = _E;
            par._F = _F;
            par._X0 = _X0;
            par._Y0 = _Y0;
            par.EncryptionPWD = this.EncryptionPWD;
            par.IsEncrypted = this.IsEncrypted;

            return par;
        }
        /// <summary>
        /// Includes the centre but not IsEncrypted or EncryptionPWD, and uses exact double equality
        /// as the other sets do.
        /// </summary>
        public static bool operator ==(ZHDHFixPar par1, ZHDHFixPar par2)
        {
            if (par1._A == par2._A && par1._B == par2._B && par1._C == par2._C && par1._D == par2._D && par1._E == par2._E && par1._F == par2._F
                  && par1._X0 == par2._X0 && par1._Y0 == par2._Y0)
                return true;
            else
                return false;
        }
        public static bool operator !=(ZHDHFixPar par1, ZHDHFixPar par2)
        {
            if (par1._A == par2._A && par1._B == par2._B && par1._C == par2._C && par1._D == par2._D && par1._E == par2._E && par1._F == par2._F
                   && par1._X0 == par2._X0 && par1._Y0 == par2._Y0)
                return false;
            else
                return true;
        }

    }
    //TGO转换参数
    public struct ZHDTGOHFixPar
    {

        /// <summary>
        /// Saved last by DataTextOut and printed first by GetString.
        /// </summary>
        private double _E0;
        private double _H0;       
        private double _Kb;          //子午圈曲率半径
        private double _Kl;		     //卯圈曲率半径
        private double _N0;
        /// <summary>
        /// The file order is H0, Kb, Kl, N0, E0, which differs from the field declaration order.
        /// Reading follows that same order, so the two branches must change together. An nVersion
        /// below 1 does nothing, and a missing line makes double.Parse throw partway through.
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {

            string temp;
            if (bStore)
            {

                if (nVersion >= 1)
                {
                    sw.WriteLine(this._H0.ToString());
                    sw.WriteLine(this._Kb.ToString());
                    sw.WriteLine(this._Kl.ToString());
                    sw.WriteLine(this._N0.ToString());
                    sw.WriteLine(this._E0.ToString());
                }
            }
            else
            {
                if (nVersion >= 1)
                {
                    temp = rw.ReadLine();
                    this._H0 = double.Parse(temp);

                    temp = rw.ReadLine();
                    this._Kb = double.Parse(temp);

                    temp = rw.ReadLine();
                    this._Kl = double.Parse(temp);

                    temp = rw.ReadLine();
                    this._N0 = double.Parse(temp);

                    temp = rw.ReadLine();
                    this._E0 = double.Parse(temp);

                }
            }
        }

        /// <summary>
        /// 输出点的尺度改正数
        /// </summary>
        public double E0
        {
            get { return this._E0; }
            set { this._E0 = value; }
        }
        /// <summary>
        /// 输入点大地高
        /// </summary>
        public double H0
        {
            get { return this._H0; }
            set { this._H0 = value; }
        }
        /// <summary>
        /// 输入参考椭球的子午圈曲率半径
        /// </summary>
        public double Kb
        {
            get { return this._Kb; }
            set { this._Kb = value; }
        }
        /// <summary>
        /// 输入参考椭球的卯酉圈曲率半径
        /// </summary>
        public double Kl
        {
            get { return this._Kl; }
            set { this._Kl = value; }
        }
        /// <summary>
        /// 输入点高程异差，即其大地高减去高程
        /// </summary>
        public double N0
        {
            get { return this._N0; }
            set { this._N0 = value; }
        }
        /// <summary>
        /// Copies the five fields. This set has no masking fields to carry.
        /// </summary>
        public ZHDTGOHFixPar Clone()
        {
            ZHDTGOHFixPar par = new ZHDTGOHFixPar();
            par._H0 = _H0;
            par._Kb = _Kb;
            par._Kl = _Kl;
            par._E0 = _E0;
            par._N0 = _N0;
            return par;
        }
        /// <summary>
        /// Prints E0 first, then H0, Kb, Kl and N0, each on its own CRLF-terminated line.
        /// </summary>
        public string GetString()
        {
            string HN = "";

            HN += "大地高= " + this._E0.ToString() + "\r\n";
            HN += "联系点高= " + this._H0.ToString() + "\r\n";
            HN += "子午圈曲率半径= " + this._Kb.ToString() + "\r\n";
            HN += "卯圈曲率半径= " + this._Kl.ToString() + "\r\n";
            HN += "起始点高程= " + this._N0.ToString() + "\r\n";

            return HN;
        }
        /// <summary>
        /// Equal only when all five fields match exactly, so a NaN in any field makes a set unequal
        /// to itself.
        /// </summary>
        public static bool operator ==(ZHDTGOHFixPar par1, ZHDTGOHFixPar par2)
        {
            if (par1._E0 ==  par2._E0 && par1._H0 == par2._H0 && par1._Kb == par2._Kb && par1._Kl == par2._Kl && par1._N0  == par2._N0 )
                return true;
            else
                return false;
        }
        /// <summary>
        /// Mirrors the == condition, negated, and has to be edited together with it.
        /// </summary>
        public static bool operator !=(ZHDTGOHFixPar par1, ZHDTGOHFixPar par2)
        {
            if (par1._E0 == par2._E0 && par1._H0 == par2._H0 && par1._Kb == par2._Kb && par1._Kl == par2._Kl && par1._N0 == par2._N0)
                return false;
            else
                return true;
        }
    }
}

/*
 * Holds the parameter sets for coordinate conversion and lets them be stored, restored, masked,
 * copied, compared and listed as text. QUADATIAProjPars carries projection and ellipsoid values,
 * QUADATIAEllipser names an ellipsoid by its semi-major axis and flattening, and QUADATIAFourPar
 * and ZHDTGOFourPar carry plane shift, rotation and scale values. Each ICustomClass type saves and
 * loads through DataTextOut with one value per text line, in a fixed order that both directions
 * share. Encrypt and Decrypt must be paired with the same password, because both derive their
 * offsets from rand after setting rand.r.
 */
using System;
using System.IO;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 坐标系统转换的参数
    /// </summary>
    public class QUADATIAProjPars : ICustomClass
    {
        #region ICustomClass 成员
        /// <summary>
        /// In this file these two fields are only copied by Clone; they are not saved by
        /// DataTextOut and take no part in ==.
        /// </summary>
        public int IsEncrypted = 0;
        public double EncryptionPWD = 0;
        /// <summary>
        /// Writes to sw when bStore is true and reads from rw otherwise; only the stream for the
        /// chosen direction is touched, so the other may be null. The read sequence must match the
        /// write sequence line for line, since nothing in the text names a field. For example,
        /// inserting a new value after Ac would shift every later read by one line.
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            string str;
            if (bStore)
            {
                // A version below 1 neither writes nor reads anything, so the instance keeps its
                // current values.
                if (nVersion >= 1)
                {
                    //保存版本1的数据
                    sw.WriteLine(this.Rc.ToString());
                    sw.WriteLine(this.Ac.ToString());

                    // Default ToString and double.Parse both use the current culture's number
                    // format, so a file is read back correctly only under matching culture
                    // settings.
                    sw.WriteLine(this.Lo.ToString());
                    sw.WriteLine(this.Bo.ToString());
                    sw.WriteLine(this.NF.ToString());
                    sw.WriteLine(this.EF.ToString());
                    sw.WriteLine(this.EC.ToString());
                    sw.WriteLine(this.NC.ToString());
                    sw.WriteLine(this.FE.ToString());
                    sw.WriteLine(this.FN.ToString());

                    sw.WriteLine(this.B1.ToString());
                    sw.WriteLine(this.B2.ToString());
                    sw.WriteLine(this.Bf.ToString());
                    sw.WriteLine(this.Lf.ToString());
                    sw.WriteLine(this.Bc.ToString());
                    sw.WriteLine(this.Lc.ToString());
                    sw.WriteLine(this.Bp.ToString());
                    sw.WriteLine(this.Li.ToString());
                    sw.WriteLine(this.Ko.ToString());
                    sw.WriteLine(this.Kc.ToString());
                    sw.WriteLine(this.Kp.ToString());
                    sw.WriteLine(this.W.ToString());
                    sw.WriteLine(this.PH.ToString());

                    sw.WriteLine(this.bAdd.ToString());
                    sw.WriteLine(this.Add.ToString());

                    sw.WriteLine(this.North.ToString());
                    sw.WriteLine(this.Eath.ToString());
                }
            }
            else
            {
                // Each ReadLine consumes exactly one line; a missing line gives null, which
                // double.Parse rejects with an exception.
                if (nVersion >= 1)
                {
                    str = rw.ReadLine(); this.Rc = double.Parse(str);
                    str = rw.ReadLine(); this.Ac = double.Parse(str);

                    str = rw.ReadLine(); this.Lo = double.Parse(str);
                    str = rw.ReadLine(); this.Bo = double.Parse(str);
                    str = rw.ReadLine(); this.NF = double.Parse(str);
                    str = rw.ReadLine(); this.EF = double.Parse(str);
                    str = rw.ReadLine(); this.EC = double.Parse(str);
                    str = rw.ReadLine(); this.NC = double.Parse(str);
                    str = rw.ReadLine(); this.FE = double.Parse(str);
                    str = rw.ReadLine(); this.FN = double.Parse(str);

                    str = rw.ReadLine(); this.B1 = double.Parse(str);
                    str = rw.ReadLine(); this.B2 = double.Parse(str);
                    str = rw.ReadLine(); this.Bf = double.Parse(str);
                    str = rw.ReadLine(); this.Lf = double.Parse(str);
                    str = rw.ReadLine(); this.Bc = double.Parse(str);
                    str = rw.ReadLine(); this.Lc = double.Parse(str);
                    str = rw.ReadLine(); this.Bp = double.Parse(str);
                    str = rw.ReadLine(); this.Li = double.Parse(str);
                    str = rw.ReadLine(); this.Ko = double.Parse(str);
                    str = rw.ReadLine(); this.Kc = double.Parse(str);
                    str = rw.ReadLine(); this.Kp = double.Parse(str);
                    // W is an int, so it is written with int formatting and parsed with
                    // Convert.ToInt32 rather than double.Parse.
                    str = rw.ReadLine(); this.W = Convert.ToInt32(str);
                    str = rw.ReadLine(); this.PH = double.Parse(str);

                    // bool.ToString writes "True" or "False", which Convert.ToBoolean accepts on
                    // the way back.
                    str = rw.ReadLine(); this.bAdd = Convert.ToBoolean(str);
                    str = rw.ReadLine(); this.Add = Convert.ToInt32(str);


                    str = rw.ReadLine(); this.North = Convert.ToBoolean(str);
                    str = rw.ReadLine(); this.Eath = Convert.ToBoolean(str);


                }
            }
        }


        /// <summary>
        /// Masks some parameters in place: B1, B2, Bo and Lo are divided by k1 to k4, and Ko, PH,
        /// NF and EF are raised by k5, k7, k8 and k9. Every other field is left as it is.
        /// </summary>
        public void Encrypt(double pwd)
        {
            // Decrypt sets rand.r from the same expression, pwd + 9, so with the same pwd it can
            // draw the same k values.
            rand.r = pwd + 9;
            double k1 = (double)rand.NextInt(100);
            double k2 = (double)rand.NextInt(100);
            double k3 = (double)rand.NextInt(100);
            double k4 = (double)rand.NextInt(100);
            // The draws from k1 to k9 must stay in the same order and count here and in Decrypt,
            // so each k in Decrypt lines up with the k used here.
            double k5 = (double)rand.NextInt(10000000);
            double k6 = (double)rand.NextInt(10000000);
            double k7 = (double)rand.NextInt(10000000);
            double k8 = (double)rand.NextInt(10000000);
            double k9 = (double)rand.NextInt(10000000);

            // Worked example: B1 = 0.5 and k1 = 4 store 0.125, and Decrypt multiplies by 4 to give
            // 0.5 again. Division followed by multiplication in floating point may not restore the
            // exact bits, which matters for the exact == comparison.
            B1 /= k1;
            B2 /= k2;
            Bo /= k3;
            Lo /= k4;
            Ko += k5;
            PH += k7;
            NF += k8;
            EF += k9;
        }

        /// <summary>
        /// Reverses Encrypt when it is called with the same pwd: multiplication undoes the
        /// divisions and subtraction undoes the additions. Calling it on unmasked values, or with a
        /// different pwd, alters the parameters instead of restoring them.
        /// </summary>
        public void Decrypt(double pwd)
        {
            rand.r = pwd + 9;
            double k1 = (double)rand.NextInt(100);
            double k2 = (double)rand.NextInt(100);
            double k3 = (double)rand.NextInt(100);
            double k4 = (double)rand.NextInt(100);
            double k5 = (double)rand.NextInt(10000000);
            double k6 = (double)rand.NextInt(10000000);
            double k7 = (double)rand.NextInt(10000000);
            double k8 = (double)rand.NextInt(10000000);
            double k9 = (double)rand.NextInt(10000000);

            // Each line is the inverse of the matching line in Encrypt, with the same k and the
            // same field.
            B1 *= k1;
            B2 *= k2;
            Bo *= k3;
            Lo *= k4;
            Ko -= k5;
            PH -= k7;
            NF -= k8;
            EF -= k9;
        }

        #endregion

        /// <summary>
        /// Every new instance, including the one Clone creates, starts from the InitPPS defaults.
        /// </summary>
        public QUADATIAProjPars()
        {
            InitPPS();
        }

        /// <summary>
        /// Each instance owns a separate list; Clone does not copy it, and == does not compare it.
        /// </summary>
        private PropertyList m_Proplist = new PropertyList();
        public PropertyList PublicProperties
        {
            get { return m_Proplist; }
            set { m_Proplist = value; }
        }
        /// <summary>
        /// Sets Lo to a fixed value, EF to 500000, Ko to 1, and Bo, Bc and NF to 0, and turns on
        /// North and Eath. Fields it does not touch keep their current values, which are 0 or false
        /// on a new instance.
        /// </summary>
        public void InitPPS()
        {
            Lo = 1.9896753472735356;
            Bo = 0;
            Bc = 0;
            NF = 0;
            EF = 500000;
            Ko = 1;
            North = true;
            Eath = true;

        }




        /// <summary>
        /// Backing fields for the public properties. == reads these fields directly rather than
        /// going through the properties.
        /// </summary>
        private double m_Rc;
        private double m_Ac;
        private double m_Lo;
        private double m_Bo;
        private double m_NF;
        private double m_EF;
        private double m_EC;
        private double m_NC;
        private double m_FE;
        private double m_FN;
        private double m_B1;
        private double m_B2;
        private double m_Bf;
        private double m_Lf;
        private double m_Bc;
        private double m_Lc;
        private double m_Bp;
        private double m_Li;
        private double m_Ko;
        private double m_Kc;
        private double m_Kp;
        private int m_W;
        private double m_PH;


        /// <summary>
        /// 参考椭球长半径
        /// </summary>
        public double Rc { get { return m_Rc; } set { m_Rc = value; } }
        /// <summary>
        /// 参考椭球扁率
        /// </summary>
        public double Ac { get { return m_Ac; } set { m_Ac = value; } }

        /// <summary>
        /// 中央子午线经度
        /// </summary>
        public double Lo { get { return m_Lo; } set { m_Lo = value; } }


        /// <summary>
        /// Text view of Lo. The getter formats m_Lo with Coord.RadianStrOut and the setter parses
        /// with Coord.GetRadian, both with 3 as the first argument and false as the last, while the
        /// latitude-style properties pass true.
        /// </summary>
        public string szLo
        {
            get
            {
                return Coord.RadianStrOut(3,m_Lo,false);
            }
            set
            {
                m_Lo = Coord.GetRadian(3,value,false);
            }
        }


        /// <summary>
        /// 地理坐标系中心纬度
        /// </summary>
        public double Bo { get { return m_Bo; } set { m_Bo = value; } }


        /// <summary>
        /// Same conversion as szLo, applied to m_Bo with the last argument true.
        /// </summary>
        public string szBo
        {
            get
            {
                return Coord.RadianStrOut(3, m_Bo,true);
            }
            set
            {
                m_Bo = Coord.GetRadian(3, value,true);
            }
        }

        /// <summary>
        /// 平面投影起算点27坐标系北坐标
        /// </summary>
        public double NF { get { return m_NF; } set { m_NF = value; } }

        /// <summary>
        /// 平面投影起算点27坐标系东坐标
        /// </summary>
        public double EF { get { return m_EF; } set { m_EF = value; } }

        /// <summary>
        /// 平面投影起算点80坐标系东坐标
        /// </summary>
        public double EC { get { return m_EC; } set { m_EC = value; } }
        public double NC { get { return m_NC; } set { m_NC = value; } }

        /// <summary>
        /// 平面假东
        /// </summary>
        public double FE { get { return m_FE; } set { m_FE = value; } }

        /// <summary>
        /// 平面假北
        /// </summary>
        public double FN { get { return m_FN; } set { m_FN = value; } }

        /// <summary>
        /// 地理坐标系第一条标准纬线
        /// </summary>
        public double B1 { get { return m_B1; } set { m_B1 = value; } }

        /// <summary>
        /// Text view of B1. Setting it replaces m_B1 with whatever Coord.GetRadian returns for the
        /// text.
        /// </summary>
        public string szB1
        {
            get
            {
                return Coord.RadianStrOut(3,m_B1, true);
            }
            set
            {
                m_B1 = Coord.GetRadian(3,value, true);
            }
        }

        /// <summary>
        /// 地理坐标系第二条标准纬线
        /// </summary>
        public double B2 { get { return m_B2; } set { m_B2 = value; } }



        /// <summary>
        /// Text view of B2, converted the same way as szB1.
        /// </summary>
        public string szB2
        {
            get
            {
                return Coord.RadianStrOut(3, m_B2, true);
            }
            set
            {
                m_B2 = Coord.GetRadian(3, value, true);
            }
        }

        /// <summary>
        /// Bf is saved, cloned and compared, but GetString does not show it.
        /// </summary>
        public double Bf {get{return m_Bf;} set{m_Bf = value;}}
        /// <summary>
        /// 天文坐标系原点经度
        /// </summary>
        public double Lf { get { return m_Lf; } set { m_Lf = value; } }


        public double Bc { get { return m_Bc; } set { m_Bc = value; } }

        /// <summary>
        /// Text view of Bc; GetString uses it to list Bc.
        /// </summary>
        public string szBc
        {
            get
            {
                return Coord.RadianStrOut(3, m_Bc, true);
            }
            set
            {
                m_Bc = Coord.GetRadian(3, value, true);
            }
        }

        public double Lc { get { return m_Lc; } set { m_Lc = value; } }

        /// <summary>
        /// 地理坐标系原点经度与参考椭球经度零度的东差
        /// </summary>
        public double Bp { get { return m_Bp; } set { m_Bp = value; } }

        /// <summary>
        /// 天文坐标系原点纬度
        /// </summary>
        public double Li { get { return m_Li; } set { m_Li = value; } }


        /// <summary>
        /// 常数
        /// </summary>
        public double Ko { get { return m_Ko; } set { m_Ko = value; } }

        /// <summary>
        /// Kc and Kp are saved, cloned and compared, but are never set by InitPPS or shown by
        /// GetString.
        /// </summary>
        public double Kc { get { return m_Kc; } set { m_Kc = value; } }
        public double Kp { get { return m_Kp; } set { m_Kp = value; } }
        public int W { get { return m_W; } set { m_W = value; } }
        /// <summary>
        /// 大地高
        /// </summary>
        public double PH { get { return m_PH; } set { m_PH = value; } }




        /// <summary>
        /// Backing field for Add. Add is saved and cloned, but == does not compare it.
        /// </summary>
        private int m_Add;


        private bool m_bAdd;
        /// <summary>
        /// Stored as an int, and written and read with integer formatting by DataTextOut.
        /// </summary>
        public int Add { get { return m_Add; } set { m_Add = value; } }

        /// <summary>
        /// Ko采用增加时为真反之为假
        /// </summary>
        public bool bAdd { get { return m_bAdd; } set { m_bAdd = value; } }

        /// <summary>
        /// Backing field for North; InitPPS sets it to true.
        /// </summary>
        private bool m_North;

        /// <summary>
        /// NC采用北加时为真，反之为假
        /// </summary>
        public bool North { get { return m_North; } set { m_North = value; } }

        /// <summary>
        /// Backing field for Eath; InitPPS sets it to true.
        /// </summary>
        private bool m_Eath;

        /// <summary>
        /// EC采用东加时为真，反之为假
        /// </summary>
        public bool Eath { get { return m_Eath; } set { m_Eath = value; } }

        /// <summary>
        /// Builds a field-by-field copy, so later changes to either object do not affect the other.
        /// The copy gets its own empty property list rather than this one.
        /// </summary>
        public QUADATIAProjPars Clone()
        {
            // The constructor runs InitPPS first, and every value it sets is then overwritten by
            // the assignments below.
            QUADATIAProjPars d = new QUADATIAProjPars();

            d.Ac = this.Ac;
            d.Add = this.Add;
            d.B1 = this.B1;
            d.B2 = this.B2;
            d.bAdd = this.bAdd;
            d.Bc = this.Bc;
            d.Eath = this.Eath;
            d.Bf = this.Bf;
            d.North = this.North;
            d.Bo = this.Bo;
            d.Bp = this.Bp;
            d.EC = this.EC;
            d.EF = this.EF;
            d.FE = this.FE;
            d.FN= this.FN;
            d.Kc = this.Kc;
            d.Ko = this.Ko;
            d.Kp = this.Kp;
            d.Lc = this.Lc;
            d.Lf = this.Lf;
            d.Li = this.Li;
            d.Lo = this.Lo;
            d.NC = this.NC;
            d.NF = this.NF;
            d.PH = this.PH;
            d.Rc = this.Rc;
            d.W = this.W;
            // The password and flag are copied too, so a masked copy can be unmasked with the same
            // password.
            d.EncryptionPWD = this.EncryptionPWD;
            d.IsEncrypted = this.IsEncrypted;
            return d;
        }

        /// <summary>
        /// 得到参数形成的字符串
        /// </summary>
        /// <returns></returns>
        public string GetString()
        {
            // Builds one line per parameter for nine of the values: the resource label padded by
            // myPadLeft(30), then the value, then "\r\n". Angles are shown through their sz
            // properties, and the other values through plain ToString.
            string a = "";

            a += Properties.Resources.cqUondyjJ.myPadLeft(30) + szLo + "\r\n";//"中央子午线经度") 
            a += Properties.Resources.T01D3Po93.myPadLeft(30) + szBo + "\r\n";//("中央纬度")
            a += Properties.Resources.apQsvqsEi.myPadLeft(30) + szBc + "\r\n";//("Bc(°)")
            a += Properties.Resources.cc.myPadLeft(30) + Ko.ToString() + "\r\n";//("A0/a")   
            a += Properties.Resources.cd.myPadLeft(30) + PH.ToString() + "\r\n";
            a += Properties.Resources.yHR6q0kmM.myPadLeft(30) + szB1 + "\r\n";
            a += Properties.Resources.L5jt0DOlu.myPadLeft(30) + szB2 + "\r\n";//("地理纬度")
            a += Properties.Resources.Mg3StOtXX.myPadLeft(30) + NF.ToString() + "\r\n";
            a += Properties.Resources.QcsQ4pBm7.myPadLeft(30) + EF.ToString() + "\r\n";
  
           // Fields that are not listed, such as Rc or FE, never appear in this text.
           return a;
        }

        /// <summary>
        /// The object casts make the null test bypass this operator and avoid recursion. When
        /// either side is null, the result is true only when both are null.
        /// </summary>
        public static bool operator ==(QUADATIAProjPars par1, QUADATIAProjPars par2)
        {
            if ((object)par1 == null || (object)par2 == null) return ReferenceEquals(par1, par2);
            // Compares every numeric and boolean field exactly with ==, except Add. A double
            // holding NaN never equals itself, so an instance with a NaN field is not == even to
            // itself.
            if (par1.m_Ac == par2.m_Ac &&
                par1.m_B1==par2.m_B1 &&
                par1.m_B2==par2.m_B2 &&
                par1.m_bAdd==par2.m_bAdd &&
                par1.m_Bc==par2.m_Bc &&
                par1.m_Eath==par2.m_Eath &&
                par1.m_Bf==par2.m_Bf&&
                par1.m_North==par2.m_North&&
                par1.m_Bo==par2.m_Bo&&
                par1.m_Bp==par2.m_Bp&&
                par1.m_EC==par2.m_EC&&
                par1.m_EF==par2.m_EF&&
                par1.m_FE==par2.m_FE&&
                par1.m_FN==par2.m_FN&&
                par1.m_Kc==par2.m_Kc&&
                par1.m_Ko==par2.m_Ko&&
                par1.m_Kp==par2.m_Kp&&
                par1.m_Lc==par2.m_Lc&&
                par1.m_Lf==par2.m_Lf&&
                par1.m_Li==par2.m_Li&&
                par1.m_Lo==par2.m_Lo&&
                par1.m_NC==par2.m_NC&&
                par1.m_NF==par2.m_NF&&
                par1.m_PH==par2.m_PH&&
                par1.m_Rc==par2.m_Rc&&
                par1.m_W==par2.m_W )

                return true;
            
            return false;
        }


        /// <summary>
        /// Defined as the negation of ==, so the two operators always agree, null cases included.
        /// </summary>
        public static bool operator !=(QUADATIAProjPars par1, QUADATIAProjPars par2)
        {
            
            return !(par1 == par2);
        }
    }

    /// <summary>
    /// Plain holder for an ellipsoid: a display name, the semi-major axis A and the flattening F.
    /// It has no serialization or comparison of its own.
    /// </summary>
    public class QUADATIAEllipser
    {
        private string m_Name;

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get { return m_Name; } set { m_Name = value; } }


        /// <summary>
        /// 长半轴
        /// </summary>
        private double m_A;

        /// <summary>
        /// 扁率
        /// </summary>
        private double m_F;

        /// <summary>
        /// 长半轴
        /// </summary>
        public double A { get { return m_A; } set { m_A = value; } }

        /// <summary>
        /// 扁率
        /// </summary>
        public double F { get { return m_F; } set { m_F = value; } }

        /// <summary>
        /// Returns Name, which is null until a name is assigned.
        /// </summary>
        public override string ToString()
        {
            return m_Name;
        }
    }

    /// <summary>
    /// 四参数结构
    /// </summary>
    public class QUADATIAFourPar : ICustomClass
    {
        #region ICustomClass 成员
        /// <summary>
        /// Each instance owns a separate list; Clone does not copy it, and == does not compare it.
        /// </summary>
        private PropertyList m_Proplist = new PropertyList();
        public PropertyList PublicProperties
        {
            get { return m_Proplist; }
            set { m_Proplist = value; }
        }

        /// <summary>
        /// Writes or reads DX, DY, T and K, one per line and in that order; both directions must
        /// keep that order. When nVersion is below 1, nothing is written or read.
        /// </summary>
        public void DataTextOut(StreamWriter sw,StreamReader rw, int nVersion, bool bStore)
        {
            string str;
            if (bStore)
            {
                if (nVersion >= 1)
                {
                    sw.WriteLine(this.DX.ToString());
                    sw.WriteLine(this.DY.ToString());
                    sw.WriteLine(this.T.ToString());
                    sw.WriteLine(this.K.ToString());
                }
            }
            else
            {
                if (nVersion >= 1)
                {
                    // Each value is read from exactly one line; a missing or non-numeric line
                    // makes double.Parse throw, which leaves the fields read so far already
                    // changed.
                    str = rw.ReadLine();      
                    this.DX=double.Parse(str);
                    str = rw.ReadLine();      
                    this.DY = double.Parse(str);
                    str = rw.ReadLine();      
                    this.T = double.Parse(str);
                    str = rw.ReadLine();  
                    this.K = double.Parse(str);
                }
            }
        }

        /// <summary>
        /// In this file these fields are only copied by Clone; they are not saved and are not part
        /// of ==.
        /// </summary>
        public int IsEncrypted = 0;
        public double EncryptionPWD = 0;
        /// <summary>
        /// Masks the values in place by adding k1 and k2 to DX and DY and dividing T and K by k3
        /// and k4. The offset pwd + 4 differs from the pwd + 9 used by QUADATIAProjPars, so the
        /// same password gives these types different k sequences.
        /// </summary>
        public void Encrypt( double pwd)
        {
            rand.r = pwd + 4;
            double k1 = (double)rand.NextInt(10000000);
            double k2 = (double)rand.NextInt(10000000);
            double k3 = (double)rand.NextInt(100);
            double k4 = (double)rand.NextInt(100);
            DX += k1;
            DY += k2;
            T /= k3;
            K /= k4;
        }

        /// <summary>
        /// Undoes Encrypt only with the same pwd, because it sets rand.r the same way and draws k1
        /// to k4 in the same order.
        /// </summary>
        public void Decrypt(double pwd)
        {
            rand.r = pwd + 4;
            double k1 = (double)rand.NextInt(10000000);
            double k2 = (double)rand.NextInt(10000000);
            double k3 = (double)rand.NextInt(100);
            double k4 = (double)rand.NextInt(100);
            DX -= k1;
            DY -= k2;
            T *= k3;
            K *= k4;
        }
        #endregion

        /// <summary>
        /// Lists DX, DY, T and K with resource labels padded to 60 by myPadLeft. T is formatted by
        /// Coord.Radian2DMS with both flags false, whereas szT passes true as the last flag, so the
        /// two texts may differ.
        /// </summary>
        public string GetString()
        {
            string a = "";
            a += 
                Properties.Resources.DTXB041yA.myPadLeft(60) + 
                DX.ToString() + "\r\n" ;//("横轴平移量")
            a += 
                Properties.Resources.ca.myPadLeft(60) + 
                DY.ToString() + "\r\n" ;//("竖轴平移量")

            a += 
                Properties.Resources.ZHn1RtcZ0.myPadLeft(60) + 
                Coord.Radian2DMS(3,T,false,false) + "\r\n" ;

            a +=
               Properties.Resources.ChrhVWaGJ.myPadLeft(60) +
               K.ToString() + "\r\n"  ;//("尺度比变化值"); 
           
            return a;
        }
        /// <summary>
        /// 横轴平移量
        /// </summary>
        private double m_DX;


        /// <summary>
        /// Starts with DX = DY = 0, T = 0 and K = 1, so a new instance has no shift, no rotation
        /// and a scale of one.
        /// </summary>
        public QUADATIAFourPar()
        {
            m_DX = 0;
            m_DY = 0;  
            this.m_K = 1;
            this.m_T = 0;

        }


        /// <summary>
        /// 竖轴平移量
        /// </summary>
        private double m_DY;

        /// <summary>
        /// 横轴平移量DX
        /// </summary>
        public double DX { get { return m_DX; } set { m_DX = value; } }
        /// <summary>
        /// 竖轴平移量DY
        /// </summary>
        public double DY { get { return m_DY; } set { m_DY = value; } }

        /// <summary>
        /// 比例
        /// </summary>
        private double m_K;

        /// <summary>
        /// 旋转角，弧度制
        /// </summary>
        private double m_T;
        /// <summary>
        /// 旋转角T(弧度)
        /// </summary>
        public double T { get { return m_T; } set { m_T = value; } }

        /// <summary>
        /// Text view of T. The setter replaces m_T with the value that Coord.DMSParser returns for
        /// the text.
        /// </summary>
        public string szT
        {
            get
            {
                return Coord.Radian2DMS(3, m_T, false, true);
            }
            set
            {
                m_T = Coord.DMSParser(3, value);
            }
        }
        
        

        /// <summary>
        /// 比例K
        /// </summary>
        public double K { get { return m_K; } set { m_K = value; } }

        /// <summary>
        /// Copies the four values together with the password and flag into a fresh instance; the
        /// property list is not shared.
        /// </summary>
        public QUADATIAFourPar Clone()
        {
            QUADATIAFourPar d = new QUADATIAFourPar();

            d.m_DX = this.m_DX;
            d.m_DY = this.m_DY;
            d.m_K = this.m_K;
            d.m_T = this.m_T;
            d.EncryptionPWD = this.EncryptionPWD;
            d.IsEncrypted = this.IsEncrypted;
            return d;
        }

        /// <summary>
        /// A null on either side gives true only when both are null. Otherwise DX, DY, K and T are
        /// compared exactly; the password fields are ignored.
        /// </summary>
        public static bool operator ==(QUADATIAFourPar par1, QUADATIAFourPar par2)
        {
            if ((object)par1 == null || (object)par2 == null) return ReferenceEquals(par1, par2);
            if (par1.m_DX == par2.m_DX &&
                par1.m_DY == par2.m_DY &&
                par1.m_K == par2.m_K &&
                par1.m_T == par2.m_T 
                )
                return true;

            return false;
        }


        /// <summary>
        /// Repeats the test of == with the results inverted, so any change to the fields compared
        /// in one operator must be made in the other as well.
        /// </summary>
        public static bool operator !=(QUADATIAFourPar par1, QUADATIAFourPar par2)
        {
            if ((object)par1 == null || (object)par2 == null) return !ReferenceEquals(par1, par2);
            if (par1.m_DX == par2.m_DX &&
                par1.m_DY == par2.m_DY &&
                par1.m_K == par2.m_K &&
                par1.m_T == par2.m_T
                )
                return false;

            return true;
        }
    }

    /// <summary>
    /// 三高斯反算结构
    /// </summary>
    public class ZHDTGOFourPar : ICustomClass
    {
        //三高斯平差的四高斯，非常少用，用B、L去进行反算，即：四个常数，通过高斯正算程序，将B、L转换为x、y后，根据一定的模型将X、Y转换为待求成果X，Y
        #region ICustomClass 成员
        private PropertyList m_Proplist = new PropertyList();
        public PropertyList PublicProperties
        {
            get { return m_Proplist; }
            set { m_Proplist = value; }
        }

        /// <summary>
        /// Saves or loads DX, DY, T, K, X0 and Y0, one per line. The first four share their order
        /// with QUADATIAFourPar, and X0 and Y0 are appended after them.
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            string str;
            if (bStore)
            {
                if (nVersion >= 1)
                {
                    sw.WriteLine(this.DX.ToString());
                    sw.WriteLine(this.DY.ToString());
                    sw.WriteLine(this.T.ToString());
                    sw.WriteLine(this.K.ToString());
                  
                    // X0 and Y0 come last, so the read side must also take them after K.
                    sw.WriteLine(this.X0.ToString());
                    sw.WriteLine(this.Y0.ToString());
                }
            }
            else
            {
                if (nVersion >= 1)
                {
                    str = rw.ReadLine();
                    this.DX = double.Parse(str);
                    str = rw.ReadLine();
                    this.DY = double.Parse(str);
                    str = rw.ReadLine();
                    this.T = double.Parse(str);
                    str = rw.ReadLine();
                    this.K = double.Parse(str);
          
                    str = rw.ReadLine();
                    this.X0 = double.Parse(str);
                    str = rw.ReadLine();
                    this.Y0 = double.Parse(str);
                }
            }
        }

        /// <summary>
        /// Unlike QUADATIAFourPar.GetString, the labels here are used without padding, and T is
        /// shown with its raw ToString value rather than through Coord.Radian2DMS.
        /// </summary>
        public string GetString()
        {
            string a = "";
            
            // The X0 and Y0 lines come first in the text, even though DataTextOut stores those
            // values last.
            a += Properties.Resources.cg +  X0.ToString() + "\r\n";
            a += Properties.Resources.CVxUwMNOL +  Y0.ToString() + "\r\n";

            a += Properties.Resources.DTXB041yA +  DX.ToString() + "\r\n";
            a += Properties.Resources.ca + DY.ToString() + "\r\n";
            a += Properties.Resources.ZHn1RtcZ0 + T.ToString() + "\r\n";
            a += Properties.Resources.ChrhVWaGJ + K.ToString() + "\r\n";
                
            return a;
        }
        #endregion
        /// <summary>
        /// 横轴平移量
        /// </summary>
        private double m_DX;

        /// <summary>
        /// 竖轴平移量
        /// </summary>
        private double m_DY;

        /// <summary>
        /// 横轴平移量DX
        /// </summary>
        public double DX { get { return m_DX; } set { m_DX = value; } }
        /// <summary>
        /// 竖轴平移量DY
        /// </summary>
        public double DY { get { return m_DY; } set { m_DY = value; } }

        /// <summary>
        /// 比例
        /// </summary>
        private double m_K;

        /// <summary>
        /// 旋转角，弧度制
        /// </summary>
        private double m_T;
        /// <summary>
        /// 旋转角T(弧度)
        /// </summary>
        public double T 
        { 
            get { return m_T; } 
            set { m_T = value; } 
        }

        /// <summary>
        /// Text view of T, converted through Coord exactly as in QUADATIAFourPar.szT.
        /// </summary>
        public string szT
        {
            get
            {
                return Coord.Radian2DMS(3, m_T, false, true);
            }
            set
            {
                m_T = Coord.DMSParser(3, value);
            }
        }


        /// <summary>
        /// 比例K
        /// </summary>
        public double K { get { return m_K; } set { m_K = value; } }


        /// <summary>
        /// 以B、L为系统椭球中心的高斯放射坐标系下的X坐标值
        /// </summary>
        private double m_X0;

        /// <summary>
        /// 以B、L为系统椭球中心的高斯放射坐标系下的Y坐标值
        /// </summary>
        private double m_Y0;
        /// <summary>
        /// 以B、L为系统椭球中心的高斯放射坐标系下的X坐标值
        /// </summary>
        public double X0 { get { return m_X0; } set { m_X0 = value; } }
        /// <summary>
        /// 以B、L为系统椭球中心的高斯放射坐标系下的Y坐标值
        /// </summary>
        public double Y0 { get { return m_Y0; } set { m_Y0 = value; } }

        /// <summary>
        /// There is no constructor, so unlike QUADATIAFourPar a new instance starts with K = 0.
        /// Clone then copies the six values over it.
        /// </summary>
        public ZHDTGOFourPar Clone()
        {
            ZHDTGOFourPar d = new ZHDTGOFourPar();

            d.m_DX = this.m_DX;
            d.m_DY = this.m_DY;
            d.m_K = this.m_K;
            d.m_T = this.m_T;
            d.m_X0 = this.m_X0;
            d.m_Y0 = this.m_Y0;
            return d;
        }

        /// <summary>
        /// Same null handling as the other == operators. The six values DX, DY, K, T, X0 and Y0 are
        /// all compared exactly.
        /// </summary>
        public static bool operator ==(ZHDTGOFourPar par1, ZHDTGOFourPar par2)
        {
            if ((object)par1 == null || (object)par2 == null) return ReferenceEquals(par1, par2);
            if (par1.m_DX == par2.m_DX &&
                par1.m_DY == par2.m_DY &&
                par1.m_K == par2.m_K &&
                par1.m_T == par2.m_T &&
                par1.m_X0 == par2.m_X0 &&
                par1.m_Y0 == par2.m_Y0
                )
                return true;

            return false;
        }


        /// <summary>
        /// Mirrors the == operator with inverted results; the two must be changed together to stay
        /// consistent.
        /// </summary>
        public static bool operator !=(ZHDTGOFourPar par1, ZHDTGOFourPar par2)
        {
            if ((object)par1 == null || (object)par2 == null) return !ReferenceEquals(par1, par2);
            if (par1.m_DX == par2.m_DX &&
                par1.m_DY == par2.m_DY &&
                par1.m_K == par2.m_K &&
                par1.m_T == par2.m_T &&
                par1.m_X0 == par2.m_X0 &&
                par1.m_Y0 == par2.m_Y0
                )
                return false;

            return true;
        }
    }
}

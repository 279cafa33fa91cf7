using System;
using System.Windows;
using System.Windows.Forms;
using System.IO;

namespace QUADATIA.CoordLib
{
    public struct QUADATIAProjPars
    {
        public int IsEncrypted;
        public double EncryptionPWD;
        private double semiMajorAxis;
        private double flattening;
        private double centralMeridian;
        private double originLatitude;
        private double falseNorthing;
        private double falseEasting;
        private double eastingAtCenter;
        private double northingAtCenter;
        private double falseEastingTM;
        private double falseNorthingTM;
        private double standardParallel1;
        private double standardParallel2;
        private double obliqueLatitude;
        private double obliqueLongitude;
        private double centerLatitude;
        private double gaussMeridian;
        private double startLatitude;
        private double startLongitude;
        private double meridianScale;
        private double parallelScale;
        private double planeScale;
        private int zoneNumber;
        private double projectionHeight;
        private int additionalCount;
        private bool isFirstAdditional;
        private bool northNormal;
        private bool eastNormal;
        public QUADATIAProjPars(bool init)
        {
            centralMeridian = 1.9896753472735356;
            originLatitude = 0;
            centerLatitude = 0;
            falseNorthing = 0;
            falseEasting = 500000;
            meridianScale = 1;
            northNormal = true;
            eastNormal = true;

            IsEncrypted = 0;
            EncryptionPWD = 0;
            semiMajorAxis = 0;
            flattening = 0;
            eastingAtCenter = 0;
            northingAtCenter = 0;
            standardParallel1 = 0;
            standardParallel2 = 0;
            falseEastingTM = 0;
            falseNorthingTM = 0;
            obliqueLatitude = 0;
            obliqueLongitude = 0;
            startLatitude = 0;
            startLongitude = 0;
            zoneNumber = 0;
            additionalCount = 0;
            isFirstAdditional = false;
            gaussMeridian = 0;
            parallelScale = 0;
            planeScale = 0;
            projectionHeight = 0;
        }

        public void InitPPS()
        {
            centralMeridian = 1.9896753472735356;
            originLatitude = 0;
            centerLatitude = 0;
            falseNorthing = 0;
            falseEasting = 500000;
            meridianScale = 1;
            northNormal = true;
            eastNormal = true;
        }

        public void DataTextOut(StreamWriter sw,StreamReader rw, int nVersion, bool bStore)
        {
            //按版本处理数据信息
            if (bStore)        //存储当前的数据信息文件
            {
                if (nVersion >= 1)
                {
                    sw.WriteLine(Rc.ToString());
                    sw.WriteLine(Ac.ToString());
                    sw.WriteLine(Lo.ToString());
                    sw.WriteLine(Bo.ToString());
                    sw.WriteLine(NF.ToString());
                    sw.WriteLine(EF.ToString());
                    sw.WriteLine(EC.ToString());
                    sw.WriteLine(NC.ToString());
                    sw.WriteLine(FE.ToString());
                    sw.WriteLine(FN.ToString());
                    sw.WriteLine(B1.ToString());
                    sw.WriteLine(B2.ToString());
                    sw.WriteLine(Bf.ToString());
                    sw.WriteLine(Lf.ToString());
                    sw.WriteLine(Bc.ToString());
                    sw.WriteLine(Lc.ToString());
                    sw.WriteLine(Bp.ToString());
                    sw.WriteLine(Li.ToString());
                    sw.WriteLine(Ko.ToString());
                    sw.WriteLine(Kc.ToString());
                    sw.WriteLine(Kp.ToString());
                    sw.WriteLine(W.ToString());
                    sw.WriteLine(PH.ToString());
                    sw.WriteLine(bAdd.ToString());
                    sw.WriteLine(Add.ToString());
                    sw.WriteLine(North.ToString());
                    sw.WriteLine(Eath.ToString());
                }
            }
            else
            {
                if (nVersion >= 1)
                {
                    string strTemp;
                    strTemp = rw.ReadLine();
                    Rc = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    Ac = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    Lo = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    Bo = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    NF = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    EF = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    EC = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    NC = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    FE = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    FN = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    B1 = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    B2 = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    Bf = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    Lf = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    Bc = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    Lc = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    Bp = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    Li = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    Ko = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    Kc = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    Kp = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    W = Convert.ToInt32(strTemp);
                    strTemp = rw.ReadLine();
                    PH = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    bAdd = Convert.ToBoolean(strTemp);
                    strTemp = rw.ReadLine();
                    Add = Convert.ToInt32(strTemp);
                    strTemp = rw.ReadLine();
                    North = Convert.ToBoolean(strTemp);
                    strTemp = rw.ReadLine();
                    Eath = Convert.ToBoolean(strTemp);
                }
            }
        }

        public void Encrypt(double pwd)
        {
            rand.r = pwd + 9;
            double r1 = rand.NextInt(100);
            double r2 = rand.NextInt(100);
            double r3 = rand.NextInt(100);
            double r4 = rand.NextInt(100);
            double r5 = rand.NextInt(10000000);
            double r6 = rand.NextInt(10000000);
            double r7 = rand.NextInt(10000000);
            double r8 = rand.NextInt(10000000);
            double r9 = rand.NextInt(10000000);
 
            B1 = B1 / r1;
            B2 = B2 / r2;
            Bo = Bo / r3;
            Lo = Lo / r4; 
            Ko = Ko + r5;
            PH = PH + r7;
            NF = NF + r8;
            EF = EF + r9;
        }

        public void Decrypt(double pwd)
        {
            rand.r = pwd + 9;
            double r1 = rand.NextInt(100);
            double r2 = rand.NextInt(100);
            double r3 = rand.NextInt(100);
            double r4 = rand.NextInt(100);
            double r5 = rand.NextInt(10000000);
            double r6 = rand.NextInt(10000000);
            double r7 = rand.NextInt(10000000);
            double r8 = rand.NextInt(10000000);
            double r9 = rand.NextInt(10000000);

            B1 = B1 * r1;
            B2 = B2 * r2;
            Bo = Bo * r3;
            Lo = Lo * r4;
            Ko = Ko - r5;
            PH = PH - r7;
            NF = NF - r8;
            EF = EF - r9;
        }

        public double Rc //椭球体长半轴
        {
          get 
          {
              return semiMajorAxis;
          }
          set 
          {
              semiMajorAxis = value;
          }
        }

        public double Ac //椭球体扁率
        {
            get
            {
                return flattening;
            }
            set
            {
                flattening = value;
            }
        }

        public double Lo //中央子午线经度，单位：弧度
        {
            get
            {
                return centralMeridian;
            }
            set
            {
                centralMeridian = value;
            }
        }

        public string szLo //中央子午线的度分秒字符串
        {
            get
            {
                return Coord.RadianStrOut(3, centralMeridian, false);
            }
            set
            {
                centralMeridian = Coord.GetRadian(3, value, false);
            }
        }

        public double Bo	//中央纬线经度，单位：弧度
        {
            get
            {
                return originLatitude;
            }
            set
            {
                originLatitude = value;
            }
        }
        public string szBo //中央纬线经度的度分秒字符串
        {
            get
            {
                return Coord.RadianStrOut(3, originLatitude, true);
            }
            set
            {
                originLatitude = Coord.GetRadian(3, value, true);
            }
        }

        public double NF	//北坐标平移量
        {
            get { return falseNorthing; }
            set { falseNorthing = value; }
        }

        public double EF	//东坐标平移量
        {
            get { return falseEasting; }
            set { falseEasting = value; }
        }

        public double EC	//横轴墨卡托投影对标准纬圈上东的距离
        {
            get { return eastingAtCenter; }
            set { eastingAtCenter = value; }
        }

        public double NC	//横轴墨卡托投影对标准纬圈上北的距离
        {
            get { return northingAtCenter; }
            set { northingAtCenter = value; }
        }

        public double FE	//横轴墨卡托投影对中央子午线上东的距离
        {
            get { return falseEastingTM; }
            set { falseEastingTM = value; }
        }

        public double FN	//横轴墨卡托投影对中央子午线上北的距离
        {
            get { return falseNorthingTM; }
            set { falseNorthingTM = value; }
        }

        public double B1	//投影参考纬线，单位：弧度
        {
            get { return standardParallel1; }
            set { standardParallel1 = value; }
        }

        public string szB1	//投影参考纬线度分秒字符串
        {
            get
            {
                return Coord.RadianStrOut(3, standardParallel1, true);
            }
            set
            {
                standardParallel1 = Coord.GetRadian(3, value, true);
            }
        }

        public double B2	//投影参考纬线，单位：弧度
        {
            get { return standardParallel2; }
            set { standardParallel2 = value; }
        }

        public string szB2	//投影参考纬线度分秒字符串
        {
            get
            {
                return Coord.RadianStrOut(3, standardParallel2, true);
            }
            set
            {
                standardParallel2 = Coord.GetRadian(3, value, true);
            }
        }

        public double Bf	//倾斜轴纬度，单位：弧度
        {
            get { return obliqueLatitude; }
            set { obliqueLatitude = value; }
        }

        public double Lf	//倾斜轴经度，单位：弧度
        {
            get { return obliqueLongitude; }
            set { obliqueLongitude = value; }
        }

        public double Bc	//中央纬线经度，单位：弧度
        {
            get
            {
                return centerLatitude;
            }
            set
            {
                centerLatitude = value;
            }
        }
        public string szBc //中央纬线经度的度分秒字符串
        {
            get
            {
                return Coord.RadianStrOut(3, centerLatitude, true);
            }
            set
            {
                centerLatitude = Coord.GetRadian(3, value, true);
            }
        }

        public double Lc	//高斯投影中央子午线经度，单位：弧度
        {
            get { return gaussMeridian; }
            set { gaussMeridian = value; }
        }

        public double Bp	//起始纬度，单位：弧度
        {
            get { return startLatitude; }
            set { startLatitude = value; }
        }

        public double Li	//起始经度，单位：弧度
        {
            get { return startLongitude; }
            set { startLongitude = value; }
        }

        public double Ko	//中央子午线尺长比
        {
            get
            {
                return meridianScale;
            }
            set
            {
                meridianScale = value;
            }
        }

        public double Kc	//中央纬线尺长比
        {
            get { return parallelScale; }
            set { parallelScale = value; }
        }

        public double Kp	//笛卡尔平面正射投影比例尺
        {
            get { return planeScale; }
            set { planeScale = value; }
        }

        public int W	//高斯投影带号
        {
            get { return zoneNumber; }
            set { zoneNumber = value; }
        }

        public double PH	//投影面正常高
        {
            get { return projectionHeight; }
            set { projectionHeight = value; }
        }

        public int Add	//选中附加参数数（6或7）
        {
            get { return additionalCount; }
            set { additionalCount = value; }
        }

        public bool bAdd	//是否是第1种附加参数，true--前3个，false--中间3个
        {
            get { return isFirstAdditional; }
            set { isFirstAdditional = value; }
        }

        public bool North	//南北坐标标识，true―正常、false―相反
        {
            get { return northNormal; }
            set { northNormal = value; }
        }

        public bool Eath	//东西坐标标识，true―正常、false―相反
        {
            get { return eastNormal; }
            set { eastNormal = value; }
        }

        //深拷贝，返回当前实例对象的复制对象
        public QUADATIAProjPars Clone()
        {
            QUADATIAProjPars aCopy = new QUADATIAProjPars(true);
            aCopy.flattening = this.flattening;
            aCopy.additionalCount = this.additionalCount;
            aCopy.standardParallel1 = this.standardParallel1;
            aCopy.standardParallel2 = this.standardParallel2;
            aCopy.isFirstAdditional = this.isFirstAdditional;
            aCopy.centerLatitude = this.centerLatitude;
            aCopy.eastNormal = this.eastNormal;
            aCopy.obliqueLatitude = this.obliqueLatitude;
            aCopy.northNormal = this.northNormal;
            aCopy.originLatitude = this.originLatitude;
            aCopy.startLatitude = this.startLatitude;
            aCopy.eastingAtCenter = this.eastingAtCenter;
            aCopy.falseEasting = this.falseEasting;
            aCopy.falseEastingTM = this.falseEastingTM;
            aCopy.falseNorthingTM = this.falseNorthingTM;
            aCopy.parallelScale = this.parallelScale;
            aCopy.meridianScale = this.meridianScale;
            aCopy.planeScale = this.planeScale;
            aCopy.gaussMeridian = this.gaussMeridian;
            aCopy.obliqueLongitude = this.obliqueLongitude;
            aCopy.startLongitude = this.startLongitude;
            aCopy.centralMeridian = this.centralMeridian;
            aCopy.northingAtCenter = this.northingAtCenter;
            aCopy.falseNorthing = this.falseNorthing;
            aCopy.projectionHeight = this.projectionHeight;
            aCopy.semiMajorAxis = this.semiMajorAxis;
            aCopy.zoneNumber = this.zoneNumber;

            aCopy.EncryptionPWD = this.EncryptionPWD;
            aCopy.IsEncrypted = this.IsEncrypted;

            return aCopy;
        }

        public string GetString()
        {
            string aStr = "";
            aStr = aStr + Coord.myPadLeft(Properties.Resources.txtCentralMeridan, 30) + this.szLo + "\r\n";//中央子午线
            aStr = aStr + Coord.myPadLeft(Properties.Resources.txtCentralLatitude, 30) + this.szBo + "\r\n";//中央纬线
            aStr = aStr + Coord.myPadLeft(Properties.Resources.txtLatitude, 30) + this.szBc + "\r\n";//纬度
            aStr = aStr + Coord.myPadLeft(Properties.Resources.txtK, 30) + this.Ko.ToString() + "\r\n";//尺长比
            aStr = aStr + Coord.myPadLeft(Properties.Resources.txtPrjHeight, 30) + this.PH.ToString() + "\r\n";//投影面高程PH
            aStr = aStr + Coord.myPadLeft(Properties.Resources.txtLat1, 30) + this.szB1 + "\r\n";// 第一标准纬线;
            aStr = aStr + Coord.myPadLeft(Properties.Resources.txtLat2, 30) + this.szB2 + "\r\n";// 第二标准纬线;
            aStr = aStr + Coord.myPadLeft(Properties.Resources.txtFalseNorth, 30) + this.NF.ToString() + "\r\n";//北偏移量
            aStr = aStr + Coord.myPadLeft(Properties.Resources.txtFalseEast, 30) + this.EF.ToString() + "\r\n";//东偏移量
            return aStr;
        }
        //相等运算符重载
        public static bool operator == (QUADATIAProjPars par1, QUADATIAProjPars par2)
        {
            //比较对象成员
            if (par1.flattening != par2.flattening) return false;
            if (par1.standardParallel1 != par2.standardParallel1)	return false;
	        if (par1.standardParallel2 != par2.standardParallel2)	return false;
            if (par1.isFirstAdditional != par2.isFirstAdditional)	return false;
            if (par1.centerLatitude != par2.centerLatitude)	return false;
            if (par1.eastNormal != par2.eastNormal)	return false;
            if (par1.obliqueLatitude != par2.obliqueLatitude)	return false;
            if (par1.northNormal != par2.northNormal)	return false;
            if (par1.originLatitude != par2.originLatitude)	return false;
            if (par1.startLatitude != par2.startLatitude)	return false;
            if (par1.eastingAtCenter != par2.eastingAtCenter)	return false;
            if (par1.falseEasting != par2.falseEasting)	return false;
            if (par1.falseEastingTM != par2.falseEastingTM)	return false;
            if (par1.falseNorthingTM != par2.falseNorthingTM)	return false;
            if (par1.parallelScale != par2.parallelScale)	return false;
            if (par1.meridianScale != par2.meridianScale)	return false;
            if (par1.planeScale != par2.planeScale)	return false;
            if (par1.gaussMeridian != par2.gaussMeridian)	return false;
            if (par1.obliqueLongitude != par2.obliqueLongitude)	return false;
            if (par1.startLongitude != par2.startLongitude)	return false;
            if (par1.centralMeridian != par2.centralMeridian)	return false;
            if (par1.northingAtCenter != par2.northingAtCenter)	return false;
            if (par1.falseNorthing != par2.falseNorthing)	return false;
            if (par1.projectionHeight != par2.projectionHeight)	return false;
            if (par1.semiMajorAxis != par2.semiMajorAxis)	return false;
            if (par1.zoneNumber != par2.zoneNumber)	return false;

            return true;
        }

        //不等运算符重载
        public static bool operator != (QUADATIAProjPars par1, QUADATIAProjPars par2)
        {
            return !(par1 == par2);
        }
    }

    public struct QUADATIAFourPar
    {
        public int IsEncrypted;
        public double EncryptionPWD;
        private double deltaX;
        private double deltaY;
        private double rotation;
        private double scale;
        public void DataTextOut(StreamWriter sw, StreamReader rw,int nVersion, bool bStore)
        {
            if (bStore)        //存储当前的数据信息文件
            {
                if (nVersion >= 1)
                {
                    sw.WriteLine(DX.ToString());
                    sw.WriteLine(DY.ToString());
                    sw.WriteLine(T.ToString());
                    sw.WriteLine(K.ToString());
                }
            }
            else
            {
                if (nVersion >= 1)
                {
                    string strTemp;
                    strTemp = rw.ReadLine();
                    DX = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    DY = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    T = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    K = double.Parse(strTemp);
                }
            }
        }
        public void Encrypt(double pwd)
        {
            rand.r = pwd + 4;
            double r1 = rand.NextInt(10000000);
            double r2 = rand.NextInt(10000000);
            double r3 = rand.NextInt(100);
            double r4 = rand.NextInt(100);

            DX = DX + r1;
            DY = DY + r2;
            T = T / r3;
            K = K / r4;
        }

        public void Decrypt(double pwd)
        {
            rand.r = pwd + 4;
            double r1 = rand.NextInt(10000000);
            double r2 = rand.NextInt(10000000);
            double r3 = rand.NextInt(100);
            double r4 = rand.NextInt(100);

            DX = DX - r1;
            DY = DY - r2;
            T = T * r3;
            K = K * r4;
        }
        public string GetString()
        {
            string aStr = "";
            aStr = aStr + Coord.myPadLeft(Properties.Resources.txtDX, 60) + DX.ToString() + "\r\n";
            aStr = aStr + Coord.myPadLeft(Properties.Resources.txtDY, 60) + DY.ToString() + "\r\n";
            aStr = aStr + Coord.myPadLeft(Properties.Resources.txtRoatation, 60) + Coord.Radian2DMS(3, T, false, false) + "\r\n";
            aStr = aStr + Coord.myPadLeft(Properties.Resources.txtScale, 60) + K.ToString() + "\r\n";
            return aStr;
        }
        public double DX		//X向平移量
        {
          get 
          {
              return deltaX;
          }
          set 
          {
              deltaX = value;
          }
        }

        public double DY		//Y向平移量
        {
            get
            {
                return deltaY;
            }
            set
            {
                deltaY = value;
            }
        }

        public double T		//旋转角
        {
            get
            {
                return rotation;
            }
            set
            {
                rotation = value;
            }
        }

        public string szT //旋转角的度分秒字符串
        {
            get
            {
                return Coord.Radian2DMS(3, rotation, false, true);
            }
            set
            {
                rotation = Coord.DMSParser(3, value);
            }
        }

        public double K		//比例尺变化系数
        {
            get
            {
                return scale;
            }
            set
            {
                scale = value;
            }
        }

        //深拷贝
        public QUADATIAFourPar Clone()
        {
            QUADATIAFourPar aCopy = new QUADATIAFourPar();
            aCopy.deltaX = this.deltaX;
            aCopy.deltaY = this.deltaY;
            aCopy.scale = this.scale;
            aCopy.rotation = this.rotation;
            aCopy.EncryptionPWD = this.EncryptionPWD;
            aCopy.IsEncrypted = this.IsEncrypted;
            return aCopy;
        }

        //相等运算符
        public static bool operator == (QUADATIAFourPar par1, QUADATIAFourPar par2)
        {
            if (par1.deltaX != par2.deltaX)
                return false;
            if (par1.deltaY != par2.deltaY)
                return false;
            if (par1.scale != par2.scale)
                return false;
            if (par1.rotation != par2.rotation)
                return false;
            return true;
        }

        //不等运算符
        public static bool operator != (QUADATIAFourPar par1, QUADATIAFourPar par2)
        {
            if (par1.deltaX != par2.deltaX)
                return true;
            if (par1.deltaY != par2.deltaY)
                return true;
            if (par1.scale != par2.scale)
                return true;
            if (par1.rotation != par2.rotation)
                return true;
            return false;
        }
    }

    public struct ZHDTGOFourPar
    {
        private double deltaX;
        private double deltaY;
        private double rotation;
        private double scale;
        private double originX;
        private double originY;
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            if (bStore)        //存储当前的数据信息文件
            {
                if (nVersion >= 1)
                {
                    sw.WriteLine(DX.ToString());
                    sw.WriteLine(DY.ToString());
                    sw.WriteLine(T.ToString());
                    sw.WriteLine(K.ToString());
                    sw.WriteLine(X0.ToString());
                    sw.WriteLine(Y0.ToString());
                }
            }
            else
            {
                if (nVersion >= 1)
                {
                    string strTemp;
                    strTemp = rw.ReadLine();
                    DX = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    DY = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    T = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    K = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    X0 = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    Y0 = double.Parse(strTemp);
                }
            }
        }
        public string GetString()
        {
            string aStr = "";
            aStr = aStr + Properties.Resources.txtX0 + X0.ToString() + "\r\n";
            aStr = aStr + Properties.Resources.txtY0 + Y0.ToString() + "\r\n";
            aStr = aStr + Properties.Resources.txtDX + DX.ToString() + "\r\n";
            aStr = aStr + Properties.Resources.txtDY + DY.ToString() + "\r\n";
            aStr = aStr + Properties.Resources.txtRoatation + T.ToString() + "\r\n";
            aStr = aStr + Properties.Resources.txtScale + K.ToString() + "\r\n";
            return aStr;
        }
        public double DX		//X向平移量
        {
            get
            {
                return deltaX;
            }
            set
            {
                deltaX = value;
            }
        }

        public double DY		//Y向平移量
        {
            get
            {
                return deltaY;
            }
            set
            {
                deltaY = value;
            }
        }

        public double T		//旋转角
        {
            get
            {
                return rotation;
            }
            set
            {
                rotation = value;
            }
        }
        public string szT //旋转角的度分秒字符串
        {
            get
            {
                return Coord.Radian2DMS(3, rotation, false, true);
            }
            set
            {
                rotation = Coord.DMSParser(3, value);
            }
        }

        public double K		//比例尺变化系数
        {
            get
            {
                return scale;
            }
            set
            {
                scale = value;
            }
        }

        public double X0         //平移旋转的中心X0
        {
            get
            {
                return originX;
            }
            set
            {
                originX = value;
            }
        }

        public double Y0         //平移旋转的中心Y0
        {
            get
            {
                return originY;
            }
            set
            {
                originY = value;
            }
        }


        //深拷贝
        public ZHDTGOFourPar Clone()
        {
            ZHDTGOFourPar aCopy = new ZHDTGOFourPar();
            aCopy.deltaX = this.deltaX;
            aCopy.deltaY = this.deltaY;
            aCopy.scale = this.scale;
            aCopy.rotation = this.rotation;
            aCopy.originX = this.originX;
            aCopy.originY = this.originY;
            return aCopy;
        }

        //相等运算符  
        public static bool operator == (ZHDTGOFourPar par1, ZHDTGOFourPar par2)
        {
            if (par1.deltaX != par2.deltaX)
                return false;
            if (par1.deltaY != par2.deltaY)
                return false;
            if (par1.scale != par2.scale)
                return false;
            if (par1.rotation != par2.rotation)
                return false;
            if (par1.originX != par2.originX)
                return false;
            if (par1.originY != par2.originY)
                return false;
            return true;
        }

        //不等运算符  
        public static bool operator != (ZHDTGOFourPar par1, ZHDTGOFourPar par2)
        {
            if (par1.deltaX != par2.deltaX)
                return true;
            if (par1.deltaY != par2.deltaY)
                return true;
            if (par1.scale != par2.scale)
                return true;
            if (par1.rotation != par2.rotation)
                return true;
            if (par1.originX != par2.originX)
                return true;
            if (par1.originY != par2.originY)
                return true;
            return false;
        }

    }

    public struct QUADATIAFreeFourPar
    {
        private double deltaX;
        private double deltaY;
        private double rotation;
        private double scale;
        private double originX;
        private double originY;
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            if (bStore)        //存储当前的数据信息文件
            {
                if (nVersion >= 1)
                {
                    sw.WriteLine(DX.ToString());
                    sw.WriteLine(DY.ToString());
                    sw.WriteLine(T.ToString());
                    sw.WriteLine(K.ToString());
                    sw.WriteLine(X0.ToString());
                    sw.WriteLine(Y0.ToString());
                }
            }
            else
            {
                if (nVersion >= 1)
                {
                    string strTemp;
                    strTemp = rw.ReadLine();
                    DX = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    DY = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    T = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    K = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    X0 = double.Parse(strTemp);
                    strTemp = rw.ReadLine();
                    Y0 = double.Parse(strTemp);
                }
            }
        }
        public string GetString()
        {
            string aStr = "";
            aStr = aStr + Properties.Resources.txtX0 + X0.ToString() + "\r\n";
            aStr = aStr + Properties.Resources.txtY0 + Y0.ToString() + "\r\n";
            aStr = aStr + Properties.Resources.txtDX + DX.ToString() + "\r\n";
            aStr = aStr + Properties.Resources.txtDY + DY.ToString() + "\r\n";
            aStr = aStr + Properties.Resources.txtRoatation + T.ToString() + "\r\n";
            aStr = aStr + Properties.Resources.txtScale + K.ToString() + "\r\n";
            return aStr;
        }
        public double DX		//X向平移量
        {
            get
            {
                return deltaX;
            }
            set
            {
                deltaX = value;
            }
        }

        public double DY		//Y向平移量
        {
            get
            {
                return deltaY;
            }
            set
            {
                deltaY = value;
            }
        }

        public double T		//旋转角
        {
            get
            {
                return rotation;
            }
            set
            {
                rotation = value;
            }
        }
        public string szT //旋转角的度分秒字符串
        {
            get
            {
                return Coord.Radian2DMS(3, rotation, false, true);
            }
            set
            {
                rotation = Coord.DMSParser(3, value);
            }
        }

        public double K		//比例尺变化系数
        {
            get
            {
                return scale;
            }
            set
            {
                scale = value;
            }
        }

        public double X0         //平移旋转的中心X0
        {
            get
            {
                return originX;
            }
            set
            {
                originX = value;
            }
        }

        public double Y0         //平移旋转的中心Y0
        {
            get
            {
                return originY;
            }
            set
            {
                originY = value;
            }
        }

        //深拷贝
        public QUADATIAFreeFourPar Clone()
        {
            QUADATIAFreeFourPar aCopy = new QUADATIAFreeFourPar();
            aCopy.deltaX = this.deltaX;
            aCopy.deltaY = this.deltaY;
            aCopy.scale = this.scale;
            aCopy.rotation = this.rotation;
            aCopy.originX = this.originX;
            aCopy.originY = this.originY;
            return aCopy;
        }

        //相等运算符
        public static bool operator == (QUADATIAFreeFourPar par1, QUADATIAFreeFourPar par2)
        {
            if (par1.deltaX != par2.deltaX)
                return false;
            if (par1.deltaY != par2.deltaY)
                return false;
            if (par1.scale != par2.scale)
                return false;
            if (par1.rotation != par2.rotation)
                return false;
            if (par1.originX != par2.originX)
                return false;
            if (par1.originY != par2.originY)
                return false;
            return true;
        }

        //不等运算符  
        public static bool operator != (QUADATIAFreeFourPar par1, QUADATIAFreeFourPar par2)
        {
            if (par1.deltaX != par2.deltaX)
                return true;
            if (par1.deltaY != par2.deltaY)
                return true;
            if (par1.scale != par2.scale)
                return true;
            if (par1.rotation != par2.rotation)
                return true;
            if (par1.originX != par2.originX)
                return true;
            if (par1.originY != par2.originY)
                return true;
            return false;
        }

    }

}

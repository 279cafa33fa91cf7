/*
 * Holds the in-memory records for a satellite observation file and for broadcast ephemerides: a
 * file header, per-epoch observation groups, and per-satellite observation values for GPS, GLONASS
 * and BeiDou, plus one BeiDou ephemeris record. ObsFileHeader carries a list of OneKinematic
 * spans. EpochObserv bundles one Observ, one GloOneObserv and one CmpOneObserv, and each of these
 * owns an array of per-satellite records. Every class implements ISerializable by hand:
 * GetObjectData writes each field under a string key, and the matching constructor reads it back
 * by that same key, so the two methods must change together.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Position;
using AntennaAndReceiver;

namespace GPSData
{
    #region 信息头文件
    /// <summary>
    /// One kinematic observation span taken from an observation file: marker identity, height,
    /// north and east offset corrections, an exact reference coordinate, and the start and end
    /// epochs. Implementing IComparable lets a list of spans be sorted into time order.
    /// </summary>
    [Serializable]
    public class OneKinematic
        : System.Runtime.Serialization.ISerializable, IComparable
    {
        public string markername=""; //标记名
        public string markerNumber="";//标记编号
        public double deltaH=0;      //高程方向的偏差改正
        public double deltaN=0;      //北方向的偏差改正
        public double deltaE=0;      //东方向的偏差改正
        public double X=0;//准确坐标
        public double Y=0;
        public double Z=0;
        public GPStime starttime=new GPStime();//开始动态观测的时刻，以观测文件中的时刻时间为准。
        public GPStime endtime=new GPStime();//结束动态观测的时刻，以观测文件中的时刻时间为准。
        /// <summary>
        /// Orders spans by starttime and breaks ties by endtime, both through GPStime.CompareTo.
        /// For example, two spans that start at the same epoch and end at t+10 s and t+20 s sort
        /// with the t+10 s span first; a span that starts earlier sorts first whatever its end.
        /// </summary>
        public int CompareTo(object obj)
        {//从小到大排序用的。
            // An argument of any other type, or null, fails this test and throws ArgumentException
            // instead of being ordered.
            if (obj is OneKinematic)
            {
                OneKinematic k1 = (OneKinematic)obj;
                int res = starttime.CompareTo(k1.starttime);
                if (res == 0)
                    return endtime.CompareTo(k1.endtime);
                else return res;
            }
            else throw new ArgumentException("obj is not a OneKinematic");
        }
        public OneKinematic() { }
        /// <summary>
        /// Deserialization constructor called by the formatter. It looks up every value by the key
        /// GetObjectData wrote. A key missing from the stored data makes SerializationInfo throw
        /// SerializationException, so renaming a key breaks reading data written earlier.
        /// </summary>
        public OneKinematic(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            markername = info.GetString("markername");
            markerNumber= info.GetString("markerNumber");
            deltaH = info.GetDouble("deltaH");
            deltaN = info.GetDouble("deltaN");
            deltaE = info.GetDouble("deltaE");
            X = info.GetDouble("X");
            Y = info.GetDouble("Y");
            Z = info.GetDouble("Z");
            // GetValue returns object, so each time is cast back. The stored GPStime is rebuilt by
            // the formatter, which requires GPStime to be serializable itself.
            starttime = (GPStime)info.GetValue("starttime", typeof(GPStime));
            endtime = (GPStime)info.GetValue("endtime", typeof(GPStime));
        }
        /// <summary>
        /// Writes the fields under fixed string keys. A new field has to be added both here and in
        /// the constructor above; otherwise it comes back from a round trip holding only its
        /// initializer value.
        /// </summary>
        public void GetObjectData(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("markername", markername);
            info.AddValue("markerNumber", markerNumber);
            info.AddValue("deltaH", deltaH);
            info.AddValue("deltaN", deltaN);
            info.AddValue("deltaE", deltaE);
            info.AddValue("X", X);
            info.AddValue("Y", Y);
            info.AddValue("Z", Z);
            info.AddValue("starttime", starttime);
            info.AddValue("endtime", endtime);
        }
    }
    /// <summary>
    /// Header information of one observation file: epoch count and interval, marker and antenna
    /// data, approximate receiver position, observation-type table, time span, ionosphere and UTC
    /// parameters, and file type and version. The fields are public and filled by the code that
    /// reads the file; this class only stores and serializes them.
    /// </summary>
    [Serializable]
    public class ObsFileHeader
        : System.Runtime.Serialization.ISerializable
    {
        #region 信息头文件

        /// <summary>
        /// EpochNum and Internal have no initializer, so they hold 0 until set.
        /// </summary>
        public int EpochNum; //观测文件内历元的总数
        public double Internal;     //观测文件的时间间隔
        public string MarkerName = ""; //标记名
        public string MarkerNumber = "";//标记编号

        /// <summary>
        /// Starts empty. Entries can be put in time order with List.Sort through
        /// OneKinematic.CompareTo, which compares start time and then end time.
        /// </summary>
        public List<OneKinematic> KinematicInfo = new List<OneKinematic>();

        public int ApproxPosSourceType = 0;
        /*接收机近似坐标的来源类型：
        若观测文件头中记录的近似坐标不为0，来源类型为2（观测文件记录的近似坐标），
        若为0，来源类型为3（检核文件记录的近似坐标）。 */
        public SpatialPosition ApproxPos = new SpatialPosition();

        /// <summary>
        /// Allocated with 13 slots by default, but deserialization replaces the array with the
        /// stored one, so code should use GPSObsType.Length rather than assume 13.
        /// </summary>
        public int[] GPSObsType = new int[13];
        public GPStime quadatiaTime = new GPStime();
        public GPStime startTime = new GPStime();
        public GPStime endTime = new GPStime();
        public int NavStartWeek = 0;
        public int NavEndWeek = 0;
        public double UTCLeap = 0;	//差 UT1-UTC 以秒为单位的校正值（必要时）
        public Antenna ant = new Antenna("", "unknown");
        public string RoverID = "1234567";
        public Receiver rover = new Receiver();   //接收机型号
        public double AntiHeight = 0;
        public int AntHType;    //0没有偏心天线，1偏心天线
        public double deltaE = 0;
        public double deltaN = 0;
        public double trueAntiHeight = 0;

        //电离层修正参数
        public bool IsHaveIonParameters = false;        //观测文件中是否含有电离层参数定义语句
        /// <summary>
        /// Four coefficients each by default. Like GPSObsType, both arrays are replaced on
        /// deserialization, so their length comes from the stored data.
        /// </summary>
        public double[] IonoAlpha = new double[4];      //alpah系数
        public double[] IonoBeta = new double[4];       //beta系数

        //该部分目前来自观测文件中的参数
        public double UTC_A0 = 0;       //UTC时间参数常数项(秒）
        public double UTC_A1 = 0;       //UTC时间参数一阶项
        /// <summary>
        /// This is an unsigned 64-bit value, so it is read back with GetUInt64; changing the
        /// field's type means changing that getter too.
        /// </summary>
        public UInt64 UTC_T = 0;        //UTC参考时间参数
        public int UTC_W =0;            //UTC参考时间参数;

        public ObsFileType ObsType;//观测文件类型
        public int iObsVersion = 0; //观测文件RINEX格式版本

        #endregion 信息头文件

        public ObsFileHeader() { }
        /// <summary>
        /// Reads the header back key by key. The read order is free because lookups are by name,
        /// but each key string must equal the one written in GetObjectData. KinematicInfo,
        /// ApproxPos, ant, rover and the arrays come back as new objects from the formatter and
        /// replace the ones created by the field initializers.
        /// </summary>
        public ObsFileHeader(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            MarkerName = info.GetString("MarkerName");
            MarkerNumber = info.GetString("MarkerNumber");
            KinematicInfo = (List<OneKinematic>)info.GetValue("KinematicInfo", typeof(List<OneKinematic>));
            ApproxPosSourceType = info.GetInt32("ApproxPosSourceType");
            ApproxPos = (SpatialPosition)info.GetValue("ApproxPos", typeof(SpatialPosition));
            GPSObsType = (int[])info.GetValue("GPSObsType", typeof(int[]));
            quadatiaTime = (GPStime)info.GetValue("quadatiaTime", typeof(GPStime));
            startTime = (GPStime)info.GetValue("startTime", typeof(GPStime));
            endTime = (GPStime)info.GetValue("endTime", typeof(GPStime));
            NavStartWeek = info.GetInt32("NavStartWeek");
            NavEndWeek = info.GetInt32("NavEndWeek");
            EpochNum = info.GetInt32("EpochNum");
            Internal = info.GetDouble("Internal");
            UTCLeap = info.GetDouble("UTCLeap");
            ant = (Antenna)info.GetValue("ant", typeof(Antenna));
            RoverID = info.GetString("RoverID");
            rover = (Receiver)info.GetValue("rover", typeof(Receiver));
            AntiHeight = info.GetDouble("AntiHeight");
            AntHType = info.GetInt32("AntHType");
            deltaE = info.GetDouble("deltaE");
            deltaN = info.GetDouble("deltaN");
            trueAntiHeight = info.GetDouble("trueAntiHeight");
            IsHaveIonParameters = info.GetBoolean("IsHaveIonParameters");
            IonoAlpha = (double[])info.GetValue("IonoAlpha", typeof(double[]));
            IonoBeta = (double[])info.GetValue("IonoBeta", typeof(double[]));
            UTC_A0 = info.GetDouble("UTC_A0");
            UTC_A1 = info.GetDouble("UTC_A1");
            UTC_T = info.GetUInt64("UTC_T");
            UTC_W = info.GetInt32("UTC_W");
            ObsType = (ObsFileType)info.GetValue("ObsType", typeof(ObsFileType));
            iObsVersion = info.GetInt32("iObsVersion");
        }
        /// <summary>
        /// Mirror of the constructor above. Every field is written under the key the constructor
        /// reads, and nested objects such as KinematicInfo and ApproxPos are serialized in turn by
        /// the formatter.
        /// </summary>
        public void GetObjectData(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("MarkerName", MarkerName);
            info.AddValue("MarkerNumber", MarkerNumber);
            info.AddValue("KinematicInfo", KinematicInfo);
            info.AddValue("ApproxPosSourceType", ApproxPosSourceType);
            info.AddValue("ApproxPos", ApproxPos);
            info.AddValue("GPSObsType", GPSObsType);
            info.AddValue("quadatiaTime", quadatiaTime);
            info.AddValue("startTime", startTime);
            info.AddValue("endTime", endTime);
            info.AddValue("NavStartWeek", NavStartWeek);
            info.AddValue("NavEndWeek", NavEndWeek);
            info.AddValue("EpochNum", EpochNum);
            info.AddValue("Internal", Internal);
            info.AddValue("UTCLeap", UTCLeap);
            info.AddValue("ant", ant);
            info.AddValue("RoverID", RoverID);
            info.AddValue("rover", rover);
            info.AddValue("AntiHeight", AntiHeight);
            info.AddValue("AntHType", AntHType);
            info.AddValue("deltaE", deltaE);
            info.AddValue("deltaN", deltaN);
            info.AddValue("trueAntiHeight", trueAntiHeight);
            info.AddValue("IsHaveIonParameters", IsHaveIonParameters);
            info.AddValue("IonoAlpha", IonoAlpha);
            info.AddValue("IonoBeta", IonoBeta);
            info.AddValue("UTC_A0", UTC_A0);
            info.AddValue("UTC_A1", UTC_A1);
            info.AddValue("UTC_T", UTC_T);
            info.AddValue("UTC_W", UTC_W);
            info.AddValue("ObsType", ObsType);
            info.AddValue("iObsVersion", iObsVersion);
        }
    }
    /// <summary>
    /// All observations of one epoch: a shared epoch time plus one observation group for each
    /// satellite system (GPS, GLONASS, BeiDou).
    /// </summary>
    [Serializable]
    public class EpochObserv
        : System.Runtime.Serialization.ISerializable
    {
        public GPStime EpochTime;
        public Observ Gps;
        public GloOneObserv Glo;//GLONASS
        public CmpOneObserv Cmp;//北斗

        /// <summary>
        /// Creates empty groups rather than leaving them null, so code can read obsnum or loop over
        /// the arrays of a system that had no satellites in this epoch.
        /// </summary>
        public EpochObserv()
        {
            EpochTime = new GPStime();
            Gps = new Observ();
            Glo = new GloOneObserv();
            Cmp = new CmpOneObserv();
        }
        public EpochObserv(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            // Each nested group is rebuilt through its own deserialization constructor. A key
            // change inside Observ, GloOneObserv or CmpOneObserv therefore also affects stored
            // EpochObserv data.
            EpochTime = (GPStime)info.GetValue("EpochTime", typeof(GPStime));
            Gps = (Observ)info.GetValue("Gps", typeof(Observ));
            Glo = (GloOneObserv)info.GetValue("Glo", typeof(GloOneObserv));
            Cmp = (CmpOneObserv)info.GetValue("Cmp", typeof(CmpOneObserv));
        }
        public void GetObjectData(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("EpochTime", EpochTime);
            info.AddValue("Gps", Gps);
            info.AddValue("Glo", Glo);
            info.AddValue("Cmp", Cmp);
        }
    }

    /// <summary>
    /// Observations of one BeiDou satellite at one epoch, identified by Prn. The fields follow
    /// RINEX observation codes (L carrier phase, C and P pseudorange, D Doppler, S signal strength)
    /// on bands 1, 2 and 5. A value never assigned stays 0.0, so a zero cannot be told apart from a
    /// missing observation.
    /// </summary>
    [Serializable]
    public class CmpObsev
        : System.Runtime.Serialization.ISerializable
    {
        public Int16 Prn;
        public double L1;
        public double L2;
        public double L5;
        public double C1;
        public double P1;
        public double P2;
        public double P5;
        public double D1;
        public double D2;
        public double D5;
        public double S1;
        public double S2;
        public double S5;
        public CmpObsev() { }
        /// <summary>
        /// Reads the fourteen values back by the keys GetObjectData writes. Prn is stored as Int16,
        /// so it is read with GetInt16.
        /// </summary>
        public CmpObsev(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            Prn = info.GetInt16("Prn");
            L1 = info.GetDouble("L1");
            L2 = info.GetDouble("L2");
            L5 = info.GetDouble("L5");
            C1 = info.GetDouble("C1");
            P1 = info.GetDouble("P1");
            P2 = info.GetDouble("P2");
            P5 = info.GetDouble("P5");
            D1 = info.GetDouble("D1");
            D2 = info.GetDouble("D2");
            D5 = info.GetDouble("D5");
            S1 = info.GetDouble("S1");
            S2 = info.GetDouble("S2");
            S5 = info.GetDouble("S5");
        }
        public void GetObjectData(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("Prn", Prn);
            info.AddValue("L1", L1);
            info.AddValue("L2", L2);
            info.AddValue("L5", L5);
            info.AddValue("C1", C1);
            info.AddValue("P1", P1);
            info.AddValue("P2", P2);
            info.AddValue("P5", P5);
            info.AddValue("D1", D1);
            info.AddValue("D2", D2);
            info.AddValue("D5", D5);
            info.AddValue("S1", S1);
            info.AddValue("S2", S2);
            info.AddValue("S5", S5);
        }
    }
    /// <summary>
    /// BeiDou observations of one epoch: a time tag, the per-satellite records and a count. obsnum
    /// is a separate field, not computed from CmpObsevN.Length, so code that fills the array has to
    /// set it to match.
    /// </summary>
    [Serializable]
    public class CmpOneObserv
       : System.Runtime.Serialization.ISerializable
    {
        public GPStime Gpstime;
        public CmpObsev[] CmpObsevN;
        public int obsnum;
        public CmpOneObserv()
        {
            Gpstime = new GPStime();
            // A zero-length array rather than null, so a loop over CmpObsevN on a fresh object
            // simply runs zero times.
            CmpObsevN = new CmpObsev[0];
            obsnum = 0;
        }
        public CmpOneObserv(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            Gpstime = (GPStime)info.GetValue("Gpstime", typeof(GPStime));
            CmpObsevN = (CmpObsev[])info.GetValue("CmpObsevN", typeof(CmpObsev[]));
            obsnum = info.GetInt32("obsnum");
        }
        public void GetObjectData(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("Gpstime", Gpstime);
            info.AddValue("CmpObsevN", CmpObsevN);
            info.AddValue("obsnum", obsnum);
        }
    }
    /// <summary>
    /// Same field layout and serialization keys as CmpObsev, used for GPS satellites. Keeping the
    /// two types separate gives each system its own typed array.
    /// </summary>
    [Serializable]
    public class GpsObsev
        : System.Runtime.Serialization.ISerializable
    {
        public Int16 Prn;
        public double L1;
        public double L2;
        public double L5;
        public double C1;
        public double P1;
        public double P2;
        public double P5;
        public double D1;
        public double D2;
        public double D5;
        public double S1;
        public double S2;
        public double S5;
        public GpsObsev() { }
        public GpsObsev(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            Prn = info.GetInt16("Prn");
            L1 = info.GetDouble("L1");
            L2 = info.GetDouble("L2");
            L5 = info.GetDouble("L5");
            C1 = info.GetDouble("C1");
            P1 = info.GetDouble("P1");
            P2 = info.GetDouble("P2");
            P5 = info.GetDouble("P5");
            D1 = info.GetDouble("D1");
            D2 = info.GetDouble("D2");
            D5 = info.GetDouble("D5");
            S1 = info.GetDouble("S1");
            S2 = info.GetDouble("S2");
            S5 = info.GetDouble("S5");
        }
        public void GetObjectData(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("Prn", Prn);
            info.AddValue("L1", L1);
            info.AddValue("L2", L2);
            info.AddValue("L5", L5);
            info.AddValue("C1", C1);
            info.AddValue("P1", P1);
            info.AddValue("P2", P2);
            info.AddValue("P5", P5);
            info.AddValue("D1", D1);
            info.AddValue("D2", D2);
            info.AddValue("D5", D5);
            info.AddValue("S1", S1);
            info.AddValue("S2", S2);
            info.AddValue("S5", S5);
        }
    }
    /// <summary>
    /// GPS observations of one epoch. As in CmpOneObserv, obsnum is stored separately from
    /// GpsObsevN.Length and must be kept in step by the code that fills the array.
    /// </summary>
    [Serializable]
    public class Observ
       : System.Runtime.Serialization.ISerializable
    {
        public GPStime Gpstime;
        public GpsObsev[] GpsObsevN;
        public int obsnum;
        public Observ()
        {
            Gpstime = new GPStime();
            GpsObsevN = new GpsObsev[0];
            obsnum = 0;
        }
        public Observ(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            Gpstime = (GPStime)info.GetValue("Gpstime", typeof(GPStime));
            GpsObsevN = (GpsObsev[])info.GetValue("GpsObsevN", typeof(GpsObsev[]));
            obsnum = info.GetInt32("obsnum");
        }
        public void GetObjectData(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("Gpstime", Gpstime);
            info.AddValue("GpsObsevN", GpsObsevN);
            info.AddValue("obsnum", obsnum);
        }
    }

    /// <summary>
    /// Observations of one GLONASS satellite. Beyond the GPS layout, it carries a channel number
    /// and a lock-time value for each band, all serialized under their field names.
    /// </summary>
    [Serializable]
    public class GlonassObsev
        : System.Runtime.Serialization.ISerializable
    {
        public Int16 Prn;
        public Int16 channel;
        public double L1;
        public double L2;
        public double L5;
        public double C1;
        public double P1;
        public double P2;
        public double P5;
        public double D1;
        public double D2;
        public double D5;
        public double S1;
        public double S2;
        public double S5;
        public int locktime1;
        public int locktime2;
        public int locktime5;
        public GlonassObsev() { }
        public GlonassObsev(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            Prn = info.GetInt16("Prn");
            channel = info.GetInt16("channel");
            L1 = info.GetDouble("L1");
            L2 = info.GetDouble("L2");
            L5 = info.GetDouble("L5");
            C1 = info.GetDouble("C1");
            P1 = info.GetDouble("P1");
            P2 = info.GetDouble("P2");
            P5 = info.GetDouble("P5");
            D1 = info.GetDouble("D1");
            D2 = info.GetDouble("D2");
            D5 = info.GetDouble("D5");
            S1 = info.GetDouble("S1");
            S2 = info.GetDouble("S2");
            S5 = info.GetDouble("S5");
            locktime1 = info.GetInt32("locktime1");
            locktime2 = info.GetInt32("locktime2");
            locktime5 = info.GetInt32("locktime5");
        }
        public void GetObjectData(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("Prn", Prn);
            info.AddValue("channel", channel);
            info.AddValue("L1", L1);
            info.AddValue("L2", L2);
            info.AddValue("L5", L5);
            info.AddValue("C1", C1);
            info.AddValue("P1", P1);
            info.AddValue("P2", P2);
            info.AddValue("P5", P5);
            info.AddValue("D1", D1);
            info.AddValue("D2", D2);
            info.AddValue("D5", D5);
            info.AddValue("S1", S1);
            info.AddValue("S2", S2);
            info.AddValue("S5", S5);
            info.AddValue("locktime1", locktime1);
            info.AddValue("locktime2", locktime2);
            info.AddValue("locktime5", locktime5);
        }
    }
    /// <summary>
    /// GLONASS observations of one epoch. Unlike Observ and CmpOneObserv, its time tag tk is a
    /// plain double rather than a GPStime. obsnum is again independent of GlonassObsevN.Length.
    /// </summary>
    [Serializable]
    public class GloOneObserv
        : System.Runtime.Serialization.ISerializable
    {
        public double tk;
        public GlonassObsev[] GlonassObsevN;
        public int obsnum = 0;
        public GloOneObserv()
        {
            tk = 0;
            GlonassObsevN = new GlonassObsev[0];
            obsnum = 0;
        }
        public GloOneObserv(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            tk=info.GetDouble("tk");
            GlonassObsevN = (GlonassObsev[])info.GetValue("GlonassObsevN", typeof(GlonassObsev[]));
            obsnum = info.GetInt32("obsnum");
        }
        public void GetObjectData(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("tk", tk);
            info.AddValue("GlonassObsevN", GlonassObsevN);
            info.AddValue("obsnum", obsnum);
        }
    }

    /// <summary>
    /// One broadcast ephemeris record for a BeiDou satellite. It holds the clock coefficients dAf0
    /// to dAf2, the Keplerian orbit elements with their harmonic correction terms, health,
    /// accuracy, group delay, data ages and the fit interval; units are given in the field
    /// comments.
    /// </summary>
    [Serializable]
    public class CMPNav
        : System.Runtime.Serialization.ISerializable 
    {
        #region  CMP星历消息
        /// <summary>
        /// The parameterless constructor assigns nothing, so referenceTime stays null until a
        /// caller sets it, and every numeric field starts at 0.
        /// </summary>
        public  GPStime  referenceTime ;//  接收到数据的精确时间  
        public double  lToc;//( s ) 历书参考时间 
        public long  lWeek;//( s ) 历书参考周 
        public UInt64  ulPRN;
        public double  dAf0;//( s ) 卫星钟差系数 
        public double  dAf1;//( s/s ) 卫星钟漂系数  
        public double  dAf2;//( s/s^2 ) 卫星钟漂速率系数  
        public Int32  iIODE;//数据龄期  
        public double  dCrs;//(m) 轨道半径的正弦调和项的振幅数值 
        public double  dDlta_N;//(rad/s) 对计算的平均角速度改正项   
        public double  dM0;//(rad) 过Toe的平近点角  
        public double  dCuc;//(rad) 纬度改正的余弦调和项的振幅数值 
        public double  dE;//( ) 偏心率  
        public double  dCus;//( rad ) 纬度改正的正弦调和项的振幅数值  
        public double  dSqr_A;//(m^0.5)半长轴的平方根   
        public double  lToe;//(S) 星期内参考时间   
        public double  dCic;//(rad) 轨道倾角的余弦调和项的振幅数值  
        public double  dOmega;//(rad) 轨道升交点赤经  
        public double  dCis;//(rad) 轨道倾角的正弦调和项的振幅数值   
        public double  dI;//(rad) 过Toe的轨道倾角  
        public double  dCrc;//(m) 向径的余弦调和项的振幅数值 
        public double  dW;//(rad) 近地点角距  
        public double  dOmegaDot;//(rad/s) 轨道升交点赤经变化率   
        public double  dIdot;//(rad/s) 轨道倾角变化率  
        public Int32  iL2;//(p) 测距码编码指示  
        public UInt64  ulRefWeek;//(w) 星历参考时间  
        public Int32  iL2p;//(p) 数据码 
        public double  dSatPrec;//(m) 卫星精度  
        public Int32  iSatHealth;//卫星健康信息  
        public double  dTGD;//(s) 群延迟  
        public double  dIODC;//(p) 时钟数据龄期    
       public double  tom;//( s ) 卫星星历的时戳

       public Int64 Fit_Interval;/* 拟合区间：
          4 表示前 4 个小时可以用这组轨道数据预测计算卫星位置.
          6 表示前6个小时可以用这组轨道数据预测计算卫星位置.
          8 表示前 8 个小时可以用这组轨道数据预测卫星位置.*/
        #endregion CMP星历消息

        public CMPNav()
        { }
        /// <summary>
        /// Reads each element back by name, using the getter that matches the field's type:
        /// GetInt64 for lWeek and Fit_Interval, GetUInt64 for ulPRN and ulRefWeek, and GetInt32 for
        /// iIODE, iL2, iL2p and iSatHealth.
        /// </summary>
        public CMPNav(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            referenceTime = (GPStime)info.GetValue("referenceTime", typeof(GPStime));
            lToc= info.GetDouble("lToc");
            lWeek= info.GetInt64("lWeek");
            ulPRN = info.GetUInt64("ulPRN");
            dAf0= info.GetDouble("dAf0");
            dAf1 = info.GetDouble("dAf1");
            dAf2 = info.GetDouble("dAf2");
            iIODE = info.GetInt32("iIODE");
            dCrs = info.GetDouble("dCrs");
            dDlta_N = info.GetDouble("dDlta_N");
            dM0 = info.GetDouble("dM0");
            dCuc = info.GetDouble("dCuc");
            dE = info.GetDouble("dE");
            dCus = info.GetDouble("dCus");
            dSqr_A = info.GetDouble("dSqr_A");
            lToe= info.GetDouble("lToe");
            dCic = info.GetDouble("dCic");
            dOmega = info.GetDouble("dOmega");
            dCis = info.GetDouble("dCis");
            dI = info.GetDouble("dI");
            dCrc = info.GetDouble("dCrc");
            dW = info.GetDouble("dW");
            dOmegaDot = info.GetDouble("dOmegaDot");
            dIdot= info.GetDouble("dIdot");
            iL2 = info.GetInt32("iL2");
            ulRefWeek = info.GetUInt64("ulRefWeek");
            iL2p = info.GetInt32("iL2p");
            dSatPrec = info.GetDouble("dSatPrec");
            iSatHealth = info.GetInt32("iSatHealth");
            dTGD = info.GetDouble("dTGD");
            dIODC = info.GetDouble("dIODC");
            tom = info.GetDouble("tom");
            Fit_Interval = info.GetInt64("Fit_Interval");
        }

        /// <summary>
        /// Writes every element under its field name. These keys must stay identical to the
        /// constructor's lookups, or previously stored records will fail to load.
        /// </summary>
        public void GetObjectData(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("referenceTime", referenceTime);
            info.AddValue("lToc", lToc);
            info.AddValue("lWeek", lWeek);
            info.AddValue("ulPRN", ulPRN);
            info.AddValue("dAf0", dAf0);
            info.AddValue("dAf1", dAf1);
            info.AddValue("dAf2", dAf2);
            info.AddValue("iIODE", iIODE);
            info.AddValue("dCrs", dCrs);
            info.AddValue("dDlta_N", dDlta_N);
            info.AddValue("dM0", dM0);
            info.AddValue("dCuc", dCuc);
            info.AddValue("dE", dE);
            info.AddValue("dCus", dCus);
            info.AddValue("dSqr_A", dSqr_A);
            info.AddValue("lToe", lToe);
            info.AddValue("dCic", dCic);
            info.AddValue("dOmega", dOmega);
            info.AddValue("dCis", dCis);
            info.AddValue("dI", dI);
            info.AddValue("dCrc", dCrc);
            info.AddValue("dW", dW);
            info.AddValue("dOmegaDot", dOmegaDot);
            info.AddValue("dIdot", dIdot);
            info.AddValue("iL2", iL2);
            info.AddValue("ulRefWeek", ulRefWeek);
            info.AddValue("iL2p", iL2p);
            info.AddValue("dSatPrec", dSatPrec);
            info.AddValue("iSatHealth", iSatHealth);
            info.AddValue("dTGD", dTGD);
            info.AddValue("dIODC", dIODC);
            info.AddValue("tom", tom);
            info.AddValue("Fit_Interval", Fit_Interval);
        }
    }
    #endregion 观测数据文件头文件
}

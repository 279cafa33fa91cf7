/*
 * Defines the containers that carry observations and single-point positioning results. BaseObsData
 * keeps one reference-station epoch as parallel per-satellite arrays plus PRN lists. EpochObserv
 * bundles one epoch's Gps, Glo and Cmp observations, and EpochPosResult is one epoch's solved
 * position with its standard deviations and PDOP. SinglePosResult gathers EpochPosResult values in
 * time order and derives the PDOP range. The serializable types write named entries in
 * GetObjectData and read the same names back in their serialization constructors, so a renamed key
 * must change on both sides.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using AntennaAndReceiver;
using Position;


namespace  GPSData
{
 
    /// <summary>
    /// 基准站记录的数据
    /// </summary>
    public class BaseObsData
    {
        /// <summary>
        /// epochTime and indexOfList are set independently, and nothing here checks that the index
        /// belongs to the same epoch as the time.
        /// </summary>
        private GPStime epochTime; //相应时刻,与全局数据表中时间的区别,此处指本数据对应的时刻
        private int indexOfList; //相应时刻在全局数据表中的编号
       
        /// <summary>
        /// 每颗卫星的数据
        /// </summary>
        public double[] CA = new double[GPSData.maxSatelliteCount]; 
        /// <summary>
        /// Every per-satellite array, CA included, gets GPSData.maxSatelliteCount slots at
        /// construction, so one index picks the same satellite in CA, CY, L1, L2 and channel.
        /// </summary>
        public double[] CY = new double[GPSData.maxSatelliteCount]; 
        public double[] L1= new double[GPSData.maxSatelliteCount]; 
        public double[] L2 = new double[GPSData.maxSatelliteCount];
        public short[] channel = new short[GPSData.maxSatelliteCount];

        /// <summary>
        /// 所有跟踪卫星
        /// </summary>
        public List<int> prnAll;

        /// <summary>
        /// 高于静态定位或RTK观测截至高度角的卫星集合
        /// </summary>
        public List<int> prnForL1AboveCutAngle;
        /// <summary>
        /// prnAll and the three cut-off-angle lists have no initializer and stay null until a
        /// caller assigns them.
        /// </summary>
        public List<int> prnForL2AboveCutAngle;
        public List<int> prnForL1L2AboveCutAngle;

        public GPStime EpochTime
        {
            get { return epochTime; }
            set { epochTime = value; }
        }

        public int Index
        {
            get { return indexOfList; }
            set { indexOfList = value; }
        }
    }

    /// <summary>
    /// GPS多于一个卫星的观测值
    /// </summary>
    [Serializable]
    public class EpochObserv:ISerializable
    {
        public GPStime EpochTime;//历元时刻
        /// <summary>
        /// The three system containers are created eagerly, so a newly constructed epoch starts
        /// with non-null Gps, Glo and Cmp.
        /// </summary>
        public Observ Gps = new Observ();
        public GloOneObserv Glo = new GloOneObserv();
        public CmpOneObserv Cmp = new CmpOneObserv();

        /// <summary>
        /// clockoffset is not among the serialized entries, so a deserialized epoch starts with 0
        /// here.
        /// </summary>
        public double clockoffset;

        #region ISerializable 成员
        public EpochObserv(){}

        /// <summary>
        /// Reads back exactly the four entries written by GetObjectData below; a name that is not
        /// present makes SerializationInfo.GetValue throw.
        /// </summary>
        public EpochObserv(SerializationInfo info, StreamingContext ctxt)
        {
            EpochTime = (GPStime)info.GetValue("EpochTime", typeof(GPStime));
            Gps = (Observ)info.GetValue("Gps", typeof(Observ));
            Glo = (GloOneObserv)info.GetValue("Glo", typeof(GloOneObserv));
            Cmp = (CmpOneObserv)info.GetValue("Cmp", typeof(CmpOneObserv));
        }
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("EpochTime", EpochTime);
            info.AddValue("Gps", Gps);
            info.AddValue("Glo", Glo);
            info.AddValue("Cmp", Cmp);
        }
        #endregion

    }

    /// <summary>
    /// 单点定位历元结果
    /// </summary>
    [Serializable]
    public class EpochPosResult:ISerializable
    {
        /// <summary>
        /// 分别是使用的卫星个数，纬度，经度，高度，钟差
        /// </summary>
        public UInt16 usedNum;
        public float Latitude,Longitude,Height,ClockBias;
        public float Stdx,Stdy,Stdh,StdClk;
        public float StdX, StdY, StdZ;
        /// <summary>
        /// PDOP is neither written nor read by the serialization members, so a deserialized result
        /// reads it back as 0.
        /// </summary>
        public float PDOP;

        public EpochPosResult() { }

        #region ISerializable 成员

        public EpochPosResult(SerializationInfo info, StreamingContext context)
        {
            usedNum = info.GetUInt16("usedNum");
            // Latitude, Longitude, Height and ClockBias are stored under the short keys b, l, h
            // and clk, which GetObjectData must keep matching.
            Latitude = info.GetSingle("b"); Longitude = info.GetSingle("l"); Height = info.GetSingle("h"); ClockBias = info.GetSingle("clk");
            Stdx = info.GetSingle("Stdx"); Stdy = info.GetSingle("Stdy"); Stdh = info.GetSingle("Stdh"); StdClk = info.GetSingle("StdClk");
            StdX = info.GetSingle("StdX"); StdY = info.GetSingle("StdY"); StdZ = info.GetSingle("StdZ");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("usedNum", usedNum);
            info.AddValue("b", Latitude); info.AddValue("l", Longitude); info.AddValue("h", Height); info.AddValue("clk", ClockBias);
            info.AddValue("Stdx", Stdx); info.AddValue("Stdy", Stdy); info.AddValue("Stdh", Stdh); info.AddValue("StdClk", StdClk);
            info.AddValue("StdX", StdX); info.AddValue("StdY", StdY); info.AddValue("StdZ", StdZ);
        }

        #endregion
    }

    /// <summary>
    /// 两个接收机之间的数据差
    /// 具有相同数据结构的连续历元结果
    /// </summary>
    [Serializable]
    public class SinglePosResult : ISerializable
    {
        public GPStime StartTime, EndTime; //开始历元，结束结元
        /// <summary>
        /// Internal is only stored and serialized; nothing in this class computes it from StartTime
        /// and EndTime.
        /// </summary>
        public double Internal; //历元间隔=ArcMath.GpsMath.GPStimeMinus(EndTime, StartTime);

        /// <summary>
        /// 该差分过程中使用到的卫星系统：GPS、GPS+GLO、GPS+GLO+BD
        /// </summary>
        public int[] UsedSystem = new int[] { GpsPseudoRGBD.gsdGPS }; //默认至少是GPS的定位

        public float MaxPDop;
        public float MinPDop;

        /// <summary>
        /// 平均解算结果
        /// </summary>
        public EpochPosResult AverageResult; 

        /// <summary>
        /// 单点全部历元的单差解算结果
        /// </summary>
        public SortedList<GPStime, EpochPosResult> EpochPosResultList = new SortedList<GPStime, EpochPosResult>();

        /// <summary>
        /// 计算最大、最小PDOP
        /// </summary>
        public void CalculateStatistics()
        {
            //求单点解算的各个历元间的关系
            MinPDop = 1000000;
            // MinPDop starts at a large sentinel and MaxPDop at 0 so the first counted epoch
            // replaces both; with an empty list, or no epoch using any satellite, they stay
            // 1000000 and 0. For epochs with PDOP 2.1 (5 satellites), 1.8 (6 satellites) and 9.0
            // (0 satellites), the result is Max 2.1, Min 1.8.
            MaxPDop = 0;
            foreach (KeyValuePair<GPStime, EpochPosResult> thisEpoch in EpochPosResultList)
            {
                // Epochs solved with zero satellites are skipped so their PDOP cannot enter the
                // range.
                if (thisEpoch.Value.usedNum > 0)
                {
                    if (thisEpoch.Value.PDOP > MaxPDop)
                        MaxPDop = thisEpoch.Value.PDOP;
                    if (thisEpoch.Value.PDOP < MinPDop)
                        MinPDop = thisEpoch.Value.PDOP;
                }
            }
        }


        #region ISerializable 成员

        public SinglePosResult() { }

        public SinglePosResult(SerializationInfo info, StreamingContext context)
        {
            StartTime = (GPStime)info.GetValue("StartTime", typeof(GPStime));
            EndTime = (GPStime)info.GetValue("EndTime", typeof(GPStime));
            Internal = info.GetDouble("Internal");
            // UsedSystem is stored as its length under Int32Length followed by one entry per
            // element named UsedSystem0, UsedSystem1 and so on, so the length is read first to
            // know how many entries follow.
            int origLength = info.GetInt32("Int32Length");
            UsedSystem = new int[origLength];
            for (int i = 0; i < origLength; i++)
            {
                UsedSystem[i] = info.GetInt32("UsedSystem" + Convert.ToString(i));
            }
            MaxPDop = info.GetSingle("MaxPDop");
            MinPDop = info.GetSingle("MinPDop");
            AverageResult = (EpochPosResult)info.GetValue("AverageResult", typeof(EpochPosResult));

            int origCount = info.GetInt32("EpochPosResultList.Count");
            // Entries are re-added one by one from the key0/value0, key1/value1 pairs;
            // SortedList.Add throws if two keys compare equal.
            EpochPosResultList = new SortedList<GPStime, EpochPosResult>();
            for (int i = 0; i < origCount; i++)
            {
                GPStime tempkey = (GPStime)info.GetValue("key" + Convert.ToString(i), typeof(GPStime));
                EpochPosResult tempvalue = (EpochPosResult)info.GetValue("value" + Convert.ToString(i), typeof(EpochPosResult));
                EpochPosResultList.Add(tempkey, tempvalue);
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("StartTime", StartTime);
            info.AddValue("EndTime", EndTime);
            info.AddValue("Internal", Internal);
            // UsedSystem must be non-null here, since its Length is read directly.
            int origLength = UsedSystem.Length;
            info.AddValue("Int32Length", origLength);
            for (int i = 0; i < origLength; i++)
            {
                info.AddValue("UsedSystem" + Convert.ToString(i), UsedSystem[i]);
            }
            info.AddValue("MaxPDop", MaxPDop);
            info.AddValue("MinPDop", MinPDop);
            info.AddValue("AverageResult", AverageResult);
            int origCount = EpochPosResultList.Count;
            info.AddValue("EpochPosResultList.Count", origCount);
            GPStime[] tempkey = new GPStime[origCount];
            // Keys and Values are copied in the list's sorted order, so tempkey[i] and tempval[i]
            // come from the same entry and are written as matching keyN and valueN.
            EpochPosResultList.Keys.CopyTo(tempkey, 0);
            EpochPosResult[] tempval = new EpochPosResult[origCount];
            EpochPosResultList.Values.CopyTo(tempval, 0);
            for (int i = 0; i < origCount; i++)
            {
                info.AddValue("key" + Convert.ToString(i), tempkey[i]);
                info.AddValue("value" + Convert.ToString(i), tempval[i]);
            }
        }

        #endregion
    }
}

/*
 * Holds one observation file's quality-check results and saves and restores them by named keys
 * through ISerializable. GetDataUseRatio and GetTriDataUseRatio fill the completeness counts, the
 * no-observation list, the no-nav count and svData, and GetTriSNR builds the SnrInfo kept in snr.
 * GetObjectData writes each saved field under a fixed key, and the serialization constructor reads
 * the same keys back. A reused instance keeps appending to its list and adding to its no-nav
 * counter, so each file should start from a new instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using GPSData;
namespace IonoMultipath
{
    /// <summary>
	/// 观测文件质量检查数据
	/// </summary>
	[Serializable]
    public class SFileData : ISerializable
    {
        #region  生成完备性文件

        /// <summary>
        /// Taken from the with-nav sv table after the no-nav PRNs are added, so it includes them.
        /// </summary>
        public short numOfSvsWithObs;

        /// <summary>
        /// The completeness routines append here and never clear it. The default constructor
        /// creates it empty.
        /// </summary>
        public List<short> listOfSvWithNoObs;

        /// <summary>
        /// Incremented in place, so it must start at 0 for each file.
        /// </summary>
        public short numOfSvsWithNoNav;

        /// <summary>
        /// Not read by the deserialization constructor, so it is 0 after deserializing.
        /// </summary>
        public short rxTrackNum;

        /// <summary>
        /// Set from GetTriPossObs as floor((EndT - StartT) / dt + 0.5) + 1, so a 3600 s span at dt
        /// 30 gives floor(120.5) + 1 = 121 epochs.
        /// </summary>
        public int numOfPossObsEpoch;

        /// <summary>
        /// Counts epochs where at least one satellite at zero elevation or above was complete on
        /// all its frequencies; this is decided before the mask test, so a complete observation
        /// below the mask still counts its epoch.
        /// </summary>
        public int numOfCompleteObsEpoch;

        /// <summary>
        /// Satellite-epoch pairs whose elevation could be computed and is not negative, whether or
        /// not they clear the mask.
        /// </summary>
        public int numOfPossObsAboveZero;

        /// <summary>
        /// The subset of the above-zero pairs at or above Param.degElevationMask; it is the
        /// denominator of dataUseRatio.
        /// </summary>
        public int numOfPossObsAboveEM;

        /// <summary>
        /// Above-mask pairs that had an observation record complete on every frequency its system
        /// uses, so 1 means L1 only, 2 adds L2 and P2, and 3 adds L5 and P5.
        /// </summary>
        public int numOfCompleteObsAboveEM;

        /// <summary>
        /// Above-mask pairs with no record for that PRN, either because no epoch matched the
        /// whole-second time key or because the epoch held no entry for the PRN.
        /// </summary>
        public int numOfMissedObsAboveEM;

        /// <summary>
        /// Derived as numOfPossObsAboveEM - (numOfCompleteObsAboveEM + numOfMissedObsAboveEM).
        /// </summary>
        public int numOfDelObsAboveEM;

        /// <summary>
        /// Sum of the slip-table counts from the with-nav and the no-nav observation sets.
        /// </summary>
        public int numOfIodSlipBelowEM;

        /// <summary>
        /// Filled from GetTriPossObs's greaterEMNumT, which counts above-mask satellite-epochs that
        /// had an observation record.
        /// </summary>
        public int numOfIodSlipAboveEM;

        /// <summary>
        /// A percentage, and 0 when numOfPossObsAboveEM is 0.
        /// </summary>
        public float dataUseRatio;

        public float meanRmsMp1;

        public float meanRmsMp2;

        /// <summary>
        /// The completeness counts use Param.degElevationMask rather than this field.
        /// </summary>
        public float degElevationMask;

        #endregion

        #region 附加信息
        public float moveAveMp1;

        public float moveAveMp2;

        public int numOfIODOrMpSlipBelowEM;

        public int numOfIODOrMpSlipAboveEM;

        /// <summary>
        /// Stored as float here, while the completeness routines take a double dt and return -3
        /// when it is zero or negative.
        /// </summary>
        public float dt;

        public double oSlipsRatio;

        public string inputOFile;

        public string inputNFile;

        public double X;

        public double Y;

        public double Z;

        /// <summary>
        /// Built from a SortedDictionary, so entries are in PRN order. Each holds a satellite that
        /// cleared the mask at least once, and its aveElev is averaged over observed above-mask
        /// epochs only.
        /// </summary>
        public List<SvData> svData;
        public bool abNormal;
        public string errMsg;
        public short errCode;
        /// <summary>
        /// 观测数据的首末历元
        /// </summary>
        public GPStime startEpoch = new GPStime();
        /// <summary>
        /// Field initializers run before every constructor body, so both epochs are non-null after
        /// default construction; deserialization then replaces them with the stored values.
        /// </summary>
        public GPStime endEpoch = new GPStime();

        /// <summary>
        /// Flags are stored as short here, while the completeness routines take an int[]
        /// satSystems.
        /// </summary>
        public short[] systemMark;

        public float mp1limit;

        public float mp2limit;

        public short maxslip1000obs;
        public float dataComThreshold;//数据完整性阈值
        /// <summary>
        /// GetTriSNR uses 10-degree bins, nine in all, with index floor(elevation degrees / 10)
        /// clamped to 0 to 8, so a 47-degree observation lands in bin 4.
        /// </summary>
        public SnrInfo snr;
        #endregion

        #region 北斗三频增加文件
        public float mp3limit;//北斗三频mp3阈值
        public float meanRmsMp3;//北斗三频mp3均值
        public float moveAveMp3;//北斗三频mp3均值
        /// <summary>
        /// Stored as short, while GetTriDataUseRatio takes an int per system and GetDataUseRatio
        /// applies a single frequency number to every system.
        /// </summary>
        public short gpsFrequencyNum;//gps频数
        public short gloFrequencyNum;//glonass频数
        public short cmpFrequencyNum;//北斗频数
        public int slipThreshold;//连续屏蔽历元数周跳阈值
        #endregion
        #region 绘图指示参数
        /// <summary>
        /// 指示是否显示扩展信息。当数据处理后，扩展信息确认存在。
        /// </summary>
        public bool showExtendInfo;
        #endregion
        /// <summary>
        /// Only the missing-PRN list is created here; svData, systemMark and snr stay null until a
        /// routine or the caller sets them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SFileData()
        {
            // Created here so GetDataUseRatio can append to it without a null check.
            this.listOfSvWithNoObs = new List<short>();
        }

        /// <summary>
        /// Called by the formatter because the class implements ISerializable; it relies on
        /// GetObjectData having written every key read below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SFileData(SerializationInfo info, StreamingContext ctxt)
        {
            // Every key must be present, because SerializationInfo.GetValue throws
            // SerializationException for a missing name. Names must match the writer exactly, and
            // several differ from the field names.
            this.numOfSvsWithObs = (short)info.GetValue("NumOfSvsWithObs", typeof(short));
            // Taken from the stream rather than the default constructor, so it is null if a null
            // list was stored.
            this.listOfSvWithNoObs = (List<short>)info.GetValue("ListOfSvWithNoObs", typeof(List<short>));
            // Lookups go by name, so the order of these reads need not match the order of the
            // writes.
            this.numOfSvsWithNoNav = (short)info.GetValue("NumOfSvsWithNoNav", typeof(short));
            this.numOfPossObsEpoch = (int)info.GetValue("NumOfPossObsEpoch", typeof(int));
            this.numOfCompleteObsEpoch = (int)info.GetValue("NumOfCompleteObsEpoch", typeof(int));
            this.numOfPossObsAboveZero = (int)info.GetValue("NumOfPossObsAboveZero", typeof(int));
            this.numOfPossObsAboveEM = (int)info.GetValue("NumOfPossObsAboveEM", typeof(int));
            this.numOfCompleteObsAboveEM = (int)info.GetValue("NumOfCompleteObsAboveEM", typeof(int));
            this.numOfMissedObsAboveEM = (int)info.GetValue("NumOfMissedObsAboveEM", typeof(int));
            this.numOfDelObsAboveEM = (int)info.GetValue("NumOfDelObsAboveEM", typeof(int));
            this.numOfIodSlipBelowEM = (int)info.GetValue("NumOfIodSlipBelowEM", typeof(int));
            this.numOfIodSlipAboveEM = (int)info.GetValue("NumOfIodSlipAboveEM", typeof(int));
            this.dataUseRatio = (float)info.GetValue("DataUseRatio", typeof(float));
            this.meanRmsMp1 = (float)info.GetValue("MeanRmsMp1", typeof(float));
            this.meanRmsMp2 = (float)info.GetValue("MeanRmsMp2", typeof(float));
            // Stored under DegMaskAngle, not under the field name.
            this.degElevationMask = (float)info.GetValue("DegMaskAngle", typeof(float));
            this.moveAveMp1 = (float)info.GetValue("MoveAveMp1", typeof(float));
            this.moveAveMp2 = (float)info.GetValue("MoveAveMp2", typeof(float));
            this.numOfIODOrMpSlipBelowEM = (int)info.GetValue("NumOfIODOrMpSlipBelowEM", typeof(int));
            this.numOfIODOrMpSlipAboveEM = (int)info.GetValue("NumOfIODOrMpSlipAboveEM", typeof(int));
            this.dt = (float)info.GetValue("dt", typeof(float));
            this.oSlipsRatio = (double)info.GetValue("oSlipsRatio", typeof(double));
            // Lists, SnrInfo and GPStime values are stored as object graphs, so their types must
            // also be serializable for writing and reading to succeed.
            this.svData = (List<SvData>)info.GetValue("SvData", typeof(List<SvData>));
            // Stored under MaxSlipPer1000Obs, not under the field name.
            this.maxslip1000obs = (short)info.GetValue("MaxSlipPer1000Obs", typeof(short));
            this.dataComThreshold = (float)info.GetValue("DataComThreshold", typeof(float));
            this.inputOFile = (string)info.GetValue("InputOFile", typeof(string));
            this.inputNFile = (string)info.GetValue("InputNFile", typeof(string));
            this.X = (double)info.GetValue("X", typeof(double));
            this.Y = (double)info.GetValue("Y", typeof(double));
            this.Z = (double)info.GetValue("Z", typeof(double));
            this.abNormal = (bool)info.GetValue("Abnormal", typeof(bool));
            this.errMsg = (string)info.GetValue("ErrMsg", typeof(string));
            this.errCode = (short)info.GetValue("ErrCode", typeof(short));
            // Restored as whatever array was stored, so it may be null.
            this.systemMark = (short[])info.GetValue("SystemMark", typeof(short[]));
            this.snr = (SnrInfo)info.GetValue("SnrInfo", typeof(SnrInfo));
            this.mp1limit = (float)info.GetValue("mp1limit", typeof(float));
            this.mp2limit = (float)info.GetValue("mp2limit", typeof(float));
            this.showExtendInfo = (bool)info.GetValue("ShowExtendInfo", typeof(bool));
            this.meanRmsMp3 = (float)info.GetValue("MeanRmsMp3", typeof(float));
            this.mp3limit = (float)info.GetValue("mp3limit", typeof(float));
            this.moveAveMp3 = (float)info.GetValue("MoveAveMp3", typeof(float));
            this.gpsFrequencyNum= (short)info.GetValue("GpsFrequencyNum", typeof(short));
            this.gloFrequencyNum= (short)info.GetValue("GloFrequencyNum", typeof(short));
            this.cmpFrequencyNum= (short)info.GetValue("CmpFrequencyNum", typeof(short));
            this.slipThreshold = (int)info.GetValue("SlipThreshold", typeof(int));
            this.startEpoch = (GPStime)info.GetValue("StartEpoch", typeof(GPStime));
            this.endEpoch = (GPStime)info.GetValue("EndEpoch", typeof(GPStime));
        }
        /// <summary>
        /// A field added to the class needs an AddValue here and a GetValue in the loading
        /// constructor, and streams written before the key existed will then throw on load.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            // The same keys the loading constructor reads.
            info.AddValue("NumOfSvsWithObs", this.numOfSvsWithObs);
            info.AddValue("ListOfSvWithNoObs", this.listOfSvWithNoObs);
            info.AddValue("NumOfSvsWithNoNav", this.numOfSvsWithNoNav);
            info.AddValue("NumOfPossObsEpoch", this.numOfPossObsEpoch);
            info.AddValue("NumOfCompleteObsEpoch", this.numOfCompleteObsEpoch);
            info.AddValue("NumOfPossObsAboveZero", this.numOfPossObsAboveZero);
            info.AddValue("NumOfPossObsAboveEM", this.numOfPossObsAboveEM);
            info.AddValue("NumOfCompleteObsAboveEM", this.numOfCompleteObsAboveEM);
            info.AddValue("NumOfMissedObsAboveEM", this.numOfMissedObsAboveEM);
            info.AddValue("NumOfDelObsAboveEM", this.numOfDelObsAboveEM);
            info.AddValue("NumOfIodSlipBelowEM", this.numOfIodSlipBelowEM);
            info.AddValue("NumOfIodSlipAboveEM", this.numOfIodSlipAboveEM);
            info.AddValue("DataUseRatio", this.dataUseRatio);
            info.AddValue("MeanRmsMp1", this.meanRmsMp1);
            info.AddValue("MeanRmsMp2", this.meanRmsMp2);
            info.AddValue("DegMaskAngle", this.degElevationMask);
            info.AddValue("MoveAveMp1", this.moveAveMp1);
            info.AddValue("MoveAveMp2", this.moveAveMp2);
            info.AddValue("NumOfIODOrMpSlipBelowEM", this.numOfIODOrMpSlipBelowEM);
            info.AddValue("NumOfIODOrMpSlipAboveEM", this.numOfIODOrMpSlipAboveEM);
            info.AddValue("dt", this.dt);
            info.AddValue("oSlipsRatio", this.oSlipsRatio);
            info.AddValue("SvData", this.svData);
            info.AddValue("MaxSlipPer1000Obs", this.maxslip1000obs);
            info.AddValue("DataComThreshold", this.dataComThreshold);
            info.AddValue("InputOFile", this.inputOFile);
            info.AddValue("InputNFile", this.inputNFile);
            info.AddValue("X", this.X);
            info.AddValue("Y", this.Y);
            info.AddValue("Z", this.Z);
            info.AddValue("Abnormal", this.abNormal);
            info.AddValue("ErrMsg", this.errMsg);
            info.AddValue("ErrCode", this.errCode);
            info.AddValue("SystemMark", this.systemMark);
            info.AddValue("SnrInfo", this.snr);
            info.AddValue("mp1limit", this.mp1limit);
            info.AddValue("mp2limit", this.mp2limit);
            info.AddValue("ShowExtendInfo", this.showExtendInfo);
            info.AddValue("MeanRmsMp3", this.meanRmsMp3);
            info.AddValue("mp3limit", this.mp3limit);
            info.AddValue("MoveAveMp3", this.moveAveMp3);
            info.AddValue("GpsFrequencyNum", this.gpsFrequencyNum);
            info.AddValue("GloFrequencyNum", this.gloFrequencyNum);
            info.AddValue("CmpFrequencyNum", this.cmpFrequencyNum);
            info.AddValue("SlipThreshold", this.slipThreshold);
            info.AddValue("StartEpoch", this.startEpoch);
            info.AddValue("EndEpoch", this.endEpoch);
        }
    }
}

/*
 * Records one satellite's summary values: multipath RMS, epoch counts, elevation statistics, slip
 * counts split by elevation mask, and paired L1, L2 and L3 counts. The record saves and restores
 * itself through custom serialization. GetObjectData stores each field under a string key with an
 * explicit type. The deserialization constructor reads the values back with the typed getters
 * GetInt16, GetSingle and GetInt32. Lookup is by key, so field order and read order do not matter.
 * Each key string and its type must match exactly on both sides.
 */
using System;
using System.Runtime.Serialization;

namespace IonoMultipath
{
    /// <summary>
    /// 历元数据
    /// </summary>
    [Serializable()]
    public class SvData : ISerializable
    {
        public SvData()
        {
        }
        public SvData(SerializationInfo info, StreamingContext ctxt)
        {
            // Each typed getter throws SerializationException when its key is missing, so a field
            // added later cannot be read from data saved before it existed.
            this.prn = info.GetInt16("prn");
            this.mp1Rms = info.GetSingle("mp1Rms");
            this.mp2Rms = info.GetSingle("mp2Rms");
            this.mp3Rms = info.GetSingle("mp3Rms");
            this.numOfPossEM = info.GetInt32("numOfPossEM");
            this.numOfCompleteEM = info.GetInt32("numOfCompleteEM");
            this.numOfDeletedEM = info.GetInt32("numOfDeletedEM");
            // The key "greaterEmNum" differs in case from the field name greaterEMNum. Keys are
            // case-sensitive, so this spelling must be kept identical here and in GetObjectData;
            // the slip-count keys below likewise end in "Em".
            this.greaterEMNum = info.GetInt32("greaterEmNum");
            this.aveElev = info.GetSingle("aveElev");
            this.minElev = info.GetSingle("minElev");
            this.maxElev = info.GetSingle("maxElev");
            this.numOfSlipsAboveEM = info.GetInt32("numOfSlipsAboveEm");
            this.numOfSlipBelowEM = info.GetInt32("numOfSlipBelowEm");
            this.numOfMp1SlipsAboveEM = info.GetInt32("numOfMp1SlipsAboveEm");
            this.numOfMp1SlipBelowEM = info.GetInt32("numOfMp1SlipBelowEm");
            this.numOfMp2SlipsAboveEM = info.GetInt32("numOfMp2SlipsAboveEm");
            this.numOfMp2SlipBelowEM = info.GetInt32("numOfMp2SlipBelowEm");
            this.numOfMp3SlipsAboveEM = info.GetInt32("numOfMp3SlipsAboveEm");
            this.numOfMp3SlipBelowEM = info.GetInt32("numOfMp3SlipBelowEm");
            this.numOfActualL1 = info.GetInt32("numOfActualL1");
            this.numOfPossL1 = info.GetInt32("numOfPossL1");
            this.numOfActualL2 = info.GetInt32("numOfActualL2");
            this.numOfPossL2 = info.GetInt32("numOfPossL2");
            this.numOfActualL3 = info.GetInt32("numOfActualL3");
            this.numOfPossL3 = info.GetInt32("numOfPossL3");
        }
        #region properities
        public short prn;//卫星号
        public float mp1Rms;//MP1均方根
        public float mp2Rms;
        public int numOfPossEM;//应采数据
        public int numOfCompleteEM;//实际采了的数据
        public int numOfDeletedEM;//去掉的数据
        /// <summary>高度角大于阈值的数据的个数   greaterEmNum   GreaterEleMaskNumber</summary>
        public int greaterEMNum;
        public float aveElev;//平均高度角
        public float minElev;//最小高度角
        public float maxElev;//最大高度角
        /// <summary>高于截止高度角周跳</summary>
        public int numOfSlipsAboveEM;
        /// <summary>低于截止高度角周跳</summary>
        public int numOfSlipBelowEM;
        /// <summary>高于截止高度角MP1周跳</summary>
        public int numOfMp1SlipsAboveEM;
        /// <summary>低于截止高度角MP1周跳</summary>
        public int numOfMp1SlipBelowEM;
        /// <summary>高于截止高度角MP2周跳</summary>
        public int numOfMp2SlipsAboveEM;
        /// <summary>低于截止高度角MP2周跳</summary>
        public int numOfMp2SlipBelowEM;
        public int numOfActualL1;
        public int numOfPossL1;
        public int numOfActualL2;
        public int numOfPossL2;
        /// <summary>
        /// mp3Rms is declared after the L2 counts but is serialized right after mp2Rms; that is
        /// harmless because storage is keyed by name.
        /// </summary>
        public float mp3Rms;
        public int numOfActualL3;
        public int numOfPossL3;
        public int numOfMp3SlipsAboveEM;
        public int numOfMp3SlipBelowEM;
        #endregion

        #region ISerializable Members
        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="info"></param>
        /// <param name="ctxt"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            // Passing the declared type records prn as Int16 and the RMS and elevation values as
            // Single, which matches the getters used by the constructor.
            info.AddValue("prn", this.prn, typeof(short));
            info.AddValue("mp1Rms", this.mp1Rms, typeof(float));
            info.AddValue("mp2Rms", this.mp2Rms, typeof(float));
            info.AddValue("mp3Rms", this.mp3Rms, typeof(float));
            info.AddValue("numOfPossEM", this.numOfPossEM, typeof(int));
            info.AddValue("numOfCompleteEM", this.numOfCompleteEM, typeof(int));
            info.AddValue("numOfDeletedEM", this.numOfDeletedEM, typeof(int));
            info.AddValue("greaterEmNum", this.greaterEMNum, typeof(int));
            info.AddValue("aveElev", this.aveElev, typeof(float));
            info.AddValue("minElev", this.minElev, typeof(float));
            info.AddValue("maxElev", this.maxElev, typeof(float));
            info.AddValue("numOfSlipsAboveEm", this.numOfSlipsAboveEM, typeof(int));
            info.AddValue("numOfSlipBelowEm", this.numOfSlipBelowEM, typeof(int));
            info.AddValue("numOfMp1SlipsAboveEm", this.numOfMp1SlipsAboveEM, typeof(int));
            info.AddValue("numOfMp1SlipBelowEm", this.numOfMp1SlipBelowEM, typeof(int));
            info.AddValue("numOfMp2SlipsAboveEm", this.numOfMp2SlipsAboveEM, typeof(int));
            info.AddValue("numOfMp2SlipBelowEm", this.numOfMp2SlipBelowEM, typeof(int));
            // The MP3 slip counts are written here after the MP2 ones, matching their keys in the
            // constructor.
            info.AddValue("numOfMp3SlipsAboveEm", this.numOfMp3SlipsAboveEM, typeof(int));
            info.AddValue("numOfMp3SlipBelowEm", this.numOfMp3SlipBelowEM, typeof(int));
            info.AddValue("numOfActualL1", this.numOfActualL1, typeof(int));
            info.AddValue("numOfPossL1", this.numOfPossL1, typeof(int));
            info.AddValue("numOfActualL2", this.numOfActualL2, typeof(int));
            info.AddValue("numOfPossL2", this.numOfPossL2, typeof(int));
            info.AddValue("numOfActualL3", this.numOfActualL3, typeof(int));
            info.AddValue("numOfPossL3", this.numOfPossL3, typeof(int));
        }
        #endregion
    }
}

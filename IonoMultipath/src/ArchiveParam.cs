/*
 * Holds the analysis settings and saves or restores them through .NET custom serialization,
 * storing each field under a string key. GetObjectData writes every field with AddValue. The
 * deserialization constructor reads each one back with GetValue and casts it to the field's type.
 * Values are looked up by name, so reading order does not matter. Each key must be spelled the
 * same in both methods, and every key the constructor asks for must exist in the stream.
 */
using System;
using System.Runtime.Serialization;

namespace IonoMultipath
{
    /// <summary>
    /// 序列化处理类
    /// </summary>
    [Serializable()]
    public class ArchiveParam : ISerializable
    {
        /// <summary>
        /// Leaves every field at its default: zero, false, or null for satSystems and
        /// GloChannelLookUp.
        /// </summary>
        public ArchiveParam()
        {
        }
        /// <summary>
        /// Called by the formatter on deserialization. GetValue throws SerializationException if a
        /// requested key is absent, so adding a field here makes older saved data unreadable unless
        /// that read is guarded.
        /// </summary>
        public ArchiveParam(SerializationInfo info, StreamingContext ctxt)
        {
            // Get the values from info and assign them to the appropriate properties
            this.degElevationMask = (double)info.GetValue("degElevationMask", typeof(double));
            // minSNR is a float here but a double in DefaultParam, so assignments between the two
            // need a cast.
            this.minSNR = (float)info.GetValue("minSNR", typeof(float));//设置信噪比
            this.dataGap = (int)info.GetValue("dataGap", typeof(int));//历元之间时间的容差值
            this.msecTolerance = (double)info.GetValue("msecTolerance", typeof(double));
            //移动平均滑行个数
            this.moveAvePnts = (int)info.GetValue("moveAvePnts", typeof(int));
            this.expectedMp1Rms = (double)info.GetValue("expectedMp1Rms", typeof(double));//设置MP1精度
            this.expectedMp2Rms = (double)info.GetValue("expectedMp2Rms", typeof(double));
            this.expectedMp3Rms = (double)info.GetValue("expectedMp3Rms", typeof(double));
            this.maxMp1Rms = (double)info.GetValue("maxMp1Rms", typeof(double));
            this.maxMp2Rms = (double)info.GetValue("maxMp2Rms", typeof(double));
            this.maxMp3Rms = (double)info.GetValue("maxMp3Rms", typeof(double));
            this.slipSigma = (double)info.GetValue("slipSigma", typeof(double));

            this.mp1SlipThreshold = (double)info.GetValue("mp1SlipThreshold", typeof(double));
            this.mp2SlipThreshold = (double)info.GetValue("mp2SlipThreshold", typeof(double));
            this.dataComThreshold = (double)info.GetValue("dataComThreshold", typeof(double));
            // slipThreshold is an int, unlike the double thresholds around it; the requested type
            // and the cast must both stay int.
            this.slipThreshold = (int)info.GetValue("slipThreshold", typeof(int));
            this.minEpoch = (int)info.GetValue("minEpoch", typeof(int));
            this.iodThreshold = (double)info.GetValue("iodThreshold", typeof(double));
            this.interpolationDt = (int)info.GetValue("interpolationDt", typeof(int));
            //5种导航系统卫星的标记
            this.satSystems = (int[])info.GetValue("satSystems", typeof(int[]));
            //GLONASS卫星的频率通道号               
            this.GloChannelLookUp = (System.Collections.Hashtable)info.GetValue("GloChannelLookUp", typeof(System.Collections.Hashtable));
            //保存多路径分析报告进行自动保存

            this.autoSaveHtmlReport = (bool)info.GetValue("autoSaveHtmlReport", typeof(bool));
            //保存SNR分析报告
            this.autoSaveSReport = (bool)info.GetValue("autoSaveSReport", typeof(bool));

            this.showExtendInfo = (bool)info.GetValue("showExtendInfo", typeof(bool));
            //是否自动检测频率
            this.autoDetectFreq = (bool)info.GetValue("autoDetectFreq", typeof(bool));
            // The three frequency counts are short here but int in DefaultParam; the key,
            // requested type and cast must all change together.
            this.gpsFreqNum = (short)info.GetValue("gpsFreqNum", typeof(short));
            this.gloFreqNum = (short)info.GetValue("gloFreqNum", typeof(short));
            this.cmpFreqNum = (short)info.GetValue("cmpFreqNum", typeof(short));
        }
        public double degElevationMask;//设置高度角
        public float minSNR;//设置信噪比
        public int dataGap;//历元之间时间的容差值
        public double msecTolerance;
        //移动平均滑行个数
        public int moveAvePnts;
        public double expectedMp1Rms;//设置MP1精度
        public double expectedMp2Rms;
        public double expectedMp3Rms;
        public double maxMp1Rms;
        public double maxMp2Rms;
        public double maxMp3Rms;
        public double slipSigma;

        public double mp1SlipThreshold;
        public double mp2SlipThreshold;
        public double dataComThreshold;
        public int slipThreshold;
        public int minEpoch;
        public double iodThreshold;
        public int interpolationDt;
        //5种导航系统卫星的标记
        public int[] satSystems;
        //GLONASS卫星的频率通道号               
        public System.Collections.Hashtable GloChannelLookUp;
        //保存多路径分析报告进行自动保存
        public bool autoSaveHtmlReport;
        //保存SNR分析报告
        public bool autoSaveSReport;

        public bool showExtendInfo;
        //是否自动检测频率
        public bool autoDetectFreq;
        public short gpsFreqNum;
        public short gloFreqNum;
        public short cmpFreqNum;

        #region ISerializable Members
        /// <summary>
        /// 对参数类中各参数进行序列化
        /// </summary>
        /// <param name="info"></param>
        /// <param name="ctxt"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            // Each key must equal the name the constructor reads. AddValue picks its overload from
            // the field's static type, so minSNR is stored as float and the frequency counts as
            // short.
            info.AddValue("degElevationMask", degElevationMask);
            info.AddValue("minSNR", minSNR);
            info.AddValue("dataGap", dataGap);
            info.AddValue("msecTolerance", msecTolerance);
            info.AddValue("moveAvePnts", moveAvePnts);
            info.AddValue("expectedMp1Rms", expectedMp1Rms);
            info.AddValue("expectedMp2Rms", expectedMp2Rms);
            info.AddValue("expectedMp3Rms", expectedMp3Rms);
            info.AddValue("maxMp1Rms", maxMp1Rms);
            info.AddValue("maxMp2Rms", maxMp2Rms);
            info.AddValue("maxMp3Rms", maxMp3Rms);
            info.AddValue("slipSigma", slipSigma);
            info.AddValue("mp1SlipThreshold", mp1SlipThreshold);
            info.AddValue("mp2SlipThreshold", mp2SlipThreshold);
            info.AddValue("dataComThreshold", dataComThreshold);
            info.AddValue("slipThreshold", slipThreshold);
            info.AddValue("minEpoch", minEpoch);
            info.AddValue("iodThreshold", iodThreshold);
            info.AddValue("interpolationDt", interpolationDt);
            // A null array or table is written as null and comes back as null, since casting null
            // to a reference type succeeds.
            info.AddValue("satSystems", satSystems);
            info.AddValue("GloChannelLookUp", GloChannelLookUp);
            info.AddValue("autoSaveHtmlReport", autoSaveHtmlReport);
            info.AddValue("autoSaveSReport", autoSaveSReport);
            
            info.AddValue("showExtendInfo", showExtendInfo);
            info.AddValue("autoDetectFreq", autoDetectFreq);
            info.AddValue("gpsFreqNum", gpsFreqNum);
            info.AddValue("gloFreqNum", gloFreqNum);
            info.AddValue("cmpFreqNum", cmpFreqNum);
        }

        #endregion
    }
}

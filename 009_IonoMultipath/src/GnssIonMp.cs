using System.Collections.Generic;
using static GPSData;
using static DisplayQc;
using static OutputFile;

namespace IonoMultipath
{
    /// <summary>
    /// 计算伪距多路径，已经高度和电离层延迟残余。
    /// </summary>
    public class GnssIonMp
    {
        //按浮动弧段收集每个卫星多路径
        public static List<FloatMp> floatMpList = new List<FloatMp>();

        // 按卫星收集多路径
        public static List<List<MpData>> mpDataAllSvs = new List<List<MpData>>();

        //按卫星收集电离层延迟
        public static List<List<IonData>> ionAllSvs = new List<List<IonData>>();

        // 计算多路径+电离层延迟
        public static int GetIonTriMp(List<EpochGnssObserv> gnssObs, ref SFileData sData, int[] satSystems,
            int gpsFrequencyNum, int cmpFrequencyNum, int gloFrequencyNum)
        {
            // sData is never written, so the caller's copy is unchanged and the result is 0 for
            // any observations.
            return 0;
        }

        public static int GetIonMp(List<EpochGnssObserv> gnssObs, ref SFileData sData, int[] satSystems)
        {
            return 0;
        }

        public static double Maximum(double a1, double a2)
        {
            return 0;
        }


        // 校验单频伪距计算效果
        public static void CalculateRunMeanRms(List<FloatMp> floatMpList, ref double runRms, ref double runMean, int mark)
        {
        }

        #region 计算多路径函数

        /// <summary>
        /// 计算某一历元某一星多路径值
        /// </summary>
        /// <param name="prn"></param>
        /// <param name="epochTime">当前历元</param>
        /// <param name="P1">原始M1伪距</param>
        /// <param name="L1"></param>
        /// <param name="arcEle">卫星高度角</param>
        /// <param name="mpNum">计算多路径毫秒级结果代号mp1、mp2、mp3</param>
        /// <param name="mCycleSlip">周跳发生于当前历元</param>
        /// <param name="sData">数据中心</param>
        /// <param name="mpData">某一历元某一颗卫星的多路径数据结果</param>
        /// <returns></returns>
        public static int GetSingleFreqMp(int prn, GPStime epochTime, double P1, double L1, double arcEle, int mpNum, bool mCycleSlip, ref SFileData sData, ref MpData mpData)
        {
            // mpData is passed by ref but never assigned, so it keeps whatever the caller put in;
            // the same holds in GetMp and GetTriMp.
            return 0;
        }




        public static int GetMp(int prn, GPStime epochTime, double P1, double P2, double L1, double L2, double arcEle, int mpNum, bool mIodSlip, ref SFileData sData, ref MpData mpData)
        {
            return 0;
        }

        public static int GetTriMp(int prn, GPStime epochTime, double P1, double P2, double P5, double L1, double L2, double L5, double arcEle, int mpNum, bool mIodSlip, ref SFileData sData, ref MpData mpData)
        {
            return 0;
        }

        public static int GetAbsoluteMp(int prn, double P, double L1, double L2, int mark, ref double mp)
        {
            return 0;
        }

        public static int GetSingleFreqAbsoluteMp(int prn, double P, double L1, double ionDelay, ref double mp)
        {
            return 0;
        }

        public static double GetRelativeMp(double absoluteMp, double mean)
        {
            return 0;
        }
        #endregion

        /// <summary>
        /// 计算L2绝对电离层密度。
        /// </summary>
        /// <param name="prn"></param>
        /// <param name="L2"></param>
        /// <param name="L1"></param>
        /// <param name="absoluteIon"></param>
        /// <returns></returns>
        public static int GetAbsoluteIon(int prn, double L2, double L1, ref double absoluteIon)
        {
            // absoluteIon is never written, so the caller's initial value stands as the result.
            return 0;
        }

        public static double GetRelativeIon(double absoluteIon, double referenceIon)
        {
            return 0;
        }

        /// <summary>
        /// 获取周跳补偿参数。
        /// </summary>
        /// <param name="relativeIon1"></param>
        /// <param name="t1"></param>
        /// <param name="relativeIon0"></param>
        /// <param name="t0"></param>
        /// <param name="iod">周跳补偿参数。</param>
        /// <param name="iodSlip">true表示发送周跳。</param>
        /// <returns></returns>
        public static int GetIod(double relativeIon1, GPStime t1, double relativeIon0, GPStime t0, out double iod, out bool iodSlip)
        {
            // An out parameter must be assigned on every return path, so both are set here; with
            // iodSlip false, no epoch is ever reported as a slip.
            iod = 0;
            iodSlip = false;
            return 0;
        }

        /// <summary>
        /// 计算一颗卫星的电离层延迟和周跳补偿。
        /// </summary>
        /// <param name="L1"></param>
        /// <param name="L2"></param>
        /// <param name="epochTime"></param>
        /// <param name="arcEle"></param>
        /// <param name="initialMark"></param>
        /// <param name="referenceIon"></param>
        /// <param name="preEpochTime"></param>
        /// <param name="preRelativeIon"></param>
        /// <param name="preIod"></param>
        /// <param name="prn"></param>
        /// <param name="sData"></param>
        /// <param name="ionData"></param>
        /// <returns></returns>
        public static int GetIonIod(double L1, double L2, GPStime epochTime, double arcEle, int initialMark, ref double referenceIon, GPStime preEpochTime, double preRelativeIon, double preIod, int prn, ref SFileData sData, ref IonData ionData)
        {
            // referenceIon and ionData keep their incoming values whatever initialMark is.
            return 0;
        }

        /// <summary>
        /// 判定4小时内的观测值是否连续
        /// </summary>
        /// <param name="time1"></param>
        /// <param name="time0"></param>
        /// <returns></returns>
        public static bool IdentifyDataGap(GPStime time1, GPStime time0)
        {
            // Returning false reports every pair of epochs as continuous, whatever the time
            // between them.
            return false;
        }

        #region 识别周跳

        /// <summary>
        /// 单频伪距计算周跳
        /// </summary>
        /// <param name="floatMpList"></param>
        /// <param name="mCycleSlip"></param>
        /// <param name="mp1Slip"></param>
        /// <returns></returns>
        public static int IdentifySingleFreqMpSlip(List<FloatMp> floatMpList, bool mCycleSlip, ref bool mp1Slip)
        {
            // The ref flags are left untouched here and in the two- and three-frequency variants,
            // so each keeps the value the caller set.
            return 0;
        }


        public static int IdentifyMpSlip(List<FloatMp> floatMpList, bool mIodSlip, ref bool mp1Slip, ref bool mp2Slip)
        {
            return 0;
        }

        public static int IdentifyTriMpSlip(List<FloatMp> floatMpList, bool mIodSlip, ref bool mp1Slip, ref bool mp2Slip, ref bool mp3Slip)
        {
            return 0;
        }

        /// <summary>
        /// 依据多路径进行周跳识别
        /// </summary>
        /// <param name="currMp">当前历元多路径</param>
        /// <param name="runRms">预测均方差</param>
        /// <param name="runMean">预测均值</param>
        /// <param name="mpSlip">返回周跳发生结果</param>
        /// <param name="mark">阈值范围的系数定义</param>
        /// <returns></returns>
        public static int IdentifyMpSlipTrial(double currMp, double runRms, double runMean, ref bool mpSlip, int mark)
        {
            // mpSlip is left as the caller passed it in, so its value before the call becomes the
            // result.
            return 0;
        }
        #endregion

        #region 多路径均值和RMS
        /// <summary>
        /// 计算某一星在各个浮动弧段内的在云的均值和RMS结果 。
        /// </summary>
        /// <param name="MpSVs"></param>
        /// <param name="sData"></param>
        /// <returns></returns>
        public static int GetMpRms(List<List<MpData>> MpSVs, ref SFileData sData)
        {
            // Neither MpSVs nor sData is read or written, and the static per-satellite lists stay
            // as they were.
            return 0;
        }

        /// <summary>
        /// 计算某一星在各个浮动弧段内的在云的均值和RMS结果 。
        /// </summary>
        /// <param name="MpSVs"></param>
        /// <param name="sData"></param>
        /// <returns></returns>
        public static int GetTriMpRms(List<List<MpData>> MpSVs, ref SFileData sData)
        {
            return 0;
        }

        #endregion

        #region Calcular均值
        /// <summary>
        /// 计算每个浮动弧段各分量（参数mark确定）的均值
        /// </summary>
        /// <param name="floatMpList"></param>
        /// <param name="mark"></param>
        /// <returns></returns>
        public static double CalculateFloatMean(List<FloatMp> floatMpList, int mark)
        {
            // floatMpList is never read, so a null or empty list gives the same 0 as any other,
            // and mark has no effect.
            return 0;
        }
        #endregion

        #region 对于卫星系统划分

        /// <summary>
        /// 判断是否为GPS卫星
        /// Identification of GPSatellite
        /// </summary>
        /// <param name="prn"></param>
        /// <returns></returns>
        public static bool IdentifyGpsSys(int prn)
        {
            // Returns true for any prn, including zero and negative values.
            return true;
        }

        /// <summary>
        /// 判断是否为GLO卫星
        /// Identification of GLONASS Satellite
        /// </summary>
        /// <param name="prn"></param>
        /// <returns></returns>
        public static bool IdentifyGloSys(int prn)
        {
            return true;
        }
        /// <summary>
        /// 判断是否为CMP卫星
        /// Identification of BDS Satellite
        /// </summary>
        /// <param name="prn"></param>
        /// <returns></returns>
        public static bool IdentifyCmpSys(int prn)
        {
            // This check, like the GPS and GLONASS checks, answers true for every prn, so the
            // three checks never tell systems apart; a caller testing them in turn always takes
            // the first branch it tests.
            return true;
        }
        #endregion



    }
}

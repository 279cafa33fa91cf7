/*
 * Holds the analysis settings as public static fields: elevation and SNR masks, epoch gap
 * tolerance, moving-average length, expected and maximum multipath RMS values, slip thresholds,
 * GLONASS channel lookup and report options. Any field without an initializer starts at zero,
 * false or null until code assigns it.
 */
namespace IonoMultipath
{
    /// <summary>
    /// 参数设置类
    /// </summary>
    public class Param
    {
        /// <summary>
        /// The fields are static, so the whole process shares one set of current settings.
        /// </summary>
        public static double degElevationMask;//设置高度角
        public static double minSNR;//设置信噪比
        public static int dataGap = 600;//历元之间时间的容差值
        public static double msecTolerance;
        //移动平均滑行个数
        public static int moveAvePnts = 50;
        public static double expectedMp1Rms;//设置MP1精度
        public static double expectedMp2Rms;
        public static double expectedMp3Rms;
        public static double maxMp1Rms;
        public static double maxMp2Rms;
        public static double maxMp3Rms;
        public static double slipSigma;

        /// <summary>
        /// The two multipath slip thresholds default to 5, while slipSigma has no initializer and
        /// stays 0 until set.
        /// </summary>
        public static double mp1SlipThreshold = 5;
        public static double mp2SlipThreshold = 5;
        public static double dataComThreshold;
        public static int slipThreshold;
        public static int minEpoch;
        public static double iodThreshold = 4;
        public static int interpolationDt;
        //5种导航系统卫星的标记
        public static int[] satSystems;
        //GLONASS卫星的频率通道号
        public static System.Collections.Hashtable GloChannelLookUp;
        //保存多路径分析报告进行自动保存
        public static bool autoSaveHtmlReport;
        //保存SNR分析报告
        public static bool autoSaveSReport;
        public static bool showExtendInfo;
        //是否自动检测频率
        public static bool autoDetectFreq;
        /// <summary>
        /// The per-system frequency counts are short and start at 0, as autoDetectFreq starts
        /// false.
        /// </summary>
        public static short gpsFreqNum;
        public static short gloFreqNum;
        public static short cmpFreqNum;
    }
}

/*
 * Keeps the analysis settings in static fields shared across the process, using the same names as
 * ArchiveParam's fields. Here minSNR is a double and the three frequency counts are int, whereas
 * ArchiveParam uses float and short, so copying values into ArchiveParam needs explicit narrowing
 * casts. Every field stays zero, false or null until something assigns it.
 */
namespace IonoMultipath
{
    /// <summary>
    /// 参数设置类
    /// </summary>
    public class DefaultParam
    {
        public static double degElevationMask;
        public static double minSNR;
        public static int dataGap;
        public static double msecTolerance;
        public static int moveAvePnts;
        public static double expectedMp1Rms;
        public static double expectedMp2Rms;
        public static double expectedMp3Rms;
        public static double maxMp1Rms;
        public static double maxMp2Rms;
        public static double maxMp3Rms;
        public static double slipSigma;
        public static double mp1SlipThreshold;
        public static double mp2SlipThreshold;
        public static double dataComThreshold;
        public static int slipThreshold;
        public static int minEpoch;
        public static double iodThreshold;
        public static int interpolationDt;
        public static int[] satSystems;
        public static System.Collections.Hashtable GloChannelLookUp;
        public static bool autoSaveHtmlReport;
        public static bool autoSaveSReport;
        public static bool showExtendInfo;
        public static bool autoDetectFreq;
        public static int gpsFreqNum;
        public static int gloFreqNum;
        public static int cmpFreqNum;
    }
}

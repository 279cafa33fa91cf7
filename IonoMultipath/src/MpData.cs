namespace IonoMultipath
{
    /// <summary>
    /// 多路径观测值
    /// </summary>
    public class MpData
    {
        /// <summary>
        /// 卫星号
        /// </summary>
        public int prn;
        public double mp1;
        public double mp2;
        public double mp3;
        public bool mp1Slip;
        public bool mp2Slip;
        public bool mp3Slip;
        /// <summary>
        /// 卫星弧段的冷起点标记
        /// </summary>
        public bool Mslip;
        /// <summary>
        /// Mslip marks the cold start of an arc, apart from the per-combination slip flags.
        /// </summary>
        public double arcEle;
    }
}

namespace IonoMultipath
{
    /// <summary>
    ///电离层观测值
    /// </summary>
    public class IonData
    {
        /// <summary>
        /// 电离层(相对值)
        /// </summary>
        public double relativeIon;
        //IOD_MP
        public double iod;
        public bool iodSlip;
        public string reIonStr;
        public string iodStr;
        /// <summary>
        /// 电离层（无模糊度）
        /// </summary>
        public double absoluteIon;
        /// <summary>
        /// prn is an int here, while SvData and GnssObserv store it as short.
        /// </summary>
        public int prn;
    }
}

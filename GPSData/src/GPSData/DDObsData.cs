namespace GPSData
{
    /// <summary>
    /// 双差观测数据类
    /// </summary>
    public class DdObsData
        :BaseObsData
    {
        /// <summary>
        /// Reference satellite for the double differences, read and written through RefSV.
        /// </summary>
        private int referenceSatelliteID;
        /// <summary>
        /// 参考卫星ID
        /// </summary>
        public int RefSV
        {
          get { return referenceSatelliteID;}
          set { referenceSatelliteID = value; }
        }
        /// <summary>
        /// 定义双差复合伪距
        /// </summary>
        public double[] DDC1;
        /// <summary>
        /// 定义双差复合伪距
        /// </summary>
        public double[] DDC2;
        /// <summary>
        /// 模糊度绝对值小于10的卫星数小于2时用L1的双差
        /// </summary>
        public bool[] isValid;
        /// <summary>
        /// 平均高度角
        /// </summary>
        public double[] EleAvg;
        /// <summary>
        /// 电离层双差
        /// </summary>
        public double[] DDG;
        /// <summary>
        /// 对流层双差
        /// </summary>
        public double[] DDT;
        /// <summary>
        /// 电离层变化率
        /// </summary>
        public double[] DDI;
        /// <summary>
        /// 大区域电离层影响双差
        /// </summary>
        public double[] DDN1;
        /// <summary>
        /// The class never allocates these arrays, so each stays null until a caller creates it.
        /// </summary>
        public double[] DDN2;
        public int[] CountN1;
        public int[] CountN2;
        public double[] DDN1Avg;
        public double[] DDN2Avg;
    }
}

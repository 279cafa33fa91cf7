/*
 * Holds double-difference working arrays for one epoch against a single reference satellite, each
 * with 103 slots, the same count as the per-satellite arrays of UdObsData. The constructor
 * allocates everything up front, so callers only index by slot. RefSV starts at -1, which is not a
 * valid slot.
 */
namespace GPSData
{
    public class DdObsData : BaseObsData
    {
        private int referenceSatelliteID;
        public int RefSV
        {
            set { referenceSatelliteID = value; }
            get { return referenceSatelliteID; }
        }
        public double[] DDC1;
        public double[] DDC2;
        public bool[] isValid;
        public double[] EleAvg;

        public double[] DDG;
        public double[] DDT;
        public double[] DDI;
        public double[] DDN1;
        public double[] DDN2;

        public int[] CountN1;
        public int[] CountN2;

        public double[] DDN1Avg;
        public double[] DDN2Avg;
        /// <summary>
        /// InitialVariables,分配初始化DD参考数据的内存
        /// </summary>
        public DdObsData()
        {
            RefSV = -1;
            EleAvg = new double[103];
            DDG = new double[103];
            DDT = new double[103];
            DDI = new double[103];
            DDN1 = new double[103];
            DDN2 = new double[103];
            DDC1 = new double[103];
            DDC2 = new double[103];
            isValid = new bool[103];
            CountN1 = new int[103];
            CountN2 = new int[103];
            DDN1Avg = new double[103];
            DDN2Avg = new double[103];
            // Only the two averages start as NaN, so an average that was never set can be told
            // apart from a true zero.
            for (int i = 0; i < 103; i++)
            {
                DDN1Avg[i] = double.NaN;
                DDN2Avg[i] = double.NaN;
            }
        }
    }
}

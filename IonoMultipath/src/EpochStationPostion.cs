/*
 * Holds a sysMark array, which starts null, and three clock values.
 */
namespace IonoMultipath
{
    public class EpochStationPostion
    {
        public int[] sysMark;

        public double gpsClk;
        public double gloClk;
        public double cmpClk;
    }
}

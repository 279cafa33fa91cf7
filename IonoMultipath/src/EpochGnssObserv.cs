namespace IonoMultipath
{
    /// <summary>
    /// (1 epoch many satellite)
    /// </summary>
    public class EpochGnssObserv
    {
        /// <summary>
        /// obsnum and GnssObservN.Length are stored separately and can differ.
        /// </summary>
        public int obsnum;
        /// <summary>
        /// GLONASS slots, PRN_GLONASS_START to PRN_GLONASS_END.
        /// </summary>
        public const int MAXNUMGNSS = 30;
        public GPSData.GPStime epochTime;
        public GnssObserv[] GnssObservN;
    }
}

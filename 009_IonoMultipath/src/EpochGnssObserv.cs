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
        public GnssObserv[] GnssObservN;
    }
}

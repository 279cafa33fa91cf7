/*
 * Stores one satellite's values for one epoch; every numeric field defaults to zero.
 */
namespace IonoMultipath
{
    /// <summary>
    /// (1 epoch 1 satellite)
    /// </summary>
    public class GnssObserv
    {
        public double C1, D1, D2, D5, L1, L2, L5, P1, P2, P5;
        public short Prn;
        public double S1, S2, S5, satClk, Ele, Azi;
    }
}

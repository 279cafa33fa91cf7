/*
 * Holds the phase center offset and variation arrays for one frequency.
 */
namespace AntennaAndReceiver
{
    public class OneFreqCal
    {
        public double[] PhaseCenterOffset;
        public double[] PhaseCenterVariation;
    }
}

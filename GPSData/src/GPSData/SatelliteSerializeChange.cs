/*
 * Exposes one static entry point that takes the EphBindataPath string.
 */
namespace GPSData
{
    public class SatelliteSerializeChange
    {
        public static void SerializeChangeTo(string EphBindataPath)
        {
        }
    }
}

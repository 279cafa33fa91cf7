/*
 * Carries two sets of four double coefficients plus an integer leap-second count, all public and
 * zero until a loader sets them.
 */
using GPSData;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

namespace IonoMultipath
{
    public class NFileHeader
    {
        public double Alpha0;
        public double Alpha1;
        public double Alpha2;
        public double Alpha3;
        public double Beta0;
        public double Beta1;
        public double Beta2;
        public double Beta3;
        public int LeapSeconds;
    }
}

// Stand-in for the GPS time start-up of the receiver library GPS.BaseStation.Receiver, which can't be had here:
// InitGPSTimeObject gives the GPS time (week and second of the week) of the system clock at start-up.
using System;
using GPSData;

namespace GPS.BaseStation.Receiver.GPSTime
{
    public static class InitGPSTime
    {
        /// <summary>GPS时比UTC超前的秒数（2017年起）</summary>
        const int LeapSeconds = 18;

        public static GPStime InitGPSTimeObject()
        {
            return new GPStime(DateTime.UtcNow.AddSeconds(LeapSeconds));
        }
    }
}

/*
 * Pairs a date with a leap-second count. The arguments come in day, month, year order, and
 * DateTime throws on an invalid date.
 */
using System;


namespace GPSData
{
    public class leapseconds
    {
        public DateTime date;
        public Int32 LeapSec;
        public leapseconds(Int32 day, Int32 month, Int32 year, Int32 leapsec)
        {
            date = new System.DateTime(year, month, day);
            LeapSec = leapsec;
        }
    }
}

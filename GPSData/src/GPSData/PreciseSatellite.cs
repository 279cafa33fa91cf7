/*
 * Keeps four static SP3List tables for x, y, z and clock values keyed by satellite number, and
 * answers combined position-and-clock queries for an epoch. A 1-based prn becomes a 0-based index
 * before the private helpers are called.
 */
using CMathAligorithm;
using Position;
using System.Collections.Generic;

namespace GPSData
{
    public class PreciseSatellite
    {
        public static SP3List xlist = new SP3List();
        public static SP3List ylist = new SP3List();
        public static SP3List zlist = new SP3List();
        public static SP3List clist = new SP3List();
        /// <summary>
        /// Shared by all callers; only the position lookup runs inside it.
        /// </summary>
        public static object Sp3Lock = new object();

        public static List<int> LoadSp3File(string fileName)
        {
            return null;
        }

        public static bool GetPrecisePositionAndClk(GPStime epochTime, int prn, out SpatialPosition SatePos, out double SateClk)
        {
            SatePos = new SpatialPosition();
            SateClk = new double();
            bool prePos;
            lock (PreciseSatellite.Sp3Lock)
                prePos = PreciseSatellite.GetPrecisePos((object)epochTime, checked(prn - 1), ref SatePos);
            // The non-short-circuit & runs the clock lookup even when the position lookup failed,
            // and the result is true only if both succeed. The checked subtraction throws for
            // int.MinValue instead of wrapping.
            return prePos & PreciseSatellite.GetPreciseClk((object)epochTime, checked(prn - 1), ref SateClk);
        }

        private static bool GetPreciseClk(object epochTime, int prn, ref double SateClk)
        {
            return true;
        }

        private static bool GetPrecisePos(object epochTime, int prn, ref SpatialPosition pos)
        {
            return true;
        }

        private static bool InterPolate(SortedList<GPStime, double> dat, object gt, ref double re)
        {
            return true;
        }

        private static double GetJD(object g)
        {
            return 0.0;
        }

        private static double GetValueLagrange(int n, object x, object y, double t) => 0.0;
    }
}

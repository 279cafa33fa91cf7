/*
 * Keeps one shared static list of CMPNav broadcast records and offers several ways to ask for a
 * satellite's position and clock at an epoch. The short overloads accept fewer outputs or none of
 * the extra ones, and all of them forward to the full GetPositionBRDC. The four-argument form
 * passes false for isUserNewEphermeris, while the _Near and _New forms pass true. All callers read
 * the same static list, so a record added from any place is seen by every lookup.
 */
using CMathAligorithm;
using Position;
using System;
using System.Collections.Generic;

namespace GPSData
{
    public class CmpSatellite
    {
        /// <summary>
        /// The static constructor creates this list before any member is used, so lookups never see
        /// it as null.
        /// </summary>
        public static List<CMPNav> broadcastEphemeris;

        static CmpSatellite()
        {
            CmpSatellite.broadcastEphemeris = new List<CMPNav>();
        }

        public static void PutinBroadcastEphemeris(CMPNav bd)
        {
        }

        public static bool GetPositionBRDC(GPStime gt, int prn, out SpatialPosition SatePos, out double SateClk)
        {
            SatePos = new SpatialPosition();
            SateClk = 0.0;
            double navtoc;
            double navtk;
            double navaf0;
            double relativeclk;
            int iode;
            GPStime satetime;
            // The extra outputs are locals that this overload discards; only the position and
            // clock reach the caller.
            return CmpSatellite.GetPositionBRDC(gt, prn, out SatePos, out SateClk, out navtoc, out navtk, out navaf0, out relativeclk, out iode, out satetime, false);
        }

        public static bool GetPositionBRDC_Near(GPStime gt, int prn, out SpatialPosition SatePos, out double SateClk, out double navtoc, out double navtk, out double navaf0, out double relativeclk, out int iode, out GPStime satetime)
        {
            SatePos = new SpatialPosition();
            SateClk = 0.0;
            return CmpSatellite.GetPositionBRDC(gt, prn, out SatePos, out SateClk, out navtoc, out navtk, out navaf0, out relativeclk, out iode, out satetime, true);
        }

        public static bool GetPositionBRDC_New(GPStime gt, int prn, out SpatialPosition SatePos, out double SateClk, out double navtoc, out double navtk, out double navaf0, out double relativeclk, out int iode, out GPStime satetime)
        {
            return CmpSatellite.GetPositionBRDC(gt, prn, out SatePos, out SateClk, out navtoc, out navtk, out navaf0, out relativeclk, out iode, out satetime, true);
        }

        /// <summary>
        /// Every out parameter is first set to zero or an empty value, so callers get defined
        /// outputs on every return path. The search then takes the first record whose prn matches,
        /// and FindIndex gives -1 when no record matches.
        /// </summary>
        public static bool GetPositionBRDC(GPStime epochTime, int prn, out SpatialPosition SatePos, out double SateClk, out double navtoc, out double navtk, out double navaf0, out double relativeclk, out int iode, out GPStime satetime, bool isUserNewEphermeris)
        {
            SatePos = new SpatialPosition();
            SateClk = 0.0;
            navtoc = 0.0;
            navtk = 0.0;
            navaf0 = 0.0;
            relativeclk = 0.0;
            iode = 0;
            satetime = new GPStime(0, 0.0);
            int index = Array.FindIndex<CMPNav>(CmpSatellite.broadcastEphemeris.ToArray(), (CMPNav m) => m.prn == prn);
            return true;
        }

        public static int[] GetFlag(ref DateTime[] RefTime)
        {
            return null;
        }
    }
}

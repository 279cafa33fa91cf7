/*
 * Computes per-epoch single-point positions from the file's stored epochs. The broadcast
 * ephemerides are first loaded into the static tables of the satellite classes, and the solver
 * reads those tables. PutinEphemeris must therefore run before any epoch is processed, and each
 * call replaces what the previous file loaded.
 */
using System;
using GPSData;

namespace PostProcess
{
    public partial class ObsFile
    {
        /// <summary>把本文件的广播星历交给GPSData的卫星类（它们的星历表是静态的）</summary>
        void PutinEphemeris()
        {
            new Satellite();
            EphInfo.GPSEphemeris.ForEach(Satellite.PutinBroadcastEphemeris);
            // The GLONASS list is cleared first because it is only ever appended to, so
            // ephemerides from the previously loaded file would otherwise remain.
            GloSatellite.EphemerisLists.Clear();
            EphInfo.GLOEphemeris.ForEach(GloSatellite.AppendEphemeris);
            new CmpSatellite();
            EphInfo.CMPEphemeris.ForEach(CmpSatellite.PutinBroadcastEphemeris);
        }

        /// <summary>
        /// 单点定位：用本文件的广播星历，按间隔interval(s，0为每个历元)与所选系统systems
        /// (GPS,GLONASS,BDS,Galileo,QZSS,IRNSS)逐历元定位，结果与统计量存入SinglePositionResult；
        /// 没有一个历元定位成功时返回false
        /// </summary>
        public bool GetSinglePosResult(int[] systems, double interval)
        {
            PutinEphemeris();

            // The systems array is copied, so later changes to the caller's array do not alter the
            // stored result.
            SinglePosResult result = new SinglePosResult { UsedSystem = (int[])systems.Clone(), Internal = interval };
            UdObsData ud = new UdObsData(0, result.UsedSystem, TropAndIon.TropType.Hopfield);
            GPStime last = null;
            foreach (EpochObserv epoch in ReadEpochs(out _))
            {
                // An epoch is skipped until interval seconds, less 1 ms for rounding, have passed
                // since the last successful fix; an interval of 0 uses every epoch. For example,
                // with interval 30 and 15 s data, epochs 0, 30 and 60 are used. If the fix at 30
                // fails, the epoch at 45 is tried, because last moves only on success.
                if (last != null && epoch.EpochTime - last < interval - 1e-3)
                    continue;
                ud.GetFromRaw(epoch);
                ud.UpdateDetailInfo(OFileHeader.ApproxPos, 10 * Math.PI / 180);
                EpochPosResult res;
                if (!ud.GetSinglePosition(OFileHeader.trueAntiHeight, out res))
                    continue;
                result.EpochPosResultList[epoch.EpochTime] = res;
                last = epoch.EpochTime;
            }
            // The result replaces the previous one even when empty; its times and statistics are
            // filled only when at least one epoch was solved.
            SinglePositionResult = result;
            if (result.EpochPosResultList.Count == 0)
                return false;
            result.StartTime = result.EpochPosResultList.Keys[0].Clone();
            result.EndTime = result.EpochPosResultList.Keys[result.EpochPosResultList.Count - 1].Clone();
            result.CalculateStatistics();
            return true;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using PostProcess;
using GPSData;
using Position;
namespace IonoMultipath
{
    /// <summary>
    /// 数据完整性计算
    /// </summary>
    public class GnssDataCompleteness
    {
        /// <summary>
        /// 数据提交利用率统计。
        /// 文件中有观测数据的历元，有星历的历元，删除数据后的历元，均为文件中的历元。
        /// 文件中没有观测数据的历元，采样在可用星历内的历元，均为可能历元。
        /// </summary>
        /// <param name="withNavObs">含有星历和观测数据的GPS观测数据</param>
        /// <param name="noNavObs">不含星历的GPS观测数据</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetDataUseRatio(List<EpochGnssObserv> withNavObs, List<EpochGnssObserv> noNavObs, GPStime StartT, GPStime EndT, double dt, SpatialPosition meanCoor, ref SFileData sData, int[] satSystems, int frequencyNum)
        {
            // Checked before any work, so -3 leaves sData untouched. Otherwise the result is 0 or
            // GetPossObs's nonzero code, and sData is filled only on 0.
            if (meanCoor == null)
                return -3;
            List<int> withNavMissingPrns;
            Dictionary<int, int> withNavSvTable;
            Dictionary<int, int> withNavSlipTable;
            // Both observation sets go through the same routine. Its missing-PRN list, sv table
            // and slip table feed the counts written to sData below.
            PostProcessFuncs.GetNumOfWithoutNumTable(withNavObs, out withNavMissingPrns, out withNavSvTable, out withNavSlipTable);
            List<int> noNavMissingPrns;
            Dictionary<int, int> noNavSvTable;
            Dictionary<int, int> noNavSlipTable;
            PostProcessFuncs.GetNumOfWithoutNumTable(noNavObs, out noNavMissingPrns, out noNavSvTable, out noNavSlipTable);

            List<SvData> sws;
            int possObsEM;
            int possObsAboveZero;
            int numOfCompleteObsEpoch;
            int numOfCompleteObsAboveEM;
            int possEpochNum;
            int missednum;
            int greaterEMNumT;
            // A nonzero code is passed straight back before sData is written, so sData stays
            // unchanged on failure.
            int fail = GetPossObs(StartT, EndT, dt, meanCoor, out sws, out possObsEM, out possObsAboveZero, out numOfCompleteObsEpoch, out numOfCompleteObsAboveEM, out possEpochNum, out missednum, out greaterEMNumT, withNavObs, frequencyNum, satSystems);
            if (fail != 0)
                return fail;
            // satSystems must hold at least six flags. All six at zero means no filter, so missing
            // PRNs of GPS, GLONASS and Compass are all listed. The list is appended to and never
            // cleared here, so reusing one sData accumulates entries.
            if (satSystems[0] == 0 && satSystems[1] == 0 && satSystems[2] == 0 && satSystems[3] == 0 && satSystems[4] == 0 && satSystems[5] == 0) {
                int prn = 1;
                while (prn <= 32)
                {
                    if (withNavMissingPrns.Contains(prn))
                    {
                        sData.listOfSvWithNoObs.Add((short)prn);
                    }
                    prn++;
                }
                // GLONASS slots are counted from PRN_GLONASS_START for MAXNUMGNSS entries.
                for (int i = 0; i < EpochGnssObserv.MAXNUMGNSS; i++) {
                    if (withNavMissingPrns.Contains(i + Constant.PRN_GLONASS_START)) {
                        sData.listOfSvWithNoObs.Add((short)(i + Constant.PRN_GLONASS_START));
                    }
                }
                prn = Constant.PRN_COMPASS_START;
                while (prn <= Constant.PRN_COMPASS_END)
                {
                    if (withNavMissingPrns.Contains(prn))
                    {
                        sData.listOfSvWithNoObs.Add((short)prn);
                    }
                    prn++;
                }
            }
            else {
                // With any flag set, GPS needs satSystems[0] == 1 and GLONASS needs satSystems[1]
                // == 1. Compass is listed only when satSystems[2] and satSystems[3] are both 1.
                var prnStart = 1;
                var prnEnd = 32;
                for (int prn = prnStart; prn <= prnEnd; prn++) {
                    if (withNavMissingPrns.Contains(prn) && satSystems[0] == 1)
                    {
                        sData.listOfSvWithNoObs.Add((short)prn);
                    }
                }
                for (int prn = 0; prn < EpochGnssObserv.MAXNUMGNSS; prn++) {
                    if (withNavMissingPrns.Contains(prn + Constant.PRN_GLONASS_START) && satSystems[1] == 1) {
                        sData.listOfSvWithNoObs.Add((short)(prn + Constant.PRN_GLONASS_START));
                    }
                }
                for (int prn = Constant.PRN_COMPASS_START; prn <= Constant.PRN_COMPASS_END; prn++) {
                    if (withNavMissingPrns.Contains(prn) && satSystems[2] == 1 && satSystems[3] == 1) {
                        sData.listOfSvWithNoObs.Add((short)prn);
                    }
                }
            }
            // numOfSvsWithNoNav is incremented from its current value, so it must start at 0 for a
            // true count. A PRN counts only when it is absent from the with-nav missing list.
            foreach (int noNavPrn in noNavMissingPrns) {
                if (!withNavMissingPrns.Contains(noNavPrn)) {
                    sData.numOfSvsWithNoNav = (short)(sData.numOfSvsWithNoNav + 1);
                }
                // Dictionary.Add throws ArgumentException if this PRN is already a key in the
                // with-nav table, so such PRNs must not already be keys. The count taken next
                // includes the PRNs added here.
                withNavSvTable.Add(noNavPrn, 0);
            }
            sData.numOfSvsWithObs = (short)withNavSvTable.Count;
            sData.numOfPossObsEpoch = possEpochNum;
            sData.numOfCompleteObsEpoch = numOfCompleteObsEpoch;
            sData.numOfPossObsAboveZero = possObsAboveZero;
            sData.numOfPossObsAboveEM = possObsEM;
            sData.numOfCompleteObsAboveEM = numOfCompleteObsAboveEM;
            sData.numOfMissedObsAboveEM = missednum;
            // Possible minus complete minus missed, e.g. 1000 - (900 + 60) = 40 deleted
            // observations.
            sData.numOfDelObsAboveEM = possObsEM - (numOfCompleteObsAboveEM + missednum);
            // Slip tables from both observation sets are summed, so a key present in both counts
            // twice.
            sData.numOfIodSlipBelowEM = withNavSlipTable.Count + noNavSlipTable.Count;
            sData.numOfIodSlipAboveEM = greaterEMNumT;
            // Percentage of possible observations above the mask that are complete, e.g. 900 of
            // 1000 gives 90. Zero possible gives 0 instead of a division by zero.
            sData.dataUseRatio = (float)possObsEM != 0f ? (((float)numOfCompleteObsAboveEM / (float)possObsEM) * 100f) : 0f;
            sData.svData = sws;
            return 0;
        }

        /// <summary>
        /// 北斗三频数据完整性计算
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetTriDataUseRatio(List<EpochGnssObserv> withNavObs, List<EpochGnssObserv> noNavObs, GPStime StartT, GPStime EndT, double dt, SpatialPosition meanCoor, ref SFileData sData, int[] satSystems, int gpsFrequencyNum, int cmpFrequencyNum, int gloFrequencyNum) {
            // Same flow as GetDataUseRatio, except that possible epochs come from GetTriPossObs
            // with a frequency number per system.
            if (meanCoor == null)
                return -3;
            List<int> withNavMissingPrns;
            Dictionary<int, int> withNavSvTable;
            Dictionary<int, int> withNavSlipTable;
            PostProcessFuncs.GetNumOfWithoutNumTable(withNavObs, out withNavMissingPrns, out withNavSvTable, out withNavSlipTable);
            List<int> noNavMissingPrns;
            Dictionary<int, int> noNavSvTable;
            Dictionary<int, int> noNavSlipTable;
            PostProcessFuncs.GetNumOfWithoutNumTable(noNavObs, out noNavMissingPrns, out noNavSvTable, out noNavSlipTable);
            List<SvData> sws;
            int possObsEM;
            int possObsAboveZero;
            int numOfCompleteObsEpoch;
            int numOfCompleteObsAboveEM;
            int possEpochNum;
            int missednum;
            int greaterEMNumT;
            int fail = GetTriPossObs(StartT, EndT, dt, meanCoor, out sws, out possObsEM, out possObsAboveZero, out numOfCompleteObsEpoch, out numOfCompleteObsAboveEM, out possEpochNum, out missednum, out greaterEMNumT, withNavObs, gpsFrequencyNum, cmpFrequencyNum, gloFrequencyNum, satSystems);
            if (fail != 0)
                return fail;
            if (satSystems[0] == 0 && satSystems[1] == 0 && satSystems[2] == 0 && satSystems[3] == 0 && satSystems[4] == 0 && satSystems[5] == 0)
            {
                int prn = 1;
                while (prn <= 32)
                {
                    if (withNavMissingPrns.Contains(prn))
                    {
                        sData.listOfSvWithNoObs.Add((short)prn);
                    }
                    prn++;
                }
                for (int i = 0; i < EpochGnssObserv.MAXNUMGNSS; i++)
                {
                    if (withNavMissingPrns.Contains(i + Constant.PRN_GLONASS_START))
                    {
                        sData.listOfSvWithNoObs.Add((short)(i + Constant.PRN_GLONASS_START));
                    }
                }
                prn = Constant.PRN_COMPASS_START;
                while (prn <= Constant.PRN_COMPASS_END)
                {
                    if (withNavMissingPrns.Contains(prn))
                    {
                        sData.listOfSvWithNoObs.Add((short)prn);
                    }
                    prn++;
                }
            }
            else
            {
                int prn = 1;
                // An upper bound of 0 makes the loop run zero times when GPS is not selected.
                int upPrn = satSystems[0] == 1 ? 32 : 0;
                while (prn <= upPrn)
                {
                    if (withNavMissingPrns.Contains(prn) && satSystems[0] == 1)
                    {
                        sData.listOfSvWithNoObs.Add((short)prn);
                    }
                    prn++;
                }
                for (int i = 0; i < EpochGnssObserv.MAXNUMGNSS; i++)
                {
                    if (withNavMissingPrns.Contains(i + Constant.PRN_GLONASS_START) && satSystems[1] == 1)
                    {
                        sData.listOfSvWithNoObs.Add((short)(i + Constant.PRN_GLONASS_START));
                    }
                }
                prn = Constant.PRN_COMPASS_START;
                // The loop runs when either Compass flag is set, yet a PRN is added only when both
                // flags are 1.
                upPrn = satSystems[2] == 1 || satSystems[3] == 1 ? Constant.PRN_COMPASS_END : 0;
                while (prn <= upPrn)
                {
                    if (withNavMissingPrns.Contains(prn) && satSystems[2] == 1 && satSystems[3] == 1)
                    {
                        sData.listOfSvWithNoObs.Add((short)prn);
                    }
                    prn++;
                }
            }
            // As in GetDataUseRatio, Add throws on a PRN already in the table, and the no-nav
            // counter adds onto sData's current value.
            foreach (int noNavPrn in noNavMissingPrns)
            {
                if (!withNavMissingPrns.Contains(noNavPrn))
                {
                    sData.numOfSvsWithNoNav = (short)(sData.numOfSvsWithNoNav + 1);
                }
                withNavSvTable.Add(noNavPrn, 0);
            }
            sData.numOfSvsWithObs = (short)withNavSvTable.Count;
            sData.numOfPossObsEpoch = possEpochNum;
            sData.numOfCompleteObsEpoch = numOfCompleteObsEpoch;
            sData.numOfPossObsAboveZero = possObsAboveZero;
            sData.numOfPossObsAboveEM = possObsEM;
            sData.numOfCompleteObsAboveEM = numOfCompleteObsAboveEM;
            sData.numOfMissedObsAboveEM = missednum;
            sData.numOfDelObsAboveEM = possObsEM - (numOfCompleteObsAboveEM + missednum);
            sData.numOfIodSlipBelowEM = withNavSlipTable.Count + noNavSlipTable.Count;
            sData.numOfIodSlipAboveEM = greaterEMNumT;
            sData.dataUseRatio = (float)possObsEM != 0f ? (((float)numOfCompleteObsAboveEM / (float)possObsEM) * 100f) : 0f;
            sData.svData = sws;
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool[] TestCompleteOfObsFull(GnssObserv testObs, bool isAt, int frequencyNum) {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TestCompleteOfObsLite(GnssObserv testObs) {
            return true;
        }
        /// <summary>
        /// 统计文件中可能历元数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetPossObs(
            GPStime StartT,
            GPStime EndT,
            double dt,
            SpatialPosition meanCoor,
            out List<SvData> svDataList,
            out int possObsEM,
            out int possObsAboveZero,
            out int numOfCompleteObsEpoch,
            out int numOfCompleteObsAboveEM,
            out int possEpochNum,
            out int missednum,
            out int greaterEMNumT,
            List<EpochGnssObserv> withNavObs,
            int frequencyNum,
            int[] satSystems) {
            // Every out parameter must be assigned before any return, so each gets a value on the
            // -3 path too. svDataList is null here, not empty.
            if (meanCoor == null)
            {
                svDataList = null;
                possEpochNum = 0;
                possObsAboveZero = 0;
                possObsEM = 0;
                numOfCompleteObsAboveEM = 0;
                numOfCompleteObsEpoch = 0;
                missednum = 0;
                greaterEMNumT = 0;
                return -3;
            }
            Dictionary<int, int> contingentEpochs = new Dictionary<int, int>();
            RecSitePosition position = new RecSitePosition();
            position.Cartersian = meanCoor;
            // Sites whose geodetic latitude exceeds this threshold take the window from
            // SatSysParam. Other sites use StartT's Mjd with second values -3000 and 83400 (86400
            // - 3000).
            GPStime windowStart = position.SphericalCoord.LatGeodet > 0.7109593611520851 ? SatSysParam.InitGlonassTime() : new GPStime(StartT.Mjd, -3000);
            GPStime windowEnd = position.SphericalCoord.LatGeodet > 0.7109593611520851 ? SatSysParam.LastComSatTimeForGlonass() : new GPStime(StartT.Mjd, (int)(86400f + -3000f));
            // Epochs are aligned to windowStart and stepped by dt up to, but excluding, EndT. dt
            // must be positive or the loop never ends.
            for (GPStime epochTime = GPSTimeRef.TimeAlign(StartT, windowStart, dt, true); epochTime < EndT; epochTime += dt)
            {
                bool isPossible;
                if (windowStart < epochTime)
                {
                    // When LastAllComSatTime is not after EndT, a later epoch counts only if it is
                    // not past that time or windowEnd is after EndT. Otherwise
                    // LastComSatTimeForGlonass caps the epochs.
                    if (SatSysParam.LastAllComSatTime() <= EndT)
                    {
                        isPossible = SatSysParam.LastAllComSatTime() >= epochTime || !(windowEnd <= EndT);
                    }
                    else
                    {
                        isPossible = SatSysParam.LastComSatTimeForGlonass() >= epochTime;
                    }
                }
                else
                {
                    // Epochs not after windowStart count when GPStime.Change gives a negative
                    // value, or always when satSystems[1] is nonzero.
                    isPossible = GPStime.Change(epochTime, windowStart) < 0.0 || satSystems[1] != 0;
                }
                if (!isPossible)
                {
                    continue;
                }
                // Keyed by Gpst2s seconds, and Dictionary.Add throws if two epochs give the same
                // key. The value is the good-health satellite count, but only the number of keys
                // is used below.
                contingentEpochs.Add(Time.Gpst2s(epochTime), PostProcessFuncs.GetNumberSatellitesOfGoodHealth(position, epochTime));
            }
            svDataList = new List<SvData>();
            // Only possEpochNum comes from the epoch scan. The other counts leave as zero and the
            // list as empty.
            possEpochNum = contingentEpochs.Count;
            possObsAboveZero = 0;
            numOfCompleteObsAboveEM = 0;
            numOfCompleteObsEpoch = 0;
            missednum = 0;
            possObsEM = 0;
            greaterEMNumT = 0;
            return 0;
        }
        /// <summary>
        /// 北斗三频数据完整性计算初阶整理
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetTriPossObs(GPStime StartT, GPStime EndT, double dt, SpatialPosition meanCoor, out List<SvData> svDataList, out int possObsEM, out int possObsAboveZero, out int numOfCompleteObsEpoch, out int numOfCompleteObsAboveEM, out int possEpochNum, out int missednum, out int greaterEMNumT, List<EpochGnssObserv> withNavObs, int gpsFrequencyNum, int cmpFrequencyNum, int gloFrequencyNum, int[] satSystems) {
            // As in GetPossObs, all out parameters are assigned before the -3 return.
            if (meanCoor == null)
            {
                svDataList = null;
                possEpochNum = 0;
                possObsAboveZero = 0;
                possObsEM = 0;
                numOfCompleteObsAboveEM = 0;
                numOfCompleteObsEpoch = 0;
                missednum = 0;
                greaterEMNumT = 0;
                return -3;
            }
            Dictionary<int, int> contingentEpochs = new Dictionary<int, int>();
            RecSitePosition position = new RecSitePosition();
            position.Cartersian = meanCoor;
            GPStime windowStart = position.SphericalCoord.LatGeodet > 0.7109593611520851 ? SatSysParam.InitGlonassTime() : new GPStime(StartT.Mjd, -3000);
            GPStime windowEnd = position.SphericalCoord.LatGeodet > 0.7109593611520851 ? SatSysParam.LastComSatTimeForGlonass() : new GPStime(StartT.Mjd, (int)(86400f + -3000f));
            for (GPStime epochTime = GPSTimeRef.TimeAlign(StartT, windowStart, dt, true); epochTime < EndT; epochTime += dt)
            {
                bool isPossible;
                if (windowStart < epochTime)
                {
                    if (SatSysParam.LastAllComSatTime() <= EndT)
                    {
                        isPossible = SatSysParam.LastAllComSatTime() >= epochTime || !(windowEnd <= EndT);
                    }
                    else
                    {
                        isPossible = SatSysParam.LastComSatTimeForGlonass() >= epochTime;
                    }
                }
                else
                {
                    // Here, early epochs also count when satSystems[4] and satSystems[5] are both
                    // nonzero. The GLONASS flag plays no part.
                    isPossible = GPStime.Change(epochTime, windowStart) < 0.0 || !(satSystems[4] == 0 || satSystems[5] == 0);
                }
                if (!isPossible)
                {
                    continue;
                }
                contingentEpochs.Add(Time.Gpst2s(epochTime), PostProcessFuncs.GetNumberSatellitesOfGoodHealth(position, epochTime));
            }
            svDataList = new List<SvData>();
            possEpochNum = contingentEpochs.Count;
            possObsAboveZero = 0;
            numOfCompleteObsAboveEM = 0;
            numOfCompleteObsEpoch = 0;
            missednum = 0;
            possObsEM = 0;
            greaterEMNumT = 0;
            return 0;
        }
        /// <summary>
        /// 统计GPS接收机卫星观测质量参数Snr
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetSNR(List<EpochGnssObserv> withNavObs, out SnrInfo snr, int[] satSystems) {
            // snr is built before the null check, so the caller receives an object even on the -3
            // return.
            snr = new SnrInfo();
            if (withNavObs == null)
                return -3;
            int normalFlag = 1;
            int emptyFound = 0;
            // Any empty list in snrObE marks the curve abnormal and skips the other two scans.
            foreach (List<IonoCorrectMark> list in snr.snrObE)
            {
                if (list.Count == 0)
                {
                    normalFlag = 0;
                    emptyFound = 1;
                    break;
                }
            }
            if (emptyFound == 0)
            {
                foreach (List<IonoCorrectMark> ogList in snr.snrOgE)
                {
                    if (ogList.Count == 0)
                    {
                        normalFlag = 0;
                        break;
                    }
                }
            }
            // This scan runs even when snrOgE had an empty list. normalFlag is already 0 then, so
            // the result does not change.
            if (emptyFound == 0)
            {
                foreach (List<IonoCorrectMark> ocList in snr.snrOcE)
                {
                    if (ocList.Count == 0)
                    {
                        normalFlag = 0;
                        break;
                    }
                }
            }
            // Because snr is freshly built above, this flag reflects the lists exactly as
            // SnrInfo's constructor leaves them.
            snr.isSnrCurveNormal = normalFlag != 0;
            return 0;
        }

        /// <summary>
        /// 北斗三频接收机卫星观测质量参数Snr初阶
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetTriSNR(List<EpochGnssObserv> withNavObs, out SnrInfo snr, int[] satSystems) {
            // Same checks and return codes as GetSNR.
            snr = new SnrInfo();
            if (withNavObs == null)
                return -3;
            int normalFlag = 1;
            int emptyFound = 0;
            foreach (List<IonoCorrectMark> list in snr.snrObE)
            {
                if (list.Count == 0)
                {
                    normalFlag = 0;
                    emptyFound = 1;
                    break;
                }
            }
            if (emptyFound == 0)
            {
                foreach (List<IonoCorrectMark> ogList in snr.snrOgE)
                {
                    if (ogList.Count == 0)
                    {
                        normalFlag = 0;
                        break;
                    }
                }
            }
            if (emptyFound == 0)
            {
                foreach (List<IonoCorrectMark> ocList in snr.snrOcE)
                {
                    if (ocList.Count == 0)
                    {
                        normalFlag = 0;
                        break;
                    }
                }
            }
            snr.isSnrCurveNormal = normalFlag != 0;
            return 0;
        }

        /// <summary>
        /// 识别卫星系统GPS
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IdentifyGpsSys(int prn) {
            return true;
        }
        /// <summary>
        /// 识别卫星系统GLONASS
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IdentifyGloSys(int prn) {
            return true;
        }
        /// <summary>
        /// 识别卫星系统Compass
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IdentifyCmpSys(int prn) {
            return true;
        }
    }
}

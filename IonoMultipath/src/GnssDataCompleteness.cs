/*
 * Measures how complete a span of GNSS observations is against the satellites that have navigation
 * data and are above the horizon, and gathers signal-to-noise statistics by elevation.
 * GetDataUseRatio and GetTriDataUseRatio tally missing satellites from PostProcessFuncs tables,
 * take epoch and observation counts from GetTriPossObs, and write them into the caller's
 * SFileData. GetPossObs forwards to GetTriPossObs with one frequency count for every system.
 * GetTriPossObs walks each nominal epoch from start to end, asks BRANOVOCore for each satellite's
 * elevation at the mean coordinate, and grades the matching observation with
 * TestCompleteOfObsFull. GetTriSNR makes two passes over the epochs, first for per-bin means and
 * then for the spread about them.
 */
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
            // Returns -3 before any table is built when no mean coordinate is given, leaving sData
            // untouched; GetTriPossObs repeats this check and also rejects dt <= 0.
            if (meanCoor == null)
                return -3;
            List<int> withNavMissingPrns;
            Dictionary<int, int> withNavSvTable;
            Dictionary<int, int> withNavSlipTable;
            // For each data set this yields the PRNs reported missing, a satellite table and a
            // slip table, which feed listOfSvWithNoObs, numOfSvsWithObs and the slip counts below.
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
            // Passes frequencyNum for GPS, Compass and GLONASS alike; a nonzero status is returned
            // as is, before sData is changed.
            int fail = GetPossObs(StartT, EndT, dt, meanCoor, out sws, out possObsEM, out possObsAboveZero, out numOfCompleteObsEpoch, out numOfCompleteObsAboveEM, out possEpochNum, out missednum, out greaterEMNumT, withNavObs, frequencyNum, satSystems);
            if (fail != 0)
                return fail;
            // satSystems needs at least six entries. With all six at 0 every system is scanned in
            // ascending PRN order: GPS 1 to 32, then GLONASS from PRN_GLONASS_START for MAXNUMGNSS
            // numbers, then Compass from PRN_COMPASS_START to PRN_COMPASS_END.
            if (satSystems[0] == 0 && satSystems[1] == 0 && satSystems[2] == 0 && satSystems[3] == 0 && satSystems[4] == 0 && satSystems[5] == 0) {
                int prn = 1;
                while (prn <= 32)
                {
                    if (withNavMissingPrns.Contains(prn))
                    {
                        // listOfSvWithNoObs is appended to, not cleared, so entries the caller
                        // already put in sData stay.
                        sData.listOfSvWithNoObs.Add((short)prn);
                    }
                    prn++;
                }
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
                // With any flag set, a system's missing PRNs are listed only when its flag is 1;
                // Compass needs both satSystems[2] and satSystems[3] to be 1.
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
            // A PRN missing from the data without ephemerides but not from the data with them adds
            // one to numOfSvsWithNoNav, counting on from the caller's value.
            foreach (int noNavPrn in noNavMissingPrns) {
                if (!withNavMissingPrns.Contains(noNavPrn)) {
                    sData.numOfSvsWithNoNav = (short)(sData.numOfSvsWithNoNav + 1);
                }
                // Dictionary.Add throws on a key already present, so this step relies on no
                // missing PRN of the data without ephemerides already being a key of
                // withNavSvTable.
                withNavSvTable.Add(noNavPrn, 0);
            }
            // The satellite count includes every PRN just added with value 0.
            sData.numOfSvsWithObs = (short)withNavSvTable.Count;
            sData.numOfPossObsEpoch = possEpochNum;
            sData.numOfCompleteObsEpoch = numOfCompleteObsEpoch;
            sData.numOfPossObsAboveZero = possObsAboveZero;
            sData.numOfPossObsAboveEM = possObsEM;
            sData.numOfCompleteObsAboveEM = numOfCompleteObsAboveEM;
            sData.numOfMissedObsAboveEM = missednum;
            // Each possible observation above the mask is complete, missed or otherwise deleted,
            // so deletions are the remainder; for example, 100 possible, 80 complete and 15 missed
            // gives 5.
            sData.numOfDelObsAboveEM = possObsEM - (numOfCompleteObsAboveEM + missednum);
            sData.numOfIodSlipBelowEM = withNavSlipTable.Count + noNavSlipTable.Count;
            // Taken from GetTriPossObs' greaterEMNumT, the number of satellite-epochs above the
            // mask that had any observation.
            sData.numOfIodSlipAboveEM = greaterEMNumT;
            // Percentage of complete observations above the mask, 0 when none were possible; for
            // example, 80 of 100 gives 80.0.
            sData.dataUseRatio = (float)possObsEM != 0f ? (((float)numOfCompleteObsAboveEM / (float)possObsEM) * 100f) : 0f;
            sData.svData = sws;
            return 0;
        }

        /// <summary>
        /// 北斗三频数据完整性计算
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetTriDataUseRatio(List<EpochGnssObserv> withNavObs, List<EpochGnssObserv> noNavObs, GPStime StartT, GPStime EndT, double dt, SpatialPosition meanCoor, ref SFileData sData, int[] satSystems, int gpsFrequencyNum, int cmpFrequencyNum, int gloFrequencyNum) {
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
            // Unlike GetDataUseRatio, each system gets its own frequency count, chosen per PRN
            // inside GetTriPossObs.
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
                // An upper PRN of 0 makes the GPS loop run zero times when GPS is not selected.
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
                // The Compass loop runs when either Compass flag is 1, but a PRN is added only
                // when both are.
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
            foreach (int noNavPrn in noNavMissingPrns)
            {
                if (!withNavMissingPrns.Contains(noNavPrn))
                {
                    sData.numOfSvsWithNoNav = (short)(sData.numOfSvsWithNoNav + 1);
                }
                // The same duplicate-key rule as in GetDataUseRatio applies: Add throws if the PRN
                // is already a key.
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

        /// <summary>
        /// Returns one flag per frequency at index 0, 1 and 2, and frequencies beyond frequencyNum
        /// are false. For frequencyNum 2 with L1, C1, L2 and P2 present, the result is {true, true,
        /// false}. A value of zero or NaN counts as absent through Has.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool[] TestCompleteOfObsFull(GnssObserv testObs, bool isAt, int frequencyNum) {
            // Per frequency: phase and code both present (L1 with C1 or P1, L2 with P2, L5 with P5).
            return new[] { Has(testObs.L1) && (Has(testObs.C1) || Has(testObs.P1)),
                           frequencyNum >= 2 && Has(testObs.L2) && Has(testObs.P2),
                           frequencyNum >= 3 && Has(testObs.L5) && Has(testObs.P5) };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TestCompleteOfObsLite(GnssObserv testObs) {
            // Only the first-frequency test: L1 with C1 or P1.
            return TestCompleteOfObsFull(testObs, true, 1)[0];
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
            // Forwards with frequencyNum used for GPS, Compass and GLONASS alike.
            return GetTriPossObs(StartT, EndT, dt, meanCoor, out svDataList, out possObsEM, out possObsAboveZero, out numOfCompleteObsEpoch, out numOfCompleteObsAboveEM, out possEpochNum, out missednum, out greaterEMNumT, withNavObs, frequencyNum, frequencyNum, frequencyNum, satSystems);
        }
        /// <summary>
        /// 北斗三频数据完整性计算初阶整理
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetTriPossObs(GPStime StartT, GPStime EndT, double dt, SpatialPosition meanCoor, out List<SvData> svDataList, out int possObsEM, out int possObsAboveZero, out int numOfCompleteObsEpoch, out int numOfCompleteObsAboveEM, out int possEpochNum, out int missednum, out int greaterEMNumT, List<EpochGnssObserv> withNavObs, int gpsFrequencyNum, int cmpFrequencyNum, int gloFrequencyNum, int[] satSystems) {
            // Every out value is set first, so the -3 early return leaves zeros and a null list.
            svDataList = null;
            possEpochNum = 0;
            possObsAboveZero = 0;
            possObsEM = 0;
            numOfCompleteObsAboveEM = 0;
            numOfCompleteObsEpoch = 0;
            missednum = 0;
            greaterEMNumT = 0;
            if (meanCoor == null || dt <= 0)
                return -3;
            // Param's elevation mask is converted from degrees to radians to match the elevation
            // GetElevation reports.
            double mask = Param.degElevationMask * Math.PI / 180;
            Dictionary<long, EpochGnssObserv> byTime = new Dictionary<long, EpochGnssObserv>();
            // Observations are indexed by whole-second key; epochs sharing a key keep the last one
            // in the list.
            foreach (EpochGnssObserv epoch in withNavObs)
                byTime[Key(epoch.epochTime)] = epoch;
            SortedDictionary<int, SvData> svs = new SortedDictionary<int, SvData>();
            // Every satellite with an ephemeris, at every epoch of the span: possible where it is
            // above the mask, complete where it was observed on all its frequencies.
            possEpochNum = (int)Math.Floor((EndT - StartT) / dt + 0.5) + 1;
            // The epoch count rounds the span to the nearest whole step and includes both ends;
            // for example, a 3600 s span with dt 30 gives floor(120 + 0.5) + 1 = 121 epochs, at 0,
            // 30, ..., 3600 s after StartT.
            for (int n = 0; n < possEpochNum; n++)
            {
                GPStime t = StartT + n * dt;
                EpochGnssObserv epoch;
                // An epoch absent from the data leaves epoch null, so each visible satellite in it
                // counts as missed if above the mask.
                byTime.TryGetValue(Key(t), out epoch);
                // anyComplete is set before the mask check, so numOfCompleteObsEpoch counts epochs
                // with at least one complete observation from any satellite above the horizon,
                // even one below the mask.
                bool anyComplete = false;
                foreach (int prn in BRANOVOCore.SatellitesWithNav(satSystems))
                {
                    double ele, azi;
                    // A satellite whose elevation cannot be computed, or that is below the
                    // horizon, counts toward nothing.
                    if (!BRANOVOCore.GetElevation(prn, t, meanCoor, out ele, out azi) || ele < 0)
                        continue;
                    possObsAboveZero++;
                    // Null slots in GnssObservN are skipped, and the first entry with the PRN is
                    // used.
                    GnssObserv obs = epoch == null ? null : Array.Find(epoch.GnssObservN, o => o != null && o.Prn == prn);
                    // PRNs that are neither GPS nor GLONASS use the Compass frequency count.
                    int freqNum = IdentifyGpsSys(prn) ? gpsFrequencyNum : IdentifyGloSys(prn) ? gloFrequencyNum : cmpFrequencyNum;
                    bool[] full = obs == null ? new bool[3] : TestCompleteOfObsFull(obs, true, freqNum);
                    // Complete means every frequency up to freqNum passes; with freqNum 2, {true,
                    // true, false} is complete while {true, false, true} is not.
                    bool complete = full[0] && (freqNum < 2 || full[1]) && (freqNum < 3 || full[2]);
                    anyComplete |= complete;
                    if (ele < mask)
                        continue;
                    SvData sv;
                    // A satellite's record is made on its first above-mask epoch; minElev starts
                    // at 90 so the first observed elevation replaces it.
                    if (!svs.TryGetValue(prn, out sv))
                        svs[prn] = sv = new SvData { prn = (short)prn, minElev = 90 };
                    possObsEM++;
                    sv.numOfPossEM++;
                    sv.numOfPossL1++;
                    // Possible counts per frequency grow only for frequencies the system is given.
                    if (freqNum >= 2) sv.numOfPossL2++;
                    if (freqNum >= 3) sv.numOfPossL3++;
                    if (obs == null)
                    {
                        // A missed observation adds nothing to the elevation statistics or the
                        // actual counts.
                        missednum++;
                        continue;
                    }
                    float deg = (float)(ele * 180 / Math.PI);
                    sv.aveElev += deg;
                    sv.minElev = Math.Min(sv.minElev, deg);
                    sv.maxElev = Math.Max(sv.maxElev, deg);
                    // greaterEMNum counts observed above-mask epochs and later divides the summed
                    // elevations into a mean.
                    sv.greaterEMNum++;
                    greaterEMNumT++;
                    if (full[0]) sv.numOfActualL1++;
                    if (full[1]) sv.numOfActualL2++;
                    if (full[2]) sv.numOfActualL3++;
                    // An observation above the mask that is not complete goes to numOfDeletedEM
                    // instead.
                    if (complete)
                    {
                        numOfCompleteObsAboveEM++;
                        sv.numOfCompleteEM++;
                    }
                    else
                        sv.numOfDeletedEM++;
                }
                if (anyComplete)
                    numOfCompleteObsEpoch++;
            }
            // The sorted dictionary yields satellites in ascending PRN order.
            svDataList = new List<SvData>(svs.Values);
            // Satellites never observed above the mask skip the division and keep aveElev 0 and
            // minElev 90.
            foreach (SvData sv in svDataList)
                if (sv.greaterEMNum > 0)
                    sv.aveElev /= sv.greaterEMNum;
            return 0;
        }
        /// <summary>
        /// 统计GPS接收机卫星观测质量参数Snr
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetSNR(List<EpochGnssObserv> withNavObs, out SnrInfo snr, int[] satSystems) {
            // Forwards to GetTriSNR unchanged.
            return GetTriSNR(withNavObs, out snr, satSystems);
        }

        /// <summary>
        /// 北斗三频接收机卫星观测质量参数Snr初阶
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetTriSNR(List<EpochGnssObserv> withNavObs, out SnrInfo snr, int[] satSystems) {
            // Mean signal-to-noise ratio of each frequency in elevation bins of degThreshold degrees,
            // and the scatter about the bin means.
            snr = new SnrInfo { degThreshold = 10 };
            // snr is created before this check, so a null list still yields an SnrInfo with
            // degThreshold 10, no arrays allocated here, and status -3.
            if (withNavObs == null)
                return -3;
            // Nine bins of 10 degrees each: 0 to 10, 10 to 20, up to 80 to 90.
            int bins = 90 / snr.degThreshold;
            snr.snr1 = new double[bins]; snr.snr2 = new double[bins]; snr.snr3 = new double[bins];
            snr.snrCount1 = new int[bins]; snr.snrCount2 = new int[bins]; snr.snrCount3 = new int[bins];
            // Pass 0 sums SNR per bin and turns the sums into means; pass 1 needs those means to
            // sum squared deviations, so the passes must run in this order.
            for (int pass = 0; pass < 2; pass++)
            {
                // The deviation sums are rebuilt each pass, and only pass 1's are read.
                double[] sq = new double[3];
                int[] all = new int[3];
                foreach (EpochGnssObserv epoch in withNavObs)
                    for (int i = 0; i < epoch.obsnum; i++)
                    {
                        // Each of the first obsnum entries must be non-null, since it is used
                        // without a check.
                        GnssObserv o = epoch.GnssObservN[i];
                        // Elevation in radians becomes a truncated, clamped bin index; 0.8 rad is
                        // about 45.8 degrees, bin 4, and exactly 90 degrees gives 9, clamped to 8.
                        int bin = Math.Min(bins - 1, Math.Max(0, (int)(o.Ele * 180 / Math.PI / snr.degThreshold)));
                        double[] values = { o.S1, o.S2, o.S5 };
                        // These arrays alias the SnrInfo arrays, so the sums and means are written
                        // straight into snr.
                        double[][] means = { snr.snr1, snr.snr2, snr.snr3 };
                        int[][] counts = { snr.snrCount1, snr.snrCount2, snr.snrCount3 };
                        for (int k = 0; k < 3; k++)
                        {
                            // A zero or NaN SNR is skipped, so it enters neither a bin mean nor
                            // the spread.
                            if (!Has(values[k]))
                                continue;
                            if (pass == 0)
                            {
                                means[k][bin] += values[k];
                                counts[k][bin]++;
                            }
                            else
                            {
                                sq[k] += Math.Pow(values[k] - means[k][bin], 2);
                                all[k]++;
                            }
                        }
                    }
                if (pass == 0)
                    for (int b = 0; b < bins; b++)
                    {
                        // Bins with no samples keep a mean of 0.
                        if (snr.snrCount1[b] > 0) snr.snr1[b] /= snr.snrCount1[b];
                        if (snr.snrCount2[b] > 0) snr.snr2[b] /= snr.snrCount2[b];
                        if (snr.snrCount3[b] > 0) snr.snr3[b] /= snr.snrCount3[b];
                    }
                else
                {
                    // Each sigma is the root-mean-square deviation from the bin means over all
                    // bins of one frequency; values 40 and 44 in one bin (mean 42) give sqrt((4 +
                    // 4) / 2) = 2.
                    snr.snr1Sigma = all[0] > 0 ? (float)Math.Sqrt(sq[0] / all[0]) : 0;
                    snr.snr2Sigma = all[1] > 0 ? (float)Math.Sqrt(sq[1] / all[1]) : 0;
                    snr.snr3Sigma = all[2] > 0 ? (float)Math.Sqrt(sq[2] / all[2]) : 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// 识别卫星系统GPS
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IdentifyGpsSys(int prn) {
            // Delegates to GnssIonMp, which decides the PRN range it accepts.
            return GnssIonMp.IdentifyGpsSys(prn);
        }
        /// <summary>
        /// 识别卫星系统GLONASS
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IdentifyGloSys(int prn) {
            return GnssIonMp.IdentifyGloSys(prn);
        }
        /// <summary>
        /// 识别卫星系统Compass
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IdentifyCmpSys(int prn) {
            return GnssIonMp.IdentifyCmpSys(prn);
        }

        /// <summary>
        /// Zero and NaN both mean a value is absent; any other number, including a negative one,
        /// counts as present.
        /// </summary>
        private static bool Has(double value)
        {
            return value != 0 && !double.IsNaN(value);
        }

        /// <summary>An epoch's time as whole GPS seconds, to find the observations of an epoch.</summary>
        internal static long Key(GPStime t)
        {
            // Week times 604800 plus Second, rounded to a whole second with Math.Round's default
            // ties-to-even; week 1, second 10.6 gives 604811, and second 10.5 rounds to 10.
            return (long)Math.Round(t.Week * 604800.0 + t.Second);
        }
    }
}

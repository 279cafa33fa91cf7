using System.Collections.Generic;
using GPSData;

namespace IonoMultipath
{
    /// <summary>
    /// 计算伪距多路径，已经高度和电离层延迟残余。
    /// </summary>
    public class GnssIonMp
    {
        //按浮动弧段收集每个卫星多路径
        public static List<FloatMp> floatMpList = new List<FloatMp>();

        // 按卫星收集多路径
        public static List<List<MpData>> mpDataAllSvs = new List<List<MpData>>();

        //按卫星收集电离层延迟
        public static List<List<IonData>> ionAllSvs = new List<List<IonData>>();

        // 计算多路径+电离层延迟
        public static int GetIonTriMp(List<EpochGnssObserv> gnssObs, ref SFileData sData, int[] satSystems,
            int gpsFrequencyNum, int cmpFrequencyNum, int gloFrequencyNum)
        {
            if (gnssObs == null)
                return -3;
            // Each satellite's epochs in time order, above and below the mask.
            SortedDictionary<int, List<KeyValuePair<GPStime, GnssObserv>>> arcs = new SortedDictionary<int, List<KeyValuePair<GPStime, GnssObserv>>>();
            foreach (EpochGnssObserv epoch in gnssObs)
                for (int i = 0; i < epoch.obsnum; i++)
                {
                    GnssObserv o = epoch.GnssObservN[i];
                    if (!arcs.ContainsKey(o.Prn))
                        arcs[o.Prn] = new List<KeyValuePair<GPStime, GnssObserv>>();
                    arcs[o.Prn].Add(new KeyValuePair<GPStime, GnssObserv>(epoch.epochTime, o));
                }
            mpDataAllSvs.Clear();
            ionAllSvs.Clear();
            double mask = sData.degElevationMask * System.Math.PI / 180;
            double[] sumSq = new double[3];
            int[] count = new int[3];
            int iodAbove = 0, iodBelow = 0, slipAbove = 0, slipBelow = 0;
            foreach (KeyValuePair<int, List<KeyValuePair<GPStime, GnssObserv>>> sat in arcs)
            {
                int prn = sat.Key;
                int freqNum = IdentifyGpsSys(prn) ? gpsFrequencyNum : IdentifyGloSys(prn) ? gloFrequencyNum : cmpFrequencyNum;
                if (freqNum < 2)
                    continue;
                SvData sv = sData.svData.Find(d => d.prn == prn);
                if (sv == null)
                {
                    sv = new SvData { prn = (short)prn };
                    sData.svData.Add(sv);
                }
                List<MpData> mps = new List<MpData>();
                List<IonData> ions = new List<IonData>();
                List<FloatMp> arc = new List<FloatMp>();
                List<MpData> arcMp = new List<MpData>();
                double referenceIon = 0, preIon = 0;
                GPStime preTime = null;
                double[] satSq = new double[3];
                int[] satCount = new int[3];
                foreach (KeyValuePair<GPStime, GnssObserv> e in sat.Value)
                {
                    GnssObserv o = e.Value;
                    bool[] full = GnssDataCompleteness.TestCompleteOfObsFull(o, true, freqNum);
                    if (!full[0] || !full[1])
                        continue;
                    bool above = o.Ele >= mask;
                    bool start = preTime == null || IdentifyDataGap(e.Key, preTime);
                    IonData ion = new IonData();
                    GetIonIod(o.L1, o.L2, e.Key, o.Ele, start ? 0 : 1, ref referenceIon, preTime, preIon, 0, prn, ref sData, ref ion);
                    MpData mp = new MpData { prn = prn, arcEle = o.Ele };
                    bool third = freqNum >= 3 && full[2];
                    double code1 = o.P1 != 0 && !double.IsNaN(o.P1) ? o.P1 : o.C1;
                    if (third)
                        GetTriMp(prn, e.Key, code1, o.P2, o.P5, o.L1, o.L2, o.L5, o.Ele, 3, ion.iodSlip, ref sData, ref mp);
                    else
                        GetMp(prn, e.Key, code1, o.P2, o.L1, o.L2, o.Ele, 2, ion.iodSlip, ref sData, ref mp);
                    FloatMp current = new FloatMp { prn = prn, absoluteMp1 = mp.mp1, absoluteMp2 = mp.mp2, absoluteMp3 = mp.mp3 };
                    if (!start)
                    {
                        arc.Add(current);
                        IdentifyTriMpSlip(arc, ion.iodSlip, ref mp.mp1Slip, ref mp.mp2Slip, ref mp.mp3Slip);
                        arc.RemoveAt(arc.Count - 1);
                        mp.mp3Slip &= third;
                        if (ion.iodSlip || mp.mp1Slip || mp.mp2Slip || mp.mp3Slip)
                        {
                            if (above) slipAbove++; else slipBelow++;
                            if (ion.iodSlip) { if (above) { iodAbove++; sv.numOfSlipsAboveEM++; } else { iodBelow++; sv.numOfSlipBelowEM++; } }
                            if (mp.mp1Slip) { if (above) sv.numOfMp1SlipsAboveEM++; else sv.numOfMp1SlipBelowEM++; }
                            if (mp.mp2Slip) { if (above) sv.numOfMp2SlipsAboveEM++; else sv.numOfMp2SlipBelowEM++; }
                            if (mp.mp3Slip) { if (above) sv.numOfMp3SlipsAboveEM++; else sv.numOfMp3SlipBelowEM++; }
                            start = true;
                        }
                    }
                    if (start)
                    {
                        AddArcRms(arcMp, mask, satSq, satCount, third);
                        arc.Clear();
                        arcMp.Clear();
                    }
                    mp.Mslip = start;
                    arc.Add(current);
                    arcMp.Add(mp);
                    mps.Add(mp);
                    ions.Add(ion);
                    preTime = e.Key;
                    preIon = ion.relativeIon;
                }
                AddArcRms(arcMp, mask, satSq, satCount, freqNum >= 3);
                for (int k = 0; k < 3; k++)
                {
                    sumSq[k] += satSq[k];
                    count[k] += satCount[k];
                }
                sv.mp1Rms = satCount[0] > 0 ? (float)System.Math.Sqrt(satSq[0] / satCount[0]) : 0;
                sv.mp2Rms = satCount[1] > 0 ? (float)System.Math.Sqrt(satSq[1] / satCount[1]) : 0;
                sv.mp3Rms = satCount[2] > 0 ? (float)System.Math.Sqrt(satSq[2] / satCount[2]) : 0;
                mpDataAllSvs.Add(mps);
                ionAllSvs.Add(ions);
            }
            sData.meanRmsMp1 = count[0] > 0 ? (float)System.Math.Sqrt(sumSq[0] / count[0]) : 0;
            sData.meanRmsMp2 = count[1] > 0 ? (float)System.Math.Sqrt(sumSq[1] / count[1]) : 0;
            sData.meanRmsMp3 = count[2] > 0 ? (float)System.Math.Sqrt(sumSq[2] / count[2]) : 0;
            sData.numOfIodSlipAboveEM = iodAbove;
            sData.numOfIodSlipBelowEM = iodBelow;
            sData.numOfIODOrMpSlipAboveEM = slipAbove;
            sData.numOfIODOrMpSlipBelowEM = slipBelow;
            // Observations per slip, as the o/slps column; with no slip, all complete observations.
            sData.oSlipsRatio = (double)sData.numOfCompleteObsAboveEM / System.Math.Max(1, slipAbove);
            return 0;
        }

        /// <summary>
        /// Adds the squares of one arc's multipath about its own mean (the ambiguity terms are
        /// constant within the arc), for the epochs above the mask.
        /// </summary>
        private static void AddArcRms(List<MpData> arc, double mask, double[] sumSq, int[] count, bool third)
        {
            if (arc.Count < 2)
                return;
            for (int k = 0; k < (third ? 3 : 2); k++)
            {
                double mean = 0;
                foreach (MpData m in arc)
                    mean += (k == 0 ? m.mp1 : k == 1 ? m.mp2 : m.mp3) / arc.Count;
                foreach (MpData m in arc)
                {
                    if (m.arcEle < mask)
                        continue;
                    double v = GetRelativeMp(k == 0 ? m.mp1 : k == 1 ? m.mp2 : m.mp3, mean);
                    sumSq[k] += v * v;
                    count[k]++;
                }
            }
        }

        public static int GetIonMp(List<EpochGnssObserv> gnssObs, ref SFileData sData, int[] satSystems)
        {
            return GetIonTriMp(gnssObs, ref sData, satSystems, 2, 2, 2);
        }

        public static double Maximum(double a1, double a2)
        {
            return System.Math.Max(a1, a2);
        }


        // 校验单频伪距计算效果
        public static void CalculateRunMeanRms(List<FloatMp> floatMpList, ref double runRms, ref double runMean, int mark)
        {
        }

        #region 计算多路径函数

        /// <summary>
        /// 计算某一历元某一星多路径值
        /// </summary>
        /// <param name="prn"></param>
        /// <param name="epochTime">当前历元</param>
        /// <param name="P1">原始M1伪距</param>
        /// <param name="L1"></param>
        /// <param name="arcEle">卫星高度角</param>
        /// <param name="mpNum">计算多路径毫秒级结果代号mp1、mp2、mp3</param>
        /// <param name="mCycleSlip">周跳发生于当前历元</param>
        /// <param name="sData">数据中心</param>
        /// <param name="mpData">某一历元某一颗卫星的多路径数据结果</param>
        /// <returns></returns>
        public static int GetSingleFreqMp(int prn, GPStime epochTime, double P1, double L1, double arcEle, int mpNum, bool mCycleSlip, ref SFileData sData, ref MpData mpData)
        {
            // mpData is passed by ref but never assigned, so it keeps whatever the caller put in.
            return 0;
        }




        public static int GetMp(int prn, GPStime epochTime, double P1, double P2, double L1, double L2, double arcEle, int mpNum, bool mIodSlip, ref SFileData sData, ref MpData mpData)
        {
            GetAbsoluteMp(prn, P1, L1, L2, 1, ref mpData.mp1);
            GetAbsoluteMp(prn, P2, L1, L2, 2, ref mpData.mp2);
            return 0;
        }

        public static int GetTriMp(int prn, GPStime epochTime, double P1, double P2, double P5, double L1, double L2, double L5, double arcEle, int mpNum, bool mIodSlip, ref SFileData sData, ref MpData mpData)
        {
            GetMp(prn, epochTime, P1, P2, L1, L2, arcEle, mpNum, mIodSlip, ref sData, ref mpData);
            GetAbsoluteMp(prn, P5, L1, L5, 3, ref mpData.mp3);
            return 0;
        }

        public static int GetAbsoluteMp(int prn, double P, double L1, double L2, int mark, ref double mp)
        {
            // Code minus phase on the code's frequency, less twice the ionosphere the phase pair
            // shows; what is left is multipath plus a constant per arc. mark 1 and 2 are the codes
            // on the first and second frequency of the pair 1-2, mark 3 the code on the third
            // frequency of the pair 1-3 (L2 then holds the third phase).
            double[] f = Frequencies(prn);
            double fb = mark == 3 ? f[2] : f[1];
            double phiA = L1 * Constant.SpeedOfLight / f[0];
            double phiB = L2 * Constant.SpeedOfLight / fb;
            if (mark == 1)
                mp = P - phiA - 2.0 / (f[0] * f[0] / (fb * fb) - 1) * (phiA - phiB);
            else
                mp = P - phiB - 2.0 / (fb * fb / (f[0] * f[0]) - 1) * (phiB - phiA);
            return 0;
        }

        public static int GetSingleFreqAbsoluteMp(int prn, double P, double L1, double ionDelay, ref double mp)
        {
            return 0;
        }

        public static double GetRelativeMp(double absoluteMp, double mean)
        {
            return absoluteMp - mean;
        }
        #endregion

        /// <summary>
        /// 计算L2绝对电离层密度。
        /// </summary>
        /// <param name="prn"></param>
        /// <param name="L2"></param>
        /// <param name="L1"></param>
        /// <param name="absoluteIon"></param>
        /// <returns></returns>
        public static int GetAbsoluteIon(int prn, double L2, double L1, ref double absoluteIon)
        {
            // Ionospheric delay on the first frequency, in metres, up to a constant per arc.
            double[] f = Frequencies(prn);
            double alpha = f[0] * f[0] / (f[1] * f[1]);
            absoluteIon = (L1 * Constant.SpeedOfLight / f[0] - L2 * Constant.SpeedOfLight / f[1]) / (alpha - 1);
            return 0;
        }

        public static double GetRelativeIon(double absoluteIon, double referenceIon)
        {
            return absoluteIon - referenceIon;
        }

        /// <summary>
        /// 获取周跳补偿参数。
        /// </summary>
        /// <param name="relativeIon1"></param>
        /// <param name="t1"></param>
        /// <param name="relativeIon0"></param>
        /// <param name="t0"></param>
        /// <param name="iod">周跳补偿参数。</param>
        /// <param name="iodSlip">true表示发送周跳。</param>
        /// <returns></returns>
        public static int GetIod(double relativeIon1, GPStime t1, double relativeIon0, GPStime t0, out double iod, out bool iodSlip)
        {
            // Rate of change of the ionospheric delay in metres per minute; a jump beyond the
            // threshold is a cycle slip.
            iod = (relativeIon1 - relativeIon0) / ((t1 - t0) / 60.0);
            iodSlip = System.Math.Abs(iod) > Param.iodThreshold;
            return 0;
        }

        /// <summary>
        /// 计算一颗卫星的电离层延迟和周跳补偿。
        /// </summary>
        /// <param name="L1"></param>
        /// <param name="L2"></param>
        /// <param name="epochTime"></param>
        /// <param name="arcEle"></param>
        /// <param name="initialMark"></param>
        /// <param name="referenceIon"></param>
        /// <param name="preEpochTime"></param>
        /// <param name="preRelativeIon"></param>
        /// <param name="preIod"></param>
        /// <param name="prn"></param>
        /// <param name="sData"></param>
        /// <param name="ionData"></param>
        /// <returns></returns>
        public static int GetIonIod(double L1, double L2, GPStime epochTime, double arcEle, int initialMark, ref double referenceIon, GPStime preEpochTime, double preRelativeIon, double preIod, int prn, ref SFileData sData, ref IonData ionData)
        {
            double absoluteIon = 0;
            GetAbsoluteIon(prn, L2, L1, ref absoluteIon);
            if (initialMark == 0)
                referenceIon = absoluteIon;
            ionData.prn = prn;
            ionData.absoluteIon = absoluteIon;
            ionData.relativeIon = GetRelativeIon(absoluteIon, referenceIon);
            if (initialMark != 0)
                GetIod(ionData.relativeIon, epochTime, preRelativeIon, preEpochTime, out ionData.iod, out ionData.iodSlip);
            return 0;
        }

        /// <summary>
        /// 判定4小时内的观测值是否连续
        /// </summary>
        /// <param name="time1"></param>
        /// <param name="time0"></param>
        /// <returns></returns>
        public static bool IdentifyDataGap(GPStime time1, GPStime time0)
        {
            // A gap longer than dataGap seconds starts a new arc.
            return System.Math.Abs(time1 - time0) > Param.dataGap;
        }

        #region 识别周跳

        /// <summary>
        /// 单频伪距计算周跳
        /// </summary>
        /// <param name="floatMpList"></param>
        /// <param name="mCycleSlip"></param>
        /// <param name="mp1Slip"></param>
        /// <returns></returns>
        public static int IdentifySingleFreqMpSlip(List<FloatMp> floatMpList, bool mCycleSlip, ref bool mp1Slip)
        {
            // The ref flag is left untouched here, so it keeps the value the caller set.
            return 0;
        }


        public static int IdentifyMpSlip(List<FloatMp> floatMpList, bool mIodSlip, ref bool mp1Slip, ref bool mp2Slip)
        {
            return 0;
        }

        public static int IdentifyTriMpSlip(List<FloatMp> floatMpList, bool mIodSlip, ref bool mp1Slip, ref bool mp2Slip, ref bool mp3Slip)
        {
            // The last value of the arc against the mean of the values before it (at most
            // moveAvePnts of them).
            int n = System.Math.Min(floatMpList.Count - 1, System.Math.Max(1, Param.moveAvePnts));
            if (n < 1)
                return 0;
            FloatMp last = floatMpList[floatMpList.Count - 1];
            double m1 = 0, m2 = 0, m3 = 0;
            for (int i = floatMpList.Count - 1 - n; i < floatMpList.Count - 1; i++)
            {
                m1 += floatMpList[i].absoluteMp1 / n;
                m2 += floatMpList[i].absoluteMp2 / n;
                m3 += floatMpList[i].absoluteMp3 / n;
            }
            mp1Slip = System.Math.Abs(last.absoluteMp1 - m1) > Param.mp1SlipThreshold;
            mp2Slip = System.Math.Abs(last.absoluteMp2 - m2) > Param.mp2SlipThreshold;
            mp3Slip = System.Math.Abs(last.absoluteMp3 - m3) > Param.mp2SlipThreshold;
            return 0;
        }

        /// <summary>
        /// 依据多路径进行周跳识别
        /// </summary>
        /// <param name="currMp">当前历元多路径</param>
        /// <param name="runRms">预测均方差</param>
        /// <param name="runMean">预测均值</param>
        /// <param name="mpSlip">返回周跳发生结果</param>
        /// <param name="mark">阈值范围的系数定义</param>
        /// <returns></returns>
        public static int IdentifyMpSlipTrial(double currMp, double runRms, double runMean, ref bool mpSlip, int mark)
        {
            // mpSlip is left as the caller passed it in, so its value before the call becomes the
            // result.
            return 0;
        }
        #endregion

        #region 多路径均值和RMS
        /// <summary>
        /// 计算某一星在各个浮动弧段内的在云的均值和RMS结果 。
        /// </summary>
        /// <param name="MpSVs"></param>
        /// <param name="sData"></param>
        /// <returns></returns>
        public static int GetMpRms(List<List<MpData>> MpSVs, ref SFileData sData)
        {
            // Neither MpSVs nor sData is read or written, and the static per-satellite lists stay
            // as they were.
            return 0;
        }

        /// <summary>
        /// 计算某一星在各个浮动弧段内的在云的均值和RMS结果 。
        /// </summary>
        /// <param name="MpSVs"></param>
        /// <param name="sData"></param>
        /// <returns></returns>
        public static int GetTriMpRms(List<List<MpData>> MpSVs, ref SFileData sData)
        {
            return 0;
        }

        #endregion

        #region Calcular均值
        /// <summary>
        /// 计算每个浮动弧段各分量（参数mark确定）的均值
        /// </summary>
        /// <param name="floatMpList"></param>
        /// <param name="mark"></param>
        /// <returns></returns>
        public static double CalculateFloatMean(List<FloatMp> floatMpList, int mark)
        {
            // floatMpList is never read, so a null or empty list gives the same 0 as any other,
            // and mark has no effect.
            return 0;
        }
        #endregion

        /// <summary>
        /// The three carrier frequencies (Hz) of a satellite; GLONASS channels come from
        /// Param.GloChannelLookUp (channel 0 when the table does not list the satellite).
        /// </summary>
        public static double[] Frequencies(int prn)
        {
            if (IdentifyGloSys(prn))
            {
                int k = Param.GloChannelLookUp != null && Param.GloChannelLookUp.ContainsKey(prn) ? System.Convert.ToInt32(Param.GloChannelLookUp[prn]) : 0;
                double g1 = Constant.GLO_FREQU_L1_BASE + k * Constant.GLO_FREQU_L1_STEP, g2 = Constant.GLO_FREQU_L2_BASE + k * Constant.GLO_FREQU_L2_STEP;
                return new[] { g1, g2, g2 };
            }
            if (IdentifyCmpSys(prn))
                return new[] { Constant.CompassFreqL1, Constant.CompassFreqL2, Constant.CompassFreqL3 };
            return new[] { Constant.GpsFreqL1, Constant.GpsFreqL2, Constant.GpsFreqL3 };
        }

        #region 对于卫星系统划分

        /// <summary>
        /// 判断是否为GPS卫星
        /// Identification of GPSatellite
        /// </summary>
        /// <param name="prn"></param>
        /// <returns></returns>
        public static bool IdentifyGpsSys(int prn)
        {
            return prn >= Constant.PRN_GPS_START && prn <= Constant.PRN_GPS_END;
        }

        /// <summary>
        /// 判断是否为GLO卫星
        /// Identification of GLONASS Satellite
        /// </summary>
        /// <param name="prn"></param>
        /// <returns></returns>
        public static bool IdentifyGloSys(int prn)
        {
            return prn >= Constant.PRN_GLONASS_START && prn <= Constant.PRN_GLONASS_END;
        }
        /// <summary>
        /// 判断是否为CMP卫星
        /// Identification of BDS Satellite
        /// </summary>
        /// <param name="prn"></param>
        /// <returns></returns>
        public static bool IdentifyCmpSys(int prn)
        {
            return prn >= Constant.PRN_COMPASS_START && prn <= Constant.PRN_COMPASS_END;
        }
        #endregion



    }
}

/*
 * Runs the static baseline solution for one BaseLine. Solve gathers common epochs through
 * CommonEpochs and seeds integer ambiguities from code. It then runs three least-squares passes
 * (TripleDifference, a float Adjust, and an Adjust with LAMBDA-fixed integers), and Fill turns
 * each result into a monument-to-monument baseline record. Residuals in every pass are addressed
 * by one long Key of epoch index, PRN and observation type, which links outlier rejection,
 * weighting blocks and residual reporting. Ambiguity vectors are always ordered L1 for each
 * satellite in sates, then L2, so index type*m+k means the same in n0, the float solution, LAMBDA
 * and Ambiguities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Algorithm;
using GPSData;
using Position;

namespace PostProcess
{
    /// <summary>
    /// 静态基线解算（GPS L1/L2）：两个文件的共同历元按解算间隔取用，广播星历算卫星位置，
    /// 以高度角最高的卫星为参考组成载波相位与伪距的双差，依次求三差解、浮点解，
    /// 完整版（SloveStaticLineEx）再以LAMBDA固定整周模糊度并作Ratio检验
    /// </summary>
    public partial class StaticLine
    {
        /// <summary>
        /// Sigmas are in metres per undifferenced observation; phase double differences are turned
        /// into metres with Lambda before use.
        /// </summary>
        const double F1 = 1575.42e6, F2 = 1227.60e6, SigmaPhase = 0.003, SigmaCode = 0.3;
        const int MinEpochs = 5, MinSates = 4;
        /// <summary>
        /// Carrier wavelengths c/f, about 0.19 m and 0.24 m; the entries for the code types are
        /// never read, because code double differences use a factor of 1.
        /// </summary>
        static readonly double[] Lambda = { Constant.GPS_LIGHT / F1, Constant.GPS_LIGHT / F2, 0, 0 };
        /// <summary>各类观测值（L1、L2相位，P1、P2伪距）的电离层系数</summary>
        static readonly double[] IonCoef = { 1, F1 * F1 / (F2 * F2), -1, -F1 * F1 / (F2 * F2) };

        /// <summary>没有授权或试用时的解算：三差解与浮点解，不固定模糊度</summary>
        public void SloveStaticLine()
        {
            Solve(false);
        }

        /// <summary>完整解算：三差解、浮点解与固定解</summary>
        public void SloveStaticLineEx()
        {
            Solve(true);
        }

        /// <summary>一次平差的结果：流动站位置、协方差、各观测值残差</summary>
        class Adjustment
        {
            public SpatialPosition Pos;
            /// <summary>
            /// X holds the last iteration's corrections: three coordinate terms, then, in the float
            /// case, 2m ambiguity terms in cycles. Q is the inverse normal matrix, not yet scaled
            /// by Sigma0².
            /// </summary>
            public double[] X;
            public Matrix Q;
            public double Sigma0, Rms;
            /// <summary>
            /// One residual per observation, keyed by Key.
            /// </summary>
            public Dictionary<long, double> V = new Dictionary<long, double>();
        }

        /// <summary>
        /// Packs epoch index, PRN and type 0-3 into one number. For epoch 2, PRN 5, type 1:
        /// (2*103+5)*4+1 = 845. Key % 4 recovers the type, Key/4 % 103 the PRN and Key/4/103 the
        /// epoch. PRNs are below 35 here, so keys never collide.
        /// </summary>
        static long Key(int epoch, int prn, int type)
        {
            return ((long)epoch * 103 + prn) * 4 + type;
        }

        internal static SpatialPosition StationPos(ObsFile f)
        {
            // A station whose WGS position is still all zero falls back to the header's
            // approximate position.
            SpatialPosition p = f.ObsStation.WGSSpatialPosition;
            return p.x == 0 && p.y == 0 && p.z == 0 ? f.OFileHeader.ApproxPos : p;
        }

        /// <summary>文件f的天线参考点（sign为1）：标石p沿椭球法线加天线高，与单点定位相同；sign为-1时由天线参考点p回到标石</summary>
        internal static SpatialPosition Arp(ObsFile f, SpatialPosition p, int sign)
        {
            GeoPosition g = p.ConvertToGeoPosition();
            g.h += sign * f.OFileHeader.trueAntiHeight;
            return g.ConvertToSpatialPosition();
        }

        void Solve(bool fix)
        {
            // A new result manager replaces any earlier one before anything is checked, so an
            // early return leaves it with no results.
            StaticResultManage rm = SolveResultManage = new StaticResultManage();
            SolveConfig cfg = SolveConfig;
            // mark is the reference monument. refPos and movPos are antenna reference points, used
            // as the fixed base and as the rover's starting guess.
            SpatialPosition mark = StationPos(RefObsfile), refPos = Arp(RefObsfile, mark, 1), movPos = Arp(MovObsfile, StationPos(MovObsfile), 1);

            int refPrn;
            List<int> sates;
            // The solve interval is never shorter than the data interval; a 1 s setting on 15 s
            // data uses 15 s.
            List<SdObsData> sds = CommonEpochs(this, Math.Max(cfg.SloveEpochGap, EpochInternal), cfg, refPos, movPos, out refPrn, out sates);
            // Too few usable epochs: an error naming both minimums and the count found is posted,
            // and nothing is solved.
            if (sds.Count < MinEpochs)
            {
                MELROTOR.Document.ProcessMain.PostProinfoMsg(new ProcessInfoEventArgs(string.Format(MELROTOR.Properties.Resources.strFewCommonEpochs, LineName, MinSates, sds.Count, MinEpochs),
                    ProInfoType.Error, ProInfoSourceType.QCGridViewTxt, LineName));
                return;
            }
            rm.IsHaveSolved = true;

            StaticSloveTriResult tri = new StaticSloveTriResult { SolveMode = StaticSloveBaseResult.SolveType.Tri };
            // The triple-difference result is reported when it succeeds, but it does not seed the
            // float solution, which starts again from movPos.
            Adjustment triAdj = TripleDifference(sds, refPrn, refPos, movPos);
            if (triAdj != null)
            {
                Fill(tri, triAdj, refPos, refPrn, sds);
                rm.StaticResultList.Add(tri);
            }

            // 浮点解：解模糊度初值的改正数；剔除粗差后重解一次
            int m = sates.Count;
            double[] n0 = InitialAmbiguities(sds, refPrn, sates);
            HashSet<long> rejected = new HashSet<long>();
            Adjustment flt = Adjust(sds, refPrn, sates, refPos, movPos, n0, null, rejected);
            if (flt == null)
            {
                rm.IsSolveCorrect = false;
                return;
            }
            double[] rmsType = new double[4];
            for (int t = 0; t < 4; t++)
            {
                double[] v = flt.V.Where(p => p.Key % 4 == t).Select(p => p.Value).ToArray();
                rmsType[t] = v.Length > 0 ? Math.Sqrt(v.Sum(x => x * x) / v.Length) : 0;
            }
            // Each residual is compared with the RMS of its own type (key % 4). With a tolerance
            // of 3 and an L1 RMS of 4 mm, any L1 residual over 12 mm is rejected. Rejection is
            // done once, from the first float pass only.
            foreach (KeyValuePair<long, double> p in flt.V)
                if (Math.Abs(p.Value) > cfg.GrossErrorTolerance * rmsType[p.Key % 4])
                    rejected.Add(p.Key);
            if (rejected.Count > 0)
                flt = Adjust(sds, refPrn, sates, refPos, flt.Pos, n0, null, rejected) ?? flt;

            StaticSloveFloatResult fr = new StaticSloveFloatResult { SolveMode = StaticSloveBaseResult.SolveType.Float };
            Fill(fr, flt, refPos, refPrn, sds);
            // The ambiguity covariance is the 2m×2m block after the three coordinates, scaled by
            // Sigma0². a holds the float corrections relative to n0, so LAMBDA works on small
            // values.
            Matrix qa = new Matrix(2 * m, 2 * m);
            double[] a = new double[2 * m];
            for (int i = 0; i < 2 * m; i++)
            {
                a[i] = flt.X[3 + i];
                for (int j = 0; j < 2 * m; j++)
                    qa[i, j] = flt.Q[3 + i, 3 + j] * flt.Sigma0 * flt.Sigma0;
            }
            fr.DAm = qa;
            fr.AmFloatList = Ambiguities(sds, refPrn, sates, n0, a, flt, rejected);
            rm.StaticResultList.Add(fr);

            if (fix)
            {
                double[] z, s;
                if (Lambda_(a, qa, out z, out s))
                {
                    // z is the integer correction to n0; the fixed pass solves only the
                    // coordinates, starting from the float position.
                    Adjustment fx = Adjust(sds, refPrn, sates, refPos, flt.Pos, n0, z, rejected);
                    // Ratio of the second-best to the best quadratic form, e.g. 2.4/0.8 = 3.0; a
                    // zero best form gives 999.9, and the stored ratio is capped there. A failed
                    // LAMBDA or a low ratio leaves the float result as the last one added.
                    double ratio = s[0] > 0 ? s[1] / s[0] : 999.9;
                    if (fx != null && ratio >= cfg.MinRatio)
                    {
                        StaticSloveFixedResult xr = new StaticSloveFixedResult { SolveMode = StaticSloveBaseResult.SolveType.Fixed, Ratio = Math.Min(ratio, 999.9) };
                        Fill(xr, fx, refPos, refPrn, sds);
                        xr.AmFixedList = Ambiguities(sds, refPrn, sates, n0, z, fx, rejected);
                        rm.StaticResultList.Add(xr);
                    }
                }
            }

            StaticSloveBaseResult best = rm.GetLastResult();
            rm.IsSolveCorrect = true;
            // True when a fixed solution was reached, or when fixed was not demanded and best
            // meets the demand. Demanding Tri with best Float passes; demanding Fixed with best
            // Float fails.
            rm.IsEligible = best.SolveMode == StaticSloveBaseResult.SolveType.Fixed || cfg.SloveMode != StaticSloveBaseResult.SolveType.Fixed
                && (best.SolveMode == StaticSloveBaseResult.SolveType.Float || cfg.SloveMode == StaticSloveBaseResult.SolveType.Tri);
            // The length is floored at 1e-9 so the division cannot be by zero. u is the unit
            // baseline direction, and varLen = uᵀ·DXYZ·u is the variance along the baseline.
            double len = Math.Max(best.Linelength, 1e-9);
            double[] u = { best.DX / len, best.DY / len, best.DZ / len };
            double varLen = 0;
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    varLen += u[i] * best.DXYZ[i, j] * u[j];
            rm.StdLength = Math.Sqrt(varLen);
            rm.Stdpos = best.StdPos;
            rm.StdposHorizontal = Math.Sqrt(best.DxyH[0, 0] + best.DxyH[1, 1]);
            rm.StdposVertical = Math.Sqrt(best.DxyH[2, 2]);
            // Relative error in parts per million: 2 mm on a 10 km line gives 0.2.
            best.RalitiveError = rm.StdLength / len * 1e6;

            // 流动站的坐标取参考站加基线向量
            SpatialPosition p2 = new SpatialPosition(mark.x + best.DX, mark.y + best.DY, mark.z + best.DZ);
            // Fill's DX..DZ run monument to monument, so adding them to mark gives the rover
            // monument; it is stored as a baseline-sourced position and converted to plane
            // coordinates.
            MovObsfile.ObsStation.UpdateOneStationPosition(StationPosSourceType.BASELINE, LineName, p2);
            MovObsfile.ObsStation.LocalPlanePosition = MELROTOR.Document.ProcessMain.ToPlane(MovObsfile.ObsStation.WGSGeoPosition);
        }

        /// <summary>
        /// 两个文件的共同历元（按整秒对齐），按间隔gap取用，组成单差；参考卫星为出现历元最多、其中高度角之和最大者，
        /// 没有它或不足MinSates颗卫星的历元不用
        /// </summary>
        internal static List<SdObsData> CommonEpochs(BaseLine line, double gap, SolveConfig cfg, SpatialPosition refPos, SpatialPosition movPos, out int refPrn, out List<int> sates)
        {
            new Satellite();
            // Both files' GPS broadcast ephemerides are loaded before any epoch is processed.
            line.RefObsfile.EphInfo.GPSEphemeris.Concat(line.MovObsfile.EphInfo.GPSEphemeris).ToList().ForEach(Satellite.PutinBroadcastEphemeris);

            // 共同历元（按整秒对齐），按解算间隔取用，组成单差
            Dictionary<long, EpochObserv> movEpochs = new Dictionary<long, EpochObserv>();
            foreach (EpochObserv e in line.MovObsfile.ReadEpochs(out _))
                movEpochs[(long)Math.Round(e.EpochTime.Week * 604800.0 + e.EpochTime.Second)] = e;
            int[] gps = { 1, 0, 0, 0, 0, 0 };
            UdObsData ua = new UdObsData(cfg.OrbitType, gps, cfg.TroptypeUsed), ub = new UdObsData(cfg.OrbitType, gps, cfg.TroptypeUsed);
            List<SdObsData> sds = new List<SdObsData>();
            long last = long.MinValue;
            EpochObserv mov;
            foreach (EpochObserv e in line.RefObsfile.ReadEpochs(out _))
            {
                long t = (long)Math.Round(e.EpochTime.Week * 604800.0 + e.EpochTime.Second);
                // Epochs closer than gap to the last accepted one are skipped, with 0.5 s slack
                // for rounding. With gap 30 on 1 s data, t, t+30 and t+60 are kept. last advances
                // only when an epoch is accepted.
                if (!movEpochs.TryGetValue(t, out mov) || (last != long.MinValue && t - last < gap - 0.5))
                    continue;
                ua.GetFromRaw(e);
                ua.UpdateDetailInfo(refPos, cfg.eleLimit);
                ub.GetFromRaw(mov);
                ub.UpdateDetailInfo(movPos, cfg.eleLimit);
                SdObsData sd = new SdObsData(cfg.TroptypeUsed);
                sd.GetDataFromUdObsData(ua, ub);
                // Only PRNs below 35 with L1 and L2 above the cutoff are used; an epoch with fewer
                // than two of them cannot form a double difference.
                sd.prnForSolve = sd.prnForL1L2AboveCutAngle.Where(p => p < 35).ToList();
                if (sd.prnForSolve.Count < 2)
                    continue;
                sds.Add(sd);
                last = t;
            }

            // 参考卫星：出现历元最多、其中高度角之和最大者
            int r = sds.SelectMany(s => s.prnForSolve).GroupBy(p => p)
                .OrderByDescending(g => g.Count()).ThenByDescending(g => g.Sum(p => sds.Where(s => s.prnForSolve.Contains(p)).Sum(s => s.BEle[p])))
                .Select(g => g.Key).FirstOrDefault();
            // The reference is chosen only after all epochs are collected, so epochs lacking it or
            // having fewer than MinSates satellites are dropped only now.
            sds.RemoveAll(s => !s.prnForSolve.Contains(r) || s.prnForSolve.Count < MinSates);
            // Sorted and without the reference; a satellite's index k here is its place in every
            // ambiguity vector.
            sates = sds.SelectMany(s => s.prnForSolve).Where(p => p != r).Distinct().OrderBy(p => p).ToList();
            refPrn = r;
            return sds;
        }

        /// <summary>各模糊度（先L1各星，后L2各星）的初值：首个历元的相位减伪距，取整（周）</summary>
        internal static double[] InitialAmbiguities(List<SdObsData> sds, int refPrn, List<int> sates)
        {
            int m = sates.Count;
            double[] n0 = new double[2 * m];
            for (int k = 0; k < 2 * m; k++)
            {
                int prn = sates[k % m], f = k / m;
                // Uses the first epoch containing the satellite, which always exists because sates
                // comes from these epochs. Phase is in cycles and code in metres: an L1 phase
                // double difference of 12.3 cycles with a code one of 1.903 m (10 cycles of 0.1903
                // m) gives round(2.3) = 2.
                SdObsData s = sds.First(d => d.prnForSolve.Contains(prn));
                double phase = f == 0 ? s.L1[prn] - s.L1[refPrn] : s.L2[prn] - s.L2[refPrn];
                double code = f == 0 ? s.CA[prn] - s.CA[refPrn] : s.CY[prn] - s.CY[refPrn];
                n0[k] = Math.Round(phase - code / Lambda[f]);
            }
            return n0;
        }

        /// <summary>一颗卫星（对参考卫星）一类观测值的双差：观测减计算与对坐标的偏导数</summary>
        static bool DoubleDiff(SdObsData sd, int prn, int refPrn, int type, SpatialPosition refPos, SpatialPosition pos, out double omc, out double[] part)
        {
            omc = 0;
            part = new double[3];
            if (!sd.prnForSolve.Contains(prn))
                return false;
            double[] pr, pk;
            double sr, sk;
            // GetPhaseModSdf is called with the type's ionospheric coefficient for both the
            // reference and the other satellite; their difference is the modelled double
            // difference subtracted below.
            sd.GetPhaseModSdf(IonCoef[type], refPrn, refPos, pos, out pr, out sr);
            sd.GetPhaseModSdf(IonCoef[type], prn, refPos, pos, out pk, out sk);
            double[] obs = type == 0 ? sd.L1 : type == 1 ? sd.L2 : type == 2 ? sd.CA : sd.CY;
            double lam = type < 2 ? Lambda[type] : 1;
            // Phase arrays are in cycles and are scaled by the wavelength; the ambiguity is not
            // removed here but in AddEpoch.
            omc = (obs[prn] - obs[refPrn]) * lam - (sk - sr);
            for (int i = 0; i < 3; i++)
                part[i] = pk[i] - pr[i];
            return true;
        }

        /// <summary>
        /// 双差最小二乘：未知数为流动站坐标改正与各模糊度（先L1各星，后L2各星，相对n0的改正，周）；
        /// fixedN不为空时模糊度取n0+fixedN，只解坐标。同一历元同类双差按单差等权的相关阵定权
        /// </summary>
        static Adjustment Adjust(List<SdObsData> sds, int refPrn, List<int> sates, SpatialPosition refPos, SpatialPosition start,
            double[] n0, double[] fixedN, HashSet<long> rejected)
        {
            int m = sates.Count, nu = fixedN == null ? 3 + 2 * m : 3;
            // The position is updated every iteration, but the ambiguity unknowns are always
            // corrections to the unchanged n0, so each pass estimates them in full.
            SpatialPosition pos = start.Clone();
            Adjustment res = null;
            for (int iter = 0; iter < 10; iter++)
            {
                Matrix N = new Matrix(nu, nu), U = new Matrix(nu, 1);
                List<Tuple<long, double[], double>> rows = new List<Tuple<long, double[], double>>();
                double vpv = 0;
                int nobs = 0;
                for (int e = 0; e < sds.Count; e++)
                    nobs += AddEpoch(sds[e], e, refPrn, sates, 0, refPos, pos, n0, fixedN, rejected, N, U, rows);
                // More observations than unknowns are needed. Otherwise, or when the inversion
                // gives NaN, the caller gets null.
                if (nobs <= nu)
                    return null;
                Matrix Q = N.InvertGaussJordan();
                Matrix X = Q * U;
                res = new Adjustment { Q = Q, X = new double[nu] };
                for (int c = 0; c < nu; c++)
                    res.X[c] = X[c, 0];
                if (double.IsNaN(res.X[0]))
                    return null;
                // 残差与单位权中误差（各历元同类双差的相关权）
                double sum1 = 0;
                int n1 = 0;
                foreach (Tuple<long, double[], double> r in rows)
                {
                    // Residual v = A·x − l for each row, using this iteration's corrections.
                    double v = -r.Item3;
                    for (int c = 0; c < nu; c++)
                        v += r.Item2[c] * res.X[c];
                    res.V[r.Item1] = v;
                    // Rms is computed from L1 phase residuals only (type 0).
                    if (r.Item1 % 4 == 0)
                    {
                        sum1 += v * v;
                        n1++;
                    }
                }
                // Groups residuals by epoch and type (epoch*4+type), the same blocks AddEpoch
                // weighted, and evaluates vᵀPv in closed form as (Σv² − (Σv)²/(n+1))/s2. Residuals
                // 1, 2, 3 give 14 − 36/4 = 5, divided by s2.
                foreach (IGrouping<long, KeyValuePair<long, double>> g in res.V.GroupBy(p => p.Key / 4 / 103 * 4 + p.Key % 4))
                {
                    double s2 = 2 * Math.Pow(g.Key % 4 < 2 ? SigmaPhase : SigmaCode, 2), sv = g.Sum(p => p.Value);
                    vpv += (g.Sum(p => p.Value * p.Value) - sv * sv / (g.Count() + 1)) / s2;
                }
                res.Sigma0 = Math.Sqrt(vpv / (nobs - nu));
                res.Rms = n1 > 0 ? Math.Sqrt(sum1 / n1) : 0;
                // Stops when the summed absolute coordinate correction drops below 1e-4; otherwise
                // it runs at most ten iterations and returns the last.
                pos = new SpatialPosition(pos.x + res.X[0], pos.y + res.X[1], pos.z + res.X[2]);
                res.Pos = pos;
                if (Math.Abs(res.X[0]) + Math.Abs(res.X[1]) + Math.Abs(res.X[2]) < 1e-4)
                    break;
            }
            return res;
        }

        /// <summary>
        /// 一个历元（序号e）firstType至3类双差（0、1为L1、L2相位，2、3为P1、P2伪距）加入法方程N、U，返回加入的个数：
        /// 未知数为流动站坐标改正，fixedN为空时还有各模糊度（相对n0的改正，周）；同一历元同类双差按单差等权的相关阵定权
        /// </summary>
        internal static int AddEpoch(SdObsData sd, int e, int refPrn, List<int> sates, int firstType, SpatialPosition refPos, SpatialPosition pos,
            double[] n0, double[] fixedN, HashSet<long> rejected, Matrix N, Matrix U, List<Tuple<long, double[], double>> rows)
        {
            int m = sates.Count, nu = fixedN == null ? 3 + 2 * m : 3, nobs = 0;
            for (int type = firstType; type < 4; type++)
            {
                List<Tuple<long, double[], double>> block = new List<Tuple<long, double[], double>>();
                for (int k = 0; k < m; k++)
                {
                    double omc;
                    double[] part;
                    // Rejected keys and satellites absent from this epoch add no row.
                    if (rejected.Contains(Key(e, sates[k], type)) || !DoubleDiff(sd, sates[k], refPrn, type, refPos, pos, out omc, out part))
                        continue;
                    double[] row = new double[nu];
                    Array.Copy(part, row, 3);
                    if (type < 2)
                    {
                        // For phase, the ambiguity (n0 plus any fixed integer correction) times
                        // the wavelength moves to the observed side. In the float case, column
                        // 3+type*m+k gets λ so the correction is estimated in cycles.
                        double n = n0[type * m + k] + (fixedN == null ? 0 : fixedN[type * m + k]);
                        omc -= n * Lambda[type];
                        if (fixedN == null)
                            row[3 + type * m + k] = Lambda[type];
                    }
                    block.Add(Tuple.Create(Key(e, sates[k], type), row, omc));
                }
                // 双差协方差 σsd²(I+J) 的逆为 (I-J/(n+1))/σsd²
                int nb = block.Count;
                double s2 = 2 * Math.Pow(type < 2 ? SigmaPhase : SigmaCode, 2);
                for (int i = 0; i < nb; i++)
                    for (int j = 0; j < nb; j++)
                    {
                        // s2 = 2σ² is the single-difference variance. With three double
                        // differences in a block, each diagonal weight is 0.75/s2 and each
                        // off-diagonal −0.25/s2.
                        double w = ((i == j ? 1 : 0) - 1.0 / (nb + 1)) / s2;
                        double[] ri = block[i].Item2, rj = block[j].Item2;
                        for (int c = 0; c < nu; c++)
                        {
                            // Zero entries are skipped. N and U accumulate across calls, so the
                            // caller must supply new matrices for each iteration.
                            if (ri[c] == 0)
                                continue;
                            for (int d = 0; d < nu; d++)
                                if (rj[d] != 0)
                                    N[c, d] += ri[c] * w * rj[d];
                            U[c, 0] += ri[c] * w * block[j].Item3;
                        }
                    }
                rows.AddRange(block);
                nobs += nb;
            }
            return nobs;
        }

        /// <summary>三差解：相邻历元L1相位双差之差，只解流动站坐标（等权）</summary>
        static Adjustment TripleDifference(List<SdObsData> sds, int refPrn, SpatialPosition refPos, SpatialPosition start)
        {
            SpatialPosition pos = start.Clone();
            Adjustment res = null;
            for (int iter = 0; iter < 10; iter++)
            {
                Matrix N = new Matrix(3, 3), U = new Matrix(3, 1);
                List<Tuple<long, double[], double>> rows = new List<Tuple<long, double[], double>>();
                // Each satellite's L1 double difference is differenced with the previous kept
                // epoch, which cancels the constant ambiguity. Both are evaluated at the same
                // current position, and the row is keyed by the later epoch.
                for (int e = 1; e < sds.Count; e++)
                    foreach (int prn in sds[e].prnForSolve.Where(p => p != refPrn))
                    {
                        double o1, o2;
                        double[] p1, p2;
                        if (!DoubleDiff(sds[e], prn, refPrn, 0, refPos, pos, out o2, out p2) || !DoubleDiff(sds[e - 1], prn, refPrn, 0, refPos, pos, out o1, out p1))
                            continue;
                        double[] row = { p2[0] - p1[0], p2[1] - p1[1], p2[2] - p1[2] };
                        rows.Add(Tuple.Create(Key(e, prn, 0), row, o2 - o1));
                        for (int c = 0; c < 3; c++)
                        {
                            for (int d = 0; d < 3; d++)
                                N[c, d] += row[c] * row[d];
                            U[c, 0] += row[c] * (o2 - o1);
                        }
                    }
                // Three unknowns need more than three rows.
                if (rows.Count <= 3)
                    return null;
                Matrix Q = N.InvertGaussJordan(), X = Q * U;
                res = new Adjustment { Q = Q, X = new[] { X[0, 0], X[1, 0], X[2, 0] } };
                if (double.IsNaN(res.X[0]))
                    return null;
                double vv = 0;
                foreach (Tuple<long, double[], double> r in rows)
                {
                    double v = r.Item2[0] * res.X[0] + r.Item2[1] * res.X[1] + r.Item2[2] * res.X[2] - r.Item3;
                    res.V[r.Item1] = v;
                    vv += v * v;
                }
                // Unit weights, so Sigma0 uses n−3 degrees of freedom and Rms divides by n.
                res.Sigma0 = Math.Sqrt(vv / (rows.Count - 3));
                res.Rms = Math.Sqrt(vv / rows.Count);
                pos = new SpatialPosition(pos.x + res.X[0], pos.y + res.X[1], pos.z + res.X[2]);
                res.Pos = pos;
                if (Math.Abs(res.X[0]) + Math.Abs(res.X[1]) + Math.Abs(res.X[2]) < 1e-4)
                    break;
            }
            return res;
        }

        /// <summary>由平差结果（两站的天线参考点）填写两站标石间的基线向量、协方差（XYZ与参考站的北东高）、长度与L1相位残差</summary>
        void Fill(StaticSloveBaseResult r, Adjustment adj, SpatialPosition refPos, int refPrn, List<SdObsData> sds)
        {
            // Both antenna reference points are taken back to their monuments with each file's own
            // antenna height, so the vector runs monument to monument.
            SpatialPosition mov = Arp(MovObsfile, adj.Pos, -1), mark = Arp(RefObsfile, refPos, -1);
            r.DX = mov.x - mark.x;
            r.DY = mov.y - mark.y;
            r.DZ = mov.z - mark.z;
            r.DXYZ = new Matrix(3, 3);
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    r.DXYZ[i, j] = adj.Q[i, j] * adj.Sigma0 * adj.Sigma0;
            r.DxyH = ToNeu(refPos, r.DXYZ);
            r.StdPos = Math.Sqrt(r.DXYZ[0, 0] + r.DXYZ[1, 1] + r.DXYZ[2, 2]);
            r.Linelength = Math.Sqrt(r.DX * r.DX + r.DY * r.DY + r.DZ * r.DZ);
            // The height difference is ellipsoidal; the horizontal length is the remaining
            // Pythagorean part, clamped at zero.
            r.LineH = mov.ConvertToGeoPosition().h - mark.ConvertToGeoPosition().h;
            r.Linelength_Hori = Math.Sqrt(Math.Max(0, r.Linelength * r.Linelength - r.LineH * r.LineH));
            r.Rms = adj.Rms;
            r.RefPrn = refPrn;
            // Only L1 phase residuals are reported, grouped by PRN and ordered by the epoch time
            // decoded from the key.
            foreach (KeyValuePair<long, double> p in adj.V.Where(p => p.Key % 4 == 0))
            {
                int prn = (int)(p.Key / 4 % 103), e = (int)(p.Key / 4 / 103);
                if (!r.Residuals.ContainsKey(prn))
                    r.Residuals[prn] = new SortedList<GPStime, double>();
                r.Residuals[prn][sds[e].EpochTime] = p.Value;
            }
        }

        /// <summary>X、Y、Z方向的协方差dxyz转到位置at的北、东、高方向</summary>
        internal static Matrix ToNeu(SpatialPosition at, Matrix dxyz)
        {
            Matrix R = new Matrix(3, 3);
            for (int k = 0; k < 3; k++)
            {
                // A unit step along X, Y or Z from at is converted to local north, east and up,
                // giving column k of R; the covariance is then rotated as R·C·Rᵀ.
                PlanePosition axis = new SpatialPosition(at.x + (k == 0 ? 1 : 0), at.y + (k == 1 ? 1 : 0), at.z + (k == 2 ? 1 : 0)).ConvertToZxdp(at);
                R[0, k] = axis.n;
                R[1, k] = axis.e;
                R[2, k] = axis.u;
            }
            return R * dxyz * R.Transpose();
        }

        /// <summary>各模糊度的卫星、时段、取值与所属相位双差的个数、剔除数与残差</summary>
        static List<AmresultInfo> Ambiguities(List<SdObsData> sds, int refPrn, List<int> sates, double[] n0, double[] dn, Adjustment adj, HashSet<long> rejected)
        {
            List<AmresultInfo> list = new List<AmresultInfo>();
            int m = sates.Count;
            for (int k = 0; k < 2 * m; k++)
            {
                int prn = sates[k % m], type = k / m;
                // Epochs containing the satellite give its time span; sates comes from these
                // epochs, so this list is never empty.
                List<int> eps = Enumerable.Range(0, sds.Count).Where(e => sds[e].prnForSolve.Contains(prn)).ToList();
                double[] v = eps.Where(e => adj.V.ContainsKey(Key(e, prn, type))).Select(e => adj.V[Key(e, prn, type)]).ToArray();
                // The value is n0 plus the float correction or the fixed integer, whichever dn the
                // caller passes; the counts cover this satellite's residuals of this type.
                list.Add(new AmresultInfo
                {
                    Prn = prn,
                    StartGpsTime = sds[eps[0]].EpochTime.Clone(),
                    EndGpsTime = sds[eps[eps.Count - 1]].EpochTime.Clone(),
                    NCombinCalued = n0[k] + dn[k],
                    RelatedCombinObsNum = v.Length,
                    DeletedCombinObsNum = eps.Count(e => rejected.Contains(Key(e, prn, type))),
                    CombinRms = v.Length > 0 ? Math.Sqrt(v.Sum(x => x * x) / v.Length) : 0
                });
            }
            return list;
        }

        /// <summary>
        /// LAMBDA：浮点模糊度a及其协方差Q经LDL分解、整数Z变换降相关后搜索最优与次优整数解；
        /// z为最优解，s为两者的二次型（次优/最优即Ratio）
        /// </summary>
        internal static bool Lambda_(double[] a, Matrix Q, out double[] z, out double[] s)
        {
            int n = a.Length;
            z = null;
            s = new double[2];
            // L and D receive the factorisation, A is a working copy of Q that gets consumed, and
            // Z accumulates the integer transform, starting as identity.
            double[,] L = new double[n, n], A = new double[n, n], Z = new double[n, n];
            double[] D = new double[n];
            for (int i = 0; i < n; i++)
            {
                Z[i, i] = 1;
                for (int j = 0; j < n; j++)
                    A[i, j] = Q[i, j];
            }
            // Q = L' D L
            for (int i = n - 1; i >= 0; i--)
            {
                // Works from the last row upward; a non-positive pivot means Q is not positive
                // definite, and the method returns false.
                if ((D[i] = A[i, i]) <= 0)
                    return false;
                double r = Math.Sqrt(D[i]);
                for (int j = 0; j <= i; j++) L[i, j] = A[i, j] / r;
                for (int j = 0; j <= i - 1; j++)
                    for (int k = 0; k <= j; k++) A[j, k] -= L[i, k] * L[i, j];
                // Dividing by the diagonal leaves L with a unit diagonal, with the pivots kept in
                // D.
                for (int j = 0; j <= i; j++) L[i, j] /= L[i, i];
            }
            // 降相关
            Action<int, int> gauss = (i, j) =>
            {
                // Integer Gauss transform: subtracts round(L[i,j]) times column i from column j in
                // both L and Z, so Z stays integral.
                double mu = Math.Floor(L[i, j] + 0.5);
                if (mu == 0) return;
                for (int k = i; k < n; k++) L[k, j] -= mu * L[k, i];
                for (int k = 0; k < n; k++) Z[k, j] -= mu * Z[k, i];
            };
            int jj = n - 2, kk = n - 2;
            while (jj >= 0)
            {
                if (jj <= kk)
                    for (int i = jj + 1; i < n; i++) gauss(i, jj);
                double del = D[jj] + L[jj + 1, jj] * L[jj + 1, jj] * D[jj + 1];
                // Neighbours are swapped when that lowers D[jj+1] by more than 1e-6; D, L and Z
                // are updated, and the scan restarts at the last pair, otherwise it moves up one
                // pair.
                if (del + 1e-6 < D[jj + 1])
                {
                    double eta = D[jj] / del, lam = D[jj + 1] * L[jj + 1, jj] / del;
                    D[jj] = eta * D[jj + 1];
                    D[jj + 1] = del;
                    for (int k = 0; k <= jj - 1; k++)
                    {
                        double a0 = L[jj, k], a1 = L[jj + 1, k];
                        L[jj, k] = -L[jj + 1, jj] * a0 + a1;
                        L[jj + 1, k] = eta * a0 + lam * a1;
                    }
                    L[jj + 1, jj] = lam;
                    for (int k = jj + 2; k < n; k++) { double t = L[k, jj]; L[k, jj] = L[k, jj + 1]; L[k, jj + 1] = t; }
                    for (int k = 0; k < n; k++) { double t = Z[k, jj]; Z[k, jj] = Z[k, jj + 1]; Z[k, jj + 1] = t; }
                    kk = jj;
                    jj = n - 2;
                }
                else
                    jj--;
            }
            // Decorrelated float ambiguities, zs = Zᵀ·a.
            double[] zs = new double[n];
            for (int i = 0; i < n; i++)
                for (int k = 0; k < n; k++) zs[i] += Z[k, i] * a[k];
            // 搜索两个最优整数解
            double[,] S = new double[n, n], zn = new double[2, n];
            double[] dist = new double[n], zb = new double[n], zc = new double[n], step = new double[n];
            Func<double, double> sgn = x => x <= 0 ? -1 : 1;
            int nn = 0, imax = 0, kx = n - 1;
            double maxdist = 1e99, y;
            zb[kx] = zs[kx];
            // The search begins at the last level from the rounded conditional value, and step's
            // sign points to the nearer neighbouring integer.
            zc[kx] = Math.Floor(zb[kx] + 0.5); y = zb[kx] - zc[kx]; step[kx] = sgn(y);
            int c;
            for (c = 0; c < 100000; c++)
            {
                // Depth-first: a partial distance below the bound moves one level down with a new
                // conditional estimate; otherwise the search backs up a level.
                double newdist = dist[kx] + y * y / D[kx];
                if (newdist < maxdist)
                {
                    if (kx != 0)
                    {
                        dist[--kx] = newdist;
                        for (int i = 0; i <= kx; i++)
                            S[kx, i] = S[kx + 1, i] + (zc[kx + 1] - zb[kx + 1]) * L[kx + 1, i];
                        zb[kx] = zs[kx] + S[kx, kx];
                        zc[kx] = Math.Floor(zb[kx] + 0.5); y = zb[kx] - zc[kx]; step[kx] = sgn(y);
                    }
                    else
                    {
                        // A full candidate is found at level 0. The first two are stored; after
                        // that, a better candidate replaces the worse stored one, and the bound
                        // shrinks to the worse of the two.
                        if (nn < 2)
                        {
                            if (nn == 0 || newdist > s[imax]) imax = nn;
                            for (int i = 0; i < n; i++) zn[nn, i] = zc[i];
                            s[nn++] = newdist;
                        }
                        else
                        {
                            if (newdist < s[imax])
                            {
                                for (int i = 0; i < n; i++) zn[imax, i] = zc[i];
                                s[imax] = newdist;
                                imax = s[0] < s[1] ? 1 : 0;
                            }
                            maxdist = s[imax];
                        }
                        // Zig-zag enumeration: step goes 1, −2, 3, −4, …, visiting c+1, c−1, c+2,
                        // c−2 around the rounded value c.
                        zc[0] += step[0]; y = zb[0] - zc[0]; step[0] = -step[0] - sgn(step[0]);
                    }
                }
                else
                {
                    // Backing up past the last level ends the search.
                    if (kx == n - 1) break;
                    kx++;
                    zc[kx] += step[kx]; y = zb[kx] - zc[kx]; step[kx] = -step[kx] - sgn(step[kx]);
                }
            }
            // Fails when the iteration limit is hit or fewer than two candidates were found.
            if (c >= 100000 || nn < 2)
                return false;
            // Reorders s so that s[0] is the best form and s[1] the second best.
            int best = s[0] <= s[1] ? 0 : 1;
            if (best == 1) { double t = s[0]; s[0] = s[1]; s[1] = t; }
            // 回到原模糊度：Z' z = zn
            Matrix Zt = new Matrix(n, n);
            for (int i = 0; i < n; i++)
                for (int k = 0; k < n; k++) Zt[i, k] = Z[k, i];
            // Maps the best candidate back by solving Zᵀ·z = zn; rounding removes the floating
            // error of the inverse.
            Matrix Zi = Zt.InvertGaussJordan();
            z = new double[n];
            for (int i = 0; i < n; i++)
            {
                double v = 0;
                for (int k = 0; k < n; k++) v += Zi[i, k] * zn[best, k];
                z[i] = Math.Round(v);
            }
            return true;
        }
    }
}

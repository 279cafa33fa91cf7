/*
 * Solves a dynamic baseline in up to two passes over the common epochs. The first pass gives each
 * epoch a pseudorange-only position. For StopAndGo and PPK, FloatAmbiguities then reduces every
 * epoch's position out of one combined normal system. LAMBDA with the ratio test chooses fixed or
 * float ambiguities for a second per-epoch pass. The positions are then moved to the mark,
 * averaged over stop windows, written back to stations, and packed by Fill into the mode's result
 * type.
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
    /// 动态基线解算（GPS L1/L2）：参考站与流动站的每个共同历元，组成与静态解算相同的双差。
    /// RTD为各历元的伪距双差解；StopAndGo与PPK用全部历元的相位与伪距双差求浮点模糊度（各历元坐标先行消去），
    /// 以LAMBDA固定（Ratio检验）后逐历元求坐标；文件动态信息（RSP）的各停站时段取其中历元的平均为停站点坐标
    /// </summary>
    public partial class DynamicLine
    {
        /// <summary>国内版的解算，同SloveDymLine</summary>
        public void SloveDymLineHome(string dir)
        {
            SloveDymLine(dir);
        }

        public void SloveDymLine(string dir)
        {
            DynamicResultManage rm = SolveResultManage;
            // Cleared first, so a run that ends early leaves the line marked unsolved with no
            // stale results.
            rm.IsHaveSolved = rm.IsSolveCorrect = false;
            rm.DynamicResultList.Clear();
            SolveConfig cfg = new SolveConfig();
            // Both station positions are raised to the antenna reference point with sign 1; the
            // solved rover positions are later lowered with sign -1.
            SpatialPosition refPos = StaticLine.Arp(RefObsfile, StaticLine.StationPos(RefObsfile), 1), movPos = StaticLine.Arp(MovObsfile, StaticLine.StationPos(MovObsfile), 1);
            int refPrn;
            List<int> sates;
            List<SdObsData> sds = StaticLine.CommonEpochs(this, EpochInternal, cfg, refPos, movPos, out refPrn, out sates);
            if (sds.Count == 0)
            {
                MELROTOR.Document.ProcessMain.PostProinfoMsg(new ProcessInfoEventArgs(string.Format(MELROTOR.Properties.Resources.strNoCommonEpochs, LineName),
                    ProInfoType.Error, ProInfoSourceType.QCGridViewTxt, LineName));
                return;
            }
            rm.IsHaveSolved = true;
            // amb holds two corrections per non-reference satellite and stays all zero for the
            // pseudorange-only first pass.
            double[] n0 = StaticLine.InitialAmbiguities(sds, refPrn, sates), amb = new double[2 * sates.Count];
            // firstType 2 uses pseudoranges only, and each epoch starts from the header rover
            // position; an epoch without a solution is null.
            List<Fix> fixes = sds.Select(sd => Position(sd, refPrn, sates, 2, refPos, movPos, n0, amb)).ToList();
            // Status 2 marks a pseudorange solution, 5 float ambiguities and 4 fixed ambiguities;
            // ResultCk is 2 for float and 3 otherwise.
            byte status = 2;
            double ratio = 0;
            if (rm.SolveMode != DynamicSloveMode.RTD && fixes.Any(f => f != null))
            {
                Matrix qa;
                double[] a = FloatAmbiguities(sds, refPrn, sates, refPos, fixes, n0, out qa), z, s;
                if (a != null)
                {
                    status = 5;
                    amb = a;
                    // The ratio is the second-best over the best LAMBDA score, capped at 999.9 and
                    // set to 999.9 when the best is zero. For example, scores 0.5 and 2.0 give
                    // 4.0, which fixes only if it is at least cfg.MinRatio. If Lambda_ fails, the
                    // ratio stays 0 and the float solution is used.
                    if (StaticLine.Lambda_(a, qa, out z, out s) && (ratio = s[0] > 0 ? Math.Min(s[1] / s[0], 999.9) : 999.9) >= cfg.MinRatio)
                    {
                        status = 4;
                        amb = z;
                    }
                    // The second pass uses all observation types (firstType 0), and each epoch
                    // starts from its first-pass position; epochs that failed the first pass stay
                    // null.
                    fixes = fixes.Select((f, e) => f == null ? null : Position(sds[e], refPrn, sates, 0, refPos, f.Pos, n0, amb)).ToList();
                }
            }

            // 流动站的标石：天线参考点沿椭球法线减去天线高
            fixes.Where(f => f != null).ToList().ForEach(f => f.Pos = StaticLine.Arp(MovObsfile, f.Pos, -1));

            // 停站时段：其中各历元的平均
            List<OneKinematic> stops = MovObsfile.OFileHeader.KinematicInfo;
            // Pairs each epoch with the first stop whose start and end enclose it within 0.5 on
            // either side, or with null. For example, an epoch 0.4 before a stop's start still
            // belongs to that stop.
            List<OneKinematic> stopAt = sds.Select(sd => stops.FirstOrDefault(k => sd.EpochTime - k.starttime >= -0.5 && k.endtime - sd.EpochTime >= -0.5)).ToList();
            DynamicSloveBaseResult result = rm.SolveMode == DynamicSloveMode.RTD ? new DynamicSloveRTDResult()
                : rm.SolveMode == DynamicSloveMode.StopAndGo ? (DynamicSloveBaseResult)new DynamicSloveStopAndGoResult() : new DynamicSlovePPKResult();
            foreach (OneKinematic k in stops)
            {
                List<Fix> inStop = fixes.Where((f, e) => f != null && stopAt[e] == k).ToList();
                // A stop with no solved epoch keeps ResultCk 1 and is still listed.
                OnePeriodResult pr = new OnePeriodResult { PtName = k.markername, StTime = k.starttime.Clone(), EndTime = k.endtime.Clone(), ResultCk = 1 };
                if (inStop.Count > 0)
                {
                    Fix mean = new Fix
                    {
                        Pos = new SpatialPosition(inStop.Average(f => f.Pos.x), inStop.Average(f => f.Pos.y), inStop.Average(f => f.Pos.z)),
                        Q = new Matrix(3, 3),
                        Rms = inStop.Average(f => f.Rms),
                        Dop = inStop.Average(f => f.Dop)
                    };
                    for (int i = 0; i < 3; i++)
                        for (int j = 0; j < 3; j++)
                            mean.Q[i, j] = inStop.Average(f => f.Q[i, j]) / inStop.Count;
                    Fill(pr, mean, status, ratio);
                    pr.ResultCk = status == 5 ? 2 : 3;
                    Station st = MELROTOR.Document.ProcessMain.GetStation(k.markername);
                    if (st != null)
                    {
                        // The station's plane coordinates are then recomputed from its updated
                        // WGSGeoPosition.
                        st.UpdateOneStationPosition(StationPosSourceType.BASELINE, LineName, mean.Pos);
                        st.LocalPlanePosition = MELROTOR.Document.ProcessMain.ToPlane(st.WGSGeoPosition);
                    }
                }
                result.PeriodResults.Add(pr);
            }

            for (int e = 0; e < sds.Count; e++)
            {
                if (fixes[e] == null)
                    continue;
                OneKinematic stop = stopAt[e];
                string name = stop == null ? "" : stop.markername;
                // RTD and PPK list every solved epoch. StopAndGo lists only epochs outside all
                // stops, since epochs inside a stop are represented by the stop mean.
                if (result is DynamicSloveRTDResult)
                {
                    OneEpochResult r = new OneEpochResult { Gt = sds[e].EpochTime.Clone(), SatNum = fixes[e].Sates, ptName = name };
                    Fill(r, fixes[e], status, ratio);
                    ((DynamicSloveRTDResult)result).EpochResults.Add(r);
                }
                else if (result is DynamicSlovePPKResult || stop == null)
                {
                    OneRTKResult r = new OneRTKResult { Gt = sds[e].EpochTime.Clone(), SateNum = fixes[e].Sates, PtName = name };
                    Fill(r, fixes[e], status, ratio);
                    (result is DynamicSlovePPKResult ? ((DynamicSlovePPKResult)result).GoResults : ((DynamicSloveStopAndGoResult)result).GoResults).Add(r);
                }
            }
            rm.DynamicResultList.Add(result);
            // The line counts as correctly solved when any epoch has a position, even one from
            // pseudoranges only.
            rm.IsSolveCorrect = fixes.Any(f => f != null);
        }

        /// <summary>一个历元（或停站）的解：流动站坐标及其协方差（m²），首类观测值双差残差的RMS（m），卫星数与PDOP</summary>
        class Fix
        {
            public SpatialPosition Pos;
            public Matrix Q;
            public double Rms, Dop;
            public int Sates;
        }

        /// <summary>一个历元的双差最小二乘：firstType至3类观测值（2为只用伪距），相位减去模糊度n0+amb，只解流动站坐标</summary>
        static Fix Position(SdObsData sd, int refPrn, List<int> sates, int firstType, SpatialPosition refPos, SpatialPosition start, double[] n0, double[] amb)
        {
            SpatialPosition pos = start.Clone();
            // Iterates the linearised solution for the rover position only, at most 10 times; if
            // it does not converge, the epoch gets no solution.
            for (int iter = 0; iter < 10; iter++)
            {
                Matrix N = new Matrix(3, 3), U = new Matrix(3, 1);
                List<Tuple<long, double[], double>> rows = new List<Tuple<long, double[], double>>();
                // AddEpoch fills N and U and collects each row; a count below 4 ends the epoch
                // with no solution.
                if (StaticLine.AddEpoch(sd, 0, refPrn, sates, firstType, refPos, pos, n0, amb, new HashSet<long>(), N, U, rows) < 4)
                    return null;
                Matrix Q = N.InvertGaussJordan(), X = Q * U;
                if (double.IsNaN(X[0, 0]))
                    return null;
                pos = new SpatialPosition(pos.x + X[0, 0], pos.y + X[1, 0], pos.z + X[2, 0]);
                // Converged once |dx|+|dy|+|dz| is at most 1e-4 m; until then, the next iteration
                // relinearises at the new position.
                if (Math.Abs(X[0, 0]) + Math.Abs(X[1, 0]) + Math.Abs(X[2, 0]) > 1e-4)
                    continue;
                // 首类观测值的残差与卫星几何的PDOP
                List<Tuple<long, double[], double>> first = rows.Where(r => r.Item1 % 4 == firstType).ToList();
                // Each row's Item1 modulo 4 gives its observation type; its residual uses the
                // coefficients (Item2), the misclosure (Item3) and the final small correction.
                double vv = first.Sum(r => Math.Pow(r.Item2[0] * X[0, 0] + r.Item2[1] * X[1, 0] + r.Item2[2] * X[2, 0] - r.Item3, 2));
                Matrix G = new Matrix(3, 3);
                foreach (Tuple<long, double[], double> r in first)
                    for (int c = 0; c < 3; c++)
                        for (int d = 0; d < 3; d++)
                            G[c, d] += r.Item2[c] * r.Item2[d];
                G = G.InvertGaussJordan();
                // PDOP is the square root of the trace of (AᵀA)⁻¹ over the first-type rows. For
                // example, 6 such rows give Sates 7 and Rms sqrt(vv/6).
                return new Fix { Pos = pos, Q = Q, Rms = Math.Sqrt(vv / first.Count), Dop = Math.Sqrt(G[0, 0] + G[1, 1] + G[2, 2]), Sates = first.Count + 1 };
            }
            return null;
        }

        /// <summary>
        /// 全部历元的相位与伪距双差求浮点模糊度（相对n0的改正，周）与其协方差：各历元的坐标改正（在该历元的RTD解处线性化）
        /// 由该历元的法方程消去
        /// </summary>
        static double[] FloatAmbiguities(List<SdObsData> sds, int refPrn, List<int> sates, SpatialPosition refPos, List<Fix> fixes, double[] n0, out Matrix qa)
        {
            int na = 2 * sates.Count;
            Matrix Nr = new Matrix(na, na), Ur = new Matrix(na, 1);
            for (int e = 0; e < sds.Count; e++)
            {
                if (fixes[e] == null)
                    continue;
                // Each epoch's system has the 3 position unknowns first, then the na ambiguities;
                // amb is null because the ambiguities are unknowns here.
                Matrix N = new Matrix(3 + na, 3 + na), U = new Matrix(3 + na, 1), Npp = new Matrix(3, 3);
                StaticLine.AddEpoch(sds[e], e, refPrn, sates, 0, refPos, fixes[e].Pos, n0, null, new HashSet<long>(), N, U, new List<Tuple<long, double[], double>>());
                for (int c = 0; c < 3; c++)
                    for (int d = 0; d < 3; d++)
                        Npp[c, d] = N[c, d];
                // Only the 3×3 position block is inverted per epoch, so the work grows linearly
                // with the number of epochs.
                Matrix Ip = Npp.InvertGaussJordan();
                // Nr += Naa - Nap Npp⁻¹ Npa，Ur += Ua - Nap Npp⁻¹ Up
                for (int i = 0; i < na; i++)
                {
                    double[] t = new double[3];
                    for (int c = 0; c < 3; c++)
                        for (int d = 0; d < 3; d++)
                            t[d] += N[3 + i, c] * Ip[c, d];
                    for (int j = 0; j < na; j++)
                        Nr[i, j] += N[3 + i, 3 + j] - t[0] * N[0, 3 + j] - t[1] * N[1, 3 + j] - t[2] * N[2, 3 + j];
                    Ur[i, 0] += U[3 + i, 0] - t[0] * U[0, 0] - t[1] * U[1, 0] - t[2] * U[2, 0];
                }
            }
            qa = Nr.InvertGaussJordan();
            Matrix a = qa * Ur;
            double[] x = new double[na];
            for (int i = 0; i < na; i++)
                x[i] = a[i, 0];
            // na == 0 is tested first so that x[0] is never read from an empty array; a null
            // result makes the caller keep the pseudorange solution.
            return na == 0 || double.IsNaN(x[0]) ? null : x;
        }

        /// <summary>填写结果的坐标（WGS84与工程坐标系）、中误差（0.1毫米）、PDOP与Ratio（放大10倍）与解的类型</summary>
        static void Fill(DynamicPointResult r, Fix f, byte status, double ratio)
        {
            GeoPosition g = f.Pos.ConvertToGeoPosition();
            PlanePosition p = MELROTOR.Document.ProcessMain.ToPlane(g);
            // Rotates the covariance of x, y, z into north, east and up, so the horizontal sigma
            // is sqrt(σN² + σE²).
            Matrix D = StaticLine.ToNeu(f.Pos, f.Q);
            // Converts to tenths capped at 65535: a horizontal sigma of 0.01 m is 10 mm, stored as
            // 100; a PDOP of 1.84 becomes 18 and a ratio of 999.9 becomes 9999.
            Func<double, ushort> tenth = v => (ushort)Math.Min(ushort.MaxValue, Math.Round(v * 10));
            r.b = g.b;
            r.l = g.l;
            r.h = g.h;
            r.N = p.n;
            r.E = p.e;
            r.U = p.u;
            r.Rms = f.Rms * 1e4;
            r.Std_Hori = tenth(Math.Sqrt(D[0, 0] + D[1, 1]) * 1e3);
            r.Std_Ver = tenth(Math.Sqrt(D[2, 2]) * 1e3);
            r.Dop = tenth(f.Dop);
            r.Ratio = tenth(ratio);
            r.Status = status;
            r.ResultCk = status == 5 ? 2 : 3;
        }
    }
}

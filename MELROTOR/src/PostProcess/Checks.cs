/*
 * Runs two quality checks on static baselines: consistency between repeated baselines, and loop
 * closure. Both use the shared Solved, Vector and Sigma helpers. A baseline counts only if it is a
 * static line with a correct solution, and its vector is signed to run from a chosen station. Both
 * checks read the open project's QcStandard, so ProcessMain must be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELROTOR;

namespace PostProcess
{
    public partial class BaselineRepeat
    {
        /// <summary>
        /// 各规范的固定误差a（mm）与比例误差b（ppm），按ProInfo.QcStandard的值排列：
        /// 0精密工程(AA级) 1国标B级 2 A级 3 C级 4 D级 5 E级 6 G(同E级) 9铁科院(5mm+1ppm)，7、8不用
        /// </summary>
        static readonly double[] A = { 3, 8, 5, 10, 10, 10, 10, 10, 10, 5 }, B = { 0.01, 1, 0.1, 5, 10, 20, 20, 20, 20, 1 };

        /// <summary>平均边长d（m）的基线中误差σ=sqrt(a²+(b·d)²)，单位m</summary>
        internal static double Sigma(double d)
        {
            int s = Document.ProcessMain.ProInfo.QcStandard;
            // Example: QcStandard 1 (a = 8 mm, b = 1 ppm) with d = 10000 m gives b·d/1000 = 10 mm
            // and σ = sqrt(64+100) ≈ 12.8 mm, returned as 0.0128 m.
            return Math.Sqrt(A[s] * A[s] + Math.Pow(B[s] * d / 1000, 2)) / 1000;
        }

        /// <summary>lines中名为name、已解出结果的静态基线，没有则null</summary>
        internal static StaticLine Solved(List<BaseLine> lines, string name)
        {
            // Takes the first line with that name; a dynamic line of that name casts to null and
            // so counts as unsolved.
            StaticLine l = lines.Find(b => b.LineName == name) as StaticLine;
            return l != null && l.SolveResultManage.IsSolveCorrect ? l : null;
        }

        /// <summary>基线l的解算向量，方向从测站from指向另一端（m）</summary>
        internal static double[] Vector(StaticLine l, string from)
        {
            StaticSloveBaseResult r = l.SolveResultManage.GetLastResult();
            // From the reference station, the stored DX, DY and DZ are used as they are; from any
            // other station, their signs are flipped.
            double s = l.RefObsfile.ObsStationName == from ? 1 : -1;
            return new[] { s * r.DX, s * r.DY, s * r.DZ };
        }

        /// <summary>
        /// 各条重复基线的向量（同一方向）与边长的最大较差，限差2√2σ；有未解算的基线时不合格
        /// </summary>
        public void QualityCheck()
        {
            // Cleared first so that an early return for an unsolved baseline leaves the check
            // failed; the spread fields then keep their previous values.
            IsOK = false;
            List<StaticLine> ls = RepeateBSNameList.Select(n => Solved(Lines, n)).ToList();
            if (ls.Contains(null))
                return;
            // Every vector is oriented from the first baseline's reference station, so a repeat
            // observed in the opposite direction is compared with matching signs.
            List<double[]> v = ls.Select(l => Vector(l, ls[0].RefObsfile.ObsStationName)).ToList();
            List<double> len = v.Select(a => Math.Sqrt(a[0] * a[0] + a[1] * a[1] + a[2] * a[2])).ToList();
            dX = v.Max(a => a[0]) - v.Min(a => a[0]);
            dY = v.Max(a => a[1]) - v.Min(a => a[1]);
            dZ = v.Max(a => a[2]) - v.Min(a => a[2]);
            dLen = len.Max() - len.Min();
            avgLength = len.Average();
            Lenglimt = 2 * Math.Sqrt(2) * Sigma(avgLength);
            // In ppm: a 5 mm length spread over an average of 10000 m gives 0.5.
            relativeError = dLen / avgLength * 1e6;
            // With standard 1 at 10000 m, the limit is 2·√2·0.0128 ≈ 0.036 m, and each spread
            // (maximum minus minimum) must be within it.
            IsOK = Math.Max(Math.Max(dX, dY), Math.Max(dZ, dLen)) <= Lenglimt;
        }
    }

    public partial class Loop
    {
        /// <summary>
        /// 每个三角形沿环把三条基线的向量相加得闭合差Wx、Wy、Wz、Ws；n条边、平均边长的σ下，
        /// 同步环限差分量√n·σ/5、全长√(3n)·σ/5，异步环分量2√n·σ、全长2√(3n)·σ。
        /// 三条基线中有未解算的，该三角形不合格
        /// </summary>
        public void QualityCheck()
        {
            foreach (SingleCel cel in CelList)
            {
                // Reset before checking, so a triangle skipped for an unsolved baseline reads as
                // failing.
                cel.IsOK = cel.IsWx = cel.IsWy = cel.IsWz = cel.IsWs = false;
                List<StaticLine> ls = cel.ThreeBSNames.Select(name => BaselineRepeat.Solved(Lines, name)).ToList();
                if (ls.Contains(null))
                    continue;
                double[] w = new double[3];
                double sum = 0;
                // 从第一条与最后一条基线的公共测站出发
                StaticLine last = ls[ls.Count - 1];
                // If the first line's reference station is not on the last line, the walk starts
                // at the first line's other end instead.
                string at = ls[0].RefObsfile.ObsStationName;
                if (last.RefObsfile.ObsStationName != at && last.MovObsfile.ObsStationName != at)
                    at = ls[0].MovObsfile.ObsStationName;
                foreach (StaticLine l in ls)
                {
                    double[] v = BaselineRepeat.Vector(l, at);
                    for (int i = 0; i < 3; i++)
                        w[i] += v[i];
                    sum += Math.Sqrt(v[0] * v[0] + v[1] * v[1] + v[2] * v[2]);
                    // Steps to the far end of the line just used. For lines AB, BC and CA starting
                    // at A, the vectors run A→B, B→C and C→A, so their sum is the closure.
                    at = l.RefObsfile.ObsStationName == at ? l.MovObsfile.ObsStationName : l.RefObsfile.ObsStationName;
                }
                int n = ls.Count;
                cel.avgLength = sum / n;
                cel.Wx = w[0];
                cel.Wy = w[1];
                cel.Wz = w[2];
                cel.Ws = Math.Sqrt(w[0] * w[0] + w[1] * w[1] + w[2] * w[2]);
                // Loops in the project's SynchLoopList use k = 0.2 (the σ/5 of the limits); all
                // other loops use k = 2.
                double sigma = BaselineRepeat.Sigma(cel.avgLength), k = Document.ProcessMain.SynchLoopList.Contains(this) ? 0.2 : 2;
                cel.WxyzLimit = k * Math.Sqrt(n) * sigma;
                // Example asynchronous triangle with n = 3 and σ = 0.0128 m: the component limit
                // is 2·√3·0.0128 ≈ 0.044 m and the total limit is 2·3·0.0128 ≈ 0.077 m.
                cel.WsLimit = k * Math.Sqrt(3 * n) * sigma;
                cel.IsWx = Math.Abs(cel.Wx) <= cel.WxyzLimit;
                cel.IsWy = Math.Abs(cel.Wy) <= cel.WxyzLimit;
                cel.IsWz = Math.Abs(cel.Wz) <= cel.WxyzLimit;
                cel.IsWs = cel.Ws <= cel.WsLimit;
                cel.IsOK = cel.IsWx && cel.IsWy && cel.IsWz && cel.IsWs;
            }
        }
    }
}

/*
 * Builds a synthetic 40-epoch GPS data set over a fixed site, runs it through BRANOVOCore's
 * quality check, and checks the summary it fills, its text and HTML reports, and its binary
 * serialisation. Observations first loads circular broadcast orbits into the static Satellite
 * store. It then reads satellite positions back from that store for the geometric ranges, so the
 * store must be loaded before any epoch is built. Check sets BRANOVOCore's static parameters
 * before every run, so the last call's mask and ratio are the ones in force.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using GPSData;
using IonoMultipath;
using Position;
using Xunit;

namespace Tests
{
    public class IonoMultipathTests
    {
        /// <summary>
        /// Latitude and longitude feed Math.Sin and Math.Cos below, so they are in radians; the
        /// last value is the height.
        /// </summary>
        static readonly GeoPosition Site = new GeoPosition(0.52, 1.99, 60);
        /// <summary>
        /// GPS L1 and L2 carrier frequencies in hertz and the speed of light in m/s; C / F1 and C /
        /// F2 are the two wavelengths.
        /// </summary>
        const double F1 = 1575.42e6, F2 = 1227.6e6, C = 299792458.0;

        /// <summary>
        /// 40 epochs at 1 s of six GPS satellites, the sixth low; P1 and P2 carry a multipath of
        /// +-0.3 m and +-0.5 m; PRN 2 misses epochs 5 to 9 and PRN 3 slips 10 cycles on L1 at epoch 20.
        /// </summary>
        static List<EpochObserv> Observations(out List<NavData> navs)
        {
            SpatialPosition st = Site.ConvertToSpatialPosition();
            double[] s = { st.x, st.y, st.z };
            // s / norm points up from the Earth's centre, while east and north are the site's
            // local horizontal axes built from l and b.
            double norm = Math.Sqrt(s.Sum(c => c * c));
            double[] east = { -Math.Sin(Site.l), Math.Cos(Site.l), 0 };
            double[] north = { -Math.Sin(Site.b) * Math.Cos(Site.l), -Math.Sin(Site.b) * Math.Sin(Site.l), Math.Cos(Site.b) };
            double toe = 7200;
            navs = new List<NavData>();
            for (int k = 0; k < 6; k++)
            {
                // Satellite k lies at a = k * 60 degrees from east. d tilts it off the vertical by
                // 0.3 to 0.62 for the first five and by 3.0 for the sixth, which leaves it low.
                double a = k * Math.PI / 3, d = k == 5 ? 3.0 : 0.3 + 0.08 * k;
                double[] p = Enumerable.Range(0, 3).Select(i => s[i] / norm + d * (Math.Cos(a) * east[i] + Math.Sin(a) * north[i])).ToArray();
                double pn = Math.Sqrt(p.Sum(c => c * c));
                navs.Add(GPSDataTests.Circular(k + 1, p[0] / pn, p[1] / pn, p[2] / pn, toe));
            }
            new Satellite();
            navs.ForEach(Satellite.PutinBroadcastEphemeris);
            // alpha is (F1 / F2) squared, about 1.647, the factor by which the ionospheric delay
            // on L2 exceeds that on L1.
            double alpha = F1 * F1 / (F2 * F2);
            List<EpochObserv> epochs = new List<EpochObserv>();
            for (int n = 0; n < 40; n++)
            {
                GPStime t = new GPStime(2300, toe + n);
                List<GpsObsev> obs = new List<GpsObsev>();
                for (int prn = 1; prn <= 6; prn++)
                {
                    if (prn == 2 && n >= 5 && n < 10)
                        continue;
                    Satellite.GetPositionBRDC(t, prn, out SpatialPosition sat, out double clk);
                    double rho = SpatialPosition.Distance(sat, st), ion = 3 + 0.001 * n + 0.2 * prn;
                    // Multipath flips sign every epoch at a fixed size, so its RMS is exactly 0.3
                    // m on P1 and 0.5 m on P2.
                    double m1 = n % 2 == 0 ? 0.3 : -0.3, m2 = n % 2 == 0 ? -0.5 : 0.5;
                    // Phase is in cycles and is advanced by the ionosphere, so ion is subtracted.
                    // 1000 * prn is a constant ambiguity, and PRN 3 gains 10 cycles from epoch 20
                    // on.
                    double l1 = (rho - ion) / (C / F1) + 1000 * prn + (prn == 3 && n >= 20 ? 10 : 0);
                    double l2 = (rho - alpha * ion) / (C / F2) - 700 * prn;
                    // Code ranges are delayed by the ionosphere and carry the multipath; S1 is 45
                    // + prn.
                    obs.Add(new GpsObsev { Prn = (short)prn, C1 = rho + ion + m1, P1 = rho + ion + m1, P2 = rho + alpha * ion + m2, L1 = l1, L2 = l2, S1 = 45 + prn, S2 = 40 });
                }
                EpochObserv e = new EpochObserv { EpochTime = t };
                e.Gps.GpsObsevN = obs.ToArray();
                e.Gps.obsnum = obs.Count;
                epochs.Add(e);
            }
            return epochs;
        }

        static SFileData Check(double mask, List<EpochObserv> obs, List<NavData> navs, out int code, double useRatio = 95)
        {
            BRANOVOCore.SetParam(mask, 0.5, 0.75, useRatio, 10);
            code = BRANOVOCore.InnerTriQC(obs, navs, new List<GLONav>(), new List<CMPNav>(), Site.ConvertToSpatialPosition(), out SFileData sData, new[] { 1, 0, 0, 0, 0, 0 }, 2, 2, 2);
            return sData;
        }

        [Fact]
        public void QualityCheckFillsTheSummary()
        {
            List<EpochObserv> obs = Observations(out List<NavData> navs);
            List<int> steps = new List<int>();
            // Each progress event records its step, so the test can see the run reached its last
            // step, 4.
            DelegateClassHandle handler = (s, e) => steps.Add(e.currentStep);
            BRANOVOCore.BranovoProcess += handler;
            SFileData d = Check(10, obs, navs, out int code);
            BRANOVOCore.BranovoProcess -= handler;
            Assert.Equal(0, code);
            Assert.Equal(0, d.errCode);
            Assert.Equal(4, steps.Last());
            Assert.Equal(1.0f, d.dt);
            Assert.Equal(39.0, d.endEpoch - d.startEpoch);
            // Five satellites are above 10 degrees, so 40 * 5 = 200 observations are possible. PRN
            // 2's gap leaves 195 complete and 5 missed, a ratio of 97.5%.
            Assert.Equal(200, d.numOfPossObsAboveEM);
            Assert.Equal(195, d.numOfCompleteObsAboveEM);
            Assert.Equal(5, d.numOfMissedObsAboveEM);
            Assert.Equal(97.5f, d.dataUseRatio, 3);
            Assert.Equal(0.3, d.meanRmsMp1, 2);
            Assert.Equal(0.5, d.meanRmsMp2, 2);
            Assert.Equal(1, d.numOfIODOrMpSlipAboveEM);
            Assert.Equal(1, d.svData.Single(v => v.prn == 3).numOfSlipsAboveEM);
            Assert.False(d.abNormal);
            // With the threshold raised from 95 to 99, the same 97.5% ratio is flagged abnormal.
            Assert.True(Check(10, obs, navs, out code, 99).abNormal);
            // A value of 51 over 40 epochs matches PRN 6 alone: S1 = 45 + 6 at every epoch.
            Assert.Equal(51, d.snr.snr1[0], 6);
            Assert.Equal(40, d.snr.snrCount1[0]);

            // the same epochs with every satellite below the mask, and none at all
            SFileData high = Check(89, obs, navs, out code);
            // An 89-degree mask leaves no usable satellite; an empty epoch list gives the same
            // code, -7.
            Assert.Equal(-7, code);
            Assert.Equal(-7, high.errCode);
            Assert.Equal(-7, Check(10, new List<EpochObserv>(), navs, out code).errCode);
        }

        [Fact]
        public void SummaryFileAndHtmlReportAreWritten()
        {
            List<EpochObserv> obs = Observations(out List<NavData> navs);
            SFileData d = Check(10, obs, navs, out int code);
            // This name is the one the HTML report must show in a table cell.
            d.inputOFile = "site0010.24o";
            string sfile = Path.Combine(Path.GetTempPath(), "site0010.24S"), html = Path.Combine(Path.GetTempPath(), "site.html");
            Assert.Equal(0, BRANOVOCore.WriteSFile(sfile, d));
            string text = File.ReadAllText(sfile);
            Assert.Contains("Complete obs >  10.0 deg: 195", text);
            Assert.Contains("SUM ", text);
            Assert.Equal(0, BRANOVOCore.WriteTriHtmlReport(html, new List<SFileData> { d }));
            Assert.Contains("<td>site0010.24o</td>", File.ReadAllText(html));
        }

        [Fact]
        public void SummaryIsSavedAndLoadedBack()
        {
            List<EpochObserv> obs = Observations(out List<NavData> navs);
            SFileData d = Check(10, obs, navs, out int code);
            MemoryStream ms = new MemoryStream();
            // The whole summary, including its per-satellite list and SNR block, must survive
            // binary serialisation.
            new BinaryFormatter().Serialize(ms, d);
            ms.Position = 0;
            SFileData back = (SFileData)new BinaryFormatter().Deserialize(ms);
            Assert.Equal(d.numOfCompleteObsAboveEM, back.numOfCompleteObsAboveEM);
            Assert.Equal(d.meanRmsMp2, back.meanRmsMp2);
            Assert.Equal(d.degElevationMask, back.degElevationMask);
            Assert.Equal(d.svData.Count, back.svData.Count);
            Assert.Equal(d.startEpoch.Second, back.startEpoch.Second);
            Assert.Equal(d.snr.snr1Sigma, back.snr.snr1Sigma);
        }
    }
}

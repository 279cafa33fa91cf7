/*
 * Checks the GNSS libraries against synthetic inputs whose answers are known in closed form:
 * made-up orbits, a generated SP3 file, single-parameter Klobuchar coefficients and a station with
 * known coordinates. Circular builds a broadcast ephemeris whose satellite sits on a chosen
 * direction at toe, and both the orbit test and the single-point test rely on it. Ephemerides,
 * atmosphere and ionosphere settings live in static library state, so a test resets what it needs
 * (new Satellite(), ReSetIonParameter, SetAtmosphereParameter) before using it. The single-point
 * test builds each pseudorange with the same troposphere and ionosphere models the solver applies,
 * so those terms cancel, and the recovered station and clock must match the truth.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AntennaAndReceiver;
using GPSData;
using Position;
using TropAndIon;
using Xunit;

// The libraries keep ephemerides and settings in static state, so the test classes run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class GPSDataTests
    {
        /// <summary>
        /// A is the orbit radius in metres used by every synthetic orbit; Inc is the inclination in
        /// radians.
        /// </summary>
        const double A = 26560000.0, Inc = 0.96;
        /// <summary>
        /// The folder of the test assembly, ending in a separator so a file name can be appended
        /// directly.
        /// </summary>
        static readonly string Dir = Path.GetDirectoryName(typeof(GPSDataTests).Assembly.Location) + Path.DirectorySeparatorChar;

        /// <summary>A circular GPS orbit through the unit direction p at the reference time (week 2300, toe).</summary>
        internal static NavData Circular(int prn, double px, double py, double pz, double toe)
        {
            // For a circular orbit z/r = sin(u)·sin(i), so u is the argument of latitude that
            // reaches height pz; Asin needs |pz| ≤ sin(0.96) ≈ 0.82, and a larger pz gives NaN.
            double u = Math.Asin(pz / Math.Sin(Inc));
            double xo = Math.Cos(u), yo = Math.Sin(u) * Math.Cos(Inc);
            // Rotates the node so that the in-plane point (xo, yo) lands on the requested
            // longitude atan2(py, px).
            double node = Math.Atan2(py, px) - Math.Atan2(yo, xo);
            // With zero eccentricity and perigee argument, M0 = u. Adding we·toe to Omega cancels
            // the Earth-rotation term of the broadcast model at toe, so the node there is exactly
            // `node`.
            return new NavData
            {
                ulPRN = (ulong)prn, referenceTime = new GPStime(2300, toe), lToc = toe, lToe = toe,
                dSqr_A = Math.Sqrt(A), dM0 = u, dI = Inc, dOmega = node + Constant.we * toe, dAf0 = 1e-5, dAf1 = 1e-11
            };
        }

        [Fact]
        public void AntennaTablesAndReceiverHeight()
        {
            Antenna.Read(Dir);
            Antenna ngs = new Antenna("TRM29659.00");
            Assert.True(ngs.isHaveAntaData);
            // Expected values come from the antenna table files read from Dir; an unknown name
            // leaves isHaveAntaData false.
            Assert.Equal(0.110, ngs.B_N[0].biasU, 6);
            Assert.Equal(0.128, ngs.B_N[1].biasU, 6);
            Assert.Equal(0.0003, ngs.B_N[0].NOAZI[1], 6);
            Antenna atx = new Antenna("TRM55971.00");
            Assert.True(atx.isHaveAntaData);
            Assert.Equal(0.06664, atx.B_N[0].biasU, 6);
            Assert.Equal(-0.0058, atx.B_N[0].NOAZI[18], 6);
            Assert.False(new Antenna("NOSUCHANT").isHaveAntaData);

            // The receiver is built with the test folder as the current directory.
            Directory.SetCurrentDirectory(Dir);
            Receiver rec = new Receiver("HD-V8", "1", "");
            Assert.True(rec.GetTruePRPHeight(1, 1.5, out double slant));
            // Type 1 reduces the 1.5 m slant measurement by Pythagoras before adding the constant;
            // type 2 adds both constants to the straight 1.5 m.
            Assert.Equal(Math.Sqrt(1.5 * 1.5 - 0.0975 * 0.0975) + 0.0552, slant, 9);
            Assert.True(rec.GetTruePRPHeight(2, 1.5, out double pole));
            Assert.Equal(1.5 + 0.0552 + 0.063, pole, 9);
            // For an unknown receiver the call returns false and hands back the input height of
            // 1.5 unchanged.
            Assert.False(new Receiver("OTHER", "1", "").GetTruePRPHeight(0, 1.5, out double none));
            Assert.Equal(1.5, none);
        }

        [Fact]
        public void BroadcastOrbitsGiveSatellitePositionAndClock()
        {
            new Satellite();
            double toe = 86400;
            Satellite.PutinBroadcastEphemeris(Circular(5, 0.6, 0.0, 0.8, toe));
            Assert.True(Satellite.GetPositionBRDC(new GPStime(2300, toe + 100), 5, out SpatialPosition pos, out double clk));
            Assert.Equal(A, Math.Sqrt(pos.x * pos.x + pos.y * pos.y + pos.z * pos.z), 3);
            // Clock is dAf0 + dAf1·dt = 1e-5 + 1e-11·100 = 1e-5 + 1e-9.
            Assert.Equal(1e-5 + 1e-9, clk, 15);
            Assert.True(Satellite.GetPositionBRDC(new GPStime(2300, toe), 5, out pos, out clk));
            // At toe the satellite lies exactly on the unit direction (0.6, 0, 0.8) scaled by A,
            // as Circular arranged.
            Assert.Equal(0.6 * A, pos.x, 3);
            Assert.Equal(0.8 * A, pos.z, 3);
            // An epoch five hours from toe is refused.
            Assert.False(Satellite.GetPositionBRDC(new GPStime(2300, toe + 5 * 3600), 5, out pos, out clk));

            // BeiDou: the same Kepler orbit, 14 s later in its own time scale
            new CmpSatellite();
            // M0 is zero and Omega is set as in Circular with node 0. At BeiDou time toe, which is
            // GPS toe + 14 s, the satellite therefore sits on the x axis at distance A.
            CmpSatellite.PutinBroadcastEphemeris(new CMPNav { ulPRN = 8, referenceTime = new GPStime(2300, toe), lToc = toe, lToe = toe, dSqr_A = Math.Sqrt(A), dI = Inc, dOmega = Constant.we * toe });
            Assert.True(CmpSatellite.GetPositionBRDC(new GPStime(2300, toe + 14), 8, out pos, out clk));
            Assert.Equal(A, pos.x, 3);

            // GLONASS: a polar circular orbit integrated for half an hour keeps its radius and turns
            // through the angle of its mean motion
            GloSatellite.EphemerisLists.Clear();
            // r is in km and v = sqrt(398600.44 / r) is the circular speed in km/s; w is the
            // Earth's rotation rate in rad/s.
            double r = 25510.0, v = Math.Sqrt(398600.44 / r), w = 7.292115e-5;
            // The satellite starts at r on the x axis; the field w gets the speed v and the field
            // v gets −w·r.
            GloSatellite.AppendEphemeris(new GLONav { prn = 3, referenceTime = new GPStime(2300, toe), x = r, v = -w * r, w = v, TauN = 1e-6 });
            Assert.True(GloSatellite.GetGloSatPosInPZ90(3, new GPStime(2300, toe + 1800), out pos, out clk, out short channel));
            double radius = Math.Sqrt(pos.x * pos.x + pos.y * pos.y + pos.z * pos.z);
            Assert.InRange(radius, r * 1000 - 10000, r * 1000 + 10000);
            // Mean motion v/r ≈ 1.55e-4 rad/s turns the satellite about 0.279 rad in 1800 s, so z
            // ≈ 25510 km · sin(0.279) ≈ 7020 km, checked to ±20 km.
            Assert.InRange(pos.z, r * 1000 * Math.Sin(v / r * 1800) - 20000, r * 1000 * Math.Sin(v / r * 1800) + 20000);
            // The returned clock must equal TauN.
            Assert.Equal(1e-6, clk, 12);
        }

        [Fact]
        public void PreciseOrbitIsInterpolatedBetweenEpochs()
        {
            string path = Path.Combine(Path.GetTempPath(), "test.sp3");
            using (StreamWriter sw = new StreamWriter(path))
            {
                sw.WriteLine("#cP2024  3 10  0  0  0.00000000      12 ORBIT IGS14 HLM  IGS");
                for (int k = 0; k < 12; k++)
                {
                    DateTime t = new DateTime(2024, 3, 10).AddMinutes(15 * k);
                    sw.WriteLine("*  {0,4} {1,2} {2,2} {3,2} {4,2} {5,11:F8}", t.Year, t.Month, t.Day, t.Hour, t.Minute, 0.0);
                    // SP3 gives positions in km and clocks in microseconds. x is quadratic in the
                    // epoch index k, y linear and z constant, so interpolation reproduces them
                    // exactly; PR07 is a second, constant satellite.
                    sw.WriteLine("PG07{0,14:F6}{1,14:F6}{2,14:F6}{3,14:F6}", 15000 + 3.0 * k - 0.01 * k * k, -20000 + 2.0 * k, 8000.0, 10.0 + 0.5 * k);
                    sw.WriteLine("PR07{0,14:F6}{1,14:F6}{2,14:F6}{3,14:F6}", -9000.0, 12000.0, 19000.0, -40.0);
                }
                sw.WriteLine("EOF");
            }
            PreciseSatellite.LoadSp3File(path);
            // k = 5.5 is 01:22:30, with six epochs before it and six after. The later 00:40 check
            // (k ≈ 2.67) has only three epochs before it.
            double kk = 5.5;
            GPStime mid = new GPStime(new DateTime(2024, 3, 10).AddMinutes(15 * kk));
            Assert.True(PreciseSatellite.GetPrecisePositionAndClk(mid, 7, out SpatialPosition pos, out double clk));
            // At k = 5.5, x = 15000 + 16.5 − 0.3025 = 15016.1975 km, compared in metres.
            Assert.Equal((15000 + 3.0 * kk - 0.01 * kk * kk) * 1000, pos.x, 3);
            Assert.Equal((-20000 + 2.0 * kk) * 1000, pos.y, 3);
            // 10 + 0.5·5.5 = 12.75 µs, converted to seconds.
            Assert.Equal((10.0 + 0.5 * kk) / 1e6, clk, 12);
            // five epochs are needed on each side
            Assert.False(PreciseSatellite.GetPrecisePositionAndClk(new GPStime(new DateTime(2024, 3, 10, 0, 40, 0)), 7, out pos, out clk));
        }

        [Fact]
        public void TroposphereAndIonosphereDelays()
        {
            SpatialPosition sea = new GeoPosition(0.5, 2.0, 0).ConvertToSpatialPosition();
            TropDelay.SetAtmosphereParameter(25, 1013.25, 50);
            double saast = TropDelay.GetTropDelay(TropType.Saatamoinen, sea, Math.PI / 2);
            double hopf = TropDelay.GetTropDelay(TropType.Hopfield, sea, Math.PI / 2);
            // The zenith delay at sea level is expected between 2.3 and 2.6 m, and the two models
            // within 0.1 m of each other.
            Assert.InRange(saast, 2.3, 2.6);
            Assert.InRange(hopf - saast, -0.1, 0.1);
            // At 30° elevation the delay roughly doubles, about 1/sin 30°.
            Assert.InRange(TropDelay.GetTropDelay(TropType.Saatamoinen, sea, Math.PI / 6) / saast, 1.95, 2.05);
            // A station 12000 m high gets exactly zero Hopfield delay.
            Assert.Equal(0, TropDelay.GetTropDelay(TropType.Hopfield, new GeoPosition(0.5, 2.0, 12000).ConvertToSpatialPosition(), 1));

            // Klobuchar at night: 5 ns times the slant factor, F = 1 + 16 (0.53 - E)^3, E in semicircles
            IonDelay.SetIonParameter(new double[] { 1e-8, 0, 0, 0 }, new double[] { 80000, 0, 0, 0 });
            SpatialPosition greenwich = new GeoPosition(0.3, 0, 0).ConvertToSpatialPosition();
            // At zenith E = 0.5 semicircles, so F = 1 + 16·0.03³ ≈ 1.000432.
            double F = 1 + 16 * Math.Pow(0.53 - 0.5, 3);
            // A point at longitude 0 and zenith makes local time equal to time of week mod a day.
            // At 0 h the phase is 2π(0 − 50400)/80000 ≈ −3.96, which is night, leaving only the 5
            // ns floor.
            Assert.Equal(5e-9 * F * 2.99792458E8, IonDelay.GetIon(greenwich, 86400 * 3 + 0, Math.PI / 2, 0), 6);
            // 14 h local time on a later day of the week: the day-time peak 5 ns + alpha0
            Assert.Equal((5e-9 + 1e-8) * F * 2.99792458E8, IonDelay.GetIon(greenwich, 86400 * 3 + 50400, Math.PI / 2, 0), 6);
            IonDelay.ReSetIonParameter();
            // With the library's default coefficients, 14 h at zenith must give a delay between 1
            // and 20 m.
            Assert.InRange(IonDelay.GetIon(greenwich, 50400, Math.PI / 2, 0), 1, 20);
        }

        [Fact]
        public void SinglePointPositionFromOneEpoch()
        {
            new Satellite();
            IonDelay.ReSetIonParameter();
            TropDelay.SetAtmosphereParameter(25, 1013.25, 50);
            GeoPosition truth = new GeoPosition(0.52, 1.99, 60);
            SpatialPosition station = truth.ConvertToSpatialPosition();
            // The receiver clock offset is 123.4 m, put into every pseudorange and expected back
            // from the solver.
            double toe = 7200, t = toe + 30, clkMetres = 123.4;
            double[] s = { station.x, station.y, station.z };
            double norm = Math.Sqrt(s.Sum(c => c * c));
            // East and north unit vectors at the true station, used to tilt each satellite
            // direction away from straight up.
            double[] east = { -Math.Sin(truth.l), Math.Cos(truth.l), 0 };
            double[] north = { -Math.Sin(truth.b) * Math.Cos(truth.l), -Math.Sin(truth.b) * Math.Sin(truth.l), Math.Cos(truth.b) };
            EpochObserv epoch = new EpochObserv { EpochTime = new GPStime(2300, t) };
            List<GpsObsev> obs = new List<GpsObsev>();
            for (int k = 0; k < 8; k++)
            {
                // Eight satellites 45° apart in azimuth, tilted by 0.45 to 0.75; the eighth (d =
                // 0) lies on the station's geocentric direction.
                double a = k * Math.PI / 4, d = k == 7 ? 0 : 0.45 + 0.05 * k;
                double[] p = Enumerable.Range(0, 3).Select(i => s[i] / norm + d * (Math.Cos(a) * east[i] + Math.Sin(a) * north[i])).ToArray();
                double pn = Math.Sqrt(p.Sum(c => c * c));
                int prn = k + 1;
                Satellite.PutinBroadcastEphemeris(Circular(prn, p[0] / pn, p[1] / pn, p[2] / pn, toe));
                // the range the signal travels: satellite at emission, Earth turned during flight
                double tau = 0.07, range = 0;
                SpatialPosition sat = null, rot = null;
                // Light-time iteration: the signal leaves at t − tau. The satellite is rotated by
                // we·tau about z into the Earth frame at reception, and tau is recomputed from the
                // new range; five passes start from 0.07 s.
                for (int it = 0; it < 5; it++)
                {
                    Satellite.GetPositionBRDC(new GPStime(2300, t) - tau, prn, out sat, out double sc);
                    double wt = Constant.we * tau;
                    rot = new SpatialPosition(Math.Cos(wt) * sat.x + Math.Sin(wt) * sat.y, -Math.Sin(wt) * sat.x + Math.Cos(wt) * sat.y, sat.z);
                    range = SpatialPosition.Distance(rot, station);
                    tau = range / Constant.C;
                }
                // The satellite clock is taken at the final emission time, matching the position
                // used for the range.
                Satellite.GetPositionBRDC(new GPStime(2300, t) - tau, prn, out sat, out double satClk);
                PlanePosition neu = rot.ConvertToZxdp(station);
                double ele = Math.Atan(neu.u / Math.Sqrt(neu.n * neu.n + neu.e * neu.e));
                // Pseudorange = geometry + receiver clock − satellite clock + troposphere +
                // ionosphere, with the same models and elevation the solver uses.
                double pr = range + clkMetres - Constant.C * satClk + TropDelay.GetTropDelay(TropType.Hopfield, station, ele)
                    + IonDelay.GetIon(station, t, ele, Constant.GetAziRad(neu.n, neu.e));
                obs.Add(new GpsObsev { Prn = (short)prn, C1 = pr, L1 = pr / Constant.B1, P2 = pr, L2 = pr / Constant.B2, S1 = 45 });
            }
            epoch.Gps.GpsObsevN = obs.ToArray();
            epoch.Gps.obsnum = obs.Count;

            UdObsData ud = new UdObsData(0, new[] { 1, 0, 0, 0, 0, 0 }, TropType.Hopfield);
            ud.GetFromRaw(epoch);
            // Elevation mask of 10°, given in radians, with the true station as the approximate
            // position.
            ud.UpdateDetailInfo(station, 10 * Math.PI / 180);
            Assert.True(ud.GetSinglePosition(0, out EpochPosResult res));
            SpatialPosition got = new GeoPosition(res.b, res.l, res.h).ConvertToSpatialPosition();
            Assert.InRange(SpatialPosition.Distance(got, station), 0, 1.0);
            // Precision 0 rounds both values, so res.clk must round to 123.
            Assert.Equal(clkMetres, res.clk, 0);
            // the robust weighting may drop a satellite, never below one more than the unknowns
            Assert.InRange(res.usedNum, 5, 8);
            Assert.InRange(res.PDOP, 0.5, 10);

            SinglePosResult spp = new SinglePosResult { StartTime = epoch.EpochTime, EndTime = epoch.EpochTime };
            spp.EpochPosResultList.Add(epoch.EpochTime, res);
            // A second epoch 2 m higher with PDOP one larger: the mean height becomes res.h + 1
            // and the maximum PDOP res.PDOP + 1.
            spp.EpochPosResultList.Add(epoch.EpochTime + 1, new EpochPosResult { b = res.b, l = res.l, h = res.h + 2, PDOP = res.PDOP + 1 });
            spp.CalculateStatistics();
            Assert.Equal(res.h + 1, spp.AverageResult.h, 3);
            Assert.Equal(res.PDOP + 1, spp.MaxPDop, 3);
            string log = Path.Combine(Path.GetTempPath(), "spp.log");
            spp.OutputLogFile(log, "station.obs");
            string[] lines = File.ReadAllLines(log);
            Assert.Contains("station.obs", lines[0]);
            // The log must have exactly 12 lines, name the observation file in its first line and
            // show 123.4 in its eleventh.
            Assert.Equal(12, lines.Length);
            Assert.Contains("123.4", lines[10]);
        }

        [Fact]
        public void PositionTransformsAndTheirMatrices()
        {
            SpatialPosition eq = new GeoPosition(0, 0, 0).ConvertToSpatialPosition();
            // Height 0 on the equator gives the WGS84 semi-major axis; at the pole it gives the
            // semi-minor axis.
            Assert.Equal(6378137.0, eq.x, 6);
            SpatialPosition pole = new GeoPosition(Math.PI / 2, 0, 0).ConvertToSpatialPosition();
            Assert.Equal(6356752.314, pole.z, 3);
            GeoPosition g = new GeoPosition(0.6, -1.2, 321.5);
            // The geodetic → Cartesian → geodetic round trip must hold to 1e-10 rad and 1e-4 m.
            GeoPosition back = g.ConvertToSpatialPosition().ConvertToGeoPosition();
            Assert.Equal(g.b, back.b, 10);
            Assert.Equal(g.l, back.l, 10);
            Assert.Equal(g.h, back.h, 4);
            GeoPosition onEquator = new SpatialPosition(6378237.0, 0, 0).ConvertToGeoPosition();
            Assert.Equal(0.0, onEquator.b, 12);
            Assert.Equal(100.0, onEquator.h, 6);

            SpatialPosition station = g.ConvertToSpatialPosition();
            // The same latitude and longitude 100 m higher must come out as pure up in the local
            // frame.
            PlanePosition up = new GeoPosition(0.6, -1.2, 421.5).ConvertToZxdp(station);
            Assert.Equal(100, up.u, 4);
            Assert.Equal(0, up.n, 4);
            Assert.Equal(0, up.e, 4);

            // Each Jacobian times its inverse must be the identity: the local pair to 9 decimals,
            // the B,L,H pair to 6.
            Algorithm.Matrix toLocal = PositionTransform.GetXYZToxyHDiffMatrix(g), toXyz = PositionTransform.GetxyHToXYZDiffMatrix(g);
            Algorithm.Matrix one = toLocal * toXyz;
            Algorithm.Matrix blh = PositionTransform.GetXYZToBLHDiffMatrix(g) * PositionTransform.GetBLHToXYZDiffMatrix(g);
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                {
                    Assert.Equal(i == j ? 1 : 0, one[i, j], 9);
                    Assert.Equal(i == j ? 1 : 0, blh[i, j], 6);
                }
        }

        [Fact]
        public void DistributionFunctions()
        {
            // Two-sided 95 % Student t quantiles: 3.182 for 3 degrees of freedom, 2.228 for 10,
            // 12.706 for 1; the 0.025 quantile is the negative of the 0.975 one.
            Assert.Equal(3.182, Constant.re_t(3, 0.975), 3);
            Assert.Equal(2.228, Constant.re_t(10, 0.975), 3);
            Assert.Equal(12.706, Constant.re_t(1, 0.975), 3);
            Assert.Equal(-2.228, Constant.re_t(10, 0.025), 3);
            double f = 0;
            // The distribution function at −2.228 with 10 degrees of freedom returns the 0.025
            // tail.
            Assert.Equal(0.025, Constant.t(10, -2.228, ref f), 4);
            Assert.Equal(1.96, Constant.re_norm(0.975), 2);
            Assert.Equal(18.307, Constant.re_chi2(10, 0.95), 2);
            // The two chi-square bounds for 10 degrees of freedom: 3.247 is exceeded with
            // probability 0.975, 20.483 with 0.025.
            Constant.ChiSquare(10, out double x975, out double x025);
            Assert.Equal(3.247, x975, 3);
            Assert.Equal(20.483, x025, 3);
        }
    }
}

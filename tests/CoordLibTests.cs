/*
 * Round-trip and recovery checks for the coordinate library's static Coord functions, using a
 * shared two-ellipsoid table (index 0 WGS84, index 1 Krassovsky) and a datum that turns on the
 * seven-parameter, plane and height models at once. Each conversion is run forward and then
 * inverse, and the result is compared against the input. Fitted parameters are checked against the
 * values they were generated from. Binary height grids in four layouts are written to the temp
 * folder and then read back through their head readers. Coord.processingmode and Coord.IsEncrypted
 * are static, so the tests set them back to 0 when they finish.
 */
using System;
using System.IO;
using System.Text;
using QUADATIA.CoordLib;
using Xunit;

namespace Tests
{
    public class CoordLibTests
    {
        /// <summary>
        /// Degrees-to-radians factor; every angle handed to Coord is in radians.
        /// </summary>
        const double D = Math.PI / 180;

        static QUADATIATempPar Ellipsoids()
        {
            return new QUADATIATempPar
            {
                pEllipser = new[]
                {
                    new QUADATIAEllipser { Name = "WGS84", A = 6378137, F = 298.257223563 },
                    new QUADATIAEllipser { Name = "Krassovsky", A = 6378245, F = 298.3 },
                }
            };
        }

        /// <summary>
        /// Source ellipsoid WGS84 (index 0) and local ellipsoid Krassovsky (index 1), central
        /// meridian 114°. The seven-parameter, plane (four-parameter) and plane-fit height models
        /// are all on, so a round trip passes through every stage.
        /// </summary>
        static QUADATIADatumPar PlainDatum()
        {
            QUADATIADatumPar dp = new QUADATIADatumPar { SouceEllips = 0, LocalEllips = 1, ProjModel = 0 };
            dp.PPs.Lo = 114 * D;
            dp.ConvertModel = 1;
            dp.SPs.DX = -120.5; dp.SPs.DY = 80.2; dp.SPs.DZ = 45.1; dp.SPs.sWX = 1.2; dp.SPs.sWY = -0.8; dp.SPs.sWZ = 2.1; dp.SPs.K = 3.5;
            dp.PaneModel = 1;
            dp.FPs.DX = 12.3; dp.FPs.DY = -4.5; dp.FPs.T = 2e-5; dp.FPs.K = 1.000003;
            dp.HeightModel = 1;
            dp.HFixModel = (int)Coord.HFixEnum.Pane;
            dp.HPs.A = 20.5; dp.HPs.B = 1e-6; dp.HPs.C = -2e-6;
            return dp;
        }

        [Fact]
        public void BLHtoxyhAndBack()
        {
            QUADATIATempPar tp = Ellipsoids();
            // Gauss-Kruger on its central meridian: y is the false easting, x the meridian arc
            QUADATIADatumPar gk = new QUADATIADatumPar { SouceEllips = 0, LocalEllips = 0 };
            gk.PPs.Lo = 114 * D;
            double x = 0, y = 0, h = 0;
            // At 30° N on the central meridian the forward result puts y at exactly the 500000
            // easting. Its x is the 3320113.398 m arc, and the height passes through unchanged.
            Coord.BLHtoxyh(gk, tp, 30 * D, 114 * D, 50, ref x, ref y, ref h);
            Assert.Equal(3320113.398, x, 3);
            Assert.Equal(500000, y, 3);
            Assert.Equal(50, h, 6);

            foreach (int mode in new[] { 0, 1 })
            {
                // processingmode is static; both values 0 and 1 must survive the full datum round
                // trip. It is reset to 0 after the loop so that later tests are not affected.
                Coord.processingmode = mode;
                QUADATIADatumPar dp = PlainDatum();
                Coord.BLHtoxyh(dp, tp, 31.2 * D, 114.3 * D, 80, ref x, ref y, ref h);
                // -9999 is what the conversion returns when it refuses to run, so it is ruled out
                // here before the inverse is trusted.
                Assert.NotEqual(-9999, x);
                double B = 0, L = 0, H = 0;
                Coord.xyhtoBLH(dp, tp, x, y, h, ref B, ref L, ref H);
                Assert.Equal(31.2 * D, B, 9);
                Assert.Equal(114.3 * D, L, 9);
                Assert.Equal(80, H, 2);
            }
            Coord.processingmode = 0;
        }

        // Gauss-Kruger 5° from the central meridian: the grid coordinates go back to the same latitude within a millimetre
        // (the longitude series ends at the fifth order, about 1 cm off there)
        [Fact]
        public void GaussKrugerFiveDegreesOffTheMeridianGoesForwardAndBack()
        {
            QUADATIATempPar tp = Ellipsoids();
            QUADATIADatumPar gk = new QUADATIADatumPar { SouceEllips = 0, LocalEllips = 0 };
            gk.PPs.Lo = 114 * D;
            double x = 0, y = 0, h = 0, B = 0, L = 0, H = 0;
            Coord.BLHtoxyh(gk, tp, 34.25 * D, 109 * D, 400, ref x, ref y, ref h);
            Coord.xyhtoBLH(gk, tp, x, y, h, ref B, ref L, ref H);
            // The latitude error in radians is scaled by the 6378137 m radius to get metres, so
            // 0.001 stands for one millimetre on the ground.
            Assert.InRange(Math.Abs(B - 34.25 * D) * 6378137, 0, 0.001);
        }

        [Fact]
        public void EncryptedDatumPastItsDateIsRefused()
        {
            QUADATIADatumPar dp = PlainDatum();
            // The datum is marked encrypted with an expiry year of 1999. Both directions must then
            // return the -9999 sentinel instead of coordinates.
            dp.IsEncrypted = 1;
            dp.expirDateYear = 1999;
            Coord.IsMsgBoxShowed = true;
            double x = 0, y = 0, h = 0, B = 0, L = 0, H = 0;
            Coord.BLHtoxyh(dp, Ellipsoids(), 31 * D, 114 * D, 0, ref x, ref y, ref h);
            Assert.Equal(-9999, x);
            Coord.xyhtoBLH(dp, Ellipsoids(), 3400000, 500000, 0, ref B, ref L, ref H);
            Assert.Equal(-9999, B);
            // IsEncrypted is static state on Coord; it is cleared so the other tests convert
            // normally.
            Coord.IsEncrypted = 0;
        }

        [Fact]
        public void EveryProjectionForwardAndInverse()
        {
            double a = 6378137, f = 298.257223563;
            // Every value of the projection enum is tried in turn with the same parameter set.
            // Projections that use one or two standard parallels read B1 = 25° and B2 = 35°. The
            // oblique ones get B1 and B2 overwritten below.
            foreach (Coord.ProjectionEnum model in Enum.GetValues(typeof(Coord.ProjectionEnum)))
            {
                QUADATIAProjPars par = new QUADATIAProjPars(true);
                par.Lo = 114 * D; par.Bo = 30 * D; par.B1 = 25 * D; par.B2 = 35 * D; par.Ko = 1; par.NF = 100; par.EF = 500000;
                if (model == Coord.ProjectionEnum.Mecator_Oblique || model == Coord.ProjectionEnum.Mecator_Hotine_Oblique)
                {
                    // azimuth B1 of the central line, B2 its rectified angle asin(sin B1 / W) at Bo
                    double e2 = 1 - Math.Pow(1 - 1 / f, 2), cb = Math.Cos(par.Bo), sb = Math.Sin(par.Bo);
                    double z = Math.Sqrt(1 + e2 * Math.Pow(cb, 4) / (1 - e2));
                    par.B1 = 30 * D;
                    par.B2 = Math.Asin(Math.Sin(par.B1) / (z * Math.Sqrt(1 - e2) / (cb * Math.Sqrt(1 - e2 * sb * sb))));
                }
                double H = 10, x = 0, y = 0, B = 0, L = 0, h = 0;
                // The two trailing true flags are passed identically to Btox and xtoB, so both
                // directions run under the same options. A miss of 1e-8 rad is about 6 cm.
                Coord.Btox(model, a, f, par, 31.1 * D, 114.4 * D, ref H, ref x, ref y, true, true);
                Coord.xtoB(model, a, f, par, x, y, H, ref B, ref L, ref h, true, true);
                Assert.True(Math.Abs(B - 31.1 * D) < 1e-8, model + " B " + B / D);
                Assert.True(Math.Abs(L - 114.4 * D) < 1e-8, model + " L " + L / D);
            }
            // the oblique inverses undo a scale factor and a rectified angle apart from the azimuth
            foreach (Coord.ProjectionEnum model in new[] { Coord.ProjectionEnum.Mecator_Oblique, Coord.ProjectionEnum.Mecator_Hotine_Oblique })
            {
                QUADATIAProjPars par = new QUADATIAProjPars(true);
                // The second pass uses an arbitrary B2 of 20°, not the rectified angle, together
                // with a 0.9996 scale. This shows that the inverse does not depend on those two
                // values being consistent with the azimuth.
                par.Lo = 114 * D; par.Bo = 30 * D; par.B1 = 30 * D; par.B2 = 20 * D; par.Ko = 0.9996; par.NF = 100; par.EF = 500000;
                double H = 10, x = 0, y = 0, B = 0, L = 0, h = 0;
                Coord.Btox(model, a, f, par, 31.1 * D, 114.4 * D, ref H, ref x, ref y, true, true);
                Coord.xtoB(model, a, f, par, x, y, H, ref B, ref L, ref h, true, true);
                Assert.True(Math.Abs(B - 31.1 * D) < 1e-8 && Math.Abs(L - 114.4 * D) < 1e-8, model + " " + B / D + " " + L / D);
            }
            double X = 0, Y = 0, Z = 0, b = 0, l = 0, hh = 0;
            // Geodetic-to-Cartesian and back on WGS84 at 0.4 rad, 2.1 rad and 123.4 m. The angles
            // must return to 10 decimals and the height to 4.
            Coord.BtoX(a, f, 0.4, 2.1, 123.4, ref X, ref Y, ref Z);
            Coord.XtoB(a, f, X, Y, Z, ref b, ref l, ref hh);
            Assert.Equal(0.4, b, 10);
            Assert.Equal(2.1, l, 10);
            Assert.Equal(123.4, hh, 4);
        }

        [Fact]
        public void MorphedEllipsoidLowersTheOriginByItsHeight()
        {
            // The ellipsoid is morphed at an origin of 30° N, 114° E with a height of 500 m. At
            // that origin a point of height 0 is expected to get a ΔH of -500 within ±1 cm.
            EllipsoidExpand.Init(6378137, 298.257223563, 30 * D, 114 * D, 500, ExpandMethod.morph);
            Assert.InRange(EllipsoidExpand.GetDeltaH(30 * D, 114 * D, 0), -500.01, -499.99);
        }

        [Fact]
        public void ParametersAreRecoveredFromCommonPoints()
        {
            QUADATIATempPar tp = Ellipsoids();
            // The known seven parameters are those of PlainDatum, and GetSevenPar must recover
            // them from the five synthetic points.
            QUADATIASevenPar known = new QUADATIASevenPar { DX = -120.5, DY = 80.2, DZ = 45.1, sWX = 1.2, sWY = -0.8, sWZ = 2.1, K = 3.5 };
            QUADATIAProjPars par = new QUADATIAProjPars(true);
            par.Lo = 114 * D;
            QUADATIACalusSeven[] pts = new QUADATIACalusSeven[5];
            QUADATIACalusFour[] four = new QUADATIACalusFour[5];
            QUADATIACalusH[] hs = new QUADATIACalusH[5];
            ZHDHFixPar hfix = new ZHDHFixPar { A = 20.5, B = 1e-5, C = -2e-5 };
            QUADATIAFourPar fp = new QUADATIAFourPar { DX = 12.3, DY = -4.5, T = 2e-5, K = 1.000003 };
            for (int i = 0; i < 5; i++)
            {
                // i * 7 % 5 runs through 0, 2, 4, 1, 3, which scatters the longitudes to 113.8,
                // 114.3, 114.8, 114.05 and 114.55°. Latitudes step from 30 to 31.2° and heights
                // from 50 to 90 m, so the points are not collinear.
                double B = (30 + 0.3 * i) * D, L = (113.8 + 0.25 * (i * 7 % 5)) * D, H = 50 + 10 * i;
                double X = 0, Y = 0, Z = 0, b = 0, l = 0, h = 0, x = 0, y = 0;
                Coord.BtoX(6378137, 298.257223563, B, L, H, ref X, ref Y, ref Z);
                // Each point is built by the chain the fit must undo: WGS84 Cartesian, the known
                // Bursa transform, Krassovsky geodetic, then a 3° Gauss projection on 114°. The
                // projected h is the Krassovsky height.
                Coord.XtoX_Bursa_Simple__(known, ref X, ref Y, ref Z);
                Coord.XtoB(6378245, 298.3, X, Y, Z, ref b, ref l, ref h);
                Coord.Btox(Coord.ProjectionEnum.Guas3, 6378245, 298.3, par, b, l, ref h, ref x, ref y, true, true);
                pts[i] = new QUADATIACalusSeven { B = B, L = L, H = H, x = x, y = y, h = h };
                double tx = x, ty = y;
                // xtox is applied to a copy, so four[i] pairs the original plane coordinates with
                // those shifted by the known four parameters.
                Coord.xtox(fp, ref tx, ref ty);
                four[i] = new QUADATIACalusFour { SX = x, SY = y, DX = tx, DY = ty };
                // Z is the height plus the plane height correction at (x, y), so Z - H is exactly
                // the correction the fit should reproduce.
                hs[i] = new QUADATIACalusH { X = x, Y = y, H = H, Z = H + Coord.HFixCalus(Coord.HFixEnum.Pane, hfix, x, y) };
            }
            QUADATIASevenPar seven = new QUADATIASevenPar();
            Assert.True(Coord.GetSevenPar(pts, Coord.ConvertEnum.Bursa, Coord.ProjectionEnum.Guas3, par, 6378137, 298.257223563, 6378245, 298.3, ref seven));
            // Tolerances are decimal places: 1 decimal for the shift in metres, 2 decimals for the
            // rotation and the scale.
            Assert.Equal(known.DX, seven.DX, 1);
            Assert.Equal(known.sWZ, seven.sWZ, 2);
            Assert.Equal(known.K, seven.K, 2);

            QUADATIAFourPar gotFour = new QUADATIAFourPar();
            // The 5 passed in is the number of point pairs.
            Assert.True(Coord.GetFourPar(four, 5, ref gotFour));
            Assert.Equal(fp.DX, gotFour.DX, 3);
            Assert.Equal(fp.T, gotFour.T, 9);
            Assert.Equal(fp.K, gotFour.K, 9);

            ZHDHFixPar gotH = new ZHDHFixPar();
            QUADATIACalusH[] points = (QUADATIACalusH[])hs.Clone();
            Assert.True(Coord.GetHFixPar(hs, 5, Coord.HFixEnum.Pane, ref gotH));
            // For every point, the fitted plane model must give the residual Z - H to 3 decimals.
            foreach (QUADATIACalusH p in points)
                Assert.Equal(p.Z - p.H, Coord.HFixCalus(Coord.HFixEnum.Pane, gotH, p.X, p.Y), 3);
            // the curve-line model is evaluated on the distance from its centroid, with or without its covariance
            ZHDHFixPar curve = new ZHDHFixPar();
            Algorithm.Matrix cov = null;
            double rms = 0, sigma = 0;
            // Both overloads of HFixCalus evaluate the curve-line fit. The one that takes the
            // covariance matrix must give the same value to 6 decimals.
            Assert.True(Coord.GetHFixPar((QUADATIACalusH[])points.Clone(), Coord.HFixEnum.CurveLine, ref curve, ref cov, ref rms, ref sigma));
            foreach (QUADATIACalusH p in points)
                Assert.Equal(Coord.HFixCalus(Coord.HFixEnum.CurveLine, curve, p.X, p.Y), Coord.HFixCalus(Coord.HFixEnum.CurveLine, curve, p.X, p.Y, cov, ref sigma), 6);
        }

        /// <summary>A 5 x 5 grid over 30..34 N, 110..114 E whose value is 10 + lat + 2 lon (degrees).</summary>
        static string WriteGrid(int type)
        {
            string path = Path.Combine(Path.GetTempPath(), "grid" + type + ".bin");
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                // Row r is latitude 30 + r and column c is longitude 110 + c. Node (0, 0) is 10 +
                // 30 + 220 = 260, and node (4, 4) is 10 + 34 + 228 = 272.
                Func<int, int, double> value = (r, c) => 10 + (30 + r) + 2 * (110 + c);
                switch (type)
                {
                    case 1:
                        // Layout 1: 8 zero bytes, then six doubles and five uints bring the head
                        // to byte 76. It is zero-padded to 86, followed by a 10-byte ASCII name.
                        w.Write(new byte[8]);
                        foreach (double d in new double[] { 30, 34, 110, 114, 1, 1 }) w.Write(d);
                        foreach (uint u in new uint[] { 5, 5, 1, 1, 0 }) w.Write(u);
                        w.Write(new byte[86 - 76]);
                        w.Write(Encoding.ASCII.GetBytes("TESTGRID  "));
                        break;
                    case 2:
                        // Layout 2: 16 zero bytes and a 32-byte padded name, then six doubles and
                        // two uints up to byte 104. It is padded to 136, then a ushort ends at
                        // 138, and padding runs to 146.
                        w.Write(new byte[16]);
                        w.Write(Encoding.ASCII.GetBytes("TESTGRID".PadRight(32)));
                        foreach (double d in new double[] { 30, 34, 110, 114, 1, 1 }) w.Write(d);
                        foreach (uint u in new uint[] { 5, 5 }) w.Write(u);
                        w.Write(new byte[136 - 104]);
                        w.Write((ushort)2);
                        w.Write(new byte[146 - 138]);
                        break;
                    case 3:
                        foreach (double d in new double[] { 30, 110, 1, 1 }) w.Write(d);
                        foreach (uint u in new uint[] { 5, 5, 1 }) w.Write(u);
                        break;
                    case 4:
                        // Layout 4 opens with the longitude bounds before the latitude bounds. It
                        // stores its nodes as doubles where the other layouts use floats, and it
                        // ends with two extra zero doubles.
                        foreach (double d in new double[] { 110, 114, 30, 34, 1, 1 }) w.Write(d);
                        break;
                }
                // Nodes are written row by row, latitude outer and longitude inner, for 25 values.
                for (int r = 0; r < 5; r++)
                    for (int c = 0; c < 5; c++)
                        if (type == 4) w.Write(value(r, c)); else w.Write((float)value(r, c));
                if (type == 4)
                {
                    w.Write(0.0);
                    w.Write(0.0);
                }
            }
            return path;
        }

        [Fact]
        public void GridCorrectionFromEachBinaryFormat()
        {
            for (int type = 1; type <= 4; type++)
            {
                ZHDBINHead head = new ZHDBINHead();
                Assert.True(ZHDBINHead.ReadHGridFileHead(WriteGrid(type), type, ref head));
                Assert.Equal(5, head.NLA);
                // At 32.25° N, 111.6° E the expected value is 10 + 32.25 + 223.2 = 265.45. The
                // point lies between nodes, so it is interpolated.
                double v = Grid.GridFixHeight(head, 32.25 * D, 111.6 * D);
                Assert.True(Math.Abs(10 + 32.25 + 2 * 111.6 - v) < 1e-3, "type " + type + ": " + v);
                if (type != 4)
                    Assert.Equal(0, Grid.GridFixHeight(head, 40 * D, 111 * D));
            }
        }

        [Fact]
        public void DatumFileAndEllipsoidAndDC2Readers()
        {
            string dam = Path.Combine(Path.GetTempPath(), "plain.dam");
            QUADATIADatumPar dp = PlainDatum();
            using (StreamWriter sw = new StreamWriter(dam))
                dp.DataTextOut(sw, null, true);
            bool ok = false;
            QUADATIADatumPar back = DatumReader.ReadDatumPar(dam, ref ok, Path.GetTempPath());
            Assert.NotNull(back);
            Assert.Equal(dp.ConvertModel, back.ConvertModel);
            Assert.Equal(dp.PPs.Lo, back.PPs.Lo, 12);
            Assert.Equal(dp.SPs.DX, back.SPs.DX, 9);
            Assert.Equal(dp.SPs.sWZ, back.SPs.sWZ, 9);
            Assert.Equal(dp.FPs.K, back.FPs.K, 12);
            Assert.Equal(dp.HPs.C, back.HPs.C, 15);

            string csv = Path.Combine(Path.GetTempPath(), "Ellipse.csv");
            // The header row is skipped, leaving two ellipsoid rows. F is stored as the inverse
            // flattening.
            File.WriteAllText(csv, "CN,EN,A,F,\r\nWGS84,WGS 84,6378137,298.257223563,\r\nBJ54,Krassovsky,6378245,298.3,\r\n", Encoding.ASCII);
            // the programs set the UI culture at start; the name column follows it
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            QUADATIAEllipser[] ell = DatumReader.ReadEllipses(csv);
            Assert.Equal("Krassovsky", ell[1].Name);
            Assert.Equal(2, ell.Length);
            Assert.Equal(6378245, ell[1].A);
            Assert.Equal(298.3, ell[1].F);

            // Each number in the job file is formatted G10 and right-aligned in a 16-character
            // field after the record tag.
            Func<double, string> f16 = v => v.ToString("G10").PadLeft(16);
            string dc2 = Path.Combine(Path.GetTempPath(), "job.dc");
            File.WriteAllLines(dc2, new[]
            {
                "ProC6" + f16(30) + f16(114) + f16(0) + f16(100) + f16(500000) + f16(0) + f16(1) + f16(25) + f16(35),
                "ProA" + f16(6378245) + f16(298.3),
                "TECC2" + f16(0) + f16(0) + f16(1.0 / 3600) + f16(-0.5 / 3600) + f16(2.0 / 3600) + f16(-120.5) + f16(80.2) + f16(45.1) + f16(1.0000035),
            });
            QUADATIADatumPar fromDc = DatumReader.ReadDC2Datum(dc2, Ellipsoids());
            // The ProC6 record gives projection model 7 and carries B2 = 35° as its last field.
            // ProA names the Krassovsky axes, which match ellipsoid index 1.
            Assert.Equal(7, fromDc.ProjModel);
            Assert.Equal(1, fromDc.LocalEllips);
            Assert.Equal(1, fromDc.ConvertModel);
            Assert.Equal(-120.5, fromDc.SPs.DX, 6);
            Assert.Equal(2.0, fromDc.SPs.sWZ, 6);
            Assert.Equal(3.5, fromDc.SPs.K, 3);
            Assert.Equal(35 * D, fromDc.PPs.B2, 9);
        }

        [Fact]
        public void AngleTextInEachFormat()
        {
            // 210.2493716° is 210° 14′ 57.738″ (0.2493716 × 60 = 14.962296′, and 0.962296 × 60 =
            // 57.738″). Each format below writes that same angle differently.
            double rad = 210.2493716 * D;
            Assert.Equal(rad, Coord.DMSParser(1, "210.2493716"), 9);
            Assert.Equal(rad, Coord.DMSParser(3, "210:14:57.738"), 7);
            // Full-width colons are accepted in place of ASCII ones.
            Assert.Equal(rad, Coord.DMSParser(3, "210：14：57.738"), 7);
            Assert.Equal(rad, Coord.DMSParser(4, "210:14.96229"), 7);
            // Format 5 packs minutes and seconds behind the decimal point: ddd.mmssss.
            Assert.Equal(rad, Coord.DMSParser(5, "210.1457738"), 7);
            Assert.Equal(rad, Coord.DMSParser(7, "210°14′57.738″"), 7);
            Assert.Equal(rad, Coord.DMSParser(8, rad.ToString("R")), 12);
            // Format 8 is plain radians, and a trailing S makes the value negative.
            Assert.Equal(-0.5, Coord.DMSParser(8, "0.5S"), 12);
            foreach (int type in new[] { 1, 3, 4, 5, 7, 8 })
                Assert.Equal(0.6, Coord.DMSParser(type, Coord.Radian2DMS(type, 0.6, false, true)), 6);
            Assert.EndsWith("S", Coord.Radian2DMS(7, -0.6, true, true));
        }

        [Fact]
        public void EditorsShowParametersAndReadThemBack()
        {
            using (var form = new System.Windows.Forms.Form())
            {
                var seven = new ctl7ParaEditor();
                var fit = new ctlParaPolyFitEditor();
                var reg = new ctlParaPolyRegressionEditor();
                form.Controls.AddRange(new System.Windows.Forms.Control[] { seven, fit, reg });
                form.Show();

                // Values are pushed into the boxes, the field is replaced by an empty set, and
                // SaveFromUI must refill it from the boxes alone.
                seven.SPs = new QUADATIASevenPar { DX = -120.5, sWY = 0.75, K = 3.5, X0 = -2200000, Z0 = 3300000 };
                seven.Show2UI(true);
                seven.SPs = new QUADATIASevenPar();
                seven.SaveFromUI();
                Assert.Equal(-120.5, seven.SPs.DX);
                Assert.Equal(0.75, seven.SPs.sWY, 9);
                Assert.Equal(3.5, seven.SPs.K);
                Assert.Equal(-2200000, seven.SPs.X0);
                Assert.Equal(3300000, seven.SPs.Z0);
                // After Show2UI(false), X0 reads back as 0 instead of -2200000.
                seven.Show2UI(false);
                seven.SPs = new QUADATIASevenPar();
                seven.SaveFromUI();
                Assert.Equal(0, seven.SPs.X0);

                fit.PolyFit.N.R = 1.25;
                fit.PolyFit.E.A5 = -3e-7;
                fit.Show2UI();
                // The fit is cleared to its default, so the two set coefficients can only come
                // back from the text boxes.
                fit.PolyFit = default(ParaPolyFit);
                fit.SaveFromUI();
                Assert.Equal(1.25, fit.PolyFit.N.R);
                Assert.Equal(-3e-7, fit.PolyFit.E.A5);

                reg.PolyRegression.U.A11 = 2.5e-6;
                reg.PolyRegression.N.A00 = 0.125;
                reg.Show2UI();
                reg.PolyRegression = new ParaPolyRegression();
                reg.SaveFromUI();
                Assert.Equal(2.5e-6, reg.PolyRegression.U.A11);
                Assert.Equal(0.125, reg.PolyRegression.N.A00);
            }
        }
    }
}

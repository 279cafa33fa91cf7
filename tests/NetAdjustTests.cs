/*
 * Builds a four-station network with six baselines carrying errors of a few millimetres, runs
 * free, WGS84-constrained, local-constrained and two-dimensional adjustments through
 * NetAdjustMain, and checks the adjusted positions against the known truth. It also checks the
 * written datum files, the control point files in each format and the saved adjustment data. Truth
 * is given in degrees and turned into radians by D; Local projects it through the test datum to
 * give local control values. Each test works in its own temporary folder, emptied first by Dir.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Algorithm;
using NetAdjust;
using Position;
using QUADATIA.CoordLib;
using Xunit;

namespace Tests
{
    public class NetAdjustTests
    {
        const double D = Math.PI / 180;
        static readonly string[] Names = { "A", "B", "C", "D" };
        /// <summary>
        /// Latitude and longitude in radians, heights in metres.
        /// </summary>
        static readonly GeoPosition[] Truth =
        {
            new GeoPosition(31.00 * D, 114.00 * D, 50), new GeoPosition(31.02 * D, 114.03 * D, 60),
            new GeoPosition(30.98 * D, 114.04 * D, 55), new GeoPosition(31.03 * D, 113.98 * D, 70),
        };

        static SpatialPosition Xyz(int i) => Truth[i].ConvertToSpatialPosition();

        static QUADATIADatumPar Datum()
        {
            QUADATIADatumPar dp = new QUADATIADatumPar { SouceEllips = 0, LocalEllips = 1, ProjModel = 0, ConvertModel = 1 };
            dp.PPs.Lo = 114 * D;
            // Fixed datum values; the local-constrained test solves a datum from local control and
            // checks it reproduces the local coordinates.
            dp.SPs.DX = -120.5; dp.SPs.DY = 80.2; dp.SPs.DZ = 45.1; dp.SPs.sWZ = 1.5; dp.SPs.K = 2;
            return dp;
        }

        /// <summary>The four stations, approximate but for A, and six baselines with errors of a few mm.</summary>
        static NetAdjustMain Network(string projectDir)
        {
            NetAdjustMain main = new NetAdjustMain();
            // The ellipsoids are given by semi-major axis in metres and inverse flattening.
            main.myTempPar.pEllipser = new[]
            {
                new QUADATIAEllipser { Name = "WGS84", A = 6378137, F = 298.257223563 },
                new QUADATIAEllipser { Name = "Krassovsky", A = 6378245, F = 298.3 },
            };
            main.myDatumPar = Datum();
            // The path ends with a separator; the .dam and Adjust.bin files are then looked for
            // directly in projectDir.
            main.SetProjectPath(projectDir + Path.DirectorySeparatorChar);
            for (int i = 0; i < 4; i++)
            {
                SpatialPosition p = Xyz(i);
                // A stays at its true position; B, C and D start 0.8, −0.5 and 0.3 m off, about
                // 0.99 m in all.
                if (i > 0) { p.x += 0.8; p.y -= 0.5; p.z += 0.3; }
                Assert.True(main.AddOneAjustPoint(Names[i], p, new PlanePosition()));
            }
            // One error per baseline in the order AB, AC, AD, BC, BD, CD: it is added to dx,
            // subtracted from dy, and dz takes the list reversed; e.g. AB gets +3, −3 and −1 mm.
            double[] err = { 0.003, -0.002, 0.001, -0.003, 0.002, -0.001 };
            int k = 0;
            for (int i = 0; i < 4; i++)
                for (int j = i + 1; j < 4; j++, k++)
                {
                    Matrix cov = new Matrix(3, 3);
                    // A variance of 1e-6 m² is a standard deviation of 1 mm on each axis.
                    cov[0, 0] = cov[1, 1] = cov[2, 2] = 1e-6;
                    SpatialPosition a = Xyz(i), b = Xyz(j);
                    Assert.True(main.AddOne3DLine(Names[i] + Names[j], Names[i], Names[j], b.x - a.x + err[k], b.y - a.y - err[k], b.z - a.z + err[5 - k], cov));
                }
            // A baseline from a point to itself must be refused.
            Assert.False(main.AddOne3DLine("AA", "A", "A", 0, 0, 0, new Matrix(3, 3)));
            return main;
        }

        static string Dir(string name)
        {
            // The folder is fixed per test name and removed if present, so files from an earlier
            // run cannot satisfy the file checks.
            string dir = Path.Combine(Path.GetTempPath(), "netadjust-" + name);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            return dir;
        }

        static void Near(GeoPosition truth, SpatialPosition got, double tol)
        {
            // Compared as the XYZ distance in metres.
            Assert.InRange(SpatialPosition.Distance(truth.ConvertToSpatialPosition(), got), 0, tol);
        }

        /// <summary>The local grid coordinates of a station through the datum.</summary>
        static PlanePosition Local(QUADATIADatumPar dp, NetAdjustMain main, int i)
        {
            double x = 0, y = 0, h = 0;
            // Truth b, l, h go through the datum to local x, y, h, returned by ref.
            Coord.BLHtoxyh(dp, main.myTempPar, Truth[i].b, Truth[i].l, Truth[i].h, ref x, ref y, ref h);
            return new PlanePosition(x, y, h);
        }

        static ControlPoint LocalControl(string name, PlanePosition pos, int type)
        {
            ControlPoint cp = new ControlPoint(name, new SpatialPosition(), pos) { IsWGS84Controled = false, IsLocalControled = true, LocalCPType = type };
            // The third flag is set only for type 0, so type 1 points control just the first two
            // items.
            cp.LocalControlItems = new[] { true, true, type == 0 };
            return cp;
        }

        [Fact]
        public void FreeNetworkAdjustment()
        {
            NetAdjustMain main = Network(Dir("free"));
            List<string> messages = new List<string>();
            main.AdjustInfoMsg += (s, e) => messages.Add(e.ProcessStr);
            // No control points: a free adjustment of the network.
            main.BeginOneNetAdjust(AdjustType.FreeAjust);
            AdjustBaseResult r = main.AdjustResultMa.AdjustResultFree;
            Assert.NotNull(r);
            Assert.Equal(4, r.UsedPoints.Count);
            for (int i = 0; i < 4; i++)
                Near(Truth[i], r.UsedPoints.Single(p => p.PName == Names[i]).WGS84PosAjusted, 0.01);
            Adjust3DLine ab = r.Used3dLines.Single(l => l.LineName == "AB");
            // The adjustment must change AB's dx by 0.1 mm to 1 cm, absorbing part of the injected
            // 3 mm.
            Assert.InRange(Math.Abs(ab.DX_Adjusted - ab.DX), 0.0001, 0.01);
            Assert.True(ab.IsTauEigible);
            Assert.True(ab.taulimit > 0.015);
            // Adjusted and observed lengths agree to one decimal place.
            Assert.Equal(ab.LineLength, ab.AdjustedLineLength, 1);
            Assert.True(r.X2CheckLimit[1] > r.X2CheckLimit[0]);
            // Message text is matched against the library's own resource strings, so the check
            // holds whatever language they resolve to.
            Assert.Contains(messages, m => m.Contains(NetAdjustResources("strX2check")));
            Assert.Contains(messages, m => m.Contains(NetAdjustResources("strTaucheck")));
        }

        static string NetAdjustResources(string key)
        {
            return new System.Resources.ResourceManager("NetAdjust.Properties.Resources", typeof(NetAdjustMain).Assembly).GetString(key);
        }

        [Fact]
        public void WGS84ConstrainedAdjustment()
        {
            NetAdjustMain main = Network(Dir("wgs84"));
            // B and C are fixed at their true XYZ; with only WGS84 control the automatic run makes
            // no 2D result.
            main.ControlPoints.Add(new ControlPoint("B", Xyz(1), new PlanePosition()));
            main.ControlPoints.Add(new ControlPoint("C", Xyz(2), new PlanePosition()));
            main.BeginAutoAdjust();
            AdjustBaseResult r = main.AdjustResultMa.AdjustResult84Cont;
            Assert.NotNull(r);
            for (int i = 0; i < 4; i++)
                Near(Truth[i], r.UsedPoints.Single(p => p.PName == Names[i]).WGS84PosAjusted, 0.01);
            Assert.Null(main.AdjustResultMa.AdjustResult2D);
        }

        // An adjusted baseline is the difference of its adjusted points (the observed vector less its residual)
        [Fact]
        public void AdjustedVectorIsTheDifferenceOfItsAdjustedPoints()
        {
            NetAdjustMain main = Network(Dir("vector"));
            main.ControlPoints.Add(new ControlPoint("B", Xyz(1), new PlanePosition()));
            main.BeginAutoAdjust();
            AdjustBaseResult r = main.AdjustResultMa.AdjustResult84Cont;
            foreach (Adjust3DLine l in r.Used3dLines)
            {
                // Each baseline runs from stPoint to endPoint; its adjusted vector must equal end
                // minus start to 0.1 mm.
                SpatialPosition a = r.UsedPoints.Single(p => p.PName == l.stPoint).WGS84PosAjusted, b = r.UsedPoints.Single(p => p.PName == l.endPoint).WGS84PosAjusted;
                Assert.Equal(b.x - a.x, l.DX_Adjusted, 4);
                Assert.Equal(b.y - a.y, l.DY_Adjusted, 4);
                Assert.Equal(b.z - a.z, l.DZ_Adjusted, 4);
            }
        }

        [Fact]
        public void LocalConstrainedAdjustmentAndItsDatum()
        {
            string dir = Dir("local");
            NetAdjustMain main = Network(dir);
            QUADATIADatumPar dp = Datum();
            main.ControlPoints.Add(LocalControl("C", Local(dp, main, 2), 0));
            // The free adjustment runs first, then the local-constrained one on the same network.
            main.BeginOneNetAdjust(AdjustType.FreeAjust);
            main.BeginOneNetAdjust(AdjustType.LocalConstrantAdjust);
            AdjustLocalConstrantResult r = main.AdjustResultMa.AdjustResultLocalCont;
            Assert.NotNull(r);
            for (int i = 0; i < 4; i++)
                Near(Truth[i], r.UsedPoints.Single(p => p.PName == Names[i]).WGS84PosAjusted, 0.02);

            // solving the seven parameters from local control on every station
            main.ControlPoints.Clear();
            for (int i = 0; i < 4; i++)
                main.ControlPoints.Add(LocalControl(Names[i], Local(dp, main, i), 0));
            main.AjustConfig.isCalcuedSevenParm = true;
            main.BeginOneNetAdjust(AdjustType.LocalConstrantAdjust);
            r = main.AdjustResultMa.AdjustResultLocalCont;
            Assert.NotNull(r);
            Assert.True(r.isCalcuedSevenParm);
            Assert.True(File.Exists(Path.Combine(dir, "Adjust3D.dam")));
            bool ok = false;
            QUADATIADatumPar written = QUADATIA.CoordSetCE.DatumReader.ReadDatumPar(Path.Combine(dir, "Adjust3D.dam"), ref ok, dir);
            Assert.Equal(1, written.ConvertModel);
            // the solved datum takes a station to its local coordinates again
            PlanePosition c = Local(dp, main, 2), got = Local(r.newDatumPar, main, 2);
            Assert.InRange(Math.Abs(c.n - got.n) + Math.Abs(c.e - got.e), 0, 0.05);
        }

        [Fact]
        public void TwoDimensionalAdjustmentAndItsDatum()
        {
            string dir = Dir("2d");
            NetAdjustMain main = Network(dir);
            QUADATIADatumPar dp = Datum();
            for (int i = 0; i < 3; i++)
                main.ControlPoints.Add(LocalControl(Names[i], Local(dp, main, i), 1));
            main.AjustConfig.HeightFitMod = (int)Coord.HFixEnum.Constant;
            main.BeginAutoAdjust();
            Adjust2DResult r = main.AdjustResultMa.AdjustResult2D;
            Assert.NotNull(r);
            // All six baselines take part in the 2D adjustment, each with a positive tau limit.
            Assert.Equal(6, r.Ajust2DLines.Count);
            Assert.True(r.Ajust2DLines.All(l => l.taulimit > 0));
            PlanePosition d = Local(dp, main, 3);
            AdjustPoint pd = r.UsedPoints.Single(p => p.PName == "D");
            Assert.InRange(Math.Abs(pd.LocalPosAjusted.n - d.n) + Math.Abs(pd.LocalPosAjusted.e - d.e), 0, 0.05);
            Assert.True(File.Exists(Path.Combine(dir, "Adjust2D.dam")));
            Assert.Equal(1, r.newDatumPar.PaneModel);
        }

        [Fact]
        public void ControlPointFilesInEachType()
        {
            NetAdjustMain main = new NetAdjustMain();
            // Only selected points are written, so each file reads back as W1 and L1 without
            // NotSelected.
            ControlPoint wgs = new ControlPoint("W1", Xyz(0), new PlanePosition()) { IsSelected = true, WgsCoordType = 1 };
            ControlPoint local = LocalControl("L1", new PlanePosition(3445566.123, 512345.678, 45.5), 0);
            local.IsSelected = true;
            main.ControlPoints.Add(wgs);
            main.ControlPoints.Add(local);
            main.ControlPoints.Add(new ControlPoint("NotSelected", Xyz(1), new PlanePosition()));
            string dir = Dir("cp");
            Directory.CreateDirectory(dir);
            // Type 0 writes .cp and types 1–3 .csv; WGS84 latitude is checked for types 0 and 1 to
            // 8 decimals of a radian, local n and e for types 0, 2 and 3.
            for (int type = 0; type <= 3; type++)
            {
                string path = Path.Combine(dir, "points" + type + (type == 0 ? ".cp" : ".csv"));
                Assert.True(main.OutputCPFile(type, path, 1.0));
                NetAdjustMain back = new NetAdjustMain();
                Assert.True(back.LoadCPFile(type, path));
                Assert.Equal(2, back.ControlPoints.Count);
                ControlPoint w = back.ControlPoints.Single(p => p.PointName == "W1");
                ControlPoint l = back.ControlPoints.Single(p => p.PointName == "L1");
                if (type == 0 || type == 1)
                    Assert.Equal(Truth[0].b, w.WGS84GeoPos.b, 8);
                if (type == 0 || type >= 2)
                {
                    Assert.Equal(3445566.123, l.LocalPos.n, 3);
                    Assert.Equal(512345.678, l.LocalPos.e, 3);
                }
            }
            string txt = Path.Combine(dir, "short.csv");
            // Rows with too few fields or an empty name are skipped, leaving P1 and P3; P3's east
            // comes from its third field, 210.
            File.WriteAllLines(txt, new[] { "P1,100,200,30,x", "P2,100,200", ",100,200,30,x", "P3,110,210,31,y" });
            NetAdjustMain read = new NetAdjustMain();
            Assert.True(read.LoadCPFile(2, txt));
            Assert.Equal(new[] { "P1", "P3" }, read.ControlPoints.Select(p => p.PointName).ToArray());
            Assert.Equal(210, read.ControlPoints[1].LocalPos.e);
        }

        [Fact]
        public void AdjustDataIsSavedAndReadBack()
        {
            string dir = Dir("save");
            NetAdjustMain main = Network(dir);
            main.ControlPoints.Add(new ControlPoint("B", Xyz(1), new PlanePosition()));
            main.BeginOneNetAdjust(AdjustType.FreeAjust);
            main.SaveAdjustData();
            NetAdjustMain back = new NetAdjustMain();
            // The data is saved as Adjust.bin in the project folder; points, baselines, the
            // control point and an adjusted free result come back equal.
            Assert.True(back.GetSavedAdjustData(Path.Combine(dir, "Adjust.bin")));
            Assert.Equal(4, back.Points.Count);
            Assert.Equal(6, back.Lines.Count);
            Assert.Equal("B", back.ControlPoints.Single().PointName);
            Assert.Equal(main.AdjustResultMa.AdjustResultFree.UsedPoints[2].WGS84PosAjusted.y, back.AdjustResultMa.AdjustResultFree.UsedPoints[2].WGS84PosAjusted.y);
        }
    }
}

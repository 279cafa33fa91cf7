using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MELROTOR;
using NetAdjust;
using PostProcess;
using Position;
using Xunit;

// Three stations 1 km apart (tests/data/melrotor), their three lines solved; the project's datum a Gauss projection
// on the 114° meridian.
public class MelrotorAdjustTests : MelrotorFixture
{
    readonly PostProjectDoc doc;

    public MelrotorAdjustTests()
    {
        doc = Project("A");
        doc.ProInfo.myDatumPar.PPs.Lo = 114 * Math.PI / 180;
    }

    void Solved()
    {
        doc.LoadObsFile(new[] { "site1.20o", "site2.20o", "site3.20o", "brdc0010.20n" }.Select(f => Path.Combine(Data, f)).ToArray());
        doc.BaselineList.ForEach(l => ((StaticLine)l).SloveStaticLineEx());
        frmWorkSpace.Instance.UPdateAll();
    }

    static SpatialPosition Truth(string name)
    {
        double[] t = File.ReadAllLines(Path.Combine(Data, "positions.txt")).Single(l => l.StartsWith(name)).Split(' ').Skip(1)
            .Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        return new SpatialPosition(t[0], t[1], t[2]);
    }

    static AdjustPoint Used(AdjustBaseResult r, string name)
    {
        return r.UsedPoints.Single(p => p.PName == name);
    }

    // The free adjustment from the adjustment menu: its messages reach the message bar, the adjusted network keeps the
    // true shape and each station has its error ellipse. Then SIT1 turned into a control point, saved to a .cp file,
    // cleared and loaded again: the WGS84-constrained adjustment holds it and puts SIT3 at its true place.
    [Fact]
    public void FreeAndWgs84ConstrainedAdjustmentsFromTheMenu()
    {
        Solved();
        int before = frmMessageBar.Instance.Controls.Find("dataGridView2", true).Cast<DataGridView>().Single().Rows.Count;
        Call(frmMain.Instance, "Adjust", (AdjustType?)AdjustType.FreeAjust);
        AdjustBaseResult free = Document.AjustMain.AdjustResultMa.AdjustResultFree;
        Assert.NotNull(free);
        Assert.Equal(3, free.UsedPoints.Count);
        SpatialPosition a = Used(free, "SIT1").WGS84PosAjusted, c = Used(free, "SIT3").WGS84PosAjusted;
        Assert.InRange(Math.Abs(SpatialPosition.Distance(a, c) - SpatialPosition.Distance(Truth("SIT1"), Truth("SIT3"))), 0, 0.02);
        Assert.InRange(Used(free, "SIT2").Dxyh[0, 0], double.Epsilon, 1e-3);
        Pump();
        Assert.True(frmMessageBar.Instance.Controls.Find("dataGridView2", true).Cast<DataGridView>().Single().Rows.Count > before);

        doc.StationList.ForEach(s => s.IsSelected = s.StationName == "SIT1");
        Call(frmWorkSpace.Instance, "cMenuItemConvertToControl_Click", null, EventArgs.Empty);
        ControlPoint cp = Assert.Single(Document.AjustMain.ControlPoints);
        cp.IsSelected = true;
        string file = Path.Combine(dir, "sit1.cp");
        Assert.True(Document.AjustMain.OutputCPFile(0, file, 1));
        Document.AjustMain.ControlPoints.Clear();
        Assert.True(Document.AjustMain.LoadCPFile(0, file));
        Assert.InRange(SpatialPosition.Distance(Assert.Single(Document.AjustMain.ControlPoints).WGS84SpaPos, Truth("SIT1")), 0, 1e-3);

        Call(frmMain.Instance, "Adjust", (AdjustType?)AdjustType.WGS84ConstrantAdjust);
        AdjustBaseResult held = Document.AjustMain.AdjustResultMa.AdjustResult84Cont;
        Assert.NotNull(held);
        Assert.InRange(SpatialPosition.Distance(Used(held, "SIT3").WGS84PosAjusted, Truth("SIT3")), 0, 0.03);
    }

    // Local plane coordinates of SIT1 and SIT2 loaded from an N,E,U csv file: the automatic adjustment runs the 2D one,
    // which gives SIT3 its plane coordinates in the project's projection.
    [Fact]
    public void TwoDimensionalAdjustmentWithLocalControl()
    {
        Solved();
        Func<string, PlanePosition> plane = n => doc.ToPlane(Truth(n).ConvertToGeoPosition());
        File.WriteAllLines(Path.Combine(dir, "local.csv"), new[] { "SIT1", "SIT2" }.Select(n =>
            string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1:F3},{2:F3},{3:F3},", n, plane(n).n, plane(n).e, plane(n).u)));
        Assert.True(Document.AjustMain.LoadCPFile(2, Path.Combine(dir, "local.csv")));
        Call(frmMain.Instance, "Adjust", (AdjustType?)null);
        AdjustBaseResult twoD = Document.AjustMain.AdjustResultMa.AdjustResult2D;
        Assert.NotNull(twoD);
        PlanePosition sit3 = Used(twoD, "SIT3").LocalPosAjusted, truth = plane("SIT3");
        Assert.InRange(Math.Abs(sit3.n - truth.n) + Math.Abs(sit3.e - truth.e), 0, 0.03);
    }

    // Stations turned into control points, saved to csv (WGS84 B,L,H) and loaded back; turning a station whose name is
    // a control point's again asks, and No keeps the old point.
    [Fact]
    public void ControlPointsSavedAndLoadedAndADuplicateNameRefused()
    {
        Solved();
        doc.StationList.ForEach(s => s.IsSelected = s.StationName != "SIT3");
        Call(frmWorkSpace.Instance, "cMenuItemConvertToControl_Click", null, EventArgs.Empty);
        Assert.Equal(new[] { "SIT1", "SIT2" }, Document.AjustMain.ControlPoints.Select(p => p.PointName));
        Document.AjustMain.ControlPoints.ForEach(p => p.IsSelected = true);
        string csv = Path.Combine(dir, "cp.csv");
        Assert.True(Document.AjustMain.OutputCPFile(1, csv, 1));
        Document.AjustMain.ControlPoints.Clear();
        Assert.True(Document.AjustMain.LoadCPFile(1, csv));
        frmWorkSpace.Instance.UPdateControlPoint();
        Assert.InRange(SpatialPosition.Distance(Document.AjustMain.ControlPoints[1].WGS84SpaPos, Truth("SIT2")), 0, 0.01);

        ControlPoint kept = Document.AjustMain.ControlPoints[0];
        doc.StationList.ForEach(s => s.IsSelected = s.StationName == "SIT1");
        Handling(f => f.Controls.OfType<Button>().Where(b => b.Text == "No").ToList().ForEach(b => b.PerformClick()),
            () => Call(frmWorkSpace.Instance, "cMenuItemConvertToControl_Click", null, EventArgs.Empty));
        Assert.Same(kept, Document.AjustMain.ControlPoints[0]);
        Assert.Equal(2, Document.AjustMain.ControlPoints.Count);
    }

    // Four stations met two at a time in four sessions: no triangle, one four-line asynchronous loop, found once the
    // loop-size dialog (project menu) allows four lines.
    [Fact]
    public void TheLoopSizeSettingChangesTheAsynchronousLoopsFound()
    {
        string[] names = { "A001", "B001", "C001", "D001" };
        List<string> files = new List<string>();
        for (int k = 0; k < 4; k++)
            for (int j = 0; j < 2; j++)
                files.Add(MelrotorProjectTests.Rinex2(dir, names[(k + j) % 4].ToLower() + k + ".20o", names[(k + j) % 4], 6378137.0 - 100 * ((k + j) % 4), 200 * k));
        doc.LoadObsFile(files.ToArray());
        Assert.Equal(4, doc.BaselineList.Count);
        Assert.Empty(doc.AsynchLoopList);

        Handling(f =>
        {
            if (!(f is frmloopLins))
                return;
            f.Controls.Find("textBox1", true)[0].Text = "3";
            f.Controls.Find("textBox2", true)[0].Text = "4";
            ((Button)f.Controls.Find("button1", true)[0]).PerformClick();
        }, () => Call(frmMain.Instance, "LoopLines_Click", null, EventArgs.Empty));
        Assert.Equal(new[] { 3, 4 }, doc.ProInfo.LoopLineNum);
        Loop loop = Assert.Single(doc.AsynchLoopList);
        Assert.Equal("A001-B001-C001-D001", loop.LoopName);
        Assert.Equal(4, Assert.Single(loop.CelList).ThreeBSNames.Count);
        Assert.Empty(doc.SynchLoopList);
    }
}

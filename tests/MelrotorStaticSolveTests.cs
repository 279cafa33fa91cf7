using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MELROTOR;
using PostProcess;
using Position;
using Xunit;

public class MelrotorStaticSolveTests : MelrotorFixture
{
    // A project of the given files; messages collects what the project posts.
    PostProjectDoc Project(List<ProcessInfoEventArgs> messages, params string[] files)
    {
        PostProjectDoc doc = Project("B");
        doc.ProInfoMsg += (s, e) => messages.Add(e);
        doc.LoadObsFile(files);
        frmWorkSpace.Instance.UPdateAll();
        return doc;
    }

    static SpatialPosition Truth(int line)
    {
        double[] t = File.ReadAllLines(Path.Combine(Data, "positions.txt"))[line].Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Skip(1)
            .Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        return new SpatialPosition(t[0], t[1], t[2]);
    }

    // Two stations 1 km apart, 10 minutes of L1/L2 with integer ambiguities: the full solver fixes them and gives the
    // true vector within centimetres, with its ellipse covariance; the baseline grid shows the fixed result and the residual plot its residuals.
    [Fact]
    public void FullSolverFixesTheKnownVectorAndTheGridShowsIt()
    {
        PostProjectDoc doc = Project(new List<ProcessInfoEventArgs>(), new[] { "site1.20o", "site2.20o", "brdc0010.20n" }.Select(f => Path.Combine(Data, f)).ToArray());
        StaticLine line = (StaticLine)doc.BaselineList.Single();
        line.SloveStaticLineEx();

        StaticResultManage rm = line.SolveResultManage;
        StaticSloveFixedResult fixedResult = Assert.IsType<StaticSloveFixedResult>(rm.GetLastResult());
        SpatialPosition a = Truth(0), b = Truth(1);
        Assert.True(rm.IsHaveSolved && rm.IsSolveCorrect && rm.IsEligible);
        Assert.InRange(fixedResult.Ratio, line.SolveConfig.MinRatio, double.MaxValue);
        Assert.InRange(Math.Abs(fixedResult.DX - (b.x - a.x)) + Math.Abs(fixedResult.DY - (b.y - a.y)) + Math.Abs(fixedResult.DZ - (b.z - a.z)), 0, 0.03);
        Assert.InRange(fixedResult.DxyH[0, 0], 1e-10, 1e-3);
        Assert.Equal(new[] { StaticSloveBaseResult.SolveType.Tri, StaticSloveBaseResult.SolveType.Float, StaticSloveBaseResult.SolveType.Fixed },
            rm.StaticResultList.Select(r => r.SolveMode).ToArray());
        Assert.Equal(7, fixedResult.Residuals.Count);

        frmWorkSpace.Instance.UPdateOneBaseline(line.LineName, line);
        DataGridViewRow row = frmWorkSpace.Instance.dataGridView3.Rows.Cast<DataGridViewRow>().Single();
        Assert.Equal(Math.Round(fixedResult.DX, 4), row.Cells[10].Value);
        Assert.Equal(Math.Round(fixedResult.Ratio, 1), row.Cells[8].Value);
        using (ctlBSResidualPloter plot = new ctlBSResidualPloter { Bs = line, Size = new System.Drawing.Size(300, 120) })
        using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(300, 120))
        {
            plot.DrawToBitmap(bmp, new System.Drawing.Rectangle(0, 0, 300, 120));
            Assert.Contains(Enumerable.Range(0, 300 * 120).Select(i => bmp.GetPixel(i % 300, i / 300)), c => c.R > 200 && c.G < 50 && c.B < 50);
        }
    }

    // The two files given antenna heights (1.2 m and 1.5 m; the signals stay those of their marks) after a first solve:
    // the next solve takes each height off along its mark's ellipsoidal normal, so the vector between the marks moves by
    // exactly the difference of the two heights' vectors, and the height difference by 0.3 m.
    [Fact]
    public void TheNextSolveGivesTheVectorBetweenTheMarksOfFilesWithAntennaHeights()
    {
        PostProjectDoc doc = Project(new List<ProcessInfoEventArgs>(), new[] { "site1.20o", "site2.20o", "brdc0010.20n" }.Select(f => Path.Combine(Data, f)).ToArray());
        StaticLine line = (StaticLine)doc.BaselineList.Single();
        line.SloveStaticLineEx();
        StaticSloveBaseResult zero = line.SolveResultManage.GetLastResult();
        line.RefObsfile.OFileHeader.trueAntiHeight = 1.2;
        line.MovObsfile.OFileHeader.trueAntiHeight = 1.5;
        line.SloveStaticLineEx();

        StaticSloveFixedResult r = Assert.IsType<StaticSloveFixedResult>(line.SolveResultManage.GetLastResult());
        Func<SpatialPosition, double, double[]> up = (p, h) =>
        {
            GeoPosition g = p.ConvertToGeoPosition();
            g.h += h;
            SpatialPosition q = g.ConvertToSpatialPosition();
            return new[] { q.x - p.x, q.y - p.y, q.z - p.z };
        };
        double[] a = up(line.RefObsfile.ObsStation.WGSSpatialPosition, 1.2), b = up(line.MovObsfile.ObsStation.WGSSpatialPosition, 1.5);
        Assert.InRange(Math.Abs(r.DX - zero.DX - a[0] + b[0]) + Math.Abs(r.DY - zero.DY - a[1] + b[1]) + Math.Abs(r.DZ - zero.DZ - a[2] + b[2]), 0, 2e-4);
        Assert.Equal(zero.LineH - 0.3, r.LineH, 3);
    }

    // The second station's file cut to its first 2 epochs: the line is not solved and says so in the message bar,
    // under the line's name.
    [Fact]
    public void ALineWithTooFewCommonEpochsIsNotSolvedWithItsMessage()
    {
        string[] lines = File.ReadAllLines(Path.Combine(Data, "site2.20o"));
        int head = Array.FindIndex(lines, l => l.Contains("END OF HEADER")) + 1;
        File.WriteAllLines(Path.Combine(dir, "site2.20o"), lines.Take(head + 2 * 17));
        List<ProcessInfoEventArgs> messages = new List<ProcessInfoEventArgs>();
        PostProjectDoc doc = Project(messages, Path.Combine(Data, "site1.20o"), Path.Combine(dir, "site2.20o"), Path.Combine(Data, "brdc0010.20n"));
        StaticLine line = (StaticLine)doc.BaselineList.Single();
        line.SloveStaticLineEx();

        Assert.False(line.SolveResultManage.IsHaveSolved);
        Assert.Empty(line.SolveResultManage.StaticResultList);
        ProcessInfoEventArgs msg = messages.Single(m => m.SourceType == ProInfoSourceType.QCGridViewTxt);
        Assert.Equal(line.LineName, msg.Source);
        Assert.Contains("too few common epochs", msg.ProcessStr);
    }

    // Without a licence or trial the solve button runs the restricted solver (float only). An empty Hi.bin at
    // %systemdrive%\Windows begins a trial: the button writes the trial's end into it and the full solver fixes the line.
    [Fact]
    public void WithoutLicenceOrTrialTheRestrictedSolverRunsAndWithinATrialTheFullOne()
    {
        string drive = Path.Combine(dir, "drive"), hiBin = drive + @"\Windows\Hi.bin";
        Environment.SetEnvironmentVariable("systemdrive", drive);
        try
        {
            PostProjectDoc doc = Project(new List<ProcessInfoEventArgs>(), new[] { "site1.20o", "site2.20o", "brdc0010.20n" }.Select(f => Path.Combine(Data, f)).ToArray());
            StaticLine line = (StaticLine)doc.BaselineList.Single();
            line.IsSelected = true;
            frmWorkSpace.Instance.btSolveBaseline_Click(null, EventArgs.Empty);
            Pump();
            Assert.False(Document.IsProbation);
            Assert.False(line.SolveResultManage.IsEligible);
            Assert.IsType<StaticSloveFloatResult>(line.SolveResultManage.GetLastResult());

            Directory.CreateDirectory(Path.Combine(drive, "Windows"));
            File.Create(hiBin).Close();
            line.IsSelected = true;
            frmWorkSpace.Instance.btSolveBaseline_Click(null, EventArgs.Empty);
            Pump();
            Assert.True(Document.IsProbation);
            Assert.Equal(43, new FileInfo(hiBin).Length);
            Assert.IsType<StaticSloveFixedResult>(line.SolveResultManage.GetLastResult());
        }
        finally
        {
            Environment.SetEnvironmentVariable("systemdrive", null);
            Document.IsProbation = false;
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MELROTOR;
using PostProcess;
using Xunit;

// Baseline reports from the workspace's report button, in the format the report options set: the static line of
// site1/site2 and the kinematic line of ROVE against BASE (with its RSP stops), solved as MelrotorStaticSolveTests
// and MelrotorKinematicTests do. The Word report is the Word stand-in's RTF, whose numbers stand as written.
public class BaselineReportTests : MelrotorFixture
{
    public override void Dispose()
    {
        frmBaselineReportOptions.Instance.config = new BaselineReportConfig();
        base.Dispose();
    }

    // The report button for the selected line in the given format; the text of what it wrote: the text file, the
    // HTML frameset's main page (after checking the frames and the menu land beside it) or the Word file.
    static string Report(string path, string format)
    {
        frmBaselineReportOptions.Instance.config.format = format;
        frmWorkSpace.Instance.btReport_Click(null, EventArgs.Empty);
        if (format == "txt")
            return File.ReadAllText(path + ".txt");
        if (format == "word")
            return File.ReadAllText(path + ".doc");
        string name = Path.GetFileName(path);
        string frames = File.ReadAllText(path + ".htm");
        Assert.Contains("<frame src=\"" + name + "_menu.htm\"", frames);
        Assert.Contains("<frame src=\"" + name + "_main.htm\"", frames);
        Assert.Contains("href=\"" + name + "_main.htm#reptitle1\"", File.ReadAllText(path + "_menu.htm"));
        return File.ReadAllText(path + "_main.htm");
    }

    [Fact]
    public void TheStaticReportInTextHtmlAndWordHoldsTheSolve()
    {
        PostProjectDoc doc = Project("R", "site1.20o", "site2.20o", "brdc0010.20n");
        StaticLine line = (StaticLine)doc.BaselineList.Single();
        line.SloveStaticLineEx();
        line.IsSelected = true;
        // Each solution's vector (m), standard deviations and residual RMS (mm); each ambiguity and its residual RMS.
        List<string> solve = new List<string>();
        foreach (StaticSloveBaseResult r in line.SolveResultManage.StaticResultList)
            solve.AddRange(new[] { r.DX.ToString("f4"), r.DY.ToString("f4"), r.DZ.ToString("f4"), (Math.Sqrt(r.DXYZ[0, 0]) * 1000).ToString("f1"),
                (Math.Sqrt(r.DXYZ[1, 1]) * 1000).ToString("f1"), (Math.Sqrt(r.DXYZ[2, 2]) * 1000).ToString("f1"), (r.Rms * 1000).ToString("f1") });
        StaticSloveFloatResult floating = line.SolveResultManage.StaticResultList.OfType<StaticSloveFloatResult>().Single();
        StaticSloveFixedResult fixedResult = (StaticSloveFixedResult)line.SolveResultManage.GetLastResult();
        solve.AddRange(floating.AmFloatList.Select(a => a.NCombinCalued.ToString("f4")));
        solve.AddRange(fixedResult.AmFixedList.Select(a => a.NCombinCalued.ToString()));
        solve.AddRange(fixedResult.AmFixedList.Select(a => a.CombinRms.ToString("f4")));

        string path = doc.ProInfo.ReportStaticDirect + line.LineName;
        foreach (string format in new[] { "txt", "html", "word" })
        {
            string report = Report(path, format);
            Assert.All(solve, s => Assert.Contains(s, report));
        }
        Assert.StartsWith(@"{\rtf1", File.ReadAllText(path + ".doc"));
        Assert.Contains(" " + fixedResult.DX.ToString("f4") + @"\cell", File.ReadAllText(path + ".doc"));
    }

    [Fact]
    public void RtdStopAndGoAndPpkReportsInTheThreeFormatsHoldTheirPoints()
    {
        PostProjectDoc doc = Project("R", "base0010.20o", "rove0010.20o", "brdc0010.20n");
        doc.ChangObsFileSubType("rove0010.20o", 2);
        ObsFile rover = doc.ObsFileList.Single(f => f.IsDynamic);
        doc.ClearDynamicObsfileStationList(rover);
        rover.OFileHeader.KinematicInfo = MELROTOR.Code.RinexDecoder.Load_RSPFile(Path.Combine(Data, "rove0010.rsp"), rover.OFileHeader.startTime.datetime);
        doc.UpdateDynamicObsfileStationList(rover);
        DynamicLine line = (DynamicLine)doc.BaselineList.Single();
        line.IsSelected = true;
        string path = doc.ProInfo.ReportMoveDirect + line.LineName;

        foreach (DynamicSloveMode mode in new[] { DynamicSloveMode.RTD, DynamicSloveMode.StopAndGo, DynamicSloveMode.PPK })
        {
            line.SolveResultManage.SolveMode = mode;
            line.SloveDymLine(doc.ProInfo.ProMainDirect);
            object result = line.SolveResultManage.GetLastResult();
            // Each stop's name, plane position (m) and horizontal standard deviation (mm), and the last moving epoch's position.
            List<OnePeriodResult> stops = (List<OnePeriodResult>)result.GetType().GetField("PeriodResults").GetValue(result);
            DynamicPointResult last = mode == DynamicSloveMode.RTD ? (DynamicPointResult)((DynamicSloveRTDResult)result).EpochResults.Last()
                : mode == DynamicSloveMode.PPK ? ((DynamicSlovePPKResult)result).GoResults.Last() : ((DynamicSloveStopAndGoResult)result).GoResults.Last();
            Assert.Equal(new[] { "STPA", "STPB" }, stops.Select(p => p.PtName));
            List<string> points = stops.SelectMany(p => new[] { p.PtName, p.N.ToString("f4"), p.E.ToString("f4"), (p.Std_Hori / 10.0).ToString("f1") }).ToList();
            points.AddRange(new[] { last.N.ToString("f4"), last.E.ToString("f4") });

            foreach (string format in new[] { "txt", "html", "word" })
            {
                string report = Report(path, format);
                Assert.All(points, s => Assert.Contains(s, report));
            }
        }
    }

    // The options dialog from the workspace's menu item sets the format the report button writes; a line not yet solved
    // gets the program's message and no report.
    [Fact]
    public void TheReportOptionsChooseTheFormatAndAnUnsolvedLineGetsTheMessage()
    {
        PostProjectDoc doc = Project("R", "site1.20o", "site2.20o", "brdc0010.20n");
        StaticLine line = (StaticLine)doc.BaselineList.Single();
        line.IsSelected = true;
        string shown = null;
        Handling(f =>
        {
            shown = (string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
            f.Close();
        }, () => frmWorkSpace.Instance.btReport_Click(null, EventArgs.Empty));
        Assert.Equal(new System.Resources.ResourceManager("MELROTOR.Properties.Resources", typeof(Document).Assembly).GetString("strBaselineNotSolved"), shown);
        Assert.Empty(Directory.GetFiles(doc.ProInfo.ReportStaticDirect));

        line.SloveStaticLineEx();
        Handling(f =>
        {
            ((RadioButton[])f.GetType().GetField("rbFormat", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f))[1].Checked = true;
            f.AcceptButton.PerformClick();
        }, () => typeof(frmWorkSpace).GetMethod("btReportOption_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frmWorkSpace.Instance, new object[] { null, EventArgs.Empty }));
        frmWorkSpace.Instance.btReport_Click(null, EventArgs.Empty);
        Assert.Equal(new[] { ".htm", "_main.htm", "_menu.htm" }.Select(s => line.LineName + s),
            Directory.GetFiles(doc.ProInfo.ReportStaticDirect).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MELROTOR;
using NetAdjust;
using PostProcess;
using Xunit;

// The report menu's adjustment and project reports of three stations 1 km apart (tests/data/melrotor), their three
// lines solved and adjusted from the adjustment menu as MelrotorAdjustTests does. The Word reports are the Word
// stand-in's RTF, whose text stands as written.
public class AdjustReportTests : MelrotorFixture
{
    readonly PostProjectDoc doc;

    public AdjustReportTests()
    {
        doc = Project("A");
        doc.ProInfo.myDatumPar.PPs.Lo = 114 * Math.PI / 180;
        doc.LoadObsFile(new[] { "site1.20o", "site2.20o", "site3.20o", "brdc0010.20n" }.Select(f => Path.Combine(Data, f)).ToArray());
        doc.BaselineList.ForEach(l => ((StaticLine)l).SloveStaticLineEx());
        frmWorkSpace.Instance.UPdateAll();
        Call("Adjust", (AdjustType?)AdjustType.FreeAjust);
    }

    public override void Dispose()
    {
        frmBaselineReportOptions.Instance.config = new BaselineReportConfig();
        ProjectReportBuilder.isOutputnetadjust = true;
        base.Dispose();
    }

    static object Call(string method, params object[] args)
    {
        return Call(frmMain.Instance, method, args);
    }

    // What a report of the adjusted network holds: each line's name and adjusted vector (m), each station's adjusted
    // latitude, longitude (d:m:s) and height (m).
    static List<string> Network(AdjustBaseResult r)
    {
        List<string> s = r.Lines.SelectMany(l => new[] { l.LineName, l.DX_Adjusted.ToString("f4"), l.DY_Adjusted.ToString("f4"), l.DZ_Adjusted.ToString("f4") }).ToList();
        foreach (AdjustPoint p in r.Points)
        {
            Position.GeoPosition g = p.WGS84PosAjusted.ConvertToGeoPosition();
            s.AddRange(new[] { p.PName, QUADATIA.CoordLib.Coord.Radian2DMS(3, g.b, true, true), QUADATIA.CoordLib.Coord.Radian2DMS(3, g.l, true, false), g.h.ToString("f4") });
        }
        return s;
    }

    // Runs the project report of the given type, the timer handling frmExportWordOption with handle.
    static void ProjectReport(int type, Action<frmExportWordOption> handle)
    {
        Handling(f => { if (f is frmExportWordOption) handle((frmExportWordOption)f); }, () => Call("ProjectReport", type, "P"));
    }

    // The free adjustment's report from the report menu in the format the report options set, under its name in the
    // project folder; an adjustment not yet run gets the program's message and no report. A line whose observed vector
    // is 1 ppm shorter than its adjusted one (2 mm sd) has the relative error 1:N, N its adjusted length over the
    // difference.
    [Fact]
    public void TheAdjustmentReportInTextHtmlAndWordHoldsTheAdjustedNetwork()
    {
        System.Resources.ResourceManager res = new System.Resources.ResourceManager("MELROTOR.Properties.Resources", typeof(Document).Assembly);
        string shown = null;
        Handling(f =>
        {
            shown = (string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
            f.Close();
        }, () => Call("AdjustReport", Document.AjustMain.AdjustResultMa.AdjustResult2D, "2D"));
        Assert.Equal(res.GetString("strAdjustResultNotFind"), shown);
        Assert.Empty(Directory.GetFiles(doc.ProInfo.ProMainDirect, "2D*"));

        AdjustBaseResult free = Document.AjustMain.AdjustResultMa.AdjustResultFree;
        Adjust3DLine line = free.Lines[0];
        line.DX *= 1 - 1e-6;
        line.DY *= 1 - 1e-6;
        line.DZ *= 1 - 1e-6;
        line.DX_Adjusted_STD = 0.002;
        string title = res.GetString("strFreeAdjustInWGS84");
        string path = doc.ProInfo.ProMainDirect + title;
        foreach (string format in new[] { "txt", "html", "word" })
        {
            frmBaselineReportOptions.Instance.config.format = format;
            Call("AdjustReport", free, title);
            string report = File.ReadAllText(path + (format == "txt" ? ".txt" : format == "word" ? ".doc" : ".htm"));
            if (format == "html")
            {
                Assert.Contains("main.htm", report);
                report = File.ReadAllText(doc.ProInfo.ProMainDirect + "main.htm");
            }
            Assert.All(Network(free), s => Assert.Contains(s, report));
        }
        string row = File.ReadAllLines(path + ".txt").First(l => l.Trim().StartsWith(line.LineName) && l.Contains("1:"));
        Assert.InRange(long.Parse(Regex.Match(row, @"1:(\d+)").Groups[1].Value) * (line.AdjustedLineLength - line.LineLength) / line.AdjustedLineLength, 0.999, 1.001);
    }

    // The WGS84-constrained adjustment's Word report with SIT1 held at its latitude, longitude and height: the known
    // point's standard deviations stand in the small unit the settings give (here inches), as its header says.
    [Fact]
    public void TheWordReportGivesTheKnownPointsDeviationsInTheSmallUnit()
    {
        doc.StationList.ForEach(s => s.IsSelected = s.StationName == "SIT1");
        Call(frmWorkSpace.Instance, "cMenuItemConvertToControl_Click", null, EventArgs.Empty);
        ControlPoint cp = Assert.Single(Document.AjustMain.ControlPoints);
        cp.IsSelected = true;
        cp.WgsCoordType = 1;
        cp.WGS84ControlStd = new[] { 0.0127, 0.02794, 0.04064 };
        Call("Adjust", (AdjustType?)AdjustType.WGS84ConstrantAdjust);
        frmBaselineReportOptions.Instance.config.format = "word";
        Graphic.Unit.UnitRatio[1] = 0.0254;
        Graphic.Unit.Unitlable[1] = "in";
        try
        {
            Call("AdjustReport", Document.AjustMain.AdjustResultMa.AdjustResult84Cont, "W");
        }
        finally
        {
            Graphic.Unit.UnitRatio[1] = 0.001;
            Graphic.Unit.Unitlable[1] = "mm";
        }
        string report = File.ReadAllText(doc.ProInfo.ProMainDirect + "W.doc");
        Assert.Contains("(in)", report);
        Assert.All(new[] { " 0.5\\cell", " 1.1\\cell", " 1.6\\cell" }, c => Assert.Contains(c, report));
    }

    // The project report in text, HTML and Word (all sections of frmExportWordOption): the project's lines, its loop and
    // the adjusted network.
    [Fact]
    public void TheProjectReportInTextHtmlAndWordHoldsLinesLoopsAndAdjustedCoordinates()
    {
        List<string> held = Network(Document.AjustMain.AdjustResultMa.AdjustResultFree);
        held.AddRange(doc.SynchLoopList.Select(l => l.LoopName));
        Assert.NotEmpty(doc.SynchLoopList);
        string path = doc.ProInfo.ReportDirect + "P";
        for (int type = 0; type < 3; type++)
        {
            ProjectReport(type, f => ((Button)f.Controls.Find("btOk", true)[0]).PerformClick());
            string report = File.ReadAllText(path + new[] { ".txt", ".htm", ".doc" }[type]);
            if (type == 1)
                report = File.ReadAllText(doc.ProInfo.ReportDirect + "main.htm");
            Assert.All(held, s => Assert.Contains(s, report));
        }
    }

    // The PDF goes through the Word report of the sections frmExportWordOption leaves checked, converted by the Word
    // stand-in: its contents page and body; the temporary Word file is gone.
    [Fact]
    public void TheProjectReportAsPdf()
    {
        ProjectReport(3, f =>
        {
            ((CheckBox)f.Controls.Find("cbnetadjust", true)[0]).Checked = false;
            ((Button)f.Controls.Find("btOk", true)[0]).PerformClick();
        });
        Assert.False(ProjectReportBuilder.isOutputnetadjust);
        Assert.Equal(new[] { "P.pdf" }, Directory.GetFiles(doc.ProInfo.ReportDirect).Select(Path.GetFileName));
        Assert.InRange(PdfSharp.Pdf.IO.PdfReader.Open(doc.ProInfo.ReportDirect + "P.pdf", PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).PageCount, 2, 100);
    }
}

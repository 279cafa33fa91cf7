using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BaseObsData;
using MELROTOR;
using PostProcess;
using QUADATIA.CoordLib;
using Xunit;

// rove_points.txt: three RTK points of the moving receiver of rove0010.20o (times in its GPS time): STPA (a single
// solution over 10-110 s of the first stop), P180 (an RTD solution at 180 s) and STPB (already fixed, 310-410 s).
public class RawPointTests : MelrotorFixture
{
    readonly string raw;
    readonly List<ProcessInfoEventArgs> messages = new List<ProcessInfoEventArgs>();
    readonly PostProjectDoc doc;

    public RawPointTests()
    {
        raw = Path.Combine(dir, "rove_points.txt");
        File.Copy(Path.Combine(Data, "rove_points.txt"), raw);
        doc = Project("R");
        doc.ProInfoMsg += (s, e) => messages.Add(e);
    }

    public override void Dispose()
    {
        frmhisurveyFileOption.IsAscendingOrder = true;
        base.Dispose();
    }

    // The workspace's raw point grid (tab 14), a row of text a point.
    static List<string[]> Tab14()
    {
        DataGridView grid = (DataGridView)typeof(frmWorkSpace).GetField("dataGridViewRaw", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(frmWorkSpace.Instance);
        return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray()).ToList();
    }

    GPSRawData Point(string name)
    {
        return Enumerable.Range(0, doc.rawdata.size()).Select(doc.rawdata.get).Single(p => p.getName() == name);
    }

    // Opened in descending order: tab 14 lists the points, latest first, with B, L (ddd.mmssssss) and H of the ground
    // mark (the antenna less its height and phase centre) and their grid x, y, h in the project's datum; the project
    // saved and opened again lists them the same.
    [Fact]
    public void ARawPointFileIsListedInTab14AndSavedAndReopenedTheSame()
    {
        frmhisurveyFileOption.IsAscendingOrder = false;
        Call(frmMain.Instance, "OpenRawFile", raw);
        List<string[]> rows = Tab14();
        Assert.Equal(new[] { "STPB", "P180", "STPA" }, rows.Select(r => r[(int)PointInfo.PointName]));
        string[] stpa = rows[2];
        Assert.Equal("30.32070420", stpa[(int)PointInfo.B]);
        Assert.Equal("114.21149468", stpa[(int)PointInfo.L]);
        Assert.Equal((24.0705 - 1.8 - 0.0552).ToString("F4"), stpa[(int)PointInfo.H]);
        double x = 0, y = 0, h = 0;
        Coord.BLHtoxyh(doc.ProInfo.myDatumPar, Document.myTempPar, 0.5329413388561189, 1.9958564639554106, 24.0705 - 1.8 - 0.0552, ref x, ref y, ref h);
        Assert.InRange(x, 3e6, 4e6);
        Assert.Equal(new[] { x.ToString("F4"), y.ToString("F4"), h.ToString("F4") }, new[] { stpa[(int)PointInfo.RCX], stpa[(int)PointInfo.RCY], stpa[(int)PointInfo.RCZ] });
        Assert.Equal("SINGLE", stpa[(int)PointInfo.HQ]);
        Assert.Equal("2020-01-01 00:01:50", stpa[(int)PointInfo.Time]);

        Call(frmMain.Instance, "SaveProject");
        Call(frmMain.Instance, "SetProject", PostProjectDoc.OpenProject(doc.ProInfo.ProExeFullPath));
        Assert.Equal(raw, Document.ProcessMain.rawfile);
        frmWorkSpace.Instance.UPdateRawFile();
        Assert.Equal(rows, Tab14());
    }

    // The Hi-RTK PPK file of the solved kinematic line: a file of other epochs changes nothing and says so; the line's
    // own file gives STPA the fixed mean of its epochs and P180 the fixed epoch at 180 s, STPB (fixed already) keeps its
    // own; the raw point file is saved with them.
    [Fact]
    public void RawPointsTakeThePpkResultsOfTheirTimesAndAFileOfOtherTimesChangesNothing()
    {
        List<OneRTKResult> epochs;
        string ppk = SolvedPpkFile(out epochs);
        byte[] bytes = File.ReadAllBytes(ppk);
        int head = Array.IndexOf(bytes, (byte)'\n') + 1;
        string other = Path.Combine(dir, "other.PPK");
        File.WriteAllBytes(other, bytes.Take(head).Concat(bytes.Skip(head + 40 * 60).Take(20 * 60)).ToArray());
        Call(frmMain.Instance, "OpenRawFile", raw);
        List<string[]> rows = Tab14();

        Call(frmMain.Instance, "UpdateRawPoints", other);
        Assert.Equal(rows, Tab14());
        Assert.Equal(ProInfoType.Alarm, messages.Last().InfoType);
        Assert.Contains("nothing was changed", messages.Last().ProcessStr);

        Call(frmMain.Instance, "UpdateRawPoints", ppk);
        Assert.Equal("2 raw points updated from " + ppk, messages.Last().ProcessStr);
        List<OneRTKResult> stop = epochs.Skip(2).Take(21).ToList();
        Blh stpa = Point("STPA").getGroundBLH(), p180 = Point("P180").getGroundBLH();
        Assert.Equal(new[] { stop.Average(r => r.b), stop.Average(r => r.l), stop.Average(r => r.h) }, new[] { stpa.B, stpa.L, stpa.H });
        Assert.Equal(new[] { epochs[36].b, epochs[36].l, epochs[36].h }, new[] { p180.B, p180.L, p180.H });
        Assert.Equal(new[] { SolutionType.FIX, SolutionType.FIX, SolutionType.FIX }, new[] { "STPA", "P180", "STPB" }.Select(n => Point(n).getType()).ToArray());
        Assert.Equal(new[] { "FIX", "FIX", "FIX" }, Tab14().Select(r => r[(int)PointInfo.HQ]));
        Assert.Equal(rows[2], Tab14()[2]);
        Assert.NotEqual(rows[0][(int)PointInfo.RCX], Tab14()[0][(int)PointInfo.RCX]);

        List<string[]> updated = Tab14();
        Call(frmMain.Instance, "OpenRawFile", raw);
        Assert.Equal(updated, Tab14());
    }

    // The PPK file of the moving receiver's line solved by PPK, written by the workspace's Hi-RTK export.
    string SolvedPpkFile(out List<OneRTKResult> epochs)
    {
        doc.LoadObsFile(new[] { "base0010.20o", "rove0010.20o", "brdc0010.20n" }.Select(f => Path.Combine(Data, f)).ToArray());
        doc.ChangObsFileSubType("rove0010.20o", 2);
        DynamicLine line = (DynamicLine)doc.BaselineList.Single();
        line.SolveResultManage.SolveMode = DynamicSloveMode.PPK;
        line.SloveDymLine(doc.ProInfo.ProMainDirect);
        epochs = ((DynamicSlovePPKResult)line.SolveResultManage.GetLastResult()).GoResults;
        line.IsSelected = true;
        Call(frmWorkSpace.Instance, "btDynamicExportforHiRTK_Click", null, EventArgs.Empty);
        return doc.ProInfo.ReportMoveDirect + line.LineName + "_Ex.PPK";
    }

    // The PPK file's version line ends in LF when written here and in CR LF when written on Windows: both are read,
    // every epoch by its time.
    [Fact]
    public void APpkFileIsReadWhetherItsVersionLineEndsInLfOrCrLf()
    {
        List<OneRTKResult> epochs;
        string lf = SolvedPpkFile(out epochs), crlf = Path.Combine(dir, "crlf.PPK");
        byte[] bytes = File.ReadAllBytes(lf);
        Assert.Equal("Ver:1.1\n", System.Text.Encoding.ASCII.GetString(bytes, 0, 8));
        File.WriteAllBytes(crlf, System.Text.Encoding.ASCII.GetBytes("Ver:1.1\r\n").Concat(bytes.Skip(8)).ToArray());
        foreach (string file in new[] { lf, crlf })
        {
            Dictionary<string, PPKData> read = new Dictionary<string, PPKData>();
            Assert.True(RawDataProcess.loadPPKData(file, ref read));
            Assert.Equal(epochs.Select(r => r.Gt.datetime.ToString("yyyy-MM-dd HH:mm:ss")), read.Keys);
            Assert.Equal(epochs.Select(r => r.b), read.Values.Select(p => p.BLH84.B));
        }
    }

    // A file that is not a raw point file is refused with a message, and the project keeps its raw points.
    [Fact]
    public void AFileThatIsNotARawPointFileIsRefusedAndTheRawPointsStay()
    {
        Call(frmMain.Instance, "OpenRawFile", raw);
        List<string[]> rows = Tab14();
        string rsp = Path.Combine(Data, "rove0010.rsp");
        Call(frmMain.Instance, "OpenRawFile", rsp);
        Assert.Equal(ProInfoType.Error, messages.Last().InfoType);
        Assert.Equal("Not a raw point file: " + rsp, messages.Last().ProcessStr);
        Assert.Equal(raw, doc.rawfile);
        Assert.Equal(rows, Tab14());
    }

    // The tab's CSV and HTML buttons write the points beside the raw point file.
    [Fact]
    public void TheCsvAndHtmlButtonsWriteTheRawPoints()
    {
        Call(frmMain.Instance, "OpenRawFile", raw);
        List<string[]> rows = Tab14();
        int boxes = 0;
        Handling(f => { f.Close(); boxes++; }, () =>
        {
            Call(frmWorkSpace.Instance, "btnCSV_Click", null, EventArgs.Empty);
            Call(frmWorkSpace.Instance, "btnHTML_Click", null, EventArgs.Empty);
        });
        Assert.Equal(2, boxes);
        string[] csv = File.ReadAllLines(Path.Combine(dir, "rove_points.csv"));
        Assert.Equal("Name,B,L,H,N,E,Z,Solution,Time", csv[0]);
        Assert.Equal(rows.Select(r => string.Join(",", new[] { PointInfo.PointName, PointInfo.B, PointInfo.L, PointInfo.H, PointInfo.RCX,
            PointInfo.RCY, PointInfo.RCZ, PointInfo.HQ, PointInfo.Time }.Select(c => r[(int)c]))), csv.Skip(1));
        string html = File.ReadAllText(Path.Combine(dir, "rove_points.html"));
        Assert.Equal(3, html.Split(new[] { "<TD vAlign=center align=center><A>" }, StringSplitOptions.None).Length - 1);
        Assert.All(rows, r => Assert.Contains("<TD vAlign=center align=center>" + r[(int)PointInfo.RCX] + "</TD>", html));
        // each of a point's cells stands under its header, the target height under its own
        List<string> heads = Regex.Matches(html, "<TH[^>]*>(.*?)</TH>").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
        string first = html.Substring(html.IndexOf("<TD vAlign=center align=center><A>1</A>"));
        string[] cells = Regex.Matches(first.Substring(0, first.IndexOf("</TR>")), "<TD[^>]*>(.*?)</TD>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal(heads.Count, cells.Length);
        string targetH = new System.Resources.ResourceManager("MELROTOR.Properties.Resources", typeof(Document).Assembly).GetString("strTargetH");
        Assert.Equal(Point(cells[1]).getString(QUADATIA.Data.FieldContent.AntennaHeight, 4, QUADATIA.Data.AngleType.DMS, false, 0), cells[heads.IndexOf(targetH)]);
    }
}

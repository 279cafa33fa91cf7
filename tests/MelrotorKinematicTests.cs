/*
 * Drives the MELROTOR post-processing workspace end to end on a kinematic project built from a
 * static base file, a moving rover file and a broadcast file. Each solve test runs the single
 * dynamic baseline in one mode and compares every epoch with the rover's true track. Other tests
 * load the rover's stop file, call workspace menu and button handlers through reflection, and
 * check the stations, files and exports they leave. The workspace is a shared singleton, so each
 * test selects what a handler must act on before calling it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MELROTOR;
using PostProcess;
using Position;
using Xunit;

// A static reference file (BASE) and a moving file (ROVE) of 10 minutes at 5 s: ROVE stands at STPA for 2 minutes,
// drives 180 s to STPB, stands there 2 minutes and drives on; rove_track.txt holds its true position at each second.
public class MelrotorKinematicTests : MelrotorFixture
{
    /// <summary>
    /// Each track line is "second x y z" parsed with the invariant culture and keyed by seconds
    /// from the first epoch; a repeated second would make ToDictionary throw.
    /// </summary>
    readonly Dictionary<double, SpatialPosition> track = File.ReadAllLines(Path.Combine(Data, "rove_track.txt"))
        .Select(l => l.Split(' ').Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray())
        .ToDictionary(v => v[0], v => new SpatialPosition(v[1], v[2], v[3]));
    readonly PostProjectDoc doc;

    public MelrotorKinematicTests()
    {
        // Sub-type 2 marks the rover as a moving file, which turns its baseline into a
        // DynamicLine; the workspace is then refreshed.
        doc = Project("K", "base0010.20o", "rove0010.20o", "brdc0010.20n");
        doc.ChangObsFileSubType("rove0010.20o", 2);
        frmWorkSpace.Instance.UPdateAll();
    }

    DynamicLine Solve(DynamicSloveMode mode)
    {
        // Single fails unless there is exactly one baseline. The solve writes into the project's
        // main directory and must end both solved and correct.
        DynamicLine line = (DynamicLine)doc.BaselineList.Single();
        line.SolveResultManage.SolveMode = mode;
        line.SloveDymLine(doc.ProInfo.ProMainDirect);
        Assert.True(line.SolveResultManage.IsHaveSolved && line.SolveResultManage.IsSolveCorrect);
        return line;
    }

    double Error(DynamicPointResult r, GPSData.GPStime t)
    {
        // Second 259200 of week 2086 is the first epoch, so subtracting it gives the track key.
        // The result's b, l and h are converted to XYZ before the distance is taken.
        return SpatialPosition.Distance(new GeoPosition(r.b, r.l, r.h).ConvertToSpatialPosition(), track[t.Second - 259200]);
    }

    // The RSP file loaded for the moving file as the workspace's menu does: its two stops become stations.
    void LoadRsp()
    {
        // Existing stop stations are cleared first, so loading again does not duplicate them. The
        // RSP times are read against the rover's start date, and stations are then rebuilt from
        // the loaded stops.
        ObsFile rover = doc.ObsFileList.Single(f => f.IsDynamic);
        doc.ClearDynamicObsfileStationList(rover);
        rover.OFileHeader.KinematicInfo = MELROTOR.Code.RinexDecoder.Load_RSPFile(Path.Combine(Data, "rove0010.rsp"), rover.OFileHeader.startTime.datetime);
        doc.UpdateDynamicObsfileStationList(rover);
    }

    [Fact]
    public void PpkFixesEveryEpochWithinCentimetresOfTheTrack()
    {
        DynamicLine line = Solve(DynamicSloveMode.PPK);
        DynamicSlovePPKResult ppk = Assert.IsType<DynamicSlovePPKResult>(line.SolveResultManage.GetLastResult());
        // Ten minutes at 5 s gives 600 / 5 + 1 = 121 epochs, each expected with status 4 and
        // within 3 cm of the track.
        Assert.Equal(121, ppk.GoResults.Count);
        Assert.All(ppk.GoResults, r => Assert.Equal(4, r.Status));
        Assert.All(ppk.GoResults, r => Assert.InRange(Error(r, r.Gt), 0, 0.03));
        Assert.InRange(ppk.GoResults[0].Ratio, 30, ushort.MaxValue);
    }

    [Fact]
    public void RtdGivesEveryEpochWithinThePseudorangeNoise()
    {
        DynamicLine line = Solve(DynamicSloveMode.RTD);
        DynamicSloveRTDResult rtd = Assert.IsType<DynamicSloveRTDResult>(line.SolveResultManage.GetLastResult());
        // RTD gives the same 121 epochs, all status 2, each within 3 m and within 1.2 m on
        // average.
        Assert.Equal(121, rtd.EpochResults.Count);
        Assert.All(rtd.EpochResults, r => Assert.InRange(Error(r, r.Gt), 0, 3));
        Assert.All(rtd.EpochResults, r => Assert.Equal(2, r.Status));
        Assert.InRange(rtd.EpochResults.Average(r => Error(r, r.Gt)), 0, 1.2);
    }

    // Stop-and-go of the moving file with its RSP file: each stop point at its true position, the stations of the stops
    // moved there, the go epochs outside the stops; the RSP viewed (written back) and deleted from the workspace's menu.
    [Fact]
    public void StopAndGoPutsEachStopPointAtItsPositionAndTheRspIsViewedAndDeleted()
    {
        LoadRsp();
        Assert.Equal(new[] { "BASE", "ROVE", "STPA", "STPB" }, doc.StationList.Select(s => s.StationName).OrderBy(n => n));
        DynamicLine line = Solve(DynamicSloveMode.StopAndGo);
        DynamicSloveStopAndGoResult sg = Assert.IsType<DynamicSloveStopAndGoResult>(line.SolveResultManage.GetLastResult());
        Assert.Equal(new[] { "STPA", "STPB" }, sg.PeriodResults.Select(p => p.PtName));
        Assert.All(sg.PeriodResults, p => Assert.Equal(3, p.ResultCk));
        // STPA starts at the first epoch, track key 0. STPB starts after 120 s standing and 180 s
        // driving, at key 300.
        Assert.InRange(Error(sg.PeriodResults[0], new GPSData.GPStime(2086, 259200)), 0, 0.02);
        Assert.InRange(Error(sg.PeriodResults[1], new GPSData.GPStime(2086, 259200 + 300)), 0, 0.02);
        Assert.InRange(SpatialPosition.Distance(doc.GetStation("STPB").WGSSpatialPosition, track[300]), 0, 0.02);
        // Each 2-minute stop holds 120 / 5 + 1 = 25 epochs, leaving 121 - 50 = 71 go epochs.
        Assert.Equal(121 - 25 - 25, sg.GoResults.Count);

        // Only the moving file is selected, since the menu handlers act on the selected files.
        doc.ObsFileList.ForEach(f => f.IsSelected = f.IsDynamic);
        MethodInfo view = typeof(frmWorkSpace).GetMethod("ToolStripMenuItem_ViewGoStopInfo_Click", BindingFlags.Instance | BindingFlags.NonPublic);
        view.Invoke(frmWorkSpace.Instance, new object[] { null, EventArgs.Empty });
        // Runs of whitespace are collapsed on both sides, so the written RSP must match the source
        // token by token, not column by column.
        Assert.Equal(File.ReadAllLines(Path.Combine(Data, "rove0010.rsp")).Select(l => string.Join(" ", l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))),
            File.ReadAllLines(doc.ProInfo.RinexDirect + "rove0010.RSP").Select(l => string.Join(" ", l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))));

        typeof(frmWorkSpace).GetMethod("ToolStripMenuItem_DeGoStopInfo_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frmWorkSpace.Instance, new object[] { null, EventArgs.Empty });
        // Deleting the stop information empties the rover's kinematic list and drops STPA and STPB
        // as stations.
        Assert.Empty(doc.ObsFileList.Single(f => f.IsDynamic).OFileHeader.KinematicInfo);
        Assert.Equal(new[] { "BASE", "ROVE" }, doc.StationList.Select(s => s.StationName).OrderBy(n => n));
    }

    // The stop STPB right-clicked on the tree and deleted with Yes: no file's stops name it and the map draws.
    [Fact]
    public void ADeletedStopStationLeavesNoStopAndTheMapDraws()
    {
        LoadRsp();
        frmWorkSpace ws = frmWorkSpace.Instance;
        ws.UPdateAll();
        TreeView tree = (TreeView)ws.GetType().GetField("treeView1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ws);
        int stop = doc.StationList.FindIndex(s => s.StationName == "STPB");
        // The station's index in StationList is used as its node index under the first root's
        // first child.
        tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[stop];
        Call(ws, "ClearAllSelection");
        // The selection is cleared and then set on STPB alone, so the delete handler acts on that
        // one station.
        doc.StationList[stop].IsSelected = true;

        Handling(f => f.DialogResult = DialogResult.Yes, () => Call(ws, "cMenuItemDeleteStation_Click", null, EventArgs.Empty));

        ObsFile rover = doc.ObsFileList.Single(f => f.IsDynamic);
        Assert.Equal(new[] { "BASE", "ROVE", "STPA" }, doc.StationList.Select(s => s.StationName).OrderBy(n => n));
        // The deletion must reach the rover as well: both its stop names and its RSP entries keep
        // only STPA.
        Assert.Equal(new[] { "STPA" }, rover.StopPNameList);
        Assert.Equal(new[] { "STPA" }, rover.OFileHeader.KinematicInfo.Select(k => k.markername));
        ws.mapViewer1.SavePicture(Path.Combine(dir, "map.jpg"));
        Assert.True(File.Exists(Path.Combine(dir, "map.jpg")));
    }

    // A malformed RSP line is refused with the file and the line named.
    [Fact]
    public void AMalformedRspLineIsRefused()
    {
        string rsp = Path.Combine(dir, "bad.rsp");
        // A line with a name and one time but nothing more is malformed, and the exception message
        // must quote it.
        File.WriteAllText(rsp, "STPA 00:00:00.0\n");
        FormatException e = Assert.Throws<FormatException>(() => MELROTOR.Code.RinexDecoder.Load_RSPFile(rsp, DateTime.Now));
        Assert.Contains("STPA 00:00:00.0", e.Message);
    }

    // The text and Hi-RTK exports of a solved PPK line: one line (one 60-byte record) an epoch after the version line.
    [Fact]
    public void TheTwoKinematicExportsWriteEachEpoch()
    {
        DynamicLine line = Solve(DynamicSloveMode.PPK);
        OneRTKResult first = ((DynamicSlovePPKResult)line.SolveResultManage.GetLastResult()).GoResults[0];
        line.IsSelected = true;
        typeof(frmWorkSpace).GetMethod("btDynamicExport_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frmWorkSpace.Instance, new object[] { null, EventArgs.Empty });
        // The text export has a version line plus one line per epoch: 1 + 121 = 122.
        string[] text = File.ReadAllLines(doc.ProInfo.ReportMoveDirect + line.LineName + "_Ex.txt");
        Assert.Equal("Ver:1.0", text[0]);
        Assert.Equal(122, text.Length);
        // Each line starts with the epoch index in 5 columns, then the date and time. Latitude
        // follows in degrees with 8 decimals and an N, right-aligned in 14 columns.
        Assert.StartsWith("    0,20200101,00000000," + ((first.b * 180 / Math.PI).ToString("f8") + "N").PadLeft(14) + ",", text[1]);

        typeof(frmWorkSpace).GetMethod("btDynamicExportforHiRTK_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frmWorkSpace.Instance, new object[] { null, EventArgs.Empty });
        byte[] ppk = File.ReadAllBytes(doc.ProInfo.ReportMoveDirect + line.LineName + "_Ex.PPK");
        // The binary export has a text header up to the first newline, then fixed 60-byte records.
        // The first record holds Int32 1 at offset 0 and the latitude as a double at offset 28.
        int head = Array.IndexOf(ppk, (byte)'\n') + 1;
        Assert.Equal(121 * 60, ppk.Length - head);
        Assert.Equal(1, BitConverter.ToInt32(ppk, head));
        Assert.Equal(first.b, BitConverter.ToDouble(ppk, head + 28));
    }

    // Without a licence or trial the solve button marks a kinematic line not solved; within a trial it solves it.
    [Fact]
    public void WithoutLicenceOrTrialAKinematicLineIsNotSolved()
    {
        string drive = Path.Combine(dir, "drive");
        // systemdrive points into the test folder, where the first solve finds no licence or trial
        // and leaves the line unsolved with no results.
        Environment.SetEnvironmentVariable("systemdrive", drive);
        try
        {
            DynamicLine line = (DynamicLine)doc.BaselineList.Single();
            line.IsSelected = true;
            frmWorkSpace.Instance.btSolveBaseline_Click(null, EventArgs.Empty);
            Pump();
            Assert.False(line.SolveResultManage.IsSolveCorrect);
            Assert.Empty(line.SolveResultManage.DynamicResultList);

            Directory.CreateDirectory(Path.Combine(drive, "Windows"));
            // Once an empty Hi.bin exists under that folder's Windows directory, the second solve
            // yields a 121-epoch RTD result.
            File.Create(drive + @"\Windows\Hi.bin").Close();
            line.IsSelected = true;
            frmWorkSpace.Instance.btSolveBaseline_Click(null, EventArgs.Empty);
            Pump();
            Assert.True(line.SolveResultManage.IsSolveCorrect);
            Assert.Equal(121, ((DynamicSloveRTDResult)line.SolveResultManage.GetLastResult()).EpochResults.Count);
        }
        finally
        {
            // The variable and the static IsProbation flag are reset even on failure, so later
            // tests start without a trial.
            Environment.SetEnvironmentVariable("systemdrive", null);
            Document.IsProbation = false;
        }
    }
}

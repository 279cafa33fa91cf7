/*
 * Runs single point positioning on the first station from the workspace's observation-file menu
 * and checks the epoch count, the distance of the mean to the surveyed truth, the PDOP range, the
 * X shown in the workspace, the log file and applying the mean to the station and the file header.
 * Data, Project, Handling and Call come from MelrotorFixture.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MELROTOR;
using PostProcess;
using Position;
using Xunit;

public class MelrotorSinglePointTests : MelrotorFixture
{
    // Realistic RINEX 2 files of two stations 10 minutes long and their broadcast ephemerides; positions.txt holds the
    // true positions. The SPP runs from the observation-file menu, its OK pressed on the settings dialog.
    [Fact]
    public void SinglePointPositionIsNearTheTruthLoggedAndAppliedToTheStation()
    {
        PostProjectDoc doc = Project("S", "site1.20o", "site2.20o", "brdc0010.20n");
        frmWorkSpace ws = frmWorkSpace.Instance;
        ObsFile file = doc.ObsFileList[0];
        file.IsSelected = true;

        // Handling is given the action to take on each form opened while the menu handler runs;
        // only the settings dialog is accepted, with its default values.
        Handling(f => { if (f is frmSinglePosSetting) f.AcceptButton.PerformClick(); }, () => Call(ws, "tMenuSinglePos_Click", null, EventArgs.Empty));

        // Takes the first line of positions.txt, splits on whitespace (a null separator array),
        // drops the first token and parses the rest as X, Y, Z with the invariant culture so a
        // decimal comma culture does not break parsing.
        double[] t = File.ReadAllLines(Path.Combine(Data, "positions.txt"))[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Skip(1)
            .Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        GPSData.SinglePosResult spp = file.SinglePositionResult;
        // The mean is turned from b, l, h into XYZ so the distance below is in metres.
        SpatialPosition mean = new GeoPosition(spp.AverageResult.b, spp.AverageResult.l, spp.AverageResult.h).ConvertToSpatialPosition();
        // 600 s at 60 s steps is 10 intervals, so 11 epochs counting both ends.
        Assert.Equal(11, spp.EpochPosResultList.Count);   // the dialog's 60 s over 10 minutes of 30 s epochs
        Assert.InRange(SpatialPosition.Distance(mean, new SpatialPosition(t[0], t[1], t[2])), 0, 3);
        // PDOP is never below 1, and the minimum may not exceed the maximum.
        Assert.InRange(spp.MinPDop, 1, spp.MaxPDop);
        // The workspace shows the mean X with four decimals, the same text as ToString("f4").
        Assert.Equal(mean.x.ToString("f4"), ((TextBox)ws.GetType().GetField("tbSingleX", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ws)).Text);

        // ReportDirect is joined by plain concatenation, so it has to end with a directory
        // separator.
        string log = doc.ProInfo.ReportDirect + "site1.log";
        SPPReportBuilder.OutputLogFile(log, file.ObsBinName, spp);
        Assert.Contains("Total Epochs num: 11", File.ReadAllText(log));
        // The log has 10 lines besides one line per epoch: 10 + 11 = 21.
        Assert.Equal(10 + 11, File.ReadAllLines(log).Length);

        // Applying copies the mean into the station and the header's approximate position, so both
        // end within a micrometre of it.
        Call(ws, "btApplySiglePos_Click", null, EventArgs.Empty);
        Assert.InRange(SpatialPosition.Distance(file.ObsStation.WGSSpatialPosition, mean), 0, 1e-6);
        Assert.InRange(SpatialPosition.Distance(file.OFileHeader.ApproxPos, mean), 0, 1e-6);
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AntennaAndReceiver;
using GPSData;
using MELROTOR;
using MELROTOR.Code;
using PostProcess;
using Xunit;

// site1.20o (21 epochs of 8 GPS satellites, 30 s, 00:00-00:10 of 2020-01-01; C1 L1 P2 L2 S1 S2) with brdc0010.20n,
// converted to RINEX by the workspace's conversion and by the two programs of 001.
public class RinexConversionTests : MelrotorFixture
{
    readonly PostProjectDoc doc;
    readonly ObsFile file;

    public RinexConversionTests()
    {
        doc = Project("R", "site1.20o", "brdc0010.20n");
        file = doc.ObsFileList.Single();
        RinexBuilder.RnxPath = "";
        RinexBuilder.Interval = 0;
        RinexBuilder.UsedSys = new[] { 1, 1, 0, 0 };
        RinexBuilder.IsWriteSNR = true;
        RinexBuilder.IsWriteDOP = RinexBuilder.IsWriteL3 = false;
        RinexBuilder.AntHeightType = 0;
        RinexBuilder.StartTime = file.frmRinexBuilderSetS;
        RinexBuilder.EndTime = file.frmRinexBuilderSetE;
    }

    public override void Dispose()
    {
        RinexBuilder.RnxPath = "";
        base.Dispose();
    }

    // The workspace's conversion of the selected file with the options the RINEX dialog sets (its folder ends in "\").
    void ConvertInWorkspace(string version, int interval, int fromMinute, int toMinute)
    {
        RinexBuilder.Version = version;
        RinexBuilder.Interval = Rinex301.Interval = interval;
        RinexBuilder.StartTime = new DateTime(2020, 1, 1, 0, fromMinute, 0);
        RinexBuilder.EndTime = new DateTime(2020, 1, 1, 0, toMinute, 0);
        RinexBuilder.RnxPath = doc.ProInfo.RinexDirect + "\\";
        file.IsSelected = true;
        typeof(frmWorkSpace).GetMethod("RinexConvertThread", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frmWorkSpace.Instance, new object[] { null });
    }

    // Without the options dialog the files land in the open project's Rinex folder, also after another project's
    // dialog had set its own.
    [Fact]
    public void AConversionWithoutTheOptionsDialogLandsInTheOpenProjectsRinexFolder()
    {
        RinexBuilder.RnxPath = doc.ProInfo.RinexDirect + "\\";
        PostProjectDoc other = Project("S", "site1.20o", "brdc0010.20n");
        other.ObsFileList.Single().IsSelected = true;
        typeof(frmWorkSpace).GetMethod("RinexConvertThread", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frmWorkSpace.Instance, new object[] { null });

        Assert.True(File.Exists(Path.Combine(other.ProInfo.RinexDirect, "site1.20o")));
        Assert.True(File.Exists(Path.Combine(other.ProInfo.RinexDirect, "site1.20n")));
        Assert.Empty(Directory.GetFiles(doc.ProInfo.RinexDirect));
    }

    static double[] Values(GpsObsev o)
    {
        return new[] { o.C1, o.P1, o.P2, o.P5, o.L1, o.L2, o.L5, o.D1, o.D2, o.D5, o.S1, o.S2, o.S5 };
    }

    // The epochs read back are the file's at the interval within the window, with the observables chosen.
    static void AssertEpochs(List<EpochObserv> expected, List<EpochObserv> written, bool snr)
    {
        Assert.Equal(expected.Select(e => e.EpochTime.datetime), written.Select(e => e.EpochTime.datetime));
        for (int i = 0; i < expected.Count; i++)
        {
            Assert.Equal(expected[i].Gps.GpsObsevN.Select(o => o.Prn), written[i].Gps.GpsObsevN.Select(o => o.Prn));
            for (int j = 0; j < expected[i].Gps.obsnum; j++)
                Assert.Equal(Values(expected[i].Gps.GpsObsevN[j]).Select((v, k) => k < 10 || snr ? v : 0), Values(written[i].Gps.GpsObsevN[j]));
        }
    }

    [Fact]
    public void AnImportedFileIsConvertedToRinex211And302WithinTheWindowAtTheInterval()
    {
        double interval;
        List<EpochObserv> epochs = file.ReadEpochs(out interval);
        file.OFileHeader.trueAntiHeight = 1.5;
        RinexBuilder.IsWriteSNR = false;
        ConvertInWorkspace("2.11", 60, 2, 8);

        List<EpochObserv> written = new List<EpochObserv>();
        ObsFileHeader head = RinexReader.ReadObs(Path.Combine(doc.ProInfo.RinexDirect, "site1.20o"), written);
        Assert.Equal(2, head.iObsVersion);
        Assert.Equal("SIT1", head.MarkerName);
        Assert.Equal(-2267750.0, head.ApproxPos.x);
        Assert.Equal(1.5, head.AntiHeight);
        Assert.Equal(60, head.Internal);
        AssertEpochs(epochs.Where(e => e.EpochTime.Second % 60 == 0 && e.EpochTime.Second >= 259200 + 120 && e.EpochTime.Second <= 259200 + 480).ToList(), written, false);
        Assert.Equal(7, written.Count);

        // 3.02 with the signal strengths and the height of the antenna's L1 phase centre (66.64 mm above its reference point).
        Antenna.Read(Bin + Path.DirectorySeparatorChar);
        file.OFileHeader.ant = new Antenna(file.OFileHeader.ant.TYPE);
        RinexBuilder.IsWriteSNR = true;
        RinexBuilder.AntHeightType = 1;
        ConvertInWorkspace("3.02", 120, 1, 9);

        written.Clear();
        head = RinexReader.ReadObs(Path.Combine(doc.ProInfo.RinexDirect, "site1.20o"), written);
        Assert.Equal(3, head.iObsVersion);
        Assert.Equal("TRIMBLE NETR9", head.rover.ReceiverType);
        Assert.Equal(1.5 + 0.06664, head.AntiHeight, 4);
        Assert.Equal(120, head.Internal);
        AssertEpochs(epochs.Where(e => e.EpochTime.Second % 120 == 0 && e.EpochTime.Second >= 259200 + 60 && e.EpochTime.Second <= 259200 + 540).ToList(), written, true);
        Assert.Equal(4, written.Count);
    }

    static IEnumerable<object> Fields(object eph)
    {
        return eph.GetType().GetFields().Select(f => f.GetValue(eph)).Select(v => v is GPStime ? ((GPStime)v).Week * 604800.0 + ((GPStime)v).Second : v);
    }

    // The GPS ephemerides of brdc0010.20n and a GLONASS one, written in each version and read back.
    [Fact]
    public void TheNavigationFilesReadBackTheSameEphemerides()
    {
        DateTime toc = new DateTime(2020, 1, 1, 0, 15, 0);
        file.EphInfo.GLOEphemeris.Add(new GLONav
        {
            prn = 3, referenceTime = new GPStime(toc), Tb = 900, TauN = 1.234567e-5, GammaN = 9.1e-13, Tk = 85500, leapseconds = 18,
            x = -14563.1201172, u = 1.2345, xls = 9.3132e-10, y = 18712.0, v = -0.5, yls = 0, channel = -4, z = 9876.54, w = 3.1, zls = -1.8626e-9
        });
        foreach (string version in new[] { "2.11", "3.02" })
        {
            ConvertInWorkspace(version, 0, 0, 10);
            EphInfo back = new EphInfo();
            foreach (string nav in new[] { "site1.20n", "site1.20g" })
                RinexReader.ReadNav(Path.Combine(doc.ProInfo.RinexDirect, nav), back.GPSEphemeris, back.GLOEphemeris, back.CMPEphemeris, back.GALEphemeris);
            Assert.Equal(8, back.GPSEphemeris.Count);
            Assert.Equal(file.EphInfo.GPSEphemeris.SelectMany(Fields), back.GPSEphemeris.SelectMany(Fields));
            Assert.Equal(file.EphInfo.GLOEphemeris.SelectMany(Fields), back.GLOEphemeris.SelectMany(Fields));
        }
    }

    static readonly string C2R = Path.Combine(Bin, "..", "..", "..", "Convert2Rinex", "src");

    // Runs the program's Main in this process from the folder work (with the antenna tables; Application.ExecutablePath
    // has no backslash under Mono, so its files are read from the current folder); handle sees each window it opens.
    static void RunMain(string program, string work, Action<Form> handle)
    {
        foreach (string table in new[] { "ANTINFO_NGS.txt", "igs_08.atx" })
            File.Copy(Path.Combine(Bin, table), Path.Combine(work, table), true);
        string current = Directory.GetCurrentDirectory();
        CultureInfo ui = Thread.CurrentThread.CurrentUICulture, culture = Thread.CurrentThread.CurrentCulture;
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal || f is Convert2Rinex.Form1).ToList().ForEach(handle);
        try
        {
            Directory.SetCurrentDirectory(work);
            timer.Start();
            Assembly.Load(program).EntryPoint.Invoke(null, null);
        }
        finally
        {
            timer.Dispose();
            Directory.SetCurrentDirectory(current);
            Thread.CurrentThread.CurrentUICulture = ui;
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    // Each program starts from its output folder; without a settings file it runs in English (language 1), and its window
    // converts a project's binary observation file (header and ephemerides from the project) through the RINEX dialog.
    [Theory]
    [InlineData("Convert2Rinex")]
    [InlineData("Startup")]
    public void TheProgramStartsAndConvertsAProjectsObservationFile(string program)
    {
        using (Process p = Process.Start(new ProcessStartInfo("mono", program + ".exe") { WorkingDirectory = Path.Combine(C2R, program, "bin", "Debug"), UseShellExecute = false }))
        {
            Thread.Sleep(6000);
            Assert.False(p.HasExited);
            p.Kill();
        }

        doc.SaveDocToPath();
        Convert2Rinex.Document.lang = 4;
        string ui = null, finished = null;
        bool started = false;
        RunMain(program, dir, f =>
        {
            if (f is frmRinexBuilderOption)
                ((Button)f.Controls.Find("btOk", true)[0]).PerformClick();
            else if (f is Convert2Rinex.Form1 && !started)
            {
                started = true;
                ui = Thread.CurrentThread.CurrentUICulture.Name;
                f.BeginInvoke(new Action(() => f.GetType().GetMethod("Convert", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { new[] { file.FileProjectPath } })));
            }
            else if (f is Convert2Rinex.Form1 && (finished = f.Controls.OfType<Label>().Single().Text).StartsWith("Finished"))
                f.Close();
        });

        Assert.Equal(1, Convert2Rinex.Document.lang);
        Assert.Equal("en-US", ui);
        Assert.Equal("Finished: " + Path.Combine(doc.ProInfo.DataDirect, "Rinex") + "\\", finished);
        List<EpochObserv> written = new List<EpochObserv>();
        Assert.Equal("SIT1", RinexReader.ReadObs(Path.Combine(doc.ProInfo.DataDirect, "Rinex", "site1.20o"), written).MarkerName);
        Assert.Equal(21, written.Count);
        Assert.True(File.Exists(Path.Combine(doc.ProInfo.DataDirect, "Rinex", "site1.20n")));
    }

    // A settings file that can't be read: its message is shown, then the window opens with the language unchanged.
    [Theory]
    [InlineData("Convert2Rinex")]
    [InlineData("Startup")]
    public void AMalformedSettingsFileShowsItsMessageThenTheWindow(string program)
    {
        File.WriteAllText(Path.Combine(dir, "Con2RinexSettings.txt"), "Language=one\n");
        Convert2Rinex.Document.lang = 3;
        List<string> seen = new List<string>();
        RunMain(program, dir, f =>
        {
            seen.Add(f is Convert2Rinex.Form1 ? "window" : (string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
            f.Close();
        });

        string message = Assert.Throws<FormatException>(() => int.Parse("one")).Message;
        Assert.Equal(new[] { message, "window" }, seen.Distinct());
        Assert.Equal(3, Convert2Rinex.Document.lang);
    }
}

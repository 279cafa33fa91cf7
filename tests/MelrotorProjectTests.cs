/*
 * Writes small RINEX 2 and RINEX 3 observation files and a one-record GPS navigation file, then
 * imports them into fresh projects. Checks cover stations, baselines, ephemerides, the imported
 * binary layout and saving and reopening. They also cover how loops, repeat baselines and moving
 * files follow from overlapping files. The generators are internal static and write into whatever
 * folder they are given. Each test gets its own temporary folder, removed on dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using GPSData;
using PostProcess;
using Xunit;

public class MelrotorProjectTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "melrotor" + Guid.NewGuid().ToString("N"));

    public MelrotorProjectTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    internal static string H(string content, string label)
    {
        // RINEX header lines keep their content in the first 60 columns and the label after it.
        return content.PadRight(60) + label + "\n";
    }

    // Three epochs, 30 s apart from 2020-01-01 00:00:00 + start seconds, two GPS satellites.
    internal static string Rinex2(string dir, string file, string marker, double x, int start)
    {
        // The marker sits on the X axis with a fixed Z, has a 1.5 m antenna height and four types:
        // C1, L1, P2, L2.
        string s = H(string.Format("{0,9:F2}{1,11}{2,-20}{3,-20}", 2.11, "", "OBSERVATION DATA", "G (GPS)"), "RINEX VERSION / TYPE")
            + H(marker, "MARKER NAME")
            + H(string.Format("{0,14:F4}{1,14:F4}{2,14:F4}", x, 0.0, 6356752.0), "APPROX POSITION XYZ")
            + H(string.Format("{0,14:F4}{1,14:F4}{2,14:F4}", 1.5, 0.0, 0.0), "ANTENNA: DELTA H/E/N")
            + H("     4    C1    L1    P2    L2", "# / TYPES OF OBSERV")
            + H(string.Format("{0,10:F3}", 30.0), "INTERVAL")
            + H("", "END OF HEADER");
        for (int k = 0; k < 3; k++)
        {
            // start + 30k is split into minutes and seconds, so start 30 with k = 1 gives minute
            // 1, second 0.
            s += string.Format(" 20  1  1  0 {0,2}{1,11:F7}  0  2G01G02\n", (start + 30 * k) / 60, (start + 30 * k) % 60 * 1.0);
            for (int prn = 1; prn <= 2; prn++)
                s += string.Format("{0,14:F3}  {1,14:F3}  {2,14:F3}  {3,14:F3}  \n", 20000000.0 + prn + k, 105000000.5, 20000005.0 + prn, 81000000.25);
        }
        File.WriteAllText(Path.Combine(dir, file), s);
        return Path.Combine(dir, file);
    }

    internal static string Rinex3(string dir, string file, string marker, double x)
    {
        // In RINEX 3, epoch lines start with ">" and satellite lines with G01 or G02; C1C, L1C,
        // C2W and L2W land in C1, L1, P2 and L2.
        string s = H(string.Format("{0,9:F2}{1,11}{2,-20}{3,-20}", 3.04, "", "OBSERVATION DATA", "M"), "RINEX VERSION / TYPE")
            + H(marker, "MARKER NAME")
            + H(string.Format("{0,14:F4}{1,14:F4}{2,14:F4}", x, 0.0, 6356752.0), "APPROX POSITION XYZ")
            + H("G    4 C1C L1C C2W L2W", "SYS / # / OBS TYPES")
            + H("", "END OF HEADER");
        for (int k = 0; k < 3; k++)
        {
            s += string.Format("> 2020 01 01 00 {0:00}{1,11:F7}  0  2\n", 30 * k / 60, 30 * k % 60 * 1.0);
            for (int prn = 1; prn <= 2; prn++)
                s += string.Format("G{0:00}{1,14:F3}  {2,14:F3}  {3,14:F3}  {4,14:F3}  \n", prn, 21000000.0 + prn, 110000000.5, 21000007.0 + prn, 85000000.25);
        }
        File.WriteAllText(Path.Combine(dir, file), s);
        return Path.Combine(dir, file);
    }

    // One GPS record for PRN 1 at 2020-01-01 00:00 (GPS week 2086, 259200 s).
    internal static string Nav(string dir)
    {
        // Values are written in scientific notation with twelve mantissa digits, right-aligned in
        // 19 columns.
        Func<double, string> D = v => v.ToString("0.000000000000E+00").PadLeft(19);
        string s = H(string.Format("{0,9:F2}{1,11}{2,-20}", 2.11, "", "N: GPS NAV DATA"), "RINEX VERSION / TYPE") + H("", "END OF HEADER");
        s += " 1 20  1  1  0  0  0.0" + D(1e-5) + D(1e-12) + D(0) + "\n";
        // Seven orbit lines of four values follow, in RINEX 2 order. toe 259200 opens the third
        // line, sqrt(A) 5153.7 ends the second, and week 2086 is the fifth line's third value.
        double[][] orbit =
        {
            new[] { 12.0, 10.0, 4e-9, 1.0 }, new[] { 1e-6, 0.01, 1e-6, 5153.7 }, new[] { 259200.0, 1e-8, 2.0, 1e-8 },
            new[] { 0.96, 200.0, 1.0, -8e-9 }, new[] { 1e-10, 1.0, 2086.0, 0.0 }, new[] { 2.0, 0.0, 5e-9, 12.0 }, new[] { 252000.0, 4.0, 0.0, 0.0 }
        };
        foreach (double[] line in orbit)
            s += "   " + string.Concat(line.Select(D)) + "\n";
        File.WriteAllText(Path.Combine(dir, "brdc0010.20n"), s);
        return Path.Combine(dir, "brdc0010.20n");
    }

    [Fact]
    public void ImportingRinexFilesGivesStationsBaselineAndEphemerides()
    {
        PostProjectDoc doc = new PostProjectDoc(dir, "P1");
        Assert.True(Directory.Exists(doc.ProInfo.ReportMoveDirect) && Directory.Exists(doc.ProInfo.RinexDirect));
        List<ProcessInfoEventArgs> messages = new List<ProcessInfoEventArgs>();
        doc.ProInfoMsg += (s, e) => messages.Add(e);
        string junk = Path.Combine(dir, "notes.txt");
        File.WriteAllText(junk, "not an observation file\n");

        // The text file is not RINEX: it must be refused with exactly one error message naming it
        // while the others still load.
        doc.LoadObsFile(new[] { Rinex2(dir, "a0010.20o", "A001", 6378137.0, 0), Rinex3(dir, "b0010.20o", "B001", 6378000.0), Nav(dir), junk });
        Assert.Equal(new[] { "A001", "B001" }, doc.StationList.Select(s => s.StationName));
        StaticLine line = Assert.IsType<StaticLine>(Assert.Single(doc.BaselineList));
        Assert.Equal("a0010.20o-b0010.20o", line.LineName);
        // The markers differ only in X: 6378137 - 6378000 = 137 m.
        Assert.Equal(137.0, line.LineLength, 3);
        Assert.Equal("brdc0010.20n", Assert.Single(doc.EphList).EphBinName);
        ObsFile a = doc.ObsFileList[0], b = doc.ObsFileList[1];
        Assert.Equal(3, a.OFileHeader.EpochNum);
        Assert.Equal(30.0, a.OFileHeader.Internal);
        Assert.Equal(1.5, a.OFileHeader.AntiHeight);
        Assert.Equal(30.0, b.OFileHeader.Internal);
        // The last of three epochs is 60 s after the first.
        Assert.Equal(new DateTime(2020, 1, 1, 0, 1, 0), b.OFileHeader.endTime.ConvertToDatetime());
        Assert.Equal(259200.0, Assert.Single(a.EphInfo.GPSEphemeris).lToe);
        Assert.Equal(5153.7, a.EphInfo.GPSEphemeris[0].dSqr_A);
        ProcessInfoEventArgs refused = Assert.Single(messages);
        Assert.Equal(ProInfoType.Error, refused.InfoType);
        Assert.Contains("notes.txt", refused.ProcessStr);

        // The binary copy holds the interval, the epoch count, then the epochs, read back in that
        // order. PRN 2 gives C1 = 21000000 + 2 and P2 = 21000007 + 2.
        using (FileStream fs = File.OpenRead(b.FileProjectPath))
        {
            BinaryFormatter bf = new BinaryFormatter();
            Assert.Equal(30.0, (double)bf.Deserialize(fs));
            Assert.Equal(3, (int)bf.Deserialize(fs));
            EpochObserv first = (EpochObserv)bf.Deserialize(fs);
            Assert.Equal(2, first.Gps.obsnum);
            Assert.Equal(21000002.0, first.Gps.GpsObsevN[1].C1);
            Assert.Equal(21000009.0, first.Gps.GpsObsevN[1].P2);
            Assert.Equal(85000000.25, first.Gps.GpsObsevN[1].L2);
        }
    }

    [Fact]
    public void SavedProjectOpensWithTheSameFilesStationsAndBaselines()
    {
        PostProjectDoc doc = new PostProjectDoc(dir, "P2");
        // b starts 30 s after a, so the baseline starts at the overlap, 30 s in.
        doc.LoadObsFile(new[] { Rinex2(dir, "a0010.20o", "A001", 6378137.0, 0), Rinex2(dir, "b0010.20o", "B001", 6378000.0, 30), Nav(dir) });
        doc.SaveDocToPath();

        PostProjectDoc opened = PostProjectDoc.OpenProject(Path.Combine(dir, "P2", "P2" + PostProjectDoc.ProjectFileExtension));

        Assert.True(opened.IsProjectSaved);
        Assert.Equal(new[] { "a0010.20o", "b0010.20o" }, opened.ObsFileList.Select(f => f.ObsBinName));
        Assert.Equal(new[] { "A001", "B001" }, opened.StationList.Select(s => s.StationName));
        BaseLine line = Assert.Single(opened.BaselineList);
        Assert.Equal("a0010.20o-b0010.20o", line.LineName);
        // Reopening must restore shared references: the line's moving file and the file's station
        // are the same objects as the list entries.
        Assert.Same(opened.ObsFileList[1], line.MovObsfile);
        Assert.Same(opened.StationList[0], opened.ObsFileList[0].ObsStation);
        Assert.Equal(new DateTime(2020, 1, 1, 0, 0, 30), line.StartTime.ConvertToDatetime());
        Assert.Single(opened.EphList);
    }

    [Fact]
    public void OverlappingFilesFormLoopsRepeatsAndDynamicLines()
    {
        PostProjectDoc doc = new PostProjectDoc(dir, "P3");
        string a = Rinex2(dir, "a0010.20o", "A001", 6378137.0, 0);
        // Three files over the same times give three baselines and one synchronous loop, whose
        // unsolved cell fails.
        doc.LoadObsFile(new[] { a, Rinex2(dir, "b0010.20o", "B001", 6378000.0, 0), Rinex2(dir, "c0010.20o", "C001", 6377900.0, 0) });

        Assert.Equal(3, doc.BaselineList.Count);
        Loop loop = Assert.Single(doc.SynchLoopList);
        Assert.Equal(new[] { "a0010.20o-b0010.20o", "b0010.20o-c0010.20o", "a0010.20o-c0010.20o" }, Assert.Single(loop.CelList).ThreeBSNames);
        loop.QualityCheck();
        Assert.False(loop.CelList[0].IsOK);
        Assert.Empty(doc.AsynchLoopList);
        Assert.Empty(doc.BsRepeatList);

        // Importing a again adds a second file on station A001, so no station is added and a
        // repeat line with suffix _2 appears.
        doc.LoadObsFile(new[] { a });
        Assert.Equal(3, doc.StationList.Count);
        BaselineRepeat repeat = doc.BsRepeatList.Single(r => r.BaselineRepeatName == "A001-B001");
        Assert.Equal(new[] { "a0010.20o-b0010.20o", "b0010.20o-a0010.20o_2" }, repeat.RepeateBSNameList);

        doc.ChangObsFileSubType("c0010.20o", 2);
        // Making c a moving file gives it three dynamic lines, to a, b and the second a, and
        // removes the loop.
        Assert.Equal(3, doc.BaselineList.Count(l => l is DynamicLine && l.MovObsfile.ObsBinName == "c0010.20o"));
        Assert.Empty(doc.SynchLoopList);
        doc.DeleteStation("A001");
        // Deleting A001 removes both of its files and their lines, leaving only b-c.
        Assert.Equal(new[] { "b0010.20o-c0010.20o" }, doc.BaselineList.Select(l => l.LineName));
    }
}

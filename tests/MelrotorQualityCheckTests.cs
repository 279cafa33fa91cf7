/*
 * Runs the quality check on one observation file of a project and verifies the filled QC result,
 * the progress steps raised through BRANOVOCore, the two reports written by the workspace's report
 * handlers, the result surviving a project save and reopen, and the message raised for a file with
 * no ephemeris for its time. Each test gets a fresh temporary project folder. Project makes the
 * new project the static Document.ProcessMain, which Dispose clears before deleting the folder, so
 * that static must not carry from one test into the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using IonoMultipath;
using MELROTOR;
using PostProcess;
using Xunit;

public class MelrotorQualityCheckTests : IDisposable
{
    /// <summary>
    /// The fixture files are read from beside the test assembly, so they must be copied into the
    /// build output under data/melrotor.
    /// </summary>
    static readonly string Data = Path.Combine(Path.GetDirectoryName(typeof(MelrotorQualityCheckTests).Assembly.Location), "data", "melrotor");
    /// <summary>
    /// xUnit makes a new instance for each test, so every test gets its own folder; the "N" format
    /// gives the Guid's 32 hex digits with no dashes.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "melrotorqc" + Guid.NewGuid().ToString("N"));

    public MelrotorQualityCheckTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        // Resets the static project set by Project before the folder it points into is deleted.
        Document.ProcessMain = null;
        Directory.Delete(dir, true);
    }

    // A project as the workspace holds it, with its messages collected.
    PostProjectDoc Project(string name, List<ProcessInfoEventArgs> messages, params string[] files)
    {
        PostProjectDoc doc = new PostProjectDoc(dir, name);
        Document.ProcessMain = doc;
        // The handler is attached before LoadObsFile, so messages raised while loading are
        // collected too; the first project must raise none.
        doc.ProInfoMsg += (s, e) => messages.Add(e);
        // Fixture names are resolved against Data, and the navigation file is loaded in the same
        // call as the observation files.
        doc.LoadObsFile(files.Select(f => Path.Combine(Data, f)).ToArray());
        return doc;
    }

    [Fact]
    public void QualityCheckFillsTheResultWritesTheReportsAndReportsAFileWithoutEphemeris()
    {
        List<ProcessInfoEventArgs> messages = new List<ProcessInfoEventArgs>();
        List<int> steps = new List<int>();
        DelegateClassHandle progress = (s, e) => steps.Add(e.currentStep);
        PostProjectDoc doc = Project("Q", messages, "site1.20o", "brdc0010.20n");
        ObsFile f = doc.ObsFileList[0];
        // BranovoProcess is static, so the handler is removed right after the check to keep later
        // runs from appending to this list.
        BRANOVOCore.BranovoProcess += progress;
        f.BeginQulityCheck(new short[] { 1, 1, 1 }, 10, 80, 0.5f, 0.65f, 10, 30);
        BRANOVOCore.BranovoProcess -= progress;

        SFileData q = f.QcResult;
        // 8 GPS satellites over 21 epochs at 30 s, all above 10 degrees, no slips
        Assert.Equal(0, q.errCode);
        // 8 satellites × 21 epochs = 168 possible observations, all complete, so the use ratio is
        // 168 / 168 = 100 %.
        Assert.Equal(168, q.numOfPossObsAboveEM);
        Assert.Equal(168, q.numOfCompleteObsAboveEM);
        Assert.Equal(100f, q.dataUseRatio, 3);
        Assert.Equal(0.27, q.meanRmsMp1, 2);
        Assert.Equal(0.31, q.meanRmsMp2, 2);
        Assert.Equal(0, q.numOfIODOrMpSlipAboveEM);
        Assert.False(q.abNormal);
        // Only the last reported step is checked; the check ends on step 4.
        Assert.Equal(4, steps.Last());
        Assert.Empty(messages);

        // the report buttons of the workspace with the file selected
        f.IsSelected = true;
        // Both handlers are private and run on the workspace singleton with a null sender; they
        // act on the selected file, which is why IsSelected is set first.
        foreach (string handler in new[] { "btQualityReport_Click", "btQckSfileReport_Click" })
            typeof(frmWorkSpace).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frmWorkSpace.Instance, new object[] { null, EventArgs.Empty });
        // Reports go to a BRANOVO folder under the project's report directory, named after the
        // observation file without its extension.
        string reports = Path.Combine(doc.ProInfo.ReportDirect, "BRANOVO");
        Assert.Contains("<td>site1.20o</td>", File.ReadAllText(Path.Combine(reports, "site1.html")));
        Assert.Contains("Complete obs >  10.0 deg: 168", File.ReadAllText(Path.Combine(reports, "site1.20S")));

        // the result is saved with the project
        doc.SaveDocToPath();
        // Opening the saved project builds a new document from disk, so an equal count shows the
        // QC result was written with it.
        Assert.Equal(q.numOfCompleteObsAboveEM, PostProjectDoc.OpenProject(doc.ProInfo.ProExeFullPath).ObsFileList[0].QcResult.numOfCompleteObsAboveEM);

        // a file without ephemeris for its time: a message naming its grid row
        doc = Project("R", messages, "site2.20o");
        doc.ObsFileList[0].BeginQulityCheck(new short[] { 1, 1, 1 }, 10, 80, 0.5f, 0.65f, 10, 30);
        ProcessInfoEventArgs m = Assert.Single(messages);
        Assert.Contains("site2.20o", m.ProcessStr);
        Assert.Equal(ProInfoSourceType.WorkSpaceTxt, m.SourceType);
        Assert.Equal("site2.20o", m.Source);
        // The failed check leaves a nonzero error code in the result where a good file has 0.
        Assert.Equal(-7, doc.ObsFileList[0].QcResult.errCode);
    }
}

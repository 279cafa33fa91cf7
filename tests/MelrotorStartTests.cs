/*
 * Drives the real main and workspace forms: starts the built program in a copy of its folder,
 * imports files through the progress dialog, shows them in the grids, tree and map, edits and
 * deletes observation files, changes and reloads settings, and zooms, selects and saves the map.
 * The tests share frmMain.Instance, frmWorkSpace.Instance, Document.ProcessMain, the static Unit
 * fields and the Settings.txt beside the assembly. The constructor keeps the old settings text and
 * forces en-US culture; Dispose closes any open project, writes the settings back, restores metre
 * units and removes the folder. Rinex2 and Nav come from MelrotorProjectTests through the static
 * using.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Graphic;
using MELROTOR;
using PostProcess;
using Xunit;
using static MelrotorProjectTests;

public class MelrotorStartTests : IDisposable
{
    /// <summary>
    /// The folder of the assembly holding Document, where Settings.txt is kept.
    /// </summary>
    static readonly string Bin = Path.GetDirectoryName(typeof(Document).Assembly.Location);
    readonly string dir = Path.Combine(Path.GetTempPath(), "melrotorui" + Guid.NewGuid().ToString("N"));
    readonly string settings = Path.Combine(Bin, "Settings.txt");
    readonly string savedSettings;

    public MelrotorStartTests()
    {
        Directory.CreateDirectory(dir);
        // Null when there was no settings file; Dispose then leaves whatever the test wrote.
        savedSettings = File.Exists(settings) ? File.ReadAllText(settings) : null;
        // A fixed culture keeps the label and number texts asserted below the same on every
        // machine.
        Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
    }

    public void Dispose()
    {
        // Closes a project a test left open, so the next test starts with no current project.
        if (Document.ProcessMain != null)
        {
            Document.ProcessMain.IsProjectSaved = true;
            frmMain.Instance.ToolStripMenuItem_ClosePro_Click(null, EventArgs.Empty);
        }
        if (savedSettings != null)
            File.WriteAllText(settings, savedSettings);
        // Puts Unit back to metres with its three default ratios and labels, which the settings
        // test changes.
        Unit.UnitType = 0;
        Unit.UnitRatio = new[] { 1.0, 0.001, 1000.0 };
        Unit.Unitlable = new[] { "m", "mm", "km" };
        Unit.PreUnitlable = new[] { "m", "mm", "km" };
        Directory.Delete(dir, true);
    }

    /// <summary>
    /// Looks a method up by name among public and non-public instance members; GetMethod returns
    /// null for an unknown name, so a renamed handler fails here with a NullReferenceException.
    /// </summary>
    static object Call(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
    }

    /// <summary>
    /// Reads a field, usually a designer control, by name and casts it to T.
    /// </summary>
    static T Find<T>(object owner, string field)
    {
        return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
    }

    // A project with two stations' observation files and a navigation file, imported through the
    // progress dialog and set in the main window.
    frmWorkSpace OpenProjectWithFiles()
    {
        frmMain.Instance.Show();
        PostProjectDoc doc = new PostProjectDoc(dir, "W");
        // SetProject is non-public, hence the reflective call.
        Call(frmMain.Instance, "SetProject", doc);
        // Rinex2 writes a generated observation file into dir and returns its path; the two files
        // differ in name, marker and one numeric argument, and Nav adds a navigation file.
        string[] files = { Rinex2(dir, "a0010.20o", "A001", 6378137.0, 0), Rinex2(dir, "b0010.20o", "B001", 6378000.0, 0), Nav(dir) };
        using (frmImportFiles progress = new frmImportFiles())
        {
            // Files load on a second thread while the progress dialog runs modally on this one;
            // the dialog must end with OK, and Join makes sure loading is done before the forms
            // are refreshed.
            Thread load = new Thread(() => doc.LoadObsFile(files));
            load.Start();
            Assert.Equal(DialogResult.OK, progress.ShowDialog());
            load.Join();
        }
        frmWorkSpace.Instance.UPdateAll();
        // Processes pending window messages so the grids, tree and map show the refreshed project.
        Application.DoEvents();
        return frmWorkSpace.Instance;
    }

    [Fact]
    public void StartsFromItsFolderAndLogsAnUnhandledError()
    {
        string app = Path.Combine(dir, "app");
        Directory.CreateDirectory(app);
        // Copies the built output of the MELROTOR project, found relative to Bin, into a private
        // folder.
        foreach (string f in Directory.GetFiles(Path.Combine(Bin, "..", "..", "..", "MELROTOR", "bin", "Debug")))
            File.Copy(f, Path.Combine(app, Path.GetFileName(f)));
        // The working directory is the copy, so the program reads its Settings.txt and writes
        // ErrorLogs.txt there.
        Func<Process> start = () => Process.Start(new ProcessStartInfo("mono", "MELROTOR.exe") { WorkingDirectory = app, UseShellExecute = false });

        using (Process p = start())
        {
            // Still running after 8 s with no error log counts as a normal start.
            Thread.Sleep(8000);
            Assert.False(p.HasExited);
            p.Kill();
        }
        Assert.False(File.Exists(Path.Combine(app, "ErrorLogs.txt")));

        // A GridType line with a value that is not a number must make the start fail in
        // Document.Read and be logged.
        File.AppendAllText(Path.Combine(app, "Settings.txt"), "GridType=lines\n");
        using (Process p = start())
        {
            // Polls for the log every 0.5 s, at most 60 times, i.e. 30 s.
            for (int i = 0; i < 60 && !File.Exists(Path.Combine(app, "ErrorLogs.txt")); i++)
                Thread.Sleep(500);
            if (!p.HasExited)
                p.Kill();
        }
        Assert.Contains("Document.Read", File.ReadAllText(Path.Combine(app, "ErrorLogs.txt")));
    }

    [Fact]
    public void ImportedFilesShowInTheTreeGridsAndMap()
    {
        frmWorkSpace ws = OpenProjectWithFiles();

        // Two observation files give two file rows and two stations, one baseline named after both
        // files, and one ephemeris row.
        Assert.Equal(2, ws.dataGridView1.Rows.Count);
        Assert.Equal(2, Find<DataGridView>(ws, "dataGridViewStation").Rows.Count);
        Assert.Equal("a0010.20o-b0010.20o", ws.dataGridView3.Rows.Cast<DataGridViewRow>().Single().Cells[1].Value);
        Assert.Equal(1, Find<DataGridView>(ws, "dataGridViewEphemeris").Rows.Count);
        // File and station names sit on the third level of the tree, under the root and group
        // nodes.
        string[] tree = Find<TreeView>(ws, "treeView1").Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => n.Text).ToArray();
        Assert.Contains("a0010.20o", tree);
        Assert.Contains("B001", tree);
    }

    [Fact]
    public void SettingsAreAppliedAndSavedAndTheProjectReopensAtTheNextStart()
    {
        frmWorkSpace ws = OpenProjectWithFiles();
        // Handling acts on the settings form: English units, grid type 1, then OK.
        MelrotorFixture.Handling(f =>
        {
            Find<RadioButton>(f, "rbUnitEN").Checked = true;
            Find<RadioButton>(f, "rbGridType1").Checked = true;
            Find<Button>(f, "btOk").PerformClick();
        }, () => Call(frmMain.Instance, "Settings_Click", null, EventArgs.Empty));

        // With English units the X column label shows feet.
        Assert.Equal("X(ft)", Find<Label>(ws, "label1").Text);
        Assert.Equal(1, ws.mapViewer1.GridType);
        Call(frmMain.Instance, "SaveProject");
        frmMain.Instance.ToolStripMenuItem_ClosePro_Click(null, EventArgs.Empty);
        Assert.Null(Document.ProcessMain);
        // Units and grid type are reset in memory, so the values asserted after reading can only
        // come from the saved files.
        Unit.UnitType = 0;
        ws.mapViewer1.GridType = 0;

        // Read reloads the settings file; ReadLastProject reopens the project saved above.
        Document.Read();
        Document.ReadLastProject();

        Assert.Equal(1, Unit.UnitType);
        // 0.3048 m per foot.
        Assert.Equal(0.3048, Unit.UnitRatio[0]);
        Assert.Equal("ft", Unit.Unitlable[0]);
        Assert.Equal(1, ws.mapViewer1.GridType);
        Assert.Equal(new[] { "a0010.20o", "b0010.20o" }, Document.ProcessMain.ObsFileList.Select(o => o.ObsBinName));
    }

    [Fact]
    public void EditingTheObservationGridUpdatesTheFilesAndDeletingUpdatesTheGrids()
    {
        frmWorkSpace ws = OpenProjectWithFiles();
        DataGridView grid = ws.dataGridView1;
        // Types into a cell of row 0 as a user would: the cell is made current and its row
        // selected, an edit starts, the text goes into the editing control and EndEdit commits it.
        Action<int, string> edit = (column, text) =>
        {
            grid.ClearSelection();
            grid.CurrentCell = grid.Rows[0].Cells[column];
            grid.Rows[0].Selected = true;
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            grid.EndEdit();
        };

        // Column 13 holds the antenna height, which sets both height fields of the header; column
        // 1 holds the station name.
        edit(13, "2.5");
        ObsFile a = Document.ProcessMain.ObsFileList[0];
        Assert.Equal(2.5, a.OFileHeader.AntiHeight);
        Assert.Equal(2.5, a.OFileHeader.trueAntiHeight);
        edit(1, "Z001");
        Assert.Equal("Z001", a.ObsStationName);
        // Renaming the station in the file grid also renames it in the station grid.
        Assert.Contains("Z001", Find<DataGridView>(ws, "dataGridViewStation").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));

        grid.ClearSelection();
        grid.Rows[1].Selected = true;
        // Answers Yes to the confirmation; deleting the second file leaves one station and no
        // baseline.
        MelrotorFixture.Handling(f => f.DialogResult = DialogResult.Yes, () => Call(ws, "cMenuObsfileDelete_Click", null, EventArgs.Empty));
        Assert.Equal(1, grid.Rows.Count);
        Assert.Equal(1, Find<DataGridView>(ws, "dataGridViewStation").Rows.Count);
        Assert.Empty(ws.dataGridView3.Rows);
    }

    [Fact]
    public void TheMapZoomsSelectsByBoxAndSavesItsPicture()
    {
        frmWorkSpace ws = OpenProjectWithFiles();
        MapViewer map = ws.mapViewer1;
        double scale = map.Convertor.Scale;
        // Zooming in at the centre must raise the scale.
        map.ZoomInAt(map.Width / 2, map.Height / 2);
        Assert.True(map.Convertor.Scale > scale);

        Station a = Document.ProcessMain.GetStation("A001"), b = Document.ProcessMain.GetStation("B001");
        // A box of ±1 around A's local n, e, with n as x and e as y, holds only A; the baseline
        // touching A is selected with it.
        Call(ws, "mapViewer1_OnSelection", new SelectionEvelope { x1 = a.LocalPlanePosition.n - 1, y1 = a.LocalPlanePosition.e - 1, x2 = a.LocalPlanePosition.n + 1, y2 = a.LocalPlanePosition.e + 1 });
        Assert.True(a.IsSelected);
        Assert.False(b.IsSelected);
        Assert.True(Document.ProcessMain.BaselineList[0].IsSelected);

        string picture = Path.Combine(dir, "map.jpg");
        // The saved picture has the map control's width.
        map.SavePicture(picture);
        using (Image image = Image.FromFile(picture))
            Assert.Equal(map.Width, image.Width);
    }
}

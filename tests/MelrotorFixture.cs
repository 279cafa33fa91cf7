using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MELROTOR;
using PostProcess;

// What the MELROTOR window tests share: a temporary folder, the program as Program.Main starts it (the cultures of its
// settings' language, then the settings with the ellipsoid table) and its main window; Dispose closes the project
// without asking and puts back Settings.txt and the cultures.
public abstract class MelrotorFixture : IDisposable
{
    protected static readonly string Bin = Path.GetDirectoryName(typeof(Document).Assembly.Location);
    protected static readonly string Data = Path.Combine(Bin, "data", "melrotor");
    protected readonly string dir = Path.Combine(Path.GetTempPath(), "melrotor" + Guid.NewGuid().ToString("N"));
    readonly string settings = Path.Combine(Bin, "Settings.txt");
    readonly string savedSettings;
    readonly CultureInfo ui = Thread.CurrentThread.CurrentUICulture, culture = Thread.CurrentThread.CurrentCulture;

    protected MelrotorFixture()
    {
        Directory.CreateDirectory(dir);
        savedSettings = File.Exists(settings) ? File.ReadAllText(settings) : null;
        Document.ReadLang();
        Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(Document.GetUILanguageString());
        Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(Document.GetThreadLanguageString());
        Document.Read();
        frmMain.Instance.Show();
    }

    public virtual void Dispose()
    {
        if (Document.ProcessMain != null)
        {
            Document.ProcessMain.IsProjectSaved = true;
            frmMain.Instance.ToolStripMenuItem_ClosePro_Click(null, EventArgs.Empty);
        }
        if (savedSettings != null)
            File.WriteAllText(settings, savedSettings);
        Thread.CurrentThread.CurrentUICulture = ui;
        Thread.CurrentThread.CurrentCulture = culture;
        Directory.Delete(dir, true);
    }

    // A new project of these files of tests/data/melrotor, set in the main window as the program sets a project.
    protected PostProjectDoc Project(string name, params string[] files)
    {
        PostProjectDoc doc = new PostProjectDoc(dir, name);
        Call(frmMain.Instance, "SetProject", doc);
        doc.LoadObsFile(files.Select(f => Path.Combine(Data, f)).ToArray());
        frmWorkSpace.Instance.UPdateAll();
        return doc;
    }

    protected static object Call(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
    }

    // Runs action while a timer hands each modal window it opens (message boxes, dialogs) to handle.
    internal static void Handling(Action<Form> handle, Action action)
    {
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(handle);
        timer.Start();
        action();
        timer.Stop();
    }

    // Lets the window's message loop run what the workspace, the message bar and the solve thread posted to it.
    protected static void Pump()
    {
        for (int i = 0; i < 20; i++)
        {
            Application.DoEvents();
            Thread.Sleep(50);
        }
    }
}

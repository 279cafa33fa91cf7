/*
 * UI tests for the datum-editing control and for the DormeNia editor. They drive real forms and
 * find child controls by name, then check what reaches the .dam, .QUADATIA and .GNS files on disk.
 * Each test works in a fresh temp folder. Expected texts are read with the UI culture set to
 * en-US. Modal message boxes raised during an action are closed and counted, or read through the
 * fixture's handler, so that invalid input can be checked without blocking.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QUADATIA.CoordLib;
using QUADATIA.CoordSetCE;
using Xunit;

namespace Tests
{
    public class CoordSetCETests
    {
        /// <summary>
        /// The folder of the test assembly, which holds the ellipsoid lists, the sample files and
        /// DormeNia.exe.
        /// </summary>
        static readonly string Bin = Path.GetDirectoryName(typeof(CoordSetCETests).Assembly.Location);

        /// <summary>
        /// Any earlier run's folder is deleted with its contents and then recreated empty.
        /// </summary>
        static string NewDir(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), name);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            return dir;
        }

        static T Find<T>(Control parent, string name) where T : Control
        {
            // The search covers nested containers, and Single fails the test if the name matches
            // no control or more than one.
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>Runs the action and closes the message boxes it opens; gives their number.</summary>
        static int ClosingMessageBoxes(Form owner, Action action)
        {
            int closed = 0;
            // A WinForms Timer ticks on the UI thread's message loop. A modal box opened inside
            // the action runs that loop, so every 200 ms all modal forms other than the owner are
            // closed and counted.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != owner && f.Modal).ToList())
                {
                    f.Close();
                    closed++;
                }
            };
            timer.Start();
            action();
            timer.Stop();
            return closed;
        }

        [Fact]
        public void DatumIsShownChangedAndSaved()
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            string dir = NewDir("coordsetce");
            // Source ellipsoid index 2 is expected to show as "WGS 84". Local ellipsoid 0 is
            // expected to show a 6378245 m axis in the control's own ellipsoid list.
            QUADATIADatumPar dp = new QUADATIADatumPar { SouceEllips = 2, LocalEllips = 0, ProjModel = 4, ConvertModel = 1 };
            dp.SPs.DX = -120.5;
            using (StreamWriter sw = new StreamWriter(Path.Combine(dir, "Test.dam")))
                dp.DataTextOut(sw, null, true);
            using (Form form = new Form())
            {
                CoordSetCE control = new CoordSetCE { SysPath = Bin, GeoPath = dir, ProjPath = dir, Dock = DockStyle.Fill };
                form.Controls.Add(control);
                form.Show();
                // InitControl runs after the form is shown and before LoadDatum.
                control.InitControl();
                Assert.True(control.LoadDatum("Test"));
                Assert.Equal("WGS 84", Find<ComboBox>(control, "cBSEllipse").Text);
                Assert.Equal("6378245", Find<TextBox>(control, "textDA").Text);
                Assert.Equal(4, Find<ComboBox>(control, "cBProjection").SelectedIndex);
                Assert.Equal("-120.5", Find<TextBox>(control, "tbdx").Text);

                Find<ComboBox>(control, "cBDEllipse").SelectedIndex = 1;
                Find<ComboBox>(control, "cBProjection").SelectedIndex = 0;
                Find<TextBox>(control, "tbdx").Text = "-99.25";
                Find<TextBox>(control, "tbDatumNames").Text = "Changed";
                Assert.True(control.SaveDatumFromUI());
                bool ok = false;
                // The datum is saved under the name typed in the name box, so the file read back
                // is Changed.dam.
                QUADATIADatumPar back = QUADATIA.CoordSetCE.DatumReader.ReadDatumPar(Path.Combine(dir, "Changed.dam"), ref ok, dir);
                Assert.Equal(1, back.LocalEllips);
                Assert.Equal(0, back.ProjModel);
                Assert.Equal(-99.25, back.SPs.DX);

                // a parameter box that does not parse leaves all of its editor's parameters as they were
                Find<TextBox>(control, "tbdx").Text = "-50";
                Find<TextBox>(control, "tbk").Text = "abc";
                Find<TextBox>(control, "tbna1").Text = "5";
                Find<TextBox>(control, "tbeA5").Text = "abc";
                Find<TextBox>(control, "tbDatumNames").Text = "Kept";
                Assert.True(control.SaveDatumFromUI());
                back = QUADATIA.CoordSetCE.DatumReader.ReadDatumPar(Path.Combine(dir, "Kept.dam"), ref ok, dir);
                // Because the scale box does not parse, the -50 typed into the shift box is not
                // saved, and DX stays at -99.25. Likewise "abc" in A5 keeps the typed 5 out of
                // N.A1.
                Assert.Equal(-99.25, back.SPs.DX);
                Assert.Equal(0, back.PolyFit.N.A1);

                // a projection row left with text that is no number: the format message, the value and row kept
                ListView rows = Find<ListView>(control, "listProjection");
                ListViewItem nf = rows.Items.Cast<ListViewItem>().Single(i => i.Text == "False northing");
                double northing = control.datumPar.PPs.NF;
                Find<TabControl>(control, "tabCtrlPar").SelectedTab = (TabPage)rows.Parent;
                nf.Selected = true;
                Find<TextBox>(control, "textInput").Text = "abc";
                // Clearing the selection commits the input box to the selected row, and the
                // non-number raises exactly one message box.
                Assert.Equal(1, ClosingMessageBoxes(form, () => rows.SelectedIndices.Clear()));
                Assert.Equal(northing, control.datumPar.PPs.NF);
                Assert.NotEqual("abc", nf.SubItems[1].Text);

                Find<TextBox>(control, "tbDatumNames").Text = "";
                bool saved = true;
                // An empty datum name is refused with one message, and SaveDatumFromUI returns
                // false.
                Assert.Equal(1, ClosingMessageBoxes(form, () => saved = control.SaveDatumFromUI()));
                Assert.False(saved);
            }
        }

        [Fact]
        public void DormeNiaOpensDatumAndPointFiles()
        {
            string dir = NewDir("dormenia");
            // The copies are made under new names, and the editor is expected to take the file's
            // base name, "site", as the datum name.
            File.Copy(Path.Combine(Bin, "sample.QUADATIA"), Path.Combine(dir, "site.QUADATIA"));
            File.Copy(Path.Combine(Bin, "sample.GNS"), Path.Combine(dir, "known.GNS"));
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            using (DormeNia.Mainfrm datum = new DormeNia.Mainfrm(Path.Combine(dir, "site.QUADATIA")))
            {
                datum.Show();
                Assert.Equal(-120.5, datum.coordSet.datumPar.SPs.DX);
                Assert.Equal("site", Find<TextBox>(datum.coordSet, "tbDatumNames").Text);
                Assert.True(datum.SaveFile());
            }
            bool ok = false;
            Assert.Equal(-120.5, QUADATIA.CoordSetCE.DatumReader.ReadDatumPar(Path.Combine(dir, "site.QUADATIA"), ref ok, dir).SPs.DX);

            using (DormeNia.Mainfrm points = new DormeNia.Mainfrm(Path.Combine(dir, "known.GNS")))
            {
                points.Show();
                Assert.Equal(new[] { "BM01", "BM02", "BM03" }, points.pointGrid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => (string)r.Cells[0].Value).ToArray());
                // Cell 3 of the second row is its height, and it is saved with three decimals as
                // 50.500.
                points.pointGrid.Rows[1].Cells[3].Value = "50.5";
                Assert.True(points.SaveFile());
            }
            Assert.Contains("BM02,3436521.003,501342.557,50.500", File.ReadAllText(Path.Combine(dir, "known.GNS")));

            foreach (string arg in new[] { Path.Combine(dir, "missing.QUADATIA"), Path.Combine(Bin, "Settings.txt") })
            {
                // The editor is also started as a separate process under mono, once with a file
                // that does not exist and once with a file of another kind. It must exit with code
                // 0 within 30 s.
                Process p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "DormeNia.exe") + "\" \"" + arg + "\"") { UseShellExecute = false });
                Assert.True(p.WaitForExit(30000));
                Assert.Equal(0, p.ExitCode);
            }
        }

        [Fact]
        public void DormeNiaReportsAPointFileItCannotReadAndLeavesIt()
        {
            string path = Path.Combine(NewDir("dormenia-bad"), "known.GNS");
            // The appended row's northing contains letters, so the whole file fails to read.
            File.WriteAllText(path, File.ReadAllText(Path.Combine(Bin, "sample.GNS")) + "Q4,35OO300.1,498000.0,50.0,\n");
            string text = File.ReadAllText(path), shown = null;
            DormeNia.Mainfrm points = null;
            MelrotorFixture.Handling(f =>
            {
                shown = (string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                f.Close();
            }, () => points = new DormeNia.Mainfrm(path));
            using (points)
            {
                points.Show();
                // The message is the resource text followed by the file path. The grid stays
                // empty, saving is refused, and the file keeps its exact original text.
                Assert.Equal(new System.Resources.ResourceManager("DormeNia.Properties.Resources", typeof(DormeNia.Mainfrm).Assembly).GetString("strFailed2Read") + path, shown);
                Assert.Equal(0, points.pointGrid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
                Assert.False(points.SaveFile());
            }
            Assert.Equal(text, File.ReadAllText(path));
        }
    }
}

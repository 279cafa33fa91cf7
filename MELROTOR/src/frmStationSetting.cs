/*
 * Edits the selected stations of the open project through one shared form. Refresh loads the
 * selection from Document.ProcessMain and records the coordinate text it shows. btOK_Click writes
 * the comment to every selected station, but writes the name and WGS84 coordinates only when
 * exactly one station is selected. Renaming moves the station's observation files to the new name,
 * so the edited station can become a different object. After a move or rename, the geodetic
 * position and the baselines touching the station are recomputed before the workspace views
 * refresh.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Graphic;
using MELROTOR.Properties;
using Position;
using PostProcess;

namespace MELROTOR
{
    /// <summary>
    /// 测站设置：选中测站的名称、备注与WGS84坐标。选中多个测站时只改备注。
    /// 唯一实例，关闭时只隐藏；Refresh重新读入当前选中的测站。
    /// </summary>
    public class frmStationSetting : frmItemSetting
    {
        private static frmStationSetting s_Instance;
        public static frmStationSetting Instance
        {
            get
            {
                // A new form is built when the previous one was disposed, so Instance never
                // returns a dead form.
                if (s_Instance == null || s_Instance.IsDisposed)
                    s_Instance = new frmStationSetting();
                return s_Instance;
            }
        }

        private TextBox tbName = new TextBox();
        private TextBox tbComment = new TextBox();
        private TextBox[] tbXYZ = { new TextBox(), new TextBox(), new TextBox() };
        private Label[] lbXYZ = new Label[3];
        /// <summary>读入时坐标框的文字，未改动的坐标不写回</summary>
        private string[] loadedXYZ = new string[3];

        private frmStationSetting()
        {
            Text = Resources.lbStationName;
            AddRow(Resources.strName, tbName);
            AddRow(Resources.strDescription, tbComment);
            for (int i = 0; i < 3; i++)
                lbXYZ[i] = AddRow("", tbXYZ[i]);

            AddButtons(btOK_Click, 344);
        }

        private static List<Station> Selected()
        {
            // With no project open, an empty list comes back, which disables OK in Refresh and
            // makes btOK_Click return at once.
            if (Document.ProcessMain == null)
                return new List<Station>();
            return Document.ProcessMain.StationList.FindAll(s => s.IsSelected);
        }

        /// <summary>测站名只能在只选一个、且有观测文件的测站上修改（改名即改其观测文件的点名）</summary>
        private static bool HasObsFiles(Station st)
        {
            return Document.ProcessMain.ObsFileList.Exists(f => f.ObsStation == st);
        }

        /// <summary>读入当前选中的测站</summary>
        public override void Refresh()
        {
            List<Station> sel = Selected();
            string[] axis = { "X", "Y", "Z" };
            for (int i = 0; i < 3; i++)
            {
                lbXYZ[i].Text = Unit.GetLabel(axis[i] + "(m)");
                tbXYZ[i].Text = "";
            }
            tbName.Text = "";
            tbComment.Text = "";
            btOK.Enabled = sel.Count > 0;
            bool single = sel.Count == 1;
            // && short-circuits, so sel[0] and Document.ProcessMain are touched only when exactly
            // one station is selected.
            tbName.Enabled = single && HasObsFiles(sel[0]);
            for (int i = 0; i < 3; i++)
                tbXYZ[i].Enabled = single;
            if (sel.Count > 0)
            {
                tbName.Text = single ? sel[0].StationName : "";
                // With several stations selected, the first one's comment is shown, and OK writes
                // the box text to all of them.
                tbComment.Text = sel[0].StComment;
            }
            if (single)
            {
                SpatialPosition p = sel[0].WGSSpatialPosition;
                tbXYZ[0].Text = Math.Round(Unit.Convert("m", p.x), 4).ToString();
                tbXYZ[1].Text = Math.Round(Unit.Convert("m", p.y), 4).ToString();
                tbXYZ[2].Text = Math.Round(Unit.Convert("m", p.z), 4).ToString();
            }
            for (int i = 0; i < 3; i++)
                loadedXYZ[i] = tbXYZ[i].Text;
            base.Refresh();
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            List<Station> sel = Selected();
            if (sel.Count == 0)
                return;
            string name = tbName.Text.Trim();
            SpatialPosition p = sel[0].WGSSpatialPosition;
            double[] xyz = { p.x, p.y, p.z };
            bool moved = false;
            bool bad = tbName.Enabled && name == "";
            // Coordinates start from the stored values, and only edited axes replace them; with
            // several stations selected the loop does not run.
            for (int i = 0; i < 3 && sel.Count == 1; i++)
            {
                if (tbXYZ[i].Text == loadedXYZ[i])
                    continue;
                double v;
                // A failed parse leaves v at 0, but bad makes the method return before anything is
                // stored.
                if (!double.TryParse(tbXYZ[i].Text, out v))
                    bad = true;
                xyz[i] = Unit.Con2Meter("m", v);
                moved = true;
            }
            if (bad)
            {
                MessageBox.Show(Resources.strInputInvalid, Resources.strNotice, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Station st = sel[0];
            bool renamed = tbName.Enabled && name != st.StationName;
            if (renamed)
            {
                // 测站由同名观测文件构成：改各文件的点名，文件归入该名的测站（没有则新建）
                Station old = st;
                // Tested before the files are renamed, because afterwards a station of the new
                // name is looked up to continue with.
                bool isNew = Document.ProcessMain.GetStation(name) == null;
                // FindAll gives a separate list, so the loop is unaffected if renaming changes
                // ObsFileList.
                foreach (ObsFile f in Document.ProcessMain.ObsFileList.FindAll(o => o.ObsStation == old))
                    Document.ProcessMain.ChangObsFileMarkerName(f.ObsBinName, name);
                st = Document.ProcessMain.GetStation(name);
                if (isNew)
                {
                    // 只是改名：新测站保留原来的坐标
                    st.WGSSpatialPosition = old.WGSSpatialPosition;
                    st.LocalPlanePosition = old.LocalPlanePosition;
                }
                st.IsSelected = true;
                // The station the files now belong to is selected and put into sel, so the comment
                // and coordinates below go to it rather than the old one.
                sel[0] = st;
            }
            foreach (Station s in sel)
                s.StComment = tbComment.Text;
            if (moved)
                st.WGSSpatialPosition = new SpatialPosition(xyz[0], xyz[1], xyz[2]);
            if (moved || renamed)
            {
                st.WGSGeoPosition = st.WGSSpatialPosition.ConvertToGeoPosition();
                // 基线的近似长度由两端测站的坐标算出
                foreach (BaseLine b in Document.ProcessMain.BaselineList)
                {
                    if (b.RefObsfile.ObsStation == st || b.MovObsfile.ObsStation == st)
                        b.Update();
                }
            }
            Document.ProcessMain.IsProjectSaved = false;

            // A rename changes the set of stations, so every view is rebuilt. Otherwise only the
            // station list, the baselines (when coordinates moved) and the plot are refreshed.
            if (renamed)
            {
                frmWorkSpace.Instance.UPdateAll();
            }
            else
            {
                frmWorkSpace.Instance.UPdateStation();
                if (moved)
                    frmWorkSpace.Instance.UPdateBaseline();
                frmWorkSpace.Instance.UpdatePlot();
            }
            // The form is hidden rather than closed, so Instance keeps returning this same form.
            Hide();
        }
    }
}

/*
 * Edits the selected control points of Document.AjustMain: name, description, the WGS84 and local
 * control switches, and, for each of the six components, a value, a constraint check box and a
 * standard error. Refresh fills the controls from the first selected point and remembers the
 * coordinate texts. btOK_Click parses everything and writes name and coordinates only to a single
 * selected point, and only when they changed. It then copies the constraint settings to all
 * selected points and tells frmWorkSpace to redraw. Lengths pass through Unit.Convert for display
 * and Unit.Con2Meter when read back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Graphic;
using MELROTOR.Properties;
using NetAdjust;
using Position;
using QUADATIA.CoordLib;

namespace MELROTOR
{
    /// <summary>
    /// 控制点设置：选中控制点的点名、备注、WGS84坐标(B,L,H)与地方坐标(N,E,U)，以及各分量是否参与约束和它们的中误差。
    /// 选中多个控制点时点名与坐标不能改，约束、中误差与备注对每个选中点都生效。
    /// 唯一实例，关闭时只隐藏；Refresh重新读入当前选中的控制点。
    /// </summary>
    public class frmControlPointSetting : frmItemSetting
    {
        private static frmControlPointSetting s_Instance;
        public static frmControlPointSetting Instance
        {
            get
            {
                if (s_Instance == null || s_Instance.IsDisposed)
                    s_Instance = new frmControlPointSetting();
                return s_Instance;
            }
        }

        private TextBox tbName = new TextBox();
        private TextBox tbComment = new TextBox();
        private CheckBox cbWGS84 = new CheckBox();
        private CheckBox cbLocal = new CheckBox();
        /// <summary>0-2为B、L、H，3-5为N、E、U</summary>
        private TextBox[] tbValue = new TextBox[6];
        /// <summary>
        /// Per-component constraint switch, in the same index order as tbValue.
        /// </summary>
        private CheckBox[] cbItem = new CheckBox[6];
        /// <summary>
        /// Standard error per component in displayed units, in the same index order.
        /// </summary>
        private TextBox[] tbStd = new TextBox[6];
        private Label[] lbValue = new Label[6];
        private Label lbStd = new Label();
        /// <summary>读入时坐标框的文字，未改动的坐标不写回</summary>
        private string[] loaded = new string[6];

        private frmControlPointSetting()
        {
            Text = Resources.strPoints;
            AddLabel(Resources.Str_pointname, 12);
            tbName.SetBounds(96, y, 244, 22);
            y += 30;
            AddLabel(Resources.strDescription, 12);
            tbComment.SetBounds(96, y, 244, 22);
            y += 30;
            Controls.Add(tbName);
            Controls.Add(tbComment);
            // lbStd heads the std column and sits on the WGS84 header row.
            lbStd.SetBounds(260, y + 3, 84, 20);
            Controls.Add(lbStd);
            cbWGS84.Text = "WGS84";
            cbWGS84.SetBounds(12, y, 200, 22);
            Controls.Add(cbWGS84);
            y += 26;
            for (int i = 0; i < 6; i++)
            {
                // The local header check box goes between the B, L, H rows and the N, E, U rows.
                if (i == 3)
                {
                    cbLocal.Text = Resources.strLocalCoordinate;
                    cbLocal.SetBounds(12, y, 200, 22);
                    Controls.Add(cbLocal);
                    y += 26;
                }
                // AddLabel reads y, so it must run before y advances for this row.
                lbValue[i] = AddLabel("", 24);
                tbValue[i] = new TextBox();
                tbValue[i].SetBounds(96, y, 132, 22);
                cbItem[i] = new CheckBox();
                cbItem[i].SetBounds(236, y, 20, 22);
                tbStd[i] = new TextBox();
                tbStd[i].SetBounds(260, y, 80, 22);
                Controls.AddRange(new Control[] { tbValue[i], cbItem[i], tbStd[i] });
                y += 28;
            }

            AddButtons(btOK_Click, 352);
        }

        private Label AddLabel(string text, int x)
        {
            Label lb = new Label();
            lb.Text = text;
            // The label spans from x up to the edit boxes at 96, so indented labels are narrower.
            lb.SetBounds(x, y + 3, 96 - x, 20);
            Controls.Add(lb);
            return lb;
        }

        private static List<ControlPoint> Selected()
        {
            if (Document.AjustMain == null)
                return new List<ControlPoint>();
            // Without an adjustment project the list is empty; otherwise it keeps ControlPoints
            // order.
            return Document.AjustMain.ControlPoints.FindAll(p => p.IsSelected);
        }

        /// <summary>读入当前选中的控制点（多个时显示第一个）</summary>
        public override void Refresh()
        {
            List<ControlPoint> sel = Selected();
            string[] names = { Resources.lbWGS84latitude, Resources.lbWGS84longitude, Unit.GetLabel(Resources.strEllipsoidH),
                Unit.GetLabel(Resources.lbNorth + "(m)"), Unit.GetLabel(Resources.lbEast + "(m)"), Unit.GetLabel(Resources.lbUp + "(m)") };
            lbStd.Text = Unit.GetLabel(Resources.strErrorStd + "(m)");
            // Name and coordinates are editable only for exactly one point; with several selected
            // they stay blank and disabled.
            bool single = sel.Count == 1;
            btOK.Enabled = sel.Count > 0;
            tbName.Enabled = single;
            // With nothing selected, a new ControlPoint supplies the values shown.
            ControlPoint cp = sel.Count > 0 ? sel[0] : new ControlPoint();
            tbName.Text = single ? cp.PointName : "";
            tbComment.Text = cp.Comment;
            cbWGS84.Checked = cp.IsWGS84Controled;
            cbLocal.Checked = cp.IsLocalControled;
            string[] values = new string[6];
            if (single)
            {
                GeoPosition geo = cp.WGS84GeoPos;
                // Latitude and longitude are shown as degree:minute:second text produced by
                // Coord.Radian2DMS.
                values[0] = Coord.Radian2DMS(3, geo.b, false, true);
                values[1] = Coord.Radian2DMS(3, geo.l, false, false);
                values[2] = Math.Round(Unit.Convert("m", geo.h), 4).ToString();
                values[3] = Math.Round(Unit.Convert("m", cp.LocalPos.n), 4).ToString();
                values[4] = Math.Round(Unit.Convert("m", cp.LocalPos.e), 4).ToString();
                values[5] = Math.Round(Unit.Convert("m", cp.LocalPos.u), 4).ToString();
            }
            for (int i = 0; i < 6; i++)
            {
                lbValue[i].Text = names[i];
                tbValue[i].Text = values[i] ?? "";
                tbValue[i].Enabled = single;
                // Remembers the text as shown, so btOK_Click can tell an edited coordinate from
                // one that was only displayed in rounded form.
                loaded[i] = tbValue[i].Text;
                cbItem[i].Checked = i < 3 ? cp.WGS84ControlItems[i] : cp.LocalControlItems[i - 3];
                double std = i < 3 ? cp.WGS84ControlStd[i] : cp.LocalControlStd[i - 3];
                tbStd[i].Text = Math.Round(Unit.Convert("m", std), 4).ToString();
            }
            base.Refresh();
        }

        /// <summary>度:分:秒（如 -030:15:20.12345）转为弧度</summary>
        private static bool ParseDMS(string text, out double radian)
        {
            radian = 0;
            double part;
            // Every colon-separated part must parse as a number before the text is passed to
            // Coord.DMSParser; an empty part or a letter makes this return false.
            foreach (string s in text.Trim().Split(':'))
            {
                if (!double.TryParse(s, out part))
                    return false;
            }
            radian = Coord.DMSParser(3, text.Trim());
            return true;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            List<ControlPoint> sel = Selected();
            if (sel.Count == 0)
                return;
            ControlPoint first = sel[0];
            GeoPosition geo = first.WGS84GeoPos;
            // Starts from the point's stored coordinates, so components that weren't edited keep
            // their full precision.
            double[] values = { geo.b, geo.l, geo.h, first.LocalPos.n, first.LocalPos.e, first.LocalPos.u };
            double[] std = new double[6];
            // bad collects every input error. A blank name counts only when a single point is
            // selected.
            bool bad = sel.Count == 1 && tbName.Text.Trim() == "";
            bool geoChanged = false, localChanged = false;
            for (int i = 0; i < 6; i++)
            {
                // Std boxes are parsed whatever the number of selected points, then converted to
                // metres.
                bad |= !double.TryParse(tbStd[i].Text, out std[i]);
                std[i] = Unit.Con2Meter("m", std[i]);
                // With several points selected, or when a box is untouched, the coordinate is
                // skipped and keeps its stored value.
                if (sel.Count > 1 || tbValue[i].Text == loaded[i])
                    continue;
                double v;
                if (i < 2)
                {
                    // The first two components are angles in D:M:S text; the others are lengths in
                    // displayed units.
                    bad |= !ParseDMS(tbValue[i].Text, out v);
                }
                else
                {
                    bad |= !double.TryParse(tbValue[i].Text, out v);
                    v = Unit.Con2Meter("m", v);
                }
                values[i] = v;
                // Marks which coordinate set needs rebuilding. Editing one component replaces the
                // whole GeoPosition or PlanePosition.
                if (i < 3)
                    geoChanged = true;
                else
                    localChanged = true;
            }
            string name = tbName.Text.Trim();
            if (bad)
            {
                MessageBox.Show(Resources.strInputInvalid, Resources.strNotice, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // A new name is rejected if any control point already uses it, so two control points
            // can't share a name.
            bool renamed = sel.Count == 1 && name != first.PointName;
            if (renamed && Document.AjustMain.ControlPoints.Exists(p => p.PointName == name))
            {
                MessageBox.Show(name + " " + Resources.strSameCPointNameinProject, Resources.strNotice, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Nothing is written until every check has passed, so rejected input leaves all points
            // untouched.
            if (renamed)
                first.PointName = name;
            if (geoChanged)
                first.WGS84GeoPos = new GeoPosition(values[0], values[1], values[2]);
            if (localChanged)
                first.LocalPos = new PlanePosition(values[3], values[4], values[5]);
            // Comment, switches, constraint flags and stds go to every selected point, all taken
            // from the same arrays.
            foreach (ControlPoint cp in sel)
            {
                cp.Comment = tbComment.Text;
                cp.IsWGS84Controled = cbWGS84.Checked;
                cp.IsLocalControled = cbLocal.Checked;
                for (int i = 0; i < 3; i++)
                {
                    cp.WGS84ControlItems[i] = cbItem[i].Checked;
                    cp.WGS84ControlStd[i] = std[i];
                    cp.LocalControlItems[i] = cbItem[i + 3].Checked;
                    cp.LocalControlStd[i] = std[i + 3];
                }
            }

            // Updates the control point list, then the station list only after a rename, then the
            // plot.
            frmWorkSpace.Instance.UPdateControlPoint();
            // 测站表用点名标出有控制点的测站
            if (renamed)
                frmWorkSpace.Instance.UPdateStation();
            frmWorkSpace.Instance.UpdatePlot();
            Hide();
        }
    }
}

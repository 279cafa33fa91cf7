/*
 * Builds a form row by row with the frmDialog helpers. The radio buttons switch the three value
 * labels between geodetic and local names. On OK, the inputs are checked and parsed into a new
 * ControlPoint. Latitude and longitude are read as colon-separated degree, minute and second
 * fields, and the other values as plain numbers passed through Unit.Con2Meter. A blank name or any
 * unparsable value shows a warning and keeps the dialog open.
 */
using System;
using System.Windows.Forms;
using Graphic;
using MELROTOR.Properties;
using NetAdjust;
using Position;
using QUADATIA.CoordLib;

namespace MELROTOR
{
    /// <summary>
    /// 新建控制点：点名、备注和一组已知坐标——WGS84的B,L,H（三维约束）或地方的N,E,U（地方约束），
    /// 与控制点文本文件读入的点相同。ShowDialog返回OK后newCPoint是新点。
    /// </summary>
    public class frmNewControlPoint : frmDialog
    {
        /// <summary>
        /// Stays null unless OK succeeds.
        /// </summary>
        public ControlPoint newCPoint;

        private TextBox tbName = new TextBox();
        private TextBox tbComment = new TextBox();
        private RadioButton rbWGS84 = new RadioButton();
        private RadioButton rbLocal = new RadioButton();
        private TextBox[] tbValue = new TextBox[3];
        private Label[] lbValue = new Label[3];

        public frmNewControlPoint()
        {
            Text = Resources.strPoints;
            AddRow(Resources.Str_pointname, tbName);
            AddRow(Resources.strDescription, tbComment);
            rbWGS84.Text = "WGS84 (B,L,H)";
            rbLocal.Text = Resources.strLocalCoordinate + " (N,E,U)";
            // The radio pair shares the current row position y and then advances it by 30 itself.
            rbWGS84.SetBounds(12, y, 150, 22);
            rbLocal.SetBounds(170, y, 160, 22);
            rbWGS84.Checked = true;
            rbWGS84.CheckedChanged += (s, e) => ShowLabels();
            Controls.Add(rbWGS84);
            Controls.Add(rbLocal);
            y += 30;
            for (int i = 0; i < 3; i++)
            {
                tbValue[i] = new TextBox();
                // Labels are created empty and filled by ShowLabels. One handler on rbWGS84 is
                // enough, because the two buttons always toggle together.
                lbValue[i] = AddRow("", tbValue[i]);
            }
            ShowLabels();

            AddButtons(btOK_Click, 344);
        }

        private void ShowLabels()
        {
            string[] names = rbWGS84.Checked
                ? new[] { Resources.lbWGS84latitude, Resources.lbWGS84longitude, Unit.GetLabel(Resources.strEllipsoidH) }
                : new[] { Unit.GetLabel(Resources.lbNorth + "(m)"), Unit.GetLabel(Resources.lbEast + "(m)"), Unit.GetLabel(Resources.lbUp + "(m)") };
            for (int i = 0; i < 3; i++)
                lbValue[i].Text = names[i];
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // B、L为度:分:秒（如 030:15:20.12345），其余为长度
            double[] v = new double[3];
            bool bad = tbName.Text.Trim() == "";
            for (int i = 0; i < 3; i++)
            {
                string text = tbValue[i].Text.Trim();
                if (rbWGS84.Checked && i < 2)
                {
                    // Every colon-separated part must be numeric, so 030:15:20.12345 passes and
                    // 30:1a does not. Once anything is bad, including the name, later angle fields
                    // are set to 0 instead of parsed.
                    bad |= text == "" || !Array.TrueForAll(text.Split(':'), s => { double d; return double.TryParse(s, out d); });
                    v[i] = bad ? 0 : Coord.DMSParser(3, text);
                }
                else
                {
                    bad |= !double.TryParse(text, out v[i]);
                    // In WGS84 mode this is only the height; in local mode it is all three values.
                    v[i] = Unit.Con2Meter("m", v[i]);
                }
            }
            if (bad)
            {
                MessageBox.Show(Resources.strInputInvalid, Resources.strNotice, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            ControlPoint cp = new ControlPoint();
            cp.PointName = tbName.Text.Trim();
            cp.Comment = tbComment.Text;
            if (rbWGS84.Checked)
            {
                cp.IsWGS84Controled = true;
                // All three coordinates of the new point are marked as controlled.
                cp.WgsCoordType = 1;
                cp.WGS84ControlItems = new bool[] { true, true, true };
                // B, L, H are converted to a spatial position, which is the form WGS84SpaPos
                // holds.
                cp.WGS84SpaPos = new GeoPosition(v[0], v[1], v[2]).ConvertToSpatialPosition();
            }
            else
            {
                cp.IsLocalControled = true;
                cp.LocalControlItems = new bool[] { true, true, true };
                cp.LocalPos = new PlanePosition(v[0], v[1], v[2]);
            }
            newCPoint = cp;
            DialogResult = DialogResult.OK;
        }
    }
}

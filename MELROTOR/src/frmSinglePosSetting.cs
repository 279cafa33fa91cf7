/*
 * Edits the single-point epoch interval and which of GPS, GLONASS, BDS and Galileo take part.
 * OnLoad fills the controls from Gap and UsedSystem, and btOK_Click validates them and writes both
 * fields back. UsedSystem entries beyond the four shown boxes are kept unchanged.
 */
using System;
using System.Windows.Forms;
using MELROTOR.Properties;

namespace MELROTOR
{
    /// <summary>
    /// 单点定位设置：历元间隔与参与定位的卫星系统。调用者先填入上次的设置，ShowDialog返回OK后读回。
    /// </summary>
    public class frmSinglePosSetting : frmDialog
    {
        /// <summary>历元间隔(s)，0表示尚未设置</summary>
        public double Gap;
        /// <summary>GPS,GLONASS,COMPASS,Galileo,QZSS,IRNSS：1为参与定位</summary>
        public int[] UsedSystem;

        private TextBox tbGap = new TextBox();
        private CheckBox[] cbSys = new CheckBox[4];

        public frmSinglePosSetting()
        {
            Text = Resources.Single;

            AddRow(Resources.lbInterval + "(s)", tbGap);
            Label lbSys = new Label();
            lbSys.Text = Resources.strSystem;
            lbSys.SetBounds(12, 45, 120, 20);
            string[] names = { "GPS", "GLONASS", "BDS", "Galileo" };
            for (int i = 0; i < 4; i++)
            {
                cbSys[i] = new CheckBox();
                cbSys[i].Text = names[i];
                // A 2 by 2 grid: GPS and GLONASS on the row at 42, BDS and Galileo 24 px lower. i
                // % 2 shifts the second column 98 px to the right.
                cbSys[i].SetBounds(136 + (i % 2) * 98, 42 + (i / 2) * 24, 96, 22);
            }
            Controls.Add(lbSys);
            Controls.AddRange(cbSys);
            y = 78;
            AddButtons(btOK_Click, 344);
        }

        /// <summary>未设置过的结果（间隔为0、没有系统）用60秒与GPS+GLONASS+BDS</summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (UsedSystem == null || Array.TrueForAll(UsedSystem, s => s == 0))
                UsedSystem = new int[] { 1, 1, 1, 0, 0, 0 };
            // A Gap of 0 or less shows 60 s in the box, but the field itself changes only on OK.
            tbGap.Text = (Gap > 0 ? Gap : 60).ToString();
            for (int i = 0; i < 4; i++)
                cbSys[i].Checked = i < UsedSystem.Length && UsedSystem[i] == 1;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            double gap;
            bool any = Array.Exists(cbSys, c => c.Checked);
            // The interval must be above zero and at least one system must be checked; otherwise
            // the dialog stays open with the fields unchanged.
            if (!double.TryParse(tbGap.Text, out gap) || gap <= 0 || !any)
            {
                MessageBox.Show(Resources.strInputInvalid, Resources.strNotice, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // QZSS与IRNSS不在这里选择，保留原来的值
            int[] sys = new int[Math.Max(6, UsedSystem.Length)];
            // OnLoad has already replaced a null UsedSystem, so there is always an array to copy
            // from.
            Array.Copy(UsedSystem, sys, UsedSystem.Length);
            for (int i = 0; i < 4; i++)
                sys[i] = cbSys[i].Checked ? 1 : 0;
            UsedSystem = sys;
            Gap = gap;
            DialogResult = DialogResult.OK;
        }
    }
}

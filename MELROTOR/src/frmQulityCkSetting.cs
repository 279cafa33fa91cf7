/*
 * Collects the quality-check limits in a small dialog. The constructor stacks one label and text
 * box per setting down the form by advancing y. OnLoad copies the public fields into the controls,
 * seeding defaults when UsedSystem is null. btOK_Click parses and range-checks every box before
 * writing the values back to the same fields. Callers set the fields before ShowDialog and read
 * them back only after it returns OK, because a rejected input leaves them unchanged.
 */
using System;
using System.Windows.Forms;
using MELROTOR.Properties;

namespace MELROTOR
{
    /// <summary>
    /// 观测数据质量检核设置。调用者先填入上次检核的设置，ShowDialog返回OK后读回。
    /// </summary>
    public class frmQulityCkSetting : frmDialog
    {
        /// <summary>截止高度角(度)</summary>
        public double elemask;
        /// <summary>采样间隔(s)</summary>
        public float interval;
        /// <summary>GPS,GLONASS,BDS：1为参与检核；null表示尚未检核过</summary>
        public short[] UsedSystem;
        /// <summary>数据完整率下限(%)</summary>
        public float useRatiolimit;
        /// <summary>MP1、MP2多路径均方根上限(m)</summary>
        public float mp1limit, mp2limit;
        /// <summary>每千个观测值允许的周跳数</summary>
        public int slipevery1000obs;

        private TextBox tbElemask, tbInterval, tbRatio, tbMp1, tbMp2, tbSlips;
        private CheckBox[] cbSys = new CheckBox[3];

        public frmQulityCkSetting()
        {
            Text = Resources.strQualityChecks.TrimEnd('：', ':');
            StartPosition = FormStartPosition.CenterScreen;
            tbElemask = AddRow(Resources.Str_ele);
            tbInterval = AddRow(Resources.lbInterval + "(s)");
            AddLabel(Resources.strSystem);
            string[] names = { "GPS", "GLONASS", "BDS" };
            for (int i = 0; i < 3; i++)
            {
                cbSys[i] = new CheckBox();
                cbSys[i].Text = names[i];
                // Two boxes per row: i % 2 picks the column and i / 2 the row, so GPS sits at x
                // 176, GLONASS at x 260, and BDS at x 176 one row (24 px) lower.
                cbSys[i].SetBounds(176 + (i % 2) * 84, y + (i / 2) * 24, 82, 22);
                Controls.Add(cbSys[i]);
            }
            // Skips both check-box rows: 24 px for the second row plus the usual 30 px row step.
            y += 54;
            tbRatio = AddRow(Resources.strMinDataRatio);
            tbMp1 = AddRow(Resources.strMP1Limit);
            tbMp2 = AddRow(Resources.strMP2Limit);
            tbSlips = AddRow(Resources.strSlipsLimit);

            AddButtons(btOK_Click, 364);
        }

        private void AddLabel(string text)
        {
            Label lb = new Label();
            lb.Text = text;
            // Placed 3 px below y so the label text lines up with a 22 px text box at y; y itself
            // is not advanced here, so a lone label shares its line with the controls that follow.
            lb.SetBounds(12, y + 3, 160, 20);
            Controls.Add(lb);
        }

        private TextBox AddRow(string text)
        {
            AddLabel(text);
            TextBox tb = new TextBox();
            tb.SetBounds(176, y, 176, 22);
            Controls.Add(tb);
            // Each call moves the next row 30 px down, so rows appear in the order AddRow is
            // called.
            y += 30;
            return tb;
        }

        /// <summary>尚未检核过的文件用默认设置：GPS+GLONASS+BDS、15度、30秒、完整率80%、MP1 0.5m、MP2 0.65m、每千个观测值10个周跳</summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (UsedSystem == null)
            {
                UsedSystem = new short[] { 1, 1, 1 };
                elemask = 15;
                interval = 30;
                useRatiolimit = 80;
                mp1limit = 0.5f;
                mp2limit = 0.65f;
                slipevery1000obs = 10;
            }
            tbElemask.Text = elemask.ToString();
            tbInterval.Text = interval.ToString();
            for (int i = 0; i < 3; i++)
                cbSys[i].Checked = i < UsedSystem.Length && UsedSystem[i] == 1;
            tbRatio.Text = useRatiolimit.ToString();
            tbMp1.Text = mp1limit.ToString();
            tbMp2.Text = mp2limit.ToString();
            tbSlips.Text = slipevery1000obs.ToString();
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            double ele;
            float dt, ratio, mp1, mp2;
            int slips;
            // Accepted ranges are an elevation mask from 0 up to but not including 90, a data
            // ratio from 0 to 100, and an interval, MP limits and slip count that are not
            // negative. The slip count must also be a whole number, and at least one system must
            // be ticked.
            if (!double.TryParse(tbElemask.Text, out ele) || ele < 0 || ele >= 90
                || !float.TryParse(tbInterval.Text, out dt) || dt < 0
                || !float.TryParse(tbRatio.Text, out ratio) || ratio < 0 || ratio > 100
                || !float.TryParse(tbMp1.Text, out mp1) || mp1 < 0
                || !float.TryParse(tbMp2.Text, out mp2) || mp2 < 0
                || !int.TryParse(tbSlips.Text, out slips) || slips < 0
                || !Array.Exists(cbSys, c => c.Checked))
            {
                MessageBox.Show(Resources.strInputInvalid, Resources.strNotice, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Returning without setting DialogResult keeps the dialog open and leaves every
                // field as it was.
                return;
            }
            elemask = ele;
            interval = dt;
            // A new three-entry array is built in GPS, GLONASS, BDS order, whatever length the
            // previous array had.
            UsedSystem = new short[] { (short)(cbSys[0].Checked ? 1 : 0), (short)(cbSys[1].Checked ? 1 : 0), (short)(cbSys[2].Checked ? 1 : 0) };
            useRatiolimit = ratio;
            mp1limit = mp1;
            mp2limit = mp2;
            slipevery1000obs = slips;
            // Setting DialogResult closes the modal dialog, and it is set only after every field
            // holds its new value.
            DialogResult = DialogResult.OK;
        }
    }
}

/*
 * Keeps the baseline report settings and the dialog that edits them. BaselineReportConfig holds
 * the output format and six section switches. frmBaselineReportOptions shows them as three format
 * radio buttons and six check boxes. Each time the form becomes visible it copies config into the
 * controls. Only the OK handler copies the controls back and closes with DialogResult.OK, so a
 * cancelled dialog leaves config unchanged.
 */
using System;
using System.Windows.Forms;
using MELROTOR.Properties;

namespace MELROTOR
{
    /// <summary>
    /// 基线报告的格式与内容
    /// </summary>
    public class BaselineReportConfig
    {
        /// <summary>"txt"、"html"或"word"</summary>
        public string format = "txt";
        public bool Reference = true;
        public bool Rover = true;
        public bool Processingcontrols = true;
        public bool Tracking = true;
        public bool Baselinesolutions = true;
        public bool Ambiguities = true;
    }

    /// <summary>
    /// 基线报告设置：唯一实例，用ShowDialog打开；config是生成基线报告时所用的设置，确定后才改变。
    /// </summary>
    public class frmBaselineReportOptions : frmDialog
    {
        private static frmBaselineReportOptions s_Instance;
        public static frmBaselineReportOptions Instance
        {
            get
            {
                if (s_Instance == null || s_Instance.IsDisposed)
                    s_Instance = new frmBaselineReportOptions();
                return s_Instance;
            }
        }

        /// <summary>
        /// Lives as long as the single instance does, so the choices carry over from one opening to
        /// the next.
        /// </summary>
        public BaselineReportConfig config = new BaselineReportConfig();

        /// <summary>
        /// Index i of formats matches rbFormat[i], so a radio button maps directly to its format
        /// string.
        /// </summary>
        private static readonly string[] formats = { "txt", "html", "word" };
        private RadioButton[] rbFormat = new RadioButton[3];
        /// <summary>参考站、流动站、处理控制、追踪、基线解、整周模糊度</summary>
        private CheckBox[] cbPart = new CheckBox[6];

        private frmBaselineReportOptions()
        {
            Text = Resources.strReportOptions;
            string[] formatNames = { "TXT", "HTML", "Word" };
            for (int i = 0; i < 3; i++)
            {
                rbFormat[i] = new RadioButton();
                rbFormat[i].Text = formatNames[i];
                // The three format buttons sit side by side in one row, 108 pixels apart.
                rbFormat[i].SetBounds(12 + i * 108, 12, 100, 22);
            }
            string[] partNames = { Resources.lbReference, Resources.lbRover, Resources.lbProcessingcontrols,
                Resources.strTracking, Resources.lbBaselinesolutions, Resources.lbAmbiguities };
            for (int i = 0; i < 6; i++)
            {
                cbPart[i] = new CheckBox();
                cbPart[i].Text = partNames[i];
                // Two check boxes per row: i % 2 picks the column and i / 2 the row. For example,
                // i = 3 is the right box of the second row.
                cbPart[i].SetBounds(12 + (i % 2) * 162, 48 + (i / 2) * 28, 158, 22);
            }
            Controls.AddRange(rbFormat);
            Controls.AddRange(cbPart);
            // Sets the row position below the check box grid so AddButtons places the buttons
            // there.
            y = 132;
            AddButtons(btOK_Click, 344);
        }

        /// <summary>每次打开都显示当前的config</summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible)
                return;
            // An unknown format string falls back to the first button, TXT.
            int f = Array.IndexOf(formats, config.format);
            rbFormat[f >= 0 ? f : 0].Checked = true;
            // Same order as cbPart, so box i shows flag i.
            bool[] parts = { config.Reference, config.Rover, config.Processingcontrols, config.Tracking, config.Baselinesolutions, config.Ambiguities };
            for (int i = 0; i < 6; i++)
                cbPart[i].Checked = parts[i];
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // Takes the index of the checked radio button and stores the matching format string.
            config.format = formats[Array.FindIndex(rbFormat, r => r.Checked)];
            config.Reference = cbPart[0].Checked;
            config.Rover = cbPart[1].Checked;
            config.Processingcontrols = cbPart[2].Checked;
            config.Tracking = cbPart[3].Checked;
            config.Baselinesolutions = cbPart[4].Checked;
            config.Ambiguities = cbPart[5].Checked;
            DialogResult = DialogResult.OK;
        }
    }
}

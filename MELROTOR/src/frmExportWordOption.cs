/*
 * Edits the five report output flags held as static members of ProjectReportBuilder. On load each
 * flag is copied into its checkbox, and OK writes every checkbox back before closing. Cancel
 * closes without writing, so the flags keep their earlier values.
 */
using System;
using System.Windows.Forms;

namespace MELROTOR
{
    public partial class frmExportWordOption : Form
    {
        public frmExportWordOption()
        {
            InitializeComponent();
        }

        private void frmExportWordOption_Load(object sender, EventArgs e)
        {
            // This replaces the designer's all-checked defaults, so the dialog shows the current
            // flags each time it opens.
            cbProjectPro.Checked = ProjectReportBuilder.isOutputProjectPro;
            cbObsFile.Checked = ProjectReportBuilder.isOutputObsfile;
            cbBaselineResult.Checked = ProjectReportBuilder.isOutputbsresult;
            cbRtbsLoop.Checked = ProjectReportBuilder.isOutputrtbsloop;
            cbnetadjust.Checked = ProjectReportBuilder.isOutputnetadjust;
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            ProjectReportBuilder.isOutputProjectPro = cbProjectPro.Checked;
            ProjectReportBuilder.isOutputObsfile = cbObsFile.Checked;
            ProjectReportBuilder.isOutputbsresult = cbBaselineResult.Checked;
            ProjectReportBuilder.isOutputrtbsloop = cbRtbsLoop.Checked;
            ProjectReportBuilder.isOutputnetadjust = cbnetadjust.Checked;
            this.DialogResult = DialogResult.OK;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel; 
        }
    }
}

/*
 * Shows the shared RINEX output settings held in Code.RinexBuilder and writes them back. The
 * constructor fills in a default output folder, Load copies the stored values into the controls,
 * and only btOk_Click writes them back, so Cancel leaves the stored settings as they were. The
 * version list and the L3 box decide which satellite-system boxes are enabled. UsedSys slots 0 to
 * 3 map to GPS, GLONASS, Compass and Galileo, and only the value 1 counts as selected.
 */
using System;
using System.Windows.Forms;

namespace MELROTOR
{
    public partial class frmRinexBuilderOption : Form
    {
        public frmRinexBuilderOption()
        {
            InitializeComponent();
            dTStart.CustomFormat = "yyyy/MM/dd HH:mm:ss";
            dTEnd.CustomFormat = "yyyy/MM/dd HH:mm:ss";

            // An empty stored path takes the project's Rinex folder before Load shows it in
            // tBRnxPath.
            if (Code.RinexBuilder.RnxPath == "")
            {
                Code.RinexBuilder.RnxPath = Document.ProcessMain.ProInfo.RinexDirect;
            }
        }

        private void frmSetting_Load(object sender, EventArgs e)
        {
            // The version is set first. If this changes the selection,
            // cbRinexVersion_SelectedIndexChanged sets which boxes are enabled, and the lines
            // below then set their final Checked states.
            cbRinexVersion.Text = Code.RinexBuilder.Version;
            cbSNR.Checked = Code.RinexBuilder.IsWriteSNR;
            cbDoppler.Checked = Code.RinexBuilder.IsWriteDOP;
            // Setting this can raise cbLG3_CheckedChanged, but the Galileo line below still sets
            // Galileo's final Checked state from UsedSys[3].
            cbLG3.Checked = Code.RinexBuilder.IsWriteL3;

            if(Code.RinexBuilder.UsedSys[0] == 1)
                cbGPS.Checked = true;
            else
                cbGPS.Checked = false;
            if(Code.RinexBuilder.UsedSys[1] == 1)
                cbGLonass.Checked = true;
            else
                cbGLonass.Checked = false;
            if (Code.RinexBuilder.UsedSys[2] == 1)
                cbCompass.Checked = true;
            else
                cbCompass.Checked = false;
            if(Code.RinexBuilder.UsedSys[3] == 1)
                cbGalileo.Checked = true;
            else
                cbGalileo.Checked = false;

            // A stored interval of 0 maps to the first list item. Any other value selects the item
            // whose text matches the number.
            if (Code.RinexBuilder.Interval == 0)
            {
                cbInterval.SelectedIndex = 0;
            }
            else
            {
                cbInterval.Text = Code.RinexBuilder.Interval.ToString();
            }

            // Times are stored in UTC and shown in local time; btOk_Click converts them back with
            // GetSTDUTCTime.
            dTEnd.Value = Document.GetLocalTime(Code.RinexBuilder.EndTime);
            dTStart.Value = Document.GetLocalTime(Code.RinexBuilder.StartTime);

            // The stored value is used directly as the item index, so it must be -1, 0 or 1, since
            // the list holds two items.
            cbAntHeightType.SelectedIndex = Code.RinexBuilder.AntHeightType;
            tBRnxPath.Text = Code.RinexBuilder.RnxPath;
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            Code.RinexBuilder.Version = cbRinexVersion.Text;
            Code.RinexBuilder.IsWriteSNR = cbSNR.Checked;
            Code.RinexBuilder.IsWriteDOP = cbDoppler.Checked;
            Code.RinexBuilder.IsWriteL3 = cbLG3.Checked;

            // Disabling the box does not change its Checked state; the Galileo flag below is read
            // from Checked only.
            if (cbLG3.Checked == false && cbRinexVersion.SelectedIndex == 0)
            {
                cbGalileo.Enabled = false;
            }

            if(cbGPS.Checked)
                Code.RinexBuilder.UsedSys[0] = 1;
            else
                Code.RinexBuilder.UsedSys[0] = 0;
            if(cbGLonass.Checked)
                Code.RinexBuilder.UsedSys[1] = 1;
            else
                Code.RinexBuilder.UsedSys[1] = 0;
            if (cbCompass.Checked)
                Code.RinexBuilder.UsedSys[2] = 1;
            else
                Code.RinexBuilder.UsedSys[2] = 0;
            if(cbGalileo.Checked)
                Code.RinexBuilder.UsedSys[3] = 1;
            else
                Code.RinexBuilder.UsedSys[3] = 0;

            // If TryParse fails, the out argument becomes 0, which stores the same value as
            // picking the first item. Rinex301 always receives the same interval.
            if(cbInterval.SelectedIndex != 0)
            {
                Int32.TryParse(cbInterval.Text, out Code.RinexBuilder.Interval               );
                Code.Rinex301.Interval = Code.RinexBuilder.Interval;
            }
            else
            {
                Code.RinexBuilder.Interval = 0;
                Code.Rinex301.Interval = 0;
            }
                
            Code.RinexBuilder.StartTime =Document.GetSTDUTCTime(dTStart.Value );
            Code.RinexBuilder.EndTime = Document.GetSTDUTCTime(dTEnd.Value);

            Code.RinexBuilder.AntHeightType = cbAntHeightType.SelectedIndex;
            Code.RinexBuilder.RnxPath = tBRnxPath.Text;
            // A stored folder always ends with a backslash, so a file name can be appended
            // directly; an empty one stays empty (the project's Rinex folder).
            if(Code.RinexBuilder.RnxPath != "" && !Code.RinexBuilder.RnxPath.EndsWith("\\"))
                Code.RinexBuilder.RnxPath += "\\";
            // Setting DialogResult closes the modal form after every setting has been written.
            this.DialogResult = DialogResult.OK;
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void cbDoppler_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The system boxes are reloaded from the stored UsedSys, not from the current ticks, so
        /// ticks not yet saved are lost when the version changes.
        /// </summary>
        private void cbRinexVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
           if(cbRinexVersion.SelectedIndex ==0)
           {
               if(Code.RinexBuilder.UsedSys[0] == 1)
                   cbGPS.Checked = true;
               else
                   cbGPS.Checked = false;
               if(Code.RinexBuilder.UsedSys[1] == 1)
                   cbGLonass.Checked = true;
               else
                   cbGLonass.Checked = false;
               if(Code.RinexBuilder.UsedSys[3] == 1)
                   cbGalileo.Checked = true;
               else
                   cbGalileo.Checked = false;

               // Under version index 0, Compass is always cleared and locked, and the L3 box is
               // shown.
               cbCompass.Enabled = false;
               cbCompass.Checked = false;
               cbLG3.Visible = true;
               // If this changes the box, cbLG3_CheckedChanged runs and can enable and check
               // Galileo even when UsedSys[3] is 0.
               cbLG3.Checked = Code.RinexBuilder.IsWriteL3;
               if (cbLG3.Checked == false)
               {
                   cbGalileo.Enabled = false;
                   cbGalileo.Checked = false;
               }
            }
            else
           {
               if(Code.RinexBuilder.UsedSys[0] == 1)
                   cbGPS.Checked = true;
               else
                   cbGPS.Checked = false;
               if(Code.RinexBuilder.UsedSys[1] == 1)
                   cbGLonass.Checked = true;
               else
                   cbGLonass.Checked = false;
               if(Code.RinexBuilder.UsedSys[2] == 1)
                   cbCompass.Checked = true;
               else
                   cbCompass.Checked = false;
               if(Code.RinexBuilder.UsedSys[3] == 1)
                   cbGalileo.Checked = true;
               else
                   cbGalileo.Checked = false;

                cbCompass.Enabled = true;
                cbGalileo.Enabled = true;
                // The L3 box is hidden here, but its Checked state is still restored so that
                // btOk_Click saves the stored L3 flag unchanged.
                cbLG3.Visible = false;
                cbLG3.Checked = Code.RinexBuilder.IsWriteL3;
            }
        }

        private void btnRnxPath_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog fDlg = new FolderBrowserDialog();
            // A cancelled dialog leaves the text box unchanged. The chosen path has no trailing
            // backslash until btOk_Click adds one.
            if (fDlg.ShowDialog() == DialogResult.OK)
            {
                tBRnxPath.Text = fDlg.SelectedPath;
            }
        }

        /// <summary>
        /// Under version index 0, Galileo is selectable only while L3 is checked, and checking L3
        /// also checks Galileo.
        /// </summary>
        private void cbLG3_CheckedChanged(object sender, EventArgs e)
        {
            // Under any other version the L3 box is hidden and Galileo stays independent of it.
            if (cbRinexVersion.SelectedIndex != 0)
                return;
            if(cbLG3.Checked == false)
            {
                cbGalileo.Enabled = false;
                cbGalileo.Checked = false;
            }
            else
            {
                cbGalileo.Enabled = true;
                cbGalileo.Checked = true;
            }
        }
    }
}

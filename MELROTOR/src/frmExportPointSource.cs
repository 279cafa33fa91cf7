/*
 * Dialog for choosing one of five sources, numbered 0 to 4. The caller sets SourceValid before
 * showing it, and on load every radio button is cleared and only those with a true flag are
 * enabled. OK maps the checked, enabled button to SouceType and closes, while Cancel closes
 * without touching SouceType.
 */
using System;
using System.Windows.Forms;

namespace MELROTOR
{
    public partial class frmExportPointSource : Form
    {
        /// <summary>
        /// Chosen source index; it keeps its earlier value unless OK is pressed while an enabled
        /// button is checked.
        /// </summary>
        public int SouceType = 0;
        /// <summary>
        /// One flag per radio button: index 0 for rbsoucePro and 1 to 4 for rbsouceAd1 to
        /// rbsouceAd4. Entries left false disable their buttons.
        /// </summary>
        public bool[] SourceValid = new bool[5];
        public frmExportPointSource()
        {
            InitializeComponent();
        }

        private void frmExportPointSource_Load(object sender, EventArgs e)
        {
            // Nothing starts checked, so OK without a choice leaves SouceType unchanged.
            rbsoucePro.Checked = false;
            rbsouceAd1.Checked = false;
            rbsouceAd2.Checked = false;
            rbsouceAd3.Checked = false;
            rbsouceAd4.Checked = false;

            if (SourceValid[0])
            {
                rbsoucePro.Enabled = true;

            }
            else
            {
                rbsoucePro.Enabled = false;
            }

            if (SourceValid[1])
            {
                rbsouceAd1.Enabled = true;
            }
            else
            {
                rbsouceAd1.Enabled = false;
            }

            if (SourceValid[2])
            {
                rbsouceAd2.Enabled = true;
            }
            else
            {
                rbsouceAd2.Enabled = false;
            }

            if (SourceValid[3])
            {
                rbsouceAd3.Enabled = true;
            }
            else
            {
                rbsouceAd3.Enabled = false;
            }
            
            if (SourceValid[4])
            {
                rbsouceAd4.Enabled = true;
            }
            else
            {
                rbsouceAd4.Enabled = false;
            }
      

        }

        /// <summary>
        /// Buttons are tested in index order. For example, with rbsouceAd2 checked and enabled,
        /// SouceType becomes 2.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (rbsoucePro.Enabled && rbsoucePro.Checked)
            {
                SouceType = 0;
            }
            else
            {
                if (rbsouceAd1.Enabled && rbsouceAd1.Checked)
                {
                    SouceType = 1;
                }
                else
                {
                    if (rbsouceAd2.Enabled && rbsouceAd2.Checked)
                    {
                        SouceType = 2;
                    }
                    else
                    {
                        if (rbsouceAd3.Enabled && rbsouceAd3.Checked)
                        {
                            SouceType = 3;
                        }
                        else
                        {
                            if (rbsouceAd4.Enabled && rbsouceAd4.Checked)
                            {
                                SouceType = 4;
                            }
                        }
                    }
                }
            }
            // Setting DialogResult closes a dialog shown with ShowDialog and returns OK to the
            // caller.
            this.DialogResult = DialogResult.OK;
        }

        private void button2_Click(object sender, EventArgs e)
        {

            this.DialogResult = DialogResult.Cancel;
        
        }
    }
}

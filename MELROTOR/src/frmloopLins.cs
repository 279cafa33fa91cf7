/*
 * Dialog that edits the two loop line counts in ProInfo.LoopLineNum: index 0 holds the minimum and
 * index 1 the maximum. The form loads the current values and saves them back only when both pass
 * the checks on OK.
 */
using System;
using System.Windows.Forms;
using MELROTOR.Properties;

namespace MELROTOR
{
    public partial class frmloopLins : Form
    {
        public frmloopLins()
        {
            InitializeComponent();
        }

        private void frmloopLins_Load(object sender, EventArgs e)
        {
            if (Document.ProcessMain != null)
            {
                // The fields stay empty when no project is open.
                this.textBox1.Text = Document.ProcessMain.ProInfo.LoopLineNum[0].ToString();
                this.textBox2.Text = Document.ProcessMain.ProInfo.LoopLineNum[1].ToString();
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (Document.ProcessMain != null)
            {
                int min, max;

                bool isMin = int.TryParse(textBox1.Text, out min);
                bool isMax = int.TryParse(textBox2.Text, out max);

                // Both entries must be integers with 3 <= min <= max: 3 and 6 are accepted, while
                // 2 and 6, or 7 and 5, are rejected and the dialog returns Cancel.
                if (!isMin || !isMax || min > max || min < 3)
                {
                    MessageBox.Show(Resources.strInputError,
                         Resources.strNotice, MessageBoxButtons.OK);
                    this.DialogResult = DialogResult.Cancel;
                    return;
                }
                else
                {
                    Document.ProcessMain.ProInfo.LoopLineNum[0] = min;
                    Document.ProcessMain.ProInfo.LoopLineNum[1] = max;
                }
            }
            // With no project open, OK is returned without saving anything.
            this.DialogResult = DialogResult.OK;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void label2_Click(object sender, EventArgs e)
        {

        }
    }
}

/*
 * Lets the user pick ascending or descending order and keeps the pick in a static flag that other
 * code can read after the dialog closes. On load the two radio buttons are set from the flag, each
 * change of the ascending button writes the flag at once, and OK or Cancel only set DialogResult
 * for the caller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MELROTOR
{
    /// <summary>
    /// Dialog for choosing ascending or descending order. The choice lives in the static
    /// IsAscendingOrder, shared by every instance and kept after the dialog closes.
    /// </summary>
    public class frmhisurveyFileOption : System.Windows.Forms.Form
    {
        /// <summary>
        /// Starts true, so the first time the dialog loads the ascending button is checked.
        /// </summary>
        public static bool IsAscendingOrder = true;

        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton AscendingOrder;
        private System.Windows.Forms.RadioButton DescendingOrder;

        #region Windows 窗体设计器生成的代码
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// Only the ascending button gets a CheckedChanged handler; because both buttons sit on the
        /// form, checking descending unchecks ascending, which raises that handler and so reaches
        /// the flag.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmhisurveyFileOption));
            this.btCancel = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.AscendingOrder = new System.Windows.Forms.RadioButton();
            this.DescendingOrder = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.Name = "btCancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // btOk
            // 
            resources.ApplyResources(this.btOk, "btOk");
            this.btOk.Name = "btOk";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // AscendingOrder
            // 
            resources.ApplyResources(this.AscendingOrder, "AscendingOrder");
            this.AscendingOrder.Name = "AscendingOrder";
            this.AscendingOrder.TabStop = true;
            this.AscendingOrder.UseVisualStyleBackColor = true;
            this.AscendingOrder.CheckedChanged += new System.EventHandler(this.AscendingOrder_CheckedChanged_1);
            // 
            // DescendingOrder
            // 
            resources.ApplyResources(this.DescendingOrder, "DescendingOrder");
            this.DescendingOrder.Name = "DescendingOrder";
            this.DescendingOrder.TabStop = true;
            this.DescendingOrder.UseVisualStyleBackColor = true;
            // 
            // frmhisurveyFileOption
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DescendingOrder);
            this.Controls.Add(this.AscendingOrder);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmhisurveyFileOption";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmSetting_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        public frmhisurveyFileOption()
        {
            InitializeComponent();
        }

        private void frmSetting_Load(object sender, EventArgs e)
        {
            // Captions come from resources at load time and replace the designer text.
            AscendingOrder.Text = MELROTOR.Properties.Resources.StrAscendingOrder;
            DescendingOrder.Text = MELROTOR.Properties.Resources.StrDescendingOrder;
            // Shows the choice last stored in the static flag.
            AscendingOrder.Checked = frmhisurveyFileOption.IsAscendingOrder;
            DescendingOrder.Checked = !frmhisurveyFileOption.IsAscendingOrder;

        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the form when it is shown modally.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void AscendingOrder_CheckedChanged(object sender, EventArgs e)
        {
            if (AscendingOrder.Checked)
            {
                DescendingOrder.Checked = false;
                frmhisurveyFileOption.IsAscendingOrder = true;
            }
            else
            {
                DescendingOrder.Checked = true;
                frmhisurveyFileOption.IsAscendingOrder = false;
            }
        }

        /// <summary>
        /// The static flag changes as soon as the selection changes, so Cancel does not restore the
        /// earlier value. Writing back the same Checked value raises no new CheckedChanged, so this
        /// does not recurse.
        /// </summary>
        private void AscendingOrder_CheckedChanged_1(object sender, EventArgs e)
        {
            // This handler runs both when ascending is checked and when it is unchecked, so
            // reading Checked tells which way the change went.
            if (AscendingOrder.Checked)
            {
                DescendingOrder.Checked = false;
                frmhisurveyFileOption.IsAscendingOrder = true;
                this.AscendingOrder.Checked = true;
            }
            else
            {
                DescendingOrder.Checked = true;
                frmhisurveyFileOption.IsAscendingOrder = false;
                this.AscendingOrder.Checked = false;
            }
        }
    }
}

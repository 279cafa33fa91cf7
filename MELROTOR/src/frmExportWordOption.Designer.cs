namespace MELROTOR
{
    partial class frmExportWordOption
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExportWordOption));
            this.cbProjectPro = new System.Windows.Forms.CheckBox();
            this.cbObsFile = new System.Windows.Forms.CheckBox();
            this.cbBaselineResult = new System.Windows.Forms.CheckBox();
            this.cbRtbsLoop = new System.Windows.Forms.CheckBox();
            this.cbnetadjust = new System.Windows.Forms.CheckBox();
            this.btOk = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cbProjectPro
            // 
            resources.ApplyResources(this.cbProjectPro, "cbProjectPro");
            this.cbProjectPro.Checked = true;
            this.cbProjectPro.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbProjectPro.Name = "cbProjectPro";
            this.cbProjectPro.UseVisualStyleBackColor = true;
            // 
            // cbObsFile
            // 
            resources.ApplyResources(this.cbObsFile, "cbObsFile");
            this.cbObsFile.Checked = true;
            this.cbObsFile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbObsFile.Name = "cbObsFile";
            this.cbObsFile.UseVisualStyleBackColor = true;
            // 
            // cbBaselineResult
            // 
            resources.ApplyResources(this.cbBaselineResult, "cbBaselineResult");
            this.cbBaselineResult.Checked = true;
            this.cbBaselineResult.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbBaselineResult.Name = "cbBaselineResult";
            this.cbBaselineResult.UseVisualStyleBackColor = true;
            // 
            // cbRtbsLoop
            // 
            resources.ApplyResources(this.cbRtbsLoop, "cbRtbsLoop");
            this.cbRtbsLoop.Checked = true;
            this.cbRtbsLoop.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRtbsLoop.Name = "cbRtbsLoop";
            this.cbRtbsLoop.UseVisualStyleBackColor = true;
            // 
            // cbnetadjust
            // 
            resources.ApplyResources(this.cbnetadjust, "cbnetadjust");
            this.cbnetadjust.Checked = true;
            this.cbnetadjust.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbnetadjust.Name = "cbnetadjust";
            this.cbnetadjust.UseVisualStyleBackColor = true;
            // 
            // btOk
            // 
            resources.ApplyResources(this.btOk, "btOk");
            this.btOk.Name = "btOk";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // frmExportWordOption
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button2);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.cbnetadjust);
            this.Controls.Add(this.cbRtbsLoop);
            this.Controls.Add(this.cbBaselineResult);
            this.Controls.Add(this.cbObsFile);
            this.Controls.Add(this.cbProjectPro);
            this.MaximizeBox = false;
            this.Name = "frmExportWordOption";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmExportWordOption_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox cbProjectPro;
        private System.Windows.Forms.CheckBox cbObsFile;
        private System.Windows.Forms.CheckBox cbBaselineResult;
        private System.Windows.Forms.CheckBox cbRtbsLoop;
        private System.Windows.Forms.CheckBox cbnetadjust;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button button2;
    }
}

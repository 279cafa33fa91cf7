namespace MELROTOR
{
    partial class frmExportPointSource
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExportPointSource));
            this.rbsoucePro = new System.Windows.Forms.RadioButton();
            this.rbsouceAd1 = new System.Windows.Forms.RadioButton();
            this.rbsouceAd2 = new System.Windows.Forms.RadioButton();
            this.rbsouceAd3 = new System.Windows.Forms.RadioButton();
            this.rbsouceAd4 = new System.Windows.Forms.RadioButton();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rbsoucePro
            // 
            resources.ApplyResources(this.rbsoucePro, "rbsoucePro");
            this.rbsoucePro.Name = "rbsoucePro";
            this.rbsoucePro.TabStop = true;
            this.rbsoucePro.UseVisualStyleBackColor = true;
            // 
            // rbsouceAd1
            // 
            resources.ApplyResources(this.rbsouceAd1, "rbsouceAd1");
            this.rbsouceAd1.Name = "rbsouceAd1";
            this.rbsouceAd1.TabStop = true;
            this.rbsouceAd1.UseVisualStyleBackColor = true;
            // 
            // rbsouceAd2
            // 
            resources.ApplyResources(this.rbsouceAd2, "rbsouceAd2");
            this.rbsouceAd2.Name = "rbsouceAd2";
            this.rbsouceAd2.TabStop = true;
            this.rbsouceAd2.UseVisualStyleBackColor = true;
            // 
            // rbsouceAd3
            // 
            resources.ApplyResources(this.rbsouceAd3, "rbsouceAd3");
            this.rbsouceAd3.Name = "rbsouceAd3";
            this.rbsouceAd3.TabStop = true;
            this.rbsouceAd3.UseVisualStyleBackColor = true;
            // 
            // rbsouceAd4
            // 
            resources.ApplyResources(this.rbsouceAd4, "rbsouceAd4");
            this.rbsouceAd4.Name = "rbsouceAd4";
            this.rbsouceAd4.TabStop = true;
            this.rbsouceAd4.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // frmExportPointSource
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.rbsouceAd4);
            this.Controls.Add(this.rbsouceAd3);
            this.Controls.Add(this.rbsouceAd2);
            this.Controls.Add(this.rbsouceAd1);
            this.Controls.Add(this.rbsoucePro);
            this.MaximizeBox = false;
            this.Name = "frmExportPointSource";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmExportPointSource_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton rbsoucePro;
        private System.Windows.Forms.RadioButton rbsouceAd1;
        private System.Windows.Forms.RadioButton rbsouceAd2;
        private System.Windows.Forms.RadioButton rbsouceAd3;
        private System.Windows.Forms.RadioButton rbsouceAd4;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}

namespace MELROTOR
{
    partial class frmRinexBuilderOption
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRinexBuilderOption));
            this.btCancel = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.cbGLonass = new System.Windows.Forms.CheckBox();
            this.cbGalileo = new System.Windows.Forms.CheckBox();
            this.cbSNR = new System.Windows.Forms.CheckBox();
            this.cbDoppler = new System.Windows.Forms.CheckBox();
            this.cbRinexVersion = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cbGPS = new System.Windows.Forms.CheckBox();
            this.cbCompass = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbInterval = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.dTStart = new System.Windows.Forms.DateTimePicker();
            this.label6 = new System.Windows.Forms.Label();
            this.dTEnd = new System.Windows.Forms.DateTimePicker();
            this.label7 = new System.Windows.Forms.Label();
            this.cbAntHeightType = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tBRnxPath = new System.Windows.Forms.TextBox();
            this.btnRnxPath = new System.Windows.Forms.Button();
            this.cbLG3 = new System.Windows.Forms.CheckBox();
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
            // cbGLonass
            // 
            resources.ApplyResources(this.cbGLonass, "cbGLonass");
            this.cbGLonass.Name = "cbGLonass";
            this.cbGLonass.UseVisualStyleBackColor = true;
            // 
            // cbGalileo
            // 
            resources.ApplyResources(this.cbGalileo, "cbGalileo");
            this.cbGalileo.Name = "cbGalileo";
            this.cbGalileo.UseVisualStyleBackColor = true;
            // 
            // cbSNR
            // 
            resources.ApplyResources(this.cbSNR, "cbSNR");
            this.cbSNR.Name = "cbSNR";
            this.cbSNR.UseVisualStyleBackColor = true;
            // 
            // cbDoppler
            // 
            resources.ApplyResources(this.cbDoppler, "cbDoppler");
            this.cbDoppler.Name = "cbDoppler";
            this.cbDoppler.UseVisualStyleBackColor = true;
            this.cbDoppler.CheckedChanged += new System.EventHandler(this.cbDoppler_CheckedChanged);
            // 
            // cbRinexVersion
            // 
            this.cbRinexVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRinexVersion.FormattingEnabled = true;
            this.cbRinexVersion.Items.AddRange(new object[] {
            resources.GetString("cbRinexVersion.Items"),
            resources.GetString("cbRinexVersion.Items1")});
            resources.ApplyResources(this.cbRinexVersion, "cbRinexVersion");
            this.cbRinexVersion.Name = "cbRinexVersion";
            this.cbRinexVersion.SelectedIndexChanged += new System.EventHandler(this.cbRinexVersion_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cbGPS
            // 
            resources.ApplyResources(this.cbGPS, "cbGPS");
            this.cbGPS.Name = "cbGPS";
            this.cbGPS.UseVisualStyleBackColor = true;
            // 
            // cbCompass
            // 
            resources.ApplyResources(this.cbCompass, "cbCompass");
            this.cbCompass.Name = "cbCompass";
            this.cbCompass.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cbInterval
            // 
            this.cbInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbInterval.FormattingEnabled = true;
            this.cbInterval.Items.AddRange(new object[] {
            resources.GetString("cbInterval.Items"),
            resources.GetString("cbInterval.Items1"),
            resources.GetString("cbInterval.Items2"),
            resources.GetString("cbInterval.Items3"),
            resources.GetString("cbInterval.Items4"),
            resources.GetString("cbInterval.Items5"),
            resources.GetString("cbInterval.Items6"),
            resources.GetString("cbInterval.Items7")});
            resources.ApplyResources(this.cbInterval, "cbInterval");
            this.cbInterval.Name = "cbInterval";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // dTStart
            // 
            this.dTStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dTStart, "dTStart");
            this.dTStart.Name = "dTStart";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // dTEnd
            // 
            this.dTEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dTEnd, "dTEnd");
            this.dTEnd.Name = "dTEnd";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // cbAntHeightType
            // 
            this.cbAntHeightType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAntHeightType.FormattingEnabled = true;
            this.cbAntHeightType.Items.AddRange(new object[] {
            resources.GetString("cbAntHeightType.Items"),
            resources.GetString("cbAntHeightType.Items1")});
            resources.ApplyResources(this.cbAntHeightType, "cbAntHeightType");
            this.cbAntHeightType.Name = "cbAntHeightType";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // tBRnxPath
            // 
            resources.ApplyResources(this.tBRnxPath, "tBRnxPath");
            this.tBRnxPath.Name = "tBRnxPath";
            // 
            // btnRnxPath
            // 
            resources.ApplyResources(this.btnRnxPath, "btnRnxPath");
            this.btnRnxPath.Name = "btnRnxPath";
            this.btnRnxPath.UseVisualStyleBackColor = true;
            this.btnRnxPath.Click += new System.EventHandler(this.btnRnxPath_Click);
            // 
            // cbLG3
            // 
            resources.ApplyResources(this.cbLG3, "cbLG3");
            this.cbLG3.Name = "cbLG3";
            this.cbLG3.UseVisualStyleBackColor = true;
            this.cbLG3.CheckedChanged += new System.EventHandler(this.cbLG3_CheckedChanged);
            // 
            // frmRinexBuilderOption
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnRnxPath);
            this.Controls.Add(this.tBRnxPath);
            this.Controls.Add(this.dTEnd);
            this.Controls.Add(this.dTStart);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbAntHeightType);
            this.Controls.Add(this.cbInterval);
            this.Controls.Add(this.cbRinexVersion);
            this.Controls.Add(this.cbLG3);
            this.Controls.Add(this.cbDoppler);
            this.Controls.Add(this.cbSNR);
            this.Controls.Add(this.cbCompass);
            this.Controls.Add(this.cbGalileo);
            this.Controls.Add(this.cbGPS);
            this.Controls.Add(this.cbGLonass);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmRinexBuilderOption";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmSetting_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.CheckBox cbGLonass;
        private System.Windows.Forms.CheckBox cbGalileo;
        private System.Windows.Forms.CheckBox cbSNR;
        private System.Windows.Forms.CheckBox cbDoppler;
        private System.Windows.Forms.ComboBox cbRinexVersion;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox cbGPS;
        private System.Windows.Forms.CheckBox cbCompass;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cbInterval;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.DateTimePicker dTStart;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.DateTimePicker dTEnd;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cbAntHeightType;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tBRnxPath;
        private System.Windows.Forms.Button btnRnxPath;
        private System.Windows.Forms.CheckBox cbLG3;
    }
}

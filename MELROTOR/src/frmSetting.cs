/*
 * Settings dialog that loads values from Document, Unit and the workspace map viewer into its
 * controls on Load, and writes the unit ratios, unit labels and the two draw flags back only when
 * OK is pressed. The grid type and language are different: their handlers write to the map viewer
 * and Document as soon as the control changes, so neither OK nor Cancel affects them. All four
 * unit radios share one handler that fills the six unit boxes with a preset or with the stored
 * values. Formloading is the state shared between Load and the language handler; it keeps the
 * restart notice from appearing while Load fills the controls.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Graphic;
using PostProcess;

namespace MELROTOR
{
    public class frmSetting : System.Windows.Forms.Form
    {
        #region MyRegion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btReset;


        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rbGridType1;
        private System.Windows.Forms.RadioButton rbGridType0;

        private System.Windows.Forms.CheckBox cbIsDrawRinexCode;
        private System.Windows.Forms.CheckBox cbIsDrawRinexComment;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private RadioButton rbUnitUser;
        private RadioButton rbUnitUS;
        private RadioButton rbUnitEN;
        private RadioButton rbUnitmeter;
        /// <summary>
        /// The six unit boxes form three ratio and label pairs (large, normal, small); they map to
        /// Unit indices 2, 0 and 1 respectively.
        /// </summary>
        private TextBox tbUnitSmallable;
        private TextBox tbUnitSmall;
        private TextBox tbUnitNormallable;
        private TextBox tbUnitNormal;
        private TextBox tbUnitLargelable;
        private TextBox tbUnitLarge1;
        private Label label23;
        private Label label22;
        private Label label25;
        private Label label24;
        private Label label21;
        private ComboBox cbLanguage;

        #endregion



        /// <summary>
        /// True only during frmSetting_Load; cbLanguage_SelectedIndexChanged checks it before
        /// showing the restart notice.
        /// </summary>
        private bool Formloading = false;


        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and applies their text and layout from the form's resources, which
        /// also supply the five language items. rbGridType0 and rbGridType1 share panel2, and the
        /// four unit radios share groupBox3, so each set is mutually exclusive. rbUnitmeter starts
        /// checked, which is the fallback frmSetting_Load relies on. The same
        /// rbUnitUser_CheckedChanged handler is wired to all four unit radios.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSetting));
            this.btCancel = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.btReset = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbGridType1 = new System.Windows.Forms.RadioButton();
            this.rbGridType0 = new System.Windows.Forms.RadioButton();
            this.cbIsDrawRinexCode = new System.Windows.Forms.CheckBox();
            this.cbIsDrawRinexComment = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbLanguage = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rbUnitUser = new System.Windows.Forms.RadioButton();
            this.rbUnitUS = new System.Windows.Forms.RadioButton();
            this.rbUnitEN = new System.Windows.Forms.RadioButton();
            this.rbUnitmeter = new System.Windows.Forms.RadioButton();
            this.tbUnitSmallable = new System.Windows.Forms.TextBox();
            this.tbUnitSmall = new System.Windows.Forms.TextBox();
            this.tbUnitNormallable = new System.Windows.Forms.TextBox();
            this.tbUnitNormal = new System.Windows.Forms.TextBox();
            this.tbUnitLargelable = new System.Windows.Forms.TextBox();
            this.tbUnitLarge1 = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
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
            // btReset
            // 
            resources.ApplyResources(this.btReset, "btReset");
            this.btReset.Name = "btReset";
            this.btReset.UseVisualStyleBackColor = true;
            this.btReset.Click += new System.EventHandler(this.btReset_Click);
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.rbGridType1);
            this.panel2.Controls.Add(this.rbGridType0);
            this.panel2.Name = "panel2";
            // 
            // rbGridType1
            // 
            resources.ApplyResources(this.rbGridType1, "rbGridType1");
            this.rbGridType1.Name = "rbGridType1";
            this.rbGridType1.TabStop = true;
            this.rbGridType1.UseVisualStyleBackColor = true;
            this.rbGridType1.CheckedChanged += new System.EventHandler(this.rbGridType1_CheckedChanged);
            // 
            // rbGridType0
            // 
            resources.ApplyResources(this.rbGridType0, "rbGridType0");
            this.rbGridType0.Name = "rbGridType0";
            this.rbGridType0.TabStop = true;
            this.rbGridType0.UseVisualStyleBackColor = true;
            this.rbGridType0.CheckedChanged += new System.EventHandler(this.rbGridType0_CheckedChanged);
            // 
            // cbIsDrawRinexCode
            // 
            resources.ApplyResources(this.cbIsDrawRinexCode, "cbIsDrawRinexCode");
            this.cbIsDrawRinexCode.Name = "cbIsDrawRinexCode";
            this.cbIsDrawRinexCode.UseVisualStyleBackColor = true;
            // 
            // cbIsDrawRinexComment
            // 
            resources.ApplyResources(this.cbIsDrawRinexComment, "cbIsDrawRinexComment");
            this.cbIsDrawRinexComment.Name = "cbIsDrawRinexComment";
            this.cbIsDrawRinexComment.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.cbLanguage);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cbLanguage
            // 
            resources.ApplyResources(this.cbLanguage, "cbLanguage");
            this.cbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLanguage.FormattingEnabled = true;
            this.cbLanguage.Items.AddRange(new object[] {
            resources.GetString("cbLanguage.Items"),
            resources.GetString("cbLanguage.Items1"),
            resources.GetString("cbLanguage.Items2"),
            resources.GetString("cbLanguage.Items3"),
            resources.GetString("cbLanguage.Items4")});
            this.cbLanguage.Name = "cbLanguage";
            this.cbLanguage.SelectedIndexChanged += new System.EventHandler(this.cbLanguage_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.cbIsDrawRinexCode);
            this.groupBox2.Controls.Add(this.cbIsDrawRinexComment);
            this.groupBox2.Controls.Add(this.panel2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.rbUnitUser);
            this.groupBox3.Controls.Add(this.rbUnitUS);
            this.groupBox3.Controls.Add(this.rbUnitEN);
            this.groupBox3.Controls.Add(this.rbUnitmeter);
            this.groupBox3.Controls.Add(this.tbUnitSmallable);
            this.groupBox3.Controls.Add(this.tbUnitSmall);
            this.groupBox3.Controls.Add(this.tbUnitNormallable);
            this.groupBox3.Controls.Add(this.tbUnitNormal);
            this.groupBox3.Controls.Add(this.tbUnitLargelable);
            this.groupBox3.Controls.Add(this.tbUnitLarge1);
            this.groupBox3.Controls.Add(this.label23);
            this.groupBox3.Controls.Add(this.label22);
            this.groupBox3.Controls.Add(this.label25);
            this.groupBox3.Controls.Add(this.label24);
            this.groupBox3.Controls.Add(this.label21);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // rbUnitUser
            // 
            resources.ApplyResources(this.rbUnitUser, "rbUnitUser");
            this.rbUnitUser.Name = "rbUnitUser";
            this.rbUnitUser.TabStop = true;
            this.rbUnitUser.UseVisualStyleBackColor = true;
            this.rbUnitUser.CheckedChanged += new System.EventHandler(this.rbUnitUser_CheckedChanged);
            // 
            // rbUnitUS
            // 
            resources.ApplyResources(this.rbUnitUS, "rbUnitUS");
            this.rbUnitUS.Name = "rbUnitUS";
            this.rbUnitUS.UseVisualStyleBackColor = true;
            this.rbUnitUS.CheckedChanged += new System.EventHandler(this.rbUnitUser_CheckedChanged);
            // 
            // rbUnitEN
            // 
            resources.ApplyResources(this.rbUnitEN, "rbUnitEN");
            this.rbUnitEN.Name = "rbUnitEN";
            this.rbUnitEN.UseVisualStyleBackColor = true;
            this.rbUnitEN.CheckedChanged += new System.EventHandler(this.rbUnitUser_CheckedChanged);
            // 
            // rbUnitmeter
            // 
            resources.ApplyResources(this.rbUnitmeter, "rbUnitmeter");
            this.rbUnitmeter.Checked = true;
            this.rbUnitmeter.Name = "rbUnitmeter";
            this.rbUnitmeter.TabStop = true;
            this.rbUnitmeter.UseVisualStyleBackColor = true;
            this.rbUnitmeter.CheckedChanged += new System.EventHandler(this.rbUnitUser_CheckedChanged);
            // 
            // tbUnitSmallable
            // 
            resources.ApplyResources(this.tbUnitSmallable, "tbUnitSmallable");
            this.tbUnitSmallable.Name = "tbUnitSmallable";
            // 
            // tbUnitSmall
            // 
            resources.ApplyResources(this.tbUnitSmall, "tbUnitSmall");
            this.tbUnitSmall.Name = "tbUnitSmall";
            // 
            // tbUnitNormallable
            // 
            resources.ApplyResources(this.tbUnitNormallable, "tbUnitNormallable");
            this.tbUnitNormallable.Name = "tbUnitNormallable";
            // 
            // tbUnitNormal
            // 
            resources.ApplyResources(this.tbUnitNormal, "tbUnitNormal");
            this.tbUnitNormal.Name = "tbUnitNormal";
            // 
            // tbUnitLargelable
            // 
            resources.ApplyResources(this.tbUnitLargelable, "tbUnitLargelable");
            this.tbUnitLargelable.Name = "tbUnitLargelable";
            // 
            // tbUnitLarge1
            // 
            resources.ApplyResources(this.tbUnitLarge1, "tbUnitLarge1");
            this.tbUnitLarge1.Name = "tbUnitLarge1";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // frmSetting
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btReset);
            this.Controls.Add(this.btOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmSetting";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmSetting_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 构造器
        /// </summary>
        public frmSetting()
        {
            // Must run first; every control field is null until InitializeComponent creates it.
            InitializeComponent();

            // Language selection is only enabled when Document.IsAbroad is true.
            if (!Document.IsAbroad)
            {
                this.cbLanguage.Enabled = false;
            }
        }
        private void frmSetting_Load(object sender, EventArgs e)
        {
            // Formloading stays true while controls are filled, so setting
            // cbLanguage.SelectedIndex below stores the language without showing the restart
            // message.
            this.Formloading = true;

            // Document.lang must be 0 to 4 or -1, since the combo has five items; any other value
            // makes SelectedIndex throw ArgumentOutOfRangeException.
            cbLanguage.SelectedIndex = Document.lang;

            // Any GridType other than 0 selects rbGridType1. Setting Checked fires the grid
            // handlers, which write the same value straight back to the map viewer.
            if (frmWorkSpace.Instance.mapViewer1.GridType == 0)
            {
                rbGridType0.Checked = true;
            }
            else
            {
                rbGridType1.Checked = true;
            }

            cbIsDrawRinexCode.Checked = Document.IsDrawRinexCode;
            cbIsDrawRinexComment.Checked = Document.IsDrawRinexComment;


            // Any other UnitType leaves the designer default, metres, checked.
            switch (Unit.UnitType)
            {
                case 0:
                    // Checking the radio that is already checked (metres by default) raises no
                    // CheckedChanged. Checking any other radio runs the unit handler twice, once
                    // for the radio being unchecked and once for the new one.
                    rbUnitmeter.Checked = true;
                    break;
                case 1:
                    rbUnitEN.Checked = true;
                    break;
                case 2:
                    rbUnitUS.Checked = true;
                    break;
                case 3:
                    rbUnitUser.Checked = true;
                    break;
            }

            // These six assignments must stay after the radio selection above. Checking a unit
            // radio runs rbUnitUser_CheckedChanged, which overwrites the boxes with presets;
            // loading afterwards makes the boxes show the stored ratios and labels.
            tbUnitLarge1.Text = Unit.UnitRatio[2].ToString();
            // Unit index 0 is the normal unit and index 1 the small one. For example, the metres
            // preset stores UnitRatio as {1, 0.001, 1000}.
            tbUnitNormal.Text = Unit.UnitRatio[0].ToString();
            tbUnitSmall.Text = Unit.UnitRatio[1].ToString();
            tbUnitLargelable.Text = Unit.Unitlable[2].ToString();
            tbUnitNormallable.Text = Unit.Unitlable[0].ToString();
            tbUnitSmallable.Text = Unit.Unitlable[1].ToString();
            this.Formloading = false;
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            double ratioLarge, ratioNormal, ratioSmall;
            // The || short-circuits, so parsing stops at the first box that fails and the later
            // boxes are not parsed.
            if (!Double.TryParse(tbUnitLarge1.Text, out ratioLarge)
                || !Double.TryParse(tbUnitNormal.Text, out ratioNormal)
                || !Double.TryParse(tbUnitSmall.Text, out ratioSmall))
            {
                return;
            }

            Document.IsDrawRinexCode = cbIsDrawRinexCode.Checked;
            Document.IsDrawRinexComment = cbIsDrawRinexComment.Checked;

            // If no unit radio is checked, UnitType keeps its previous value.
            if (rbUnitmeter.Checked)
            {
                Unit.UnitType = 0;
            }
            else if (rbUnitEN.Checked)
            {
                Unit.UnitType = 1;
            }
            else if (rbUnitUS.Checked)
            {
                Unit.UnitType = 2;
            }
            else if (rbUnitUser.Checked)
            {
                Unit.UnitType = 3;
            }

            // The old labels are kept in PreUnitlable before the new ones replace them.
            Unit.PreUnitlable[0] = Unit.Unitlable[0];
            Unit.PreUnitlable[1] = Unit.Unitlable[1];
            Unit.PreUnitlable[2] = Unit.Unitlable[2];
            // The ratios were parsed with the current culture at the start; empty or
            // non-numeric text returns there before anything is written, and
            // DialogResult is not set, so the dialog stays open.
            Unit.UnitRatio[2] = ratioLarge;
            // Same index mapping as in Load: large goes to 2, normal to 0, small to 1. Entering 1,
            // 0.001 and 1000 in normal, small and large gives UnitRatio {1, 0.001, 1000}.
            Unit.UnitRatio[0] = ratioNormal;
            Unit.UnitRatio[1] = ratioSmall;
            // Labels are stored exactly as typed; an empty label is accepted.
            Unit.Unitlable[2] = tbUnitLargelable.Text;
            Unit.Unitlable[0] = tbUnitNormallable.Text;
            Unit.Unitlable[1] = tbUnitSmallable.Text;

            // Setting DialogResult on a modally shown form closes it and returns this value from
            // ShowDialog.
            this.DialogResult = DialogResult.OK;

        }

        /// <summary>
        /// The grid type goes to the map viewer as soon as a radio changes, whatever button then
        /// closes the dialog. Both grid handlers decide by rbGridType0 alone, so whichever fires
        /// gives the same result.
        /// </summary>
        private void rbGridType0_CheckedChanged(object sender, EventArgs e)
        {
            // The map viewer receives 0 or 1 only, matching the two radios.
            if (rbGridType0.Checked)
            {
                frmWorkSpace.Instance.mapViewer1.GridType = 0;
            }
            else
            {
                frmWorkSpace.Instance.mapViewer1.GridType = 1;
            }
        }

        private void rbGridType1_CheckedChanged(object sender, EventArgs e)
        {
            if (rbGridType0.Checked)
            {
                frmWorkSpace.Instance.mapViewer1.GridType = 0;
            }
            else
            {
                frmWorkSpace.Instance.mapViewer1.GridType = 1;
            }
        }

        /// <summary>
        /// Only the grid and unit radios are reset. Checking metres fills the unit boxes through
        /// rbUnitUser_CheckedChanged; the draw options and language are left unchanged.
        /// </summary>
        private void btReset_Click(object sender, EventArgs e)
        {
            // Checking rbGridType0 fires the grid handlers, so the map viewer's grid type is also
            // reset at once.
            rbGridType0.Checked = true;

            // If metres is already checked, no CheckedChanged fires, and the boxes keep whatever
            // the user typed.
            rbUnitmeter.Checked = true;
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            // Only the unit and draw settings remain unsaved; grid and language changes have
            // already been applied.
            this.DialogResult = DialogResult.Cancel;

        }


        /// <summary>
        /// This is shared by all four unit radios and fires for both the radio being unchecked and
        /// the one being checked. It always fills from whichever is checked now. Ratios are metres
        /// per unit: 250 ft × 0.3048 = 76.2 m.
        /// </summary>
        private void rbUnitUser_CheckedChanged(object sender, EventArgs e)
        {
            if (rbUnitmeter.Checked)
            {
                tbUnitLarge1.Text = "1000";
                tbUnitNormal.Text = "1";
                tbUnitSmall.Text = "0.001";
                tbUnitLargelable.Text = "km";
                tbUnitNormallable.Text = "m";
                tbUnitSmallable.Text = "mm";

            }
            else if (rbUnitEN.Checked)
            {
                // The EN and US presets share the mile ratio and all three labels; they differ
                // only in the foot and inch ratios.
                tbUnitLarge1.Text = "1609.344";
                tbUnitNormal.Text = "0.3048";
                tbUnitSmall.Text = "0.0254";
                tbUnitLargelable.Text = "mi";
                tbUnitNormallable.Text = "ft";
                tbUnitSmallable.Text = "in";
            }
            else if (rbUnitUS.Checked)
            {
                tbUnitLarge1.Text = "1609.344";
                tbUnitNormal.Text = "0.3048006098";
                tbUnitSmall.Text = "0.0254000508";
                tbUnitLargelable.Text = "mi";
                tbUnitNormallable.Text = "ft";
                tbUnitSmallable.Text = "in";
            }
            else if (rbUnitUser.Checked)
            {
                // Fills from the values last saved in Unit, so switching to a preset and back to
                // user-defined discards unsaved edits in the boxes.
                tbUnitLarge1.Text = Unit.UnitRatio[2].ToString();
                tbUnitNormal.Text = Unit.UnitRatio[0].ToString();
                tbUnitSmall.Text = Unit.UnitRatio[1].ToString();
                tbUnitLargelable.Text = Unit.Unitlable[2];
                tbUnitNormallable.Text = Unit.Unitlable[0];
                tbUnitSmallable.Text = Unit.Unitlable[1];
            }
        }

        /// <summary>
        /// Document.lang is written immediately, not on OK, and takes effect after a restart.
        /// </summary>
        private void cbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex maps directly to Document.lang for 0 to 4. An index of -1 matches no
            // branch and leaves lang unchanged.
            if (cbLanguage.SelectedIndex == 0)
            {
                Document.lang = 0;
                // When Load sets the index, Formloading is true, so lang is stored without a
                // message box; this also applies while the combo is disabled.
                if (!Formloading)
                {
                    MessageBox.Show("请重新启动本软件!", "提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                }
            }
            else if (cbLanguage.SelectedIndex == 1)
            {
                Document.lang = 1;
                if (!Formloading)
                {
                    MessageBox.Show("Please restart this software .", "Notice", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                }
            }
            else if (cbLanguage.SelectedIndex == 2)
            {
                Document.lang = 2;
                if (!Formloading)
                {
                    MessageBox.Show("Пожалуйста, перезапустите программу.", "подсказывать", MessageBoxButtons.OK,
           MessageBoxIcon.Information);
                }
            }
            else if (cbLanguage.SelectedIndex == 3)
            {
                Document.lang = 3;
                if (!Formloading)
                {
                    MessageBox.Show("Por favor, re-iniciar o software.", "incitar", MessageBoxButtons.OK,
           MessageBoxIcon.Information);
                }
            }
            else if (cbLanguage.SelectedIndex == 4)
            {
                Document.lang = 4;
                if (!Formloading)
                {
                    MessageBox.Show("Favor reiniciar el software.", "Aviso", MessageBoxButtons.OK,
           MessageBoxIcon.Information);
                }
            }
        }


    }


}

/*
 * Edits a seven-parameter set held in SPs through seven text boxes: per the label texts, three
 * shifts in metres, three rotations in arc-seconds and a scale in ppm. Show2UI copies SPs into the
 * boxes and SaveFromUI reads the boxes back into SPs. A caller therefore sets SPs, calls Show2UI,
 * lets the user type, and calls SaveFromUI before reading SPs again. When showCentre is true,
 * SaveFromUI also parses three more boxes and stores them into X0, Y0 and Z0.
 */
using System.ComponentModel;
using System.Windows.Forms;


namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 七参数编辑器
    /// ctl7ParaEditor 的摘要说明。
    /// </summary>
    public partial class ctl7ParaEditor : System.Windows.Forms.UserControl
    {
        #region//七参数成员变量
        /// <summary>
        /// 存储数据的变量，定义为布尔莎七参数数据结构体
        /// </summary>
        public QUADATIASevenPar SPs = new QUADATIASevenPar();

        /// <summary>
        /// Each label sits to the left of the box it names, as placed by InitializeComponent. The
        /// box TabIndex values 1 to 7 follow the same DX to K order that SaveFromUI and Show2UI
        /// use.
        /// </summary>
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbdx;//坐标系统间平移参数dx
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbdy;//坐标系统间平移参数dy
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbdz;//坐标系统间平移参数dz
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbrx;//坐标系统间旋转参数rx
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbry;//坐标系统间旋转参数ry
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbrz;//坐标系统间旋转参数rz
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbk;//坐标系统间尺度参数k
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public ctl7ParaEditor()
        {
            // 该调用是 Windows.Forms 窗体设计器所必需的。
            InitializeComponent();
        }

        /// <summary>
        /// 保存用户输入的七参数值
        /// </summary>
        public void SaveFromUI()
        {
            // Every box is parsed before any field is set, so text that does not parse leaves all
            // of SPs as it was.
            try
            {
                foreach (TextBox tb in new TextBox[] { tbdx, tbdy, tbdz, tbrx, tbry, tbrz, tbk })
                    ADouble(tb.Text);
                // The three extra boxes are checked only when showCentre is true. When it is false
                // their text is never read, so even malformed text there does not stop the save.
                if (showCentre)
                    foreach (TextBox tb in new TextBox[] { tbx0, tby0, tbz0 })
                        ADouble(tb.Text);
                SPs.DX = ADouble(tbdx.Text);
                SPs.DY = ADouble(tbdy.Text);
                SPs.DZ = ADouble(tbdz.Text);
                // Rotations are stored as typed, in the arc-second units the labels show, with no
                // conversion here. For example, 1.5 in RX becomes sWX = 1.5.
                SPs.sWX = ADouble(tbrx.Text);
                SPs.sWY = ADouble(tbry.Text);
                SPs.sWZ = ADouble(tbrz.Text);
                // K is kept in the ppm the label shows, so typing 2 stores 2, not a factor such as
                // 1.000002.
                SPs.K = ADouble(tbk.Text);
                // This test repeats the one in the check pass, so the boxes that were validated
                // are exactly the ones written.
                if (showCentre)
                {
                    SPs.X0 = ADouble(tbx0.Text);
                    SPs.Y0 = ADouble(tby0.Text);
                    SPs.Z0 = ADouble(tbz0.Text);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 将七参数显示到UI上
        /// </summary>
        public void Show2UI()
        {
            // ToString uses the current culture and the default format, matching ADouble's parse
            // when read back under the same culture.
            tbdx.Text = SPs.DX.ToString();
            tbdy.Text = SPs.DY.ToString();
            tbdz.Text = SPs.DZ.ToString();
            tbrx.Text = SPs.sWX.ToString();
            tbry.Text = SPs.sWY.ToString();
            tbrz.Text = SPs.sWZ.ToString();
            tbk.Text = SPs.K.ToString();
        }

        #region 工具函数
        /// <summary>
        /// Only the exact empty string becomes 0. Blank spaces or malformed text throw from
        /// double.Parse.
        /// </summary>
        private double ADouble(string a)
        {
            double fRet;
            if (a == "")
            {
                fRet = 0.0;
            }
            else
            {
                // double.Parse uses the current culture and accepts group separators. So under a
                // culture with a decimal point, "1,5" reads as 15 rather than one and a half.
                fRet = double.Parse(a);
            }
            return fRet;
        }
        #endregion

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer-owned components are released only on an explicit Dispose call, while
            // base.Dispose runs in both paths.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.tbdx = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbdy = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbdz = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbrx = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbry = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbrz = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbk = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 18);
            this.label1.Text = "DX(m)";
            // 
            // tbdx
            // 
            this.tbdx.Location = new System.Drawing.Point(64, 3);
            this.tbdx.Name = "tbdx";
            this.tbdx.Size = new System.Drawing.Size(151, 23);
            this.tbdx.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 18);
            this.label2.Text = "DY(m)";
            // 
            // tbdy
            // 
            this.tbdy.Location = new System.Drawing.Point(64, 27);
            this.tbdy.Name = "tbdy";
            this.tbdy.Size = new System.Drawing.Size(151, 23);
            this.tbdy.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 18);
            this.label3.Text = "DZ(m)";
            // 
            // tbdz
            // 
            this.tbdz.Location = new System.Drawing.Point(64, 51);
            this.tbdz.Name = "tbdz";
            this.tbdz.Size = new System.Drawing.Size(151, 23);
            this.tbdz.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 78);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 18);
            this.label4.Text = "RX(\")";
            // 
            // tbrx
            // 
            this.tbrx.Location = new System.Drawing.Point(64, 75);
            this.tbrx.Name = "tbrx";
            this.tbrx.Size = new System.Drawing.Size(151, 23);
            this.tbrx.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 102);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 18);
            this.label5.Text = "RY(\")";
            // 
            // tbry
            // 
            this.tbry.Location = new System.Drawing.Point(64, 99);
            this.tbry.Name = "tbry";
            this.tbry.Size = new System.Drawing.Size(151, 23);
            this.tbry.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(3, 126);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 18);
            this.label6.Text = "RZ(\")";
            // 
            // tbrz
            // 
            this.tbrz.Location = new System.Drawing.Point(64, 123);
            this.tbrz.Name = "tbrz";
            this.tbrz.Size = new System.Drawing.Size(151, 23);
            this.tbrz.TabIndex = 6;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(3, 150);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(56, 18);
            this.label7.Text = "K(ppm)";
            // 
            // tbk
            // 
            this.tbk.Location = new System.Drawing.Point(64, 147);
            this.tbk.Name = "tbk";
            this.tbk.Size = new System.Drawing.Size(151, 23);
            this.tbk.TabIndex = 7;
            // 
            // ctl7ParaEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tbk);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tbrz);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbry);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.tbrx);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbdz);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbdy);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbdx);
            this.Controls.Add(this.label1);
            this.Name = "ctl7ParaEditor";
            this.Size = new System.Drawing.Size(218, 174);
            this.ResumeLayout(false);

        }
        #endregion

    }
}

/*
 * Edits a polynomial fit model held in PolyFit, with an N group and an E group. Each group has
 * eight coefficients (OriRso, OriCsni, R and A1 to A5), one text box apiece. Show2UI writes all
 * sixteen values to the boxes, and SaveFromUI reads them back in the same field order. A caller
 * assigns PolyFit, calls Show2UI, and after editing calls SaveFromUI before using PolyFit. Both
 * methods rely on ADouble, which turns an empty box into 0 and otherwise parses in the current
 * culture.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 通用参数多项式编辑器
    /// ctlParaPolyFitEditor 的摘要说明。
    /// </summary>
    public class ctlParaPolyFitEditor : System.Windows.Forms.UserControl
    {
        #region//成员变量声明
        /// <summary>
        /// 存储数据的变量，定义为通用参数多项式拟合模型
        /// </summary>
        public ParaPolyFit PolyFit = default(ParaPolyFit);

        /// <summary>
        /// The N boxes run down the top of the control with TabIndex 1 to 8, and the E boxes follow
        /// below with TabIndex 9 to 16. Tabbing therefore visits all N values before any E value.
        /// </summary>
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbnorisource;//北方向原始坐标系数
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbnoritarget;//北方向目标坐标系数
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbnr;//北方向R系数
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbna1;//北方向A(1)系数
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbna2;//北方向A(2)系数
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbna3;//北方向A(3)系数
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbna4;//北方向A(4)系数
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox tbna5;//北方向A(5)系数

        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbeorisource;//东方向原始坐标系数
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tbeoritarget;//东方向目标坐标系数
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tber;//东方向R系数
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox tbea1;//东方向A(1)系数
        /// <summary>
        /// These three E boxes hold A2, A4 and A5 in turn. tbeA5 is the box SaveFromUI and Show2UI
        /// pair with PolyFit.E.A5.
        /// </summary>
        private TextBox tbea2;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private TextBox tbea4;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private TextBox tbeA5;
        private System.Windows.Forms.TextBox tbea3;//东方向A(3)系数

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public ctlParaPolyFitEditor()
        {
            // 该调用是 Windows.Forms 窗体设计器所必需的。
            InitializeComponent();
        }

        /// <summary>
        /// 保存用户输入的系数值
        /// </summary>
        public void SaveFromUI()
        {
            // Any exception is swallowed, so a failed save returns quietly with PolyFit unchanged,
            // and the caller gets no signal whether the values were stored.
            try
            {
                // Every box is parsed before any field is set, so text that does not parse leaves
                // all of PolyFit as it was.
                foreach (TextBox tb in new TextBox[] { tbnorisource, tbnoritarget, tbnr, tbna1, tbna2, tbna3, tbna4, tbna5,
                    tbeorisource, tbeoritarget, tber, tbea1, tbea2, tbea3, tbea4, tbeA5 })
                    ADouble(tb.Text);
                // The source box feeds OriRso and the target box feeds OriCsni. The same pairing
                // is used for the E group and mirrored in Show2UI.
                PolyFit.N.OriRso = ADouble(tbnorisource.Text);
                PolyFit.N.OriCsni = ADouble(tbnoritarget.Text);
                PolyFit.N.R = ADouble(tbnr.Text);
                PolyFit.N.A1 = ADouble(tbna1.Text);
                PolyFit.N.A2 = ADouble(tbna2.Text);
                PolyFit.N.A3 = ADouble(tbna3.Text);
                PolyFit.N.A4 = ADouble(tbna4.Text);
                PolyFit.N.A5 = ADouble(tbna5.Text);

                // E values are written only after every N value. Since all sixteen boxes already
                // passed the check above, no parse error can stop the save part-way.
                PolyFit.E.OriRso = ADouble(tbeorisource.Text);
                PolyFit.E.OriCsni = ADouble(tbeoritarget.Text);
                PolyFit.E.R = ADouble(tber.Text);
                PolyFit.E.A1 = ADouble(tbea1.Text);
                PolyFit.E.A2 = ADouble(tbea2.Text);
                PolyFit.E.A3 = ADouble(tbea3.Text);
                PolyFit.E.A4 = ADouble(tbea4.Text);
                PolyFit.E.A5 = ADouble(tbeA5.Text);
            }
            catch
            { }
        }
        /// <summary>
        /// 显示数据到用户界面
        /// </summary>
        public void Show2UI()
        {
            // The default double.ToString() uses the current culture and about 15 significant
            // digits, so a value with more digits shows shortened. Saving that text back stores
            // the shortened value.
            tbnorisource.Text = PolyFit.N.OriRso.ToString();
            tbnoritarget.Text = PolyFit.N.OriCsni.ToString();
            tbnr.Text = PolyFit.N.R.ToString();
            tbna1.Text = PolyFit.N.A1.ToString();
            tbna2.Text = PolyFit.N.A2.ToString();
            tbna3.Text = PolyFit.N.A3.ToString();
            tbna4.Text = PolyFit.N.A4.ToString();
            tbna5.Text = PolyFit.N.A5.ToString();

            // The E group is displayed after the N group, mirroring SaveFromUI. Calling Show2UI
            // replaces any unsaved text in all sixteen boxes.
            tbeorisource.Text = PolyFit.E.OriRso.ToString();
            tbeoritarget.Text = PolyFit.E.OriCsni.ToString();
            tber.Text = PolyFit.E.R.ToString();
            tbea1.Text = PolyFit.E.A1.ToString();
            tbea2.Text = PolyFit.E.A2.ToString();
            tbea3.Text = PolyFit.E.A3.ToString();
            tbea4.Text = PolyFit.E.A4.ToString();
            tbeA5.Text = PolyFit.E.A5.ToString();
        }

        /// <summary>
        /// Only the exact empty string maps to 0. Text holding only spaces, or anything else
        /// double.Parse rejects, throws, and SaveFromUI's catch absorbs it.
        /// </summary>
        private double ADouble(string a)
        {
            double fRet;
            // A cleared box therefore stores 0, and Show2UI then displays it as "0", not as empty.
            if (a == "")
            {
                fRet = 0.0;
            }
            else
            {
                // Parsing uses the current culture, the same one Show2UI formats with, so
                // displayed text reads back in the same locale. Under a culture with a decimal
                // comma, "1.5" is not read as one and a half.
                fRet = double.Parse(a);
            }
            return fRet;
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer-created components are released only on an explicit Dispose; the finalizer
            // path leaves them to their own finalizers.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // base.Dispose runs whether or not disposing is true, after the designer container is
            // released.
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
            this.tbnorisource = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbnoritarget = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbnr = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbna1 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbna2 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbna3 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbna4 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbeorisource = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tbeoritarget = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tber = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbea1 = new System.Windows.Forms.TextBox();
            this.tbea2 = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.tbea4 = new System.Windows.Forms.TextBox();
            this.tbea3 = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tbna5 = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.tbeA5 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(-1, 5);
            this.label1.Name = "LABE";
            this.label1.Size = new System.Drawing.Size(73, 18);
            this.label1.Text = "NOriSource";
            // 
            // tbnorisource
            // 
            this.tbnorisource.Location = new System.Drawing.Point(69, 3);
            this.tbnorisource.Name = "tbnorisource";
            this.tbnorisource.Size = new System.Drawing.Size(119, 23);
            this.tbnorisource.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(-1, 29);
            this.label2.Name = "label1";
            this.label2.Size = new System.Drawing.Size(73, 18);
            this.label2.Text = "NOriTarget";
            // 
            // tbnoritarget
            // 
            this.tbnoritarget.Location = new System.Drawing.Point(69, 27);
            this.tbnoritarget.Name = "tbnoritarget";
            this.tbnoritarget.Size = new System.Drawing.Size(119, 23);
            this.tbnoritarget.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(-1, 53);
            this.label3.Name = "label2";
            this.label3.Size = new System.Drawing.Size(73, 18);
            this.label3.Text = "NR";
            // 
            // tbnr
            // 
            this.tbnr.Location = new System.Drawing.Point(69, 51);
            this.tbnr.Name = "tbnr";
            this.tbnr.Size = new System.Drawing.Size(119, 23);
            this.tbnr.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(-1, 77);
            this.label4.Name = "label3";
            this.label4.Size = new System.Drawing.Size(73, 18);
            this.label4.Text = "NA1";
            // 
            // tbna1
            // 
            this.tbna1.Location = new System.Drawing.Point(69, 75);
            this.tbna1.Name = "tbna1";
            this.tbna1.Size = new System.Drawing.Size(119, 23);
            this.tbna1.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(-1, 101);
            this.label5.Name = "label4";
            this.label5.Size = new System.Drawing.Size(73, 18);
            this.label5.Text = "NA2";
            // 
            // tbna2
            // 
            this.tbna2.Location = new System.Drawing.Point(69, 99);
            this.tbna2.Name = "tbna2";
            this.tbna2.Size = new System.Drawing.Size(119, 23);
            this.tbna2.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(-1, 125);
            this.label6.Name = "label5";
            this.label6.Size = new System.Drawing.Size(73, 18);
            this.label6.Text = "NA3";
            // 
            // tbna3
            // 
            this.tbna3.Location = new System.Drawing.Point(69, 123);
            this.tbna3.Name = "tbna3";
            this.tbna3.Size = new System.Drawing.Size(119, 23);
            this.tbna3.TabIndex = 6;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(-1, 149);
            this.label7.Name = "label6";
            this.label7.Size = new System.Drawing.Size(73, 18);
            this.label7.Text = "NA4";
            // 
            // tbna4
            // 
            this.tbna4.Location = new System.Drawing.Point(69, 147);
            this.tbna4.Name = "tbna4";
            this.tbna4.Size = new System.Drawing.Size(119, 23);
            this.tbna4.TabIndex = 7;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(-1, 202);
            this.label8.Name = "label7";
            this.label8.Size = new System.Drawing.Size(73, 18);
            this.label8.Text = "EOriSource";
            // 
            // tbeorisource
            // 
            this.tbeorisource.Location = new System.Drawing.Point(69, 200);
            this.tbeorisource.Name = "tbeorisource";
            this.tbeorisource.Size = new System.Drawing.Size(119, 23);
            this.tbeorisource.TabIndex = 9;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(-1, 226);
            this.label9.Name = "label8";
            this.label9.Size = new System.Drawing.Size(73, 18);
            this.label9.Text = "EOriTarget";
            // 
            // tbeoritarget
            // 
            this.tbeoritarget.Location = new System.Drawing.Point(69, 224);
            this.tbeoritarget.Name = "tbeoritarget";
            this.tbeoritarget.Size = new System.Drawing.Size(119, 23);
            this.tbeoritarget.TabIndex = 10;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(-1, 250);
            this.label10.Name = "label9";
            this.label10.Size = new System.Drawing.Size(73, 18);
            this.label10.Text = "ER";
            // 
            // tber
            // 
            this.tber.Location = new System.Drawing.Point(69, 248);
            this.tber.Name = "tber";
            this.tber.Size = new System.Drawing.Size(119, 23);
            this.tber.TabIndex = 11;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(-1, 274);
            this.label11.Name = "label10";
            this.label11.Size = new System.Drawing.Size(73, 18);
            this.label11.Text = "EA1";
            // 
            // tbea1
            // 
            this.tbea1.Location = new System.Drawing.Point(69, 272);
            this.tbea1.Name = "tbea1";
            this.tbea1.Size = new System.Drawing.Size(119, 23);
            this.tbea1.TabIndex = 12;
            // 
            // tbea2
            // 
            this.tbea2.Location = new System.Drawing.Point(69, 296);
            this.tbea2.Name = "tbea2";
            this.tbea2.Size = new System.Drawing.Size(119, 23);
            this.tbea2.TabIndex = 13;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(-1, 322);
            this.label12.Name = "label11";
            this.label12.Size = new System.Drawing.Size(73, 18);
            this.label12.Text = "EA3";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(-1, 298);
            this.label13.Name = "label12";
            this.label13.Size = new System.Drawing.Size(73, 18);
            this.label13.Text = "EA2";
            // 
            // tbea4
            // 
            this.tbea4.Location = new System.Drawing.Point(69, 344);
            this.tbea4.Name = "tbea4";
            this.tbea4.Size = new System.Drawing.Size(119, 23);
            this.tbea4.TabIndex = 15;
            // 
            // tbea3
            // 
            this.tbea3.Location = new System.Drawing.Point(69, 320);
            this.tbea3.Name = "tbea3";
            this.tbea3.Size = new System.Drawing.Size(119, 23);
            this.tbea3.TabIndex = 14;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(-1, 173);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(73, 18);
            this.label14.Text = "NA5";
            // 
            // tbna5
            // 
            this.tbna5.Location = new System.Drawing.Point(69, 171);
            this.tbna5.Name = "tbna5";
            this.tbna5.Size = new System.Drawing.Size(119, 23);
            this.tbna5.TabIndex = 8;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(-1, 346);
            this.label15.Name = "label13";
            this.label15.Size = new System.Drawing.Size(73, 18);
            this.label15.Text = "EA4";
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(-1, 370);
            this.label16.Name = "label15";
            this.label16.Size = new System.Drawing.Size(73, 18);
            this.label16.Text = "EA5";
            // 
            // tbeA5
            // 
            this.tbeA5.Location = new System.Drawing.Point(69, 368);
            this.tbeA5.Name = "tbea5";
            this.tbeA5.Size = new System.Drawing.Size(119, 23);
            this.tbeA5.TabIndex = 16;
            // 
            // ctlParaPolyFitEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tbea4);
            this.Controls.Add(this.tbea2);
            this.Controls.Add(this.tbeA5);
            this.Controls.Add(this.tbna5);
            this.Controls.Add(this.tbna4);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.tbna2);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tbea3);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.tbna3);
            this.Controls.Add(this.tbea1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.tbna1);
            this.Controls.Add(this.tber);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.tbnr);
            this.Controls.Add(this.tbeoritarget);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.tbnoritarget);
            this.Controls.Add(this.tbeorisource);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.tbnorisource);
            this.Controls.Add(this.label1);
            this.Name = "ctlParaPolyFitEditor";
            this.Size = new System.Drawing.Size(191, 395);
            this.ResumeLayout(false);

        }
        #endregion

    }
}

/*
 * Edits the twelve coefficients of a ParaPolyRegression, four each for its N, E and U parts, with
 * one text box per value. Show2UI copies the current coefficients into the boxes. SaveFromUI
 * parses the boxes back into the same object. A caller assigns or fills PolyRegression, calls
 * Show2UI, lets the user edit, then calls SaveFromUI. The constructor runs InitializeComponent
 * first, because it creates the boxes that both methods read and write.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// CtlParaPolyRegression
    /// </summary>
    public class ctlParaPolyRegressionEditor : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Both transfer methods work on whatever object this field holds at call time, so
        /// assigning a new object before Show2UI is how a caller loads values. SaveFromUI writes
        /// into that object's existing N, E and U parts rather than replacing them.
        /// </summary>
        public ParaPolyRegression PolyRegression = new ParaPolyRegression();
		private System.Windows.Forms.Label lblNA00;
		private System.Windows.Forms.TextBox tbNA00;
        private System.Windows.Forms.Label lblNA01;
		private System.Windows.Forms.TextBox tbNA01;
        private System.Windows.Forms.Label lblNA10;
		private System.Windows.Forms.TextBox tbNA10;
        private System.Windows.Forms.Label lblNA11;
		private System.Windows.Forms.TextBox tbNA11;
        private System.Windows.Forms.Label lblEA00;
		private System.Windows.Forms.TextBox tbEA00;
        private System.Windows.Forms.Label lblEA01;
		private System.Windows.Forms.TextBox tbEA01;
        private System.Windows.Forms.Label lblEA10;
		private System.Windows.Forms.TextBox tbEA10;
        private System.Windows.Forms.Label lblEA11;
		private System.Windows.Forms.TextBox tbEA11;
        private System.Windows.Forms.Label lblUA00;
		private System.Windows.Forms.TextBox tbUA00;
        private System.Windows.Forms.Label lblUA01;
		private System.Windows.Forms.TextBox tbUA01;
        private System.Windows.Forms.Label lblUA10;
		private System.Windows.Forms.TextBox tbUA10;
        private System.Windows.Forms.Label lblUA11;
		private System.Windows.Forms.TextBox tbUA11;

        private System.ComponentModel.IContainer components = null;

        public ctlParaPolyRegressionEditor()
		{
			InitializeComponent();
		}

		public void SaveFromUI()
		{
			try
			{
				// Every box is parsed first and the results are discarded. One bad entry therefore
				// throws before any coefficient is written, so PolyRegression is either fully
				// updated or left as it was. The empty catch below keeps the failure from reaching
				// the caller.
				foreach (TextBox tb in new TextBox[] { tbNA00, tbNA01, tbNA10, tbNA11, tbEA00, tbEA01, tbEA10, tbEA11, tbUA00, tbUA01, tbUA10, tbUA11 })
					toDouble(tb.Text);
				PolyRegression .N.A00 = toDouble(tbNA00.Text);
				PolyRegression .N.A01 = toDouble(tbNA01.Text);
				PolyRegression .N.A10 = toDouble(tbNA10.Text);
				PolyRegression .N.A11 = toDouble(tbNA11.Text);
				PolyRegression .E.A00 = toDouble(tbEA00.Text);
				PolyRegression .E.A01 = toDouble(tbEA01.Text);
				PolyRegression .E.A10 = toDouble(tbEA10.Text);
				PolyRegression .E.A11 = toDouble(tbEA11.Text);
				PolyRegression .U.A00 = toDouble(tbUA00.Text);
				PolyRegression .U.A01 = toDouble(tbUA01.Text);
				PolyRegression .U.A10 = toDouble(tbUA10.Text);
				PolyRegression .U.A11 = toDouble(tbUA11.Text); 
			}
			catch
			{
			}
		}

	public void Show2UI()
	{
		tbNA00.Text = PolyRegression.N.A00.ToString();
		tbNA10.Text = PolyRegression.N.A10.ToString();
		tbNA01.Text = PolyRegression.N.A01.ToString();
		tbNA11.Text = PolyRegression.N.A11.ToString();
		tbEA00.Text = PolyRegression.E.A00.ToString();
		tbEA10.Text = PolyRegression.E.A10.ToString();
		tbEA01.Text = PolyRegression.E.A01.ToString();
		tbEA11.Text = PolyRegression.E.A11.ToString();
		tbUA00.Text = PolyRegression.U.A00.ToString();
		tbUA10.Text = PolyRegression.U.A10.ToString();
		tbUA01.Text = PolyRegression.U.A01.ToString();
		tbUA11.Text = PolyRegression.U.A11.ToString();
	}

        /// <summary>
        /// Empty text becomes 0, so a cleared box saves as zero. Any other text goes to
        /// Double.Parse with the current culture's number format, so a lone space or letters throw
        /// FormatException.
        /// </summary>
        private double toDouble(string s)
        {
            double d;
            if (s == "")
                d = 0;
            else
                d = Double.Parse(s);
            return d;
        }

        private void CtlParaPolyRegressionCSharp_ParentChanged(object sender, System.EventArgs e)
        {
        }

        private void CtlParaPolyRegressionCSharp_Click(object sender, System.EventArgs e)
        {
        }

    /// <summary>
    /// Builds one label and box row per coefficient, 24 pixels apart, with labels at x=3 and boxes
    /// at x=65, in N, E, U order. TabIndex 1 to 12 follows the same order. SuspendLayout and
    /// ResumeLayout group the placement into one layout pass.
    /// </summary>
    private void InitializeComponent()
    {
			this.lblNA00 = new System.Windows.Forms.Label();
			this.tbNA00 = new System.Windows.Forms.TextBox();
			this.lblNA01 = new System.Windows.Forms.Label();
			this.tbNA01 = new System.Windows.Forms.TextBox();
			this.lblNA10 = new System.Windows.Forms.Label();
			this.tbNA10 = new System.Windows.Forms.TextBox();
			this.lblNA11 = new System.Windows.Forms.Label();
			this.tbNA11 = new System.Windows.Forms.TextBox();
			this.lblEA00 = new System.Windows.Forms.Label();
			this.tbEA00 = new System.Windows.Forms.TextBox();
			this.lblEA01 = new System.Windows.Forms.Label();
			this.tbEA01 = new System.Windows.Forms.TextBox();
			this.lblEA10 = new System.Windows.Forms.Label();
			this.tbEA10 = new System.Windows.Forms.TextBox();
			this.lblEA11 = new System.Windows.Forms.Label();
			this.tbEA11 = new System.Windows.Forms.TextBox();
			this.lblUA00 = new System.Windows.Forms.Label();
			this.tbUA00 = new System.Windows.Forms.TextBox();
			this.lblUA01 = new System.Windows.Forms.Label();
			this.tbUA01 = new System.Windows.Forms.TextBox();
			this.lblUA10 = new System.Windows.Forms.Label();
			this.tbUA10 = new System.Windows.Forms.TextBox();
			this.lblUA11 = new System.Windows.Forms.Label();
			this.tbUA11 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lblNA00
			// 
			this.lblNA00.Location = new System.Drawing.Point(3, 6);
			this.lblNA00.Name = "LABE";
			this.lblNA00.Size = new System.Drawing.Size(56, 18);
			this.lblNA00.Text = "NA00";
			// 
			// tbNA00
			// 
			this.tbNA00.Location = new System.Drawing.Point(65, 3);
			this.tbNA00.Name = "tbna00";
			this.tbNA00.Size = new System.Drawing.Size(138, 23);
			this.tbNA00.TabIndex = 1;
			// 
			// lblNA01
			// 
			this.lblNA01.Location = new System.Drawing.Point(3, 30);
			this.lblNA01.Name = "label2";
			this.lblNA01.Size = new System.Drawing.Size(56, 18);
			this.lblNA01.Text = "NA01";
			this.lblNA01.ParentChanged += new System.EventHandler(this.CtlParaPolyRegressionCSharp_ParentChanged);
			// 
			// tbNA01
			// 
			this.tbNA01.Location = new System.Drawing.Point(65, 27);
			this.tbNA01.Name = "tbna01";
			this.tbNA01.Size = new System.Drawing.Size(138, 23);
			this.tbNA01.TabIndex = 2;
			// 
			// lblNA10
			// 
			this.lblNA10.Location = new System.Drawing.Point(3, 54);
			this.lblNA10.Name = "label3";
			this.lblNA10.Size = new System.Drawing.Size(56, 18);
			this.lblNA10.Text = "NA10";
			// 
			// tbNA10
			// 
			this.tbNA10.Location = new System.Drawing.Point(65, 51);
			this.tbNA10.Name = "tbna10";
			this.tbNA10.Size = new System.Drawing.Size(138, 23);
			this.tbNA10.TabIndex = 3;
			// 
			// lblNA11
			// 
			this.lblNA11.Location = new System.Drawing.Point(3, 78);
			this.lblNA11.Name = "label4";
			this.lblNA11.Size = new System.Drawing.Size(56, 18);
			this.lblNA11.Text = "NA11";
			// 
			// tbNA11
			// 
			this.tbNA11.Location = new System.Drawing.Point(65, 75);
			this.tbNA11.Name = "tbna11";
			this.tbNA11.Size = new System.Drawing.Size(138, 23);
			this.tbNA11.TabIndex = 4;
			// 
			// lblEA00
			// 
			this.lblEA00.Location = new System.Drawing.Point(3, 102);
			this.lblEA00.Name = "label1";
			this.lblEA00.Size = new System.Drawing.Size(56, 18);
			this.lblEA00.Text = "EA00";
			// 
			// tbEA00
			// 
			this.tbEA00.Location = new System.Drawing.Point(65, 99);
			this.tbEA00.Name = "tbEa00";
			this.tbEA00.Size = new System.Drawing.Size(138, 23);
			this.tbEA00.TabIndex = 5;
			// 
			// lblEA01
			// 
			this.lblEA01.Location = new System.Drawing.Point(3, 126);
			this.lblEA01.Name = "label5";
			this.lblEA01.Size = new System.Drawing.Size(56, 18);
			this.lblEA01.Text = "EA01";
			this.lblEA01.ParentChanged += new System.EventHandler(this.CtlParaPolyRegressionCSharp_ParentChanged);
			// 
			// tbEA01
			// 
			this.tbEA01.Location = new System.Drawing.Point(65, 123);
			this.tbEA01.Name = "tbEa01";
			this.tbEA01.Size = new System.Drawing.Size(138, 23);
			this.tbEA01.TabIndex = 6;
			// 
			// lblEA10
			// 
			this.lblEA10.Location = new System.Drawing.Point(3, 150);
			this.lblEA10.Name = "label6";
			this.lblEA10.Size = new System.Drawing.Size(56, 18);
			this.lblEA10.Text = "EA10";
			// 
			// tbEA10
			// 
			this.tbEA10.Location = new System.Drawing.Point(65, 147);
			this.tbEA10.Name = "tbEa10";
			this.tbEA10.Size = new System.Drawing.Size(138, 23);
			this.tbEA10.TabIndex = 7;
			// 
			// lblEA11
			// 
			this.lblEA11.Location = new System.Drawing.Point(3, 174);
			this.lblEA11.Name = "label7";
			this.lblEA11.Size = new System.Drawing.Size(56, 18);
			this.lblEA11.Text = "EA11";
			// 
			// tbEA11
			// 
			this.tbEA11.Location = new System.Drawing.Point(65, 171);
			this.tbEA11.Name = "tbEa11";
			this.tbEA11.Size = new System.Drawing.Size(138, 23);
			this.tbEA11.TabIndex = 8;
			// 
			// lblUA00
			// 
			this.lblUA00.Location = new System.Drawing.Point(3, 198);
			this.lblUA00.Name = "label8";
			this.lblUA00.Size = new System.Drawing.Size(56, 18);
			this.lblUA00.Text = "UA00";
			// 
			// tbUA00
			// 
			this.tbUA00.Location = new System.Drawing.Point(65, 195);
			this.tbUA00.Name = "tbua00";
			this.tbUA00.Size = new System.Drawing.Size(138, 23);
			this.tbUA00.TabIndex = 9;
			// 
			// lblUA01
			// 
			this.lblUA01.Location = new System.Drawing.Point(3, 222);
			this.lblUA01.Name = "label9";
			this.lblUA01.Size = new System.Drawing.Size(56, 18);
			this.lblUA01.Text = "UA01";
			this.lblUA01.ParentChanged += new System.EventHandler(this.CtlParaPolyRegressionCSharp_ParentChanged);
			// 
			// tbUA01
			// 
			this.tbUA01.Location = new System.Drawing.Point(65, 219);
			this.tbUA01.Name = "tbua01";
			this.tbUA01.Size = new System.Drawing.Size(138, 23);
			this.tbUA01.TabIndex = 10;
			// 
			// lblUA10
			// 
			this.lblUA10.Location = new System.Drawing.Point(3, 246);
			this.lblUA10.Name = "label10";
			this.lblUA10.Size = new System.Drawing.Size(56, 18);
			this.lblUA10.Text = "UA10";
			// 
			// tbUA10
			// 
			this.tbUA10.Location = new System.Drawing.Point(65, 243);
			this.tbUA10.Name = "tbua10";
			this.tbUA10.Size = new System.Drawing.Size(138, 23);
			this.tbUA10.TabIndex = 11;
			// 
			// lblUA11
			// 
			this.lblUA11.Location = new System.Drawing.Point(3, 270);
			this.lblUA11.Name = "label11";
			this.lblUA11.Size = new System.Drawing.Size(56, 18);
			this.lblUA11.Text = "UA11";
			// 
			// tbUA11
			// 
			this.tbUA11.Location = new System.Drawing.Point(65, 267);
			this.tbUA11.Name = "tbua11";
			this.tbUA11.Size = new System.Drawing.Size(138, 23);
			this.tbUA11.TabIndex = 12;
			// 
			// ctlParaPolyRegressionEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.tbUA11);
			this.Controls.Add(this.tbEA11);
			this.Controls.Add(this.tbNA11);
			this.Controls.Add(this.lblUA11);
			this.Controls.Add(this.lblEA11);
			this.Controls.Add(this.lblNA11);
			this.Controls.Add(this.tbUA10);
			this.Controls.Add(this.tbEA10);
			this.Controls.Add(this.tbNA10);
			this.Controls.Add(this.lblUA10);
			this.Controls.Add(this.lblEA10);
			this.Controls.Add(this.lblNA10);
			this.Controls.Add(this.tbUA01);
			this.Controls.Add(this.tbEA01);
			this.Controls.Add(this.tbNA01);
			this.Controls.Add(this.lblUA01);
			this.Controls.Add(this.lblEA01);
			this.Controls.Add(this.lblNA01);
			this.Controls.Add(this.tbUA00);
			this.Controls.Add(this.lblUA00);
			this.Controls.Add(this.tbEA00);
			this.Controls.Add(this.lblEA00);
			this.Controls.Add(this.tbNA00);
			this.Controls.Add(this.lblNA00);
			this.Name = "ctlParaPolyRegressionEditor";
			this.Size = new System.Drawing.Size(206, 294);
			this.Click += new System.EventHandler(this.CtlParaPolyRegressionCSharp_Click);
			this.ResumeLayout(false);

    }

    /// <summary>
    /// When called from Dispose(), this releases the components container and then lets the base
    /// class dispose the child controls.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if( components != null )
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
  }
}

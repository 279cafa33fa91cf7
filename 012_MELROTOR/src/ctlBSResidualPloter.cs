using System;
using System.Drawing;
using System.Windows.Forms;
using PostProcess;

namespace MELROTOR
{
    /// <summary>
    /// 基线残差图：与下方ctlDataRuler同宽的时间轴、零线。解算结果还不带逐历元残差，
    /// 所以静态基线解算过时只标出最后一次结果的解类型与RMS
    /// </summary>
    public class ctlBSResidualPloter : UserControl
    {
        public BaseLine Bs;

        public ctlBSResidualPloter()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public void Draw()
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle box = new Rectangle(0, 0, Math.Max(1, ClientSize.Width - 1), Math.Max(1, ClientSize.Height - 1));
            g.DrawLine(Pens.LightGray, box.Left, box.Top + box.Height / 2, box.Right, box.Top + box.Height / 2);
            g.DrawString("0", Font, Brushes.Gray, box.Left + 2, box.Top + box.Height / 2 - Font.Height);
            g.DrawRectangle(Pens.Black, box);
            StaticLine sl = Bs as StaticLine;
            StaticSloveBaseResult r = sl != null && sl.SolveResultManage.IsHaveSolved ? sl.SolveResultManage.GetLastResult() : null;
            if (r != null)
                g.DrawString(r.SolveMode + "  RMS = " + Graphic.Unit.Convert("m", r.Rms).ToString("f4") + Graphic.Unit.GetLabel("m"), Font, Brushes.Black, box.Left + 2, box.Top + 2);
        }
    }
}

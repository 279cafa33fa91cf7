/*
 * Base form for the settings dialogs. It fixes the window style and lets subclasses stack
 * label-and-control rows with AddRow, then finish with AddButtons. Both use the shared y cursor,
 * so rows must be added before AddButtons, which sizes the window from the final y.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MELROTOR.Properties;

namespace MELROTOR
{
    /// <summary>
    /// 设置对话框的共同部分：固定大小、居中于父窗口的对话框，一行一个标签与编辑框，底部确定与取消（取消即DialogResult.Cancel）。
    /// </summary>
    public class frmDialog : Form
    {
        /// <summary>下一行的纵坐标</summary>
        protected int y = 12;
        protected Button btOK = new Button();
        protected Button btCancel = new Button();

        protected frmDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Places the label at x 12 and the control at x 136, 30 pixels per row. The returned label
        /// lets callers change its text later.
        /// </summary>
        protected Label AddRow(string text, Control c)
        {
            Label lb = new Label();
            lb.Text = text;
            lb.SetBounds(12, y + 3, 120, 20);
            c.SetBounds(136, y, 196, 22);
            Controls.Add(lb);
            Controls.Add(c);
            y += 30;
            return lb;
        }

        /// <summary>在最后一行（y）下面放确定与取消，窗口宽width</summary>
        protected void AddButtons(EventHandler ok, int width)
        {
            btOK.Text = Resources.StrOk;
            btCancel.Text = Resources.btProcessBarCancel;
            btCancel.DialogResult = DialogResult.Cancel;
            btOK.SetBounds(width - 188, y + 8, 84, 26);
            btCancel.SetBounds(width - 96, y + 8, 84, 26);
            btOK.Click += ok;
            Controls.Add(btOK);
            Controls.Add(btCancel);
            // Enter clicks OK and Esc clicks Cancel. Cancel closes a modal dialog through its
            // DialogResult, while OK only runs the given handler.
            AcceptButton = btOK;
            CancelButton = btCancel;
            // The height is the last row plus room for the 26-pixel buttons and margins. For
            // example, y = 132 gives a 178-pixel client area.
            ClientSize = new Size(width, y + 46);
        }
    }
}

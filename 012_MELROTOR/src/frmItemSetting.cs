using System;
using System.Drawing;
using System.Windows.Forms;
using MELROTOR.Properties;

namespace MELROTOR
{
    /// <summary>
    /// 工作区选中项的设置窗口（文件、测站、基线、控制点）的共同部分：固定大小的对话框，
    /// 一行一个标签与编辑框，底部确定与取消；关闭时只隐藏。
    /// </summary>
    public class frmItemSetting : Form
    {
        /// <summary>下一行的纵坐标</summary>
        protected int y = 12;
        protected Button btOK = new Button();

        protected frmItemSetting()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
        }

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

        /// <summary>在最后一行下面放确定与取消，窗口宽width</summary>
        protected void AddButtons(EventHandler ok, int width)
        {
            Button btCancel = new Button();
            btOK.Text = Resources.StrOk;
            btCancel.Text = Resources.btProcessBarCancel;
            btOK.SetBounds(width - 188, y + 8, 84, 26);
            btCancel.SetBounds(width - 96, y + 8, 84, 26);
            btOK.Click += ok;
            btCancel.Click += (s, e) => Hide();
            Controls.Add(btOK);
            Controls.Add(btCancel);
            AcceptButton = btOK;
            CancelButton = btCancel;
            ClientSize = new Size(width, y + 46);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}

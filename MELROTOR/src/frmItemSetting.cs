/*
 * Shared base for item setting dialogs: they open centred on screen, and the Cancel button or a
 * user close only hides them, so the same instance can be shown again.
 */
using System.Windows.Forms;

namespace MELROTOR
{
    /// <summary>
    /// 工作区选中项的设置窗口（文件、测站、基线、控制点）的共同部分：居中于屏幕的frmDialog，取消与关闭时只隐藏。
    /// </summary>
    public class frmItemSetting : frmDialog
    {
        protected frmItemSetting()
        {
            StartPosition = FormStartPosition.CenterScreen;
            btCancel.Click += (s, e) => Hide();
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

/*
 * Shows the progress of a background job in a modal window. The form subscribes to the project's
 * step event in its constructor. Each message raised on the worker thread is queued onto the UI
 * thread with BeginInvoke, and ShowStep draws it on the overall bar or the per-step bar. Overall
 * messages that arrive before the window handle exists are buffered, and only the newest is
 * replayed in OnShown. The handler is removed again when the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PostProcess;

namespace MELROTOR
{
    /// <summary>
    /// 后台处理的进度窗口：调用者先启动工作线程再ShowDialog。工作线程用Document.ProcessMain.PostStepMsg报告进度：
    /// Type为0是总进度（CurrentStep等于TotalSteps时窗口关闭），Type为1是当前一步内的进度。
    /// 取消时停止处理，ShowDialog返回DialogResult.Abort。
    /// </summary>
    public class frmImportFiles : Form
    {
        private Label lbMsg = new Label();
        private Label lbSubMsg = new Label();
        private ProgressBar mainpg = new ProgressBar();
        private ProgressBar subpg = new ProgressBar();
        private Button btCancel = new Button();
        /// <summary>窗口句柄建立之前到达的最后一个总进度消息</summary>
        private ProStepEventArgs early;

        public frmImportFiles()
        {
            Text = Properties.Resources.strProcessing;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 136);

            lbMsg.SetBounds(12, 10, 396, 20);
            mainpg.SetBounds(12, 32, 396, 18);
            lbSubMsg.SetBounds(12, 56, 396, 20);
            subpg.SetBounds(12, 78, 396, 12);
            btCancel.SetBounds(320, 100, 88, 26);
            btCancel.Text = Properties.Resources.btProcessBarCancel;
            btCancel.Click += btCancel_Click;
            Controls.AddRange(new Control[] { lbMsg, mainpg, lbSubMsg, subpg, btCancel });

            // 在构造时订阅，窗口打开之前的消息也不会丢失
            Document.ProcessMain.ProStepMsg += ProcessMain_ProStepMsg;
        }

        /// <summary>
        /// Raised on the worker thread. Once the handle exists, the update is queued to the UI
        /// thread. Before that, only overall (Type 0) messages are kept, each overwriting the last,
        /// and sub-step messages are dropped.
        /// </summary>
        private void ProcessMain_ProStepMsg(object sender, ProStepEventArgs e)
        {
            if (IsHandleCreated)
                BeginInvoke(new Action(() => ShowStep(e)));
            else if (e.Type == 0)
                early = e;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Replays the buffered overall step. If the worker already reached the end, for
            // example CurrentStep 5 of TotalSteps 5, the dialog closes at once with OK.
            if (early != null)
                ShowStep(early);
        }

        private void ShowStep(ProStepEventArgs e)
        {
            // Queued updates can run after the form is hidden or disposed, and they are ignored
            // then.
            if (IsDisposed || !Visible)
                return;
            ProgressBar bar = e.Type == 0 ? mainpg : subpg;
            // Resetting Value first keeps it inside the range while Maximum changes. TotalSteps 0
            // becomes a Maximum of 1, and CurrentStep is clamped, so CurrentStep 7 of 5 shows 5 of
            // 5 instead of throwing.
            bar.Value = 0;
            bar.Maximum = Math.Max(e.TotalSteps, 1);
            bar.Value = Math.Max(0, Math.Min(e.CurrentStep, bar.Maximum));
            if (e.Type != 0)
            {
                lbSubMsg.Text = e.StepMsg;
                return;
            }
            // The final overall step ends the modal dialog with OK.
            if (e.CurrentStep >= e.TotalSteps)
            {
                DialogResult = DialogResult.OK;
                return;
            }
            // A new overall step clears the per-step bar and its text.
            subpg.Value = 0;
            lbSubMsg.Text = "";
            lbMsg.Text = e.StepMsg;
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            // Both the processing flag and the file loading are stopped here on the UI thread
            // before the dialog ends with Abort.
            Document.ProcessMain.KeepDataProcess = false;
            Document.ProcessMain.StopLoadObsFile();
            DialogResult = DialogResult.Abort;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Without this, the project's event would keep a reference to the closed form.
            Document.ProcessMain.ProStepMsg -= ProcessMain_ProStepMsg;
            base.OnFormClosed(e);
        }
    }
}

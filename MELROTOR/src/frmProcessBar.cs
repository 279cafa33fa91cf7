/*
 * Shows the progress of a processing run. The form subscribes to Document.ProcessMain.ProStepMsg,
 * updates its bar and step text on each Static-type message, and closes itself after the final
 * step, removing its handler as it closes. Its Cancel button asks ProcessMain to stop loading
 * observation files.
 */
using System;
using System.Windows.Forms;
using QUADATIA.CoordLib;
using GPSData;
using PostProcess;
using Graphic;


namespace MELROTOR
{
    public partial class frmProcessBar : Form
    {
        public frmProcessBar()
        {
            InitializeComponent();
            // The work may finish before Load: the bar listens from here, with its handle made so that the
            // messages can be posted to it.
            CreateHandle();
            Document.ProcessMain.ProStepMsg += new ProStepEvent(ProcessMain_ProStepMsg);
        }

        /// <summary>
        /// 类启动和加载时初始化
        /// </summary>
        private void Initial()
        {
            label2.Text = "";
            label3.Text = "";
            //进度条
            mainpg.Minimum = 0;
            mainpg.Step = 1;
            mainpg.Value = 0;
            mainpg.Maximum = 10;
            button1.Text = Properties.Resources.btProcessBarCancel;
        }

        private void frmProcessBar_Load(object sender, EventArgs e)
        {
            // Removing before adding keeps a single subscription. The constructor's delegate
            // targets the same instance and method, so it counts as equal and is dropped first
            // instead of firing twice.
            Document.ProcessMain.ProStepMsg -= new ProStepEvent(ProcessMain_ProStepMsg);
            Document.ProcessMain.ProStepMsg += new ProStepEvent(ProcessMain_ProStepMsg);
            Initial();
        }

        /// <summary>
        /// 处理过程步骤消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">事件参数</param>
        public void ProcessMain_ProStepMsg(object sender, ProStepEventArgs e)
        {
            // The update runs through BeginInvoke on the form's thread, so the code that raised
            // the event is not blocked.
            EventHandler myEventHandler = new EventHandler(delegate(Object o, EventArgs a)
            {
                switch (e.Type)
                {
                    case (int)ProStepType.Static:
                        mainpg.Maximum = e.TotalSteps;
                        mainpg.Value = e.CurrentStep;
                        // On the last step the full bar stays visible for one second, during which
                        // the form's thread is blocked, and then the form closes. Closing raises
                        // FormClosing, which unsubscribes.
                        if (e.CurrentStep == e.TotalSteps)
                        {
                            System.Threading.Thread.Sleep(1000);
                            this.Close();
                        }
                        if (e.CurrentStep < e.TotalSteps)
                        {
                            label2.Text = e.StepMsg;
                            // The counter shows the step about to run. For example, a message for
                            // step 3 of 8 shows 3 + 1, giving "4/8".
                            label3.Text = (e.CurrentStep + 1).ToString() + "/" + e.TotalSteps.ToString();
                        }
                        break;
                    default:
                        break;
                }
            });
            this.BeginInvoke(myEventHandler);
        }

        private void frmProcessBar_FormClosing(object sender, FormClosingEventArgs e)
        {
            Document.ProcessMain.ProStepMsg -= new ProStepEvent(ProcessMain_ProStepMsg);
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            Document.ProcessMain.StopLoadObsFile();
            // Setting DialogResult closes the form when it was shown with ShowDialog.
            this.DialogResult = DialogResult.Abort;
           
        }
    }
}

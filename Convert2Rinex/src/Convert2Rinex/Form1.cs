/*
 * Provides a small window that converts picked observation files to RINEX with RinexBuilder. Open
 * loads each file's header and epochs. Convert checks that every file loaded, sets the shared
 * RinexBuilder time span and output folder, shows the option dialog, then converts on a worker
 * thread. Progress arrives through RinexBuilder's static ConvertStepMsg event, which the form
 * joins on creation and leaves on close.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GPSData;
using MELROTOR.Code;
using PostProcess;

namespace Convert2Rinex
{
    /// <summary>
    /// 把观测文件转换为RINEX：MELROTOR工程数据目录中的二进制观测文件（文件头与星历取自工程文件）或RINEX观测文件，
    /// 由MELROTOR的RinexBuilder按其选项窗口的设置写出，进度显示在窗口中
    /// </summary>
    public class Form1 : Form
    {
        private Label lbMsg = new Label();
        private ProgressBar pbStep = new ProgressBar();

        public Form1()
        {
            Text = "Convert2Rinex";
            ClientSize = new Size(420, 84);
            Button btConvert = new Button();
            btConvert.SetBounds(12, 12, 120, 26);
            btConvert.Text = "Convert...";
            btConvert.Click += btConvert_Click;
            lbMsg.SetBounds(140, 17, 268, 20);
            pbStep.SetBounds(12, 52, 396, 18);
            Controls.AddRange(new Control[] { btConvert, lbMsg, pbStep });
            // The event is static, so this subscription holds the form alive until OnFormClosed
            // removes it.
            RinexBuilder.ConvertStepMsg += RinexBuilder_ConvertStepMsg;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            RinexBuilder.ConvertStepMsg -= RinexBuilder_ConvertStepMsg;
            base.OnFormClosed(e);
        }

        private void RinexBuilder_ConvertStepMsg(object sender, ConStepEventArgs e)
        {
            // Conversion runs on a worker thread, so the handler marshals the update to the UI
            // thread. BeginInvoke needs the window handle to exist.
            BeginInvoke(new Action(() =>
            {
                // Maximum is kept at least 1 and Value is clamped to it, because ProgressBar
                // throws when Value is outside its range. Step 7 of 5 shows as 5/5.
                pbStep.Maximum = Math.Max(1, e.TotalSteps);
                pbStep.Value = Math.Min(e.CurrentStep, pbStep.Maximum);
                lbMsg.Text = e.StepMsg;
            }));
        }

        private void btConvert_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog { Multiselect = true, Filter = "Observation files (*.bin;*.??o)|*.bin;*.??o" };
            if (dlg.ShowDialog() == DialogResult.OK)
                Convert(dlg.FileNames);
        }

        /// <summary>二进制观测文件在工程的数据目录中，工程文件在其上一级目录；不在工程中或不在其文件表中时为null</summary>
        private static ObsFile Open(string path, List<EpochObserv> epochs)
        {
            // A non-.bin file is read as RINEX, and its epochs go into the caller's list.
            if (Path.GetExtension(path).ToLower() != ".bin")
                return new ObsFile { ObsBinName = Path.GetFileName(path), OFileHeader = RinexReader.ReadObs(path, epochs) };
            // For P\Data\x.bin, the project is the first file with the project extension in P. If
            // none is found, the result is null.
            string project = Directory.GetFiles(Path.GetDirectoryName(Path.GetDirectoryName(path)), "*" + PostProjectDoc.ProjectFileExtension).FirstOrDefault();
            // Files are matched by name alone, so the folder stored in the project does not
            // matter.
            ObsFile f = project == null ? null : PostProjectDoc.OpenProject(project).ObsFileList.Find(o => Path.GetFileName(o.FileProjectPath) == Path.GetFileName(path));
            if (f == null)
                return null;
            f.FileProjectPath = path;
            double interval;
            epochs.AddRange(f.ReadEpochs(out interval));
            return f;
        }

        /// <summary>选项窗口的时段取文件的时段，没有RINEX目录时取文件旁的Rinex目录；有不能转换的文件（不在工程或其文件表中，没有历元）时只显示MELROTOR的RINEX转换消息，不写文件</summary>
        private void Convert(string[] paths)
        {
            // One epoch list per path, at the same index as the file it belongs to.
            List<EpochObserv>[] epochs = paths.Select(p => new List<EpochObserv>()).ToArray();
            ObsFile[] files = paths.Select((p, i) => Open(p, epochs[i])).ToArray();
            // A single unreadable or epoch-less file stops the whole batch before any option is
            // shown.
            if (files.Contains(null) || epochs.Any(e => e.Count == 0))
            {
                MessageBox.Show(new System.Resources.ResourceManager("MELROTOR.Properties.Resources", typeof(RinexBuilder).Assembly).GetString("strRinexConvert"));
                return;
            }
            // The span covers every picked file, from the earliest start to the latest end.
            RinexBuilder.StartTime = files.Min(f => f.OFileHeader.startTime.datetime);
            RinexBuilder.EndTime = files.Max(f => f.OFileHeader.endTime.datetime);
            if (RinexBuilder.RnxPath == "")
                RinexBuilder.RnxPath = Path.Combine(Path.GetDirectoryName(paths[0]), "Rinex");
            if (new MELROTOR.frmRinexBuilderOption().ShowDialog() != DialogResult.OK)
                return;
            // Files are converted one after another. An exception ends the loop and its message
            // box is shown from the worker thread. The finished text is set either way.
            new Thread(() =>
            {
                try
                {
                    for (int i = 0; i < files.Length; i++)
                        RinexBuilder.Convert2RinexFile(files[i], epochs[i].ToArray(), files[i].EphInfo.GPSEphemeris.ToArray(), files[i].EphInfo.GLOEphemeris.ToArray(),
                            files[i].EphInfo.CMPEphemeris.ToArray(), files[i].EphInfo.GALEphemeris.ToArray());
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                BeginInvoke(new Action(() => lbMsg.Text = "Finished: " + RinexBuilder.RnxPath));
            }).Start();
        }
    }
}

/*
 * Builds the download window: the user picks precise or broadcast ephemeris, a product, a time
 * tag, a date range, a folder and whether to unzip. Start then runs one background thread that
 * downloads each day in turn through SP3Download or BrdcDownload. Settings.txt beside the
 * executable can override the FTP host and the unzip program. These overrides are kept in static
 * fields of SP3Download, which the worker thread reads. A 300 ms timer on the UI thread copies new
 * entries of MailBox.listMessages into the list box, keeping its place in MailBox.showedMsgCount.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SP3Gate.Properties;

namespace SP3Gate
{
    /// <summary>
    /// 主窗口：选择精密星历或广播星历、日期范围、下载目录与自动解压，开始下载，并显示MailBox中的信息
    /// </summary>
    public class frmMain : Form
    {
        public RadioButton rbPrecise = new RadioButton { Text = Resources.txtPrecise, Checked = true, Left = 10, Top = 10, Width = 200 };
        public RadioButton rbBroadcast = new RadioButton { Text = Resources.txtBroadcast, Left = 220, Top = 10, Width = 200 };
        public ComboBox cbProduct = new ComboBox { Left = 110, Top = 40, Width = 90, DropDownStyle = ComboBoxStyle.DropDownList };
        public ComboBox cbTimeTag = new ComboBox { Left = 320, Top = 40, Width = 90, DropDownStyle = ComboBoxStyle.DropDownList };
        public DateTimePicker dtFrom = new DateTimePicker { Left = 110, Top = 70, Width = 200 };
        public DateTimePicker dtTo = new DateTimePicker { Left = 110, Top = 100, Width = 200 };
        public TextBox tbFolder = new TextBox { Left = 110, Top = 130, Width = 300 };
        public CheckBox cbUnzip = new CheckBox { Text = Resources.txtUnzip, Checked = true, Left = 10, Top = 160, Width = 200 };
        public Button btStart = new Button { Text = Resources.txtStart, Left = 320, Top = 158, Width = 90 };
        public ListBox lbMessages = new ListBox { Left = 10, Top = 190, Width = 460, Height = 200 };
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so ShowMessages can add to
        /// lbMessages directly without Invoke.
        /// </summary>
        private readonly System.Windows.Forms.Timer mailTimer = new System.Windows.Forms.Timer { Interval = 300 };
        /// <summary>
        /// The single download thread. StartDownloads will not start another while this one is
        /// alive, and WaitForDownloads joins it.
        /// </summary>
        private Thread worker;

        public frmMain()
        {
            Text = Resources.txtTitle;
            Width = 500;
            Height = 440;
            cbProduct.Items.AddRange(new object[] { "igs", "igr", "igu" });
            cbProduct.SelectedIndex = 0;
            // The empty first item is the default, and whichever item is selected is passed
            // unchanged to SP3Download.sp3time.
            cbTimeTag.Items.AddRange(new object[] { "", "_00", "_06", "_12", "_18" });
            cbTimeTag.SelectedIndex = 0;
            // The default folder is an IGS subfolder of the user's personal folder. ReadSettings
            // does not change it.
            tbFolder.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "IGS");
            Controls.AddRange(new Control[] { rbPrecise, rbBroadcast, Caption(Resources.txtProduct, 43), cbProduct, new Label { Text = Resources.txtTimeTag, Left = 220, Top = 43 }, cbTimeTag,
                Caption(Resources.txtFrom, 73), dtFrom, Caption(Resources.txtTo, 103), dtTo, Caption(Resources.txtFolder, 133), tbFolder, cbUnzip, btStart, lbMessages });
            // Settings are read before the Start button is wired, so the static host and unzip
            // path are set before any worker thread can read them.
            ReadSettings();
            btStart.Click += (s, e) => StartDownloads();
            // MailBox is initialised before the timer starts, because every tick locks and reads
            // MailBox.listMessages.
            MailBox.Init();
            mailTimer.Tick += (s, e) => ShowMessages();
            mailTimer.Start();
        }

        private static Label Caption(string text, int top)
        {
            return new Label { Text = text, Left = 10, Top = top, Width = 95 };
        }

        /// <summary>
        /// The server and unpacker settings, key=value lines after the language line of Settings.txt.
        /// </summary>
        private void ReadSettings()
        {
            string strApp = Application.ExecutablePath;
            // Keeps everything up to and including the last backslash, so C:\App\SP3Gate.exe gives
            // C:\App\, to which the file name is appended.
            strApp = strApp.Substring(0, strApp.LastIndexOf("\\") + 1);
            // A missing file leaves the SP3Download defaults as they are.
            if (!File.Exists(strApp + "Settings.txt"))
                return;
            foreach (string line in File.ReadAllLines(strApp + "Settings.txt"))
            {
                // Splits at the first '=' only, so a value may itself contain '='. Lines without
                // '=' are skipped, unknown keys are ignored, and for a repeated key the last line
                // wins.
                string[] kv = line.Split(new[] { '=' }, 2);
                if (kv.Length < 2) continue;
                if (kv[0].Trim() == "FtpHost") SP3Download.FtpHost = kv[1].Trim();
                if (kv[0].Trim() == "ZipExePath") SP3Download.zipExePath = kv[1].Trim();
            }
        }

        /// <summary>
        /// Downloads every day of the range, one after another, on a worker thread.
        /// </summary>
        public void StartDownloads()
        {
            // A click while the worker is still running is ignored, not queued.
            if (worker != null && worker.IsAlive)
                return;
            // All control values are read here on the UI thread and captured in locals, so the
            // worker thread never touches the controls.
            bool precise = rbPrecise.Checked, unzip = cbUnzip.Checked;
            string product = (string)cbProduct.SelectedItem, timeTag = (string)cbTimeTag.SelectedItem, folder = tbFolder.Text;
            // Date drops the time of day, so the loop steps whole days. From 3 to 5 January gives
            // three days: the 3rd, 4th and 5th. If from is after to, the loop body never runs.
            DateTime from = dtFrom.Value.Date, to = dtTo.Value.Date;
            worker = new Thread(() =>
            {
                for (DateTime day = from; day <= to; day = day.AddDays(1))
                {
                    UTCtime utc = new UTCtime { Y = day.Year, M = day.Month, D = day.Day };
                    if (precise)
                    {
                        // Converts the calendar date to Julian time and then to GPS time, which
                        // gives the GPS week and day of week passed to SP3Download.
                        GPStime gt = TimeTrans.JDTime2GPSTime(TimeTrans.CMTime2JDTime(utc));
                        new SP3Download { sp3Type = product, sp3time = timeTag, filePath = folder, week = gt.wn, day = gt.GetDayofWeek(), isautounzip = unzip }.Start(null);
                    }
                    else
                    {
                        // A broadcast file is addressed by year and day of year. Its unzip program
                        // comes from the static setting read from Settings.txt.
                        BrdcDownload brdc = new BrdcDownload { filePath = folder, year = day.Year, doy = utc.GetDOY(), isautounzip = unzip, zipExePath = SP3Download.zipExePath };
                        // Host is set only when Settings gave a non-empty FtpHost; otherwise the
                        // BrdcDownload's Host is left unchanged.
                        if (SP3Download.FtpHost != "") brdc.Host = SP3Download.FtpHost;
                        brdc.Start(null);
                    }
                }
            }) { IsBackground = true };
            // As a background thread, the worker does not keep the process alive once the window
            // is closed.
            worker.Start();
        }

        /// <summary>Waits for the downloads started last.</summary>
        public bool WaitForDownloads(int milliseconds)
        {
            // Returns true if nothing was ever started or the thread ends within the time given,
            // and false on timeout.
            return worker == null || worker.Join(milliseconds);
        }

        /// <summary>Appends the messages the downloaders posted since the last look.</summary>
        public void ShowMessages()
        {
            lock (MailBox.listMessages)
            {
                // If the list is shorter than the shown count (for example after it was cleared),
                // showing restarts at 0. With a count of 5 and two entries, both entries are then
                // shown.
                if (MailBox.showedMsgCount > MailBox.listMessages.Count)
                    MailBox.showedMsgCount = 0;
                // Moves the shared index past each entry it adds, so every message is appended
                // exactly once across ticks. This runs under the same lock as any other code that
                // locks the list.
                for (; MailBox.showedMsgCount < MailBox.listMessages.Count; MailBox.showedMsgCount++)
                    lbMessages.Items.Add(MailBox.listMessages[MailBox.showedMsgCount]);
            }
        }
    }
}

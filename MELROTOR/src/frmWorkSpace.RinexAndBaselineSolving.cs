/*
 * Lets the user act on the selected items of an open project from its lists and menus. The items
 * are observation files, baselines and stations. RINEX conversion and baseline solving run on
 * worker threads while the UI thread shows a modal progress dialog. The worker stops early when
 * Document.ProcessMain.KeepDataProcess is cleared. Progress and result messages go out through
 * ProcessMain.PostStepMsg and PostProinfoMsg. Grid clicks copy the user's row selection into the
 * IsSelected flags of the project objects, matching rows by the name in column 1, and move
 * treeView1 to the matching node. Every other handler then works on the items whose IsSelected
 * flag is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;

using WeifenLuo.WinFormsUI.Docking;
using Graphic;
using PostProcess;

using System.Diagnostics;

namespace MELROTOR
{
    //工作空间的窗体，包括标签页（基线，测站等）列表显示，和图形显示。同时实现了鼠标单击工作空间的数据列表的相应显示。
    public partial class frmWorkSpace : DockContent
    {
        #region Convert RINEX
//不同类型的接收机的数据格式转换，
        private void ToolStripMenuItem_ConvertRinex_Click(object sender, EventArgs e)
        {
            // With no open project there are no observation files to convert, so the click does
            // nothing.
            if (Document.ProcessMain == null)
                return;

            // The conversion runs off the UI thread, which stays free to show the modal
            // frmImportFiles dialog until the work ends or is aborted.
            System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(RinexConvertThread));
            // The worker gets the same UI and formatting cultures as the application, so resource
            // strings and number formats in its messages match the UI.
            t.CurrentUICulture = System.Globalization.CultureInfo.CreateSpecificCulture(Document.GetUILanguageString());
            t.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(Document.GetThreadLanguageString());
            t.Start();
            // Removing before adding keeps exactly one subscription, however often the menu item
            // is clicked, so each converter step is forwarded once rather than once per earlier
            // click.
            Code.RinexBuilder.ConvertStepMsg -= new Code.ConStepEvent(RovConStepMsg);
            Code.RinexBuilder.ConvertStepMsg += new Code.ConStepEvent(RovConStepMsg);
            frmImportFiles fm = new frmImportFiles();
            fm.Text = Properties.Resources.strConverting;
            // ShowDialog blocks here until the dialog closes. Only an Abort result stops the
            // worker thread.
            if (fm.ShowDialog() == DialogResult.Abort)
            {
                t.Abort();
            }
        }
        private void RovConStepMsg(object sender, Code.ConStepEventArgs e)
        {
            // Converter steps go out on channel 1 and per-file steps from RinexConvertThread on
            // channel 0, so the two counters are reported apart.
            Document.ProcessMain.PostStepMsg(new PostProcess.ProStepEventArgs(1, e.CurrentStep, e.TotalSteps, e.StepMsg));
        }
        private void RinexConvertThread(object obj)
        {
            System.Threading.Thread.Sleep(200);
            // Sets the shared cancel flag again so that a cancel from an earlier run does not stop
            // this one. The loop below checks it before each file.
            Document.ProcessMain.KeepDataProcess = true;
            if (Document.ProcessMain != null)
            {
                FileStream fsteam = null;
                try
                {
                    // Indices are collected first so that the progress total is the number of
                    // selected files, not the size of the whole list.
                    List<int> ObsSeletIndexs = new List<int>();
                    //寻找相应的处理文件
                    for (int i = 0; i < Document.ProcessMain.ObsFileList.Count; i++)
                    {
                        if (Document.ProcessMain.ObsFileList[i].IsSelected) //被选
                            ObsSeletIndexs.Add(i);
                    }
                    //转换
                    for (int j = 0; j < ObsSeletIndexs.Count; j++)
                    {
                        // When KeepDataProcess has been cleared elsewhere, the loop stops before
                        // the next file. A file already being converted still finishes.
                        if (!Document.ProcessMain.KeepDataProcess)
                            break;
                        int OFIndex = ObsSeletIndexs[j];
                        Document.ProcessMain.PostStepMsg(new PostProcess.ProStepEventArgs(0, j, ObsSeletIndexs.Count, Properties.Resources.strConverting + Document.ProcessMain.ObsFileList[OFIndex].ObsFileName));
                        // The project copy of the file holds, in this order, a double, an int
                        // count N and then N EpochObserv objects. The reads below must keep that
                        // order.
                        fsteam = File.Open(Document.ProcessMain.ObsFileList[OFIndex].FileProjectPath, FileMode.Open);
                        // ProjectFileBinder controls how the type names stored in the stream are
                        // mapped to types when the file is deserialized.
                        BinaryFormatter bnFormat = new BinaryFormatter { Binder = new GPSData.ProjectFileBinder() };
                        double testInterval = (double)bnFormat.Deserialize(fsteam);
                        int numHead = (int)bnFormat.Deserialize(fsteam);
                        // The array is sized from the count that was just read. A count of 0 gives
                        // an empty array and no epoch reads.
                        GPSData.EpochObserv[] Obserbl = new GPSData.EpochObserv[numHead];
                        // The console times before and after the epoch loop bracket how long the
                        // deserialization takes.
                        DateTime dtStart = DateTime.Now;
                        Console.WriteLine(dtStart.ToLongTimeString());
                        for (int i = 0; i < numHead; i++)
                        {
                            Obserbl[i] = (GPSData.EpochObserv)bnFormat.Deserialize(fsteam);
                        }
                        Console.WriteLine(DateTime.Now.ToLongTimeString());
                        // The stream is closed before conversion, so the project file is not held
                        // open while the RINEX output is written.
                        fsteam.Close();
						// Each call receives the file's record, its decoded epochs, and each
						// ephemeris list of the file (GPS, GLO, CMP, GAL) copied to an array.
						Code.RinexBuilder.Convert2RinexFile(Document.ProcessMain.ObsFileList[OFIndex], Obserbl,
							Document.ProcessMain.ObsFileList[OFIndex].EphInfo.GPSEphemeris.ToArray(),
							Document.ProcessMain.ObsFileList[OFIndex].EphInfo.GLOEphemeris.ToArray(),
							Document.ProcessMain.ObsFileList[OFIndex].EphInfo.CMPEphemeris.ToArray(),
							Document.ProcessMain.ObsFileList[OFIndex].EphInfo.GALEphemeris.ToArray());
                    }
                    // A final step equal to the total reports that all selected files have been
                    // handled. The same message is sent when the loop stopped on cancel.
                    Document.ProcessMain.PostStepMsg(new PostProcess.ProStepEventArgs(0, ObsSeletIndexs.Count, ObsSeletIndexs.Count, ""));
                }
                catch (System.Exception ex)
                {
                    // The try covers the whole loop, so an error on one file also skips every file
                    // after it. Only the stream of the failing file can still be open here.
                    if (fsteam != null)
                    {
                        fsteam.Close();
                        fsteam.Dispose();
                    }
                    MessageBox.Show(Properties.Resources.strRinexConvert);
                    // Posts a 1-of-1 step so that progress reports completion even after a
                    // failure.
                    Document.ProcessMain.PostStepMsg(new PostProcess.ProStepEventArgs(0, 1, 1, ""));
                }
            }
        }
        /// <summary>
        /// 设置acsii码的存储格式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItem_RinexConvertSet_Click(object sender, EventArgs e)
        {
            // Year 1980 is set as an unset marker. The check below looks for it to decide whether
            // to take the computed range or merge with it.
            Code.RinexBuilder.StartTime = new DateTime(1980, 1, 1);
            Code.RinexBuilder.EndTime = DateTime.Now;
            // The seeds are inverted, start at now and end at 1980, so the first selected file
            // always replaces both. With no file selected they stay inverted, and start ends up
            // later than end.
            DateTime startTime = DateTime.Now;
            DateTime endTime = new DateTime(1980, 1, 1);

			if (Document.ProcessMain != null)
			{
				try
				{
					// The range is built from the stored frmRinexBuilderSetS/E of every selected
					// file. For example, files with 08:00–10:00 and 09:00–12:00 give 08:00–12:00.
					List<int> ObsSeletIndexs = new List<int>();
					//寻找相应的处理文件
					for (int i = 0; i < Document.ProcessMain.ObsFileList.Count; i++)
					{
						if (Document.ProcessMain.ObsFileList[i].IsSelected) //被选
							ObsSeletIndexs.Add(i);
					}
					for (int i = 0; i < ObsSeletIndexs.Count; i++)
					{
						if (Document.ProcessMain.ObsFileList[ObsSeletIndexs[i]].frmRinexBuilderSetS < startTime)
							startTime = Document.ProcessMain.ObsFileList[ObsSeletIndexs[i]].frmRinexBuilderSetS;
						if (Document.ProcessMain.ObsFileList[ObsSeletIndexs[i]].frmRinexBuilderSetE > endTime)
							endTime = Document.ProcessMain.ObsFileList[ObsSeletIndexs[i]].frmRinexBuilderSetE;
					}
				}
				catch
				{
					MessageBox.Show("Convert error!");
				}
			}

			// With the 1980 marker still in place, the combined range is copied over as is.
			// Otherwise the builder's range is only widened, to the earlier start and the later
			// end.
			if (Code.RinexBuilder.StartTime.Year == 1980)
			{
				Code.RinexBuilder.StartTime = startTime;
				Code.RinexBuilder.EndTime = endTime;
			}
			else
			{
				if (Code.RinexBuilder.StartTime > startTime)
					Code.RinexBuilder.StartTime = startTime;
				if (Code.RinexBuilder.EndTime < endTime)
					Code.RinexBuilder.EndTime = endTime;
			}
            // The options dialog works on Code.RinexBuilder.StartTime/EndTime. Only OK writes the
            // range back to the selected files, so Cancel leaves their stored range as it was.
            frmRinexBuilderOption fmOption = new frmRinexBuilderOption();
            if (fmOption.ShowDialog() == DialogResult.OK)
            {
                for (int i = 0; i < Document.ProcessMain.ObsFileList.Count; i++)
                {
                    if (Document.ProcessMain.ObsFileList[i].IsSelected)
                    {
                        Document.ProcessMain.ObsFileList[i].frmRinexBuilderSetS = Code.RinexBuilder.StartTime;
                        Document.ProcessMain.ObsFileList[i].frmRinexBuilderSetE = Code.RinexBuilder.EndTime;
                    }
                }
            }
        }
        #endregion
//外业观测文件作业模式的转换
#region 外业观测文件作业模式的转换
        /// <summary>
        /// 改变站的类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TStripMenuItem_ConvertSDType_Click(object sender, EventArgs e)
        {
            // Each selected observation file switches between the two work modes. A dynamic file
            // is passed subtype 1 and any other file subtype 2.
            if (Document.ProcessMain == null)
                return;

            for (int i = 0; i < Document.ProcessMain.ObsFileList.Count; i++)
            {
                if (Document.ProcessMain.ObsFileList[i].IsSelected)
                {
                    if (Document.ProcessMain.ObsFileList[i].IsDynamic)
                    {
                        Document.ProcessMain.ChangObsFileSubType(Document.ProcessMain.ObsFileList[i].ObsBinName, 1);
                    }
                    else
                    {
                        Document.ProcessMain.ChangObsFileSubType(Document.ProcessMain.ObsFileList[i].ObsBinName, 2);
                    }
                    // Each changed file's row is refreshed by its bin name as soon as it has been
                    // switched.
                    UPdateOneObsFile(Document.ProcessMain.ObsFileList[i].ObsBinName, Document.ProcessMain.ObsFileList[i]);
                }
            }
            // Stations, baselines, repeat groups, loops and ephemeris lists are each rebuilt once
            // after all files have switched, and the map is redrawn last.
            UPdateStation();
            UPdateBaseline();
            UPdateRepeatBaseline();
            UPdateSynchLoop();
            UPdateAsynchLoop();
            UPdateEphemerisFiles();
            mapViewer1.BeginDraw();
        }
#endregion


        #region dataGridView3

//列表表示基线，选中文件，在图上进行闪烁表示

        private void dataGridView3_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {

            // Works only for a real row while the grid has a selection, so clicks on headers or
            // empty space change nothing.
            if (e.RowIndex >= 0 && dataGridView3.SelectedRows.Count > 0)
            {
                // Earlier selections are cleared first, so the model's IsSelected flags end up
                // matching exactly the rows now selected in the grid.
                ClearAllSelection();

                for (int i = 0; i < dataGridView3.Rows.Count; i++)
                {
                    if (dataGridView3.Rows[i].Selected)
                    {
                        for (int j = 0; j < Document.ProcessMain.BaselineList.Count; j++)
                        {
                            // Rows are matched to baselines by the name in column 1. The first
                            // baseline with that name is marked and the search for that row stops.
                            if (Document.ProcessMain.BaselineList[j].LineName == (string)dataGridView3.Rows[i].Cells[1].Value)
                            {
                                Document.ProcessMain.BaselineList[j].IsSelected = true;
                                break;
                            }
                        }
                    }
                }
                // An open settings window is refreshed so that it shows the newly selected
                // baselines.
                if (frmBaseLineSolveSetting.Instance.Visible)
                {
                    frmBaseLineSolveSetting.Instance.Refresh();
                }

                if (e.Button == MouseButtons.Right)
                {
                    // The mouse position is converted to grid coordinates, because the context
                    // menu is placed relative to dataGridView3.
                    Point p = this.dataGridView3.PointToClient(Control.MousePosition);
                    this.contextMenuStrip_SingleBaseline.Show(this.dataGridView3, p);
                }
            }
        }

        private void dataGridView3_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            int col = e.ColumnIndex;
            int row = e.RowIndex;
            // When a row is entered, its baseline is marked selected. No selections are cleared
            // here.
            if (Document.ProcessMain == null) return;
            if (row >= 0 && dataGridView3.Rows[row].Cells[1].Value != null)
            {
                //基线
                for (int i = 0; i < Document.ProcessMain.BaselineList.Count; i++)
                {
                    if (Document.ProcessMain.BaselineList[i].LineName == (string)dataGridView3.Rows[row].Cells[1].Value)
                    {
                        Document.ProcessMain.BaselineList[i].IsSelected = true;

                        // Baseline i is expected at index i under the second branch of the tree's
                        // root. When the tree has fewer nodes, the method returns without moving
                        // the tree.
                        if (treeView1.Nodes[0].Nodes[1].Nodes.Count <= i)
                        {
                            return;
                        }
                        // While the tree is showing a repeat, sync or async loop branch, the tree
                        // selection stays where it is so that the user keeps that view.
                        if (TreeNodeSender != "RepeatpBaseline" && TreeNodeSender != "SyncLoopBaseline" && TreeNodeSender != "AsyncLoopBaseline")
                        {
                            // IsEnableTreeSelect is off only while SelectedNode is set from code
                            // here, and it is turned back on right after.
                            IsEnableTreeSelect = false;
                            treeView1.SelectedNode = treeView1.Nodes[0].Nodes[1].Nodes[i];
                            IsEnableTreeSelect = true;
                        }                             
                        break;
                    }
                }
            }
        }

        private void dataGridView3_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                // RowEnter is reused to mark the double-clicked baseline, so the settings window
                // opens on it.
                dataGridView3_RowEnter(this, new DataGridViewCellEventArgs(e.ColumnIndex, e.RowIndex));
                frmBaseLineSolveSetting.Instance.Refresh();
                frmBaseLineSolveSetting.Instance.Show();
            }
        }
#endregion
#region Baseline

//进行基线的处理，选中基线文件

        private void btBaselineSolveSetting_Click(object sender, EventArgs e)
        {
            frmBaseLineSolveSetting.Instance.Refresh();
            frmBaseLineSolveSetting.Instance.Show();
        }


        /// <summary>
        /// 基线处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void btSolveBaseline_Click(object sender, EventArgs e)
        {
            // Messages from an earlier run are cleared, so the message bar shows only this solve.
            frmMessageBar.Instance.ClearMessages();
            string ReadPath = Environment.GetEnvironmentVariable("systemdrive");
            string path = @ReadPath + @"\Windows\Hi.bin";
            if (Document.ProcessMain != null)
            {
                // The project is marked unsaved before solving, and it is saved at the end unless
                // the run is aborted.
                Document.ProcessMain.IsProjectSaved = false;
                bool HaveBSelected = false;
                // Only the first selected baseline is checked: every path below leaves the loop
                // after it. HaveBSelected records whether any selected baseline exists.
                for (int i = 0; i < Document.ProcessMain.BaselineList.Count; i++)
                {
                    if (Document.ProcessMain.BaselineList[i].IsSelected)
                    {
                        if (Document.IsAbroad)//是海外的版本
                        {
                            HaveBSelected = true;
                            DateTime SampleTime = new DateTime();
                            DateTime DTimeNow = new DateTime();
                            DTimeNow = DateTime.Now;
                            // The week and second of the baseline's start time are turned into a
                            // DateTime by Probation.ConvertToDatetime, and the current time is
                            // compared with that value.
                            int Week = Document.ProcessMain.BaselineList[i].StartTime.Week;
                            double Sec = Document.ProcessMain.BaselineList[i].StartTime.Second;
                            SampleTime = Probation.ConvertToDatetime(Week, Sec);
                            int result = DateTime.Compare(DTimeNow, SampleTime);
                            if (result < 0)
                            {
                                // When now is earlier than the converted start time, IsProbation
                                // is cleared and the marker file is not used.
                                Document.IsProbation = false;
                            }
                            else
                            {
                                if (File.Exists(path))
                                {
                                    FileStream fsReadTime = new FileStream(path, FileMode.Open);
                                    // Files shorter than 40 bytes get a new record written from
                                    // offset 0. With BinaryWriter's one-byte length prefixes this
                                    // takes 43 bytes, so later calls read the file back instead of
                                    // writing it.
                                    if (fsReadTime.Length < 40)
                                    {
                                        DateTime EndTime = new DateTime();
                                        BinaryWriter sw = new BinaryWriter(fsReadTime);
                                        // Rather_after returns through EndTime the date that the
                                        // "FINAL" fields below store as year and day of year.
                                        Probation.Rather_after(DTimeNow, SampleTime, out EndTime);
                                        string CheckHead = "QRX";
                                        string YearHead = "SYS";
                                        string str2 = "DATA";
                                        string str4 = "FINAL";
                                        sw.Write(CheckHead);
                                        sw.Write(YearHead);
                                        sw.Write(DTimeNow.Year);
                                        sw.Write(DTimeNow.DayOfYear);
                                        sw.Write(str2);
                                        sw.Write(SampleTime.Year);
                                        sw.Write(SampleTime.DayOfYear);
                                        sw.Write(str4);
                                        sw.Write(EndTime.Year);
                                        sw.Write(EndTime.DayOfYear);
                                        sw.Close();
                                        fsReadTime.Close();
                                        Document.IsProbation = true;
                                    }
                                    else
                                    {
                                        // With the layout written above, 4+4+4+4+5+4+4+6 bytes
                                        // come before the EndTime year, so offset 35 reads
                                        // EndTime.Year and offset 39 reads EndTime.DayOfYear.
                                        fsReadTime.Seek(35, SeekOrigin.Begin);
                                        byte[] JudgeTime = new byte[4];
                                        fsReadTime.Read(JudgeTime, 0, JudgeTime.Length);
                                        int Mk_Year = BitConverter.ToInt32(JudgeTime, 0);
                                        fsReadTime.Seek(39, SeekOrigin.Begin);
                                        byte[] JugeTime2 = new byte[4];
                                        fsReadTime.Read(JugeTime2, 0, JugeTime2.Length);
                                        int Mk_day = BitConverter.ToInt32(JugeTime2, 0);
                                        fsReadTime.Close();
                                        // Probation.Rather compares the stored year and day with
                                        // now, and its result sets IsProbation, which
                                        // SolveBaselineThread uses to pick the solver.
                                        Document.IsProbation = Probation.Rather(Mk_Year, Mk_day, DTimeNow);
                                        break;
                                    }
                                }
                                else
                                {
                                    Document.IsProbation = false;
                                    break;
                                }
                            }
                        }
                        else//如果不是海外的版本，则根据Document.ProcessMain.BaselineList[i].IsSelected是否选中确定HaveBSelected变量的值
                        {
                            HaveBSelected = true;
                        }
                        break;
                    }
                }

                // The worker only starts when a selected baseline was found. When none was, a
                // notice is shown instead.
                if (HaveBSelected)
                {
                    System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(SolveBaselineThread));
                    t.CurrentUICulture = System.Globalization.CultureInfo.CreateSpecificCulture(Document.GetUILanguageString());
                    t.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(Document.GetThreadLanguageString());
                    // The bar is made before the thread starts, so that it hears even a fast solve's last step.
                    frmProcessBar fmBar = new frmProcessBar();
                    fmBar.Text = Properties.Resources.strProcessing;
                    t.Start();
                    // The UI thread blocks until the progress bar closes. Abort kills the worker
                    // and returns before the project is saved.
                    if (DialogResult.Abort == fmBar.ShowDialog())
                    {
                        t.Abort();
                        return;
                    }
                    else
                    {
                        // Once a solve has finished, the error ellipsoids are turned on in the
                        // drawing.
                        Instance.IsDrawErrorEllipsoid = 1;
                    }
                }
                else
                {
                    MessageBox.Show(Properties.Resources.strNoBaselineSelected, Properties.Resources.strNotice, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                Document.ProcessMain.SaveDocToPath();
            }
        }

        private void SolveBaselineThread(object obj)
        {
            // The worker begins while the caller is still opening its modal progress bar.
            System.Threading.Thread.Sleep(200);
            // The cancel flag is reset for this run. Clearing it elsewhere stops the loop before
            // the next baseline.
            Document.ProcessMain.KeepDataProcess = true;
            int i = 0;
            int j = 0;
            int k = 0;
            List<int> SelectedBaseline = new List<int>();

            //得到选中的基线的集合
            for (i = 0; i < Document.ProcessMain.BaselineList.Count; i++)
            {
                // Disabled baselines (isForbidden) are skipped even when selected, so they are
                // never solved or counted.
                if (!Document.ProcessMain.BaselineList[i].isForbidden && Document.ProcessMain.BaselineList[i].IsSelected) //被选
                    SelectedBaseline.Add(i);
            }

            // okNum and okNotNum count results: static baselines by SolveResultManage.IsEligible,
            // dynamic ones by IsSolveCorrect.
            int okNum = 0;
            int okNotNum = 0;
            // These lists collect the indices of repeat groups and loops that contain a solved
            // baseline, so that only those rows are refreshed at the end.
            List<int> RepeatIndexs = new List<int>();
            List<int> SynIndexs = new List<int>();
            List<int> AsynIndexs = new List<int>();

            // Keeps the index of the last baseline handled, so that its residuals are shown once
            // the loop ends.
            int lastindex = -1;
            //进行基线的解算
            for (int m = 0; m < SelectedBaseline.Count; m++)
            {
                if (!Document.ProcessMain.KeepDataProcess)
                    break;
                int BslIndex = SelectedBaseline[m];
                // Progress reports the baseline's position m among the selected ones. For example,
                // the third of five is sent as step 2 of 5.
                Document.ProcessMain.PostStepMsg(new PostProcess.ProStepEventArgs(0, m, SelectedBaseline.Count, Properties.Resources.strProcessing + Document.ProcessMain.BaselineList[BslIndex].LineName));
                if (Document.ProcessMain.BaselineList[BslIndex] is PostProcess.StaticLine)
                {
                    // Without IsAbroad, SloveStaticLineEx is used. With it, SloveStaticLine is
                    // used only when the project is neither in probation nor authorized, and
                    // SloveStaticLineEx otherwise.
                    if (Document.IsAbroad == false)
                    {
                        ((StaticLine)Document.ProcessMain.BaselineList[BslIndex]).SloveStaticLineEx();
                    }
                    else if (Document.IsProbation == false && Document.IsAuthorized == false)
                    {
                        ((StaticLine)Document.ProcessMain.BaselineList[BslIndex]).SloveStaticLine();
                    }
                    else
                    {
                        ((StaticLine)Document.ProcessMain.BaselineList[BslIndex]).SloveStaticLineEx();
                    }
                    
                    if (((StaticLine)Document.ProcessMain.BaselineList[BslIndex]).SolveResultManage.IsEligible)
                        okNum++;
                    else
                        okNotNum++;
                    // The name is taken after solving because repeat groups and loop cells refer
                    // to baselines by LineName.
                    string LineName = Document.ProcessMain.BaselineList[BslIndex].LineName;
                    //重复基线
                    for (i = 0; i < Document.ProcessMain.BsRepeatList.Count; i++)
                    {
                        // There is no Contains check here, so a repeat group that holds several
                        // solved baselines is added, and refreshed, once for each of them.
                        for (j = 0; j < Document.ProcessMain.BsRepeatList[i].RepeateBSNameList.Count; j++)
                        {
                            if (Document.ProcessMain.BsRepeatList[i].RepeateBSNameList[j] == LineName)
                            {
                                RepeatIndexs.Add(i);
                                break;
                            }
                        }
                    }

                    //同步环闭合差
                    for (i = 0; i < Document.ProcessMain.SynchLoopList.Count; i++)
                    {
                        for (j = 0; j < Document.ProcessMain.SynchLoopList[i].CelList.Count; j++)
                        {
                            for (k = 0; k < Document.ProcessMain.SynchLoopList[i].CelList[j].ThreeBSNames.Count; k++)
                            {
                                if (Document.ProcessMain.SynchLoopList[i].CelList[j].ThreeBSNames[k] == LineName)
                                {
                                    // A loop already recorded is not added again. The break leaves
                                    // only the k loop, so the other cells of the same loop are
                                    // still searched.
                                    if (SynIndexs.Contains(i))
                                        break;
                                    SynIndexs.Add(i);
                                    break;
                                }
                            }
                        }
                    }

                    //异步环闭合差
                    for (i = 0; i < Document.ProcessMain.AsynchLoopList.Count; i++)
                    {
                        for (j = 0; j < Document.ProcessMain.AsynchLoopList[i].CelList.Count; j++)
                        {
                            for (k = 0; k < Document.ProcessMain.AsynchLoopList[i].CelList[j].ThreeBSNames.Count; k++)
                            {
                                if (Document.ProcessMain.AsynchLoopList[i].CelList[j].ThreeBSNames[k] == LineName)
                                {
                                    if (AsynIndexs.Contains(i))
                                        break;
                                    AsynIndexs.Add(i);
                                    break;
                                }
                            }
                        }
                    }
                }
                else if (Document.ProcessMain.BaselineList[BslIndex] is PostProcess.DynamicLine)
                {
                    // Without IsAbroad, the epoch interval is first lowered to the moving file's
                    // interval when that is the shorter one.
                    if (Document.IsAbroad == false)
                    {
                        //运动数据历元间隔小于参考数据时，使用运动数据的历元间隔
                        if (Document.ProcessMain.BaselineList[BslIndex].MovObsfile.OFileHeader.Internal < Document.ProcessMain.BaselineList[BslIndex].RefObsfile.OFileHeader.Internal)
                        {
                            Document.ProcessMain.BaselineList[BslIndex].EpochInternal = Document.ProcessMain.BaselineList[BslIndex].MovObsfile.OFileHeader.Internal;
                        }

                        // An interval under 1.0 s is rejected with a message and counted as
                        // failed. For example, moving 0.5 s and reference 1.0 s gives 0.5, and the
                        // baseline is not solved.
                        if (Document.ProcessMain.BaselineList[BslIndex].EpochInternal < 1.0)
                        {
                            MessageBox.Show(Properties.Resources.strPPKSample);
                            ((DynamicLine)Document.ProcessMain.BaselineList[BslIndex]).SolveResultManage.IsSolveCorrect = false;
                        }
                        else
                        {
                            ((DynamicLine)Document.ProcessMain.BaselineList[BslIndex]).SloveDymLineHome(Document.ProcessMain.ProInfo.ProMainDirect);
                        }
                    }
                    else
                    {
                        // With IsAbroad, a dynamic baseline is marked as failed without solving
                        // when the project is neither in probation nor authorized.
                        if (Document.IsProbation == false && Document.IsAuthorized == false)
                        {
                            ((DynamicLine)Document.ProcessMain.BaselineList[BslIndex]).SolveResultManage.IsSolveCorrect = false;
                        }
                        else
                        {
                            ((DynamicLine)Document.ProcessMain.BaselineList[BslIndex]).SloveDymLine(Document.ProcessMain.ProInfo.ProMainDirect);
                        }
                    }
                    if (((DynamicLine)Document.ProcessMain.BaselineList[BslIndex]).SolveResultManage.IsSolveCorrect)
                        okNum++;
                    else
                        okNotNum++;
                }
                // The baseline's row and the plot are refreshed after each one, so the results
                // show up while the loop is still running.
                UPdateOneBaseline(Document.ProcessMain.BaselineList[BslIndex].LineName, Document.ProcessMain.BaselineList[BslIndex]);
                UpdatePlot();
                lastindex = BslIndex;
            }
            // After the loop, progress is set to a full count whether the loop ran to the end or
            // was cancelled.
            Document.ProcessMain.PostStepMsg(new PostProcess.ProStepEventArgs(0, SelectedBaseline.Count, SelectedBaseline.Count, ""));
            // The summary counts only baselines that were handled. For example, 4 eligible and 1
            // not gives a total of 5. After a cancel the total can be below the number selected.
            string strinfo = Properties.Resources.strAlLsolveline + (okNum + okNotNum).ToString() + "   " +
                      Properties.Resources.strElinum + okNum.ToString() + "   " + Properties.Resources.strinElinum + okNotNum.ToString();
            Document.ProcessMain.PostProinfoMsg(new PostProcess.ProcessInfoEventArgs(strinfo, ProInfoType.Normal, ProInfoSourceType.App, ""));
            //测站坐标表格
            for (i = 0; i < Document.ProcessMain.StationList.Count; i++)
            {
                UPdataOneStation(Document.ProcessMain.StationList[i].StationName, Document.ProcessMain.StationList[i]);
            }
            //重复基线
            for (i = 0; i < RepeatIndexs.Count; i++)
            {
                int Index = RepeatIndexs[i];
                UPdateOneRepeatBaseline(Document.ProcessMain.BsRepeatList[Index].BaselineRepeatName, Document.ProcessMain.BsRepeatList[Index]);
            }

            //同步环
            for (i = 0; i < SynIndexs.Count; i++)
            {
                int Index = SynIndexs[i];
                UPdateOneSynchLoop(Document.ProcessMain.SynchLoopList[Index]);
            }

            //异步环
            for (i = 0; i < AsynIndexs.Count; i++)
            {
                int Index = AsynIndexs[i];
                UPdateOneAsynchLoop(Document.ProcessMain.AsynchLoopList[Index]);
            }
            // When no baseline was handled, lastindex stays -1 and the residual view is left
            // alone.
            if (lastindex >= 0)
                Instance.UPdateBaselineResidual(lastindex);
        }

        private void btchangestartend_Click(object sender, EventArgs e)
        {
            // Only enabled, selected static baselines are reversed. Each selected dynamic baseline
            // shows a message instead.
            for (int i = 0; i < Document.ProcessMain.BaselineList.Count; i++)
            {
                if (!Document.ProcessMain.BaselineList[i].isForbidden && Document.ProcessMain.BaselineList[i].IsSelected)
                {
                    // The name is saved before ChangeDirection because the new name can differ,
                    // and UPdateOneBaseline has to find the row under its old name.
                    string bsname = Document.ProcessMain.BaselineList[i].LineName;
                    if (Document.ProcessMain.BaselineList[i] is PostProcess.StaticLine)
                    {
                        Document.ProcessMain.BaselineList[i].ChangeDirection();
                        // The tree node at index i takes the new name, since tree nodes follow the
                        // order of BaselineList.
                        treeView1.Nodes[0].Nodes[1].Nodes[i].Text = Document.ProcessMain.BaselineList[i].LineName;
                        treeView1.Nodes[0].Nodes[1].Nodes[i].Name = Document.ProcessMain.BaselineList[i].LineName;
                        UPdateOneBaseline(bsname, Document.ProcessMain.BaselineList[i]);
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.strDLineNotChangeDir, Properties.Resources.strNotice, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            // Repeat groups and loops are rebuilt once after all reversals because they depend on
            // baseline direction and names.
            UPdateRepeatBaseline();
            UPdateSynchLoop();
            UPdateAsynchLoop();
            mapViewer1.BeginDraw();
        }

        private void btDelete_Click(object sender, EventArgs e)
        {
            //删除选中的基线
            if (MessageBox.Show(Properties.Resources.strDeleteConfirm, Properties.Resources.strNotice,
                MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Deleting from the end keeps the indices still to be visited valid. For example,
                // removing index 3 of 5 leaves 0 to 2 unchanged.
                for (int i = Document.ProcessMain.BaselineList.Count - 1; i >= 0; i--)
                {
                    if (Document.ProcessMain.BaselineList[i].IsSelected)
                    {
                        Document.ProcessMain.DeleteBaseline(Document.ProcessMain.BaselineList[i]);
                    }
                }
                UPdateBaseline();
                UPdateRepeatBaseline();
                UPdateSynchLoop();
                UPdateAsynchLoop();
                mapViewer1.BeginDraw();
            }
        }

        private void btDisable_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < Document.ProcessMain.BaselineList.Count; i++)
            {
                if (Document.ProcessMain.BaselineList[i].IsSelected)
                {
                    // Disabled baselines stay in the list but are skipped by SolveBaselineThread
                    // and by direction changes.
                    Document.ProcessMain.BaselineList[i].isForbidden = true;
                    UPdateOneBaseline(Document.ProcessMain.BaselineList[i].LineName, Document.ProcessMain.BaselineList[i]);
                }
            }
            mapViewer1.BeginDraw();
        }

        private void btEnable_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < Document.ProcessMain.BaselineList.Count; i++)
            {
                if (Document.ProcessMain.BaselineList[i].IsSelected)
                {
                    Document.ProcessMain.BaselineList[i].isForbidden = false;
                    UPdateOneBaseline(Document.ProcessMain.BaselineList[i].LineName, Document.ProcessMain.BaselineList[i]);
                }
            }
            // Besides the per-row updates, enabling also rebuilds the whole baseline list before
            // redrawing the map.
            UPdateBaseline();
            mapViewer1.BeginDraw();
        }


        private void ToolStripMenuItem_BsObsPlot_Click(object sender, EventArgs e)
        {
            // Only the first selected baseline is used. Its tree node is selected and the tree
            // handler is called directly, so the observation plot page shows that baseline.
            for (int i = 0; i < Document.ProcessMain.BaselineList.Count; i++)
            {
                if (Document.ProcessMain.BaselineList[i].IsSelected)
                {
                    treeView1.SelectedNode = treeView1.Nodes[0].Nodes[1].Nodes[i];
                    treeView1_AfterSelect(this, new TreeViewEventArgs(treeView1.SelectedNode));
                    tabControl1.SelectedTab = tabPage13;
                    return;
                }
            }
        }

        private void btReportOption_Click(object sender, EventArgs e)
        {
            frmMain.Instance.btBaselineReportOptions_Click(sender, e);
        }

        public void btReport_Click(object sender, EventArgs e)
        {
            if (Document.ProcessMain == null)
                return;
            // A report is built, and opened, for each selected baseline in turn.
            for (int BslIndex = 0; BslIndex < Document.ProcessMain.BaselineList.Count; BslIndex++)
            {
                if (Document.ProcessMain.BaselineList[BslIndex].IsSelected)
                {
                    if (Document.ProcessMain.BaselineList[BslIndex] is PostProcess.StaticLine)
                    {
                        StaticLine Stl = (StaticLine)Document.ProcessMain.BaselineList[BslIndex];
                        // A static baseline only needs IsHaveSolved. A dynamic one below also
                        // needs IsSolveCorrect.
                        if (Stl.SolveResultManage.IsHaveSolved)
                        {
                            string strReportPath = "";
                            BaselineReportConfig conig = frmBaselineReportOptions.Instance.config;
                            // OutPutReport returns the path it wrote through strReportPath. The
                            // file is only opened when it exists.
                            BaselineReportBuilder.OutPutReport(Stl.LineName, Stl, conig, out strReportPath);
                            if (File.Exists(strReportPath))
                            {
                                // Without a program for the file (as under Mono) the report stays written.
                                try
                                {
                                    // Process.Start opens the report with the program the system
                                    // associates with its file type.
                                    System.Diagnostics.Process.Start(strReportPath);
                                }
                                catch (System.ComponentModel.Win32Exception)
                                {
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show(Properties.Resources.strBaselineNotSolved, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                    else
                    {
                        DynamicLine DLine = (DynamicLine)Document.ProcessMain.BaselineList[BslIndex];
                        if (DLine.SolveResultManage.IsHaveSolved && DLine.SolveResultManage.IsSolveCorrect)
                        {
                            string strReportPath = "";
                            BaselineReportConfig conig = frmBaselineReportOptions.Instance.config;
                            // The dynamic report also receives Document.ProcessMain. Any error
                            // from opening it is ignored, so the report file stays in place.
                            BaselineReportBuilder.OutPutDynamicReport(DLine.LineName, DLine, conig, out strReportPath, Document.ProcessMain);
                            try
                            {
                                if (File.Exists(strReportPath))
                                {
                                    System.Diagnostics.Process.Start(strReportPath);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else
                        {
                            MessageBox.Show(Properties.Resources.strBaselineNotSolved, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
        }

        private void btDynamicExport_Click(object sender, EventArgs e)
        {
            if (Document.ProcessMain == null)
                return;
            for (int BslIndex = 0; BslIndex < Document.ProcessMain.BaselineList.Count; BslIndex++)
            {
                if (Document.ProcessMain.BaselineList[BslIndex].IsSelected)
                {
                    // Static baselines have no dynamic coordinates, so each selected static
                    // baseline only shows a notice.
                    if (Document.ProcessMain.BaselineList[BslIndex] is PostProcess.StaticLine)
                    {
                        MessageBox.Show(Properties.Resources.strSLineNotDynamicCoord, Properties.Resources.strNotice, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        DynamicLine DLine = (DynamicLine)Document.ProcessMain.BaselineList[BslIndex];
                        if (DLine.SolveResultManage.IsHaveSolved && DLine.SolveResultManage.IsSolveCorrect)
                        {
                            // The path is plain string concatenation, so ReportMoveDirect has to
                            // end with a directory separator. The file is named after the baseline
                            // with "_Ex.txt" added.
                            string Path = Document.ProcessMain.ProInfo.ReportMoveDirect + DLine.LineName + "_Ex.txt";
                            // The file is opened only when ExportDynamicInfo reports success. A
                            // false result shows an error instead.
                            if (GisDynamicInfoExport.ExportDynamicInfo(Path, DLine))
                            {
                                if (File.Exists(Path))
                                {
                                    // Without a program for the file (as under Mono) the export stays written.
                                    try
                                    {
                                        System.Diagnostics.Process.Start(Path);
                                    }
                                    catch (System.ComponentModel.Win32Exception)
                                    {
                                    }
                                }
                            }
                            else
                            {
                                MessageBox.Show(Properties.Resources.strError, Properties.Resources.strNotice, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                        }
                        else
                        {
                            MessageBox.Show(Properties.Resources.strBaselineNotSolved, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
        }

        private void btOpenReportFolder_Click(object sender, EventArgs e)
        {
            // Nothing happens when the report folder does not exist. Errors from starting Explorer
            // are ignored.
            if (Directory.Exists(Document.ProcessMain.ProInfo.ReportMoveDirect))
            {
                try
                {
                    // The folder is passed in quotes, so a path with spaces reaches Explorer as
                    // one argument.
                    System.Diagnostics.Process.Start("Explorer.exe", "\"" + Document.ProcessMain.ProInfo.ReportMoveDirect + "\"");
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion
#region dataGridViewStation
//进行测站的选中时，在图上相应的闪烁
        private void dataGridViewStation_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            int col = e.ColumnIndex;
            int row = e.RowIndex;
            // This works like dataGridView3_RowEnter but for stations, using the first branch
            // under the tree's root.
            if (Document.ProcessMain == null) return;
            if (row >= 0 && dataGridViewStation.Rows[row].Cells[1].Value != null)
            {
                //测站
                for (int i = 0; i < Document.ProcessMain.StationList.Count; i++)
                {
                    if (Document.ProcessMain.StationList[i].StationName == (string)dataGridViewStation.Rows[row].Cells[1].Value)
                    {
                        Document.ProcessMain.StationList[i].IsSelected = true;
                        // Station i is expected at tree index i, so a shorter tree ends the method
                        // before SelectedNode is touched.
                        if (treeView1.Nodes[0].Nodes[0].Nodes.Count <= i)
                        {
                            return;
                        }
                        IsEnableTreeSelect = false;
                        treeView1.SelectedNode = treeView1.Nodes[0].Nodes[0].Nodes[i];
                        IsEnableTreeSelect = true;
                        break;
                    }
                }
            }
        }

        private void dataGridViewStation_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                // RowEnter is reused to mark the double-clicked station before the settings window
                // is refreshed and shown.
                dataGridViewStation_RowEnter(this, new DataGridViewCellEventArgs(e.ColumnIndex, e.RowIndex));
                frmStationSetting.Instance.Refresh();
                frmStationSetting.Instance.Show();
            }
        }
        private void dataGridViewStation_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0 && dataGridViewStation.SelectedRows.Count > 0)
            {
                // The earlier selection is cleared, and each selected row then marks the first
                // station whose name matches column 1.
                ClearAllSelection();

                for (int i = 0; i < dataGridViewStation.Rows.Count; i++)
                {
                    if (dataGridViewStation.Rows[i].Selected)
                    {
                        for (int j = 0; j < Document.ProcessMain.StationList.Count; j++)
                        {
                            if (Document.ProcessMain.StationList[j].StationName == (string)dataGridViewStation.Rows[i].Cells[1].Value)
                            {
                                Document.ProcessMain.StationList[j].IsSelected = true;
                                break;
                            }
                        }
                    }
                }
                // An open station settings window is refreshed so that it shows the new selection.
                if (frmStationSetting.Instance.Visible)
                {
                    frmStationSetting.Instance.Refresh();
                }

                if (e.Button == MouseButtons.Right)
                {
                    // The mouse position is converted to grid coordinates, and the station context
                    // menu opens there.
                    Point p = this.dataGridViewStation.PointToClient(Control.MousePosition);
                    this.contextMenu_Station.Show(this.dataGridViewStation, p);
                }
            }
        }

        private void cMenuItemProparty_Click(object sender, EventArgs e)
        {
            // The station settings window is refreshed before it is shown, so it reflects the
            // stations now selected.
            frmStationSetting.Instance.Refresh();
            frmStationSetting.Instance.Show();
        }

#endregion
    }
}

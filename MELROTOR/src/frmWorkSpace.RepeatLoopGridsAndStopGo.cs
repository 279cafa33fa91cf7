/*
 * Keeps the workspace grids, tree view and plot panels in step with the project held in
 * Document.ProcessMain. Selection flows both ways. The Show…GridInfo methods copy IsSelected flags
 * from project lists into grid row highlights, and the RowEnter handlers clear selection, flag the
 * matching project item and move treeView1's SelectedNode while IsEnableTreeSelect is false.
 * Stop-and-go (kinematic) info of the selected observation file can be loaded from an RSP file,
 * written out and viewed, or cleared, after which the station list and map are refreshed. Raw
 * point rows are filled on the UI thread through Invoke, and the SizeChanged handlers lay out and
 * redraw the plotting controls by hand.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using WeifenLuo.WinFormsUI.Docking;
using PostProcess;
using BaseObsData;
using Graphic;
using System.Text;
using QUADATIA.Data;
using QUADATIA.CoordLib;

namespace MELROTOR
{
    public partial class frmWorkSpace : DockContent
    {
        /// <summary>
        /// Mirrors the selected items of BsRepeatList onto dataGridViewRepeatedBaselines by
        /// matching the first cell's text against BaselineRepeatName, then scrolls so the topmost
        /// highlighted row is visible. If no item is selected, the grid's current highlight is left
        /// as it is and nothing scrolls.
        /// </summary>
        private void ShowRepeatBsDataGridInfo()
        {
            if (Document.ProcessMain == null) return;
            int bsidx = -1;
            // int.MaxValue is the "no row matched" sentinel; otherwise this ends as the smallest
            // matched row index.
            int focusedidx = int.MaxValue; //showed rowidx
            for (int i = 0; i < Document.ProcessMain.BsRepeatList.Count; i++)
            {
                if (Document.ProcessMain.BsRepeatList[i].IsSelected)
                {
                    // Rows are deselected only when the first selected item is met, so every later
                    // selected item adds to the highlight instead of replacing it.
                    if (bsidx == -1)
                    {
                        foreach (DataGridViewRow myrow in dataGridViewRepeatedBaselines.Rows)
                            myrow.Selected = false;

                    }
                    bsidx = i;
                    //检索其是否在表的第一列
                    foreach (DataGridViewRow myrow in dataGridViewRepeatedBaselines.Rows)
                    {
                        // Matching is plain string equality on column 0, and every row with that
                        // text is highlighted. For example, if selected items match rows 7 and 3,
                        // both are selected and focusedidx ends at 3.
                        if ((string)myrow.Cells[0].Value == Document.ProcessMain.BsRepeatList[bsidx].BaselineRepeatName)
                        {
                            myrow.Selected = true;
                            if (myrow.Index < focusedidx) focusedidx = myrow.Index;                                
                        }
                    }
                }
            }
            if (focusedidx < int.MaxValue)
            {
                // Scrolling happens only when the row is off screen, so a visible selection does
                // not make the view jump.
                if (!this.dataGridViewRepeatedBaselines.Rows[focusedidx].Displayed)
                    this.dataGridViewRepeatedBaselines.FirstDisplayedScrollingRowIndex = focusedidx;
            }
        }



        /// <summary>
        /// Shows one baseline from BaselineList in the baseline tab: residual plot, time-domain
        /// data plot, time ruler, start and end labels, and a one-line solve summary. A missing
        /// project or an idx outside 0..Count-1 returns before any control changes.
        /// </summary>
        private void ShowBaselineResidual(int idx)
        {
            if (Document.ProcessMain == null) return;

            if (idx < 0 || idx >= Document.ProcessMain.BaselineList.Count) return;

            PostProcess.BaseLine bs = Document.ProcessMain.BaselineList[idx];

            
            //绘制基线传播残差
            
            ctlBSResidualPloter1.Bs = bs;
            // The plotter receives the baseline object before Draw, so it draws the newly assigned
            // baseline.
            ctlBSResidualPloter1.Draw();

            //绘制基线数据时域分布
            ctlBSDataPloter1.file = bs;
            ctlBSDataPloter1.ShowDat();
            // The ruler receives clones of the track's start and end times rather than the
            // baseline's own instances. Draw runs only after both ends are set.
            ctlDataRuler2.StartTime = ctlBSDataPloter1.file.SatetrackList.StartTime.Clone();
            ctlDataRuler2.EndTime = ctlBSDataPloter1.file.SatetrackList.EndTime.Clone();
            ctlDataRuler2.Draw();

            //显示起止时间

            lbBSStartTime.Text = Document.GetLocalTime(ctlBSDataPloter1.file.SatetrackList.StartTime.datetime).TimeOfDay.ToString();
            // Times pass through Document.GetLocalTime before display. The time labels keep only
            // TimeOfDay and the date labels only Date, so a span crossing midnight needs both
            // pairs to read correctly.
            lbBSEndTime.Text = Document.GetLocalTime(ctlBSDataPloter1.file.SatetrackList.EndTime.datetime).TimeOfDay.ToString();
            lbBSStartDate.Text = Document.GetLocalTime(ctlBSDataPloter1.file.SatetrackList.StartTime.datetime).Date.ToShortDateString();
            lbBSEndDate.Text = Document.GetLocalTime(ctlBSDataPloter1.file.SatetrackList.EndTime.datetime).Date.ToShortDateString();

            //设置解算结果信息
            string strsolveinfo = "";
            // Summary by subtype. A static line gets a verdict (solve failed, passed or failed),
            // then the kind, ratio, RMS and length of its last result. A dynamic line gets only a
            // finished or failed status. Any other subtype leaves the summary empty.
            if (bs as PostProcess.StaticLine!=null)
            {
                #region
                PostProcess.StaticLine staticline = (PostProcess.StaticLine)bs;
                if (staticline.SolveResultManage != null && staticline.SolveResultManage.IsHaveSolved)
                {
                    if (!staticline.SolveResultManage.IsSolveCorrect)
                        strsolveinfo += MELROTOR.Properties.Resources.strSolveFailed + ".";
                    else if (staticline.SolveResultManage.IsEligible)
                        strsolveinfo += MELROTOR.Properties.Resources.strPassed + ".";
                    else
                        strsolveinfo += MELROTOR.Properties.Resources.strFailed + ".";

                    // The space separates the verdict from the result details. When GetLastResult
                    // returns null, only the verdict and this space remain.
                    strsolveinfo += " ";

                    PostProcess.StaticSloveBaseResult result = staticline.SolveResultManage.GetLastResult();  //得到最优解
                    if (result != null)
                    {
                        //解类型
                        string str = result.SolveMode.ToString();
                        // ratio stays 0 for float and triple results, so those print "Ratio= 0.0";
                        // only a fixed result carries a real Ratio.
                        double ratio = 0;
                        // The text starts with the SolveMode enum name, and the label of the
                        // concrete result kind is appended to it.
                        if (result is PostProcess.StaticSloveFixedResult)
                        {
                            ratio = ((PostProcess.StaticSloveFixedResult)result).Ratio;
                            str += MELROTOR.Properties.Resources.strFixed;
                        }
                        else if (result is PostProcess.StaticSloveFloatResult)
                        {
                            str += MELROTOR.Properties.Resources.strFloat;
                        }
                        else if (result is PostProcess.StaticSloveTriResult)
                        {
                            str += MELROTOR.Properties.Resources.strTriple;
                        }
                        // The ratio uses "#0.0" (3.47 prints as 3.5). RMS and length go through
                        // Unit.Convert with 4 and 2 decimals and the matching unit label, so they
                        // follow the chosen display unit.
                        strsolveinfo += str;

                        //ratio
                        strsolveinfo += "  Ratio= " + ratio.ToString("#0.0");

                        //残差
                        strsolveinfo += "  Rms=" + Unit.Convert("m", result.Rms).ToString("#0.0000") + Unit.GetLabel("m");

                        //长度
                        strsolveinfo += "  Len=" + Unit.Convert("km", result.Linelength).ToString("#0.00") + Unit.GetLabel("km");
                    }
                }
                else
                {
                    // Reached when SolveResultManage is null or IsHaveSolved is false.
                    strsolveinfo += MELROTOR.Properties.Resources.strNotSolved;
                }
                #endregion
            }
            else if (bs as PostProcess.DynamicLine!=null)
            {
                #region
                PostProcess.DynamicLine dynamicline = (PostProcess.DynamicLine)bs;
                if (dynamicline.SolveResultManage != null && dynamicline.SolveResultManage.IsHaveSolved)
                {
                    if (!dynamicline.SolveResultManage.IsSolveCorrect)
                    {
                        strsolveinfo += MELROTOR.Properties.Resources.strSolveFailed;
                    }
                    else
                    {
                        strsolveinfo += MELROTOR.Properties.Resources.strSolveFinished;
                    }
                }
                else
                {
                    strsolveinfo += MELROTOR.Properties.Resources.strNotSolved;
                }
                #endregion
            }
            // Both labels are set even when the summary is empty, so the previous baseline's text
            // never lingers.
            this.labelSolveResult.Text = strsolveinfo;
            this.labelSolvelineName.Text = bs.LineName;
                
            
        }


        /// <summary>
        /// Same selection mirroring as ShowRepeatBsDataGridInfo, but for EphList and
        /// dataGridViewEphemeris, matched on EphBinName in the first cell, with the same
        /// first-match deselect and scroll-to-topmost rules.
        /// </summary>
        private void ShowEphDataGridInfo()
        {
            if (Document.ProcessMain == null) return;
            int ephidx = -1;
            int focusedidx = int.MaxValue; //showed rowidx
            for (int i = 0; i < Document.ProcessMain.EphList.Count; i++)
            {
                if (Document.ProcessMain.EphList[i].IsSelected)
                {
                    if (ephidx == -1)
                    {
                        foreach (DataGridViewRow myrow in dataGridViewEphemeris.Rows)
                            myrow.Selected = false;

                    }
                    ephidx = i;
                    foreach (DataGridViewRow myrow in dataGridViewEphemeris.Rows)
                    {
                        if ((string)myrow.Cells[0].Value == Document.ProcessMain.EphList[ephidx].EphBinName)
                        {
                            myrow.Selected = true;
                            if (myrow.Index < focusedidx) focusedidx = myrow.Index;
                        }
                    }
                }
            }
            if (focusedidx < int.MaxValue)
            {
                if (!this.dataGridViewEphemeris.Rows[focusedidx].Displayed)
                    this.dataGridViewEphemeris.FirstDisplayedScrollingRowIndex = focusedidx;
            }
        }


        /// <summary>
        /// Attaches stop-and-go info from a user-chosen .rsp file to the single selected
        /// observation file. The file is parsed against the header's start time and stored as
        /// KinematicInfo. A static file is then converted through the dynamic-conversion handler; a
        /// dynamic one just has its station list rebuilt. Station view and map are refreshed
        /// afterwards.
        /// </summary>
        public void ToolStripMenuItem_loadRSP_Click(object sender, EventArgs e)
        {
            if (Document.ProcessMain == null)
            {
                MessageBox.Show(MELROTOR.Properties.Resources.strPleaseCreateoropenaprojectfirst);
                return;
            }
            // With the count check below passing, obsidx holds the index of the one selected file.
            int obsidx = -1;

            int selcount = 0;
            for (int i = 0; i < Document.ProcessMain.ObsFileList.Count; i++)
            {
                if (Document.ProcessMain.ObsFileList[i].IsSelected == true)
                {
                    obsidx = i;
                    selcount++;
                }
            }
            // Both zero and several selected files end here with the same notice.
            if (selcount != 1)
            {
                System.Windows.Forms.MessageBox.Show(MELROTOR.Properties.Resources.strMutiNotAllowed, MELROTOR.Properties.Resources.strNotice, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            OpenFileDialog DlgFileOpen = new OpenFileDialog();
            DlgFileOpen.Filter = "RSP File(*.rsp)|*.rsp";
            DlgFileOpen.Multiselect = false;
            DlgFileOpen.Title = MELROTOR.Properties.Resources.strLoadRSP;
            DlgFileOpen.InitialDirectory = Document.defaultLoadFileDir;
            if (DlgFileOpen.ShowDialog() == DialogResult.OK)
            {
                bool isTurnDyn = false;
                string strPath;
                strPath = DlgFileOpen.FileName;

                if (obsidx != -1)
                {
                    #region //加载
                    try
                    {
                        // The extension check ignores case. Any other extension leaves
                        // KinematicInfo unchanged and isTurnDyn false, so the flow still rebuilds
                        // stations and shows the "attached" message.
                        if (Path.GetExtension(strPath).ToUpper() == ".RSP")
                        {
                            if (Document.ProcessMain.ObsFileList[obsidx].IsDynamic == false)
                                isTurnDyn = true;
                            // Stations created from earlier kinematic info are removed before the
                            // new list replaces it, so no stale stop points remain.
                            Document.ProcessMain.ClearDynamicObsfileStationList(Document.ProcessMain.ObsFileList[obsidx]);
                            Document.ProcessMain.ObsFileList[obsidx].OFileHeader.KinematicInfo =
                                Code.RinexDecoder.Load_RSPFile(strPath, Document.ProcessMain.ObsFileList[obsidx].OFileHeader.startTime.datetime);
                        }

                    }
                    catch (Exception ex)
                    {
                        // On any load error, stations and KinematicInfo are emptied and conversion
                        // is suppressed. The exception text is shown, and execution continues to
                        // the station update and the "attached" message.
                        Document.ProcessMain.ClearDynamicObsfileStationList(Document.ProcessMain.ObsFileList[obsidx]);
                        Document.ProcessMain.ObsFileList[obsidx].OFileHeader.KinematicInfo.Clear();
                        isTurnDyn = false;
                        System.Windows.Forms.MessageBox.Show(ex.ToString());
                    }

                    // Conversion reuses the menu handler with the same sender and event args; the
                    // station rebuild branch runs only when no conversion happens.
                    if (isTurnDyn)
                        this.TStripMenuItem_ConvertSDType_Click(sender, e);
                    else
                        Document.ProcessMain.UpdateDynamicObsfileStationList(Document.ProcessMain.ObsFileList[obsidx]);

                    System.Windows.Forms.MessageBox.Show(Document.ProcessMain.ObsFileList[obsidx].ObsBinName+MELROTOR.Properties.Resources.strFileAttachedKinematicInfo);
                    // Station list and map are redrawn last, after the header and station list
                    // have their final state.
                    UPdateStation();

                    mapViewer1.BeginDraw();

                    #endregion
                }
            }
        }
        /// <summary>
        /// For every selected observation file, writes its KinematicInfo to an RSP file in
        /// ProInfo.RinexDirect and opens each file that was written in an editor process. The name
        /// drops the last three characters of ObsBinName and appends "RSP": "A001.18O" becomes
        /// "A001.RSP". RinexDirect is joined by plain concatenation, so it must end with a
        /// directory separator.
        /// </summary>
        private void ToolStripMenuItem_ViewGoStopInfo_Click(object sender, EventArgs e)
        {
            if (Document.ProcessMain == null) return;
            for (int i = 0; i < Document.ProcessMain.ObsFileList.Count; i++)
            {
                if (Document.ProcessMain.ObsFileList[i].IsSelected!=true) continue;
                string strname = Document.ProcessMain.ObsFileList[i].ObsBinName;
                string strPath = Document.ProcessMain.ProInfo.RinexDirect + strname.Substring(0, strname.Length - 3) + "RSP";
                // The file is opened only when OutputRSPFile reports success.
                if (Code.RinexDecoder.OutputRSPFile(strPath, Document.ProcessMain.ObsFileList[i].OFileHeader.KinematicInfo))
                {
                    #region 同步用wordpad
                    try
                    {
                        // The path is quoted so spaces survive as one argument. A failed launch is
                        // swallowed, and the loop goes on to the next file.
                        System.Diagnostics.Process.Start("wordpad.exe","\""+strPath+"\"");
                    }
                    catch (System.Exception)
                    {
                    }
                    #endregion
                }
            }
        }


        /// <summary>
        /// Removes stop-and-go info from every selected observation file. Static files only have
        /// the list emptied. Dynamic files with a non-empty list first lose their derived stations;
        /// dynamic files with an empty list are not touched. Station view and map are refreshed
        /// once after the loop, whether or not anything changed.
        /// </summary>
        private void ToolStripMenuItem_DeGoStopInfo_Click(object sender, EventArgs e)
        {
            if (Document.ProcessMain == null) return;
            for (int m = 0; m < Document.ProcessMain.ObsFileList.Count; m++)
            {
                if (Document.ProcessMain.ObsFileList[m].IsSelected)
                {
                    if (Document.ProcessMain.ObsFileList[m].IsDynamic == false)
                    {
                        Document.ProcessMain.ObsFileList[m].OFileHeader.KinematicInfo.Clear();
                    }
                    else
                    {
                        if (Document.ProcessMain.ObsFileList[m].OFileHeader.KinematicInfo.Count != 0)
                        {
                            Document.ProcessMain.ClearDynamicObsfileStationList(Document.ProcessMain.ObsFileList[m]);
                            Document.ProcessMain.ObsFileList[m].OFileHeader.KinematicInfo.Clear();
                        }
                    }
                }
            }
            UPdateStation();
            mapViewer1.BeginDraw();
        }








        #region  tabcontrolbsdata
        /// <summary>
        /// Lays out the sky and SNR plots as equal squares side by side, centred, with label16
        /// above and timesb below the sky plot. Example: for a 650×400 page, picwidth = 300 (under
        /// the 340 cap). The sky plot sits at Left 20 and the SNR plot at Left 330, both at Top 50.
        /// </summary>
        private void tabPage3_SizeChanged(object sender, EventArgs e)
        {
            int picwidth = (tabPage3.Width - 50) / 2;
            // The cap keeps the squares 60 px shorter than the page, leaving room for the label
            // above and the time bar below.
            if (picwidth > tabPage3.Height - 60) picwidth = tabPage3.Height - 60;

            ctlSkyPloter1.Size = new System.Drawing.Size(picwidth, picwidth);
            ctlSNRPloter1.Size = new System.Drawing.Size(picwidth, picwidth);


            ctlSkyPloter1.Left = (tabPage3.Width - 10 - 2 * picwidth) / 2;
            ctlSNRPloter1.Left = ctlSkyPloter1.Right + 10;

            ctlSkyPloter1.Top = tabPage3.Height / 2 - ctlSkyPloter1.Size.Height / 2;
            ctlSNRPloter1.Top = ctlSkyPloter1.Top;

            label16.Left = ctlSkyPloter1.Left;
            label16.Top = ctlSkyPloter1.Top-14;

            //time bar
            timesb.Width = ctlSkyPloter1.Size.Width;
            timesb.Top = ctlSkyPloter1.Bottom + 2;
            timesb.Left = ctlSkyPloter1.Left;
            
            //重画
            ctlSkyPloter1.IstrackDrew = false;
            ctlSkyPloter1.Draw();
            ctlSNRPloter1.IstrackDrew = false;
            ctlSNRPloter1.Draw();
        }

        /// <summary>
        /// The clear buttons are hidden while the page is narrower than 600 px and shown again at
        /// 600 or wider.
        /// </summary>
        private void tabPage12_SizeChanged(object sender, EventArgs e)
        {
            if (tabPage12.Width < 600)
            {
                this.btctlDataPloter_Back.Visible = false;
                this.btctlDataPloter_ClearAll.Visible = false;
            }
            else
            {
                this.btctlDataPloter_Back.Visible = true;
                this.btctlDataPloter_ClearAll.Visible = true;
            }
        }
        #endregion


        #region   tabcontrolbsdata

        /// <summary>
        /// Stacks the baseline tab vertically: data plot in about 3/5 of the height from Top 40,
        /// residual plot in 1/5 below it, then the ruler, then date and time labels. Title labels
        /// sit in the top strip, and four buttons appear at the top right only at 700 px or wider.
        /// Example: height 500 gives a 290 px data plot, a 100 px residual plot at y 335, and a 10
        /// px ruler at Top 440.
        /// </summary>
        private void tabPage13_SizeChanged(object sender, EventArgs e)
        {
            this.ctlBSDataPloter1.Width = this.tabPage13.Width - 20;
            this.ctlBSDataPloter1.Height = this.tabPage13.Height * 3 / 5 - 10;
            this.ctlBSDataPloter1.Left = 10;
            this.ctlBSDataPloter1.Top = 40;

            this.ctlBSResidualPloter1.Width = this.tabPage13.Width - 110;
            this.ctlBSResidualPloter1.Height = this.tabPage13.Height / 5;
            // Width minus 110 at Left 55 insets the residual plot 55 px on each side, matching the
            // ruler set below so their time axes line up.
            this.ctlBSResidualPloter1.Location = new Point(55, 35 + this.tabPage13.Height * 3 / 5);

            this.ctlDataRuler2.Width = this.tabPage13.Width - 110;
            this.ctlDataRuler2.Height = this.tabPage13.Height / 50;
            this.ctlDataRuler2.Left = 55;
            // The ruler Top is computed from heights assigned just above, so these statements must
            // keep this order.
            this.ctlDataRuler2.Top = 35 + this.ctlBSDataPloter1.Height +
                this.ctlBSResidualPloter1.Height + 15;

            this.lbBSStartDate.Width = 60;
            this.lbBSStartDate.Height = 10;
            this.lbBSStartDate.Left = 25;
            this.lbBSStartDate.Top = this.ctlDataRuler2.Top + 25;

            this.lbBSStartTime.Width = 60;
            this.lbBSStartTime.Height = 10;
            this.lbBSStartTime.Left = 25;
            this.lbBSStartTime.Top = this.lbBSStartDate.Top + 15;

            this.label14.Width = 60;
            this.label14.Height = 10;
            this.label14.Left = 120;
            this.label14.Top = this.ctlDataRuler2.Top + 25;

            this.lbBSEndDate.Width = 60;
            this.lbBSEndDate.Height = 10;
            // The end labels are placed 65 px in from the data plot's right edge, mirroring the
            // start labels at Left 25.
            this.lbBSEndDate.Left = this.ctlBSDataPloter1.Width - 65;
            this.lbBSEndDate.Top = this.ctlDataRuler2.Top + 25;

            this.lbBSEndTime.Width = 60;
            this.lbBSEndTime.Height = 10;
            this.lbBSEndTime.Left = this.ctlBSDataPloter1.Width - 65;
            this.lbBSEndTime.Top = this.lbBSStartDate.Top + 15;

            if (this.tabPage13.Width < 700)
            {
                this.btBsSetting.Visible = false;
                this.button1.Visible = false;
                this.btctlBSDataPloter1_back.Visible = false;
                this.btctlBSDataPloter1_ClearAll.Visible = false;
            }
            else
            {
                this.btBsSetting.Visible = true;
                this.button1.Visible= true;
                this.btctlBSDataPloter1_back.Visible = true;
                this.btctlBSDataPloter1_ClearAll.Visible = true;

                this.btBsSetting.Width = 60;
                this.btBsSetting.Height = 30;
                this.btBsSetting.Top = 4;
                // ctlDataRuler2.Width + 110 equals the page width, so the buttons are
                // right-aligned 65 px apart. At width 800 they land at Left 540, 605, 670 and 735.
                this.btBsSetting.Left = this.ctlDataRuler2.Width + 110-260;

                this.button1.Width = 60;
                this.button1.Height = 30;
                this.button1.Top = 4;
                this.button1.Left = this.ctlDataRuler2.Width + 110 - 195;

                this.btctlBSDataPloter1_back.Width = 60;
                this.btctlBSDataPloter1_back.Height = 30;
                this.btctlBSDataPloter1_back.Top = 4;
                this.btctlBSDataPloter1_back.Left = this.ctlDataRuler2.Width + 110 - 130;

                this.btctlBSDataPloter1_ClearAll.Width = 60;
                this.btctlBSDataPloter1_ClearAll.Height = 30;
                this.btctlBSDataPloter1_ClearAll.Top = 4;
                this.btctlBSDataPloter1_ClearAll.Left = this.ctlDataRuler2.Width + 110 - 65;
            }

            // The title labels use fixed positions that do not depend on page size.
            this.labelSolvelineName.Width = 300;
            this.labelSolvelineName.Height = 12;
            this.labelSolvelineName.Top = 14;
            this.labelSolvelineName.Left = 4;

            this.label15.Width = 20;
            this.label15.Height = 12;
            this.label15.Top = 14;
            this.label15.Left = 310;

            this.labelSolveResult.Width = 200;
            this.labelSolveResult.Height = 12;
            this.labelSolveResult.Top = 14;
            this.labelSolveResult.Left = 345;

        }

        /// <summary>
        /// These four handlers forward to the plot controls: ClearAll empties a plot and
        /// ClearLastOne removes only its most recent item.
        /// </summary>
        private void btctlBSDataPloter1_ClearAll_Click(object sender, EventArgs e)
        {
            this.ctlBSDataPloter1.ClearAll();
        }

        private void btctlBSDataPloter1_back_Click(object sender, EventArgs e)
        {
            ctlBSDataPloter1.ClearLastOne();
        }

        private void btctlDataPloter_ClearAll_Click(object sender, EventArgs e)
        {
            this.ctlDataPloter1.ClearAll();
        }

        private void btctlDataPloter_Back_Click(object sender, EventArgs e)
        {
            ctlDataPloter1.ClearLastOne();
        }



        #region 模仿windows的图像按钮
        /// <summary>
        /// PictureBoxes imitate push buttons: a sunken Fixed3D border while pressed and FixedSingle
        /// on release. The sender is cast with "as", so these handlers suit PictureBox senders
        /// only.
        /// </summary>
        private void btZoomInRegion_MouseDown(object sender, MouseEventArgs e)
        {
            System.Windows.Forms.PictureBox mybutton = sender as System.Windows.Forms.PictureBox;
            mybutton.BorderStyle = BorderStyle.Fixed3D;
        }

        private void btZoomInRegion_MouseUp(object sender, MouseEventArgs e)
        {
            System.Windows.Forms.PictureBox mybutton = sender as System.Windows.Forms.PictureBox;
            mybutton.BorderStyle = BorderStyle.FixedSingle;
        }

        /// <summary>
        /// This overload takes plain EventArgs, so it can be wired to events that do not carry
        /// mouse data while restoring the same raised border.
        /// </summary>
        private void btZoomInRegion_MouseUp(object sender, EventArgs e)
        {
            System.Windows.Forms.PictureBox mybutton = sender as System.Windows.Forms.PictureBox;
            mybutton.BorderStyle = BorderStyle.FixedSingle;
        }
        #endregion
        #endregion


        #region  tabcontroleditbsdata
        /// <summary>
        /// When a repeated-baseline row is entered, clears all selection, flags the BsRepeatList
        /// item named in the row's first cell, and selects the tree node at the same index under
        /// Nodes[0].Nodes[2]. Tree children must follow BsRepeatList order for the index to hit the
        /// right node.
        /// </summary>
        private void dataGridViewRepeatedBaselines_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            int rowidx = e.RowIndex;
            if (Document.ProcessMain == null) return;
            if (rowidx >= 0 && dataGridViewRepeatedBaselines.Rows[rowidx].Cells[0].Value != null)
            {
                ClearAllSelection();
                for (int i = 0; i < Document.ProcessMain.BsRepeatList.Count; i++)
                {
                    if (Document.ProcessMain.BsRepeatList[i].BaselineRepeatName ==
                        (string)dataGridViewRepeatedBaselines.Rows[rowidx].Cells[0].Value)
                    {
                        Document.ProcessMain.BsRepeatList[i].IsSelected = true;
                        // If the tree has too few children, the item stays flagged but the tree
                        // selection is not moved.
                        if (treeView1.Nodes[0].Nodes[2].Nodes.Count <= i)
                        {
                            return;
                        }
                        // IsEnableTreeSelect is false only for the programmatic SelectedNode
                        // change, so code that reads the flag sees this selection as coming from
                        // the grid.
                        IsEnableTreeSelect = false;
                        treeView1.SelectedNode = treeView1.Nodes[0].Nodes[2].Nodes[i];
                        IsEnableTreeSelect = true;
                        // Only the first item with a matching name is flagged.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Grid labels read as "LoopName # n". Text before the first '#' (trimmed) is matched
        /// against LoopName, and the last '#' piece is the 1-based cell number. The loop's tree
        /// node under Nodes[0].Nodes[3] then gets one cell child with its baselines. Example: "L3 #
        /// 2" gives cellidx 1, child text "#2" and Tag "SynchLoop,i,1".
        /// </summary>
        private void dataGridViewSyncLoop_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            int rowidx = e.RowIndex;
            if (Document.ProcessMain == null) return;
            if (rowidx >= 0 && dataGridViewSyncLoop.Rows[rowidx].Cells[0].Value != null)
            {
                ClearAllSelection();

                string fullname = (string)dataGridViewSyncLoop.Rows[rowidx].Cells[0].Value;
                if (fullname.Split('#').Length > 0)
                {
                    for (int i = 0; i < Document.ProcessMain.SynchLoopList.Count; i++)
                    {
                        if (Document.ProcessMain.SynchLoopList[i].LoopName == fullname.Split('#')[0].Trim())
                        {
                            string[] strtemp = fullname.Split('#');
                            // The last '#' piece must parse as an integer; int.Parse tolerates the
                            // surrounding spaces. cellidx is 0-based for CelList and the Tag, and
                            // 1-based in the node text.
                            int cellidx = int.Parse(strtemp[fullname.Split('#').Length - 1]) - 1;

                            //清除列表
                            if (CurrentLoopNode != null)
                            {
                                // CurrentLoopNode is shared with the async handler, so across both
                                // loop trees only the most recently shown cell keeps its children.
                                CurrentLoopNode.Nodes.Clear();
                            }

                            //加载
                            treeView1.Nodes[0].Nodes[3].Nodes[i].Nodes.Add("#" + (cellidx + 1).ToString());
                            // Nodes[0] is the cell node just added. This relies on the loop node
                            // having no other children after the clear above.
                            treeView1.Nodes[0].Nodes[3].Nodes[i].Nodes[0].Tag = "SynchLoop," + i.ToString() + "," + cellidx.ToString();
                            treeView1.Nodes[0].Nodes[3].Nodes[i].Nodes[0].ImageIndex = 15;
                            treeView1.Nodes[0].Nodes[3].Nodes[i].Nodes[0].SelectedImageIndex = 15;

                            // The cell gets image 15 and each baseline child gets image 4. Each
                            // baseline Tag carries the baseline name after "SynLoopBline,".
                            int num = Document.ProcessMain.SynchLoopList[i].CelList[cellidx].ThreeBSNames.Count;
                            for (int j = 0; j < num; j++)
                            {
                                treeView1.Nodes[0].Nodes[3].Nodes[i].Nodes[0].Nodes.Add(Document.ProcessMain.SynchLoopList[i].CelList[cellidx].ThreeBSNames[j]);
                                treeView1.Nodes[0].Nodes[3].Nodes[i].Nodes[0].Nodes[j].Tag = "SynLoopBline," + Document.ProcessMain.SynchLoopList[i].CelList[cellidx].ThreeBSNames[j];
                                treeView1.Nodes[0].Nodes[3].Nodes[i].Nodes[0].Nodes[j].ImageIndex = 4;
                                treeView1.Nodes[0].Nodes[3].Nodes[i].Nodes[0].Nodes[j].SelectedImageIndex = 4;
                            }
                            // Remembered so the next row entry in either loop grid can clear these
                            // children first.
                            CurrentLoopNode = treeView1.Nodes[0].Nodes[3].Nodes[i];
                            IsEnableTreeSelect = false;
                            treeView1.SelectedNode = treeView1.Nodes[0].Nodes[3].Nodes[i].Nodes[0];
                            treeView1.SelectedNode.Expand();
                            IsEnableTreeSelect = true;
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Same flow as dataGridViewSyncLoop_RowEnter, but for AsynchLoopList under
        /// Nodes[0].Nodes[4], with "AsynchLoop" and "AsynLoopBline" tags. It also expands the loop
        /// node itself.
        /// </summary>
        private void dataGridViewAsyncLoop_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            int rowidx = e.RowIndex;
            if (Document.ProcessMain == null) return;
            if (rowidx >= 0 && dataGridViewAsyncLoop.Rows[rowidx].Cells[0].Value != null)
            {
                ClearAllSelection();

                string fullname = (string)dataGridViewAsyncLoop.Rows[rowidx].Cells[0].Value;
                if (fullname.Split('#').Length > 0)
                {
                    for (int i = 0; i < Document.ProcessMain.AsynchLoopList.Count; i++)
                    {
                        if (Document.ProcessMain.AsynchLoopList[i].LoopName == fullname.Split('#')[0].Trim())
                        {
                            string[] strtemp = fullname.Split('#');
                            int cellidx = int.Parse(strtemp[fullname.Split('#').Length - 1]) - 1;

                            //清除列表
                            if (CurrentLoopNode != null)
                            {
                                CurrentLoopNode.Nodes.Clear();
                            }

                            //加载
                            treeView1.Nodes[0].Nodes[4].Nodes[i].Nodes.Add("#" + (cellidx + 1).ToString());
                            treeView1.Nodes[0].Nodes[4].Nodes[i].Nodes[0].Tag = "AsynchLoop," + i.ToString() + "," + cellidx.ToString();
                            treeView1.Nodes[0].Nodes[4].Nodes[i].Nodes[0].ImageIndex = 15;
                            treeView1.Nodes[0].Nodes[4].Nodes[i].Nodes[0].SelectedImageIndex = 15;

                            int num = Document.ProcessMain.AsynchLoopList[i].CelList[cellidx].ThreeBSNames.Count;
                            for (int j = 0; j < num; j++)
                            {
                                treeView1.Nodes[0].Nodes[4].Nodes[i].Nodes[0].Nodes.Add(Document.ProcessMain.AsynchLoopList[i].CelList[cellidx].ThreeBSNames[j]);
                                treeView1.Nodes[0].Nodes[4].Nodes[i].Nodes[0].Nodes[j].Tag = "AsynLoopBline," + Document.ProcessMain.AsynchLoopList[i].CelList[cellidx].ThreeBSNames[j];
                                treeView1.Nodes[0].Nodes[4].Nodes[i].Nodes[0].Nodes[j].ImageIndex = 4;
                                treeView1.Nodes[0].Nodes[4].Nodes[i].Nodes[0].Nodes[j].SelectedImageIndex = 4;
                            }

                            CurrentLoopNode = treeView1.Nodes[0].Nodes[4].Nodes[i];
                            // Expanding the loop node makes the new cell child visible before it
                            // becomes SelectedNode.
                            CurrentLoopNode.Expand();

                            IsEnableTreeSelect = false;
                            treeView1.SelectedNode = treeView1.Nodes[0].Nodes[4].Nodes[i].Nodes[0];
                            treeView1.SelectedNode.Expand();
                            IsEnableTreeSelect = true;
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
                else
                {
                    return;
                }
            }
        }

        #endregion

        /// <summary>
        /// Upserts one raw point's row in dataGridViewRaw. The work is wrapped in a delegate and
        /// run through Invoke on the form's thread, which blocks the caller until it finishes, so
        /// worker threads may call this. The row is found by its PointName cell, or appended when
        /// absent; every column is then rewritten, and the project is marked unsaved.
        /// </summary>
        public void UPdateOneRawData(string pointname, GPSRawData point)
        {
            EventHandler f = new EventHandler((object sender, EventArgs e) =>
            {
                Document.ProcessMain.IsProjectSaved = false;
                int index = -1;
                int i;
                for (i = 0; i < this.dataGridViewRaw.Rows.Count; i++)
                {
                    if ((string)this.dataGridViewRaw.Rows[i].Cells[(int)PointInfo.PointName].Value == pointname)
                    {
                        index = i;
                        break;
                    }
                }
                if (index == -1)
                {
                    this.dataGridViewRaw.Rows.Add(1);
                    index = this.dataGridViewRaw.Rows.Count - 1;
                }

                //更新所有行的信息
                this.dataGridViewRaw.Rows[index].DefaultCellStyle.BackColor = Color.Empty;
                // The zone is fractional hours: tzHour 8 with tzMinute 30 gives 8.5. It is passed
                // to every getString call.
                double timezone = Document.tzHour + Document.tzMinute / 60.0;
                // ID is the 1-based row position, not a value taken from the point.
                this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.ID].Value = index + 1;
                this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.PointName].Value = point.getName();
                this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.B].Value = point.getString(FieldContent.X, 4, AngleType.DMS, false, timezone);
                this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.L].Value = point.getString(FieldContent.Y, 4, AngleType.DMS, false, timezone);
                this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.H].Value = point.getString(FieldContent.H, 4, AngleType.DMS, false, timezone);
                this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.RCX].Value = point.getString(FieldContent.RCX, 4, AngleType.DMS, false, timezone);
                this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.RCY].Value = point.getString(FieldContent.RCY, 4, AngleType.DMS, false, timezone);
                this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.RCZ].Value = point.getString(FieldContent.RCZ, 4, AngleType.DMS, false, timezone);
                this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.NEU].Value = point.getString(FieldContent.RCH, 4, AngleType.DMS, false, timezone);
                // A base BLH of exactly 0, 0, 0 is shown as zero plane coordinates. Any other
                // value is projected with BLHtoxyh using the project datum and Document.myTempPar.
                if (point.getBaseBlh().B == 0 && point.getBaseBlh().L == 0 && point.getBaseBlh().H == 0)
                {
                    this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.BX].Value = U.toString(4, 0);
                    this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.BY].Value = U.toString(4, 0);
                    this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.BZ].Value = U.toString(4, 0);
                }
                else
                {
                    double xb = 0, yb = 0, zb = 0;
                    Coord.BLHtoxyh(Document.ProcessMain.ProInfo.myDatumPar, Document.myTempPar,
                        point.getBaseBlh().B, point.getBaseBlh().L, point.getBaseBlh().H, ref xb, ref yb, ref zb);
                    this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.BX].Value = U.toString(4, xb);
                    this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.BY].Value = U.toString(4, yb);
                    this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.BZ].Value = U.toString(4, zb);
                }
                this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.B0].Value = point.getString(FieldContent.BB, 4, AngleType.DMS, false, timezone);
                this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.L0].Value = point.getString(FieldContent.BL, 4, AngleType.DMS, false, timezone);
                this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.H0].Value = point.getString(FieldContent.BH, 4, AngleType.DMS, false, timezone);
                this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.ANT].Value = point.getString(FieldContent.ANTH, 4, AngleType.DMS, false, timezone);
                this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.HT].Value = point.getString(FieldContent.HT, 4, AngleType.DMS, false, timezone);
                this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.HQ].Value = point.getString(FieldContent.HQ, 4, AngleType.DMS, false, timezone);
                this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.IC].Value = point.getString(FieldContent.Code1, 4, AngleType.DMS, false, timezone);
                this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.SC].Value = point.getString(FieldContent.Code2, 4, AngleType.DMS, false, timezone);
                this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.EC].Value = point.getString(FieldContent.Code3, 4, AngleType.DMS, false, timezone);
                this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.AIC].Value = point.getString(FieldContent.InfoCode, 4, AngleType.DMS, false, timezone);
                this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.BC].Value = point.getString(FieldContent.LineCode, 4, AngleType.DMS, false, timezone);
                this.dataGridViewRaw.Rows[index].Cells[(int)PointInfo.Time].Value = point.getString(FieldContent.Observtime, 4, AngleType.DMS, false, timezone);;
            });
            this.Invoke(f);
        }


        /// <summary>
        /// Rebuilds dataGridViewRaw from rawdata, one Invoke per point. Because the grid was just
        /// emptied, each lookup misses and appends, but a later point with the same name overwrites
        /// the earlier row. The CSV and HTML export buttons are enabled only when rawdata holds at
        /// least one point.
        /// </summary>
        public void UPdateRawFile()
        {
            this.dataGridViewRaw.Rows.Clear();
            // The grid is cleared even with no project. This early return leaves the export
            // buttons in their previous state.
            if (Document.ProcessMain == null) return;
            for (int m = 0; m < Document.ProcessMain.rawdata.size(); m++)
            {
                GPSRawData point = Document.ProcessMain.rawdata.get(m);
                string pointname = point.getName();
                UPdateOneRawData(pointname, point);
            }

            btnCSV.Enabled = false;
            btnHTML.Enabled = false;
            if (Document.ProcessMain.rawdata.size() > 0)
            {
                btnCSV.Enabled = true;
                btnHTML.Enabled = true;
            }
        }


        /// <summary>
        /// Only syncs the enabled state of the export buttons with whether rawdata has points; the
        /// grid itself is not touched.
        /// </summary>
        private void Show_HisurveyProject_Points()
        {
            if (Document.ProcessMain == null) return;
            btnCSV.Enabled = false;
            btnHTML.Enabled = false;
            if (Document.ProcessMain.rawdata.size() > 0)
            {
                btnCSV.Enabled = true;
                btnHTML.Enabled = true;
            }
        }

        #region 右键菜单
        /// <summary>
        /// A right click on a data row opens the single-baseline menu, provided at least one row is
        /// selected. The cursor's screen position is converted to grid coordinates so the menu
        /// appears under the pointer.
        /// </summary>
        private void dataGridViewRepeatedBaselines_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0 && this.dataGridViewRepeatedBaselines.SelectedRows.Count > 0)
            {
                if (e.Button == MouseButtons.Right)
                {
                    Point p = this.dataGridViewRepeatedBaselines.PointToClient(System.Windows.Forms.Cursor.Position);
                    this.contextMenuStrip_SingleBaseline.Show(this.dataGridViewRepeatedBaselines, p);
                }
            }
        }
        #endregion

        #region 模仿基线解算界面上Button，使用户在主界面能方便解算
        /// <summary>
        /// Both buttons reuse the baseline-solve handlers, passing the form itself as sender.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.btSolveBaseline_Click(this, e);
        }

        private void btBsSetting_Click(object sender, EventArgs e)
        {
            this.btBaselineSolveSetting_Click(this, e);
        }
        #endregion



        #region 处理基线传播图和基线信息序列图尺寸变化事件
        /// <summary>
        /// Both plots redraw on every size change, including the changes made by
        /// tabPage13_SizeChanged.
        /// </summary>
        private void ctlBSResidualPloter1_SizeChanged(object sender, EventArgs e)
        {
            ctlBSResidualPloter1.Draw();
        }

        private void ctlBSDataPloter1_SizeChanged(object sender, EventArgs e)
        {
            ctlBSDataPloter1.Draw();
        }
        #endregion
    }
}

/*
 * Event handlers of the workspace form that link the selection flags on the project's stations,
 * observation files, baselines and control points (held by Document.ProcessMain and
 * Document.AjustMain) with the grids, plots and dialogs on screen. The station menu handlers turn
 * selected stations into control points, delete stations or their control points, or write the
 * error matrix from an adjustment result to a report file. The control point handlers keep each
 * point's IsSelected flag in step with the grid rows, and they load and save control point files.
 * After any change to these lists, handlers call UPdateControlPoint, UPdataOneStation or UPdateAll
 * and refresh the setting windows and map so every view shows the new state. Switching tabs calls
 * a Show method that fills the new page from the current selection, so pages are rebuilt only when
 * they are shown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using QUADATIA;
using QUADATIA.CoordLib;
using GPSData;
using Position;
using Graphic;
using NetAdjust;
using Algorithm;
using System.Diagnostics;
using WeifenLuo.WinFormsUI.Docking;
using PostProcess;


namespace MELROTOR
{
    public partial class frmWorkSpace : DockContent
    {
        /// <summary>
        /// Writes the Dxyh matrix of one selected station, taken from an adjustment result, to
        /// ErrEllipse.txt in the report folder and then opens that file. Only the first selected
        /// station is handled, because the outer break at the end runs whether or not a matching
        /// used point was found.
        /// </summary>
        private void ToolStripMenuItem_ErrEli_Click(object sender, EventArgs e)
        {
            // Without a loaded project there are no stations to look up.
            if (Document.ProcessMain == null)
                return;
            AdjustBaseResult adjR = null;
            // The four checks run in a fixed order and each result that is not null overwrites the
            // one before, so the last one present wins: 2D over local-control over WGS84-control
            // over free. For example, if both the free and the 2D results exist, the 2D result is
            // written. If AjustMain is null, adjR stays null.
            if (Document.AjustMain != null)
            {
                if (Document.AjustMain.AdjustResultMa.AdjustResultFree != null)
                    adjR = Document.AjustMain.AdjustResultMa.AdjustResultFree;
                if (Document.AjustMain.AdjustResultMa.AdjustResult84Cont != null)
                    adjR = Document.AjustMain.AdjustResultMa.AdjustResult84Cont;
                if (Document.AjustMain.AdjustResultMa.AdjustResultLocalCont != null)
                    adjR = Document.AjustMain.AdjustResultMa.AdjustResultLocalCont;
                if (Document.AjustMain.AdjustResultMa.AdjustResult2D != null)
                    adjR = Document.AjustMain.AdjustResultMa.AdjustResult2D;
            }

            // No adjustment result is available, so there is no matrix to write.
            if (adjR == null)
                return;

            for (int i = 0; i < Document.ProcessMain.StationList.Count; i++)
            {
                if (Document.ProcessMain.StationList[i].IsSelected)
                {
                    //遍历

                    for (int j = 0; j < adjR.UsedPoints.Count; j++)
                    {
                        // Stations and adjustment points are matched by name. If no used point has
                        // this station's name, no file is written and nothing is opened.
                        if (adjR.UsedPoints[j].PName == Document.ProcessMain.StationList[i].StationName)
                        {
                            // The file name is fixed, so every run overwrites the previous report
                            // for whichever station was chosen.
                            string fname = Document.ProcessMain.ProInfo.ReportDirect + "\\" + "ErrEllipse.txt";
                            // Opening with append set to false replaces the file's content instead
                            // of adding to it.
                            StreamWriter sw = new StreamWriter(fname, false);

                            Matrix m = adjR.UsedPoints[j].Dxyh;
                            for (int r = 0; r < m.Rows; r++)
                            {
                                for (int c = 0; c < m.Columns; c++)
                                {
                                    // Each element is written in fixed-point form with ten
                                    // decimals and right-aligned to 15 characters so the columns
                                    // line up. For example, 0.0012345678 becomes three spaces
                                    // followed by "0.0012345678".
                                    sw.Write(m[r, c].ToString("f10").PadLeft(15));
                                }
                                // Each matrix row ends with a newline, so the text file has as
                                // many lines as the matrix has rows.
                                sw.Write(Environment.NewLine);
                            }

                            // The writer is closed before Process.Start so the file is complete on
                            // disk when another program opens it.
                            sw.Close();
                            try
                            {
                                // The shell opens the text file. Any exception is swallowed, which
                                // leaves the written file in place without telling the user.
                                System.Diagnostics.Process.Start(fname);
                            }
                            catch (Exception)
                            {
                            }

                            // Stops at the first used point whose name matches.
                            break;
                        }
                    }
                    break;
                }
            }

        }

        /// <summary>
        /// Creates a control point for each selected station from its name, its WGS spatial
        /// position and its local plane position, and adds it to the adjustment's control point
        /// list.
        /// </summary>
        private void cMenuItemConvertToControl_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < Document.ProcessMain.StationList.Count; i++)
            {
                if (Document.ProcessMain.StationList[i].IsSelected)
                {
                    string cpName = Document.ProcessMain.StationList[i].StationName;
                    NetAdjust.ControlPoint wgsCPoint = new NetAdjust.ControlPoint(cpName, Document.ProcessMain.StationList[i].WGSSpatialPosition,
                            Document.ProcessMain.StationList[i].LocalPlanePosition);
                    // IndexOf finds an existing entry through ControlPoint's equality. A hit asks
                    // the user whether to overwrite it: Yes replaces the entry at the same index,
                    // and No keeps the old point.
                    int index = Document.AjustMain.ControlPoints.IndexOf(wgsCPoint);
                    if (index >= 0)
                    {
                        DialogResult res = MessageBox.Show(wgsCPoint.PointName + " " + MELROTOR.Properties.Resources.strSameCPointNameinProject, " ",
                        MessageBoxButtons.YesNo);
                        if (res == DialogResult.Yes)
                        {
                            Document.AjustMain.ControlPoints[index] = wgsCPoint;
                        }
                    }
                    else
                    {
                        // Only a newly added point refreshes its station's row here. When an
                        // existing entry is replaced, the station row is not refreshed at this
                        // step.
                        Document.AjustMain.ControlPoints.Add(wgsCPoint);
                        Instance.UPdataOneStation(Document.ProcessMain.StationList[i].StationName, Document.ProcessMain.StationList[i]);
                    }
                }
            }
            // The grid, the station setting window and the map are refreshed once, after every
            // selected station has been handled.
            UPdateControlPoint();
            frmStationSetting.Instance.Refresh();
            mapViewer1.BeginDraw();
        }

        /// <summary>
        /// After a confirmation prompt, removes every selected station from the project by name,
        /// then rebuilds all views.
        /// </summary>
        private void cMenuItemDeleteStation_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(MELROTOR.Properties.Resources.strDeleteConfirm, MELROTOR.Properties.Resources.strNotice, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // The loop runs from the end so that the indexes of stations not yet visited stay
                // valid if DeleteStation shortens StationList.
                for (int i = Document.ProcessMain.StationList.Count - 1; i >= 0; i--)
                {
                    if (Document.ProcessMain.StationList[i].IsSelected)
                    {
                        Document.ProcessMain.DeleteStation(Document.ProcessMain.StationList[i].StationName);
                    }
                }
                // UPdateAll runs once, after all deletions, rather than once for each station.
                UPdateAll();
            }
        }

        /// <summary>
        /// Removes the control point that carries each selected station's name. The stations
        /// themselves stay in the project.
        /// </summary>
        private void ToolStripMenuItem_DeletControlPoint_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(MELROTOR.Properties.Resources.strDeleteConfirm,
                       MELROTOR.Properties.Resources.strNotice, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                for (int i = Document.ProcessMain.StationList.Count - 1; i >= 0; i--)
                {
                    if (Document.ProcessMain.StationList[i].IsSelected)
                    {
                        // Searches the control points from the end and removes only the first
                        // match it finds there. A second point with the same name would remain.
                        for (int j = Document.AjustMain.ControlPoints.Count - 1; j >= 0; j--)
                        {
                            if (Document.ProcessMain.StationList[i].StationName == Document.AjustMain.ControlPoints[j].PointName)
                            {
                                Document.AjustMain.ControlPoints.RemoveAt(j);
                                break;
                            }
                        }
                        // The station row is refreshed even when no control point matched, so it
                        // always reflects the current list.
                        UPdataOneStation(Document.ProcessMain.StationList[i].StationName, Document.ProcessMain.StationList[i]);
                    }
                }
                UPdateControlPoint();
                frmStationSetting.Instance.Refresh();
                mapViewer1.BeginDraw();
            }
        }

        /// <summary>
        /// Marks as selected the control point named in column 0 of the row that was entered. Other
        /// points keep their flags, so nothing is cleared here.
        /// </summary>
        private void dataGridViewControl_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            int col = e.ColumnIndex;
            int i = e.RowIndex;

            if (Document.AjustMain == null)
                return;
            // A negative row index means the header row. A null name cell means a row with no
            // point, such as the empty new-row line.
            if ((i >= 0) && (dataGridViewControl.Rows[i].Cells[0].Value != null))
            {
                for (int j = 0; j < Document.AjustMain.ControlPoints.Count; j++)
                {
                    // Only the first point with this name is marked, because the method returns
                    // right after it.
                    if (Document.AjustMain.ControlPoints[j].PointName == (string)dataGridViewControl.Rows[i].Cells[0].Value)
                    {
                        Document.AjustMain.ControlPoints[j].IsSelected = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// A double-click first marks the clicked row's point through RowEnter, then shows the
        /// setting window refreshed with that selection.
        /// </summary>
        private void dataGridViewControl_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the header row or header column give an index of -1 and are ignored.
            if ((e.ColumnIndex >= 0) && (e.RowIndex >= 0))
            {
                dataGridViewControl_RowEnter(this, new DataGridViewCellEventArgs(e.ColumnIndex, e.RowIndex));
                frmControlPointSetting.Instance.Refresh();
                frmControlPointSetting.Instance.Show();
            }
        }

        /// <summary>
        /// On mouse-up over a data row, rebuilds the whole control point selection from the grid.
        /// It clears every flag and then sets IsSelected for the first point named by each selected
        /// row, so a multi-row selection carries over to the model.
        /// </summary>
        private void dataGridViewControl_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if ((e.RowIndex >= 0) && (dataGridViewControl.SelectedRows.Count > 0))
            {
                Document.AjustMain.ClearAllControlPintsSelection();
                for (int i = 0; i < dataGridViewControl.Rows.Count; i++)
                {
                    if (dataGridViewControl.Rows[i].Selected)
                    {
                        for (int j = 0; j < Document.AjustMain.ControlPoints.Count; j++)
                        {
                            if (Document.AjustMain.ControlPoints[j].PointName == (string)dataGridViewControl.Rows[i].Cells[0].Value)
                            {
                                Document.AjustMain.ControlPoints[j].IsSelected = true;
                                break;
                            }
                        }
                    }
                }

                // The setting window is refreshed only when it is already open. Refreshing does
                // not show it.
                if (frmControlPointSetting.Instance.Visible)
                {
                    frmControlPointSetting.Instance.Refresh();
                }
                // A right-click opens the control point menu only because the outer check already
                // requires a data row and at least one selected row. Clicks on empty space never
                // reach this point.
                if (e.Button == MouseButtons.Right) //同时也如果点击到的不是控制点则空白区域右键菜单不弹出
                {
                    // Control.MousePosition is in screen coordinates. It is converted to the
                    // grid's client coordinates because Show places the menu relative to the grid
                    // control.
                    System.Drawing.Point p = dataGridViewControl.PointToClient(Control.MousePosition);
                    contextMenu_ControlPoint.Show(dataGridViewControl, p);
                }
            }
        }

        private void cMenuItemCPProperty_Click(object sender, EventArgs e)
        {
            frmControlPointSetting.Instance.Refresh();
            frmControlPointSetting.Instance.Show();
        }

        /// <summary>
        /// After a confirmation prompt, deletes every control point whose IsSelected flag is set,
        /// then refreshes every station row, the grid and the station setting window.
        /// </summary>
        private void cMenuItemCPDelete_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(MELROTOR.Properties.Resources.strDeleteConfirm,
                       MELROTOR.Properties.Resources.strNotice, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // The loop runs backwards because RemoveAt shifts later entries down one index.
                // Going forward would skip the point right after each removed one.
                for (int i = Document.AjustMain.ControlPoints.Count - 1; i >= 0; i--)
                {
                    if (Document.AjustMain.ControlPoints[i].IsSelected)
                    {
                        Document.AjustMain.ControlPoints.RemoveAt(i);
                        // Every station row is refreshed after each removal, because any station
                        // may have carried the name of the removed point.
                        for (int j = 0; j < Document.ProcessMain.StationList.Count; j++)
                        {
                            Instance.UPdataOneStation(Document.ProcessMain.StationList[j].StationName, Document.ProcessMain.StationList[j]);
                        }
                    }
                }
                UPdateControlPoint();
                frmStationSetting.Instance.Refresh();
            }
        }

        private void cMenuItemCPSave_Click(object sender, EventArgs e)
        {
            SaveCPFile();
        }

        /// <summary>
        /// Asks for a format and then a path, and writes all control points through OutputCPFile.
        /// It returns the chosen path on success, or null if either dialog is cancelled, there is
        /// no adjustment module, or writing fails.
        /// </summary>
        public string SaveCPFile()
        {
            // Type 0 is the .cp format. Any other value from the dialog selects the csv or txt
            // filters.
            int type = 0;
            frmCPFileType frmF = new frmCPFileType();
            if (frmF.ShowDialog() == DialogResult.OK)
            {
                type = frmF.Type;
            }
            else
            {
                return null;
            }
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "Save Control Points";
            if (type == 0)
                sfd.Filter = "TORDAZA Control Point Files (*.cp)|*.cp";
            else
                sfd.Filter = "*.csv|*.csv|*.txt|*.txt";
            // FilterIndex is 1-based, so 1 picks the first filter listed.
            sfd.FilterIndex = 1;
            sfd.RestoreDirectory = true;

            string PointFileName = null;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                PointFileName = sfd.FileName;
            }
            else
            {
                return null;
            }
            // This check comes after both dialogs, so the user may pick a path and still get null
            // back without a message.
            if (Document.AjustMain == null)
                return null;
            // A false return from OutputCPFile is reported with a message box and ends with null,
            // the same result as a cancel.
            if (!Document.AjustMain.OutputCPFile(type, PointFileName, 1))
            {
                MessageBox.Show(MELROTOR.Properties.Resources.strErrorInFile); ;
                return null;
            }
            return PointFileName;
        }

        /// <summary>
        /// Loads control points from a file in the chosen format into the adjustment module, then
        /// refreshes the control point grid, the station setting window and every station row.
        /// </summary>
        public void cMenuItemCPLoadFromCPFile_Click(object sender, EventArgs e)
        {
            // A project must exist first, because the refresh at the end walks the project's
            // station list.
            if (Document.ProcessMain == null)
            {
                MessageBox.Show(MELROTOR.Properties.Resources.strPleaseCreateoropenaprojectfirst);
                return;
            }
            int type = 0;
            frmCPFileType frmF = new frmCPFileType();
            if (frmF.ShowDialog() == DialogResult.OK)
            {
                type = frmF.Type;
            }
            else
            {
                return;
            }
            OpenFileDialog ofd = new OpenFileDialog();
            if (type == 0)
                ofd.Filter = "TORDAZA Control Point Files (*.cp)|*.cp";
            else
                ofd.Filter = "*.csv, *.txt|*.csv;*.txt";

            ofd.FilterIndex = 1;
            ofd.RestoreDirectory = true;

            string PointFileName = "";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                PointFileName = ofd.FileName;
            }
            else
            {
                return;
            }
            // If LoadCPFile fails, an error message is shown and no view is refreshed.
            if (!(Document.AjustMain.LoadCPFile(type, PointFileName)))
            {
                MessageBox.Show(MELROTOR.Properties.Resources.strCPFileReadError);
                return;
            }
            UPdateControlPoint();
            frmStationSetting.Instance.Refresh();
            // Each station row is refreshed, because newly loaded points may share names with
            // existing stations.
            for (int i = 0; i < Document.ProcessMain.StationList.Count; i++)
            {
                Instance.UPdataOneStation(Document.ProcessMain.StationList[i].StationName, Document.ProcessMain.StationList[i]);
            }
        }

        /// <summary>
        /// Adds the control point built in the new-point dialog. A point that is equal to one
        /// already in the list replaces that entry only if the user confirms.
        /// </summary>
        private void cMenuItemCPNewCP_Click(object sender, EventArgs e)
        {
            frmNewControlPoint frm = new frmNewControlPoint();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // Contains and IndexOf both rely on ControlPoint's equality, so the index found
                // below is the entry that Contains matched.
                if (Document.AjustMain.ControlPoints.Contains(frm.newCPoint))
                {
                    DialogResult res = MessageBox.Show(frm.newCPoint.PointName + " " + MELROTOR.Properties.Resources.strSameCPointNameinProject,
                        " ",
                        MessageBoxButtons.YesNo);
                    if (res == DialogResult.Yes)
                    {
                        int index = Document.AjustMain.ControlPoints.IndexOf(frm.newCPoint);
                        Document.AjustMain.ControlPoints[index] = frm.newCPoint;
                    }
                    else
                    {
                        // Answering No keeps the existing point and skips every refresh.
                        return;
                    }
                }
                else
                {
                    Document.AjustMain.ControlPoints.Add(frm.newCPoint);
                }
                // Refreshes the one control point row first, then the station views, since a
                // station with the same name may now display differently.
                UPdateOneControlPoint(frm.newCPoint.PointName, frm.newCPoint);
                UPdateStation();
                frmStationSetting.Instance.Refresh();
            }
        }

        /// <summary>
        /// Fills the tab page that has just become active from the current selection. Pages 9 and
        /// 10 have no handler and keep whatever they showed before.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == this.tabPage1)
            {
                mapViewer1.BeginDraw();
            }
            else if (tabControl1.SelectedTab == this.tabPage4)
            {
                ShowObsfileDataGridInfo();
            }
            else if (tabControl1.SelectedTab == this.tabPage2)
            {
                ShowSinglePosResult();
            }
            else if (tabControl1.SelectedTab == this.tabPage12)
            {
                ShowObsfileObsData();
            }
            else if (tabControl1.SelectedTab == this.tabPage3)
            {
                ShowObsfileSkyInfo();
            }
            else if (tabControl1.SelectedTab == this.tabPage5)
            {
                ShowStationDataGridInfo();
            }
            else if (tabControl1.SelectedTab == this.tabPage6)
            {
                ShowControlPointDataGridInfo();
            }
            else if (tabControl1.SelectedTab == this.tabPage7)
            {
                ShowBaselineDataGridInfo();
            }
            else if (tabControl1.SelectedTab == this.tabPage8)
            {
                ShowRepeatBsDataGridInfo();
            }
            else if (tabControl1.SelectedTab == this.tabPage9)
            {
            }
            else if (tabControl1.SelectedTab == this.tabPage10)
            {
            }
            else if (tabControl1.SelectedTab == this.tabPage11)
            {
                ShowEphDataGridInfo();
            }
            else if (tabControl1.SelectedTab == this.tabPage13)
            {
                ShowBaselineResidualInfo();
            }
            else if (tabControl1.SelectedTab == this.tabPage14)
            {
                Show_HisurveyProject_Points();
            }

        }

        /// <summary>
        /// .NET selects the first page when the selected one is removed; Mono keeps the index and
        /// never shows the page now there, so a tree click that swaps the pages showed an empty
        /// one. A removed page's own Visible is true only if it was the selected page; when it was
        /// the last page, Mono selects the one before it itself.
        /// </summary>
        private void tabControl1_ControlRemoved(object sender, ControlEventArgs e)
        {
            if (e.Control.Visible && tabControl1.SelectedIndex < tabControl1.TabCount)
            {
                tabControl1.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Fills the sky plot and the SNR plot from the selected observation file. The loop does
        /// not break, so if several files are selected the last one is used.
        /// </summary>
        private void ShowObsfileSkyInfo()
        {
            if (Document.ProcessMain == null) return;
            int index = -1;
            for (int i = 0; i < Document.ProcessMain.ObsFileList.Count; i++)
            {
                if (Document.ProcessMain.ObsFileList[i].IsSelected)
                {
                    index = i;
                }
            }
            // With no file selected, both plotters are given an empty track list and redrawn, and
            // the sky plot is hidden.
            if (index == -1)
            {
                ctlSkyPloter1.data = new SateTrackList();
                ctlSkyPloter1.Draw();
                ctlSkyPloter1.Visible = false;
                ctlSNRPloter1.data = new SateTrackList();
                ctlSNRPloter1.Draw();
                return;
            }
            ctlSkyPloter1.Visible = true;
            // The span in seconds is divided by the interval to give an epoch count. The interval
            // is cut to an integer and kept at 1 or more, so a zero or sub-second interval cannot
            // cause a division by zero.
            double sec = (Document.ProcessMain.ObsFileList[index].SatetrackList.EndTime.datetime - Document.ProcessMain.ObsFileList[index].SatetrackList.StartTime.datetime).TotalSeconds;
            sec /= Math.Max(1, (int)Document.ProcessMain.ObsFileList[index].SatetrackList.Interval);
            timesb.Minimum = 0;
            // A WinForms ScrollBar can only reach Maximum minus LargeChange plus 1, so LargeChange
            // is added to Maximum to make the last epoch reachable. For example, 3600 s at a 30 s
            // interval gives sec = 120, LargeChange = 12 and Maximum = 131, and the highest
            // reachable value is 120.
            timesb.Maximum = (int)sec + (int)(sec / 10) - 1;
            timesb.LargeChange = (int)(sec / 10);
            // Each refresh puts the time bar back at the first epoch, which matches currentgpstime
            // being set to the start time below.
            timesb.Value = timesb.Minimum;

            ctlSkyPloter1.startgpstime = Document.ProcessMain.ObsFileList[index].SatetrackList.StartTime.Clone();
            ctlSkyPloter1.currentgpstime = Document.ProcessMain.ObsFileList[index].SatetrackList.StartTime.Clone();
            ctlSkyPloter1.interval = Document.ProcessMain.ObsFileList[index].SatetrackList.Interval;
            ctlSkyPloter1.data = Document.ProcessMain.ObsFileList[index].SatetrackList;
            ctlSkyPloter1.IstrackDrew = false;
            ctlSkyPloter1.Draw();
            ctlSNRPloter1.data = Document.ProcessMain.ObsFileList[index].SatetrackList;
            ctlSNRPloter1.IstrackDrew = false;
            ctlSNRPloter1.Draw();
        }

        /// <summary>
        /// 在观测数据视图中画出观测数据图
        /// </summary>
        private void ShowObsfileObsData()
        {
            // Shows the observation data plot of the selected file along with its time ruler and
            // its start and end labels. As elsewhere, the last selected file wins.
            if (Document.ProcessMain == null) return;
            int index = -1;
            for (int i = 0; i < Document.ProcessMain.ObsFileList.Count; i++)
            {
                if (Document.ProcessMain.ObsFileList[i].IsSelected)
                {
                    index = i;
                }
            }
            // With no file selected, the plot loses all its series and each of the four labels
            // shows "-".
            if (index == -1)
            {
                ctlDataPloter1.DeleteAllSlaves();
                lbDataStartTime.Text = "-";
                lbDataEndTime.Text = "-";
                lbDataStartDate.Text = "-";
                lbDataEndDate.Text = "-";
                return;
            }
            ctlDataPloter1.file = Document.ProcessMain.ObsFileList[index];
            ctlDataPloter1.ShowDat();
            //标尺显示
            ctlDataRuler1.StartTime = ctlDataPloter1.file.SatetrackList.StartTime.Clone();
            ctlDataRuler1.EndTime = ctlDataPloter1.file.SatetrackList.EndTime.Clone();
            ctlDataRuler1.Draw();
            // The times are passed through Document.GetLocalTime before display. The time of day
            // and the short date go into separate labels.
            lbDataStartTime.Text = Document.GetLocalTime(ctlDataPloter1.file.SatetrackList.StartTime.datetime).TimeOfDay.ToString();
            lbDataEndTime.Text = Document.GetLocalTime(ctlDataPloter1.file.SatetrackList.EndTime.datetime).TimeOfDay.ToString();
            lbDataStartDate.Text = Document.GetLocalTime(ctlDataPloter1.file.SatetrackList.StartTime.datetime).Date.ToShortDateString();
            lbDataEndDate.Text = Document.GetLocalTime(ctlDataPloter1.file.SatetrackList.EndTime.datetime).Date.ToShortDateString();
        }

        /// <summary>
        /// Fills the single point positioning tab for the selected file. This covers the average
        /// position and its standard deviations in both geodetic and XYZ form, a scatter plot of
        /// each epoch's position, a time series of clk values, and the quality check text.
        /// </summary>
        private void ShowSinglePosResult()
        {
            if (Document.ProcessMain == null) return;
            int index = -1;
            for (int i = 0; i < Document.ProcessMain.ObsFileList.Count; i++)
            {
                if (Document.ProcessMain.ObsFileList[i].IsSelected)
                {
                    index = i;
                }
            }
            // With no file selected, every text box is emptied and both plots are redrawn with
            // empty data, so nothing from the last file remains on screen.
            if (index == -1)
            {
                tbSingleB.Text = "";
                tbSingleL.Text = "";
                tbSingleH.Text = "";
                tbStdB.Text = "";
                tbStdL.Text = "";
                tbStdH.Text = "";
                tbSingleX.Text = "";
                tbSingleY.Text = "";
                tbSingleZ.Text = "";
                tbStdX.Text = "";
                tbStdY.Text = "";
                tbStdZ.Text = "";
                tbAvgPdop.Text = "";
                ctlStation1.datax = new List<double>();
                ctlStation1.datay = new List<double>();
                ctlStation1.Draw();
                ctlTimeSerialPloter1.t0 = new DateTime();
                ctlTimeSerialPloter1.t1 = new DateTime();
                ctlTimeSerialPloter1.maxvalue = 0;
                ctlTimeSerialPloter1.minvalue = 0;
                ctlTimeSerialPloter1.times = new List<DateTime>();
                ctlTimeSerialPloter1.data = new List<double>();
                ctlTimeSerialPloter1.Draw();


                tbQCContent.Text = "";
                return;
            }
            int Fre;

            // When GPSObsType entries 6 and 3 both equal 1, Fre is 3, and otherwise it is 2. Fre
            // decides whether the quality check table has two or three multipath columns.
            if ((Document.ProcessMain.ObsFileList[index].OFileHeader.GPSObsType[6] == 1) && (Document.ProcessMain.ObsFileList[index].OFileHeader.GPSObsType[3] == 1))
                Fre = 3;
            else
                Fre = 2;

            List<double> datax = new List<double>();
            List<double> datay = new List<double>();
            double xaver = 0;
            double yaver = 0;
            double zaver = 0;
            double baver = 0;
            double laver = 0;
            double haver = 0;
            EpochPosResult aver = new EpochPosResult();
            aver = Document.ProcessMain.ObsFileList[index].SinglePositionResult.AverageResult;
            baver = aver.b;
            laver = aver.l;
            haver = aver.h;
            // The latitude and longitude are formatted by Coord.Radian2DMS, so the average result
            // keeps b and l in radians.
            tbSingleB.Text = Coord.Radian2DMS(3, baver, true, true);
            tbSingleL.Text = Coord.Radian2DMS(3, laver, true, false);
            // Each length goes through Graphic.Unit.Convert with "m" as its first argument before
            // being formatted with four decimals.
            tbSingleH.Text = Graphic.Unit.Convert("m",haver).ToString("f4");
            tbStdB.Text = Graphic.Unit.Convert("m",aver.Stdx).ToString("f4");
            tbStdL.Text = Graphic.Unit.Convert("m",aver.Stdy).ToString("f4");
            tbStdH.Text = Graphic.Unit.Convert("m",aver.Stdh).ToString("f4");
            // The average position is converted to spatial XYZ once. The same sp is then used as
            // the reference for every epoch position in the loop below.
            SpatialPosition sp = new GeoPosition(baver, laver, haver).ConvertToSpatialPosition();
            xaver = sp.x;
            yaver = sp.y;
            zaver = sp.z;
            tbSingleX.Text = Graphic.Unit.Convert("m",xaver).ToString("f4");
            tbSingleY.Text = Graphic.Unit.Convert("m",yaver).ToString("f4");
            tbSingleZ.Text = Graphic.Unit.Convert("m",zaver).ToString("f4");
            tbStdX.Text = Graphic.Unit.Convert("m",aver.StdX).ToString("f4");
            tbStdY.Text = Graphic.Unit.Convert("m",aver.StdY).ToString("f4");
            tbStdZ.Text = Graphic.Unit.Convert("m",aver.StdZ).ToString("f4");
            tbAvgPdop.Text = aver.PDOP.ToString("f1");
            double b = 0;
            double l = 0;
            double h = 0;
            GeoPosition gp;
            PlanePosition pp;
            for (int i = 0; i < Document.ProcessMain.ObsFileList[index].SinglePositionResult.EpochPosResultList.Count; i++)
            {

                b = Document.ProcessMain.ObsFileList[index].SinglePositionResult.EpochPosResultList.Values[i].b;
                l = Document.ProcessMain.ObsFileList[index].SinglePositionResult.EpochPosResultList.Values[i].l;
                h = Document.ProcessMain.ObsFileList[index].SinglePositionResult.EpochPosResultList.Values[i].h;
                gp = new GeoPosition(b, l, h);
                // Each epoch's position is converted with ConvertToZxdp relative to the average
                // spatial position. Its n and e values fill the scatter plot's x and y lists.
                pp = gp.ConvertToZxdp(sp);
                datax.Add(pp.n);
                datay.Add(pp.e);
            }
            ctlStation1.datax = datax;
            ctlStation1.datay = datay;
            ctlStation1.sigma = 3;
            ctlStation1.Draw();

            List<double> xvalue = new List<double>();
            List<DateTime> xtime = new List<DateTime>();
            // A second pass pairs each epoch key's time with that epoch's clk value. The plot's
            // limits come from the smallest and largest of these values.
            for (int i = 0; i < Document.ProcessMain.ObsFileList[index].SinglePositionResult.EpochPosResultList.Count; i++)
            {
                xtime.Add(Document.ProcessMain.ObsFileList[index].SinglePositionResult.EpochPosResultList.Keys[i].datetime);
                xvalue.Add(Document.ProcessMain.ObsFileList[index].SinglePositionResult.EpochPosResultList.Values[i].clk);
            }

            ctlTimeSerialPloter1.t0 = Document.ProcessMain.ObsFileList[index].SinglePositionResult.StartTime.datetime;
            ctlTimeSerialPloter1.t1 = Document.ProcessMain.ObsFileList[index].SinglePositionResult.EndTime.datetime;
            ctlTimeSerialPloter1.maxvalue = Tool.FindMax(xvalue);
            ctlTimeSerialPloter1.minvalue = Tool.FindMin(xvalue);
            ctlTimeSerialPloter1.times = xtime;
            ctlTimeSerialPloter1.data = xvalue;
            ctlTimeSerialPloter1.Draw();
            ShowQualityCkResultUI(Document.ProcessMain.ObsFileList[index].QcResult, Fre);
        }

        /// <summary>
        /// 作用：显示质检的结果,在”单点定位“的Tab中显示
        /// 参数：SFileData
        /// </summary>
        /// <param name="sData"></param>
        private void ShowQualityCkResultUI(IonoMultipath.SFileData sData, int Fre)
        {
            // Builds the quality check text inside a delegate that BeginInvoke queues on the
            // form's UI thread, so the text box is updated after this method returns rather than
            // straight away.
            EventHandler showHandler = new EventHandler(delegate(object o, EventArgs args)
            {
                // With no quality check data, the text box keeps its current content.
                if (sData == null)
                    return;
                // An errCode of -7 shows only the message, without the summary table.
                if (sData.errCode == -7)
                {
                    tbQCContent.Text = sData.errMsg;
                    return;
                }
                //解析质检结果字符串
                string tmpStr = sData.errMsg + "\r\n";
                // When lang is 0, an extra localized header line is added above the English one.
                // The English header and the SUM row are always written.
                if(Document.lang==0)//中文版
                {
                    if (Fre == 2)
                    {
                        tmpStr += "           开始时间        结束时间        时长   间隔    总数   实测数   利用率   多路径      周跳比\r\n";
                    }
                    else
                    {
                        tmpStr += "           开始时间        结束时间        时长   间隔    总数     实测数   利用率          多路径           周跳比\r\n";
                    }
                }
                if (Fre == 2)
                {
                    tmpStr += "          first epoch     last epoch      hrs    dt     #expt    #have    %    mp1  mp2   o/slps\r\n";
                    // The "SUM" label is already three characters long, so PadLeft(3) leaves it
                    // unchanged.
                    tmpStr += "SUM".PadLeft(3)
                              + sData.startEpoch.datetime.ToString(" MM dd HH:mm").PadLeft(14)
                             + sData.endEpoch.datetime.ToString(" MM dd HH:mm").PadLeft(14)
                             + "   " + Math.Abs(((sData.endEpoch - sData.startEpoch) / 3600.0)).ToString("#0.00").PadLeft(5)
                             + ((double)sData.dt).ToString("###.##").PadLeft(5)
                             + "  " + sData.numOfPossObsAboveEM.ToString().PadLeft(9)
                             + sData.numOfCompleteObsAboveEM.ToString().PadLeft(9)
                             + sData.dataUseRatio.ToString("00").PadLeft(6)
                             + Math.Round((double)sData.meanRmsMp1, 2, MidpointRounding.AwayFromZero).ToString().PadLeft(7)
                             + Math.Round((double)sData.meanRmsMp2, 2, MidpointRounding.AwayFromZero).ToString().PadLeft(7)
                             + ((int)(sData.oSlipsRatio + 0.5)).ToString().PadLeft(9);
                }
                else
                {
                    // The three-frequency layout adds an mp3 column and widens the mp1 and mp2
                    // fields to eight characters so they line up with its own header.
                    tmpStr += "          first epoch     last epoch      hrs     dt     #expt    #have      %     mp1   mp2   mp3   o/slps\r\n";
                    tmpStr += "SUM".PadLeft(3)
                              + sData.startEpoch.datetime.ToString(" MM dd HH:mm").PadLeft(14)
                             + sData.endEpoch.datetime.ToString(" MM dd HH:mm").PadLeft(14)
                             + "   " + Math.Abs(((sData.endEpoch - sData.startEpoch) / 3600.0)).ToString("#0.00").PadLeft(5)
                             + ((double)sData.dt).ToString("###.##").PadLeft(5)
                             + "  " + sData.numOfPossObsAboveEM.ToString().PadLeft(9)
                             + sData.numOfCompleteObsAboveEM.ToString().PadLeft(9)
                             + sData.dataUseRatio.ToString("00").PadLeft(6) + " "
                             + Math.Round((double)sData.meanRmsMp1, 2, MidpointRounding.AwayFromZero).ToString().PadLeft(8)
                             + Math.Round((double)sData.meanRmsMp2, 2, MidpointRounding.AwayFromZero).ToString().PadLeft(8)
                             + Math.Round((double)sData.meanRmsMp3, 2, MidpointRounding.AwayFromZero).ToString().PadLeft(7)
                             + ((int)(sData.oSlipsRatio + 0.5)).ToString().PadLeft(9);
                }


                tbQCContent.Text = tmpStr;
            });
            BeginInvoke(showHandler);
        }

        /// <summary>
        /// 作用：在界面显示观测数据的文件信息
        /// </summary>
        private void ShowObsfileDataGridInfo()
        {
            // Selects the rows in the observation file grid whose column 0 matches the ObsBinName
            // of any selected file, and scrolls to the topmost of them.
            if (Document.ProcessMain == null)
                return;
            int index = -1;
            int minRow = Int32.MaxValue;
            for (int i = 0; i < Document.ProcessMain.ObsFileList.Count; i++)
            {
                if (Document.ProcessMain.ObsFileList[i].IsSelected)
                {
                    // The old grid selection is cleared only when the first selected file is
                    // found. If no file is selected, the grid keeps its previous selection.
                    if (index == -1)//开始时把原先标绿的站点全变成未选中
                    {
                        foreach (DataGridViewRow rowo in dataGridView1.Rows)
                        {
                            rowo.Selected = false;
                        }
                    }
                    index = i;
                    foreach (DataGridViewRow row in dataGridView1.Rows)
                    {
                        if ((string)row.Cells[0].Value == Document.ProcessMain.ObsFileList[index].ObsBinName)
                        {
                            row.Selected = true;
                            // minRow tracks the smallest matching row index so the view scrolls to
                            // the match nearest the top.
                            if (row.Index < minRow)
                            {
                                minRow = row.Index;
                            }
                            break;
                        }
                    }
                }
            }
            // The grid scrolls only if that row is not already displayed, so a visible selection
            // does not make the view jump.
            if ((minRow < Int32.MaxValue) && (!dataGridView1.Rows[minRow].Displayed))
            {
                dataGridView1.FirstDisplayedScrollingRowIndex = minRow;
            }
        }

        /// <summary>
        /// Selects the rows in the station grid whose column 1 holds the name of a selected
        /// station, using the same clearing and scrolling rules as the observation file grid.
        /// </summary>
        private void ShowStationDataGridInfo()
        {
            if (Document.ProcessMain == null)
                return;
            int index = -1;
            int minRow = Int32.MaxValue;
            for (int i = 0; i < Document.ProcessMain.StationList.Count; i++)
            {
                if (Document.ProcessMain.StationList[i].IsSelected)
                {
                    if (index == -1)//开始时把原先标绿的站点全变成未选中
                    {
                        foreach (DataGridViewRow rowo in dataGridViewStation.Rows)
                        {
                            rowo.Selected = false;
                        }
                    }
                    index = i;
                    foreach (DataGridViewRow row in dataGridViewStation.Rows)
                    {
                        if ((string)row.Cells[1].Value == Document.ProcessMain.StationList[index].StationName)
                        {
                            row.Selected = true;
                            if (row.Index < minRow)
                            {
                                minRow = row.Index;
                            }
                            break;
                        }
                    }
                }
            }
            if ((minRow < Int32.MaxValue) && (!dataGridViewStation.Rows[minRow].Displayed))
            {
                dataGridViewStation.FirstDisplayedScrollingRowIndex = minRow;
            }
        }

        /// <summary>
        /// Selects the rows in the control point grid whose column 0 matches the name of a selected
        /// point. There is no break here, so every row carrying that name is selected.
        /// </summary>
        private void ShowControlPointDataGridInfo()
        {
            if (Document.AjustMain == null)
                return;
            int index = -1;
            int minRow = Int32.MaxValue;
            for (int i = 0; i < Document.AjustMain.ControlPoints.Count; i++)
            {
                if (Document.AjustMain.ControlPoints[i].IsSelected)
                {
                    if (index == -1)//开始时把原先标绿的站点全变成未选中
                    {
                        foreach (DataGridViewRow rowo in dataGridViewControl.Rows)
                        {
                            rowo.Selected = false;
                        }
                    }
                    index = i;
                    foreach (DataGridViewRow row in dataGridViewControl.Rows)
                    {
                        if ((string)row.Cells[0].Value == Document.AjustMain.ControlPoints[index].PointName)
                        {
                            row.Selected = true;
                            if (row.Index < minRow)
                            {
                                minRow = row.Index;
                            }
                        }
                    }
                }
            }
            if ((minRow < Int32.MaxValue) && (!dataGridViewControl.Rows[minRow].Displayed))
            {
                dataGridViewControl.FirstDisplayedScrollingRowIndex = minRow;
            }
        }

        /// <summary>
        /// 作用：在界面显示基线文件信息
        /// </summary>
        private void ShowBaselineDataGridInfo()
        {
            if (Document.ProcessMain == null)
                return;
            int index = -1;
            int minRow = Int32.MaxValue;
            for (int i = 0; i < Document.ProcessMain.BaselineList.Count; i++)
            {
                if (Document.ProcessMain.BaselineList[i].IsSelected)
                {
                    if (index == -1)//开始时把原先标绿的站点全变成未选中
                    {
                        foreach (DataGridViewRow rowo in dataGridView3.Rows)
                        {
                            rowo.Selected = false;
                        }
                    }
                    index = i;
                    foreach (DataGridViewRow row in dataGridView3.Rows)
                    {

                        if ((string)row.Cells[1].Value == Document.ProcessMain.BaselineList[index].LineName)
                        {
                            row.Selected = true;
                            if (row.Index < minRow)
                            {
                                minRow = row.Index;
                            }
                            break;
                        }
                    }
                }
            }
            if ((minRow < Int32.MaxValue) && (!dataGridView3.Rows[minRow].Displayed))
            {
                dataGridView3.FirstDisplayedScrollingRowIndex = minRow;
            }
        }

        /// <summary>
        /// 作用：在基线残差图中显示基线残差
        /// </summary>
        private void ShowBaselineResidualInfo()
        {
            if (Document.ProcessMain == null) return;
            int index = -1;
            for (int i = 0; i < Document.ProcessMain.BaselineList.Count; i++)
            {
                if (Document.ProcessMain.BaselineList[i].IsSelected)
                    index = i;
            }
            if (index == -1) return;
            ShowBaselineResidual(index);
        }
    }
}

/*
 * Handles the events behind the workspace's map, project tree, observation-file grid and the
 * observation-file tools: zooming and picking stations or baselines on the map, showing context
 * menus, recomputing and applying single-point positions, running quality checks and writing their
 * reports. The views stay in step through shared state: the IsSelected flags on the entries of
 * ObsFileList, StationList and BaselineList. Tree nodes are found by list index, with stations
 * under Nodes[0].Nodes[0], baselines under Nodes[0].Nodes[1] and observation files under
 * Nodes[0].Nodes[5]. Node tags are strings of the form "kind,index". The quality check runs on a
 * worker thread and hands its progress and results back to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Graphic;
using GPSData;
using PostProcess;
using Position;


namespace MELROTOR
{
    public partial class frmWorkSpace : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// Fits the map view to the bounding box of all stations' local plane coordinates, with
        /// north as the first axis pair and east as the second. Without a loaded process it shows a
        /// fixed default window instead.
        /// </summary>
        private void btZoomall_Click(object sender, EventArgs e)
        {
            double MinN = 0;
            double MaxN = 0;
            double MinE = 0;
            double MaxE = 0;
            if (Document.ProcessMain == null)
            {
                mapViewer1.AutoAdjustView(-200, 200, -500, 500);
                return;
            }

            // Both the minimum and the maximum start at the first station, so the loop only ever
            // widens the box. With an empty station list all four bounds stay at zero and are
            // passed on that way.
            if (Document.ProcessMain.StationList.Count > 0)
            {
                MaxN = Document.ProcessMain.StationList[0].LocalPlanePosition.n;
                MinN = Document.ProcessMain.StationList[0].LocalPlanePosition.n;
                MaxE = Document.ProcessMain.StationList[0].LocalPlanePosition.e;
                MinE = Document.ProcessMain.StationList[0].LocalPlanePosition.e;
            }

            for (int i = 0; i < Document.ProcessMain.StationList.Count; i++)
            {
                if (Document.ProcessMain.StationList[i].LocalPlanePosition.n > MaxN)
                {
                    MaxN = Document.ProcessMain.StationList[i].LocalPlanePosition.n;
                }

                if (Document.ProcessMain.StationList[i].LocalPlanePosition.n < MinN)
                {
                    MinN = Document.ProcessMain.StationList[i].LocalPlanePosition.n;
                }

                if (Document.ProcessMain.StationList[i].LocalPlanePosition.e > MaxE)
                {
                    MaxE = Document.ProcessMain.StationList[i].LocalPlanePosition.e;
                }

                if (Document.ProcessMain.StationList[i].LocalPlanePosition.e < MinE)
                {
                    MinE = Document.ProcessMain.StationList[i].LocalPlanePosition.e;
                }
            }

            // A NaN can get in only through the first station, because comparisons with NaN are
            // false. For example, if the first station has n = NaN, then MaxN and MinN stay NaN
            // for the whole loop and the view is left as it is.
            if (!(double.IsNaN(MinN) || double.IsNaN(MaxN) || double.IsNaN(MinE) || double.IsNaN(MaxE)))
            {
                mapViewer1.AutoAdjustView(MinN, MaxN, MinE, MaxE);
            }
        }

        /// <summary>
        /// Converts the scrollbar position into a sky-plot time by counting whole intervals from
        /// the plot's start time. For example, Value 10 with an interval of 30 gives start + 300.
        /// The plot is redrawn only when it holds data.
        /// </summary>
        private void timesb_Scroll(object sender, ScrollEventArgs e)
        {
            if (ctlSkyPloter1.data != null && ctlSkyPloter1.data.datas.Count > 0)
            {
                GPSData.GPStime start = ctlSkyPloter1.startgpstime;
                double interval = ctlSkyPloter1.interval;
                GPSData.GPStime newgpstime = start + timesb.Value * interval;
                ctlSkyPloter1.currentgpstime = newgpstime;
                ctlSkyPloter1.Draw();
            }
        }

        private void tabPage5_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Draws a 1-based row number in each row-header cell: a header has ColumnIndex below zero,
        /// and row 0 shows "1". Data cells and the column headers keep their default painting.
        /// </summary>
        private void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            
            if (e.ColumnIndex < 0 && e.RowIndex >= 0)
            {
                //让系统先绘制DataGridView中的Cell（比如画边框，画背景）
                e.Paint(e.ClipBounds,DataGridViewPaintParts.All);
                System.Drawing.Rectangle rectangle = e.CellBounds;
                //让其都有一个空的间距
                rectangle.Inflate(-2, -2);
                //绘制文本
                TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), e.CellStyle.Font, rectangle, e.CellStyle.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                e.Handled = true;//防止系统随后再绘制


            }
        }

        /// <summary>
        /// Flips the grid flag and asks the map to redraw, so each click alternates between grid on
        /// and grid off.
        /// </summary>
        private void btIsDrawGrid_Click(object sender, EventArgs e)
        {
            mapViewer1.IsDrawGrid = !mapViewer1.IsDrawGrid;
            mapViewer1.BeginDraw();
        }

      
        /// <summary>
        /// Cycles the error-ellipse mode through the three values 0, 1 and 2. For example, from 2
        /// the increment gives 3, which is wrapped back to 0.
        /// </summary>
        private void btIsDrawErrorEllip_Click(object sender, EventArgs e)
        {
            IsDrawErrorEllipsoid++;
            if (IsDrawErrorEllipsoid >= 3)
            {
                IsDrawErrorEllipsoid = 0;
            }
            mapViewer1.BeginDraw();
        }

        /// <summary>
        /// Map clicks take effect only in selection mode. A left click toggles the selection of the
        /// stations, or failing those the baselines, near the cursor. A right click opens the
        /// context menu that matches what is currently selected.
        /// </summary>
        private void mapViewer1_MouseClick(object sender, MouseEventArgs e)
        {
            int iSta = 0;

            mapViewer1.Focus();
            switch (e.Button)
            {
                case MouseButtons.Right:
                    {
                        {
                            // The right button never changes the selection. Priority goes to any
                            // selected station, then to any selected baseline, and otherwise to
                            // the general map menu.
                            if (mapViewer1.toolMode == Graphic.MapViewer.ToolMode.Selection)//工具时选择状态时才有快捷菜单触发
                            {
                                if (Document.ProcessMain == null)
                                {
                                    break;
                                }

                                for (iSta = 0; iSta < Document.ProcessMain.StationList.Count; iSta++)
                                {
                                    if (Document.ProcessMain.StationList[iSta].IsSelected)
                                    {
                                        Point p1 = mapViewer1.PointToScreen(e.Location);
                                        contextMenu_Station.Show(p1.X, p1.Y);
                                        return;
                                    }
                                }

                                for (iSta = 0; iSta < Document.ProcessMain.BaselineList.Count; iSta++)
                                {
                                    if (Document.ProcessMain.BaselineList[iSta].IsSelected)
                                    {
                                        Point p1 = mapViewer1.PointToScreen(e.Location);
                                        contextMenuStrip_SingleBaseline.Show(p1.X, p1.Y);
                                        return;
                                    }
                                }



                                Point pp = mapViewer1.PointToScreen(e.Location);
                                contextMenuStrip_Map.Show(pp.X, pp.Y);
                            }
                            break;
                        }
                    }
                case MouseButtons.Left:
                    {
                        if (mapViewer1.toolMode == Graphic.MapViewer.ToolMode.Selection)
                        {
                            // The click position is read again from the current mouse position,
                            // converted into map client coordinates, and stored in the form's
                            // MouseClickMap fields.
                            Point p = this.mapViewer1.PointToClient(Control.MousePosition);
                            MouseClickMapX = p.X;
                            MouseClickMapY = p.Y;

                            Graphic.Convertor clonecon = (Convertor)(this.mapViewer1.Convertor.Clone());
                            double SelectRangeToScreen = 7;
                            // The 7-pixel pick radius is turned into grid units by dividing by the
                            // convertor's scale. For example, a scale of 2 gives a box reaching
                            // 3.5 grid units on each side of the click.
                            double SelectRangeToGrid = SelectRangeToScreen / clonecon.Scale;

                            double gridX = 0;
                            double gridY = 0;
                            clonecon.Screen2Grid(MouseClickMapX, MouseClickMapY, ref gridX, ref gridY);
                            // Only while Shift is up is the previous selection cleared, letting Shift extend it.
                            if ((Control.ModifierKeys & Keys.Shift) == 0)
                            {
                                ClearAllSelection();
                            }

                            // Holds the index of the last station in the pick box that ended up
                            // selected, or -1 when none did.
                            int  iShowProperty = -1;
                            if (Document.ProcessMain == null)
                            {
                                mapViewer1.BeginDraw();
                                return;
                            }

                            for (iSta = 0; iSta < Document.ProcessMain.StationList.Count; iSta++)
                            {
                                // Grid X is matched against the north coordinate and grid Y
                                // against east. The baseline test below uses the same pairing.
                                if (true == this.IsInView(Document.ProcessMain.StationList[iSta].LocalPlanePosition.n, Document.ProcessMain.StationList[iSta].LocalPlanePosition.e,
                                   gridX - SelectRangeToGrid, gridY - SelectRangeToGrid, gridX + SelectRangeToGrid, gridY + SelectRangeToGrid))
                                {
                                    // Each station inside the box flips its state, so clicking a
                                    // selected station deselects it. With overlapping stations,
                                    // all of them flip.
                                    Document.ProcessMain.StationList[iSta].IsSelected = !Document.ProcessMain.StationList[iSta].IsSelected;//可能有重合，允许多选
                                    if (Document.ProcessMain.StationList[iSta].IsSelected)
                                    {
                                        iShowProperty = iSta;//只有当前面有点击到点才会弹出属性关于点的界面
                                    }
                                }
                            }

                            // The tree follows the last newly selected station. The flag is
                            // lowered only while this node is selected by code and raised again
                            // right after.
                            if (iShowProperty > -1)
                            {
                                iSta = iShowProperty;
                                IsEnableTreeSelect = false;
                                this.treeView1.SelectedNode = treeView1.Nodes[0].Nodes[0].Nodes[iSta];
                                IsEnableTreeSelect = true;
                                treeView1.Nodes[0].Nodes[0].Nodes[iSta].EnsureVisible();
                            }
                            else
                            {
                                // Baselines are tested only when the click selected no station.
                                double p1X, p1Y, p2X, p2Y;
                                int iShowPropertyBaseline = -1;
                                for (iSta = 0; iSta < Document.ProcessMain.BaselineList.Count; ++iSta)
                                {
                                    // Each baseline's end points are copied into locals because
                                    // the clipping call takes them by reference. The station
                                    // positions themselves are therefore never passed in.
                                    p1X = Document.ProcessMain.BaselineList[iSta].RefObsfile.ObsStation.LocalPlanePosition.n;
                                    p1Y = Document.ProcessMain.BaselineList[iSta].RefObsfile.ObsStation.LocalPlanePosition.e;

                                    p2X = Document.ProcessMain.BaselineList[iSta].MovObsfile.ObsStation.LocalPlanePosition.n;
                                    p2Y = Document.ProcessMain.BaselineList[iSta].MovObsfile.ObsStation.LocalPlanePosition.e;


                                    // A return value of 1 counts as the segment between the two
                                    // stations crossing the pick box.
                                    if (Barsky.GetP1P2(ref p1X, ref p1Y, ref p2X, ref p2Y, gridX - SelectRangeToGrid, gridY - SelectRangeToGrid, gridX + SelectRangeToGrid, gridY + SelectRangeToGrid) == 1)
                                    {
                                        Document.ProcessMain.BaselineList[iSta].IsSelected = !Document.ProcessMain.BaselineList[iSta].IsSelected;


                                        if (Document.ProcessMain.BaselineList[iSta].IsSelected)
                                        {


                                            iShowPropertyBaseline = iSta;
                                        }
                                    }
                                }

                                // As with stations, the tree moves to the last baseline that
                                // became selected, here under the baseline branch.
                                if (iShowPropertyBaseline > -1)
                                {
                                    iSta = iShowPropertyBaseline;
                                    IsEnableTreeSelect = false;
                                    this.treeView1.SelectedNode = treeView1.Nodes[0].Nodes[1].Nodes[iSta];
                                    IsEnableTreeSelect = true;
                                    treeView1.Nodes[0].Nodes[1].Nodes[iSta].EnsureVisible();
                                }
                            }
                            mapViewer1.BeginDraw();
                        }
                        break; 
                    }

                case MouseButtons.Middle://??借用一下，确实不知道Middle的作用
                    {
                        break;
                    }
                case MouseButtons.None:
                    {
                        break;
                    }
                default:
                    {
                        return;
                    }
            }
        }
        #region Treeview
        
        /// <summary>
        /// Acts only when the double click falls inside the node's label bounds. The node's tag
        /// string is then handed to UpdateByTreeDoubleClick.
        /// </summary>
        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Bounds.Contains(e.Location))
            {

                this.treeView1.SelectedNode = e.Node;
                if (e.Node.Tag != null)
                {
                    string s = e.Node.Tag.ToString();

                    UpdateByTreeDoubleClick(s);
                }
            }
        }
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {

        }
        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {

        }
        /// <summary>
        /// On a right button release over a node's label, selects that node and picks a context
        /// menu from the node's tag. The tag holds a kind and an index separated by commas, such as
        /// "ofile,3".
        /// </summary>
        private void treeView1_MouseUp(object sender, MouseEventArgs e)
        {

            TreeView t = sender as TreeView;
            Point p = t.PointToClient(Cursor.Position);
            TreeViewHitTestInfo info = t.HitTest(p.X, p.Y);
            TreeNode node = info.Node;
            if (node != null)
            {
                if (MouseButtons.Right == e.Button)
                {
                    if (node.Bounds.Contains(p))
                    {
                        this.treeView1.SelectedNode = node;
                        if (node.Tag != null)
                        {
                            string s = node.Tag.ToString();
                            // Contains is case-sensitive, so a tag like "RepeatBaseline" does not
                            // match here. This branch also does not return, so a matching tag goes
                            // on through the checks below.
                            if (s.Contains("baseline"))
                            {
                                int nBaselineIndex = int.Parse(s.Split(',')[1]);
                                if (nBaselineIndex >= 0)
                                {
                                    contextMenuStrip_SingleBaseline.Show(t, p);
                                }
                            }
                            if (s.Contains("RepeatBaseline"))
                            {
                                if (s.Split(',').Length >= 2)
                                {
                                    contextMenuStrip_SingleBaseline.Show(t, p);
                                    return;
                                }
                            }
                            if (s.Contains("AsynLoopBline")||s.Contains("SynLoopBline"))
                            {
                                contextMenuStrip_SingleBaseline.Show(t, p);
                                return;
                            }

                            // Loop tags only open the baseline menu when they carry at least three
                            // comma-separated parts.
                            if (s.Contains("AsynchLoop") && s.Split(',').Length >= 3 ||
                                s.Contains("SynchLoop") && s.Split(',').Length >= 3)
                            {
                                contextMenuStrip_SingleBaseline.Show(t, p);
                                return;
                            }

                            // For files and stations, every existing selection is cleared and only
                            // the clicked entry is marked. Menu actions, which work on the
                            // selected entries, then apply to that one alone.
                            if (s.Contains("ofile"))
                            {
                                int nObsfileIndex = int.Parse(s.Split(',')[1]);
                                if (nObsfileIndex >= 0)
                                {
                                    ClearAllSelection();
                                    Document.ProcessMain.ObsFileList[nObsfileIndex].IsSelected = true;
                                    contextMenuStrip_Obsfile.Show(t, p);
                                }
                            }
                            else if (s.Contains("station"))
                            {
                                int nStationIndex = int.Parse(s.Split(',')[1]);
                                if (nStationIndex >= 0)
                                {
                                    ClearAllSelection();
                                    Document.ProcessMain.StationList[nStationIndex].IsSelected = true;
                                    contextMenu_Station.Show(t, p);
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion
        #region Datagridview1 同步事件
        /// <summary>
        /// Reuses the row-enter logic to mark the file and move the tree to it, then shows the
        /// shared file property window.
        /// </summary>
        private void dataGridView1_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                dataGridView1_RowEnter(this, new DataGridViewCellEventArgs(e.ColumnIndex, e.RowIndex));
                frmFileProperty.Instance.Refresh();
                frmFileProperty.Instance.Show();
            }
        }
        /// <summary>
        /// Finds the first observation file whose ObsBinName equals the name in the row's first
        /// cell and marks it selected. Other selections are left as they are. If the file is found
        /// and a node exists at that index, the tree node at the same index under the file branch
        /// is selected.
        /// </summary>
        private void dataGridView1_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            int nClickRow = e.RowIndex;

            if (Document.ProcessMain == null)
            {
                return;
            }

            if (nClickRow >= 0)
            {
                string obfilename = (string)(dataGridView1.Rows[nClickRow].Cells[0].Value);

                int n = -1;
                for (int i = 0; i < Document.ProcessMain.ObsFileList.Count; i++)
                {

                    if (Document.ProcessMain.ObsFileList[i].ObsBinName.Equals(obfilename))
                    {
                        Document.ProcessMain.ObsFileList[i].IsSelected = true;
                        n = i;
                        break;
                    }
                }

                if (n >= 0)
                {
                    // Returns when the file branch has no node at that index, so the tree is left
                    // unchanged for that file.
                    if (treeView1.Nodes[0].Nodes[5].Nodes.Count <= n)
                    {
                        return;
                    }
                    IsEnableTreeSelect = false;
                    this.treeView1.SelectedNode = treeView1.Nodes[0].Nodes[5].Nodes[n];
                    IsEnableTreeSelect = true;
                }
            }
        }
        /// <summary>
        /// Rebuilds the file selection from every selected grid row. Each row is matched to a file
        /// by the name in its first cell. The property window's Idx ends up pointing at the last
        /// file matched.
        /// </summary>
        private void dataGridView1_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0 && dataGridView1.SelectedRows.Count > 0)
            {
                ClearAllSelection();
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    if (dataGridView1.Rows[i].Selected)
                    {
                        for (int j = 0; j < Document.ProcessMain.ObsFileList.Count; j++)
                        {
                            if (Document.ProcessMain.ObsFileList[j].ObsBinName == dataGridView1.Rows[i].Cells[0].Value)
                            {

                                Document.ProcessMain.ObsFileList[j].IsSelected = true;
                                frmFileProperty.Instance.Idx = j;


                                break;
                            }
                        }
                    }
                }
                // The property window is refreshed only when it is already open. It is not opened
                // from here.
                if (frmFileProperty.Instance.Visible)
                {
                    frmFileProperty.Instance.Refresh();
                }


                if (e.Button == MouseButtons.Right)
                {
                    Point p = dataGridView1.PointToClient(Cursor.Position);
                    contextMenuStrip_Obsfile.Show(dataGridView1, p);
                }
            }
        }

        #endregion

        private void cMenuObsfileSetting_Click(object sender, EventArgs e)
        {
            frmFileProperty.Instance.Refresh();
            frmFileProperty.Instance.Show();
        }


        /// <summary>
        /// After confirmation, deletes every selected observation file by name. The loop runs from
        /// the end so that removing an entry cannot shift the indices still to be visited. The
        /// views are then rebuilt and the tab-change handler is run for the current tab.
        /// </summary>
        private void cMenuObsfileDelete_Click(object sender, EventArgs e)
        {
            DialogResult d = MessageBox.Show(MELROTOR.Properties.Resources.strDeleteConfirm, MELROTOR.Properties.Resources.strNotice, MessageBoxButtons.YesNo);
            if (DialogResult.Yes != d)
            {
                return;
            }


            for (int k = Document.ProcessMain.ObsFileList.Count - 1; k >= 0; --k)
            {
                if (Document.ProcessMain.ObsFileList[k].IsSelected)
                {
                    Document.ProcessMain.DeleteObsFile(Document.ProcessMain.ObsFileList[k].ObsBinName);
                }
            }
            UPdateAll();
            tabControl1_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Works on the first selected file only. AfterSelect is called directly because setting
        /// SelectedNode to the node that is already selected raises no event.
        /// </summary>
        private void tMenuShowSinglePosResult_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < Document.ProcessMain.ObsFileList.Count; i++)
            {
                if (Document.ProcessMain.ObsFileList[i].IsSelected)
                {
                    this.treeView1.SelectedNode = treeView1.Nodes[0].Nodes[5].Nodes[i];
                    treeView1_AfterSelect(this, new TreeViewEventArgs(treeView1.SelectedNode));
                    tabControl1.SelectedTab = tabPage2;
                    return;
                }
            }
        }
        /// <summary>
        /// Opens the first selected file in WordPad. The path is wrapped in quotes so that spaces
        /// survive as one argument. A failed launch is ignored.
        /// </summary>
        private void tMenuOpenFile_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < Document.ProcessMain.ObsFileList.Count; i++)
            {
                if (Document.ProcessMain.ObsFileList[i].IsSelected)
                {
                    try
                    {
                        System.Diagnostics.Process p = Process.Start("wordpad.exe", "\"" + Document.ProcessMain.ObsFileList[i].FileFullPath + "\"");//打开观测数据文件！！！
                    }
                    catch (Exception)
                    {
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Same pattern as the result view above, but it switches to the observation plot tab.
        /// </summary>
        private void tMenuObsPlot_Click(object sender, EventArgs e)//查看观测数据底图
        {
            for (int i = 0; i < Document.ProcessMain.ObsFileList.Count; i++)
            {
                if (Document.ProcessMain.ObsFileList[i].IsSelected)
                {
                    this.treeView1.SelectedNode = treeView1.Nodes[0].Nodes[5].Nodes[i];
                    treeView1_AfterSelect(this, new TreeViewEventArgs(treeView1.SelectedNode));
                    tabControl1.SelectedTab = tabPage12;

                    return;
                }
            }
        }
        /// <summary>
        /// Recomputes single-point positions for every selected file with one set of settings. The
        /// settings dialog appears once, filled from the first selected file's previous interval
        /// and systems. Cancelling it returns before any file is computed.
        /// </summary>
        private void tMenuSinglePos_Click(object sender, EventArgs e)
        {


            bool b = true;
            int n = -1;
            double interval = 60;
            int[] s = new int[6];
            for (int i = 0; i < Document.ProcessMain.ObsFileList.Count; i++)
            {
                if (Document.ProcessMain.ObsFileList[i].IsSelected)
                {
                    if (b)
                    {
                        frmSinglePosSetting fsp = new frmSinglePosSetting();

                        fsp.Gap = Document.ProcessMain.ObsFileList[i].SinglePositionResult.Internal;
                        fsp.UsedSystem = Document.ProcessMain.ObsFileList[i].SinglePositionResult.UsedSystem;
                        if (fsp.ShowDialog() == DialogResult.OK)
                        {
                            s = fsp.UsedSystem;
                            interval = fsp.Gap;
                        }
                        else
                        {
                            return;
                        }
                        b = false;
                    }
                    // A failed computation posts a warning. The file's tree and station entries
                    // are still refreshed below.
                    if (!Document.ProcessMain.ObsFileList[i].GetSinglePosResult(s, interval))
                    {
                        Document.ProcessMain.PostProinfoMsg(new ProcessInfoEventArgs(Document.ProcessMain.ObsFileList[i].ObsBinName + " " + MELROTOR.Properties.Resources.strFailedtoCalculatePostion, ProInfoType.WARNING, ProInfoSourceType.SINGLE_POSITION, Document.ProcessMain.ObsFileList[i].ObsBinName));
                    }
                    else
                    {
                        // Only when every component of the header's approximate position is below
                        // 1E-20 is it replaced. The new value is the averaged latitude, longitude
                        // and height converted to Cartesian coordinates.
                        if (Document.ProcessMain.ObsFileList[i].OFileHeader.ApproxPos.x < 1E-20 &&
                            Document.ProcessMain.ObsFileList[i].OFileHeader.ApproxPos.y < 1E-20 &&
                            Document.ProcessMain.ObsFileList[i].OFileHeader.ApproxPos.z < 1E-20)
                        {
                            SpatialPosition sp = new GeoPosition(Document.ProcessMain.ObsFileList[i].SinglePositionResult.AverageResult.b, Document.ProcessMain.ObsFileList[i].SinglePositionResult.AverageResult.l, Document.ProcessMain.ObsFileList[i].SinglePositionResult.AverageResult.h).ConvertToSpatialPosition();

                            Document.ProcessMain.ObsFileList[i].OFileHeader.ApproxPos = sp.Clone();

                            // The station's WGS position is tested before UpdateOneStationPosition
                            // is called, so the test reflects the station as it was.
                            bool IsCreatePosIdx = false;
                            if (Document.ProcessMain.ObsFileList[i].ObsStation.WGSSpatialPosition.x < 1E-20 &&
                                Document.ProcessMain.ObsFileList[i].ObsStation.WGSSpatialPosition.y < 1E-20 &&
                                Document.ProcessMain.ObsFileList[i].ObsStation.WGSSpatialPosition.z < 1E-20)
                            {
                                IsCreatePosIdx = true;
                            }

                            int PosIdx = Document.ProcessMain.ObsFileList[i].ObsStation.UpdateOneStationPosition(StationPosSourceType.OBSCONSTRUCT, Document.ProcessMain.ObsFileList[i].ObsFileName, Document.ProcessMain.ObsFileList[i].OFileHeader.ApproxPos);

                            // Only a station that had no WGS position takes the returned index as
                            // its active position. Its status is set to -1 and its local plane
                            // coordinates are recomputed from the geodetic position.
                            if (IsCreatePosIdx)
                            {
                                Document.ProcessMain.ObsFileList[i].ObsStation.PosIndex = PosIdx;
                                Document.ProcessMain.ObsFileList[i].ObsStation.Status = -1;
                                Document.ProcessMain.ObsFileList[i].ObsStation.LocalPlanePosition = Document.ProcessMain.ToPlane(Document.ProcessMain.ObsFileList[i].ObsStation.WGSGeoPosition);
                            }
                        }



                    }

                    UPdateOneObsFile(Document.ProcessMain.ObsFileList[i].ObsBinName, Document.ProcessMain.ObsFileList[i]);
                    UPdataOneStation(Document.ProcessMain.ObsFileList[i].ObsStationName, Document.ProcessMain.ObsFileList[i].ObsStation);
                    n = i;
                }
            }

            // The tree and results tab move to the last file that was processed.
            if (n >= 0)
            {
                this.treeView1.SelectedNode = treeView1.Nodes[0].Nodes[5].Nodes[n];
                treeView1_AfterSelect(this, new TreeViewEventArgs(treeView1.SelectedNode));
                tabControl1.SelectedTab = tabPage2;
            }
        }

        private void tMenuReQcCheck_Click(object sender, EventArgs e)
        {
            btReQualityCk_Click(sender, e);
        }

        /// <summary>
        /// Any exception thrown during the single-point recomputation is reported with a message
        /// box instead of going further.
        /// </summary>
        private void btRecomputeSinglePos_Click(object sender, EventArgs e)
        {
            try
            {
                tMenuSinglePos_Click(this, new EventArgs());
            }
            catch (Exception)
            {
                MessageBox.Show(MELROTOR.Properties.Resources.strQCProcess);
            }
        }

        /// <summary>
        /// Applies the selected file's averaged single-point result as its header position and as
        /// its station's active position. The file is taken from the tree node's "ofile,index" tag.
        /// Unlike the recomputation above, this overwrites the position whether or not one already
        /// existed.
        /// </summary>
        private void btApplySiglePos_Click(object sender, EventArgs e)
        {
            if (Document.ProcessMain == null)
            {
                return;
            }

            string s = treeView1.SelectedNode.Tag.ToString();
            if (!s.Contains("ofile"))
            {
                return;
            }

            int nObsfileIndex = int.Parse(s.Split(',')[1]);
            // A negative index falls back to the first file. With no files at all, nothing
            // happens.
            if (nObsfileIndex < 0)
            {
                if (Document.ProcessMain.ObsFileList.Count > 0)
                {
                    nObsfileIndex = 0;
                }
                else
                {
                    return;
                }
            }

            var obsFile = Document.ProcessMain.ObsFileList[nObsfileIndex];
            SpatialPosition sp = new GeoPosition(obsFile.SinglePositionResult.AverageResult.b, obsFile.SinglePositionResult.AverageResult.l, obsFile.SinglePositionResult.AverageResult.h).ConvertToSpatialPosition();
            obsFile.OFileHeader.ApproxPos = sp.Clone();

            int PosIdx = obsFile.ObsStation.UpdateOneStationPosition(StationPosSourceType.OBSCONSTRUCT, obsFile.ObsFileName, obsFile.OFileHeader.ApproxPos);
            obsFile.ObsStation.PosIndex = PosIdx;
            obsFile.ObsStation.Status = -1;
            obsFile.ObsStation.LocalPlanePosition = Document.ProcessMain.ToPlane(obsFile.ObsStation.WGSGeoPosition);

            UPdateOneObsFile(obsFile.ObsBinName, obsFile);
            UPdataOneStation(obsFile.ObsStationName, obsFile.ObsStation);
        }

        /// <summary>
        /// Writes the selected file's single-point report as a .log file and opens it with the
        /// system's default program. Errors are ignored.
        /// </summary>
        private void btOutput_Click(object sender, EventArgs e)
        {
            if (Document.ProcessMain == null)
            {
                return;
            }

            string s = treeView1.SelectedNode.Tag.ToString();
            if (!s.Contains("ofile"))
            {
                return;
            }

            int nObsfileIndex = int.Parse(s.Split(',')[1]);
            if (nObsfileIndex < 0)
            {
                if (Document.ProcessMain.ObsFileList.Count > 0)
                {
                    nObsfileIndex = 0;
                }
                else
                {
                    return;
                }
            }

            try
            {
                var obsFile = Document.ProcessMain.ObsFileList[nObsfileIndex];
                // The log path is built by string joining, so the report directory needs its
                // trailing separator. For example, "rep/" with "site1.20o" gives "rep/site1.log".
                string logpath = Document.ProcessMain.ProInfo.ReportDirect + Path.GetFileNameWithoutExtension(obsFile.ObsBinName) + ".log";
                SPPReportBuilder.OutputLogFile(logpath, obsFile.ObsBinName, obsFile.SinglePositionResult);
                if (File.Exists(logpath))
                {
                    System.Diagnostics.Process.Start(logpath);// 打开文件
                }
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// Starts the quality check for the selected files on a worker thread, then blocks the form
        /// with a modal progress dialog. If no file is selected, only a warning is shown.
        /// </summary>
        private void btReQualityCk_Click(object sender, EventArgs e)
        {
            bool bSelected = false;
            System.Collections.Generic.List<int> selectedIndex = new List<int>();
            for (int i = 0; i < Document.ProcessMain.ObsFileList.Count; i++)
            {
                if (Document.ProcessMain.ObsFileList[i].IsSelected)
                {
                    bSelected = true;
                    break;
                }
            }
            if (!bSelected)
            {
                MessageBox.Show(MELROTOR.Properties.Resources.strBRANOVOWarn);
                return;
            }
            // The worker gets the document's UI and formatting cultures, so its dialogs and
            // messages match the main thread.
            Thread mythread = new Thread(new ParameterizedThreadStart(QckThread));
            mythread.CurrentUICulture = System.Globalization.CultureInfo.CreateSpecificCulture(Document.GetUILanguageString());
            mythread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(Document.GetThreadLanguageString());
            mythread.Start(new object());

            // Removing the handler before adding it keeps exactly one subscription, however many
            // times this is clicked. Because QckThread sleeps 200 ms first, this subscription and
            // the dialog come before its first messages.
            IonoMultipath.BRANOVOCore.BranovoProcess -= new IonoMultipath.DelegateClassHandle(RovQcStepMsg);
            IonoMultipath.BRANOVOCore.BranovoProcess += new IonoMultipath.DelegateClassHandle(RovQcStepMsg);

            frmImportFiles f = new frmImportFiles();
            f.Text = MELROTOR.Properties.Resources.strProcessing;
            f.ShowDialog();
        }

        /// <summary>
        /// Runs on the worker thread. It collects the selected file indices and asks once for
        /// quality-check settings, filled from the first file's last result. It then checks each
        /// file in turn, posting a step message before each one.
        /// </summary>
        private void QckThread(object obj)
        {
            Thread.Sleep(200);
            // Set before the loop, which checks it before each file. Clearing it elsewhere stops
            // the run after the file in progress.
            Document.ProcessMain.KeepDataProcess = true;

            try
            {
                int i = 0;

                System.Collections.Generic.List<int> selectedIndex = new List<int>();
                for (i = 0; i < Document.ProcessMain.ObsFileList.Count; i++)
                {

                    if (Document.ProcessMain.ObsFileList[i].IsSelected)
                    {
                        selectedIndex.Add(i);
                    }


                }

                bool flag = true;

                short[] UsedSystem = new short[3];
                double elemask = 0;
                float interval = 0;
                float useRatiolimit = 0;
                float mp1limit = 0;
                float mp2limit = 0;

                int slipevery1000obs = 0;
                int LastObsIndex = -1;
                for (int idx = 0; idx < selectedIndex.Count; idx++)
                {
                    if (!Document.ProcessMain.KeepDataProcess)
                    {
                        break;
                    }
                    i = selectedIndex[idx];
                    // Outer progress uses level 0. With three files the messages read 0/3, 1/3 and
                    // 2/3, and then 3/3 after the loop.
                    Document.ProcessMain.PostStepMsg(new ProStepEventArgs(0, idx, selectedIndex.Count, Document.ProcessMain.ObsFileList[i].ObsFileName));


                    if (flag)
                    {
                        flag = false;
                        frmQulityCkSetting fqcs = new frmQulityCkSetting();

                        IonoMultipath.SFileData SQcResult = Document.ProcessMain.ObsFileList[i].QcResult;

                        fqcs.elemask = SQcResult.degElevationMask;
                        fqcs.interval = SQcResult.dt;
                        fqcs.UsedSystem = SQcResult.systemMark;
                        fqcs.useRatiolimit = SQcResult.dataComThreshold;
                        fqcs.mp1limit = SQcResult.mp1limit;
                        fqcs.mp2limit = SQcResult.mp2limit;
                        fqcs.slipevery1000obs = SQcResult.maxslip1000obs;
                        // Cancelling ends the loop before any file is checked. LastObsIndex then
                        // stays -1, so the tree is not moved.
                        if (fqcs.ShowDialog() != DialogResult.OK)
                        {
                            break;
                        }

                        UsedSystem = fqcs.UsedSystem;
                        elemask = fqcs.elemask;
                        interval = fqcs.interval;
                        useRatiolimit = fqcs.useRatiolimit;
                        mp1limit = fqcs.mp1limit;
                        mp2limit = fqcs.mp2limit;
                        slipevery1000obs = fqcs.slipevery1000obs;
                    }


                    Document.ProcessMain.ObsFileList[i].BeginQulityCheck(
                       UsedSystem,
                       elemask,
                       useRatiolimit,
                        mp1limit,
                        mp2limit,
                       slipevery1000obs,
                       interval);
                    LastObsIndex = i;
                }

                Document.ProcessMain.PostStepMsg(new ProStepEventArgs(0, selectedIndex.Count, selectedIndex.Count, ""));
                // Tree and tab changes are queued to the UI thread with BeginInvoke because this
                // method runs on the worker. The tree moves to the last file checked.
                if (LastObsIndex >= 0)
                {
                    EventHandler d = (object t, EventArgs ex) =>
                    {
                        treeView1.SelectedNode = treeView1.Nodes[0].Nodes[5].Nodes[LastObsIndex];
                        treeView1_AfterSelect(this, new TreeViewEventArgs(treeView1.SelectedNode));
                        tabControl1.SelectedTab = tabPage2;

                    };
                    BeginInvoke(d);
                }
            }
            catch (Exception ex)
            {
                // Any failure shows its text in the quality-check box, again through the UI
                // thread.
                EventHandler d = (object t, EventArgs args) =>
                {
                    tbQCContent.Text = MELROTOR.Properties.Resources.strSolveFailed + "  " + ex.ToString();
                };
                BeginInvoke(d);

            }



        }

        /// <summary>
        /// Passes progress from the quality-check core on as level-1 step messages, one level below
        /// the per-file steps posted by QckThread.
        /// </summary>
        private void RovQcStepMsg(object sender, IonoMultipath.CustomEventArgs e)
        {
            Document.ProcessMain.PostStepMsg(new ProStepEventArgs(1, e.currentStep, e.totalStep, e.info));
        }
        /// <summary>
        /// Writes the HTML quality report for the first selected file into a BRANOVO folder under
        /// the report directory, creating the folder when needed, and opens the report. Errors are
        /// ignored.
        /// </summary>
        private void btQualityReport_Click(object sender, EventArgs e)
        {
            try
            {
                int idx = -1;
                int i;
                for (i = 0; i < Document.ProcessMain.ObsFileList.Count; i++)
                {
                    if (Document.ProcessMain.ObsFileList[i].IsSelected)
                    {
                        idx = i;
                        break;
                    }
                }
                if (idx == -1)
                {
                    return;
                }
                string reportpath = Path.Combine(Document.ProcessMain.ProInfo.ReportDirect, "BRANOVO");
                if (!Directory.Exists(reportpath))
                {
                    Directory.CreateDirectory(reportpath);
                }
                string fullpath = Path.Combine(reportpath, Path.GetFileNameWithoutExtension(Document.ProcessMain.ObsFileList[idx].ObsBinName) + ".html");

                System.Collections.Generic.List<IonoMultipath.SFileData> sfiles = new List<IonoMultipath.SFileData>();
                sfiles.Add(Document.ProcessMain.ObsFileList[idx].QcResult);
                IonoMultipath.BRANOVOCore.WriteTriHtmlReport(fullpath, sfiles);

                System.Diagnostics.Process.Start(fullpath);// 打开文件
            }
            catch (Exception)
            {
                ;
            }

        }

        /// <summary>
        /// Writes the first selected file's quality summary to the BRANOVO folder and opens it. The
        /// extension is the two-digit year of the file's start time followed by S. Year % 100 with
        /// the format "00" keeps the leading zero, so a year ending in 07 gives ".07S".
        /// </summary>
        private void btQckSfileReport_Click(object sender, EventArgs e)
        {
            try
            {
                int idx = -1;
                int i;
                for (i = 0; i < Document.ProcessMain.ObsFileList.Count; i++)
                {
                    if (Document.ProcessMain.ObsFileList[i].IsSelected)
                    {
                        idx = i;
                        break;
                    }
                }
                if (idx == -1)
                {
                    return;
                }
                string reportpath = Path.Combine(Document.ProcessMain.ProInfo.ReportDirect, "BRANOVO");
                if (!Directory.Exists(reportpath))
                {
                    Directory.CreateDirectory(reportpath);
                }
                string fullpath = Path.Combine(reportpath, Path.GetFileNameWithoutExtension(Document.ProcessMain.ObsFileList[idx].ObsBinName) + "."+(Document.ProcessMain.ObsFileList[idx].OFileHeader.startTime.datetime.Year % 100).ToString("00") + "S");

                IonoMultipath.BRANOVOCore.WriteSFile(fullpath, Document.ProcessMain.ObsFileList[idx].QcResult);
                     

                System.Diagnostics.Process.Start(fullpath);// 打开文件
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// Opens the BRANOVO report folder in Explorer, creating it first if it is missing. The
        /// path is quoted so that spaces survive.
        /// </summary>
        private void btQkReportDic_Click(object sender, EventArgs e)
        {
            string path = Path.Combine(Document.ProcessMain.ProInfo.ReportDirect, "BRANOVO");
            try
            {

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                System.Diagnostics.Process.Start("Explorer.exe", "\"" + path + "\"");// 打开文件夹
            }
            catch (Exception)
            {
                ;
            }
        }


        /// <summary>
        /// Reads the first selected file's satellite data before moving the tree and switching to
        /// the sky plot tab.
        /// </summary>
        private void toolStripMenuSkyPlot_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < Document.ProcessMain.ObsFileList.Count; i++)
            {
                if (Document.ProcessMain.ObsFileList[i].IsSelected)
                {

                    Document.ProcessMain.ObsFileList[i].iReadSateArray();
                    this.treeView1.SelectedNode = treeView1.Nodes[0].Nodes[5].Nodes[i];
                    treeView1_AfterSelect(this, new TreeViewEventArgs(treeView1.SelectedNode));
                    tabControl1.SelectedTab = tabPage3;



                    return;
                }
            }
        }

        /// <summary>
        /// Same as the menu handler above, except that satellite data is not read again first.
        /// </summary>
        private void tMenuSkyPlot_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < Document.ProcessMain.ObsFileList.Count; i++)
            {
                if (Document.ProcessMain.ObsFileList[i].IsSelected)
                {
                    this.treeView1.SelectedNode = treeView1.Nodes[0].Nodes[5].Nodes[i];
                    treeView1_AfterSelect(this, new TreeViewEventArgs(treeView1.SelectedNode));
                    tabControl1.SelectedTab = tabPage3;



                    return;
                }
            }
        }

        /// <summary>
        /// GetDirectoryName drops the last path segment. A Folder value ending in a separator
        /// therefore opens that folder itself, and otherwise its parent. Nothing happens when that
        /// directory does not exist.
        /// </summary>
        private void ToolStripMenuItem_OpenRinexFolder_Click(object sender, EventArgs e)
        {
            if (Document.ProcessMain != null)
            {
                string path = Path.GetDirectoryName(Code.RinexBuilder.Folder);
                if (Directory.Exists(path))
                {
                    System.Diagnostics.Process.Start("Explorer.exe", "\"" + path + "\"");// 打开文件夹
                }
            }

        }
    }
}

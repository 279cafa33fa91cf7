/*
 * Keeps the workspace window's project tree and its data grids in step with the loaded project,
 * and supplies the colours and error sizes used when drawing it. InitMenuTree builds a root node
 * with seven category children at fixed positions, then calls the UPdate methods, which clear and
 * refill a category by indexing those positions, so the tree must exist before UPdateAll or any
 * single refresh runs. The station, control point, observation file and baseline refreshes each
 * clear their grid, then call a per-item method that finds a row by the item's old name or appends
 * one, so the same per-item method also serves single-item edits. Grid work reaches the UI thread
 * through Invoke. GetErrMeter averages error-ellipse semi-major axes from GetErrEllipsoidPara over
 * baseline or adjustment results.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace MELROTOR
{
    public partial class frmWorkSpace : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// Returns twice the mean semi-major axis of error ellipses, taken from solved static
        /// baselines when type is 0 and from network adjustment points for any other type. Example
        /// for type 0: two lines with semi-major axes 0.003 and 0.005 average 0.004, giving 0.008.
        /// </summary>
        public double GetErrMeter(int type)
        {
            // This default is returned unchanged only when there is no project; otherwise each
            // branch replaces it.
            double rErr = 0.004;
            if (Document.ProcessMain == null)
                return rErr;         
            double sumErr = 0;
            int num = 0;
            if (type == 0)
            {                
                // Only static lines that have been solved and have a last result contribute;
                // dynamic lines and unsolved ones are skipped.
                for (int i = 0; i < Document.ProcessMain.BaselineList.Count; i++)
                {
                    if (!(Document.ProcessMain.BaselineList[i] is PostProcess.StaticLine))
                        continue;
                    PostProcess.StaticLine sl = Document.ProcessMain.BaselineList[i] as PostProcess.StaticLine;
                    if (sl == null || !sl.SolveResultManage.IsHaveSolved)
                        continue;
                    double x = 0.0;
                    double y = 0.0;
                    double angle = 0.0;
                    // A solved line can still lack a last result, and such a line adds nothing to
                    // the sum or the count.
                    var resultLast = sl.SolveResultManage.GetLastResult();
                    if (resultLast == null)
                        continue;
                    // Only the semi-major axis x is summed; the minor axis and angle are not used
                    // here.
                    GetErrEllipsoidPara(resultLast.DxyH, ref x, ref y, ref angle);
                    sumErr += x;
                    num++;
                }                
                if (num > 0)
                {
                    // The mean is floored at 0.001 before doubling, so the result is at least
                    // 0.002; a mean of 0.0005 gives 0.002.
                    rErr = (2  * Math.Max(sumErr / num, 0.001));
                }
                else {
                    rErr = 0.002;
                }
            }
            else {
                
                // Each later non-null result overrides the earlier one, so the priority is 2D,
                // then local constrained, then WGS84 constrained, then free.
                NetAdjust.AdjustBaseResult adjustResult = null;
                if (Document.AjustMain != null) {
                    if (Document.AjustMain.AdjustResultMa.AdjustResultFree != null)
                        adjustResult = Document.AjustMain.AdjustResultMa.AdjustResultFree;
                    if (Document.AjustMain.AdjustResultMa.AdjustResult84Cont != null)
                        adjustResult = Document.AjustMain.AdjustResultMa.AdjustResult84Cont;
                    if (Document.AjustMain.AdjustResultMa.AdjustResultLocalCont != null)
                        adjustResult = Document.AjustMain.AdjustResultMa.AdjustResultLocalCont;
                    if (Document.AjustMain.AdjustResultMa.AdjustResult2D != null) {
                        adjustResult = Document.AjustMain.AdjustResultMa.AdjustResult2D;
                    }
                }
                for (int j = 0; j < Document.ProcessMain.StationList.Count; j++) {
                    Position.SpatialPosition spatFirst = Document.ProcessMain.StationList[j].WGSSpatialPosition;
                    // A station with any zero WGS coordinate is treated as having no position and
                    // skipped.
                    if (spatFirst.x == 0 || spatFirst.y == 0 || spatFirst.z == 0)
                        continue;

                    if (adjustResult == null)
                        continue;
                    // Every used point whose name matches the station counts, so a name listed
                    // twice is averaged in twice.
                    for (int i = 0; i < adjustResult.UsedPoints.Count; i++) {
                        if (adjustResult.UsedPoints[i].PName !=
                            Document.ProcessMain.StationList[j].StationName) 
                            continue;
                        x1 = x;
                        y1 = y;
                        double lx = 0.0;
                        double ly = 0.0;
                        double angle = 0.0;
                        GetErrEllipsoidPara(adjustResult.UsedPoints[i].Dxyh, ref lx, ref ly, ref angle);
                        sumErr += lx;
                        num++;
                    }
                }
                if (num > 0)
                {
                    // Same rule as the baseline branch with a tenfold smaller floor: a mean below
                    // 0.0001 yields 0.0002, and no matches at all also give 0.0002.
                    rErr = (2 * Math.Max(sumErr / num, 0.0001));
                }
                else
                {
                    rErr = 0.0002;
                }
            }
            return rErr;
        }

        /// <summary>
        /// Eigen-decomposes the upper-left 2x2 block of D read as a covariance: a1 and b1 are its
        /// larger and smaller eigenvalues, E and F their square roots (semi-major and semi-minor
        /// axes), and angle the arctangent of the major eigenvector's slope. Example: Q41=3, Q42=3,
        /// Q12=1 gives m=2, a1=4, b1=2, k=1, so E=2, F≈1.414 and angle=π/4.
        /// </summary>
        public void GetErrEllipsoidPara(Algorithm.Matrix D,ref double E,ref double F,ref double angle)
        {
            double Q41 = D[0, 0];
            double Q42 = D[1, 1];
            double Q12 = D[0, 1];
            double m = Math.Sqrt((Q41 - Q42) * (Q41 - Q42) + 4 * Q12 * Q12);
            double a1 = ((Q41 + Q42) + m) / 2.0;
            double b1 = ((Q41 + Q42) - m) / 2.0;
            // When Q12 is 0 the division gives an infinite k, so angle is ±π/2, or NaN when a1
            // equals Q41.
            double k = (a1 - Q41) / Q12;
            E = Math.Sqrt(a1);
            F = Math.Sqrt(b1);
            angle = Math.Atan(k);

        }

        /// <summary>
        /// Maps a status code to a fill brush: 1 red, 2 and 5 dark orange, 0 gray, and -1 as well
        /// as every unlisted code dark green.
        /// </summary>
        public System.Drawing.Brush GetColorByStatus(sbyte Status)
        {
            if (Status == -1)
            {
                return System.Drawing.Brushes.DarkGreen;
            }
            else if (Status == 0)
            {
                return System.Drawing.Brushes.Gray;
            }
            else if (Status == 1)
            {
                return System.Drawing.Brushes.Red;
            }
            else if (Status == 2)
            {
                    return System.Drawing.Brushes.DarkOrange;
            }
            else if(Status == 5)
            {
                    return System.Drawing.Brushes.DarkOrange;
            }
            else
            {
                return System.Drawing.Brushes.DarkGreen;
            }
        }

        /// <summary>
        /// Static lines: forbidden gray, unsolved light gray, solved and both correct and eligible
        /// black, any other solved state red. Dynamic lines: gray when forbidden or unsolved, dark
        /// blue once solved. Any other line type is dark blue.
        /// </summary>
        public System.Drawing.Color GetBaseLineColor(PostProcess.BaseLine line){
            if (line is PostProcess.StaticLine)
            {
                PostProcess.StaticLine staLine = line as PostProcess.StaticLine;
                if (staLine.isForbidden) { 
                    return System.Drawing.Color.Gray;
                }
                if (!staLine.SolveResultManage.IsHaveSolved)
                {
                    return System.Drawing.Color.LightGray;
                }
                else
                {
                    if (staLine.SolveResultManage.IsSolveCorrect == true)
                    {
                        if (staLine.SolveResultManage.IsEligible)
                            return System.Drawing.Color.Black;
                        else
                            return System.Drawing.Color.Red;
                    }
                    else
                    {
                        return System.Drawing.Color.Red;
                    }
                }
            }
            else if (line is PostProcess.DynamicLine)
            {
                PostProcess.DynamicLine dymLine = line as PostProcess.DynamicLine;
                if (dymLine.isForbidden) {
                    return System.Drawing.Color.Gray;
                }
                if (!dymLine.SolveResultManage.IsHaveSolved)
                {
                    return System.Drawing.Color.Gray;
                }
                else
                {
                    return System.Drawing.Color.DarkBlue;
                }
            }
            else { 
                return System.Drawing.Color.DarkBlue;
            }

        }
        

        /// <summary>
        /// Bounds are inclusive, so a point lying on an edge counts as in view; if a minimum
        /// exceeds its maximum no point is in view.
        /// </summary>
        public bool IsInView(double px, double py, double minx, double miny, double maxx, double maxy)
        {
            if (px > maxx || px < minx || py < miny || py > maxy)
                return false;
            return true;
        }

        /// <summary>
        /// Rebuilds the tree from scratch. The seven categories are added in a fixed order because
        /// the refresh methods reach them by index: 0 stations, 1 baselines, 2 repeat baselines, 3
        /// synchronous loops, 4 asynchronous loops, 5 observation files, 6 ephemeris files. Each
        /// category must be added before the refresh that fills it.
        /// </summary>
        public void InitMenuTree()
        {
            ctlMap1_DoubleClick(new object(), new EventArgs());
            treeView1.Nodes.Clear();
            treeView1.Nodes.Add(MELROTOR.Properties.Resources.strAllNet);
            // Tags hold "kind,index"; category nodes use -1 as the index, item nodes their
            // position in the matching project list.
            treeView1.Nodes[0].Tag = "All";
            treeView1.Nodes[0].ImageIndex = 0;
            treeView1.Nodes[0].SelectedImageIndex = 0;
            treeView1.Nodes[0].Nodes.Add(MELROTOR.Properties.Resources.strPoints);
            treeView1.Nodes[0].Nodes[0].Tag = "station,-1";
            treeView1.Nodes[0].Nodes[0].ImageIndex = 1;
            treeView1.Nodes[0].Nodes[0].SelectedImageIndex = 1;
            UPdateStation();
            treeView1.Nodes[0].Nodes.Add(MELROTOR.Properties.Resources.strBaselines);
            treeView1.Nodes[0].Nodes[1].Tag = "baseline,-1";
            treeView1.Nodes[0].Nodes[1].ImageIndex = 3;
            treeView1.Nodes[0].Nodes[1].SelectedImageIndex = 3;
            UPdateBaseline();
            treeView1.Nodes[0].Nodes.Add(MELROTOR.Properties.Resources.strRepeatBaseline);
            treeView1.Nodes[0].Nodes[2].Tag = "RepeatBaseline,-1";
            treeView1.Nodes[0].Nodes[2].ImageIndex = 5;
            treeView1.Nodes[0].Nodes[2].SelectedImageIndex = 5;
            UPdateRepeatBaseline();
            treeView1.Nodes[0].Nodes.Add(MELROTOR.Properties.Resources.strSyncLoop);
            treeView1.Nodes[0].Nodes[3].Tag = "SynchLoop,-1";
            treeView1.Nodes[0].Nodes[3].ImageIndex = 6;
            treeView1.Nodes[0].Nodes[3].SelectedImageIndex = 6;
            UPdateSynchLoop();
            treeView1.Nodes[0].Nodes.Add(MELROTOR.Properties.Resources.strAsyncLoop);
            treeView1.Nodes[0].Nodes[4].Tag = "AsynchLoop,-1";
            treeView1.Nodes[0].Nodes[4].ImageIndex = 7;
            treeView1.Nodes[0].Nodes[4].SelectedImageIndex = 7;
            UPdateAsynchLoop();
            treeView1.Nodes[0].Nodes.Add(MELROTOR.Properties.Resources.strObservationFiles);
            treeView1.Nodes[0].Nodes[5].Tag = "ofile,-1";
            treeView1.Nodes[0].Nodes[5].ImageIndex = 8;
            treeView1.Nodes[0].Nodes[5].SelectedImageIndex = 8;
            UPdateObsFile();
            treeView1.Nodes[0].Nodes.Add(MELROTOR.Properties.Resources.strEphemerisFiles);
            treeView1.Nodes[0].Nodes[6].Tag = "ephemeris,-1";
            treeView1.Nodes[0].Nodes[6].ImageIndex = 8;
            treeView1.Nodes[0].Nodes[6].SelectedImageIndex = 8;
            UPdateEphemerisFiles();
            // InitMenuTree adds no control point category, and the control point refresh fills
            // only its grid.
            UPdateControlPoint();
            UPdateRawFile(); 
            treeView1.Nodes[0].Expand();
            // Selecting the root last leaves a valid selection after all the clears above.
            treeView1.SelectedNode = treeView1.Nodes[0];
        }

        /// <summary>
        /// Refreshes every list in place without rebuilding categories, so it relies on
        /// InitMenuTree having built them first.
        /// </summary>
        public void UPdateAll()
        {
            UPdateStation();
            UPdateBaseline();
            UPdateRepeatBaseline();
            UPdateSynchLoop();
            UPdateAsynchLoop();
            UPdateObsFile();
            UPdateEphemerisFiles(); 
            UPdateControlPoint();
            UPdateRawFile();
            ctlMap1_DoubleClick(new object(), new EventArgs());
        }

        /// <summary>
        /// Only starts a redraw of the map viewer; no grid or tree node is touched.
        /// </summary>
        public void UpdatePlot()
        {
            mapViewer1.BeginDraw();
        }

        public void UPdateObsFile()
        {
            // The grid is emptied, so each lookup by name in UPdateOneObsFile adds a fresh
            // row; with no project (after Close) it stays empty.
            dataGridView1.Rows.Clear();
            if (Document.ProcessMain != null)
            {
                // .NET's Clear raises no AfterSelect; Mono's raises one for each node it selects in
                // turn as it removes the selected one, with indexes the list may no longer hold.
                treeView1.AfterSelect -= treeView1_AfterSelect;
                treeView1.Nodes[0].Nodes[5].Nodes.Clear();
                treeView1.AfterSelect += treeView1_AfterSelect;
                // Each node's tag holds its index in ObsFileList, so the tree has to be refreshed
                // whenever that list changes order or length.
                for (int i = 0; i < Document.ProcessMain.ObsFileList.Count; i++)
                {
                    treeView1.Nodes[0].Nodes[5].Nodes.Add(Document.ProcessMain.ObsFileList[i].ObsBinName);
                    treeView1.Nodes[0].Nodes[5].Nodes[i].Tag = "ofile" + "," + i;
                    treeView1.Nodes[0].Nodes[5].Nodes[i].ImageIndex = 9;
                    treeView1.Nodes[0].Nodes[5].Nodes[i].SelectedImageIndex = 9;
                }
                // Fresh, empty combo cells make UPdateOneObsFile fill their items and place them
                // in the row, since it does both only for a cell with no items.
                for (int i = 0; i < Document.ProcessMain.ObsFileList.Count; i++)
                {
                    Document.ProcessMain.ObsFileList[i].dgcbAnt = new DataGridViewComboBoxCell();
                    Document.ProcessMain.ObsFileList[i].dgcbHgt = new DataGridViewComboBoxCell();
                    UPdateOneObsFile(Document.ProcessMain.ObsFileList[i].ObsBinName, Document.ProcessMain.ObsFileList[i]);
                }
            }
        }

        /// <summary>
        /// Writes one observation file into the grid on the UI thread through Invoke, which waits
        /// until the delegate finishes. The row is found by ObsBinName in column 0, so passing a
        /// file's previous name renames its row; if none matches, a row is appended.
        /// </summary>
        public void UPdateOneObsFile(string ObsBinName, PostProcess.ObsFile obsFile)
        {
            EventHandler UPdateObsFileHandel = new EventHandler((object sender, EventArgs e) =>
            {
                int CurRow = -1;
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    if ((string)dataGridView1.Rows[i].Cells[0].Value == ObsBinName)
                    {
                        CurRow = i;
                        break;
                    }
                }
                if (CurRow == -1)
                {
                    // Adds one empty row; its index is then the last one, Count - 1.
                    dataGridView1.Rows.Add(1);
                    CurRow = dataGridView1.Rows.Count - 1;
                }
                dataGridView1.Rows[CurRow].Cells[0].Value = obsFile.ObsBinName;
                dataGridView1.Rows[CurRow].Cells[1].Value = obsFile.OFileHeader.MarkerName;
                if (obsFile.IsDynamic)
                {
                    dataGridView1.Rows[CurRow].Cells[2].Value = MELROTOR.Properties.Resources.strDynamic;

                }
                else
                {
                    dataGridView1.Rows[CurRow].Cells[2].Value = MELROTOR.Properties.Resources.strStatic;
                }
                // Start and end are shown in local time, while the duration is taken from the raw
                // times, so the local conversion never changes it.
                DateTime localDateTimeS = Document.GetLocalTime(obsFile.OFileHeader.startTime.datetime);
                DateTime localDateTimeE = Document.GetLocalTime(obsFile.OFileHeader.endTime.datetime);
                dataGridView1.Rows[CurRow].Cells[3].Value = localDateTimeS.ToString("MM/dd/yyyy HH:mm:ss");
                dataGridView1.Rows[CurRow].Cells[4].Value = localDateTimeE.ToString("MM/dd/yyyy HH:mm:ss");
                dataGridView1.Rows[CurRow].Cells[5].Value = (obsFile.OFileHeader.endTime.datetime - obsFile.OFileHeader.startTime.datetime);
                dataGridView1.Rows[CurRow].Cells[6].Value = obsFile.OFileHeader.EpochNum;
                dataGridView1.Rows[CurRow].Cells[7].Value = obsFile.OFileHeader.Internal;
                double B = 0.0, L = 0.0, H = 0.0;
                // The constants are the WGS84 semi-major axis and inverse flattening, turning the
                // header's approximate Cartesian position into latitude B and longitude L in
                // radians.
                QUADATIA.CoordLib.Coord.XtoB(6378137, 298.257223563, obsFile.OFileHeader.ApproxPos.x, obsFile.OFileHeader.ApproxPos.y, obsFile.OFileHeader.ApproxPos.z, ref B, ref L, ref H);
                dataGridView1.Rows[CurRow].Cells[8].Value = QUADATIA.CoordLib.Coord.Radian2DMS(3, B,true,true);
                dataGridView1.Rows[CurRow].Cells[9].Value = QUADATIA.CoordLib.Coord.Radian2DMS(3, L,true,false);
                // Items are built only for an empty cell, so a cell kept between calls keeps its
                // list. Order: the header's antenna type, then "NONE", then each calibrated type
                // equal to neither.
                if (obsFile.dgcbAnt.Items.Count == 0)
                {
                    obsFile.dgcbAnt.Items.Clear();
                    obsFile.dgcbAnt.Items.Add(obsFile.OFileHeader.ant.TYPE);
                    obsFile.dgcbAnt.Items.Add("NONE");
                    for (int i = 0; i < AntennaAndReceiver.Antenna.Antcal.Count; i++)
                    {
                        if (AntennaAndReceiver.Antenna.Antcal[i].m_AntType != obsFile.OFileHeader.ant.TYPE && AntennaAndReceiver.Antenna.Antcal[i].m_AntType != "NONE")
                            obsFile.dgcbAnt.Items.Add(AntennaAndReceiver.Antenna.Antcal[i].m_AntType);
                    }
                    dataGridView1.Rows[CurRow].Cells[10] = obsFile.dgcbAnt;
                }
                // Set on every call, so the header's antenna type is restored even when the list
                // was built earlier.
                dataGridView1.Rows[CurRow].Cells[10].Value = obsFile.OFileHeader.ant.TYPE;
                dataGridView1.Rows[CurRow].Cells[11].Value = (obsFile.OFileHeader.rover.ReceiverType);
                if (obsFile.dgcbHgt.Items.Count == 0)
                {
                    obsFile.dgcbHgt.Items.Clear();
                    // GLONASS observation files offer only height types 3 and 4; every other type
                    // offers all five.
                    if (obsFile.OFileHeader.ObsType == GPSData.ObsFileType.RNEX_GLONASS)
                    {
                        obsFile.dgcbHgt.Items.Add(MELROTOR.Properties.Resources.strHightType3);
                        obsFile.dgcbHgt.Items.Add(MELROTOR.Properties.Resources.strHightType4);
                    }
                    else
                    {
                        obsFile.dgcbHgt.Items.Add(MELROTOR.Properties.Resources.strHightType0);
                        obsFile.dgcbHgt.Items.Add(MELROTOR.Properties.Resources.strHightType1);
                        obsFile.dgcbHgt.Items.Add(MELROTOR.Properties.Resources.strHightType2);
                        obsFile.dgcbHgt.Items.Add(MELROTOR.Properties.Resources.strHightType3);
                        obsFile.dgcbHgt.Items.Add(MELROTOR.Properties.Resources.strHightType4);
                    }
                    dataGridView1.Rows[CurRow].Cells[12] = obsFile.dgcbHgt;
                }
                // An AntHType outside 0 to 4 leaves column 12 holding whatever value it already
                // had.
                if (obsFile.OFileHeader.AntHType == 0) { dataGridView1.Rows[CurRow].Cells[12].Value = MELROTOR.Properties.Resources.strHightType0; }
                if (obsFile.OFileHeader.AntHType == 1) { dataGridView1.Rows[CurRow].Cells[12].Value = MELROTOR.Properties.Resources.strHightType1; }
                if (obsFile.OFileHeader.AntHType == 2) { dataGridView1.Rows[CurRow].Cells[12].Value = MELROTOR.Properties.Resources.strHightType2; }
                if (obsFile.OFileHeader.AntHType == 3) { dataGridView1.Rows[CurRow].Cells[12].Value = MELROTOR.Properties.Resources.strHightType3; }
                if (obsFile.OFileHeader.AntHType == 4) { dataGridView1.Rows[CurRow].Cells[12].Value = MELROTOR.Properties.Resources.strHightType4; }
                // Heights are stored in metres, converted to the display unit and rounded to 4
                // decimals, as in the other grids.
                dataGridView1.Rows[CurRow].Cells[13].Value = Math.Round(Graphic.Unit.Convert("m", obsFile.OFileHeader.AntiHeight), 4);
                dataGridView1.Rows[CurRow].Cells[14].Value = Math.Round(Graphic.Unit.Convert("m", obsFile.OFileHeader.trueAntiHeight), 4);
            });
            this.Invoke(UPdateObsFileHandel);
        }
        
        /// <summary>
        /// Maps a height type code 0 to 4 to its display name, and any other code to the error
        /// string.
        /// </summary>
        private string GetHTypeString(int i)
        {
            switch (i)
            {
                case 0:
                    return MELROTOR.Properties.Resources.strVerticalHeight;
                case 1:
                    return MELROTOR.Properties.Resources.strSlantHeight;
                case 2:
                    return MELROTOR.Properties.Resources.strReceiverBottomHeight;
                case 3:
                    return MELROTOR.Properties.Resources.strAnttenaBottomHeight;
                case 4:
                    return MELROTOR.Properties.Resources.strPhaseCenterHeight;
                default:
                    return MELROTOR.Properties.Resources.strError;
            }
        }

        /// <summary>
        /// The whole refresh runs on the UI thread, so the Invoke inside UPdataOneStation is made
        /// from that thread and runs its delegate at once.
        /// </summary>
        public void UPdateStation()
        {
            EventHandler Handle = new EventHandler((object sender, EventArgs e) =>
            {
                // The grid is emptied first, so every station gets a new row through
                // UPdataOneStation; with no project (after Close) it stays empty.
                dataGridViewStation.Rows.Clear();
                if (Document.ProcessMain != null)
                {
                    treeView1.AfterSelect -= treeView1_AfterSelect;
                    treeView1.Nodes[0].Nodes[0].Nodes.Clear();
                    treeView1.AfterSelect += treeView1_AfterSelect;
                    for (int i = 0; i < Document.ProcessMain.StationList.Count; i++)
                    {
                        treeView1.Nodes[0].Nodes[0].Nodes.Add(Document.ProcessMain.StationList[i].StationName);
                        // The tag index is the station's position in StationList.
                        treeView1.Nodes[0].Nodes[0].Nodes[i].Tag = "station" + "," + i;
                        treeView1.Nodes[0].Nodes[0].Nodes[i].ImageIndex = 2;
                        treeView1.Nodes[0].Nodes[0].Nodes[i].SelectedImageIndex = 2;
                    }
                    for (int i = 0; i < Document.ProcessMain.StationList.Count; i++)
                    {
                        UPdataOneStation(Document.ProcessMain.StationList[i].StationName, Document.ProcessMain.StationList[i]);
                    }
                }
            });
            this.Invoke(Handle);
        }

        /// <summary>
        /// Updates one station row, found by the old name in column 1 (column 0 holds the icon) or
        /// appended. Every call marks the project unsaved, including each call made by a full
        /// refresh.
        /// </summary>
        public void UPdataOneStation(string oldStationName, PostProcess.Station station)
        {
            EventHandler UPdateOneStaHandel = new EventHandler((object sender, EventArgs e) =>
            {
                Document.ProcessMain.IsProjectSaved = false;
                int CurRow = -1;
                for (int i = 0; i < dataGridViewStation.Rows.Count; i++)
                {
                    if ((string)dataGridViewStation.Rows[i].Cells[1].Value == oldStationName)
                    {
                        CurRow = i;
                        break;
                    }
                }
                if (CurRow == -1)
                {
                    dataGridViewStation.Rows.Add(1);
                    CurRow = dataGridViewStation.Rows.Count - 1;
                }
                dataGridViewStation.Rows[CurRow].Cells[1].Value = station.StationName;
                int i1 = 0;
                // Linear search of control points by name; the loop index reaches the count only
                // when no name matched, which clears the flag. Document.AjustMain is read without
                // a null check, so it must be set.
                for (i1 = 0; i1 < Document.AjustMain.ControlPoints.Count; i1++)
                {
                    if (station.StationName == Document.AjustMain.ControlPoints[i1].PointName)
                    {
                        station.IsHaveControlPoint = true;
                        break;
                    }
                }
                if (i1 == Document.AjustMain.ControlPoints.Count)
                {
                    station.IsHaveControlPoint = false;
                }
                if (station.IsHaveControlPoint)
                {
                    dataGridViewStation.Rows[CurRow].Cells[0].Value = MELROTOR.Properties.Resources.fixedpoint;
                }
                else
                {
                    // A 1x1 bitmap keeps the image column filled for a station that is not a
                    // control point.
                    dataGridViewStation.Rows[CurRow].Cells[0].Value = new System.Drawing.Bitmap(1, 1);
                }
                // Columns 2 to 4 hold WGS Cartesian X, Y and Z, columns 5 to 7 local north, east
                // and up, each converted from metres and rounded to 4 decimals.
                dataGridViewStation.Rows[CurRow].Cells[2].Value = Math.Round(Graphic.Unit.Convert("m", station.WGSSpatialPosition.x), 4);
                dataGridViewStation.Rows[CurRow].Cells[3].Value = Math.Round(Graphic.Unit.Convert("m", station.WGSSpatialPosition.y), 4);
                dataGridViewStation.Rows[CurRow].Cells[4].Value = Math.Round(Graphic.Unit.Convert("m", station.WGSSpatialPosition.z), 4);
                dataGridViewStation.Rows[CurRow].Cells[5].Value = Math.Round(Graphic.Unit.Convert("m", station.LocalPlanePosition.n), 4);
                dataGridViewStation.Rows[CurRow].Cells[6].Value = Math.Round(Graphic.Unit.Convert("m", station.LocalPlanePosition.e), 4);
                dataGridViewStation.Rows[CurRow].Cells[7].Value = Math.Round(Graphic.Unit.Convert("m", station.LocalPlanePosition.u), 4);
            });
            this.Invoke(UPdateOneStaHandel);
        }

        public void UPdateControlPoint()
        {
            EventHandler Handle = new EventHandler((object sender, EventArgs e) =>
            {
                // With no adjustment object the grid is left empty.
                dataGridViewControl.Rows.Clear();
                if (Document.AjustMain != null)
                {
                    for (int i = 0; i < Document.AjustMain.ControlPoints.Count; i++)
                    {
                        UPdateOneControlPoint(Document.AjustMain.ControlPoints[i].PointName, Document.AjustMain.ControlPoints[i]);
                    }
                }
            });
            this.Invoke(Handle);
        }

        /// <summary>
        /// The row is matched by the old name in column 0, so renaming works by passing the
        /// previous name; otherwise a row is appended.
        /// </summary>
        public void UPdateOneControlPoint(string oldCPName, NetAdjust.ControlPoint CPoint)
        {
            EventHandler UPdateOneCPHandel = new EventHandler((object sender, EventArgs e) =>
            {
                int CurRow = -1;
                for (int i = 0; i < dataGridViewControl.Rows.Count; i++)
                {
                    if ((string)dataGridViewControl.Rows[i].Cells[0].Value == oldCPName)
                    {
                        CurRow = i;
                        break;
                    }
                }
                if (CurRow == -1)
                {
                    dataGridViewControl.Rows.Add(1);
                    CurRow = dataGridViewControl.Rows.Count - 1;
                }
                dataGridViewControl.Rows[CurRow].Cells[0].Value = CPoint.PointName;
                // ux, uy and uz fill columns 1 to 3 and ClampPos columns 4 to 6, converted from
                // metres and rounded to 4 decimals.
                dataGridViewControl.Rows[CurRow].Cells[1].Value = Math.Round(Graphic.Unit.Convert("m", CPoint.ux), 4);
                dataGridViewControl.Rows[CurRow].Cells[2].Value = Math.Round(Graphic.Unit.Convert("m", CPoint.uy), 4);
                dataGridViewControl.Rows[CurRow].Cells[3].Value = Math.Round(Graphic.Unit.Convert("m", CPoint.uz), 4);
                dataGridViewControl.Rows[CurRow].Cells[4].Value = Math.Round(Graphic.Unit.Convert("m", CPoint.ClampPos.x), 4);
                dataGridViewControl.Rows[CurRow].Cells[5].Value = Math.Round(Graphic.Unit.Convert("m", CPoint.ClampPos.y), 4);
                dataGridViewControl.Rows[CurRow].Cells[6].Value = Math.Round(Graphic.Unit.Convert("m", CPoint.ClampPos.z), 4);
                // The first matching case wins: 2D and 3D together, 2D, 3D, then plane with
                // elevation, plane, elevation, else not a control. A point flagged both 3D and
                // plane shows only the 3D label.
                dataGridViewControl.Rows[CurRow].Cells[7].Value =
                    (CPoint.IsTwoDimControl && CPoint.IsThreeDimControl) ? Properties.Resources.strTwoThreeDimControl :
                    (CPoint.IsTwoDimControl ? Properties.Resources.strTwoDimControl :
                    (CPoint.IsThreeDimControl ? Properties.Resources.strThreeDimControl :
                    (CPoint.IsPlaneControl && CPoint.IsElevationControl ? Properties.Resources.strPlaneElevationControl :
                    (CPoint.IsPlaneControl ? Properties.Resources.strPlaneControl :
                    (CPoint.IsElevationControl ? Properties.Resources.strElevationControl : Properties.Resources.strNotControl)))));
            });
            this.Invoke(UPdateOneCPHandel);
        }

        /// <summary>
        /// Rebuilds the baseline category (index 1) and grid, marks the project unsaved, and tags
        /// each node with its position in BaselineList.
        /// </summary>
        public void UPdateBaseline()
        {
            EventHandler Handle = new EventHandler((object sender, EventArgs e) =>
            {
                dataGridView3.Rows.Clear();
                if (Document.ProcessMain != null)
                {
                    Document.ProcessMain.IsProjectSaved = false;
                    treeView1.AfterSelect -= treeView1_AfterSelect;
                    treeView1.Nodes[0].Nodes[1].Nodes.Clear();
                    treeView1.AfterSelect += treeView1_AfterSelect;
                    for (int i = 0; i < Document.ProcessMain.BaselineList.Count; i++)
                    {
                        treeView1.Nodes[0].Nodes[1].Nodes.Add(Document.ProcessMain.BaselineList[i].LineName);
                        treeView1.Nodes[0].Nodes[1].Nodes[i].Tag = "baseline" + "," + i;
                        treeView1.Nodes[0].Nodes[1].Nodes[i].ImageIndex = 4;
                        treeView1.Nodes[0].Nodes[1].Nodes[i].SelectedImageIndex = 4;
                    }
                    // Rows are filled only after every node exists, following the same two-pass
                    // order as the station and observation file refreshes.
                    for (int i = 0; i < Document.ProcessMain.BaselineList.Count; i++)
                    {
                        UPdateOneBaseline(Document.ProcessMain.BaselineList[i].LineName, Document.ProcessMain.BaselineList[i]);
                    }
                }
            });
            this.Invoke(Handle);
        }
    }
}

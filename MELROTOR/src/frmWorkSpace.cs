/*
 * Lays out a docked workspace form around a map viewer and paints the processing project onto that
 * viewer. On load it gives its buttons, text boxes and plotter controls fixed pixel sizes and
 * positions. It then hands the viewer the project's datum and temporary parameters, hooks Draw to
 * the viewer's paint event and the box-selection handler to its selection event, and removes tab
 * pages according to whether a processing project exists and whether its raw file name is empty.
 * On every paint, Draw recomputes the visible grid extent into the shared minx/maxx/miny/maxy
 * fields and then paints baselines, dynamic solution points, selected baselines and finally
 * stations, so each later layer sits on top of the earlier ones. The selection handler flags
 * stations and baselines that fall inside a dragged box and then calls the viewer's BeginDraw.
 * Local plane north is used as the grid x value and east as the grid y value everywhere in this
 * code.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Graphic;
using Position;
using NetAdjust;
using System.Collections.Generic;
using System.Drawing.Drawing2D;


namespace MELROTOR
{
    public partial class frmWorkSpace : DockContent
    {
        /// <summary>
        /// Creates the form on the first read and keeps it in s_Instance, so every later read
        /// returns that same object rather than a new form.
        /// </summary>
        public static frmWorkSpace Instance
        {
            get
            {
                if (s_Instance == null)
                    s_Instance = new frmWorkSpace();
                return s_Instance;
            }
        }

        public frmWorkSpace()
        {
            this.InitializeComponent();
            // This is wired in the constructor, before Load runs, so the TabPages.Remove calls in
            // frmWorkSpace_Load also raise ControlRemoved on tabControl1.
            this.tabControl1.ControlRemoved += new ControlEventHandler(this.tabControl1_ControlRemoved);
        }
      
        #region 历史变量区
        string TreeNodeSender = "";
        bool IsEnableTreeSelect = true;
        #endregion
        /// <summary>
        /// Gates all three dynamic-result point layers in Draw (RTD epochs, stop-and-go points and
        /// PPK points); it starts as true, so those points are shown by default.
        /// </summary>
        private bool IsDrawGoPts = true;                                       //点图是否显示
        Pen blackPen = new Pen(Color.Black);
        Brush blackBrush = new SolidBrush(Color.Black);
        /// <summary>
        /// Shared by Draw for station names, RTD epoch names and stop-and-go point names, so
        /// changing it changes every map label at once.
        /// </summary>
        Font font = new Font("Arial", 10.0F, FontStyle.Regular);

        #region 事件处理
        /// <summary>
        /// Every size and position here is assigned after InitializeComponent has run in the
        /// constructor, so these pixel values override whatever the designer set for the same
        /// controls.
        /// </summary>
        private void frmWorkSpace_Load(object sender, System.EventArgs e)
        {
            // The toolbar buttons are all forced to 32 by 32 pixels with a zoomed background
            // image; only btZoomall differs, using a centered image instead.
            this.btnone.Width = 32;
            this.btnone.Height = 32;
            this.btnone.BackgroundImageLayout = ImageLayout.Zoom;
            this.btZoomInRegion.Width = 32;
            this.btZoomInRegion.Height = 32;
            this.btZoomInRegion.BackgroundImageLayout = ImageLayout.Zoom;

            this.btZoomOut.Width = 32;
            this.btZoomOut.Height = 32;
            this.btZoomOut.BackgroundImageLayout = ImageLayout.Zoom;
            this.btZoomIn.Width = 32;
            this.btZoomIn.Height = 32;
            this.btZoomIn.BackgroundImageLayout = ImageLayout.Zoom;
            this.btZoomall.Width = 32;
            this.btZoomall.Height = 32;
            this.btZoomall.BackgroundImageLayout = ImageLayout.Center;
            this.btPan.Width = 32;
            this.btPan.Height = 32;
             this.btPan.BackgroundImageLayout = ImageLayout.Zoom;

            this.btIsDrawGrid.Width = 32;
            this.btIsDrawGrid.Height = 32;
            btIsDrawGrid.BackgroundImageLayout = ImageLayout.Zoom;
            this.btIsDrawErrorEllip.Width = 32;
            this.btIsDrawErrorEllip.Height = 32;
            this.btIsDrawErrorEllip.BackgroundImageLayout = ImageLayout.Zoom;
            this.btIsDrawgoPts.Width = 32;
            this.btIsDrawgoPts.Height = 32;
            this.btIsDrawgoPts.BackgroundImageLayout = ImageLayout.Zoom;
            
            this.treeView1.Font = new Font("微软雅黑", 9);
            this.tabControl1.Font = new Font("微软雅黑", 9);
            // The single-position panel is laid out top to bottom: Back and Clear All buttons at
            // the top right, the time-series plotter at y 4, the station control at y 135, and the
            // quality-check group at y 400 with its text box and four report buttons inside it.
            this.btctlDataPloter_Back.Width = 65;
            this.btctlDataPloter_Back.Height = 32;
            this.btctlDataPloter_Back.Location = new System.Drawing.Point( 350, 6);
            this.btctlDataPloter_ClearAll.Width = 65;
            this.btctlDataPloter_ClearAll.Height = 32;
            this.btctlDataPloter_ClearAll.Location = new System.Drawing.Point( 420, 6);
            this.ctlTimeSerialPloter1.Width = 700;
            this.ctlTimeSerialPloter1.Height = 120;
            this.ctlTimeSerialPloter1.Location = new System.Drawing.Point( 6, 4);
            this.ctlStation1.Width = 250;
            this.ctlStation1.Height = 250;
            this.ctlStation1.Location = new System.Drawing.Point( 6, 135);
            this.gbqulitycheck.Width = 800;
            this.gbqulitycheck.Height = 110;
            this.gbqulitycheck.Location = new System.Drawing.Point( 6, 400);
            this.tbQCContent.Width = 600;
            this.tbQCContent.Height = 85;
            this.tbQCContent.Location = new System.Drawing.Point( 10, 18);
            this.btReQualityCk.Width = 64;
            this.btReQualityCk.Height = 30;
            this.btReQualityCk.Location = new System.Drawing.Point( 630, 28);
            this.btQckHtmlReport.Width = 80;
            this.btQckHtmlReport.Height = 30;
            this.btQckHtmlReport.Location = new System.Drawing.Point( 704, 28);
            this.btQkReportDic.Width = 64;
            this.btQkReportDic.Height = 30;
            this.btQkReportDic.Location = new System.Drawing.Point( 630, 68);
            this.btQckSfileReport.Width = 80;
            this.btQckSfileReport.Height = 30;
            this.btQckSfileReport.Location = new System.Drawing.Point( 704, 68);
            this.btRecomputeSinglePos.Width = 90;
            this.btRecomputeSinglePos.Height = 30;
            this.btRecomputeSinglePos.Location = new System.Drawing.Point( 300, 340);
            this.btApplySiglePos.Width = 90;
            this.btApplySiglePos.Height = 30;
            this.btApplySiglePos.Location = new System.Drawing.Point( 420, 340);
            this.btOutput.Width = 90;
            this.btOutput.Height = 30;
            this.btOutput.Location = new System.Drawing.Point( 540, 340);
            // The result fields form a grid of seven rows spaced about 28 pixels apart, from y 135
            // to y 302, with labels at x 280, 130-pixel value boxes at x 395, a second label at x
            // 530 and the std boxes at x 555.
            this.label7.Location = new System.Drawing.Point( 280, 135);
            this.tbSingleB.Location = new System.Drawing.Point( 395, 135);
            this.tbSingleB.Width = 130;
            this.label4.Location = new System.Drawing.Point( 530, 135);
            this.tbStdB.Location = new System.Drawing.Point( 555, 135);
            this.label8.Location = new System.Drawing.Point( 280, 162);
            this.tbSingleL.Location = new System.Drawing.Point( 395, 162);
            this.tbSingleL.Width = 130;
            this.label5.Location = new System.Drawing.Point( 530, 162);
            this.tbStdL.Location = new System.Drawing.Point( 555, 162);
            this.label9.Location = new System.Drawing.Point( 280, 190);
            this.tbSingleH.Location = new System.Drawing.Point( 395, 190);
            this.tbSingleH.Width = 130;
            this.label6.Location = new System.Drawing.Point( 530, 190);
            this.tbStdH.Location = new System.Drawing.Point( 555, 190);
            this.label1.Location = new System.Drawing.Point( 280, 218);
            this.label1.Width = 110;
            this.label1.Height = 18;
            this.tbSingleX.Location = new System.Drawing.Point( 395, 218);
            this.tbSingleX.Width = 130;
            this.label11.Location = new System.Drawing.Point( 530, 218);
            this.tbStdX.Location = new System.Drawing.Point( 555, 218);
            this.label2.Location = new System.Drawing.Point( 280, 246);
            this.label2.Width = 110;
            this.tbSingleY.Location = new System.Drawing.Point( 395, 246);
            this.tbSingleY.Width = 130;
            this.label10.Location = new System.Drawing.Point( 530, 246);
            this.tbStdY.Location = new System.Drawing.Point( 555, 246);
            this.label3.Location = new System.Drawing.Point( 280, 274);
            this.label3.Width = 110;
            this.tbSingleZ.Location = new System.Drawing.Point( 395, 274);
            this.tbSingleZ.Width = 130;
            this.label12.Location = new System.Drawing.Point( 530, 274);
            this.tbStdZ.Location = new System.Drawing.Point( 555, 274);
            this.label17.Location = new System.Drawing.Point( 280, 302);
            this.tbAvgPdop.Location = new System.Drawing.Point( 395, 302);
            this.tbAvgPdop.Width = 130;

            // The datum parameters come only from an existing processing project, but the
            // temporary parameters are always assigned from Document.
            if (Document.ProcessMain != null)
                mapViewer1.myDatumPar = Document.ProcessMain.ProInfo.myDatumPar;
            mapViewer1.myTempPar = Document.myTempPar;
            // The viewer raises PaintMapCE with its Graphics and convertor, and Draw uses both, so
            // all map content on this form is painted through Draw.
            this.mapViewer1.PaintMapCE += new Graphic.MapViewer.DrawObjectHandler(this.Draw);
            this.mapViewer1.UpdateConvertor(0, 0, 1);
            this.mapViewer1.OnSelection += new SelectionHandler(this.mapViewer1_OnSelection);
            // tabPage1 is never among the pages removed below, so selecting it first leaves a
            // valid selected tab in both branches.
            this.tabControl1.SelectedTab = tabPage1;
            #region 不同类型工程隐藏不需要显示的窗口

            // Without a processing project, tabPage2 through tabPage14 are all removed, which
            // leaves tabPage1 as the only page this code names.
            if (Document.ProcessMain == null)
            {
                tabControl1.TabPages.Remove(this.tabPage2);
                tabControl1.TabPages.Remove(this.tabPage3);
                tabControl1.TabPages.Remove(this.tabPage4);
                tabControl1.TabPages.Remove(this.tabPage5);
                tabControl1.TabPages.Remove(this.tabPage6);
                tabControl1.TabPages.Remove(this.tabPage7);
                tabControl1.TabPages.Remove(this.tabPage8);
                tabControl1.TabPages.Remove(this.tabPage9);
                tabControl1.TabPages.Remove(this.tabPage10);
                tabControl1.TabPages.Remove(this.tabPage11);
                tabControl1.TabPages.Remove(this.tabPage12);
                tabControl1.TabPages.Remove(this.tabPage13);
                tabControl1.TabPages.Remove(this.tabPage14);
            }
            else if(Document.ProcessMain.rawfile == string.Empty)
            {
                // Only tabPage14 depends on the raw file name. The test compares against
                // string.Empty, so a rawfile that is null, rather than empty, keeps this page.
                tabControl1.TabPages.Remove(this.tabPage14);
            }
            #endregion
        }
        /// <summary>
        /// Handles a box drag on the map: the box corners arrive in grid coordinates, in whatever
        /// order the user dragged them.
        /// </summary>
        void mapViewer1_OnSelection(SelectionEvelope box)
        {
            // A box with equal x values or equal y values, such as a plain click, is ignored
            // entirely, including the call to BeginDraw.
            if(box.x1 !=box.x2 && box.y1 != box.y2)
            {
                // Normalises the corners so the drag direction does not matter: a drag from (10,
                // 5) to (2, 8) becomes x1 = 2, y1 = 5, x2 = 10, y2 = 8.
                double x1 = Math.Min(box.x1, box.x2);
                double y1 = Math.Min(box.y1, box.y2);
                double x2 = Math.Max(box.x1, box.x2);
                double y2 = Math.Max(box.y1, box.y2);
                // Without a processing project there is nothing to select, but BeginDraw is still
                // called before returning.
                if (Document.ProcessMain == null)
                {
                    mapViewer1.BeginDraw();
                    return;
                }
                #region 选择测站
                // Stations are only ever set to selected here and never cleared, so boxes dragged
                // one after another add to the existing selection.
                for (int i = 0; i < Document.ProcessMain.StationList.Count; i++)
                {
                    if (IsInView(Document.ProcessMain.StationList[i].LocalPlanePosition.n, Document.ProcessMain.StationList[i].LocalPlanePosition.e,
                        x1, y1, x2, y2))
                        Document.ProcessMain.StationList[i].IsSelected = true;
                }
                #endregion
                #region 选择基线
                // The baseline test uses the reference and moving stations' own positions, not any
                // stop points. GetP1P2 receives local copies by ref, so the station objects are
                // not changed. A return of 1 selects the baseline, even when both of its ends lie
                // outside the box.
                for (int i = 0; i < Document.ProcessMain.BaselineList.Count; i++)
                {
                    double p1x = Document.ProcessMain.BaselineList[i].RefObsfile.ObsStation.LocalPlanePosition.n;
                    double p1y = Document.ProcessMain.BaselineList[i].RefObsfile.ObsStation.LocalPlanePosition.e;
                    double p2x = Document.ProcessMain.BaselineList[i].MovObsfile.ObsStation.LocalPlanePosition.n;
                    double p2y = Document.ProcessMain.BaselineList[i].MovObsfile.ObsStation.LocalPlanePosition.e;
                    if (Barsky.GetP1P2(ref p1x, ref p1y, ref p2x, ref p2y, x1, y1, x2, y2) == 1)
                        Document.ProcessMain.BaselineList[i].IsSelected = true;
                }
                #endregion
                mapViewer1.BeginDraw();
            }
        }
        /// <summary>
        /// 全局参数变更后，更新控件的单位名称
        /// </summary>
        public void ChangeUnitLabel()
        {
            // Runs each of the seven grids' column headers and the text of label1, label2, label3
            // and label9 through Unit.Replacelabel, so the unit names follow the current global
            // setting.
            Sub_ChangeUnitLabel(this.dataGridView1);
            Sub_ChangeUnitLabel(this.dataGridViewStation);
            Sub_ChangeUnitLabel(this.dataGridViewControl);
            Sub_ChangeUnitLabel(this.dataGridView3);
            Sub_ChangeUnitLabel(this.dataGridViewRepeatedBaselines);
            Sub_ChangeUnitLabel(this.dataGridViewSyncLoop);
            Sub_ChangeUnitLabel(this.dataGridViewAsyncLoop);

            this.label1.Text = Graphic.Unit.Replacelabel(this.label1.Text);
            this.label2.Text = Graphic.Unit.Replacelabel(this.label2.Text);
            this.label3.Text = Graphic.Unit.Replacelabel(this.label3.Text);
            this.label9.Text = Graphic.Unit.Replacelabel(this.label9.Text);

        }
        /// <summary>
        /// Rewrites every column header in place through Replacelabel; a grid with no columns is
        /// left unchanged.
        /// </summary>
        private void Sub_ChangeUnitLabel(DataGridView lv)
        {
            string temp;
            for (int i = 0; i < lv.Columns.Count; i++)
            {
                temp = lv.Columns[i].HeaderText;
                temp = Graphic.Unit.Replacelabel(temp);
                lv.Columns[i].HeaderText=temp;
            }
        }
        #endregion


        /// <summary>
        /// Paint callback for the map viewer: it writes the visible extent into the
        /// minx/maxx/miny/maxy fields and reuses the x/y/x1..y3 screen fields as scratch values, so
        /// it is not meant to run for two viewers at once.
        /// </summary>
        public void Draw(Graphics g, Convertor convertor)
        {
            double tempx1 = 0, tempy1 = 0, tempx2 = 0, tempy2 = 0, tempx3 = 0, tempy3 = 0, gridmaxx = 0, gridmaxy = 0;
            // All four screen corners are converted and reduced with min and max, so the extent is
            // correct whatever the convertor's axis directions are. For example, corner x values
            // of 100, 100, 40 and 40 give minx = 40 and maxx = 100.
            convertor.Screen2Grid(0, 0, ref tempx1, ref tempy1);
            convertor.Screen2Grid(mapViewer1.Width, 0, ref tempx2, ref tempy2);
            convertor.Screen2Grid(0, mapViewer1.Height, ref tempx3, ref tempy3);
            convertor.Screen2Grid(mapViewer1.Width, mapViewer1.Height, ref gridmaxx, ref gridmaxy);
            minx = Math.Min(Math.Min(tempx1, tempx2), Math.Min(tempx3, gridmaxx));
            maxx = Math.Max(Math.Max(tempx1, tempx2), Math.Max(tempx3, gridmaxx));
            miny = Math.Min(Math.Min(tempy1, tempy2), Math.Min(tempy3, gridmaxy));
            maxy = Math.Max(Math.Max(tempy1, tempy2), Math.Max(tempy3, gridmaxy));

            // The extent is recorded before this return, so it stays current even when no project
            // is loaded.
            if (Document.ProcessMain == null)
                return;
            // Sets the ellipse scale: 0.004 by default, or GetErrMeter(0) in baseline-ellipse mode
            // 1, or GetErrMeter(1) in adjusted-point mode 2. The chosen value is also stored on
            // the viewer as errmeter.
            double Errscale = 0.004;                        //误差椭圆绘制比例
            if (this.IsDrawErrorEllipsoid == 1)
                Errscale = GetErrMeter(0);
            else if (this.IsDrawErrorEllipsoid == 2)
                Errscale = GetErrMeter(1);
            mapViewer1.errmeter = Errscale;
            // One pen is shared by all baselines; its colour and width are set before each line
            // and its width is put back to 1 afterwards.
            Pen linePen = new Pen(Color.Black);
            #region 绘制基线
            for (int i = 0; i < Document.ProcessMain.BaselineList.Count; i++)
            {
                // A baseline is skipped if its reference file, its moving file or either file's
                // station is missing.
                if (Document.ProcessMain.BaselineList[i].RefObsfile == null)
                    continue;
                PostProcess.ObsFile refFile = Document.ProcessMain.BaselineList[i].RefObsfile;
                if (Document.ProcessMain.BaselineList[i].MovObsfile == null)
                    continue;
                PostProcess.ObsFile movFile = Document.ProcessMain.BaselineList[i].MovObsfile;
                if (refFile.ObsStation == null || movFile.ObsStation == null)
                    continue;

                double p1x = refFile.ObsStation.LocalPlanePosition.n;
                double p1y = refFile.ObsStation.LocalPlanePosition.e;
                double p2x = movFile.ObsStation.LocalPlanePosition.n;
                double p2y = movFile.ObsStation.LocalPlanePosition.e;
                // Normally one line is drawn. A dynamic moving file with stop point names instead
                // gets one line from the reference station to each named stop station, so three
                // names give three lines.
                int lineCount = 1;
                bool isStopPoints = false;
                if (movFile.IsDynamic && movFile.StopPNameList.Count > 0)
                {
                    lineCount = movFile.StopPNameList.Count;
                    isStopPoints = true;
                }
                for (int k = 0; k < lineCount; k++)
                {
                    // The start point is reloaded on every pass because GetP1P2 further down
                    // overwrites p1x and p1y by ref when it clips the line.
                    p1x = refFile.ObsStation.LocalPlanePosition.n;
                    p1y = refFile.ObsStation.LocalPlanePosition.e;
                    if (isStopPoints)
                    {
                        p2x = Document.ProcessMain.GetStation(movFile.StopPNameList[k]).LocalPlanePosition.n;
                        p2y = Document.ProcessMain.GetStation(movFile.StopPNameList[k]).LocalPlanePosition.e;
                    }
                    // The midpoint is taken from the unclipped ends, before GetP1P2 runs, so the
                    // ellipse stays at the true middle of the baseline even when the line runs
                    // partly out of view.
                    double midx = (p1x + p2x) / 2.0;
                    double midy = (p1y + p2y) / 2.0;
                    // A baseline ellipse needs all of these: its midpoint in view, mode 1, a
                    // baseline that is not forbidden, a StaticLine with solved results, and a
                    // non-null last result.
                    if (IsInView(midx, midy, minx, miny, maxx, maxy) && this.IsDrawErrorEllipsoid == 1 && !Document.ProcessMain.BaselineList[i].isForbidden)
                    {
                        PostProcess.StaticLine staticLine = Document.ProcessMain.BaselineList[i] as PostProcess.StaticLine;
                        if (staticLine != null && staticLine.SolveResultManage.IsHaveSolved)
                        {
                            convertor.Grid2Screen(midx, midy, ref x1, ref y1);
                            double major = 0, minor = 0, angle = 0;
                            PostProcess.StaticSloveBaseResult lastResult = staticLine.SolveResultManage.GetLastResult();
                            if (lastResult != null)
                            {
                                GetErrEllipsoidPara(lastResult.DxyH, ref major, ref minor, ref angle);
                                if (double.IsNaN(angle))
                                    angle = 0;
                                // Axes are converted to pixels at 42 px per Errscale: with
                                // Errscale 0.004, a major value of 0.006 gives 0.006 / 0.004 * 42
                                // = 63 px, truncated to an int.
                                major = major / Errscale * 42;
                                minor = minor / Errscale * 42;
                                int a0 = (int)major;
                                int b0 = (int)minor;
                                // The angle goes from radians to degrees and is shifted by -90 for
                                // RotateTransform; a NaN angle was set to 0 first, so the ellipse
                                // is then drawn unrotated.
                                angle = angle / Math.PI * 180 - 90;
                                // Translating to the midpoint lets the ellipse and its two axis
                                // lines be drawn around the origin; ResetTransform afterwards
                                // keeps later drawing free of the rotation.
                                g.TranslateTransform(x1, y1);
                                g.RotateTransform((float)angle);
                                g.DrawEllipse(Pens.Green, -a0, -b0, 2 * a0, 2 * b0);
                                g.DrawLine(Pens.Green, -a0, 0, a0, 0);
                                g.DrawLine(Pens.Green, 0, -b0, 0, b0);
                                g.ResetTransform();
                                // The height bar is the square root of the [2,2] element at the
                                // same 42 px per Errscale, drawn as a 4-pixel-wide rectangle
                                // rising h pixels above the midpoint.
                                double Qh = lastResult.DxyH[2, 2];
                                int h = (int)(Math.Sqrt(Qh) / Errscale * 42);
                                g.DrawRectangle(Pens.Green, x1 - 2, y1 - h, 4, h);
                            }
                        }
                    }
                    // GetP1P2 returns 1 when the line meets the view box and clips p1 and p2 in
                    // place to the box, so only the visible part is converted and drawn.
                    if (Barsky.GetP1P2(ref p1x, ref p1y, ref p2x, ref p2y, minx, miny, maxx, maxy) == 1)
                    {
                        convertor.Grid2Screen(p1x, p1y, ref x1, ref y1);
                        convertor.Grid2Screen(p2x, p2y, ref x2, ref y2);
                        linePen.Color = GetBaseLineColor(Document.ProcessMain.BaselineList[i]);
                        linePen.Width = 2f;
                        g.DrawLine(linePen, x1, y1, x2, y2);
                        linePen.Width = 1f;
                        // The arrow length is 12 divided by the convertor's Scale and is then used
                        // in grid units for GetSidePoint.
                        double arrowLength = 12.0 / convertor.Scale;
                        double leftx = 0, lefty = 0, rightx = 0, righty = 0;
                        // The two calls differ only in the side argument, 1 or -1, and give the
                        // two back corners of the arrowhead.
                        Tool.GetSidePoint(p1x, p1y, p2x, p2y, 1, 2.827433388230814, arrowLength, ref leftx, ref lefty);
                        Tool.GetSidePoint(p1x, p1y, p2x, p2y, -1, 2.827433388230814, arrowLength, ref rightx, ref righty);
                        // The tip sits at the clipped p2, so a baseline that leaves the view gets
                        // its arrowhead at the view edge instead of at the moving station.
                        convertor.Grid2Screen(p2x, p2y, ref x1, ref y1);
                        convertor.Grid2Screen(leftx, lefty, ref x2, ref y2);
                        convertor.Grid2Screen(rightx, righty, ref x3, ref y3);
                        // If either side point comes back as NaN, the line is still drawn but
                        // without an arrowhead.
                        if (!double.IsNaN(leftx) && !double.IsNaN(lefty) && !double.IsNaN(rightx) && !double.IsNaN(righty))
                        {
                            GraphicsPath arrow = new GraphicsPath();
                            arrow.AddLine(x1, y1, x2, y2);
                            arrow.AddLine(x2, y2, x3, y3);
                            arrow.AddLine(x3, y3, x1, y1);
                            g.FillPath(new SolidBrush(linePen.Color), arrow);
                        }
                    }
                }
                #region 绘制动态解算结果
                // Dynamic results are drawn only when solving has both finished and succeeded, and
                // only the first entry of DynamicResultList is read, whatever the solve mode.
                if (Document.ProcessMain.BaselineList[i] is PostProcess.DynamicLine)
                {
                    PostProcess.DynamicLine dynamicLine = (PostProcess.DynamicLine)Document.ProcessMain.BaselineList[i];
                    if (dynamicLine.SolveResultManage.IsHaveSolved && dynamicLine.SolveResultManage.IsSolveCorrect)
                    {
                        if (dynamicLine.SolveResultManage.SolveMode == PostProcess.DynamicSloveMode.RTD && dynamicLine.SolveResultManage.DynamicResultList.Count > 0)
                        {
                            PostProcess.DynamicSloveRTDResult rtdResult = dynamicLine.SolveResultManage.DynamicResultList[0] as PostProcess.DynamicSloveRTDResult;
                            if (rtdResult != null && IsDrawGoPts)
                            {
                                // The value -999 marks "no previous epoch", so the first epoch has
                                // no segment before it; an epoch lying exactly at (-999, -999)
                                // would also count as having no predecessor.
                                double lastN = -999, lastE = -999;
                                for (int j = 0; j < rtdResult.EpochResults.Count; j++)
                                {
                                    PostProcess.OneEpochResult epoch = rtdResult.EpochResults[j];
                                    double epochN = epoch.N;
                                    double epochE = epoch.E;
                                    if (lastN != -999 || lastE != -999)
                                    {
                                        // GetP1P2 clips copies of the segment ends, so the epoch
                                        // values stored as "last" below and used by the in-view
                                        // test stay unclipped.
                                        double segN1 = epochN, segE1 = epochE, segN2 = lastN, segE2 = lastE;
                                        if (Barsky.GetP1P2(ref segN1, ref segE1, ref segN2, ref segE2, minx, miny, maxx, maxy) == 1)
                                        {
                                            convertor.Grid2Screen(segN1, segE1, ref x1, ref y1);
                                            convertor.Grid2Screen(segN2, segE2, ref x2, ref y2);
                                            linePen.Color = Color.Blue;
                                            linePen.Width = 1f;
                                        }
                                    }
                                    // Each RTD epoch inside the view gets a 4-pixel dark orange
                                    // dot with its point name drawn to the lower right.
                                    if (IsInView(epochN, epochE, minx, miny, maxx, maxy))
                                    {
                                        convertor.Grid2Screen(epochN, epochE, ref x1, ref y1);
                                        g.FillEllipse(Brushes.DarkOrange, x1 - 2, y1 - 2, 4, 4);
                                        g.DrawString(epoch.ptName, font, Brushes.DarkOrange, x1, y1);
                                    }
                                    // The previous epoch is kept unclipped because the clipping
                                    // above worked only on the seg copies.
                                    lastN = epochN;
                                    lastE = epochE;
                                }
                            }
                        }
                        else if (dynamicLine.SolveResultManage.SolveMode == PostProcess.DynamicSloveMode.StopAndGo && dynamicLine.SolveResultManage.DynamicResultList.Count > 0)
                        {
                            // Stop-and-go points take their dot and label colour from each
                            // result's status, passed to GetColorByStatus as an sbyte.
                            PostProcess.DynamicSloveStopAndGoResult stopGoResult = dynamicLine.SolveResultManage.DynamicResultList[0] as PostProcess.DynamicSloveStopAndGoResult;
                            if (stopGoResult != null && IsDrawGoPts)
                            {
                                for (int j = 0; j < stopGoResult.GoResults.Count; j++)
                                {
                                    PostProcess.OneRTKResult goResult = stopGoResult.GoResults[j];
                                    double goN = goResult.N;
                                    double goE = goResult.E;
                                    if (IsInView(goN, goE, minx, miny, maxx, maxy))
                                    {
                                        convertor.Grid2Screen(goN, goE, ref x1, ref y1);
                                        g.FillEllipse(GetColorByStatus((sbyte)goResult.Status), x1 - 2, y1 - 2, 4, 4);
                                        g.DrawString(goResult.PtName, font, GetColorByStatus((sbyte)goResult.Status), x1, y1);
                                    }
                                }
                            }
                        }
                        else if (dynamicLine.SolveResultManage.SolveMode == PostProcess.DynamicSloveMode.PPK && dynamicLine.SolveResultManage.DynamicResultList.Count > 0)
                        {
                            // PPK points are skipped if N, E or U is NaN, and they are drawn as
                            // status-coloured dots with no name label.
                            PostProcess.DynamicSlovePPKResult ppkResult = dynamicLine.SolveResultManage.DynamicResultList[0] as PostProcess.DynamicSlovePPKResult;
                            if (ppkResult != null && IsDrawGoPts)
                            {
                                for (int j = 0; j < ppkResult.GoResults.Count; j++)
                                {
                                    PostProcess.OneRTKResult goResult = ppkResult.GoResults[j];
                                    double goN = goResult.N;
                                    double goE = goResult.E;
                                    double goU = goResult.U;
                                    if (!double.IsNaN(goN) && !double.IsNaN(goE) && !double.IsNaN(goU) && IsInView(goN, goE, minx, miny, maxx, maxy))
                                    {
                                        convertor.Grid2Screen(goN, goE, ref x1, ref y1);
                                        g.FillEllipse(GetColorByStatus((sbyte)goResult.Status), x1 - 2, y1 - 2, 4, 4);
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
            }
            #endregion
            #region 绘制选中基线
            // Selected baselines are painted in a second pass after every normal line, so their
            // heavier style stays on top of overlapping baselines. The missing-file checks and the
            // stop-point expansion match the first pass.
            for (int i = 0; i < Document.ProcessMain.BaselineList.Count; i++)
            {
                if (!Document.ProcessMain.BaselineList[i].IsSelected)
                    continue;
                if (Document.ProcessMain.BaselineList[i].RefObsfile == null)
                    continue;
                PostProcess.ObsFile refFile = Document.ProcessMain.BaselineList[i].RefObsfile;
                if (Document.ProcessMain.BaselineList[i].MovObsfile == null)
                    continue;
                PostProcess.ObsFile movFile = Document.ProcessMain.BaselineList[i].MovObsfile;
                if (refFile.ObsStation == null || movFile.ObsStation == null)
                    continue;

                double p1x = refFile.ObsStation.LocalPlanePosition.n;
                double p1y = refFile.ObsStation.LocalPlanePosition.e;
                double p2x = movFile.ObsStation.LocalPlanePosition.n;
                double p2y = movFile.ObsStation.LocalPlanePosition.e;
                int lineCount = 1;
                bool isStopPoints = false;
                if (movFile.IsDynamic && movFile.StopPNameList.Count > 0)
                {
                    lineCount = movFile.StopPNameList.Count;
                    isStopPoints = true;
                }
                for (int k = 0; k < lineCount; k++)
                {
                    p1x = refFile.ObsStation.LocalPlanePosition.n;
                    p1y = refFile.ObsStation.LocalPlanePosition.e;
                    if (isStopPoints)
                    {
                        p2x = Document.ProcessMain.GetStation(movFile.StopPNameList[k]).LocalPlanePosition.n;
                        p2y = Document.ProcessMain.GetStation(movFile.StopPNameList[k]).LocalPlanePosition.e;
                    }
                    // Clipping again rewrites the p1 and p2 values by ref, which is why p1 is
                    // reloaded at the top of each pass.
                    if (Barsky.GetP1P2(ref p1x, ref p1y, ref p2x, ref p2y, minx, miny, maxx, maxy) == 1)
                    {
                        convertor.Grid2Screen(p1x, p1y, ref x1, ref y1);
                        convertor.Grid2Screen(p2x, p2y, ref x2, ref y2);
                        // Selected lines are MediumBlue at 4 px with a larger arrow (16 instead of
                        // 12 divided by Scale); here the side points are checked for NaN before
                        // any screen conversion.
                        linePen.Color = Color.MediumBlue;
                        linePen.Width = 4f;
                        g.DrawLine(linePen, x1, y1, x2, y2);
                        linePen.Width = 1f;
                        double arrowLength = 16.0 / convertor.Scale;
                        double leftx = 0, lefty = 0, rightx = 0, righty = 0;
                        Tool.GetSidePoint(p1x, p1y, p2x, p2y, 1, 2.827433388230814, arrowLength, ref leftx, ref lefty);
                        Tool.GetSidePoint(p1x, p1y, p2x, p2y, -1, 2.827433388230814, arrowLength, ref rightx, ref righty);
                        if (!double.IsNaN(leftx) && !double.IsNaN(lefty) && !double.IsNaN(rightx) && !double.IsNaN(righty))
                        {
                            convertor.Grid2Screen(p2x, p2y, ref x1, ref y1);
                            convertor.Grid2Screen(leftx, lefty, ref x2, ref y2);
                            convertor.Grid2Screen(rightx, righty, ref x3, ref y3);
                            GraphicsPath arrow = new GraphicsPath();
                            arrow.AddLine(x1, y1, x2, y2);
                            arrow.AddLine(x2, y2, x3, y3);
                            arrow.AddLine(x3, y3, x1, y1);
                            g.FillPath(new SolidBrush(linePen.Color), arrow);
                        }
                    }
                }
            }
            #endregion
            // Picks the adjustment result for the point ellipses: each non-null result found later
            // overrides the earlier one, so the order of preference is 2D, then local control,
            // then WGS84 control, then free. With both free and 2D present, the 2D result is used.
            NetAdjust.AdjustBaseResult result = null;
            if (Document.AjustMain != null)
            {
                if (Document.AjustMain.AdjustResultMa.AdjustResultFree != null)
                    result = Document.AjustMain.AdjustResultMa.AdjustResultFree;
                if (Document.AjustMain.AdjustResultMa.AdjustResult84Cont != null)
                    result = Document.AjustMain.AdjustResultMa.AdjustResult84Cont;
                if (Document.AjustMain.AdjustResultMa.AdjustResultLocalCont != null)
                    result = Document.AjustMain.AdjustResultMa.AdjustResultLocalCont;
                if (Document.AjustMain.AdjustResultMa.AdjustResult2D != null)
                    result = Document.AjustMain.AdjustResultMa.AdjustResult2D;
            }
            #region 绘制测量站
            // Stations are painted last, so their symbols and labels cover any baseline passing
            // beneath them.
            for (int i = 0; i < Document.ProcessMain.StationList.Count; i++)
            {
                SpatialPosition pos = Document.ProcessMain.StationList[i].WGSSpatialPosition;
                // A station is drawn only if all three WGS coordinates are non-zero and its local
                // position lies in view; a single zero coordinate is enough to hide it.
                if ((pos.x != 0 && pos.y != 0 && pos.z != 0) && IsInView(Document.ProcessMain.StationList[i].LocalPlanePosition.n,
                    Document.ProcessMain.StationList[i].LocalPlanePosition.e, minx, miny, maxx, maxy))
                {
                    linePen.Color = Color.Black;
                    // A NaN north or east puts the symbol at screen (0, 0) instead of sending NaN
                    // to Grid2Screen.
                    if (double.IsNaN(Document.ProcessMain.StationList[i].LocalPlanePosition.n) || double.IsNaN(Document.ProcessMain.StationList[i].LocalPlanePosition.e))
                    {
                        x = 0;
                        y = 0;
                    }
                    else
                        convertor.Grid2Screen(Document.ProcessMain.StationList[i].LocalPlanePosition.n, Document.ProcessMain.StationList[i].LocalPlanePosition.e, ref x, ref y);

                    // Unselected stations use dark green triangles for control points and circles
                    // coloured by status for all others; selected stations use Fuchsia for both
                    // shapes, whatever their status.
                    if (!Document.ProcessMain.StationList[i].IsSelected)
                    {
                        if (Document.ProcessMain.StationList[i].IsHaveControlPoint)                            
                        {
                            // The triangle is 14 px wide and 12 px tall, with its base 6 px below
                            // the station point and its apex 6 px above it.
                            GraphicsPath triangle = new GraphicsPath();
                            triangle.AddLine(x - 7, y + 6, x + 7, y + 6);
                            triangle.AddLine(x + 7, y + 6, x, y - 6);
                            triangle.AddLine(x, y - 6, x - 7, y + 6);
                            g.FillPath(Brushes.DarkGreen, triangle);
                        }
                        else
                        {
                            sbyte status = Document.ProcessMain.StationList[i].Status;
                            // The circle is 8 px across and centered on the station point.
                            g.FillEllipse(GetColorByStatus(status), x - 4, y - 4, 8, 8);
                        }
                    }
                    else
                    {
                        if (Document.ProcessMain.StationList[i].IsHaveControlPoint)
                        {
                            GraphicsPath triangle = new GraphicsPath();
                            triangle.AddLine(x - 7, y + 6, x + 7, y + 6);
                            triangle.AddLine(x + 7, y + 6, x, y - 6);
                            triangle.AddLine(x, y - 6, x - 7, y + 6);
                            g.FillPath(Brushes.Fuchsia, triangle);
                        }
                        else
                            g.FillEllipse(Brushes.Fuchsia, x - 4, y - 4, 8, 8);
                    }
                    // A white box the size of the measured name is filled first, so lines running
                    // under the label do not cross the text.
                    SizeF size = g.MeasureString(Document.ProcessMain.StationList[i].StationName, font);
                    g.FillRectangle(Brushes.White, x, (float)(y + 6.0), size.Width, size.Height);
                    g.DrawString(Document.ProcessMain.StationList[i].StationName, font,
                    blackBrush, x, y + 6);
                    // The marker number and comment go in 20-pixel steps below the name, at y + 26
                    // and y + 46, and get no white background.
                    if (Document.IsDrawRinexCode)
                        g.DrawString(Document.ProcessMain.StationList[i].MarkerNumber, font,
                            blackBrush, x, y + 26);
                    if (Document.IsDrawRinexComment)
                        g.DrawString(Document.ProcessMain.StationList[i].StComment, font,
                            blackBrush, x, y + 46);
                    // In mode 2 with an adjustment result available, the station is matched to the
                    // first used point whose PName equals its station name; stations with no match
                    // get no ellipse.
                    if (this.IsDrawErrorEllipsoid == 2 && result != null)
                    {
                        for (int k = 0; k < result.UsedPoints.Count; k++)
                        {
                            if (result.UsedPoints[k].PName == Document.ProcessMain.StationList[i].StationName)
                            {
                                x1 = x;
                                y1 = y;
                                double a, b, z;
                                a = 0;
                                b = 0;
                                z = 0;
                                // The ellipse here is built like the baseline ellipse, but from
                                // the adjusted point's Dxyh and centered on the station symbol
                                // instead of a baseline midpoint.
                                GetErrEllipsoidPara(result.UsedPoints[k].Dxyh, ref a, ref b, ref z);
                                if (double.IsNaN(z))
                                    z = 0;
                                a = a / Errscale * 42;
                                b = b / Errscale * 42;
                                int a0 = (int)a;
                                int b0 = (int)b;
                                // This converts the angle exactly as the baseline ellipse does:
                                // radians to degrees, then shifted by -90, after a NaN angle has
                                // been set to 0.
                                z = z / Math.PI * 180 - 90;
                                g.TranslateTransform(x1, y1);
                                g.RotateTransform((float)z);
                                g.DrawEllipse(Pens.Green, -a0, -b0, 2 * a0, 2 * b0);
                                g.DrawLine(Pens.Green, -a0, 0, a0, 0);
                                g.DrawLine(Pens.Green, 0, -b0, 0, b0);
                                g.ResetTransform();
                                double Qh = result.UsedPoints[k].Dxyh[2, 2];
                                // This height bar uses the same 42 px per Errscale as the
                                // ellipse.
                                int h = (int)(Math.Sqrt(Qh) / Errscale * 42);
                                g.DrawRectangle(Pens.Green, x1 - 2, y1 - h, 4, h);
                                // Stops at the first matching used point, so a duplicated PName
                                // never draws a second ellipse for the same station.
                                break;
                            }
                        }
                    }

                }
            }
            #endregion
        }
    }
}

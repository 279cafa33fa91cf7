using System.Drawing;
using System.Windows.Forms;

namespace MELROTOR
{
    partial class frmWorkSpace
    {
        private static frmWorkSpace s_Instance;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // Visible grid extent of the map, stored by Draw for the clipping tests.
        private double minx, maxx, miny, maxy;
        // Screen points shared by the drawing code.
        private int x, y, x1, y1, x2, y2, x3, y3;
        // 0: no error ellipses, 1: baseline ellipses, 2: adjusted station ellipses.
        private int IsDrawErrorEllipsoid = 0;
        private bool IsInMap = false;
        private int MouseClickMapX, MouseClickMapY;
        // The loop node whose cell children are shown in the tree.
        private TreeNode CurrentLoopNode;
        // The editing controls of dataGridView1 (combo: antenna and height type; text: name and height).
        private ComboBox cbAntHgt;
        private TextBox tbHgtName;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Tree on the left, the 14 tab pages on the right. The pages are added in the order the
        /// tree handlers show them (map, files, single point, data, sky; stations, control points,
        /// raw points; baselines, residuals, repeats, loops; ephemerides).
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeView1 = new TreeView();
            this.imageList1 = new ImageList(this.components);
            this.splitter1 = new Splitter();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.tabPage3 = new TabPage();
            this.tabPage4 = new TabPage();
            this.tabPage5 = new TabPage();
            this.tabPage6 = new TabPage();
            this.tabPage7 = new TabPage();
            this.tabPage8 = new TabPage();
            this.tabPage9 = new TabPage();
            this.tabPage10 = new TabPage();
            this.tabPage11 = new TabPage();
            this.tabPage12 = new TabPage();
            this.tabPage13 = new TabPage();
            this.tabPage14 = new TabPage();
            this.toolTip1 = new ToolTip(this.components);
            this.panelMapTools = new Panel();
            this.btnone = new PictureBox();
            this.btPan = new PictureBox();
            this.btZoomIn = new PictureBox();
            this.btZoomOut = new PictureBox();
            this.btZoomInRegion = new PictureBox();
            this.btZoomall = new PictureBox();
            this.btIsDrawGrid = new PictureBox();
            this.btIsDrawErrorEllip = new PictureBox();
            this.btIsDrawgoPts = new PictureBox();
            this.mapViewer1 = new Graphic.MapViewer();
            this.ctlTimeSerialPloter1 = new ctlTimeSerialPloter();
            this.ctlStation1 = new ctlStation();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.label11 = new Label();
            this.label12 = new Label();
            this.label17 = new Label();
            this.tbSingleB = new TextBox();
            this.tbSingleL = new TextBox();
            this.tbSingleH = new TextBox();
            this.tbSingleX = new TextBox();
            this.tbSingleY = new TextBox();
            this.tbSingleZ = new TextBox();
            this.tbStdB = new TextBox();
            this.tbStdL = new TextBox();
            this.tbStdH = new TextBox();
            this.tbStdX = new TextBox();
            this.tbStdY = new TextBox();
            this.tbStdZ = new TextBox();
            this.tbAvgPdop = new TextBox();
            this.btRecomputeSinglePos = new Button();
            this.btApplySiglePos = new Button();
            this.btOutput = new Button();
            this.gbqulitycheck = new GroupBox();
            this.tbQCContent = new TextBox();
            this.btReQualityCk = new Button();
            this.btQckHtmlReport = new Button();
            this.btQkReportDic = new Button();
            this.btQckSfileReport = new Button();
            this.ctlSkyPloter1 = new ctlSkyPloter();
            this.ctlSNRPloter1 = new ctlSNRPloter();
            this.label16 = new Label();
            this.timesb = new HScrollBar();
            this.dataGridView1 = new DataGridView();
            this.dataGridViewStation = new DataGridView();
            this.dataGridViewControl = new DataGridView();
            this.dataGridView3 = new DataGridView();
            this.dataGridViewRepeatedBaselines = new DataGridView();
            this.dataGridViewSyncLoop = new DataGridView();
            this.dataGridViewAsyncLoop = new DataGridView();
            this.dataGridViewEphemeris = new DataGridView();
            this.ctlDataPloter1 = new ctlDataPloter();
            this.ctlDataRuler1 = new ctlDataRuler();
            this.btctlDataPloter_Back = new Button();
            this.btctlDataPloter_ClearAll = new Button();
            this.lbDataStartDate = new Label();
            this.lbDataStartTime = new Label();
            this.lbDataEndDate = new Label();
            this.lbDataEndTime = new Label();
            this.ctlBSDataPloter1 = new ctlBSDataPloter();
            this.ctlBSResidualPloter1 = new ctlBSResidualPloter();
            this.ctlDataRuler2 = new ctlDataRuler();
            this.lbBSStartDate = new Label();
            this.lbBSStartTime = new Label();
            this.lbBSEndDate = new Label();
            this.lbBSEndTime = new Label();
            this.label14 = new Label();
            this.label15 = new Label();
            this.labelSolvelineName = new Label();
            this.labelSolveResult = new Label();
            this.btBsSetting = new Button();
            this.button1 = new Button();
            this.btctlBSDataPloter1_back = new Button();
            this.btctlBSDataPloter1_ClearAll = new Button();
            this.panelRawTools = new Panel();
            this.btnCSV = new Button();
            this.btnHTML = new Button();
            this.dataGridViewRaw = new DataGridView();
            this.contextMenuStrip_Obsfile = new ContextMenuStrip(this.components);
            this.contextMenu_Station = new ContextMenuStrip(this.components);
            this.contextMenu_ControlPoint = new ContextMenuStrip(this.components);
            this.contextMenuStrip_SingleBaseline = new ContextMenuStrip(this.components);
            this.contextMenuStrip_Map = new ContextMenuStrip(this.components);
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1: 19 tree icons, indexes 0-18 (blank placeholders)
            // 
            this.imageList1.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new Size(16, 16);
            for (int i = 0; i < 19; i++)
            {
                this.imageList1.Images.Add(new Bitmap(16, 16));
            }
            // 
            // treeView1
            // 
            this.treeView1.Dock = DockStyle.Left;
            this.treeView1.Width = 220;
            this.treeView1.HideSelection = false;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            this.treeView1.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
            this.treeView1.MouseUp += new MouseEventHandler(this.treeView1_MouseUp);
            // 
            // tabControl1 and its pages
            // 
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Size = new Size(777, 640);
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            TabPage[] pages = { this.tabPage1, this.tabPage4, this.tabPage2, this.tabPage12, this.tabPage3, this.tabPage5, this.tabPage6,
                this.tabPage14, this.tabPage7, this.tabPage13, this.tabPage8, this.tabPage9, this.tabPage10, this.tabPage11 };
            foreach (TabPage page in pages)
            {
                page.Size = new Size(769, 614);
                page.UseVisualStyleBackColor = true;
            }
            this.tabPage1.Text = MELROTOR.Properties.Resources.strNetworkMap;
            this.tabPage2.Text = MELROTOR.Properties.Resources.Single;
            this.tabPage3.Text = MELROTOR.Properties.Resources.strSkyplot;
            this.tabPage4.Text = MELROTOR.Properties.Resources.strObsFiles;
            this.tabPage5.Text = MELROTOR.Properties.Resources.strPoints;
            this.tabPage6.Text = MELROTOR.Properties.Resources.strKnownPoints;
            this.tabPage7.Text = MELROTOR.Properties.Resources.strBaselines;
            this.tabPage8.Text = MELROTOR.Properties.Resources.strRepeatBaseline;
            this.tabPage9.Text = MELROTOR.Properties.Resources.strSyncLoop;
            this.tabPage10.Text = MELROTOR.Properties.Resources.strAsyncLoop;
            this.tabPage11.Text = MELROTOR.Properties.Resources.strEphemeris;
            this.tabPage12.Text = MELROTOR.Properties.Resources.strObsData;
            this.tabPage13.Text = MELROTOR.Properties.Resources.strBaselineResiduals;
            this.tabPage14.Text = MELROTOR.Properties.Resources.strRawPoints;
            this.tabPage2.AutoScroll = true;
            this.tabPage3.SizeChanged += new System.EventHandler(this.tabPage3_SizeChanged);
            this.tabPage5.Click += new System.EventHandler(this.tabPage5_Click);
            this.tabPage12.SizeChanged += new System.EventHandler(this.tabPage12_SizeChanged);
            this.tabPage13.SizeChanged += new System.EventHandler(this.tabPage13_SizeChanged);
            // 
            // tabPage1: map tools and the map
            // 
            this.panelMapTools.Dock = DockStyle.Top;
            this.panelMapTools.Height = 36;
            this.SetupToolButton(this.btnone, 0, MELROTOR.Properties.Resources.cursor_16x16, MELROTOR.Properties.Resources.strSelect, this.btnone_Click);
            this.SetupToolButton(this.btPan, 1, MELROTOR.Properties.Resources.cursor_hand_16x16, MELROTOR.Properties.Resources.strPan, this.btPan_Click);
            this.SetupToolButton(this.btZoomIn, 2, MELROTOR.Properties.Resources.magnifier_zoom_in_16x16, MELROTOR.Properties.Resources.strZoomIn, this.btZoomIn_Click);
            this.SetupToolButton(this.btZoomOut, 3, MELROTOR.Properties.Resources.magnifier_zoom_out_16x16, MELROTOR.Properties.Resources.strZoomOut, this.btZoomOut_Click);
            this.SetupToolButton(this.btZoomInRegion, 4, MELROTOR.Properties.Resources.selection_16x16, MELROTOR.Properties.Resources.strZoomInRegion, this.btZoomInRegion_Click);
            this.SetupToolButton(this.btZoomall, 5, MELROTOR.Properties.Resources.window_fullscreen_16x16, MELROTOR.Properties.Resources.strZoomAll, this.btZoomall_Click);
            this.SetupToolButton(this.btIsDrawGrid, 6, MELROTOR.Properties.Resources.grid_16x16, MELROTOR.Properties.Resources.strGrid, this.btIsDrawGrid_Click);
            this.SetupToolButton(this.btIsDrawErrorEllip, 7, MELROTOR.Properties.Resources.ellip, MELROTOR.Properties.Resources.strErrorEllipse, this.btIsDrawErrorEllip_Click);
            this.SetupToolButton(this.btIsDrawgoPts, 8, MELROTOR.Properties.Resources.klines, MELROTOR.Properties.Resources.strKinematicPoints, this.btIsDrawgoPts_Click);
            this.mapViewer1.Dock = DockStyle.Fill;
            this.mapViewer1.MouseClick += new MouseEventHandler(this.mapViewer1_MouseClick);
            this.mapViewer1.DoubleClick += new System.EventHandler(this.ctlMap1_DoubleClick);
            this.mapViewer1.Resize += new System.EventHandler(this.ctlMap1_Resize);
            this.mapViewer1.MouseEnter += new System.EventHandler(this.ctlMap1_MouseEnter);
            this.mapViewer1.MouseLeave += new System.EventHandler(this.ctlMap1_MouseLeave);
            this.tabPage1.Controls.Add(this.mapViewer1);
            this.tabPage1.Controls.Add(this.panelMapTools);
            // 
            // tabPage2: single point result (placed in frmWorkSpace_Load) and quality check
            // 
            this.label7.Text = "B";
            this.label8.Text = "L";
            this.label9.Text = "H(m)";
            this.label1.Text = "X(m)";
            this.label2.Text = "Y(m)";
            this.label3.Text = "Z(m)";
            this.label17.Text = "PDOP";
            this.label2.Click += new System.EventHandler(this.label2_Click);
            foreach (Label label in new Label[] { this.label4, this.label5, this.label6, this.label11, this.label10, this.label12 })
            {
                label.Text = "±";
            }
            foreach (Label label in new Label[] { this.label7, this.label8, this.label9, this.label1, this.label2, this.label3, this.label17,
                this.label4, this.label5, this.label6, this.label11, this.label10, this.label12 })
            {
                label.AutoSize = true;
                this.tabPage2.Controls.Add(label);
            }
            foreach (TextBox box in new TextBox[] { this.tbSingleB, this.tbSingleL, this.tbSingleH, this.tbSingleX, this.tbSingleY, this.tbSingleZ,
                this.tbStdB, this.tbStdL, this.tbStdH, this.tbStdX, this.tbStdY, this.tbStdZ, this.tbAvgPdop })
            {
                box.ReadOnly = true;
                this.tabPage2.Controls.Add(box);
            }
            this.SetupButton(this.btRecomputeSinglePos, MELROTOR.Properties.Resources.strRecompute, this.btRecomputeSinglePos_Click, this.tabPage2);
            this.SetupButton(this.btApplySiglePos, MELROTOR.Properties.Resources.strApply, this.btApplySiglePos_Click, this.tabPage2);
            this.SetupButton(this.btOutput, MELROTOR.Properties.Resources.strOutput, this.btOutput_Click, this.tabPage2);
            this.gbqulitycheck.Text = MELROTOR.Properties.Resources.strQualityCheck;
            this.tbQCContent.Multiline = true;
            this.tbQCContent.ReadOnly = true;
            this.tbQCContent.WordWrap = false;
            this.tbQCContent.ScrollBars = ScrollBars.Both;
            this.tbQCContent.Font = new Font(FontFamily.GenericMonospace, 9F);
            this.gbqulitycheck.Controls.Add(this.tbQCContent);
            this.SetupButton(this.btReQualityCk, MELROTOR.Properties.Resources.strQC, this.btReQualityCk_Click, this.gbqulitycheck);
            this.SetupButton(this.btQckHtmlReport, MELROTOR.Properties.Resources.strHtmlReport, this.btQualityReport_Click, this.gbqulitycheck);
            this.SetupButton(this.btQkReportDic, MELROTOR.Properties.Resources.strReportFolder, this.btQkReportDic_Click, this.gbqulitycheck);
            this.SetupButton(this.btQckSfileReport, MELROTOR.Properties.Resources.strSFile, this.btQckSfileReport_Click, this.gbqulitycheck);
            this.tabPage2.Controls.Add(this.ctlTimeSerialPloter1);
            this.tabPage2.Controls.Add(this.ctlStation1);
            this.tabPage2.Controls.Add(this.gbqulitycheck);
            // 
            // tabPage3: sky and SNR plots (placed in tabPage3_SizeChanged)
            // 
            this.ctlSkyPloter1.Size = new Size(300, 300);
            this.ctlSNRPloter1.Size = new Size(300, 300);
            this.label16.AutoSize = true;
            this.label16.Text = MELROTOR.Properties.Resources.strSkyplot;
            this.timesb.Scroll += new ScrollEventHandler(this.timesb_Scroll);
            this.tabPage3.Controls.Add(this.ctlSkyPloter1);
            this.tabPage3.Controls.Add(this.ctlSNRPloter1);
            this.tabPage3.Controls.Add(this.label16);
            this.tabPage3.Controls.Add(this.timesb);
            // 
            // tabPage4: observation files; columns 1, 10, 12 and 13 are edited in place
            // 
            SetupGrid(this.dataGridView1, this.tabPage4);
            this.dataGridView1.ReadOnly = false;
            AddColumns(this.dataGridView1, 110, MELROTOR.Properties.Resources.strFileName, MELROTOR.Properties.Resources.Str_pointname);
            AddColumns(this.dataGridView1, 50, MELROTOR.Properties.Resources.strType);
            AddColumns(this.dataGridView1, 130, MELROTOR.Properties.Resources.strStartTime, MELROTOR.Properties.Resources.strEndTime);
            AddColumns(this.dataGridView1, 70, MELROTOR.Properties.Resources.strDuration, MELROTOR.Properties.Resources.strEpochNum, MELROTOR.Properties.Resources.strInterval + "(s)");
            AddColumns(this.dataGridView1, 110, MELROTOR.Properties.Resources.strLatitude, MELROTOR.Properties.Resources.strLongitude);
            AddColumn(this.dataGridView1, new DataGridViewComboBoxColumn(), MELROTOR.Properties.Resources.strAntennaType, 140);
            AddColumns(this.dataGridView1, 110, MELROTOR.Properties.Resources.strReceiverType);
            AddColumn(this.dataGridView1, new DataGridViewComboBoxColumn(), MELROTOR.Properties.Resources.strMeasureType, 120);
            AddColumns(this.dataGridView1, 80, MELROTOR.Properties.Resources.Str_AntH, MELROTOR.Properties.Resources.strPhaseCenterHeight);
            foreach (DataGridViewColumn column in this.dataGridView1.Columns)
            {
                column.ReadOnly = column.Index != 1 && column.Index != 10 && column.Index != 12 && column.Index != 13;
            }
            this.dataGridView1.CellPainting += new DataGridViewCellPaintingEventHandler(this.dataGridView1_CellPainting);
            this.dataGridView1.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseDoubleClick);
            OnRowEnter(this.dataGridView1, this.dataGridView1_RowEnter);
            OnCellMouseUp(this.dataGridView1, this.dataGridView1_CellMouseUp);
            this.dataGridView1.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dataGridView1_EditingControlShowing);
            // 
            // tabPage5: stations; column 0 marks a control point
            // 
            SetupGrid(this.dataGridViewStation, this.tabPage5);
            AddColumn(this.dataGridViewStation, new DataGridViewImageColumn(), "", 30);
            AddColumns(this.dataGridViewStation, 110, MELROTOR.Properties.Resources.Str_pointname);
            AddColumns(this.dataGridViewStation, 120, "X(m)", "Y(m)", "Z(m)", "N(m)", "E(m)", "H(m)");
            OnRowEnter(this.dataGridViewStation, this.dataGridViewStation_RowEnter);
            this.dataGridViewStation.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.dataGridViewStation_CellMouseDoubleClick);
            OnCellMouseUp(this.dataGridViewStation, this.dataGridViewStation_CellMouseUp);
            // 
            // tabPage6: control points
            // 
            SetupGrid(this.dataGridViewControl, this.tabPage6);
            AddColumns(this.dataGridViewControl, 110, MELROTOR.Properties.Resources.Str_pointname);
            AddColumns(this.dataGridViewControl, 120, "N(m)", "E(m)", "H(m)", "X(m)", "Y(m)", "Z(m)", MELROTOR.Properties.Resources.strControlType);
            OnRowEnter(this.dataGridViewControl, this.dataGridViewControl_RowEnter);
            this.dataGridViewControl.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridViewControl_CellDoubleClick);
            OnCellMouseUp(this.dataGridViewControl, this.dataGridViewControl_CellMouseUp);
            // 
            // tabPage7: baselines
            // 
            SetupGrid(this.dataGridView3, this.tabPage7);
            AddColumns(this.dataGridView3, 45, MELROTOR.Properties.Resources.strEnable);
            AddColumns(this.dataGridView3, 110, MELROTOR.Properties.Resources.strBaselineName);
            AddColumns(this.dataGridView3, 50, MELROTOR.Properties.Resources.strType);
            AddColumns(this.dataGridView3, 80, MELROTOR.Properties.Resources.strStartPoint, MELROTOR.Properties.Resources.strEndPoint, MELROTOR.Properties.Resources.strDurationMin, MELROTOR.Properties.Resources.strStatus);
            AddColumns(this.dataGridView3, 100, MELROTOR.Properties.Resources.strSolutionType);
            AddColumns(this.dataGridView3, 60, "Ratio");
            AddColumns(this.dataGridView3, 85, "RMS(m)", "DX(m)", "DY(m)", "DZ(m)", MELROTOR.Properties.Resources.strErrorStd + "(m)", MELROTOR.Properties.Resources.strLength + "(m)", MELROTOR.Properties.Resources.strHorizontalLength + "(m)", MELROTOR.Properties.Resources.strHeightDiff + "(m)", MELROTOR.Properties.Resources.strRelativeError);
            OnCellMouseUp(this.dataGridView3, this.dataGridView3_CellMouseUp);
            OnRowEnter(this.dataGridView3, this.dataGridView3_RowEnter);
            this.dataGridView3.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.dataGridView3_CellMouseDoubleClick);
            // 
            // tabPage8: repeated baselines
            // 
            SetupGrid(this.dataGridViewRepeatedBaselines, this.tabPage8);
            AddColumns(this.dataGridViewRepeatedBaselines, 120, MELROTOR.Properties.Resources.strName);
            AddColumns(this.dataGridViewRepeatedBaselines, 60, MELROTOR.Properties.Resources.strStatus);
            AddColumns(this.dataGridViewRepeatedBaselines, 85, "dX(mm)", "dY(mm)", "dZ(mm)", "dL(mm)", MELROTOR.Properties.Resources.strAvgLength, MELROTOR.Properties.Resources.strTol + "(mm)", MELROTOR.Properties.Resources.strRelativeError);
            OnRowEnter(this.dataGridViewRepeatedBaselines, this.dataGridViewRepeatedBaselines_RowEnter);
            OnCellMouseUp(this.dataGridViewRepeatedBaselines, this.dataGridViewRepeatedBaselines_CellMouseUp);
            // 
            // tabPage9 and tabPage10: synchronous and asynchronous loops, one row per loop cell
            // 
            foreach (DataGridView grid in new DataGridView[] { this.dataGridViewSyncLoop, this.dataGridViewAsyncLoop })
            {
                SetupGrid(grid, grid == this.dataGridViewSyncLoop ? this.tabPage9 : this.tabPage10);
                AddColumns(grid, 120, MELROTOR.Properties.Resources.strLoopName);
                AddColumns(grid, 60, MELROTOR.Properties.Resources.strStatus);
                AddColumns(grid, 85, "Wx(mm)", "Wy(mm)", "Wz(mm)", "Ws(mm)", MELROTOR.Properties.Resources.strLoopTotalLength, MELROTOR.Properties.Resources.strComponentTol + "(mm)", MELROTOR.Properties.Resources.strLengthTol + "(mm)", MELROTOR.Properties.Resources.strRelativeError + "(ppm)");
            }
            OnRowEnter(this.dataGridViewSyncLoop, this.dataGridViewSyncLoop_RowEnter);
            OnRowEnter(this.dataGridViewAsyncLoop, this.dataGridViewAsyncLoop_RowEnter);
            // 
            // tabPage11: ephemerides
            // 
            SetupGrid(this.dataGridViewEphemeris, this.tabPage11);
            AddColumns(this.dataGridViewEphemeris, 120, MELROTOR.Properties.Resources.strName, MELROTOR.Properties.Resources.strType, "GPS", "GLONASS", "BDS", "Galileo");
            OnRowEnter(this.dataGridViewEphemeris, this.dataGridViewEphemeris_RowEnter);
            OnCellMouseUp(this.dataGridViewEphemeris, this.dataGridViewEphemeris_CellMouseUp);
            // 
            // tabPage12: observation data plot with its ruler and start/end labels
            // 
            this.SetupButton(this.btctlDataPloter_Back, MELROTOR.Properties.Resources.strUndo, this.btctlDataPloter_Back_Click, this.tabPage12);
            this.SetupButton(this.btctlDataPloter_ClearAll, MELROTOR.Properties.Resources.strClear, this.btctlDataPloter_ClearAll_Click, this.tabPage12);
            this.ctlDataPloter1.Bounds = new Rectangle(10, 44, 749, 490);
            this.ctlDataPloter1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ctlDataPloter1.SizeChanged += new System.EventHandler(this.ctlDataPloter1_SizeChanged);
            this.ctlDataPloter1.Enter += new System.EventHandler(this.ctlDataPloter1_Enter);
            this.ctlDataRuler1.Bounds = new Rectangle(55, 544, 659, 12);
            this.ctlDataRuler1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabPage12.Controls.Add(this.ctlDataPloter1);
            this.tabPage12.Controls.Add(this.ctlDataRuler1);
            this.SetupLabel(this.lbDataStartDate, 25, 566, AnchorStyles.Bottom | AnchorStyles.Left, this.tabPage12);
            this.SetupLabel(this.lbDataStartTime, 25, 584, AnchorStyles.Bottom | AnchorStyles.Left, this.tabPage12);
            this.SetupLabel(this.lbDataEndDate, 684, 566, AnchorStyles.Bottom | AnchorStyles.Right, this.tabPage12);
            this.SetupLabel(this.lbDataEndTime, 684, 584, AnchorStyles.Bottom | AnchorStyles.Right, this.tabPage12);
            // 
            // tabPage13: baseline data and residual plots (placed in tabPage13_SizeChanged)
            // 
            this.ctlBSDataPloter1.SizeChanged += new System.EventHandler(this.ctlBSDataPloter1_SizeChanged);
            this.ctlBSDataPloter1.Enter += new System.EventHandler(this.ctlBSDataPloter1_Enter);
            this.ctlBSResidualPloter1.SizeChanged += new System.EventHandler(this.ctlBSResidualPloter1_SizeChanged);
            this.tabPage13.Controls.Add(this.ctlBSDataPloter1);
            this.tabPage13.Controls.Add(this.ctlBSResidualPloter1);
            this.tabPage13.Controls.Add(this.ctlDataRuler2);
            this.SetupLabel(this.lbBSStartDate, 25, 0, AnchorStyles.Top | AnchorStyles.Left, this.tabPage13);
            this.SetupLabel(this.lbBSStartTime, 25, 0, AnchorStyles.Top | AnchorStyles.Left, this.tabPage13);
            this.SetupLabel(this.lbBSEndDate, 0, 0, AnchorStyles.Top | AnchorStyles.Left, this.tabPage13);
            this.SetupLabel(this.lbBSEndTime, 0, 0, AnchorStyles.Top | AnchorStyles.Left, this.tabPage13);
            this.SetupLabel(this.label14, 120, 0, AnchorStyles.Top | AnchorStyles.Left, this.tabPage13);
            this.label14.Text = "~";
            this.SetupLabel(this.label15, 310, 14, AnchorStyles.Top | AnchorStyles.Left, this.tabPage13);
            this.label15.Text = "：";
            this.SetupLabel(this.labelSolvelineName, 4, 14, AnchorStyles.Top | AnchorStyles.Left, this.tabPage13);
            this.SetupLabel(this.labelSolveResult, 345, 14, AnchorStyles.Top | AnchorStyles.Left, this.tabPage13);
            this.labelSolvelineName.Text = "";
            this.labelSolveResult.Text = "";
            this.SetupButton(this.btBsSetting, MELROTOR.Properties.Resources.StrSettings, this.btBsSetting_Click, this.tabPage13);
            this.SetupButton(this.button1, MELROTOR.Properties.Resources.strProcessing, this.button1_Click, this.tabPage13);
            this.SetupButton(this.btctlBSDataPloter1_back, MELROTOR.Properties.Resources.strUndo, this.btctlBSDataPloter1_back_Click, this.tabPage13);
            this.SetupButton(this.btctlBSDataPloter1_ClearAll, MELROTOR.Properties.Resources.strClear, this.btctlBSDataPloter1_ClearAll_Click, this.tabPage13);
            // 
            // tabPage14: raw RTK points
            // 
            this.panelRawTools.Dock = DockStyle.Top;
            this.panelRawTools.Height = 40;
            this.SetupButton(this.btnCSV, "CSV", this.btnCSV_Click, this.panelRawTools);
            this.SetupButton(this.btnHTML, "HTML", this.btnHTML_Click, this.panelRawTools);
            this.btnCSV.Bounds = new Rectangle(6, 6, 80, 28);
            this.btnHTML.Bounds = new Rectangle(92, 6, 80, 28);
            SetupGrid(this.dataGridViewRaw, this.tabPage14);
            AddColumns(this.dataGridViewRaw, 45, MELROTOR.Properties.Resources.strIndex);
            AddColumns(this.dataGridViewRaw, 100, MELROTOR.Properties.Resources.Str_pointname, "B", "L");
            AddColumns(this.dataGridViewRaw, 85, "H(m)", "x(m)", "y(m)", "h(m)", MELROTOR.Properties.Resources.strAntenna + "H(m)", MELROTOR.Properties.Resources.strBaseStation + "x(m)", MELROTOR.Properties.Resources.strBaseStation + "y(m)", MELROTOR.Properties.Resources.strBaseStation + "h(m)");
            AddColumns(this.dataGridViewRaw, 100, MELROTOR.Properties.Resources.strBaseStation + "B", MELROTOR.Properties.Resources.strBaseStation + "L");
            AddColumns(this.dataGridViewRaw, 85, MELROTOR.Properties.Resources.strBaseStation + "H(m)", MELROTOR.Properties.Resources.Str_AntH, MELROTOR.Properties.Resources.strMeasureType, MELROTOR.Properties.Resources.strSolutionType, "IC", "SC", "EC", "AIC", "BC");
            AddColumns(this.dataGridViewRaw, 130, MELROTOR.Properties.Resources.strDateTime);
            this.tabPage14.Controls.Add(this.panelRawTools);
            // 
            // contextMenuStrip_Obsfile
            // 
            ToolStripMenuItem toolStripMenuItem2 = new ToolStripMenuItem("RINEX", null, this.toolStripMenuItem2_Click, "toolStripMenuItem2");
            toolStripMenuItem2.DropDownItems.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strConvertToRinex, null, this.ToolStripMenuItem_ConvertRinex_Click, "ToolStripMenuItem_ConvertRinex"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strConvertSettings, null, this.ToolStripMenuItem_RinexConvertSet_Click, "ToolStripMenuItem_RinexConvertSet"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strOpenRinexFolder, null, this.ToolStripMenuItem_OpenRinexFolder_Click, "ToolStripMenuItem_OpenRinexFolder")});
            this.contextMenuStrip_Obsfile.Items.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strProperties, null, this.cMenuObsfileSetting_Click, "cMenuObsfileSetting"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strOpenFile, null, this.tMenuOpenFile_Click, "tMenuOpenFile"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strSwitchStaticDynamic, null, this.TStripMenuItem_ConvertSDType_Click, "TStripMenuItem_ConvertSDType"),
                new ToolStripSeparator(),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.Single, null, this.tMenuSinglePos_Click, "tMenuSinglePos"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strSinglePosResult, null, this.tMenuShowSinglePosResult_Click, "tMenuShowSinglePosResult"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strQualityCheck, null, this.tMenuReQcCheck_Click, "tMenuReQcCheck"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strObsDataPlot, null, this.tMenuObsPlot_Click, "tMenuObsPlot"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strSkyplot, null, this.tMenuSkyPlot_Click, "tMenuSkyPlot"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strRereadSkyplot, null, this.toolStripMenuSkyPlot_Click, "toolStripMenuSkyPlot"),
                new ToolStripSeparator(),
                toolStripMenuItem2,
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strLoadRSPFile, null, this.ToolStripMenuItem_loadRSP_Click, "ToolStripMenuItem_loadRSP"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strViewStopGo, null, this.ToolStripMenuItem_ViewGoStopInfo_Click, "ToolStripMenuItem_ViewGoStopInfo"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strDeleteStopGo, null, this.ToolStripMenuItem_DeGoStopInfo_Click, "ToolStripMenuItem_DeGoStopInfo"),
                new ToolStripSeparator(),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strDelete, null, this.cMenuObsfileDelete_Click, "cMenuObsfileDelete")});
            // 
            // contextMenu_Station
            // 
            this.contextMenu_Station.Items.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strProperties, null, this.cMenuItemProparty_Click, "cMenuItemProparty"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strConvertToControl, null, this.cMenuItemConvertToControl_Click, "cMenuItemConvertToControl"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strDeleteControlPoint, null, this.ToolStripMenuItem_DeletControlPoint_Click, "ToolStripMenuItem_DeletControlPoint"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strExportErrorEllipse, null, this.ToolStripMenuItem_ErrEli_Click, "ToolStripMenuItem_ErrEli"),
                new ToolStripSeparator(),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strDelete, null, this.cMenuItemDeleteStation_Click, "cMenuItemDeleteStation")});
            // 
            // contextMenu_ControlPoint
            // 
            this.contextMenu_ControlPoint.Items.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strProperties, null, this.cMenuItemCPProperty_Click, "cMenuItemCPProperty"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strNew, null, this.cMenuItemCPNewCP_Click, "cMenuItemCPNewCP"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strImport, null, this.cMenuItemCPLoadFromCPFile_Click, "cMenuItemCPLoadFromCPFile"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strSave, null, this.cMenuItemCPSave_Click, "cMenuItemCPSave"),
                new ToolStripSeparator(),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strDelete, null, this.cMenuItemCPDelete_Click, "cMenuItemCPDelete")});
            // 
            // contextMenuStrip_SingleBaseline
            // 
            this.contextMenuStrip_SingleBaseline.Items.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strSolveBaseline, null, this.btSolveBaseline_Click, "btSolveBaseline"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strProcessingOptions, null, this.btBaselineSolveSetting_Click, "btBaselineSolveSetting"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strReverse, null, this.btchangestartend_Click, "btchangestartend"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strDisable, null, this.btDisable_Click, "btDisable"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strEnable, null, this.btEnable_Click, "btEnable"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strObsDataPlot, null, this.ToolStripMenuItem_BsObsPlot_Click, "ToolStripMenuItem_BsObsPlot"),
                new ToolStripSeparator(),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strBaselineReport, null, this.btReport_Click, "btReport"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strReportOptions, null, this.btReportOption_Click, "btReportOption"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strExportKinematicCoord, null, this.btDynamicExport_Click, "btDynamicExport"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strExportPPKFile, null, this.btDynamicExportforHiRTK_Click, "btDynamicExportforHiRTK"),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strOpenReportFolder, null, this.btOpenReportFolder_Click, "btOpenReportFolder"),
                new ToolStripSeparator(),
                new ToolStripMenuItem(MELROTOR.Properties.Resources.strDelete, null, this.btDelete_Click, "btDelete")});
            // 
            // contextMenuStrip_Map
            // 
            this.contextMenuStrip_Map.Items.Add(new ToolStripMenuItem(MELROTOR.Properties.Resources.strSavePicture, null, this.savepicToolStripMenuItem_Click, "savepicToolStripMenuItem"));
            // 
            // frmWorkSpace
            // 
            this.tabControl1.TabPages.AddRange(pages);
            this.ClientSize = new Size(1000, 640);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.treeView1);
            this.Text = MELROTOR.Properties.Resources.strWorkSpace;
            this.Load += new System.EventHandler(this.frmWorkSpace_Load);
            this.FormClosing += new FormClosingEventHandler(this.frmWorkSpace_FormClosing);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A picture box that acts as a map tool button on panelMapTools; the frame sinks while it is pressed.
        /// </summary>
        private void SetupToolButton(PictureBox button, int index, Image image, string tip, System.EventHandler click)
        {
            button.Bounds = new Rectangle(4 + index * 36, 2, 32, 32);
            button.BorderStyle = BorderStyle.FixedSingle;
            button.BackgroundImage = image;
            button.BackgroundImageLayout = ImageLayout.Zoom;
            this.toolTip1.SetToolTip(button, tip);
            button.Click += click;
            button.MouseDown += new MouseEventHandler(this.btZoomInRegion_MouseDown);
            button.MouseUp += new MouseEventHandler(this.btZoomInRegion_MouseUp);
            button.MouseLeave += new System.EventHandler(this.btZoomInRegion_MouseUp);
            this.panelMapTools.Controls.Add(button);
        }

        private void SetupButton(Button button, string text, System.EventHandler click, Control parent)
        {
            button.Text = text;
            button.UseVisualStyleBackColor = true;
            button.Click += click;
            parent.Controls.Add(button);
        }

        private void SetupLabel(Label label, int left, int top, AnchorStyles anchor, Control parent)
        {
            label.AutoSize = true;
            label.Text = "-";
            label.Location = new Point(left, top);
            label.Anchor = anchor;
            parent.Controls.Add(label);
        }

        /// <summary>
        /// Read-only, whole-row selection, rows only added by the code; fills its tab page.
        /// </summary>
        private static void SetupGrid(DataGridView grid, TabPage page)
        {
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeRows = false;
            grid.ReadOnly = true;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.BackgroundColor = SystemColors.Window;
            grid.RowHeadersWidth = 50;
            grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            page.Controls.Add(grid);
        }

        // Hands each mouse-up on the grid to handler as a mouse-up on the cell or row header it hits: Mono raises
        // CellMouseUp for no click on a row header, so rows picked or right-clicked there would not be handed on.
        private static void OnCellMouseUp(DataGridView grid, DataGridViewCellMouseEventHandler handler)
        {
            grid.MouseUp += (sender, e) =>
            {
                DataGridView.HitTestInfo hit = grid.HitTest(e.X, e.Y);
                handler(sender, new DataGridViewCellMouseEventArgs(hit.ColumnIndex, hit.RowIndex, e.X, e.Y, e));
            };
        }

        // Hands on only the row entries of a shown grid: Mono also raises RowEnter when a grid's page is taken away or
        // put back (its binding context changes), which would move the tree away from the node just picked.
        private static void OnRowEnter(DataGridView grid, DataGridViewCellEventHandler handler)
        {
            grid.RowEnter += (sender, e) =>
            {
                if (grid.Visible && grid.Parent.Parent != null)
                {
                    handler(sender, e);
                }
            };
        }

        private static void AddColumns(DataGridView grid, int width, params string[] headers)
        {
            foreach (string header in headers)
            {
                AddColumn(grid, new DataGridViewTextBoxColumn(), header, width);
            }
        }

        private static void AddColumn(DataGridView grid, DataGridViewColumn column, string header, int width)
        {
            column.HeaderText = header;
            column.Width = width;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            grid.Columns.Add(column);
        }

        #endregion

        private TreeView treeView1;
        private ImageList imageList1;
        private Splitter splitter1;
        private ToolTip toolTip1;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private TabPage tabPage5;
        private TabPage tabPage6;
        private TabPage tabPage7;
        private TabPage tabPage8;
        private TabPage tabPage9;
        private TabPage tabPage10;
        private TabPage tabPage11;
        private TabPage tabPage12;
        private TabPage tabPage13;
        private TabPage tabPage14;
        private Panel panelMapTools;
        private PictureBox btnone;
        private PictureBox btPan;
        private PictureBox btZoomIn;
        private PictureBox btZoomOut;
        private PictureBox btZoomInRegion;
        private PictureBox btZoomall;
        private PictureBox btIsDrawGrid;
        private PictureBox btIsDrawErrorEllip;
        private PictureBox btIsDrawgoPts;
        public Graphic.MapViewer mapViewer1;
        private ctlTimeSerialPloter ctlTimeSerialPloter1;
        private ctlStation ctlStation1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label14;
        private Label label15;
        private Label label16;
        private Label label17;
        private TextBox tbSingleB;
        private TextBox tbSingleL;
        private TextBox tbSingleH;
        private TextBox tbSingleX;
        private TextBox tbSingleY;
        private TextBox tbSingleZ;
        private TextBox tbStdB;
        private TextBox tbStdL;
        private TextBox tbStdH;
        private TextBox tbStdX;
        private TextBox tbStdY;
        private TextBox tbStdZ;
        private TextBox tbAvgPdop;
        private Button btRecomputeSinglePos;
        private Button btApplySiglePos;
        private Button btOutput;
        private GroupBox gbqulitycheck;
        private TextBox tbQCContent;
        private Button btReQualityCk;
        private Button btQckHtmlReport;
        private Button btQkReportDic;
        private Button btQckSfileReport;
        private ctlSkyPloter ctlSkyPloter1;
        private ctlSNRPloter ctlSNRPloter1;
        private HScrollBar timesb;
        public DataGridView dataGridView1;
        private DataGridView dataGridViewStation;
        private DataGridView dataGridViewControl;
        public DataGridView dataGridView3;
        private DataGridView dataGridViewRepeatedBaselines;
        private DataGridView dataGridViewSyncLoop;
        private DataGridView dataGridViewAsyncLoop;
        private DataGridView dataGridViewEphemeris;
        private ctlDataPloter ctlDataPloter1;
        private ctlDataRuler ctlDataRuler1;
        private Button btctlDataPloter_Back;
        private Button btctlDataPloter_ClearAll;
        private Label lbDataStartDate;
        private Label lbDataStartTime;
        private Label lbDataEndDate;
        private Label lbDataEndTime;
        private ctlBSDataPloter ctlBSDataPloter1;
        private ctlBSResidualPloter ctlBSResidualPloter1;
        private ctlDataRuler ctlDataRuler2;
        private Label lbBSStartDate;
        private Label lbBSStartTime;
        private Label lbBSEndDate;
        private Label lbBSEndTime;
        private Label labelSolvelineName;
        private Label labelSolveResult;
        private Button btBsSetting;
        private Button button1;
        private Button btctlBSDataPloter1_back;
        private Button btctlBSDataPloter1_ClearAll;
        private Panel panelRawTools;
        private Button btnCSV;
        private Button btnHTML;
        private DataGridView dataGridViewRaw;
        private ContextMenuStrip contextMenuStrip_Obsfile;
        private ContextMenuStrip contextMenu_Station;
        private ContextMenuStrip contextMenu_ControlPoint;
        private ContextMenuStrip contextMenuStrip_SingleBaseline;
        private ContextMenuStrip contextMenuStrip_Map;
    }
}

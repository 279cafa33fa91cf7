/*
 * Builds the main window in code: a menu, a split with the workspace on top and the message bar
 * below, and handlers that route commands to the shared Document state and to the workspace
 * singleton. The current project lives in Document.ProcessMain and its network adjustment in
 * Document.AjustMain. SetProject fills both, CloseProject clears them, and every command listed in
 * projectItems is enabled only while ProcessMain is set. File imports run on a worker thread while
 * frmImportFiles shows progress. Reports are written by builder classes and then opened with the
 * system's associated program.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PostProcess;
using BaseObsData;
using MELROTOR.Properties;

namespace MELROTOR
{
    /// <summary>
    /// 主窗口：菜单，上面是工作区，下面是消息栏。两者都是DockContent；DockPanel在Mono下要用NuGet上没有的主题，
    /// 所以这里把它们作为非顶层的子窗体停靠在分隔容器的两个面板里。
    /// 工程的新建、打开、保存和关闭，观测与导航文件的导入，设置，以及工作区公共处理函数的菜单入口。
    /// </summary>
    public class frmMain : Form
    {
        private static frmMain s_Instance;
        /// <summary>
        /// Created lazily on first access. The constructor is private, so this property is the only
        /// way to get the window.
        /// </summary>
        public static frmMain Instance
        {
            get
            {
                if (s_Instance == null)
                    s_Instance = new frmMain();
                return s_Instance;
            }
        }

        private MenuStrip menuStrip1 = new MenuStrip();
        private SplitContainer splitContainer1 = new SplitContainer();
        /// <summary>只在有工程时可用的菜单</summary>
        private ToolStripItem[] projectItems;
        /// <summary>
        /// The project extension serves as both the label and the pattern of the single filter
        /// entry.
        /// </summary>
        private const string ProjectFilter = "*" + PostProjectDoc.ProjectFileExtension + "|*" + PostProjectDoc.ProjectFileExtension;

        private frmMain()
        {
            Text = "MELROTOR";
            ClientSize = new Size(1200, 800);
            StartPosition = FormStartPosition.CenterScreen;

            // Kept in variables so they can also be put in projectItems and enabled together.
            ToolStripMenuItem save = Item(Resources.strSave, (s, e) => SaveProject());
            ToolStripMenuItem close = Item(Resources.strClose, ToolStripMenuItem_ClosePro_Click);
            ToolStripMenuItem import = Item(Resources.strImport, ImportFiles_Click);
            ToolStripMenuItem loops = Item(Resources.strLoopLines, LoopLines_Click);
            ToolStripMenuItem project = new ToolStripMenuItem(Resources.strProjectMenu);
            project.DropDownItems.AddRange(new ToolStripItem[] {
                Item(Resources.strNewProject, NewProject_Click),
                Item(Resources.strOpenProject, OpenProject_Click),
                save, close, new ToolStripSeparator(), import, loops, new ToolStripSeparator(),
                Item(Resources.StrSettings, Settings_Click), new ToolStripSeparator(),
                Item(Resources.strExit, (s, e) => Close()) });
            ToolStripMenuItem baseline = new ToolStripMenuItem(Resources.strBaselineSolve);
            baseline.DropDownItems.AddRange(new ToolStripItem[] {
                Item(Resources.strBaselineSolveSelected, (s, e) => frmWorkSpace.Instance.btSolveBaseline_Click(s, e)),
                Item(Resources.strReport, (s, e) => frmWorkSpace.Instance.btReport_Click(s, e)),
                Item(Resources.strReportOptions, btBaselineReportOptions_Click),
                Item(Resources.strLoadRSPFile, (s, e) => frmWorkSpace.Instance.ToolStripMenuItem_loadRSP_Click(s, e)) });
            ToolStripMenuItem points = new ToolStripMenuItem(Resources.strPoints);
            points.DropDownItems.AddRange(new ToolStripItem[] {
                Item(Resources.strLoadControlPoints, (s, e) => frmWorkSpace.Instance.cMenuItemCPLoadFromCPFile_Click(s, e)),
                Item(Resources.strSaveControlPoints, (s, e) => frmWorkSpace.Instance.SaveCPFile()), new ToolStripSeparator(),
                Item(Resources.strOpenRawFile, OpenRawFile_Click),
                Item(Resources.strUpdateRawPoints, UpdateRawPoints_Click) });
            ToolStripMenuItem adjust = new ToolStripMenuItem(Resources.strAdjustment);
            adjust.DropDownItems.AddRange(new ToolStripItem[] {
                Item(Resources.strAdjust, (s, e) => Adjust(null)),
                Item(Resources.strFreeAdjustInWGS84, (s, e) => Adjust(NetAdjust.AdjustType.FreeAjust)),
                Item(Resources.strConstrantAdjustInWGS84, (s, e) => Adjust(NetAdjust.AdjustType.WGS84ConstrantAdjust)),
                Item(Resources.strConstrant3DNetAdjustInLocal, (s, e) => Adjust(NetAdjust.AdjustType.LocalConstrantAdjust)),
                Item(Resources.strConstrant2DNetAdjustInLocal, (s, e) => Adjust(NetAdjust.AdjustType.Local2DAdjust)) });
            ToolStripMenuItem adjustReport = new ToolStripMenuItem(Resources.strAdjustReport);
            adjustReport.DropDownItems.AddRange(new ToolStripItem[] {
                Item(Resources.strFreeAdjustInWGS84, (s, e) => AdjustReport(Document.AjustMain.AdjustResultMa.AdjustResultFree, Resources.strFreeAdjustInWGS84)),
                Item(Resources.strConstrantAdjustInWGS84, (s, e) => AdjustReport(Document.AjustMain.AdjustResultMa.AdjustResult84Cont, Resources.strConstrantAdjustInWGS84)),
                Item(Resources.strConstrant3DNetAdjustInLocal, (s, e) => AdjustReport(Document.AjustMain.AdjustResultMa.AdjustResultLocalCont, Resources.strConstrant3DNetAdjustInLocal)),
                Item(Resources.strConstrant2DNetAdjustInLocal, (s, e) => AdjustReport(Document.AjustMain.AdjustResultMa.AdjustResult2D, Resources.strConstrant2DNetAdjustInLocal)) });
            ToolStripMenuItem report = new ToolStripMenuItem(Resources.strReport);
            report.DropDownItems.AddRange(new ToolStripItem[] {
                adjustReport, Item(Resources.strProjectReport, ProjectReport_Click), new ToolStripSeparator(),
                Item(Resources.strReportOptions, btBaselineReportOptions_Click) });
            ToolStripMenuItem view = new ToolStripMenuItem(Resources.strView);
            view.DropDownItems.Add(Item(Resources.strRefreshMap, (s, e) => frmWorkSpace.Instance.UpdatePlot()));
            menuStrip1.Items.AddRange(new ToolStripItem[] { project, baseline, points, adjust, report, view });
            // New, Open, Settings and Exit are left out of this list, so they stay usable without
            // a project.
            projectItems = new ToolStripItem[] { save, close, import, loops, baseline, points, adjust, report, view };

            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Orientation = Orientation.Horizontal;
            // Fixing Panel2 keeps the message bar's height when the window is resized, so only the
            // workspace grows.
            splitContainer1.FixedPanel = FixedPanel.Panel2;
            // Order matters for docking: the control added last docks first, so the menu strip
            // takes the top edge and the split fills what is left below it.
            Controls.Add(splitContainer1);
            Controls.Add(menuStrip1);
            MainMenuStrip = menuStrip1;
            Host(frmWorkSpace.Instance, splitContainer1.Panel1);
            Host(frmMessageBar.Instance, splitContainer1.Panel2);

            Load += frmMain_Load;
            Shown += frmMain_Shown;
            FormClosing += frmMain_FormClosing;
        }

        private static ToolStripMenuItem Item(string text, EventHandler click)
        {
            return new ToolStripMenuItem(text, null, click);
        }

        private static void Host(Form form, Control panel)
        {
            // A top-level Form cannot be added to another control's Controls collection, because
            // Add throws, so it is made a child first.
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;
            panel.Controls.Add(form);
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // Leaves 160 pixels for the message bar. For example, a container 770 high puts the
            // splitter at 610.
            splitContainer1.SplitterDistance = splitContainer1.Height - 160;
            // Hosted child forms stay invisible until Show is called.
            frmMessageBar.Instance.Show();
            frmWorkSpace.Instance.Show();
            frmWorkSpace.Instance.ChangeUnitLabel();
            // No project is open yet at load, so the project commands start disabled.
            EnableProjectItems();
        }

        /// <summary>Program.Main打开的最后的工程在窗口有了句柄之后才交给工作区</summary>
        private void frmMain_Shown(object sender, EventArgs e)
        {
            if (Document.ProcessMain != null)
                SetProject(Document.ProcessMain);
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The window stays open when the user picks Cancel in the save prompt.
            e.Cancel = !CloseProject();
        }

        private void EnableProjectItems()
        {
            foreach (ToolStripItem item in projectItems)
                item.Enabled = Document.ProcessMain != null;
        }

        /// <summary>
        /// 设为当前工程：RINEX转换的目录回到工程的Rinex目录，平差对象用工程的坐标系参数，读入工程目录里保存的控制点与平差数据；消息栏接收工程消息，工作区显示工程。
        /// </summary>
        private void SetProject(PostProjectDoc doc)
        {
            // The global temporary parameters are copied into the project first, because the
            // adjustment below takes them back from the project.
            doc.ProInfo.myTempPar = Document.myTempPar;
            Document.ProcessMain = doc;
            Code.RinexBuilder.RnxPath = "";
            // A fresh adjustment object per project keeps no results from a previous one.
            // ProMainDirect is joined to the file name without a separator, so it must already end
            // with one.
            Document.AjustMain = new NetAdjust.NetAdjustMain();
            Document.AjustMain.myDatumPar = doc.ProInfo.myDatumPar;
            Document.AjustMain.myTempPar = doc.ProInfo.myTempPar;
            if (File.Exists(doc.ProInfo.ProMainDirect + "Adjust.bin"))
                Document.AjustMain.GetSavedAdjustData(doc.ProInfo.ProMainDirect + "Adjust.bin");
            Document.AjustMain.SetProjectPath(doc.ProInfo.ProMainDirect);
            // Old messages are cleared before the bar registers for this project's messages.
            frmMessageBar.Instance.ClearMessages();
            frmMessageBar.Instance.RegMessage();
            frmWorkSpace.Instance.Show();
            frmWorkSpace.Instance.mapViewer1.myDatumPar = doc.ProInfo.myDatumPar;
            // Called after Document.ProcessMain is set, just as CloseProject calls it after
            // clearing, so the tree follows the current project.
            frmWorkSpace.Instance.InitMenuTree();
            Text = "MELROTOR - " + doc.ProInfo.ProName;
            EnableProjectItems();
            Document.Save();
        }

        private void SaveProject()
        {
            // Saves the project, then its adjustment data, then the global document. It needs an
            // open project, which the enabled state of Save guarantees.
            Document.ProcessMain.SaveDocToPath();
            Document.AjustMain.SaveAdjustData();
            Document.Save();
        }

        /// <summary>关闭当前工程，未保存时先询问；取消时返回false</summary>
        private bool CloseProject()
        {
            // With no project there is nothing to ask, so closing the project or exiting goes
            // ahead.
            if (Document.ProcessMain == null)
                return true;
            if (!Document.ProcessMain.IsProjectSaved)
            {
                DialogResult r = MessageBox.Show(string.Format(Resources.strSaveProjectAsk, Document.ProcessMain.ProInfo.ProName), Resources.strNotice,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (r == DialogResult.Cancel)
                    return false;
                // Answering No discards the changes and still closes.
                if (r == DialogResult.Yes)
                    SaveProject();
            }
            // Both globals are cleared before the views refresh, so the tree and the map redraw
            // empty.
            Document.ProcessMain = null;
            Document.AjustMain = null;
            frmWorkSpace.Instance.InitMenuTree();
            frmWorkSpace.Instance.mapViewer1.BeginDraw();
            frmMessageBar.Instance.ClearMessages();
            Text = "MELROTOR";
            EnableProjectItems();
            return true;
        }

        public void ToolStripMenuItem_ClosePro_Click(object sender, EventArgs e)
        {
            CloseProject();
        }

        public void btBaselineReportOptions_Click(object sender, EventArgs e)
        {
            frmBaselineReportOptions.Instance.ShowDialog(this);
        }

        /// <summary>选择目录并输入名称，在该目录下建立同名的工程目录</summary>
        private void NewProject_Click(object sender, EventArgs e)
        {
            // A save dialog is used only to choose a folder and type a name. OverwritePrompt is
            // off because no file of that name has to exist or be replaced.
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = Resources.strNewProject + " - " + Resources.strProjectName;
            dlg.Filter = ProjectFilter;
            dlg.OverwritePrompt = false;
            if (dlg.ShowDialog(this) != DialogResult.OK)
                return;
            // For example, choosing Site1 in folder D:\Work gives dir D:\Work and name Site1, and
            // the project folder becomes D:\Work\Site1.
            string dir = Path.GetDirectoryName(dlg.FileName);
            string name = Path.GetFileNameWithoutExtension(dlg.FileName);
            if (name.Trim() == "")
            {
                MessageBox.Show(Resources.strInputInvalid, Resources.strNotice, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The current project is closed only after the name passes the check. Cancelling the
            // save prompt abandons the new project.
            if (!CloseProject())
                return;
            // An existing folder of that name is used only after the user confirms.
            if (Directory.Exists(Path.Combine(dir, name)) &&
                MessageBox.Show(Resources.msgExsitProject, Resources.strNotice, MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            PostProjectDoc doc = new PostProjectDoc(dir, name);
            // Written to disk before it becomes the current project.
            doc.SaveDocToPath();
            SetProject(doc);
        }

        private void OpenProject_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = Resources.strOpenProject;
            dlg.Filter = ProjectFilter;
            // The current project is closed only after a file is chosen. If that close is
            // cancelled, nothing is opened.
            if (dlg.ShowDialog(this) != DialogResult.OK || !CloseProject())
                return;
            PostProjectDoc doc;
            try
            {
                // Any exception while reading shows a message. The previous project is already
                // closed by then, so no project stays open.
                doc = PostProjectDoc.OpenProject(dlg.FileName);
            }
            catch (Exception)
            {
                MessageBox.Show(Resources.strFailedtoOpenProject);
                return;
            }
            SetProject(doc);
        }

        /// <summary>导入观测文件与导航文件：工作线程读入，进度窗口可以取消</summary>
        private void ImportFiles_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = Resources.strImportFiles;
            dlg.Filter = Resources.strObservationFiles + "|*.*";
            // With the *.* filter and Multiselect on, any mix of files can be picked in one go.
            dlg.Multiselect = true;
            dlg.InitialDirectory = Document.defaultLoadFileDir;
            if (dlg.ShowDialog(this) != DialogResult.OK)
                return;
            string[] files = dlg.FileNames;
            // The worker uses this local rather than reading Document.ProcessMain itself.
            PostProjectDoc doc = Document.ProcessMain;
            // 进度窗口在构造时订阅进度消息，所以先于工作线程建立
            frmImportFiles fm = new frmImportFiles();
            fm.Text = Resources.strReadingFile;
            Thread t = new Thread(() => doc.LoadObsFile(files));
            // The worker takes the application's language and formatting cultures, which also
            // control how it formats and parses numbers.
            t.CurrentUICulture = CultureInfo.CreateSpecificCulture(Document.GetUILanguageString());
            t.CurrentCulture = CultureInfo.CreateSpecificCulture(Document.GetThreadLanguageString());
            t.Start();
            // ShowDialog blocks until the last overall step returns OK or Cancel returns Abort. On
            // Abort, loading is stopped again here.
            if (fm.ShowDialog(this) == DialogResult.Abort)
                doc.StopLoadObsFile();
            // 取消后读完当前文件才停止，等它结束再刷新
            t.Join();
            // Runs after both a finished import and a cancelled one.
            frmWorkSpace.Instance.UPdateAll();
        }

        /// <summary>闭合环的基线数（最少、最多）：改后重新搜索闭合环</summary>
        private void LoopLines_Click(object sender, EventArgs e)
        {
            using (frmloopLins f = new frmloopLins())
                if (f.ShowDialog(this) == DialogResult.OK)
                {
                    // Loops and repeats are recomputed only when the dialog is confirmed, and the
                    // project is then marked unsaved.
                    Document.ProcessMain.UpdateRepeatAndLoops();
                    Document.ProcessMain.IsProjectSaved = false;
                    frmWorkSpace.Instance.UPdateAll();
                }
        }

        /// <summary>
        /// 网平差：工程的测站与解算合格的静态基线（向量与协方差）交给平差对象，自动平差（type为空）或按type平差，
        /// 平差的消息进消息栏；之后工作区显示平差结果
        /// </summary>
        private void Adjust(NetAdjust.AdjustType? type)
        {
            NetAdjust.NetAdjustMain adj = Document.AjustMain;
            // Earlier points and lines are cleared, so each run uses only the current stations and
            // baselines.
            adj.ClearAllAjustData();
            foreach (Station st in Document.ProcessMain.StationList)
                adj.AddOneAjustPoint(st.StationName, st.WGSSpatialPosition, st.LocalPlanePosition);
            foreach (BaseLine b in Document.ProcessMain.BaselineList)
            {
                // Only StaticLine baselines that are not forbidden and whose solution is eligible
                // go into the network. Other BaseLine types are skipped.
                StaticLine l = b as StaticLine;
                if (l == null || l.isForbidden || !l.SolveResultManage.IsEligible)
                    continue;
                // Takes the last solution: the vector components and their covariance DXYZ,
                // between the reference and moving stations' names.
                StaticSloveBaseResult r = l.SolveResultManage.GetLastResult();
                adj.AddOne3DLine(l.LineName, l.RefObsfile.ObsStationName, l.MovObsfile.ObsStationName, r.DX, r.DY, r.DZ, r.DXYZ);
            }
            // A null type, from the plain Adjust item, starts the automatic adjustment. Otherwise
            // only the chosen adjustment runs.
            if (type == null)
                adj.BeginAutoAdjust();
            else
                adj.BeginOneNetAdjust(type.Value);
            Document.ProcessMain.IsProjectSaved = false;
            frmWorkSpace.Instance.UPdateAll();
        }

        /// <summary>平差报告：一种平差的结果，格式（TXT、HTML、Word）随报表设置，写在工程目录下，标题与文件名是平差的名称</summary>
        private void AdjustReport(NetAdjust.AdjustBaseResult result, string title)
        {
            // Without a result of this kind, only a message is shown.
            if (result == null)
            {
                MessageBox.Show(Resources.strAdjustResultNotFind);
                return;
            }
            AdjustReportConfig cfg = new AdjustReportConfig();
            // Only the format comes from the baseline report options. The rest of the config keeps
            // its defaults.
            cfg.format = frmBaselineReportOptions.Instance.config.format;
            string path;
            // The builder returns the written file through path, which is then opened.
            AdjustReportBuilder.OutPutReport(title, result, cfg, out path, Document.AjustMain.AjustConfig);
            OpenReport(path);
        }

        /// <summary>工程报告：保存对话框的文件类型选择格式（文本、HTML、Word、PDF），文件名是报告的标题</summary>
        private void ProjectReport_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = Resources.strProjectReport;
            dlg.Filter = Resources.strProReportTxt + "|" + Resources.strProReportHtm + "|" + Resources.strProReportWord + "|" + Resources.strProReportPDF;
            dlg.InitialDirectory = Document.ProcessMain.ProInfo.ReportDirect;
            dlg.FileName = Document.ProcessMain.ProInfo.ProName;
            // FilterIndex starts at 1, so the text entry, index 1, becomes report type 0. The four
            // filter entries must keep the order of PrjReportArgs.OutReportType. Only the bare
            // name is passed on as the title, not the folder chosen in the dialog.
            if (dlg.ShowDialog(this) == DialogResult.OK)
                ProjectReport(dlg.FilterIndex - 1, Path.GetFileNameWithoutExtension(dlg.FileName));
        }

        /// <summary>
        /// 工程报告（type为PrjReportArgs.OutReportType）写在工程的报告目录下；Word与由它转成的PDF所含的部分先在frmExportWordOption中选定
        /// </summary>
        private void ProjectReport(int type, string title)
        {
            // Types from WordType onward (Word and then PDF, in filter order) first ask which
            // sections to include. Cancelling that dialog writes no report.
            if (type >= (int)PrjReportArgs.OutReportType.WordType)
                using (frmExportWordOption f = new frmExportWordOption())
                    if (f.ShowDialog(this) != DialogResult.OK)
                        return;
            string path;
            ProjectReportBuilder.OutPutReport(type, title, Document.ProcessMain, Document.AjustMain, out path, Document.AjustMain.AjustConfig);
            OpenReport(path);
        }

        /// <summary>打开写好的报告；没有打开它的程序时（如Mono下）报告照样留着</summary>
        private static void OpenReport(string path)
        {
            // A missing file is skipped. Process.Start on a document path opens it with the
            // associated program, and the Win32Exception thrown when there is none is swallowed.
            if (File.Exists(path))
                try
                {
                    System.Diagnostics.Process.Start(path);
                }
                catch (System.ComponentModel.Win32Exception)
                {
                }
        }

        /// <summary>打开RTK原始点文件（手簿的测量点文件）到工程，点的顺序先在frmhisurveyFileOption中选定</summary>
        private void OpenRawFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = Resources.strOpenRawFile;
            dlg.InitialDirectory = Document.defaultLoadFileDir;
            if (dlg.ShowDialog(this) != DialogResult.OK)
                return;
            // The order option is asked after the file, and cancelling it aborts the open.
            // SetRawPoints later reads the choice from the static IsAscendingOrder.
            using (frmhisurveyFileOption f = new frmhisurveyFileOption())
                if (f.ShowDialog(this) != DialogResult.OK)
                    return;
            OpenRawFile(dlg.FileName);
        }

        private void OpenRawFile(string path)
        {
            GPSRawdataCollection raw = new GPSRawdataCollection();
            // A file that fails to load is reported in the message bar, and the project's raw file
            // and points stay unchanged.
            if (!raw.loadFile(path))
            {
                RawPointMessage(string.Format(Resources.strNotRawFile, path), ProInfoType.Error, path);
                return;
            }
            // The path is remembered so UpdateRawPoints can later rewrite the same file.
            Document.ProcessMain.rawfile = path;
            SetRawPoints(raw);
        }

        /// <summary>
        /// 由已解算的动态基线导出的PPK文件（工作区的“导出PPK文件”）更新原始点：时间相同的点换成PPK的坐标与解的类型，
        /// 原始点文件随之保存；没有相同的点时什么也不改并在消息栏说明
        /// </summary>
        private void UpdateRawPoints_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "*.PPK|*.PPK";
            dlg.InitialDirectory = Document.ProcessMain.ProInfo.ReportMoveDirect;
            if (dlg.ShowDialog(this) == DialogResult.OK)
                UpdateRawPoints(dlg.FileName);
        }

        private void UpdateRawPoints(string ppkFile)
        {
            PostProjectDoc doc = Document.ProcessMain;
            Dictionary<string, PPKData> ppk = new Dictionary<string, PPKData>();
            // loadPPKData fills the dictionary, and only its values are passed on. A false return
            // is reported as no PPK results.
            if (!RawDataProcess.loadPPKData(ppkFile, ref ppk))
            {
                RawPointMessage(string.Format(Resources.strNoPPKResults, ppkFile), ProInfoType.Error, ppkFile);
                return;
            }
            // PPK文件与原始点的时间都是观测文件的时间，不加时区
            int count = 0;
            // The 0 is the time offset described above. count returns the number of updated
            // points. When raw is null, a count of -1 means the raw file could not be saved, and
            // any other value means it could not be read.
            GPSRawdataCollection raw = RawDataProcess.update(doc.rawfile, 0, Document.lang, ppk.Values.ToList(), doc.ProInfo.myDatumPar, doc.ProInfo.myTempPar, ref count);
            if (raw == null)
                RawPointMessage(string.Format(count == -1 ? Resources.strRawFileSaveFailed : Resources.strRawFileReadFailed, doc.rawfile), ProInfoType.Error, ppkFile);
            else if (count == 0)
                RawPointMessage(string.Format(Resources.strNoRawPointMatched, ppkFile), ProInfoType.Alarm, ppkFile);
            else
            {
                SetRawPoints(raw);
                RawPointMessage(string.Format(Resources.strRawPointsUpdated, count, ppkFile), ProInfoType.Content, ppkFile);
            }
        }

        /// <summary>
        /// 原始点放入工程并列在工作区的原始点表中：平面坐标与高程由工程的坐标系算得，点按观测时间升序或降序
        /// （frmhisurveyFileOption的选择）
        /// </summary>
        private void SetRawPoints(GPSRawdataCollection raw)
        {
            List<GPSRawData> points = new List<GPSRawData>();
            for (int i = 0; i < raw.size(); i++)
            {
                GPSRawData p = raw.get(i);
                // The ground B, L, H are projected with the project's coordinate system into n, e,
                // u, which become the point's N, E, Z.
                Blh g = p.getGroundBLH();
                Position.PlanePosition xy = Document.ProcessMain.ToPlane(new Position.GeoPosition(g.B, g.L, g.H));
                NEZ nez = new NEZ(xy.n, xy.e, xy.u);
                // NEZ0 keeps the projected position. With slope correction on, the final NEZ is
                // left to slopeCorrect; otherwise it equals NEZ0.
                p.setNEZ0(nez);
                if (p.isUseSlopeCorrect())
                    p.slopeCorrect();
                else
                    p.setNEZ(nez);
                points.Add(p);
            }
            BaseCollection<GPSRawData> ordered = new BaseCollection<GPSRawData>();
            // OrderBy and OrderByDescending are stable, so points with equal recording times keep
            // their file order.
            foreach (GPSRawData p in frmhisurveyFileOption.IsAscendingOrder ? points.OrderBy(q => q.getRecTime()) : points.OrderByDescending(q => q.getRecTime()))
                ordered.add(p);
            // Replaces the project's raw points entirely, then refreshes the workspace table.
            Document.ProcessMain.rawdata = ordered;
            frmWorkSpace.Instance.UPdateRawFile();
        }

        private static void RawPointMessage(string msg, ProInfoType type, string source)
        {
            // Sent through the project's message event with App as the source, like processing
            // messages.
            Document.ProcessMain.PostProinfoMsg(new ProcessInfoEventArgs(msg, type, ProInfoSourceType.App, source));
        }

        private void Settings_Click(object sender, EventArgs e)
        {
            using (frmSetting f = new frmSetting())
                f.ShowDialog(this);
            // Unit labels refresh even without a project, but the workspace data refreshes only
            // when a project is open. Document.Save runs whatever the dialog returned.
            frmWorkSpace.Instance.ChangeUnitLabel();
            if (Document.ProcessMain != null)
                frmWorkSpace.Instance.UPdateAll();
            Document.Save();
        }
    }
}

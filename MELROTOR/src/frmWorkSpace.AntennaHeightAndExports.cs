/*
 * Handles the workspace form's events for the plotters, the map, the ephemeris grid,
 * dynamic-baseline export, antenna edits in the observation grid, and CSV or HTML export of the
 * raw data. Most handlers read or change the shared Document.ProcessMain lists. Several of them
 * first clear every IsSelected flag and then set it again from the rows the grid has selected. The
 * edit handlers depend on dataGridView1_EditingControlShowing running first: it stores the current
 * editing control in cbAntHgt or tbHgtName and attaches the handler that later reads it. After
 * each change, the edited row is redrawn through UPdateOneObsFile.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Graphic;
using QUADATIA.CoordLib;
using MELROTOR;
using NetAdjust;
using WeifenLuo.WinFormsUI.Docking;
using PostProcess;
using System.IO;
using BaseObsData;
using MELROTOR.Properties;

namespace MELROTOR
{
    public partial class frmWorkSpace : DockContent
    {
        /// <summary>
        /// Matches SetAutoScroolPostion so it can be queued with BeginInvoke, which takes a
        /// delegate and an argument array.
        /// </summary>
        protected delegate void AutoScrollPostionDelegate(ScrollableControl ctrl, Point p);

        private void ctlDataPloter1_SizeChanged(object sender, EventArgs e)
        {
            ctlDataPloter1.Draw();
        }

        /// <summary>
        /// AutoScrollPosition reads back as negative offsets but must be set with positive ones, so
        /// a stored (0, -120) is applied as (0, 120).
        /// </summary>
        private void SetAutoScroolPostion(ScrollableControl sender, Point p)
        {
            p.X = Math.Abs(p.X);
            p.Y = Math.Abs(p.Y);
            sender.AutoScrollPosition = p;
        }

        private void ctlBSDataPloter1_Enter(object sender, EventArgs e)
        {
            // The position is read now, before entering the control changes it. BeginInvoke queues
            // the restore to run after the current message is handled, so the view ends up back
            // where it was.
            Point p = ctlBSDataPloter1.AutoScrollPosition;
            AutoScrollPostionDelegate fun = SetAutoScroolPostion;
            this.BeginInvoke(fun, new object[] { ctlBSDataPloter1, p });
        }

        private void ctlDataPloter1_Enter(object sender, EventArgs e)
        {
            Point p = ctlDataPloter1.AutoScrollPosition;
            AutoScrollPostionDelegate fun = SetAutoScroolPostion;
            this.BeginInvoke(fun, new object[] { ctlDataPloter1, p });
        }

        private void savepicToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The chosen file name goes straight to mapViewer1.SavePicture; nothing is saved if
            // the dialog is cancelled.
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = Properties.Resources.saveImagejpegFilter;
            dialog.RestoreDirectory = true;
            dialog.FilterIndex = 1;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                mapViewer1.SavePicture(dialog.FileName);
            }
        }

        private void btIsDrawgoPts_Click(object sender, EventArgs e)
        {
            // Only the flag flips here; BeginDraw then redraws the map with the new setting.
            IsDrawGoPts = !IsDrawGoPts;
            mapViewer1.BeginDraw();
        }

        /// <summary>
        /// Finds the first EphList entry whose EphBinName equals the row's column 0 text and marks
        /// it selected, without clearing other selections. Rows whose column 1 is empty are
        /// ignored.
        /// </summary>
        private void dataGridViewEphemeris_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            int c = e.ColumnIndex;
            int r = e.RowIndex;

            if (Document.ProcessMain == null)
            {
                return;
            }

            if (r >= 0 && dataGridViewEphemeris.Rows[r].Cells[1].Value != null)
            {
                for (int i = 0; i < Document.ProcessMain.EphList.Count; i++)
                {
                    if (Document.ProcessMain.EphList[i].EphBinName
                        == (string)dataGridViewEphemeris.Rows[r].Cells[0].Value)
                    {
                        Document.ProcessMain.EphList[i].IsSelected = true;
                        // The tree's seventh child of the root is expected to list ephemeris files
                        // in EphList order, so index i selects the matching node. If the tree has
                        // fewer nodes than that, the method stops here.
                        if (treeView1.Nodes[0].Nodes[6].Nodes.Count <= i)
                        {
                            return;
                        }
                        // IsEnableTreeSelect is off only while the node is selected from code, and
                        // is set back right after.
                        IsEnableTreeSelect = false;
                        treeView1.SelectedNode = treeView1.Nodes[0].Nodes[6].Nodes[i];
                        IsEnableTreeSelect = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the selection from scratch: every flag is cleared, then each selected grid row
        /// marks the first EphList entry with the same name in column 0. A mouse-up on the header
        /// row (RowIndex -1) changes nothing.
        /// </summary>
        private void dataGridViewEphemeris_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0 && dataGridViewEphemeris.SelectedRows.Count > 0)
            {
                ClearAllSelection();
                for (int r = 0; r < dataGridViewEphemeris.Rows.Count; r++)
                {
                    if (dataGridViewEphemeris.Rows[r].Selected)
                    {
                        for (int i = 0; i < Document.ProcessMain.EphList.Count; i++)
                        {
                            if (Document.ProcessMain.EphList[i].EphBinName
                                == (string)dataGridViewEphemeris.Rows[r].Cells[0].Value)
                            {
                                Document.ProcessMain.EphList[i].IsSelected = true;
                                break;
                            }
                        }
                    }
                }
            }
        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Handles each selected baseline in turn, so several selections can bring up several
        /// messages or exported files. Static lines get only a warning. A dynamic line is exported
        /// only when it has been solved and the solution is marked correct.
        /// </summary>
        private void btDynamicExportforHiRTK_Click(object sender, EventArgs e)
        {
            if (Document.ProcessMain == null)
            {
                return;
            }

            for (int i = 0; i < Document.ProcessMain.BaselineList.Count; i++)
            {
                if (Document.ProcessMain.BaselineList[i].IsSelected)
                {
                    if (Document.ProcessMain.BaselineList[i] is StaticLine)
                    {
                        MessageBox.Show(Properties.Resources.strSLineNotDynamicCoord,
                          Properties.Resources.strNotice, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        DynamicLine GisExDyLine = (DynamicLine)Document.ProcessMain.BaselineList[i];

                        if (GisExDyLine.SolveResultManage.IsHaveSolved
                            && GisExDyLine.SolveResultManage.IsSolveCorrect)
                        {
                            //获得Ex.PPK文件路径
                            string ppkfilename = Document.ProcessMain.ProInfo.ReportMoveDirect + GisExDyLine.LineName
                                + "_Ex.PPK";

                            // The path is joined by plain concatenation, so ReportMoveDirect must
                            // end with a separator. For example, a line named L1 becomes
                            // "<ReportMoveDirect>L1_Ex.PPK".
                            bool isSucceed = GisDynamicInfoExport.ExportDynamicInfoHiRTK(ppkfilename, GisExDyLine);

                            if (isSucceed)
                            {
                                if (File.Exists(ppkfilename))
                                {
                                    // Opens the exported file with its associated program; without one (as
                                    // under Mono) the export stays written.
                                    try
                                    {
                                        Process.Start(ppkfilename);
                                    }
                                    catch (System.ComponentModel.Win32Exception)
                                    {
                                    }
                                }
                            }
                            else
                            {
                                MessageBox.Show(Properties.Resources.strError,
                                    Properties.Resources.strNotice, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        else
                        {
                            MessageBox.Show(Properties.Resources.strBaselineNotSolved, "",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The grid reuses one editing control per column type. Removing before adding keeps
        /// exactly one subscription, and removing a handler that is not attached does nothing.
        /// Columns 10 and 12 share the combo handler, columns 1 and 13 the text handler, which runs
        /// when the edit ends; each handler branches on CurrentCell.ColumnIndex.
        /// </summary>
        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // RowIndex -1 is the header row; only real rows attach handlers.
            if (this.dataGridView1.CurrentCell.ColumnIndex == 10
                && dataGridView1.CurrentCell.RowIndex != -1)
            {
                //天线类型下拉框
                this.cbAntHgt = e.Control as ComboBox;
                this.cbAntHgt.SelectedIndexChanged -= new EventHandler(cbAntHgtSelectedIndexChanged);
                this.cbAntHgt.SelectedIndexChanged += new EventHandler(cbAntHgtSelectedIndexChanged);
            }

            if (this.dataGridView1.CurrentCell.ColumnIndex == 12
                && dataGridView1.CurrentCell.RowIndex != -1)
            {
                //量高类型下拉框
                cbAntHgt = e.Control as ComboBox;
                this.cbAntHgt.SelectedIndexChanged -= new EventHandler(cbAntHgtSelectedIndexChanged);
                this.cbAntHgt.SelectedIndexChanged += new EventHandler(cbAntHgtSelectedIndexChanged);
            }

            // CellEndEdit belongs to the grid and not to the text box. Once attached, it fires at
            // the end of every cell edit, and tbHgtOrNameChanged only acts when the current column
            // is 1 or 13.
            if (this.dataGridView1.CurrentCell.ColumnIndex == 1
               && dataGridView1.CurrentCell.RowIndex != -1)
            {
                //点名文本框
                this.tbHgtName = e.Control as TextBox;
                this.dataGridView1.CellEndEdit -= new DataGridViewCellEventHandler(tbHgtOrNameChanged);
                this.dataGridView1.CellEndEdit += new DataGridViewCellEventHandler(tbHgtOrNameChanged);
            }

            if (this.dataGridView1.CurrentCell.ColumnIndex == 13
               && dataGridView1.CurrentCell.RowIndex != -1)
            {
                //天线高文本框
                this.tbHgtName = e.Control as TextBox;
                this.dataGridView1.CellEndEdit -= new DataGridViewCellEventHandler(tbHgtOrNameChanged);
                this.dataGridView1.CellEndEdit += new DataGridViewCellEventHandler(tbHgtOrNameChanged);
            }

        }

        /// <summary>
        /// Columns 10 and 12 both end up here, after the selection flags have been rebuilt from the
        /// grid's selected rows.
        /// </summary>
        private void cbAntHgtSelectedIndexChanged(object sender, EventArgs e)
        {
            int ObsFileIndex = -1;

            //确定文件选择项
            ClearAllSelection();
            for (int i = 0; i < this.dataGridView1.Rows.Count; i++)
            {
                if (dataGridView1.Rows[i].Selected)
                {
                    for (int j = 0; j < Document.ProcessMain.ObsFileList.Count; j++)
                    {
                        // Casting to object makes == compare references, so a row only matches
                        // when its cell holds the very string object used as ObsBinName. With
                        // several selected rows, ObsFileIndex keeps the last match; the code below
                        // needs at least one.
                        if ((object)Document.ProcessMain.ObsFileList[j].ObsBinName == dataGridView1.Rows[i].Cells[0].Value)
                        {
                            Document.ProcessMain.ObsFileList[j].IsSelected = true;
                            ObsFileIndex = j;
                            break;
                        }
                    }
                }
            }

            // Column 10 swaps in a new Antenna built from the combo text.
            if (this.dataGridView1.CurrentCell.ColumnIndex == 10)
            {
                //修改天线类型--暂时按照全部为手簿方式来操作
                Document.ProcessMain.ObsFileList[ObsFileIndex].OFileHeader.ant =
                    new AntennaAndReceiver.Antenna(cbAntHgt.Text);

                UPdateOneObsFile(Document.ProcessMain.ObsFileList[ObsFileIndex].ObsBinName,
                            Document.ProcessMain.ObsFileList[ObsFileIndex]);
            }

            // Column 12 stores the height type that GetHeightType maps from the combo text, then
            // works out the true antenna height again.
            if (this.dataGridView1.CurrentCell.ColumnIndex == 12)
            {
                //修改量高方式
                int type = this.GetHeightType(cbAntHgt.Text);

                if (Document.ProcessMain.ObsFileList[ObsFileIndex].OFileHeader.ObsType
                    == GPSData.ObsFileType.StaticType)
                {
                    // Static observation files take only types 3 and 4. Any other choice is stored
                    // as 3, so picking the type-1 text on a static file saves 3.
                    if (type != 3 && type != 4)
                    {
                        type = 3;
                    }
                }
                Document.ProcessMain.ObsFileList[ObsFileIndex].OFileHeader.AntHType = type;

                double reultHgt = 0;

                //2014-4-2 modified antenna model
                if (!Document.ProcessMain.ObsFileList[ObsFileIndex].OFileHeader.ant.isHaveAntaData)
                {
                    Document.ProcessMain.ObsFileList[ObsFileIndex].OFileHeader.rover.GetTruePRPHeight(
                           type, Document.ProcessMain.ObsFileList[ObsFileIndex].OFileHeader.AntiHeight, out reultHgt);
                }
                else
                {
                    Document.ProcessMain.ObsFileList[ObsFileIndex].OFileHeader.rover.GetBottomHeight(
                           type, Document.ProcessMain.ObsFileList[ObsFileIndex].OFileHeader.AntiHeight, out reultHgt);
                }

                Document.ProcessMain.ObsFileList[ObsFileIndex].OFileHeader.trueAntiHeight = reultHgt;
                UPdateOneObsFile(Document.ProcessMain.ObsFileList[ObsFileIndex].ObsBinName,
                            Document.ProcessMain.ObsFileList[ObsFileIndex]);
            }

        }

        /// <summary>
        /// Runs when an edit of the name or height cell ends: it rewrites the row, which would end
        /// an edit still in progress under Mono.
        /// </summary>
        private void tbHgtOrNameChanged(object sender, EventArgs e)
        {
            // Uses the same row-to-file matching as cbAntHgtSelectedIndexChanged, and also leaves
            // the last selected row's file in ObsFileIndex.
            int ObsFileIndex = -1;

            //确定文件选择项
            ClearAllSelection();
            for (int i = 0; i < this.dataGridView1.Rows.Count; i++)
            {
                if (dataGridView1.Rows[i].Selected)
                {
                    for (int j = 0; j < Document.ProcessMain.ObsFileList.Count; j++)
                    {
                        if ((object)Document.ProcessMain.ObsFileList[j].ObsBinName == dataGridView1.Rows[i].Cells[0].Value)
                        {
                            Document.ProcessMain.ObsFileList[j].IsSelected = true;
                            ObsFileIndex = j;
                            break;
                        }
                    }
                }
            }

            //点名
            if (this.dataGridView1.CurrentCell.ColumnIndex == 1)
            {
                // Changes the marker name by bin name. The edited row and then every dependent
                // list (stations, baselines, repeat baselines, both loop lists, ephemeris files)
                // are refreshed, in this order.
                Document.ProcessMain.ChangObsFileMarkerName(Document.ProcessMain.ObsFileList[ObsFileIndex].ObsBinName, tbHgtName.Text);
                //修改点名
                UPdateOneObsFile(Document.ProcessMain.ObsFileList[ObsFileIndex].ObsBinName,
                            Document.ProcessMain.ObsFileList[ObsFileIndex]);

                UPdateStation();
                UPdateBaseline();
                UPdateRepeatBaseline();
                UPdateSynchLoop();
                UPdateAsynchLoop();
                UPdateEphemerisFiles();
            }

            //修改天线高
            if (this.dataGridView1.CurrentCell.ColumnIndex == 13)
            {
                double hgt;
                try
                {
                    if (tbHgtName.Text == "")
                    {
                        // An empty entry counts as 0.
                        tbHgtName.Text = "0";
                    }

                    // double.Parse follows the current culture, so the decimal separator must
                    // match it.
                    hgt = Unit.Con2Meter("m", double.Parse(tbHgtName.Text));
                    Document.ProcessMain.ObsFileList[ObsFileIndex].OFileHeader.AntiHeight = hgt;
                }
                catch (Exception ee)
                {
                    // Any unparsable text, such as "-", resets the height to 0.
                    MessageBox.Show(Properties.Resources.strInputInvalid,
                        Properties.Resources.strNotice,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);

                    Document.ProcessMain.ObsFileList[ObsFileIndex].OFileHeader.AntiHeight = 0;
                    tbHgtName.Text = "0";
                }

                // The true height is worked out again whether or not parsing failed; after a
                // failure it uses the reset height of 0 with the stored AntHType.
                double reultHgt = 0;
                //2014-4-2 modified antenna model
                if (!Document.ProcessMain.ObsFileList[ObsFileIndex].OFileHeader.ant.isHaveAntaData)
                {
                    Document.ProcessMain.ObsFileList[ObsFileIndex].OFileHeader.rover.GetTruePRPHeight(
                            Document.ProcessMain.ObsFileList[ObsFileIndex].OFileHeader.AntHType,
                            Document.ProcessMain.ObsFileList[ObsFileIndex].OFileHeader.AntiHeight, out reultHgt);
                }
                else
                {
                    Document.ProcessMain.ObsFileList[ObsFileIndex].OFileHeader.rover.GetBottomHeight(
                           Document.ProcessMain.ObsFileList[ObsFileIndex].OFileHeader.AntHType,
                           Document.ProcessMain.ObsFileList[ObsFileIndex].OFileHeader.AntiHeight, out reultHgt);
                }

                Document.ProcessMain.ObsFileList[ObsFileIndex].OFileHeader.trueAntiHeight = reultHgt;
                UPdateOneObsFile(Document.ProcessMain.ObsFileList[ObsFileIndex].ObsBinName,
                            Document.ProcessMain.ObsFileList[ObsFileIndex]);
            }
        }

        /// <summary>
        /// Maps the combo text to a height type from 0 to 4 by comparing it with the localized
        /// resource strings. Text that matches none of them gives 0.
        /// </summary>
        private int GetHeightType(string ant)
        {
            if (ant == Properties.Resources.strHightType0)
            {
                return 0;
            }
            else if (ant == Properties.Resources.strHightType1)
            {
                return 1;
            }
            else if (ant == Properties.Resources.strHightType2)
            {
                return 2;
            }
            else if (ant == Properties.Resources.strHightType3)
            {
                return 3;
            }
            else if (ant == Properties.Resources.strHightType4)
            {
                return 4;
            }

            return 0;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The queued keys arrive after base.ProcessCmdKey has handled Return. On a row other
            // than the last, Up undoes the move to the next row that Return makes in a
            // DataGridView, and Tab then moves to the next cell of the same row. On the last row
            // there is no row below, so only Tab is sent.
            if (keyData == Keys.Return && this.dataGridView1.IsCurrentCellInEditMode)
            {
                //让光标移到下一行首列
                if (this.dataGridView1.CurrentCell.RowIndex == this.dataGridView1.Rows.Count - 1)
                {
                    SendKeys.Send("{Tab}");
                }
                else
                {
                    SendKeys.Send("{Up}");
                    SendKeys.Send("{Tab}");
                }

            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void btnCSV_Click(object sender, EventArgs e)
        {
            // The CSV file goes next to the raw file under the same base name, so C:\data\a.raw
            // gives C:\data\a.csv.
            string csvfilefullname = Path.Combine(Path.GetDirectoryName(Document.ProcessMain.rawfile), Path.GetFileNameWithoutExtension(Document.ProcessMain.rawfile));
            csvfilefullname += ".csv";
            // The time-zone offset is in hours: a tzHour of 8 and a tzMinute of 30 give 8.5. The
            // 60d keeps the division in floating point. No message is shown if the export fails.
            if (DataExchanger<GPSRawData>.rawToCsv(Document.ProcessMain.rawdata, false, csvfilefullname,
                Document.tzHour + Document.tzMinute / 60d))
            {
                MessageBox.Show(Resources.MsgSucceed);
                //打开文件目录
                ProcessStartInfo startInfo = new ProcessStartInfo("Explorer.exe");
                // "/e,/select," opens Explorer with the new file highlighted.
                startInfo.Arguments = @"/e,/select," + csvfilefullname;
                Process.Start(startInfo);
            }
        }

        private void btnHTML_Click(object sender, EventArgs e)
        {
            // The report goes next to the raw file as <base>.html. It gets the same hour offset as
            // the CSV export, and its file name is passed in as the last argument.
            string htmlfilefullname = Path.Combine(Path.GetDirectoryName(Document.ProcessMain.rawfile), Path.GetFileNameWithoutExtension(Document.ProcessMain.rawfile));
            htmlfilefullname += ".html";
            if (RTKRawReportBuilder<GPSRawData>.OutPutHtmlReport(Document.ProcessMain.rawdata, Document.ProcessMain.ProInfo.myDatumPar,
                Document.myTempPar, false, htmlfilefullname, Document.tzHour + Document.tzMinute / 60.0d, Path.GetFileName(htmlfilefullname)))
            {
                MessageBox.Show(Resources.MsgSucceed);
                //打开文件目录
                ProcessStartInfo startInfo = new ProcessStartInfo("Explorer.exe");
                startInfo.Arguments = @"/e,/select," + htmlfilefullname;
                Process.Start(startInfo);
            }
        }
    }
}

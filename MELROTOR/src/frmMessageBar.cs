/*
 * Collects processing and adjustment messages into a dockable grid panel, with toolbar buttons
 * that count and filter errors, alarms and information. Incoming events from the processing and
 * adjustment engines are marshalled onto the UI thread, given a shared sequence key, and stored
 * both in one per-category sorted list and in the displayed list. The displayed list and the grid
 * rows are kept in the same order, so a grid row index also indexes the displayed list; filtering,
 * row navigation and single-row deletion all rely on that. RegMessage must be called to connect
 * the panel to the engines.
 */
namespace MELROTOR
{
    using PostProcess;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using WeifenLuo.WinFormsUI.Docking;

    /// <summary>
    /// Dockable message panel reached through the lazily created Instance; closing it only hides
    /// it, so its stored messages outlive the window.
    /// </summary>
    public class frmMessageBar : DockContent
    {
        /// <summary>
        /// Shared instance returned by Instance and kept after the panel is hidden.
        /// </summary>
        private static frmMessageBar s_Instance;
        /// <summary>
        /// Last sequence key handed out; each new message increments it first, so keys start at 1
        /// after a reset.
        /// </summary>
        private int count;
        private IContainer components;
        /// <summary>
        /// Alarm messages keyed by sequence number, the same key the entry has in dis.
        /// </summary>
        public System.Collections.Generic.SortedList<int, ProcessInfoEventArgs> listalarm = new System.Collections.Generic.SortedList<int, ProcessInfoEventArgs>();
        public System.Collections.Generic.SortedList<int, ProcessInfoEventArgs> listContent = new System.Collections.Generic.SortedList<int, ProcessInfoEventArgs>();
        public System.Collections.Generic.SortedList<int, ProcessInfoEventArgs> listerr = new System.Collections.Generic.SortedList<int, ProcessInfoEventArgs>();
        /// <summary>
        /// Entries currently shown, in key order; grid row i always shows dis.Values[i].
        /// </summary>
        private System.Collections.Generic.SortedList<int, ProcessInfoEventArgs> dis = new System.Collections.Generic.SortedList<int, ProcessInfoEventArgs>();

        public frmMessageBar()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Empties every list and the grid and sets all three counters back to zero. Resetting
        /// count is safe only because all lists are cleared with it, so restarted keys cannot
        /// collide.
        /// </summary>
        public void ClearMessages()
        {
            this.dis.Clear();
            this.listerr.Clear();
            this.listalarm.Clear();
            this.listContent.Clear();
            this.dataGridView2.Rows.Clear();
            this.count = 0;
            this.btError.Text = "0 " + Properties.Resources.strError;
            this.btAlarm.Text = "0 " + Properties.Resources.strAlarm;
            this.btContent.Text = "0 " + Properties.Resources.strInformation;
        }

        /// <summary>
        /// RowIndex is -1 for the header, so the context menu opens only for a right-click on a
        /// data row while a row is selected.
        /// </summary>
        private void dataGridView2_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (((e.RowIndex >= 0) && (this.dataGridView2.SelectedRows.Count > 0)) && (e.Button == MouseButtons.Right))
            {
                // Cursor.Position is in screen coordinates; Show expects coordinates relative to
                // the grid.
                Point clientPosition = this.dataGridView2.PointToClient(Cursor.Position);
                this.cMenuStripMessageOutput.Show(this.dataGridView2, clientPosition);
            }
        }

        /// <summary>
        /// Moves the workspace grids to the object the selected message came from, looking it up
        /// through dis by the row index.
        /// </summary>
        private void dataGridView2_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            int index = e.RowIndex;
            ProInfoSourceType sourceType = this.dis.Values[index].SourceType;
            if (sourceType == ProInfoSourceType.WorkSpaceTxt)
            {
                string result6 = this.dis.Values[index].Source;
                // Every row is deselected and only rows whose first cell equals the source are
                // reselected; with several matches, the last one becomes the current cell.
                foreach (DataGridViewRow row2 in (IEnumerable) frmWorkSpace.Instance.dataGridView1.Rows)
                {
                    row2.Selected = false;
                    if (((string) row2.Cells[0].Value) == result6)
                    {
                        row2.Selected = true;
                        frmWorkSpace.Instance.dataGridView1.CurrentCell = row2.Cells[0];
                    }
                }
            }
            else if (sourceType == ProInfoSourceType.QCGridViewTxt)
            {
                string result7 = this.dis.Values[index].Source;
                foreach (DataGridViewRow row3 in (IEnumerable) frmWorkSpace.Instance.dataGridView3.Rows)
                {
                    // Source must contain a '-' because strArray[1] is read. The pair is matched
                    // in either order, so "A-B" finds a row showing "A-B" or "B-A"; anything after
                    // a second '-' is ignored.
                    string[] strArray = result7.Split(new char[] { '-' });
                    string str2 = strArray[1] + "-" + strArray[0];
                    if ((((string) row3.Cells[1].Value) == result7) || (((string) row3.Cells[1].Value) == str2))
                    {
                        frmWorkSpace.Instance.dataGridView3.CurrentCell = row3.Cells[0];
                    }
                }
            }
        }

        /// <summary>
        /// Cancels the close and hides instead, returning focus to the main window, so the shared
        /// instance and its messages stay valid.
        /// </summary>
        private void frmMessageBar_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            frmMain.Instance.Activate();
            base.Hide();
        }

        private void frmMessageBar_Load(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar (three check-on-click filter buttons wired to RefreshTXT), the
        /// two-column icon and text grid, and the context menu with the clear commands.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMessageBar));
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            DataGridViewCellStyle style2 = new DataGridViewCellStyle();
            DataGridViewCellStyle style3 = new DataGridViewCellStyle();
            this.toolStrip1 = new ToolStrip();
            this.btError = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.btAlarm = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.btContent = new ToolStripButton();
            this.dataGridView2 = new DataGridView();
            this.Column1 = new DataGridViewImageColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.imageList1 = new ImageList(this.components);
            this.cMenuStripMessageOutput = new ContextMenuStrip(this.components);
            this.tMenuClearOneItem = new ToolStripMenuItem();
            this.tMenuClearAll = new ToolStripMenuItem();
            this.toolStrip1.SuspendLayout();
            ((ISupportInitialize) this.dataGridView2).BeginInit();
            this.cMenuStripMessageOutput.SuspendLayout();
            base.SuspendLayout();
            this.toolStrip1.BackColor = Color.Gainsboro;
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.btError, this.toolStripSeparator1, this.btAlarm, this.toolStripSeparator2, this.btContent });
            this.toolStrip1.Name = "toolStrip1";
            this.btError.CheckOnClick = true;
            this.btError.Image = Properties.Resources.error;
            resources.ApplyResources(this.btError, "btError");
            this.btError.Name = "btError";
            this.btError.Click += new EventHandler(this.btError_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.btAlarm.CheckOnClick = true;
            this.btAlarm.Image = Properties.Resources.alarm;
            resources.ApplyResources(this.btAlarm, "btAlarm");
            this.btAlarm.Name = "btAlarm";
            this.btAlarm.Click += new EventHandler(this.btAlarm_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.btContent.CheckOnClick = true;
            resources.ApplyResources(this.btContent, "btContent");
            this.btContent.Name = "btContent";
            this.btContent.Click += new EventHandler(this.btContent_Click);
            this.dataGridView2.AllowUserToAddRows = false;
            this.dataGridView2.AllowUserToOrderColumns = true;
            this.dataGridView2.AllowUserToResizeRows = false;
            style.BackColor = SystemColors.Window;
            style.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            style.ForeColor = Color.Black;
            style.SelectionBackColor = Color.Black;
            style.SelectionForeColor = SystemColors.Window;
            this.dataGridView2.AlternatingRowsDefaultCellStyle = style;
            this.dataGridView2.BackgroundColor = SystemColors.ControlLightLight;
            style2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style2.BackColor = SystemColors.Control;
            style2.Font = new Font("微软雅黑", 9.75f);
            style2.ForeColor = SystemColors.WindowText;
            style2.SelectionBackColor = Color.White;
            style2.SelectionForeColor = SystemColors.HighlightText;
            style2.WrapMode = DataGridViewTriState.True;
            this.dataGridView2.ColumnHeadersDefaultCellStyle = style2;
            this.dataGridView2.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView2.Columns.AddRange(new DataGridViewColumn[] { this.Column1, this.Column2 });
            resources.ApplyResources(this.dataGridView2, "dataGridView2");
            this.dataGridView2.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.RowHeadersVisible = false;
            style3.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.dataGridView2.RowsDefaultCellStyle = style3;
            this.dataGridView2.RowTemplate.Height = 0x17;
            this.dataGridView2.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView2.CellMouseUp += new DataGridViewCellMouseEventHandler(this.dataGridView2_CellMouseUp);
            this.dataGridView2.RowEnter += new DataGridViewCellEventHandler(this.dataGridView2_RowEnter);
            this.Column1.Frozen = true;
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.Resizable = DataGridViewTriState.True;
            this.Column2.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.imageList1.ColorDepth = ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imageList1, "imageList1");
            this.imageList1.TransparentColor = Color.Transparent;
            this.cMenuStripMessageOutput.Items.AddRange(new ToolStripItem[] { this.tMenuClearOneItem, this.tMenuClearAll });
            this.cMenuStripMessageOutput.Name = "cMenuStripMessageOutput";
            resources.ApplyResources(this.cMenuStripMessageOutput, "cMenuStripMessageOutput");
            this.tMenuClearOneItem.Name = "tMenuClearOneItem";
            resources.ApplyResources(this.tMenuClearOneItem, "tMenuClearOneItem");
            this.tMenuClearOneItem.Click += new EventHandler(this.tMenuClearOneItem_Click);
            this.tMenuClearAll.Name = "tMenuClearAll";
            resources.ApplyResources(this.tMenuClearAll, "tMenuClearAll");
            this.tMenuClearAll.Click += new EventHandler(this.tMenuClearAll_Click);
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.dataGridView2);
            base.Controls.Add(this.toolStrip1);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Name = "frmMessageBar";
            base.TabText = "";
            base.FormClosing += new FormClosingEventHandler(this.frmMessageBar_FormClosing);
            base.Load += new EventHandler(this.frmMessageBar_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((ISupportInitialize) this.dataGridView2).EndInit();
            this.cMenuStripMessageOutput.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Converts an adjustment message into a processing message and sends it through the same
        /// path. Types other than the three known ones fall back to Content. The source is
        /// AdjustHandle with an empty source string, so selecting such a row navigates nowhere.
        /// </summary>
        public void ProcessMain_AdjustInfoMsg(object sender, NetAdjust.AdjustInfoEventArgs e)
        {
            NetAdjust.AdjustInfoType infoType = e.InfoType;
            ProInfoType info = ProInfoType.Content;
            if (infoType == NetAdjust.AdjustInfoType.Content)
            {
                info = ProInfoType.Content;
            }
            else if (infoType == NetAdjust.AdjustInfoType.Alarm)
            {
                info = ProInfoType.Alarm;
            }
            else if (infoType == NetAdjust.AdjustInfoType.Error)
            {
                info = ProInfoType.Error;
            }
            ProcessInfoEventArgs args = new ProcessInfoEventArgs(e.ProcessStr, info, ProInfoSourceType.AdjustHandle, "");
            this.ProcessMain_ProInfoMsg(sender, args);
        }

        /// <summary>
        /// Can be raised from any thread; all list and grid work runs later on the UI thread
        /// through BeginInvoke, so the key is assigned when the delegate runs.
        /// </summary>
        public void ProcessMain_ProInfoMsg(object sender, ProcessInfoEventArgs e)
        {
            EventHandler method = delegate (object psender, EventArgs pe) {
                // One key is used for the category list and for dis. Example: an error and then an
                // alarm give listerr {1}, listalarm {2} and dis {1, 2}.
                this.count++;
                switch (e.InfoType)
                {
                    case ProInfoType.Error:
                        this.listerr.Add(this.count, e);
                        break;

                    case ProInfoType.Alarm:
                        this.listalarm.Add(this.count, e);
                        break;

                    case ProInfoType.Content:
                        this.listContent.Add(this.count, e);
                        break;
                }
                this.dis.Add(this.count, e);
                // A new message is always appended even if its category is filtered out, and
                // checking its button lets the next RefreshTXT keep that category.
                this.dataGridView2.Rows.Add(1);
                int index = this.dataGridView2.Rows.Count - 1;
                switch (e.InfoType)
                {
                    case ProInfoType.Error:
                        this.dataGridView2.Rows[index].Cells[0].Value = Properties.Resources.error;
                        this.btError.Text = this.listerr.Count.ToString() + " " + Properties.Resources.strError;
                        this.btError.Checked = true;
                        break;

                    case ProInfoType.Alarm:
                        this.dataGridView2.Rows[index].Cells[0].Value = Properties.Resources.alarm;
                        this.btAlarm.Text = this.listalarm.Count.ToString() + " " + Properties.Resources.strAlarm;
                        this.btAlarm.Checked = true;
                        break;

                    case ProInfoType.Content:
                        this.dataGridView2.Rows[index].Cells[0].Value = Properties.Resources.info;
                        this.btContent.Text = this.listContent.Count.ToString() + " " + Properties.Resources.strInformation;
                        this.btContent.Checked = true;
                        break;
                }
                this.dataGridView2.Rows[index].Cells[1].Value = e.ProcessStr;
                // Making the new row current scrolls to it and raises RowEnter for it.
                this.dataGridView2.CurrentCell = this.dataGridView2.Rows[index].Cells[0];
            };
            base.BeginInvoke(method);
        }

        /// <summary>
        /// Rebuilds dis and the grid from the checked categories. Because dis is sorted by key, the
        /// merged categories come back in arrival order: listerr {1, 3} and listalarm {2}, both
        /// checked, give rows 1, 2, 3.
        /// </summary>
        public void RefreshTXT()
        {
            try
            {
                RichTextBox box = new RichTextBox();
                this.dataGridView2.Rows.Clear();
                this.dis.Clear();
                if (this.btError.Checked)
                {
                    for (int m = 0; m < this.listerr.Keys.Count; m++)
                    {
                        this.dis.Add(this.listerr.Keys[m], this.listerr[this.listerr.Keys[m]]);
                    }
                }
                if (this.btAlarm.Checked)
                {
                    for (int j = 0; j < this.listalarm.Keys.Count; j++)
                    {
                        this.dis.Add(this.listalarm.Keys[j], this.listalarm[this.listalarm.Keys[j]]);
                    }
                }
                if (this.btContent.Checked)
                {
                    for (int k = 0; k < this.listContent.Keys.Count; k++)
                    {
                        this.dis.Add(this.listContent.Keys[k], this.listContent[this.listContent.Keys[k]]);
                    }
                }
                for (int i = 0; i < this.dis.Count; i++)
                {
                    this.dataGridView2.Rows.Add(1);
                    int index = this.dataGridView2.Rows.Count - 1;
                    switch (this.dis.Values[i].InfoType)
                    {
                        case ProInfoType.Error:
                            this.dataGridView2.Rows[index].Cells[0].Value = Properties.Resources.error;
                            break;

                        case ProInfoType.Alarm:
                            this.dataGridView2.Rows[index].Cells[0].Value = Properties.Resources.alarm;
                            break;

                        case ProInfoType.Content:
                            this.dataGridView2.Rows[index].Cells[0].Value = Properties.Resources.info;
                            break;
                    }
                    this.dataGridView2.Rows[index].Cells[1].Value = this.dis.Values[i].ProcessStr;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Removing the handler before adding it means repeated calls leave exactly one
        /// subscription per event.
        /// </summary>
        public void RegMessage()
        {
            Document.ProcessMain.ProInfoMsg -= new ProcessInfoEvent(this.ProcessMain_ProInfoMsg);
            Document.ProcessMain.ProInfoMsg += new ProcessInfoEvent(this.ProcessMain_ProInfoMsg);
            Document.AjustMain.AdjustInfoMsg -= new NetAdjust.AdjustInfoEvent(this.ProcessMain_AdjustInfoMsg);
            Document.AjustMain.AdjustInfoMsg += new NetAdjust.AdjustInfoEvent(this.ProcessMain_AdjustInfoMsg);
        }

        /// <summary>
        /// Has the same effect as ClearMessages, reached from the context menu.
        /// </summary>
        private void tMenuClearAll_Click(object sender, EventArgs e)
        {
            this.dis.Clear();
            this.listerr.Clear();
            this.listalarm.Clear();
            this.listContent.Clear();
            this.dataGridView2.Rows.Clear();
            this.count = 0;
            this.btError.Text = "0 " + Properties.Resources.strError;
            this.btAlarm.Text = "0 " + Properties.Resources.strAlarm;
            this.btContent.Text = "0 " + Properties.Resources.strInformation;
        }

        /// <summary>
        /// Deletes the last selected row only, because it returns after the first match found while
        /// scanning from the bottom. The key comes from dis at the same index, which relies on rows
        /// and dis being in step.
        /// </summary>
        private void tMenuClearOneItem_Click(object sender, EventArgs e)
        {
            for (int i = this.dataGridView2.Rows.Count - 1; i >= 0; i--)
            {
                if (this.dataGridView2.Rows[i].Selected)
                {
                    int key = this.dis.Keys[i];
                    // A key lives in at most one category list, so at most one counter text
                    // changes.
                    if (this.listerr.ContainsKey(key))
                    {
                        this.listerr.Remove(key);
                        this.btError.Text = this.listerr.Count.ToString() + Properties.Resources.strError;
                    }
                    if (this.listalarm.ContainsKey(key))
                    {
                        this.listalarm.Remove(key);
                        this.btAlarm.Text = this.listalarm.Count.ToString() + Properties.Resources.strAlarm;
                    }
                    if (this.listContent.ContainsKey(key))
                    {
                        this.listContent.Remove(key);
                        this.btContent.Text = this.listContent.Count.ToString() + Properties.Resources.strInformation;
                    }
                    // dis and the grid row are removed together to keep row i matching
                    // dis.Values[i].
                    this.dis.Remove(key);
                    this.dataGridView2.Rows.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Each filter button toggles its own Checked state on click and then rebuilds the view.
        /// </summary>
        private void btError_Click(object sender, EventArgs e)
        {
            this.RefreshTXT();
        }

        private void btAlarm_Click(object sender, EventArgs e)
        {
            this.RefreshTXT();
        }

        private void btContent_Click(object sender, EventArgs e)
        {
            this.RefreshTXT();
        }

        /// <summary>
        /// Creates the panel on first access and returns the same object afterwards.
        /// </summary>
        public static frmMessageBar Instance
        {
            get
            {
                if (null == s_Instance)
                {
                    s_Instance = new frmMessageBar();
                }
                return s_Instance;
            }
        }
        #region 自动生成的节点
        private ToolStrip toolStrip1;
        private ToolStripButton btError;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btAlarm;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton btContent;
        /// <summary>
        /// Public so other forms can reach the message grid directly.
        /// </summary>
        public DataGridView dataGridView2;
        private System.Windows.Forms.ImageList imageList1;
        private ContextMenuStrip cMenuStripMessageOutput;
        private ToolStripMenuItem tMenuClearOneItem;
        private ToolStripMenuItem tMenuClearAll;
        private DataGridViewImageColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        #endregion
    }
}

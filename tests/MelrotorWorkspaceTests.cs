using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MELROTOR;
using PostProcess;
using Xunit;

public class MelrotorWorkspaceTests : MelrotorFixture
{
    // Three files: the first, right-clicked on the tree (selected there and alone), is deleted from its menu with Yes.
    // Under Mono the tree's Clear selects each later file's node in turn; the program stays and the file is gone.
    [Fact]
    public void AFileDeletedFromTheTreeIsGoneAndTheProgramStays()
    {
        PostProjectDoc doc = Project("D", "site1.20o", "site2.20o", "site3.20o", "brdc0010.20n");
        frmWorkSpace ws = frmWorkSpace.Instance;
        TreeView tree = (TreeView)ws.GetType().GetField("treeView1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ws);
        string bin = doc.ObsFileList[0].FileProjectPath;
        tree.SelectedNode = tree.Nodes[0].Nodes[5].Nodes[0];
        Call(ws, "ClearAllSelection");
        doc.ObsFileList[0].IsSelected = true;

        Handling(f => f.DialogResult = DialogResult.Yes, () => Call(ws, "cMenuObsfileDelete_Click", null, EventArgs.Empty));

        Assert.Equal(new[] { "site2.20o", "site3.20o" }, doc.ObsFileList.Select(f => f.ObsBinName));
        Assert.Equal(new[] { "site2.20o", "site3.20o" }, tree.Nodes[0].Nodes[5].Nodes.Cast<TreeNode>().Select(n => n.Text));
        Assert.False(File.Exists(bin));
        Assert.Equal(2, ws.dataGridView1.Rows.Count);
    }

    // Rows picked on the baseline grid's row headers (for which Mono raises no CellMouseUp) are the lines processed,
    // and a right-click there opens the line's menu.
    [Fact]
    public void LinesPickedOnTheBaselineGridsRowHeadersAreTheLinesSelected()
    {
        PostProjectDoc doc = Project("G", "site1.20o", "site2.20o", "site3.20o", "brdc0010.20n");
        frmWorkSpace ws = frmWorkSpace.Instance;
        TreeView tree = (TreeView)ws.GetType().GetField("treeView1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ws);
        ContextMenuStrip menu = (ContextMenuStrip)ws.GetType().GetField("contextMenuStrip_SingleBaseline", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ws);
        DataGridView grid = ws.dataGridView3;
        tree.SelectedNode = tree.Nodes[0].Nodes[1];
        Pump();
        foreach (int row in new[] { 2, 1 })
        {
            Rectangle header = grid.GetCellDisplayRectangle(-1, row, false);
            foreach (string press in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(Control).GetMethod(press, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new MouseEventArgs(row == 1 ? MouseButtons.Right : MouseButtons.Left, 1, header.X + 5, header.Y + 5, 0) });
            Assert.Equal(new[] { (string)grid.Rows[row].Cells[1].Value }, doc.BaselineList.Where(l => l.IsSelected).Select(l => l.LineName));
        }
        Assert.True(menu.Visible);
        menu.Close();
    }

    // From the whole-network pages, with the file and baseline pages shown in turn (under Mono taking a grid's page
    // away raises its RowEnter), a line picked on its row header or a cell opens in the baseline menu's Observation
    // data plot, and a file picked on its header in the file menu's Sky plot; the tree ends on the row's node.
    [Fact]
    public void TheGridMenusPlotsShowTheRowPicked()
    {
        PostProjectDoc doc = Project("P", "site1.20o", "site2.20o", "site3.20o", "brdc0010.20n");
        frmWorkSpace ws = frmWorkSpace.Instance;
        Func<string, object> field = name => ws.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ws);
        TreeView tree = (TreeView)field("treeView1");
        TabControl tabs = (TabControl)field("tabControl1");
        Action<DataGridView, int, int> pick = (grid, column, row) =>
        {
            tree.SelectedNode = tree.Nodes[0];
            foreach (string page in new[] { "tabPage4", "tabPage7", ws.dataGridView1 == grid ? "tabPage4" : "tabPage7" })
                tabs.SelectedTab = (TabPage)field(page);
            Pump();
            Rectangle cell = grid.GetCellDisplayRectangle(column, row, false);
            foreach (string press in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(Control).GetMethod(press, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0) });
        };
        foreach (int row in new[] { 2, 1 })
        {
            pick(ws.dataGridView3, row - 2, row);
            Call(ws, "ToolStripMenuItem_BsObsPlot_Click", null, EventArgs.Empty);
            Assert.Equal("baseline," + doc.BaselineList.FindIndex(l => l.LineName == (string)ws.dataGridView3.Rows[row].Cells[1].Value), tree.SelectedNode.Tag);
            Assert.Same(field("tabPage13"), tabs.SelectedTab);
        }
        pick(ws.dataGridView1, -1, 1);
        Call(ws, "toolStripMenuSkyPlot_Click", null, EventArgs.Empty);
        Assert.Equal("ofile,1", tree.SelectedNode.Tag);
        Assert.Same(field("tabPage3"), tabs.SelectedTab);
    }
}

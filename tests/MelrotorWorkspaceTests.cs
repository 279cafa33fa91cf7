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
}

/*
 * Dialog for editing receiver antenna types. On load it lists rows from three comma-separated
 * files beside the executable. Rows from the two built-in files, plus the name NULL, are fixed:
 * the delete button is disabled while one of them is selected, and they are never written back.
 * The user adds or deletes custom rows in the list; OK rewrites Userdefine.arl with only the
 * non-fixed rows followed by a NULL row, and Cancel discards the edits. A list row holds type,
 * radius, offset, offset2, bottom, while a file row stores type, description, radius, bottom,
 * offset, offset2.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace MELROTOR
{
    public partial class frmReceiverFile : Form
    {
        public frmReceiverFile()
        {
            InitializeComponent();
        }

        /// <summary>
        /// LanteRia.arl and VelmeNia.arl are read first and their type names go into RecType_org,
        /// which marks them as fixed. Userdefine.arl rows are listed but not recorded there.
        /// </summary>
        private void frmReceiverFile_Load(object sender, EventArgs e)
        {
            listViewNode.Items.Clear();

            string filePath = Application.ExecutablePath;
            filePath = filePath.Substring(0, filePath.LastIndexOf("\\") + 1);

            if (File.Exists(filePath + "LanteRia.arl"))
            {
                StreamReader sr = new StreamReader(filePath + "LanteRia.arl");
                try
                {
                    // A missing file is skipped. If the file is empty, the first ReadLine returns
                    // null and Split throws. That exception, or any other, clears every row listed
                    // so far, including rows from files read earlier, and every recorded fixed
                    // name.
                    string src = sr.ReadLine();
                    while (true)
                    {
                        bool add_ok = true;
                        string[] strsplit = null;
                        strsplit = src.Split(',');
                        if (strsplit != null)
                        {
                            // Rows need at least seven fields, and the trailing comma written by
                            // btOK_Click supplies the last one: "A,GNSS Antenna,0.1,0.05,0.0,0.0,"
                            // splits into six values plus an empty seventh. Field 1 is not shown,
                            // and bottom moves to the last column.
                            if (strsplit.Length > 6)
                            {
                                string radiusStr = strsplit[2];
                                string offsetStr = strsplit[4];
                                string offsetStr2 = strsplit[5];
                                string bottomstr = strsplit[3];
                                string recstr = strsplit[0];
                                ListViewItem node = new ListViewItem(recstr);
                                node.SubItems.Add(radiusStr);
                                node.SubItems.Add(offsetStr);
                                node.SubItems.Add(offsetStr2);
                                node.SubItems.Add(bottomstr);
                                listViewNode.Items.Add(node);
                                RecType_org.Add(strsplit[0]);
                            }
                        }
                        // EndOfStream is checked after the current line is handled, so the last
                        // line is processed before the loop ends.
                        if (sr.EndOfStream)
                        {
                            break;
                        }
                        if (add_ok)
                        {
                            src = sr.ReadLine();
                        }
                    }
                }
                catch
                {
                    listViewNode.Items.Clear();
                    RecType_org.Clear();
                }
                sr.Close();
            }

            // Same parsing as above; a failure here also clears the LanteRia rows already listed.
            if (File.Exists(filePath + "VelmeNia.arl"))
            {
                StreamReader sr = new StreamReader(filePath + "VelmeNia.arl");
                try
                {
                    string src = sr.ReadLine();
                    while (true)
                    {
                        bool add_ok = true;
                        string[] strsplit = null;
                        strsplit = src.Split(',');
                        if (strsplit != null)
                        {
                            if (strsplit.Length > 6)
                            {
                                string radiusStr = strsplit[2];
                                string offsetStr = strsplit[4];
                                string offsetStr2 = strsplit[5];
                                string bottomstr = strsplit[3];
                                string recstr = strsplit[0];
                                ListViewItem node = new ListViewItem(recstr);
                                node.SubItems.Add(radiusStr);
                                node.SubItems.Add(offsetStr);
                                node.SubItems.Add(offsetStr2);
                                node.SubItems.Add(bottomstr);
                                listViewNode.Items.Add(node);
                                RecType_org.Add(strsplit[0]);
                            }
                        }
                        if (sr.EndOfStream)
                        {
                            break;
                        }
                        if (add_ok)
                        {
                            src = sr.ReadLine();
                        }
                    }
                }
                catch
                {
                    listViewNode.Items.Clear();
                    RecType_org.Clear();
                }
                sr.Close();
            }

            // Rows read from Userdefine.arl are not added to RecType_org, so they stay deletable
            // and are written back on OK.
            if (File.Exists(filePath + "Userdefine.arl"))
            {
                StreamReader sr = new StreamReader(filePath + "Userdefine.arl");
                try
                {
                    string src = sr.ReadLine();
                    while (true)
                    {
                        bool add_ok = true;
                        string[] strsplit = null;
                        strsplit = src.Split(',');
                        if (strsplit != null)
                        {
                            if (strsplit.Length > 6)
                            {
                                string radiusStr = strsplit[2];
                                string offsetStr = strsplit[4];
                                string offsetStr2 = strsplit[5];
                                string bottomstr = strsplit[3];
                                string recstr = strsplit[0];
                                ListViewItem node = new ListViewItem(recstr);
                                node.SubItems.Add(radiusStr);
                                node.SubItems.Add(offsetStr);
                                node.SubItems.Add(offsetStr2);
                                node.SubItems.Add(bottomstr);
                                listViewNode.Items.Add(node);
                            }
                        }
                        if (sr.EndOfStream)
                        {
                            break;
                        }
                        if (add_ok)
                        {
                            src = sr.ReadLine();
                        }
                    }
                }
                catch
                {
                    // Only the list is cleared here, since no names from this file were recorded.
                    listViewNode.Items.Clear();
                }
                sr.Close();
            }
            // The NULL row that btOK_Click always appends to Userdefine.arl reappears in the list
            // on the next load. Recording NULL as fixed keeps it from being deleted and from being
            // written a second time.
            RecType_org.Add("NULL");
        }

        /// <summary>
        /// Type names that are fixed for this dialog instance. They are filled during Load and
        /// checked by the delete button and by btOK_Click.
        /// </summary>
        private List<string> RecType_org = new List<string>();

        private void listViewNode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection, the text boxes and the delete button keep their previous state.
            if (listViewNode.SelectedIndices.Count > 0)
            {
                int selectedIndex = listViewNode.SelectedIndices[0];
                tbReceiverType.Text = listViewNode.Items[selectedIndex].SubItems[0].Text;
                tbRadius.Text = listViewNode.Items[selectedIndex].SubItems[1].Text;
                tbOffset.Text = listViewNode.Items[selectedIndex].SubItems[2].Text;
                tbOffset2.Text = listViewNode.Items[selectedIndex].SubItems[3].Text;
                tbBottom.Text = listViewNode.Items[selectedIndex].SubItems[4].Text;

                // Delete is enabled only for types not in RecType_org, that is, rows from
                // Userdefine.arl or rows added in this session.
                if (RecType_org.Contains(tbReceiverType.Text))
                {
                    btDel.Enabled = false;
                }
                else
                {
                    btDel.Enabled = true;
                }
            }
        }

        private void btDel_Click(object sender, EventArgs e)
        {
            if (listViewNode.SelectedIndices.Count > 0)
            {
                if (MessageBox.Show(Properties.Resources.msgConfirmDelete, Properties.Resources.strNotice,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    int selectedIndex = listViewNode.SelectedIndices[0];
                    // Removal affects only the list; the file changes only when OK is pressed.
                    listViewNode.Items.RemoveAt(selectedIndex);
                }
            }
            else
            {
                MessageBox.Show(Properties.Resources.msgNOselecteditem, Properties.Resources.strNotice);
            }
        }

        private void btAdd_Click(object sender, EventArgs e)
        {
            bool newtype = true;

            double v = 0.0;
            // The four numbers are checked against the current culture's number format but stored
            // as the typed text, so "1.50" stays "1.50". The variable v only receives the parsed
            // values, which are not used.
            if (!double.TryParse(tbRadius.Text, out v) || !double.TryParse(tbOffset.Text, out v) || !double.TryParse(tbOffset2.Text, out v) || !double.TryParse(tbBottom.Text, out v))
            {
                MessageBox.Show(Properties.Resources.strInputError, Properties.Resources.strNotice, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            for (int i = 0; i < listViewNode.Items.Count; i++)
            {
                // Names compare exactly and case-sensitively, so "ABC" and "abc" count as
                // different types. A match with any listed row, fixed or not, blocks the add.
                if (tbReceiverType.Text.Equals(listViewNode.Items[i].SubItems[0].Text) || tbReceiverType.Text == listViewNode.Items[i].SubItems[0].Text)
                {
                    newtype = false;
                    break;
                }
            }
            if (!newtype)
            {
                MessageBox.Show(Properties.Resources.frmReceiverMessage);
                return;
            }
            // Subitem order (type, radius, offset, offset2, bottom) matches the rows built in
            // Load.
            ListViewItem node = new ListViewItem(tbReceiverType.Text);
            node.SubItems.Add(tbRadius.Text);
            node.SubItems.Add(tbOffset.Text);
            node.SubItems.Add(tbOffset2.Text);
            node.SubItems.Add(tbBottom.Text);
            listViewNode.Items.Add(node);
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            string filePath = Application.ExecutablePath;
            filePath = filePath.Substring(0, filePath.LastIndexOf("\\") + 1);

            // The file is overwritten, not appended to, so it ends up holding only the rows
            // written here.
            StreamWriter sw = new StreamWriter(filePath + "Userdefine.arl");
            for (int i = 0; i < listViewNode.Items.Count; i++)
            {
                ListViewItem node = listViewNode.Items[i];
                if (!RecType_org.Contains(node.SubItems[0].Text))
                {
                    // Fields go out in file order: type, fixed description, radius, bottom,
                    // offset, offset2, each followed by a comma.
                    sw.Write(node.SubItems[0].Text + ",");
                    sw.Write("GNSS Antenna,");
                    sw.Write(node.SubItems[1].Text + ",");
                    sw.Write(node.SubItems[4].Text + ",");
                    sw.Write(node.SubItems[2].Text + ",");
                    sw.WriteLine(node.SubItems[3].Text + ",");
                }
            }

            // A NULL row with zero values is always written last, whether or not the list showed
            // one.
            sw.Write("NULL,");
            sw.Write("GNSS Antenna,");
            sw.Write("0.0,");
            sw.Write("0.0,");
            sw.Write("0.0,");
            sw.WriteLine("0.0,");

            sw.Close();
            // Setting DialogResult closes the dialog when it is shown modally and reports OK to
            // the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            // No file is written, so additions and deletions made in the list are lost.
            this.DialogResult = DialogResult.Cancel;
        }
    }
}

/*
 * Asks which control point file layout to use, with one radio button per Type index 0 to 3. The
 * caller can set Type before showing the dialog to preselect an option, and reads Type back after
 * DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using MELROTOR.Properties;

namespace MELROTOR
{
    /// <summary>
    /// 选择控制点文件的格式，Type即NetAdjust.CPFileStream的文件类型：
    /// 0为.cp文件，1至3为csv/txt文本（点名后依次是WGS84的B,L,H、地方N,E,U或地方E,N,U）。
    /// </summary>
    public class frmCPFileType : frmDialog
    {
        public int Type = 0;

        private RadioButton[] rbType = new RadioButton[4];

        public frmCPFileType()
        {
            Text = Resources.strPoints;
            string[] names = { Resources.strCPFileCp, "csv/txt: " + Resources.Str_pointname + ",B,L,H (WGS84)", "csv/txt: " + Resources.Str_pointname + ",N,E,U", "csv/txt: " + Resources.Str_pointname + ",E,N,U" };
            for (int i = 0; i < 4; i++)
            {
                rbType[i] = new RadioButton();
                rbType[i].Text = names[i];
                rbType[i].SetBounds(12, 12 + i * 26, 320, 22);
            }
            Controls.AddRange(rbType);
            y = 110;
            AddButtons(btOK_Click, 344);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // An out-of-range Type preselects the first option.
            rbType[Type >= 0 && Type < 4 ? Type : 0].Checked = true;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // The position of the checked button becomes the new Type.
            Type = Array.FindIndex(rbType, r => r.Checked);
            DialogResult = DialogResult.OK;
        }
    }
}

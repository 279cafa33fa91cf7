/*
 * Edits one observation file of Document.ProcessMain, chosen by Idx: station name, antenna type,
 * height measurement type and antenna height. Refresh rebuilds the antenna and height type lists
 * for the current file and shows its header values. btOK_Click validates the input, writes
 * antenna, height type and height into the file header, and recomputes trueAntiHeight through the
 * header's rover. It then either renames the marker through ProcessMain and updates the whole
 * workspace, or updates just this file's entry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Graphic;
using MELROTOR.Properties;
using PostProcess;

namespace MELROTOR
{
    /// <summary>
    /// 观测文件属性：工程第Idx个观测文件的点名、天线类型、量高方式与天线高。
    /// 唯一实例，关闭时只隐藏；Refresh重新读入Idx所指的文件。
    /// </summary>
    public class frmFileProperty : frmItemSetting
    {
        private static frmFileProperty s_Instance;
        public static frmFileProperty Instance
        {
            get
            {
                if (s_Instance == null || s_Instance.IsDisposed)
                    s_Instance = new frmFileProperty();
                return s_Instance;
            }
        }

        /// <summary>Document.ProcessMain.ObsFileList中的序号</summary>
        public int Idx = -1;

        private TextBox tbName = new TextBox();
        private ComboBox cbAnt = new ComboBox();
        private ComboBox cbHgtType = new ComboBox();
        private TextBox tbHeight = new TextBox();
        private Label lbHeight;

        private frmFileProperty()
        {
            cbAnt.DropDownStyle = ComboBoxStyle.DropDownList;
            cbHgtType.DropDownStyle = ComboBoxStyle.DropDownList;
            AddRow(Resources.lbMarkername, tbName);
            AddRow(Resources.lbAntennatype, cbAnt);
            AddRow(Resources.lbMeasuredto, cbHgtType);
            lbHeight = AddRow("", tbHeight);

            AddButtons(btOK_Click, 344);
        }

        /// <summary>
        /// Returns null when no project is open or Idx is out of range; both handlers check for
        /// this.
        /// </summary>
        private ObsFile Current
        {
            get
            {
                if (Document.ProcessMain == null || Idx < 0 || Idx >= Document.ProcessMain.ObsFileList.Count)
                    return null;
                return Document.ProcessMain.ObsFileList[Idx];
            }
        }

        /// <summary>GLONASS类型的文件只有量高方式3和4</summary>
        private static int FirstHeightType(ObsFile f)
        {
            // The returned value is both the first height type listed and the offset between combo
            // box position and stored AntHType, which btOK_Click adds back.
            return f.OFileHeader.ObsType == GPSData.ObsFileType.RNEX_GLONASS ? 3 : 0;
        }

        /// <summary>读入Idx所指观测文件的属性</summary>
        public override void Refresh()
        {
            ObsFile f = Current;
            lbHeight.Text = Unit.GetLabel(Resources.Str_AntH);
            cbAnt.Items.Clear();
            cbHgtType.Items.Clear();
            btOK.Enabled = f != null;
            if (f == null)
            {
                Text = "";
                tbName.Text = "";
                tbHeight.Text = "";
            }
            else
            {
                Text = f.ObsBinName;
                tbName.Text = f.ObsStationName;
                // 与工作空间观测文件表的天线列表相同：文件头中的天线、NONE、天线改正表中的其余天线
                cbAnt.Items.Add(f.OFileHeader.ant.TYPE);
                cbAnt.Items.Add("NONE");
                foreach (AntennaAndReceiver.OneAntCal cal in AntennaAndReceiver.Antenna.Antcal)
                {
                    if (cal.m_AntType != f.OFileHeader.ant.TYPE && cal.m_AntType != "NONE")
                        cbAnt.Items.Add(cal.m_AntType);
                }
                // The header's own antenna is always first, so index 0 keeps the current type.
                cbAnt.SelectedIndex = 0;
                string[] types = { Resources.strHightType0, Resources.strHightType1, Resources.strHightType2, Resources.strHightType3, Resources.strHightType4 };
                for (int i = FirstHeightType(f); i < types.Length; i++)
                    cbHgtType.Items.Add(types[i]);
                // Converts the stored AntHType to a list position. For example, a GLONASS file
                // with type 4 selects position 1. An out-of-range type selects the first entry.
                int sel = f.OFileHeader.AntHType - FirstHeightType(f);
                cbHgtType.SelectedIndex = sel >= 0 && sel < cbHgtType.Items.Count ? sel : 0;
                tbHeight.Text = Math.Round(Unit.Convert("m", f.OFileHeader.AntiHeight), 4).ToString();
            }
            base.Refresh();
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            ObsFile f = Current;
            if (f == null)
                return;
            string name = tbName.Text.Trim();
            double height;
            if (name == "" || !double.TryParse(tbHeight.Text, out height))
            {
                MessageBox.Show(Resources.strInputInvalid, Resources.strNotice, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            GPSData.ObsFileHeader head = f.OFileHeader;
            // A new Antenna is built only when another type is chosen; an unchanged choice keeps
            // the header's existing object.
            if (cbAnt.Text != head.ant.TYPE)
                head.ant = new AntennaAndReceiver.Antenna(cbAnt.Text);
            int type = cbHgtType.SelectedIndex + FirstHeightType(f);
            // 静态文件只接受量高方式3和4
            if (head.ObsType == GPSData.ObsFileType.StaticType && type != 3 && type != 4)
                type = 3;
            head.AntHType = type;
            head.AntiHeight = Unit.Con2Meter("m", height);
            double trueHeight;
            // The antenna is replaced before this check, so the choice of rover method and the
            // true height both follow the newly chosen antenna, height type and height.
            if (!head.ant.isHaveAntaData)
                head.rover.GetTruePRPHeight(type, head.AntiHeight, out trueHeight);
            else
                head.rover.GetBottomHeight(type, head.AntiHeight, out trueHeight);
            head.trueAntiHeight = trueHeight;
            // Once the input is valid, the project is marked unsaved even if no value actually
            // changed.
            Document.ProcessMain.IsProjectSaved = false;

            if (name != f.ObsStationName)
            {
                // 改点名使文件归入另一测站，测站、基线、重复基线与闭合环都随之改变
                Document.ProcessMain.ChangObsFileMarkerName(f.ObsBinName, name);
                frmWorkSpace.Instance.UPdateAll();
            }
            else
            {
                // When the name is unchanged, only this file's entry in the workspace is updated.
                frmWorkSpace.Instance.UPdateOneObsFile(f.ObsBinName, f);
            }
            Hide();
        }
    }
}

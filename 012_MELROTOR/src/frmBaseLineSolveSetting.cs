using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MELROTOR.Properties;
using PostProcess;

namespace MELROTOR
{
    /// <summary>
    /// 基线解算设置：选中的静态基线的解算设置（SolveConfig）。
    /// 唯一实例，关闭时只隐藏；Refresh重新读入当前选中的基线。
    /// </summary>
    public class frmBaseLineSolveSetting : Form
    {
        private static frmBaseLineSolveSetting s_Instance;
        public static frmBaseLineSolveSetting Instance
        {
            get
            {
                if (s_Instance == null || s_Instance.IsDisposed)
                    s_Instance = new frmBaseLineSolveSetting();
                return s_Instance;
            }
        }

        private Label lbLines = new Label();
        /// <summary>序号即SolveConfig.OrbitType：0广播星历，1精密星历</summary>
        private ComboBox cbOrbit = new ComboBox();
        private Button btOK = new Button();

        private frmBaseLineSolveSetting()
        {
            Text = Resources.strProcessingOptions;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(344, 112);

            lbLines.SetBounds(12, 12, 320, 20);
            lbLines.AutoEllipsis = true;
            Label lbOrbit = new Label();
            lbOrbit.Text = Resources.lbOrbittype;
            lbOrbit.SetBounds(12, 45, 120, 20);
            cbOrbit.DropDownStyle = ComboBoxStyle.DropDownList;
            cbOrbit.Items.AddRange(new object[] { "广播星历", Resources.strPrecise });
            cbOrbit.SetBounds(136, 42, 196, 22);

            Button btCancel = new Button();
            btOK.Text = Resources.StrOk;
            btCancel.Text = Resources.btProcessBarCancel;
            btOK.SetBounds(156, 78, 84, 26);
            btCancel.SetBounds(248, 78, 84, 26);
            btOK.Click += btOK_Click;
            btCancel.Click += (s, e) => Hide();
            Controls.AddRange(new Control[] { lbLines, lbOrbit, cbOrbit, btOK, btCancel });
            AcceptButton = btOK;
            CancelButton = btCancel;
        }

        private static List<StaticLine> Selected()
        {
            List<StaticLine> sel = new List<StaticLine>();
            if (Document.ProcessMain != null)
            {
                foreach (BaseLine b in Document.ProcessMain.BaselineList)
                {
                    if (b.IsSelected && b is StaticLine)
                        sel.Add((StaticLine)b);
                }
            }
            return sel;
        }

        /// <summary>读入当前选中的静态基线（多条时显示第一条的设置）</summary>
        public override void Refresh()
        {
            List<StaticLine> sel = Selected();
            lbLines.Text = string.Join(", ", sel.ConvertAll(b => b.LineName).ToArray());
            btOK.Enabled = sel.Count > 0;
            cbOrbit.Enabled = sel.Count > 0;
            cbOrbit.SelectedIndex = sel.Count > 0 && sel[0].SolveConfig.OrbitType != OrbitType.Broadcast ? 1 : 0;
            base.Refresh();
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            List<StaticLine> sel = Selected();
            foreach (StaticLine b in sel)
                b.SolveConfig.OrbitType = cbOrbit.SelectedIndex;
            if (sel.Count > 0)
                Document.ProcessMain.IsProjectSaved = false;
            Hide();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}

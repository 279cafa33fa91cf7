/*
 * Edits how the selected baselines are solved. Static baselines get orbit type, epoch interval,
 * elevation mask, minimum ratio, edit multiplier, troposphere model and required solution type;
 * dynamic baselines get only their solve mode. Refresh gathers the selected StaticLine and
 * DynamicLine objects from Document.ProcessMain, lists their names, and loads the controls from
 * the first of each kind. btOK_Click collects the selection again and writes the control values to
 * every selected line. The enum combo boxes hold enum names in declaration order, so each
 * SelectedIndex is cast directly to and from the enum value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELROTOR.Properties;
using PostProcess;

namespace MELROTOR
{
    /// <summary>
    /// 基线解算设置：选中的静态基线的解算设置（SolveConfig）与动态基线的解算模式。
    /// 唯一实例，关闭时只隐藏；Refresh重新读入当前选中的基线。
    /// </summary>
    public class frmBaseLineSolveSetting : frmItemSetting
    {
        private static frmBaseLineSolveSetting s_Instance;
        /// <summary>
        /// Builds a new form when none exists or the old one was disposed, so the getter never
        /// returns a disposed form.
        /// </summary>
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
        /// <summary>解算间隔（秒）、截止高度角（度）、最小Ratio、粗差剔除倍数</summary>
        private NumericUpDown nudGap = new NumericUpDown(), nudEle = new NumericUpDown(), nudRatio = new NumericUpDown(), nudEdit = new NumericUpDown();
        /// <summary>对流层模型（TropType的序号）、要求的解类型（SolveType的序号）</summary>
        private ComboBox cbTrop = new ComboBox(), cbMode = new ComboBox();
        /// <summary>动态基线的解算模式（DynamicSloveMode的序号）</summary>
        private ComboBox cbDynMode = new ComboBox();

        private frmBaseLineSolveSetting()
        {
            Text = Resources.strProcessingOptions;
            // y is the running row position inherited from frmDialog. Each added row moves it
            // down, so the buttons end up below the last row.
            lbLines.SetBounds(12, y, 320, 20);
            lbLines.AutoEllipsis = true;
            Controls.Add(lbLines);
            y += 30;
            cbOrbit.DropDownStyle = ComboBoxStyle.DropDownList;
            cbOrbit.Items.AddRange(new object[] { Resources.strBroadcastEphemeris, Resources.strPrecise });
            AddRow(Resources.lbOrbittype, cbOrbit);
            // rows and texts are paired by index, so both arrays must stay in the same order.
            Control[] rows = { nudGap, nudEle, nudRatio, nudEdit, cbTrop, cbMode };
            string[] texts = { Resources.lbInterval, Resources.lbElevationmask, Resources.lbMinimumratio, Resources.lbEditmultiplier,
                Resources.lbTroposphericdelaymodel, Resources.lbRequiredsolutiontype };
            for (int i = 0; i < rows.Length; i++)
                AddRow(texts[i], rows[i]);
            nudGap.Maximum = 3600;
            nudEle.Maximum = 90;
            nudRatio.DecimalPlaces = nudEdit.DecimalPlaces = 1;
            nudRatio.Increment = nudEdit.Increment = 0.5m;
            // An edit multiplier below 1 can't be entered.
            nudEdit.Minimum = 1;
            cbTrop.DropDownStyle = cbMode.DropDownStyle = ComboBoxStyle.DropDownList;
            cbTrop.Items.AddRange(Enum.GetNames(typeof(TropAndIon.TropType)));
            cbMode.Items.AddRange(Enum.GetNames(typeof(StaticSloveBaseResult.SolveType)));
            AddRow(Resources.strDynamic + Resources.strMode, cbDynMode);
            cbDynMode.DropDownStyle = ComboBoxStyle.DropDownList;
            cbDynMode.Items.AddRange(Enum.GetNames(typeof(DynamicSloveMode)));

            AddButtons(btOK_Click, 344);
        }

        /// <summary>
        /// Collects the selected baselines of type T in BaselineList order. With no project open
        /// the list is empty.
        /// </summary>
        private static List<T> Selected<T>() where T : BaseLine
        {
            List<T> sel = new List<T>();
            if (Document.ProcessMain != null)
            {
                foreach (BaseLine b in Document.ProcessMain.BaselineList)
                {
                    if (b.IsSelected && b is T)
                        sel.Add((T)b);
                }
            }
            return sel;
        }

        /// <summary>读入当前选中的静态基线（多条时显示第一条的设置）</summary>
        public override void Refresh()
        {
            List<StaticLine> sel = Selected<StaticLine>();
            List<DynamicLine> dyn = Selected<DynamicLine>();
            lbLines.Text = string.Join(", ", sel.ConvertAll(b => b.LineName).Concat(dyn.ConvertAll(b => b.LineName)).ToArray());
            btOK.Enabled = sel.Count + dyn.Count > 0;
            cbDynMode.Enabled = dyn.Count > 0;
            // Without a dynamic selection the box is disabled and shows the first mode.
            cbDynMode.SelectedIndex = dyn.Count > 0 ? (int)dyn[0].SolveResultManage.SolveMode : 0;
            cbOrbit.Enabled = sel.Count > 0;
            // Any orbit type other than Broadcast is shown as the second entry.
            cbOrbit.SelectedIndex = sel.Count > 0 && sel[0].SolveConfig.OrbitType != OrbitType.Broadcast ? 1 : 0;
            // With no static baseline selected, the controls show the defaults of a freshly
            // created SolveConfig.
            SolveConfig cfg = sel.Count > 0 ? sel[0].SolveConfig : new SolveConfig();
            nudGap.Value = (decimal)cfg.SloveEpochGap;
            // eleLimit is kept in radians and shown in degrees rounded to 0.1. For example, 0.2618
            // rad shows as 15.0.
            nudEle.Value = (decimal)Math.Round(cfg.eleLimit * 180 / Math.PI, 1);
            nudRatio.Value = (decimal)cfg.MinRatio;
            nudEdit.Value = (decimal)cfg.GrossErrorTolerance;
            cbTrop.SelectedIndex = (int)cfg.TroptypeUsed;
            cbMode.SelectedIndex = (int)cfg.SloveMode;
            base.Refresh();
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // The selection is read again at click time, so the values go to whatever is selected
            // now, even if that differs from what Refresh loaded.
            List<StaticLine> sel = Selected<StaticLine>();
            List<DynamicLine> dyn = Selected<DynamicLine>();
            foreach (DynamicLine b in dyn)
                b.SolveResultManage.SolveMode = (DynamicSloveMode)cbDynMode.SelectedIndex;
            foreach (StaticLine b in sel)
            {
                b.SolveConfig.OrbitType = cbOrbit.SelectedIndex;
                b.SolveConfig.SloveEpochGap = (double)nudGap.Value;
                // Degrees typed in the box are stored back in radians.
                b.SolveConfig.eleLimit = (double)nudEle.Value * Math.PI / 180;
                b.SolveConfig.MinRatio = (double)nudRatio.Value;
                b.SolveConfig.GrossErrorTolerance = (double)nudEdit.Value;
                b.SolveConfig.TroptypeUsed = (TropAndIon.TropType)cbTrop.SelectedIndex;
                b.SolveConfig.SloveMode = (StaticSloveBaseResult.SolveType)cbMode.SelectedIndex;
            }
            // The project is marked unsaved only when at least one baseline was written to.
            if (sel.Count + dyn.Count > 0)
                Document.ProcessMain.IsProjectSaved = false;
            Hide();
        }
    }
}

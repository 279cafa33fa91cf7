/*
 * Lets the seven-parameter editor also show and edit the rotation centre X0, Y0, Z0 held in SPs.
 * The three boxes are built on the first call only. Later calls just switch their visibility and
 * refresh their text from SPs.
 */
using System.Windows.Forms;

namespace QUADATIA.CoordLib
{
    public partial class ctl7ParaEditor
    {
        //莫洛金斯基十参数的旋转中心X0、Y0、Z0
        private TextBox tbx0, tby0, tbz0;
        private bool showCentre;

        /// <summary>
        /// 显示七参数；showCentre为真时同时显示旋转中心X0、Y0、Z0（十参数）
        /// </summary>
        public void Show2UI(bool showCentre)
        {
            Show2UI();
            // The boxes are created only once, so repeated calls add no duplicate controls. They
            // are spaced 24 pixels apart.
            if (tbx0 == null)
            {
                tbx0 = AddCentreBox("X0(m)", 171);
                tby0 = AddCentreBox("Y0(m)", 195);
                tbz0 = AddCentreBox("Z0(m)", 219);
            }
            this.showCentre = showCentre;
            foreach (TextBox tb in new[] { tbx0, tby0, tbz0 })
            {
                tb.Visible = showCentre;
                ((Label)tb.Tag).Visible = showCentre;
            }
            tbx0.Text = SPs.X0.ToString();
            tby0.Text = SPs.Y0.ToString();
            tbz0.Text = SPs.Z0.ToString();
        }

        private TextBox AddCentreBox(string text, int top)
        {
            Label label = new Label { Text = text, Location = new System.Drawing.Point(3, top + 3), Size = new System.Drawing.Size(56, 18) };
            // Each label is kept in its box's Tag so that Show2UI can hide or show the pair
            // together.
            TextBox box = new TextBox { Location = new System.Drawing.Point(64, top), Size = new System.Drawing.Size(151, 23), Tag = label };
            Controls.Add(label);
            Controls.Add(box);
            return box;
        }
    }
}

using System;
using System.Windows.Forms;

namespace SideBarExample
{
    /// <summary>
    /// Example of the SideBar control: a window with a bar of a few groups and items; the label
    /// under it names the item last clicked.
    /// </summary>
    public class ExampleForm : Form
    {
        public SideBar.SideBar bar = new SideBar.SideBar();
        public Label clicked = new Label();

        public ExampleForm()
        {
            Text = "SideBar example";
            Width = 300;
            Height = 400;
            bar.Dock = DockStyle.Fill;
            clicked.Dock = DockStyle.Bottom;
            clicked.Text = "No item clicked";
            foreach (string name in new[] { "Project", "Baselines", "Network" })
            {
                SideBar.SbGroup group = new SideBar.SbGroup(name);
                bar.AddGroup(group);
                for (int i = 1; i <= 3; i++)
                    group.Items.Add(name + " item " + i, -1);
            }
            bar.ItemClick += e => clicked.Text = "Clicked: " + e.Item.Text;
            Controls.Add(bar);
            Controls.Add(clicked);
        }

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new ExampleForm());
        }
    }
}

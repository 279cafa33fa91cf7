/*
 * Opens the sidebar example form and checks that it shows three groups with Project visible. It
 * then scans one column of the bar for the first item, clicks it and checks the label that names
 * it.
 */
using System.Reflection;
using System.Windows.Forms;
using SideBar;
using Xunit;

namespace Tests
{
    public class SideBarTests
    {
        static void Mouse(Control c, string method, int x, int y)
        {
            // OnMouseDown and OnMouseUp are protected, so they are reached by reflection with a
            // left-button event at the given point.
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        [Fact]
        public void ExampleShowsItsGroupsAndNamesTheClickedItem()
        {
            using (var form = new SideBarExample.ExampleForm())
            {
                form.Show();
                Application.DoEvents();
                Assert.Equal(3, form.bar.Groups.Count);
                Assert.Equal("Project", form.bar.VisibleGroup.Text);
                // Rows at x = 20 are scanned from the top, and only the first item found is
                // clicked.
                for (int y = 0; y < form.bar.Height; y++)
                {
                    if (form.bar.GetComponentAt(20, y) is SbItem item)
                    {
                        Mouse(form.bar, "OnMouseDown", 20, y);
                        Mouse(form.bar, "OnMouseUp", 20, y);
                        Assert.Equal("Clicked: " + item.Text, form.clicked.Text);
                        Assert.StartsWith("Clicked: Project item", form.clicked.Text);
                        return;
                    }
                }
                Assert.Fail("no item is shown");
            }
        }
    }
}

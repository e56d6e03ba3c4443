using System;
using System.Windows.Forms;
using TabControls;
using Xunit;

namespace PFO2.Tests
{
    public class TabControlsTests : UiTest
    {
        [Fact]
        public void TabHostSelectsTheClickedTabAndArrowsWrap()
        {
            TabHost host = new TabHost { Size = new System.Drawing.Size(300, 200) };
            TabItem first = new TabItem { Name = "first", Caption = "Accounts" }, second = new TabItem { Name = "second", Caption = "Reports" };
            Label body = new Label();
            first.Controls.Add(body);
            host.TabPages.AddRange(new[] { first, second });
            int selected = 0;
            host.TabSelected += delegate { selected++; };
            using (Ui.Host(host))
            {
                Assert.Equal(0, host.SelectedIndex);
                Ui.Call(second, "OnClick", EventArgs.Empty);
                Assert.Equal(1, host.SelectedIndex);
                Assert.Equal(0, host.Controls.GetChildIndex(second));
                Assert.False(body.Visible);
                Assert.Equal(2, selected);

                Assert.True((bool)Ui.Call(second, "ProcessDialogKey", Keys.Right));
                Assert.Equal(0, host.SelectedIndex);
                Assert.True(body.Visible);
            }
        }

        [Fact]
        public void RemovingTabsKeepsTheSelectionOnATabThatIsLeft()
        {
            TabHost host = new TabHost { Size = new System.Drawing.Size(300, 200) };
            TabItem first = new TabItem { Name = "first" }, second = new TabItem { Name = "second" }, third = new TabItem { Name = "third" };
            host.TabPages.AddRange(new[] { first, second, third });
            using (Ui.Host(host))
            {
                host.SelectTab(2);
                host.TabPages.RemoveTab(first);
                Assert.Equal(1, host.SelectedIndex);
                host.TabPages.RemoveTab(third);
                Assert.Equal(0, host.SelectedIndex);
                Assert.Equal(0, host.Controls.GetChildIndex(second));
                host.Size = new System.Drawing.Size(320, 220); // a resize refreshes the selected tab
            }
        }
    }
}

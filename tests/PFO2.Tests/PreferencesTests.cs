/*
 * Checks that the preferences control enables only the page of the clicked option button, brings
 * that page to the front of its panel and stacks the buttons without overlap. It also checks that
 * focusing a control shows that control's help text.
 */
using System.Windows.Forms;
using Preferences;
using Xunit;

namespace PFO2.Tests
{
    public class PreferencesTests : UiTest
    {
        /// <summary>A page whose text box carries help text, as the program's preference pages do.</summary>
        class HelpPage : GradientPanel
        {
            public readonly TextBox Box = new TextBox();

            public HelpPage(string help)
            {
                Controls.Add(Box);
                // Registers the help text for the box; the help panel shows it when the box gets
                // focus.
                SetHelpText(Box, 0, help);
            }
        }

        [Fact]
        public void OptionButtonsSwitchPagesAndAPageShowsItsHelp()
        {
            PreferencesControl prefs = new PreferencesControl();
            HelpPage folders = new HelpPage("Folder of the data files"), startup = new HelpPage("What opens at start");
            prefs.Pages.AddRange(new GradientPanel[] { folders, startup });
            prefs.Buttons.AddRange(new[] { new OptionButton { Page = folders }, new OptionButton { Page = startup } });
            using (Form form = Ui.Host(prefs))
            {
                // At the start only the first page is enabled.
                Assert.True(folders.Enabled && !startup.Enabled);
                prefs.Buttons[1].PerformClick();
                Assert.True(startup.Enabled && !folders.Enabled);
                // Child index 0 is the front of the panel's z-order, so the chosen page is the one
                // on top.
                Assert.Equal(0, prefs.PnlUp.Controls.GetChildIndex(startup));
                Assert.True(prefs.Buttons[1].Top >= prefs.Buttons[0].Bottom);

                form.ActiveControl = startup.Box;
                // Trim allows for spacing the help box may add around the text.
                Assert.Equal("What opens at start", Ui.Field<RichTextBox>(prefs, "richTextBox1").Text.Trim());
            }
        }
    }
}

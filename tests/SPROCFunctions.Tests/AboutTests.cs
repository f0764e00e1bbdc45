/*
 * Checks that a newly built About window shows the program title and version by reading its labels
 * through Dialogs.Field, without ever showing the form.
 */
using System.Windows.Forms;
using SPROCFunctions;
using Xunit;

namespace SPROCFunctions.Tests
{
    public class AboutTests
    {
        [Fact]
        public void AboutShowsTheTitleAndVersion()
        {
            using (frmAbout about = new frmAbout())
            {
                Assert.Equal("SPROC Function Builder", Dialogs.Field<Label>(about, "lblTitle").Text);
                Assert.Equal("Version 1.0.0", Dialogs.Field<Label>(about, "lblVersion").Text);
            }
        }
    }
}

using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SPROCFunctions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SPROCFunctions.Tests
{
    public class MainWindowTests
    {
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(owner);
        }

        [Fact]
        public void MainWindowOpensNotConnectedWithEveryLanguage()
        {
            using (frmMain main = new frmMain())
            {
                main.Show();
                Assert.StartsWith("SPROC Function Builder", main.Text);
                Assert.StartsWith("Not connected. Please open a connection.", Field<StatusBarPanel>(main, "panelConnected").Text);
                // The test runner is the executable here, so the list is checked against what
                // Template found beside it.
                var languages = new[] { "Not specified" }.Concat(Field<Template>(main, "template").SynFiles.Cast<string>());
                Assert.Equal(languages, Field<ComboBox>(main, "cboLanguage").Items.Cast<object>().Select(i => i.ToString()));
                Assert.Equal(10, Field<ImageList>(main, "imgList").Images.Count);
            }
        }
    }
}

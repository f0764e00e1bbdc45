/*
 * Tests the main window's behaviour through its private handlers and fields, with file dialogs and
 * message boxes answered by Dialogs.Answer. It covers the start-up state, template editing with
 * undo and redo, opening and saving templates, the translation-file toolbar, the guards on the
 * Result tab and on copying, and the tray icon. Test parallelisation is turned off for the whole
 * assembly because the tests share the registry key, the sproc_vars folder, Application.OpenForms
 * and the one server.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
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
        /// <summary>
        /// The templates and dt_trans folders that the tests open are read from this base
        /// directory.
        /// </summary>
        public static readonly string BinDir = AppDomain.CurrentDomain.BaseDirectory;

        static void Click(frmMain main, string toolBar, string button)
        {
            // Toolbar handlers are named after the toolbar plus "_ButtonClick" and find the button
            // through the event args, so the args carry the real button field.
            Dialogs.Call(main, toolBar + "_ButtonClick", main, new ToolBarButtonClickEventArgs(Dialogs.Field<ToolBarButton>(main, button)));
        }

        [Fact]
        public void MainWindowOpensNotConnectedWithEveryLanguage()
        {
            using (frmMain main = new frmMain())
            {
                main.Show();
                Assert.StartsWith("SPROC Function Builder", main.Text);
                Assert.StartsWith("Not connected. Please open a connection.", Dialogs.Field<StatusBarPanel>(main, "panelConnected").Text);
                // The test runner is the executable here, so the list is checked against what
                // Template found beside it.
                var languages = new[] { "Not specified" }.Concat(Dialogs.Field<Template>(main, "template").SynFiles.Cast<string>());
                // "Not specified" always comes first, followed by each syntax file the Template
                // found.
                Assert.Equal(languages, Dialogs.Field<ComboBox>(main, "cboLanguage").Items.Cast<object>().Select(i => i.ToString()));
                // The image list is expected to hold 10 images once the window is shown.
                Assert.Equal(10, Dialogs.Field<ImageList>(main, "imgList").Images.Count);
            }
        }

        [Fact]
        public void VocabularyWrapsTheSelectionAndUndoRedoFollowTheKeys()
        {
            using (frmMain main = new frmMain())
            {
                main.Show();
                RichTextBox rtb = Dialogs.Field<RichTextBox>(main, "rtbTemplate");
                rtb.Text = "x";
                rtb.SelectAll();
                // A block tag wraps the selected text on lines of its own, so "x" becomes opening
                // tag, newline, x, newline, closing tag.
                Dialogs.Call(main, "mnuItemForEachParamOutput_Click", main, EventArgs.Empty);
                Assert.Equal("<foreach-param-output>\nx\n</foreach-param-output>", rtb.Text);
                // Selecting only the x makes the single tag replace it, leaving the block around
                // it untouched.
                rtb.Select(rtb.Text.IndexOf('x'), 1);
                Dialogs.Call(main, "mnuItemParamVar_Click", main, EventArgs.Empty);
                Assert.Equal("<foreach-param-output>\n<param-var/>\n</foreach-param-output>", rtb.Text);

                // Tags are coloured even with no language chosen.
                Assert.Equal(Color.DarkOrange, ColourAt(rtb, rtb.Text.IndexOf("<param-var/>") + 3));

                // A key press saves the text before it; Ctrl+Z brings it back, Ctrl+Y the change.
                string before = rtb.Text;
                // KeyDown stores the text as it was before the key; KeyUp marks the template as
                // changed.
                Dialogs.Call(main, "rtbTemplate_KeyDown", rtb, new KeyEventArgs(Keys.A));
                rtb.Text = "changed";
                Dialogs.Call(main, "rtbTemplate_KeyUp", rtb, new KeyEventArgs(Keys.A));
                // An unsaved change is shown by a trailing "*" in the title.
                Assert.EndsWith("*", main.Text);
                KeyEventArgs undo = new KeyEventArgs(Keys.Control | Keys.Z);
                Dialogs.Call(main, "rtbTemplate_KeyDown", rtb, undo);
                Assert.Equal(before, rtb.Text.TrimEnd('\n'));
                // Handled is set so the RichTextBox's own undo does not also run.
                Assert.True(undo.Handled);
                Dialogs.Call(main, "rtbTemplate_KeyDown", rtb, new KeyEventArgs(Keys.Control | Keys.Y));
                Assert.Equal("changed", rtb.Text.TrimEnd('\n'));
                // A new edit leaves nothing to redo.
                Dialogs.Call(main, "rtbTemplate_KeyDown", rtb, new KeyEventArgs(Keys.A));
                rtb.Text = "changed again";
                // Ctrl+Y does nothing here because the KeyDown before the last edit cleared the
                // redo state, while Ctrl+Z still returns to "changed".
                Dialogs.Call(main, "rtbTemplate_KeyDown", rtb, new KeyEventArgs(Keys.Control | Keys.Y));
                Assert.Equal("changed again", rtb.Text.TrimEnd('\n'));
                Dialogs.Call(main, "rtbTemplate_KeyDown", rtb, new KeyEventArgs(Keys.Control | Keys.Z));
                Assert.Equal("changed", rtb.Text.TrimEnd('\n'));
            }
        }

        static Color ColourAt(RichTextBox rtb, int position)
        {
            rtb.Select(position, 1);
            return rtb.SelectionColor;
        }

        [Fact]
        public void TemplateOpensWithItsLineBreaksAndSavesAsItStands()
        {
            using (frmMain main = new frmMain())
            {
                main.Show();
                RichTextBox rtb = Dialogs.Field<RichTextBox>(main, "rtbTemplate");
                // The open dialog is answered with the shipped CSharpCall.sft, and the title then
                // ends with that file's name.
                Dialogs.Answer(() => Click(main, "templateToolBar", "templateToolBarOpen"), Path.Combine(BinDir, "templates", "CSharpCall.sft"));
                Assert.EndsWith("CSharpCall.sft", main.Text);
                Assert.StartsWith("/* <sproc-name/>: <foreach-param>", rtb.Text);
                // The loaded text keeps the file's line breaks as 17 lines, and the <LANG> marker
                // does not show in the editor.
                Assert.Equal(17, rtb.Text.Split('\n').Length);
                Assert.DoesNotContain("<LANG>", rtb.Text);

                string saved = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sft");
                Dialogs.Answer(() => Click(main, "templateToolBar", "templateToolBarSave"), saved);
                // Saving writes the editor's text exactly, with nothing added or removed.
                Assert.Equal(rtb.Text, File.ReadAllText(saved));
                File.Delete(saved);
            }
        }

        [Fact]
        public void TranslationFileOpensFiltersAndIsWrittenBackOnClose()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            // A temporary copy is edited so the shipped translation file is never changed.
            File.Copy(Path.Combine(BinDir, "dt_trans", "CSharpTypes.xml"), file);
            using (frmMain main = new frmMain())
            {
                main.Show();
                Dialogs.Answer(() => Click(main, "tbDataTypes", "tbDataTypesOpen"), file);
                DataView view = Dialogs.Field<DataView>(main, "dvDataTypes");
                // The shipped file holds 18 type rows, all of which show before any filter is
                // applied.
                Assert.Equal(18, view.Count);
                // An edit made through the view is what Close later writes back to the file.
                view[0]["code"] = "Int64";

                // With no procedure chosen the filter hides every type.
                Click(main, "tbDataTypes", "tbDataTypesFilter");
                Assert.Empty(view);
                Click(main, "tbDataTypes", "tbDataTypesFilter");
                Assert.Equal(18, view.Count);

                Click(main, "tbDataTypes", "tbDataTypesClose");
                // Close writes the data set back to the file it came from and then clears the
                // field.
                Assert.Null(Dialogs.Field<DataSet>(main, "dsDataTypes"));
                Assert.Contains("<code>Int64</code>", File.ReadAllText(file));

                // A file that is not a translation file is refused and left as it was.
                File.WriteAllText(file, "not xml");
                // A file that cannot be read as a translation file raises a message box titled
                // "ERROR!".
                Assert.Equal(new[] { "ERROR!" }, Dialogs.Answer(() => Click(main, "tbDataTypes", "tbDataTypesOpen"), file));
                Click(main, "tbDataTypes", "tbDataTypesClose");
            }
            // Closing after the refused open does not write over the file.
            Assert.Equal("not xml", File.ReadAllText(file));
            File.Delete(file);
        }

        [Fact]
        public void ResultAndCopyWaitForAProcedureAndARegistration()
        {
            using (frmMain main = new frmMain())
            {
                main.Show();
                TabControl tab = Dialogs.Field<TabControl>(main, "tab");
                // Choosing the Result tab with no procedure selected shows a message and then puts
                // the tab back to index 0.
                var shown = Dialogs.Answer(() => tab.SelectedTab = Dialogs.Field<TabPage>(main, "pageResult"));
                Assert.Equal(new[] { "Please select SPROC..." }, shown);
                Assert.Equal(0, tab.SelectedIndex);

                // Ctrl+C in the result is answered with a message instead of a copy while the
                // program is unregistered.
                shown = Dialogs.Answer(() => Dialogs.Call(main, "rtbResult_KeyDown", main, new KeyEventArgs(Keys.Control | Keys.C)));
                Assert.Equal(new[] { "Please support us..." }, shown);
            }
        }

        [Fact]
        public void TrayShowsOnAFirstStartHidesOnCloseShowsOnDoubleClickAndExitAsksToSaveAChange()
        {
            // Run without the registry key, so the window behaves as on a first start, where the
            // tray icon is on.
            OptionsTests.WithoutKey(() =>
            {
                using (frmMain main = new frmMain())
                {
                    main.Show();
                    Assert.True(Dialogs.Field<NotifyIcon>(main, "ntfyProg").Visible);
                    Connection conn = Dialogs.Field<Connection>(main, "sqlConn");
                    // With the tray on, closing hides the window without disposing it.
                    main.Close();
                    Assert.False(main.Visible);
                    Assert.False(main.IsDisposed);
                    Dialogs.Call(main, "ntfyProg_DoubleClick", main, EventArgs.Empty);
                    Assert.True(main.Visible);
                    // The window comes back as it was, still on the same connection.
                    Assert.Same(conn, Dialogs.Field<Connection>(main, "sqlConn"));

                    RichTextBox rtb = Dialogs.Field<RichTextBox>(main, "rtbTemplate");
                    rtb.Text = "changed";
                    Dialogs.Call(main, "rtbTemplate_KeyUp", rtb, new KeyEventArgs(Keys.A));
                    // Closing the question answers Cancel, which keeps the program open.
                    var shown = Dialogs.Answer(() => Dialogs.Call(main, "mnuExitSprocFunctionBuilder_Click", main, EventArgs.Empty));
                    // Exiting with an unsaved template asks first; the question is closed
                    // unanswered, which counts as Cancel, so the window survives.
                    Assert.Equal(new[] { "Template file has changed..." }, shown);
                    Assert.False(main.IsDisposed);
                }
            });
        }
    }
}

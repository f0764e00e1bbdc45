/*
 * Runs tests as on a first start by removing the program's registry key, then restores the key's
 * values afterwards. The options test saves settings through the options dialog, checks that the
 * open main window applies them at once through OptionsChanged, and checks that a second main
 * window loads them from the registry on start.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using SPROCFunctions;
using Xunit;

namespace SPROCFunctions.Tests
{
    public class OptionsTests
    {
        const string Key = @"SOFTWARE\Pelnonix\SPROCFunc";

        /// Runs a test as on a first start, with no registry key, then puts back what was there.
        internal static void WithoutKey(Action test)
        {
            // The key's values are read before anything is deleted so they can be written back
            // later.
            RegistryKey before = Registry.LocalMachine.OpenSubKey(Key);
            string[] names = before == null ? new string[0] : before.GetValueNames();
            object[] saved = Array.ConvertAll(names, n => before.GetValue(n));
            // The false argument makes deleting a missing key a no-op instead of an exception.
            Registry.LocalMachine.DeleteSubKeyTree(Key, false);
            try
            {
                test();
            }
            finally
            {
                // Anything the test wrote is cleared first, so after the test the key holds only
                // the saved values, or does not exist if it was absent to begin with.
                Registry.LocalMachine.DeleteSubKeyTree(Key, false);
                if (before != null)
                {
                    RegistryKey key = Registry.LocalMachine.CreateSubKey(Key);
                    for (int i = 0; i < names.Length; i++)
                        key.SetValue(names[i], saved[i]);
                }
            }
        }

        [Fact]
        public void OptionsAreSavedAppliedAtOnceAndLoadedAtTheNextStart()
        {
            string template = Path.Combine(MainWindowTests.BinDir, "templates", "CSharpCall.sft");
            WithoutKey(() =>
            {
                using (frmMain main = new frmMain())
                using (frmOptions options = new frmOptions())
                {
                    main.Show();
                    // OptionsChanged is routed to the main window's handler, as the main window
                    // itself does when it opens the dialog.
                    options.OptionsChanged += (s, e) => Dialogs.Call(main, "optionsChanged", s, e);
                    options.Show();
                    Dialogs.Field<TextBox>(options, "txtFuncTemplate").Text = template;
                    Dialogs.Field<TextBox>(options, "txtDataTypeTrans").Text = Path.Combine(MainWindowTests.BinDir, "dt_trans", "CSharpTypes.xml");
                    Dialogs.Field<CheckBox>(options, "chkTray").Checked = false;
                    // OK saves the settings and raises OptionsChanged, after which the tray icon
                    // and its menu item are hidden straight away.
                    Dialogs.Call(options, "btnOk_Click", options, EventArgs.Empty);
                    Assert.False(Dialogs.Field<NotifyIcon>(main, "ntfyProg").Visible);
                    Assert.False(Dialogs.Field<MenuItem>(main, "mnuHideInTray").Visible);
                }
                // A second window reads the key that the first window's options wrote.
                using (frmMain next = new frmMain())
                {
                    next.Show();
                    // The saved template is opened on start, the 18 translation rows are loaded,
                    // and the tray setting stays off.
                    Assert.EndsWith("CSharpCall.sft", next.Text);
                    Assert.Equal(18, Dialogs.Field<DataSet>(next, "dsDataTypes").Tables["datatype"].Rows.Count);
                    Assert.False(Dialogs.Field<bool>(next, "showInTray"));
                }
            });
        }
    }
}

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
        static readonly string[] Names = { "DefaultTemplate", "DefaultDataTrans", "ShowInTray" };

        [Fact]
        public void OptionsAreSavedAppliedAtOnceAndLoadedAtTheNextStart()
        {
            RegistryKey before = Registry.LocalMachine.OpenSubKey(Key);
            object[] saved = Array.ConvertAll(Names, n => before == null ? null : before.GetValue(n));
            string template = Path.Combine(MainWindowTests.BinDir, "templates", "CSharpCall.sft");
            try
            {
                using (frmMain main = new frmMain())
                using (frmOptions options = new frmOptions())
                {
                    main.Show();
                    options.OptionsChanged += (s, e) => Dialogs.Call(main, "optionsChanged", s, e);
                    options.Show();
                    Dialogs.Field<TextBox>(options, "txtFuncTemplate").Text = template;
                    Dialogs.Field<TextBox>(options, "txtDataTypeTrans").Text = Path.Combine(MainWindowTests.BinDir, "dt_trans", "CSharpTypes.xml");
                    Dialogs.Field<CheckBox>(options, "chkTray").Checked = false;
                    Dialogs.Call(options, "btnOk_Click", options, EventArgs.Empty);
                    Assert.False(Dialogs.Field<NotifyIcon>(main, "ntfyProg").Visible);
                    Assert.False(Dialogs.Field<MenuItem>(main, "mnuHideInTray").Visible);
                }
                using (frmMain next = new frmMain())
                {
                    next.Show();
                    Assert.EndsWith("CSharpCall.sft", next.Text);
                    Assert.Equal(18, Dialogs.Field<DataSet>(next, "dsDataTypes").Tables["datatype"].Rows.Count);
                    Assert.False(Dialogs.Field<bool>(next, "showInTray"));
                }
            }
            finally
            {
                if (before == null)
                    Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Pelnonix");
                else
                {
                    RegistryKey key = Registry.LocalMachine.OpenSubKey(Key, true);
                    for (int i = 0; i < Names.Length; i++)
                        if (saved[i] == null) key.DeleteValue(Names[i], false); else key.SetValue(Names[i], saved[i]);
                }
            }
        }
    }
}

/*
 * Drives the connect dialog against the local SQL Server that StandIn starts, wired to a main
 * window the same way the main window's link wires it. A wrong password must leave both windows as
 * they were. A good one walks the whole chain in order: status text, database list, sorted
 * procedure list, the chosen procedure's parameters, and the Result tab. It also checks that
 * variables are saved per procedure on a database change. The list loaders are watched to confirm
 * they run on the test's own thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SPROCFunctions;
using Xunit;

namespace SPROCFunctions.Tests
{
    public class ConnectWindowTests
    {
        // The connect dialog as the "Open connection" link hands it the main window's connection.
        static frmConnect Dialog(frmMain main, string password)
        {
            // The Connected handler and the shared Connection object are what carry a successful
            // login back to the main window.
            frmConnect connect = new frmConnect();
            connect.Connected += main.connected;
            // The dialog writes into main's own Connection instance rather than a copy, so main
            // sees the server, user and password once the login succeeds.
            connect.sqlConn = Dialogs.Field<Connection>(main, "sqlConn");
            connect.Show();
            // The server is given as "host,port", the form SQL Server client strings accept for a
            // non-default port.
            Dialogs.Field<TextBox>(connect, "txtServer").Text = "127.0.0.1," + StandIn.Port;
            Dialogs.Field<ComboBox>(connect, "cboAuthentication").SelectedIndex = (int)Connection.AuthenticationMethod.SQLServer;
            Dialogs.Field<TextBox>(connect, "txtUsername").Text = "sa";
            Dialogs.Field<TextBox>(connect, "txtPassword").Text = password;
            return connect;
        }

        [Fact]
        public void WrongPasswordIsShownAndLeavesTheProgramAsItWas()
        {
            using (frmMain main = new frmMain())
            {
                main.Show();
                frmConnect connect = Dialog(main, "wrong");
                // Dialogs.Answer closes the failure message box and records its caption, so the
                // click handler can return.
                var shown = Dialogs.Answer(() => Dialogs.Call(connect, "btnConnect_Click", connect, EventArgs.Empty));
                Assert.Equal(new[] { "Connection failed..." }, shown);
                // A failed login keeps the dialog open so the user can correct the fields and try
                // again.
                Assert.True(connect.Visible);
                // SQLServer is still null, so the dialog only copies its fields into main's
                // Connection after a login succeeds.
                Assert.Null(Dialogs.Field<Connection>(main, "sqlConn").SQLServer);
                Assert.StartsWith("Not connected", Dialogs.Field<StatusBarPanel>(main, "panelConnected").Text);
                connect.Dispose();
            }
        }

        [Fact]
        public void ConnectingListsDatabasesThenSortedProceduresThenTheChosenOnesParameters()
        {
            // The main window saves code variables under sproc_vars beside the executable, so the
            // folder must exist first; the finally block removes it.
            string folder = Path.Combine(Application.StartupPath, "sproc_vars");
            Directory.CreateDirectory(folder);
            try
            {
                using (frmMain main = new frmMain())
                {
                    main.Show();
                    ComboBox databases = Dialogs.Field<ComboBox>(main, "cboDatabase");
                    ComboBox procedures = Dialogs.Field<ComboBox>(main, "cboSproc");
                    // The lists are filled on the thread that owns them.
                    List<Thread> fillers = new List<Thread>();
                    // EnabledChanged fires when a loader finishes and enables the list, so each
                    // recorded thread shows where that list was filled.
                    databases.EnabledChanged += (s, e) => fillers.Add(Thread.CurrentThread);
                    procedures.EnabledChanged += (s, e) => fillers.Add(Thread.CurrentThread);

                    frmConnect connect = Dialog(main, StandIn.Password);
                    Dialogs.Call(connect, "btnConnect_Click", connect, EventArgs.Empty);
                    Assert.False(connect.Visible);
                    // The panel text ends with three spaces, so the comparison is exact rather
                    // than StartsWith.
                    Assert.Equal("Connected to SQL Server: 127.0.0.1," + StandIn.Port + " as user sa   ", Dialogs.Field<StatusBarPanel>(main, "panelConnected").Text);
                    Assert.Equal("Change connection", Dialogs.Field<LinkLabel>(main, "lnkSetConnection").Text);

                    // WaitFor pumps messages, which lets the queued database loader run on this
                    // thread.
                    Dialogs.WaitFor(() => databases.Enabled);
                    Assert.Equal(new[] { "Shop", "Staff" }, databases.Items.Cast<object>().Select(i => i.ToString()));

                    databases.SelectedIndex = 0;
                    Dialogs.WaitFor(() => procedures.Enabled);
                    // Connection returns these as FindCustomer, AddOrder, GetOrder, so the sorting
                    // seen here happens when the main window fills the list.
                    Assert.Equal(new[] { "AddOrder", "FindCustomer", "GetOrder" }, procedures.Items.Cast<object>().Select(i => i.ToString()));

                    // Index 1 of the sorted list is FindCustomer; choosing it fills the CodeVars
                    // table with one row per parameter, in the procedure's own order.
                    procedures.SelectedIndex = 1;
                    DataTable vars = Dialogs.Field<DataSet>(main, "dsCodeVariables").Tables["CodeVars"];
                    Assert.Equal(new[] { "Name INPUT nvarchar", "Found OUTPUT bit", "Email OUTPUT nvarchar" },
                        vars.Rows.Cast<DataRow>().Select(r => r["ParamName"] + " " + r["ParamDirection"] + " " + r["ParamType"]));

                    // The Result tab fills the template in for the chosen procedure.
                    Dialogs.Field<RichTextBox>(main, "rtbTemplate").Text = "<sproc-name/>(<foreach-param-output><param-name/> </foreach-param-output>)";
                    // Row 1 is Found; giving it a code variable lets the saved file below be
                    // recognised by "<CodeVar>found</CodeVar>".
                    vars.Rows[1]["CodeVar"] = "found";
                    Dialogs.Field<TabControl>(main, "tab").SelectedTab = Dialogs.Field<TabPage>(main, "pageResult");
                    // Only output parameters pass through the foreach-param-output block, so Name
                    // is dropped and Found and Email each print with their trailing space.
                    Assert.Equal("FindCustomer(Found Email )", Dialogs.Field<RichTextBox>(main, "rtbResult").Text.TrimEnd('\n'));

                    // A change of database saves the procedure's variables. Neither an exit nor a
                    // procedure chosen then saves any for the procedure-less state between them.
                    databases.SelectedIndex = 1;
                    // Waiting for RaiseSalary, which is only in Staff, makes sure the procedure
                    // list belongs to the new database and not to Shop.
                    Dialogs.WaitFor(() => procedures.Enabled && procedures.Items.Contains("RaiseSalary"));
                    Assert.Contains("<CodeVar>found</CodeVar>", File.ReadAllText(Path.Combine(folder, "127.0.0.1," + StandIn.Port + "-Shop-FindCustomer.xml")));
                    Dialogs.Call(main, "exitAppForGood");
                    procedures.SelectedIndex = 0;
                    // A file ending in "-.xml" would be one saved with an empty procedure name,
                    // which neither step may produce.
                    Assert.Empty(Directory.GetFiles(folder, "*-.xml"));
                    Assert.All(fillers, t => Assert.Same(Thread.CurrentThread, t));
                    Assert.NotEmpty(fillers);
                }
            }
            finally
            {
                // Deleting recursively also removes the variable files the test caused to be
                // written.
                Directory.Delete(folder, true);
            }
        }
    }
}

/*
 * Shows the settings of a Connection shared with the caller and lets the user edit them. On
 * Connect it tests them on a separate Connection object first, and only a successful test writes
 * them into the shared object and raises Connected. User name and password are enabled only for
 * SQL Server authentication. The caller must assign sqlConn before the form loads, because Load
 * reads it at once.
 */
namespace SPROCFunctions
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Open or change the connection. Connect proves the new settings with an open and a close
    /// before it copies them into sqlConn, so a refused login leaves the current connection as it
    /// was and the dialog open.
    /// </summary>
    public class frmConnect : Form
    {
        private Button btnCancel;
        private Button btnConnect;
        private ComboBox cboAuthentication;
        private Container components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private TextBox txtPassword;
        private TextBox txtServer;
        private TextBox txtUsername;

        /// <summary>
        /// The form changes this object's properties in place rather than replacing it, so every
        /// holder of the same reference sees the new settings.
        /// </summary>
        public Connection sqlConn;

        /// <summary>
        /// Raised only after the new settings are stored, never after a failed test or Cancel.
        /// </summary>
        public event EventHandler Connected;

        public frmConnect()
        {
            this.InitializeComponent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            Connection trial = new Connection();
            trial.SQLServer = this.txtServer.Text.Trim();
            // Works only while the combo's items are in the same order as the values of
            // AuthenticationMethod, which the selection handler also assumes.
            trial.AuthenticateUsing = (Connection.AuthenticationMethod) this.cboAuthentication.SelectedIndex;
            trial.Username = this.txtUsername.Text;
            trial.Password = this.txtPassword.Text;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                trial.OpenConnection();
                trial.CloseConnection();
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(ex.Message, "Connection failed...");
                return;
            }
            this.sqlConn.CloseConnection();
            this.sqlConn.SQLServer = trial.SQLServer;
            this.sqlConn.AuthenticateUsing = trial.AuthenticateUsing;
            this.sqlConn.Username = trial.Username;
            this.sqlConn.Password = trial.Password;
            // A database chosen on the previous connection may not exist on this one.
            this.sqlConn.Database = "";
            if (this.Connected != null)
            {
                this.Connected(this, new EventArgs());
            }
            this.Close();
        }

        private void cboAuthentication_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool sqlLogin = this.cboAuthentication.SelectedIndex == (int) Connection.AuthenticationMethod.SQLServer;
            this.txtUsername.Enabled = sqlLogin;
            this.txtPassword.Enabled = sqlLogin;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void frmConnect_Load(object sender, EventArgs e)
        {
            // The password is not loaded back, so keeping SQL Server authentication means typing
            // it again before Connect.
            this.txtServer.Text = this.sqlConn.SQLServer ?? "";
            this.txtUsername.Text = this.sqlConn.Username ?? "";
            // The stored method must be 0 or 1, the indexes of the two items; any other value
            // makes SelectedIndex throw.
            this.cboAuthentication.SelectedIndex = (int) this.sqlConn.AuthenticateUsing;
            this.cboAuthentication_SelectedIndexChanged(this, e);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtServer = new TextBox();
            this.label2 = new Label();
            this.cboAuthentication = new ComboBox();
            this.label3 = new Label();
            this.txtUsername = new TextBox();
            this.label4 = new Label();
            this.txtPassword = new TextBox();
            this.btnConnect = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.label1.Location = new Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new Size(96, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "SQL Server:";
            this.label1.TextAlign = ContentAlignment.MiddleRight;
            this.txtServer.BorderStyle = BorderStyle.FixedSingle;
            this.txtServer.Location = new Point(112, 16);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new Size(200, 20);
            this.txtServer.TabIndex = 1;
            this.label2.Location = new Point(8, 48);
            this.label2.Name = "label2";
            this.label2.Size = new Size(96, 20);
            this.label2.TabIndex = 2;
            this.label2.Text = "Authentication:";
            this.label2.TextAlign = ContentAlignment.MiddleRight;
            this.cboAuthentication.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboAuthentication.Items.AddRange(new object[] { "Windows authentication", "SQL Server authentication" });
            this.cboAuthentication.Location = new Point(112, 48);
            this.cboAuthentication.Name = "cboAuthentication";
            this.cboAuthentication.Size = new Size(200, 21);
            this.cboAuthentication.TabIndex = 3;
            this.cboAuthentication.SelectedIndexChanged += new EventHandler(this.cboAuthentication_SelectedIndexChanged);
            this.label3.Location = new Point(8, 80);
            this.label3.Name = "label3";
            this.label3.Size = new Size(96, 20);
            this.label3.TabIndex = 4;
            this.label3.Text = "User name:";
            this.label3.TextAlign = ContentAlignment.MiddleRight;
            this.txtUsername.BorderStyle = BorderStyle.FixedSingle;
            this.txtUsername.Location = new Point(112, 80);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new Size(200, 20);
            this.txtUsername.TabIndex = 5;
            this.label4.Location = new Point(8, 112);
            this.label4.Name = "label4";
            this.label4.Size = new Size(96, 20);
            this.label4.TabIndex = 6;
            this.label4.Text = "Password:";
            this.label4.TextAlign = ContentAlignment.MiddleRight;
            this.txtPassword.BorderStyle = BorderStyle.FixedSingle;
            this.txtPassword.Location = new Point(112, 112);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(200, 20);
            this.txtPassword.TabIndex = 7;
            this.btnConnect.FlatStyle = FlatStyle.Popup;
            this.btnConnect.Location = new Point(156, 148);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.TabIndex = 8;
            this.btnConnect.Text = "C&onnect";
            this.btnConnect.Click += new EventHandler(this.btnConnect_Click);
            this.btnCancel.FlatStyle = FlatStyle.Popup;
            this.btnCancel.Location = new Point(237, 148);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnConnect;
            this.CancelButton = this.btnCancel;
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(328, 184);
            this.Controls.AddRange(new Control[] { this.btnCancel, this.btnConnect, this.txtPassword, this.label4, this.txtUsername, this.label3, this.cboAuthentication, this.label2, this.txtServer, this.label1 });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConnect";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Open connection";
            this.Load += new EventHandler(this.frmConnect_Load);
            this.ResumeLayout(false);
        }
    }
}

/*
 * Checks a typed registration code against one computed from this machine's upper-cased DNS host
 * name. On a match, the code is stored under the program's key in HKEY_LOCAL_MACHINE and
 * Registered is raised. The entry is trimmed and upper-cased first, so case and surrounding spaces
 * do not matter. A link opens a registration web page that carries the same host name as the
 * machine id.
 */
namespace SPROCFunctions
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Net;
    using System.Resources;
    using System.Windows.Forms;
    using System.Runtime.CompilerServices;
    using Ini;
    using Microsoft.Win32;

    public partial class frmRegister : Form
    {
        private Button btnClose;
        private Button btnRegister;
        private Container components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label lblRegistered;
        private LinkLabel linkLabel1;
        private PictureBox pictureBox1;
        private TextBox txtRegCode;

        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler Registered;

        public frmRegister()
        {
            this.InitializeComponent();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            PlayFair fair = new PlayFair();
            string str = this.txtRegCode.Text.Trim().ToUpper();
            // The expected code is encCode applied to the upper-cased host name, so a code that
            // matches on one host name fails on a machine with another name.
            if (str == fair.encCode(Dns.GetHostName().ToUpper()))
            {
                // Registry failures, such as lacking write access to HKEY_LOCAL_MACHINE, land in
                // the catch and show an error in place of the success message.
                try
                {
                    RegistryKey key = Registry.LocalMachine.OpenSubKey("Software", true);
                    RegistryKey key2 = key.CreateSubKey("Pelnonix");
                    RegistryKey key3 = key2.CreateSubKey("SPROCFunc");
                    // The normalized entry is what gets stored, and frmRegDetails later reads it
                    // back as RegCode.
                    key3.SetValue("RegCode", str);
                    this.lblRegistered.Visible = true;
                    MessageBox.Show("Registration key is valid. Thank you very much for registering this product.", "Product registered successfully...");
                    // Registered fires only after the value is written and the success box is
                    // dismissed, because MessageBox.Show blocks until then.
                    if (this.Registered != null)
                    {
                        this.Registered(this, new EventArgs());
                    }
                }
                catch
                {
                    MessageBox.Show("There was a problem registering this app. Please contact support@vendor.example for assistance.");
                }
            }
            else
            {
                MessageBox.Show("Registration key is not valid for this machine! If the problem persists please contact support@vendor.example", "Product registration failed...");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void frmRegister_Load(object sender, EventArgs e)
        {
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Process.Start passes the URL to the shell's default handler, with the upper-cased
            // host name appended as the machineid query value.
            Process.Start("http://www.vendor.example/register/sprocfunc.aspx?machineid=" + Dns.GetHostName().ToUpper());
        }
    }
}

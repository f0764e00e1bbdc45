/*
 * Shows the stored registration code, read from the program's key under HKEY_LOCAL_MACHINE and
 * upper-cased on load, with a button that closes the window.
 */
namespace SPROCFunctions
{
    using System;
    using System.ComponentModel;
    using System.Resources;
    using System.Windows.Forms;
    using System.Runtime.CompilerServices;
    using Microsoft.Win32;

    public partial class frmRegDetails : Form
    {
        private Button btnClose;
        private Container components = null;
        private Label label1;
        private Label lblRegistered;
        private PictureBox pictureBox1;
        private TextBox txtRegCode;

        /// <summary>
        /// Synchronized makes the event's add and remove accessors lock on the form instance.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler Registered;

        public frmRegDetails()
        {
            this.InitializeComponent();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            base.Close();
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
            RegistryKey key = Registry.LocalMachine;
            key = key.OpenSubKey(@"SOFTWARE\Pelnonix\SPROCFunc");
            // If the key or the RegCode value is absent, the ToString call throws, and nothing
            // here catches it.
            this.txtRegCode.Text = key.GetValue("RegCode").ToString().ToUpper();
        }
    }
}

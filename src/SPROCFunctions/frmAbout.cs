/*
 * Shows a fixed-size About dialog with the program title and a version line filled from
 * Application.ProductVersion. Its one button is both the accept and the cancel button, so Enter,
 * Esc and a click all close it.
 */
namespace SPROCFunctions
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Help > About: the program's title and version.
    /// </summary>
    public class frmAbout : Form
    {
        private Button btnOk;
        private Container components = null;
        private Label lblTitle;
        private Label lblVersion;

        public frmAbout()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent, which creates lblVersion.
            this.lblVersion.Text = "Version " + Application.ProductVersion;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblVersion = new Label();
            this.btnOk = new Button();
            this.SuspendLayout();
            this.lblTitle.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold);
            this.lblTitle.Location = new Point(8, 16);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(280, 24);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "SPROC Function Builder";
            this.lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            this.lblVersion.Location = new Point(8, 48);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new Size(280, 16);
            this.lblVersion.TabIndex = 1;
            this.lblVersion.TextAlign = ContentAlignment.MiddleCenter;
            this.btnOk.FlatStyle = FlatStyle.Popup;
            this.btnOk.Location = new Point(110, 80);
            this.btnOk.Name = "btnOk";
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "&Ok";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnOk;
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(296, 116);
            this.Controls.AddRange(new Control[] { this.btnOk, this.lblVersion, this.lblTitle });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About";
            this.ResumeLayout(false);
        }
    }
}

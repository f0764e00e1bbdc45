namespace SPROCFunctions
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class frmRegDetails
    {
        private void InitializeComponent()
        {
            this.pictureBox1 = new PictureBox();
            this.lblRegistered = new Label();
            this.label1 = new Label();
            this.txtRegCode = new TextBox();
            this.btnClose = new Button();
            base.SuspendLayout();
            this.pictureBox1.Location = new Point(8, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(48, 48);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.lblRegistered.ForeColor = Color.Green;
            this.lblRegistered.Location = new Point(64, 8);
            this.lblRegistered.Name = "lblRegistered";
            this.lblRegistered.Size = new Size(320, 32);
            this.lblRegistered.TabIndex = 1;
            this.lblRegistered.Text = "This product is registered on this machine.";
            this.label1.Location = new Point(8, 64);
            this.label1.Name = "label1";
            this.label1.Size = new Size(104, 20);
            this.label1.TabIndex = 2;
            this.label1.Text = "Registration key:";
            this.label1.TextAlign = ContentAlignment.MiddleRight;
            this.txtRegCode.BorderStyle = BorderStyle.FixedSingle;
            this.txtRegCode.Location = new Point(120, 64);
            this.txtRegCode.Name = "txtRegCode";
            this.txtRegCode.ReadOnly = true;
            this.txtRegCode.Size = new Size(264, 20);
            this.txtRegCode.TabIndex = 3;
            this.txtRegCode.Text = "";
            this.btnClose.FlatStyle = FlatStyle.Popup;
            this.btnClose.Location = new Point(308, 96);
            this.btnClose.Name = "btnClose";
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "&Close";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            base.AcceptButton = this.btnClose;
            base.CancelButton = this.btnClose;
            base.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(392, 128);
            base.Controls.AddRange(new Control[] { this.btnClose, this.txtRegCode, this.label1, this.lblRegistered, this.pictureBox1 });
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmRegDetails";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Registration details";
            base.Load += new EventHandler(this.frmRegister_Load);
            base.ResumeLayout(false);
        }
    }
}

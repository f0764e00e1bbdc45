namespace SPROCFunctions
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class frmRegister
    {
        private void InitializeComponent()
        {
            this.pictureBox1 = new PictureBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.txtRegCode = new TextBox();
            this.lblRegistered = new Label();
            this.linkLabel1 = new LinkLabel();
            this.btnRegister = new Button();
            this.btnClose = new Button();
            base.SuspendLayout();
            this.pictureBox1.Location = new Point(8, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(48, 48);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.label1.Location = new Point(64, 8);
            this.label1.Name = "label1";
            this.label1.Size = new Size(320, 32);
            this.label1.TabIndex = 1;
            this.label1.Text = "Enter the registration key you received for this machine.";
            this.label2.Location = new Point(64, 48);
            this.label2.Name = "label2";
            this.label2.Size = new Size(320, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "No key yet? Register online:";
            this.linkLabel1.Location = new Point(64, 64);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new Size(320, 16);
            this.linkLabel1.TabIndex = 3;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Get a registration key";
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            this.label3.Location = new Point(8, 96);
            this.label3.Name = "label3";
            this.label3.Size = new Size(104, 20);
            this.label3.TabIndex = 4;
            this.label3.Text = "Registration key:";
            this.label3.TextAlign = ContentAlignment.MiddleRight;
            this.txtRegCode.BorderStyle = BorderStyle.FixedSingle;
            this.txtRegCode.Location = new Point(120, 96);
            this.txtRegCode.Name = "txtRegCode";
            this.txtRegCode.Size = new Size(264, 20);
            this.txtRegCode.TabIndex = 5;
            this.txtRegCode.Text = "";
            this.lblRegistered.ForeColor = Color.Green;
            this.lblRegistered.Location = new Point(8, 128);
            this.lblRegistered.Name = "lblRegistered";
            this.lblRegistered.Size = new Size(200, 20);
            this.lblRegistered.TabIndex = 6;
            this.lblRegistered.Text = "Product registered.";
            this.lblRegistered.Visible = false;
            this.btnRegister.FlatStyle = FlatStyle.Popup;
            this.btnRegister.Location = new Point(224, 128);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.TabIndex = 7;
            this.btnRegister.Text = "&Register";
            this.btnRegister.Click += new EventHandler(this.btnRegister_Click);
            this.btnClose.FlatStyle = FlatStyle.Popup;
            this.btnClose.Location = new Point(308, 128);
            this.btnClose.Name = "btnClose";
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "&Close";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            base.AcceptButton = this.btnRegister;
            base.CancelButton = this.btnClose;
            base.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(392, 160);
            base.Controls.AddRange(new Control[] { this.btnClose, this.btnRegister, this.lblRegistered, this.txtRegCode, this.label3, this.linkLabel1, this.label2, this.label1, this.pictureBox1 });
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmRegister";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Register";
            base.Load += new EventHandler(this.frmRegister_Load);
            base.ResumeLayout(false);
        }
    }
}

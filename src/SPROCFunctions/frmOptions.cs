/*
 * Edits three machine-wide settings kept under the program's key in HKEY_LOCAL_MACHINE: a template
 * file path, a data type translation file path and a tray flag. Loading copies the stored values
 * into the controls and then points each file dialog at a starting folder. The Browse buttons only
 * fill the text boxes. Nothing is stored until Ok writes the values, raises OptionsChanged for
 * listeners and closes the form.
 */
namespace SPROCFunctions
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using Microsoft.Win32;

    /// <summary>
    /// Options dialog for the settings under HKLM\SOFTWARE\Pelnonix\SPROCFunc. Load reads them, Ok
    /// writes all three back, and Cancel closes without saving.
    /// </summary>
    public class frmOptions : Form
    {
        private Button btnBrowseDataTypeTrans;
        private Button btnCancel;
        private Button btnOk;
        private Button btnTemplateBrowse;
        private CheckBox chkTray;
        private Container components = null;
        private Label label1;
        private Label label2;
        private OpenFileDialog openDataTypeTransFile;
        private OpenFileDialog openTemplateFile;
        private TextBox txtDataTypeTrans;
        private TextBox txtFuncTemplate;

        /// <summary>
        /// Raised only after Ok has written the values, so a subscriber can re-read them; Cancel
        /// never raises it.
        /// </summary>
        public event EventHandler OptionsChanged;

        public frmOptions()
        {
            this.InitializeComponent();
        }

        private void btnBrowseDataTypeTrans_Click(object sender, EventArgs e)
        {
            // Only an OK result replaces the text, so cancelling the file dialog keeps the
            // previous path.
            if (this.openDataTypeTransFile.ShowDialog() == DialogResult.OK)
            {
                this.txtDataTypeTrans.Text = this.openDataTypeTransFile.FileName;
            }
        }

        private void btnTemplateBrowse_Click(object sender, EventArgs e)
        {
            if (this.openTemplateFile.ShowDialog() == DialogResult.OK)
            {
                this.txtFuncTemplate.Text = this.openTemplateFile.FileName;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Nothing here catches a failure to open or create the keys, so on an exception
            // OptionsChanged is not raised and Close is not reached.
            RegistryKey softwareKey = Registry.LocalMachine.OpenSubKey("Software", true);
            // CreateSubKey opens the key if it already exists, so repeated saves overwrite the
            // same values.
            RegistryKey companyKey = softwareKey.CreateSubKey("Pelnonix");
            RegistryKey programKey = companyKey.CreateSubKey("SPROCFunc");
            programKey.SetValue("DefaultTemplate", this.txtFuncTemplate.Text);
            programKey.SetValue("DefaultDataTrans", this.txtDataTypeTrans.Text);
            // The bool is stored as its string form, "True" or "False", which Load compares
            // upper-cased with "TRUE".
            programKey.SetValue("ShowInTray", this.chkTray.Checked);
            programKey.Close();
            companyKey.Close();
            softwareKey.Close();
            if (this.OptionsChanged != null)
            {
                this.OptionsChanged(this, new EventArgs());
            }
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

        private void frmOptions_Load(object sender, EventArgs e)
        {
            try
            {
                RegistryKey key = Registry.LocalMachine;
                key = key.OpenSubKey(@"SOFTWARE\Pelnonix\SPROCFunc");
                // A missing key makes OpenSubKey return null, and a missing value makes GetValue
                // return null. Either one makes a later call throw, and the empty catch swallows
                // it. A missing ShowInTray value therefore also skips both text boxes, leaving the
                // designer defaults: tray checked and both paths empty.
                object showInTrayKey = key.GetValue("ShowInTray");
                object defaultTransKey = key.GetValue("DefaultDataTrans");
                object defaultTemplateKey = key.GetValue("DefaultTemplate");
                key.Close();
                // Example: a stored "true" or "True" checks the box, and "False" or any other text
                // clears it.
                if (showInTrayKey.ToString().ToUpper() == "TRUE")
                {
                    this.chkTray.Checked = true;
                }
                else
                {
                    this.chkTray.Checked = false;
                }
                this.txtDataTypeTrans.Text = defaultTransKey.ToString();
                this.txtFuncTemplate.Text = defaultTemplateKey.ToString();
            }
            catch
            {
            }
            // If no path is saved, the dialog starts in the templates folder beside the
            // executable. Otherwise it starts in the saved file's folder.
            if (this.txtFuncTemplate.Text.Trim() == string.Empty)
            {
                this.openTemplateFile.InitialDirectory = Application.StartupPath + @"\templates\";
            }
            else
            {
                // For a bare file name such as "a.sft", GetDirectoryName returns an empty string,
                // so the dialog keeps its default start folder.
                this.openTemplateFile.InitialDirectory = System.IO.Path.GetDirectoryName(this.txtFuncTemplate.Text);
            }
            this.openTemplateFile.FileName = "";
            this.openTemplateFile.DefaultExt = "sft";
            this.openTemplateFile.Filter = "SPROC Function Template (*.sft)|*.sft";
            if (this.txtDataTypeTrans.Text.Trim() == string.Empty)
            {
                this.openDataTypeTransFile.InitialDirectory = Application.StartupPath + @"\dt_trans\";
            }
            else
            {
                this.openDataTypeTransFile.InitialDirectory = System.IO.Path.GetDirectoryName(this.txtDataTypeTrans.Text);
            }
            this.openDataTypeTransFile.FileName = "";
            this.openDataTypeTransFile.DefaultExt = "xml";
            this.openDataTypeTransFile.Filter = "XML Data Type Definition (*.xml)|*.xml";
        }

        /// <summary>
        /// Creates the controls, wires the click and Load handlers, and loads the icon from the
        /// embedded resources. The constructor runs it before any handler can fire.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager manager = new ResourceManager(typeof(frmOptions));
            this.chkTray = new CheckBox();
            this.txtFuncTemplate = new TextBox();
            this.label1 = new Label();
            this.btnTemplateBrowse = new Button();
            this.btnBrowseDataTypeTrans = new Button();
            this.txtDataTypeTrans = new TextBox();
            this.label2 = new Label();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.openTemplateFile = new OpenFileDialog();
            this.openDataTypeTransFile = new OpenFileDialog();
            this.SuspendLayout();
            this.chkTray.Checked = true;
            this.chkTray.CheckState = CheckState.Checked;
            this.chkTray.Location = new Point(192, 80);
            this.chkTray.Name = "chkTray";
            this.chkTray.Size = new Size(304, 24);
            this.chkTray.TabIndex = 0;
            this.chkTray.Text = "Place app in system tray.";
            this.txtFuncTemplate.BorderStyle = BorderStyle.FixedSingle;
            this.txtFuncTemplate.Location = new Point(192, 16);
            this.txtFuncTemplate.Name = "txtFuncTemplate";
            this.txtFuncTemplate.Size = new Size(192, 20);
            this.txtFuncTemplate.TabIndex = 1;
            this.txtFuncTemplate.Text = "";
            this.label1.Location = new Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new Size(176, 23);
            this.label1.TabIndex = 2;
            this.label1.Text = "Default function template file:";
            this.label1.TextAlign = ContentAlignment.TopRight;
            this.btnTemplateBrowse.FlatStyle = FlatStyle.Popup;
            this.btnTemplateBrowse.Location = new Point(392, 16);
            this.btnTemplateBrowse.Name = "btnTemplateBrowse";
            this.btnTemplateBrowse.Size = new Size(75, 20);
            this.btnTemplateBrowse.TabIndex = 3;
            this.btnTemplateBrowse.Text = "Browse";
            this.btnTemplateBrowse.Click += new EventHandler(this.btnTemplateBrowse_Click);
            this.btnBrowseDataTypeTrans.FlatStyle = FlatStyle.Popup;
            this.btnBrowseDataTypeTrans.Location = new Point(392, 48);
            this.btnBrowseDataTypeTrans.Name = "btnBrowseDataTypeTrans";
            this.btnBrowseDataTypeTrans.Size = new Size(75, 20);
            this.btnBrowseDataTypeTrans.TabIndex = 5;
            this.btnBrowseDataTypeTrans.Text = "Browse";
            this.btnBrowseDataTypeTrans.Click += new EventHandler(this.btnBrowseDataTypeTrans_Click);
            this.txtDataTypeTrans.BorderStyle = BorderStyle.FixedSingle;
            this.txtDataTypeTrans.Location = new Point(192, 48);
            this.txtDataTypeTrans.Name = "txtDataTypeTrans";
            this.txtDataTypeTrans.Size = new Size(192, 20);
            this.txtDataTypeTrans.TabIndex = 4;
            this.txtDataTypeTrans.Text = "";
            this.label2.Location = new Point(8, 48);
            this.label2.Name = "label2";
            this.label2.Size = new Size(176, 23);
            this.label2.TabIndex = 6;
            this.label2.Text = "Default data type translation file:";
            this.label2.TextAlign = ContentAlignment.TopRight;
            this.btnOk.FlatStyle = FlatStyle.Popup;
            this.btnOk.Location = new Point(304, 120);
            this.btnOk.Name = "btnOk";
            this.btnOk.TabIndex = 7;
            this.btnOk.Text = "&Ok";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.FlatStyle = FlatStyle.Popup;
            this.btnCancel.Location = new Point(392, 120);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.openTemplateFile.Title = "Please select a default function template file.";
            this.openDataTypeTransFile.Title = "Please select a default data type translation file.";
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(480, 152);
            this.Controls.AddRange(new Control[] { this.btnCancel, this.btnOk, this.label2, this.btnBrowseDataTypeTrans, this.txtDataTypeTrans, this.btnTemplateBrowse, this.label1, this.txtFuncTemplate, this.chkTray });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon) manager.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOptions";
            this.ShowInTaskbar = false;
            this.Text = "Options";
            this.Load += new EventHandler(this.frmOptions_Load);
            this.ResumeLayout(false);
        }
    }
}

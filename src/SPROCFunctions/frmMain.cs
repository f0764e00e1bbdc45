/*
 * Builds source code for a SQL Server stored procedure by filling a user-written function template
 * with the procedure's parameters. The form holds the shared state: sqlConn is the open server
 * connection, sproc holds the chosen procedure's parameters, template keeps the language keywords
 * and does the expansion, dsDataTypes maps SQL types to code types from an XML file, and
 * dsCodeVariables holds one code variable per parameter, cached per procedure under sproc_vars.
 * Choosing a database refills the procedure list. Choosing a procedure loads its parameters and
 * restores or rebuilds the variables table, and opening the Result tab passes all four to the
 * template and shows its output. The editor recolours itself after each key and keeps undo and
 * redo as stacks of RTF snapshots. Closing either hides the window in the tray or, on a real exit,
 * offers to save and writes mappings and variables back to disk.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;

namespace SPROCFunctions
{
	public class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Placeholder shown as the only combo item while a list is being filled; the selection
		/// handlers compare against it so the placeholder is never treated as a database or
		/// procedure.
		/// </summary>
		private const string LOADING_LIST = "Loading list...";
		/// <summary>
		/// Base window title; a loaded template's file name is appended after " - ", and a trailing
		/// "*" marks unsaved edits.
		/// </summary>
		private const string PROG_TITLE   = "SPROC Function Builder";
		private System.Windows.Forms.ImageList imgList;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.StatusBarPanel panelConnected;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TabControl tab;
		private System.Windows.Forms.TabPage pageTemplate;
		private System.Windows.Forms.ToolBar templateToolBar;
		private System.Windows.Forms.TabPage pageCodeVars;
		private System.Windows.Forms.TabPage pageResult;
		private System.Windows.Forms.ToolBarButton templateToolBarOpen;
		private System.Windows.Forms.ToolBarButton templateToolBarSave;
		private System.Windows.Forms.Label lblDatabase;
		private System.Windows.Forms.LinkLabel lnkSetConnection;
		private System.Windows.Forms.ComboBox cboDatabase;
		private System.Windows.Forms.ComboBox cboSproc;
		private System.Windows.Forms.MenuItem menuItemExit;
		private System.Windows.Forms.TabPage pageTranslation;

		private System.Windows.Forms.ToolBar tbDataTypes;
		private System.Windows.Forms.ToolBarButton tbDataTypesOpen;

		/// <summary>
		/// One Connection object shared with the connect dialog and with each Sproc; its SQLServer
		/// and Database values also form part of every sproc_vars file name.
		/// </summary>
		private Connection	sqlConn;
		/// <summary>
		/// Null means no translation file is loaded; the Result tab then reports that native SQL
		/// types were used.
		/// </summary>
		private System.Data.DataSet	dsDataTypes;
		/// <summary>
		/// Holds a single "CodeVars" table with one row per procedure parameter, in parameter
		/// order.
		/// </summary>
		private System.Data.DataSet dsCodeVariables;
		private System.Windows.Forms.DataGrid dgDataTypes;
		private System.Windows.Forms.ToolBarButton tbDataTypesFilter;
		/// <summary>
		/// View bound to the translation grid; its RowFilter narrows rows to the chosen procedure's
		/// types when the filter button is pushed.
		/// </summary>
		private System.Data.DataView dvDataTypes;
		private System.Data.DataView dvCodeVariables;
		private System.Windows.Forms.RichTextBox rtbTemplate;
		private System.Windows.Forms.ContextMenu mnuTemplateEditor;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem mnuItemCut;
		private System.Windows.Forms.MenuItem mnuItemCopy;
		private System.Windows.Forms.MenuItem mnuItemPaste;
		private System.Windows.Forms.MenuItem mnuItemDelete;


		private System.Windows.Forms.MenuItem mnuItemForEachParam;
		private System.Windows.Forms.MenuItem mnuItemParamSize;
		/// <summary>
		/// Replaced by a new, empty Sproc on connect, on database change and on procedure change,
		/// so it never carries parameters from an earlier selection.
		/// </summary>
		private Sproc sproc;
		private Template template;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cboLanguage;
		private System.Windows.Forms.SaveFileDialog saveTemplateFileDialog;
		private System.Windows.Forms.OpenFileDialog openTemplateFileDialog;
		private System.Windows.Forms.OpenFileDialog openDataTypeFileDialog;
		private System.Windows.Forms.MenuItem mnuItemForEachParamOutput;
		private System.Windows.Forms.MenuItem mnuItemForEachParamInput;
		/// <summary>
		/// Set by the first key-up after a load or save, which also appends "*" to the title;
		/// checked before opening another template and on exit.
		/// </summary>
		private bool templateChanged = false;
		private System.Windows.Forms.RichTextBox rtbResult;
		/// <summary>
		/// Holds only the file name part of the loaded template, without its folder.
		/// </summary>
		private string openFileName = "";
		private System.Windows.Forms.MenuItem mnuItemParamName;
		private System.Windows.Forms.MenuItem mnuItemParamType;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem mnuItemParamVar;
		private System.Windows.Forms.ContextMenu mnuResultWindow;
		private System.Windows.Forms.MenuItem mnuItemResultsCopy;
		private System.Windows.Forms.ToolBarButton tbDataTypesClose;
		private System.Windows.Forms.ToolBarButton tbDataTypesSeperator;
		/// <summary>
		/// Tab index to return to when the Result tab is refused because no procedure is chosen.
		/// </summary>
		private int previousSelectedTab;
		private System.Windows.Forms.DataGrid dgCodeVariables;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbDataTypeTrans;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
		private System.Windows.Forms.DataGridTableStyle tableStyleDataTrans;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbDataTypeTransCol1;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbDataTypeTransCol2;
		private System.Windows.Forms.DataGridTableStyle tableStyleCodeVariables;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbParamName;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbParamType;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbParamDirection;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbCodeVar;
		private System.Windows.Forms.StatusBarPanel panelInfo;
		private System.Windows.Forms.NotifyIcon ntfyProg;
		private System.Windows.Forms.ContextMenu mnuSysTrayMinimized;
		private System.Windows.Forms.MenuItem mnuShowSprocFunctionBuilder;
		private System.Windows.Forms.MenuItem mnuExitSprocFunctionBuilder2;
		private System.Windows.Forms.ContextMenu mnuSysTrayMaximized;
		private System.Windows.Forms.MenuItem mnuHideSprocFunctionBuilder;
		private System.Windows.Forms.MenuItem mnuExitSprocFunctionBuilder;

		/// <summary>
		/// Set only by the Exit commands; while false and showInTray is true, closing the window
		/// hides it in the tray instead.
		/// </summary>
		private bool doneForToday = false;

		private System.Windows.Forms.MenuItem mnuItemSprocName;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;


		/// <summary>
		/// Path read from the registry at load; empty means no template is opened at start.
		/// </summary>
		private string defaultTemplate = "";
		private string defaultDataTypeTrans = "";
		private System.Windows.Forms.MenuItem mnuHideInTray;
		private System.Windows.Forms.MenuItem mnuRegister;
		/// <summary>
		/// Defaults to true and is overwritten from the registry value ShowInTray, which counts as
		/// true only when it reads "TRUE" in any case.
		/// </summary>
		private bool showInTray = true;
		/// <summary>
		/// Recorded at key-down when Shift is held without Control; the matching key-up then skips
		/// recolouring.
		/// </summary>
		private bool shiftDown = false;
		private System.Windows.Forms.MenuItem mnuUndo;
		/// <summary>
		/// The three undo stacks are pushed and popped together, so equal depths hold the RTF text,
		/// selection start and selection length of one snapshot.
		/// </summary>
		private Stack undoHistory;
		private Stack undoHistorySelectionStart;
		private Stack undoHistorySelectionLength;
		/// <summary>
		/// Set after Ctrl+Z or Ctrl+Y so the following key-up neither recolours nor marks the
		/// template changed; cleared by the next key pressed without Control.
		/// </summary>
		private bool undoRequested = false;
		/// <summary>
		/// Redo snapshots are filled by undo and emptied by any new edit, in step with the two
		/// other redo stacks.
		/// </summary>
		private Stack redoHistory;
		private Stack redoHistorySelectionStart;
		private System.Windows.Forms.MenuItem mnuRedo;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem mnuOpenTemplate;
		private System.Windows.Forms.MenuItem mnuOpenDataTypeTrans;
		private System.Windows.Forms.MenuItem mnuBuildYourOwn;

		/// <summary>
		/// True once the host-name check in Load or the register dialog succeeds; while false the
		/// Result box refuses selection for copying.
		/// </summary>
		private bool valid = false;


		/// <summary>
		/// Third redo stack, kept in step with redoHistory and redoHistorySelectionStart.
		/// </summary>
		private Stack redoHistorySelectionLength;

		public frmMain()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMain));
			this.saveTemplateFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.openTemplateFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.imgList = new System.Windows.Forms.ImageList(this.components);
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuHideInTray = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.mnuRegister = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.panelInfo = new System.Windows.Forms.StatusBarPanel();
			this.panelConnected = new System.Windows.Forms.StatusBarPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblDatabase = new System.Windows.Forms.Label();
			this.cboDatabase = new System.Windows.Forms.ComboBox();
			this.cboSproc = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lnkSetConnection = new System.Windows.Forms.LinkLabel();
			this.tab = new System.Windows.Forms.TabControl();
			this.pageTemplate = new System.Windows.Forms.TabPage();
			this.cboLanguage = new System.Windows.Forms.ComboBox();
			this.rtbTemplate = new System.Windows.Forms.RichTextBox();
			this.mnuTemplateEditor = new System.Windows.Forms.ContextMenu();
			this.mnuUndo = new System.Windows.Forms.MenuItem();
			this.mnuRedo = new System.Windows.Forms.MenuItem();
			this.mnuItemCut = new System.Windows.Forms.MenuItem();
			this.mnuItemCopy = new System.Windows.Forms.MenuItem();
			this.mnuItemPaste = new System.Windows.Forms.MenuItem();
			this.mnuItemDelete = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.mnuItemSprocName = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.mnuItemForEachParam = new System.Windows.Forms.MenuItem();
			this.mnuItemForEachParamInput = new System.Windows.Forms.MenuItem();
			this.mnuItemForEachParamOutput = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.mnuItemParamVar = new System.Windows.Forms.MenuItem();
			this.mnuItemParamName = new System.Windows.Forms.MenuItem();
			this.mnuItemParamType = new System.Windows.Forms.MenuItem();
			this.mnuItemParamSize = new System.Windows.Forms.MenuItem();
			this.label2 = new System.Windows.Forms.Label();
			this.templateToolBar = new System.Windows.Forms.ToolBar();
			this.templateToolBarOpen = new System.Windows.Forms.ToolBarButton();
			this.templateToolBarSave = new System.Windows.Forms.ToolBarButton();
			this.pageTranslation = new System.Windows.Forms.TabPage();
			this.dgDataTypes = new System.Windows.Forms.DataGrid();
			this.tableStyleDataTrans = new System.Windows.Forms.DataGridTableStyle();
			this.dgtbDataTypeTransCol1 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgtbDataTypeTransCol2 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.tbDataTypes = new System.Windows.Forms.ToolBar();
			this.tbDataTypesOpen = new System.Windows.Forms.ToolBarButton();
			this.tbDataTypesClose = new System.Windows.Forms.ToolBarButton();
			this.tbDataTypesSeperator = new System.Windows.Forms.ToolBarButton();
			this.tbDataTypesFilter = new System.Windows.Forms.ToolBarButton();
			this.pageCodeVars = new System.Windows.Forms.TabPage();
			this.dgCodeVariables = new System.Windows.Forms.DataGrid();
			this.tableStyleCodeVariables = new System.Windows.Forms.DataGridTableStyle();
			this.dgtbParamName = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgtbParamDirection = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgtbParamType = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgtbCodeVar = new System.Windows.Forms.DataGridTextBoxColumn();
			this.pageResult = new System.Windows.Forms.TabPage();
			this.rtbResult = new System.Windows.Forms.RichTextBox();
			this.mnuResultWindow = new System.Windows.Forms.ContextMenu();
			this.mnuItemResultsCopy = new System.Windows.Forms.MenuItem();
			this.openDataTypeFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.dgtbDataTypeTrans = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.ntfyProg = new System.Windows.Forms.NotifyIcon(this.components);
			this.mnuSysTrayMaximized = new System.Windows.Forms.ContextMenu();
			this.mnuHideSprocFunctionBuilder = new System.Windows.Forms.MenuItem();
			this.mnuExitSprocFunctionBuilder = new System.Windows.Forms.MenuItem();
			this.mnuSysTrayMinimized = new System.Windows.Forms.ContextMenu();
			this.mnuShowSprocFunctionBuilder = new System.Windows.Forms.MenuItem();
			this.mnuExitSprocFunctionBuilder2 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.mnuOpenTemplate = new System.Windows.Forms.MenuItem();
			this.mnuOpenDataTypeTrans = new System.Windows.Forms.MenuItem();
			this.mnuBuildYourOwn = new System.Windows.Forms.MenuItem();
			((System.ComponentModel.ISupportInitialize)(this.panelInfo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelConnected)).BeginInit();
			this.panel1.SuspendLayout();
			this.tab.SuspendLayout();
			this.pageTemplate.SuspendLayout();
			this.pageTranslation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgDataTypes)).BeginInit();
			this.pageCodeVars.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgCodeVariables)).BeginInit();
			this.pageResult.SuspendLayout();
			this.SuspendLayout();
			// 
			// saveTemplateFileDialog
			// 
			this.saveTemplateFileDialog.FileName = "doc1";
			// 
			// imgList
			// 
			this.imgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imgList.ImageSize = new System.Drawing.Size(16, 16);
			this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
			this.imgList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1,
																					  this.menuItem8,
																					  this.menuItem3});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem7,
																					  this.mnuHideInTray,
																					  this.menuItemExit});
			this.menuItem1.Text = "&File";
			// 
			// mnuHideInTray
			// 
			this.mnuHideInTray.Index = 1;
			this.mnuHideInTray.Text = "&Minimize to system tray";
			this.mnuHideInTray.Click += new System.EventHandler(this.mnuHideInTray_Click);
			// 
			// menuItemExit
			// 
			this.menuItemExit.Index = 2;
			this.menuItemExit.Text = "&Exit";
			this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 1;
			this.menuItem8.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem9});
			this.menuItem8.Text = "&Tools";
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 0;
			this.menuItem9.Text = "&Options";
			this.menuItem9.Click += new System.EventHandler(this.menuItem9_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 2;
			this.menuItem3.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem2,
																					  this.mnuBuildYourOwn,
																					  this.mnuRegister,
																					  this.menuItem4});
			this.menuItem3.Text = "&Help";
			// 
			// mnuRegister
			// 
			this.mnuRegister.Index = 2;
			this.mnuRegister.Text = "&Register for next to nothing...";
			this.mnuRegister.Click += new System.EventHandler(this.mnuRegister_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 3;
			this.menuItem4.Text = "&About";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 582);
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						 this.panelInfo,
																						 this.panelConnected});
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(784, 24);
			this.statusBar.TabIndex = 14;
			// 
			// panelInfo
			// 
			this.panelInfo.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.panelInfo.Width = 758;
			// 
			// panelConnected
			// 
			this.panelConnected.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.panelConnected.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.panelConnected.Width = 10;
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				this.lblDatabase,
																				this.cboDatabase,
																				this.cboSproc,
																				this.label1,
																				this.lnkSetConnection});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(784, 40);
			this.panel1.TabIndex = 16;
			// 
			// lblDatabase
			// 
			this.lblDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblDatabase.BackColor = System.Drawing.Color.Transparent;
			this.lblDatabase.Location = new System.Drawing.Point(224, 10);
			this.lblDatabase.Name = "lblDatabase";
			this.lblDatabase.Size = new System.Drawing.Size(64, 16);
			this.lblDatabase.TabIndex = 18;
			this.lblDatabase.Text = "Database:";
			this.lblDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cboDatabase
			// 
			this.cboDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cboDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDatabase.Enabled = false;
			this.cboDatabase.Location = new System.Drawing.Point(288, 8);
			this.cboDatabase.Name = "cboDatabase";
			this.cboDatabase.Size = new System.Drawing.Size(160, 21);
			this.cboDatabase.TabIndex = 17;
			this.cboDatabase.SelectedIndexChanged += new System.EventHandler(this.cboDatabase_SelectedIndexChanged);
			// 
			// cboSproc
			// 
			this.cboSproc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cboSproc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboSproc.Enabled = false;
			this.cboSproc.Location = new System.Drawing.Point(552, 8);
			this.cboSproc.Name = "cboSproc";
			this.cboSproc.Size = new System.Drawing.Size(224, 21);
			this.cboSproc.TabIndex = 15;
			this.cboSproc.SelectedIndexChanged += new System.EventHandler(this.cboSproc_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Location = new System.Drawing.Point(456, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 16);
			this.label1.TabIndex = 16;
			this.label1.Text = "Stored procedure:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lnkSetConnection
			// 
			this.lnkSetConnection.Location = new System.Drawing.Point(8, 7);
			this.lnkSetConnection.Name = "lnkSetConnection";
			this.lnkSetConnection.Size = new System.Drawing.Size(152, 23);
			this.lnkSetConnection.TabIndex = 14;
			this.lnkSetConnection.TabStop = true;
			this.lnkSetConnection.Text = "Open connection";
			this.lnkSetConnection.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.lnkSetConnection.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSetConnection_LinkClicked);
			// 
			// tab
			// 
			this.tab.Alignment = System.Windows.Forms.TabAlignment.Bottom;
			this.tab.Controls.AddRange(new System.Windows.Forms.Control[] {
																			  this.pageTemplate,
																			  this.pageTranslation,
																			  this.pageCodeVars,
																			  this.pageResult});
			this.tab.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tab.ImageList = this.imgList;
			this.tab.Location = new System.Drawing.Point(0, 40);
			this.tab.Name = "tab";
			this.tab.SelectedIndex = 0;
			this.tab.Size = new System.Drawing.Size(784, 542);
			this.tab.TabIndex = 17;
			this.tab.SelectedIndexChanged += new System.EventHandler(this.tab_SelectedIndexChanged);
			// 
			// pageTemplate
			// 
			this.pageTemplate.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.cboLanguage,
																					   this.rtbTemplate,
																					   this.label2,
																					   this.templateToolBar});
			this.pageTemplate.ImageIndex = 5;
			this.pageTemplate.Location = new System.Drawing.Point(4, 4);
			this.pageTemplate.Name = "pageTemplate";
			this.pageTemplate.Size = new System.Drawing.Size(776, 515);
			this.pageTemplate.TabIndex = 0;
			this.pageTemplate.Text = "Function Template";
			// 
			// cboLanguage
			// 
			this.cboLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cboLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLanguage.Location = new System.Drawing.Point(635, 0);
			this.cboLanguage.Name = "cboLanguage";
			this.cboLanguage.Size = new System.Drawing.Size(136, 21);
			this.cboLanguage.TabIndex = 11;
			this.cboLanguage.SelectedIndexChanged += new System.EventHandler(this.cboLanguage_SelectedIndexChanged);
			// 
			// rtbTemplate
			// 
			this.rtbTemplate.AcceptsTab = true;
			this.rtbTemplate.AutoWordSelection = true;
			this.rtbTemplate.ContextMenu = this.mnuTemplateEditor;
			this.rtbTemplate.DetectUrls = false;
			this.rtbTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtbTemplate.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.rtbTemplate.ForeColor = System.Drawing.Color.Black;
			this.rtbTemplate.Location = new System.Drawing.Point(0, 23);
			this.rtbTemplate.Name = "rtbTemplate";
			this.rtbTemplate.Size = new System.Drawing.Size(776, 492);
			this.rtbTemplate.TabIndex = 10;
			this.rtbTemplate.Text = "";
			this.rtbTemplate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rtbTemplate_KeyDown);
			this.rtbTemplate.TextChanged += new System.EventHandler(this.rtbTemplate_TextChanged);
			this.rtbTemplate.KeyUp += new System.Windows.Forms.KeyEventHandler(this.rtbTemplate_KeyUp);
			this.rtbTemplate.Enter += new System.EventHandler(this.rtbTemplate_Enter);
			// 
			// mnuTemplateEditor
			// 
			this.mnuTemplateEditor.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							  this.mnuUndo,
																							  this.mnuRedo,
																							  this.mnuItemCut,
																							  this.mnuItemCopy,
																							  this.mnuItemPaste,
																							  this.mnuItemDelete,
																							  this.menuItem6,
																							  this.mnuItemSprocName,
																							  this.menuItem12,
																							  this.mnuItemForEachParam,
																							  this.mnuItemForEachParamInput,
																							  this.mnuItemForEachParamOutput,
																							  this.menuItem5,
																							  this.mnuItemParamVar,
																							  this.mnuItemParamName,
																							  this.mnuItemParamType,
																							  this.mnuItemParamSize});
			// 
			// mnuUndo
			// 
			this.mnuUndo.Index = 0;
			this.mnuUndo.Text = "Undo";
			this.mnuUndo.Click += new System.EventHandler(this.mnuUndo_Click);
			// 
			// mnuRedo
			// 
			this.mnuRedo.Index = 1;
			this.mnuRedo.Text = "Redo";
			this.mnuRedo.Click += new System.EventHandler(this.mnuRedo_Click);
			// 
			// mnuItemCut
			// 
			this.mnuItemCut.Index = 2;
			this.mnuItemCut.Text = "Cut";
			this.mnuItemCut.Click += new System.EventHandler(this.mnuItemCut_Click);
			// 
			// mnuItemCopy
			// 
			this.mnuItemCopy.Index = 3;
			this.mnuItemCopy.Text = "Copy";
			this.mnuItemCopy.Click += new System.EventHandler(this.mnuItemCopy_Click);
			// 
			// mnuItemPaste
			// 
			this.mnuItemPaste.Index = 4;
			this.mnuItemPaste.Text = "Paste";
			this.mnuItemPaste.Click += new System.EventHandler(this.mnuItemPaste_Click);
			// 
			// mnuItemDelete
			// 
			this.mnuItemDelete.Index = 5;
			this.mnuItemDelete.Text = "Delete";
			this.mnuItemDelete.Click += new System.EventHandler(this.mnuItemDelete_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 6;
			this.menuItem6.Text = "-";
			// 
			// mnuItemSprocName
			// 
			this.mnuItemSprocName.Index = 7;
			this.mnuItemSprocName.Text = "<sproc-name/>";
			this.mnuItemSprocName.Click += new System.EventHandler(this.mnuItemSprocName_Click);
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 8;
			this.menuItem12.Text = "-";
			// 
			// mnuItemForEachParam
			// 
			this.mnuItemForEachParam.Index = 9;
			this.mnuItemForEachParam.Text = "<foreach-param>";
			this.mnuItemForEachParam.Click += new System.EventHandler(this.mnuItemForEachParam_Click);
			// 
			// mnuItemForEachParamInput
			// 
			this.mnuItemForEachParamInput.Index = 10;
			this.mnuItemForEachParamInput.Text = "<foreach-param-input>";
			this.mnuItemForEachParamInput.Click += new System.EventHandler(this.mnuItemForEachParamInput_Click);
			// 
			// mnuItemForEachParamOutput
			// 
			this.mnuItemForEachParamOutput.Index = 11;
			this.mnuItemForEachParamOutput.Text = "<foreach-param-output>";
			this.mnuItemForEachParamOutput.Click += new System.EventHandler(this.mnuItemForEachParamOutput_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 12;
			this.menuItem5.Text = "-";
			// 
			// mnuItemParamVar
			// 
			this.mnuItemParamVar.Index = 13;
			this.mnuItemParamVar.Text = "<param-var/>";
			this.mnuItemParamVar.Click += new System.EventHandler(this.mnuItemParamVar_Click);
			// 
			// mnuItemParamName
			// 
			this.mnuItemParamName.Index = 14;
			this.mnuItemParamName.Text = "<param-name/>";
			this.mnuItemParamName.Click += new System.EventHandler(this.mnuItemParamName_Click);
			// 
			// mnuItemParamType
			// 
			this.mnuItemParamType.Index = 15;
			this.mnuItemParamType.Text = "<param-type/>";
			this.mnuItemParamType.Click += new System.EventHandler(this.mnuItemParamType_Click);
			// 
			// mnuItemParamSize
			// 
			this.mnuItemParamSize.Index = 16;
			this.mnuItemParamSize.Text = "<param-size/>";
			this.mnuItemParamSize.Click += new System.EventHandler(this.mnuItemParamSize_Click);
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label2.Location = new System.Drawing.Point(528, 0);
			this.label2.Name = "label2";
			this.label2.TabIndex = 12;
			this.label2.Text = "Language:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// templateToolBar
			// 
			this.templateToolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.templateToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							   this.templateToolBarOpen,
																							   this.templateToolBarSave});
			this.templateToolBar.Divider = false;
			this.templateToolBar.DropDownArrows = true;
			this.templateToolBar.ImageList = this.imgList;
			this.templateToolBar.Name = "templateToolBar";
			this.templateToolBar.ShowToolTips = true;
			this.templateToolBar.Size = new System.Drawing.Size(776, 23);
			this.templateToolBar.TabIndex = 9;
			this.templateToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.templateToolBar_ButtonClick);
			// 
			// templateToolBarOpen
			// 
			this.templateToolBarOpen.ImageIndex = 0;
			this.templateToolBarOpen.ToolTipText = "Open a new stored procedure function template file";
			// 
			// templateToolBarSave
			// 
			this.templateToolBarSave.ImageIndex = 1;
			this.templateToolBarSave.ToolTipText = "Save the current stored procedure function template file";
			// 
			// pageTranslation
			// 
			this.pageTranslation.BackColor = System.Drawing.SystemColors.Control;
			this.pageTranslation.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.dgDataTypes,
																						  this.tbDataTypes});
			this.pageTranslation.ImageIndex = 8;
			this.pageTranslation.Location = new System.Drawing.Point(4, 4);
			this.pageTranslation.Name = "pageTranslation";
			this.pageTranslation.Size = new System.Drawing.Size(776, 515);
			this.pageTranslation.TabIndex = 3;
			this.pageTranslation.Text = "Data Type Translation";
			// 
			// dgDataTypes
			// 
			this.dgDataTypes.CaptionVisible = false;
			this.dgDataTypes.DataMember = "";
			this.dgDataTypes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgDataTypes.FlatMode = true;
			this.dgDataTypes.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.dgDataTypes.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgDataTypes.Location = new System.Drawing.Point(0, 23);
			this.dgDataTypes.Name = "dgDataTypes";
			this.dgDataTypes.Size = new System.Drawing.Size(776, 492);
			this.dgDataTypes.TabIndex = 11;
			this.dgDataTypes.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																									 this.tableStyleDataTrans});
			// 
			// tableStyleDataTrans
			// 
			this.tableStyleDataTrans.DataGrid = this.dgDataTypes;
			this.tableStyleDataTrans.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																												  this.dgtbDataTypeTransCol1,
																												  this.dgtbDataTypeTransCol2});
			this.tableStyleDataTrans.HeaderBackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.tableStyleDataTrans.HeaderForeColor = System.Drawing.Color.White;
			this.tableStyleDataTrans.MappingName = "datatype";
			this.tableStyleDataTrans.RowHeadersVisible = false;
			// 
			// dgtbDataTypeTransCol1
			// 
			this.dgtbDataTypeTransCol1.Format = "";
			this.dgtbDataTypeTransCol1.FormatInfo = null;
			this.dgtbDataTypeTransCol1.HeaderText = "SQL Server data type";
			this.dgtbDataTypeTransCol1.MappingName = "sqlserver";
			this.dgtbDataTypeTransCol1.ReadOnly = true;
			this.dgtbDataTypeTransCol1.Width = 150;
			// 
			// dgtbDataTypeTransCol2
			// 
			this.dgtbDataTypeTransCol2.Format = "";
			this.dgtbDataTypeTransCol2.FormatInfo = null;
			this.dgtbDataTypeTransCol2.HeaderText = "In code data type";
			this.dgtbDataTypeTransCol2.MappingName = "code";
			this.dgtbDataTypeTransCol2.Width = 150;
			// 
			// tbDataTypes
			// 
			this.tbDataTypes.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbDataTypes.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							this.tbDataTypesOpen,
																							this.tbDataTypesClose,
																							this.tbDataTypesSeperator,
																							this.tbDataTypesFilter});
			this.tbDataTypes.Divider = false;
			this.tbDataTypes.DropDownArrows = true;
			this.tbDataTypes.ImageList = this.imgList;
			this.tbDataTypes.Name = "tbDataTypes";
			this.tbDataTypes.ShowToolTips = true;
			this.tbDataTypes.Size = new System.Drawing.Size(776, 23);
			this.tbDataTypes.TabIndex = 10;
			this.tbDataTypes.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbDataTypes_ButtonClick);
			// 
			// tbDataTypesOpen
			// 
			this.tbDataTypesOpen.ImageIndex = 0;
			this.tbDataTypesOpen.ToolTipText = "Open a new data type mapping file";
			// 
			// tbDataTypesClose
			// 
			this.tbDataTypesClose.ImageIndex = 4;
			this.tbDataTypesClose.ToolTipText = "Close the data type translation file. Native SQL formats will be used.";
			// 
			// tbDataTypesSeperator
			// 
			this.tbDataTypesSeperator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbDataTypesFilter
			// 
			this.tbDataTypesFilter.ImageIndex = 3;
			this.tbDataTypesFilter.ToolTipText = "Filter data types based on selected stored procedure.";
			// 
			// pageCodeVars
			// 
			this.pageCodeVars.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.dgCodeVariables});
			this.pageCodeVars.ImageIndex = 7;
			this.pageCodeVars.Location = new System.Drawing.Point(4, 4);
			this.pageCodeVars.Name = "pageCodeVars";
			this.pageCodeVars.Size = new System.Drawing.Size(776, 515);
			this.pageCodeVars.TabIndex = 2;
			this.pageCodeVars.Text = "Code Variables";
			this.pageCodeVars.Visible = false;
			// 
			// dgCodeVariables
			// 
			this.dgCodeVariables.CaptionVisible = false;
			this.dgCodeVariables.DataMember = "";
			this.dgCodeVariables.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgCodeVariables.FlatMode = true;
			this.dgCodeVariables.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.dgCodeVariables.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgCodeVariables.Name = "dgCodeVariables";
			this.dgCodeVariables.Size = new System.Drawing.Size(776, 515);
			this.dgCodeVariables.TabIndex = 12;
			this.dgCodeVariables.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																										this.tableStyleCodeVariables});
			// 
			// tableStyleCodeVariables
			// 
			this.tableStyleCodeVariables.DataGrid = this.dgCodeVariables;
			this.tableStyleCodeVariables.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																													   this.dgtbParamName,
																													   this.dgtbParamDirection,
																													   this.dgtbParamType,
																													   this.dgtbCodeVar});
			this.tableStyleCodeVariables.HeaderBackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.tableStyleCodeVariables.HeaderForeColor = System.Drawing.Color.White;
			this.tableStyleCodeVariables.MappingName = "CodeVars";
			this.tableStyleCodeVariables.RowHeadersVisible = false;
			// 
			// dgtbParamName
			// 
			this.dgtbParamName.Format = "";
			this.dgtbParamName.FormatInfo = null;
			this.dgtbParamName.HeaderText = "Parameter name";
			this.dgtbParamName.MappingName = "ParamName";
			this.dgtbParamName.ReadOnly = true;
			this.dgtbParamName.Width = 150;
			// 
			// dgtbParamDirection
			// 
			this.dgtbParamDirection.Format = "";
			this.dgtbParamDirection.FormatInfo = null;
			this.dgtbParamDirection.HeaderText = "Direction";
			this.dgtbParamDirection.MappingName = "ParamDirection";
			this.dgtbParamDirection.ReadOnly = true;
			this.dgtbParamDirection.Width = 110;
			// 
			// dgtbParamType
			// 
			this.dgtbParamType.Format = "";
			this.dgtbParamType.FormatInfo = null;
			this.dgtbParamType.HeaderText = "SQL data type";
			this.dgtbParamType.MappingName = "ParamType";
			this.dgtbParamType.ReadOnly = true;
			this.dgtbParamType.Width = 110;
			// 
			// dgtbCodeVar
			// 
			this.dgtbCodeVar.Format = "";
			this.dgtbCodeVar.FormatInfo = null;
			this.dgtbCodeVar.HeaderText = "Variable to use in code";
			this.dgtbCodeVar.MappingName = "CodeVar";
			this.dgtbCodeVar.Width = 150;
			// 
			// pageResult
			// 
			this.pageResult.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.rtbResult});
			this.pageResult.ImageIndex = 9;
			this.pageResult.Location = new System.Drawing.Point(4, 4);
			this.pageResult.Name = "pageResult";
			this.pageResult.Size = new System.Drawing.Size(776, 515);
			this.pageResult.TabIndex = 1;
			this.pageResult.Text = "Result";
			this.pageResult.Visible = false;
			// 
			// rtbResult
			// 
			this.rtbResult.ContextMenu = this.mnuResultWindow;
			this.rtbResult.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtbResult.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.rtbResult.ForeColor = System.Drawing.Color.Black;
			this.rtbResult.Name = "rtbResult";
			this.rtbResult.ReadOnly = true;
			this.rtbResult.Size = new System.Drawing.Size(776, 515);
			this.rtbResult.TabIndex = 0;
			this.rtbResult.Text = "";
			this.rtbResult.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rtbResult_KeyDown);
			this.rtbResult.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rtbResult_MouseDown);
			// 
			// mnuResultWindow
			// 
			this.mnuResultWindow.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.mnuItemResultsCopy});
			// 
			// mnuItemResultsCopy
			// 
			this.mnuItemResultsCopy.Index = 0;
			this.mnuItemResultsCopy.Text = "Copy";
			this.mnuItemResultsCopy.Click += new System.EventHandler(this.mnuItemResultsCopy_Click);
			// 
			// dgtbDataTypeTrans
			// 
			this.dgtbDataTypeTrans.Format = "";
			this.dgtbDataTypeTrans.FormatInfo = null;
			this.dgtbDataTypeTrans.HeaderText = "SQL Server data type";
			this.dgtbDataTypeTrans.MappingName = "sqlserver";
			this.dgtbDataTypeTrans.ReadOnly = true;
			this.dgtbDataTypeTrans.Width = 150;
			// 
			// dataGridTextBoxColumn1
			// 
			this.dataGridTextBoxColumn1.Format = "";
			this.dataGridTextBoxColumn1.FormatInfo = null;
			this.dataGridTextBoxColumn1.HeaderText = "In code data type";
			this.dataGridTextBoxColumn1.MappingName = "code";
			this.dataGridTextBoxColumn1.Width = 150;
			// 
			// ntfyProg
			// 
			this.ntfyProg.ContextMenu = this.mnuSysTrayMaximized;
			this.ntfyProg.Icon = ((System.Drawing.Icon)(resources.GetObject("ntfyProg.Icon")));
			this.ntfyProg.Text = "SPROC Function Builder at the ready...";
			this.ntfyProg.DoubleClick += new System.EventHandler(this.ntfyProg_DoubleClick);
			// 
			// mnuSysTrayMaximized
			// 
			this.mnuSysTrayMaximized.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								this.mnuHideSprocFunctionBuilder,
																								this.mnuExitSprocFunctionBuilder});
			// 
			// mnuHideSprocFunctionBuilder
			// 
			this.mnuHideSprocFunctionBuilder.DefaultItem = true;
			this.mnuHideSprocFunctionBuilder.Index = 0;
			this.mnuHideSprocFunctionBuilder.Text = "Hide SPROC Function Builder";
			this.mnuHideSprocFunctionBuilder.Click += new System.EventHandler(this.mnuHideSprocFunctionBuilder_Click);
			// 
			// mnuExitSprocFunctionBuilder
			// 
			this.mnuExitSprocFunctionBuilder.Index = 1;
			this.mnuExitSprocFunctionBuilder.Text = "Exit SPROC Function Builder";
			this.mnuExitSprocFunctionBuilder.Click += new System.EventHandler(this.mnuExitSprocFunctionBuilder_Click);
			// 
			// mnuSysTrayMinimized
			// 
			this.mnuSysTrayMinimized.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								this.mnuShowSprocFunctionBuilder,
																								this.mnuExitSprocFunctionBuilder2});
			// 
			// mnuShowSprocFunctionBuilder
			// 
			this.mnuShowSprocFunctionBuilder.DefaultItem = true;
			this.mnuShowSprocFunctionBuilder.Index = 0;
			this.mnuShowSprocFunctionBuilder.Text = "Show SPROC Function Builder";
			this.mnuShowSprocFunctionBuilder.Click += new System.EventHandler(this.mnuShowSprocFunctionBuilder_Click);
			// 
			// mnuExitSprocFunctionBuilder2
			// 
			this.mnuExitSprocFunctionBuilder2.Index = 1;
			this.mnuExitSprocFunctionBuilder2.Text = "Exit SPROC Function Builder";
			this.mnuExitSprocFunctionBuilder2.Click += new System.EventHandler(this.mnuExitSprocFunctionBuilder2_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 0;
			this.menuItem2.Text = "&Getting started";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 0;
			this.menuItem7.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuOpenTemplate,
																					  this.mnuOpenDataTypeTrans});
			this.menuItem7.Text = "&Open";
			// 
			// mnuOpenTemplate
			// 
			this.mnuOpenTemplate.Index = 0;
			this.mnuOpenTemplate.Text = "&Function Template File";
			this.mnuOpenTemplate.Click += new System.EventHandler(this.mnuOpenTemplate_Click);
			// 
			// mnuOpenDataTypeTrans
			// 
			this.mnuOpenDataTypeTrans.Index = 1;
			this.mnuOpenDataTypeTrans.Text = "&Data Type Translation File";
			this.mnuOpenDataTypeTrans.Click += new System.EventHandler(this.mnuOpenDataTypeTrans_Click);
			// 
			// mnuBuildYourOwn
			// 
			this.mnuBuildYourOwn.Index = 1;
			this.mnuBuildYourOwn.Text = "&How to build your own templates";
			this.mnuBuildYourOwn.Click += new System.EventHandler(this.mnuBuildYourOwn_Click);
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(784, 606);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.tab,
																		  this.panel1,
																		  this.statusBar});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.MinimumSize = new System.Drawing.Size(675, 250);
			this.Name = "frmMain";
			this.Text = PROG_TITLE;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
			this.Load += new System.EventHandler(this.frmMain_Load);
			((System.ComponentModel.ISupportInitialize)(this.panelInfo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelConnected)).EndInit();
			this.panel1.ResumeLayout(false);
			this.tab.ResumeLayout(false);
			this.pageTemplate.ResumeLayout(false);
			this.pageTranslation.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgDataTypes)).EndInit();
			this.pageCodeVars.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgCodeVariables)).EndInit();
			this.pageResult.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Runs the message loop until the main window closes for good.
			Application.Run(new frmMain());
		}

		/// <summary>
		/// Creates the working objects, reads settings from the registry, opens any default files
		/// and configures the file dialogs; the dialogs are set up last so the default file names
		/// read earlier can be preselected.
		/// </summary>
		private void frmMain_Load(object sender, System.EventArgs e)
		{
			sproc		= new Sproc();
			sqlConn		= new Connection();
			template    = new Template(Application.StartupPath);

			undoHistory = new Stack();
			undoHistorySelectionStart = new Stack();
			undoHistorySelectionLength = new Stack();

			redoHistory = new Stack();
			redoHistorySelectionStart = new Stack();
			redoHistorySelectionLength = new Stack();

			// Seeds the undo stacks with the empty editor so the first Ctrl+Z has a state to
			// return to.
			undoHistory.Push(this.rtbTemplate.Rtf);
			undoHistorySelectionStart.Push(this.rtbTemplate.SelectionStart);
			undoHistorySelectionLength.Push(this.rtbTemplate.SelectionLength);

			panelConnected.Icon = new Icon(this.GetType(), "disconnected.ico");
			panelConnected.Text = "Not connected. Please open a connection.   ";
			panelInfo.Text		= "Right click in the template window to access the template vocabulary.";

			// Index 0 means no language; highlightSyntax, saveTemplateFile and the language
			// handler all test SelectedIndex against 0, and the later items follow
			// template.SynFiles in order.
			cboLanguage.Items.Add("Not specified");

			for (int i=0;i<template.SynFiles.Count;i++)
				cboLanguage.Items.Add(template.SynFiles[i].ToString());

			// Setting the index raises cboLanguage_SelectedIndexChanged, which clears any
			// colouring.
			cboLanguage.SelectedIndex = 0;

			// If the registry key is absent, rk is null and the first GetValue throws. The empty
			// catch then skips every setting after it, so no default files load; it shows the tray
			// icon, as the tray's default setting is on.
			try
			{
				RegistryKey rk = Registry.LocalMachine;
				rk = rk.OpenSubKey(@"SOFTWARE\Pelnonix\SPROCFunc");

				 object regKey = rk.GetValue("RegCode");

				if (regKey != null)
				{
					Ini.PlayFair key = new Ini.PlayFair();

					// The stored code is compared case-insensitively with the encoded upper-case
					// host name of this machine; a match marks the copy as registered.
					if (key.encCode(System.Net.Dns.GetHostName().ToUpper()) == regKey.ToString().ToUpper())
					{
						valid = true;
					}
				}

				object defaultTemplateKey = rk.GetValue("DefaultTemplate");
				object defaultTransKey  = rk.GetValue("DefaultDataTrans");
				object showInTrayKey    = rk.GetValue("ShowInTray");

				if (defaultTemplateKey != null)
					defaultTemplate = defaultTemplateKey.ToString();
					
				if (defaultTransKey != null)
					defaultDataTypeTrans = defaultTransKey.ToString();

				if (showInTrayKey != null)
				{
					if (showInTrayKey.ToString().ToUpper() == "TRUE")
						showInTray = true;
					else
						showInTray = false;
				}

				// With the tray turned off, the menu entry for minimising to the tray is hidden as
				// well.
				if (showInTray == false)
				{
					mnuHideInTray.Visible = false;
				}
				else
					ntfyProg.Visible = true;

				if (defaultTemplate != string.Empty)
					openTemplateFile(defaultTemplate);

				if (defaultDataTypeTrans != string.Empty)
					loadDataTypeList(defaultDataTypeTrans);
			}
			catch
			{
				ntfyProg.Visible = showInTray;
			}

			// Once registered, the Help entry leads to the details dialog instead of the register
			// dialog.
			if (valid)
				this.mnuRegister.Text = "Registration details";

			// Configure save template file dialog box
			saveTemplateFileDialog.Title				= "Save stored procedure function template file as:";
			saveTemplateFileDialog.InitialDirectory		= Application.StartupPath + "\\templates\\";
			saveTemplateFileDialog.FileName				= "";
			saveTemplateFileDialog.DefaultExt			= "sft";
			saveTemplateFileDialog.Filter				= "SPROC Function Template (*.sft)|*.sft";

			// Configure open template file dialog box
			openTemplateFileDialog.Title				= "Select a stored procedure template file to open:";
			openTemplateFileDialog.InitialDirectory		= Application.StartupPath + "\\templates\\";
			// Preselects the default template so the first Open dialog points at it.
			openTemplateFileDialog.FileName				= defaultTemplate;
			openTemplateFileDialog.DefaultExt			= "sft";
			openTemplateFileDialog.Filter				= "SPROC Function Template (*.sft)|*.sft";

			// Configure open data type trans file dialog box
			openDataTypeFileDialog.Title				= "Select a data type definition file to open:";
			openDataTypeFileDialog.InitialDirectory		= Application.StartupPath + "\\dt_trans\\";
			// This file name also serves as the path the mappings are written back to on switch,
			// close and exit, so after a default load it names that default file.
			openDataTypeFileDialog.FileName				= defaultDataTypeTrans;
			openDataTypeFileDialog.DefaultExt			= "xml";
			openDataTypeFileDialog.Filter				= "XML Data Type Definition (*.xml)|*.xml";
		}

		private void lnkSetConnection_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The chosen procedure's variables are saved while sqlConn still names its server
			// and database.
			saveCodeVariables();

			// The dialog works on this same sqlConn object, and its Connected event runs
			// connected.
			frmConnect lfrmConnect = new frmConnect();
			lfrmConnect.Connected += new EventHandler(connected);
			lfrmConnect.sqlConn		= sqlConn;
			lfrmConnect.ShowDialog();
		}

		/// <summary>
		/// Runs after the options dialog reports a change and rereads only ShowInTray; if the key
		/// cannot be read, the current setting stays. Unlike Load, both the tray icon and the menu
		/// entry follow the setting here.
		/// </summary>
		private void optionsChanged(object sender, EventArgs e)
		{
			try
			{
				RegistryKey rk = Registry.LocalMachine;
				rk = rk.OpenSubKey(@"SOFTWARE\Pelnonix\SPROCFunc");

				object showInTrayKey    = rk.GetValue("ShowInTray");
				rk.Close();

				if (showInTrayKey != null)
				{
					if (showInTrayKey.ToString().ToUpper() == "TRUE")
						showInTray = true;
					else
						showInTray = false;
				}
			}
			catch
			{}

			if (showInTray == false)
			{
				ntfyProg.Visible = false;
				mnuHideInTray.Visible = false;
			}
			else
			{
				ntfyProg.Visible = true;
				mnuHideInTray.Visible = true;
			}

		}

		/// <summary>
		/// Shows the server, and for SQL Server logins the user name, in the status bar, then
		/// queues a database list refresh.
		/// </summary>
		public void connected(object sender, System.EventArgs e)
		{
			panelConnected.Icon = new Icon(this.GetType(), "connected.ico");
			panelConnected.Text = "Connected to SQL Server: " + sqlConn.SQLServer;

			switch (sqlConn.AuthenticateUsing)
			{
				case Connection.AuthenticationMethod.Windows:
					panelConnected.Text += "   ";
					break;
				case Connection.AuthenticationMethod.SQLServer:
					panelConnected.Text += " as user " + sqlConn.Username + "   ";
					break;
			}

			lnkSetConnection.Text = "Change connection";

			// Populates the database list on the UI thread, which owns the combos, once this
			// handler has returned.
			BeginInvoke(new MethodInvoker(populateDatabaseList));

			// Drops any procedure from the previous connection; the new Sproc has no SqlConn until
			// a procedure is chosen.
			sproc = new Sproc();
		}

		/// <summary>
		/// Raised by the register dialog; marks this session registered without reading the
		/// registry again.
		/// </summary>
		public void registered(object sender, System.EventArgs e)
		{
			valid = true;
			this.mnuRegister.Text = "Registration details";
		}

		/// <summary>
		/// Empties and disables both combos, then fills the database combo from the server's list,
		/// reading column 0 of each row.
		/// </summary>
		void populateDatabaseList() 
		{
			cboSproc.Items.Clear();
			cboSproc.Enabled = false;
			
			cboDatabase.Items.Clear();
			cboDatabase.Enabled = false;
			// Clear items first to ensure they aren't loaded twice
			cboDatabase.Items.Add(LOADING_LIST);
			// Selecting the placeholder raises cboDatabase_SelectedIndexChanged, which saves
			// variables and resets sproc but skips opening a database because the item equals
			// LOADING_LIST.
			cboDatabase.SelectedIndex = 0;
            
			try
			{
				// fill 'Database' combo box with databases on server
				SqlDataReader aRdr = sqlConn.ReturnDatabaseList();
				
				while (aRdr.Read()) 
				{
					cboDatabase.Items.Add(aRdr.GetSqlString(0));
				}
				aRdr.Close();
			}
			catch
			{
				MessageBox.Show("Operation failed. Please check your SQL Server connection.", "ERROR!");	
			}
			
			// The placeholder is removed whether or not the read failed, and the combo is enabled
			// either way, so after an error it may be enabled yet empty.
			cboDatabase.Items.RemoveAt(0);
			cboDatabase.Enabled = true;
			this.Refresh();
		}

		/// <summary>
		/// Lists stored procedures in specified database
		/// </summary>
		void populateSprocList() 
		{
			// Procedure names are gathered into a list and sorted with ArrayList's default
			// comparison before being shown, so the combo is alphabetical.
			ArrayList sortedList = new ArrayList();

			cboSproc.Items.Clear();
			cboSproc.Enabled = false;
			// Clear items first to ensure they aren't loaded twice
			cboSproc.Items.Add(LOADING_LIST);
			cboSproc.SelectedIndex = 0;

			try
			{
				SqlDataReader aRdr = sqlConn.ReturnSprocList();

				// fill 'Stored Procedure' combo box with SPROCS in database
				while (aRdr.Read()) 
				{
					sortedList.Add(aRdr.GetSqlString(0));
				}
				aRdr.Close();
				
				sortedList.Sort();
		
				for (int i=0;i<sortedList.Count;i++) 
				{
					cboSproc.Items.Add(sortedList[i].ToString());
				}

				// The placeholder goes only after the real names are added; on failure it is
				// removed but the combo stays disabled.
				cboSproc.Items.RemoveAt(0);
				cboSproc.Enabled = true;
				// enable the combo box now it has been populated
			}
			catch (Exception ex)
			{
				cboSproc.Items.RemoveAt(0);
				MessageBox.Show("Operation failed.\n\n" + ex.Message, "ERROR!");	
			}
		}

		/// <summary>
		/// Switches the connection to the chosen database and queues a refresh of its procedure
		/// list.
		/// </summary>
		private void cboDatabase_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cboDatabase.SelectedItem == null)
				return;

			// The chosen procedure's variables are saved while sqlConn still names its database.
			saveCodeVariables();

			sproc = new Sproc();

			// The new Sproc has no parameters, so a filter built for the old procedure no longer
			// applies.
			clearDataTypeFilter();

			string selectedDatabase = cboDatabase.SelectedItem.ToString();
			
			if (selectedDatabase != LOADING_LIST) 
			{
				try
				{
					sqlConn.Database = selectedDatabase;
					sqlConn.OpenConnection();
				}
				catch
				{
					MessageBox.Show("Operation failed. Please check your SQL Server connection.", "ERROR!");	
				}

				// Queued even when opening failed; populateSprocList then shows its own error.
				BeginInvoke(new MethodInvoker(populateSprocList));
			}
			
		}

		/// <summary>
		/// Setting doneForToday first makes frmMain_Closing run the exit path instead of hiding to
		/// the tray.
		/// </summary>
		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			doneForToday = true;
			this.Close();
		}

		/// <summary>
		/// Writes the current mappings back to the previous file before the dialog opens, so edits
		/// survive switching files even when the dialog is cancelled.
		/// </summary>
		private void openDataTypeTransFile()
		{
			if (dsDataTypes != null)
			{
				dsDataTypes.AcceptChanges();
				dsDataTypes.WriteXml(openDataTypeFileDialog.FileName);
			}

			if (openDataTypeFileDialog.ShowDialog() == DialogResult.OK)
			{
				// A newly loaded file starts unfiltered.
				this.tbDataTypesFilter.Pushed = false;
				loadDataTypeList(openDataTypeFileDialog.FileName);
			}
		}

		/// <summary>
		/// Each button commits pending grid edits with AcceptChanges before acting, so the edits
		/// are written or filtered with the rest.
		/// </summary>
		private void tbDataTypes_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button == this.tbDataTypesOpen)
				openDataTypeTransFile();

			if (e.Button == this.tbDataTypesFilter)
			{
				if (dsDataTypes != null)
					dsDataTypes.AcceptChanges();

				// The button state is toggled by hand and then read by filterDataTypeList.
				tbDataTypesFilter.Pushed = !tbDataTypesFilter.Pushed;
				filterDataTypeList();
			}

			if (e.Button == this.tbDataTypesClose)
			{
				if (dsDataTypes != null)
				{
					dsDataTypes.AcceptChanges();
					dsDataTypes.WriteXml(openDataTypeFileDialog.FileName);

					// After the write, the grid is rebound to an empty set and dsDataTypes is then
					// dropped, so template output falls back to native SQL types.
					loadDataTypeList("");
				}

				dsDataTypes = null;
				tbDataTypesFilter.Pushed = false;
			}
		}

		private void clearDataTypeFilter()
		{
			if (dvDataTypes != null)
			{
				// Clear the filter
				dvDataTypes.RowFilter = "";
			}
		}

		/// <summary>
		/// The file must hold a "datatype" table whose sqlserver and code columns match the grid
		/// style; any read or binding failure shows an error and leaves no set loaded.
		/// </summary>
		private void loadDataTypeList(string fileName)
		{
			try
			{
				dsDataTypes = new DataSet();

				// An empty name skips the read and leaves an empty DataSet.
				if (fileName != "")
					dsDataTypes.ReadXml(fileName);

				dvDataTypes = new DataView(dsDataTypes.Tables["datatype"]);
				// Rows can be edited but not added or removed; the table style makes the sqlserver
				// column read-only, so only the code column changes.
				dvDataTypes.AllowNew = false;
				dvDataTypes.AllowDelete = false;
				dgDataTypes.DataSource = dvDataTypes;
	
				// Reapplies the filter in case the filter button is still pushed.
				filterDataTypeList();
			}
			catch
			{
				MessageBox.Show("Data type translation file is not in the correct format. Please try again.", "ERROR!");	
				// On a bad file no set is loaded, so nothing is written back over that file.
				dsDataTypes = null;
			}
		}

		/// <summary>
		/// Requires dsCodeVariables to hold a "CodeVars" table; only cboSproc_SelectedIndexChanged
		/// calls it, after building or loading that table.
		/// </summary>
		private void loadCodeVarsList()
		{
			dvCodeVariables = new DataView(dsCodeVariables.Tables["CodeVars"]);
			dvCodeVariables.AllowNew = false;
			dvCodeVariables.AllowDelete = false;
			dgCodeVariables.DataSource = dvCodeVariables;
		}

		/// <summary>
		/// Writes the chosen procedure's variables to server-database-procedure.xml under
		/// sproc_vars. With no procedure chosen nothing is written.
		/// </summary>
		private void saveCodeVariables()
		{
			if (!String.IsNullOrEmpty(this.sproc.Name) && (dsCodeVariables != null))
			{
				// For server S1, database Sales and procedure GetOrder the file is
				// S1-Sales-GetOrder.xml in the sproc_vars folder under the startup folder.
				dsCodeVariables.AcceptChanges();
				dsCodeVariables.WriteXml(Application.StartupPath + "\\sproc_vars\\" + sqlConn.SQLServer + "-" + sqlConn.Database + "-" + sproc.Name + ".xml");
			}
		}

		/// <summary>
		/// Narrows the mapping grid to the chosen procedure's parameter types when the filter
		/// button is pushed, otherwise clears the filter.
		/// </summary>
		private void filterDataTypeList()
		{
			if (this.tbDataTypesFilter.Pushed)
			{
				if (dsDataTypes != null)
				{
					if (sproc.Params.Count == 0)
					{
						// Equality, not LIKE, is used here, so a procedure with no parameters
						// shows only a row whose sqlserver value is exactly "%".
						dvDataTypes.RowFilter = "sqlserver = '%'";
						return;
					}

					string filter = "";

					for (int i=0;i<sproc.Params.Count;i++)
					{
						Param p = (Param)sproc.Params[i];
						
						// Builds one equality per parameter joined with " or "; parameters int and
						// varchar give "sqlserver = 'int' or sqlserver = 'varchar'", and repeated
						// types simply repeat a term.
						filter += "sqlserver = '" + p.DataType + "'";

						if (i != (sproc.Params.Count - 1))
							filter += " or ";
					}

					dvDataTypes.RowFilter = filter;
				}
			}
			else
			{
				clearDataTypeFilter();
			}

		}

		/// <summary>
		/// Saves the previous procedure's variables, loads the new one's parameters, then restores
		/// its variables from the sproc_vars cache or builds a fresh table, and regenerates the
		/// result if that tab is showing.
		/// </summary>
		private void cboSproc_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cboSproc.SelectedItem == null)
				return;

			string selectedSproc = cboSproc.SelectedItem.ToString();
			if (selectedSproc != frmMain.LOADING_LIST) 
			{
				// The previous procedure's variables are saved before sproc is replaced, because
				// the file name is built from sproc.Name.
				saveCodeVariables();

				// Clear existing SPROC contents
				sproc = new Sproc();				
				// The connection must be attached before LoadParamDetails, which reads the
				// parameters through it.
				sproc.SqlConn = sqlConn;			
				try
				{
					// Load procedure parameter Sproc members
					sproc.LoadParamDetails(this.cboSproc.Text);
				}
				catch
				{
					MessageBox.Show("Operation failed. Please check your SQL Server connection.", "ERROR!");	
				}

				// The filter is rebuilt from the parameters just loaded; after a load error these
				// may be partial or none.
				filterDataTypeList();

				dsCodeVariables = new DataSet();
				bool loadedFromFile = false;

				try
				{
					// A missing or unreadable file just leaves loadedFromFile false.
					dsCodeVariables.ReadXml(Application.StartupPath + "\\sproc_vars\\" + sqlConn.SQLServer + "-" + sqlConn.Database + "-" + sproc.Name + ".xml");
					loadedFromFile = true;
				}
				catch
				{
					loadedFromFile = false;
				}

				// The cached table is kept only if it exists, has exactly one row per parameter
				// and row i matches parameter i by name and SQL type; adding a parameter, for
				// example, changes the count and rebuilds the table, dropping saved variables.
				if (loadedFromFile) 
				{
					DataTable dt = dsCodeVariables.Tables["CodeVars"];
					if (dt == null) 
					{
						loadedFromFile = false;
					}
					else if (dt.Rows.Count != this.sproc.Params.Count)
					{
						loadedFromFile = false;
					}
						
					else 
					{
						for (int i=0; i<this.sproc.Params.Count; i++)
						{
							Param p = (Param)this.sproc.Params[i];
							
							try
							{
								DataRow dr = dt.Rows[i];
								if ((dr["ParamName"].ToString() != p.Name) || (dr["ParamType"].ToString() != p.DataType))
								{
									loadedFromFile = false;
									break;
								}
							}
							catch
							{
								loadedFromFile = false;
								break;
							}
						}
					}
					
				}


				// Builds a fresh table with string columns; any parameter whose Type is not the
				// input value is labelled OUTPUT, and CodeVar starts empty for the user to fill.
				if (!loadedFromFile) 
				{
					dsCodeVariables = new DataSet();

					// create an empty table
					DataTable dt = dsCodeVariables.Tables.Add("CodeVars");
					dt.Columns.Add("ParamName");
					dt.Columns.Add("ParamType");
					dt.Columns.Add("ParamDirection");
					dt.Columns.Add("CodeVar");
						
					for (int i=0; i<this.sproc.Params.Count; i++)
					{
						Param p = (Param)this.sproc.Params[i];
			
						DataRow dr = dt.NewRow();
						dr["ParamName"] = p.Name;
						dr["ParamType"]	= p.DataType;

						if (p.Type == (int)Param.Types.SQL_PARAM_TYPE_INPUT)
							dr["ParamDirection"] = "INPUT";
						else
							dr["ParamDirection"] = "OUTPUT";
						dr["CodeVar"] = "";
						dt.Rows.Add(dr);
					}	
				}
				loadCodeVarsList();
			}
			
			// With the Result tab open, output is regenerated at once, and focus goes back to the
			// combo.
			if (tab.SelectedTab == pageResult)
			{
				processTemplate();
				cboSproc.Focus();
			}
		}

		/// <summary>
		/// Asks before discarding unsaved edits, then lets the user pick a template file.
		/// </summary>
		private void openTemplateFile()
		{
			if (templateChanged) 
			{
				if (MessageBox.Show("The current template has changed. Do you wish to proceed and lose all changes?", 
					"Open a new template file", MessageBoxButtons.OKCancel) != DialogResult.OK)
					return;
			}

			if (openTemplateFileDialog.ShowDialog() == DialogResult.OK)
			{
				openTemplateFile(openTemplateFileDialog.FileName);
			}
		}

		private void templateToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button == this.templateToolBarOpen) 
				openTemplateFile();

			if (e.Button == this.templateToolBarSave) 
				saveTemplateFile();
		}

		/// <summary>
		/// Loads a template as plain text, takes its file name and folder, strips the trailing
		/// language marker and selects the matching language. For "C:\t\a.sft" the last backslash
		/// is at 4, so openFileName is "a.sft" and the folder is "C:\t\"; a name without a
		/// backslash gives the whole name and an empty folder.
		/// </summary>
		private void openTemplateFile(string fileName)
		{
			try
			{
				rtbTemplate.LoadFile(fileName, RichTextBoxStreamType.PlainText);
				// extract file name
				int pos = fileName.LastIndexOf("\\");
				pos++;
				openFileName = fileName.Substring(pos,fileName.Length - pos);

				// extract file path
				string folder = fileName.Substring(0,pos);

				// set window title to ref. show file open
				this.Text = PROG_TITLE + " - " + openFileName;
				saveTemplateFileDialog.FileName = openFileName;

				// Set inital folder name for saving and opening
				saveTemplateFileDialog.InitialDirectory = folder;

				templateChanged = false;

				// saveTemplateFile appends "<LANG>name</LANG>"; the last "<LANG>" marks where the
				// template text ends.
				int posLang = rtbTemplate.Text.LastIndexOf("<LANG>");
				// Look for syntax matching files

				if (posLang == -1)
				{
					// Without a marker the whole text is kept and the language resets to none.
					posLang = rtbTemplate.Text.Length;
					this.cboLanguage.SelectedIndex = 0;
				}

				else
				{
					// The name starts 6 characters after "<LANG>" and is compared
					// case-insensitively with the combo items; a match selects that item, which
					// reloads the keywords, while no match leaves the current language.
					string lang = rtbTemplate.Text.Substring(posLang + 6,rtbTemplate.Text.IndexOf("</LANG>") - posLang - 6);
					for (int i=0;i<cboLanguage.Items.Count;i++)
					{		
						if (cboLanguage.Items[i].ToString().ToUpper() == lang.ToUpper())
						{
							cboLanguage.SelectedIndex = i;
						}
					}		
				}

				// The marker is cut off so the editor never shows it; reassigning Text drops
				// colour, hence the recolouring next.
				rtbTemplate.Text = rtbTemplate.Text.Substring(0,posLang);
				highlightSyntax(ref rtbTemplate);

				this.Text = this.Text.Replace("*","");
				templateChanged = false;			
			}
			catch
			{
				// Any failure, including a malformed marker, ends here.
				MessageBox.Show("Unknown error whilst trying to load file. Please contact support@vendor.example","ERROR!");
			}
		}


		/// <summary>
		/// Appends the language marker to the editor text, writes the text, then strips the marker
		/// back off and recolours, because reassigning Text drops the colours.
		/// </summary>
		private void saveTemplateFile()
		{
			if (saveTemplateFileDialog.ShowDialog() == DialogResult.OK)
			{
				if (cboLanguage.SelectedIndex != 0)
					rtbTemplate.Text += "<LANG>" + this.cboLanguage.SelectedItem + "</LANG>";

				// Written from Text: Mono's plain-text SaveFile breaks lines where the box wraps them.
				System.IO.File.WriteAllText(saveTemplateFileDialog.FileName, rtbTemplate.Text);
				// Finds the marker just appended so it can be removed again.
				int posLang = rtbTemplate.Text.LastIndexOf("<LANG>");

				// Look for syntax matching files
				if (posLang != -1)
				{
					rtbTemplate.Text = rtbTemplate.Text.Substring(0,posLang);
				}

				highlightSyntax(ref rtbTemplate);
				this.Text = this.Text.Replace("*","");
				templateChanged = false;
			}
		}

		private void mnuItemCopy_Click(object sender, System.EventArgs e)
		{
			// Copies only when something is selected.
			if (rtbTemplate.SelectedText != "")
				rtbTemplate.Copy();
		}

		private void mnuItemPaste_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.IDataObject data = System.Windows.Forms.Clipboard.GetDataObject();
			
			// Pastes only when the clipboard holds text; the pasted text is then coloured with the
			// rest.
			if(data.GetDataPresent(DataFormats.Text)) { 
				rtbTemplate.Paste();
			}
			highlightSyntax(ref rtbTemplate);
		}

		private void mnuItemCut_Click(object sender, System.EventArgs e)
		{
			if (rtbTemplate.SelectedText != "") 
			{
				// Puts the selection on the clipboard as plain text, then removes it from the
				// editor.
				Clipboard.SetDataObject(rtbTemplate.SelectedText);
				rtbTemplate.SelectedText = "";
			}
		}

		private void mnuItemDelete_Click(object sender, System.EventArgs e)
		{
			rtbTemplate.SelectedText ="";
		}

		/// <summary>
		/// Resets all text to black, then applies keywords, block comments, single-line comments
		/// and template tags in that order, so later passes win: a tag inside a comment ends up
		/// orange. Focus leaves the box during the passes and returns afterwards, and the caret
		/// goes back to its old start with no selection.
		/// </summary>
		private void highlightSyntax(ref RichTextBox rtb)
		{
			int selectPos;

			if (cboLanguage.SelectedIndex != 0)
			{	
				lnkSetConnection.Focus();

				// Highlight Keywords
				selectPos = rtb.SelectionStart;
				rtb.Select(0,rtb.Text.Length);
				rtb.SelectionColor = Color.Black;

				highlightKeyword(ref rtb);
				highlightComments(ref rtb);
				highlightSingleLineComments(ref rtb);	
				highlightTemplateTags(ref rtb);	

				rtb.Select(selectPos,0);
				rtb.Focus();
				
			}
			else
			{
				lnkSetConnection.Focus();

				selectPos = rtb.SelectionStart;
				rtb.Select(0,rtb.Text.Length);
				rtb.SelectionColor = Color.Black;

				// With no language chosen, only the template tags are coloured.
				highlightTemplateTags(ref rtb);	

				rtb.Select(selectPos,0);
				rtb.Focus();
			}
		}

		/// <summary>
		/// Turns all text black; the whole text is left selected when focus returns.
		/// </summary>
		private void clearHighlight(ref RichTextBox rtb)
		{
			lnkSetConnection.Focus();

			rtb.Select(0,rtb.Text.Length);
			rtb.SelectionColor = Color.Black;

			rtb.Focus();
		}
		
		
		/// <summary>
		/// Colours whole-word matches of each keyword blue. A match counts only if the characters
		/// on both sides are text boundaries or one of otherChar; "int" is coloured in "int x" but
		/// not in "print(".
		/// </summary>
		private void highlightKeyword(ref RichTextBox rtb)
		{
			string keyWord = "";
			// Define what may come immidiately before a keyword or after it
			string otherChar = "\n{ [()]}\t";
			
			string rtbText = rtb.Text;

			// Uppercase the string containing the entire RTB Text
			if (template.IgnoreCase)
				rtbText = rtbText.ToUpper();

			for (int i=0; i<template.CodeKeywords.Count; i++)
			{
				if (template.IgnoreCase)
					keyWord = template.CodeKeywords[i].ToString().ToUpper();
				else
					keyWord = template.CodeKeywords[i].ToString();
				
				int KWPos = rtbText.IndexOf(keyWord,0);
				while (KWPos != -1)
				{
					bool charBefore = false;
					bool charAfter = false;
				
					// True when at least one character follows the match; a match at the very end
					// counts as followed by a boundary.
					if (KWPos + keyWord.Length + 1 <= rtbText.Length)
					{
						if (otherChar.IndexOf(rtbText.Substring(KWPos+keyWord.Length,1))!=-1)
						{
							charAfter = true;
						}
					}
					else			
						charAfter = true;
						
					if (KWPos !=0)
					{
						if (otherChar.IndexOf(rtbText.Substring(KWPos-1,1))!=-1)
						{
							charBefore = true;
						}
					}
					else
						charBefore = true;
	
					if (charBefore)
					{
						if (charAfter)
						{
							rtb.Select(KWPos,keyWord.Length);
							rtb.SelectionColor = Color.Blue;
						}
					}			
				
					// Searching again from one past the match start also finds overlapping
					// occurrences.
					KWPos++;
					KWPos = rtbText.IndexOf(keyWord, KWPos);
				}
			}
		}
		
		
		
		private void highlightComments(ref RichTextBox rtb)
		{
			if (template.CommentStart != "")
			{
				int CommPos = rtb.Text.IndexOf(template.CommentStart,0);
				while (CommPos != -1)
				{
					int CommEnd = rtb.Text.IndexOf(template.CommentEnd, CommPos);
				
					// if no end file treat rest of the file as comments
					if (CommEnd == -1)
						CommEnd = rtb.Text.Length;
			
					rtb.Select(CommPos,CommEnd-CommPos +template.CommentEnd.Length);
					rtb.SelectionColor = Color.Green;
					
					
					CommPos++;
					CommPos = rtb.Text.IndexOf(template.CommentStart, CommPos);
				}
			}
		}

		/// <summary>
		/// Colours each occurrence of each tag prefix up to and including the next "&gt;";
		/// "&lt;param-name/&gt;" found at 10 has its "&gt;" at 22, giving a length of 22 - 10 + 1 =
		/// 13.
		/// </summary>
		void highlightTemplateTags(ref RichTextBox rtb)
		{
			for (int i=0; i<template.TemplateTags.Count; i++)
			{
				int Pos = rtb.Text.IndexOf(template.TemplateTags[i].ToString(),0);
				while (Pos != -1)
				{
					int tagEnd = rtb.Text.IndexOf(">", Pos);

					// if no end tag treat rest of file as tag
					if (tagEnd == -1)
						tagEnd = rtb.Text.Length;

					rtb.Select(Pos,tagEnd-Pos+1);
					rtb.SelectionColor = Color.DarkOrange;
					

					Pos++;
					Pos = rtb.Text.IndexOf(template.TemplateTags[i].ToString(), Pos);
				}
			}
		}

		/// <summary>
		/// Colours from each marker up to, but not including, the next newline.
		/// </summary>
		private void highlightSingleLineComments(ref RichTextBox rtb)
		{
			if (template.SingleLineComment != "")
			{
				int iPos = rtb.Text.IndexOf(template.SingleLineComment,0);
				while (iPos != -1)
				{
					int iLineEnd = rtb.Text.IndexOf('\n', iPos);
				
					// if no line end treat rest of file as single line comment!
					if (iLineEnd == -1)
						iLineEnd = rtb.Text.Length;
			
					rtb.Select(iPos,iLineEnd - iPos);
					rtb.SelectionColor = Color.Green;
					
					
					iPos++;
					iPos = rtb.Text.IndexOf(template.SingleLineComment, iPos);
				}
			}
		}

		/// <summary>
		/// A new Template is built from the startup folder with the chosen language's keywords;
		/// processTemplate uses this same object, so the output follows the new language. Index 0
		/// keeps the old Template and only clears colour.
		/// </summary>
		private void cboLanguage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cboLanguage.SelectedIndex != 0)
			{
				template = new Template(Application.StartupPath);
				template.GetKeywordsFromFile(cboLanguage.SelectedItem.ToString());
				highlightSyntax(ref rtbTemplate);
			}
			else
				clearHighlight(ref rtbTemplate);
		}

		/// <summary>
		/// Recolours after each key unless Shift was held at key-down or the key was undo or redo;
		/// the first such key marks the template changed.
		/// </summary>
		private void rtbTemplate_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ((!shiftDown) && (!undoRequested))
			{
				highlightSyntax(ref rtbTemplate);
				
				if (!templateChanged)
				{
					templateChanged		= true;
					this.Text += "*";
				}
			}
		}

		private void mnuItemForEachParam_Click(object sender, System.EventArgs e)
		{
			// Wraps the selection in a block tag pair, each tag on its own line; with nothing
			// selected an empty block is inserted.
			rtbTemplate.SelectedText = "<foreach-param>\n" + rtbTemplate.SelectedText + "\n</foreach-param>";
			highlightSyntax(ref rtbTemplate);
		}

		private void mnuItemForEachParamInput_Click(object sender, System.EventArgs e)
		{
			rtbTemplate.SelectedText = "<foreach-param-input>\n" + rtbTemplate.SelectedText + "\n</foreach-param-input>";
			highlightSyntax(ref rtbTemplate);
		}

		private void mnuItemForEachParamOutput_Click(object sender, System.EventArgs e)
		{
			rtbTemplate.SelectedText = "<foreach-param-output>\n" + rtbTemplate.SelectedText + "\n</foreach-param-output>";
			highlightSyntax(ref rtbTemplate);
		}

		private void mnuItemParamSize_Click(object sender, System.EventArgs e)
		{
			// The single tags below replace any selected text with the tag.
			rtbTemplate.SelectedText = "<param-size/>";
			highlightSyntax(ref rtbTemplate);
		}

		private void mnuItemParamName_Click(object sender, System.EventArgs e)
		{
			rtbTemplate.SelectedText = "<param-name/>";
			highlightSyntax(ref rtbTemplate);
		}

		private void mnuItemParamVar_Click(object sender, System.EventArgs e)
		{
			rtbTemplate.SelectedText = "<param-var/>";
			highlightSyntax(ref rtbTemplate);
		}

		private void mnuItemParamType_Click(object sender, System.EventArgs e)
		{
			rtbTemplate.SelectedText = "<param-type/>";
			highlightSyntax(ref rtbTemplate);
		}

		private void mnuItemSprocName_Click(object sender, System.EventArgs e)
		{
			rtbTemplate.SelectedText = "<sproc-name/>";
			highlightSyntax(ref rtbTemplate);
		}

		/// <summary>
		/// Commits grid edits so the template sees them, and checks that a procedure and a template
		/// exist before showing the Result tab.
		/// </summary>
		private void tab_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (dsDataTypes != null)
				dsDataTypes.AcceptChanges();

			if (dsCodeVariables != null)
				dsCodeVariables.AcceptChanges();

			if (tab.SelectedTab == pageResult)
			{
				if ((cboSproc.SelectedItem == null) || (cboSproc.SelectedItem.ToString() == LOADING_LIST))
				{
					// Setting SelectedIndex raises this handler again for the restored tab, which
					// also records previousSelectedTab.
					tab.SelectedIndex = previousSelectedTab;
					MessageBox.Show("You must first select a stored procedure before viewing the result!", "Please select SPROC...");
				}
				else if (rtbTemplate.Text.Trim() == "")
				{
					// An empty template sends the user to the template tab, index 0.
					tab.SelectedIndex = 0;
					MessageBox.Show("You must first provide a function template before viewing the result!", "Please provide function template...");
				}
				else
				{
					processTemplate();
					
					if (dsDataTypes == null)
						panelInfo.Text = "No data type translation file loaded. Native SQL types have been used.";

				}
			}
			else
				panelInfo.Text = "";

			// Recorded after any redirect so a later refusal can return here.
			previousSelectedTab = tab.SelectedIndex;
		}

		/// <summary>
		/// All four inputs are assigned before ProcessTemplateFile; dsDataTypes may be null when no
		/// translation file is loaded. The result is coloured with the editor's current language.
		/// </summary>
		private void processTemplate()
		{
			template.TemplateString	   = rtbTemplate.Text;
			template.Sproc			   = sproc;
			template.DataTypes		   = dsDataTypes;
			template.CodeVariables	   = dsCodeVariables;

			rtbResult.Text = template.ProcessTemplateFile();
			highlightSyntax(ref rtbResult);
		}

		private void mnuItemResultsCopy_Click(object sender, System.EventArgs e)
		{
			if (rtbResult.SelectedText != "")
				rtbResult.Copy();
		}

		/// <summary>
		/// Closing with the tray on and no Exit command cancels the close and hides the window.
		/// </summary>
		private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ((showInTray == true) && (doneForToday == false))
			{
				e.Cancel = true;
				hideInTray();
				return;
			}
			else
			{
				// Cancel in the save prompt keeps the application open. Otherwise the main window
				// closes, which ends the application; Application.Exit here would raise this
				// handler again under Mono, without end.
				if (exitAppForGood() == false)
				{
					e.Cancel = true;
					return;
				}
				// A tray icon still showing when the window goes can hang Mono's exit.
				ntfyProg.Visible = false;
			}
		}

		/// <summary>
		/// Swapping in the minimised tray menu is also what lets a double-click on the icon restore
		/// the window.
		/// </summary>
		private void hideInTray()
		{
			// A hidden window has no taskbar button. ShowInTaskbar is left alone: setting it makes
			// Mono build the window anew and raise Load again, which sets the program up afresh
			// (a new connection) and hides the language list under its label.
			this.Hide();
			ntfyProg.ContextMenu = this.mnuSysTrayMinimized;
		}

		/// <summary>
		/// Returns false only when the user cancels the save prompt; Yes opens the save dialog, and
		/// cancelling that dialog still lets the exit go ahead.
		/// </summary>
		private bool exitAppForGood()
		{
			if (templateChanged)
			{
				DialogResult dr = MessageBox.Show("Do you want to save the changes to the SPROC function template before closing?",
					"Template file has changed...", MessageBoxButtons.YesNoCancel);
				
				if (dr == DialogResult.Cancel)
					return false;
				else if (dr == DialogResult.Yes)
					saveTemplateFile();
			}

			// Mappings go back to the translation file last chosen. Variables go to the current
			// procedure's sproc_vars file, if a procedure is chosen.
			if (dsDataTypes != null)
			{
				dsDataTypes.AcceptChanges();
				dsDataTypes.WriteXml(openDataTypeFileDialog.FileName);
			}

			saveCodeVariables();

			return true;
		}

		/// <summary>
		/// Handles Ctrl+Z and Ctrl+Y itself; other Control combinations push no undo snapshot.
		/// </summary>
		private void rtbTemplate_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.Control == true)
			{
				if (e.KeyCode.ToString().ToUpper() == "Z")
				{
					undo();
					undoRequested = true;
					// The box's own undo would run after this one and undo again.
					e.Handled = true;
				}

				if (e.KeyCode.ToString().ToUpper() == "Y")
				{
					redo();
					undoRequested = true;
					e.Handled = true;
				}
			}
			else
			{
				undoRequested = false;

				if (e.Shift == true)
					shiftDown = true;
				else
					shiftDown = false;

				// KeyDown fires before the key changes the text, so this saves the state from just
				// before the edit. A new edit leaves nothing to redo.
				undoHistory.Push(this.rtbTemplate.Rtf);
				undoHistorySelectionStart.Push(this.rtbTemplate.SelectionStart);
				undoHistorySelectionLength.Push(this.rtbTemplate.SelectionLength);

				redoHistory.Clear();
				redoHistorySelectionStart.Clear();
				redoHistorySelectionLength.Clear();
			}
		}

		private void frmMain_Resize(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Restores the window and puts the Hide menu back on the tray icon.
		/// </summary>
		private void mnuShowSprocFunctionBuilder_Click(object sender, System.EventArgs e)
		{
			this.Show();
			ntfyProg.ContextMenu = this.mnuSysTrayMaximized;
		}

		private void mnuHideSprocFunctionBuilder_Click(object sender, System.EventArgs e)
		{
			hideInTray();
		}

		private void menuItem7_Click(object sender, System.EventArgs e)
		{
			hideInTray();	
		}

		/// <summary>
		/// Both tray Exit items set doneForToday so Closing takes the exit path.
		/// </summary>
		private void mnuExitSprocFunctionBuilder2_Click(object sender, System.EventArgs e)
		{
			doneForToday = true;
			this.Close();
		}

		private void mnuExitSprocFunctionBuilder_Click(object sender, System.EventArgs e)
		{
			doneForToday = true;
			this.Close();
		}

		private void ntfyProg_DoubleClick(object sender, System.EventArgs e)
		{
			// Acts only while the window is hidden, which the minimised tray menu marks.
			if (ntfyProg.ContextMenu == this.mnuSysTrayMinimized)
			{
				this.Show();
				ntfyProg.ContextMenu = this.mnuSysTrayMaximized;
			}
		}

		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			frmAbout lAbout = new frmAbout();
			lAbout.ShowDialog();
		}

		private void mnuRegister_Click(object sender, System.EventArgs e)
		{
			// Registered users see their details; otherwise the register dialog's Registered event
			// runs registered.
			if (valid)
			{
				frmRegDetails frmRD = new frmRegDetails();
				frmRD.ShowDialog();
			}
			else
			{
				frmRegister lReg			= new frmRegister();
				lReg.Registered += new EventHandler(registered);
				lReg.ShowDialog();
			}
		}

		/// <summary>
		/// While unregistered, any key or mouse press in the result box clears the selection, so
		/// the Copy item, which needs selected text, copies nothing.
		/// </summary>
		private void rtbResult_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (valid == false)
			{
				rtbResult.Select(0,0);
				MessageBox.Show("To copy the code you must first register the product. " +
					"\n\nYou can register quickly online by clicking on the help menu above.", "Please support us...");
			}
		}

		private void rtbResult_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (valid == false)
			{
				rtbResult.Select(0,0);
				MessageBox.Show("To copy the code you must first register the product. " +
					"\n\nYou can register quickly online by clicking on the help menu above.", "Please support us...");
			}
		}

		/// <summary>
		/// The options dialog's OptionsChanged event runs optionsChanged to reread the tray
		/// setting.
		/// </summary>
		private void menuItem9_Click(object sender, System.EventArgs e)
		{
			frmOptions frmOpt		= new frmOptions();
			frmOpt.OptionsChanged		+= new EventHandler(optionsChanged);
			frmOpt.ShowDialog();
		}

		private void mnuHideInTray_Click(object sender, System.EventArgs e)
		{
			hideInTray();	
		}

		private void mnuUndo_Click(object sender, System.EventArgs e)
		{
			undo();
		}

		/// <summary>
		/// Pushes the current state onto redo and restores the top undo snapshot, colours and
		/// selection included since it is RTF. Typing "a" pushes the empty state at key-down;
		/// Ctrl+Z then stores "a" for redo and restores the empty text. An empty undo stack makes
		/// Pop throw, which the empty catch absorbs.
		/// </summary>
		private void undo()
		{
			try
			{
				redoHistory.Push(this.rtbTemplate.Rtf);
				redoHistorySelectionStart.Push(this.rtbTemplate.SelectionStart);
				redoHistorySelectionLength.Push(this.rtbTemplate.SelectionLength);

				object savedRtf			= undoHistory.Pop();
				object selectionStart	= undoHistorySelectionStart.Pop();
				object selectionLength	= undoHistorySelectionLength.Pop();
				
				rtbTemplate.Rtf = savedRtf.ToString();
				this.rtbTemplate.Select((int)selectionStart, (int)selectionLength);
			}
			catch
			{}
			return;
		}

		/// <summary>
		/// Mirror of undo: continuing the example, Ctrl+Y pushes the empty state back onto undo and
		/// restores "a".
		/// </summary>
		private void redo()
		{
			try
			{
				// With nothing to redo (a new edit empties the stacks) the undo stacks are left
				// as they are.
				if (redoHistory.Count == 0)
					return;

				undoHistory.Push(this.rtbTemplate.Rtf);
				undoHistorySelectionStart.Push(this.rtbTemplate.SelectionStart);
				undoHistorySelectionLength.Push(this.rtbTemplate.SelectionLength);

				object savedRtf			= redoHistory.Pop();
				object selectionStart	= redoHistorySelectionStart.Pop();
				object selectionLength	= redoHistorySelectionLength.Pop();
				
				rtbTemplate.Rtf = savedRtf.ToString();
				this.rtbTemplate.Select((int)selectionStart, (int)selectionLength);
			}
			catch
			{}
			return;
		}

		private void rtbTemplate_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void mnuRedo_Click(object sender, System.EventArgs e)
		{
			redo();
		}

		/// <summary>
		/// Opens the online getting-started help through the shell's default handler.
		/// </summary>
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.vendor.example/help/sprocfunc.aspx");
		}

		/// <summary>
		/// Entering the editor clears the hint text in the status bar.
		/// </summary>
		private void rtbTemplate_Enter(object sender, System.EventArgs e)
		{
			panelInfo.Text = "";
		}

		private void mnuOpenTemplate_Click(object sender, System.EventArgs e)
		{
			// Switching tabs first runs tab_SelectedIndexChanged, which commits grid edits.
			tab.SelectedTab = pageTemplate;

			openTemplateFile();
		}

		private void mnuOpenDataTypeTrans_Click(object sender, System.EventArgs e)
		{
			// Shows the translation grid before the dialog, so the newly loaded file is in view.
			tab.SelectedTab = pageTranslation;
			openDataTypeTransFile();
		}

		private void mnuBuildYourOwn_Click(object sender, System.EventArgs e)
		{
			// Opens the online template-writing help through the shell's default handler.
			System.Diagnostics.Process.Start("http://www.vendor.example/help/sprocfunc_templates.aspx");
		}
	}
}

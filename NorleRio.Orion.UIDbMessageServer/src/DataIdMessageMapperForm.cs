/*
 * Implements a dialog that maps each data ID row of a data source table to a message name of the
 * form machine\printer or machine\printer\server, and saves that map as setting files in a server
 * folder. The caller must call Initialize before the form is shown, because the Shown handler
 * reads the data source and the folder. Shown loads the table, adds a visible friendly name column
 * and a hidden internal name column, and fills them from the main setting file, falling back to
 * the obsolete file. The user edits the selected rows through buttons, the context menu, shortcut
 * keys or a double-click, and every edit goes through the `_dataChanged` flag, which enables OK
 * and triggers a prompt on close. OK saves by merging the grid with what is on disk, writing temp
 * files, keeping backups and then copying the temp files into place.
 */
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace NorleRio.Orion.UIDbMessageServer
{
	public class DataIdMessageMapperForm : OrionFormBase
	{
		/// <summary>
		/// Name of the main mapping file. Load and save both append it directly to the normalized
		/// server folder.
		/// </summary>
		public const string SETTINGFILE_DATAIDMESSAGE = "DataIdMessage.Setting";
		/// <summary>
		/// Holds mappings for data IDs that were not in the grid at the last save. Loading deletes
		/// this file instead of reading it when it is larger than 2 MB.
		/// </summary>
		public const string SETTINGFILE_DATAIDMESSAGE_OBSOLETE = "DataIdMessageObsolete.Setting";
		private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
		private System.Windows.Forms.BindingSource dataBindingSource;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Button selectAllButton;
		private System.Windows.Forms.Button selectNoneButton;
		private System.Windows.Forms.Button setMessageButton;
		private System.Windows.Forms.Button clearMessageButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.DataGridView dataGridView;
		private System.Windows.Forms.ContextMenuStrip dataGridViewContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator separator1StripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem selectNoneToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem setMessageToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator separatorToolStripMenuItem;
		private System.Windows.Forms.TableLayoutPanel defaultMessageTableLayoutPanel;
		private System.Windows.Forms.Label defaultMessageLabel;
		private System.Windows.Forms.TextBox defaultMessageTextBox;
		private System.Windows.Forms.Button browseDefaultMessageButton;
		private System.Windows.Forms.Button clearDefaultMessageButton;
		private System.Windows.Forms.GroupBox mappingMethodGroupBox;
		private System.Windows.Forms.RadioButton templateColumnRadioButton;
		private System.Windows.Forms.RadioButton manuallySetupRadioButton;
		private System.Windows.Forms.ComboBox templateColumnComboBox;
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataIdMessageMapperForm));
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.clearMessageButton = new System.Windows.Forms.Button();
            this.setMessageButton = new System.Windows.Forms.Button();
            this.selectNoneButton = new System.Windows.Forms.Button();
            this.mappingMethodGroupBox = new System.Windows.Forms.GroupBox();
            this.templateColumnComboBox = new System.Windows.Forms.ComboBox();
            this.templateColumnRadioButton = new System.Windows.Forms.RadioButton();
            this.manuallySetupRadioButton = new System.Windows.Forms.RadioButton();
            this.selectAllButton = new System.Windows.Forms.Button();
            this.defaultMessageTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.defaultMessageLabel = new System.Windows.Forms.Label();
            this.defaultMessageTextBox = new System.Windows.Forms.TextBox();
            this.browseDefaultMessageButton = new System.Windows.Forms.Button();
            this.clearDefaultMessageButton = new System.Windows.Forms.Button();
            this.dataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dataGridViewContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.setMessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator1StripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectNoneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.mappingMethodGroupBox.SuspendLayout();
            this.defaultMessageTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataBindingSource)).BeginInit();
            this.dataGridViewContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.dataGridView, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.tableLayoutPanel1, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.defaultMessageTableLayoutPanel, 0, 4);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dataGridView, "dataGridView");
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView_DataError);
            this.dataGridView.SelectionChanged += new System.EventHandler(this.dataGridView_SelectionChanged);
            this.dataGridView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dataGridView_KeyUp);
            this.dataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseClick);
            this.dataGridView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseDoubleClick);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.clearMessageButton, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.setMessageButton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.selectNoneButton, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.mappingMethodGroupBox, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.selectAllButton, 3, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // clearMessageButton
            // 
            resources.ApplyResources(this.clearMessageButton, "clearMessageButton");
            this.clearMessageButton.Name = "clearMessageButton";
            this.clearMessageButton.UseVisualStyleBackColor = true;
            this.clearMessageButton.Click += new System.EventHandler(this.clearMessageButton_Click);
            // 
            // setMessageButton
            // 
            resources.ApplyResources(this.setMessageButton, "setMessageButton");
            this.setMessageButton.Name = "setMessageButton";
            this.setMessageButton.UseVisualStyleBackColor = true;
            this.setMessageButton.Click += new System.EventHandler(this.setMessageButton_Click);
            // 
            // selectNoneButton
            // 
            resources.ApplyResources(this.selectNoneButton, "selectNoneButton");
            this.selectNoneButton.Name = "selectNoneButton";
            this.selectNoneButton.UseVisualStyleBackColor = true;
            this.selectNoneButton.Click += new System.EventHandler(this.selectNoneButton_Click);
            // 
            // mappingMethodGroupBox
            // 
            this.mappingMethodGroupBox.Controls.Add(this.templateColumnComboBox);
            this.mappingMethodGroupBox.Controls.Add(this.templateColumnRadioButton);
            this.mappingMethodGroupBox.Controls.Add(this.manuallySetupRadioButton);
            resources.ApplyResources(this.mappingMethodGroupBox, "mappingMethodGroupBox");
            this.mappingMethodGroupBox.Name = "mappingMethodGroupBox";
            this.mappingMethodGroupBox.TabStop = false;
            // 
            // templateColumnComboBox
            // 
            this.templateColumnComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.templateColumnComboBox, "templateColumnComboBox");
            this.templateColumnComboBox.Name = "templateColumnComboBox";
            // 
            // templateColumnRadioButton
            // 
            resources.ApplyResources(this.templateColumnRadioButton, "templateColumnRadioButton");
            this.templateColumnRadioButton.Name = "templateColumnRadioButton";
            this.templateColumnRadioButton.UseVisualStyleBackColor = true;
            this.templateColumnRadioButton.CheckedChanged += new System.EventHandler(this.templateColumnRadioButton_CheckedChanged);
            // 
            // manuallySetupRadioButton
            // 
            this.manuallySetupRadioButton.Checked = true;
            resources.ApplyResources(this.manuallySetupRadioButton, "manuallySetupRadioButton");
            this.manuallySetupRadioButton.Name = "manuallySetupRadioButton";
            this.manuallySetupRadioButton.TabStop = true;
            this.manuallySetupRadioButton.UseVisualStyleBackColor = true;
            this.manuallySetupRadioButton.CheckedChanged += new System.EventHandler(this.manuallySetupRadioButton_CheckedChanged);
            // 
            // selectAllButton
            // 
            resources.ApplyResources(this.selectAllButton, "selectAllButton");
            this.selectAllButton.Name = "selectAllButton";
            this.selectAllButton.UseVisualStyleBackColor = true;
            this.selectAllButton.Click += new System.EventHandler(this.selectAllButton_Click);
            // 
            // defaultMessageTableLayoutPanel
            // 
            resources.ApplyResources(this.defaultMessageTableLayoutPanel, "defaultMessageTableLayoutPanel");
            this.defaultMessageTableLayoutPanel.Controls.Add(this.cancelButton, 6, 0);
            this.defaultMessageTableLayoutPanel.Controls.Add(this.okButton, 5, 0);
            this.defaultMessageTableLayoutPanel.Controls.Add(this.defaultMessageLabel, 0, 0);
            this.defaultMessageTableLayoutPanel.Controls.Add(this.defaultMessageTextBox, 1, 0);
            this.defaultMessageTableLayoutPanel.Controls.Add(this.browseDefaultMessageButton, 2, 0);
            this.defaultMessageTableLayoutPanel.Controls.Add(this.clearDefaultMessageButton, 3, 0);
            this.defaultMessageTableLayoutPanel.Name = "defaultMessageTableLayoutPanel";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // defaultMessageLabel
            // 
            resources.ApplyResources(this.defaultMessageLabel, "defaultMessageLabel");
            this.defaultMessageLabel.Name = "defaultMessageLabel";
            // 
            // defaultMessageTextBox
            // 
            resources.ApplyResources(this.defaultMessageTextBox, "defaultMessageTextBox");
            this.defaultMessageTextBox.Name = "defaultMessageTextBox";
            this.defaultMessageTextBox.ReadOnly = true;
            // 
            // browseDefaultMessageButton
            // 
            resources.ApplyResources(this.browseDefaultMessageButton, "browseDefaultMessageButton");
            this.browseDefaultMessageButton.Name = "browseDefaultMessageButton";
            this.browseDefaultMessageButton.UseVisualStyleBackColor = true;
            this.browseDefaultMessageButton.Click += new System.EventHandler(this.browseDefaultMessageButton_Click);
            // 
            // clearDefaultMessageButton
            // 
            resources.ApplyResources(this.clearDefaultMessageButton, "clearDefaultMessageButton");
            this.clearDefaultMessageButton.Name = "clearDefaultMessageButton";
            this.clearDefaultMessageButton.UseVisualStyleBackColor = true;
            this.clearDefaultMessageButton.Click += new System.EventHandler(this.clearDefaultMessageButton_Click);
            // 
            // dataGridViewContextMenuStrip
            // 
            this.dataGridViewContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setMessageToolStripMenuItem,
            this.separatorToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.cutToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.clearToolStripMenuItem,
            this.separator1StripMenuItem,
            this.selectAllToolStripMenuItem,
            this.selectNoneToolStripMenuItem});
            this.dataGridViewContextMenuStrip.Name = "dataGridViewContextMenuStrip";
            resources.ApplyResources(this.dataGridViewContextMenuStrip, "dataGridViewContextMenuStrip");
            this.dataGridViewContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.dataGridViewContextMenuStrip_Opening);
            // 
            // setMessageToolStripMenuItem
            // 
            this.setMessageToolStripMenuItem.Name = "setMessageToolStripMenuItem";
            resources.ApplyResources(this.setMessageToolStripMenuItem, "setMessageToolStripMenuItem");
            this.setMessageToolStripMenuItem.Click += new System.EventHandler(this.setMessageToolStripMenuItem_Click);
            // 
            // separatorToolStripMenuItem
            // 
            this.separatorToolStripMenuItem.Name = "separatorToolStripMenuItem";
            resources.ApplyResources(this.separatorToolStripMenuItem, "separatorToolStripMenuItem");
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            resources.ApplyResources(this.cutToolStripMenuItem, "cutToolStripMenuItem");
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            resources.ApplyResources(this.clearToolStripMenuItem, "clearToolStripMenuItem");
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.clearToolStripMenuItem_Click);
            // 
            // separator1StripMenuItem
            // 
            this.separator1StripMenuItem.Name = "separator1StripMenuItem";
            resources.ApplyResources(this.separator1StripMenuItem, "separator1StripMenuItem");
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            resources.ApplyResources(this.selectAllToolStripMenuItem, "selectAllToolStripMenuItem");
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // selectNoneToolStripMenuItem
            // 
            this.selectNoneToolStripMenuItem.Name = "selectNoneToolStripMenuItem";
            resources.ApplyResources(this.selectNoneToolStripMenuItem, "selectNoneToolStripMenuItem");
            this.selectNoneToolStripMenuItem.Click += new System.EventHandler(this.selectNoneToolStripMenuItem_Click);
            // 
            // DataIdMessageMapperForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataIdMessageMapperForm";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DataIdMessageMapperForm_FormClosing);
            this.Load += new System.EventHandler(this.DataIdMessageMapperForm_Load);
            this.Shown += new System.EventHandler(this.DataIdMessageMapperForm_Shown);
            this.mainTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.mappingMethodGroupBox.ResumeLayout(false);
            this.defaultMessageTableLayoutPanel.ResumeLayout(false);
            this.defaultMessageTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataBindingSource)).EndInit();
            this.dataGridViewContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Container for the binding source and context menu created in InitializeComponent.
		/// Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#region Constructor and Destructors

		/// <summary>
		/// Only builds the controls. Initialize must still supply the data source and folder before
		/// the form is shown.
		/// </summary>
		public DataIdMessageMapperForm()
		{
			InitializeComponent();
		}

		#endregion
		#region Variables and Properties

		private PrintNodeManager _printNodeManager = null;

		/// <summary>
		/// Set by Initialize and used by Shown and GetDataIDMessageData to open a DB helper.
		/// Showing the form without it set makes both of them fail.
		/// </summary>
		private DataSourceModel _dataSource = null;
		/// <summary>
		/// Stored already normalized, and the setting file names are concatenated onto it without a
		/// separator.
		/// </summary>
		private string _serverFolder = string.Empty;

		/// <summary>
		/// Supplied by the caller. The two message column names below are chosen at load time so
		/// that they don't collide with columns already in the table.
		/// </summary>
		private string _dataIdColumn;
		private string _internalMessageNameColumn;
		private string _friendlyMessageNameColumn;
		/// <summary>
		/// True means the grid or the default message differs from what was loaded or saved. It
		/// enables OK and makes FormClosing ask before discarding changes.
		/// </summary>
		private bool _dataChanged = false;

		/// <summary>
		/// Clipboard for copy, cut and paste inside this grid only. It is keyed by the two message
		/// column names and counts as filled once both are set.
		/// </summary>
		private PropertyList _copiedData = new PropertyList() ;

		private string _defaultMessage = string.Empty;
		#endregion
		#region Member functions

		/// <summary>
		/// Must run before Shown. The folder is normalized here, once, and the default message is
		/// stored as given; CheckAndSetDefaultMessage validates it later.
		/// </summary>
		public void Initialize(DataSourceModel dataSource, string serverFolder,
			string dataIdColumn, string defaultMessage)
		{
			_dataSource = dataSource;
			this._serverFolder = FileIOUtility.NormalizeFolderName(serverFolder);

			_dataIdColumn = dataIdColumn;
			_defaultMessage = defaultMessage;
		}

		/// <summary>
		/// Returns the default message after validation on Shown. An invalid or unparsable value
		/// has by then been replaced by an empty string.
		/// </summary>
		public string GetDefaultTemplateMessage()
		{
			return _defaultMessage;
		}
		#endregion
		#region Event handlers

		/// <summary>
		/// The default message controls and the mapping method group are hidden, so the grid is the
		/// only editing surface the user sees.
		/// </summary>
		private void DataIdMessageMapperForm_Load(object sender, EventArgs e)
		{
			_printNodeManager = Host.PrintNodeManagerInstance;

			// these are no longer used - keep them for source file back compatibility
			defaultMessageLabel.Visible = false;
			defaultMessageTextBox.Visible = false;
			browseDefaultMessageButton.Visible = false;
			clearDefaultMessageButton.Visible = false;

			mappingMethodGroupBox.Visible = false;
		}

		/// <summary>
		/// The column list is read first. If the database can't be reached, the error is shown and
		/// the form closes before the grid is filled.
		/// </summary>
		void DataIdMessageMapperForm_Shown(object sender, EventArgs e)
		{
			Cursor = Cursors.WaitCursor;

			try
			{
				using (DataSourceDBHelper helper = _dataSource.GetDBHelper())
				{
					// columns
					XmlSetting columnsInfo = helper.GetTableColumns();
					// An empty preferred column means the None item is selected unless the combo
					// box already had text.
					LoadDataSourceColumns(templateColumnComboBox, columnsInfo, "", true);
				}
			}
			catch (Exception ex)
			{
				GeneralUtility.ShowError(this, ThisUtils.GetResourceString("DBSERVER_ERROR_RETRIEVEDATA", ex.Message), null);
				Close();
				return;
			}

			// data id message mapper
			GetDataIDMessageData();

			// default message
			CheckAndSetDefaultMessage(_defaultMessage);

			dataGridView.Focus();
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// If the user declines the prompt, the close is cancelled, but the sort state below is
		/// still saved.
		/// </summary>
		private void DataIdMessageMapperForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (_dataChanged)
			{
				if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("DATAIDMAPPER_PROMPT_CLOSENOSAVE"), true, null))
				{
					e.Cancel = true;
				}
			}

			if (dataGridView.SortedColumn != null)
			{
				// The sort is stored 1-based so that the sign can carry the direction. For
				// example, column index 2 sorted descending is stored as -3. GetDataIDMessageData
				// reverses this.
				int sortColumn = dataGridView.SortedColumn.Index + 1;
				if (dataGridView.SortOrder == SortOrder.Descending)
				{
					sortColumn = - sortColumn;
				}
				Host.Settings.SetFormListViewSortColumn(Name, dataGridView.Name, sortColumn);
			}
		}

		/// <summary>
		/// Used by both radio buttons. Manual mode enables the row editing buttons, and template
		/// mode enables only the column combo box.
		/// </summary>
		private void manuallySetupRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			bool manuallySetup = manuallySetupRadioButton.Checked;
			setMessageButton.Enabled = manuallySetup;
			clearMessageButton.Enabled = manuallySetup;
			selectAllButton.Enabled = manuallySetup;
			selectNoneButton.Enabled = manuallySetup;

			templateColumnComboBox.Enabled = !manuallySetup;
		}

		private void templateColumnRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			manuallySetupRadioButton_CheckedChanged(sender, e);
		}
		#endregion
		#region Data grid events

		/// <summary>
		/// Left empty so that binding errors in cells don't raise the grid's default error dialog.
		/// </summary>
		private void dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			// do nothing
		}

		private void dataGridView_SelectionChanged(object sender, EventArgs e)
		{
			UpdateControlStatus();
		}

		/// <summary>
		/// A double-click on the header row gives a row index of -1 and is ignored. On a data row
		/// it acts like Set Message for the current selection.
		/// </summary>
		private void dataGridView_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				int rowIndex = dataGridView.HitTest(e.X, e.Y).RowIndex;
				if (rowIndex >= 0)
				{
					setMessageButton_Click(sender, null);
				}
			}
		}

		/// <summary>
		/// Right-clicking a row that is already selected keeps a multi-row selection.
		/// Right-clicking any other row moves the current cell to it, which with full-row select
		/// makes it the only selected row.
		/// </summary>
		private void dataGridView_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				int rowIndex = dataGridView.HitTest(e.X, e.Y).RowIndex;
				if (rowIndex >= 0)
				{
					if (!dataGridView.Rows[rowIndex].Selected)
					{
						dataGridView.CurrentCell = dataGridView.Rows[rowIndex].Cells[0];
					}
					dataGridViewContextMenuStrip.Show(dataGridView, e.X, e.Y);
				}
			}
		}
		#endregion
		#region Buttons and menus

		/// <summary>
		/// Pre-fills the message picker from the current row's internal name, then applies the
		/// chosen name to every selected row. If the user cancels the picker, nothing changes.
		/// </summary>
		private void setMessageButton_Click(object sender, EventArgs e)
		{

			DataRow selectedRow = GetDataRowForGridViewRow(dataGridView.CurrentRow);
			PrintNodeModel oldNode = null;
			string oldMachine = string.Empty;
			string oldServer = string.Empty;
			string oldPrinter = string.Empty;
			if (selectedRow != null)
			{
				// With no current row, the picker opens with no preselected node and empty
				// machine, printer and server values.
				DatabaseServerSetting.ParseDataIdMessageName(selectedRow[_internalMessageNameColumn].ToString(),
					out oldNode, out oldMachine, out oldPrinter, out oldServer);
			}

			string title = ThisUtils.GetResourceString("DATAIDMAPPER_TITLE_SELECTMESSAGE");
			List<string> selectedPrinterNames = null;
			// SelectMessage overwrites oldMachine with the chosen machine, while oldServer keeps
			// the value parsed from the previous name.
			if (!Host.PrintNodePanelInstance.SelectMessage(oldNode, title, false, false, oldPrinter, out oldMachine, out selectedPrinterNames))
			{
				return;
			}
			// Only the first chosen printer is used, even if several names come back.
			oldPrinter = selectedPrinterNames[0];
			string newMessageName;
			// The server part is carried over from the old name. For example, machine M1, printer
			// P1 and an old server S give "M1\P1\S", and without a server the result is "M1\P1".
			if (string.IsNullOrEmpty(oldServer))
			{
				newMessageName = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}", oldMachine, oldPrinter);
			}
			else
			{
				newMessageName = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}\{2}", oldMachine, oldPrinter, oldServer);
			}

			dataGridView.SuspendLayout();
			try
			{
				foreach (DataGridViewRow row in dataGridView.SelectedRows)
				{
					DataRow dataRow = GetDataRowForGridViewRow(row);
					UpdateDataRowWithMessageData(dataRow, newMessageName);
				}
				// Above 1000 rows, only the visible cells are measured, to limit the cost of
				// resizing.
				if (dataGridView.Rows.Count > 1000)
					dataGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
				else
					dataGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
			}
			catch
			{
			}
			finally
			{
				dataGridView.ResumeLayout();
			}

			// The flag is set even when the new name equals the old one.
			SetDataChangedAndUpdateControlStatus(true);
		}

		private void clearMessageButton_Click(object sender, EventArgs e)
		{
			ClearSelectionData();
		}

		private void selectAllButton_Click(object sender, EventArgs e)
		{
			selectAllToolStripMenuItem_Click(sender, e);
		}

		private void selectNoneButton_Click(object sender, EventArgs e)
		{
			selectNoneToolStripMenuItem_Click(sender, e);
		}

		/// <summary>
		/// Same flow as Set Message but for the hidden default message: parse the current value,
		/// pick, rebuild the name, then validate and store it.
		/// </summary>
		private void browseDefaultMessageButton_Click(object sender, EventArgs e)
		{
			PrintNodeModel oldNode = null;
			string oldMachine = string.Empty;
			string oldServer = string.Empty;
			string oldPrinter = string.Empty;

			if (!string.IsNullOrEmpty(_defaultMessage))
			{
				DatabaseServerSetting.ParseDataIdMessageName(_defaultMessage,
					out oldNode, out oldMachine, out oldPrinter, out oldServer);
			}

			string title = ThisUtils.GetResourceString("DATAIDMAPPER_TITLE_SELECTDEFAULTMESSAGE");
			List<string> selectedPrinterNames = null;
			if (!Host.PrintNodePanelInstance.SelectMessage(oldNode, title, false, false, oldPrinter, out oldMachine, out selectedPrinterNames))
			{
				return;
			}
			oldPrinter = selectedPrinterNames[0];

			string newMessageName;
			if (string.IsNullOrEmpty(oldServer))
			{
				newMessageName = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}", oldMachine, oldPrinter);
			}
			else
			{
				newMessageName = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}\{2}", oldMachine, oldPrinter, oldServer);
			}

			CheckAndSetDefaultMessage(newMessageName);
		}

		private void clearDefaultMessageButton_Click(object sender, EventArgs e)
		{
			CheckAndSetDefaultMessage(string.Empty);
		}

		/// <summary>
		/// DialogResult is reset first so the dialog stays open when validation or saving fails.
		/// `_dataChanged` is cleared before Close so FormClosing doesn't ask about unsaved changes.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.None;

			if (GetUIData(true))
			{
				_dataChanged = false;
				DialogResult = DialogResult.OK;
				Close();
			}
		}
		/// <summary>
		/// Handled on key up. Ctrl shortcuts fire only when Control is the sole modifier, and
		/// Delete fires only with no modifier.
		/// </summary>
		private void dataGridView_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
			{
				copyToolStripMenuItem_Click(sender, null);
			}
			else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.X)
			{
				cutToolStripMenuItem_Click(sender, null);
			}
			else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
			{
				pasteToolStripMenuItem_Click(sender, null);
			}
			else if (e.Modifiers == Keys.None && e.KeyCode == Keys.Delete)
			{
				clearToolStripMenuItem_Click(sender, null);
			}
			else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
			{
				selectAllToolStripMenuItem_Click(sender, null);
			}
		}

		/// <summary>
		/// Copy and cut need exactly one row because they read only the current row. Paste and
		/// clear apply to every selected row.
		/// </summary>
		private void dataGridViewContextMenuStrip_Opening(object sender, CancelEventArgs e)
		{
			// determine whether the item should be disabled or not
			bool exactlyOneRowSelected = (dataGridView.SelectedRows.Count == 1);
			bool anyRowSelected = (dataGridView.SelectedRows.Count > 0);
			bool copiedDataExist = ExistsCopiedData();

			copyToolStripMenuItem.Enabled = exactlyOneRowSelected;
			cutToolStripMenuItem.Enabled = exactlyOneRowSelected;
			pasteToolStripMenuItem.Enabled = copiedDataExist && anyRowSelected;
			clearToolStripMenuItem.Enabled = anyRowSelected;
			selectNoneToolStripMenuItem.Enabled = anyRowSelected;
			// Select All is disabled once every row is already selected.
			selectAllToolStripMenuItem.Enabled = (dataGridView.Rows.Count != dataGridView.SelectedRows.Count);
		}

		private void setMessageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			setMessageButton_Click(sender, e);
		}

		private void copyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CopyCurrentRowData();
		}

		/// <summary>
		/// Copies the current row's names, then clears them on every selected row. With more than
		/// one row selected, the other rows are cleared as well.
		/// </summary>
		private void cutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CopyCurrentRowData();
			ClearSelectionData();
		}

		/// <summary>
		/// Pastes both the internal and the friendly name as copied, without recomputing the
		/// friendly name.
		/// </summary>
		private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (ExistsCopiedData())
			{
				SetSelectionData(_copiedData.GetProperty(_internalMessageNameColumn),
					_copiedData.GetProperty(_friendlyMessageNameColumn));
			}
		}

		private void clearToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ClearSelectionData();
		}

		private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			dataGridView.SelectAll();
		}

		private void selectNoneToolStripMenuItem_Click(object sender, EventArgs e)
		{
			dataGridView.ClearSelection();
		}

		#endregion

		#region Class helpers

		/// <summary>
		/// Rebuilds the list while keeping whatever column was already shown, falling back to
		/// selectedColumn. Only sections whose oriontype is I, N or S are listed. For example, a
		/// previously chosen column that has become a date type is dropped, and None is selected
		/// instead.
		/// </summary>
		private void LoadDataSourceColumns(ComboBox comboBox, XmlSetting columnsInfo, string selectedColumn, bool addNoneItem)
		{
			// combo box might be loaded before, make sure existing value is preserved
			string currentColumn = comboBox.Text.Trim();
			if (string.IsNullOrEmpty(currentColumn)) currentColumn = selectedColumn;

			comboBox.Items.Clear();

			//append None
			if (addNoneItem)
			{
				comboBox.Items.Add(ThisUtils.GetResourceString("SELECTDATAID_ITEM_NONE"));
			}

			if (columnsInfo != null)
			{
				foreach (PropertyList item in columnsInfo.Sections)
				{
					if (!String.IsNullOrEmpty(item.Id))
					{
						String columnType = item.GetProperty("oriontype", string.Empty);
						if (columnType == "I" || columnType == "N" || columnType == "S")
						{
							comboBox.Items.Add(item.Id);
						}
					}
				}

				// If the wanted name is not among the items, nothing is selected and the None
				// fallback below applies.
				comboBox.SelectedItem = currentColumn;
			}

			if (addNoneItem && comboBox.SelectedIndex < 0)
			{
				comboBox.SelectedIndex = 0;
			}

		}

		/// <summary>
		/// Select All is disabled when all rows are selected, and OK depends only on whether there
		/// are unsaved changes.
		/// </summary>
		private void UpdateControlStatus()
		{
			bool hasSelection = (dataGridView.SelectedRows.Count > 0);
			setMessageButton.Enabled = hasSelection;
			clearMessageButton.Enabled = hasSelection;
			selectAllButton.Enabled = (dataGridView.Rows.Count != dataGridView.SelectedRows.Count);
			selectNoneButton.Enabled = hasSelection;
			okButton.Enabled = _dataChanged;
		}

		/// <summary>
		/// Checks for data IDs left without a message, then saves. Any exception from the save is
		/// caught here and returns false. When prompt is true and the exception has a message, it
		/// is shown first.
		/// </summary>
		private bool GetUIData(bool prompt)
		{
			Control control = null;
			try
			{
				bool unDoneDataIdExists = false;
				// Stops at the first row that has a data ID but no internal message name. It
				// scrolls to and selects only that row before asking whether to save anyway.
				foreach (DataGridViewRow row in dataGridView.Rows)
				{
					DataRow dataRow = GetDataRowForGridViewRow(row);
					if (dataRow != null
						&& !string.IsNullOrEmpty(dataRow[_dataIdColumn].ToString())
						&& string.IsNullOrEmpty(dataRow[_internalMessageNameColumn].ToString()))
					{
						dataGridView.ClearSelection();
						dataGridView.FirstDisplayedScrollingRowIndex = row.Index;
						row.Selected = true;
						unDoneDataIdExists = true;
						break;
					}
				}
				if (unDoneDataIdExists)
				{
					if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("DATAIDMAPPER_PROMPT_DATAIDNOTDONE"), false, null))
					{
						return false;
					}
				}

				// save in setting
				SaveDataIdMessageMappingData(_serverFolder);

				// Reaching this point means the save finished without throwing, since
				// SaveDataIdMessageMappingData either returns true or throws.
				return true;
			}
			catch (Exception ex)
			{
                if (prompt && !string.IsNullOrEmpty(ex.Message))
				{
					GeneralUtility.ShowError(this, ex.Message, null);
				}
				if (control != null && control.CanFocus)
				{
					control.Focus();
				}
				return false;
			}
		}

		/// <summary>
		/// Loads the whole table, adds the message columns, fills them from the setting files,
		/// binds and lays out the grid, and restores the saved sort. An unexpected error shows a
		/// message and closes the form.
		/// </summary>
		private void GetDataIDMessageData()
		{
			DataTable dataTable = null;
			try
			{
				dataGridView.DataSource = null;

				// add data id column
				dataTable = null;
				try
				{
					using (DataSourceDBHelper helper = _dataSource.GetDBHelper())
					{
						dataTable = helper.GetDataSourceDataTable(null, 0);
						dataBindingSource.DataSource = dataTable;

                        // A table without the data ID column gets an empty one, so every lookup by
                        // data ID below finds an empty string instead of throwing.
                        if (!dataTable.Columns.Contains(_dataIdColumn))
						{
							dataTable.Columns.Add(_dataIdColumn, typeof(string));
						}
					}
				}
				catch (Exception ex)
				{
					GeneralUtility.ShowError(this, ThisUtils.GetResourceString("DBSERVER_ERROR_RETRIEVEDATA", ex.Message), null);
					return;
				}

				// add data id override column
				_friendlyMessageNameColumn = @"Message";
				// A trailing underscore is appended until the name is free. For example, if the
				// table already has "Message" and "Message_", the friendly column becomes
				// "Message__".
				while (dataTable.Columns.Contains(_friendlyMessageNameColumn))
				{
					_friendlyMessageNameColumn += @"_";
				}
				_internalMessageNameColumn = @"MessageInternal";
				while (dataTable.Columns.Contains(_internalMessageNameColumn))
				{
					_internalMessageNameColumn += @"_";
				}

				dataTable.Columns.Add(_friendlyMessageNameColumn, typeof(string));
				dataTable.Columns.Add(_internalMessageNameColumn, typeof(string));

				// data id override data
				PropertyList dataIdMessageMapper = null;
				PropertyList obsoleteDataIdMessageMapper = null;
				LoadDataIdMessageMappingData(_serverFolder,
					true, ref dataIdMessageMapper, ref obsoleteDataIdMessageMapper);

				// fill in data
				foreach (DataRow row in dataTable.Rows)
				{
					// A row whose ID has no entry in the main file marks the data as changed, so
					// OK is enabled and a save records the current grid. This includes rows with
					// an empty ID.
					string dataId = row[_dataIdColumn].ToString();
					if (!dataIdMessageMapper.Exists(dataId))
					{
						_dataChanged = true;
					}
					string messageName = dataIdMessageMapper.GetProperty(dataId, string.Empty);
					if (string.IsNullOrEmpty(messageName))
					{
						// A value found only in the obsolete file is put into the row and also
						// sets the changed flag, so OK is enabled for this load.
						messageName = obsoleteDataIdMessageMapper.GetProperty(dataId, string.Empty);
						if (!string.IsNullOrEmpty(messageName))
						{
							UpdateDataRowWithMessageData(row, messageName);
							_dataChanged = true;
						}
					}
					else
					{
						UpdateDataRowWithMessageData(row, messageName);
					}
				}

				// try bind data
				// Update the grid view
				try
				{
					// reset existing data grid view data binding
					dataGridView.DataSource = null;

					// Auto sizing is switched off while binding so that columns are not measured
					// during generation. Columns are resized once at the end instead.
					dataGridView.SuspendLayout();

					dataBindingSource.DataSource = dataTable;

					dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
					dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
					dataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
					// Gray is the default for all source columns. Only the data ID column and the
					// two message columns are reset to normal text below.
					dataGridView.DefaultCellStyle.ForeColor = SystemColors.GrayText;

					dataGridView.AutoGenerateColumns = true;
					dataGridView.DataSource = dataBindingSource;

					// force the following two columns to be the first two column
					dataGridView.Columns[_dataIdColumn].DisplayIndex = 0;
					dataGridView.Columns[_dataIdColumn].Frozen = true;
					dataGridView.Columns[_dataIdColumn].DefaultCellStyle.ForeColor = SystemColors.ControlText;
					dataGridView.Columns[_friendlyMessageNameColumn].DisplayIndex = 1;
					dataGridView.Columns[_friendlyMessageNameColumn].Frozen = true;
					dataGridView.Columns[_friendlyMessageNameColumn].DefaultCellStyle.ForeColor = SystemColors.ControlText;
					dataGridView.Columns[_friendlyMessageNameColumn].HeaderText = ThisUtils.GetResourceString("DATAIDLIST_COLUMN_TEMPLATEMESSAGE");
					dataGridView.Columns[_internalMessageNameColumn].DisplayIndex = 2;
					dataGridView.Columns[_internalMessageNameColumn].Frozen = true;
					dataGridView.Columns[_internalMessageNameColumn].DefaultCellStyle.ForeColor = SystemColors.ControlText;
					// The internal name stays bound and frozen but hidden, and it is the value
					// that gets saved.
					dataGridView.Columns[_internalMessageNameColumn].Visible = false;
				}
				catch (Exception ex)
				{
					GeneralUtility.ShowError(this, ThisUtils.GetResourceString("DATAIDMAPPER_ERROR_GETDATA", ex.Message), null);
				}
				finally
				{
					dataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.EnableResizing;
					dataGridView.ResumeLayout();
					dataGridView.Visible = true;
				}

				// Decodes the value stored by FormClosing. A stored 0 gives index -1, and an index
				// beyond the current column count skips sorting.
				int sortColumn = Host.Settings.GetFormListViewSortColumn(Name, dataGridView.Name);
				int sortColumnIndex = Math.Abs(sortColumn) - 1;

				if (sortColumnIndex >= 0 && sortColumnIndex < dataGridView.Columns.Count)
				{
					dataGridView.Sort(dataGridView.Columns[sortColumnIndex], (sortColumn > 0) ? ListSortDirection.Ascending : ListSortDirection.Descending);
				}

				if (dataGridView.Rows.Count > 1000)
					dataGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
				else
					dataGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);

				UpdateControlStatus();
			}
			catch (Exception ex)
			{
				GeneralUtility.ShowError(this, ThisUtils.GetResourceString("DATAIDMAPPER_ERROR_GETDATA", ex.Message), null);

				Close();
			}
		}

		/// <summary>
		/// Parses the candidate and stores it only if it is non-empty and yields both a print node
		/// and a printer name. Otherwise the stored value becomes empty. The changed flag is raised
		/// only when the stored value actually differs.
		/// </summary>
		private void CheckAndSetDefaultMessage(string defaultMessage)
		{
			PrintNodeModel printNode;
			string machineName, serverName, printerName;
			DatabaseServerSetting.ParseDataIdMessageName(defaultMessage,
				out printNode, out machineName, out printerName, out serverName);

			// update ui
			string tmpDefaultMessage = string.Empty;

			string friendlyDefaultMessage = string.Empty;
			if (string.IsNullOrEmpty(defaultMessage))
			{
				// message not set
				friendlyDefaultMessage = ThisUtils.GetResourceString("DATAIDMAPPER_ITEM_NOTSET");
			}
			else if (printNode == null || string.IsNullOrEmpty(printerName))
			{
				// message invalid
				friendlyDefaultMessage = ThisUtils.GetResourceString("DATAIDMAPPER_ITEM_INVALIDMSG");
			}
			else
			{
				// A valid name whose friendly form is empty is still stored, but the text box
				// shows the not-set text.
				tmpDefaultMessage = defaultMessage;
				friendlyDefaultMessage = DatabaseServerSetting.GetFriendlyDataIdMessageName(tmpDefaultMessage);
				if (string.IsNullOrEmpty(friendlyDefaultMessage))
				{
					friendlyDefaultMessage = ThisUtils.GetResourceString("DATAIDMAPPER_ITEM_NOTSET");
				}
			}

			defaultMessageTextBox.Text = friendlyDefaultMessage;

			// update grid
			if (_defaultMessage != tmpDefaultMessage)
			{
				_defaultMessage = tmpDefaultMessage;
				SetDataChangedAndUpdateControlStatus(true);
			}
		}

		/// <summary>
		/// Fills whichever of the two lists the files provide. The same XmlSetting object is loaded
		/// again for the obsolete file, so its "General" section replaces the first one inside that
		/// object.
		/// </summary>
		private void LoadDataIdMessageMappingData(string serverFolder, bool promptError,
			ref PropertyList dataIdMessageMapper, ref PropertyList obsoleteDataIdMessageMapper)
		{
			try
			{
				XmlSetting setting = new XmlSetting();

				// get message file
				string messageFilename = FileIOUtility.NormalizeFolderName(serverFolder) + DataIdMessageMapperForm.SETTINGFILE_DATAIDMESSAGE;
				if (File.Exists(messageFilename))
				{
					// The main list is taken from the "General" section, which is the section name
					// the save writes.
					setting.Load(messageFilename, true);

					PropertyList generalOptions = setting.GetItem("Options");

					dataIdMessageMapper = setting.GetItem("General");
				}

				// get obsolete message file
				string messageFilenameObsolete = FileIOUtility.NormalizeFolderName(serverFolder) + DataIdMessageMapperForm.SETTINGFILE_DATAIDMESSAGE_OBSOLETE;
				if (File.Exists(messageFilenameObsolete))
				{
					//remove the obsolete file if its size is bigger than 2MB
					FileInfo messageFilenameObsoleteInfo = new FileInfo(messageFilenameObsolete);

					// An oversized obsolete file is deleted and not read, so the obsolete list
					// ends up empty and those old mappings are lost.
					if (messageFilenameObsoleteInfo.Length > (2 * 1024 * 1024)) //Greater than 2MB
					{
						FileIOUtility.TryDeleteFile(messageFilenameObsolete);
					}
					else
					{
						setting.Load(messageFilenameObsolete, true);
						obsoleteDataIdMessageMapper = setting.GetItem("General");
					}


				}

			}
			catch (Exception)
			{
				// The error is passed on only when promptError is false, which is the case on the
				// load done while saving, so the save stops before writing.
				if (!promptError) throw;
			}

			// After this call both lists are never null, even when the files are missing or
			// the initial load threw.
			if (dataIdMessageMapper == null) dataIdMessageMapper = new PropertyList();
			if (obsoleteDataIdMessageMapper == null) obsoleteDataIdMessageMapper = new PropertyList();
		}

		/// <summary>
		/// Merges the grid with the files on disk. Every mapping read from disk goes into the
		/// obsolete list, and each non-empty data ID in the grid is then removed from the obsolete
		/// list and, if it has a message, placed in the current list. For example, disk A→x and B→y
		/// with grid A→z and C empty give current {A:z} and obsolete {B:y}.
		/// </summary>
		private bool SaveDataIdMessageMappingData(string serverFolder)
		{
			// save temp files (will be moved to real files with atomic file operations)
			string messageFilename = FileIOUtility.NormalizeFolderName(serverFolder) + DataIdMessageMapperForm.SETTINGFILE_DATAIDMESSAGE;
			string messageFilenameObsolete = FileIOUtility.NormalizeFolderName(serverFolder) + DataIdMessageMapperForm.SETTINGFILE_DATAIDMESSAGE_OBSOLETE;
			string messageFilenameTemp = FileIOUtility.NormalizeFolderName(serverFolder) + "DataIdMessage.Setting.0";
			string messageFilenameTempObsolete = FileIOUtility.NormalizeFolderName(serverFolder) + "DataIdMessageObsolete.Setting.0";

			try
			{
				// get current data
				PropertyList dataIdMessageMapper = null;
				PropertyList obsoleteDataIdMessageMapper = null;
				// Passing false makes a read error propagate, so the save stops instead of
				// overwriting the files with a partial merge.
				LoadDataIdMessageMappingData(serverFolder, false, ref dataIdMessageMapper, ref obsoleteDataIdMessageMapper);

				// merge new data
				// store everything read from file to obsolete mapper
				if (obsoleteDataIdMessageMapper.Properties.Count == 0)
				{
					// When the obsolete list is empty, the main list object itself is reused as
					// the merged list.
					obsoleteDataIdMessageMapper = dataIdMessageMapper;
				}
				else
				{
					foreach (KeyValuePair<string, string> pair in dataIdMessageMapper.Properties)
					{
						// For a key found in both files, the main file's value wins.
						obsoleteDataIdMessageMapper.SetProperty(pair.Key, pair.Value);
					}
				}

				// seperate current mapping and obsolete mapping
				dataIdMessageMapper = new PropertyList();
				foreach (DataGridViewRow row in dataGridView.Rows)
				{
					DataRow gridRow = GetDataRowForGridViewRow(row);
					if (gridRow != null)
					{
						string dataId = gridRow[_dataIdColumn].ToString();
						string messageName = gridRow[_internalMessageNameColumn].ToString();
						if (!string.IsNullOrEmpty(dataId))
						{
							// The removal happens even when the row has no message, so clearing a
							// row drops its ID from both files.
							obsoleteDataIdMessageMapper.RemoveProperty(dataId);
							if (!string.IsNullOrEmpty(messageName))
							{
								dataIdMessageMapper.SetProperty(dataId, messageName);
							}
						}
					}
				}

				// create xml for data
				XmlSetting setting = new XmlSetting();

				// save current mapping
				setting.Reset();
				// The section must be named "General" because LoadDataIdMessageMappingData reads
				// only that section.
				setting.Id = "Mapper";
				dataIdMessageMapper.Id = "General";
				setting.AddItem(dataIdMessageMapper);
				setting.Save(messageFilenameTemp);

				// save obsolete mapping
				setting.Reset();
				setting.Id = "Mapper";
				obsoleteDataIdMessageMapper.Id = "General";
				setting.AddItem(obsoleteDataIdMessageMapper);
				setting.Save(messageFilenameTempObsolete);

				// save backup files
				try
				{
					// Each existing file is renamed to a backup before the copy. A failure here is
					// ignored and does not stop the save.
					if (File.Exists(messageFilename))
					{
						FileIOUtility.RenameToBakFile(messageFilename);
					}
					if (File.Exists(messageFilenameObsolete))
					{
						FileIOUtility.RenameToBakFile(messageFilenameObsolete);
					}
				}
				catch
				{
					// ignore, as the backup files are only for extra caution
				}

				// move new setting file to destination
				FileIOUtility.TrySafeCopyFile(messageFilenameTemp, messageFilename);
				// If copying either file throws, the exception reaches GetUIData, and the temp
				// files are still deleted by the finally below.
				FileIOUtility.TrySafeCopyFile(messageFilenameTempObsolete, messageFilenameObsolete);

				return true;
			}
			finally
			{
				// Runs on success and on failure, so no ".0" temp file is left in the folder.
				FileIOUtility.TryDeleteFile(messageFilenameTemp);
				FileIOUtility.TryDeleteFile(messageFilenameTempObsolete);
			}
		}

		/// <summary>
		/// An empty name returns without touching the row, so it can't clear a row. Clearing goes
		/// through SetSelectionData instead. A null friendly name is shown as the invalid-message
		/// text, while the internal name is still stored.
		/// </summary>
		private void UpdateDataRowWithMessageData(DataRow row, string internalMessageName)
		{
			if (string.IsNullOrEmpty(internalMessageName))
				return;

			string friendlyMessageName = DatabaseServerSetting.GetFriendlyDataIdMessageName(internalMessageName);
			if (friendlyMessageName == null)
				friendlyMessageName = ThisUtils.GetResourceString("DATAIDMAPPER_ITEM_INVALIDMSG");

			// update
			row[_friendlyMessageNameColumn] = friendlyMessageName;
			row[_internalMessageNameColumn] = internalMessageName;
		}

		/// <summary>
		/// Returns null for rows that are not bound to a DataRowView.
		/// </summary>
		private DataRow GetDataRowForGridViewRow(DataGridViewRow gridRow)
		{
			if (gridRow != null && gridRow.DataBoundItem != null)
			{
				DataRowView dataRowView = gridRow.DataBoundItem as DataRowView;
				if (dataRowView != null)
					return dataRowView.Row;
			}

			return null;
		}

		/// <summary>
		/// Replaces the clipboard contents only when there is a current bound row. Otherwise the
		/// previous copy is kept.
		/// </summary>
		private void CopyCurrentRowData()
		{
			DataRow dataRow = GetDataRowForGridViewRow(dataGridView.CurrentRow);
			if (dataRow != null)
			{
				_copiedData.Reset();
				_copiedData.SetProperty(_internalMessageNameColumn, dataRow[_internalMessageNameColumn].ToString());
				_copiedData.SetProperty(_friendlyMessageNameColumn, dataRow[_friendlyMessageNameColumn].ToString());
			}
		}

		private void ClearSelectionData()
		{
			SetSelectionData(string.Empty, string.Empty);
		}

		/// <summary>
		/// True once both column keys have been set by a copy. Reset empties the list until the
		/// next copy.
		/// </summary>
		private bool ExistsCopiedData()
		{
            return (_copiedData.Properties.Count >= 2);
		}

		/// <summary>
		/// Writes both names to each selected row and raises the changed flag only for rows whose
		/// values actually differ. Any exception inside the loop is swallowed, leaving the rows
		/// before it already updated.
		/// </summary>
		private void SetSelectionData(string internalMessageName, string friendlyMessageName)
		{
			dataGridView.SuspendLayout();
			try
			{
				foreach (DataGridViewRow row in dataGridView.SelectedRows)
				{
					DataRow dataRow = GetDataRowForGridViewRow(row);
					if (dataRow[_internalMessageNameColumn].ToString() != internalMessageName
						|| dataRow[_friendlyMessageNameColumn].ToString() != friendlyMessageName)
					{
						dataRow[_internalMessageNameColumn] = internalMessageName;
						dataRow[_friendlyMessageNameColumn] = friendlyMessageName;
						SetDataChangedAndUpdateControlStatus(true);
					}
				}
			}
			catch
			{
			}
			finally
			{
				dataGridView.ResumeLayout();
			}
		}

		/// <summary>
		/// The status update runs only when the flag actually flips, so repeated calls with true
		/// cost nothing.
		/// </summary>
		private void SetDataChangedAndUpdateControlStatus(bool changed)
		{
			if (_dataChanged != changed)
			{
				_dataChanged = changed;
				UpdateControlStatus();
			}
		}
		#endregion

	}
}

/*
 * Shows one printer's configuration in a tabbed Windows Forms view: system information with update
 * status, a supported-features grid, an ink-system settings grid, and hosted child panels for
 * network and print configuration. PlugIn must run first. It takes the PrinterModel from its
 * arguments, subscribes to printer, connection and host events, and creates the shared
 * configuration buffer. Load then calls PopulateControlsWithConfigData, which fills every grid and
 * label and recreates the child panels. The version check stores four update flags in fields, and
 * UpdateApplyUpdateButtonStatus, GetAvailableUpdates and the Apply Update click read them.
 * FormClosed removes the subscriptions and unplugs the child panels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
	/// <summary>
	/// Implements IPluginPanelChild so a host can plug it into a control collection, and
	/// IDocumentView, whose events are accepted but never raised here.
	/// </summary>
	public class PrinterConfigurationEditorForm : Form, IPluginPanelChild, IDocumentView
	{
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TabControl printerTabControl;
		private System.Windows.Forms.TabPage tabGeneral;
		private System.Windows.Forms.GroupBox groupBox_SupportedFeatures;
		private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid_SupportedFeatures;
		private System.Windows.Forms.GroupBox groupBox_SystemInformation;
		private System.Windows.Forms.PictureBox pictureBox_PrinterImage;
		private System.Windows.Forms.TabPage tabNetwork;
		private System.Windows.Forms.TabPage tabFont;
		private System.Windows.Forms.TabPage tabPrintConfiguration;
		private System.Windows.Forms.Label label_PrinterTypeValue;
		private System.Windows.Forms.Label label_PrinterTypeLabel;
		private System.Windows.Forms.Label label_FirmwareVersionValue;
		private System.Windows.Forms.Label label_FirmwareVersionLabel;
		private System.Windows.Forms.Label label_SoftwareVersionValue;
		private System.Windows.Forms.Label label_SoftwareVersionLabel;
		private System.Windows.Forms.Label label_SerialNumberValue;
		private System.Windows.Forms.Label label_SerialNumberLabel;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Button button_ApplyUpdate;
		private System.Windows.Forms.Label label_FirmwareStatusLabel;
		private System.Windows.Forms.Label label_SoftwareStatusLabel;
		private GroupBox inkSystemGroupBox;
		private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid_InkSystem;
		private Label label_PrintheadSoftwareStatusLabel;
		private Label label_PrintheadSoftwareVersionLabel;
		private TextBox textBox_PrintheadSoftwareVersion;
		private System.Windows.Forms.Label label_InkSystemConfigStatusLabel;
		private System.Windows.Forms.Label label_InkSystemConfigVersionLabel;
		private System.Windows.Forms.Label label_InkSystemConfigVersionValue;
		private Button button_OperatorPasscode;
		private Button button_Setup_SYSID;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Cleared on every PopulateControlsWithConfigData run. It is set to a resource message
		/// when the network child panel reports an invalid IP address, subnet mask, default gateway
		/// or port. Nothing in this class reads it.
		/// </summary>
		public string ErrorOnNetworkPage = string.Empty;
		/// <summary>
		/// These four flags start false, so the Apply Update button stays disabled until
		/// PopulatePrinterSoftwareFirmwareVersionInformation has computed them. They are reset and
		/// recomputed on each run.
		/// </summary>
		private bool _firmwareUpdateAvailable = false;
		private bool _softwareUpdateAvailable = false;
		private bool _inkSystemConfigUpdateAvailable = false;
		private bool _printheadSoftwareUpdateAvailable = false;

		/// <summary>
		/// The update versions offered by the downloaded product data. They keep their previous
		/// value when no product data is found, and become empty when the data's local file is
		/// missing. The ink-system value becomes "E" when reading it throws.
		/// </summary>
		private string strFirmwareUpdateVersion = "0.0.0";
		private string strSoftwareUpdateVersion = "0.0.0";
		private string strInkSystemConfigUpdateVersion = "0.0.0";
		private string strPrintheadSoftwareUpdateVersion = "0.0.0";

		/// <summary>
		/// Caps grid height calculations. A grid with more rows than header plus MAX_GRID_ROWS is
		/// sized to show only its first MAX_GRID_ROWS rows, and the rest scroll.
		/// </summary>
		private int MAX_GRID_ROWS = 20;

		/// <summary>
		/// Child panels hosted in the Network and Print Configuration tabs. They are unplugged and
		/// rebuilt on every data reload, and unplugged and nulled on close. The print configuration
		/// panel stays null for printer types without that page, so each use checks for null first.
		/// </summary>
		private IPropertiesPanel _networkConfigurationPanel = null;
		private IPropertiesPanel _customKeyboardPanel = null;
		private IPropertiesPanel _printConfigurationPanel = null;

		/// <summary>
		/// Assigned only in PlugIn. Every populate method dereferences it, so none of them may run
		/// before PlugIn.
		/// </summary>
		private PrinterModel _printer;
		/// <summary>
		/// One buffer shared by the printer model and both child panels. It is created once by
		/// InitializeConfigurationBuffer.
		/// </summary>
		private PrinterConfigurationModel _configuration = null;

		/// <summary>
		/// Parameterless delegate used to re-post a method onto the UI thread through BeginInvoke.
		/// </summary>
		private delegate void InvokeDelegate();

		/// <summary>
		/// Only builds the controls. The printer arrives later through PlugIn, and the Load handler
		/// depends on that order.
		/// </summary>
		public PrinterConfigurationEditorForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterConfigurationEditorForm));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.printerTabControl = new System.Windows.Forms.TabControl();
			this.tabGeneral = new System.Windows.Forms.TabPage();
			this.groupBox_SupportedFeatures = new System.Windows.Forms.GroupBox();
			this.button_Setup_SYSID = new System.Windows.Forms.Button();
			this.button_OperatorPasscode = new System.Windows.Forms.Button();
			this.c1FlexGrid_SupportedFeatures = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.groupBox_SystemInformation = new System.Windows.Forms.GroupBox();
			this.textBox_PrintheadSoftwareVersion = new System.Windows.Forms.TextBox();
			this.label_InkSystemConfigStatusLabel = new System.Windows.Forms.Label();
			this.label_InkSystemConfigVersionLabel = new System.Windows.Forms.Label();
			this.label_PrintheadSoftwareStatusLabel = new System.Windows.Forms.Label();
			this.label_PrintheadSoftwareVersionLabel = new System.Windows.Forms.Label();
			this.button_ApplyUpdate = new System.Windows.Forms.Button();
			this.label_FirmwareStatusLabel = new System.Windows.Forms.Label();
			this.label_SoftwareStatusLabel = new System.Windows.Forms.Label();
			this.label_FirmwareVersionValue = new System.Windows.Forms.Label();
			this.label_FirmwareVersionLabel = new System.Windows.Forms.Label();
			this.label_InkSystemConfigVersionValue = new System.Windows.Forms.Label();
			this.label_SoftwareVersionValue = new System.Windows.Forms.Label();
			this.label_SoftwareVersionLabel = new System.Windows.Forms.Label();
			this.label_SerialNumberValue = new System.Windows.Forms.Label();
			this.label_SerialNumberLabel = new System.Windows.Forms.Label();
			this.label_PrinterTypeValue = new System.Windows.Forms.Label();
			this.label_PrinterTypeLabel = new System.Windows.Forms.Label();
			this.pictureBox_PrinterImage = new System.Windows.Forms.PictureBox();
			this.tabFont = new System.Windows.Forms.TabPage();
			this.inkSystemGroupBox = new System.Windows.Forms.GroupBox();
			this.c1FlexGrid_InkSystem = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.tabNetwork = new System.Windows.Forms.TabPage();
			this.tabPrintConfiguration = new System.Windows.Forms.TabPage();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.tableLayoutPanel1.SuspendLayout();
			this.printerTabControl.SuspendLayout();
			this.tabGeneral.SuspendLayout();
			this.groupBox_SupportedFeatures.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid_SupportedFeatures)).BeginInit();
			this.groupBox_SystemInformation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_PrinterImage)).BeginInit();
			this.tabFont.SuspendLayout();
			this.inkSystemGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid_InkSystem)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.printerTabControl, 0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// printerTabControl
			// 
			resources.ApplyResources(this.printerTabControl, "printerTabControl");
			this.printerTabControl.Controls.Add(this.tabGeneral);
			this.printerTabControl.Controls.Add(this.tabFont);
			this.printerTabControl.Controls.Add(this.tabNetwork);
			this.printerTabControl.Controls.Add(this.tabPrintConfiguration);
			this.printerTabControl.Multiline = true;
			this.printerTabControl.Name = "printerTabControl";
			this.printerTabControl.SelectedIndex = 0;
			// 
			// tabGeneral
			// 
			resources.ApplyResources(this.tabGeneral, "tabGeneral");
			this.tabGeneral.Controls.Add(this.groupBox_SupportedFeatures);
			this.tabGeneral.Controls.Add(this.groupBox_SystemInformation);
			this.tabGeneral.Name = "tabGeneral";
			this.tabGeneral.UseVisualStyleBackColor = true;
			// 
			// groupBox_SupportedFeatures
			// 
			this.groupBox_SupportedFeatures.Controls.Add(this.button_Setup_SYSID);
			this.groupBox_SupportedFeatures.Controls.Add(this.button_OperatorPasscode);
			this.groupBox_SupportedFeatures.Controls.Add(this.c1FlexGrid_SupportedFeatures);
			resources.ApplyResources(this.groupBox_SupportedFeatures, "groupBox_SupportedFeatures");
			this.groupBox_SupportedFeatures.Name = "groupBox_SupportedFeatures";
			this.groupBox_SupportedFeatures.TabStop = false;
			// 
			// button_Setup_SYSID
			// 
			resources.ApplyResources(this.button_Setup_SYSID, "button_Setup_SYSID");
			this.button_Setup_SYSID.Name = "button_Setup_SYSID";
			this.button_Setup_SYSID.UseVisualStyleBackColor = true;
			this.button_Setup_SYSID.Click += new System.EventHandler(this.button_Setup_SYSID_Click);
			// 
			// button_OperatorPasscode
			// 
			resources.ApplyResources(this.button_OperatorPasscode, "button_OperatorPasscode");
			this.button_OperatorPasscode.Name = "button_OperatorPasscode";
			this.button_OperatorPasscode.UseVisualStyleBackColor = true;
			this.button_OperatorPasscode.Click += new System.EventHandler(this.button_OperatorPasscode_Click);
			// 
			// c1FlexGrid_SupportedFeatures
			// 
			this.c1FlexGrid_SupportedFeatures.AllowEditing = false;
			this.c1FlexGrid_SupportedFeatures.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
			resources.ApplyResources(this.c1FlexGrid_SupportedFeatures, "c1FlexGrid_SupportedFeatures");
			this.c1FlexGrid_SupportedFeatures.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
			this.c1FlexGrid_SupportedFeatures.Name = "c1FlexGrid_SupportedFeatures";
			this.c1FlexGrid_SupportedFeatures.Rows.Count = 19;
			this.c1FlexGrid_SupportedFeatures.Rows.DefaultSize = 20;
			this.c1FlexGrid_SupportedFeatures.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.c1FlexGrid_SupportedFeatures.StyleInfo = resources.GetString("c1FlexGrid_SupportedFeatures.StyleInfo");
			this.c1FlexGrid_SupportedFeatures.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.System;
			// 
			// groupBox_SystemInformation
			// 
			resources.ApplyResources(this.groupBox_SystemInformation, "groupBox_SystemInformation");
			this.groupBox_SystemInformation.Controls.Add(this.textBox_PrintheadSoftwareVersion);
			this.groupBox_SystemInformation.Controls.Add(this.label_InkSystemConfigStatusLabel);
			this.groupBox_SystemInformation.Controls.Add(this.label_InkSystemConfigVersionLabel);
			this.groupBox_SystemInformation.Controls.Add(this.label_PrintheadSoftwareStatusLabel);
			this.groupBox_SystemInformation.Controls.Add(this.label_PrintheadSoftwareVersionLabel);
			this.groupBox_SystemInformation.Controls.Add(this.button_ApplyUpdate);
			this.groupBox_SystemInformation.Controls.Add(this.label_FirmwareStatusLabel);
			this.groupBox_SystemInformation.Controls.Add(this.label_SoftwareStatusLabel);
			this.groupBox_SystemInformation.Controls.Add(this.label_FirmwareVersionValue);
			this.groupBox_SystemInformation.Controls.Add(this.label_FirmwareVersionLabel);
			this.groupBox_SystemInformation.Controls.Add(this.label_InkSystemConfigVersionValue);
			this.groupBox_SystemInformation.Controls.Add(this.label_SoftwareVersionValue);
			this.groupBox_SystemInformation.Controls.Add(this.label_SoftwareVersionLabel);
			this.groupBox_SystemInformation.Controls.Add(this.label_SerialNumberValue);
			this.groupBox_SystemInformation.Controls.Add(this.label_SerialNumberLabel);
			this.groupBox_SystemInformation.Controls.Add(this.label_PrinterTypeValue);
			this.groupBox_SystemInformation.Controls.Add(this.label_PrinterTypeLabel);
			this.groupBox_SystemInformation.Controls.Add(this.pictureBox_PrinterImage);
			this.groupBox_SystemInformation.Name = "groupBox_SystemInformation";
			this.groupBox_SystemInformation.TabStop = false;
			// 
			// textBox_PrintheadSoftwareVersion
			// 
			this.textBox_PrintheadSoftwareVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.textBox_PrintheadSoftwareVersion, "textBox_PrintheadSoftwareVersion");
			this.textBox_PrintheadSoftwareVersion.Name = "textBox_PrintheadSoftwareVersion";
			this.textBox_PrintheadSoftwareVersion.ReadOnly = true;
			this.textBox_PrintheadSoftwareVersion.TabStop = false;
			// 
			// label_InkSystemConfigStatusLabel
			// 
			resources.ApplyResources(this.label_InkSystemConfigStatusLabel, "label_InkSystemConfigStatusLabel");
			this.label_InkSystemConfigStatusLabel.Name = "label_InkSystemConfigStatusLabel";
			// 
			// label_InkSystemConfigVersionLabel
			// 
			resources.ApplyResources(this.label_InkSystemConfigVersionLabel, "label_InkSystemConfigVersionLabel");
			this.label_InkSystemConfigVersionLabel.Name = "label_InkSystemConfigVersionLabel";
			// 
			// label_PrintheadSoftwareStatusLabel
			// 
			resources.ApplyResources(this.label_PrintheadSoftwareStatusLabel, "label_PrintheadSoftwareStatusLabel");
			this.label_PrintheadSoftwareStatusLabel.Name = "label_PrintheadSoftwareStatusLabel";
			// 
			// label_PrintheadSoftwareVersionLabel
			// 
			resources.ApplyResources(this.label_PrintheadSoftwareVersionLabel, "label_PrintheadSoftwareVersionLabel");
			this.label_PrintheadSoftwareVersionLabel.Name = "label_PrintheadSoftwareVersionLabel";
			// 
			// button_ApplyUpdate
			// 
			resources.ApplyResources(this.button_ApplyUpdate, "button_ApplyUpdate");
			this.button_ApplyUpdate.Name = "button_ApplyUpdate";
			this.button_ApplyUpdate.UseVisualStyleBackColor = true;
			this.button_ApplyUpdate.Click += new System.EventHandler(this.button_ApplyUpdate_Click);
			// 
			// label_FirmwareStatusLabel
			// 
			resources.ApplyResources(this.label_FirmwareStatusLabel, "label_FirmwareStatusLabel");
			this.label_FirmwareStatusLabel.Name = "label_FirmwareStatusLabel";
			// 
			// label_SoftwareStatusLabel
			// 
			resources.ApplyResources(this.label_SoftwareStatusLabel, "label_SoftwareStatusLabel");
			this.label_SoftwareStatusLabel.Name = "label_SoftwareStatusLabel";
			// 
			// label_FirmwareVersionValue
			// 
			resources.ApplyResources(this.label_FirmwareVersionValue, "label_FirmwareVersionValue");
			this.label_FirmwareVersionValue.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label_FirmwareVersionValue.Name = "label_FirmwareVersionValue";
			// 
			// label_FirmwareVersionLabel
			// 
			resources.ApplyResources(this.label_FirmwareVersionLabel, "label_FirmwareVersionLabel");
			this.label_FirmwareVersionLabel.Name = "label_FirmwareVersionLabel";
			// 
			// label_InkSystemConfigVersionValue
			// 
			resources.ApplyResources(this.label_InkSystemConfigVersionValue, "label_InkSystemConfigVersionValue");
			this.label_InkSystemConfigVersionValue.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label_InkSystemConfigVersionValue.Name = "label_InkSystemConfigVersionValue";
			// 
			// label_SoftwareVersionValue
			// 
			resources.ApplyResources(this.label_SoftwareVersionValue, "label_SoftwareVersionValue");
			this.label_SoftwareVersionValue.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label_SoftwareVersionValue.Name = "label_SoftwareVersionValue";
			// 
			// label_SoftwareVersionLabel
			// 
			resources.ApplyResources(this.label_SoftwareVersionLabel, "label_SoftwareVersionLabel");
			this.label_SoftwareVersionLabel.Name = "label_SoftwareVersionLabel";
			// 
			// label_SerialNumberValue
			// 
			resources.ApplyResources(this.label_SerialNumberValue, "label_SerialNumberValue");
			this.label_SerialNumberValue.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label_SerialNumberValue.Name = "label_SerialNumberValue";
			// 
			// label_SerialNumberLabel
			// 
			resources.ApplyResources(this.label_SerialNumberLabel, "label_SerialNumberLabel");
			this.label_SerialNumberLabel.Name = "label_SerialNumberLabel";
			// 
			// label_PrinterTypeValue
			// 
			resources.ApplyResources(this.label_PrinterTypeValue, "label_PrinterTypeValue");
			this.label_PrinterTypeValue.Name = "label_PrinterTypeValue";
			// 
			// label_PrinterTypeLabel
			// 
			resources.ApplyResources(this.label_PrinterTypeLabel, "label_PrinterTypeLabel");
			this.label_PrinterTypeLabel.Name = "label_PrinterTypeLabel";
			// 
			// pictureBox_PrinterImage
			// 
			this.pictureBox_PrinterImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.pictureBox_PrinterImage, "pictureBox_PrinterImage");
			this.pictureBox_PrinterImage.Name = "pictureBox_PrinterImage";
			this.pictureBox_PrinterImage.TabStop = false;
			// 
			// tabFont
			// 
			resources.ApplyResources(this.tabFont, "tabFont");
			this.tabFont.Controls.Add(this.inkSystemGroupBox);
			this.tabFont.Name = "tabFont";
			this.tabFont.UseVisualStyleBackColor = true;
			// 
			// inkSystemGroupBox
			// 
			this.inkSystemGroupBox.Controls.Add(this.c1FlexGrid_InkSystem);
			resources.ApplyResources(this.inkSystemGroupBox, "inkSystemGroupBox");
			this.inkSystemGroupBox.Name = "inkSystemGroupBox";
			this.inkSystemGroupBox.TabStop = false;
			// 
			// c1FlexGrid_InkSystem
			// 
			this.c1FlexGrid_InkSystem.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.c1FlexGrid_InkSystem.AllowEditing = false;
			this.c1FlexGrid_InkSystem.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
			this.c1FlexGrid_InkSystem.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.c1FlexGrid_InkSystem.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
			this.c1FlexGrid_InkSystem.ClipboardCopyMode = C1.Win.C1FlexGrid.ClipboardCopyModeEnum.DataAndAllHeaders;
			resources.ApplyResources(this.c1FlexGrid_InkSystem, "c1FlexGrid_InkSystem");
			this.c1FlexGrid_InkSystem.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
			this.c1FlexGrid_InkSystem.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
			this.c1FlexGrid_InkSystem.Name = "c1FlexGrid_InkSystem";
			this.c1FlexGrid_InkSystem.Rows.Count = 19;
			this.c1FlexGrid_InkSystem.Rows.DefaultSize = 20;
			this.c1FlexGrid_InkSystem.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.c1FlexGrid_InkSystem.StyleInfo = resources.GetString("c1FlexGrid_InkSystem.StyleInfo");
			this.c1FlexGrid_InkSystem.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.System;
			// 
			// tabNetwork
			// 
			resources.ApplyResources(this.tabNetwork, "tabNetwork");
			this.tabNetwork.Name = "tabNetwork";
			this.tabNetwork.UseVisualStyleBackColor = true;
			// 
			// tabPrintConfiguration
			// 
			resources.ApplyResources(this.tabPrintConfiguration, "tabPrintConfiguration");
			this.tabPrintConfiguration.Name = "tabPrintConfiguration";
			this.tabPrintConfiguration.UseVisualStyleBackColor = true;
			// 
			// PrinterConfigurationEditorForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "PrinterConfigurationEditorForm";
			this.ShowInTaskbar = false;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PrinterConfigurationEditorForm_FormClosed);
			this.Load += new System.EventHandler(this.PrinterConfigurationEditorForm_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.printerTabControl.ResumeLayout(false);
			this.tabGeneral.ResumeLayout(false);
			this.groupBox_SupportedFeatures.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid_SupportedFeatures)).EndInit();
			this.groupBox_SystemInformation.ResumeLayout(false);
			this.groupBox_SystemInformation.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_PrinterImage)).EndInit();
			this.tabFont.ResumeLayout(false);
			this.inkSystemGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid_InkSystem)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region IPluginPanelChild Members
		/// <summary>
		/// Looks up the tab by its key, which is the TabPage Name. Unknown names are ignored, and
		/// so is the print configuration tab once it has been removed from the control.
		/// </summary>
		public void SelectTab(string pageName)
		{
			if (printerTabControl.TabPages.ContainsKey(pageName))
			{
				printerTabControl.SelectTab(printerTabControl.TabPages.IndexOfKey(pageName));
			}
		}

		/// <summary>
		/// Rebuilds everything, including new child panel instances, not just the labels.
		/// </summary>
		public void ReloadData()
		{
			PopulateControlsWithConfigData();
		}
		
		public void UnPlugIn()
		{
			// Detaches from the parent before Close and Dispose, so the host collection no longer
			// holds a disposed control.
			if (this.Parent != null) Parent.Controls.Remove(this);
			this.Close();
			this.Dispose();
		}
		#endregion

		#region Internal Events
		/// <summary>
		/// Initializes buffer if necessary.
		/// </summary>
		private void InitializeConfigurationBuffer()
		{
			// Creates the buffer only once. A later PlugIn reuses the same buffer that the printer
			// model already holds.
			if (_configuration == null)
			{
				_configuration = new PrinterConfigurationModel();
				_printer.SetConfigurationBuffer(_configuration);
			}
		}
		#endregion

		#region IPluginPanelChild Members
		/// <summary>
		/// In design mode no printer is expected, so only the display step runs.
		/// </summary>
		public void PlugIn(Control.ControlCollection controls, params object[] args)
		{
			if (!DesignMode)
			{
				// args[0] is expected to be the PrinterModel. The subscriptions below dereference
				// it right away.
				_printer = args[0] as PrinterModel;

				_printer.DocumentSavingEventHander += new CancelEventHandler(_printer_DocumentSavingEventHander);
				_printer.PrinterConnection.PrinterConnectedHandler += new EventHandler(PrinterConnnection_PrinterConnectedHandler);
				_printer.PrinterConnection.PrinterDisconnectedHandler += new EventHandler(PrinterConnnection_PrinterDisconnectedHandler);
				// The DataChangeEventHandler subscription is removed in FormClosed, like the
				// other printer subscriptions.
				Host.PrinterManagerInstance.DataChangeEventHandler += new EventHandler<DataChangeEventArgs<PrinterModel>>(PrinterManagerInstance_DataChangeEventHandler);
				// Each subscription made here is removed in
				// PrinterConfigurationEditorForm_FormClosed.
				Host.LanguageChangedEventHandler += new EventHandler(Host_LanguageChangedEventHandler);
				Host.PrinterUpdateDownloadedHandler += new EventHandler(Host_PrinterUpdateDownloadedHandler);

				// Must run after _printer is assigned, because the new buffer is handed to the
				// printer model.
				InitializeConfigurationBuffer();
			}

			// Runs in design mode too, so the designer still displays the form inside the given
			// collection.
			ThisUtils.DisplayPanelChildIn(this, controls);
		}
		#endregion

		/// <summary>
		/// Reloads the printer information when this printer is modified
		/// </summary>
		private void PrinterManagerInstance_DataChangeEventHandler(object sender, DataChangeEventArgs<PrinterModel> e)
		{
			// Reacts only to Modify notifications whose item is this exact printer instance. Add
			// or delete notifications and changes to other printers are ignored. The ink-system
			// grid and child panels are not rebuilt on this path.
			if (e.DataChangeFlag == DataChangeFlagEnum.Modify && e.ItemAffected == _printer)
			{
				PopulatePrinterInformation();
				PopulatePrinterSoftwareFirmwareVersionInformation();
				LoadPrinterSupportedFeatures();
			}
		}

		private void Host_LanguageChangedEventHandler(object sender, EventArgs e)
		{
			// Re-applies localized resources for this form's type, then ReloadData rebuilds grid
			// captions and status texts, which come from GetResourceString.
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(this.GetType());
			GeneralUtility.ApplyLangugageResourceForControls(this.Controls, resources, false, true);
			resources.ReleaseAllResources();

			ReloadData();
		}

		private void Host_PrinterUpdateDownloadedHandler(object sender, EventArgs e)
		{
			// The event may arrive off the UI thread, and the called method marshals itself with
			// BeginInvoke.
			PopulatePrinterSoftwareFirmwareVersionInformation();
		}

		private void PrinterConnnection_PrinterDisconnectedHandler(object sender, EventArgs e)
		{
			// Connection changes only affect the button's enabled state. The update flags are left
			// as they are.
			UpdateApplyUpdateButtonStatus();
		}

		private void PrinterConnnection_PrinterConnectedHandler(object sender, EventArgs e)
		{
			UpdateApplyUpdateButtonStatus();
		}

		void _printer_DocumentSavingEventHander(object sender, CancelEventArgs e)
		{
			// If an earlier subscriber already cancelled the save, no validation or prompt is
			// shown.
			if (e.Cancel)
				return;

			// The print configuration panel is checked first and the network panel second. If both
			// fail, the Network tab ends up selected because it is chosen last.
			if (_printConfigurationPanel != null)
			{
				if (!_printConfigurationPanel.ValidateData(true))
				{
					e.Cancel = true;
					printerTabControl.SelectTab(tabPrintConfiguration);
				}
			}

			// _networkConfigurationPanel is created by PopulateControlsWithConfigData, so this
			// handler relies on Load having run.
			if (!_networkConfigurationPanel.ValidateData(true))
			{
				e.Cancel = true;
				printerTabControl.SelectTab(tabNetwork);
			}

			//Check to make sure static IP setting and the IP in configuration match
			PrinterConfigurationModel networkConfigurationData = _networkConfigurationPanel.GetData(false) as PrinterConfigurationModel;
			// Only NoUI printer types get the static IP comparison. An empty configured static IP
			// skips it.
			if (networkConfigurationData != null && _printer.PrinterType.NoUI)
			{
				string configStaticIP = networkConfigurationData.GetStaticIP();
				string actualStaticIP = _printer.GetStaticIPFromConfiguration();
				if (!string.IsNullOrEmpty(configStaticIP) && configStaticIP != actualStaticIP)
				{
					printerTabControl.SelectTab(tabNetwork);
					// Answering No cancels the save. Answering Yes lets it continue with the
					// mismatching address.
					if (!Utility.GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_WARNING_STATICIP", configStaticIP)))
					{
						e.Cancel = true;
					}
				}
			}

			// GetData(false) is only called when the print configuration page exists, as in the
			// validation above.
			if (_printConfigurationPanel != null)
				_printConfigurationPanel.GetData(false);
		}

		private void PrinterConfigurationEditorForm_Load(object sender, EventArgs e)
		{
			// Population happens at Load, after PlugIn has supplied the printer and buffer.
			PopulateControlsWithConfigData();
		}

		private void PrinterConfigurationEditorForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Removal works with fresh delegate instances because delegates compare equal when
			// target and method match.
			Host.LanguageChangedEventHandler -= new EventHandler(Host_LanguageChangedEventHandler);
			Host.PrinterUpdateDownloadedHandler -= new EventHandler(Host_PrinterUpdateDownloadedHandler);
			Host.PrinterManagerInstance.DataChangeEventHandler -= new EventHandler<DataChangeEventArgs<PrinterModel>>(PrinterManagerInstance_DataChangeEventHandler);
			if (_printer != null)
			{
				_printer.DocumentSavingEventHander -= new CancelEventHandler(_printer_DocumentSavingEventHander);
				_printer.PrinterConnection.PrinterConnectedHandler -= new EventHandler(PrinterConnnection_PrinterConnectedHandler);
				_printer.PrinterConnection.PrinterDisconnectedHandler -= new EventHandler(PrinterConnnection_PrinterDisconnectedHandler);
			}

			// The child panels are unplugged and their fields nulled, so later handler calls see
			// null instead of disposed panels.
			IPluginPanelChild iPluginPanelChildren = _networkConfigurationPanel as IPluginPanelChild;
			if (iPluginPanelChildren != null) iPluginPanelChildren.UnPlugIn();
			_networkConfigurationPanel = null;

			iPluginPanelChildren = _customKeyboardPanel as IPluginPanelChild;
			if (iPluginPanelChildren != null) iPluginPanelChildren.UnPlugIn();
			_customKeyboardPanel = null;

			iPluginPanelChildren = _printConfigurationPanel as IPluginPanelChild;
			if (iPluginPanelChildren != null) iPluginPanelChildren.UnPlugIn();
			_printConfigurationPanel = null;
		}

		#region Private Methods
		/// <summary>
		/// Loads printer configuration related data into form contols.
		/// </summary>
		private void PopulateControlsWithConfigData()
		{
			// Labels and grids are filled first. The child panels are then recreated against the
			// same _configuration buffer.
			PopulatePrinterInformation();
			PopulatePrinterSoftwareFirmwareVersionInformation();
			LoadPrinterSupportedFeatures();
			PopulatePrinterFontAndInkSystemData();

			// The previous network panel is unplugged first, so repeated reloads do not stack
			// panels inside tabNetwork.
			IPluginPanelChild iPluginPanelChildren = _networkConfigurationPanel as IPluginPanelChild;
			if (iPluginPanelChildren != null) iPluginPanelChildren.UnPlugIn();

			PrinterConfiguratorNetworkChildForm networkConfigurationPanel = new PrinterConfiguratorNetworkChildForm();
			// SetData must precede PlugIn so the panel has the buffer and printer when it is
			// displayed. Its validity properties are read right after PlugIn.
			networkConfigurationPanel.SetData(new object[] { _configuration, _printer });
			networkConfigurationPanel.PlugIn(this.tabNetwork.Controls, null);
			ErrorOnNetworkPage = string.Empty;
			if (!networkConfigurationPanel.IPAddressValid || !networkConfigurationPanel.SubnetMaskValid || !networkConfigurationPanel.DefaultGatewayValid || !networkConfigurationPanel.PortValid)
			{
				ErrorOnNetworkPage = ThisUtils.GetResourceString("PRINTNODEPANEL_ERROR_NETWORKCONFIGERROR");

				string gateway = _configuration.GetProperty(PrinterConfigurationModel.NETWORK_CONFIGURATION_SECTION, "default_gateway", string.Empty);
				// Empty entries are dropped, so a gateway such as "10.0..1" yields three tokens.
				// Fewer than four tokens with an invalid gateway selects the more specific
				// blank-byte message.
				string[] tokens = gateway.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
				if (!networkConfigurationPanel.DefaultGatewayValid && tokens.Length < 4)
				{
					ErrorOnNetworkPage = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_BLANKBYTEINGATEWAY");
				}
			}

			this._networkConfigurationPanel = networkConfigurationPanel;

			// The print configuration panel is always rebuilt. The factory, keyed by ProductId,
			// may return null for a product.
			iPluginPanelChildren = _printConfigurationPanel as IPluginPanelChild;
			if (iPluginPanelChildren != null) iPluginPanelChildren.UnPlugIn();
			this._printConfigurationPanel = null;
			if (_printer.PrinterType.ShowPrintConfiguration)
			{
				_printConfigurationPanel = UIFactory.CreatePrinterConfigurationChildForm(_printer.PrinterType.ProductId);
			}

			if (this._printConfigurationPanel != null)
			{
				this._printConfigurationPanel.SetData(new object[] { _configuration, _printer });
				Form printConfigurationPanel = this._printConfigurationPanel as Form;
				(this._printConfigurationPanel as IPluginPanelChild).PlugIn(this.tabPrintConfiguration.Controls, null);
			}
			else
			{
				// Without a panel the tab is removed from the tab control rather than left empty.
				printerTabControl.TabPages.Remove(tabPrintConfiguration);
			}
		}

		/// <summary>
		/// Populates printer information in the form
		/// </summary>
		private void PopulatePrinterInformation()
		{
			//Populate printer picture
			Image printerImage = null;
			string printerImageFile;
			try
			{
				// Any exception while resolving or loading the image is swallowed, leaving
				// printerImage null so the picture box is cleared.
				printerImageFile = _printer.PrinterType.ImageFile;
				if (printerImageFile != null && printerImageFile != string.Empty)
				{
					// Plain string concatenation, so the folder value must carry its own trailing
					// separator.
					printerImageFile = _printer.GetDefaultConfigurationFileFolder() + printerImageFile;
					if (File.Exists(printerImageFile))
					{
						printerImage = Image.FromFile(printerImageFile);
					}
				}
			}
			catch { }
			pictureBox_PrinterImage.Image = printerImage;

			//Populate printer information
			PrintheadTypeModel printheadType = null;
			// The first printhead's type name is preferred. Without one, the "printer_type"
			// configuration property is shown, with "Unknown" when it is absent.
			if (_printer.Printheads.Count > 0)
				printheadType = _printer.Printheads[0].GetPrintheadType();
			if (printheadType == null)
				label_PrinterTypeValue.Text = _printer.Configuration.GetProperty(PrinterConfigurationModel.SYSTEM_INFORMATION_SECTION, "printer_type", "Unknown");
			else
				label_PrinterTypeValue.Text = printheadType.DisplayName;

			// The serial number label shows the printer model's Id.
			label_SerialNumberValue.Text = _printer.Id;
		}

		private void LoadPrinterSupportedFeatures()
		{
			NorleRio.Orion.Model.PrintheadTypeModel type = null;
			int i;
			string tempPrintheadType;

			c1FlexGrid_SupportedFeatures.Cols[1].Caption = ThisUtils.GetResourceString("PRINTERCONFIG_COLUMN_SETTING");
			c1FlexGrid_SupportedFeatures.Cols[2].Caption = ThisUtils.GetResourceString("PRINTERCONFIG_COLUMN_VALUE");
			// Truncates to the header row only, then every call re-adds all rows from scratch.
			c1FlexGrid_SupportedFeatures.Rows.Count = 1;

			// Each AddItem string starts with a tab, so column 0 stays empty, column 1 gets the
			// setting name and column 2 its value.
			c1FlexGrid_SupportedFeatures.AddItem(string.Format("\t{0}\t{1}", ThisUtils.GetResourceString("PRINTEREDITOR_PROP_MAXPRINTHEADNO"), _printer.Configuration.GetIntProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "max_heads", 1)));
			
			i = _printer.Configuration.GetIntProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "head_type", 1);
			
			// Reads the first printhead directly, so this needs Printheads to hold at least one
			// entry. An empty type id shows the localized unknown text. An id with no matching
			// type shows the raw id.
			if (string.IsNullOrEmpty(_printer.Printheads[0].PrintheadTypeId))
				tempPrintheadType = ThisUtils.GetResourceString("GLOBAL_UNKNOWN");
			else
			{
				type = _printer.Printheads[0].GetPrintheadType();
				tempPrintheadType = type != null ? type.DisplayName : _printer.Printheads[0].PrintheadTypeId;
			}

			c1FlexGrid_SupportedFeatures.AddItem(string.Format("\t{0}\t{1}", ThisUtils.GetResourceString("PRINTEREDITOR_PROP_PRINTHEADTYPE"), tempPrintheadType));
			// Boolean features are shown as localized Enabled or Disabled. A missing key counts as
			// false.
			tempPrintheadType = ThisUtils.GetResourceString(_printer.Configuration.GetBoolProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "security", false) ? "GLOBAL_ENABLED" : "GLOBAL_DISABLED");
			c1FlexGrid_SupportedFeatures.AddItem(string.Format("\t{0}\t{1}", ThisUtils.GetResourceString("PRINTEREDITOR_PROP_SECURITY"), tempPrintheadType));
			tempPrintheadType = ThisUtils.GetResourceString(_printer.Configuration.GetBoolProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "user_data_prompts", false) ? "GLOBAL_ENABLED" : "GLOBAL_DISABLED");
			c1FlexGrid_SupportedFeatures.AddItem(string.Format("\t{0}\t{1}", ThisUtils.GetResourceString("PRINTEREDITOR_PROP_USERDATAPROMPT"), tempPrintheadType));
			tempPrintheadType = ThisUtils.GetResourceString(_printer.Configuration.GetBoolProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "pre_build", false) ? "GLOBAL_ENABLED" : "GLOBAL_DISABLED");
			c1FlexGrid_SupportedFeatures.AddItem(string.Format("\t{0}\t{1}", ThisUtils.GetResourceString("PRINTEREDITOR_PROP_PREBUILD"), tempPrintheadType));
			
			// "N0" adds culture-specific group separators. Under an en-US culture the default
			// 24000 appears as "24,000".
			c1FlexGrid_SupportedFeatures.AddItem(string.Format("\t{0}\t{1}", ThisUtils.GetResourceString("PRINTEREDITOR_PROP_MAXSUBSTRATEWIDTH"), _printer.Configuration.GetIntProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "max_width", 24000).ToString("N0")));
			c1FlexGrid_SupportedFeatures.AddItem(string.Format("\t{0}\t{1}", ThisUtils.GetResourceString("PRINTEREDITOR_PROP_MAXFILENAMELENGTH"), _printer.Configuration.GetIntProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "filename_limit", 105).ToString("N0")));
			c1FlexGrid_SupportedFeatures.AddItem(string.Format("\t{0}\t{1}", ThisUtils.GetResourceString("PRINTEREDITOR_PROP_MAXTEXTNO"), _printer.Configuration.GetIntProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "max_text_elements", 100).ToString("N0")));
			c1FlexGrid_SupportedFeatures.AddItem(string.Format("\t{0}\t{1}", ThisUtils.GetResourceString("PRINTEREDITOR_PROP_MAXCOUNTERNO"), _printer.Configuration.GetIntProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "max_counter_elements", 10).ToString("N0")));
			c1FlexGrid_SupportedFeatures.AddItem(string.Format("\t{0}\t{1}", ThisUtils.GetResourceString("PRINTEREDITOR_PROP_MAXDATETIMENO"), _printer.Configuration.GetIntProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "max_datetime_elements", 10).ToString("N0")));
			c1FlexGrid_SupportedFeatures.AddItem(string.Format("\t{0}\t{1}", ThisUtils.GetResourceString("PRINTEREDITOR_PROP_MAXSHIFTNO"), _printer.Configuration.GetIntProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "max_shift_elements", 4).ToString("N0")));
			c1FlexGrid_SupportedFeatures.AddItem(string.Format("\t{0}\t{1}", ThisUtils.GetResourceString("PRINTEREDITOR_PROP_MAXBARCODENO"), _printer.Configuration.GetIntProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "max_barcode_elements", 20).ToString("N0")));
			c1FlexGrid_SupportedFeatures.AddItem(string.Format("\t{0}\t{1}", ThisUtils.GetResourceString("PRINTEREDITOR_PROP_MAXGRAPHICNO"), _printer.Configuration.GetIntProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "max_graphic_elements", 50).ToString("N0")));
			c1FlexGrid_SupportedFeatures.AddItem(string.Format("\t{0}\t{1}", ThisUtils.GetResourceString("PRINTEREDITOR_PROP_MAXAUTODATACOUNT"), _printer.Configuration.MaxAutoDataCount.ToString("N0")));
			c1FlexGrid_SupportedFeatures.AddItem(string.Format("\t{0}\t{1}", ThisUtils.GetResourceString("PRINTEREDITOR_PROP_MAXAUTODATALENGTH"), _printer.Configuration.MaxAutoDataSize.ToString("N0")));

			//supported bar code symbology
			string barcodeStr;
			Dictionary<BarcodeSymbologyEnum, string> types;
			foreach (KeyValuePair<string, string> configData in _printer.Configuration.GetSection(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION).Properties)
			{
				// Every key starting with "Barcode_" (any case) becomes one row shown as enabled.
				// The property value itself is not read.
				if (configData.Key.StartsWith("Barcode_", StringComparison.OrdinalIgnoreCase))
				{
					// Drops the 8-character "Barcode_" prefix and turns underscores into spaces,
					// so "Barcode_Code_128" becomes "Code 128". A case-insensitive match against
					// the supported symbology names then adopts that name's spelling. Unmatched
					// names keep the converted text.
					barcodeStr = configData.Key.Substring(8).Replace('_', ' ');
					types = BarcodeElementModel.GetSupportedBarcodeSymbology();
					foreach (string value in types.Values)
					{
						if (value.Equals(barcodeStr, StringComparison.OrdinalIgnoreCase))
						{
							barcodeStr = value;
							break;
						}
					}

					c1FlexGrid_SupportedFeatures.AddItem(string.Format("\t{0}\t{1}", barcodeStr, ThisUtils.GetResourceString("GLOBAL_ENABLED")));
				}
			}

			c1FlexGrid_SupportedFeatures.AutoSizeCols();
			c1FlexGrid_SupportedFeatures.ExtendLastCol = true;

			//resize grid control
			int newReqHeight = 0;
			// Sums the displayed heights of all rows, or of the first MAX_GRID_ROWS when there are
			// more. For example, 16 rows at 20 px give 320, plus the non-client border height.
			if (c1FlexGrid_SupportedFeatures.Rows.Count < MAX_GRID_ROWS + 1)
			{
				for (i = 0; i < c1FlexGrid_SupportedFeatures.Rows.Count; i++)
					newReqHeight += c1FlexGrid_SupportedFeatures.Rows[i].HeightDisplay;
			}
			else
			{
				for (i = 0; i < MAX_GRID_ROWS; i++)
					newReqHeight += c1FlexGrid_SupportedFeatures.Rows[i].HeightDisplay;
			}
			int horizontalBarHeight = c1FlexGrid_SupportedFeatures.Bounds.Height - c1FlexGrid_SupportedFeatures.ClientRectangle.Height;
			newReqHeight += horizontalBarHeight;
			// This grid only ever shrinks. If the rows need more room than its current height, the
			// height is left unchanged and the grid scrolls.
			if (newReqHeight < c1FlexGrid_SupportedFeatures.Height)
			{
				c1FlexGrid_SupportedFeatures.Height = newReqHeight;
			}

			int newReqWidth = 0;
			// Column 0 is skipped, and each visible column adds 1 px. The group box keeps its
			// original margin around the grid.
			for (i = 1; i < c1FlexGrid_SupportedFeatures.Cols.Count; i++)
				newReqWidth += (c1FlexGrid_SupportedFeatures.Cols[i].WidthDisplay + 1);
			int verticalBarWidth = c1FlexGrid_SupportedFeatures.Bounds.Width - c1FlexGrid_SupportedFeatures.ClientRectangle.Width;
			int groupBoxDiffWidth = groupBox_SupportedFeatures.Width - c1FlexGrid_SupportedFeatures.Width;
			c1FlexGrid_SupportedFeatures.Width = newReqWidth + verticalBarWidth;
			groupBox_SupportedFeatures.Width = newReqWidth + verticalBarWidth + groupBoxDiffWidth;

			bool show = _printer.IsFeatureSupported(PrinterFeatureEnum.Have_SYSID);
			button_Setup_SYSID.Enabled = show;
			// Both buttons sit on the Apply Update button's row. Each is half of the grid width
			// minus the grid's left offset. With Left 6 and Width 306, each button is 150 wide,
			// SYSID starts at x=6 and the passcode button at x=162.
			button_Setup_SYSID.Location = new Point(c1FlexGrid_SupportedFeatures.Left, button_ApplyUpdate.Top);
			button_Setup_SYSID.Width = (c1FlexGrid_SupportedFeatures.Width - c1FlexGrid_SupportedFeatures.Left) / 2;

			// The passcode button is enabled when either login feature is supported.
			show = _printer.IsFeatureSupported(PrinterFeatureEnum.Login_Menu) || _printer.IsFeatureSupported(PrinterFeatureEnum.Login_Passcode_Menu);
			button_OperatorPasscode.Enabled = show;
			button_OperatorPasscode.Location = new Point(button_Setup_SYSID.Right + c1FlexGrid_SupportedFeatures.Left, button_Setup_SYSID.Top);
			button_OperatorPasscode.Width = button_Setup_SYSID.Width;
		}

		private void PopulatePrinterFontAndInkSystemData() 
		{                                                   
			c1FlexGrid_InkSystem.Cols[1].Caption = ThisUtils.GetResourceString("PRINTERCONFIG_COLUMN_SETTING");
			c1FlexGrid_InkSystem.Cols[2].Caption = ThisUtils.GetResourceString("PRINTERCONFIG_COLUMN_VALUE");

			// Like the features grid, this one keeps only its header before rows are re-added.
			c1FlexGrid_InkSystem.Rows.Count = 1;
			string[] numberingValue = new string[] {	"drops_per_milliliter", 
														"milliliters_per_container", 
														"low_percentage", 
														"ink_system_poll_rate", 
														"pressure_high", 
														"pressure_half", 
														"pressure_low", 
														"drops_per_step", 
														"reset_steps", 
														"home_steps", 
														"max_steps", 
														"purge_steps", 
														"fill_steps", 
														"fill_max_cycles", 
														"sawtooth_feed_steps", 
														"gray_zone", 
														"vacuum_set_point",
														"vacuum_retract_offset", 
														"vacuum_setting_override",
														"vacuum_loop_ticks",
														"idle_current",
														"run_current",
														"reset_pps",
														"retract_pps",
														"purge_pps",
														"print_pulse_filter" };


			int tempValue;
			// Every property of the configuration section at index 3 becomes a row, in the
			// section's own order.
			foreach (KeyValuePair<string, string> configData in _printer.Configuration.Sections[3].Properties)
			{
				tempValue = -1;
				// Keys are compared in lower case. A listed key whose value parses as an integer
				// is shown with group separators, such as "12000" becoming "12,000". Any other key
				// or value is shown unchanged.
				if (Array.IndexOf(numberingValue, configData.Key.ToLowerInvariant()) >= 0 && int.TryParse(configData.Value, out tempValue))
					c1FlexGrid_InkSystem.AddItem(string.Format("\t{0}\t{1}",
						            configData.Key, tempValue.ToString("N0")));
				else
					c1FlexGrid_InkSystem.AddItem(string.Format("\t{0}\t{1}", configData.Key, configData.Value));
			}

			//resize the grid column accordingly and the whole group accordingly
			c1FlexGrid_InkSystem.AutoSizeCols(80);
			c1FlexGrid_InkSystem.ExtendLastCol = true;
			// The group box margins are captured before resizing so the box can follow the grid's
			// new size.
			int horizontalBarWidth = c1FlexGrid_InkSystem.Width - c1FlexGrid_InkSystem.ClientSize.Width;
			int widthDiff = inkSystemGroupBox.Width - c1FlexGrid_InkSystem.Width;
			int heightDiff = inkSystemGroupBox.Height - c1FlexGrid_InkSystem.Height;
			if (heightDiff > inkSystemGroupBox.Height - c1FlexGrid_InkSystem.Height)
				heightDiff = inkSystemGroupBox.Height - c1FlexGrid_InkSystem.Height;
			int rightMargin = inkSystemGroupBox.Left - (inkSystemGroupBox.Left + inkSystemGroupBox.Width);

			int i;
			int newReqHeight = 0;
			// Same MAX_GRID_ROWS cap as the features grid.
			if (c1FlexGrid_InkSystem.Rows.Count < MAX_GRID_ROWS + 1)
			{
				for (i = 0; i < c1FlexGrid_InkSystem.Rows.Count; i++)
					newReqHeight += c1FlexGrid_InkSystem.Rows[i].HeightDisplay;
			}
			else
			{
				for (i = 0; i < MAX_GRID_ROWS; i++)
					newReqHeight += c1FlexGrid_InkSystem.Rows[i].HeightDisplay;
			}

			// Unlike the features grid, this height is set unconditionally, so the grid can grow
			// as well as shrink. The difference between outer height and client height is added so
			// borders and a scroll bar still fit.
			int wantedHeight = newReqHeight + c1FlexGrid_InkSystem.Height - c1FlexGrid_InkSystem.ClientSize.Height;
			c1FlexGrid_InkSystem.Height = wantedHeight;
			inkSystemGroupBox.Height = c1FlexGrid_InkSystem.Height + heightDiff;


			int newReqWidth = 0;
			for (i = 1; i < c1FlexGrid_InkSystem.Cols.Count; i++)
				newReqWidth += (c1FlexGrid_InkSystem.Cols[i].WidthDisplay + 1);
			// The width is the sum of the visible column widths plus the non-client width, and the
			// group box then adds back its captured margin.
			c1FlexGrid_InkSystem.Width = newReqWidth + c1FlexGrid_InkSystem.Width - c1FlexGrid_InkSystem.ClientSize.Width;
			inkSystemGroupBox.Width = c1FlexGrid_InkSystem.Width + widthDiff;

		}
		
		/// <summary>
		/// Populates firmware/software version information in the form
		/// </summary>
		private void PopulatePrinterSoftwareFirmwareVersionInformation()
		{
			// When called off the UI thread, the call is re-posted with BeginInvoke and returns at
			// once. The work then runs later on the UI thread.
			if (this.InvokeRequired)
			{
				InvokeDelegate d = new InvokeDelegate(PopulatePrinterSoftwareFirmwareVersionInformation);
				this.BeginInvoke(d);
			}
			else
			{
				// Reads the first printhead directly, so at least one printhead must exist. A null
				// type falls back to the generic firmware version below.
				PrintheadTypeModel type = _printer.Printheads[0].GetPrintheadType();

				#region First, populate all model data
				//Update available updates
				string printerProductionFolder = string.Empty;
				// Update versions are taken only when the product data's local file exists. The
				// firmware version specific to the printhead type's flag is preferred, with the
				// generic firmware version as fallback.
				ProductItemVersionDataModel softwareData = ProductVersionDataModel.RetrieveProductItemVersionData(_printer.PrinterType.PrintSoftwareId);
				if (softwareData != null)
				{
					printerProductionFolder = softwareData.LocalFilename;
					if (File.Exists(printerProductionFolder))
					{
						strSoftwareUpdateVersion = softwareData.SoftwareVersion;
						strFirmwareUpdateVersion = type != null ? softwareData.GetFirmwareVersion(type.FWVersionFlag) : null;
						if (string.IsNullOrEmpty(strFirmwareUpdateVersion))
						{
							strFirmwareUpdateVersion = softwareData.FirmwareVersion;
						}
						strPrintheadSoftwareUpdateVersion = softwareData.PrintheadSoftwareVersion;
					}
					else
					{
						printerProductionFolder = string.Empty;
						strSoftwareUpdateVersion = string.Empty;
						strFirmwareUpdateVersion = string.Empty;
						strPrintheadSoftwareUpdateVersion = string.Empty;
					}
				}

				// The ink-system product key is the print software id with "InkSystem" appended.
				// It is used only when the type supports ink-system updates and the downloaded
				// file exists. Otherwise the offered version is empty.
				string inkSystemProductKey = _printer.PrinterType.PrintSoftwareId + "InkSystem";
				ProductItemVersionDataModel inkSystemData = ProductVersionDataModel.RetrieveProductItemVersionData(inkSystemProductKey);
				if (_printer.PrinterType.SupportInkSystemConfigUpdate && inkSystemData != null && inkSystemData.LocalFilenameExists)
				{
					strInkSystemConfigUpdateVersion = inkSystemData.Version;
					try
					{
						string inkSystemFileName = _printer.GetInkSystemFileName();
						if (!string.IsNullOrEmpty(inkSystemFileName))
						{
							// When the printer reports an ink-system file name, the version for
							// this printer is read from the downloaded file and replaces the
							// generic version.
							strInkSystemConfigUpdateVersion = ProductVersionDataModel.GetInkSystemVersionForPrinter(inkSystemData.LocalFilename, _printer);
						}
					}
					catch (Exception ex)
					{
						// "E" marks a failed read. The UI section below turns it into a red error
						// status instead of a version.
						strInkSystemConfigUpdateVersion = "E";
						GeneralUtility.ShowError(this, ex.Message);
					}
				}
				else
				{
					strInkSystemConfigUpdateVersion = string.Empty;
				}

				//retrieve current versions
				string tempFirmwareVersion = _printer.Configuration.GetProperty(PrinterConfigurationModel.SYSTEM_INFORMATION_SECTION, "firmware_version", "0.0.0");
				if (GeneralUtility.CompareVersionString(tempFirmwareVersion, "0.0.0.0") == 0)
				{
					tempFirmwareVersion = _printer.FirmwareVersion;
				}

				string tempSoftwareVersion = _printer.Configuration.GetProperty(PrinterConfigurationModel.SYSTEM_INFORMATION_SECTION, "software_version", "0.0.0");
				if (GeneralUtility.CompareVersionString(tempSoftwareVersion, "0.0.0.0") == 0)
				{
					tempSoftwareVersion = _printer.Version;
				}

				string tempInkSystemConfigVersion = _printer.InkSystemConfigVersion;

				Version currentFirmwareNumber = GeneralUtility.ConvertVersionStringToNumbers(tempFirmwareVersion);
				Version currentSoftwareNumber = GeneralUtility.ConvertVersionStringToNumbers(tempSoftwareVersion);
				Version currentInkSystemConfigNumber = GeneralUtility.ConvertVersionStringToNumbers(tempInkSystemConfigVersion); 
				Version oldestPrintheadVersion = _printer.GetOldestPrintheadVersion();

				// The flags are reset on each run, so an availability result never survives a
				// later check.
				_firmwareUpdateAvailable = false;
				_softwareUpdateAvailable = false;
				_inkSystemConfigUpdateAvailable = false;
				_printheadSoftwareUpdateAvailable = false;

				if (GeneralUtility.CompareVersionString(strFirmwareUpdateVersion, tempFirmwareVersion) > 0)
				{
					_firmwareUpdateAvailable = true;
				}

				if (GeneralUtility.CompareVersionString(strSoftwareUpdateVersion, tempSoftwareVersion) > 0)
				{
					_softwareUpdateAvailable = true;
				}
				// Software also counts as updatable when the product data's CanUpdate accepts this
				// printer, even without a higher version number.
				if (!_softwareUpdateAvailable && softwareData != null && softwareData.CanUpdate(_printer))
				{
					_softwareUpdateAvailable = true;
				}

				if (_printer.PrinterType.SupportInkSystemConfigUpdate && GeneralUtility.CompareVersionString(strInkSystemConfigUpdateVersion, tempInkSystemConfigVersion) > 0)
				{
					_inkSystemConfigUpdateAvailable = true;
				}

				// A printhead update requires type support and a known oldest printhead version,
				// not 0.0.0.0.
				if (_printer.PrinterType.SupportPrintheadSoftwareUpdate && oldestPrintheadVersion != new Version(0,0,0,0) && GeneralUtility.CompareVersionString(strPrintheadSoftwareUpdateVersion, oldestPrintheadVersion.ToString()) > 0)
				{
					_printheadSoftwareUpdateAvailable = true;
				}
				#endregion

				#region Then, populate the UI
				//update firmware
				if (currentFirmwareNumber.Major == 0 && currentFirmwareNumber.Minor == 0 && currentFirmwareNumber.Revision == 0 && currentFirmwareNumber.Build == 0)
				{
					label_FirmwareVersionValue.Text = ThisUtils.GetResourceString("GLOBAL_UNKNOWN");
					label_FirmwareStatusLabel.Visible = false;
				}
				else
				{
					if (currentFirmwareNumber.MinorRevision == 0)
						label_FirmwareVersionValue.Text = currentFirmwareNumber.ToString(3);
					else
						label_FirmwareVersionValue.Text = currentFirmwareNumber.ToString();
					label_FirmwareStatusLabel.Visible = true;
					if (_firmwareUpdateAvailable)
					{
						bool isManualFirmwareUpdate = false;
						if (_printer != null && _printer.PrinterType != null)
							isManualFirmwareUpdate = _printer.PrinterType.SupportFirmwareUpdate;
						// When the printer type supports firmware update, the blue available
						// message is shown. Otherwise the _MANUAL message appears in dark red.
						if (isManualFirmwareUpdate)
						{
							label_FirmwareStatusLabel.Text = ThisUtils.GetResourceString("PRINTEREDITOR_VERSION_FIRMWAREAVAILABLE", strFirmwareUpdateVersion);
							label_FirmwareStatusLabel.ForeColor = Color.Blue;
						}
						else
						{
							label_FirmwareStatusLabel.Text = ThisUtils.GetResourceString("PRINTEREDITOR_VERSION_FIRMWAREAVAILABLE_MANUAL", strFirmwareUpdateVersion);
							label_FirmwareStatusLabel.ForeColor = Color.DarkRed;
						}
					}
					else
					{
						label_FirmwareStatusLabel.Text = ThisUtils.GetResourceString("PRINTEREDITOR_VERSION_FIRMWAREUPTODATE");
						label_FirmwareStatusLabel.ForeColor = this.label_PrinterTypeLabel.ForeColor;
					}
				}

				//update software
				if (currentSoftwareNumber.Major == 0 && currentSoftwareNumber.Minor == 0 && currentSoftwareNumber.Revision == 0 && currentSoftwareNumber.Build == 0)
				{
					label_SoftwareVersionValue.Text = ThisUtils.GetResourceString("GLOBAL_UNKNOWN");
					label_SoftwareStatusLabel.Visible = false;
				}
				else
				{
					if (currentSoftwareNumber.MinorRevision == 0)
						label_SoftwareVersionValue.Text = currentSoftwareNumber.ToString(3);
					else
						label_SoftwareVersionValue.Text = currentSoftwareNumber.ToString();
					if (_softwareUpdateAvailable)
					{
						label_SoftwareStatusLabel.Text = ThisUtils.GetResourceString("PRINTEREDITOR_VERSION_SOFTWAREAVAILABLE", strSoftwareUpdateVersion);
						label_SoftwareStatusLabel.ForeColor = Color.Blue;
					}
					else
					{
						label_SoftwareStatusLabel.Text = ThisUtils.GetResourceString("PRINTEREDITOR_VERSION_SOFTWAREUPTODATE");
						label_SoftwareStatusLabel.ForeColor = this.label_PrinterTypeLabel.ForeColor;
					}
				}

				//update ink system
				label_InkSystemConfigVersionValue.Visible = _printer.PrinterType.SupportInkSystemConfigUpdate;
				label_InkSystemConfigVersionLabel.Visible = _printer.PrinterType.SupportInkSystemConfigUpdate;
				label_InkSystemConfigStatusLabel.Visible = _printer.PrinterType.SupportInkSystemConfigUpdate;
				this.label_InkSystemConfigVersionValue.Text = _printer.InkSystemConfigVersion;

				if (_inkSystemConfigUpdateAvailable)
				{
					label_InkSystemConfigStatusLabel.Text = ThisUtils.GetResourceString("PRINTEREDITOR_VERSION_INKSYSTEMCONFIGAVAILABLE", strInkSystemConfigUpdateVersion);
					// Every branch sets the Tag. button_ApplyUpdate_Click reads it back as the
					// ink-system version for its confirmation text.
					label_InkSystemConfigStatusLabel.Tag = strInkSystemConfigUpdateVersion;
					label_InkSystemConfigStatusLabel.ForeColor = Color.Blue;
				}
				else
				{
					if (strInkSystemConfigUpdateVersion.Equals("E"))
					{
						label_InkSystemConfigStatusLabel.Text = ThisUtils.GetResourceString("PRINTEREDITOR_VERSION_INKSYSTEMERROR");
						label_InkSystemConfigStatusLabel.Tag = _printer.InkSystemConfigVersion;
						label_InkSystemConfigStatusLabel.ForeColor = Color.Red;
					}
					else
					{
						label_InkSystemConfigStatusLabel.Text = ThisUtils.GetResourceString("PRINTEREDITOR_VERSION_INKSYSTEMCONFIGUPTODATE");
						label_InkSystemConfigStatusLabel.Tag = _printer.InkSystemConfigVersion;
						label_InkSystemConfigStatusLabel.ForeColor = this.label_PrinterTypeLabel.ForeColor;
					}

				}

				//update printhead
				textBox_PrintheadSoftwareVersion.Visible = _printer.PrinterType.SupportPrintheadSoftwareUpdate;
				label_PrintheadSoftwareVersionLabel.Visible = _printer.PrinterType.SupportPrintheadSoftwareUpdate;
				label_PrintheadSoftwareStatusLabel.Visible = _printer.PrinterType.SupportPrintheadSoftwareUpdate && oldestPrintheadVersion != new Version(0, 0, 0, 0);

				_printheadSoftwareUpdateAvailable = false;
				label_PrintheadSoftwareStatusLabel.Visible = false;

				// The ink type is appended in brackets unless it is "N/A" or "ERROR", giving for
				// example "1.2.3  [type]".
				string versionString = _printer.PrintheadVersionString;
				string inkType = _printer.PrintheadInkType;
				if (inkType != "N/A" && inkType != "ERROR")
				{
					versionString += string.Format("  [{0}]", inkType);
				}
				textBox_PrintheadSoftwareVersion.Text = versionString;

				if (_printheadSoftwareUpdateAvailable)
				{
					label_PrintheadSoftwareStatusLabel.Text = ThisUtils.GetResourceString("PRINTEREDITOR_VERSION_PRINTHEADSOFTWAREAVAILABLE", strPrintheadSoftwareUpdateVersion);
					label_PrintheadSoftwareStatusLabel.ForeColor = Color.Blue;
				}
				else
				{
					label_PrintheadSoftwareStatusLabel.Text = ThisUtils.GetResourceString("PRINTEREDITOR_VERSION_PRINTHEADSOFTWAREUPTODATE");
					label_PrintheadSoftwareStatusLabel.ForeColor = this.label_PrinterTypeLabel.ForeColor;
				}

				// Runs last because the button state depends on the flags computed above.
				UpdateApplyUpdateButtonStatus();

				#endregion
			}
		}

		/// <summary>
		/// Updates the state of the apply update button
		/// </summary>
		private void UpdateApplyUpdateButtonStatus()
		{
			// Also called from connection events, which may arrive on another thread.
			if (this.InvokeRequired)
			{
				InvokeDelegate d = new InvokeDelegate(UpdateApplyUpdateButtonStatus);
				this.BeginInvoke(d);
			}
			else
			{
				bool isManualFirmwareUpdate = false;
				if (_printer != null && _printer.PrinterType != null)
					isManualFirmwareUpdate = _printer.PrinterType.SupportFirmwareUpdate;
				// Enabled for firmware (only when the type supports firmware update), software, or
				// ink-system updates, and never for a virtual printer. The printhead flag is not
				// part of this test. For example, firmware available without type support and
				// nothing else leaves the button disabled.
				button_ApplyUpdate.Enabled = (((_firmwareUpdateAvailable && isManualFirmwareUpdate) || _softwareUpdateAvailable) || (_inkSystemConfigUpdateAvailable)) && !_printer.IsVirtual;
			}
		}

		/// <summary>
		/// Returns false, with both outputs null, when Version.xml is absent from the updates
		/// folder. It also returns false after an error dialog when a selected item's local file is
		/// missing.
		/// </summary>
		private bool GetAvailableUpdates(out ProductItemVersionDataModel printerUpdateVersionData, out ProductItemVersionDataModel printerInkSystemUpdateVersionData)
		{
			bool retVal = false;

			printerUpdateVersionData = null;
			printerInkSystemUpdateVersionData = null;

			ProductVersionDataModel updateVersionData = new ProductVersionDataModel();
			string updateVersionFile = Host.UpdatesFolder + "Version.xml";
			if (File.Exists(updateVersionFile))
			{
				updateVersionData.LoadData(updateVersionFile, null, false);

				string printerProductId = _printer.PrinterType.PrintSoftwareId;
				// Program data is looked up only when a firmware, software or printhead update was
				// flagged. Ink-system data is fetched separately below.
				if (_firmwareUpdateAvailable || _softwareUpdateAvailable || _printheadSoftwareUpdateAvailable)
				{
					//get program
					List<ProductItemVersionDataModel> downloadVersions = new List<ProductItemVersionDataModel>();
					printerUpdateVersionData = updateVersionData.GetProductItemVersionData(printerProductId);
					if (printerUpdateVersionData != null)
					{
						downloadVersions.Add(printerUpdateVersionData);
						// The list holds the requested item first, followed by whatever
						// GetDependentProductItem adds for it.
						updateVersionData.GetDependentProductItem(printerProductId, downloadVersions);

						string currentSoftwareVersion = _printer.Configuration.GetProperty(PrinterConfigurationModel.SYSTEM_INFORMATION_SECTION, "software_version", string.Empty);
						// Scanning from the end picks the last entry newer than the installed
						// software. With entries [3.0, 2.5, 2.0] and installed 2.2, 2.5 is chosen.
						// If no entry is newer, the requested item remains selected.
						for (int i = downloadVersions.Count - 1; i >= 0; i--)
						{
							ProductItemVersionDataModel versionData = downloadVersions[i];
							if (GeneralUtility.CompareVersionString(versionData.SoftwareVersion, currentSoftwareVersion) > 0)
							{
								printerUpdateVersionData = versionData;
								break;
							}
						}
					}

					// When a dependent item was chosen instead of the requested one and its file
					// exists, the user is warned to install that version first.
					if (printerUpdateVersionData != null && printerUpdateVersionData.LocalFilenameExists && printerUpdateVersionData != downloadVersions[0])
					{
						GeneralUtility.ShowWarning(this, ThisUtils.GetResourceString("PRINTERCONFIG_WARNING_INSTALLDEPENDENTFIRST", printerUpdateVersionData.SoftwareVersion));
					}
				}

				//get ink system update files
				if (_inkSystemConfigUpdateAvailable)
				{
					printerInkSystemUpdateVersionData = updateVersionData.GetProductItemVersionData(printerProductId + "InkSystem");
				}

				retVal = true;
			}

			//check files existed...
			if ((printerUpdateVersionData != null && !printerUpdateVersionData.LocalFilenameExists) ||
				(printerInkSystemUpdateVersionData != null && !printerInkSystemUpdateVersionData.LocalFilenameExists))
			{
				GeneralUtility.ShowError(this, ThisUtils.GetResourceString("PRINTERCONFIG_ERROR_UPDATEFILENOTFOUND"));
				retVal = false;
			}

			return retVal;
		}

		private void button_ApplyUpdate_Click(object sender, System.EventArgs e)
		{
			ProductItemVersionDataModel printerUpdateVersionData = null;
			ProductItemVersionDataModel printerInkSystemUpdateVersionData = null;
			// Stops silently if Version.xml is missing. A missing update file has already been
			// reported by GetAvailableUpdates.
			if (!GetAvailableUpdates(out printerUpdateVersionData, out printerInkSystemUpdateVersionData))
				return;

			//get new version data for confirmation
			PrintheadTypeModel type = _printer.Printheads[0].GetPrintheadType();

			string currentSoftwareVersion = _printer.Configuration.GetProperty(PrinterConfigurationModel.SYSTEM_INFORMATION_SECTION, "software_version", "0.0.0");
			string currentFirmwareVersion = _printer.Configuration.GetProperty(PrinterConfigurationModel.SYSTEM_INFORMATION_SECTION, "firmware_version", "0.0.0");
			// GetOldestPrintheadVersion is read again here rather than reusing the earlier status
			// computation.
			string currentPrintheadVersion = _printer.GetOldestPrintheadVersion().ToString();

			if (currentPrintheadVersion.StartsWith("0.0.0")) currentPrintheadVersion = "999999"; //on error

			string newSoftwareVersion = string.Empty;
			string newFirmwareVersion = string.Empty;
			string newPrintheadVersion = string.Empty;

			bool fwIsNewer = false, swIsNewer = false, phIsNewer = false;
			if (printerUpdateVersionData != null)
			{
				newFirmwareVersion = type != null ? printerUpdateVersionData.GetFirmwareVersion(type.FWVersionFlag) : string.Empty;
				newSoftwareVersion = printerUpdateVersionData.SoftwareVersion;
				newPrintheadVersion = printerUpdateVersionData.PrintheadSoftwareVersion;

				// Software counts as changed on any difference, downgrades included. Firmware and
				// printhead versions must be strictly greater.
				if (GeneralUtility.CompareVersionString(newSoftwareVersion, currentSoftwareVersion) != 0) swIsNewer = true;
				if (GeneralUtility.CompareVersionString(newFirmwareVersion, currentFirmwareVersion) > 0) fwIsNewer = true;
				if (GeneralUtility.CompareVersionString(newPrintheadVersion, currentPrintheadVersion) > 0) phIsNewer = true;
			}

			if (printerUpdateVersionData != null || printerInkSystemUpdateVersionData != null)
			{
				string message;
				// A manual-install item or a too-low Orion version only produces a warning, and
				// nothing is installed.
				if (printerUpdateVersionData != null && printerUpdateVersionData.InstallMethod == ProductItemVersionDataModel.ProductInstallMethodEnum.Manual)
				{
					message = ThisUtils.GetResourceString("PRINTERCONFIG_WARNING_MANUALVERSION", printerUpdateVersionData.Version, Host.ReBrandHelperInstance.GetCompanyNameWithEnglish());
					GeneralUtility.ShowWarning(this, message);
				}
				else if (printerUpdateVersionData != null && !printerUpdateVersionData.IsOrionVersionOKToInstall())
				{
					message = ThisUtils.GetResourceString("PRINTERCONFIG_WARNING_ORIONTOOLOW", printerUpdateVersionData.DependentOrionVersion);
					GeneralUtility.ShowWarning(this, message);
				}
				else
				{
					// Builds one bullet line per pending change, separated by newlines, for the
					// confirmation prompt.
					List<int> phIndex = new List<int>();
					StringBuilder messageBuilder = new StringBuilder();

					if (swIsNewer)
					{
						if (messageBuilder.Length > 0) messageBuilder.Append("\n");
						messageBuilder.Append("* " + ThisUtils.GetResourceString("PRINTERCONFIG_INFO_SOFTWAREVERSION", newSoftwareVersion));
					}

					if (fwIsNewer)
					{
						if (messageBuilder.Length > 0) messageBuilder.Append("\n");
						messageBuilder.Append("* " + ThisUtils.GetResourceString("PRINTERCONFIG_INFO_FIRMWAREVERSION", newFirmwareVersion));
					}

					if (phIsNewer)
					{
						string[] oldPHVersions = _printer.PrintheadVersions;
						// Printheads are numbered from 1 in the message, and empty version slots
						// are skipped. With versions ["1.0", "", "1.2"] and new "1.1", only
						// printhead 1 is listed.
						for (int i = 0; i < oldPHVersions.Length; i++)
						{
							if (!String.IsNullOrEmpty(oldPHVersions[i]))
							{
								if (GeneralUtility.CompareVersionString(newPrintheadVersion, oldPHVersions[i]) > 0)
								{
									if (messageBuilder.Length > 0) messageBuilder.Append("\n");
									messageBuilder.Append("* " + ThisUtils.GetResourceString("PRINTERCONFIG_INFO_PRINTHEADSOFTWAREVERSION", newPrintheadVersion, (i + 1)));
									phIndex.Add(i + 1);
								}
							}
						}
					}

					if (printerInkSystemUpdateVersionData != null)
					{
						if (messageBuilder.Length > 0) messageBuilder.Append("\n");
						// Uses the Tag set by PopulatePrinterSoftwareFirmwareVersionInformation,
						// which holds the offered ink-system version when an update is available.
						string inkSystemConfigVersion = label_InkSystemConfigStatusLabel.Tag.ToString();
						messageBuilder.Append("* " + ThisUtils.GetResourceString("PRINTERCONFIG_INFO_INKSYSTEMCONFIGVERSION", inkSystemConfigVersion));
					}

					// A reboot notice is added if either item requires it. Types that need a power
					// cycle get the power-cycle text instead.
					bool isReboot = false;
					if (printerUpdateVersionData != null)
						isReboot |= printerUpdateVersionData.RebootRequired;
					if (printerInkSystemUpdateVersionData != null)
						isReboot |= printerInkSystemUpdateVersionData.RebootRequired;

					string reboot = string.Empty;
					if (isReboot)
					{
						if (_printer.PrinterType.PowerCycleRequiredOnUpdate)
							reboot = ThisUtils.GetResourceString("PRINTERCONFIG_WARNING_APPLYUPDATES_POWERCYCLE");
						else
							reboot = ThisUtils.GetResourceString("PRINTERCONFIG_WARNING_APPLYUPDATES_REBOOT");
					}


					message = ThisUtils.GetResourceString("PRINTERCONFIG_WARNING_APPLYUPDATES", messageBuilder.ToString(), reboot);

					if (GeneralUtility.YesToPrompt(this, message))
					{
						using(PrinterUpdateMonitorForm form = new PrinterUpdateMonitorForm())
						{
							// When Initialize fails, the monitor is never shown and the form is
							// only closed.
							if (form.Initialize(_printer, printerUpdateVersionData, printerInkSystemUpdateVersionData))
							{
								form.ShowUI(this);

								bool hasFW, hasSW, hasPH, hasIs;
								// The out arguments come in the order firmware, software, ink
								// system, printhead, which differs from their declaration order
								// above.
								if (form.AnyUpdateSuccessful(out hasFW, out hasSW, out hasIs, out hasPH))
								{
									messageBuilder.Clear();
									if (hasFW)
									{
										if (messageBuilder.Length > 0) messageBuilder.Append("\n");
										messageBuilder.Append("* " + ThisUtils.GetResourceString("PRINTERCONFIG_INFO_FIRMWAREUPDATED", newFirmwareVersion));
									}
									if (hasSW)
									{
										if (messageBuilder.Length > 0) messageBuilder.Append("\n");
										messageBuilder.Append("* " + ThisUtils.GetResourceString("PRINTERCONFIG_INFO_SOFTWAREUPDATED", newSoftwareVersion));
									}
									if (hasPH)
									{
										if (messageBuilder.Length > 0) messageBuilder.Append("\n");
										messageBuilder.Append("* " + ThisUtils.GetResourceString("PRINTERCONFIG_INFO_PRINTHEADSOFTWAREUPDATED", newPrintheadVersion));
									}
									if (hasIs && printerInkSystemUpdateVersionData != null)
									{
										if (messageBuilder.Length > 0) messageBuilder.Append("\n");
										messageBuilder.Append("* " + ThisUtils.GetResourceString("PRINTERCONFIG_INFO_INKSYSTEMCONFIGUPDATED", printerInkSystemUpdateVersionData.Version));
									}


									// The configuration is reloaded from the printer only when at
									// least one successful update was listed.
									if (messageBuilder.Length > 0)
									{
										GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("PRINTERCONFIG_WARNING_RELOADCONFIGAFTERUPDATE", messageBuilder.ToString()));
										Host.PrinterConnectionPanelInstance.ReloadConfig(_printer, true);
									}
								}
							}

							// Explicit Close before the using block disposes the monitor form.
							form.Close();
						}
					}
				}
			}
		}

		private void button_Setup_SYSID_Click(object sender, EventArgs e)
		{
			// The feature is checked again because the button state may be stale after a
			// configuration change.
			if (_printer.IsFeatureSupported(PrinterFeatureEnum.Have_SYSID))
			{
				using (PrinterSysIDEditorForm form = new PrinterSysIDEditorForm())
				{
					// The dialog edits the list taken from the shared buffer. Only on confirmation
					// is the result written back and the printer marked modified.
					List<string> sysIDs = _configuration.GetSysIDs();
					form.SetData(sysIDs);
					if (form.EditDataUI(this))
					{
						sysIDs = form.GetData() as List<string>;
						_configuration.SetSysIDs(sysIDs);
						_printer.SetModifiedFlag(true);
					}
				}
			}
		}


		private void button_OperatorPasscode_Click(object sender, EventArgs e)
		{
			bool show = _printer.IsFeatureSupported(PrinterFeatureEnum.Login_Menu) || _printer.IsFeatureSupported(PrinterFeatureEnum.Login_Passcode_Menu);
			if (show)
			{
				// sendNow is passed as the negation of IsConnected.
				bool sendNow = !_printer.PrinterConnection.IsConnected();
				Host.PrinterConnectionPanelInstance.SetOperatorPasscode(_printer, sendNow);
			}
		}

		#endregion

		#region IDocumentView Members
		/// <summary>
		/// Empty accessors discard subscriptions, because this view has no internal selection,
		/// editing or undo buffer to report.
		/// </summary>
		public event EventHandler DocumentInternalSelectionChanged
		{
			add { }
			remove { }
		}

		public event EventHandler DocumentItemBeginEdit
		{
			add { }
			remove { }
		}

		public event EventHandler UndoBufferChanged
		{
			add { }
			remove { }
		}

		public event SelectionMovingByMouseDelegate SelectionMovingByMouse
		{
			add { }
			remove { }
		}

		void IDocumentView.Close()
		{
			// Forwards to Form.Close, which raises FormClosed and so runs the unsubscribe and
			// unplug cleanup.
			this.Close();
		}
		#endregion
	}
}

/*
 * Shows a modal dialog that lists printers from the printer manager and lets the user pick one by
 * row selection or several by check boxes. The caller passes options to SelectDataUI, which stores
 * them in fields before ShowDialog. The Load handler then builds _allPrinters from those fields,
 * and LoadPrinterList turns it into list rows, pre-checking the ids given earlier through SetData.
 * In online-only mode the refresh path rebuilds _allPrinters from online detection, either on
 * click or automatically when the dialog is shown. After OK, GetData returns the chosen ids, the
 * option check box state and the chosen models; column clicks keep a signed sort column in
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using IPAddressControlLib;
using NorleRio.Orion.Utility;

using NorleRio.Orion.Model;

using NorleRio.Orion.Communication;

namespace NorleRio.Orion.UI
{
    public class PrintersSelectorForm : OrionFormBase, IDataSelectorUI
    {
        #region constant variables

        /// <summary>
        /// These indexes must follow the column order given to Columns.AddRange in
        /// InitializeComponent, because LoadPrinterList writes sub-items and
        /// PrinterListItemComparer reads them by these positions. Index 0 is the item's own text
        /// cell, which shows only the status image.
        /// </summary>
        private const int StatusIconColumnIndex = 0;
        private const int PrinterNameColumnIndex = 1;
        private const int PrinterTypeColumnIndex = 2;
        private const int PrinterSerialNoColumnIndex = 3;
        private const int IpAddressColumnIndex = 4;
        private const int HeadTypeColumnIndex = 5;
        private const int HeadsColumnIndex = 6;
        private const int JetsColumnIndex = 7;
        private const int SWVersioColumnIndex = 8;
        private const int FWVersioColumnIndex = 9;
   
        #endregion

        #region IDataSelector members

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the container that owns the two image lists before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, takes their text, sizes and images from the form's resources, and
        /// wires the event handlers. The key names given to printerStatusImageList must match the
        /// keys returned by GetPrinterStatusImageKey, and their order (connected, online, offline,
        /// virtual) sets how the status column sorts.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintersSelectorForm));
            this.mainTableLayoutPanel = new TableLayoutPanel();
            this.printersListView = new ListView();
            this.Result = new ColumnHeader();
            this.Printer = new ColumnHeader();
            this.Type = new ColumnHeader();
            this.SerialNo = new ColumnHeader();
            this.IP = new ColumnHeader();
            this.HeadType = new ColumnHeader();
            this.Heads = new ColumnHeader();
            this.Jets = new ColumnHeader();
            this.SWVersion = new ColumnHeader();
            this.FWVersion = new ColumnHeader();
            this.printerStatusImageList = new ImageList(this.components);
            this.selectStateImageList = new ImageList(this.components);
            this.buttonTableLayoutPanel = new TableLayoutPanel();
            this.refreshButton = new Button();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.optionCheckBox = new CheckBox();
            this.descriptionLabel = new Label();
            this.mainTableLayoutPanel.SuspendLayout();
            this.buttonTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.printersListView, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.buttonTableLayoutPanel, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.descriptionLabel, 0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.SizeChanged += new EventHandler(this.mainTableLayoutPanel_SizeChanged);
            // 
            // printersListView
            // 
            this.printersListView.CheckBoxes = true;
            this.printersListView.Columns.AddRange(new ColumnHeader[] {
                this.Result,
                this.Printer,
                this.Type,
                this.SerialNo,
                this.IP,
                this.HeadType,
                this.Heads,
                this.Jets,
                this.SWVersion,
                this.FWVersion});
            resources.ApplyResources(this.printersListView, "printersListView");
            this.printersListView.FullRowSelect = true;
            this.printersListView.HideSelection = false;
            this.printersListView.MultiSelect = false;
            this.printersListView.Name = "printersListView";
            this.printersListView.SmallImageList = this.printerStatusImageList;
            this.printersListView.StateImageList = this.selectStateImageList;
            this.printersListView.UseCompatibleStateImageBehavior = false;
            this.printersListView.View = View.Details;
            this.printersListView.ColumnClick += new ColumnClickEventHandler(this.printersListView_ColumnClick);
            // 
            // columns
            // 
            resources.ApplyResources(this.Result, "Result");
            resources.ApplyResources(this.Printer, "Printer");
            resources.ApplyResources(this.Type, "Type");
            resources.ApplyResources(this.SerialNo, "SerialNo");
            resources.ApplyResources(this.IP, "IP");
            resources.ApplyResources(this.HeadType, "HeadType");
            resources.ApplyResources(this.Heads, "Heads");
            resources.ApplyResources(this.Jets, "Jets");
            resources.ApplyResources(this.SWVersion, "SWVersion");
            resources.ApplyResources(this.FWVersion, "FWVersion");
            // 
            // printerStatusImageList
            // 
            this.printerStatusImageList.ImageStream = (ImageListStreamer)resources.GetObject("printerStatusImageList.ImageStream");
            this.printerStatusImageList.TransparentColor = Color.Transparent;
            this.printerStatusImageList.Images.SetKeyName(0, "connectedPrinter");
            this.printerStatusImageList.Images.SetKeyName(1, "onlinePrinter");
            this.printerStatusImageList.Images.SetKeyName(2, "offlinePrinter");
            this.printerStatusImageList.Images.SetKeyName(3, "virtualPrinter");
            // 
            // selectStateImageList
            // 
            this.selectStateImageList.ImageStream = (ImageListStreamer)resources.GetObject("selectStateImageList.ImageStream");
            this.selectStateImageList.TransparentColor = Color.Transparent;
            this.selectStateImageList.Images.SetKeyName(0, "unchecked");
            this.selectStateImageList.Images.SetKeyName(1, "checked");
            // 
            // buttonTableLayoutPanel
            // 
            resources.ApplyResources(this.buttonTableLayoutPanel, "buttonTableLayoutPanel");
            this.buttonTableLayoutPanel.Controls.Add(this.refreshButton, 1, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.okButton, 2, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.cancelButton, 3, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.optionCheckBox, 0, 0);
            this.buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
            // 
            // refreshButton
            // 
            resources.ApplyResources(this.refreshButton, "refreshButton");
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new EventHandler(this.refreshButton_Click);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // optionCheckBox
            // 
            resources.ApplyResources(this.optionCheckBox, "optionCheckBox");
            this.optionCheckBox.Name = "optionCheckBox";
            this.optionCheckBox.UseVisualStyleBackColor = true;
            // 
            // descriptionLabel
            // 
            resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
            this.descriptionLabel.Name = "descriptionLabel";
            // 
            // PrintersSelectorForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintersSelectorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.PrintersSelectorForm_Load);
            this.Shown += new EventHandler(this.PrintersSelectorForm_Shown);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.buttonTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private TableLayoutPanel mainTableLayoutPanel;
        private ListView printersListView;
        private ColumnHeader Result;
        private ColumnHeader Printer;
        private ColumnHeader Type;
        private ColumnHeader SerialNo;
        private ColumnHeader IP;
        private TableLayoutPanel buttonTableLayoutPanel;
        private Button okButton;
        private Button cancelButton;
        private Label descriptionLabel;
        private ImageList printerStatusImageList;
        private CheckBox optionCheckBox;
        private ColumnHeader Heads;
        private ColumnHeader Jets;
        private ColumnHeader HeadType;
        /// <summary>
        /// Filled either directly from the printer manager or by
        /// printerDetector_ProcessCompletedEvent. The refresh handler reads it right after
        /// BeginPrinterDetect returns, so detected printers are added only if the completion event
        /// has set it by that point.
        /// </summary>
        private List<PrinterDetectData> _detectedOnlinePrinterDataList = null;
        private Button refreshButton;
        private ColumnHeader SWVersion;
        private ColumnHeader FWVersion;
        private ImageList selectStateImageList;

        #region UI Data

        /// <summary>
        /// Seeded by SetData, used by LoadPrinterList to pre-select rows, and rewritten from the
        /// list by GetUIData when OK is pressed.
        /// </summary>
        private List<string> _selectedPrinterIds = new List<string>();
        private List<PrinterModel> _selectedPrinters = new List<PrinterModel>();

        /// <summary>
        /// Carries the option check box state in through SetData and out through GetData.
        /// </summary>
        private bool _checkOption = false;

        #endregion

        /// <summary>
        /// Stays null until the Load handler builds it, and a list that already exists is kept at
        /// Load. refreshButton_Click clears it and refills it from the online printers.
        /// </summary>
        private List<PrinterModel> _allPrinters = null;
      
        #endregion

        /// <summary>
        /// When true, the choice is made by row selection and check boxes are hidden. Otherwise the
        /// checked rows are used.
        /// </summary>
        private bool _singleSelection = false;
        /// <summary>
        /// Printers whose Id matches one of these, ignoring case, are left out of both the initial
        /// list and the refreshed list.
        /// </summary>
        private List<PrinterModel> _excludingPrinters = new List<PrinterModel>();
        private PrinterModel _matchingPrinter = null;
        private bool _printheadExactMatch = false;
        private bool _includeVirtual = true;
        private bool _onlineOnly = false;

        /// <summary>
        /// When false, pressing OK with nothing chosen shows an error and keeps the dialog open.
        /// </summary>
        private bool _allowSelectNone = false;

        /// <summary>
        /// When true, refresh shows only online printers the manager already knows. When false, it
        /// also runs network detection and adds printers found there.
        /// </summary>
        private bool _registeredPrintersOnly = true;

        #region constructor destructor

        public PrintersSelectorForm()
        {            
            InitializeComponent();
        }

        #endregion

        #region private method

        /// <summary>
        /// Get printers in the PrintersManager which are matched the printer type of input printer
        /// </summary>
        private static List<PrinterModel> GetMatchedPrinterList(PrinterModel printerToMatch, List<PrinterModel> excludingPrinters, bool printheadExactMatch, bool includeVirtualPrinter)
        {
            List<PrinterModel> printersList = new List<PrinterModel>();
            foreach (PrinterModel p in Host.PrinterManagerInstance.Printers)
            {
                // Virtual printers are dropped first when they are not wanted; a null
                // printerToMatch accepts every printer type.
                if (includeVirtualPrinter || !p.IsVirtual)
                {
                    if (printerToMatch == null || PrinterModel.PrinterTypeMatch(p, printerToMatch, printheadExactMatch,-1))
                    {                        
                        bool found = true;
                        // The exclusion test compares Ids without regard to case, so excluding
                        // "P01" also drops a printer with Id "p01".
                        if (excludingPrinters != null && excludingPrinters.Count > 0)
                        {
                            foreach (PrinterModel tp in excludingPrinters)
                            {
                                if (p.Id.Equals(tp.Id, StringComparison.OrdinalIgnoreCase))
                                {
                                    found = false;
                                    break;
                                }
                            }
                        }
                        if (found) printersList.Add(p);
                    }
                }
            }
            return printersList;            
        }

        /// <summary>
        /// Enables double buffering on the list, builds the printer list once, then pushes the
        /// stored state into the controls.
        /// </summary>
        private void PrintersSelectorForm_Load(object sender, EventArgs e)
        {
            GeneralUtility.SetControlDoubleBuffered(printersListView);

            if (_allPrinters == null)
            {                
                _allPrinters = GetMatchedPrinterList(_matchingPrinter, _excludingPrinters, _printheadExactMatch, _includeVirtual);
            }
                      
            UpdateUIData();
        }

        /// <summary>
        /// In online-only mode this may refresh the list as soon as the dialog appears. Holding
        /// Shift inverts the setting: with RefreshPrinterListOnMessageSend true, the list refreshes
        /// unless Shift is held; with it false, the list refreshes only while Shift is held.
        /// </summary>
        private void PrintersSelectorForm_Shown(object sender, EventArgs e)
        {
            if (_onlineOnly)
            {
                bool shiftKeyDown = Host.IsShiftKeyPressed();
                if ((Host.Settings.RefreshPrinterListOnMessageSend && !shiftKeyDown) || (!Host.Settings.RefreshPrinterListOnMessageSend && shiftKeyDown))
                {
                    // Runs the refresh handler through Invoke with this form as sender and null
                    // event arguments; the handler does not read its arguments.
                    this.Invoke(new EventHandler(refreshButton_Click), new object[] { this, null });
                }               
            }
        }

        private void mainTableLayoutPanel_SizeChanged(object sender, EventArgs e)
        {
            if (printersListView.Visible)
            {
                // The printer name column index is passed to the column resize helper; nothing is
                // resized while the list is hidden.
                GeneralUtility.AutoResizeListViewColumns(printersListView, PrinterNameColumnIndex);
            }
        }

        /// <summary>
        /// Rebuilds _allPrinters from printers that are online now, then keeps each one only if it
        /// passes the same type-match and exclusion tests GetMatchedPrinterList applies. Printers
        /// that are not online drop out of the list.
        /// </summary>
        private void refreshButton_Click(object sender, EventArgs e)
        {
            // Refresh is only meaningful in online-only mode, where the button is also the only
            // visible way to reach it.
            if (!_onlineOnly) return;

            if (!PrinterDetectorProgressMonitorForm.IsNICAvailable(this, true)) return;
            
            Cursor.Current = Cursors.WaitCursor;

            // Empties the list and repaints it before the lookup, so the user sees an empty list
            // with a changed title while detection runs.
            _allPrinters.Clear();
            LoadPrinterList(null);
            this.Update(); //refresh current UI


            // The original title is saved here and restored after the list is reloaded.
            string title = this.Text;
            this.Text = string.Format("{0} - {1}", this.Text, ThisUtils.GetResourceString("PRINTERSSELECTOR_TITLE_REFRESHPRINTERLIST"));


            PrinterManager pm = Host.PrinterManagerInstance;
            _detectedOnlinePrinterDataList = null;


            //refresh _detectedOnlinePrinterDataList
            if (!_registeredPrintersOnly)
            {
                PrinterDetector printerDetector = new PrinterDetector();
                printerDetector.PrinterDetectCompleteEvent += printerDetector_ProcessCompletedEvent;


                PrinterDetectorOption printerDetectorOption = null;
                if (Host.Settings.ScanIPMode)
                {
                    // Scanning an IP range uses twice the standard connect timeout; the multicast
                    // branch uses the standard timeout.
                    printerDetectorOption = new PrinterDetectorOption(Host.Settings.StartIP, Host.Settings.EndIP, Host.Settings.ExtraIPs, Host.Settings.PrinterPort, true);
                    printerDetectorOption.ConnectTimeout = (int)(CommunicationTimeout.ConnectTimeout) * 2;
                }
                else
                {
                    printerDetectorOption = new PrinterDetectorOption(Host.Settings.MulticastIp, Host.Settings.MulticastPort, Host.Settings.MulticastNIC, Host.Settings.PrinterPort, true);
                    printerDetectorOption.ConnectTimeout = (int)(CommunicationTimeout.ConnectTimeout);
                }

                printerDetectorOption.UdpMulticastTimeout = (int)(CommunicationTimeout.MulticastTimeout);
                printerDetectorOption.ProgressMonitor = new PrinterDetectorProgressMonitorForm();
                printerDetector.BeginPrinterDetect(printerDetectorOption, this);
            }
            else
            {
                // With registered printers only, the manager's own online list is used and no
                // network detection is started.
                _detectedOnlinePrinterDataList = pm.GetOnlinePrintersList(false);
            }

            if (_detectedOnlinePrinterDataList != null)
            {
                PrinterModel item;
                foreach (PrinterDetectData d in _detectedOnlinePrinterDataList)
                {
                    item = pm.GetItem(d.Printer.Id);
                    // A detected printer the manager does not know is kept only when unregistered
                    // printers are allowed. It gets a new model, copied without configuration,
                    // whose Id is its serial number.
                    if (item == null && !_registeredPrintersOnly)
                    {
                        item = new PrinterModel();
                        item.CopyWithoutConfiguration(d.Printer);
                        item.Id = d.Printer.SerialNo;
                    }
                    if (item != null)
                    {
                        //check printer type
                        bool found = true;
                        // found starts true so that the type-match test and the exclusion test can
                        // each veto the printer in turn.
                        if (found && _matchingPrinter != null)
                        {
                            if (!PrinterModel.PrinterTypeMatch(item, _matchingPrinter, _printheadExactMatch, -1))
                            {
                                found = false;
                            }
                        }

                        if (found && _excludingPrinters != null)
                        {
                            foreach (PrinterModel tp in _excludingPrinters)
                            {
                                if (item.Id.Equals(tp.Id, StringComparison.OrdinalIgnoreCase))
                                {
                                    found = false;
                                    break;
                                }
                            }
                        }
                        if (found) _allPrinters.Add(item);
                    }
                }                
            }

            // Reloads the rows with the remembered selection so that earlier choices stay checked
            // after a refresh.
            LoadPrinterList(_selectedPrinterIds);

            //recover text
            this.Text = title;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Unsubscribes from the detector so it is not called again. Only a run that ended with
        /// Complete leaves a copy of the detected list; any other outcome clears the list to null.
        /// </summary>
        void printerDetector_ProcessCompletedEvent(object sender, PrinterDetectCompleteEventArgs e)
        {
            PrinterDetector printerDetector = sender as PrinterDetector;
            if (printerDetector != null)
            {
                printerDetector.PrinterDetectCompleteEvent -= printerDetector_ProcessCompletedEvent;
                printerDetector = null;
            }

            if (e.CompleteFlag == ProcessCompleteTypeEnum.Complete)
            {
                _detectedOnlinePrinterDataList = new List<PrinterDetectData>(e.PrinterDetectDataList);
            }
            else
            {
                _detectedOnlinePrinterDataList = null;
            }
        }

        /// <summary>
        /// The dialog closes with OK only when GetUIData accepts the choice; otherwise it stays
        /// open with the error shown.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (GetUIData())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }


        #region operate UI

        /// <summary>
        /// Copies the stored selection and option state into the controls; the refresh button is
        /// shown only in online-only mode.
        /// </summary>
        private void UpdateUIData()
        {
            LoadPrinterList(_selectedPrinterIds);

            optionCheckBox.Checked = _checkOption;

            refreshButton.Visible = _onlineOnly;
        }

        /// <summary>
        /// Looks up the printer in the manager by serial number and picks one key by priority:
        /// connected, then online (its serial appears in the detected list), then virtual, then
        /// offline. A printer the manager does not know is always shown as online, which covers
        /// models created from detection data.
        /// </summary>
        private string GetPrinterStatusImageKey(PrinterModel printer, List<PrinterDetectData> onlinePrintersList)
        {
            string printerId = printer.SerialNo;
            PrinterModel p = Host.PrinterManagerInstance.GetItem(printerId);
            string imageKey = string.Empty;
            if (p != null)
            {
                if (p.PrinterConnection.IsConnected()) imageKey = "connectedPrinter";
                else
                {
                    if (onlinePrintersList != null)
                    {
                        foreach (PrinterDetectData dd in onlinePrintersList)
                        {
                            if (printerId.Equals(dd.Printer.SerialNo, StringComparison.OrdinalIgnoreCase))
                            {
                                imageKey = "onlinePrinter";
                                break;
                            }
                        }
                    }
                }
                if (string.IsNullOrEmpty(imageKey))
                {
                    if (p.IsVirtual) imageKey = "virtualPrinter";
                    else imageKey = "offlinePrinter";
                }
            }
            else
            {
                imageKey = "onlinePrinter";
            }
            return imageKey;
        }

        /// <summary>
        /// Rebuilds every row from _allPrinters inside BeginUpdate/EndUpdate. Online status comes
        /// from the manager's previous online list, not from the refresh that may be running. Any
        /// exception while filling is swallowed, but sorting and EndUpdate still run in finally.
        /// </summary>
        private void LoadPrinterList(List<string> selectedPrinters)
        {
            try
            {
                printersListView.BeginUpdate();
                
                
                printersListView.Items.Clear();

                List<PrinterDetectData> onlinePrintersList = Host.PrinterManagerInstance.GetPreviousOnlinePrintersList();

                if (_allPrinters != null)
                {
                    
                    
                    ListViewItem item;
                    PrintheadTypeModel headType;
                    foreach (PrinterModel p in _allPrinters)
                    {
                        item = new ListViewItem();
                        item.Text = string.Empty;

                        //ensure the item have enough colums
                        while (item.SubItems.Count < printersListView.Columns.Count) item.SubItems.Add(string.Empty);

                       
                        printersListView.Items.Add(item);


                        item.ImageKey = GetPrinterStatusImageKey(p, onlinePrintersList);
                        item.UseItemStyleForSubItems = false;
                        item.Tag = p;

                        headType = null;
                        // The head type shown is that of the first printhead; printers without
                        // printheads get an empty cell.
                        if (p.Printheads.Count > 0) headType = p.Printheads[0].GetPrintheadType();

                        
                        item.SubItems[PrinterNameColumnIndex].Text = p.PrettyName;
                        // Shows the resolved printer type Id when the model has one, otherwise the
                        // raw type id it stores.
                        item.SubItems[PrinterTypeColumnIndex].Text = (p.PrinterType != null) ? p.PrinterType.Id: p.PrinterTypeId;
                        item.SubItems[HeadTypeColumnIndex].Text = (headType != null) ? headType.DisplayName : string.Empty;
                        // A zero head or jet count shows as an empty cell, which the sorter parses
                        // back as 0.
                        item.SubItems[HeadsColumnIndex].Text = (p.Heads > 0) ? p.Heads.ToString() : string.Empty;
                        item.SubItems[JetsColumnIndex].Text = (p.Jets > 0) ? p.Jets.ToString() : string.Empty;
                        item.SubItems[PrinterSerialNoColumnIndex].Text = p.SerialNo;
                        item.SubItems[IpAddressColumnIndex].Text = p.IP;
                        item.SubItems[SWVersioColumnIndex].Text = p.Version;
                        item.SubItems[FWVersioColumnIndex].Text = p.FirmwareVersion;

                        //pre-select item
                        if (selectedPrinters != null)
                        {
                            foreach (string s in selectedPrinters)
                            {
                                // Preselection compares each given string with the printer's
                                // serial number, ignoring case. In single-selection mode the row
                                // is selected; otherwise it is checked.
                                if (p.SerialNo.Equals(s, StringComparison.OrdinalIgnoreCase))
                                {
                                    if (!_singleSelection) item.Checked = true;
                                    else item.Selected = true;
                                    break;
                                }
                            }
                        }
                    }
                }                
                                
                
                GeneralUtility.AutoResizeListViewColumns(printersListView, PrinterNameColumnIndex);
            }
            catch
            {
            }
            finally
            {
                SortPrinterList();
                //always do EndUpdate
                printersListView.EndUpdate();
            }
        }

        #endregion

        #region get data from UI

        /// <summary>
        /// Collects the chosen printers into _selectedPrinterIds and _selectedPrinters from
        /// SelectedItems in single mode and from CheckedItems otherwise, storing each model's Id.
        /// An empty choice that is not allowed raises an exception whose message is shown, after
        /// which focus returns to the list and false is returned.
        /// </summary>
        private bool GetUIData()
        {
            try
            {
                _selectedPrinterIds.Clear();
                _selectedPrinters.Clear();
                PrinterModel printer;
                if (_singleSelection)
                {
                    foreach (ListViewItem item in printersListView.SelectedItems)
                    {
                        printer = item.Tag as PrinterModel;
                        if (printer != null)
                        {
                            _selectedPrinterIds.Add(printer.Id);
                            _selectedPrinters.Add(printer);
                        }
                    }
                }
                else
                {
                    foreach (ListViewItem item in printersListView.CheckedItems)
                    {
                        printer = item.Tag as PrinterModel;
                        if (printer != null)
                        {
                            _selectedPrinterIds.Add(printer.Id);
                            _selectedPrinters.Add(printer);
                        }
                    }
                }

                if (_selectedPrinterIds.Count == 0 && !_allowSelectNone)
                {
                    throw new Exception(ThisUtils.GetResourceString("SELECTPRINTER_ERROR_NOSELECTION"));
                }

                _checkOption = optionCheckBox.Checked;
                return true;
            }
            catch (Exception mscError)
            {
                if (!string.IsNullOrEmpty(mscError.Message))
                {
                    GeneralUtility.ShowError(this, mscError.Message, null);
                    printersListView.Focus();
                }                
            }
            return false;
        }

        #endregion

        #endregion

        #region IDataSelectorUI Members

        /// <summary>
        /// Accepts either a plain string array of ids or an object array of {string[] ids, bool
        /// option}. The ids are appended to the current list, not swapped in.
        /// </summary>
        public void SetData(object args)
        {         
            if (args is string[])
            {
                string[] data = args as string[];                
                _selectedPrinterIds.AddRange(data);
            }
            else
            {
                object[] data = args as object[];
                if (data != null)
                {
                    if (data.Length > 0)
                    {
                        string[] data2 = data[0] as string[];
                        _selectedPrinterIds.AddRange(data2);
                    }
                    if (data.Length > 1) _checkOption = (bool)data[1];
                }
            }
        }

        /// <summary>
        /// Returns three elements in a fixed order: the id array, the option flag, and the
        /// PrinterModel array.
        /// </summary>
        public object GetData()
        {
            return new object[] { _selectedPrinterIds.ToArray(), _checkOption, _selectedPrinters.ToArray() };
        }

        /// <summary>
        /// Positions 8 to 10 of args, beyond those in the list below, are onlineOnly,
        /// allowSelectNone and registeredPrintersOnly. Positions that are not passed keep their
        /// earlier or default values, while the exclusion list is cleared on every call. Returns
        /// true only when the dialog ends with OK.
        /// </summary>
        public bool SelectDataUI(IWin32Window parent, params object[] args)
        {
            /* 
              * 1.Appliation Title
              * 2.Description
              * 3.Check box
              * 4.Single Selection
              * 5.Printers to be excluded from list. It must be set as List<PrinterModel> type
              * 6.printer as matching condition. ScanPrinters and PrinterTypeName are ignored in matching
              * 7.printheadExactMatch
              * 8.include virtual printer or not
              */

            _excludingPrinters.Clear();
            string s;
            if (args.Length > 0)
            {
                s = args[0] as string;
                if (!string.IsNullOrEmpty(s)) this.Text = s;
            }

            if (args.Length > 1)
            {
                s = args[1] as string;
                if (!string.IsNullOrEmpty(s)) descriptionLabel.Text = s;
            }

            if (args.Length > 2)
            {
                s = args[2] as string;
                optionCheckBox.Text = s;
                optionCheckBox.Visible = !string.IsNullOrEmpty(s);
            }

            if (args.Length > 3) _singleSelection = (bool)args[3];
            if (args.Length > 4 && args[4] != null)
            {
                // Position 4 is used only as an IList<PrinterModel>; its printers are added to the
                // list that was just cleared.
                _excludingPrinters.AddRange(args[4] as IList<PrinterModel>);
            }
            if (args.Length > 5) _matchingPrinter = args[5] as PrinterModel;
            if (args.Length > 6) _printheadExactMatch = (bool)args[6];
            if (args.Length > 7) _includeVirtual = (bool)args[7];

            if (args.Length > 8) _onlineOnly = (bool)args[8];

            if (args.Length > 9) _allowSelectNone = (bool)args[9];

            if (args.Length > 10) _registeredPrintersOnly = (bool)args[10];


            // Check boxes appear only in multi-select mode; MultiSelect stays off, so single mode
            // yields at most one selected row.
            printersListView.CheckBoxes = !_singleSelection;
            printersListView.MultiSelect = false;

            bool selectDataFound = false;
            if (ShowDialog(parent) == DialogResult.OK)
            {
                selectDataFound = true;
            }
            Close();            
            return selectDataFound;
        }

        #endregion

        #region sort

        /// <summary>
        /// Holds a 1-based column number whose sign gives the direction, positive for ascending.
        /// int.MaxValue means it has not yet been read from settings.
        /// </summary>
        private int _lastClickedColumn = int.MaxValue;

        private void printersListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            int columnIndex = -1; //ascending
            if (e != null)
            {
                columnIndex = e.Column + 1;
                // Clicking the same column again flips the sign. For example, clicking column 2
                // stores 3, a second click stores -3 (descending), and clicking column 4 after
                // that stores 5.
                if (_lastClickedColumn == columnIndex || _lastClickedColumn == -columnIndex) _lastClickedColumn = -_lastClickedColumn;
                else _lastClickedColumn = columnIndex;
            }
            // The signed value is saved per form and list name, so the next dialog opens with the
            // same sort.
            Host.Settings.SetFormListViewSortColumn(this.Name, printersListView.Name, _lastClickedColumn);

            SortPrinterList();
        }

        /// <summary>
        /// Reads the saved sort column on first use, then installs a comparer and the header sort
        /// arrow. A saved value outside 1..Columns.Count leaves the list unsorted.
        /// </summary>
        private void SortPrinterList()
        {
            if (_lastClickedColumn == int.MaxValue)
            {
                _lastClickedColumn = Host.Settings.GetFormListViewSortColumn(this.Name, printersListView.Name);
            }

            int absoluteClickedColumn = Math.Abs(_lastClickedColumn);
            if (absoluteClickedColumn >= 1 && absoluteClickedColumn <= printersListView.Columns.Count)
            {
                bool increase = _lastClickedColumn > 0;

                // The stored 1-based number is turned back into a 0-based column index, so a
                // stored -3 sorts column 2 in descending order.
                printersListView.ListViewItemSorter = new PrinterListItemComparer(absoluteClickedColumn - 1, increase);
                User32Api.SetListViewSortOrder(printersListView, absoluteClickedColumn - 1, increase ? SortOrder.Ascending : SortOrder.Descending);
            }
        }

        /// <summary>
        /// Compares two list rows by the column chosen at construction, using a comparison suited
        /// to that column's content. A column with no rule below compares all rows as equal.
        /// </summary>
        internal class PrinterListItemComparer : IComparer
        {
            int col;
            bool _increasing;

            public PrinterListItemComparer()
            {
                col = 0;
                _increasing = true;
            }

            public PrinterListItemComparer(int column, bool increasing)
            {
                col = column;
                _increasing = increasing;
            }

            public int Compare(object x, object y)//IComparer Member
            {
                if (x == null || y == null) return 0;
                
                ListViewItem itemX = x as ListViewItem;
                ListViewItem itemY = y as ListViewItem;

                // Rows without an image list compare equal, so the status column has an image
                // index to work with.
                if (itemX.ImageList == null) return 0;

                int result = 0;
                if (col == StatusIconColumnIndex)
                {
                    ImageList imageList = itemX.ImageList;
                    // Status sorts by each key's position in the image list: connected 0, online
                    // 1, offline 2, virtual 3.
                    result = imageList.Images.IndexOfKey(itemX.ImageKey).CompareTo(imageList.Images.IndexOfKey(itemY.ImageKey));
                }
                else if (col == IpAddressColumnIndex)
                {
                    string strX = itemX.SubItems[col].Text;
                    string strY = itemY.SubItems[col].Text;

                    if (!GeneralUtility.IsValidIpAddress(strX)) strX = "0.0.0.0";
                    if (!GeneralUtility.IsValidIpAddress(strY)) strY = "0.0.0.0";

                    uint iX = GeneralUtility.InternetStringToNumber(strX);
                    uint iY = GeneralUtility.InternetStringToNumber(strY);
                    result = iX.CompareTo(iY);
                }
                else if (col == PrinterNameColumnIndex || col == PrinterTypeColumnIndex || col == PrinterSerialNoColumnIndex || col == HeadTypeColumnIndex)
                {
                    result = string.Compare(itemX.SubItems[col].Text, itemY.SubItems[col].Text, true);
                }
                else if (col == HeadsColumnIndex || col == JetsColumnIndex)
                {
                    int iX = 0;
                    int iY = 0;
                    // Empty or non-numeric cells parse as 0, matching the blank shown for zero
                    // heads or jets.
                    int.TryParse(itemX.SubItems[col].Text, out iX);
                    int.TryParse(itemY.SubItems[col].Text, out iY);
                    result = iX.CompareTo(iY);
                }
                else if (col == SWVersioColumnIndex || col == FWVersioColumnIndex)
                {
                    result = GeneralUtility.CompareVersionString(itemX.SubItems[col].Text, itemY.SubItems[col].Text);
                }
                
                // A descending sort negates the ascending result.
                if (!_increasing) result = -result;

                return result;
            }
        }

        #endregion
    }
}

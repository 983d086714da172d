/*
 * Runs a modal dialog where the user picks printheads for one substrate of a print node from a
 * two-level tree. Top-level nodes carry a PrinterModel in Tag and child nodes carry the head's
 * position in that printer's Printheads list. SelectDataUI takes the managers, the node, the
 * substrate and an optional remaining space, and marks every head already on any of the node's
 * substrates as not selectable. It then shows the dialog, and Load fills the tree from the printer
 * manager. Printers found by network detection or typed in by hand both enter the tree through
 * AddOrUpdatePrinter. OK runs GetUIData, which checks the selection, may download configurations
 * and register printers, and stores the heads that GetData returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Callers use it through SelectDataUI followed by GetData, and GetData only holds heads after
    /// OK succeeds.
    /// </summary>
    public class PrinterheadSelectorForm : OrionFormBase, IDataSelectorUI
    {
        /// <summary>
        /// Lets ProcessLocatedPrinterList call itself again on the UI thread through
        /// Control.Invoke.
        /// </summary>
        private delegate void ProcessLocatedPrinterListCallback(List<PrinterDetectData> list);

        private IContainer components = null;
        private Button locatePrinterButton;
        private TreeView printerTreeView;
        private Button okButton;
        private Label label4;
        private Button cancelButton;
        private Button specifyPrinterButton;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// Its key names are the values that GetPrinterImageKey returns for printer node icons.
        /// </summary>
        private ImageList printerStatusImageList;

        /// <summary>
        /// Null when the dialog's parent is not this form type, and then GetUIData skips the
        /// per-head substrate check.
        /// </summary>
        private PrintNodesPanelChildForm _printNodesPanel;
        private PrinterManager _printerManager;
        private PrinterTypeManager _printerTypeManager;
        private PrintNodeModel _printNode;
        private SubstrateModel _targetSubstrate;
        /// <summary>
        /// double.MaxValue means no limit was passed in, and the space checks in GetUIData test for
        /// that before comparing.
        /// </summary>
        private double _substrateSpaceLeft = double.MaxValue;
        /// <summary>
        /// Heads already placed on any substrate of the print node; they are greyed, blocked from
        /// checking and filtered out of the result.
        /// </summary>
        private List<PrintheadModel> _nonselectablePrintheads;
        /// <summary>
        /// Filled from the printer manager's own PrintheadModel instances, not the tree's copies;
        /// it stays null until OK succeeds.
        /// </summary>
        private List<PrintheadModel> _selectedPrintheads;
        /// <summary>
        /// Setting Checked inside AfterCheck raises AfterCheck again, and this flag makes those
        /// nested calls return at once.
        /// </summary>
        private bool _inAfterCheck = false;

        public PrinterheadSelectorForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PrinterheadSelectorForm));
            specifyPrinterButton = new Button();
            locatePrinterButton = new Button();
            printerTreeView = new TreeView();
            printerStatusImageList = new ImageList(components);
            okButton = new Button();
            label4 = new Label();
            cancelButton = new Button();
            tableLayoutPanel1 = new TableLayoutPanel();
            tableLayoutPanel2 = new TableLayoutPanel();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            SuspendLayout();

            // specifyPrinterButton
            resources.ApplyResources(specifyPrinterButton, "specifyPrinterButton");
            specifyPrinterButton.Name = "specifyPrinterButton";
            specifyPrinterButton.UseVisualStyleBackColor = true;
            specifyPrinterButton.Click += new EventHandler(specifyPrinterButton_Click);

            // locatePrinterButton
            resources.ApplyResources(locatePrinterButton, "locatePrinterButton");
            locatePrinterButton.Name = "locatePrinterButton";
            locatePrinterButton.UseVisualStyleBackColor = true;
            locatePrinterButton.Click += new EventHandler(locatePrinterButton_Click);

            // printerTreeView
            printerTreeView.BorderStyle = BorderStyle.FixedSingle;
            printerTreeView.CheckBoxes = true;
            resources.ApplyResources(printerTreeView, "printerTreeView");
            printerTreeView.HideSelection = false;
            printerTreeView.ImageList = printerStatusImageList;
            printerTreeView.ItemHeight = 24;
            printerTreeView.Name = "printerTreeView";
            printerTreeView.BeforeCheck += new TreeViewCancelEventHandler(printerTreeView_BeforeCheck);
            printerTreeView.AfterCheck += new TreeViewEventHandler(printerTreeView_AfterCheck);

            // printerStatusImageList
            printerStatusImageList.ImageStream = (ImageListStreamer)resources.GetObject("printerStatusImageList.ImageStream");
            printerStatusImageList.TransparentColor = Color.Transparent;
            printerStatusImageList.Images.SetKeyName(0, "Printhead");
            printerStatusImageList.Images.SetKeyName(1, "Printer");
            printerStatusImageList.Images.SetKeyName(2, "connectedPrinter");
            printerStatusImageList.Images.SetKeyName(3, "offlinePrinter");
            printerStatusImageList.Images.SetKeyName(4, "onlinePrinter");
            printerStatusImageList.Images.SetKeyName(5, "virtualPrinter");

            // okButton
            resources.ApplyResources(okButton, "okButton");
            okButton.Name = "okButton";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new EventHandler(okButton_Click);

            // label4
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";

            // cancelButton
            cancelButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(cancelButton, "cancelButton");
            cancelButton.Name = "cancelButton";
            cancelButton.UseVisualStyleBackColor = true;

            // tableLayoutPanel1
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(specifyPrinterButton, 0, 3);
            tableLayoutPanel1.Controls.Add(label4, 0, 0);
            tableLayoutPanel1.Controls.Add(locatePrinterButton, 0, 2);
            tableLayoutPanel1.Controls.Add(printerTreeView, 0, 1);
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 0, 4);
            tableLayoutPanel1.Name = "tableLayoutPanel1";

            // tableLayoutPanel2
            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel2.Controls.Add(cancelButton, 3, 0);
            tableLayoutPanel2.Controls.Add(okButton, 1, 0);
            tableLayoutPanel2.Name = "tableLayoutPanel2";

            // PrinterheadSelectorForm
            AcceptButton = okButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            Controls.Add(tableLayoutPanel1);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PrinterheadSelectorForm";
            ShowInTaskbar = false;
            Load += new EventHandler(SelectPrinterheadForm_Load);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            ResumeLayout(false);
        }

        private void SelectPrinterheadForm_Load(object sender, EventArgs e)
        {
            // The tree stays empty when the form is shown without SelectDataUI having supplied a
            // manager.
            if (_printerManager == null) return;

            InitializeUI();
            UpdateUIData();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // GetUIData reports its own errors, so on false the dialog just stays open for another
            // try.
            if (GetUIData(true))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        #region printerTreeView events

        /// <summary>
        /// Setting Checked from code also raises this event, so the cascades in AfterCheck pass
        /// through this test too and in-use children stay unchecked. The test does not look at
        /// whether the node is being checked or unchecked.
        /// </summary>
        private void printerTreeView_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            TreeNode parentNode = e.Node.Parent;
            PrinterModel printer = null;
            String tooltip = String.Empty;
            // A printer node is vetoed only when every child head is in use. Childless printer
            // nodes never stay in the tree, because AddPrinter and UpdatePrinter remove them.
            if (parentNode == null)
            {
                printer = e.Node.Tag as PrinterModel;
                bool allPrintheadsAdded = true;
                foreach (TreeNode node in e.Node.Nodes)
                {
                    int index = (int)node.Tag;
                    if (!IsPrintheadInUse(printer.Printheads[index]))
                    {
                        allPrintheadsAdded = false;
                        break;
                    }
                }
                if (allPrintheadsAdded)
                {
                    e.Cancel = true;
                    // The wording depends on the head count, so a single-head printer gets the
                    // "printer added" message.
                    if (printer.Printheads.Count > 1)
                    {
                        tooltip = ThisUtils.GetResourceString("SELECTPRINTHEAD_ALLPRINTHEADSADDED", printer.Id);

                    }
                    else
                    {
                        tooltip = ThisUtils.GetResourceString("SELECTPRINTHEAD_PRINTERADDED", printer.Id);
                    }
                }
            }
            else
            {
                printer = parentNode.Tag as PrinterModel;
                // Tag is the zero-based position set in GeneratePrinterNodeData, and the message
                // shows it plus one.
                int index = (int)e.Node.Tag;
                if (IsPrintheadInUse(printer.Printheads[index]))
                {
                    e.Cancel = true;
                    tooltip = ThisUtils.GetResourceString("SELECTPRINTHEAD_PRINTHEADADDED", printer.Id, index + 1);
                }
            }
            if (e.Cancel && !String.IsNullOrEmpty(tooltip))
            {
                GeneralUtility.ShowWarning(this, tooltip);
            }
        }

        /// <summary>
        /// Keeps parent and child check marks consistent after any change the user or the code
        /// makes.
        /// </summary>
        private void printerTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (_inAfterCheck) return;
            _inAfterCheck = true;

            if (e != null && e.Node != null)
            {
                if (e.Node.Parent == null)
                {
                    // Checking a printer checks all its heads; BeforeCheck may still cancel single
                    // children that are in use.
                    foreach (TreeNode node in e.Node.Nodes)
                    {
                        node.Checked = e.Node.Checked;
                    }
                }
                else
                {
                    TreeNode parentNode = e.Node.Parent;
                    PrinterModel printer = parentNode.Tag as PrinterModel;

                    // Reads the type of the first head. When its MinHeadCount equals the printer's
                    // Heads, toggling one head toggles all its siblings; for example, with a
                    // minimum of 2 on a 2-head printer, checking head 1 also checks head 2.
                    PrintheadTypeModel ht = printer.Printheads[0].GetPrintheadType();
                    if (ht.MinHeadCount == printer.Heads)
                    {
                        foreach (TreeNode node in parentNode.Nodes)
                        {
                            if (node != e.Node)
                                node.Checked = e.Node.Checked;
                        }
                    }

                    // The parent mark reflects whether all children are checked; for example, 2 of
                    // 3 checked leaves the parent unchecked. Because _inAfterCheck is still set,
                    // changing the parent here does not spread back down to the children.
                    bool allPrintheadsSelected = true;
                    foreach (TreeNode node in parentNode.Nodes)
                    {
                        if (!node.Checked)
                        {
                            allPrintheadsSelected = false;
                        }
                    }
                    if (!parentNode.Checked && allPrintheadsSelected)
                        parentNode.Checked = true;
                    else if (parentNode.Checked && !allPrintheadsSelected)
                        parentNode.Checked = false;
                }
                UpdateControlStatus();
            }
            _inAfterCheck = false;
        }
        
        #endregion

        private void locatePrinterButton_Click(object sender, EventArgs e)
        {
            // Stops before detection when no usable network interface is found.
            if (!PrinterDetectorProgressMonitorForm.IsNICAvailable(this, true))
                return;

            PrinterDetector printerDetector = new PrinterDetector();
            printerDetector.PrinterDetectCompleteEvent += printerDetector_ProcessCompletedEvent;

            PrinterDetectorOption option = null;
            // ScanIPMode probes an address range plus extra IPs with twice the normal connect
            // timeout; otherwise detection uses multicast on the configured address, port and
            // interface.
            if (Host.Settings.ScanIPMode)
            {
                option = new PrinterDetectorOption(Host.Settings.StartIP, Host.Settings.EndIP,
                    Host.Settings.ExtraIPs, Host.Settings.PrinterPort,
                    true);
                option.ConnectTimeout = CommunicationTimeout.ConnectTimeout * 2;
            }
            else
            {
                option = new PrinterDetectorOption(Host.Settings.MulticastIp, Host.Settings.MulticastPort,
                    Host.Settings.MulticastNIC, Host.Settings.PrinterPort,
                    true);
                option.ConnectTimeout = CommunicationTimeout.ConnectTimeout;

            }
            option.UdpMulticastTimeout = CommunicationTimeout.MulticastTimeout;
            option.ProgressMonitor = new PrinterDetectorProgressMonitorForm();
            // Results arrive later through PrinterDetectCompleteEvent, and
            // ProcessLocatedPrinterList handles the case where that event is raised off the UI
            // thread.
            printerDetector.BeginPrinterDetect(option, this);
        }

        private void ProcessLocatedPrinterList(List<PrinterDetectData> list)
        {
            if (this.InvokeRequired)
            {
                ProcessLocatedPrinterListCallback d = new ProcessLocatedPrinterListCallback(ProcessLocatedPrinterList);
                // Invoke blocks until the UI-thread call has finished.
                this.Invoke(d, new object[] { list });
            }
            else
            {
                int countAdded = 0;
                int countUpdated = 0;
                if (list == null || list.Count == 0)
                {
                    GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("SELECTPRINTHEAD_NOPRINTERFOUND"));
                }
                else
                {
                    foreach (PrinterDetectData item in list)
                    {
                        if (item != null && item.Printer != null)
                        {
                            // The copy leaves out configuration, and its Id is set to the serial
                            // number. A printer already in the tree under that Id, compared
                            // without case, is updated rather than duplicated.
                            PrinterModel newPrinter = new PrinterModel();
                            newPrinter.CopyWithoutConfiguration(item.Printer);
                            newPrinter.Id = newPrinter.SerialNo;
                            int result = AddOrUpdatePrinter(newPrinter);
                            // A result of -1 (update refused) is counted as neither, so when every
                            // update is refused the "no printer found" message still appears.
                            switch(result)
                            {
                                case 0:
                                    countUpdated++;
                                    break;
                                case 1:
                                    countAdded++;
                                    break;
                            }
                            
                        }
                    }
                    if (countAdded == 0 && countUpdated == 0)
                    {
                        GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("SELECTPRINTHEAD_NOPRINTERFOUND"));
                    }
                }
            }
        }

        private void printerDetector_ProcessCompletedEvent(object sender, PrinterDetectCompleteEventArgs e)
        {
            PrinterDetector printerDetector = sender as PrinterDetector;
            if (printerDetector != null)
            {
                // Detaches the handler so the detector no longer holds a reference to this form.
                printerDetector.PrinterDetectCompleteEvent -= printerDetector_ProcessCompletedEvent;
                printerDetector = null;
            }
            // Detection that did not succeed, or returned no list, ends with no message.
            if (e.CompleteFlag == ProcessCompleteTypeEnum.Successed && e.PrinterDetectDataList != null)
            {
                try
                {
                    List<PrinterDetectData> list = null;
                    list = new List<PrinterDetectData>(e.PrinterDetectDataList);
                    ProcessLocatedPrinterList(list);
                }
                catch (Exception ex)
                {
                    // Errors while adding detected printers are logged, not shown to the user.
                    Host.ForceLogRunningStatus(ex.ToString(), true);
                }
            }
        }

        /// <summary>
        /// Merges the manager's printers with the tree's printers, and a tree entry replaces a
        /// manager entry with the same Id. For example, manager [A,B] with tree nodes B' and C
        /// gives [A,B',C].
        /// </summary>
        private List<PrinterModel> GetExistingPrinterList()
        {
            List<PrinterModel> printerList = new List<PrinterModel>();
            printerList.AddRange(_printerManager.Printers);
            foreach (TreeNode node in printerTreeView.Nodes)
            {
                PrinterModel printer = node.Tag as PrinterModel;
                if (printer != null)
                {
                    for (int i = printerList.Count - 1; i >= 0; i--)
                    {
                        if (printer.Id.Equals(printerList[i].Id, StringComparison.OrdinalIgnoreCase))
                        {
                            printerList.RemoveAt(i);
                            break;
                        }
                    }
                    printerList.Add(printer);
                }
            }
            return printerList;
        }

        /// <summary>
        /// A printer entered by hand goes through the same add-or-update path as a detected one.
        /// </summary>
        private void specifyPrinterButton_Click(object sender, EventArgs e)
        {
			using (PrinterEditorForm printerEditor = new PrinterEditorForm()) 
			{
				if (printerEditor.AddDataUI(this, _printerManager, GetExistingPrinterList()))
				{
					PrinterModel printer = printerEditor.GetData() as PrinterModel;
					// Always mark newly added printer virtual
					printer.IsVirtual = true;
					// An Id already in the tree means an overwrite, and answering No leaves the
					// tree unchanged.
					if (GetPrinter(printer.Id) != null)
					{
						string message = ThisUtils.GetResourceString("SELECTPRINTHEAD_UPDATEPRINTERWARNING");
						if (!GeneralUtility.YesToPrompt(this, message, true))
						{
							return;
						} 
					}

					int result = AddOrUpdatePrinter(printer);
					// Results 0 and 1 both select, check and expand the node. The node can be null
					// when the printer has no heads, because AddPrinter drops childless nodes.
					if (result >= 0)
					{
						TreeNode node = GetPrinter(printer.Id);
						if (node != null)
						{
							printerTreeView.SelectedNode = node;
							node.Checked = true;
							node.ExpandAll();
							node.EnsureVisible();
						}
					}
						
				}
			}
        }

        private void InitializeUI()
        {
            // Needs _printNode and _targetSubstrate, which SelectDataUI sets before the dialog
            // loads.
            Text = String.Format("{0} - {1}\\{2}", Text, _printNode.Name, _targetSubstrate.Name);

            LoadPrinterList();
        }

        private void LoadPrinterList()
        {
            printerTreeView.Nodes.Clear();
            foreach (PrinterModel printer in _printerManager.Printers)
            {
                // Temporary printers are left out of the initial list.
                if (!printer.IsTemporary)
                {
                    AddPrinter(printer, Color.Black);
                }
            }
        }

        /// <summary>
        /// Linear search of the top-level nodes, comparing Ids without case; returns null when none
        /// match.
        /// </summary>
        private TreeNode GetPrinter(String id)
        {
            PrinterModel printer;
            foreach (TreeNode node in printerTreeView.Nodes)
            {
                printer = node.Tag as PrinterModel;
                if (printer != null)
                {
                    if (printer.Id.Equals(id, StringComparison.OrdinalIgnoreCase))
                        return node;
                }
            }
            return null;
        }

        private void AddPrinter(PrinterModel item, Color nodeColor)
        {
            if (item != null)
            {
                // The node key is the printer Id, and GeneratePrinterNodeData fills in the text,
                // icon and children.
                TreeNode node = printerTreeView.Nodes.Add(item.Id, String.Empty);
                node.Tag = item;

                GeneratePrinterNodeData(node, item, nodeColor);
                // Printers with no printheads are not shown.
                if (node.Nodes.Count == 0)
                    printerTreeView.Nodes.Remove(node);
            }
        }

        private void UpdatePrinter(TreeNode node, PrinterModel item, Color nodeColor)
        {
            if (node != null && item != null)
            {
                PrinterModel printer = node.Tag as PrinterModel;
                // Copies into the model already held in Tag, so any other reference to that
                // instance sees the new data.
                printer.CopyWithoutConfiguration(item);
                
                // Rebuilding the children clears the head check marks, while the printer node
                // keeps its own mark.
                node.Nodes.Clear();
                GeneratePrinterNodeData(node, item,  nodeColor);
                if (node.Nodes.Count == 0)
                    printerTreeView.Nodes.Remove(node);
            }
        }

        /*
         * return:
         *  -1 = failed
         *  0 = updated
         *  1 = added
         */
        private int AddOrUpdatePrinter(PrinterModel item)
        {
            // Three paths: a printer new to the tree is added, a printer in the tree but not in
            // the manager is refreshed only in the tree, and a registered printer is updated only
            // if the print node panel allows it.
            int result = -1;
            TreeNode node = GetPrinter(item.Id);
            if (node != null)
            {
                // The printer was added in this dialog and is not registered yet, so only the tree
                // needs refreshing.
                PrinterModel existingPrinter = _printerManager.GetItem(item.Id);
                if (existingPrinter == null)
                {
                    // just update the current item
                    UpdatePrinter(node, item, Color.Blue);
                    result = 0;
                }
                else
                {
                    // IsTemporary is read before UpdateItem and written back after it, so the
                    // update leaves that flag as it was.
                    bool isTemporary = existingPrinter.IsTemporary;
                    string error;
                    if (Host.PrintNodePanelInstance.IsSafeToUpdatePrinterInfo(item, out error))
                    {
                        _printerManager.UpdateItem(item, false);
                        existingPrinter.IsTemporary = isTemporary;
                        UpdatePrinter(node, item, Color.Blue);
                        result = 0;
                    }
                    else
                    {
                        // Shows the panel's reason and leaves both the tree and the manager
                        // unchanged.
                        GeneralUtility.ShowWarning(this, error);
                        result = -1;
                    }
                }
            }
            else
            {
                AddPrinter(item, Color.Blue);
                result = 1;
            }
            return result;
        }

        /// <summary>
        /// A match by reference, or by printer Id (without case) plus Index, so a head from a
        /// freshly copied printer model still matches an assigned one.
        /// </summary>
        private bool IsPrintheadInUse(PrintheadModel printhead)
        {
            foreach (PrintheadModel nonselectable in _nonselectablePrintheads)
            {
                if (printhead == nonselectable ||
                    (printhead.Printer.Id.Equals(nonselectable.Printer.Id, StringComparison.OrdinalIgnoreCase) &&
                    printhead.Index == nonselectable.Index))
                {
                    return true;
                }
            }
            return false;
        }

        private String GetPrinterImageKey(PrinterModel item)
        {
            // A printer seen online by serial number shows as online, or as connected if the
            // global manager's instance is connected. Otherwise it shows as virtual unless the
            // registered printer, or the item when unregistered, is not virtual, which shows it as
            // offline.
            String result = "virtualPrinter";
            PrinterModel printer = Host.PrinterManagerInstance.GetItem(item.Id);
            if (PrinterDetector.IsPrinterOnline(item.SerialNo))
            {
                result = "onlinePrinter";
                if (printer != null && printer.PrinterConnection.IsConnected())
                {
                    result = "connectedPrinter";
                }
            }
            else
            {
                if (printer != null)
                {
                    if (!printer.IsVirtual)
                        result = "offlinePrinter";
                }
                else if (!item.IsVirtual)
                {
                    result = "offlinePrinter";
                }
            }
            return result;
        }

        private void GeneratePrinterNodeData(TreeNode node, PrinterModel item, Color nodeColor)
        {
            // The text is "name @ IP", or just the name when IP is empty.
            String text = item.DisplayInfoName + (String.IsNullOrEmpty(item.IP) ? String.Empty : " @ " + item.IP);
            node.Text = text;
			node.ImageKey = node.SelectedImageKey = GetPrinterImageKey(item);

            // The parent starts grey and takes nodeColor as soon as any head is free, so a printer
            // whose heads are all in use shows grey.
            Color color = SystemColors.GrayText;
            for (int i = 0; i < item.Printheads.Count; i++)
            {
                TreeNode childNode = node.Nodes.Add(item.Printheads[i].LongPrettyName);
				childNode.ImageKey = childNode.SelectedImageKey = "printhead";
                childNode.ToolTipText = item.Printheads[i].PrintheadTypeId;
                // The position stored here is read back in BeforeCheck, AfterCheck,
                // GetSelectedPrintheads and GetPrintheadTreeNode.
                childNode.Tag = i;

                if (IsPrintheadInUse(item.Printheads[i]))
                {
                    childNode.ForeColor = SystemColors.GrayText;
                }
                else
                {
                    childNode.ForeColor = nodeColor;
                    color = nodeColor;
                }
            }
            node.ForeColor = color;
        }

        /// <summary>
        /// Clears the caller's list, then adds the checked heads in tree order, taken from each
        /// printer node's model.
        /// </summary>
        private void GetSelectedPrintheads(List<PrintheadModel> printheads)
        {
            printheads.Clear();
            foreach (TreeNode node in printerTreeView.Nodes)
            {
                foreach (TreeNode childNode in node.Nodes)
                {
                    if (childNode.Checked)
                    {
                        PrinterModel printer = node.Tag as PrinterModel;
                        int index = (int)childNode.Tag;
                        PrintheadModel printhead = printer.Printheads[index];
                        printheads.Add(printhead);
                        
                    }
                }
            }
        }

        /// <summary>
        /// Returns the child node for the head, or the printer node when no child position matches,
        /// or null when the printer is not in the tree.
        /// </summary>
        private TreeNode GetPrintheadTreeNode(PrintheadModel printhead)
        {
            PrinterModel parentModel;
            int index;
            foreach (TreeNode parent in printerTreeView.Nodes)
            {
                parentModel = parent.Tag as PrinterModel;
                if (printhead.Printer.Id.Equals(parentModel.Id, StringComparison.OrdinalIgnoreCase))
                {
                    foreach (TreeNode node in parent.Nodes)
                    {
                        index = (int)node.Tag;
                        if (index == printhead.Printer.Printheads.IndexOf(printhead))
                            return node;
                    }
                    return parent;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Collects the distinct printers that own a checked head, in the order they are first
        /// found.
        /// </summary>
        private void GetSelectedPrinters(ref List<PrinterModel> printers)
        {
            printers.Clear();

            List<PrintheadModel> selectedPrintheads = new List<PrintheadModel>();
            GetSelectedPrintheads(selectedPrintheads);
            foreach (PrintheadModel printhead in selectedPrintheads)
            {
                if (printers.IndexOf(printhead.Printer) < 0)
                    printers.Add(printhead.Printer);
            }
        }

        /// <summary>
        /// Each failed check throws an Exception whose message, if not empty, is shown by the
        /// catch, which then focuses the control set beforehand. An empty message means nothing
        /// more is shown. True is returned only after every check passes and _selectedPrintheads
        /// has been rebuilt.
        /// </summary>
        private bool GetUIData(bool displayError)
        {
            String error;
            Control control = null;
            try
            {
                List<PrintheadModel> selectedPrintheads = new List<PrintheadModel>();
                GetSelectedPrintheads(selectedPrintheads);
                if (selectedPrintheads.Count == 0)
                {
                    control = printerTreeView;
                    error = ThisUtils.GetResourceString("SELECTPRINTHEAD_NOPRINTERSELECTED");
                    throw new Exception(error);
                }

				// Walks backwards so that RemoveAt does not skip the next element; heads already
				// assigned are dropped.
				for (int i = selectedPrintheads.Count - 1; i >= 0; i--)
				{
					PrintheadModel selectedPrinthead = selectedPrintheads[i];
					foreach (PrintheadModel nonselectablePrinthead in _nonselectablePrintheads)
					{
						if (selectedPrinthead.IsSameAs(nonselectablePrinthead))
						{
							selectedPrintheads.RemoveAt(i);
							break;
						}
					}
				}

				if (selectedPrintheads.Count == 0)
				{
					control = printerTreeView;
					error = ThisUtils.GetResourceString("SELECTPRINTHEAD_ALLSELECTEDPRINTERSEXIST"); // Printheads are already in the list.
					throw new Exception(error);
				}

				foreach (PrintheadModel printhead in selectedPrintheads)
				{
					// The exception here carries no text, so the catch only selects the offending
					// head's node and focuses the tree.
					if (_printNodesPanel != null && !_printNodesPanel.IsOKToAddPrintheadToSubstrate(_printNode, _targetSubstrate, printhead))
					{
						printerTreeView.SelectedNode = GetPrintheadTreeNode(printhead);
						control = printerTreeView;
						throw new Exception("");
					}
				}


				List <PrinterModel> printerList = new List<PrinterModel>();
				bool hasOnline = false;
				foreach (PrintheadModel printhead in selectedPrintheads)
				{
					// Gathers, once each, the printers that are not registered or whose
					// configuration is not ready. hasOnline records whether any of them is not
					// virtual.
					if (_printerManager.GetItem(printhead.Printer.Id) == null ||
						!_printerManager.IsConfigurationFileReady(printhead.Printer))
					{
						if (!printerList.Contains(printhead.Printer))
						{
							if (!printhead.Printer.IsVirtual)
								hasOnline = true;
							printerList.Add(printhead.Printer);
						}
					}
				}
				if (printerList.Count > 0)
				{
					if (hasOnline)
					{
						error = ThisUtils.GetResourceString("SELECTPRINTHEAD_CONNECTTOPRINTERFORCONFIG");
						// Answering No returns false with no error, and the dialog stays open.
						if (!GeneralUtility.YesToPrompt(this, error, false))
						{
							return false;
						}
					}
					else
					{
						error = ThisUtils.GetResourceString("SELECTPRINTHEAD_COPYDEFAULTCONFIG");
						GeneralUtility.ShowInformation(this, error);
					}

					// A failed configuration download aborts with no further message.
					if (!RetrievePrinterConfiguration(printerList))
					{
						throw new Exception(string.Empty);
					}
				}

				// Sums OrificeHeight over the selected heads; for example, two heads of 50 give
				// 100, which exceeds 80 of space left.
				double totalHeight = 0;
				foreach (PrintheadModel printhead in selectedPrintheads)
				{
					totalHeight += printhead.GetPrintheadType().OrificeHeight;
				}

                if (!_printNode.SubstrateType.IsTemplate)
                {
                    // Outside templates, too little space is a warning that the user can accept
                    // with Yes.
                    if (_substrateSpaceLeft < double.MaxValue &&
                                            _substrateSpaceLeft < totalHeight)
                    {
                        error = ThisUtils.GetResourceString("SELECTPRINTHEAD_PROMPT_NOENOUGHSUBSTRATESPACE");
                        if (!GeneralUtility.YesToPrompt(this, error, true))
                        {
                            control = printerTreeView;
                            throw new Exception(string.Empty);
                        }
                    }
                }
                else 
                {
                    TemplateModel targetTemplateModel = TemplateManager.GetItem(_printNode.SubstrateType.Id);
                    int requiredPrintersPerSurface = targetTemplateModel.Surfaces[0].Printers.Count;
                    int addedPrintheadCount = _targetSubstrate.Printheads.Count;
                    int numberOfSubstrates = _printNode.Substrates.Count;
                    int numberOfSurfaces = targetTemplateModel.Surfaces.Count;
                    int indexOfselectedSubstrate = 0;
                    bool isPrintheadsSelectionSatisfyTeplate = false;

                    // Finds the target substrate by name; the last match wins, and the index stays
                    // 0 when none match.
                    for (int i = 0; i < numberOfSubstrates; i++)
                    {
                        if (_printNode.Substrates[i].Name == _targetSubstrate.Name)
                        {
                            indexOfselectedSubstrate = i;
                        }
                    }

                    // The template printer for the surface at that index must match by head count
                    // and by Jets at each position. A different count, any differing Jets value,
                    // or too little space sets the flag that rejects the selection.
                    if (selectedPrintheads.Count == targetTemplateModel.Surfaces[indexOfselectedSubstrate].Printers[0].Printheads.Count)
                    {
                        for (int i = 0; i < targetTemplateModel.Surfaces[indexOfselectedSubstrate].Printers[0].Printheads.Count; i++)
                        {
                            if (selectedPrintheads[i].Jets != targetTemplateModel.Surfaces[indexOfselectedSubstrate].Printers[0].Printheads[i].Jets)
                            {
                                isPrintheadsSelectionSatisfyTeplate = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        isPrintheadsSelectionSatisfyTeplate = true;
                    }

                    // Under a template, too little space cannot be accepted; it always rejects.
                    if (_substrateSpaceLeft < double.MaxValue && _substrateSpaceLeft < totalHeight)
                    {
                        isPrintheadsSelectionSatisfyTeplate = true;
                    }

                    if (isPrintheadsSelectionSatisfyTeplate)
                    {
                        String requiredPrinterType = targetTemplateModel.Surfaces[indexOfselectedSubstrate].Printers[0].Type;
                        int requiredHeadCount = targetTemplateModel.Surfaces[indexOfselectedSubstrate].Printers[0].Heads;
                        int requiredJetCount = 0;

                        // The message shows the template's printer type, head count and largest
                        // jet count; for example, two heads of 128 and 256 jets report 256.
                        for (int i = 0; i < requiredHeadCount; i++)
                        {
                            if (targetTemplateModel.Surfaces[indexOfselectedSubstrate].Printers[0].Printheads[i].Jets > requiredJetCount)
                            {
                                requiredJetCount = targetTemplateModel.Surfaces[indexOfselectedSubstrate].Printers[0].Printheads[i].Jets;
                            }
                        }

                        String message = ThisUtils.GetResourceString("PRINTNODEPANEL_WARNING_REQUIREDPRINTERNOTMATCHTEMPLATE",
                                                                    requiredPrinterType, requiredHeadCount, requiredJetCount);
                        GeneralUtility.ShowInformation(this, message);

                        control = printerTreeView;
                        throw new Exception(string.Empty);
                        
                    }
                }

                // Only printers that needed configuration are in printerList; the others are
                // already registered.
                _printerManager.AddItems(printerList, true);
				foreach (PrinterModel printer in printerList)
				{
					// these printers are selected, we should update their protocol version
					printer.PrinterConnection.UpdateProtocolVersion();
				}

                // The result is rebuilt from the manager's own instances, so callers receive
                // registered models rather than tree copies.
                if (_selectedPrintheads == null)
                    _selectedPrintheads = new List<PrintheadModel>();
                else
                    _selectedPrintheads.Clear();
				foreach (PrintheadModel printhead in selectedPrintheads)
				{
					PrinterModel printer = _printerManager.GetItem(printhead.Printer.Id);
					System.Diagnostics.Debug.Assert(printer != null);
					if (printer != null)
					{
						// printhead.Index is treated as one-based here, unlike the zero-based
						// positions kept in node tags.
						_selectedPrintheads.Add(printer.Printheads[printhead.Index - 1]);
					}
				}
                return true;
            }
            catch (Exception ex)
            {
                // An empty message means the problem was already reported or needs no text, so no
                // error box is shown.
                if (!string.IsNullOrEmpty(ex.Message))
                    GeneralUtility.ShowError(this, ex.Message);
                if (control != null)
                    control.Focus();
                return false;
            }
        }

        private void UpdateUIData()
        {
            UpdateControlStatus();
        }

        private void UpdateControlStatus()
        {
        }

        private bool RetrievePrinterConfiguration(List<PrinterModel> printers)
        {
            // Shows the download dialog modally, reads its result after it closes, then disposes
            // it.
            DownloadConfigurationForm form = new DownloadConfigurationForm();
            form.Initialize(printers);
            form.ShowDialog(this);
            bool result = form.GetResult();
            form.Close();
            form.Dispose();
            return result;
        }

        #region IDataSelctorUI members

        public void SetData(object data)
        {
        }

        public object GetData()
        {
            // A one-element array whose element is null when OK never succeeded.
            return new object[] { _selectedPrintheads };
        }

        public bool SelectDataUI(IWin32Window parent, params object[] args)
        {
            // Expects args [0] PrinterManager, [1] PrinterTypeManager, [2] PrintNodeModel and [3]
            // SubstrateModel, plus an optional [4] boxed double for the space left. The print node
            // must not be null, because its substrates are read below.
            _printNodesPanel = parent as PrintNodesPanelChildForm;
            _printerManager = args[0] as PrinterManager;
            _printerTypeManager = args[1] as PrinterTypeManager;
            _printNode = args[2] as PrintNodeModel;
            _targetSubstrate = args[3] as SubstrateModel;
            if (args.Length > 4)
            {
                _substrateSpaceLeft = (double)args[4];
            }

            // Includes the target substrate's own heads, so heads already on it cannot be picked
            // again.
            _nonselectablePrintheads = new List<PrintheadModel>();
            foreach (SubstrateModel substrate in _printNode.Substrates)
            {
                _nonselectablePrintheads.AddRange(substrate.Printheads);
            }

            // Blocks until the dialog closes; OK is set only by okButton_Click after GetUIData
            // succeeds.
            System.Windows.Forms.DialogResult result = ShowDialog(parent);
            Close();
            return (result == DialogResult.OK);
        }

        #endregion
    }
}

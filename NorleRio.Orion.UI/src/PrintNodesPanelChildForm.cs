/*
 * Shows the print stations as a four-level tree (station, substrate, printer, printhead) and runs
 * every station, message, export and send action from that tree, its context menus, keys and
 * drag-and-drop. PlugIn receives the managers and document container, subscribes to their change
 * events and builds the tree; UnPlugIn detaches the same handlers and disposes the form. Most
 * edits change a model object, call _dataManager.UpdateItem and reselect a node by its Tag. The
 * manager's change event then rebuilds that station's branch, so the tree follows the models
 * rather than holding its own state. Selection helpers climb from the selected TreeNode by Tag
 * type, so a node's depth encodes its place in the hierarchy. Message operations take open
 * documents from _mdiContainer or load copies from file, and close any copy that never gained a
 * tab.
 */
namespace NorleRio.Orion.UI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using System.Diagnostics;

    using NorleRio.Orion.Model;
    using NorleRio.Orion.Utility;
    using C1.Win.C1Ribbon;

    public partial class PrintNodesPanelChildForm : Form, IPluginPanelChild, IPrintNodePanel, IDocumentView
    {
        /// <summary>
        /// Station source, set from args[0] in PlugIn and null before it. Its item order
        /// (GetItemIndex) fixes the position of each top-level tree node, and its change events
        /// drive all tree rebuilds.
        /// </summary>
        private PrintNodeManager _dataManager;
        /// <summary>
        /// Set from args[1]; used to re-resolve printers by Id so the current instance replaces the
        /// one a dialog returned, and to count registered printers.
        /// </summary>
        private PrinterManager _printerManager;
        /// <summary>
        /// Document tabs, set from args[3]. Whether a message has a tab page decides if this form
        /// closes it after send or export, and open-document checks stop duplicate tabs.
        /// </summary>
        private DocumentContainer _mdiContainer;
        /// <summary>
        /// Set from args[2]; carries out connect, disconnect and config-apply requests for printers
        /// chosen in the tree.
        /// </summary>
        private IPrinterConnectionPanel _printerConnectionPanel;
        /// <summary>
        /// Runtime copy of the blank-area "add station" item, placed in printNodeContextMenu. A
        /// ToolStripItem can sit on only one strip, so the designer item cannot be shared between
        /// the two menus.
        /// </summary>
        private ToolStripMenuItem _addPrintStationMenuItem;
        /// <summary>
        /// Copy of the blank-area wizard item. Its position in printNodeContextMenu marks where the
        /// recent-message entries start; printNodeContextMenu_Opening removes and re-adds
        /// everything after it.
        /// </summary>
        private ToolStripMenuItem _addPrintStationWizardMenuItem;

        /// <summary>
        /// Builds only the designer controls; the form cannot load or edit stations until PlugIn
        /// supplies the managers.
        /// </summary>
        public PrintNodesPanelChildForm()
        {
            this.InitializeComponent();
        }

        #region Event Handlers

        /// <summary>
        /// Runs after InitializeComponent has applied resources, so the designer menu items already
        /// carry the text and images that the runtime copies take over.
        /// </summary>
        private void PrintNodesPanelChildForm_Load(object sender, EventArgs e)
        {
            this.InitializeCreatePrintStationMenuItems();
            this.InitializePrinterMenuItems();
        }

        /// <summary>
        /// Creates fresh copies of the two blank-area "add station" items and places them in the
        /// station menu. On the first call it appends a separator and both items at the end. On
        /// later calls, from a language change, it swaps the old pair for new ones in the same
        /// slot, so recent-message entries after them stay in place.
        /// </summary>
        private void InitializeCreatePrintStationMenuItems()
        {
            // A value of -1 means no earlier pair exists, which selects the append branch below.
            int idxWizardMenuItem = -1;

            if (this._addPrintStationMenuItem != null)
            {
                // The old pair's position is read before removal so the new pair can go back into
                // the same slot. The separator added on the first call stays in the menu and is
                // not added again.
                idxWizardMenuItem = this.printNodeContextMenu.Items.IndexOf(this._addPrintStationMenuItem);
                this.printNodeContextMenu.Items.Remove(this._addPrintStationMenuItem);
                this.printNodeContextMenu.Items.Remove(this._addPrintStationWizardMenuItem);
                // Handlers are detached before Dispose so the discarded items hold no delegate
                // referring to this form.
                this._addPrintStationMenuItem.Click -= this.addPrintNodeToolStripMenuItem_Click;
                this._addPrintStationMenuItem.Dispose();
                this._addPrintStationMenuItem = null;
                this._addPrintStationWizardMenuItem.Click -= this.addPrintNodeWizardToolStripMenuItem_Click;
                this._addPrintStationWizardMenuItem.Dispose();
                this._addPrintStationWizardMenuItem = null;
            }

            this._addPrintStationMenuItem = new ToolStripMenuItem();
            // Text comes from the designer item, which a language change has just re-localised, so
            // the copy picks up the new language.
            this._addPrintStationMenuItem.Text = this.blankAreaAddPrintNodeMenuItem.Text;
            this._addPrintStationMenuItem.Image = this.blankAreaAddPrintNodeMenuItem.Image;
            this._addPrintStationMenuItem.Click += this.addPrintNodeToolStripMenuItem_Click;
            // ImageScaling None keeps the image at its own pixel size instead of scaling it to the
            // menu's image size.
            this._addPrintStationMenuItem.ImageScaling = ToolStripItemImageScaling.None;

            this._addPrintStationWizardMenuItem = new ToolStripMenuItem();
            this._addPrintStationWizardMenuItem.Text = this.blankAreaAddPrintNodeWizardMenuItem.Text;
            this._addPrintStationWizardMenuItem.Image = this.blankAreaAddPrintNodeWizardMenuItem.Image;
            this._addPrintStationWizardMenuItem.Click += this.addPrintNodeWizardToolStripMenuItem_Click;
            this._addPrintStationWizardMenuItem.ImageScaling = ToolStripItemImageScaling.None;

            // First run: separator, then the add item, then the wizard item, all at the end.
            // Recent-message items are later appended after the wizard item.
            if (idxWizardMenuItem == -1)
            {
                this.printNodeContextMenu.Items.Add("-");
                this.printNodeContextMenu.Items.Add(this._addPrintStationMenuItem);
                this.printNodeContextMenu.Items.Add(this._addPrintStationWizardMenuItem);
            }
            else
            {
                // Inserting at idx and then idx + 1 restores the original order. For example, if
                // the old add item sat at 16, the new add item goes to 16 and the wizard item to
                // 17.
                this.printNodeContextMenu.Items.Insert(idxWizardMenuItem, this._addPrintStationMenuItem);
                this.printNodeContextMenu.Items.Insert(idxWizardMenuItem + 1, this._addPrintStationWizardMenuItem);
            }
        }

        /// <summary>
        /// Connect, Disconnect and the separator above them share one visibility flag, so hiding
        /// both items never leaves a lone separator.
        /// </summary>
        private void InitializePrinterMenuItems()
        {
            // The chained assignment gives all three items the same value from Host.Settings.
            this.printerDisconnectMenuItem.Visible = this.printerConnectMenuItem.Visible = this.printerSep1.Visible = Host.Settings.ShowConnectDisconnect;
        }

        #endregion

        #region IPluginPanelChild
        /// <summary>
        /// args must arrive in this order: [0] PrintNodeManager, [1] PrinterManager, [2]
        /// IPrinterConnectionPanel, [3] DocumentContainer. The casts use 'as', so an argument of
        /// the wrong type leaves its field null, and that shows up only when the field is first
        /// used.
        /// </summary>
        public void PlugIn(Control.ControlCollection controls, params object[] args)
        {
            // UnPlugIn detaches this handler; without that the Host would keep calling a disposed
            // form after a language change.
            Host.LanguageChangedEventHandler += this.Host_LanguageChangedEventHandler;

            ThisUtils.DisplayPanelChildIn(this, controls);

            // The manager fields must be set before the subscriptions and LoadItems below, because
            // both use them.
            this._dataManager = args[0] as PrintNodeManager;
            this._printerManager = args[1] as PrinterManager;
            this._printerConnectionPanel = args[2] as IPrinterConnectionPanel;
            this._mdiContainer = args[3] as DocumentContainer;

            // From here on, station and printer changes reach the tree only through these
            // handlers. LoadItems then builds the initial tree and selects the first station.
            this._dataManager.DataChangeEventHandler += this.PrintNodeManager_DataChangeEventHandler;
            this._dataManager.SaveDataError += this.PrintNodeManager_SaveDataError;
            this._printerManager.DataChangeEventHandler += this.PrinterManager_DataChangeEventHandler;

            this.LoadItems();
        }

        /// <summary>
        /// Undoes PlugIn: every handler added there is removed here so neither the Host nor the
        /// managers keep this form alive. It dereferences the managers, so PlugIn must have run
        /// first.
        /// </summary>
        public void UnPlugIn()
        {
            Host.LanguageChangedEventHandler -= this.Host_LanguageChangedEventHandler;

            this._dataManager.DataChangeEventHandler -= this.PrintNodeManager_DataChangeEventHandler;
            this._dataManager.SaveDataError -= this.PrintNodeManager_SaveDataError;
            this._printerManager.DataChangeEventHandler -= this.PrinterManager_DataChangeEventHandler;

            // Close runs before Dispose, so the form's closing logic runs before its controls are
            // released.
            this.Close();
            this.Dispose();
        }

        #endregion

        #region PrinterManger DataChange Handler
        /// <summary>
        /// Refreshes every station that uses any updated printer, so printer and head captions in
        /// the tree follow printer edits. A Removed flag is deliberately ignored here. Any other
        /// flag, such as Inserted, falls outside the switch and does nothing.
        /// </summary>
        private void PrinterManager_DataChangeEventHandler(object sender, DataChangeEventArgs<PrinterModel> e)
        {
            // The manager may raise this event on another thread. BeginInvoke queues the same
            // method with the same arguments on the UI thread and returns at once.
            if (this.InvokeRequired)
            {
                EventHandler<DataChangeEventArgs<PrinterModel>> eh = this.PrinterManager_DataChangeEventHandler;
                this.BeginInvoke(eh, new object[] { sender, e });
            }
            else
            {
                switch (e.DataChangeFlag)
                {
                    case DataChangeFlagEnum.Updated:
                        // Each updated printer is checked against every station. A station that
                        // uses two updated printers is rebuilt twice, once for each.
                        foreach (PrinterModel printer in e.ItemsAffected)
                        {
                            foreach (PrintNodeModel printNode in this._dataManager.PrintNodes)
                            {
                                if (printNode.IsPrinterInUse(printer.Id))
                                {
                                    this.UpdateItem(printNode);
                                }
                            }
                        }
                        break;

                    // Removal needs no action here, and the tree is left unchanged for this flag.
                    case DataChangeFlagEnum.Removed:
                        break;
                }
            }
        }
        #endregion

        #region Language change handler
        /// <summary>
        /// Re-localises the form at run time after a language change.
        /// </summary>
        private void Host_LanguageChangedEventHandler(object sender, EventArgs e)
        {
            ComponentResourceManager resources = new ComponentResourceManager(this.GetType());
            // Only components registered in this.components are covered: the context menus and
            // image lists created with that container. The TreeView and the runtime menu copies
            // are not included.
            GeneralUtility.ApplyLangugageResourceForFormComponents(this.components.Components, resources);
            // The runtime copies are rebuilt so they take the just-reapplied text of the designer
            // items.
            this.InitializeCreatePrintStationMenuItems();
            // Frees the resource sets this temporary manager loaded.
            resources.ReleaseAllResources();
        }
        #endregion

        #region IDocumentControl
        /// <summary>
        /// Raised by this form whenever the tree selection changes through code or a click.
        /// </summary>
        public event EventHandler DocumentInternalSelectionChanged;
        /// <summary>
        /// The sender parameter is ignored. Listeners receive _dataManager as sender and null event
        /// args, not this form.
        /// </summary>
        private void NotifyDocumentInternalSelectionChanged(object sender)
        {
            if (this.DocumentInternalSelectionChanged != null)
            {
                this.DocumentInternalSelectionChanged(this._dataManager, null);
            }
        }
        // no implementation below, sending message to self is meaningless
        public event EventHandler DocumentItemBeginEdit
        {
            add
            {
            }
            remove
            {
            }
        }
        public event EventHandler UndoBufferChanged
        {
            add
            {
            }
            remove
            {
            }
        }
        public event SelectionMovingByMouseDelegate SelectionMovingByMouse
        {
            add
            {
            }
            remove
            {
            }
        }
        #endregion

        #region IPrintNodePanel
        /// <summary>
        /// Returns the station that owns the selection at any depth, or null when nothing is
        /// selected.
        /// </summary>
        public PrintNodeModel GetCurrentPrintNode()
        {
            return this.GetPrintNodeFromChildNode(this.printNodesTreeView.SelectedNode);
        }

        /// <summary>
        /// Matches the Id case-insensitively among top-level nodes. An unknown Id leaves the
        /// selection unchanged. A null or empty Id throws ArgumentNullException from GetItem.
        /// </summary>
        public void SetCurrentPrintNode(string id)
        {
            TreeNode nodeFound = this.GetItem(id);
            if (nodeFound != null) this.printNodesTreeView.SelectedNode = nodeFound;
        }

        /// <summary>
        /// Looks only at the direct children of the station node and compares Tags by reference, so
        /// the caller must pass the same SubstrateModel instance the tree holds; an equal copy is
        /// not found.
        /// </summary>
        public void SetCurrentSubstrate(string printNodeId, SubstrateModel substrate)
        {
            TreeNode substrateNodeFound = null;

            TreeNode printNodeNodeFound = this.GetItem(printNodeId);
            if (printNodeNodeFound != null)
            {
                foreach (TreeNode node in printNodeNodeFound.Nodes)
                {
                    // Tag is typed as object, so == here is reference equality.
                    if (node.Tag != null && node.Tag == substrate) { substrateNodeFound = node; break; }
                }
                if (substrateNodeFound != null) this.printNodesTreeView.SelectedNode = substrateNodeFound;
            }
        }

        public SubstrateModel GetCurrentSubstrate()
        {
            return this.GetSubstrateFromChildNode(this.printNodesTreeView.SelectedNode);
        }

        public PrinterModel GetCurrentPrinter()
        {
            return this.GetPrinterFromChildNode(this.printNodesTreeView.SelectedNode);
        }

        /// <summary>
        /// Climbs Parent links until a Tag is a PrintNodeModel or the root is reached. From a
        /// printhead node that takes three steps: printer, substrate, station. A root whose Tag is
        /// not a station gives null.
        /// </summary>
        private PrintNodeModel GetPrintNodeFromChildNode(TreeNode node)
        {
            if (node != null && node.Tag != null)
            {
                while (node.Parent != null && !(node.Tag is PrintNodeModel)) node = node.Parent;
                if (node.Tag is PrintNodeModel)
                {
                    return node.Tag as PrintNodeModel;
                }
            }
            return null;
        }

        /// <summary>
        /// Same climb for substrates. From a printhead it takes two steps. From a station node
        /// nothing is above it, so the result is null.
        /// </summary>
        private SubstrateModel GetSubstrateFromChildNode(TreeNode node)
        {
            if (node != null && node.Tag != null)
            {
                while (node.Parent != null && !(node.Tag is SubstrateModel)) node = node.Parent;
                if (node.Tag is SubstrateModel)
                {
                    return node.Tag as SubstrateModel;
                }
            }
            return null;
        }

        /// <summary>
        /// Same climb for printers. From a substrate or station node no ancestor is a printer, so
        /// the result is null.
        /// </summary>
        private PrinterModel GetPrinterFromChildNode(TreeNode node)
        {
            if (node != null && node.Tag != null)
            {
                while (node.Parent != null && !(node.Tag is PrinterModel)) node = node.Parent;
                if (node.Tag is PrinterModel)
                {
                    return node.Tag as PrinterModel;
                }
            }
            return null;
        }

        /// <summary>
        /// Printheads are leaves, so this only succeeds when the selected node is itself a
        /// printhead; climbing from any higher node never meets one.
        /// </summary>
        public PrintheadModel GetCurrentPrinthead()
        {
            TreeNode node = this.printNodesTreeView.SelectedNode;
            if (node != null && node.Tag != null)
            {
                while (node.Parent != null && !(node.Tag is PrintheadModel)) node = node.Parent;
                if (node.Tag is PrintheadModel)
                {
                    return node.Tag as PrintheadModel;
                }
            }
            return null;
        }

        /// <summary>
        /// The Is*Node helpers test only the given node's own Tag type and never climb, unlike the
        /// Get*FromChildNode helpers, so they tell exactly which kind of node is selected.
        /// </summary>
        private bool IsPrintNodeNode(TreeNode node)
        {
            if (node != null && node.Tag != null)
            {
                if (node.Tag is PrintNodeModel) return true;
            }
            return false;
        }

        private bool IsSubstrateNode(TreeNode node)
        {
            if (node != null && node.Tag != null)
            {
                if (node.Tag is SubstrateModel) return true;
            }
            return false;
        }

        private bool IsPrinterNode(TreeNode node)
        {
            if (node != null && node.Tag != null)
            {
                if (node.Tag is PrinterModel) return true;
            }
            return false;
        }

        private bool IsPrintheadNode(TreeNode node)
        {
            if (node != null && node.Tag != null)
            {
                if (node.Tag is PrintheadModel) return true;
            }
            return false;
        }

        /// <summary>
        /// The Is*Selected methods apply those exact-type tests to the current selection.
        /// DeleteCurrentSelectedData and the menu handlers use them to pick which action applies.
        /// </summary>
        public bool IsPrintNodeSelected()
        {
            return this.IsPrintNodeNode(this.printNodesTreeView.SelectedNode);
        }

        public bool IsSubstrateSelected()
        {
            return this.IsSubstrateNode(this.printNodesTreeView.SelectedNode);
        }

        public bool IsPrinterSelected()
        {
            return this.IsPrinterNode(this.printNodesTreeView.SelectedNode);
        }

        public bool IsPrintheadSelected()
        {
            return this.IsPrintheadNode(this.printNodesTreeView.SelectedNode);
        }

        /// <summary>
        /// Lets the user pick any message file on disk and hands it to LoadMessageFile. A cancelled
        /// dialog returns null or an empty string, and then nothing happens.
        /// </summary>
        public void OpenMessageFileUI()
        {
            // open message file (.ormsg)
            string title = ThisUtils.GetResourceString("PRINTNODEPANEL_SELECT_MESSAGE_TO_OPEN_TITLE");
            // The storage agent supplies the extension, and it is used both in the dialog filter
            // and as the default extension.
            string extensionName = PrintNodeManager.StorageAgent.GetMessageExtensionName();
            string filter = ThisUtils.GetResourceString("PRINTNODEPANEL_ORIONMESSAGEFILTER", extensionName);
            string openFile = FileIOUtility.OpenFileDialog(this, filter, null, extensionName, title);
            if (!string.IsNullOrEmpty(openFile))
            {
                this.LoadMessageFile(openFile);
            }
        }

        /// <summary>
        /// Creates a message for a station. The name editor returns [stationId, newName,
        /// sourceName]; a non-empty source name copies an existing message under the new name via
        /// LoadMessageAs, otherwise CreateMessage makes a blank one. Returns false when the station
        /// is not fully configured or the editor is cancelled.
        /// </summary>
        public bool NewMessage(PrintNodeModel printNode)
        {
            string printNodeId = String.Empty;
            string messageName = null;
            string sourceMessageName = String.Empty;

            if (printNode != null)
            {
                printNodeId = printNode.Id;
                // A station whose substrates are not all configured is refused before any dialog
                // appears.
                if (!printNode.IsConfiguredOK())
                {
                    string msg = ThisUtils.GetResourceString("PRINTNODEPANEL_NOTALLSUBSTRATECONFIGURED");
                    GeneralUtility.ShowError(this, msg);
                    return false;
                }
            }
            IDataEditorUI ui = UIFactory.CreateMessageNameEditorForm();
            // The editor gets the station (which may be null) and a null name, so it opens with no
            // name filled in.
            ui.SetData(new object[] { printNode, messageName });
            if (ui.AddDataUI(
                this,
                new object[] {
                    this._dataManager,
                    this._mdiContainer,
                    false // allow select printNode
                }
                ))
            {
                string[] newIds = ui.GetData() as string[];
                // Index order of the editor's result: 0 station Id, 1 new name, 2 source message
                // name.
                printNodeId = newIds[0];
                messageName = newIds[1];
                sourceMessageName = newIds[2];
            }
            else
            {
                // Both values are nulled on cancel, so the check below skips creation and false is
                // returned.
                printNodeId = null;
                messageName = null;
            }
            ui.Dispose();

            bool retVal = false;
            if (printNodeId != null && messageName != null)
            {
                // Null and empty both mean "no source", which selects the blank-message path.
                if (sourceMessageName != null && sourceMessageName != string.Empty)
                {
                    retVal =LoadMessageAs(printNodeId, sourceMessageName, messageName);
                }
                else
                {
                    retVal = CreateMessage(printNodeId, messageName);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Shows the message selector. With no station given, the defaults come from the active
        /// message tab or the tree selection. The caller's currentSelectedMessageName is used only
        /// when no default message was found. On cancel, printNodeId is null and the list is empty.
        /// </summary>
        public bool SelectMessage(PrintNodeModel printNode, string title, bool multiSelection, bool preSelectAll, string currentSelectedMessageName, out string printNodeId, out List<string> messageNames)
        {
            bool retVal = false;
            printNodeId = string.Empty;
            messageNames = new List<string>();

            string messageName = null;
            if (printNode == null)
            {
                // The default can also set messageName, taken from the active message tab when its
                // station is managed.
                printNodeId = this.GetDefaultSelectedMessage(out messageName);
            }
            else
            {
                printNodeId = printNode.Id;
            }

            // The caller's name is only a fallback, so an open message tab takes precedence over
            // it.
            if (string.IsNullOrEmpty(messageName))
            {
                messageName = currentSelectedMessageName;
            }

            IDataSelectorUI ui = UIFactory.CreateMessageSelectorForm();
            // Seeds the selector with the station Id and the name to preselect.
            ui.SetData(new string[] { printNodeId, messageName });
            if (ui.SelectDataUI(
                this,
                new object[] {
                    this._dataManager,
                    this._mdiContainer,
                    title,
                    multiSelection,
                    false,
                    preSelectAll
                }
                ))
            {
                // Selector result: [0] the station Id as a string, [1] a List<string> of chosen
                // message names.
                object[] ids = ui.GetData() as object[];
                printNodeId = ids[0] as string;
                messageNames.AddRange(ids[1] as List<string>);
                retVal = true;
            }
            else
            {
                printNodeId = null;
                messageNames.Clear();
            }
            ui.Dispose();

            return retVal;
        }

        /// <summary>
        /// Opens each chosen message in turn and stops at the first failure. Messages opened before
        /// that failure stay open.
        /// </summary>
        public void OpenMessage(PrintNodeModel printNode)
        {
            string title = ThisUtils.GetResourceString("PRINTNODEPANEL_SELECT_MESSAGE_TO_OPEN_TITLE");
            string printNodeId = null;
            List<string> messageNames = null;
            if (this.SelectMessage(printNode, title, true, false, string.Empty, out printNodeId, out messageNames))
            {
                foreach (string messageName in messageNames)
                {
                    if (messageName != null && messageName != string.Empty)
                    {
                        // An empty station Id from the selector means the names are file paths, so
                        // they go through LoadMessageFile instead of station storage.
                        if (printNodeId == null || printNodeId == string.Empty)
                        {
                            if (!this.LoadMessageFile(messageName))
                                break;
                        }
                        else
                        {
                            if (!this.LoadMessage(printNodeId, messageName))
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Three-step fallback: the managed station with the message's station Id, then the managed
        /// station whose storage holds the message file, and finally the station copy carried
        /// inside the message itself.
        /// </summary>
        private PrintNodeModel GetMessagePrintNode(MessageModel message)
        {
            PrintNodeModel printNode = this._dataManager.GetItem(message.PrintNode.Id);
            if (printNode == null)
            {
                printNode = this._dataManager.GetPrintNodeFromMessageFileFullName(message.MessageFileFullName);
                if (printNode == null) printNode = message.PrintNode;
            }
            return printNode;
        }

        /// <summary>
        /// Two save-as paths. A managed message without Shift gets the name editor and is saved
        /// under a new name in its station's storage. A file-based message, or any message with
        /// Shift held, gets a file dialog. Returns true only when something was written; failures
        /// are logged and shown.
        /// </summary>
        public bool SaveMessageAs(MessageModel message)
        {
            if (message != null)
            {
                string printNodeId = message.PrintNode.Id;
                string messageName = message.MessageName;
                // Holding Shift sends even a managed message down the file-dialog path.
                if (message.IsManagedMessage()
                    && !Host.IsShiftKeyPressed())
                {
                    IDataEditorUI ui = UIFactory.CreateMessageNameEditorForm();
                    ui.SetData(
                        new object[] {
                            this.GetMessagePrintNode(message),
                            messageName });
                    if (ui.EditDataUI(this,
                        new object[] {
                            this._dataManager,
                            this._mdiContainer
                        }
                        ))
                    {
                        string[] newIds = ui.GetData() as string[];
                        // Only the name is taken from the editor result; the station stays the
                        // message's own.
                        messageName = newIds[1];

                        if (messageName != null)
                        {
                            try
                            {
                                // The same call is made before the write on both save paths.
                                message.ResetUserDataToDefault();
                                message.SaveAs(messageName);
                                return true;
                            }
                            catch (Exception ex)
                            {
                                this.LogError("SaveMessageAs", ex);
                                // An empty exception message is this file's signal for a silent
                                // cancel, so only non-empty messages are shown.
                                if (ex.Message != string.Empty)
                                {
                                    GeneralUtility.ShowError(this, ex.Message);
                                }
                            }
                        }
                    }
                    ui.Dispose();
                }
                else
                {
                    // The dialog starts in the folder, and with the file name, the message
                    // currently has.
                    string saveAsFileName = message.MessageFileFullName;
                    string extensionName = PrintNodeManager.StorageAgent.GetMessageExtensionName();
                    string filter = ThisUtils.GetResourceString("PRINTNODEPANEL_ORIONMESSAGEFILTER", extensionName);
                    // Re-prompts while the chosen file is already open in another tab. A cancelled
                    // dialog returns null and ends the loop.
                    while (true)
                    {
                        saveAsFileName = FileIOUtility.SaveAsFileDialog(this,
                            filter,
                            FileIOUtility.GetPathNameFromFullPath(saveAsFileName),
                            FileIOUtility.GetFileNameFromFullPath(saveAsFileName),
                            extensionName);
                        if (saveAsFileName != null)
                        {
                            // File-based messages are keyed with a null station Id plus the path,
                            // the same rule CheckMessageOpen(null, path) uses.
                            string oId = MessageModel.GetDocumentId(null, saveAsFileName);
                            if (this._mdiContainer.IsDocumentOpen(DocumentTypeEnum.Message, oId))
                            {
                                GeneralUtility.ShowError(this,
                                    ThisUtils.GetResourceString(
                                        "MESSAGENAMEEDITOR_WARNING_MESSAGEALREADYOPEN",
                                        FileIOUtility.GetFileNameFromFullPath(saveAsFileName)));
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    // A null name here means the dialog was cancelled, so false is returned.
                    if (saveAsFileName != null)
                    {
                        try
                        {
                            message.ResetUserDataToDefault();
                            message.SaveAsFile(saveAsFileName);
                            return true;
                        }
                        catch (Exception ex)
                        {
                            this.LogError("SaveMessageAs", ex);
                            if (ex.Message != string.Empty)
                            {
                                GeneralUtility.ShowError(this, ex.Message);
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the menu's export flow as if it had been clicked. That flow handles its own errors
        /// and cancels, so true means only that nothing escaped it, not that files were exported.
        /// </summary>
        public bool ExportMessageToUSBDisk()
        {
            try
            {
                this.printNodeExportMessageToUSBDiskMenuItem_Click(null, null);
                return true;
            }
            catch (Exception e)
            {
                this.LogError("SaveMessageAs", e);
                GeneralUtility.ShowError(this, e.Message);
            }
            return false;
        }

        /// <summary>
        /// Wraps a single message in a list for the batch overload.
        /// </summary>
        public bool ExportMessageToUSBDisk(MessageModel message, bool exportToFolder)
        {
            List<MessageModel> messages = new List<MessageModel>();
            messages.Add(message);
            return this.ExportMessageToUSBDisk(
                ref messages,
                exportToFolder);
        }

        /// <summary>
        /// Exports messages to a folder or USB drive. The steps are: check batch compatibility,
        /// settle unsaved edits, confirm exceeding elements, choose target printers, choose a
        /// folder, build per-printer file lists in a temp folder, optionally clear the target, then
        /// copy. Cancels throw an Exception with an empty message to the central handler. 'ref' is
        /// needed because list entries may be swapped for reopened copies.
        /// </summary>
        public bool ExportMessageToUSBDisk(ref List<MessageModel> messages, bool exportToFolder)
        {
            bool retVal = false;
            string messageExportFolder = string.Empty;
            string warning = string.Empty;

            try
            {
                // A single message needs no compatibility check; a batch must share one station
                // structure.
                if (messages.Count > 1)
                {
                    // check compatible
                    if (!MessageModel.MessagesHaveSamePrintNodeStructure(messages))
                    {
                        warning = ThisUtils.GetResourceString("PRINTNODESPANEL_ERROR_NOTCOMPATIBLEBATCHMESSAGETOEXPORT");
                        GeneralUtility.ShowInformation(this, warning);
                        // The empty message marks this as a cancel, so the central handler shows
                        // nothing more.
                        throw new Exception(string.Empty);
                    }
                }

                // 1. check modified messages, ask to save before send to printers
                for (int i = 0; i < messages.Count; i++)
                {
                    bool modified = false;
                    MessageModel m = messages[i];
                    // Only messages open in a tab can hold unsaved edits, so only those are asked
                    // about.
                    if (this._mdiContainer.IsDocumentOpen(m))
                    {
                        if (m.IsModified())
                        {
                            warning = ThisUtils.GetResourceString(
                                "PRINTNODEPANEL_PROMPT_SAVE_BEFORE_EXPORT",
                                m.MessageName);
                            DialogResult dr = GeneralUtility.ShowYesNoCancel(this, warning);
                            // Cancel stops the whole export. Yes saves and exports the saved
                            // state. No swaps the list entry for a fresh copy read from the file,
                            // so unsaved edits are left out.
                            if (dr == DialogResult.Cancel) throw new Exception(string.Empty);
                            if (dr == DialogResult.Yes)
                            {
                                m.Save();
                                modified = true;
                            }
                            else
                            {
                                // not sure why, but cannot export unless modify message node created by 
                                // "CreateMessageNameEditorForm::btnOK_Click", therefore open it from file
                                messages[i] = this.OpenMessageFile(
                                    null,
                                    m.MessageFileFullName);
                            }
                        }
                    }
                    if (!modified) // if saved the message, it should be fun for sure
                    {
                        // example exceeding length >= number of pixels
                        List<ElementModel> eeElements = m.GetExceedingElements(null);
                        if (eeElements.Count > 0)
                        {
                            warning = ThisUtils.GetResourceString("PRINTNODEPANEL_PROMPT_EXCEEDINGELEMENTS");
                            if (!GeneralUtility.YesToPrompt(this, warning))
                                throw new Exception(string.Empty);
                        }
                    }
                }

                // 2. show selectors for start/stop printing, for number of heads printing, for target printers
                IDataSelectorUI ui = UIFactory.CreateMessageTargetPrintersSelectorForm();
                // The selector takes the first message as reference and the last-used export
                // operation as its default.
                string title = ThisUtils.GetResourceString("PRINTNODESPANEL_TITLE_EXPORTMESSAGETOPRINTER");
                MessageModel refMessage = messages[0] as MessageModel;
                // The selector returns [0] a list of printer lists, one per substrate slot, and
                // [2] the chosen PrinterMessagesOperationEnum.
                if (!ui.SelectDataUI(
                    this,
                    new object[] {
                        refMessage,
                        this._printerManager,
                        false,
                        messages,
                        null,
                        false,
                        Host.Settings.PrinterMessagesOperationInExport,// default
                        title,
                        false
                    }
                    ))
                {
                    throw new Exception(string.Empty);
                }
                object[] targetedPrinters = ui.GetData() as object[];
                ui.Dispose();

                // The outer index is a substrate slot. It pairs with refMessage.GetPrinters()
                // below through the same index.
                List<List<PrinterModel>> printersHeadList = targetedPrinters[0] as List<List<PrinterModel>>;
                PrinterMessagesOperationEnum pmOperation = (PrinterMessagesOperationEnum)targetedPrinters[2];

                // re-asign printer object for some changed ?
                for (int subIx = 0; subIx < printersHeadList.Count; subIx++)
                {
                    // Each chosen printer is swapped for the manager's current instance, after
                    // ensuring that instance's heads are valid for the chosen ones. A printer
                    // unknown to the manager keeps the selector's object.
                    for (int jet = 0; jet < printersHeadList[subIx].Count; jet++ )
                    {
                        PrinterModel newPrinter = this._printerManager.GetItem(printersHeadList[subIx][jet].Id);
                        if (newPrinter != null)
                        {
                            newPrinter.EnsurePrintheadsValid(printersHeadList[subIx][jet].Heads);
                            printersHeadList[subIx][jet] = newPrinter;
                        }
                    }
                }

                // The chosen operation becomes the default for the next export.
                Host.Settings.PrinterMessagesOperationInExport = pmOperation;

                // select a folder as "USB Drive"
                bool clear = false;
                // 'clear' asks for the target folder to be emptied before copying. A null folder
                // means the user cancelled.
                string targetUSBFolder = UIFactory.SelectExportUSBFolder(this, exportToFolder, out clear);
                if (targetUSBFolder == null)
                {
                    throw new Exception(string.Empty);
                }

                // 3. For each message, produce the file list from each selected Printer. use the same funcitonality as printer.
                // create a temporay folder for message data
                Host.CheckTrialLicenseMode();
                Cursor.Current = Cursors.WaitCursor;
                // The temp folder name is kept in messageExportFolder so the finally block can
                // delete it on every path.
                messageExportFolder = PrintNodeManager.StorageAgent.CreateMessageTempFolder();

                #region Create Message Export Options file (.INI)
                string errMessage = null;
                // The options file is written first. On failure, a message carrying errMessage is
                // thrown and shown through the central handler.
                if (!PrinterCopyingFilesList.CreateExportOptionFile(messageExportFolder, pmOperation, out errMessage))
                {
                    title = "Failed to create Export Options file - " + errMessage;
                    throw new Exception(title);
                }
                #endregion

                // The reference message's printer list gives the source printer Id for each
                // substrate slot. printers[subIx] needs it to have at least as many entries as
                // printersHeadList.
                List<PrinterModel> printers = refMessage.GetPrinters();
                List<PrinterCopyingFilesList> copyingFilesLists = new List<PrinterCopyingFilesList>();
                for (int subIx = 0; subIx < printersHeadList.Count; subIx++)
                {
                    // lets pass the gathered list onto the file generation mechenism
                    foreach (PrinterModel printer in printersHeadList[subIx])
                    {
                        try
                        {
                            // One file list per targeted printer, each covering every message in
                            // the batch.
                            PrinterCopyingFilesList filesList = new PrinterCopyingFilesList(messages, printer);
                            filesList.GenerateExportFileList(printers[subIx].Id, messageExportFolder, errMessage);
                            copyingFilesLists.Add(filesList);
                        }
                        catch (Exception ex)
                        {
                            string warning2 = ThisUtils.GetResourceString(
                                "PRINTNODEPANEL_CREATEPRINTERMESSAGE_ERROR",
                                printer.Id,
                                ex.Message);
                            throw new Exception(warning2);
                        }
                    }
                }

                // 4. Delete the record in the folder of ALL USB, export to Printer folder newly made above
                string copyToFolder = targetUSBFolder + "NorleRio\\Orion\\Messages\\";

                // 5. copy to target USB drive
                if (clear)
                {
                    // The clear step runs only when requested; refusing or failing it cancels the
                    // export before any copy.
                    if (!UIFactory.ClearExportUSBDrive(this, copyToFolder))
                    {
                        throw new Exception(string.Empty);
                    }
                }

                foreach (PrinterCopyingFilesList fileList in copyingFilesLists)
                {
                    foreach (PrinterCopyingFilesList.PrinterFileData fileData in fileList.Files)
                    {
                        string sourceFile = fileData.SourceFile;
                        // Each target is a fixed Messages path under the chosen folder, joined by
                        // plain string concatenation, plus the list's relative target name. The
                        // chosen folder therefore has to end with a path separator.
                        string targetFile = copyToFolder + fileData.TargetFile;
                        // The first failed copy aborts the rest. Files already copied stay on the
                        // target.
                        if (!FileIOUtility.TrySafeCopyFile(sourceFile, targetFile))
                        {
                            warning = ThisUtils.GetResourceString(
                                "PRINTNODEPANEL_ERROR_EXPORTMESSAGE_COPYFILE",
                                fileData.MessageName,
                                targetFile);
                            throw new Exception(warning);
                        }
                    }
                }

                Cursor.Current = Cursors.Default;
                warning = ThisUtils.GetResourceString(
                    "PRINTNODEPANEL_EXPORT_TO_USB_SUCECSS",
                    targetUSBFolder);
                GeneralUtility.ShowInformation(this, warning);
                retVal = true;
            }
            catch (Exception e)
            {
                // The cursor is restored before the central handler shows anything. Empty-message
                // exceptions are the cancel path.
                Cursor.Current = Cursors.Default;
                Host.ProcessUnhandledException(this, e);
            }
            finally
            {
                // Messages with no tab page were opened only for this operation (including
                // reopened replacements), so they are closed here on every path.
                foreach (MessageModel message in messages)
                {
                    if (this._mdiContainer.GetTabPage(message) == null)
                    {
                        message.CloseMessage();
                    }
                }
                // delete the temporary folder
                if (messageExportFolder != null && messageExportFolder != string.Empty)
                {
                    // Still empty if the failure came before the temp folder was created, and then
                    // there is nothing to delete.
                    FileIOUtility.DeleteFolder(messageExportFolder);
                }
                Cursor.Current = Cursors.Default;
            }
            return retVal;
        }

        /// <summary>
        /// Same pattern as the parameterless export: runs the menu flow. That flow catches its own
        /// errors, so true does not prove anything was sent.
        /// </summary>
        public bool SendMessageToPrinter()
        {
            try
            {
                this.printNodeSendMessageToPrinterMenuItem_Click(null, null);
                return true;
            }
            catch (Exception e)
            {
                GeneralUtility.ShowError(this, e.Message);
            }
            return false;
        }

        /// <summary>
        /// Prefers the message already open as a tab. Otherwise it loads a copy from the station's
        /// storage, which the list overload closes afterwards because it has no tab.
        /// </summary>
        public bool SendMessageToPrinter(string printNodeId, string messageName, bool skipSelectPrinter, IWin32Window owner)
        {
            MessageModel message = null;
            string messageId = MessageModel.GetDocumentId(printNodeId, messageName);
            // The document Id is built from the station Id and name, the same key used when the
            // tab was opened.
            message = this._mdiContainer.GetDocument(DocumentTypeEnum.Message, messageId) as MessageModel;
            if (message == null)
            {
                PrintNodeModel printNode = this._dataManager.GetItem(printNodeId);
                message = this.OpenMessageFile(printNode, messageName);
            }
            return this.SendMessageToPrinter(message, skipSelectPrinter, owner);
        }

        /// <summary>
        /// Wraps a single message in a list for the batch overload.
        /// </summary>
        public bool SendMessageToPrinter(MessageModel message, bool skipSelectPrinter, IWin32Window owner)
        {
            List<MessageModel> messages = new List<MessageModel>();
            messages.Add(message);
            return this.SendMessageToPrinter(ref messages, skipSelectPrinter, owner);
        }


        /// <summary>
        /// Sends messages to printers. The checks and the file-list build match the export path,
        /// but the selector also covers print options and removing existing messages, and a monitor
        /// dialog carries out the transfer. Cancels throw empty-message exceptions; the finally
        /// block closes tabless messages and deletes the temp folder. 'ref' allows entries to be
        /// swapped for reopened copies.
        /// </summary>
        public bool SendMessageToPrinter(ref List<MessageModel> messages, bool skipSelectPrinter, IWin32Window owner)
        {
            bool retVal = false;
            string messageCopyingFolder = string.Empty;
            string warning = string.Empty;

            // Dialogs are owned by the caller's window when given, otherwise by this form.
            IWin32Window theOwner = owner == null ? this : owner;
            try
            {
                // Batches must share one station structure; a single message skips the check.
                if (messages.Count > 1)
                {
                    // check compatible
                    if (!MessageModel.MessagesHaveSamePrintNodeStructure(messages))
                    {
                        warning = ThisUtils.GetResourceString("PRINTNODESPANEL_ERROR_NOTCOMPATIBLEBATCHMESSAGETOPRINTER");
                        GeneralUtility.ShowInformation(theOwner, warning);
                        throw new Exception(string.Empty);
                    }
                }

                // 1. check modified messages, ask to save before send to printers
                for (int i = 0; i < messages.Count; i++)
                {
                    bool modified = false;
                    MessageModel m = messages[i];
                    // Only tab documents can have unsaved edits; Cancel stops, Yes saves, No sends
                    // a fresh copy from file.
                    if (this._mdiContainer.IsDocumentOpen(m))
                    {
                        if (m.IsModified())
                        {
                            warning = ThisUtils.GetResourceString(
                                "PRINTNODEPANEL_PROMPT_SAVE_BEFORE_SENDTOPRINTER",
                                m.MessageName);
                            DialogResult dr = GeneralUtility.ShowYesNoCancel(theOwner, warning);
                            if (dr == DialogResult.Cancel) throw new Exception(string.Empty);
                            if (dr == DialogResult.Yes)
                            {
                                m.Save();
                                modified = true;
                            }
                            else
                            {
                                // not sure why, but cannot export unless modify message node created by 
                                // "CreateMessageNameEditorForm::btnOK_Click", therefore open it from file
                                messages[i] = this.OpenMessageFile(
                                    null,
                                    m.MessageFileFullName);
                            }
                        }
                    }
                    if (!modified) // if saved the message, it should be fun for sure
                    {
                        // example exceeding length >= number of pixels
                        List<ElementModel> eeElements = m.GetExceedingElements(null);
                        if (eeElements.Count > 0)
                        {
                            warning = ThisUtils.GetResourceString("PRINTNODEPANEL_PROMPT_EXCEEDINGELEMENTS");
                            if (!GeneralUtility.YesToPrompt(theOwner, warning))
                                throw new Exception(string.Empty);
                        }
                    }
                }

                // 2. show selectors for start/stop printing, for number of heads printing, for target printers
                IDataSelectorUI ui = UIFactory.CreateMessageTargetPrintersSelectorForm();
                // Removing messages first is offered only when both settings are on.
                bool removeMsgFirst = Host.Settings.EnableRemoveMessagesFirst
                            && Host.Settings.RemoveMessagesFirstInSendToPrinter;

                // Forced off when printer selection is skipped. The selector result is not read
                // for it later in that case either.
                if (skipSelectPrinter) removeMsgFirst = false; // for loaded message, that should be kept always
                // The first message's printers define the substrate slots and the selector's
                // default printers.
                MessageModel messageToChangeDefaultPrinter = messages[0];
                // only available when message exactly match target printer
                MessageModel messageToChangeDefaultOptions = messages.Count > 1 ? null :
                        messages[0];
                // Print options apply only to a single message, and not at all when
                // NotPrintOnSendMessage is set.
                if (Host.Settings.NotPrintOnSendMessage) messageToChangeDefaultOptions = null;

                // Selector result: [0] printer lists per substrate slot, [1] the message whose
                // options to apply or null, and optionally [3] the remove-first choice.
                if (
                    !ui.SelectDataUI(
                    theOwner,
                    new object[] {
                        messageToChangeDefaultPrinter,
                        this._printerManager,
                        true,
                        messages,
                        messageToChangeDefaultOptions,
                        skipSelectPrinter,
                        0,
                        null,
                        removeMsgFirst
                    }
                    ))
                {
                    ui.Dispose();
                    throw new Exception(string.Empty);
                }

                object[] targetedPrinters = ui.GetData() as object[];
                ui.Dispose();                

                // Reset, then taken from the dialog only when printers were actually chosen there
                // and the result holds a fourth entry. The choice is then stored as the next
                // default.
                removeMsgFirst = false;
                if (!skipSelectPrinter && targetedPrinters.Length > 3)
                {
                    removeMsgFirst = (bool)targetedPrinters[3];
                    Host.Settings.RemoveMessagesFirstInSendToPrinter = removeMsgFirst;
                }

                List<List<PrinterModel>> printersHeadList = targetedPrinters[0] as List<List<PrinterModel>>;
                messageToChangeDefaultOptions = targetedPrinters[1] as MessageModel; // can be null on "Cancel With Printing", or the aboved input ....

                // re-asign printer object for some changed ?
                for (int subIx = 0; subIx < printersHeadList.Count; subIx++)
                {
                    for (int jet = 0; jet < printersHeadList[subIx].Count; jet++)
                    {
                        // Swaps in the manager's current printer instance. Unlike export, no head
                        // validation is done here.
                        PrinterModel newPrinter = this._printerManager.GetItem(printersHeadList[subIx][jet].Id);
                        if (newPrinter != null)
                        {
                            printersHeadList[subIx][jet] = newPrinter;
                        }
                    }
                }

                // 3. For each message, produce the file list from each selected Printer.
                // create a temporay folder for message data
                Host.CheckTrialLicenseMode();
                Cursor.Current = Cursors.WaitCursor;
                messageCopyingFolder = PrintNodeManager.StorageAgent.CreateMessageTempFolder();
                // Source printer Ids per substrate slot, taken from the first message and indexed
                // by subIx below.
                List<PrinterModel> printers = messageToChangeDefaultPrinter.GetPrinters();
                List<PrinterCopyingFilesList> copyingFilesLists = new List<PrinterCopyingFilesList>();
                for (int subIx = 0; subIx < printersHeadList.Count; subIx++)
                {
                    // lets pass the gathered list onto the file generation mechenism
                    foreach (PrinterModel printer in printersHeadList[subIx])
                    {
                        try
                        {
                            PrinterCopyingFilesList filesList = new PrinterCopyingFilesList(messages, printer);
                            // Each file list is told whether the printer's existing messages are
                            // removed first.
                            filesList.FileCleanFirst = removeMsgFirst;
                            filesList.GenerateSendingToPrinterFileList(printers[subIx].Id, messageCopyingFolder);
                            copyingFilesLists.Add(filesList);
                        }
                        catch (Exception ex)
                        {
                            warning = ThisUtils.GetResourceString(
                                "PRINTNODEPANEL_CREATEPRINTERMESSAGE_ERROR",
                                printer.Id,
                                ex.Message);
                            throw new Exception(warning);
                        }
                    }
                }

                // 4. send the package to printer(s), with a monitor dialog as UI.
                Cursor.Current = Cursors.Default;

                // Skipping printer selection also turns on the monitor's clean option.
                bool cleanOption = skipSelectPrinter; // for something like "loaded Message & Printer(s) not in PrintStation
                SendMessagePrinterJobMonitorForm monitor = new SendMessagePrinterJobMonitorForm();
                try
                {
                    // When Initialize fails, the monitor is closed without being shown. In both
                    // cases it is disposed and the method reports success.
                    if (monitor.Initialize(
                        copyingFilesLists,
                        messageToChangeDefaultOptions,
                        null,
                        null,
                        cleanOption))
                    {
                        monitor.ShowUI(theOwner);
                    }
                    else
                    {
                        monitor.Close();
                    }
                }
                finally
                {
                    if (monitor != null) monitor.Dispose();
                }
                
                // Set once the monitor has been shown or closed, whatever the transfer result.
                retVal = true;
            }
            catch (Exception e)
            {
                Cursor.Current = Cursors.Default;
                Host.ProcessUnhandledException(this, e);
            }
            finally
            {
                // Same cleanup as export: messages without a tab were opened only for this send
                // and are closed here.
                foreach (MessageModel message in messages)
                {
                    if (this._mdiContainer.GetTabPage(message) == null)
                    {
                        message.CloseMessage();
                    }
                }
                if (!string.IsNullOrEmpty(messageCopyingFolder))
                {
                    FileIOUtility.DeleteFolder(messageCopyingFolder);
                }
                Cursor.Current = Cursors.Default;
            }
            return retVal;
        }

        /// <summary>
        /// The estimate form's SetMessage result chooses the outcome: positive shows the estimate
        /// dialog, zero reports nothing to print, negative reports that no estimate is available.
        /// Every path returns true.
        /// </summary>
        public bool ShowInkUsageEstimate(MessageModel message)
        {
            using (InkUsageForm f = new InkUsageForm())
            {
                long total = f.SetMessage(message);
                if (total > 0)
                {
                    f.ShowDialog(this);
                    f.Close();
                }
                else if(total == 0)
                {
                    GeneralUtility.ShowInformation(
                        this,
                        ThisUtils.GetResourceString(
                            "PRINTNODEPANEL_NODATATOPRINT_ERROR"));
                }
                else
                {
                    GeneralUtility.ShowInformation(
                        this,
                        ThisUtils.GetResourceString(
                            "PRINTNODEPANEL_NOINKUSAGEESTIMATE_ERROR"));
                }
            }
            return true;
        }

        /// <summary>
        /// Turns message names into MessageModel objects. An open tab copy is used when present. A
        /// modified one asks: Yes saves it, No loads from file instead, Cancel aborts. File copies
        /// are not added to tabs. On failure every gathered message without a tab is closed and the
        /// error is rethrown.
        /// </summary>
        public List<MessageModel> PrepareMessages(PrintNodeModel printNode, List<string> messageNames)   
        {
            List<MessageModel> messages = new List<MessageModel>();
            MessageModel message;
            foreach (string messageName in messageNames)
            {
                message = null;
                try
                {
                    // A null station Id keys file-based messages by path, matching how their tabs
                    // were registered.
                    string messageId = MessageModel.GetDocumentId(
                        printNode != null ? printNode.Id : null,
                        messageName);
                    message = this._mdiContainer.GetDocument(DocumentTypeEnum.Message, messageId) as MessageModel;
                    // Only an open and modified tab copy needs the save question.
                    if (message != null && message.IsModified())
                    {
                        string warning = ThisUtils.GetResourceString(
                            "PRINTNODEPANEL_PROMPT_SAVE_BEFORE_EXPORT",
                            message.MessageName);
                        DialogResult dr = GeneralUtility.ShowYesNoCancel(this, warning);
                        if (dr == DialogResult.Cancel) throw new Exception(string.Empty);
                        // On No the tab copy is dropped, and the next step loads the saved file so
                        // unsaved edits are left out.
                        if (dr == DialogResult.Yes) message.Save();
                        else message = null;
                    }

                    if (message == null) // this message not open, so load from file, which won't be added to the mdi container
                    {
                        message = this.OpenMessageFile(printNode, messageName);
                    }
                    messages.Add(message);
                    // Cleared after each add, so in the catch a non-null 'message' is one that
                    // never reached the list.
                    message = null; 
                }
                catch (Exception e)
                {
                    foreach (MessageModel m in messages)
                    {
                        // The failed message is cleared if it is already in the list, so it is not
                        // closed twice.
                        if (m == message) message = null;
                        if (this._mdiContainer.GetTabPage(m) == null)
                            m.CloseMessage();
                    }
                    // A message that failed before being added is closed only if no tab owns it.
                    if (message != null && this._mdiContainer.GetTabPage(message) == null)
                    {
                        message.Close();
                        message = null;
                    }

                    // Cancel signals of three kinds become one OperationCanceledException with an
                    // empty message. The menu handlers show nothing for an empty message.
                    if (e is OperationCanceledException ||
                        e is OperationAbortedException ||
                        e.Message == string.Empty)
                        throw new OperationCanceledException(string.Empty);

                    throw new Exception(ThisUtils.GetResourceString(
                                "PRINTNODEPANEL_ERROR_OPENMESSAGE",
                                messageName, e.Message));
                }
            }
            return messages;
        }

        /// <summary>
        /// Returns the station Id to preselect and sets messageName. The active message tab wins if
        /// its station is managed; otherwise the tree selection's station is used with an empty
        /// name; with neither, an empty Id.
        /// </summary>
        private string GetDefaultSelectedMessage(out string messageName)
        {
            PrintNodeModel printNode = null;
            messageName = string.Empty;

            // A non-message tab gives null here and falls through to the tree selection.
            MessageModel message = this._mdiContainer.GetCurrentTabDocument() as MessageModel;
            if (message != null)
            {
                PrintNodeModel printNode2 = this._dataManager.GetItem(message.PrintNode.Id);
                if (printNode2 != null)
                {
                    printNode = printNode2;
                    messageName = message.MessageName;
                }
            }
            // Reached when no message tab is active or its station is not managed.
            if (printNode == null)
            {
                printNode = this.GetPrintNodeFromChildNode(this.printNodesTreeView.SelectedNode);
            }
            return printNode == null ? string.Empty : printNode.Id;
        }

        /// <summary>
        /// Opens the message management dialog for a command; the menu handlers pass "import" and
        /// "CopyTo". A non-empty defaultPrintNodeId overrides the computed default, and then
        /// defaultMessageName is used even if empty. With no stations it only shows a notice.
        /// </summary>
        public void MessageManagement(string commandToExecute, string defaultPrintNodeId, string defaultMessageName)
        {
            // The 'true' argument is passed through to the manager's sorted list; only the count
            // is checked here.
            IList<PrintNodeModel> printNodes = this._dataManager.GetSortedPrintNodeList(true);
            if (printNodes.Count > 0)
            {
                using (MessageManagementForm mmf = new MessageManagementForm())
                {
                    string messageName;
                    string id = this.GetDefaultSelectedMessage(out messageName);
                    if (!string.IsNullOrEmpty(defaultPrintNodeId))
                    {
                        id = defaultPrintNodeId;
                        messageName = defaultMessageName;
                    }
                    mmf.StartManagement(
                        this,
                        new object[] {
                        this._dataManager,
                        this._mdiContainer,
                        this,
                        id,
                        messageName,
                        commandToExecute });
                }
            }
            else
            {
                // Plain English text, not a resource string, so it is not localised.
                GeneralUtility.ShowInformation(this, "No print station defined yet.");
            }
        }

        /// <summary>
        /// Adds a station from the editor. For template-based types it applies the template's
        /// surface settings and runs the wizard on the new model. That wizard call comes before
        /// AddItem adds the model to the manager.
        /// </summary>
        public bool AddPrintNode()
        {
            bool retVal = false;
            IDataEditorUI ui = UIFactory.CreatePrintNodeEditorForm();
            if (ui.AddDataUI(this, new object[] { this._dataManager }))
            {
                PrintNodeModel model = ui.GetData() as PrintNodeModel;
                // Substrate surfaces are synced to the chosen type before any template settings
                // are applied.
                model.SyncSubstrateSurfaces();
                // A template Id that TemplateManager does not know skips the settings sync but
                // still runs the wizard.
                if (model.SubstrateType.IsTemplate)
                {
                    TemplateModel template = TemplateManager.GetItem(model.SubstrateType.Id);
                    if (template != null)
                    {
                        model.SyncTemplateSurfaceSettings(template);
                    }
                    this.AddPrintNodeWizardMode(model);
                }
                this._dataManager.AddItem(model);
                retVal = true;
            }
            ui.Dispose();
            return retVal;
        }

        /// <summary>
        /// Appends a numbered suffix from a resource format string, counting up from 1 until the
        /// name matches no station, ignoring case. For example, with a format of "({0})" and "Line
        /// (1)" already taken, "Line" gives "Line (2)".
        /// </summary>
        private string GetDuplicatedPrintNodeName(string sourceName)
        {
            string suffix = ThisUtils.GetResourceString("PRINTNODEPANEL_DUP_PRINTNODENAME_SUFFIX");
            string str = sourceName;
            // The loop has no upper bound but ends because there are only finitely many stations.
            for (int i = 1; ; i++)
            {
                str = sourceName + " " + string.Format(suffix, i);
                bool nameExisting = false;
                for (int j = 0; j < this._dataManager.PrintNodes.Count; j++)
                {
                    if (str.Equals(this._dataManager.PrintNodes[j].Name, StringComparison.OrdinalIgnoreCase))
                    {
                        nameExisting = true;
                        break;
                    }
                }
                if (!nameExisting)
                {
                    break;
                }
            }
            return str;
        }

        /// <summary>
        /// Duplicates the selected station under a free name and adds it. The tree then updates
        /// through the Inserted event. Errors with text are shown; empty ones are silent.
        /// </summary>
        public bool DuplicatePrintNode()
        {
            bool retVal = false;
            PrintNodeModel printNode = this.GetCurrentPrintNode();
            if (printNode != null)
            {
                PrintNodeModel dmodel = null;
                try
                {
                    string dname = this.GetDuplicatedPrintNodeName(printNode.Name);
                    // The manager builds the copy, and AddItem below publishes it.
                    dmodel = this._dataManager.DuplicateItem(printNode, dname);
                    this._dataManager.AddItem(dmodel);
                    retVal = true;
                }
                catch (Exception e)
                {
                    if (e.Message != string.Empty) GeneralUtility.ShowError(this, e.Message);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Adds a substrate to the selected station. It is refused when the station has no free
        /// surface. On success the station's dimensions follow the new substrate and the new node
        /// is selected.
        /// </summary>
        public bool AddSubstrate()
        {
            bool retVal = false;
            PrintNodeModel printNode = this.GetCurrentPrintNode();
            if (printNode != null)
            {
                // GetAvailableSurfaces(null) returns None when every surface is taken.
                if (printNode.GetAvailableSurfaces(null) == SubstrateSurfaceEnum.None)
                {
                    GeneralUtility.ShowError(this, ThisUtils.GetResourceString("PRINTNODEPANEL_NOSUBSTRATESURFACEAVAILABLE"));
                }
                else
                {
                    IDataEditorUI ui = UIFactory.CreateSubstrateEditorForm();
                    if (ui.AddDataUI(this, new object[] { printNode }))
                    {
                        SubstrateModel model = ui.GetData() as SubstrateModel;
                        printNode.Substrates.Add(model);
                        printNode.SyncDimensionsFromSubstrate(model);
                        this._dataManager.UpdateItem(printNode);
                        // Selection is limited to this station's branch. By now UpdateItem's
                        // change event has rebuilt the branch.
                        this.SelectNodeByTagObject(model, printNode, true);
                        retVal = true;
                    }
                    ui.Dispose();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Drops heads that the station already uses on any substrate. Matching is by printer Id,
        /// ignoring case, and head index, not by object. For example [P1#1, P1#2] with P1#2 in use
        /// leaves [P1#1].
        /// </summary>
        private void RemoveInUsePrintheadsFromList(PrintNodeModel printNode, ref List<PrintheadModel> printheads)
        {
            if (printheads.Count > 0)
            {
                List<PrintheadModel> heads = new List<PrintheadModel>();
                foreach (SubstrateModel subModel in printNode.Substrates)
                {
                    heads.AddRange(subModel.Printheads);
                }
                // Runs backwards so RemoveAt does not shift unvisited entries.
                for (int i = printheads.Count - 1; i >= 0; i--)
                {
                    PrintheadModel head = printheads[i];
                    bool found = false;
                    foreach (PrintheadModel inUseHead in heads)
                    {
                        if (inUseHead.Printer.Id.Equals(head.Printer.Id, StringComparison.OrdinalIgnoreCase)
                            && inUseHead.Index == head.Index)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        printheads.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Blocks heads of one printer from sitting on perpendicular surfaces unless the printer
        /// type allows it. For each other substrate on a perpendicular surface, it shows an error
        /// naming both heads and returns false if that substrate holds this head object or another
        /// head of the same printer.
        /// </summary>
        public bool IsOKToAddPrintheadToSubstrate(PrintNodeModel printNode, SubstrateModel substrate, PrintheadModel printhead)
        {
            if (printhead.Printer.PrinterType.AllowPrintheadsOnPerpendicularSurfaces) return true;

            // A flag set of surfaces; HasFlag tests each other substrate's surface against it.
            SubstrateSurfaceEnum perpendSurfaces = substrate.GetPerpendicularSurfaces();
            foreach (SubstrateModel item in printNode.Substrates)
            {
                if (item != substrate
                    && perpendSurfaces.HasFlag(item.Surface))
                {
                    foreach (PrintheadModel pressentHead in item.Printheads)
                    {
                        // && binds tighter than ||: the test is "same object" or "same printer and
                        // different index". A different object with the same printer and index
                        // passes.
                        if (pressentHead == printhead
                            || printhead.Printer.Id.Equals(pressentHead.Printer.Id, StringComparison.OrdinalIgnoreCase)
                                    && printhead.Index != pressentHead.Index)
                        {
                            string warning = ThisUtils.GetResourceString(
                                "PRINTNODEPANEL_ERROR_HEADSONPERPENDICULARSURFACE",
                                pressentHead.Index,
                                item.Name,
                                printhead.Index,
                                substrate.Name);
                            GeneralUtility.ShowError(this, warning);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Adds each given head that the station does not already use (same match rule as
        /// RemoveInUsePrintheadsFromList). It can report the added indexes, and saves the station
        /// only if something was added. Returns the heads actually added.
        /// </summary>
        private List<PrintheadModel> AddPrintheadToSubstrate(PrintNodeModel printNode, SubstrateModel substrate, List<PrintheadModel> printheads, bool showResult)
        {
            List<PrintheadModel> addedPrintheads = new List<PrintheadModel>();
            if (printheads.Count > 0)
            {
                List<PrintheadModel> heads = new List<PrintheadModel>();
                foreach (SubstrateModel subModel in printNode.Substrates)
                {
                    heads.AddRange(subModel.Printheads);
                }
                // Heads already on any substrate of the station are skipped silently; only the
                // added ones are reported.
                foreach (PrintheadModel head in printheads)
                {
                    bool found = false;
                    foreach (PrintheadModel inUseHead in heads)
                    {
                        if (inUseHead.Printer.Id.Equals(head.Printer.Id, StringComparison.OrdinalIgnoreCase)
                            && inUseHead.Index == head.Index)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        substrate.AddPrinthead(head, 0, -1);
                        addedPrintheads.Add(head);
                    }
                }
            }
            if (addedPrintheads.Count > 0)
            {
                if (showResult)
                {
                    StringBuilder addedIndexes = new StringBuilder();
                    // Builds a comma list such as "1, 2" for the message; the printer named is the
                    // first added head's printer.
                    for (int i = 0; i < addedPrintheads.Count; i++)
                    {
                        if (i > 0) addedIndexes.Append(", ");
                        addedIndexes.Append(addedPrintheads[i].Index);
                    }
                    string msg = ThisUtils.GetResourceString(
                        "PRINTNODEPANEL_INFO_PRINTHEADADDED",
                        addedIndexes.ToString(),
                        addedPrintheads[0].Printer.Id,
                        substrate.Name,
                        printNode.Name);
                    GeneralUtility.ShowInformation(this, msg);
                }
                // Saving triggers the Updated event, which rebuilds the station's branch.
                this._dataManager.UpdateItem(printNode);
            }
            return addedPrintheads;
        }

        /// <summary>
        /// Returns true when the substrate still has at least the smallest printhead orifice height
        /// free, or when the user agrees to go on anyway.
        /// </summary>
        public bool CheckEnoughSpaceOnSubstrateToAddPrinter(SubstrateModel substrate)
        {
            // Both conditions must hold to refuse: too little space, and the user declining the
            // prompt.
            if ((substrate.GetSpaceLeft() < PrintheadTypeManager.GetMinimumPrintheadOrificeHeight())
                && !GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PRINTNODEPANEL_PROMPT_NOENOUGHSUBSTRATESPACE"))) return false;

            return true;
        }

        /// <summary>
        /// Adds printheads from the selector to the selected substrate. For template stations it
        /// first reports what the template expects, then writes the template's print settings into
        /// the printer's configuration and asks to apply them; declining any step adds nothing.
        /// Added heads are selected; otherwise the substrate is reselected.
        /// </summary>
        public bool AddPrinter()
        {
            bool retVal = false;
            PrintNodeModel printNode = this.GetCurrentPrintNode();
            SubstrateModel substrate = this.GetCurrentSubstrate();
            if (printNode != null && substrate != null)
            {
                // Only a substrate selection reaches here, since both the station and the
                // substrate must resolve.
                if (!this.CheckEnoughSpaceOnSubstrateToAddPrinter(substrate)) return false;

                if (printNode.SubstrateType.IsTemplate)
                {
                    TemplateModel template = TemplateManager.GetItem(printNode.SubstrateType.Id);
                    // Sums, per template surface, the heads of all its printers. For example, a
                    // surface with printers of 2 and 1 heads gives 3.
                    int[] numTemplatePrintheadPerSurface = new int[template.Surfaces.Count];
                    if (template != null)
                    {
                        for (int surfaceIndex = 0; surfaceIndex < template.Surfaces.Count; surfaceIndex++)
                        {
                            for (int printerInSurfaceIndex = 0; printerInSurfaceIndex < template.Surfaces[surfaceIndex].Printers.Count; printerInSurfaceIndex++)
                            {
                                numTemplatePrintheadPerSurface[surfaceIndex] += template.Surfaces[surfaceIndex].Printers[printerInSurfaceIndex].Printheads.Count;
                            }
                        }
                    }

                    int numPrintheadsInSubstrate = substrate.Printheads.Count;
                    int numSubstrateInPrintNode = printNode.Substrates.Count;
                    int numSurfacesInTemplate = template.Surfaces.Count;
                    int selectedSubstrateIndex = 0;

                    // Finds the selected substrate's position by name. With no match the index
                    // stays 0. Template surfaces are then indexed by that position.
                    for (int substrateIndex = 0; substrateIndex < numSubstrateInPrintNode; substrateIndex++)
                    {
                        if (printNode.Substrates[substrateIndex].Name == substrate.Name)
                        {
                            selectedSubstrateIndex = substrateIndex;
                            break;
                        }
                    }

                    // The notice appears only while the substrate has fewer heads than its
                    // template surface lists.
                    if (printNode.Substrates[selectedSubstrateIndex].Printheads.Count < numTemplatePrintheadPerSurface[selectedSubstrateIndex])
                    {
                        string desiredPrinterType = template.Surfaces[selectedSubstrateIndex].Printers[0].Type;
                        // The template's first printer gives the type and head count. The jets
                        // figure shown is the largest among its first 'Heads' printheads; for
                        // example, heads with 128 and 256 jets give 256.
                        int numberOfJetsRequired = template.Surfaces[selectedSubstrateIndex].Printers[0].Heads;
                        int maxJetsRequired = 0;

                        for (int i = 0; i < numberOfJetsRequired; i++)
                        {
                            if (template.Surfaces[selectedSubstrateIndex].Printers[0].Printheads[i].Jets > maxJetsRequired)
                            {
                                maxJetsRequired = template.Surfaces[selectedSubstrateIndex].Printers[0].Printheads[i].Jets;
                            }
                        }

                        string warning = ThisUtils.GetResourceString(
                            "PRINTNODEPANEL_WARNING_REQUIREDPRINTERNOTMATCHTEMPLATE",
                            desiredPrinterType,
                            numberOfJetsRequired,
                            maxJetsRequired);
                        GeneralUtility.ShowInformation(this, warning);
                    }                    
                }

                // The substrate's free space is passed on so the selector can take it into
                // account.
                double usingSpace = substrate.GetSpaceLeft();
                IDataSelectorUI ui = UIFactory.CreatePrinterheadSelectorForm();
                if (ui.SelectDataUI(
                    this,
                    new object[] {
                    Host.PrinterManagerInstance,
                    Host.PrinterTypeManagerInstance,
                    printNode,
                    substrate,
                    usingSpace
                    }))
                {
                    object[] ids = ui.GetData() as object[];
                    // ids[0] holds the chosen heads; all of them are added to the substrate
                    // further down.
                    List<PrintheadModel> printheads = ids[0] as List<PrintheadModel>;

                    bool skipTemplateSettingReloadSync = false;

                    // Template stations copy the template's print settings into the configuration
                    // of the chosen heads' printer.
                    if (printNode.SubstrateType.IsTemplate)
                    {
                        TemplateModel template = TemplateManager.GetItem(printNode.SubstrateType.Id);
                        // The shared settings come from surface 0, printer 0, head 0 of the
                        // template and are applied to the first chosen head's printer.
                        PrinterModel printer = printheads[0].Printer;
                        PrinterConfigurationModel printerConfiguration = printer.Configuration;
                        PropertyList printerProperties = printerConfiguration.GetSection(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION);
                        
                        printerProperties.SetProperty("character_width", template.Surfaces[0].Printers[0].Printheads[0].CharacterWidth);
                        printerProperties.SetProperty("dot_size", template.Surfaces[0].Printers[0].Printheads[0].DotSize);
                        printerProperties.SetProperty("encoder_divider", template.Surfaces[0].Printers[0].Printheads[0].EncoderDivider);
                        printerProperties.SetProperty("encoder_rotation_direction", template.Surfaces[0].Printers[0].Printheads[0].EncoderRotationDirection);
                        printerProperties.SetProperty("encoder_timeout", template.Surfaces[0].Printers[0].Printheads[0].EncoderTimeout);                        
                        printerProperties.SetProperty("print_clock_source", template.Surfaces[0].Printers[0].Printheads[0].PrintClockSource);                        
                        printerProperties.SetProperty("repeat_trigger", template.Surfaces[0].Printers[0].Printheads[0].RepeatTrigger);
                        printerProperties.SetProperty("speed", template.Surfaces[0].Printers[0].Printheads[0].Speed);
                        printerProperties.SetProperty("track_encoder_direction", template.Surfaces[0].Printers[0].Printheads[0].TrackEncoderDirection);

                        // Per-head keys depend on the first chosen head's index: 1 takes surface
                        // 0's values, 2 takes surface 1's. Any other index gets only the shared
                        // keys.
                        if (printheads[0].Index == 1)
                        {
                            printerProperties.SetProperty("conveyor_direction_head1", template.Surfaces[0].Printers[0].Printheads[0].ConveyorDirection);
                            printerProperties.SetProperty("distance_to_trigger_head1", template.Surfaces[0].Printers[0].Printheads[0].DistanceToTrigger);
                            printerProperties.SetProperty("head_spacing_head1", template.Surfaces[0].Printers[0].Printheads[0].HeadSpacing);                            
                            printerProperties.SetProperty("spit_mode_enable_head1", template.Surfaces[0].Printers[0].Printheads[0].SpitMode);
                            printerProperties.SetProperty("spit_quantity_head1", template.Surfaces[0].Printers[0].Printheads[0].SpitQuantity);
                            printerProperties.SetProperty("spit_period_head1", template.Surfaces[0].Printers[0].Printheads[0].SpitPeriod);
                            printerProperties.SetProperty("spit_delay_head1", template.Surfaces[0].Printers[0].Printheads[0].SpitDelay);
                            printerProperties.SetProperty("spit_timeout_head1", template.Surfaces[0].Printers[0].Printheads[0].SpitTimeout);
                        }                   
                        else if (printheads[0].Index == 2)
                        {
                            // Surface 1 supplies the second head's values, so the template must
                            // have at least two surfaces for this branch.
                            printerProperties.SetProperty("conveyor_direction_head2", template.Surfaces[1].Printers[0].Printheads[0].ConveyorDirection);
                            printerProperties.SetProperty("distance_to_trigger_head2", template.Surfaces[1].Printers[0].Printheads[0].DistanceToTrigger);
                            printerProperties.SetProperty("head_spacing_head2", template.Surfaces[1].Printers[0].Printheads[0].HeadSpacing);                            
                            printerProperties.SetProperty("spit_mode_enable_head2", template.Surfaces[1].Printers[0].Printheads[0].SpitMode);
                            printerProperties.SetProperty("spit_quantity_head2", template.Surfaces[1].Printers[0].Printheads[0].SpitQuantity);
                            printerProperties.SetProperty("spit_period_head2", template.Surfaces[1].Printers[0].Printheads[0].SpitPeriod);
                            printerProperties.SetProperty("spit_delay_head2", template.Surfaces[1].Printers[0].Printheads[0].SpitDelay);
                            printerProperties.SetProperty("spit_timeout_head2", template.Surfaces[1].Printers[0].Printheads[0].SpitTimeout);
                        }

                        string warning = null;
                        string printerModelID = printer.GetDocumentId();

                        // With the printer's configuration tab open, the user must agree to close
                        // it first. Its modified flag is cleared before closing, so the tab's
                        // unsaved edits are discarded.
                        if (this._mdiContainer.IsDocumentOpen(DocumentTypeEnum.Printer, printerModelID))
                        {
                            warning = ThisUtils.GetResourceString("PRINTNODEPANEL_WARNING_CLOSEPRINTCONFIG");
                            if (GeneralUtility.YesToPrompt(this, warning))
                            {
                                // Clearing the flag first stops the close from raising its own
                                // save question.
                                printer.SetModifiedFlag(false);
                                this._mdiContainer.SafeClosePrinterConfigurators();
                            }
                            else
                            {
                                skipTemplateSettingReloadSync = true;
                            }
                        }

                        if (skipTemplateSettingReloadSync == false)
                        {
                            // Only the wording differs for virtual printers; both prompts lead to
                            // the same save-and-apply step.
                            if (printer.IsVirtual)
                            {
                                warning = ThisUtils.GetResourceString("PRINTNODEPANEL_WARNING_CONNECTTOVIRTUALPRINTER", printer.DisplayInfoName, null);
                            }
                            else
                            {
                                warning = ThisUtils.GetResourceString("PRINTNODEPANEL_WARNING_MODIFIEDCONFIGURATION_APPLY", printer.DisplayInfoName, null);
                            }

                            // Declining sets skipTemplateSettingReloadSync, so no heads are added
                            // even though the settings were written into the configuration object.
                            if (GeneralUtility.YesToPrompt(this, warning))
                            {
                                try
                                {
                                    // A user abort during save is ignored silently, and other
                                    // errors are shown if they carry text. ApplyConfig below runs
                                    // whatever the save outcome.
                                    printer.Save();
                                }
                                catch (OperationAbortedException) 
                                { }
                                catch (Exception e)
                                {
                                    if (e.Message != string.Empty)
                                    {
                                        GeneralUtility.ShowError(this, e.Message);
                                    }
                                }
                                this._printerConnectionPanel.ApplyConfig(printer);
                            }
                            else
                            {
                                skipTemplateSettingReloadSync = true;
                            }
                        }
                    }
                    //Printer will not be safe to be opened in other document, since the values are temporary cached
                    if (skipTemplateSettingReloadSync == false)
                    {
                        // 'false' suppresses the added-heads notice, because the new selection
                        // already shows the result.
                        List<PrintheadModel> addedPrintheads = this.AddPrintheadToSubstrate(printNode, substrate, printheads, false);
                        if (addedPrintheads.Count > 0)
                        {
                            // Selects in reverse, so the first added head ends up selected. For
                            // example, added [h1, h2] selects h2 and then h1.
                            for (int i = addedPrintheads.Count - 1; i >= 0; i--)
                            {
                                this.SelectNodeByTagObject(addedPrintheads[i], printNode, true);
                            }
                            retVal = true;
                        }
                    }
                }
                ui.Dispose();
                // When nothing was added and the selection moved during the dialogs, the substrate
                // is reselected without expanding it.
                if (!retVal && this.GetCurrentSubstrate() != substrate)
                {
                    this.SelectNodeByTagObject(substrate, false);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Tries the most specific kind first. Each selection matches exactly one kind; false when
        /// nothing is selected.
        /// </summary>
        public bool DeleteCurrentSelectedData()
        {
            if (this.IsPrintheadSelected())
            {
                return this.DeletePrinthead();
            }
            else if (this.IsPrinterSelected())
            {
                return this.DeletePrinter();
            }
            else if (this.IsSubstrateSelected())
            {
                return this.DeleteSubstrate();
            }
            else if (this.IsPrintNodeSelected())
            {
                return this.DeletePrintNode();
            }
            return false;
        }

        /// <summary>
        /// User-initiated deletion keeps a backup of the station.
        /// </summary>
        public bool DeletePrintNode()
        {
            return this.SafeDeletePrintNode(true);
        }

        /// <summary>
        /// Deletes the selected station after confirmation. It is removed from the manager (the
        /// tree follows via the Removed event), then from storage. With backup, it is also appended
        /// to a backup list file. Once confirmed it returns true even if the storage or backup
        /// steps failed; those errors are shown.
        /// </summary>
        private bool SafeDeletePrintNode(bool backup)
        {
            PrintNodeModel printNode = this.GetCurrentPrintNode();
            if (printNode != null)
            {
                string warning = ThisUtils.GetResourceString("PRINTNODEPANEL_PRINTNODEDELETEWARNING", printNode.Name);
                if (GeneralUtility.YesToPrompt(this, warning))
                {
                    string id = printNode.Id;
                    // Removal comes before storage deletion, so a storage failure still leaves the
                    // station gone from the manager and the tree.
                    this._dataManager.RemoveItem(printNode);
                    try
                    {
                        // Tells the storage agent whether to keep a backup of the station's stored
                        // data.
                        PrintNodeManager.StorageAgent.DeletePrintNode(id, backup);
                        if (backup)
                        {
                            string bakFolder = Host.PrintNodeStorageAgentInstance.GetDeletedPrintNodeBackupFolder();
                            // Plain concatenation: the backup folder path must end with a path
                            // separator.
                            string fileName = bakFolder + "PrintNodes.Setting";

                            List<PrintNodeModel> printNodesBak = null;
                            // An existing list is loaded, and any earlier entry with this Id
                            // (ignoring case) is dropped, so the newest copy replaces it.
                            if (File.Exists(fileName))
                            {
                                try
                                {
                                    printNodesBak = PrintNodeManager.LoadPrintNodeList(fileName, null);
                                    for (int i = printNodesBak.Count - 1; i >= 0; i--)
                                    {
                                        if (printNode.Id.Equals(printNodesBak[i].Id, StringComparison.OrdinalIgnoreCase))
                                        {
                                            printNodesBak.RemoveAt(i);
                                        }
                                    }
                                }
                                catch
                                {
                                    // An unreadable backup list is replaced by a new one. The old
                                    // contents survive only in the .bak file made below.
                                    printNodesBak = null;
                                }
                            }
                            else
                            {
                                FileIOUtility.CreateFolder(bakFolder);
                            }

                            if (printNodesBak == null)
                            {
                                printNodesBak = new List<PrintNodeModel>();
                            }
                            printNodesBak.Add(printNode);
                            // The existing file is renamed to a backup before the new list is
                            // written, keeping one previous version.
                            FileIOUtility.RenameToBakFile(fileName);
                            PrintNodeManager.SaveData(printNodesBak, fileName);
                        }
                    }
                    catch (Exception e)
                    {
                        if (e.Message != string.Empty)
                        {
                            GeneralUtility.ShowError(this, e.Message);
                        }
                    }
                    // True means the user confirmed; failures after that point are only reported.
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the selected substrate, with all its printheads, from its station and reselects
        /// the station.
        /// </summary>
        public bool DeleteSubstrate()
        {
            PrintNodeModel printNode = this.GetCurrentPrintNode();
            SubstrateModel substrate = this.GetCurrentSubstrate();
            if (printNode != null && substrate != null)
            {
                string warning = ThisUtils.GetResourceString("PRINTNODEPANEL_SUBSTRATEDELETEWARNING", substrate.Name, printNode.Name);
                if (GeneralUtility.YesToPrompt(this, warning))
                {
                    // Removing the substrate object also removes the heads it holds; nothing else
                    // refers to them in the station.
                    printNode.Substrates.Remove(substrate);
                    this._dataManager.UpdateItem(printNode);
                    this.SelectNodeByTagObject(printNode);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes from the current substrate every head shown under the selected printer node,
        /// then saves and reselects the station.
        /// </summary>
        public bool DeletePrinter()
        {
            TreeNode printerNode = this.printNodesTreeView.SelectedNode;
            if (printerNode != null)
            {
                SubstrateModel substrate = this.GetCurrentSubstrate();
                PrintNodeModel printNode = this.GetCurrentPrintNode();
                if (printNode != null && substrate != null)
                {
                    string warning = ThisUtils.GetResourceString("PRINTNODEPANEL_PRINTERDELETEWARNING");
                    if (GeneralUtility.YesToPrompt(this, warning))
                    {
                        // Uses the head objects the tree attached at the last rebuild, which are
                        // the substrate's own instances.
                        foreach (TreeNode head in printerNode.Nodes)
                        {
                            PrintheadModel printhead = head.Tag as PrintheadModel;
                            if (printhead != null)
                            {
                                substrate.RemovePrinthead(printhead);
                            }
                        }
                        this._dataManager.UpdateItem(printNode);
                        this.SelectNodeByTagObject(printNode);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A printer that treats all heads as one: its heads are deleted together and cannot be
        /// dragged, moved or offset one by one.
        /// </summary>
        private bool IsStackHeadPrinter(PrintheadModel printhead)
        {
            return printhead.Printer.TreatAllHeadsAsOne();
        }

        /// <summary>
        /// Deletes the selected printhead after confirmation. For a printer whose heads count as
        /// one, every head of that printer on every substrate of the station is removed.
        /// </summary>
        public bool DeletePrinthead()
        {
            PrintheadModel printhead = this.GetCurrentPrinthead();
            SubstrateModel substrate = this.GetCurrentSubstrate();
            PrintNodeModel printNode = this.GetCurrentPrintNode();
            if (printhead != null && substrate != null && printNode != null)
            {
                string warning = ThisUtils.GetResourceString("PRINTNODEPANEL_PRINTHEADDELETEWARNING");
                if (GeneralUtility.YesToPrompt(this, warning))
                {
                    // The whole-printer branch compares printers by reference, so only heads of
                    // this exact printer object go.
                    if (this.IsStackHeadPrinter(printhead))
                    {
                        foreach (SubstrateModel substrateTmp in printNode.Substrates)
                        {
                            List<PrintheadModel> printheads = substrateTmp.Printheads;
                            for (int i = printheads.Count - 1; i >= 0; i--)
                            {
                                // Runs backwards so removing a head does not skip the one after
                                // it.
                                if (printheads[i].Printer == printhead.Printer)
                                {
                                    substrateTmp.RemovePrinthead(printheads[i]);
                                }
                            }
                        }
                    }
                    else
                    {
                        substrate.RemovePrinthead(printhead);
                    }                    
                    this._dataManager.UpdateItem(printNode);
                    this.SelectNodeByTagObject(substrate);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Edits the selected station's properties. Changes are copied into the existing object, so
        /// tree Tags and other references stay valid. Template stations get the template settings
        /// again and re-enter the wizard.
        /// </summary>
        public bool ShowPrintNodeProperties()
        {
            bool retVal = false;
            PrintNodeModel printNode = this.GetCurrentPrintNode();
            IDataEditorUI ui = UIFactory.CreatePrintNodeEditorForm();
            ui.SetData(printNode);
            if (ui.EditDataUI(this, new object[] { this._dataManager }))
            {
                PrintNodeModel model = ui.GetData() as PrintNodeModel;
                // CopyProperties keeps the same instance instead of replacing it in the manager.
                printNode.CopyProperties(model);
                printNode.SyncSubstrateSurfaces();
                // As in AddPrintNode, template stations resync surfaces and then run the wizard on
                // this existing station.
                if (printNode.SubstrateType.IsTemplate)
                {
                    TemplateModel template = TemplateManager.GetItem(printNode.SubstrateType.Id);
                    if (template != null)
                    {
                        printNode.SyncTemplateSurfaceSettings(template);
                    }
                    this.AddPrintNodeWizardMode(printNode);
                }
                this._dataManager.UpdateItem(printNode);
                this.SelectNodeByTagObject(printNode);
                retVal = true;
            }
            ui.Dispose();
            return retVal;
        }

        /// <summary>
        /// Deletes the stored graphic for the old bitmap name when the edit changed it, ignoring
        /// case. Nothing happens when the old name is empty. The new name must be non-null whenever
        /// the old one is set, since it is compared directly.
        /// </summary>
        private void RemoveOldSubstrateBmpBackupFile(SubstrateModel newData, SubstrateModel oldData)
        {
            string newbmp = newData.SubstrateBmpFileName;
            string oldbmp = oldData.SubstrateBmpFileName;

            // The same name (ignoring case) means the graphic is still used and is kept.
            if (oldbmp != null && oldbmp != string.Empty
                && !newbmp.Equals(oldbmp, StringComparison.OrdinalIgnoreCase))
            {
                string related = Host.PrintNodeStorageAgentInstance.GetRelatedGraphicFileFullPath(oldbmp);
                FileIOUtility.TryDeleteFile(related);
            }
        }

        /// <summary>
        /// Edits the selected substrate. It drops a replaced bitmap, copies the edits into the
        /// existing object, mirrors sizes to the opposite substrate when the type requires it,
        /// updates the station's dimensions, saves and reselects.
        /// </summary>
        public bool ShowSubstrateProperties()
        {
            bool retVal = false;
            PrintNodeModel printNode = this.GetCurrentPrintNode();
            SubstrateModel substrate = this.GetCurrentSubstrate();
            if (printNode != null && substrate != null)
            {
                IDataEditorUI ui = UIFactory.CreateSubstrateEditorForm();
                ui.SetData(substrate);
                if (ui.EditDataUI(this, new object[] { printNode }))
                {
                    SubstrateModel model = ui.GetData() as SubstrateModel;
                    this.RemoveOldSubstrateBmpBackupFile(model, substrate);
                    // The bitmap cleanup must run before CopyProperties, while 'substrate' still
                    // holds the old file name.
                    substrate.CopyProperties(model);
                    // Types that need matched sizes copy Width, Height and Width2 to the opposite
                    // substrate; other properties stay independent.
                    if (printNode.SubstrateType.SyncSizeRequired)
                    {
                        SubstrateModel pairSubstrate = printNode.GetOppositeSubstrate(substrate);
                        if (pairSubstrate != null)
                        {
                            pairSubstrate.Width = substrate.Width;
                            pairSubstrate.Height = substrate.Height;
                            pairSubstrate.Width2 = substrate.Width2;
                        }
                    }
                    // The station's dimensions are taken from the edited substrate after any
                    // mirroring.
                    printNode.SyncDimensionsFromSubstrate(substrate);
                    this._dataManager.UpdateItem(printNode);
                    this.SelectNodeByTagObject(substrate);
                    retVal = true;
                }
                ui.Dispose();
            }
            return retVal;
        }

        /// <summary>
        /// Configures the printer that owns the current selection; no printer there gives false.
        /// </summary>
        public bool ConfigurePrinter()
        {
            PrinterModel printer = this.GetCurrentPrinter();

            return ConfigurePrinter(printer);
        }

        /// <summary>
        /// Opens, or brings forward, the printer's configuration tab. For a real, non-temporary
        /// printer it first tries to connect, unless Shift is held, and on success downloads the
        /// scanner list; otherwise it warns that the last saved configuration will be shown.
        /// Returns true when a tab is open or activated, and false for a null printer or a failed
        /// open.
        /// </summary>
        public bool ConfigurePrinter(PrinterModel printer)
        {
            if (printer != null)
            {
                string warning = null;

                string id = printer.GetDocumentId();
                IDocument document = this._mdiContainer.GetDocument(DocumentTypeEnum.Printer, id);

                // An already open tab is only activated, with a notice when it is not the current
                // tab.
                if (document != null)
                {
                    if (this._mdiContainer.GetCurrentTabDocument() != document)
                    {
                        warning = ThisUtils.GetResourceString("PRINTNODEPANEL_PRINTERCONFIGURATION_ALREADY_OPEN", printer.DisplayInfoName);
                        GeneralUtility.ShowInformation(this, warning);
                        this._mdiContainer.ActivateDocument(DocumentTypeEnum.Printer, id);
                    }
                }
                else
                {
                    // Virtual and temporary printers skip the connection attempt and open their
                    // configuration directly.
                    if (!printer.IsVirtual && !printer.IsTemporary)
                    {
                        // connect to printer only when shift key is not pressed 
                        if (!Host.IsShiftKeyPressed() && Host.PrinterConnectionPanelInstance.ConnectToPrinter(printer))
                        {
                            // if connected, download the scanner list from the printer
                            Host.PrinterConnectionPanelInstance.DownloadSquidCheckScannerListFile(printer, false);
                        }
                        else
                        {
                            // Reached both when Shift is held and when connecting fails.
                            warning = ThisUtils.GetResourceString("PRINTNODEPANEL_PRINTERCONFIGURATION_OPENLASTCONFIG", printer.DisplayInfoName);
                            GeneralUtility.ShowWarning(this, warning);
                        }
                    }

                    IPluginPanelChild panel = null;
                    try
                    {
                        // A failed AddTabPage throws into the catch below, which unplugs the
                        // half-built panel and reports the error.
                        panel = UIFactory.CreatePrinterConfigurationEditor();
                        IDocument doc = printer;
                        if (!this._mdiContainer.AddTabPage(panel, doc))
                        {
                            throw new Exception("Failed to open Printer Configuration.");
                        }

                        // The factory is expected to return this editor type; the error and tab
                        // calls below use its members.
                        PrinterConfigurationEditorForm tabCtrl = panel as PrinterConfigurationEditorForm;
                        // A network-page error is shown and that tab is selected so the user sees
                        // the cause.
                        if (!string.IsNullOrEmpty(tabCtrl.ErrorOnNetworkPage))
                        {
                            GeneralUtility.ShowError(this, tabCtrl.ErrorOnNetworkPage);
                            tabCtrl.SelectTab("tabNetwork");
                        }

                        tabCtrl.Focus();
                    }
                    catch (Exception x)
                    {
                        GeneralUtility.ShowError(this, x.Message);
                        if (panel != null)
                        {
                            panel.UnPlugIn();
                            panel = null;
                        }
                        return false;
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the highest head index of the printer in use by any station or open message
        /// document, or 0 when the printer is unknown or unused. referencedObject receives the
        /// holder of that highest index. Only a strictly greater index replaces it, so on ties the
        /// first one found is kept; when the result is 0 it is left untouched.
        /// </summary>
        public int GetMaxPrintheadIndexInUse(string printerId, ref object referencedObject)
        {
            int maxHeadIndex = 0;
            int newHeadIndex;
            PrinterModel printer = this._printerManager.GetItem(printerId);
            if (printer != null)
            {
                // Stations are scanned before documents, so on equal indexes a station is reported
                // ahead of an open message.
                foreach (PrintNodeModel printNode in this._dataManager.PrintNodes)
                {
                    newHeadIndex = printNode.GetMaxPrintheadIndexInUse(printerId);
                    if (maxHeadIndex < newHeadIndex)
                    {
                        maxHeadIndex = newHeadIndex;
                        referencedObject = printNode;
                    }
                }

                // open document also considered in use
                List<IDocument> docs = this._mdiContainer.GetDocumentList(DocumentTypeEnum.Message);
                List<MessageModel> openMessageKeepingPrinter = new List<MessageModel>();
                // Open message tabs count as in use even if they are not saved to any station.
                foreach (IDocument doc in docs)
                {
                    MessageModel message = doc as MessageModel;
                    newHeadIndex = message.GetMaxPrintheadIndexInUse(printerId);
                    if (maxHeadIndex < newHeadIndex)
                    {
                        maxHeadIndex = newHeadIndex;
                        referencedObject = doc;
                    }
                }
            }
            return maxHeadIndex;
        }

        /// <summary>
        /// Decides whether an edited printer may replace its stored version. Only printers in use
        /// are checked: a type change, a jets change, or a head count below the highest head index
        /// in use each add an error line. For example, heads 4 → 2 while head 3 is used fails.
        /// Unknown printers pass.
        /// </summary>
        public bool IsSafeToUpdatePrinterInfo(PrinterModel printer, out string errorMessage)
        {
            errorMessage = null;
            bool retVal = true;
            PrinterModel orgPrinter = this._printerManager.GetItem(printer.Id);
            if (orgPrinter != null)
            {
                object obj = null;
                int maxHeadIndex = this.GetMaxPrintheadIndexInUse(printer.Id, ref obj);
                // An index of 0 means nothing uses the printer, so any change is allowed.
                if (maxHeadIndex > 0)
                {
                    StringBuilder error = new StringBuilder();
                    if (printer.PrinterTypeId != orgPrinter.PrinterTypeId)
                    {
                        error.Append("\r\n");
                        error.Append(
                            ThisUtils.GetResourceString(
                                "PRINTNODEPANEL_UPDATE_INUSEPRINTER_PRINTERTYPE",
                                new object[2]
                                {
                                    orgPrinter.PrinterTypeId,
                                    printer.PrinterTypeId
                                }));
                        retVal = false;
                    }
                    if (printer.Jets != orgPrinter.Jets)
                    {
                        error.Append("\r\n");
                        error.Append(
                            ThisUtils.GetResourceString(
                                "PRINTNODEPANEL_UPDATE_INUSEPRINTER_JETS",
                                new object[2]
                                {
                                    orgPrinter.Jets,
                                    printer.Jets
                                }));
                        retVal = false;
                    }
                    // Heads may shrink only as far as the highest index still used. For example,
                    // with head 3 in use, 3 heads pass and 2 fail.
                    if (printer.Heads < maxHeadIndex)
                    {
                        error.Append("\r\n");
                        error.Append(
                            ThisUtils.GetResourceString(
                                "PRINTNODEPANEL_UPDATE_INUSEPRINTER_HEADS",
                                new object[3]
                                {
                                    orgPrinter.Heads,
                                    printer.Heads,
                                    maxHeadIndex
                                }));
                        retVal = false;
                    }

                    // The message is built as a header naming the printer, one line per reason, a
                    // blank line, then the suggested solution.
                    if (!retVal)
                    {
                        error.Insert(0, 
                            ThisUtils.GetResourceString(
                                "PRINTNODEPANEL_UPDATE_INUSEPRINTER_ERROR",
                                printer.DisplayInfoName));
                        error.Append("\r\n");
                        error.Append("\r\n");
                        error.Append(ThisUtils.GetResourceString("PRINTNODEPANEL_UPDATE_INUSEPRINTER_ERROR_SOLUTION"));
                        errorMessage = error.ToString();
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Shows licence activation. When the check is skipped for this system it only informs and
        /// returns Cancel. When the licence helper failed to start it offers to move the licence
        /// file aside and to exit, and returns Cancel. Otherwise it returns the activation dialog's
        /// result.
        /// </summary>
        public DialogResult ActivateLicense()
        {
            DialogResult dr = DialogResult.Cancel;
            // SkipLicenseCheck true leads to the "not supported" notice in the else branch.
            if (!Host.SkipLicenseCheck())
            {
                // A failed start is handled by repair prompts instead of the activation dialog.
                if (NLSV10LicenseHelper.InitializeFailed())
                {
                    // backup lic file !!!
                    string licFile = Host.LogFolder + "6fa24ac178a2beca67.lic";
                    // The licence file in the log folder is moved aside only if it exists and the
                    // user agrees; refusing returns Cancel at once.
                    if (File.Exists(licFile))
                    {
                        if (GeneralUtility.YesToPrompt(
                            this,
                            ThisUtils.GetResourceString("PRINTNODEPANEL_PROMPT_FIXLICFILE"),
                            false))
                        {
                            // Copy, then delete, leaves the file under its old name plus a local
                            // timestamp suffix; the move is logged.
                            string targetLicFile = Host.LogFolder + "6fa24ac178a2beca67.lic." + DateTime.Now.ToString("yyyyMMddHHmmss");
                            FileIOUtility.TrySafeCopyFile(licFile, targetLicFile);
                            FileIOUtility.TryDeleteFile(licFile);
                            Host.ForceLogRunningStatus("The .lic file was rename to " + targetLicFile, true);
                        }
                        else return DialogResult.Cancel;
                    }

                    // After a repair the user is offered an exit. Either answer returns Cancel.
                    if (GeneralUtility.YesToPrompt(
                        this,
                        ThisUtils.GetResourceString("PRINTNODEPANEL_PROMPT_CLOSEORION"),
                        false))
                    {
                        Host.ForceLogRunningStatus("Warning to restart Orion for .Lic and exit.", true);
                        Host.AppExit(false);
                    }
                    return DialogResult.Cancel;
                }

                // Disposed in finally even if ShowDialog throws.
                LicenseActivationForm f = new LicenseActivationForm();
                try
                {
                    dr = f.ShowDialog(this);
                    f.Close();
                }
                finally
                {
                    if (f != null) f.Dispose();
                }
            }
            else
            {
                // Shown when the licence check is skipped for this system.
                GeneralUtility.ShowInformation(
                    this,
                    ThisUtils.GetResourceString("PRINTNODEPANEL_INFO_OSNOTSUPPORTED_NLS"));
            }
            return dr;
        }

        /// <summary>
        /// Created on first use by LogError. The {0} placeholder in the name and the size argument
        /// are handled by FileLog.
        /// </summary>
        FileLog _errorLogger = null;
        /// <summary>
        /// Appends "action - Exception Caught !", then the full exception text on an indented line,
        /// then a blank line.
        /// </summary>
        public void LogError(string action, Exception exception)
        {
            if (this._errorLogger == null)
            {
                string fname = Host.LogFolder + "PrintNodePanelLog_{0}.log";
                this._errorLogger = new FileLog(fname, 1048576);
            }
            // ToString includes the exception type, message and stack trace.
            this._errorLogger.LogData(String.Format("{0} - Exception Caught !\r\n\t{1}\r\n\r\n", action, exception.ToString()));
        }

        /// <summary>
        /// Save failures reported by the station manager are logged under a fixed action name and
        /// shown.
        /// </summary>
        private void PrintNodeManager_SaveDataError(object sender, GeneralErrorEventArgs e)
        {
            this.LogError("SavePrintNodeToFile", e.ErrorException);
            GeneralUtility.ShowError(this, e.Message);
        }

        /// <summary>
        /// Keeps the tree in step with the station manager. Inserted and Removed apply the batch
        /// under one BeginUpdate. Updated rebuilds each station and then offers to sync open
        /// messages of fully configured stations. A declined or failed sync breaks the loop, so
        /// later items in the same event are neither rebuilt nor synced. Cleared rebuilds
        /// everything.
        /// </summary>
        private void PrintNodeManager_DataChangeEventHandler(object sender, DataChangeEventArgs<PrintNodeModel> e)
        {
            if (this.InvokeRequired)
            {
                EventHandler<DataChangeEventArgs<PrintNodeModel>> eh = this.PrintNodeManager_DataChangeEventHandler;
                this.BeginInvoke(eh, new object[] { sender, e });
            }
            else
            {
                // ItemsAffected holds the stations named by the event.
                List<PrintNodeModel> items = e.ItemsAffected;
                switch (e.DataChangeFlag)
                {
                    case DataChangeFlagEnum.Inserted:
                        try
                        {
                            // BeginUpdate with EndUpdate in finally suspends repainting during the
                            // batch and always resumes it, even after an error.
                            this.printNodesTreeView.BeginUpdate();
                            foreach (PrintNodeModel item in items)
                            {
                                this.AddItem(item);
                            }
                        }
                        catch (Exception ex)
                        {
                            this.LogError("PrintNodeDataChangeEventHandler.ItemAdded", ex);
                            GeneralUtility.ShowError(this, ex.Message);
                        }
                        finally
                        {
                            this.printNodesTreeView.EndUpdate();
                        }
                        break;

                    case DataChangeFlagEnum.Removed:
                        try
                        {
                            this.printNodesTreeView.BeginUpdate();
                            foreach (PrintNodeModel item in items)
                            {
                                this.RemoveItem(item);
                            }
                        }
                        catch (Exception ex)
                        {
                            this.LogError("PrintNodeDataChangeEventHandler.ItemRemoved", ex);
                            GeneralUtility.ShowError(this, ex.Message);
                        }
                        finally
                        {
                            this.printNodesTreeView.EndUpdate();
                        }
                        break;

                    // Each station gets its own Begin/EndUpdate, so the tree repaints before any
                    // sync prompt for that station.
                    case DataChangeFlagEnum.Updated:
                        foreach (PrintNodeModel item in items)
                        {
                            try
                            {
                                this.printNodesTreeView.BeginUpdate();
                                this.UpdateItem(item);
                            }
                            catch (Exception ex)
                            {
                                this.LogError("PrintNodeDataChangeEventHandler.ItemUpdated", ex);
                                GeneralUtility.ShowError(this, ex.Message);
                            }
                            finally
                            {
                                this.printNodesTreeView.EndUpdate();
                            }
                            // The sync check runs only after the branch rebuild, so prompts appear
                            // with the tree already current.
                            if (item.IsConfiguredOK() /* only sync message when printNode fully defined */
                                && !this.CheckAndSyncCurrentOpenMessageDocumentForPrintNodeChange(item))
                            {
                                // stop when message not loaded, because same prompt would be given out repeatingly for all glob printNodes in messages
                                break;
                            }
                        }
                        break;

                    // A cleared manager needs a full rebuild instead of per-item changes.
                    case DataChangeFlagEnum.Cleared:
                        this.LoadItems();
                        break;
                }
            }
        }

        /// <summary>
        /// Finds open message tabs that belong to this station and differ from it, then asks once,
        /// listing them. Structural differences then get a per-message Yes/No/Cancel: Yes reloads,
        /// Cancel stops. Property-only differences are pushed into the open editor. Returns false
        /// only when the process was stopped.
        /// </summary>
        public bool CheckAndSyncCurrentOpenMessageDocumentForPrintNodeChange(PrintNodeModel printNode)
        {
            List<IDocument> docs = this._mdiContainer.GetDocumentList(DocumentTypeEnum.Message);
            List<MessageModel> messagesToSync = new List<MessageModel>();
            MessageModel messageRef;

            foreach (IDocument doc in docs)
            {
                messageRef = doc as MessageModel;
                // Station Ids are compared ignoring case.
                if (printNode.Id.Equals(messageRef.PrintNode.Id, StringComparison.OrdinalIgnoreCase))
                {
                    // Only messages whose file sits in a managed station's storage qualify;
                    // stand-alone file messages are left alone.
                    PrintNodeModel msgPrnNode = this._dataManager.GetPrintNodeFromMessageFileFullName(messageRef.MessageFileFullName);
                    if (msgPrnNode != null)
                    {
                        // sometimes same printNode materia but with other stuff changed. i.e. user edit
                        if (messageRef.IsMessageDifferentFromPrintNode(printNode))
                        {
                            messagesToSync.Add(messageRef);
                        }
                    }
                }
            }
            // With nothing to sync there is no prompt, and the caller continues.
            if (messagesToSync.Count == 0) return true;

            StringBuilder strMsgs = new StringBuilder();
            foreach (MessageModel m in messagesToSync)
            {
                if (strMsgs.Length > 0) strMsgs.Append("\n");
                strMsgs.Append("* " + m.MessageName);
            }
            string warning = ThisUtils.GetResourceString(
                "PRINTNODEPANEL_PROMPT_SYNCMESSAGES",
                printNode.Name,
                strMsgs.ToString());
            // Declining the list prompt counts as success, so the caller goes on to other
            // stations.
            if (!GeneralUtility.YesToPrompt(this, warning, false))
            {
                return true;
            }

            // reload messages to sync
            bool stopSync = false;
            // Messages are handled in tab-list order, and stopSync ends the pass early.
            foreach (MessageModel message in messagesToSync)
            {
                messageRef = message;
                if (printNode.Id.Equals(messageRef.PrintNode.Id, StringComparison.OrdinalIgnoreCase))
                {
                    MessageEditorForm editor = this._mdiContainer.GetTabDocumentView(messageRef) as MessageEditorForm;

                    // When both flags are set, STRUCTURE is tested first and wins; property-only
                    // sync happens only without it.
                    DifferentLevelEnum differLevel = messageRef.PrintNode.GetDifferentLevel(printNode);
                    if (differLevel.HasFlag(DifferentLevelEnum.STRUCTURE))
                    {
                        if (messageRef.IsModified())
                        {
                            warning = ThisUtils.GetResourceString(
                                "PRINTNODEPANEL_PROMPT_SYNCMESSAGESTRUCTUREWITHSAVE",
                                messageRef.MessageName);
                        }
                        else
                        {
                            warning = ThisUtils.GetResourceString(
                                "PRINTNODEPANEL_PROMPT_SYNCMESSAGESTRUCTURE",
                                messageRef.MessageName);
                        }
                        // A failed reload is treated like Cancel and ends the pass.
                        switch (GeneralUtility.ShowYesNoCancel(this, warning))
                        {
                            case DialogResult.Yes:
                                if (!this.ReloadMessageToSyncPrintNode(printNode, messageRef))
                                    stopSync = true;
                                break;
                            case DialogResult.No:
                                break;
                            case DialogResult.Cancel:
                                stopSync = true;
                                break;
                        }
                    }
                    else if (differLevel.HasFlag(DifferentLevelEnum.PROPERTIES))
                    {
                        // Property-only changes are applied inside the open editor without
                        // reloading the message.
                        editor.SyncMessagePrintNodeProperties(printNode);
                    }
                }
                if (stopSync) break;
            }
            // false tells the data-change handler to stop processing further stations in the
            // event.
            return !stopSync;
        }
        #endregion

        #region Private functions
        /// <summary>
        /// Clears every station node; LoadItems refills them.
        /// </summary>
        private void Reset()
        {
            this.printNodesTreeView.Nodes.Clear();
        }

        /// <summary>
        /// Rebuilds the whole tree from the manager, in manager order, and selects the first
        /// station. Errors are logged and shown; EndUpdate always runs.
        /// </summary>
        private void LoadItems()
        {
            try
            {
                this.printNodesTreeView.BeginUpdate();
                PrintNodeModel selectedPrintNode;
                SubstrateModel selectedSubstrate;
                PrinterModel selectedPrinter;

                selectedPrintNode = this.GetCurrentPrintNode();
                selectedSubstrate = this.GetCurrentSubstrate();
                selectedPrinter = this.GetCurrentPrinter();

                // reset
                this.Reset();
                // Null entries in the manager list are skipped.
                foreach (PrintNodeModel printNode in this._dataManager.PrintNodes)
                {
                    if (printNode != null)
                    {
                        this.AddItem(printNode);
                    }
                }
                // AddItem selects each station as it goes in, so the final selection is moved back
                // to the first.
                if (this.printNodesTreeView.Nodes.Count > 0)
                {
                    this.printNodesTreeView.SelectedNode = this.printNodesTreeView.Nodes[0];
                }
            }
            catch (Exception ex)
            {
                this.LogError("PrintNode.LoadItems", ex);
                GeneralUtility.ShowError(this, ex.Message);
            }
            finally
            {
                this.printNodesTreeView.EndUpdate();
            }
        }

        /// <summary>
        /// Inserts a station node at the manager's index so tree order matches the manager. The
        /// node key is the Id and the text is the name. It builds the branch, selects and expands
        /// it, and notifies listeners. A null item throws.
        /// </summary>
        private void AddItem(PrintNodeModel item)
        {
            if (item == null) throw new ArgumentNullException("item");

            // The manager index must not exceed the current node count. During LoadItems stations
            // arrive in manager order, so index i meets i existing nodes.
            int insertAt = this._dataManager.GetItemIndex(item.Id);
            TreeNode newNode = this.printNodesTreeView.Nodes.Insert(insertAt, item.Id, item.Name);
            newNode.ImageKey = "PrintNode";
            newNode.SelectedImageKey = newNode.ImageKey;
            this.GeneratePrintNodeNode(newNode, item);
            // Each insert moves the selection to the new station.
            this.printNodesTreeView.SelectedNode = newNode;
            newNode.Expand();

            this.NotifyDocumentInternalSelectionChanged(this);
        }

        /// <summary>
        /// Searches the whole tree for a node whose Tag is this object (by reference), then selects
        /// it, optionally expands it, scrolls to it and notifies. A printer shown under several
        /// stations resolves to the first match found. Returns null when absent.
        /// </summary>
        private TreeNode SelectNodeByTagObject(object tagObject, bool expand = true)
        {
            TreeNode node = this.SelectNodeByTagObjectSub(this.printNodesTreeView.Nodes, tagObject);
            if (node != null)
            {
                if (expand) node.Expand();
                this.printNodesTreeView.SelectedNode = node;
                node.EnsureVisible();
                this.NotifyDocumentInternalSelectionChanged(this);
            }
            return node;
        }

        /// <summary>
        /// Searches only inside one station's branch, which settles printers that appear under
        /// several stations. The station node is found through the manager's instance with the same
        /// Id, so a stale station object still works.
        /// </summary>
        private TreeNode SelectNodeByTagObject(object tagObject, PrintNodeModel printNode, bool expand = true)
        {
            TreeNode node = null;

            // Re-reading by Id finds the object the tree actually holds as Tag after the manager's
            // updates.
            PrintNodeModel rfrPrintNode = this._dataManager.GetItem(printNode.Id);

            TreeNode upperNodeRef = this.SelectNodeByTagObjectSub(this.printNodesTreeView.Nodes, rfrPrintNode);

            if (upperNodeRef != null)
            {
                node = this.SelectNodeByTagObjectSub(upperNodeRef.Nodes, tagObject);

                if (node != null)
                {
                    if (expand) node.Expand();
                    this.printNodesTreeView.SelectedNode = node;
                    node.EnsureVisible();
                    this.NotifyDocumentInternalSelectionChanged(this);
                }
            }

            return node;
        }

        /// <summary>
        /// Checks every node of one level before descending into each child's subtree in order.
        /// Within one collection, a direct child therefore beats a deeper match, but this is not a
        /// full breadth-first search of the tree.
        /// </summary>
        private TreeNode SelectNodeByTagObjectSub(TreeNodeCollection nodes, object tagObject)
        {
            if (nodes == null) return null;

            // Reference equality on Tag, so only the very instance attached by
            // GeneratePrintNodeNode matches.
            foreach (TreeNode node in nodes)
            {
                if (node.Tag == tagObject) return node;
            }

            TreeNode rfrNode = null;
            // Depth-first descent into each child in order; the first hit is returned.
            foreach (TreeNode node in nodes)
            {
                rfrNode = this.SelectNodeByTagObjectSub(node.Nodes, tagObject);
                if (rfrNode != null) return rfrNode;
            }
            return null;
        }

        /// <summary>
        /// Removes the top-level node whose Tag is this object and notifies listeners. A null item
        /// throws.
        /// </summary>
        private void RemoveItem(PrintNodeModel item)
        {
            if (item == null) throw new ArgumentNullException("item");

            for (int i = 0; i < this.printNodesTreeView.Nodes.Count; i++)
            {
                if (this.printNodesTreeView.Nodes[i].Tag == item)
                {
                    this.printNodesTreeView.Nodes.Remove(this.printNodesTreeView.Nodes[i]);
                    this.NotifyDocumentInternalSelectionChanged(this);
                }
            }
        }

        /// <summary>
        /// Finds a station node by reference first, then by Id ignoring case, so a replaced station
        /// object with the same Id still finds its node.
        /// </summary>
        private TreeNode GetItem(PrintNodeModel item)
        {
            if (item == null) throw new ArgumentNullException("item");

            foreach (TreeNode node in this.printNodesTreeView.Nodes)
            {
                if (node.Tag == item) return node;
            }
            // The Id fallback covers the case where the manager handed over a new instance for an
            // existing station.
            return GetItem(item.Id);
        }

        /// <summary>
        /// Top-level lookup by Id ignoring case. A null or empty Id throws. Errors during the scan
        /// are swallowed and null is returned.
        /// </summary>
        private TreeNode GetItem(string id)
        {
            // Empty counts as missing here as well.
            if (id == null || id.Length == 0) throw new ArgumentNullException("id");

            // Any exception in the loop, such as a top-level Tag that is not a station, ends the
            // search with null.
            try
            {
                foreach (TreeNode node in this.printNodesTreeView.Nodes)
                {
                    if (node.Tag != null)
                    {
                        PrintNodeModel item = node.Tag as PrintNodeModel;
                        if (id.Equals(item.Id, StringComparison.OrdinalIgnoreCase))
                        {
                            return node;
                        }
                    }
                }
            }
            catch { }
 
            return null;            
        }

        /// <summary>
        /// Brings a station node in line with its model: moves it to the manager's index if needed
        /// and rebuilds its branch, or adds it if no node exists yet.
        /// </summary>
        private void UpdateItem(PrintNodeModel item)
        {
            if (item == null) throw new ArgumentNullException("item");
            
            TreeNode node = GetItem(item);
            if (node != null)
            {
                int index = this._dataManager.GetItemIndex(item.Id);
                // Repositioning removes and reinserts the same node; the later rebuild then
                // restores its children's expansion.
                if (node.Index != index)
                {
                    this.printNodesTreeView.Nodes.Remove(node);
                    this.printNodesTreeView.Nodes.Insert(index, node);
                }
                // The rebuild keeps expansion and selection inside the branch through the
                // save/restore pair.
                this.GeneratePrintNodeNode(node, item);
            }
            else
            {
                this.AddItem(item);
            }
        }

        /// <summary>
        /// Records, recursively, which nodes are expanded and which is selected, by string key.
        /// Stations, substrates and printers use their Ids; a printhead uses "printerId.index", for
        /// example "P7.2". For a head, its parent printer's expansion is what gets recorded.
        /// </summary>
        private void SavePrintNodeExpandedStatus(TreeNode node, IList<string> expandedNodeIds, ref string selectedId)
        {
            if (node != null)
            {
                string savedId = null;
                TreeNode expandedNode = node;
                // The key depends on the Tag's type; a Tag of any other type leaves savedId null.
                if (node.Tag is PrintNodeModel)
                {
                    savedId = (node.Tag as PrintNodeModel).Id;
                }
                else if (node.Tag is SubstrateModel)
                {
                    savedId = (node.Tag as SubstrateModel).Id;
                }
                else if (node.Tag is PrinterModel)
                {
                    savedId = (node.Tag as PrinterModel).Id;
                }
                else if (node.Tag is PrintheadModel)
                {
                    // Heads are leaves, so their parent printer's expanded state is recorded under
                    // the head's key.
                    expandedNode = node.Parent;
                    savedId = (expandedNode.Tag as PrinterModel).Id + "." + (node.Tag as PrintheadModel).Index;
                }

                // Printer nodes are skipped because their expansion is already captured through
                // their heads' keys.
                if (expandedNode.IsExpanded
                    && !(node.Tag is PrinterModel))
                    expandedNodeIds.Add(savedId);

                // The last selected node visited wins; a tree has at most one.
                if (node.IsSelected) selectedId = savedId;

                foreach (TreeNode subNode in node.Nodes)
                {
                    this.SavePrintNodeExpandedStatus(subNode, expandedNodeIds, ref selectedId);
                }
            }
        }

        /// <summary>
        /// Re-applies saved state to a freshly rebuilt branch. The node whose key equals the saved
        /// selection (ignoring case) is selected. A collapsed node with children is expanded when
        /// its key, or for heads the head's key, was recorded. Rebuilt children start collapsed, so
        /// without this every edit would collapse the branch.
        /// </summary>
        private void RestorePrintNodeExpandedStatus(TreeNode node, IList<string> expandedIds, string selectedId)
        {
            if (node != null)
            {
                string savedId = null;
                TreeNode expandedNode = node;
                if (node.Tag is PrintNodeModel)
                {
                    savedId = (node.Tag as PrintNodeModel).Id;
                }
                else if (node.Tag is SubstrateModel)
                {
                    savedId = (node.Tag as SubstrateModel).Id;
                }
                else if (node.Tag is PrinterModel)
                {
                    savedId = (node.Tag as PrinterModel).Id;
                }
                else if (node.Tag is PrintheadModel)
                {
                    expandedNode = node.Parent;
                    savedId = (expandedNode.Tag as PrinterModel).Id + "." + (node.Tag as PrintheadModel).Index;
                }

                // An empty selectedId matches no node, because every computed key is an Id or
                // null.
                if (selectedId.Equals(savedId, StringComparison.OrdinalIgnoreCase))
                {
                    this.printNodesTreeView.SelectedNode = node;
                }

                // Expanding only collapsed nodes with children avoids redundant Expand calls on
                // leaves and open nodes.
                if (!expandedNode.IsExpanded && expandedNode.Nodes.Count > 0)
                {
                    if (expandedIds.IndexOf(savedId) >= 0)
                        expandedNode.Expand();
                }
                foreach (TreeNode subNode in node.Nodes)
                {
                    this.RestorePrintNodeExpandedStatus(subNode, expandedIds, selectedId);
                }
            }
        }

        /// <summary>
        /// Rebuilds a station's branch from its model: Tag, menu and text on the station node, then
        /// substrate → printer → printhead nodes. Consecutive heads of the same printer share one
        /// printer node. Interleaved heads make separate groups: [A#1, A#2, B#1, A#3] gives A(1,
        /// 2), B(1), A(3).
        /// </summary>
        private void GeneratePrintNodeNode(TreeNode printNodeNode, PrintNodeModel printNode)
        {
            printNodeNode.Tag = printNode;
            printNodeNode.ContextMenuStrip = this.printNodeContextMenu;
            printNodeNode.Text = printNode.Name;

            // save expanded status
            IList<string> expIds = new List<string>();
            string selId = string.Empty;
            // The state is read before the children are cleared, because clearing discards it.
            this.SavePrintNodeExpandedStatus(printNodeNode, expIds, ref selId);

            // Old child nodes are discarded; their Tags are not reused.
            printNodeNode.Nodes.Clear();
            foreach (SubstrateModel substrate in printNode.Substrates)
            {
                TreeNode substrateNode = printNodeNode.Nodes.Add(substrate.Id, substrate.Name);
                substrateNode.Tag = substrate;
                substrateNode.ContextMenuStrip = this.substrateContextMenu;
                substrateNode.ImageKey = "Substrate";
                substrateNode.SelectedImageKey = substrateNode.ImageKey;
                TreeNode printerNode = null;
                foreach (PrintheadModel printhead in substrate.Printheads)
                {
                    // A new printer node starts whenever the head's printer object differs from
                    // the previous head's (compared by reference).
                    if (printerNode == null || printerNode.Tag != printhead.Printer)
                    {
                        printerNode = substrateNode.Nodes.Add(printhead.Printer.DisplayInfoName);
                        printerNode.Tag = printhead.Printer;
                        printerNode.ContextMenuStrip = this.printerContextMenu;
                        printerNode.ImageKey = "Printer";
                        printerNode.SelectedImageKey = printerNode.ImageKey;
                    }
                    // Head nodes are keyed by nothing; the save/restore keys use their printer's
                    // Id and head index.
                    TreeNode printheadNode = printerNode.Nodes.Add(printhead.LongPrettyName);
                    printheadNode.Tag = printhead;
                    printheadNode.ContextMenuStrip = this.printheadContextMenu;
                    printheadNode.ImageKey = "Printhead";
                    printheadNode.SelectedImageKey = printheadNode.ImageKey;
                }
            }

            // restore expanded status
            this.RestorePrintNodeExpandedStatus(printNodeNode, expIds, selId);
        }

        /// <summary>
        /// Any mouse button selects the clicked node, so a right-click moves the selection before
        /// the node's context menu opens and the menu handlers act on that node.
        /// </summary>
        private void printNodesTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node != null)
            {
                // Explicit selection plus notification, because some handlers rely on SelectedNode
                // being current.
                this.printNodesTreeView.SelectedNode = e.Node;
                this.NotifyDocumentInternalSelectionChanged(this);
            }
        }
        #endregion

        #region Wizard mode UIs

        /// <summary>
        /// Walks the user through the station editor, then each substrate editor (with Back/Next),
        /// adding printers for template stations. The loop's state is the mode string: "Substrate",
        /// "Print Station" or "" to finish. Substrate editor results are 1 for Back, 2 for Next,
        /// and anything else ends. Returns the first step's result: the station editor's, or 1 when
        /// a station was given.
        /// </summary>
        public int AddPrintNodeWizardMode(PrintNodeModel currentData = null)
        {
            // Set when the wizard finishes normally on the last step without needing a template
            // printer. For new stations only, AddPrinter then runs for each substrate afterwards.
            bool cancelBack = false;

            int dialogResult = 0;
            using (PrintNodeEditorChildForm ui = new PrintNodeEditorChildForm())
            {
                // Without given data, the wizard opens with the station editor in add mode.
                if (currentData == null)
                {
                    dialogResult = ui.AddDataUI(this, new object[] { this._dataManager });
                }
                else
                {
                    // Existing data counts as an accepted first step, so the station editor is
                    // skipped.
                    dialogResult = 1;
                }
                if (dialogResult == 1)
                {
                    // The editor result is replaced by the given station when one was passed in.
                    PrintNodeModel model = ui.GetData() as PrintNodeModel;
                    if (currentData != null)
                    {
                        model = currentData;
                    }
                    model.SyncSubstrateSurfaces();                    
                    if (model.SubstrateType.IsTemplate)
                    {
                        TemplateModel template = TemplateManager.GetItem(model.SubstrateType.Id);
                        if (template != null)
                        {
                            model.SyncTemplateSurfaceSettings(template);
                        }                        
                    }

                    // The index returned by UpdateItem is used to pick the matching top-level node
                    // as the wizard's station.
                    int returnIndex = this._dataManager.UpdateItem(model);
                    this.printNodesTreeView.SelectedNode = this.printNodesTreeView.Nodes[returnIndex];
                    this.NotifyDocumentInternalSelectionChanged(this);

                    // Substrate count taken from the rebuilt tree; it decides between the single-
                    // and multi-substrate paths.
                    int numberOfSubstrates = this.printNodesTreeView.SelectedNode.Nodes.Count;
                    int indexOfSubstrate = 0;

                    // Initial state: start with the first substrate's editor.
                    string mode = "Substrate";
                    // The first substrate is selected before the count is checked.
                    this.printNodesTreeView.SelectedNode = this.printNodesTreeView.SelectedNode.Nodes[0];
                    this.NotifyDocumentInternalSelectionChanged(this);

                    if (numberOfSubstrates > 0)
                    {
                        // The loop runs until a branch sets mode to "" or the station editor is
                        // cancelled.
                        while (mode == "Substrate") 
                        {
                            // Single substrate: the editor shows Next only while a template
                            // station still lacks printers.
                            if (numberOfSubstrates == 1)
                            {
                                if (this.IsSubstrateSelected())
                                {
                                    // The printer count comes from template surface 0; an unknown
                                    // template leaves it at 0.
                                    TemplateModel template = TemplateManager.GetItem(model.SubstrateType.Id);
                                    int numberOfPrinters = 0;
                                    if (template != null)
                                    {
                                        numberOfPrinters = template.Surfaces[0].Printers.Count;
                                    }

                                    PrintNodeModel node = this.GetCurrentPrintNode();                                    
                                    // Printers are counted across the whole station and compared
                                    // with surface 0's printer count.
                                    int printerNumAdded = node.GetPrinters().Count;

                                    if (model.SubstrateType.IsTemplate && printerNumAdded < numberOfPrinters)
                                    {
                                        // Result 1 (Back) goes to the station editor. Any other
                                        // result, including cancel, ends the loop and runs
                                        // AddPrinter.
                                        if (this.ShowSubstratePropertiesWizardMode(true) == 1)
                                        {
                                            mode = "Print Station";
                                        }
                                        else
                                        {
                                            mode = "";
                                            // AddPrinter selects the added heads, so the next line
                                            // climbs one level from there.
                                            this.AddPrinter();
                                            this.printNodesTreeView.SelectedNode = this.printNodesTreeView.SelectedNode.Parent;
                                            this.NotifyDocumentInternalSelectionChanged(this);
                                        }
                                    }
                                    else
                                    {
                                        // Without a pending template printer the editor shows
                                        // Finish. Back returns to the station editor; anything
                                        // else selects the station and marks cancelBack.
                                        if (this.ShowSubstratePropertiesWizardMode(false) == 1)
                                        {
                                            mode = "Print Station";
                                        }
                                        else
                                        {
                                            mode = "";
                                            this.printNodesTreeView.SelectedNode = this.printNodesTreeView.SelectedNode.Parent;
                                            this.NotifyDocumentInternalSelectionChanged(this);
                                            // This is the normal finish, so for new stations
                                            // AddPrinter runs for each substrate afterwards.
                                            cancelBack = true;
                                        }
                                    }
                                }
                                else
                                {
                                    mode = "";
                                }
                            }

                            else
                            {
                                // Several substrates: Next appears while a template surface still
                                // needs heads or later substrates remain.
                                if (this.IsSubstrateSelected())
                                {
                                    int decision = 0;

                                    TemplateModel template = TemplateManager.GetItem(model.SubstrateType.Id);
                                    // Per-surface head counts from the template, as in AddPrinter.
                                    // Without a template every count stays 0, so only "later
                                    // substrates remain" shows Next.
                                    int[] numberOfPrintersInThatSubstrate = new int[model.Substrates.Count];
                                    if (template != null)
                                    {
                                        numberOfPrintersInThatSubstrate = new int[template.Surfaces.Count];
                                        for (int i = 0; i < template.Surfaces.Count; i++)
                                        {
                                            for (int k = 0; k < template.Surfaces[i].Printers.Count; k++)
                                            {
                                                numberOfPrintersInThatSubstrate[i] += template.Surfaces[i].Printers[k].Printheads.Count;
                                            }
                                        }
                                    }

                                    PrintNodeModel node = this.GetCurrentPrintNode();
                                    // The substrate's heads are compared with the head count its
                                    // template surface expects.
                                    if (model.SubstrateType.IsTemplate && node.Substrates[indexOfSubstrate].Printheads.Count < numberOfPrintersInThatSubstrate[indexOfSubstrate])
                                    {
                                        decision = this.ShowSubstratePropertiesWizardMode(true);
                                    }
                                    else
                                    {
                                        // On the last substrate without pending heads, the editor
                                        // shows Finish instead of Next.
                                        if (indexOfSubstrate < numberOfSubstrates - 1)
                                        {
                                            decision = this.ShowSubstratePropertiesWizardMode(true);
                                        }
                                        else
                                        {
                                            decision = this.ShowSubstratePropertiesWizardMode(false);
                                        }
                                    }                           

                                    // Back goes to the previous substrate, or to the station
                                    // editor when already on the first one.
                                    if (decision == 1)
                                    {
                                        if (indexOfSubstrate > 0)
                                        {
                                            indexOfSubstrate --;
                                            mode = "Substrate";
                                            this.printNodesTreeView.SelectedNode = this.printNodesTreeView.SelectedNode.PrevNode;
                                            this.NotifyDocumentInternalSelectionChanged(this);
                                        }
                                        else
                                        {
                                            mode = "Print Station";
                                        }
                                    }
                                    else if (decision == 2)
                                    {
                                        // On Next, pending template heads are added first.
                                        // AddPrinter leaves a head selected, so Parent.Parent
                                        // climbs back to the substrate before moving to its next
                                        // sibling.
                                        if (indexOfSubstrate < numberOfSubstrates - 1)
                                        {
                                            // Pending template heads for this substrate are added
                                            // before moving on.
                                            if (model.SubstrateType.IsTemplate && node.Substrates[indexOfSubstrate].Printheads.Count < numberOfPrintersInThatSubstrate[indexOfSubstrate])
                                            {
                                                // Head → printer → substrate: two levels up returns
                                                // to the substrate just edited.
                                                if (this.AddPrinter()) this.printNodesTreeView.SelectedNode = this.printNodesTreeView.SelectedNode.Parent.Parent;
                                            }

                                            indexOfSubstrate++;

                                            mode = "Substrate";
                                            this.printNodesTreeView.SelectedNode = this.printNodesTreeView.SelectedNode.NextNode;
                                            this.NotifyDocumentInternalSelectionChanged(this);                                                                                       
                                        }
                                        else
                                        {
                                            // On the last substrate, Next either adds the pending
                                            // template heads or ends normally with cancelBack,
                                            // then selects the station.
                                            if (model.SubstrateType.IsTemplate && node.Substrates[indexOfSubstrate].Printheads.Count < numberOfPrintersInThatSubstrate[indexOfSubstrate])
                                            {
                                                mode = "";
                                                if (this.AddPrinter()) this.printNodesTreeView.SelectedNode = this.printNodesTreeView.SelectedNode.Parent.Parent;
                                            }
                                            else
                                            {
                                                mode = "";
                                                cancelBack = true;
                                            }
                                            // One level up from the substrate reaches the station.
                                            this.printNodesTreeView.SelectedNode = this.printNodesTreeView.SelectedNode.Parent;
                                            this.NotifyDocumentInternalSelectionChanged(this);                                            
                                        }
                                    }
                                    else  // pressed "cancel"
                                    {
                                        mode = "";
                                    }
                                }
                                else
                                {
                                    mode = "";
                                }
                            }

                            // Returns to the station editor. Accepting it restarts the substrate
                            // pass from the first substrate with a fresh count. Cancelling it ends
                            // the wizard, and the station is then deleted inside
                            // ShowPrintNodePropertiesWizardMode.
                            if (mode == "Print Station")
                            {                                
                                this.printNodesTreeView.SelectedNode = this.printNodesTreeView.SelectedNode.Parent;
                                this.NotifyDocumentInternalSelectionChanged(this);

                                if (this.IsPrintNodeSelected())
                                {
                                    // Result 1 continues the wizard; anything else ends the loop.
                                    if (this.ShowPrintNodePropertiesWizardMode() == 1)
                                    {
                                        mode = "Substrate";
                                        numberOfSubstrates = this.printNodesTreeView.SelectedNode.Nodes.Count;
                                        indexOfSubstrate = 0;
                                        // The substrate list is re-read because the station editor
                                        // may have changed the substrates.
                                        this.printNodesTreeView.SelectedNode = this.printNodesTreeView.SelectedNode.Nodes[0];
                                        this.NotifyDocumentInternalSelectionChanged(this);
                                    }
                                    else
                                    {
                                        mode = "";
                                    }
                                }
                                else
                                {
                                    mode = "";
                                }
                            }
                        }

                    }
                }
            }

            // Only new stations get the follow-up printer pass. It stops at the first substrate
            // where AddPrinter adds nothing.
            if (currentData == null && cancelBack)
            {
                PrintNodeModel node = this.GetCurrentPrintNode();
                for (int idx = 0; idx < node.Substrates.Count; idx ++ )
                {
                    this.SelectNodeByTagObject(node.Substrates[idx]);
                    if (!this.AddPrinter())
                        break;
                }
            }
            return dialogResult;
        }

        /// <summary>
        /// Shows the station editor in add mode, seeded with the selected station. Result 0 deletes
        /// that station without backup after the usual confirmation; any other result copies the
        /// edits in, syncs surfaces, saves and reselects. Returns the editor's result.
        /// </summary>
        public int ShowPrintNodePropertiesWizardMode()
        {
            PrintNodeModel printNode = this.GetCurrentPrintNode();
            int retVal = 0;

            using (PrintNodeEditorChildForm ui = new PrintNodeEditorChildForm())
            {
                ui.SetData(printNode);
                retVal = ui.AddDataUI(this, new object[] { this._dataManager });
                if (retVal == 0)
                {
                    // Cancel here removes the station the wizard is building, and no backup is
                    // kept.
                    this.SafeDeletePrintNode(false);
                }
                else
                {
                    PrintNodeModel model = ui.GetData() as PrintNodeModel;
                    // As in ShowPrintNodeProperties, edits go into the existing object to keep
                    // tree references valid.
                    printNode.CopyProperties(model);
                    printNode.SyncSubstrateSurfaces();
                    this._dataManager.UpdateItem(printNode);
                    this.SelectNodeByTagObject(printNode);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Wizard version of ShowSubstrateProperties. The editor returns a step code; a positive
        /// code means the edits were applied and is returned (the wizard reads 1 as Back and 2 as
        /// Next). 0 means cancelled or nothing selected.
        /// </summary>
        public int ShowSubstratePropertiesWizardMode(bool showNext)
        {
            int retVal = 0;
            PrintNodeModel printNode = this.GetCurrentPrintNode();
            SubstrateModel substrate = this.GetCurrentSubstrate();

            if (printNode != null && substrate != null)
            {
                using (SubstrateEditorChildForm ui = new SubstrateEditorChildForm())
                {
                    ui.SetData(substrate);
                    // showNext chooses whether the editor offers Next or Finish.
                    int editingResult = ui.EditDataUIWizardMode(this, showNext, new object[] { printNode });
                    if (editingResult > 0)
                    {
                        SubstrateModel model = ui.GetData() as SubstrateModel;
                        this.RemoveOldSubstrateBmpBackupFile(model, substrate);
                        substrate.CopyProperties(model);
                        if (printNode.SubstrateType.SyncSizeRequired)
                        {
                            SubstrateModel pairSubstrate = printNode.GetOppositeSubstrate(substrate);
                            if (pairSubstrate != null)
                            {
                                pairSubstrate.Width = substrate.Width;
                                pairSubstrate.Height = substrate.Height;
                                pairSubstrate.Width2 = substrate.Width2;
                            }
                        }
                        printNode.SyncDimensionsFromSubstrate(substrate);
                        this._dataManager.UpdateItem(printNode);
                        // Reselects within this station's branch so a shared substrate object is
                        // not found elsewhere.
                        this.SelectNodeByTagObject(substrate, printNode);
                        retVal = editingResult;
                    }
                }
            }
            return retVal;
        }
        #endregion

        #region Context menu event handlers
        /// <summary>
        /// Shared by the blank-area item and its runtime copy in the station menu.
        /// </summary>
        private void addPrintNodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.AddPrintNode();
        }

        private void addPrintNodeWizardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.AddPrintNodeWizardMode();
        }

        #region PrintNode node menu
        /// <summary>
        /// Prepares the station menu each time it opens. It enables Move Up/Down by sibling
        /// position, shows View in Explorer only with Shift held, sets the printer menu's Replace
        /// item, rebuilds the recent-message entries after the wizard item, and enables Import for
        /// configured stations.
        /// </summary>
        private void printNodeContextMenu_Opening(object sender, CancelEventArgs e)
        {
            bool canMoveUp = false;
            bool canMoveDown = false;
            TreeNode printNodeNode = this.printNodesTreeView.SelectedNode;
            if (printNodeNode != null && printNodeNode.Tag != null)
            {
                // Move Up and Move Down follow whether neighbouring station nodes exist.
                if (printNodeNode.PrevNode != null) canMoveUp = true;
                if (printNodeNode.NextNode != null) canMoveDown = true;
            }
            this.printNodeMoveUpMenuItem.Enabled = canMoveUp;
            this.printNodeMoveDownMenuItem.Enabled = canMoveDown;
            
            PrintNodeModel printNode = this.GetCurrentPrintNode();
            // The view-in-explorer entry appears only while Shift is held as the menu opens.
            this.printNodeViewInExplorerMenuItem.Visible = printNode != null && Host.IsShiftKeyPressed();

            if (printNode != null)
            {
                // Replace needs the station to use a printer and at least two printers registered,
                // so there is something to switch to. This enables the item in the printer menu.
                replacePrinterToolStripMenuItem.Enabled = printNode.GetPrinters().Count > 0
                    && this._printerManager.Printers.Count > 1;

                // recent document list
                List<AppSettings.RecentDocument> messages = new List<Orion.Model.AppSettings.RecentDocument>();
                // Only recent documents of this station (Id compared ignoring case) become menu
                // entries.
                List<AppSettings.RecentDocument> recDocs = Host.Settings.GetRecentDocumentList();
                foreach (AppSettings.RecentDocument doc in recDocs)
                {
                    if (printNode.Id.Equals(doc.PrintNodeId, StringComparison.OrdinalIgnoreCase))
                        messages.Add(doc);
                }

                // The wizard copy marks where recent entries begin; a missing item (-1) skips the
                // rebuild.
                int recentListItemIndex = this.printNodeContextMenu.Items.IndexOf(this._addPrintStationWizardMenuItem);
                if (recentListItemIndex >= 0) // not found maybe cause error 
                {
                    // Removes everything after the wizard item, including the earlier separator.
                    // Removing a handler that was never attached does nothing, so separators pass
                    // through harmlessly.
                    while (this.printNodeContextMenu.Items.Count > recentListItemIndex + 1)
                    {
                        // Detaching the click handler lets the removed item be collected without
                        // holding this form.
                        this.printNodeContextMenu.Items[recentListItemIndex + 1].Click -= this.openRecentFile_Click;
                        this.printNodeContextMenu.Items.RemoveAt(recentListItemIndex + 1);
                    }
                    if (messages.Count > 0)
                    {
                        this.printNodeContextMenu.Items.Add("-");
                        // At most ten entries are added, numbered from 1.
                        for (int i = 0; i < messages.Count && i < 10; i++)
                        {
                            // The '&' makes the number a keyboard mnemonic. For example, the first
                            // entry for message "Box" reads "&1. Box".
                            string menuItemTitle = string.Format("&{0}. {1}", (i + 1).ToString(), messages[i].MessageName);
                            ToolStripMenuItem menuItem = new ToolStripMenuItem(menuItemTitle);
                            menuItem.Click += this.openRecentFile_Click;
                            menuItem.Tag = messages[i].MessageName;
                            this.printNodeContextMenu.Items.Add(menuItem);
                        }
                    }
                }
            }
            // Import needs a station whose substrates are all configured.
            this.printNodeImportMessageToolStripMenuItem.Enabled = printNode != null && printNode.IsConfiguredOK();
        }

        /// <summary>
        /// Opens a recent message by the name held in the menu item's Tag, within the currently
        /// selected station.
        /// </summary>
        private void openRecentFile_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem != null && menuItem.Tag is string)
            {
                PrintNodeModel printNode = this.GetCurrentPrintNode();
                string messageName = menuItem.Tag as string;
                this.LoadMessage(printNode.Id, messageName);
            }
        }

        /// <summary>
        /// The selected node's Tag is passed as the station. This menu belongs to station nodes, so
        /// the cast normally succeeds.
        /// </summary>
        private void printNodeNewMessageMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode printNodeNode = this.printNodesTreeView.SelectedNode;
            if (printNodeNode != null && printNodeNode.Tag != null)
            {
                // A failed cast gives null, and NewMessage then proceeds with no station.
                NewMessage(printNodeNode.Tag as PrintNodeModel);
            }
        }

        private void printNodeOpenMessageMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode printNodeNode = this.printNodesTreeView.SelectedNode;
            if (printNodeNode != null && printNodeNode.Tag != null)
            {
                OpenMessage(printNodeNode.Tag as PrintNodeModel);
            }
        }

        /// <summary>
        /// Replaces the selected printer with another one, in this station or in all stations. The
        /// selector excludes the station's current printers and allows one choice. A new printer
        /// with fewer heads is refused. After confirmation, the matching tree node of the new
        /// printer is selected.
        /// </summary>
        private void replacePrinterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrintNodeModel printNode = this.GetCurrentPrintNode();
            PrinterModel printer = this.GetCurrentPrinter();
            if (printNode != null
                && printer != null)
            {
                // Printers already in the station cannot be picked as the replacement.
                List<PrinterModel> printersToExclude = printNode.GetPrinters();
                PrinterModel selectedPrinter = null;
                bool allPrintNodes = false;
                string title = ThisUtils.GetResourceString(
                    "PRINTNODEPANEL_REPLACEPRINTER_TITLE",
                    printer.DisplayInfoName);
                string desc = ThisUtils.GetResourceString(
                    "PRINTNODEPANEL_REPLACEPRINTER_DESC",
                    printer.DisplayInfoName,
                    printNode.Name);
                string applyToAllPrintNodeItem = ThisUtils.GetResourceString(
                        "PRINTNODEPANEL_REPLACEPRINTER_APPLYTOALL");
                string[] selIds = new string[0];
                using (PrintersSelectorForm f = new PrintersSelectorForm())
                {
                    f.SetData(selIds);
                    // Positional parameters for the selector: title, description, apply-to-all
                    // caption, single selection, excluded list, unselectable printer, then flags
                    // passed through to the form.
                    object[] dialogParameters = new object[]{
                            title,
                            desc,
                            applyToAllPrintNodeItem,
                            true, //single
                            printersToExclude,                     // excluded
                            printer,                               // unSelectable
                            false,
                            true,
                            false,
                            false,
                            true
                        };
                    if (f.SelectDataUI(this, dialogParameters))
                    {
                        object[] ids = f.GetData() as object[];
                        selIds = ids[0] as string[];
                        // Only the first chosen Id is used; an Id the manager does not know leaves
                        // selectedPrinter null and nothing changes.
                        selectedPrinter = this._printerManager.GetItem(selIds[0]);
                        allPrintNodes = (bool)ids[1];
                    }
                }
                if (selectedPrinter != null)
                {
                    // Fewer heads on the new printer would leave some of the old printer's heads
                    // without a counterpart, so it is refused.
                    if (selectedPrinter.Printheads.Count < printer.Printheads.Count)
                    {
                        GeneralUtility.ShowError(
                            this,
                            string.Format(
                                "New printer \"{0}\" has fewer printheads than the printer to replace \"{1}\". Please check.",
                                selectedPrinter.DisplayInfoName,
                                printer.DisplayInfoName));
                        return;
                    }
                    // The confirmation text names this station, or none when the replacement
                    // applies to every station.
                    if (allPrintNodes)
                    {
                        title = ThisUtils.GetResourceString(
                            "PRINTNODEPANEL_REPLACEPRINTER_WARNING_ALL",
                            printer.DisplayInfoName,
                            selectedPrinter.DisplayInfoName);
                    }
                    else
                    {
                        title = ThisUtils.GetResourceString(
                            "PRINTNODEPANEL_REPLACEPRINTER_WARNING",
                            printer.DisplayInfoName,
                            selectedPrinter.DisplayInfoName,
                            printNode.Name);
                    }
                    if (!GeneralUtility.YesToPrompt(this, title))
                    {
                        return;
                    }
                    if (allPrintNodes)
                    {
                        // A null station tells ReplacePrinter to go through every station.
                        printNode = null;
                    }
                    this.ReplacePrinter(printer, selectedPrinter, printNode);
                    // Across all stations, the first tree match for the new printer is selected;
                    // otherwise the search stays inside this station.
                    if (printNode == null) this.SelectNodeByTagObject(selectedPrinter);
                    else this.SelectNodeByTagObject(selectedPrinter, printNode);
                }
            }
        }

        /// <summary>
        /// Asks each station in scope to swap the printer and saves only the stations that reported
        /// a change; each save rebuilds that station's branch.
        /// </summary>
        private void ReplacePrinter(PrinterModel oldPrinter, PrinterModel newPrinter, PrintNodeModel printNode)
        {
            List<PrintNodeModel> printNodeList = new List<PrintNodeModel>();
            if (printNode == null)
                printNodeList.AddRange(this._dataManager.PrintNodes);
            else
                printNodeList.Add(printNode);

            List<PrintNodeModel> printNodeModified = new List<PrintNodeModel>();
            foreach (PrintNodeModel node in printNodeList)
            {
                // A false result means the station did not use the old printer, so it is neither
                // saved nor rebuilt.
                if (node.ReplacePrinter(oldPrinter, newPrinter))
                {
                    printNodeModified.Add(node);
                    this._dataManager.UpdateItem(node);
                }
            }
        }

        /// <summary>
        /// Returns true when the message is already open as a tab. If that tab is not current, it
        /// is activated with a notice. Callers then treat the request as done instead of opening a
        /// duplicate.
        /// </summary>
        private bool CheckMessageOpen(string printNodeId, string messageName)
        {
            string id = MessageModel.GetDocumentId(printNodeId, messageName);
            IDocument document = this._mdiContainer.GetDocument(DocumentTypeEnum.Message, id);
            if (document != null)
            {
                if (this._mdiContainer.GetCurrentTabDocument() != document)
                {
                    string warning = ThisUtils.GetResourceString("PRINTNODEPANEL_MESSAGEALREADYOPEN");
                    GeneralUtility.ShowInformation(this, warning);
                    this._mdiContainer.ActivateDocument(DocumentTypeEnum.Message, id);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates a blank message for the station and opens it in an editor tab. On failure it
        /// logs, closes the editor and the message, shows the error and returns false. An already
        /// open message just gets activated.
        /// </summary>
        public bool CreateMessage(string printNodeId, string messageName)
        {
            if (this.CheckMessageOpen(printNodeId, messageName)) return true;

            MessageModel message = null;
            System.Windows.Forms.Form messageEditor = null;
            try
            {
                PrintNodeModel printNode = this._dataManager.GetItem(printNodeId);
                // The new message is built from the manager's station for this Id.
                message = new MessageModel();
                message.NewMessage(printNode, messageName);
                IPluginPanelChild panel = UIFactory.CreateMessageEditor();
                messageEditor = panel as System.Windows.Forms.Form;
                if (!this._mdiContainer.AddTabPage(panel, message))
                {
                    throw new Exception("Failed to create new message.");
                }
                return true;
            }
            catch (Exception x)
            {
                this.LogError("CreateMessage", x);
                if (messageEditor != null)
                {
                    messageEditor.Close();
                    messageEditor.Dispose();
                }
                // The model is closed after its editor so nothing is left referring to it.
                if (message != null) message.Close();
                GeneralUtility.ShowError(this, x.Message);
            }
            return false;
        }

        /// <summary>
        /// Builds a copy of the message mapped onto the station's current printheads. When the
        /// mapping reports running heads, the dialog is skipped and the computed mapping is used as
        /// is. Otherwise the user can adjust the mapping and the auto-scale mode.
        /// </summary>
        public MessageModel SyncMessageWithPrintNode(MessageModel message, PrintNodeModel printNode)
        {
            bool running = false;
            // 'running' comes back from the mapping; it decides whether the dialog is shown.
            List<PrintheadModel> newPrintheads = message.GenerateAutoMappingList(printNode, out running);
            MessageAutoScaleModeEnum autoScaleMode = MessageAutoScaleModeEnum.AutoScaleOff;
            // necessary to Sync ?
            if (!running && newPrintheads.Count > 0) // no running printheads, need to sync
            {
                using (SyncMessageForm ui = new SyncMessageForm())
                {
                    // The dialog starts with auto-scale off and returns the mode the user chose.
                    ui.SetData(message, printNode, autoScaleMode);
                    if (ui.ShowDialog(this) == DialogResult.OK)
                    {
                        newPrintheads = ui.GetData(out autoScaleMode);
                    }
                    else
                    {
                        newPrintheads = null;
                    }
                    ui.Close();
                }
            }
            MessageModel newMessage = null;
            // Returns null when the dialog was cancelled, when there is nothing to map, or when
            // copying failed. In the failure case the new message is closed before null is
            // returned.
            if (newPrintheads != null && newPrintheads.Count > 0)
            {
                newMessage = new MessageModel();
                // The copy keeps the original's name and file path, so saving it overwrites the
                // original.
                newMessage.NewMessage(printNode, message.MessageName, message.MessageFileFullName);
                // Copying uses the chosen head mapping and scale mode; on failure the half-built
                // copy is closed.
                if (!newMessage.CopyMessageData(message, newPrintheads, autoScaleMode))
                {
                    newMessage.Close();
                    newMessage = null;
                }
            }
            return newMessage;
        }

        /// <summary>
        /// Syncs a message with its station when the station is configured and the message differs
        /// from it. forceSync means Yes. Otherwise the app setting decides (SkipSync is No,
        /// AlwaysSync is Yes), or the user is asked. Cancel gives null, Yes gives a synced copy
        /// marked modified, No keeps the original. Whenever the result is a different object, the
        /// original is closed, so callers must use the returned message.
        /// </summary>
        public MessageModel CheckAndSyncMessageWithPrintNode(MessageModel message, PrintNodeModel printNode, bool forceSync)
        {
            MessageModel syncedMessage = message;
            if (printNode != null // not a virtual message with no PrintNode saved in app setting
                && printNode.IsConfiguredOK()
                && message.IsMessageDifferentFromPrintNode(printNode))
            {
                // Defaults to Yes, which is the forceSync outcome.
                DialogResult dr = DialogResult.Yes;
                if (!forceSync)
                {
                    // SkipSync and AlwaysSync bypass the question; any other setting asks each
                    // time.
                    if (Host.Settings.AlwaysSkipMessageSyncWhenOpen == AppSettings.SyncOperation.SkipSync)
                    {
                        dr = DialogResult.No;
                    }
                    else if (Host.Settings.AlwaysSkipMessageSyncWhenOpen == AppSettings.SyncOperation.AlwaysSync)
                    {
                        dr = DialogResult.Yes;
                    }
                    else
                    {
                        string warning = ThisUtils.GetResourceString(
                            "PRINTNODEPANEL_MESSAGEDIFFERENTFROMPRINTNODEWARNING",
                            message.MessageName);
                        dr = GeneralUtility.ShowYesNoCancel(this, warning);
                    }
                }
                // Cancel returns null, and the original is closed below.
                if (dr == DialogResult.Cancel)
                {
                    syncedMessage = null;
                }
                else if (dr == DialogResult.Yes)
                {
                    syncedMessage = this.SyncMessageWithPrintNode(message, printNode);
                    if (syncedMessage != null)
                    {
                        // A synced copy starts as modified so it is treated as needing a save.
                        syncedMessage.SetModifiedFlag(true);
                    }
                }
                else
                {
                    syncedMessage = message;
                }
            }
            // Covers cancel (null) and a successful or cancelled sync alike; the caller's original
            // object is closed in each case.
            if (message != syncedMessage)
            {
                message.CloseMessage();
            }
            return syncedMessage;
        }

        /// <summary>
        /// Syncs the message if needed and opens it in an editor tab. 'ref' passes back the synced
        /// instance, or null after a failure closes it. The modified state is restored after the
        /// tab opens, so a synced copy stays modified and an untouched one stays clean. Returns
        /// false on cancel or error.
        /// </summary>
        private bool LoadMessageCore(PrintNodeModel printNode, ref MessageModel message, bool forceSync)
        {
            try
            {
                // the sync happens here while loading; if different and the user agrees, a new synced message is created.
                message = this.CheckAndSyncMessageWithPrintNode(message, printNode, forceSync);

                if (message != null)
                {
                    // Read before AddTabPage, which may change the flag while the editor loads.
                    bool curmodified = message.IsModified();

                    Cursor.Current = Cursors.WaitCursor;
                    IPluginPanelChild panel = UIFactory.CreateMessageEditor();

                    if (!this._mdiContainer.AddTabPage(panel, message))
                    {
                        throw new Exception("Failed to open a message.");
                    }

                    // Restored without an undo entry, so the flag does not show up in the undo
                    // history.
                    message.SetNonUndoModifiedFlag(curmodified);
                    // Only messages that actually opened enter the recent list used by the station
                    // menu.
                    Host.Settings.AddToRecentDocumentList(message);

                    return true;
                }
            }
            catch (Exception x)
            {
                this.LogError("LoadMessageCore", x);
                Cursor.Current = Cursors.Default;

                if (message != null)
                {
                    message.CloseMessage();
                    message = null;
                }

                if (x.Message != string.Empty)
                {
                    // A missing file gets a resource message wrapped around the exception's text.
                    if (x is FileNotFoundException) // secondary Host.PrintNodeStorageAgentInstance.GetMessage can have the same error msg
                    {
                        GeneralUtility.ShowError(this,
                            ThisUtils.GetResourceString(
                            "PRINTNODEPANEL_ERROR_FILENOTFOUND",
                             x.Message));
                    }
                    else
                    {
                        GeneralUtility.ShowError(this, x.Message);
                    }
                }
            }
            finally
            {
                // Restores the cursor on every path, including a cancel that returns without an
                // exception.
                Cursor.Current = Cursors.Default;
            }
            return false;
        }

        /// <summary>
        /// Opens a station message by name, or activates its existing tab instead of opening it
        /// twice.
        /// </summary>
        public bool LoadMessage(string printNodeId, string messageName)
        {
            if (this.CheckMessageOpen(printNodeId, messageName)) return true;

            return this.LoadMessageInternal(printNodeId, messageName, null, false);
        }

        /// <summary>
        /// The check uses the new name, because that is the name the opened copy will have.
        /// </summary>
        public bool LoadMessageAs(string printNodeId, string sourceMessageName, string newMessageName)
        {
            if (this.CheckMessageOpen(printNodeId, newMessageName)) return true;

            return this.LoadMessageInternal(printNodeId, sourceMessageName, newMessageName, false);
        }

        /// <summary>
        /// Opens a message object without showing it. Warnings raised during the open are shown as
        /// dialogs. A non-empty newMessageName opens the message as a renamed copy. The caller owns
        /// the result and must close it if no tab takes it.
        /// </summary>
        public MessageModel OpenMessageFileAs(PrintNodeModel printNode, string messageFileOrName, string newMessageName)
        {
            MessageModel message = new MessageModel();
            // Attached only for the open call, so warnings reach the user while the message is
            // read.
            message.MessageOpenWarningHandler += this.message_MessageOpenWarningHandler;
            // Null and empty both mean "open under the current name".
            if (string.IsNullOrEmpty(newMessageName))
                message.OpenMessage(printNode, messageFileOrName);
            else message.OpenMessageAs(printNode, messageFileOrName, newMessageName);
            // Detached afterwards, so later warnings from this message do not reach this form.
            message.MessageOpenWarningHandler -= this.message_MessageOpenWarningHandler;
            return message;
        }

        /// <summary>
        /// Opens a message by station name or, with a null station, by file path.
        /// </summary>
        public MessageModel OpenMessageFile(PrintNodeModel printNode, string messageFileOrName)
        {
            return this.OpenMessageFileAs(printNode, messageFileOrName, null);
        }

        /// <summary>
        /// Shows open warnings that carry text; empty or null messages are ignored.
        /// </summary>
        void message_MessageOpenWarningHandler(object sender, GeneralErrorEventArgs e)
        {
            if (e.Message != null && e.Message != string.Empty)
            {
                GeneralUtility.ShowWarning(this, e.Message);
            }
        }

        /// <summary>
        /// Opens a message from a file path. A file inside a managed station's storage is routed to
        /// LoadMessage by station and file name. Any other file is checked for an open tab by path,
        /// then opened with the managed station of the same Id or, failing that, the station stored
        /// in the message.
        /// </summary>
        public bool LoadMessageFile(string messageFileName)
        {
            // The station is looked up from the file's location, not its content, for this routing
            // step.
            PrintNodeModel printNode = this._dataManager.GetPrintNodeFromMessageFileFullName(messageFileName);
            if (printNode != null) // the printNode is own by the PrintNodeManager
            {
                return this.LoadMessage(printNode.Id, FileIOUtility.GetFileNameFromFullPath(messageFileName));
            }
            // A null station Id keys stand-alone files by path.
            if (this.CheckMessageOpen(null, messageFileName)) return true;

            bool retVal = false;
            printNode = null;

            MessageModel message = null;
            try
            {
                message = this.OpenMessageFile(null, messageFileName);
                // For a stand-alone file, a managed station with the message's station Id is
                // preferred, so it is synced against current data.
                printNode = this._dataManager.GetItem(message.PrintNode.Id);
                if (printNode == null) printNode = message.PrintNode;
                retVal = this.LoadMessageCore(printNode, ref message, false);
            }
            catch (Exception x)
            {
                this.LogError("LoadMessageFile", x);
                if (message != null)
                {
                    message.CloseMessage();
                    message = null;
                }
                GeneralUtility.ShowError(this, x.Message);
            }
            return retVal;
        }

        /// <summary>
        /// Reloads an open message so it follows the station's new structure. Its tab is closed
        /// first; the 'true' argument and the possible refusal come from CloseTabDocument, and a
        /// refusal returns false. The model is closed. If the message is still in the station's
        /// storage it is reopened with a forced sync; otherwise a blank message with that name is
        /// created.
        /// </summary>
        private bool ReloadMessageToSyncPrintNode(PrintNodeModel printNode, MessageModel message)
        {
            string sourceMessageName = message.MessageName;
            // A refused close keeps the tab and ends the sync for this message.
            if (!this._mdiContainer.CloseTabDocument(message, true))
                return false; // reload can keep changes made, so give option
            // The tab is gone, so the model is closed before a new copy is loaded.
            message.Close();

            // A message never saved into the station's storage cannot be reloaded, so a blank one
            // with the same name is created instead.
            if (Host.PrintNodeStorageAgentInstance.ExistsMessage(printNode.Id, sourceMessageName))
            {
                return this.LoadMessageInternal(printNode.Id, message.MessageName, null, true);
            }
            else
            {
                return this.CreateMessage(printNode.Id, sourceMessageName);
            }
        }

        /// <summary>
        /// Opens a station message, optionally as a renamed copy, and hands it to LoadMessageCore.
        /// Errors while opening close the message and are shown.
        /// </summary>
        private bool LoadMessageInternal(string printNodeId, string messageName, string newMessageName, bool forceSync)
        {
            MessageModel message = null;
            try
            {
                PrintNodeModel printNode = this._dataManager.GetItem(printNodeId);
                // The station may be null for an unknown Id; opening then works without station
                // data.
                message = this.OpenMessageFileAs(printNode, messageName, newMessageName);
                return this.LoadMessageCore(printNode, ref message, forceSync);
            }
            catch (Exception ex)
            {
                if (message != null)
                {
                    message.CloseMessage();
                    message = null;
                }

                GeneralUtility.ShowError(this, ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Sends chosen messages from the selected station. The station is found from a selection
        /// at any depth. The selector allows several messages, PrepareMessages resolves them, and
        /// the batch send runs with printer selection.
        /// </summary>
        private void printNodeSendMessageToPrinterMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode printNodeNode = this.printNodesTreeView.SelectedNode;
            if (printNodeNode != null && printNodeNode.Tag != null)
            {
                // Climbing lets this work when a substrate, printer or head is selected, not only
                // a station.
                PrintNodeModel printNode = this.GetPrintNodeFromChildNode(printNodeNode);

                string title = ThisUtils.GetResourceString("PRINTNODEPANEL_SELECT_MESSAGE_TO_PRINT_TITLE");
                string printNodeId = null;
                List<string> messageNames = null;

                if (this.SelectMessage(printNode, title, true, false, string.Empty, out printNodeId, out messageNames))
                {
                    // The station is re-read from the selector's result, which may differ from the
                    // one clicked.
                    PrintNodeModel node = this._dataManager.GetItem(printNodeId);
                    List<MessageModel> messages = null;
                    try
                    {
                        messages = this.PrepareMessages(node, messageNames);
                    }
                    catch (Exception ex)
                    {
                        // Empty messages mark a cancel inside PrepareMessages and are not shown;
                        // the inner exception's text is added when present.
                        if (ex.Message != string.Empty)
                        {
                            string warning = ThisUtils.GetResourceString(
                                "MESSAGEMGMT_ERROR_OPENMESSAGETOEXPORTTOUSB",
                                ex.Message,
                                ex.InnerException == null ? string.Empty : ex.InnerException.Message);
                            GeneralUtility.ShowError(this, warning);
                        }
                    }

                    if (messages != null && messages.Count > 0)
                    {
                        this.SendMessageToPrinter(ref messages, false, this);
                    }
                }
            }
        }

        /// <summary>
        /// Exports chosen messages from the selected station. The active message tab's name is
        /// preselected, and the settings decide whether all messages start selected.
        /// </summary>
        private void printNodeExportMessageToUSBDiskMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode printNodeNode = this.printNodesTreeView.SelectedNode;
            if (printNodeNode != null && printNodeNode.Tag != null)
            {
                PrintNodeModel printNode = this.GetPrintNodeFromChildNode(printNodeNode);

                string title = ThisUtils.GetResourceString("PRINTNODEPANEL_SELECT_MESSAGE_TO_EXPORT_TITLE");
                string printNodeId = null;
                List<string> messageNames = null;
                string defaultMessageName = string.Empty;
                // The active tab's message name is used only as the selector's preselection.
                MessageModel curMessage = this._mdiContainer.GetCurrentTabDocument()
                        as MessageModel;
                if (curMessage != null) defaultMessageName = curMessage.MessageName;
                // Multi-select, with select-all following the user's export setting.
                if (this.SelectMessage(printNode, title, true, 
                    Host.Settings.SelectAllMessagesByDefaultInExport,
                    defaultMessageName, 
                    out printNodeId, 
                    out messageNames))
                {
                    PrintNodeModel node = this._dataManager.GetItem(printNodeId);
                    List<MessageModel> messages = null;
                    try
                    {
                        messages = this.PrepareMessages(node, messageNames);
                    }
                    catch (Exception ex)
                    {
                        if (ex.Message != string.Empty)
                        {
                            string warning = ThisUtils.GetResourceString(
                                "MESSAGEMGMT_ERROR_OPENMESSAGETOEXPORTTOUSB",
                                ex.Message,
                                ex.InnerException == null ? string.Empty : ex.InnerException.Message);
                            GeneralUtility.ShowError(this, warning);
                        }
                    }

                    if (messages != null && messages.Count > 0)
                    {
                        this.ExportMessageToUSBDisk(ref messages, false);
                    }
                }
            }
        }

        /// <summary>
        /// Opens message management with the "import" command for the selected station.
        /// </summary>
        private void printNodeImportMessageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrintNodeModel printNode = this.GetPrintNodeFromChildNode(this.printNodesTreeView.SelectedNode);
            this.MessageManagement("import", printNode.Id, string.Empty);
        }

        /// <summary>
        /// Opens message management with the "CopyTo" command for the selected station.
        /// </summary>
        private void copyMessagesToToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrintNodeModel printNode = this.GetPrintNodeFromChildNode(this.printNodesTreeView.SelectedNode);
            this.MessageManagement("CopyTo", printNode.Id, string.Empty);
        }

        /// <summary>
        /// The manager reorders the stations, and its change event moves the tree node; the station
        /// is then reselected.
        /// </summary>
        private void printNodeMoveUpMenuItem_Click(object sender, EventArgs e)
        {
            PrintNodeModel printNode = this.GetCurrentPrintNode();
            if (printNode != null)
            {
                // A false result (for example, already first) leaves the selection as it is.
                if (this._dataManager.MoveUpPrintNode(printNode))
                {
                    this.SelectNodeByTagObject(printNode);
                }
            }
        }

        private void printNodeMoveDownMenuItem_Click(object sender, EventArgs e)
        {
            PrintNodeModel printNode = this.GetCurrentPrintNode();
            if (printNode != null)
            {
                if (this._dataManager.MoveDownPrintNode(printNode))
                {
                    this.SelectNodeByTagObject(printNode);
                }
            }
        }

        /// <summary>
        /// Same action as the Add Substrate command elsewhere: it acts on the selected station.
        /// </summary>
        private void printNodeAddSubstrateMenuItem_Click(object sender, EventArgs e)
        {
            this.AddSubstrate();
        }

        /// <summary>
        /// Acts only when the selected node itself is a station.
        /// </summary>
        private void printNodeDuplicateMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode printNodeNode = this.printNodesTreeView.SelectedNode;
            if (printNodeNode != null && printNodeNode.Tag != null && printNodeNode.Tag is PrintNodeModel)
            {
                this.DuplicatePrintNode();
            }
        }

        private void printNodeDeleteMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode printNodeNode = this.printNodesTreeView.SelectedNode;
            if (printNodeNode != null && printNodeNode.Tag != null && printNodeNode.Tag is PrintNodeModel)
            {
                this.DeletePrintNode();
            }
        }

        /// <summary>
        /// The properties editor opens only when the selected node itself is a station.
        /// </summary>
        private void printNodePropertiesMenuItem_Click(object sender, EventArgs e)
        {
            if (this.IsPrintNodeSelected())
            {
                this.ShowPrintNodeProperties();
            }
        }

        /// <summary>
        /// Opens the station's message folder in the system shell.
        /// </summary>
        private void printNodeViewInExplorerMenuItem_Click(object sender, EventArgs e)
        {
            PrintNodeModel printNode = this.GetCurrentPrintNode();
            if (printNode != null)
            { 
                // Only the folder part of the returned message path is used, so the name passed in
                // matters only as part of that path.
                string fileName = Host.PrintNodeStorageAgentInstance.GetMessage(printNode.Id, "a");
                string folder = FileIOUtility.GetPathNameFromFullPath(fileName);
                // Process.Start with a folder path opens that folder in the shell's file browser.
                Process.Start(folder);
            }
        }
        #endregion

        #region Substrate node menu
        /// <summary>
        /// Add, delete and properties on a substrate each require the selected node itself to be a
        /// substrate.
        /// </summary>
        private void substrateAddPrinterMenuItem_Click(object sender, EventArgs e)
        {
            if (this.IsSubstrateSelected())
            {
                this.AddPrinter();
            }
        }

        private void substrateDeleteMenuItem_Click(object sender, EventArgs e)
        {
            if (this.IsSubstrateSelected())
            {
                this.DeleteSubstrate();
            }
        }

        private void substratePropertiesMenuItem_Click(object sender, EventArgs e)
        {
            if (this.IsSubstrateSelected())
            {
                this.ShowSubstrateProperties();
            }
        }
        #endregion

        #region Printer node menu
        /// <summary>
        /// Prepares the printer menu. Move items follow sibling printer nodes. Connect and
        /// Disconnect follow the live connection of real, non-temporary printers. Delete needs a
        /// printer. The shadow-printers item shows the current shadow list and is visible per
        /// setting.
        /// </summary>
        private void printerContextMenu_Opening(object sender, CancelEventArgs e)
        {
            bool canMoveUp = false;
            bool canMoveDown = false;
            TreeNode printerNode = this.printNodesTreeView.SelectedNode;
            bool connected = false;
            PrinterModel printer = null;
            if (printerNode != null && printerNode.Tag != null)
            {
                if (printerNode.PrevNode != null) canMoveUp = true;
                if (printerNode.NextNode != null) canMoveDown = true;

                printer = printerNode.Tag as PrinterModel;
                // Virtual and temporary printers are not asked for their connection, so they count
                // as disconnected.
                if (printer != null && !printer.IsVirtual && !printer.IsTemporary)
                {
                    connected = printer.PrinterConnection.IsConnected();
                }
            }
            this.printerMoveUpMenuItem.Enabled = canMoveUp;
            this.printerMoveDownMenuItem.Enabled = canMoveDown;

            // Virtual printers therefore get Connect enabled; temporary ones never do.
            this.printerConnectMenuItem.Enabled = printer != null && !printer.IsTemporary && !connected;
            this.printerDisconnectMenuItem.Enabled = connected;
            this.printerDeleteMenuItem.Enabled = printer != null;

            string shadowPrinters = string.Empty;
            // The owning station supplies this printer's shadow list for the item's caption.
            PrintNodeModel printNode = this.GetPrintNodeFromChildNode(printerNode);
            if (printNode != null)
            {
                string[] shadows = printNode.GetShadowPrintersForPrinter(printer.Id);
                shadowPrinters = GeneralUtility.ConcatMultiItems(shadows, String.Empty);
            }
            // Visibility follows the ShadowPrinter setting; the caption is updated either way.
            this.shadowPrintersToolStripMenuItem.Visible = Host.Settings.ShadowPrinter;
            this.shadowPrintersToolStripMenuItem.Text = ThisUtils.GetResourceString(
                "PRINTNODEPANEL_SHADOWPRINTERS_MENUITEM", shadowPrinters);
        }

        /// <summary>
        /// Connects the selected printer unless it is already connected.
        /// </summary>
        private void printerConnectMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode printerNode = this.printNodesTreeView.SelectedNode;
            if (printerNode != null && printerNode.Tag != null)
            {
                PrinterModel printer = printerNode.Tag as PrinterModel;
                if (printer != null && !printer.PrinterConnection.IsConnected())
                {
                    this._printerConnectionPanel.ConnectToPrinter(printer);
                }
            }
        }

        /// <summary>
        /// Disconnects the selected printer only when it is connected.
        /// </summary>
        private void printerDisconnectMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode printerNode = this.printNodesTreeView.SelectedNode;
            if (printerNode != null && printerNode.Tag != null)
            {
                PrinterModel printer = printerNode.Tag as PrinterModel;
                if (printer != null && printer.PrinterConnection.IsConnected())
                {
                    this._printerConnectionPanel.DisconnectFromPrinter(printer);
                }
            }
        }

        /// <summary>
        /// Moves a printer's group of heads up by moving each head up one place, top to bottom, so
        /// the group shifts as a block. For example [B1, A1, A2] with A moved: A1 up gives [A1, B1,
        /// A2], then A2 up gives [A1, A2, B1]. The printer is reselected with its expansion kept.
        /// </summary>
        private void printerMoveUpMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode printerNode = this.printNodesTreeView.SelectedNode;
            if (printerNode != null && printerNode.Tag != null)
            {
                if (printerNode.PrevNode != null)
                {
                    // Printer nodes sit under a substrate under a station, so the Parent chain
                    // gives both.
                    SubstrateModel substrate = printerNode.Parent.Tag as SubstrateModel;
                    PrintNodeModel printNode = printerNode.Parent.Parent.Tag as PrintNodeModel;
                    bool moved = false;
                    bool expanded = printerNode.IsExpanded;
                    PrintheadModel selectedHead = null;
                    // Top-to-bottom order lets each head follow the one moved just before it.
                    for (int i = 0; i < printerNode.Nodes.Count; i++)
                    {
                        selectedHead = printerNode.Nodes[i].Tag as PrintheadModel;
                        if (substrate.MoveUpPrinthead(selectedHead))
                        {
                            moved = true;
                        }
                    }
                    if (moved)
                    {
                        this._dataManager.UpdateItem(printNode);
                        // selectedHead is the last head processed; every head in the group shares
                        // its printer.
                        this.SelectNodeByTagObject(selectedHead.Printer, printNode, expanded);
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of move up: heads are moved down bottom to top. For example [A1, A2, B1]: A2 down
        /// gives [A1, B1, A2], then A1 down gives [B1, A1, A2].
        /// </summary>
        private void printerMoveDownMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode printerNode = this.printNodesTreeView.SelectedNode;
            if (printerNode != null && printerNode.Tag != null)
            {
                if (printerNode.NextNode != null)
                {
                    SubstrateModel substrate = printerNode.Parent.Tag as SubstrateModel;
                    PrintNodeModel printNode = printerNode.Parent.Parent.Tag as PrintNodeModel;
                    bool moved = false;
                    bool expanded = printerNode.IsExpanded;
                    PrintheadModel selectedHead = null;
                    // Reverse order keeps the group together as it moves past the next printer's
                    // head.
                    for (int i = printerNode.Nodes.Count - 1; i >= 0; i--)
                    {
                        selectedHead = printerNode.Nodes[i].Tag as PrintheadModel;
                        if (substrate.MoveDownPrinthead(selectedHead))
                        {
                            moved = true;
                        }
                    }
                    if (moved)
                    {
                        this._dataManager.UpdateItem(printNode);
                        this.SelectNodeByTagObject(selectedHead.Printer, printNode, expanded);
                    }
                }
            }
        }

        /// <summary>
        /// Delete on a printer node applies only when the selected node itself is a printer.
        /// </summary>
        private void printerDeleteMenuItem_Click(object sender, EventArgs e)
        {
            if (this.IsPrinterSelected())
            {
                this.DeletePrinter();
            }
        }

        private void printerConfigurePrinterMenuItem_Click(object sender, EventArgs e)
        {
            if (this.IsPrinterSelected())
            {
                this.ConfigurePrinter();
            }
        }

        /// <summary>
        /// Sets the shadow printers of the selected printer within its station. The selector
        /// excludes the station's own printers and cannot pick the printer itself. The result is
        /// written to the station and the whole manager is saved directly, without a tree rebuild.
        /// </summary>
        private void shadowPrintersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.IsPrinterSelected())
            {
                TreeNode printerNode = this.printNodesTreeView.SelectedNode;
                // Printer nodes sit under a substrate under the station, hence two Parent steps.
                PrintNodeModel printNode = printerNode.Parent.Parent.Tag as PrintNodeModel;
                PrinterModel printer = this.GetCurrentPrinter();
                List<PrinterModel> printers = printNode.GetPrinters();
                using (PrintersSelectorForm f = new PrintersSelectorForm())
                {
                    // The current shadow Ids preselect the selector.
                    string[] ids = printNode.GetShadowPrintersForPrinter(printer.Id);
                    f.SetData(ids);
                    string title = ThisUtils.GetResourceString(
                        "PRINTNODEPANEL_SHADOWPRINTERS_TITLE",
                        printer.DisplayInfoName);
                    string desc = ThisUtils.GetResourceString(
                        "PRINTNODEPANEL_SHADOWPRINTERS_DESC",
                        printer.DisplayInfoName);
                    // Positional parameters as in replace printer, but with multi-select and no
                    // apply-to-all caption.
                    object[] dialogParameters = new object[]{
                        title,
                        desc,
                        null,
                        false,
                        printers,                     // excluded
                        printer,                        // unSelectable
                        false,
                        false,
                        false,
                        true,
                        true
                    };
                    if (f.SelectDataUI(this, dialogParameters))
                    {
                        object[] idsAndTypeListFile = f.GetData() as object[];
                        ids = idsAndTypeListFile[0] as string[];
                        printNode.SetShadowPrintersForPrinter(printer.Id, ids);
                        // Saves the manager directly, without UpdateItem, so no change event
                        // rebuilds the tree for this edit.
                        this._dataManager.Save();
                    }
                }
            }
        }
        #endregion

        #region Printhead node menu
        /// <summary>
        /// Prepares the printhead menu. Move items follow the head's position in its substrate
        /// list. For heads of a printer that treats all heads as one, the menu is cancelled
        /// outright. The offset item's label shows the head's positive offset in the user's unit.
        /// </summary>
        private void printheadContextMenu_Opening(object sender, CancelEventArgs e)
        {
            bool canMoveUp = false;
            bool canMoveDown = false;
            bool canSetOffset = false;
            bool canDelete = true;
            string offsetText = string.Empty;
            TreeNode printheadNode = this.printNodesTreeView.SelectedNode;
            if (printheadNode != null && printheadNode.Tag != null)
            {
                PrintheadModel printhead = printheadNode.Tag as PrintheadModel;
                SubstrateModel substrate = printheadNode.Parent.Parent.Tag as SubstrateModel;
                // Head position in the substrate's list; PrintheadOffsets is indexed in parallel.
                int head = substrate.Printheads.IndexOf(printhead);
                if (head > 0)
                {
                    canMoveUp = true;
                    canSetOffset = true;
                }
                canSetOffset = true;
                if (head < substrate.Printheads.Count - 1) canMoveDown = true;

                // Setting e.Cancel stops the menu from opening, so the flags set here are not
                // applied.
                if (this.IsStackHeadPrinter(printhead))
                {
                    e.Cancel = true;
                    canDelete = false;
                    canSetOffset = false;
                    canMoveUp = false;
                    canMoveDown = false;

                    return;
                }

                // The first head's label shows ElementYOffset instead of its list entry.
                double offset = substrate.PrintheadOffsets[head];
                if (head == 0) offset = substrate.ElementYOffset;
                // Zero or negative offsets add no suffix. Examples: 0.5 inch reads "[12.7mm]",
                // "[1.27cm]" or "[0.5\"]" depending on the unit.
                if (offset > 0)
                {
                    if (Host.Settings.MeasureUnit == MeasureUnitEnum.Centimeters)
                    {
                        offsetText = string.Format(
                            "[{0}cm]",
                            UcMeasureUnit.ConvertInchesToMeasureUnit(offset, MeasureUnitEnum.Centimeters).ToString("#0.0##"));
                    }
                    else if (Host.Settings.MeasureUnit == MeasureUnitEnum.Millimeters)
                    {
                        offsetText = string.Format(
                            "[{0}mm]",
                            UcMeasureUnit.ConvertInchesToMeasureUnit(offset, MeasureUnitEnum.Millimeters).ToString("#0.0#"));
                    }
                    else
                    {
                        offsetText = string.Format(
                            "[{0}\"]",
                            offset.ToString("#0.0##"));
                    }
                }
            }
            this.printheadMoveUpMenuItem.Enabled = canMoveUp;
            this.printheadMoveDownMenuItem.Enabled = canMoveDown;

            this.printheadOffsetToolStripMenuItem.Visible = canSetOffset;
            // Keeps the label text before any earlier "[...]" suffix, so repeated openings do not
            // stack suffixes. For example "Offset [12.7mm]" becomes "Offset" plus the new suffix.
            string[] orgText = this.printheadOffsetToolStripMenuItem.Text.Split(new char[] { '[' });
            if (orgText.Length > 0)
                this.printheadOffsetToolStripMenuItem.Text = orgText[0].Trim() + " " + offsetText;
            else
                this.printheadOffsetToolStripMenuItem.Text = this.printheadOffsetToolStripMenuItem.Text.Trim() + " " + offsetText;

            this.printheadDeleteMenuItem.Enabled = canDelete;
        }

        /// <summary>
        /// Head nodes sit under printer, substrate and station, so three Parent steps reach the
        /// station. The moved head is reselected without expanding it.
        /// </summary>
        private void printheadMoveUpMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode printheadNode = this.printNodesTreeView.SelectedNode;
            if (printheadNode != null && printheadNode.Tag != null)
            {
                PrintheadModel printhead = printheadNode.Tag as PrintheadModel;
                SubstrateModel substrate = printheadNode.Parent.Parent.Tag as SubstrateModel;
                // Parent chain: printer, then substrate, then station.
                PrintNodeModel printNode = printheadNode.Parent.Parent.Parent.Tag as PrintNodeModel;
                if (substrate.MoveUpPrinthead(printhead))
                {
                    this._dataManager.UpdateItem(printNode);
                    this.SelectNodeByTagObject(printhead, printNode, false);
                }
            }
        }

        /// <summary>
        /// Edits one head's offset in a dialog bounded by minimum and maximum values. The first
        /// head edits ElementYOffset and may go negative; the others edit PrintheadOffsets. When
        /// the new offset exceeds the allowed maximum, the next head's offset is reduced by the
        /// excess.
        /// </summary>
        private void printheadOffsetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode printheadNode = this.printNodesTreeView.SelectedNode;
            if (printheadNode != null && printheadNode.Tag != null)
            {
                PrintheadModel printhead = printheadNode.Tag as PrintheadModel;
                SubstrateModel substrate = printheadNode.Parent.Parent.Tag as SubstrateModel;
                PrintNodeModel printNode = printheadNode.Parent.Parent.Parent.Tag as PrintNodeModel;
                int head = substrate.Printheads.IndexOf(printhead);
                int heads = substrate.PrintheadOffsets.Count;
                // Guards against a head that is missing from the list or has no offset entry.
                if (head >= 0 && head < heads)
                {
                    // The first head's stored value is ElementYOffset instead of its list entry.
                    double orgOffset = head == 0 ? substrate.ElementYOffset : substrate.PrintheadOffsets[head];
                    // The next head's offset is added to the limit, so this head may take up the
                    // gap below it.
                    double nextHeadBHeight = head + 1 < heads ? substrate.PrintheadOffsets[head + 1] : 0;
                    double maxAllowedHeight = substrate.GetPrintheadAllowedOffset(head) + nextHeadBHeight;
                    double offset = orgOffset;
                    // Values of 0.001 or less are treated as zero so rounding noise does not leave
                    // a tiny positive limit.
                    if (maxAllowedHeight <= 0.001) maxAllowedHeight = 0;

                    double minSpaceLeft = 0;
                    // The first head may rise until only its top jet stays on the substrate. For
                    // example, an orifice height of 0.5 with 128 jets gives 0.5 / 128 × 127 ≈
                    // 0.496, so the minimum is about -0.496. Its maximum becomes the substrate
                    // height.
                    if (head == 0)
                    {
                        PrintheadTypeModel printheadType = printhead.GetPrintheadType();
                        // The orifice height is split evenly over the jets; jets − 1 spacings give
                        // the distance from the first jet to the last.
                        double height = printheadType.OrificeHeight / printheadType.Jets * (printheadType.Jets - 1);
                        minSpaceLeft = 0 - height;
                        maxAllowedHeight = substrate.Height;
                    }
                    // The form is closed and disposed whatever the dialog result.
                    PrintheadOffsetForm f = new PrintheadOffsetForm();
                    f.SetData(offset, minSpaceLeft, maxAllowedHeight);
                    if (f.ShowDialog(this) == DialogResult.OK)
                    {
                        offset = f.GetData();
                    }
                    f.Close();
                    f.Dispose();
                    // An unchanged value skips saving and the rebuild.
                    if (offset != orgOffset)
                    {
                        if (head == 0)
                            substrate.ElementYOffset = offset;
                        else
                            substrate.PrintheadOffsets[head] = offset;

                        // The excess is subtracted from the next head's offset. For example, with
                        // a maximum of 1.0, a new value of 1.2 and a next offset of 0.3, the next
                        // offset becomes 0.1.
                        if (offset > maxAllowedHeight && head + 1 < heads)
                            substrate.PrintheadOffsets[head + 1] -= (offset - maxAllowedHeight); // move down =  - offset

                        this._dataManager.UpdateItem(printNode);
                    }
                }
            }
        }

        private void printheadMoveDownMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode printheadNode = this.printNodesTreeView.SelectedNode;
            if (printheadNode != null && printheadNode.Tag != null)
            {
                PrintheadModel printhead = printheadNode.Tag as PrintheadModel;
                SubstrateModel substrate = printheadNode.Parent.Parent.Tag as SubstrateModel;
                PrintNodeModel printNode = printheadNode.Parent.Parent.Parent.Tag as PrintNodeModel;
                if (substrate.MoveDownPrinthead(printhead))
                {
                    this._dataManager.UpdateItem(printNode);
                    this.SelectNodeByTagObject(printhead, printNode, false);
                }
            }
        }

        private void printheadDeleteMenuItem_Click(object sender, EventArgs e)
        {
            if (this.IsPrintheadSelected())
            {
                this.DeletePrinthead();
            }
        }
        #endregion

        /// <summary>
        /// Starts a drag for printer nodes and for heads of printers whose heads can be handled one
        /// by one. The data carried is the TreeNode itself.
        /// </summary>
        private void printNodesTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode node = e.Item as TreeNode;

            bool isStackHeadPrinter = false;
            if (this.IsPrintheadNode(node))
            {
                PrintheadModel printhead = node.Tag as PrintheadModel;
                isStackHeadPrinter = this.IsStackHeadPrinter(printhead);
            }

            // && binds tighter than ||: a printer node, or a head that is not part of an
            // all-heads-as-one printer.
            if (this.IsPrinterNode(node)
                || this.IsPrintheadNode(node) && !isStackHeadPrinter)
            {
                this.printNodesTreeView.DoDragDrop(node, DragDropEffects.All);
            }
        }

        /// <summary>
        /// Sets the drop effect while dragging. File drops that include message files get Copy. For
        /// tree drags, a hovered node with children is expanded and selected; the target must be a
        /// substrate, printer or head. Copy applies when the source station differs, and Move when
        /// it is the same station and a different node.
        /// </summary>
        private void printNodesTreeView_DragOver(object sender, DragEventArgs e)
        {
            DragDropEffects effect = DragDropEffects.None;

            // Message files dragged in from outside are offered as a copy; other file types give
            // no effect.
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) // message file draged from explorer etc
            {
                List<string> backingFiles = Host.GetFilesListFromFileDropData(e.Data, true, PrintNodeManager.StorageAgent.GetMessageExtensionName());
                if (backingFiles.Count > 0)
                {
                    effect = DragDropEffects.Copy;
                }
            }
            else // printer node or printhead node dragged from printer stations tree
            {
                Point clientPoint = this.printNodesTreeView.PointToClient(new Point(e.X, e.Y));
                TreeNode node = this.printNodesTreeView.GetNodeAt(clientPoint);

                if (node != null && node.Tag != null)
                {
                    // Hovering expands collapsed nodes so deeper targets become reachable during
                    // the drag.
                    if (!node.IsExpanded && node.Nodes.Count > 0)
                    {
                        node.Expand();
                    }

                    // Stations themselves are not drop targets; only their substrates, printers
                    // and heads.
                    if (node.Tag is SubstrateModel || node.Tag is PrinterModel || node.Tag is PrintheadModel)
                    {
                        TreeNode draggedNode = null;
                        PrintNodeModel printNodeOrg = null;

                        PrintNodeModel printNodeRef = this.GetPrintNodeFromChildNode(node);
                        if (e.Data.GetDataPresent(typeof(PrinterModel)))
                        {
                            // "Copy" effect, when the printer is dragged from printer station panel
                        }
                        else if (e.Data.GetDataPresent(typeof(TreeNode)))
                        {
                            draggedNode = e.Data.GetData(typeof(TreeNode)) as TreeNode;
                            printNodeOrg = this.GetPrintNodeFromChildNode(draggedNode);
                        }
                        this.printNodesTreeView.SelectedNode = node;

                        // A printer dragged from another panel has no origin station (null), so it
                        // always gets Copy.
                        if (printNodeOrg != printNodeRef)
                        {
                            effect = DragDropEffects.Copy;
                        }
                        else if (draggedNode != null && node != draggedNode)
                        {
                            effect = DragDropEffects.Move;
                        }
                    }
                }
            }

            // The effect is assigned only when it changes, avoiding needless updates while
            // hovering.
            if (e.Effect != effect) e.Effect = effect;
        }

        /// <summary>
        /// Dragging a printer in from another panel focuses the tree so hover feedback shows.
        /// </summary>
        private void printNodesTreeView_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(PrinterModel)))
            {
                this.printNodesTreeView.Focus();
            }
        }

        /// <summary>
        /// Completes a drop. Message files are handed to the Host. For tree drops, the target
        /// station, substrate and reference head are worked out, and the dragged heads are
        /// collected from a printer or a single head node. The drop is then validated, and the
        /// heads are reordered, moved between substrates, or copied to another station.
        /// </summary>
        private void printNodesTreeView_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) // message file draged from explorer etc
            {
                List<string> backingFiles = Host.GetFilesListFromFileDropData(e.Data, true, PrintNodeManager.StorageAgent.GetMessageExtensionName());
                if (backingFiles.Count > 0)
                {
                    Host.NotifyMessageFilesDropped(this, backingFiles);
                }
            }
            else // printer node or printhead node dragged from printer stations tree
            {
                Point screenPoint = new Point(e.X, e.Y);
                Point clientPoint = this.printNodesTreeView.PointToClient(screenPoint);
                TreeNode node = this.printNodesTreeView.GetNodeAt(clientPoint);
                // Dropping on empty space or on an untagged node does nothing.
                if (node == null || node.Tag == null) return;

                PrintNodeModel printNodeRef = this.GetPrintNodeFromChildNode(node);
                SubstrateModel substrateRef = this.GetSubstrateFromChildNode(node);
                PrintheadModel printheadRef = null;
                // The reference head is the target head itself, or the first head of a target
                // printer; a substrate target leaves it null.
                if (node.Tag is PrintheadModel)
                {
                    printheadRef = node.Tag as PrintheadModel;
                }
                else if (node.Tag is PrinterModel)
                {
                    // A printer node without children gives no reference head.
                    if (node.Nodes.Count > 0)
                    {
                        printheadRef = node.Nodes[0].Tag as PrintheadModel;
                    }
                }

                TreeNode draggedNode = null;
                PrintNodeModel printNodeOrg = null;
                SubstrateModel substrateOrg = null;
                PrinterModel printer = null;
                List<PrintheadModel> printheads = new List<PrintheadModel>();
                // A printer from another panel brings all its heads; the head picker below may
                // narrow them.
                if (e.Data.GetDataPresent(typeof(PrinterModel)))
                {
                    printer = e.Data.GetData(typeof(PrinterModel)) as PrinterModel;
                    printheads = new List<PrintheadModel>(printer.GetPrintheads());
                }
                else if (e.Data.GetDataPresent(typeof(TreeNode)))
                {
                    draggedNode = e.Data.GetData(typeof(TreeNode)) as TreeNode;
                    printNodeOrg = this.GetPrintNodeFromChildNode(draggedNode);
                    substrateOrg = this.GetSubstrateFromChildNode(draggedNode);
                    // A dragged printer node brings every head under it; a dragged head brings
                    // just itself.
                    if (draggedNode.Tag is PrinterModel && draggedNode.Nodes != null)
                    {
                        foreach (TreeNode head in draggedNode.Nodes)
                        {
                            printheads.Add(head.Tag as PrintheadModel);
                        }
                    }
                    else
                    {
                        printheads.Add(draggedNode.Tag as PrintheadModel);
                    }
                    printer = printheads[0].Printer;
                }

                #region PROCESS VALIDATION

                // Dropping on another station keeps only heads that station does not use yet, and
                // reports when none are left.
                if (printNodeOrg != printNodeRef)
                {
                    this.RemoveInUsePrintheadsFromList(printNodeRef, ref printheads);
                    if (printheads.Count == 0)
                    {
                        string warning = ThisUtils.GetResourceString(
                            "PRINTNODEPANEL_INFO_NOPRINTHEADADDED",
                            printer.DisplayInfoName,
                            printNodeRef.Name);
                        GeneralUtility.ShowInformation(this, warning);
                    }
                }

                if (printheads.Count == 0) return;
                // Moving within one substrate needs no space check; any other target substrate
                // gets one.
                if (substrateOrg != substrateRef)
                {
                    if (!this.CheckEnoughSpaceOnSubstrateToAddPrinter(substrateRef)) return;
                }

                // Only external printer drags with several heads offer the head picker; cancelling
                // it drops nothing.
                if (printNodeOrg == null && printheads.Count > 1)
                {
                    using (PrinterPrintheadSelectorForm f = new PrinterPrintheadSelectorForm())
                    {
                        if (f.SelectDataUI(this, new object[] { printer, printheads }))
                        {
                            printheads = f.GetData() as List<PrintheadModel>;
                        }
                        else
                        {
                            printheads.Clear();
                        }
                    }
                }

                // All dragged heads share one printer, so checking the first covers the
                // perpendicular-surface rule.
                if (printheads.Count > 0
                    && !this.IsOKToAddPrintheadToSubstrate(printNodeRef, substrateRef, printheads[0]))
                {
                    printheads.Clear();
                }

                #endregion

                if (printheads.Count == 0)
                {
                    return;
                }

                bool modified = false;
                // Within one substrate the heads are reordered relative to the reference head.
                if (substrateOrg == substrateRef)
                {
                    if (substrateRef.MovePrintheadsTo(printheads, printheadRef) > 0)
                    {
                        modified = true;
                    }
                }
                else
                {
                    // Within one station the heads leave their origin substrate; across stations
                    // the origin is kept, which makes the drop a copy.
                    if (printNodeOrg == printNodeRef)
                    {
                        // Remove dragged printhead(s) from org
                        if (substrateOrg.RemovePrintheads(printheads) > 0)
                        {
                            modified = true;
                        }
                    }
                    // Heads are inserted next to the reference head, or appended when it is null.
                    if (substrateRef.InsertPrintheads(printheads, printheadRef) > 0)
                    {
                        modified = true;
                    }
                }

                if (modified)
                {
                    // Cross-station drops report the added heads, for example "1, #2, #3".
                    if (printNodeOrg != printNodeRef)
                    {
                        StringBuilder dragedIndexes = new StringBuilder();
                        for (int i = 0; i < printheads.Count; i++)
                        {
                            if (i > 0) dragedIndexes.Append(", #");
                            dragedIndexes.Append(printheads[i].Index);
                        }
                        string warning = ThisUtils.GetResourceString(
                            "PRINTNODEPANEL_INFO_PRINTHEADADDED",
                            dragedIndexes.ToString(),
                            printer.Id,
                            substrateRef.Name,
                            printNodeRef.Name);
                        GeneralUtility.ShowInformation(this, warning);
                    }
                    this._dataManager.UpdateItem(printNodeRef);
                    if (printheads.Count > 0)
                    {
                        // The first dropped head is selected within the target station's branch.
                        this.SelectNodeByTagObject(printheads[0], printNodeRef);
                    }
                }
            }
        }

        /// <summary>
        /// Alt+Enter opens properties for a substrate or station; printer and head selections do
        /// nothing. Delete removes whatever kind of node is selected.
        /// </summary>
        private void printNodesTreeView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && e.Alt)
            {
                if (this.IsSubstrateSelected())
                {
                    this.ShowSubstrateProperties();
                }
                else if (this.IsPrintNodeSelected())
                {
                    this.ShowPrintNodeProperties();
                }
            }
            else if (e.KeyCode == Keys.Delete)
            {
                this.DeleteCurrentSelectedData();
            }
        }
        #endregion
    }
}

/*
 * Sets up the application's main ribbon window. The constructor loads root and language settings,
 * builds the designer controls, and wires the document container, host, user-manager and
 * update-checker events. It then fills the language-dependent ribbon items and registers the form
 * as an application-wide message filter. Files to open arrive either from a host drop event or
 * from another process through WM_COPYDATA. The WM_COPYDATA files are queued under a lock and
 * drained by a timer only once the UI is marked ready. Update-check results are moved to the UI
 * thread before the status-bar button changes, and DetachAllEventHandlers removes the form's
 * subscriptions on shutdown.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using C1.Win.C1Ribbon;
using C1.Win.C1Command;
using IPAddressControlLib;
using Microsoft.Win32;

using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using NorleRio.Orion.UIMessageEditor;


namespace NorleRio.Orion
{
    /// <summary>
    /// Summary description for MainForm.
    /// </summary>
    public partial class MainForm : C1RibbonForm, IMessageFilter
    {
        #region Members
        private IContainer components = null;

        bool _formLoadedOK = false;
        /// <summary>
        /// Checked by ipcFileTimer_Tick; while it is false the timer stays enabled and queued files
        /// wait in _ipcFileToOpen.
        /// </summary>
        bool _uiReady = false;
        /// <summary>
        /// Paths received from other processes through WM_COPYDATA; in this file both the writer
        /// and the reader lock on this list itself.
        /// </summary>
        List<string> _ipcFileToOpen = new List<string>();

        /// <summary>
        /// Printer whose connection events the ribbon listens to; DetachAllEventHandlers uses it to
        /// remove the three connection-status handlers.
        /// </summary>
        PrinterModel _ribbonUsedLastPrinterConfigurationDocument = null;

        ElementPropertyContainerModelessForm _elementPropContainer = null;

        List<RibbonLabel> _inkLevelStatusLabels = null;
        List<RibbonProgressBar> _inkLevelProgressBars = null;
        List<RibbonButton> _inkLevelResetButtons = null;

        bool _ribbonDataInUpdating = false;

        PropertyList _overridenUserOptions = new PropertyList();

        BackgroundWorker _startBackgroundWorker = null;

        MessageModel.PrintheadData _currentPrintheadData = null;

        List<RibbonButton> _trueTypeFontList = null;
        PrintheadModel _lastSelectedPrinthead = null;
        bool _lastSupportedTrueTypeFont = false;

        List<IServerModule> _loadedServerModule = new List<IServerModule>();

        ElementModel _emptyToDeleteTextElement = null;

        // The element the ribbon's data controls were last filled from.
        ElementModel _ribbonDataElement = null;

        string _lastUserInputTextData = string.Empty;

        private long _lastTickCount = long.MinValue;
        #endregion

        #region Constructor
        public MainForm()
        {
            // Root and language settings are loaded before any step below, since those steps read
            // resource strings and Host.Language.
            _host = Host.GetInstance();
            _host.LoadRootAndLanguageSettings();

            Host.LogRunningStatus("Initiate MainForm...", true);

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            Host.LogRunningStatus("  InitializeData", true);
            // Must follow InitializeComponent because it sets properties on, and subscribes to,
            // the designer-created ribbon controls and mdiTab.
            InitializeData();

            Host.LogRunningStatus("  InitializeLanguageRelatedRibbonItems", true);
            InitializeLanguageRelatedRibbonItems();

            Host.LogRunningStatus("  InitializeFontWidthX", true);
            InitializeFontWidthX();

            // Puts this form in front of every message the application's loop retrieves, so
            // PreFilterMessage sees mouse-wheel messages before the focused control does.
            Application.AddMessageFilter(this);

            Host.LogRunningStatus("Initiate MainForm OK.", true);
        }

        /// <summary>
        /// Redirects mouse-wheel messages to the window under the cursor instead of the focused
        /// one. The screen position is unpacked from LParam: low 16 bits are x, the bits above are
        /// y. For example, LParam 0x00C80064 gives (100, 200). The message is forwarded only when
        /// that window differs from the original target and belongs to a managed control. Returning
        /// true then swallows the original, while false lets normal dispatch continue.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == User32Api.WM_MOUSEWHEEL)
            {
                Point pt = new Point(m.LParam.ToInt32() & 0xffff, m.LParam.ToInt32() >> 16);
                IntPtr hWnd = User32Api.WindowFromPoint(pt);

                if (hWnd != IntPtr.Zero && hWnd != m.HWnd && Control.FromHandle(hWnd) != null)
                {
                    User32Api.SendMessage(hWnd, m.Msg, m.WParam, m.LParam);
                    return true;
                }
            }
            return false;
        }

        #region Style, Language Change Handlers

        private void UpdateVisualStyle()
        {
            // The form and the ribbon receive the same style value in one chained assignment.
            this.VisualStyle = mainRibbon.VisualStyle = ThisUtils.GetRibbonVisualStyle();

            // The Office 2013 style additionally needs the shared ribbon style instance set to a
            // dark theme colour with light lightness.
            if (mainRibbon.VisualStyle == C1.Win.C1Ribbon.VisualStyle.Office2013)
            {
                C1.Win.C1Ribbon.RibbonStyle.UpdateInstance(ThemeColor.Dark, ThemeLightness.Light);
            }

            navigatorDockingPanel.DockingStyle = ThisUtils.GetDockingStyle();
            navigatorDockingTab.VisualStyle = ThisUtils.GetVisualStyle();
            navigatorDockingTab.TabStyle = ThisUtils.GetTabStyle();

            connectionsPanel.DockingStyle = ThisUtils.GetDockingStyle();
            connectionsDockingTab.VisualStyle = ThisUtils.GetVisualStyle();
            connectionsDockingTab.TabStyle = ThisUtils.GetTabStyle();

            mdiTab.VisualStyle = ThisUtils.GetVisualStyle();
            mdiTab.TabStyle = ThisUtils.GetTabStyle();
        }

        /// <summary>
        /// Creates the document container bound to mdiTab and routes its document, selection, undo,
        /// zoom and tab events to this form. It then subscribes to host-wide language, file-drop,
        /// theme, security-mode and login events. Every subscription here is removed again in
        /// DetachAllEventHandlers.
        /// </summary>
        private void InitializeData()
        {
            _mdiContainer = new DocumentContainer();
            _mdiContainer.Initialize(mdiTab);
            _mdiContainer.DocumentInternalSelectionChanged += new EventHandler(_DocumentInternalSelectionChanged);
            _mdiContainer.SelectedDocumentChanged += new EventHandler(_SelectedDocumentChanged);
            _mdiContainer.DocumentItemBeginEdit += new EventHandler(_messageDoc_DocumentItemBeginEdit);
            _mdiContainer.DocumentModifiedFlagChangedEventHandler += new EventHandler(_DocumentModifiedFlagChangedEventHandler);
            _mdiContainer.DocumentClosedEventHandler += new EventHandler(_mdiContainer_DocumentClosedEventHandler);
            _mdiContainer.DocumentSavedEventHandler += new EventHandler(_mdiContainer_DocumentSavedEventHandler);
            _mdiContainer.DocumentReloadedEventHandler += new EventHandler(_mdiContainer_DocumentReloadedEventHandler);
            _mdiContainer.UndoBufferChanged += new EventHandler(_messageDoc_UndoBufferChanged);
            _mdiContainer.ZoomFactorChanged += new EventHandler(_messageDoc_ZoomFactorChanged);
            _mdiContainer.SelectionMovingByMouse += new SelectionMovingByMouseDelegate(_messageDoc_SelectionMovingByMouse);

            _mdiContainer.DocumentTabAdded += new EventHandler(_mdiContainer_DocumentTabAdded);
            _mdiContainer.DocumentTabRemoved += new EventHandler(_mdiContainer_DocumentTabRemoved);

            Host.LanguageChangedEventHandler += new EventHandler(_LanguageChangedEventHandler);
            Host.MessageFilesDroppedEventHandler += new EventHandler<DataEventArgs>(Host_MessageFilesDroppedEventHandler);
            Host.PaintTheme.PaintThemeChanged += new EventHandler(Host_PaintThemeChanged);

            Host.UserManagerInstance.SecurityModeChangedEventHandler += new EventHandler<DataEventArgs>(UserManagerInstance_SecurityModeChangedEventHandler);
            Host.LoginUserChangedEventHander += new EventHandler<DataEventArgs>(Host_LoginUserChangedEventHander);

            this.ribbonButton_Message_Undo.ToolTip = ThisUtils.GetResourceString("ORION_TOOLTIP_UNDO", string.Empty);
            this.ribbonButton_Message_Redo.ToolTip = ThisUtils.GetResourceString("ORION_TOOLTIP_REDO", string.Empty);

            this.ribbonComboBox_Barcode_Symbology.ToolTip = string.Empty;

            // The ink-level label starts out formatted with 0 as its argument.
            this.ribbonLabel_Status_InkLevel.Text = ThisUtils.GetResourceString("ORION_LABELTEXT_INKLEVEL", 0);

            // The checker's start and completion events drive the status-bar update button through
            // the two handlers below.
            _appUpdateChecker = new AppUpdateChecker();
            _appUpdateChecker.CheckUpdateStartedEventHandler += new EventHandler(_appUpdateChecker_CheckUpdateStartedEventHandler);
            _appUpdateChecker.CheckUpdateCompletedEventHandler += new EventHandler(_appUpdateChecker_CheckUpdateCompletedEventHandler);

            // Element names typed in the ribbon are capped at 32 characters.
            this.ribbonTextBox_Element_Name.TextBox.MaxLength = 32;
        }

        /// <summary>
        /// Shows the update button in its "checking" state with no tooltip. The separator's
        /// visibility is copied from the button, so both appear and disappear together.
        /// </summary>
        void _appUpdateChecker_CheckUpdateStartedEventHandler(object sender, EventArgs e)
        {
            this.updateAvailableRibbonButton.Visible = true;
            this.updateAvailableRibbonButton.Text = ThisUtils.GetResourceString("APP_STATUS_CHECKINGUPDATES");
            this.updateAvailableRibbonButton.SmallImage = ThisUtils.GetResourceImage("StatusBar_CheckingUpdates");
            this.updateAvailableRibbonButton.ToolTip = string.Empty;
            this.ribbonSeparator_Status_R0.Visible = this.updateAvailableRibbonButton.Visible;
        }
        /// <summary>
        /// Can be raised off the UI thread; in that case it re-posts itself with BeginInvoke and
        /// returns, so the body always runs on the UI thread.
        /// </summary>
        void _appUpdateChecker_CheckUpdateCompletedEventHandler(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(_appUpdateChecker_CheckUpdateCompletedEventHandler), sender, e);
                return;
            }

            bool manuallyChecking = false;

            // With DataEventArgs, Data is read as an object array: element 0 is a bool for a check
            // started by hand, element 1 the list of updates found. Without DataEventArgs the
            // check counts as automatic and the tooltip text stays empty.
            DataEventArgs dataArgs = e as DataEventArgs;
            IList<ProductItemUpdateDataModel> updateItems = null;
            object[] data = null;

            StringBuilder tooltipContentBuilder = new StringBuilder();
            if (dataArgs != null)
            {
                data = dataArgs.Data as object[];
                manuallyChecking = (bool)(data[0]);
                updateItems = data[1] as IList<ProductItemUpdateDataModel>;

                if (updateItems != null && updateItems.Count > 0)
                {
                    // The tooltip uses <br/> breaks. With two updates it holds the "found"
                    // heading, a blank line, then two "* description [Vversion]" lines.
                    tooltipContentBuilder.Append(ThisUtils.GetResourceString("APP_STATUS_UPDATESFOUND") + "<br/>");
                    foreach (ProductItemUpdateDataModel updateData in updateItems)
                    {
                        tooltipContentBuilder.Append(string.Format("<br/>* {0} [V{1}]", updateData.Description, updateData.Version));
                    }
                }
            }
            // ToString never returns null, so the button's tooltip is always rewritten here.
            UpdateCheckUpdateResult_UpdateAvailable(tooltipContentBuilder.ToString());

            // Only a check started by hand that found updates prompts the user, with No as the
            // default. Yes posts the click handler instead of calling it, so it runs after this
            // handler has returned.
            if (_appUpdateChecker.CheckResult == AppUpdateChecker.CheckUpdateResultEnum.UpdatesAvailable && manuallyChecking)
            {
                this.Focus();
                if (MessageBox.Show(this,
                    ThisUtils.GetResourceString("APP_STATUS_PROMPTDOWNLOADUPDATES"), ThisUtils.GetResourceString("APP_STATUS_UPDATESAVAILABLE"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    BeginInvoke(new EventHandler(updateAvailableRibbonButton_Click), this, null);
                }
            }
        }

        /// <summary>
        /// Sets the update button from the checker's last result. The button is hidden with a "no
        /// updates" tooltip built from tooltipContent, or shown with the "updates available" text,
        /// icon and the given tooltip. A null tooltipContent leaves the current tooltip as it is.
        /// </summary>
        private void UpdateCheckUpdateResult_UpdateAvailable(string tooltipContent)
        {
            if (_appUpdateChecker.CheckResult != AppUpdateChecker.CheckUpdateResultEnum.UpdatesAvailable)
            {
                this.updateAvailableRibbonButton.Visible = false;
                this.updateAvailableRibbonButton.Text = string.Empty;
                if (tooltipContent != null)
                {
                    this.updateAvailableRibbonButton.ToolTip = ThisUtils.GetResourceString("APP_STATUS_NOUPDATES", tooltipContent);
                }
            }
            else
            {
                this.updateAvailableRibbonButton.Visible = true;
                this.updateAvailableRibbonButton.Text = ThisUtils.GetResourceString("APP_STATUS_UPDATESAVAILABLE");
                this.updateAvailableRibbonButton.SmallImage = ThisUtils.GetResourceImage("StatusBar_UpdatesAvailable");
                if (tooltipContent != null)
                {
                    this.updateAvailableRibbonButton.ToolTip = tooltipContent;
                }
            }
            this.ribbonSeparator_Status_R0.Visible = this.updateAvailableRibbonButton.Visible;
        }
        /// <summary>
        /// Does something only when no check is running and the last result found updates; then it
        /// hands the checker to ThisUtils.CheckForUpdates.
        /// </summary>
        private void updateAvailableRibbonButton_Click(object sender, EventArgs e)
        {
            if (_appUpdateChecker.InProcess)
            {
            }
            else if (_appUpdateChecker.CheckResult == AppUpdateChecker.CheckUpdateResultEnum.UpdatesAvailable)
            {
                ThisUtils.CheckForUpdates(this, _appUpdateChecker);
            }
        }

        /// <summary>
        /// Sets ribbon texts and tooltips that depend on the current language, then rebuilds the
        /// user-manual menu.
        /// </summary>
        private void InitializeLanguageRelatedRibbonItems()
        {
            MessageModel.PrinterData.RasterModeEnum rasterMode;
            // Each raster-mode entry stores its enum value in Tag, so its display text is
            // regenerated from that value rather than from the old text.
            foreach (RibbonButton button in ribbonComboBox_RasterMode.Items)
            {
                rasterMode = (MessageModel.PrinterData.RasterModeEnum)button.Tag;
                button.Text = MessageModel.PrinterData.GetRasterModeDispayString(rasterMode);
            }

            this.ribbonCheckBox_Text_AllowSetHeight.ToolTip = GenerateToolTip(this.ribbonCheckBox_Text_AllowSetHeight.Text, ThisUtils.GetResourceString("ORION_TOOLTIP_TEXT_ALLOWSETHEIGHT"));
            this.ribbonCheckBox_Text_AutoFontSize.ToolTip = GenerateToolTip(this.ribbonCheckBox_Text_AutoFontSize.Text, ThisUtils.GetResourceString("ORION_TOOLTIP_TEXT_AUTOFONTSIZE"));
            this.ribbonNumericBox_Text_MaxFontSize.ToolTip = GenerateToolTip(this.ribbonNumericBox_Text_MaxFontSize.Label, ThisUtils.GetResourceString("ORION_TOOLTIP_TEXT_MAXFONTSIZE"));

            this.ribbonCheckBox_Barcode_DisplayCheckDigit.ToolTip = GenerateToolTip(this.ribbonCheckBox_Barcode_DisplayCheckDigit.Text, ThisUtils.GetResourceString("ORION_TOOLTIP_TEXT_DISPLAYCHECKDIGIT"));

            this.ribbonToggleButton_CountInkEveryPrint.ToolTip = GenerateToolTip(this.ribbonToggleButton_CountInkEveryPrint.Text, ThisUtils.GetResourceString("ORION_TOOLTIP_TEXT_COUNTINKEVERYPRINT"));

            InitializeUserManualList();

            // Called directly with null event args to bring the copy-of-head controls in line with
            // the current state.
            ribbonComboBox_PrintheadCopyOfHead_SelectedIndexChanged(this, null);

            // This handler ignores its arguments, so calling it with null just refreshes the
            // logout/login button.
            UserManagerInstance_SecurityModeChangedEventHandler(this, null);

            ribbonComboBox_Counter_Type.Items.Clear();
        }
        /// <summary>
        /// Rebuilds the user-manual entries of the Help menu from the documentation settings. Old
        /// generated entries are removed first, so repeated calls do not duplicate them.
        /// </summary>
        private void InitializeUserManualList()
        {
            // Walks backwards so RemoveAt does not shift entries still to be visited. A button
            // with a non-null Tag counts as a generated manual entry, matching the Tag set further
            // below.
            for (int ite = this.ribbonMenu_App_HelpMenu.Items.Count - 1; ite >= 0; ite--)
            {
                RibbonButton button = this.ribbonMenu_App_HelpMenu.Items[ite] as RibbonButton;
                if (button != null && button.Tag != null)
                {
                    // Each removed button is unsubscribed and disposed, with its images cleared
                    // first.
                    button.Click -= new EventHandler(ribbonButton_UserManual_Click);

                    this.ribbonMenu_App_HelpMenu.Items.RemoveAt(ite);
                    button.SmallImage = null;
                    button.LargeImage = null;
                    button.Dispose();
                }
            }

            // Prefix of a carriage return and two spaces used for the fixed Help entries and every
            // manual entry. The StartsWith checks keep repeated calls from stacking the prefix.
            const string SINDENTCHAR = "\r  ";
            if (!ribbonButton_App_Help_About.Text.StartsWith(SINDENTCHAR))
            {
                ribbonButton_App_Help_About.Text = SINDENTCHAR + ribbonButton_App_Help_About.Text;
            }
            if (!ribbonButton_App_Help_MoreDocumentation.Text.StartsWith(SINDENTCHAR))
            {
                ribbonButton_App_Help_MoreDocumentation.Text = SINDENTCHAR + ribbonButton_App_Help_MoreDocumentation.Text;
            }

            XmlSetting document = Host.LoadDocumentationSetting();

            string langId = Host.Language;
            Image defautIcon = ThisUtils.GetResourceImage("UserManual");
            foreach (PropertyList docData in document.Sections)
            {
                // Prefers a language-specific "Name_" plus language id property and falls back to
                // "Name". Sections with neither are skipped.
                string name = docData.GetProperty("Name_" + langId, string.Empty);
                if (string.IsNullOrEmpty(name)) name = docData.GetProperty("Name", string.Empty);

                if (!string.IsNullOrEmpty(name))
                {
                    string file = docData.GetProperty("File", string.Empty);
                    // Looks first in a subfolder named after the language id, then directly in the
                    // documentation folder. The fallback path is used even if that file is missing
                    // too. DocumentationFolder is concatenated as is, so it is expected to end
                    // with a separator.
                    string fileNPath = string.Format("{0}{1}\\{2}", Host.DocumentationFolder, langId, file);
                    if (!File.Exists(fileNPath))
                    {
                        fileNPath = string.Format("{0}{1}", Host.DocumentationFolder, file);
                    }

                    RibbonButton button = new RibbonButton(SINDENTCHAR + name);
                    button.LargeImage = defautIcon;
                    // The Tag carries the resolved file path; it also marks the button as
                    // generated for the removal loop above.
                    button.Tag = fileNPath;
                    button.KeyTip = docData.GetProperty("Key", string.Empty);
                    button.Click += new EventHandler(ribbonButton_UserManual_Click);
                    // Inserted before the menu's last item, so manual entries stay ahead of that
                    // item and keep section order.
                    this.ribbonMenu_App_HelpMenu.Items.Insert(this.ribbonMenu_App_HelpMenu.Items.Count - 1, button);
                }
            }
        }

        /// <summary>
        /// Offers width multipliers 0.5 and 1 through 10, eleven entries in all. Each keeps its
        /// numeric value in Tag and shows ToString() text in the current culture's number format.
        /// </summary>
        private void InitializeFontWidthX()
        {
            List<double> fontWidthXList = new List<double>();
            fontWidthXList.Add(0.5);
            for (int ite = 1; ite <= 10; ite++) fontWidthXList.Add(ite);

            ribbonComboBox_Font_WidthX.Items.Clear();
            foreach (double widthX in fontWidthXList)
            {
                RibbonButton button = new RibbonButton(widthX.ToString());
                button.Tag = widthX;
                ribbonComboBox_Font_WidthX.Items.Add(button);
            }
        }

        /// <summary>
        /// Opens files dropped on the host and brings this window to the front; data that is not a
        /// List&lt;string&gt; is ignored.
        /// </summary>
        private void Host_MessageFilesDroppedEventHandler(object sender, DataEventArgs e)
        {
            List<string> messageFile = e.Data as List<string>;
            if (messageFile != null)
            {
                this.OpenMessageFiles(messageFile);
                this.Activate();
            }
        }

        /// <summary>
        /// The logout button is visible only in security mode. Its text names the logged-in user's
        /// id, or shows the login prompt when no user is set. It reads no arguments, so other code
        /// calls it directly.
        /// </summary>
        private void UserManagerInstance_SecurityModeChangedEventHandler(object sender, DataEventArgs e)
        {
            logoutRibbonButton.Visible = UserManager.SecurityModeEnabled;
            if (Host.User != null)
                logoutRibbonButton.Text = ThisUtils.GetResourceString("RIBBON_STATUS_LOGOUT_USER", Host.User.LoginId);
            else
                logoutRibbonButton.Text = ThisUtils.GetResourceString("RIBBON_STATUS_LOGIN");
        }

        private void Host_LoginUserChangedEventHander(object sender, DataEventArgs e)
        {
            UserManagerInstance_SecurityModeChangedEventHandler(sender, e);
        }

        /// <summary>
        /// Undoes the form's subscriptions to the update checker, current printer, document
        /// container, license helper, print-node panel, managers, host and clipboard monitor.
        /// Removal uses new delegate instances, which match because delegate equality compares the
        /// target and the method.
        /// </summary>
        private void DetachAllEventHandlers()
        {
            _appUpdateChecker.CheckUpdateStartedEventHandler -= new EventHandler(_appUpdateChecker_CheckUpdateStartedEventHandler);
            _appUpdateChecker.CheckUpdateCompletedEventHandler -= new EventHandler(_appUpdateChecker_CheckUpdateCompletedEventHandler);

            // Printer connection handlers are removed only when a printer configuration was
            // recorded for the ribbon.
            if (_ribbonUsedLastPrinterConfigurationDocument != null)
            {
                _ribbonUsedLastPrinterConfigurationDocument.PrinterConnection.PrinterConnectedHandler -= new EventHandler(PrinterConnnection_StatusChangedHandler);
                _ribbonUsedLastPrinterConfigurationDocument.PrinterConnection.PrinterDisconnectedHandler -= new EventHandler(PrinterConnnection_StatusChangedHandler);
                _ribbonUsedLastPrinterConfigurationDocument.PrinterConnection.PrinterStatusDataUpdatedHandler -= new EventHandler(PrinterConnnection_StatusChangedHandler);
            }

            _mdiContainer.DocumentInternalSelectionChanged -= new EventHandler(_DocumentInternalSelectionChanged);
            _mdiContainer.SelectedDocumentChanged -= new EventHandler(_SelectedDocumentChanged);
            _mdiContainer.DocumentItemBeginEdit -= new EventHandler(_messageDoc_DocumentItemBeginEdit);
            _mdiContainer.DocumentModifiedFlagChangedEventHandler -= new EventHandler(_DocumentModifiedFlagChangedEventHandler);
            _mdiContainer.DocumentClosedEventHandler -= new EventHandler(_mdiContainer_DocumentClosedEventHandler);
            _mdiContainer.DocumentSavedEventHandler -= new EventHandler(_mdiContainer_DocumentSavedEventHandler);
            _mdiContainer.UndoBufferChanged -= new EventHandler(_messageDoc_UndoBufferChanged);
            _mdiContainer.ZoomFactorChanged -= new EventHandler(_messageDoc_ZoomFactorChanged);
            _mdiContainer.SelectionMovingByMouse -= new SelectionMovingByMouseDelegate(_messageDoc_SelectionMovingByMouse);

            _mdiContainer.DocumentTabAdded -= new EventHandler(_mdiContainer_DocumentTabAdded);
            _mdiContainer.DocumentTabRemoved -= new EventHandler(_mdiContainer_DocumentTabRemoved);

            NLSV10LicenseHelper.LicenseStatusChanged -= new EventHandler<NLSLicenseStatusChangeArgs>(NLSLicenseHelper_LicenseStatusChanged);

            // The print-node panel's selection event is removed only when that panel implements
            // IDocumentView.
            if (_printNodePanel is IDocumentView)
                (_printNodePanel as IDocumentView).DocumentInternalSelectionChanged -= new EventHandler(_DocumentInternalSelectionChanged);

            Host.PrintNodeManagerInstance.DataChangeEventHandler -= new EventHandler<DataChangeEventArgs<PrintNodeModel>>(PrintNodeManagerInstance_DataChangeEventHandler);
            Host.PrinterManagerInstance.DataChangeEventHandler -= new EventHandler<DataChangeEventArgs<PrinterModel>>(PrinterManagerInstance_DataChangeEventHandler);

            Host.UserManagerInstance.SecurityModeChangedEventHandler -= new EventHandler<DataEventArgs>(UserManagerInstance_SecurityModeChangedEventHandler);
            Host.LoginUserChangedEventHander -= new EventHandler<DataEventArgs>(Host_LoginUserChangedEventHander);

            // Panels are unplugged only after the events above have been removed.
            if (_printNodePanel != null)
            {
                (_printNodePanel as IPluginPanelChild).UnPlugIn();
            }

            if (_printerConnectionPanel != null)
            {
                (_printerConnectionPanel as IPluginPanelChild).UnPlugIn();
            }

            if (_messageExporerPanel != null)
            {
                _messageExporerPanel.UnPlugIn();
            }

            Host.LanguageChangedEventHandler -= new EventHandler(_LanguageChangedEventHandler);
            Host.MessageFilesDroppedEventHandler -= new EventHandler<DataEventArgs>(Host_MessageFilesDroppedEventHandler);
            Host.Settings.SettingChangedEventHandler -= new PropertiesChangedHandler(HostSettings_SettingChangedEventHandler);
            Host.PaintTheme.PaintThemeChanged -= new EventHandler(Host_PaintThemeChanged);

            // The clipboard monitor is disposed and set to null, so a second call skips this
            // block.
            if (_clipboardMonitor != null)
            {
                _clipboardMonitor.ClipboardChanged -= new EventHandler<ClipboardChangedEventArgs>(_clipboardMonitor_ClipboardChanged);
                _clipboardMonitor.Dispose();
                _clipboardMonitor = null;
            }

            DetachSystemTimeChangedHandler();
        }

        /// <summary>
        /// Detaches first, so repeated calls never leave two subscriptions on the static
        /// SystemEvents.TimeChanged. It subscribes again only when automatic printer-time sync is
        /// enabled.
        /// </summary>
        private void AttachSystemTimeChangedHandler()
        {
            DetachSystemTimeChangedHandler();

            if (Host.Settings.AutoSyncPrinterTime)
            {
                SystemEvents.TimeChanged += new EventHandler(SystemEvents_TimeChanged);
            }
        }
        /// <summary>
        /// Removing a handler that is not attached has no effect, so this can be called whether or
        /// not a subscription exists.
        /// </summary>
        private void DetachSystemTimeChangedHandler()
        {
            SystemEvents.TimeChanged -= new EventHandler(SystemEvents_TimeChanged);
        }

        #endregion
        #endregion

        #region Status items
        private void AddIPCFileToQueue(string file)
        {
            lock (_ipcFileToOpen)
            {
                _ipcFileToOpen.Add(file);
            }
        }
        /// <summary>
        /// Takes every queued file in one step under the lock: it copies them to a new list and
        /// clears the queue. A file added during processing is picked up by the next call. Returns
        /// an empty list, not null, when nothing is queued.
        /// </summary>
        private List<string> GetQueuedIPCFiles()
        {
            lock (_ipcFileToOpen)
            {
                if (_ipcFileToOpen.Count > 0)
                {
                    List<string> output = new List<string>();
                    output.AddRange(_ipcFileToOpen);
                    _ipcFileToOpen.Clear();
                    return output;
                }
                else
                {
                    return new List<string>();
                }
            }
        }
        /// <summary>
        /// Stops itself before draining so it does not fire again while files open. The loop
        /// repeats until a call returns an empty list, catching files queued in the meantime.
        /// WndProc re-enables the timer for each new file.
        /// </summary>
        private void ipcFileTimer_Tick(object sender, EventArgs e)
        {
            if (_uiReady)
            {
                ipcFileTimer.Enabled = false;

                for (List<string> files = GetQueuedIPCFiles(); files != null && files.Count > 0; files = GetQueuedIPCFiles())
                {
                    OpenMessageFiles(files);
                }
            }
        }
        #endregion

        #region Override methods
        /// <summary>
        /// Handles WM_COPYDATA sent by another process. When dwData is 1, lpData is read as a
        /// null-terminated string in the platform's default character set and treated as a file
        /// path. An existing file is queued and the IPC timer started, while a missing one is only
        /// logged. Other dwData values are logged and dropped, and WM_COPYDATA never reaches
        /// base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == User32Api.WM_COPYDATA)
            {
                User32Api.COPYDATASTRUCT copyDataStruct = (User32Api.COPYDATASTRUCT)m.GetLParam(typeof(User32Api.COPYDATASTRUCT));

                Host.LogRunningStatus(string.Format("COPYDATA dwData={0}, cbData={1}, lpData={2}",
                    copyDataStruct.dwData, copyDataStruct.cbData, copyDataStruct.lpData), true);

                if (copyDataStruct.dwData == (IntPtr)1)
                {
                    string file = Marshal.PtrToStringAuto(copyDataStruct.lpData);
                    if (File.Exists(file))
                    {
                        AddIPCFileToQueue(file);
                        Host.LogRunningStatus("IPC Message File put to open queue - " + file, true);
                        ipcFileTimer.Enabled = true;
                    }
                    else
                    {
                        Host.LogRunningStatus("IPC Message File not found - " + file, true);
                    }
                }
            }
            else
            {
                base.WndProc(ref m);
            }
        }
        #endregion

        #region Editor
        /// <summary>
        /// Handles a saved document by its type. A printer configuration that is neither virtual
        /// nor temporary is applied through the printer connection panel. A saved message is added
        /// to the recent-documents list.
        /// </summary>
        private void _mdiContainer_DocumentSavedEventHandler(object sender, EventArgs e)
        {
            if (sender != null)
            {
                if (sender is PrinterModel)
                {
                    PrinterModel printerConfigDocItem = sender as PrinterModel;
                    if (printerConfigDocItem != null && !printerConfigDocItem.IsVirtual && !printerConfigDocItem.IsTemporary)
                    {
                        _printerConnectionPanel.ApplyConfig(printerConfigDocItem);
                    }
                    // This comparison runs for virtual and temporary printers too, so the ribbon
                    // status refreshes whenever the saved printer is the current one.
                    if (printerConfigDocItem == GetCurrentPrinterConfiguration())
                    {
                        UpdateRibbonStatusForPrinter(printerConfigDocItem);
                    }
                }
                else if (sender is MessageModel)
                {
                    Host.Settings.AddToRecentDocumentList(sender as MessageModel);
                }
            }
        }

        #endregion
    }
}

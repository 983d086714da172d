/*
 * Starts the desktop application and provides a dialog for choosing which downloaded update
 * packages to export. Main first waits for any earlier running instance to exit, with a longer,
 * user-confirmed wait when started with /force_restart. It then turns command-line switches into
 * Host startup flags and runs MainForm. The export dialog builds its candidate list in the static
 * GetAvailableUpdates, receives it through SetData, shows every entry checked on Load, and
 * validates the checked rows into a result read back with GetData. Validation errors keep the
 * dialog open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using System.IO;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // Add the event handler for handling unhandled exceptions to the event
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            // Returning null from this handler leaves the runtime's normal assembly-load failure
            // in place.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

            // Each poll sleeps 250 ms, so this counter measures elapsed waiting time in quarter
            // seconds.
            int iRetryCount = 0;
            if (args.Length > 0 && args[0] == "/force_restart")
            {
                while (SingleApplicationInstance.ExistAnyRunningAppInstance())
                {
                    Thread.Sleep(250);

                    iRetryCount++;
                    // 40 polls equal about 10 seconds. If the user agrees to keep waiting, the
                    // counter drops back to 20, so the next prompt comes after 20 more polls
                    // (about 5 seconds). Declining exits with -1 before any UI is built.
                    if (iRetryCount >= 40)
                    {
                        string sPromptInfo = ThisUtils.GetResourceString("ORION_WARNING_RESTART");
                        if (GeneralUtility.YesToPrompt(null, sPromptInfo))
                        {
                            iRetryCount -= 20;
                            continue;
                        }
                        else
                        {
                            return -1;
                        }
                    }
                }
            }

            // A normal start waits briefly as well. The counter is reset so the forced-restart
            // count does not carry over, and after 9 polls (about 2.25 seconds) the loop gives up
            // and continues.
            iRetryCount = 0;
            while (SingleApplicationInstance.ExistAnyRunningAppInstance())
            {
                Thread.Sleep(250);

                iRetryCount++;
                if (iRetryCount > 8)
                    break;
            }

            // Startup stops with -1 whenever this instance check returns false, even after the
            // waits above.
            if (!SingleApplicationInstance.CheckAppRunningInstance())
            {
                return -1;
            }
            

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The cast -1 is the operator mode left in place when no /OpMode argument names a
            // known mode. The three server flags likewise stay false unless a /Server argument
            // sets them.
            Host.CommandLineStartOperatorMode = (OperatorModeEnum)(-1);
            Host.CommandLineStartDBMessageServer = false;
            Host.CommandLineStartAutoDataServer = false;
            Host.CommandLineStartAPIServer = false;          

            if (args.Length > 0)
            {
                string sValue = String.Empty;
                foreach (string sArg in args)
                {
                    // /log is matched case-insensitively anywhere in the argument list. Only its
                    // presence matters.
                    if (sArg.Equals("/log", StringComparison.OrdinalIgnoreCase))
                    {
                        Host.RunningStatusLogEnabled = true;
                        break;
                    }
                }

                foreach (string sArg in args)
                {
                    if (sArg.StartsWith("/OpMode:", StringComparison.OrdinalIgnoreCase))
                    {
                        // 8 is the length of "/OpMode:", so the substring is the mode name. For
                        // example, "/OpMode:Scan&Print" yields "Scan&Print", which selects
                        // ScanAndPrintMode. If several /OpMode arguments match, the last one wins,
                        // and unknown names leave the earlier value unchanged.
                        sValue = sArg.Substring(8);
                        if (sValue.Equals("Tablet", StringComparison.OrdinalIgnoreCase))
                        {
                            Host.CommandLineStartOperatorMode = OperatorModeEnum.TabletOperatorMode;
                        }
                        else if (sValue.Equals("Scan&Print", StringComparison.OrdinalIgnoreCase))
                        {
                            Host.CommandLineStartOperatorMode = OperatorModeEnum.ScanAndPrintMode;
                        }
                        else if (sValue.Equals("Printers", StringComparison.OrdinalIgnoreCase))
                        {
                            Host.CommandLineStartOperatorMode = OperatorModeEnum.PrintersMonitorMode;
                        }
                        else if (sValue.Equals("PrintStations", StringComparison.OrdinalIgnoreCase))
                        {
                            Host.CommandLineStartOperatorMode = OperatorModeEnum.PrintNodesMonitorMode;
                        }                        
                    }
                }

                foreach (string sArg in args)
                {
                    if (sArg.StartsWith("/Server:", StringComparison.OrdinalIgnoreCase))
                    {
                        // 8 is also the length of "/Server:". Unlike the operator mode, these
                        // flags only ever turn on, so "/Server:DBServer /Server:APIServer" starts
                        // both servers.
                        sValue = sArg.Substring(8);
                        if (sValue.Equals("DBServer", StringComparison.OrdinalIgnoreCase))
                        {
                            Host.CommandLineStartDBMessageServer = true;
                        }
                        else if (sValue.Equals("ADServer", StringComparison.OrdinalIgnoreCase))
                        {
                            Host.CommandLineStartAutoDataServer = true;
                        }
                        else if (sValue.Equals("APIServer", StringComparison.OrdinalIgnoreCase))
                        {
                            Host.CommandLineStartAPIServer = true;
                        }
                    }
                }
            }
           

            Application.Run(new MainForm());

            return 0;
        }


        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // The error dialog is shown before the log is written, so the log entry is made only
            // after the user dismisses the message.
            string msg = string.Format("Program encountered an unhandled Exception: {0}", e.ExceptionObject);
            GeneralUtility.ShowError(null, msg);

            // The log goes into a Log folder beside the startup folder's parent. The trailing
            // backslash is added only when missing, so the relative "..\" segment joins correctly.
            string logFilename = Application.StartupPath;
            if (!logFilename.EndsWith("\\")) logFilename += "\\";
            logFilename += @"..\Log\Orion_Exception_{0}.log";
            // 1048576 bytes is 1 MiB, the size limit passed to FileLog.
            FileLog mylog = new FileLog(logFilename, 1048576);  //Size limit 1M Bytes

            Exception exc = e.ExceptionObject as Exception;
            mylog.LogData(string.Format("Unhandled Exception Caught !\r\n {0}\r\n\r\n", exc.ToString()));
            mylog.Close();
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            return null;
        }
    }

    /// <summary>
    /// Dialog that lists verified update packages with check boxes and returns the checked ones
    /// after validating token and export-file-name clashes.
    /// </summary>
    public class ExportUpdatesToUSBForm : OrionFormBase
    {
        #region Private Member Variables

        /// <summary>
        /// Rows in the list view are created in this list's order, so a list view index maps
        /// straight back to an element here.
        /// </summary>
        List<ProductItemUpdateDataModel> _availableUpdates = new List<ProductItemUpdateDataModel>();
        /// <summary>
        /// Rebuilt on each OK attempt from the checked rows. GetData returns this same list
        /// instance.
        /// </summary>
        List<ProductItemUpdateDataModel> _selectedUpdates = new List<ProductItemUpdateDataModel>();

        #endregion

        #region Private Controls member
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.ListView productItemsListView;
        private System.Windows.Forms.Label selectUpdatesLabel;
        private System.Windows.Forms.ColumnHeader itemColumnHeader;
        private System.Windows.Forms.ColumnHeader currentVersionColumnHeader;
        private System.Windows.Forms.ColumnHeader releaseDateColumnHeader;
        private System.Windows.Forms.ColumnHeader fileNameColumnHeader;
        private System.Windows.Forms.Button clearAllButton;
        private System.Windows.Forms.Button selectAllButton;

        #endregion

        #region Public Methods

        public ExportUpdatesToUSBForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The items are copied into the form's own list, which the Load handler reads. Calling
        /// this after the dialog has loaded does not refresh the rows.
        /// </summary>
        public void SetData(List<ProductItemUpdateDataModel> updates)
        {
            _availableUpdates.Clear();
            _availableUpdates.AddRange(updates);
        }

        public List<ProductItemUpdateDataModel> GetData()
        {
            return _selectedUpdates;
        }

        /// <summary>
        /// Builds one entry for each printer software id, plus entries for its ink system, its
        /// dependencies and its utilities. It then keeps only the entries whose package file is
        /// present locally with a matching MD5, and sorts them by description.
        /// </summary>
        public static List<ProductItemUpdateDataModel> GetAvailableUpdates()
        {
            List<ProductItemUpdateDataModel> updates = new List<ProductItemUpdateDataModel>();

            ProductVersionDataModel productVersionData = new ProductVersionDataModel();
            string sVersionXMLFile = Host.UpdatesFolder + VERSION_XML;
            // Without Version.xml, productVersionData stays unloaded. The version lookups below
            // then supply whatever detail an empty model gives, and the file check later decides
            // which entries survive.
            if (File.Exists(sVersionXMLFile))
            {
                productVersionData.LoadData(sVersionXMLFile, null, false);
            }

            IList<bool> hasInkSystem = new List<bool>();
            IList<string> utilityList = new List<string>();
            // The two lists passed in are filled in parallel with the returned ids, so
            // hasInkSystem[i] and utilityList[i] describe printerProductList[i].
            IList<string> printerProductList = Host.PrinterManagerInstance.GetPrintSoftwareIdList(hasInkSystem, utilityList);
            _printerProductList = printerProductList;

            ProductItemUpdateDataModel update;
            Dictionary<string, ProductItemUpdateDataModel> inkSystemUpdates = new Dictionary<string, ProductItemUpdateDataModel>();
            for (int i = 0; i < printerProductList.Count; i++) 
            {
                string productItemId = printerProductList[i];
                string productItemTokenId = productItemId;

                updates.Add(new ProductItemUpdateDataModel(productItemId, productItemId) 
                    {
                        Description = ThisUtils.GetResourceString("CHECKUPDATE_ITEMDESC_UPDATE", productItemId), 
                        DetailedVersionData = productVersionData.GetProductItemVersionData(productItemId) 
                    });

                if (hasInkSystem[i])
                {
                    // The ink system token is the product id with "InkSystem" appended. Entries
                    // are deduplicated by export file name, so two products that map to the same
                    // ink system file contribute only one entry.
                    productItemTokenId = productItemId + "InkSystem";
                    update = new ProductItemUpdateDataModel(productItemId, productItemTokenId) {
                        Description = ThisUtils.GetResourceString("CHECKUPDATE_ITEMDESC_INKSYSTEMCONFIG", productItemId), 
                        DetailedVersionData = productVersionData.GetProductItemVersionData(productItemTokenId)
                    };
                    if (!inkSystemUpdates.ContainsKey(update.ExportFilename))
                    {
                        inkSystemUpdates.Add(update.ExportFilename, update);
                        updates.Add(update);
                    }
                }

                List<ProductItemVersionDataModel> dependencies = new List<ProductItemVersionDataModel>();
                productVersionData.GetDependentProductItem(productItemId, dependencies);
                foreach (ProductItemVersionDataModel dependency in dependencies)
                {
                    // A dependency with the product's own id (compared case-insensitively) is
                    // skipped, because the main entry above already covers it.
                    if (productItemId.Equals(dependency.Id, StringComparison.OrdinalIgnoreCase))
                        continue;

                    ProductItemUpdateDataModel newUpdate = new ProductItemUpdateDataModel(productItemId, dependency.Id) 
                    {
                        Description = ThisUtils.GetResourceString("CHECKUPDATE_ITEMDESC_UPDATE_DEPVERSION", productItemId, dependency.SoftwareVersion), 
                        DetailedVersionData = productVersionData.GetProductItemVersionData(dependency.Id)                        
                    };
                    updates.Add(newUpdate);
                }
                               

                // Empty segments are dropped. For example, product "X" with "A;;B" produces tokens
                // "XUtility-A" and "XUtility-B".
                string[] utilties = utilityList[i].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                for (int j = 0; j < utilties.Length; j++) 
                {
                    productItemTokenId = productItemId + "Utility-" + utilties[j];
                    ProductItemUpdateDataModel utility = new ProductItemUpdateDataModel(productItemId, productItemTokenId);
                    // The same calibration resource text describes every utility. The utility's
                    // own name is used only when that resource is empty.
                    string sUtilityDesc = ThisUtils.GetResourceString("CHECKUPDATE_ITEMDESC_UTILITY_CALIBRATION");
                    if (String.IsNullOrEmpty(sUtilityDesc))
                        sUtilityDesc = utilties[j];
                    utility.Description = ThisUtils.GetResourceString("CHECKUPDATE_ITEMDESC_UTILITY", productItemId, sUtilityDesc);
                    utility.DetailedVersionData = productVersionData.GetProductItemVersionData(productItemTokenId);
                    updates.Add(utility);
                }
            }

            bool bTestFile = false;
            // The loop runs backwards so that RemoveAt does not shift entries that have not been
            // visited yet.
            for (int i = updates.Count - 1; i >= 0; i--) 
            {
                bTestFile = false;
                // An entry survives only if it has a version and a file name, its local file
                // exists, and the file's MD5 matches the expected value ignoring case. Anything
                // else is removed.
                if (!String.IsNullOrEmpty(updates[i].Version) && !String.IsNullOrEmpty(updates[i].Filename))
                {
                    bTestFile = File.Exists(updates[i].LocalFilename);
                    if (bTestFile)
                    {
                        string md5 = GeneralUtility.CreateMD5ForFile(updates[i].LocalFilename);
                        bTestFile = md5.Equals(updates[i].MD5, StringComparison.OrdinalIgnoreCase);
                    }
                }

                if (!bTestFile)
                {
                    updates.RemoveAt(i);
                }
            }
            
            updates.Sort((x, y) =>
            {
                // String.Compare uses culture-sensitive ordering, so entries are listed
                // alphabetically by the displayed description.
                return String.Compare(x.Description, y.Description);
            });

            return updates;
        }

        #endregion

        #region Private Methods

        void UpdateUIData()
        {
            productItemsListView.Items.Clear();

            foreach (ProductItemUpdateDataModel update in _availableUpdates)
            {
                // The release date is shown to the minute in a fixed year-first format.
                string releaseDate = update.ReleaseDateTime.ToString("yyyy/MM/dd HH:mm");
                string[] itemText = new string[] { update.Description, update.Version, releaseDate, update.ExportFilename };

                ListViewItem item = new ListViewItem(itemText);
                // Every update starts checked, so the dialog's default is to export everything
                // offered.
                item.Checked = true;

                productItemsListView.Items.Add(item);
            }
        }

        /// <summary>
        /// Grows the window so all rows fit. BeginUpdate and EndUpdate bracket the work to avoid
        /// repainting while the size and columns change.
        /// </summary>
        void ResizeWindowToShowAllItems()
        {
            productItemsListView.BeginUpdate();

            if (productItemsListView.Items.Count > 0)
            {
                Rectangle allItemRect = productItemsListView.GetItemRect(productItemsListView.Items.Count - 1);
                // The last row's bottom plus a 6-pixel margin is compared with the list height.
                // For example, a bottom of 500 in a 300-pixel list asks for 206 more pixels. If
                // the window is 700 high and the cap is 800, the growth is limited to 100.
                if (allItemRect.Bottom + 6 > productItemsListView.Height)
                {
                    int iIncreaseHeight = allItemRect.Bottom + 6 - productItemsListView.Height;
                    int iMaxHeight = Screen.GetBounds(this).Height;
                    // Total window height is capped at 800 pixels, or at the screen height when
                    // that is smaller.
                    if (iMaxHeight > 800)
                        iMaxHeight = 800;

                    if (this.Height + iIncreaseHeight > iMaxHeight )
                        iIncreaseHeight = iMaxHeight - this.Height;
                        
                    // Moving Top up by half the growth keeps the window's vertical centre in
                    // place.
                    this.Top -= iIncreaseHeight / 2;
                    this.Height += iIncreaseHeight;
                }
            }

            GeneralUtility.AutoResizeListViewColumns(productItemsListView, 0);
            productItemsListView.EndUpdate();
        }

        /// <summary>
        /// Returns true only when the checked selection passes every check. Failures throw, so that
        /// one catch block can report them and return false.
        /// </summary>
        bool GetUIData()
        {
            Control targetFocusControl = null;
            try
            {
                _selectedUpdates.Clear();
                foreach (int selectedIdx in productItemsListView.CheckedIndices)
                {
                    _selectedUpdates.Add(_availableUpdates[selectedIdx]);
                }

                if (_selectedUpdates.Count == 0)
                {
                    targetFocusControl = productItemsListView;
                    // Focus returns to the list only for this empty-selection case.
                    // targetFocusControl stays null for the other failures.
                    throw new Exception(ThisUtils.GetResourceString("EXPORTUPDATES_ERROR_NOUPDATESELECTED"));
                }

                // Check for invalid/duplicated process data
                List<string> processedIds = new List<string>();
                for (int i = 0; i < _selectedUpdates.Count; i++)
                {
                    // Token ids are upper-cased, so duplicates are found ignoring case.
                    string currentId = _selectedUpdates[i].TokenId.ToUpperInvariant();

                    if (processedIds.IndexOf(currentId) < 0)
                    {
                        processedIds.Add(currentId);
                        continue;
                    }

                    // Prompt warning while the update package include multi-printer software update and not only involving InkSystemConfig. 
					if (_selectedUpdates[i].DetailedVersionData.InstallMethod == ProductItemVersionDataModel.ProductInstallMethodEnum.Orion
                        && !_selectedUpdates[i].Id.Equals(currentId + "InkSystem", StringComparison.OrdinalIgnoreCase))
                    {
                        // The user is asked at most once. Accepting breaks out of the scan, and
                        // declining throws with an empty message.
                        if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("EXPORTUPDATES_WARNING_MULTIUPDATES")))
                        {
                            // An empty message tells the catch block not to show a second dialog,
                            // because the user has just answered the prompt.
                            throw new Exception(String.Empty);
                        }
                        break;
                    }
                }

                // Check for duplicated export filename
                List<string> conflictFilenames = new List<string>();
                // Each selected entry is compared with every other one. Each clashing export file
                // name is recorded once, whichever pair found it first.
                for (int i = 0; i < _selectedUpdates.Count; i++)
                {
                    for (int j = 0; j < _selectedUpdates.Count; j++)
                    {
                        if (j == i)
                            continue;
                        if (_selectedUpdates[i].ExportFilename.Equals(_selectedUpdates[j].ExportFilename, StringComparison.OrdinalIgnoreCase))
                        {
                            bool existedInList = false;
                            foreach (string conflictFile in conflictFilenames)
                            {
                                if (conflictFile.Equals(_selectedUpdates[i].ExportFilename, StringComparison.OrdinalIgnoreCase))
                                {
                                    existedInList = true;
                                    break;
                                }
                            }
                            if (!existedInList)
                            {
                                conflictFilenames.Add(_selectedUpdates[i].ExportFilename);
                            }
                            break;
                        }
                    }
                }

                if (conflictFilenames.Count > 0)
                {
                    // The clashing names are passed to ConcatMultiItems with a "* " prefix and
                    // newline separator, and the result goes into the resource text.
                    string strError = ThisUtils.GetResourceString("EXPORTUPDATES_WARNING_SAMEEXPORTFILENAME", GeneralUtility.ConcatMultiItems(conflictFilenames.ToArray(), "* ", "\n", true));
                    GeneralUtility.ShowError(this, strError);
                    // The error has already been shown, so the message is left empty to prevent a
                    // duplicate dialog.
                    throw new Exception(String.Empty);
                }

                return true;
            }
            catch (Exception exc)
            {
                // Only messages from real failures are shown. An empty message means the user has
                // already been informed.
                if (exc.Message != String.Empty)
                {
                    GeneralUtility.ShowError(this, exc.Message);
                }
                if (targetFocusControl != null && targetFocusControl.CanFocus)
                {
                    targetFocusControl.Focus();
                }
            }

            return false;
        }

        #endregion

        #region UI Handler Methods

        /// <summary>
        /// The rows are filled before resizing because the resize measures the last row's
        /// rectangle.
        /// </summary>
        void ExportUpdatesToUSBForm_Load(object sender, EventArgs e)
        {
            UpdateUIData();
            ResizeWindowToShowAllItems();
        }

        void tableLayoutPanel1_SizeChanged(object sender, EventArgs e)
        {
            // Columns are refitted only while the list is visible.
            if (productItemsListView.Visible)
            {
                GeneralUtility.AutoResizeListViewColumns(productItemsListView, 0);
            }
        }               

        #endregion

        #region Override Methods

        protected override void Dispose(bool disposing)
        {
            // Dispose releases the designer's components container when it is non-null, then
            // defers to the base form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportUpdatesToUSBForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.clearAllButton = new System.Windows.Forms.Button();
            this.selectAllButton = new System.Windows.Forms.Button();
            this.productItemsListView = new System.Windows.Forms.ListView();
            this.itemColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.currentVersionColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.releaseDateColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.fileNameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.selectUpdatesLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.productItemsListView, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.selectUpdatesLabel, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.SizeChanged += new System.EventHandler(this.tableLayoutPanel1_SizeChanged);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.cancelButton);
            this.flowLayoutPanel1.Controls.Add(this.okButton);
            this.flowLayoutPanel1.Controls.Add(this.clearAllButton);
            this.flowLayoutPanel1.Controls.Add(this.selectAllButton);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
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
            // clearAllButton
            // 
            resources.ApplyResources(this.clearAllButton, "clearAllButton");
            this.clearAllButton.Name = "clearAllButton";
            this.clearAllButton.UseVisualStyleBackColor = true;
            this.clearAllButton.Click += new System.EventHandler(this.clearAllButton_Click);
            // 
            // selectAllButton
            // 
            resources.ApplyResources(this.selectAllButton, "selectAllButton");
            this.selectAllButton.Name = "selectAllButton";
            this.selectAllButton.UseVisualStyleBackColor = true;
            this.selectAllButton.Click += new System.EventHandler(this.selectAllButton_Click);
            // 
            // productItemsListView
            // 
            this.productItemsListView.CheckBoxes = true;
            this.productItemsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.itemColumnHeader,
            this.currentVersionColumnHeader,
            this.releaseDateColumnHeader,
            this.fileNameColumnHeader});
            resources.ApplyResources(this.productItemsListView, "productItemsListView");
            this.productItemsListView.FullRowSelect = true;
            this.productItemsListView.Name = "productItemsListView";
            this.productItemsListView.UseCompatibleStateImageBehavior = false;
            this.productItemsListView.View = System.Windows.Forms.View.Details;
            this.productItemsListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.productItemsListView_ItemChecked);
            // 
            // itemColumnHeader
            // 
            resources.ApplyResources(this.itemColumnHeader, "itemColumnHeader");
            // 
            // currentVersionColumnHeader
            // 
            resources.ApplyResources(this.currentVersionColumnHeader, "currentVersionColumnHeader");
            // 
            // releaseDateColumnHeader
            // 
            resources.ApplyResources(this.releaseDateColumnHeader, "releaseDateColumnHeader");
            // 
            // fileNameColumnHeader
            // 
            resources.ApplyResources(this.fileNameColumnHeader, "fileNameColumnHeader");
            // 
            // selectUpdatesLabel
            // 
            resources.ApplyResources(this.selectUpdatesLabel, "selectUpdatesLabel");
            this.selectUpdatesLabel.Name = "selectUpdatesLabel";
            // 
            // ExportUpdatesToUSBForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportUpdatesToUSBForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ExportUpdatesToUSBForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Hold the supported printer software list temporary.
        /// </summary>
        private static IList<string> _printerProductList = null;
        #endregion

        #region    OrionCheckForUpdates

        /// <summary>
        /// The path is built by plain concatenation with Host.UpdatesFolder, so that folder value
        /// has to end with its own separator.
        /// </summary>
        const string VERSION_XML = "Version.xml";
        #endregion

        private void selectAllButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in productItemsListView.Items)
            {
                // Each programmatic change of Checked raises ItemChecked, which keeps the OK
                // button state in step.
                item.Checked = true;
            }
        }

        private void clearAllButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in productItemsListView.Items)
            {
                item.Checked = false;
            }
        }

        /// <summary>
        /// OK stays usable only while at least one row is checked. GetUIData still rejects an empty
        /// selection on its own.
        /// </summary>
        private void productItemsListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            okButton.Enabled = (productItemsListView.CheckedIndices.Count > 0);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The dialog closes with OK only after validation succeeds. Otherwise it stays open so
            // the user can change the selection.
            if (GetUIData())
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }
    }
}

/*
 * Edits a message's database data sources and external verification, and builds and tears down the
 * child views that show each substrate. Choosing or dropping a printer data source rebinds element
 * database fields across every printer that shared the old source. Per-data-source preview forms
 * are cached in _dbPreviewFormList under a key taken from the source's text. CreateMessageViews
 * lays out one view per substrate, either in nested split panels or in docking tabs, and then
 * wires events through AttachEventHandlers. RemoveMessageViews undoes that wiring before it drops
 * the views, so the two must stay paired.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using C1.Win.C1Document;
using C1.Win.C1Command;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.UI
{
	public partial class MessageEditorForm : Form, IPluginPanelChild, IDocumentView,
                                             IZoomView
	{
		#region Method
		#region public methods
        /// <summary>
        /// Lets the single selected barcode element take an external verification mode. Giving it a
        /// mode other than None first clears external verification and squid check on the other
        /// elements of the same printer, so one element per printer holds the role.
        /// </summary>
        public void SetExternalVerification(ElementModel.ExternalVerificationEnum selection)
        {
            //Have to check this again because it is possible that the file
            //is asynchronously modified by muliple printers.
            ElementModel element = GetActiveElement();
            List<ElementModel> eleList = SelectedView.GetSelectedElements(true);

            // Works only when exactly one element is selected and the active element is a barcode.
            // Otherwise the call does nothing.
            if (eleList.Count != 1 || !(element is BarcodeElementModel))
                return;

            // Setting the mode the element already has is a no-op, so no undo record is made.
            if (element.ExternalVerification != selection)
            {
                if (selection != ElementModel.ExternalVerificationEnum.None)
                {
                    PrinterModel printer = element.PrintheadData.PrinterData.Printer;
                    MessageModel.PrintheadData printheadData = element.PrintheadData;
                    // Both lists are limited to elements on the same printer as the target
                    // element.
                    IList<ElementModel> squidCheckEleList = _message.GetSquidCheckElementList(printer);
                    IList<ElementModel> externVerifyEleList = _message.GetExternalVerificationElementList(printer);

                    ActionItem printheadDataProps = null;

                    // A batch undo record is opened only when something must be cleared, so that
                    // the clearing and the new setting undo as one step.
                    if (squidCheckEleList.Count > 0 || externVerifyEleList.Count > 0)
                    {
                        printheadDataProps = UndoManager.BeginBatchRecord(ActionTypeEnum.ACTION_CHANGEPROPERTIES);

                        //The element type will be changed from SM to EV
                        foreach (ElementModel verificationElement in externVerifyEleList)
                            verificationElement.ExternalVerification = ElementModel.ExternalVerificationEnum.None;

                        //This is just used for log, but actual property will not changed
                        foreach (ElementModel squidCheckElement in squidCheckEleList)
                            squidCheckElement.SquidCheck = false;
                    }

                    // Set after the clearing loops, because the target may be in
                    // externVerifyEleList and would otherwise be reset to None.
                    element.ExternalVerification = selection;

                    // Closes the batch only if one was opened above, which keeps BeginBatchRecord
                    // and EndBatchRecord paired.
                    if (printheadDataProps != null)
                    {
                        UndoManager.EndBatchRecord();
                    }
                }
                else
                {
                    // Turning verification off touches only this element and opens no batch.
                    element.ExternalVerification = ElementModel.ExternalVerificationEnum.None;
                }
            }
        }

        /// <summary>
        /// Shows the data source selector for the current printer and applies the choice. Returns
        /// true once a choice is applied. Returns false when there is no current printhead, when
        /// the dialog is dismissed, or when the user declines to remove database fields.
        /// </summary>
        public bool ChangePrinterDataSource()
        {
            bool applied = false;
            MessageModel.PrintheadData printheadData = GetCurrentPrintheadData();

            if (printheadData == null)
                return applied;

            MessageModel.PrinterData printerData = printheadData.PrinterData;
            DataSourceModel ds = printerData.DataSource;
            // Keeps the previous source so that other printers still bound to it can be moved to
            // the new choice below.
            DataSourceModel oldDS = ds;

            using (DataSourceSelectorForm dlg = new DataSourceSelectorForm())
            {
                // Letting the user pick no source is how a printer's data source gets removed.
                dlg.CanSelectNone = true;
                dlg.SetData(new DataSourceModel[] { ds });
                if (dlg.SelectDataUI(this, Host.DatasourceManagerInstance) == true)
                {
                    // The dialog returns a two-item array: the chosen DataSourceModel at index 0
                    // and a flag at index 1 saying whether a DB connection string was used.
                    Object[] dlgResult = dlg.GetData() as Object[];
                    ds = dlgResult[0] as DataSourceModel;

                    bool isDBConnectionStringUsed = (bool)dlgResult[1];

                    IList<ElementModel> eleList;

                    // A source whose DBMS is None is handled like no source at all and goes to the
                    // removal branch.
                    if (ds != null && ds.DBMS != DBMSTypeEnum.None)
                    {
                        //Save the connection string to the DB manager
                        if (isDBConnectionStringUsed)
                        {
                            Host.DatasourceManagerInstance.AddItem(ds);
                        }
                    }
                    else
                    {
                        // Removing the source would orphan elements bound to database fields, so
                        // the user must confirm first. Declining returns false and leaves
                        // everything unchanged.
                        eleList = printerData.GetElementListWithDBField();
                        if (eleList.Count > 0)
                        {
                            if (!this.YesToPrompt(ThisUtils.GetResourceString("MESSAGEEDITOR_CONFIRM_ON_DELETE_DATASOURCE"), false))
                            {
                                return applied;
                            }
                        }

                        ds = null;
                    }

                    printerData.DataSource = ds;
                    // UpdateDBField returns a count of removed database fields, which is summed
                    // across all printers touched here.
                    int removedCount = printerData.UpdateDBField();

                    // Every other printer whose source equals the old one is switched as well, so
                    // printers sharing a source stay in step. For example, if printers A and B
                    // both used S and A switches to T, B switches to T too.
                    foreach (MessageModel.PrinterData otherPrinterData in _message.PrintersData)
                    {
                        //Reset the datasource if the printerdata uses the old DS
                        if (otherPrinterData != printerData &&
                            otherPrinterData.DataSource != null &&
                            otherPrinterData.DataSource.Equals(oldDS))
                        {
                            otherPrinterData.DataSource = ds;
                            removedCount += otherPrinterData.UpdateDBField();
                        }
                    }

                    //If the user didn't remove the DB field, them some db
                    //field info will be lost. Prompt the user of this situation
                    if (ds != null && removedCount > 0)
                    {
                        this.ShowWarning(ThisUtils.GetResourceString("MESSAGEEDITOR_INFO_SOMEDBFIELDNOTFOUND"));
                    }

                    applied = true;
                }
            }

            return applied;
        }

        /// <summary>
        /// Decides whether a data source column may be dropped onto an element. The feature must be
        /// on in settings and supported by the element's printer.
        /// </summary>
        public bool IsDataSourceColumnAllowedOnElement(DataSourceColumnInfo dsColumnInfo,
                                                       ElementModel element)
        {
            bool bRet = false;

            if (element != null && Host.Settings.DBFieldSupport)
            {
                MessageModel.PrintheadData printheadData = element.PrintheadData;

                if (printheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.DBFieldSupport))
                {
                    //For long barcode symbol, we will treat it as text with some pre-defined methtod
                    //But for UPC or EAN, it should be long enough. So no problem.
                    //Synced correctly with Embedded_grid_MU13.cs - 09/29/2011
                    //Change this state on 5/9/2014, since allowing the backend of the datamatrix have a DBF.
                    BarcodeElementModel barcode = element as BarcodeElementModel;
                    bool isBarcodeNotSupportedByPrinter = barcode != null && !barcode.IsBarcodeSupportedByPrinter(barcode.BarcodeSymbology);
                    bool isOrionGraphic = (element is GraphicElementModel && ((GraphicElementModel)element).IsOrionGraphic);

                    // Because && binds tighter than ||, this is true for a datetime element that
                    // is not time-only, or for any element that is neither a barcode nor an Orion
                    // graphic.
                    bRet = element is DatetimeElementModel && !((DatetimeElementModel)element).IsTimeOnly() ||
                           !(element is BarcodeElementModel) &&                      
                           !isBarcodeNotSupportedByPrinter && !isOrionGraphic;

                    PrinterModel printerOfElement = element.PrintheadData.Printhead.Printer;

                    // Two cases override the type check. An element on another printer that
                    // already has a data source is refused. An element on the column's own printer
                    // that is already bound to this column is refused too, so rebinding the same
                    // column is not offered.
                    if (printerOfElement != dsColumnInfo.Printer && element.PrintheadData.PrinterData.DataSource != null)
                    {
                        //Any printerDatasource used by more than one printer should not use check
                        //This is because of the cross copy issue
                        bRet = false;
                    }

                    else if (printerOfElement == dsColumnInfo.Printer && element.DatabaseField == dsColumnInfo.ColumnInfo.Id)
                    {
                        //The matched guy should not be checked. Otherwise it will be human mistake
                        bRet = false;
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// Binds an element to a data source column, after the same check as
        /// IsDataSourceColumnAllowedOnElement.
        /// </summary>
        public void SetElementDBField(DataSourceColumnInfo dsColumnInfo,
                                      ElementModel element)
        {
            if (IsDataSourceColumnAllowedOnElement(dsColumnInfo, element))
            {
                MessageModel.PrinterData printerData = element.PrintheadData.PrinterData;

                // A printer with no data source takes the column's source, but only if the user
                // agrees. Declining leaves the element untouched.
                if (printerData.DataSource == null)
                {
                    if (!this.YesToPrompt(ThisUtils.GetResourceString("MESSAGEEDITOR_PROMPT_CREATEDATASOURCE"), false))
                        return;

                    printerData.DataSource = dsColumnInfo.DataSource;
                }

                // The property changes are wrapped in BeginBatchSetProperties and
                // EndBatchSetProperties so they are recorded as one change.
                element.BeginBatchSetProperties();

                element.DataSource = (int)DataSourceEnum.DBDATA_DATASOURCE;

                // Data and DatabaseField are both set to the column id, and only when the binding
                // actually changes.
                if (element.DatabaseField != dsColumnInfo.ColumnInfo.Id)
                {
                    element.Data = dsColumnInfo.ColumnInfo.Id;
                    element.DatabaseField = dsColumnInfo.ColumnInfo.Id;
                }
   
                element.ElementType = ElementTypeEnum.DatabaseField;

                element.EndBatchSetProperties();
            }
        }

        /// <summary>
        /// True only when the selected view's printer has a data source whose cached preview form
        /// is visible.
        /// </summary>
        public bool IsDBDataPreviewOpen()
        {
            if (SelectedView != null && SelectedView.SelectedPrintheadData != null)
            {
                DBDataPreviewForm dlg = GetDBDataPreviewDialog(SelectedView.SelectedPrintheadData.PrinterData.DataSource);

                if (dlg != null && dlg.Visible)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Switches the visible preview form when the selected printhead changes. Returns false
        /// when both printheads map to the same cached form, including when neither has one. In
        /// that case nothing is shown or hidden.
        /// </summary>
        public bool SwitchDBDataPreview(MessageModel.PrintheadData oldPrintheadData,
                                        MessageModel.PrintheadData newPrintheadData)
        {
            DataSourceModel oldDS = null;
            DataSourceModel newDS = null;

            if (oldPrintheadData != null)
                oldDS = oldPrintheadData.PrinterData.DataSource;
            if (newPrintheadData != null)
                newDS = newPrintheadData.PrinterData.DataSource;

            DBDataPreviewForm oldDlg = GetDBDataPreviewDialog(oldDS);
            DBDataPreviewForm newDlg = GetDBDataPreviewDialog(newDS);

            if (oldDlg == newDlg)
                return false;

            // The old form is hidden, not closed, so it stays cached and can be shown again.
            if (oldDlg != null && oldDlg.Visible)
                oldDlg.Hide();

            if (newDlg != null && !newDlg.Visible)
                newDlg.Show();

            return true;
        }

        /// <summary>
        /// Opens the preview form for the current printer's data source. Printers with no data
        /// source are ignored.
        /// </summary>
        public void DatabaseFieldPreviewMode()
        {
            MessageModel.PrintheadData printheadData = GetCurrentPrintheadData();

            if (printheadData == null)
                return;

            MessageModel.PrinterData printerData = printheadData.PrinterData;
            DataSourceModel dataSource = printerData.DataSource;

            if (dataSource != null)
            {
                DBDataPreviewForm dlg = GetDBDataPreviewDialog(dataSource);

                // Forms are created lazily, one per data source key, and reused afterwards.
                if (dlg == null)
                {
                    dlg = new DBDataPreviewForm();

                    // The close handler must be attached before caching, so that a user-closed
                    // form removes itself from _dbPreviewFormList.
                    dlg.FormClosed += new FormClosedEventHandler(_dbPreviewForm_FormClosed);
                    dlg.Initialize(dataSource, _message, printerData, this.SelectedView);

                    SetDBDataPreviewDialog(dataSource, dlg);
                }

                if (!dlg.Visible)
                    dlg.Show(this.SelectedView);
            }
        }

        /// <summary>
        /// Removes a closed preview form from the cache so that the next preview request builds a
        /// new one.
        /// </summary>
        void _dbPreviewForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            DBDataPreviewForm dlg = sender as DBDataPreviewForm;

            if (dlg == null)
                return;

            dlg.FormClosed -= new FormClosedEventHandler(_dbPreviewForm_FormClosed);

            string key = string.Empty;

            // The dictionary is keyed by data source text, so the closed form has to be found by
            // reference in a linear scan.
            foreach (KeyValuePair<string, DBDataPreviewForm> kvpair in _dbPreviewFormList)
            {
                if (kvpair.Value == dlg)
                {
                    key = kvpair.Key;
                    break;
                }
            }

            // When no entry holds this form, for example after CloseDBPreviewForm has already
            // cleared the cache, nothing is removed.
            if (!string.IsNullOrEmpty(key))
            {
                _dbPreviewFormList.Remove(key);
            }
        }

        /// <summary>
        /// Closes all cached preview forms and empties the cache.
        /// </summary>
        void CloseDBPreviewForm()
        {
            List<DBDataPreviewForm> formList = new List<DBDataPreviewForm>();

            foreach (KeyValuePair<string, DBDataPreviewForm> kvpair in _dbPreviewFormList)
            {
                DBDataPreviewForm dlg = kvpair.Value;
                formList.Add(dlg);
            }

            // The forms are copied out and the cache is cleared before closing. Each Close raises
            // FormClosed, whose handler reads _dbPreviewFormList, and it must not change the
            // dictionary while this method is still enumerating it.
            _dbPreviewFormList.Clear();

            foreach (DBDataPreviewForm dlg in formList)
            {
                if (dlg != null)
                    dlg.Close();
            }
        }

        /// <summary>
        /// Adds or replaces the cached form for a data source, so each key holds at most one form.
        /// </summary>
        private void SetDBDataPreviewDialog(DataSourceModel dataSource, DBDataPreviewForm dlg)
        {
            string key = GenerateDataSourceKey(dataSource);

            if (_dbPreviewFormList.ContainsKey(key))
                _dbPreviewFormList[key] = dlg;
            else
                _dbPreviewFormList.Add(key, dlg);
        }

        private DBDataPreviewForm GetDBDataPreviewDialog(DataSourceModel dataSource)
        {
            if (dataSource != null)
            {
                string key = GenerateDataSourceKey(dataSource);

                if (_dbPreviewFormList.ContainsKey(key))
                {
                    return _dbPreviewFormList[key];
                }
            }
            
            return null;
        }

        /// <summary>
        /// Sources whose ToString text matches apart from letter case map to the same key, and so
        /// share one preview form. A null source gets an empty key.
        /// </summary>
        private string GenerateDataSourceKey(DataSourceModel dataSource)
        {
            if ( dataSource != null)
                return dataSource.ToString().ToUpperInvariant();
                
            return string.Empty;
        }
		#endregion

		#region create subview and layout
		/// <summary>
		/// Builds one MessageViewChildForm per substrate. It places them in nested SplitContainers
		/// or in docking tabs, plugs each view into its container, wires events, and selects the
		/// first view and printhead.
		/// </summary>
		void CreateMessageViews()
		{
			// Layout is suspended while the control tree is built, so the nested containers are
			// not laid out repeatedly.
			SuspendLayout();

            int i;

            int messageViewsLen = _message.Substrates.Count;

            _messageViews = new MessageViewChildForm[messageViewsLen];

            for (i = 0; i < messageViewsLen; i++)
            {
                _messageViews[i] = new MessageViewChildForm(i);
            }

            // viewContainers[i] is the control collection that view i is plugged into. Every
            // branch below must fill one entry per view.
            viewContainers = new Control.ControlCollection[messageViewsLen];

            bool visibleColumnBased = false;

			// Split panels are used in SplitView mode for 2 to 6 substrates, and in Auto mode only
			// for exactly 2. Any other case, such as SplitView with 7 substrates or Auto with 3,
			// falls through to tabs.
			if ((Host.Settings.MessageViewMode == MessageViewModeEnum.SplitView && 
                messageViewsLen >= 2 && messageViewsLen <=6) ||
                (Host.Settings.MessageViewMode == MessageViewModeEnum.Auto && 
                 messageViewsLen == 2))
			{
				visibleColumnBased = true;
			}

			if (visibleColumnBased)
			{
				_splitContainer = new SplitContainer();

				_splitContainer.Dock = DockStyle.Fill;

                // Two views are stacked top and bottom.
                if (messageViewsLen == 2)
                {
                    // Case for 2 child views
                    _splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
                    _splitContainer.SplitterDistance = _splitContainer.Height / 2;

                    viewContainers[0] = _splitContainer.Panel1.Controls;
                    viewContainers[1] = _splitContainer.Panel2.Controls;
                }
                else if (messageViewsLen == 3)
                {
                    // Case for 3 child views
                    _splitContainer.Orientation = System.Windows.Forms.Orientation.Vertical;
                    // Three views: the left half is split into top and bottom for views 0 and 1,
                    // and the right half holds view 2.
                    _splitContainer.SplitterDistance = _splitContainer.Width / 2;
                    SplitContainer subsplitContainer = new SplitContainer();
                    subsplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
                    subsplitContainer.BorderStyle = System.Windows.Forms.BorderStyle.None;
                    subsplitContainer.SplitterDistance = subsplitContainer.Height / 2;
                    subsplitContainer.Dock = DockStyle.Fill;
                    _splitContainer.Panel1.Controls.Add(subsplitContainer);

                    viewContainers[0] = subsplitContainer.Panel1.Controls;
                    viewContainers[1] = subsplitContainer.Panel2.Controls;
                    viewContainers[2] = _splitContainer.Panel2.Controls;
                }
                else if (messageViewsLen == 4)
                {
                    // Case for 4 child views
                    _splitContainer.Orientation = System.Windows.Forms.Orientation.Vertical;
                    // Four views form a two by two grid. The left column holds views 0 and 1 and
                    // the right column holds views 2 and 3.
                    _splitContainer.SplitterDistance = _splitContainer.Width / 2;
                    SplitContainer subsplitContainer1 = new SplitContainer();
                    subsplitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
                    subsplitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.None;
                    subsplitContainer1.SplitterDistance = subsplitContainer1.Height / 2;
                    subsplitContainer1.Dock = DockStyle.Fill;
                    _splitContainer.Panel1.Controls.Add(subsplitContainer1);
                    SplitContainer subsplitContainer2 = new SplitContainer();
                    subsplitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
                    subsplitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.None;
                    subsplitContainer2.SplitterDistance = subsplitContainer2.Height / 2;
                    subsplitContainer2.Dock = DockStyle.Fill;

                    _splitContainer.Panel2.Controls.Add(subsplitContainer2);

                    viewContainers[0] = subsplitContainer1.Panel1.Controls;
                    viewContainers[1] = subsplitContainer1.Panel2.Controls;
                    viewContainers[2] = subsplitContainer2.Panel1.Controls;
                    viewContainers[3] = subsplitContainer2.Panel2.Controls;
                }
                else if (messageViewsLen == 5)
                {
                    // Case for 5 child views
                    _splitContainer.Orientation = System.Windows.Forms.Orientation.Vertical;
                    // Five views: the left two thirds (600 of 900 pixels, for example) is split
                    // into two columns of top and bottom panels for views 0 to 3, and the right
                    // third holds view 4.
                    _splitContainer.SplitterDistance = _splitContainer.Width * 2 / 3;
                    SplitContainer subsplitContainer1 = new SplitContainer();
                    subsplitContainer1.Orientation = System.Windows.Forms.Orientation.Vertical;
                    subsplitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.None;
                    subsplitContainer1.SplitterDistance = subsplitContainer1.Width / 2;
                    subsplitContainer1.Dock = DockStyle.Fill;
                    _splitContainer.Panel1.Controls.Add(subsplitContainer1);
                    SplitContainer subsplitContainer2 = new SplitContainer();
                    subsplitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
                    subsplitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.None;
                    subsplitContainer2.SplitterDistance = subsplitContainer2.Height / 2;
                    subsplitContainer2.Dock = DockStyle.Fill;
                    subsplitContainer1.Panel1.Controls.Add(subsplitContainer2);
                    SplitContainer subsplitContainer3 = new SplitContainer();
                    subsplitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
                    subsplitContainer3.BorderStyle = System.Windows.Forms.BorderStyle.None;
                    subsplitContainer3.SplitterDistance = subsplitContainer3.Height / 2;
                    subsplitContainer3.Dock = DockStyle.Fill;
                    subsplitContainer1.Panel2.Controls.Add(subsplitContainer3);

                    viewContainers[0] = subsplitContainer2.Panel1.Controls;
                    viewContainers[1] = subsplitContainer2.Panel2.Controls;
                    viewContainers[2] = subsplitContainer3.Panel1.Controls;
                    viewContainers[3] = subsplitContainer3.Panel2.Controls;
                    viewContainers[4] = _splitContainer.Panel2.Controls;
                }
                else
                {
                    // Case for 6 child views
					_splitContainer.Orientation = System.Windows.Forms.Orientation.Vertical;
                    // Six views use the same left two thirds as the five-view case for views 0 to
                    // 3, with the right third split top and bottom for views 4 and 5. Only counts
                    // of 2 to 6 reach this branch, so this else means exactly 6.
                    _splitContainer.SplitterDistance = _splitContainer.Width * 2 / 3;
                    
                    SplitContainer subsplitContainer1 = new SplitContainer();
                    subsplitContainer1.Orientation = System.Windows.Forms.Orientation.Vertical;
                    subsplitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.None;
                    subsplitContainer1.SplitterDistance = subsplitContainer1.Width / 2;
                    subsplitContainer1.Dock = DockStyle.Fill;
                    _splitContainer.Panel1.Controls.Add(subsplitContainer1);

                    SplitContainer subsplitContainer2 = new SplitContainer();
                    subsplitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
                    subsplitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.None;
                    subsplitContainer2.SplitterDistance = subsplitContainer2.Height / 2;
                    subsplitContainer2.Dock = DockStyle.Fill;
                    subsplitContainer1.Panel1.Controls.Add(subsplitContainer2);

                    SplitContainer subsplitContainer3 = new SplitContainer();
                    subsplitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
                    subsplitContainer3.BorderStyle = System.Windows.Forms.BorderStyle.None;
                    subsplitContainer3.SplitterDistance = subsplitContainer3.Height / 2;
                    subsplitContainer3.Dock = DockStyle.Fill;
                    subsplitContainer1.Panel2.Controls.Add(subsplitContainer3);

                    SplitContainer subsplitContainer4 = new SplitContainer();
                    subsplitContainer4.Orientation = System.Windows.Forms.Orientation.Horizontal;
                    subsplitContainer4.BorderStyle = System.Windows.Forms.BorderStyle.None;
                    subsplitContainer4.SplitterDistance = subsplitContainer4.Height / 2;
                    subsplitContainer4.Dock = DockStyle.Fill;
                    _splitContainer.Panel2.Controls.Add(subsplitContainer4);

                    viewContainers[0] = subsplitContainer2.Panel1.Controls;
                    viewContainers[1] = subsplitContainer2.Panel2.Controls;
                    viewContainers[2] = subsplitContainer3.Panel1.Controls;
                    viewContainers[3] = subsplitContainer3.Panel2.Controls;
                    viewContainers[4] = subsplitContainer4.Panel1.Controls;
                    viewContainers[5] = subsplitContainer4.Panel2.Controls;
                }

				_containerControl = _splitContainer;
			}
			else
			{
				// Tab mode: one docking tab page per substrate, named after it, with tabs along
				// the bottom that can be moved but not closed.
				_tabContainer = new C1.Win.C1Command.C1DockingTab();

				_tabContainer.BorderStyle = BorderStyle.None;
				_tabContainer.Dock = DockStyle.Fill;
				_tabContainer.Alignment = TabAlignment.Bottom;
				_tabContainer.CanCloseTabs = false;
				_tabContainer.CanMoveTabs = true;
				_tabContainer.SelectedTabBold = true;
				_tabContainer.TabSizeMode = TabSizeModeEnum.FillToEdge;
				_tabContainer.VisualStyleBase = VisualStyle.Office2007Blue;
				_tabContainer.VisualStyle = ThisUtils.GetVisualStyle();

				_tabContainer.TabStyle = ThisUtils.GetTabStyle();

				_tabContainer.TabAreaSpacing = 1;
                _tabContainer.CloseBox = CloseBoxPositionEnum.Default;
                // With ShowSingleTab off, a message with one substrate shows no tab strip.
                _tabContainer.ShowSingleTab = false;

                for (i = 0; i < messageViewsLen; i++)
				{
					C1.Win.C1Command.C1DockingTabPage tabPage = new C1.Win.C1Command.C1DockingTabPage();

					tabPage.Text = _message.Substrates[i].Name;

                    viewContainers[i] = tabPage.Controls;

					_tabContainer.TabPages.Add(tabPage);
				}

				_tabContainer.SelectedIndex = 0;


				_containerControl = _tabContainer;
			}

            // Each view is plugged into its container together with the shared message and undo
            // manager, and only then loads the message.
            for (i = 0; i < messageViewsLen; i++)
			{
                _messageViews[i].PlugIn(viewContainers[i], 
                                        new object[]{_message, _undoManager});
                _messageViews[i].LoadMessage();
			}

			// Handlers are attached after all views exist, since AttachEventHandlers subscribes to
			// each view.
			AttachEventHandlers();

			this.Controls.Add(_containerControl);

            // Selecting view 0 and printhead 0 assumes at least one substrate exists.
            SelectedViewIndex = 0;
            _messageViews[0].SelectedPrintheadIndex = 0;

			ResumeLayout(false);
		}

		/// <summary>
		/// Reverses CreateMessageViews. Handlers are detached first, while _messageViews and the
		/// tab container still exist, because DetachEventHandlers needs them to unsubscribe.
		/// </summary>
		void RemoveMessageViews()
		{
			DetachEventHandlers();

			for (int i = 0; i < _messageViews.Length; i++)
			{
				_messageViews[i].UnPlugIn();
				_messageViews[i] = null;
                viewContainers[i] = null;
			}

			_splitContainer = null;
			_tabContainer = null;
            viewContainers = null;
            _messageViews = null;
            // Removes the split or tab container from the form, so a following CreateMessageViews
            // starts from an empty control list.
            this.Controls.Clear();
		}
		#endregion

		#region events and handlers
		/// <summary>
		/// Subscribes to the message, the tab container, each view, each printer's data, and the
		/// undo manager. DetachEventHandlers must remove the same set.
		/// </summary>
		void AttachEventHandlers()
		{
			_message.DocumentSavingEventHander += new CancelEventHandler(_message_DocumentSavingEventHander);
			_message.MessageSaveErrorWarningHandler += new OrionShowingInfoErrorWarningHandler(_message_MessageSaveErrorWarningHandler);

			if (_tabContainer != null)
				_tabContainer.SelectedIndexChanged += new EventHandler(_tabContainer_SelectedIndexChanged);
			
			for (int i = 0; i < _messageViews.Length; i++)
			{
				_messageViews[i].SelectionChangedEventHandler += new EventHandler<NodeEventArgs>(MessageViewChildForm_SelectionChangedEventHandler);
				_messageViews[i].SelectionMovingByMouse += new SelectionMovingByMouseDelegate(MessageViewChildForm_NodeMovingByMouse);
			}
			
			foreach (MessageModel.PrinterData printerData in _message.PrintersData)
			{
                printerData.PrinterDataPropertiesChangeEventHandler += new PropertiesChangedHandler(printerData_PrinterDataPropertiesChangeEventHandler);
			}

            _undoManager.UndoRequested += new UndoManager.UndoRedoRequestedHandler(_undoManager_UndoRequested);
            _undoManager.RedoRequested += new UndoManager.UndoRedoRequestedHandler(_undoManager_RedoRequested);
            _undoManager.BufferChanged += new EventHandler(_undoManager_BufferChanged);
		}


		/// <summary>
		/// Reacts to printer data property changes by updating the diagram nodes of every printhead
		/// of that printer. A lone raster mode change is recorded as its own undo batch.
		/// </summary>
		void printerData_PrinterDataPropertiesChangeEventHandler(object sender, 
                                                                  object obj,
                                                                  PropertyList oldValues,
                                                                  PropertyList newValues)
		{
            MessageModel.PrinterData printerData = obj as MessageModel.PrinterData;

			if (printerData != null)
			{
                bool isPreviewDataChanged = newValues.Exists(MessageModel.PrinterData.PROP_PREVIEW_DATA);
                bool isRasterModeChanged = newValues.Exists(MessageModel.PrinterData.PROP_RASTER_MODE);

                ActionItem printheadDataProps = null;

                // The batch is opened only when raster mode is the single changed property and the
                // values really differ. The node moves made below are then recorded inside the
                // same undo step.
                if (newValues.Properties.Count == 1 && isRasterModeChanged &&
                    !newValues.ContainsSameSubsetOfProperties(oldValues, newValues))
                {
					printheadDataProps = _undoManager.BeginBatchRecord(ActionTypeEnum.ACTION_PRINTERDATA_CHANGEPROPERTIES, printerData,
																		oldValues.SaveXml(),
																		newValues.SaveXml());

					if (printheadDataProps != null)
					{
						foreach (MessageModel.PrintheadData printheadData in printerData.PrintheadData)
						{
                            //Convert Pixel value to the latest element width/height selection.
                            MessageViewChildForm messageView = GetMessageViewByPrinthead(printheadData.Printhead);

                            // Repositions every element node so that locations match the new
                            // raster mode.
                            messageView.UpdateAllElementNodesLocation(null);
						}
					}
                }

                // A raster mode change rebuilds all element nodes. A preview data change rebuilds
                // only database element nodes.
                if (isPreviewDataChanged || isRasterModeChanged)
                {
                    foreach (MessageModel.PrintheadData printheadData in printerData.PrintheadData)
                    {
                        MessageViewChildForm messageView = GetMessageViewByPrinthead(printheadData.Printhead);
                        if(isRasterModeChanged)
                            messageView.UpdateAllElementNodesInPrinthead(printheadData);
                        else
                            messageView.UpdateAllDBElementNodesInPrinthead(printheadData);
                    }

                    // Copy-of-head views are refreshed in a second pass, after all printheads have
                    // been updated, as the comment below explains.
                    foreach (MessageModel.PrintheadData printheadData in printerData.PrintheadData)
                    {
                        if (printheadData.IsCopyOfHead)
                        {
                            MessageViewChildForm messageView = GetMessageViewByPrinthead(printheadData.Printhead);

                            //Refresh after all baby views updated. Why? Because
                            //we don't want the babyview remove it's children nodes
                            //which will cause a empty babyview displayed.
                            //Now for the parent babyviews, we don't want to remove the
                            //cumulative nodes. We just need to update them.
                            messageView.RefreshDiagramView();
                        }
                    }
                }

				// Closing the batch after the node updates keeps those updates inside the recorded
				// undo step.
				if (printheadDataProps != null)
				{
					_undoManager.EndBatchRecord();
				}

                // After a raster mode change, every printhead view is redrawn, not just the
                // copy-of-head views.
                if (isRasterModeChanged)
                {
                    foreach (MessageModel.PrintheadData printheadData in printerData.PrintheadData)
                    {
                        MessageViewChildForm messageView = GetMessageViewByPrinthead(printheadData.Printhead);
                        messageView.RefreshDiagramView();                    
                    }               
                }

                // The non-undo modified flag is set unless the change is exactly one property and
                // that property is preview data or raster mode. For example, {PREVIEW_DATA} alone
                // leaves the flag unchanged, while {PREVIEW_DATA, another property} sets it.
                if (newValues.Properties.Count != 1 ||
                    (isPreviewDataChanged == false && isRasterModeChanged == false))
                {
                    _message.SetNonUndoModifiedFlag(true);
                }
			}
		}

        /// <summary>
        /// Turns a save-time message into UI and reports through canceled whether the save should
        /// stop. Icon values that share a value with these, such as Stop, Exclamation and Asterisk,
        /// take the same branches. Any other value leaves canceled as passed in.
        /// </summary>
        void _message_MessageSaveErrorWarningHandler(object sender,
                                                    MessageBoxIcon type,
                                                    string text,
                                                    ref bool canceled)
        {
            // An error always shows and cancels the save.
            if (type == MessageBoxIcon.Error)
            {
                this.ShowError(text);
                canceled = true;
            }
            else if (type == MessageBoxIcon.Warning)
            {
                // Warnings and questions both continue the save only when the user answers yes.
                canceled = !this.YesToPrompt(text, true);
            }
            else if (type == MessageBoxIcon.Question)
            {
                canceled = !this.YesToPrompt(text, false);
            }
            else if (type == MessageBoxIcon.Information || type == MessageBoxIcon.None)
            {
                //workaroud: Just make sure after saving successfully, the message become un-dirty
                canceled = false;
                this.ShowInformation(text);
            }
        }

		/// <summary>
		/// Mirrors AttachEventHandlers. Unsubscribing with a new delegate works because delegates
		/// with the same target and method compare equal.
		/// </summary>
		void DetachEventHandlers()
		{
			_undoManager.UndoRequested -= new UndoManager.UndoRedoRequestedHandler(_undoManager_UndoRequested);
            _undoManager.RedoRequested -= new UndoManager.UndoRedoRequestedHandler(_undoManager_RedoRequested);
            _undoManager.BufferChanged -= new EventHandler(_undoManager_BufferChanged);

			_message.DocumentSavingEventHander -= new CancelEventHandler(_message_DocumentSavingEventHander);
			_message.MessageSaveErrorWarningHandler -= new OrionShowingInfoErrorWarningHandler(_message_MessageSaveErrorWarningHandler);

			if (_tabContainer != null)
				_tabContainer.SelectedIndexChanged -= new EventHandler(_tabContainer_SelectedIndexChanged);

			for (int i = 0; i < _messageViews.Length; i++)
			{
				_messageViews[i].SelectionChangedEventHandler -= new EventHandler<NodeEventArgs>(MessageViewChildForm_SelectionChangedEventHandler);
				_messageViews[i].SelectionMovingByMouse -= new SelectionMovingByMouseDelegate(MessageViewChildForm_NodeMovingByMouse);
			}

			foreach (MessageModel.PrinterData printerData in _message.PrintersData)
			{
                printerData.PrinterDataPropertiesChangeEventHandler -= new PropertiesChangedHandler(printerData_PrinterDataPropertiesChangeEventHandler);
			}
		}
		#endregion


		private static void DebugInfoCheckTime(string prompt, DateTime dt)
		{
		}
		#endregion
	}
}

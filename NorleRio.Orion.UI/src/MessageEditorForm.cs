/*
 * Hosts a message editor whose child views each show a substrate and its printheads, and carries
 * out undo and redo for it. The undo manager hands over an ActionItem. The handlers dispatch on
 * its ActionType to per-kind methods that restore the old or new serialized status from XML
 * property lists, recurse into child actions for grouped kinds, and gather the touched elements in
 * one shared list. Afterwards the gathered elements are selected through the printhead and printer
 * selection helpers, which may switch the visible view. A static PDF import path renders one PDF
 * page to a JPEG at the printhead's vertical resolution, optionally asking for options and
 * stretching the width when horizontal and vertical dpi differ.
 */
namespace NorleRio.Orion.UI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using NorleRio.Orion.Model;
    using NorleRio.Orion.Utility;
    using NorleRio.Orion.Communication;
    using System.Data;
    using System.IO;
    using NorleRio.Orion.MessageConverter;
    using C1.Win.C1Command;
    using Spire.Pdf;

    public partial class MessageEditorForm : Form, IPluginPanelChild, IDocumentView, IZoomView
    {
        #region Private variables
        SplitContainer _splitContainer;
        C1DockingTab _tabContainer;
        Control _containerControl;

        /// <summary>
        /// Child views scanned in order by GetMessageViewBySubstrate and GetMessageViewByPrinthead
        /// and closed one by one in Dispose.
        /// </summary>
        MessageViewChildForm[] _messageViews;
        MessageModel _message;
        /// <summary>
        /// Undo stack whose undo, redo and buffer-change requests are served by the _undoManager_*
        /// handlers below; exposed read-only through the UndoManager property.
        /// </summary>
        UndoManager _undoManager;

        Control.ControlCollection[] viewContainers;

        EventHandler _selectedViewIndexChangedHandler;
        EventHandler _viewSelectedIndexChangedHandler;
        EventHandler _messageHistoryModifiedHandler;
        SelectionMovingByMouseDelegate _selectionMovingByMouseHandler;
        EventHandler _selectionChangedEventHandler;
        #endregion

        #region Constructor
        /// <summary>
        /// Closes each non-null child view before disposing the form's components and the base
        /// form. Each Close is wrapped so a failure in one view does not stop the others from
        /// closing or block disposal. The view loop is not gated by the disposing flag, so it runs
        /// on both disposal paths.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_messageViews != null)
            {
                for (int i = 0; i < _messageViews.Length; i++)
                {
                    if (_messageViews[i] != null)
                    {
                        try
                        {
                            _messageViews[i].Close();
                        }
                        catch
                        {
                            //Ignore
                        }
                    }
                }
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        ///    Required method for Designer support - do not modify 
        ///    the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageEditorForm));
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "MessageEditorForm";
            this.ShowInTaskbar = false;
            this.FormClosed += new FormClosedEventHandler(this.MessageEditorForm_FormClosed);
            this.ResumeLayout(false);
        }
        #endregion

        #region MessageViews
        /// <summary>
        /// Returns the first view whose Substrate equals the given one, or null when none matches;
        /// the substrate undo and redo paths use the result directly, so they rely on a match
        /// existing.
        /// </summary>
        private MessageViewChildForm GetMessageViewBySubstrate(SubstrateModel substrate)
        {
            foreach (MessageViewChildForm view in _messageViews)
            {
                if (view.Substrate == substrate)
                    return view;
            }
            return null;
        }
        /// <summary>
        /// Finds the view whose substrate's Printheads list contains the printhead, that is the
        /// view that owns it; null when no view owns it.
        /// </summary>
        private MessageViewChildForm GetMessageViewByPrinthead(PrintheadModel printhead)
        {
            foreach (MessageViewChildForm view in _messageViews)
            {
                if (view.Substrate.Printheads.Contains(printhead))
                    return view;
            }
            return null;
        }
        #endregion

        #region Select printers and elements
        /// <summary>
        /// Selects a printer by selecting one of its printheads and returns the view showing it.
        /// Cases in order: if the current printhead already belongs to this printer, its view is
        /// reused; otherwise the selected view is searched for the first of the printer's
        /// printheads it shows, keeping the user on the same view; otherwise the printer's first
        /// printhead is selected through SelectPrintheadData, which may switch views.
        /// </summary>
        private MessageViewChildForm SelectPrinterData(MessageModel.PrinterData printerData)
        {
            MessageViewChildForm viewChild = null;
            MessageModel.PrintheadData currPrintheadData = GetCurrentPrintheadData();
            if ((currPrintheadData != null) && (currPrintheadData.PrinterData == printerData))
            {
                viewChild = GetMessageViewByPrinthead(currPrintheadData.Printhead);
            }
            else
            {
                int selectedPrintheadIndex;
                // Stops at the first printhead the selected view knows; a negative index from
                // GetPrintheadDataIndex means the view does not show that printhead.
                foreach (MessageModel.PrintheadData printheadData in printerData.PrintheadData)
                {
                    selectedPrintheadIndex = SelectedView.GetPrintheadDataIndex(printheadData);
                    if (selectedPrintheadIndex >= 0)
                    {
                        viewChild = SelectedView;
                        SelectedView.SelectedPrintheadIndex = selectedPrintheadIndex;
                        SelectedView.NotifySelectionChangedEventHandler(this, false);
                        break;
                    }
                }
            }

            // The fallback indexes PrintheadData[0], so a printer reaching this branch needs at
            // least one printhead.
            if (viewChild == null)
            {
                viewChild = SelectPrintheadData(printerData.PrintheadData[0]);
            }
            else
            {
                // Raised for the reused or found view; on the fallback path SelectPrintheadData
                // has already raised it.
                viewChild.NotifySelectionChangedEventHandler(this, false);
            }
            return viewChild;
        }

        /// <summary>
        /// Makes the printhead current and returns its view. If it is already current, only the
        /// view is looked up. Otherwise the owning view is made the selected one when needed, and
        /// its selected printhead index is set from the printhead's position in that view. The
        /// selection-changed notification is raised in both cases.
        /// </summary>
        private MessageViewChildForm SelectPrintheadData(MessageModel.PrintheadData printheadData)
        {
            MessageViewChildForm viewChild = null;

            if (GetCurrentPrintheadData() == printheadData)
            {
                viewChild =  GetMessageViewByPrinthead(printheadData.Printhead);
            }
            else
            {
                viewChild = GetMessageViewByPrinthead(printheadData.Printhead);
                // SelectedViewIndex is assigned only when it differs; viewChild is dereferenced
                // right after, so the printhead must be owned by some view.
                if (viewChild != null && SelectedViewIndex != viewChild.ViewIndex)
                {
                    SelectedViewIndex = viewChild.ViewIndex;
                }
                int selectedPrintheadIndex = viewChild.GetPrintheadDataIndex(printheadData);
                viewChild.SelectedPrintheadIndex = selectedPrintheadIndex;
            }

            viewChild.NotifySelectionChangedEventHandler(this, false);
            return viewChild;
        }

        /// <summary>
        /// Selects the elements in the view of the first element's printhead and passes the whole
        /// list to that view; an empty list does nothing.
        /// </summary>
        private void SelectElements(IList<ElementModel> elements)
        {
            if (elements.Count > 0)
            {
                MessageViewChildForm vc = SelectPrintheadData(elements[0].PrintheadData);
                vc.SelectElements(elements);
            }
        }
        #endregion

        #region Undo stuff
        /// <summary>
        /// Re-raises a change of the undo buffer as this editor's own undo-buffer notification.
        /// </summary>
        void _undoManager_BufferChanged(object sender, EventArgs e)
        {
            NotifyUndoBufferChanged(this);
        }

        /// <summary>
        /// Redo entry point: replays the action, then selects the elements it touched. An exception
        /// is shown to the user only if it carries a message, and any elements gathered before the
        /// failure are still selected.
        /// </summary>
        void _undoManager_RedoRequested(object sender, ActionItem item, CancelEventArgs e)
        {
            List<ElementModel> elementList = new List<ElementModel>();
            try
            {
                RedoAction(item, e, elementList);
            }
            catch (Exception ex)
            {
                if (!String.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message, null);
                }
            }

            if (elementList.Count > 0)
            {
                SelectElements(elementList);
            }

        }

        /// <summary>
        /// Mirror of the redo handler: undoes the action, reports a failure that has a non-empty
        /// message, and selects the elements collected so far.
        /// </summary>
        void _undoManager_UndoRequested(object sender, ActionItem item, CancelEventArgs e)
        {
            List<ElementModel> elementList = new List<ElementModel>();
            try
            {
                UndoAction(item, e, elementList);
            }
            catch (Exception ex)
            {
                if (!String.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message, null);
                }
            }

            if (elementList.Count > 0)
            {
                SelectElements(elementList);
            }
        }

        /// <summary>
        /// Dispatches on ActionType. The grouped kinds (paste, add, modify, delete and move of
        /// several elements, and composite) are undone only through their children; any other type
        /// is ignored.
        /// </summary>
        private void UndoAction(ActionItem item, CancelEventArgs e, List<ElementModel> affectedElementList)
        {
            if (item.ActionType == ActionTypeEnum.ModifyElement)
                UndoModifyElement(item, e, affectedElementList);
            else if (item.ActionType == ActionTypeEnum.AddElement)
                UndoAddElement(item, e, affectedElementList);
            else if (item.ActionType == ActionTypeEnum.DeleteElement)
                UndoDeleteElement(item, e, affectedElementList);
            else if (item.ActionType == ActionTypeEnum.ModifySubstrate)
                UndoModifySubstrate(item, e, affectedElementList);
            else if (item.ActionType == ActionTypeEnum.ModifyPrinthead)
                UndoModifyPrinthead(item, e, affectedElementList);
            else if (item.ActionType == ActionTypeEnum.ModifyPrinter)
                UndoModifyPrinter(item, e, affectedElementList);
            else if (item.ActionType == ActionTypeEnum.PasteElements || item.ActionType == ActionTypeEnum.AddElements
                || item.ActionType == ActionTypeEnum.ModifyElements || item.ActionType == ActionTypeEnum.DeleteElements
                || item.ActionType == ActionTypeEnum.MoveElements || item.ActionType == ActionTypeEnum.Composite)
                UndoChildActions(item, e, affectedElementList);
        }

        /// <summary>
        /// Same dispatch as UndoAction but toward each action's new status, so every kind handled
        /// in one direction is handled in the other.
        /// </summary>
        private void RedoAction(ActionItem item, CancelEventArgs e, List<ElementModel> affectedElementList)
        {
            if (item.ActionType == ActionTypeEnum.ModifyElement)
                RedoModifyElement(item, e, affectedElementList);
            else if (item.ActionType == ActionTypeEnum.AddElement)
                RedoAddElement(item, e, affectedElementList);
            else if (item.ActionType == ActionTypeEnum.DeleteElement)
                RedoDeleteElement(item, e, affectedElementList);
            else if (item.ActionType == ActionTypeEnum.ModifySubstrate)
                RedoModifySubstrate(item, e, affectedElementList);
            else if (item.ActionType == ActionTypeEnum.ModifyPrinthead)
                RedoModifyPrinthead(item, e, affectedElementList);
            else if (item.ActionType == ActionTypeEnum.ModifyPrinter)
                RedoModifyPrinter(item, e, affectedElementList);
            else if (item.ActionType == ActionTypeEnum.PasteElements || item.ActionType == ActionTypeEnum.AddElements
                || item.ActionType == ActionTypeEnum.ModifyElements || item.ActionType == ActionTypeEnum.DeleteElements
                || item.ActionType == ActionTypeEnum.MoveElements || item.ActionType == ActionTypeEnum.Composite)
                RedoChildActions(item, e, affectedElementList);
        }

        /// <summary>
        /// Reverses an addition by removing the element from its printhead, then rolls the
        /// printhead's last-created-element bound back to the AddElement action before this one, as
        /// found by GetPreviousAction. The element is not collected because it is no longer shown.
        /// Nothing happens when the element has no printhead.
        /// </summary>
        private void UndoAddElement(ActionItem item, CancelEventArgs e, List<ElementModel> affectedElementList)
        {
            if (item.ActionType == ActionTypeEnum.AddElement)
            {
                ElementModel elem = item.AffectedObject as ElementModel;
                if (elem.PrintheadData != null)
                {
                    elem.PrintheadData.DeleteElement(elem);
                    ActionItem preItem = _undoManager.GetPreviousAction(item, ActionTypeEnum.AddElement);
                    item.PrintheadData.UpdateLastCreateElementBound(preItem);
                }
            }
        }

        /// <summary>
        /// Restores the element's properties from the XML snapshot in OldStatus and records the
        /// element once for reselection; the IndexOf check keeps duplicates out when several child
        /// actions touch the same element.
        /// </summary>
        private void UndoModifyElement(ActionItem item, CancelEventArgs e, List<ElementModel> affectedElementList)
        {
            if (item.ActionType == ActionTypeEnum.ModifyElement)
            {
                ElementModel elem = item.AffectedObject as ElementModel;
                PropertyList properties = new PropertyList();
                properties.LoadXml(item.OldStatus as String);
                elem.SetProperties(properties);
                if (affectedElementList.IndexOf(elem) < 0)
                    affectedElementList.Add(elem);
            }
        }

        /// <summary>
        /// Reinserts a deleted element. The XML in OldStatus is parsed with sections keyed by an
        /// index attribute, the element is reattached to the printhead recorded on the action
        /// before LoadData runs, and only then added back. Skipped when either the element or the
        /// printhead is missing.
        /// </summary>
        private void UndoDeleteElement(ActionItem item, CancelEventArgs e, List<ElementModel> affectedElementList)
        {
            if (item.ActionType == ActionTypeEnum.DeleteElement)
            {
                ElementModel elem = item.AffectedObject as ElementModel;
                MessageModel.PrintheadData printheadData = item.PrintheadData;
                if (elem != null && printheadData != null)
                {
                    PropertyList properties = new PropertyList();
                    // Set before LoadXml so parsing uses it; RedoAddElement reads its snapshot
                    // with the same setting.
                    properties.SectionIDAttributeName = "index";
                    properties.LoadXml(item.OldStatus as String);
                    elem.PrintheadData = printheadData;
                    elem.LoadData(properties, true);
                    printheadData.AddElement(elem, false);

                    if (affectedElementList.IndexOf(elem) < 0)
                        affectedElementList.Add(elem);
                }
            }
        }

        /// <summary>
        /// Restores substrate properties but overwrites the snapshot's file hint and file name with
        /// the view's current values, so undo never changes the substrate bitmap reference. Child
        /// actions recorded with the substrate change are undone afterwards.
        /// </summary>
        private void UndoModifySubstrate(ActionItem item, CancelEventArgs e, List<ElementModel> affectedElementList)
        {
            if (item.ActionType == ActionTypeEnum.ModifySubstrate)
            {
                SubstrateModel substrate = item.AffectedObject as SubstrateModel;
                PropertyList properties = new PropertyList();
                properties.LoadXml(item.OldStatus as String);
                MessageViewChildForm viewChild = GetMessageViewBySubstrate(substrate);
                properties.SetProperty("Substrate File Hint",viewChild.Substrate.SubstrateBmpFileHint);
                properties.SetProperty("Substrate File Name", viewChild.Substrate.SubstrateBmpFileName);
                viewChild.UpdateSubstrateNodeWithNewProperties(properties,null);
                UndoChildActions(item, e, affectedElementList);
            }
        }

        /// <summary>
        /// Restores the printhead's properties and selects it. It collects no elements, so the
        /// handler's final element selection happens only if other actions in the same group added
        /// some.
        /// </summary>
        private void UndoModifyPrinthead(ActionItem item, CancelEventArgs e, List<ElementModel> affectedElementList)
        {
            if (item.ActionType == ActionTypeEnum.ModifyPrinthead)
            {
                MessageModel.PrintheadData printheadData = item.AffectedObject as MessageModel.PrintheadData;
                PropertyList properties = new PropertyList();
                properties.LoadXml(item.OldStatus as String);
                printheadData.SetProperties(properties);
                SelectPrintheadData(printheadData);
            }
        }

        /// <summary>
        /// Restores printer properties, selects the printer and undoes its child actions. The
        /// elements collected within this action are then discarded, so the printer selection is
        /// not replaced by an element selection.
        /// </summary>
        private void UndoModifyPrinter(ActionItem item, CancelEventArgs e, List<ElementModel> affectedElementList)
        {
            if (item.ActionType == ActionTypeEnum.ModifyPrinter)
            {
                MessageModel.PrinterData printerData = item.AffectedObject as MessageModel.PrinterData;
                PropertyList properties = new PropertyList();
                properties.LoadXml(item.OldStatus as String);
                printerData.SetProperties(properties);
                SelectPrinterData(printerData);
                UndoChildActions(item, e, affectedElementList);
                affectedElementList.Clear(); //No need to keep them
            }
        }

        /// <summary>
        /// Adds the group's affected element or element list to the shared list, then undoes the
        /// children from last to first so later steps are reversed before the steps they built on.
        /// For example, children [add A, modify A] are undone as modify A, then add A.
        /// </summary>
        private void UndoChildActions(ActionItem item, CancelEventArgs e, List<ElementModel> affectedElementList)
        {
            //Collect elements
            if (item.AffectedObject is ElementModel)
            {
                ElementModel elem = item.AffectedObject as ElementModel;
                if (affectedElementList.IndexOf(elem) < 0)
                    affectedElementList.Add(elem);
            }
            else if (item.AffectedObject is List<ElementModel>)
            {
                foreach (ElementModel elem in (item.AffectedObject as List<ElementModel>))
                {
                    if (affectedElementList.IndexOf(elem) < 0)
                        affectedElementList.Add(elem);
                }
            }

            //Undo child actions in reverse order
            List<ActionItem> childActions = item.ChildActions;
            for (int i = childActions.Count - 1; i >= 0; i--)
            {
                UndoAction(childActions[i], e, affectedElementList);
            }
        }
        
        /// <summary>
        /// Re-adds an element from the XML in NewStatus, attaching it to the recorded printhead
        /// first, then moves the last-created-element bound forward to it; this is the counterpart
        /// of the rollback in UndoAddElement.
        /// </summary>
        private void RedoAddElement(ActionItem item, CancelEventArgs e, List<ElementModel> affectedElementList)
        {
            if (item.ActionType == ActionTypeEnum.AddElement)
            {
                ElementModel elem = item.AffectedObject as ElementModel;
                MessageModel.PrintheadData printheadData = item.PrintheadData;
                if (elem != null && printheadData != null)
                {
                    PropertyList properties = new PropertyList();
                    properties.SectionIDAttributeName = "index";
                    properties.LoadXml(item.NewStatus as String);
                    elem.PrintheadData = printheadData;
                    elem.LoadData(properties,true);
                    printheadData.AddElement(elem, false);
                    printheadData.UpdateLastCreateElementBound(elem);

                    if (affectedElementList.IndexOf(elem) < 0)
                        affectedElementList.Add(elem);
                }
            }
        }
        /// <summary>
        /// Applies the NewStatus snapshot; otherwise the same as UndoModifyElement.
        /// </summary>
        private void RedoModifyElement(ActionItem item, CancelEventArgs e, List<ElementModel> affectedElementList)
        {
            if (item.ActionType == ActionTypeEnum.ModifyElement)
            {
                ElementModel elem = item.AffectedObject as ElementModel;
                PropertyList properties = new PropertyList();
                properties.LoadXml(item.NewStatus as String);
                elem.SetProperties(properties);
                if (affectedElementList.IndexOf(elem) < 0)
                    affectedElementList.Add(elem);
            }
        }

        /// <summary>
        /// Removes the element again through the printhead it is currently attached to; the
        /// recorded printhead is only checked for null. The element is not collected for
        /// reselection.
        /// </summary>
        private void RedoDeleteElement(ActionItem item, CancelEventArgs e, List<ElementModel> affectedElementList)
        {
            if (item.ActionType == ActionTypeEnum.DeleteElement)
            {
                ElementModel elem = item.AffectedObject as ElementModel;
                MessageModel.PrintheadData printheadData = item.PrintheadData;
                if (elem != null && printheadData != null)
                {
                    elem.PrintheadData.DeleteElement(elem);
                }
            }
        }

        /// <summary>
        /// Counterpart of UndoModifySubstrate using NewStatus. The current bitmap file hint and
        /// name again override the snapshot, and children are redone after the substrate itself.
        /// </summary>
        private void RedoModifySubstrate(ActionItem item, CancelEventArgs e, List<ElementModel> affectedElementList)
        {
            if (item.ActionType == ActionTypeEnum.ModifySubstrate)
            {
                SubstrateModel substrate = item.AffectedObject as SubstrateModel;
                PropertyList properties = new PropertyList();
                properties.LoadXml(item.NewStatus as String);
                MessageViewChildForm viewChild = GetMessageViewBySubstrate(substrate);
                properties.SetProperty("Substrate File Hint", viewChild.Substrate.SubstrateBmpFileHint);
                properties.SetProperty("Substrate File Name", viewChild.Substrate.SubstrateBmpFileName);
                viewChild.UpdateSubstrateNodeWithNewProperties(properties, null);
                RedoChildActions(item, e, affectedElementList);
            }
        }

        /// <summary>
        /// Applies NewStatus to the printhead and selects it.
        /// </summary>
        private void RedoModifyPrinthead(ActionItem item, CancelEventArgs e, List<ElementModel> affectedElementList)
        {
            if (item.ActionType == ActionTypeEnum.ModifyPrinthead)
            {
                MessageModel.PrintheadData printheadData = item.AffectedObject as MessageModel.PrintheadData;
                PropertyList properties = new PropertyList();
                properties.LoadXml(item.NewStatus as String);
                printheadData.SetProperties(properties);
                SelectPrintheadData(printheadData);
            }
        }

        /// <summary>
        /// Applies printer properties, redoes the children, then clears the collected elements;
        /// unlike UndoModifyPrinter it does not select the printer.
        /// </summary>
        private void RedoModifyPrinter(ActionItem item, CancelEventArgs e, List<ElementModel> affectedElementList)
        {
            if (item.ActionType == ActionTypeEnum.ModifyPrinter)
            {
                MessageModel.PrinterData printerData = item.AffectedObject as MessageModel.PrinterData;
                PropertyList properties = new PropertyList();
                properties.LoadXml(item.NewStatus as String);
                printerData.SetProperties(properties);
                RedoChildActions(item, e, affectedElementList);
                affectedElementList.Clear(); //No need to keep them
            }
        }

        /// <summary>
        /// Collects elements as UndoChildActions does, then redoes the children first to last, so
        /// [add A, modify A] redoes the add before the modify.
        /// </summary>
        private void RedoChildActions(ActionItem item, CancelEventArgs e, List<ElementModel> affectedElementList)
        {
            //Collect elements
            if (item.AffectedObject is ElementModel)
            {
                ElementModel elem = item.AffectedObject as ElementModel;
                if (affectedElementList.IndexOf(elem) < 0)
                    affectedElementList.Add(elem);
            }
            else if (item.AffectedObject is List<ElementModel>)
            {
                foreach (ElementModel elem in (item.AffectedObject as List<ElementModel>))
                {
                    if (affectedElementList.IndexOf(elem) < 0)
                        affectedElementList.Add(elem);
                }
            }

            //Redo child actions in order
            List<ActionItem> childActions = item.ChildActions;
            for (int i = 0; i < childActions.Count; i++)
            {
                RedoAction(childActions[i], e, affectedElementList);
            }
        }
        #endregion
        
        /// <summary>
        /// Read-only access to the editor's undo manager.
        /// </summary>
        public UndoManager UndoManager
        {
            get
            {
                return _undoManager;
            }
        }

        /// <summary>
        /// Reinitializes the drawing style data held statically on MessageDrawingStyle, so it
        /// applies to every editor, not only this instance.
        /// </summary>
        public static void UpdateMessageDrawingStyle()
        {
            MessageDrawingStyle.InitializeData();
        }

        #region Pdf Import control
        /// <summary>
        /// Renders one PDF page to an image file and returns its path, or an empty string on cancel
        /// or failure. The library comes from settings, and holding Control flips it: a Spire
        /// setting gives C1, and any other setting gives Spire. Names other than Spire and C1 take
        /// the C1 path, with the unmatched name passed on.
        /// </summary>
        public static string GenerateImageFromPDFPage(Form parent, string fileName, string targetFile, PrintheadModel printhead)
        {
            string pdfLib = Host.Settings.PdfImportLib;
            if (ModifierKeys.HasFlag(Keys.Control))
            {
                if (pdfLib.Equals("Spire", StringComparison.InvariantCultureIgnoreCase))
                    pdfLib = "C1";
                else
                    pdfLib = "Spire";
            }
            if (pdfLib.Equals("Spire", StringComparison.InvariantCultureIgnoreCase))
            {
                return GenerateImageFromPDFPage_Spire(pdfLib, parent, fileName, targetFile, printhead);
            }
            else if (pdfLib.Equals("C1", StringComparison.InvariantCultureIgnoreCase))
            {
                return GenerateImageFromPDFPage_C1(pdfLib, parent, fileName, targetFile, printhead);
            }
            else
            {
                return GenerateImageFromPDFPage_C1(pdfLib, parent, fileName, targetFile, printhead);
            }            
        }
        /// <summary>
        /// C1 path: loads the PDF, takes page, dpi and correction from settings, optionally shows
        /// an options dialog, exports the chosen page as JPEG at the vertical dpi, and may write a
        /// width-corrected copy. The PDF source and the exporter are disposed on every path. Errors
        /// are shown together with the PDF file name and yield an empty result.
        /// </summary>
        public static string GenerateImageFromPDFPage_C1(string pdfLib, Form parent, string fileName, string targetFile, PrintheadModel printhead)
        {
            string outFile = string.Empty;
            try
            {
                using (C1.Win.C1Document.C1PdfDocumentSource pdf = new C1.Win.C1Document.C1PdfDocumentSource())
                {
                    pdf.LoadFromFile(fileName);
                    int pageIndex = Host.Settings.PdfImportPageIndex;
                    // A stored page beyond the document's page count falls back to the first page;
                    // for example, page 5 of a 3-page PDF exports page 1.
                    if (pageIndex > pdf.PageCount)
                        pageIndex = 1;
                    int dpiY = Host.Settings.PdfImportDpiY;
                    bool pdfImportDpiCorrection = Host.Settings.PdfImportDpiCorrection;
                    string optKey = "PDFImportOptionsForm";
                    bool donotshowDlg = Host.Settings.GetDonotShowOptionDlg(optKey);
                    // Shift inverts the stored don't-show choice for this call only, so the dialog
                    // can be shown or skipped once without changing the saved setting.
                    if (Host.IsShiftKeyPressed())
                    {
                        donotshowDlg = !donotshowDlg;
                    }
                    if (!donotshowDlg)
                    {
                        using (PDFImportOptionsForm dlg = new PDFImportOptionsForm())
                        {
                            // The dialog receives the stored choice, not the Shift-inverted one,
                            // so it starts from the saved setting.
                            dlg.Initialize(pdfLib, pageIndex, dpiY, pdfImportDpiCorrection, pdf.PageCount, Host.Settings.GetDonotShowOptionDlg(optKey), printhead);
                            if (DialogResult.OK == dlg.ShowDialog(parent))
                            {
                                // Confirmed values replace the local ones and are saved for the
                                // next import.
                                pageIndex = dlg.GetData(out dpiY, out pdfImportDpiCorrection, out donotshowDlg);
                                Host.Settings.PdfImportPageIndex = pageIndex;
                                Host.Settings.PdfImportDpiY = dpiY;
                                Host.Settings.PdfImportDpiCorrection = pdfImportDpiCorrection;
                                Host.Settings.SetDonotShowOptionDlg(optKey, donotshowDlg);
                            }
                            else
                            {
                                // Cancel returns the empty string; the outer finally still
                                // restores the cursor.
                                return outFile;
                            }
                        }
                    }
                    C1.Win.C1Document.Export.ExportFilter exporter = C1.Win.C1Document.Export.ExportProvider.JpegExportProvider.NewExporter();
                    try
                    {
                        exporter.FileName = targetFile;
                        // A range from pageIndex to pageIndex exports exactly one page.
                        exporter.Range = new C1.Win.C1Document.OutputRange(pageIndex, pageIndex);
                        PrintheadTypeModel printheadType = printhead.GetPrintheadType();
                        // A dpi of zero means the printhead type's vertical dpi, rounded; for
                        // example, 299.7 becomes 300.
                        if (dpiY == 0) dpiY = (int)Math.Round(printheadType.DpiY);
                        ((C1.Win.C1Document.Export.RasterImageFilter)exporter).Resolution = dpiY;
                        // The target folder is created before export so the exporter can write
                        // into it.
                        string folder = FileIOUtility.GetPathNameFromFullPath(targetFile);
                        FileIOUtility.CreateFolder(folder);
                        if(parent != null) parent.Cursor = Cursors.WaitCursor;
                        pdf.Export(exporter);
                        // Only the first output file is used; with no output the result stays
                        // empty.
                        if (exporter.OutputFiles.Count > 0)
                        {
                            outFile = exporter.OutputFiles[0];
                            // Worked example: with DpiX 600, DpiY 300 and a page rendered 1000 px
                            // wide, the new width is 1000*600/300 = 2000. With DpiX 300 and DpiY
                            // 600 it is 1000*300/600 = 500. Either way the width is scaled by
                            // DpiX over DpiY, and the height is left unchanged.
                            if (printheadType.DpiX != printheadType.DpiY && pdfImportDpiCorrection)
                            {
                                // The exported JPEG is kept, and the corrected image is written
                                // beside it and becomes the returned path.
                                using (Bitmap org = new Bitmap(outFile))
                                {
                                    Size newsize = org.Size;
                                    if (printheadType.DpiX > printheadType.DpiY)
                                        newsize.Width = (int)Math.Round(org.Width * printheadType.DpiX / printheadType.DpiY);
                                    else
                                        newsize.Width = (int)Math.Round(org.Width * printheadType.DpiX / printheadType.DpiY);
                                    // The Bitmap(Image, Size) constructor scales the image to
                                    // newsize, whose height is still the original height.
                                    using (Bitmap target = new Bitmap(org, newsize))
                                    {
                                        // The corrected name is built from the exported file's
                                        // folder, its base name, the suffix _c and its extension.
                                        outFile = FileIOUtility.GetPathNameFromFullPath(outFile)
                                            + FileIOUtility.GetFileNameWithoutExtensionFromFullPath(outFile)
                                            + "_c"
                                            + FileIOUtility.GetFileExtensionName(outFile);
                                        target.Save(outFile, System.Drawing.Imaging.ImageFormat.Jpeg);
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Disposes the exporter even when export or correction throws, before the
                        // outer catch reports the error.
                        if (exporter != null) exporter.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // Falls back to a generic message when the exception has none and appends the PDF
                // file name; the result is reset to empty so a partly produced path is not
                // returned.
                string errmsg = ex.Message;
                if (string.IsNullOrEmpty(errmsg)) errmsg = "Failed to convert PDF to image.";
                errmsg += "\n\n" + FileIOUtility.GetFileNameFromFullPath(fileName);
                GeneralUtility.ShowError(null, errmsg, null);
                outFile = string.Empty;
            }
            finally
            {
                // Runs on success, cancel and failure alike: restores the cursor set before
                // export, then forces a garbage collection once the bitmaps and the document have
                // been released.
                if (parent != null) parent.Cursor = Cursors.Default;
                GC.Collect();
            }

            return outFile;
        }
        #endregion
    }
}

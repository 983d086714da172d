/*
 * Hosts each open document in its own page of a C1DockingTab, keeping the document in the page's
 * Tag, and relays events from the hosted views and documents to subscribers of this class.
 * Initialize must run first: it attaches the docking tab and hooks its closing, closed and
 * selection-changed events, and every other member reads that tab. AddTabPage plugs a view into a
 * new page and subscribes to the view's and the document's events. Closing a page runs the save
 * prompt in _container_TabPageClosing, then the unsubscription and document close in
 * _container_TabPageClosed. The _closing flag, set by the SafeClose methods, holds back selection
 * notifications while pages are closed in bulk.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;
using C1.Win.C1Command;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// this is a container class to take care of operations among open messages and printer configurations.
    /// 
    ///     there are two major functions in this class:
    ///     1) host each open document (a message or a printer configuration) in its own tab page
    ///     2) maintain the traffic among all the child windows typically the child window is a wrapper of a printer view or a message view. 
    ///         events raised by the child views (selection, edit, undo buffer, zoom) and by the documents (modified, saved, reloaded)
    ///         are forwarded through the events of this class.
    /// </summary>
    public class DocumentContainer
    {
        #region public events
        public event EventHandler SelectedDocumentChanged;
        /// <summary>
        /// Called from outside and after every tab switch or close. While _closing is set it does
        /// nothing, so a bulk close does not raise one selection event per removed page. Otherwise
        /// it first tells every message editor whether it holds the given document, then raises
        /// SelectedDocumentChanged with the document as sender, which is null when no tab is
        /// selected.
        /// </summary>
        public void NotifySelectedDocumentChanged(IDocument doc)
        {
            if (!_closing)
            {
                NotifyDocumentViewToActivate(doc);
                if (SelectedDocumentChanged != null) SelectedDocumentChanged(doc, null);
            }
        }

        public event EventHandler DocumentInternalSelectionChanged;
        private void NotifyDocumentInternalSelectionChanged(object sender)
        {
            // Also held back while _closing is set. The sender is whatever the caller passes: a
            // view, or the newly selected document.
            if ((DocumentInternalSelectionChanged != null) && !_closing) DocumentInternalSelectionChanged(sender, null);
        }

        public event EventHandler DocumentItemBeginEdit;
        private void NotifyDocumentItemBeginEdit(object sender, EventArgs e)
        {
            if (DocumentItemBeginEdit != null) DocumentItemBeginEdit(sender, e);
        }

        public event EventHandler DocumentModifiedFlagChangedEventHandler;
        private void NotifyDocumentModifiedFlagChanged(object sender, EventArgs e)
        {
            if (DocumentModifiedFlagChangedEventHandler != null) DocumentModifiedFlagChangedEventHandler(sender, e);
        }

        public event EventHandler DocumentClosedEventHandler;
        private void NotifyDocumentClosed(IDocument document)
        {
            if (DocumentClosedEventHandler != null) DocumentClosedEventHandler(document, null);
        }

        /// <summary>
        /// the DocumentSavedEventHandler handles the event that the message has been saved.  
        /// </summary>
        public event EventHandler DocumentSavedEventHandler;
        private void NotifyDocumentSaved(object sender, EventArgs e)
        {
            if (DocumentSavedEventHandler != null) DocumentSavedEventHandler(sender, e);
        }

        public event EventHandler PrinterConfigurationSavedEventHandler;
        private void NotifyPrinterConfigurationSaved(object sender, EventArgs e)
        {
            if (PrinterConfigurationSavedEventHandler != null) PrinterConfigurationSavedEventHandler(sender, e);
        }

        public event EventHandler DocumentReloadedEventHandler;
        private void NotifyDocumentReloaded(object sender, EventArgs e)
        {
            if (DocumentReloadedEventHandler != null) DocumentReloadedEventHandler(sender, e);
        }

        public event EventHandler UndoBufferChanged;
        private void NotifyUndoBufferChanged(object sender, EventArgs e)
        {
            if (UndoBufferChanged != null) UndoBufferChanged(sender, e);
        }

        /// <summary>
        /// Carries the location, size and element of a selection being dragged. AddTabPage wires it
        /// only for message documents.
        /// </summary>
        public event SelectionMovingByMouseDelegate SelectionMovingByMouse;
        private void NotifySelectionMovingByMouse(object sender, System.Drawing.PointF location, System.Drawing.SizeF size, ElementModel element, EventArgs e)
        {
            if (SelectionMovingByMouse != null) SelectionMovingByMouse(sender, location, size, element, e);
        }


        public event EventHandler ZoomFactorChanged;
        private void NotifyZoomFactorChanged(object sender, EventArgs e)
        {
            if (ZoomFactorChanged != null) ZoomFactorChanged(sender, e);
        }

        #region tab events
        public event EventHandler DocumentTabAdded;
        private void NotifyDocumentTabAdded(C1DockingTabPage page)
        {
            if (DocumentTabAdded != null) DocumentTabAdded(page, null);
        }

        public event EventHandler DocumentTabRemoved;
        private void NotifyDocumentTabRemoved(C1DockingTabPage page)
        {
            if (DocumentTabRemoved != null) DocumentTabRemoved(page, null);
        }
        #endregion tab events

        #endregion public events

        private C1.Win.C1Command.C1DockingTab _container;
        private IWin32Window _parentWindow;

        #region IPluginPanelChild methods
        /// <summary>
        /// Set only by SafeClose, SafeClosePrinterConfigurators and SafeCloseMessages, and cleared
        /// again on each of their return paths.
        /// </summary>
        private bool _closing = false;
        /// <summary>
        /// attaches this container to the docking tab that hosts the document pages
        /// </summary>
        /// <param name="args">
        ///     args[0] is the C1DockingTab that holds the document tab pages
        /// </param>
        public void Initialize(params object[] args)
        {
            // args[0] must be a C1DockingTab. Otherwise the as-cast yields null and the
            // subscriptions below throw.
            _container = args[0] as C1.Win.C1Command.C1DockingTab;
            _container.TabPageClosed += new C1.Win.C1Command.TabPageEventHandler(_container_TabPageClosed);
            _container.TabPageClosing += new C1.Win.C1Command.TabPageCancelEventHandler(_container_TabPageClosing);
            _container.SelectedIndexChanged += new EventHandler(_container_SelectedIndexChanged );
            // Used as the owner window for the save prompt and the save error dialogs.
            _parentWindow = _container.Parent;
         }
        #endregion IPluginPanelChild methods

        #region IDocumentContainer methods
        public bool AnyDocumentModified()
        {
            // Walks the pages by index. Pages whose Tag is not an IDocument give null and are
            // skipped.
            for (int i = 0; i < _container.TabPages.Count; i++)
            {
                IDocument document = GetTabDocument(i);
                if ((document != null) && document.IsModified()) return true;
            }
            return false;
        }

        public bool SafeClose()
        {
            _closing = true;
            // Closes pages from last to first, so removing page i does not shift the pages still
            // to be visited. Each Close runs the closing handler, where the user may cancel the
            // save prompt.
            for (int i = _container.TabPages.Count - 1; i >= 0; i--)
            {
                _container.Close(_container.TabPages[i]);
                // A page that is still present means the close was cancelled. Example: with 3
                // pages, if closing index 2 is cancelled, the count stays 3, which is greater than
                // 2, so the loop stops and pages 0 to 2 all remain.
                if (_container.TabPages.Count > i)
                {
                    // Cleared before notifying, because NotifySelectedDocumentChanged ignores
                    // calls while _closing is set.
                    _closing = false;
                    NotifySelectedDocumentChanged(_container.SelectedTab.Tag as IDocument);
                    return false;
                }
            }
            _closing = false;
            // Everything closed, so the selection is reported once, normally as null.
            NotifySelectedDocumentChanged(GetCurrentTabDocument());
            return true;
        }

        public bool SafeClosePrinterConfigurators()
        {
            _closing = true;
            // Only pages holding a PrinterModel are closed; message pages stay open. Going
            // backwards keeps the remaining indexes valid.
            for (int i = _container.TabPages.Count - 1; i >= 0; i--)
            {
                IDocument doc = GetTabDocument(_container.TabPages[i]);
                if (doc is PrinterModel)
                {
                    _container.Close(_container.TabPages[i]);
                    // Finding the document's page again means the user cancelled. In that case it
                    // returns false without reporting the selection.
                    if (GetTabPage(doc) != null)
                    {
                        _closing = false;
                        return false;
                    }
                }
            }
            _closing = false;
            NotifySelectedDocumentChanged(GetCurrentTabDocument());

            return true;
        }

        public bool SafeCloseMessages()
        {
            _closing = true;
            // Mirrors SafeClosePrinterConfigurators but closes only MessageModel pages, stopping
            // at the first page whose close is cancelled.
            for (int i = _container.TabPages.Count - 1; i >= 0; i--)
            {
                IDocument doc = GetTabDocument(_container.TabPages[i]);
                if (doc is MessageModel)
                {
                    _container.Close(_container.TabPages[i]);
                    if (GetTabPage(doc) != null)
                    {
                        _closing = false;
                        return false;
                    }
                }
            }
            _closing = false;
            NotifySelectedDocumentChanged(GetCurrentTabDocument());

            return true;
        }

        private void NotifyDocumentViewToActivate(IDocument doc)
        {
            // Each message page's view, taken as the first control on the page and cast to
            // MessageEditorForm, is told whether it holds doc. When doc is null every form gets
            // false; printer pages are skipped.
            for (int i = _container.TabPages.Count - 1; i >= 0; i--)
            {
                IDocument document = GetTabDocument(_container.TabPages[i]);
                if (document is MessageModel)
                {
                    MessageEditorForm form = GetTabDocumentView(document) as MessageEditorForm;
                    form.NotifyToActivate(document == doc);
                }
            }
        }
        #endregion IDocumentContainer methods

        #region event handlers
        private void _container_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A tab switch raises both the selected-document and the internal-selection events
            // with the new current document, or null if none is selected.
            IDocument document = GetCurrentTabDocument();
            NotifySelectedDocumentChanged(document);
            NotifyDocumentInternalSelectionChanged(document);
        }

        /// <summary>
        /// this event handler handles the scenario that the TabPage is about to be closed and the UI needs to
        /// prompt to save the document before discarding the contents.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _container_TabPageClosing(object sender, C1.Win.C1Command.TabPageCancelEventArgs e)
        {
            if (e.TabPage != null)
            {
                // this scenario only happens when a document is open and in edit mode and about to close. 
                // this event will popup a dialog to ask whether should save the modification. 
                IDocument document = e.TabPage.Tag as IDocument;

                // Only modified documents prompt. Yes saves and cancels the close if the save
                // fails (SaveDocument has already shown the error). No closes without saving.
                // Cancel keeps the page.
                if (document.IsModified())
                {
                    // The prompt text comes from a resource string formatted with the document
                    // title.
                    string saveMessage = ThisUtils.GetResourceString("DOCCONTAINER_PROMPT_SAVECHANGES", document.GetTitle());
                    DialogResult result = GeneralUtility.ShowYesNoCancel(_parentWindow, saveMessage, null);
                    if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                    else if (result == DialogResult.Yes)
                    {
                        if (!SaveDocument(document))
                            e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// this event handler is the last event fired to clean up any resources that need to be discarded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _container_TabPageClosed(object sender, C1.Win.C1Command.TabPageEventArgs e)
        {
            if (e.TabPage != null)
            {
                // Removes the same handlers that AddTabPage added, so neither the document nor its
                // view keeps a reference to this container. This handler runs both for closes made
                // by the docking tab and for CloseTabPage, which invokes it after removing the
                // page itself.
                IDocument document = e.TabPage.Tag as IDocument;
                document.DocumentModifiedFlagChangedEventHandler -= new EventHandler(document_DocumentModifiedFlagChangedEventHandler);
                document.DocumentSavedEventHander -= new EventHandler(document_DocumentSavedEventHander);
                document.DocumentReloadedEventHandler -= new EventHandler(document_DocumentReloadedEventHandler);

                // The document close and the closed notification sit inside this loop body, so
                // they run once for each control on the page. AddTabPage puts the plugged-in view
                // there.
                foreach (Control ctrl in e.TabPage.Controls)
                {
                    // remove event handler so that this container will not reference the object so that GC can clean the object memory
                    if (ctrl is IZoomView)
                    {
                        (ctrl as IZoomView).ZoomFactorChanged -= new EventHandler(messageDocView_ZoomFactorChanged);
                    }

                    // The message-only events unsubscribed here match the ones AddTabPage
                    // subscribes for message documents.
                    if (ctrl is IDocumentView)
                    {
                        IDocumentView view = ctrl as IDocumentView;

                        view.DocumentInternalSelectionChanged -= new EventHandler(docView_DocumentInternalSelectionChanged);
                        // the following events are only applied to MessageDocumentView
                        if (document.GetDocumentType() == DocumentTypeEnum.Message)
                        {
                            view.DocumentItemBeginEdit -= new EventHandler(messageDocView_DocumentItemBeginEdit);
                            view.UndoBufferChanged -= new EventHandler(messageDocView_UndoBufferChanged);
                            view.SelectionMovingByMouse -= new SelectionMovingByMouseDelegate(messageDocView_SelectionMovingByMouse);
                        }
                    }

                    // UnPlugIn comes before document.Close, so the view detaches while the
                    // document is still open.
                    if (ctrl is IPluginPanelChild)
                    {
                        (ctrl as IPluginPanelChild).UnPlugIn();
                    }

                    // close the document after the UI is notified for clean-up.
                    document.Close();

                    NotifyDocumentClosed(document);
                }

                // Clearing the Tag drops the page's reference to the document. From then on
                // GetTabPage, GetDocumentList and the lookups no longer match this page.
                e.TabPage.Tag = null;
                NotifyDocumentTabRemoved(e.TabPage);
            }
            // After removal, the selection is reported for whichever tab is now selected. During a
            // bulk close both notifications are held back by _closing.
            IDocument doc = GetCurrentTabDocument();

            NotifySelectedDocumentChanged(doc);
            NotifyDocumentInternalSelectionChanged(doc);
        }

        private void messageDocView_ZoomFactorChanged(object sender, EventArgs e)
        {
            NotifyZoomFactorChanged(sender, e);
        }

        private void messageDocView_UndoBufferChanged(object sender, EventArgs e)
        {
            NotifyUndoBufferChanged(sender, e);
        }

        private void messageDocView_SelectionMovingByMouse(object sender, System.Drawing.PointF location, System.Drawing.SizeF size, ElementModel element, EventArgs e)
        {
            NotifySelectionMovingByMouse(sender, location, size, element, e);
        }

        /// <summary>
        /// docView_DocumentModifiedFlagChanged handles the event when the modified flag is flipped. 
        /// </summary>
        /// <param name="sender">IDocument</param>
        /// <param name="e"></param>
        private void document_DocumentModifiedFlagChangedEventHandler(object sender, EventArgs e)
        {
            // Refreshes the tab text, adding or removing the " *" marker, before forwarding, so
            // subscribers already see the updated tab.
            if (sender != null && sender is IDocument)
            {
                IDocument doc = sender as IDocument;
                UpdateTabPage(doc);
            }
            NotifyDocumentModifiedFlagChanged(sender, e);
        }

        private void docView_SelectedDocumentChanged(object sender, EventArgs e)
        {
            C1DockingTabPage page = null;
            // Walks up the parent chain from the sending control to its enclosing page, falling
            // back to the selected tab if none is found. A sender that is not a Control leaves
            // page null, so the reported document is null.
            if (sender is Control)
            {
                Control ctrl = ((Control)sender).Parent;
                while (ctrl != null && !(ctrl is C1DockingTabPage)) ctrl = ctrl.Parent;
                if (ctrl == null) page = _container.SelectedTab; else page = ctrl as C1DockingTabPage;
            }
            IDocument doc = GetTabDocument(page);
            NotifySelectedDocumentChanged(doc);
        }

        private void docView_DocumentInternalSelectionChanged(object sender, EventArgs e)
        {
            NotifyDocumentInternalSelectionChanged(sender);
        }

        private void messageDocView_DocumentItemBeginEdit(object sender, EventArgs e)
        {
            NotifyDocumentItemBeginEdit(sender, e);
        }
        #endregion event handlers

        #region helper functions for interface IDocumentContainer
        public List<IDocument> GetDocumentList(DocumentTypeEnum docType)
        {
            // DocumentTypeEnum.All returns every hosted document. Results follow tab order, and
            // pages with a null Tag are skipped.
            List<IDocument> list = new List<IDocument>();
            foreach (C1DockingTabPage page in _container.TabPages)
            {
                if (page.Tag != null)
                {
                    IDocument doc = page.Tag as IDocument;
                    if (docType == DocumentTypeEnum.All || doc.GetDocumentType() == docType) list.Add(doc);
                }
            }
            return list;
        }

        public MessageModel IsPrinterUsedBySomeOpenMessage(string printerId)
        {
            // Returns the first open message, in tab order, that has a printer whose id matches
            // case-insensitively, or null if none does. printerId must not be null, since Equals
            // is called on it.
            List<IDocument> messages = GetDocumentList(DocumentTypeEnum.Message);
            foreach (IDocument doc in messages)
            {
                MessageModel msg = doc as MessageModel;
                List<PrinterModel> printers = msg.GetPrinters();
                foreach (PrinterModel printer in printers)
                {
                    if (printerId.Equals(printer.Id, StringComparison.OrdinalIgnoreCase))
                    {
                        return msg;
                    }
                }
            }
            return null;
        }

        public bool IsPrinterConfiguratorOpen(string printerId)
        {
            return IsDocumentOpen(DocumentTypeEnum.Printer, printerId);
        }

        public bool AddTabPage(IPluginPanelChild child, IDocument document)
        {
            // Returns false and changes nothing if either argument is null or a document of the
            // same type and id is already open.
            if ((document != null) && (child != null))
            {
                if (IsDocumentOpen(document))
                {
                    return false;
                }

                // create a new tab page.
                C1.Win.C1Command.C1DockingTabPage page = new C1.Win.C1Command.C1DockingTabPage();
                page.Tag = document;
                UpdateTabPage(document);

                // Non-message documents get the printer configuration tab colour for both the
                // normal and the selected state.
                if (!(document is MessageModel))
                {
                    page.TabForeColor = Host.PaintTheme.PrinterConfigurationTabColor;
                    page.TabForeColorSelected =  Host.PaintTheme.PrinterConfigurationTabColor;
                }

                // The plugin is plugged in before the page is added, so a failing plugin never
                // leaves a visible page. On failure the error is shown, the plugin is unplugged,
                // the page is removed and disposed, and the exception is rethrown.
                try
                {
                    // try to host the designer plugin into the current viewing environment. 
                    child.PlugIn(page.Controls, document);

                    // if hosting the designer plugin is successful, append the new page to the tab container
                    _container.TabPages.Add(page);
                    _container.SelectedTab = page;

                    OrionFormBase.ApplyRightToLeftLayoutForForm(child as Form);
                }
                catch (Exception ex)
                {
                    GeneralUtility.ShowError(_container, ex.ToString(), null);

                    // clean up whatever is necessary for the designer plugin.
                    child.UnPlugIn();
                    // delete the page
                    _container.TabPages.Remove(page);
                    page.Dispose();
                    page = null;
                    throw ex;
                }

                // All subscriptions, including the document's modified, saved and reloaded events,
                // are made only when the child is an IDocumentView. _container_TabPageClosed must
                // remove exactly this set.
                if (child is IDocumentView)
                {
                    IDocumentView view = child as IDocumentView;
                    view.DocumentInternalSelectionChanged += new EventHandler(docView_DocumentInternalSelectionChanged);
                    // the following events only make sense for MessageDocumentView
                    if (document.GetDocumentType() == DocumentTypeEnum.Message)
                    {
                        view.DocumentItemBeginEdit += new EventHandler(messageDocView_DocumentItemBeginEdit);
                        view.UndoBufferChanged += new EventHandler(messageDocView_UndoBufferChanged);
                        view.SelectionMovingByMouse += new SelectionMovingByMouseDelegate(messageDocView_SelectionMovingByMouse);
                    }
                    document.DocumentModifiedFlagChangedEventHandler += new EventHandler(document_DocumentModifiedFlagChangedEventHandler);
                    document.DocumentSavedEventHander += new EventHandler(document_DocumentSavedEventHander);
                    document.DocumentReloadedEventHandler += new EventHandler(document_DocumentReloadedEventHandler);

                    // the child view is used to display the document content -- the zoom factor is determined by the child view
                    // so when the child view notifies a zoom factor changed event, the PrinterDocumentContainer should notify that event
                    // in the first place.
                    if (child is IZoomView)
                    {
                        (child as IZoomView).ZoomFactorChanged += new EventHandler(messageDocView_ZoomFactorChanged);
                    }

                    // Calling the handler directly sets the tab text for the current modified
                    // state and raises DocumentModifiedFlagChanged once, so subscribers start in
                    // step.
                    document_DocumentModifiedFlagChangedEventHandler(document, null);
                }
                NotifyDocumentTabAdded(page);
                // Refreshes the title and tooltip now that the page is in the container and
                // GetTabPage can find it.
                UpdateTabPage(document);
                return true;
            }
            else
                return false;
        }

        void document_DocumentReloadedEventHandler(object sender, EventArgs e)
        {
            if (sender != null)
            {
                // Forwards the reload only when there is a sender; the sender is the document.
                NotifyDocumentReloaded(sender, e);
            }
        }

        private void document_DocumentSavedEventHander(object sender, EventArgs e)
        {
            if (sender != null)
            {
                // Forwards the save with null event args, whatever args the document passed.
                NotifyDocumentSaved(sender, null);
            }
        }

        private string GetDocumentTitleForDockingTab(IDocument doc, bool changed)
        {
            // Doubles each '&' in the title. The loop runs backwards, so an inserted character is
            // never visited again. Example: "A&B" becomes "A&&B", and a modified document becomes
            // "A&&B *".
            StringBuilder s = new StringBuilder(doc.GetTitle());
            for (int i = s.Length - 1; i >= 0; i--)
            {
                if (s[i] == '&') s.Insert(i, '&');
            }
            if (changed) s.Append(" *");
            return s.ToString();
        }

        public void UpdateTabPage(IDocument document)
        {
            if (document != null)
            {
                // Finds the page by reference. It does nothing if the document is null or not
                // hosted.
                C1DockingTabPage page = GetTabPage(document);
                if (page != null)
                {
                    page.Text = GetDocumentTitleForDockingTab(document, document.IsModified());
                    page.ToolTipText = document.GetDescription();
                }
            }
        }

        public C1.Win.C1Command.C1DockingTabPage GetTabPage(IDocument document)
        {
            foreach (C1.Win.C1Command.C1DockingTabPage page in _container.TabPages)
            {
                // Compares by reference, so only the exact hosted instance matches, not an equal
                // copy.
                if (page.Tag == document) return page;
            }
            return null;
        }

        /// <summary>
        /// this function closes the page, asking to save changes first unless noConfirmation is set
        /// </summary>
        /// <param name="page"></param>
        /// <returns>true if the page was closed</returns>
        private bool CloseTabPage(C1.Win.C1Command.C1DockingTabPage page, bool noConfirmation)
        {
            if (page != null)
            {
                // notify tab is closing
                bool cancel = false;
                // With confirmation, the closing handler runs on the container's thread through
                // Invoke with fresh args, and its Cancel result decides whether the close goes
                // ahead.
                if (!noConfirmation)
                {
                    C1.Win.C1Command.TabPageCancelEventArgs ev = new C1.Win.C1Command.TabPageCancelEventArgs(page);
                    ((Control)_container).Invoke(new C1.Win.C1Command.TabPageCancelEventHandler(_container_TabPageClosing), new object[] { _container, ev });
                    cancel = ev.Cancel;
                }

                // notify tab closed
                if (!cancel)
                {
                    // The page is removed before the closed handler runs, so the handler's
                    // selection report already sees the remaining pages.
                    _container.TabPages.Remove(page);
                    C1.Win.C1Command.TabPageEventArgs ev = new C1.Win.C1Command.TabPageEventArgs(page);
                    ((Control)_container).Invoke(new C1.Win.C1Command.TabPageEventHandler(_container_TabPageClosed), new object[] { _container, ev });
                    return true;
                }
            }
            return false;
        }

        public int GetTabDocumentCount()
        {
            // Counts every page, including pages without a document.
            return _container.TabPages.Count;
        }

        public IDocument GetTabDocument(int index)
        {
            // index must be a valid page index of the docking tab.
            return GetTabDocument(_container.TabPages[index]);
        }

        public IDocument GetTabDocument(C1.Win.C1Command.C1DockingTabPage page)
        {
            // Null for a null page or for a Tag that is not an IDocument.
            if (page != null) return page.Tag as IDocument;
            else
                return null;
        }

        public bool CloseTabDocument(IDocument document)
        {
            return CloseTabDocument(document, false, false);
        }

        public bool CloseTabDocument(IDocument document, bool noConfirmation, bool discardChanges = false)
        {
            if (document != null)
            {
                // With noConfirmation and without discardChanges, a modified document is saved
                // without asking. If the save fails, it returns false and the page stays open.
                // With both flags set, changes are dropped silently. Without noConfirmation, the
                // closing handler prompts instead.
                if (noConfirmation && !discardChanges && document.IsModified())
                {
                    if (!SaveDocument(document)) return false;
                }
                C1.Win.C1Command.C1DockingTabPage page = GetTabPage(document);
                // Returns false when the document is not hosted in any page.
                if (page != null) { return CloseTabPage(page, noConfirmation); }
            }
            return false;
        }

        private bool SaveDocument(IDocument document)
        {
            try
            {
                // Any exception from Save turns into false, which callers use to keep the page
                // open.
                document.Save();
                // Only printer configurations raise the extra PrinterConfigurationSaved event
                // here. The general saved event comes from the document's own event through
                // document_DocumentSavedEventHander.
                if (document is PrinterModel)
                {
                    NotifyPrinterConfigurationSaved(document, null);
                }
            }
            catch (Exception ex)
            {
                // Shows the exception message only when it has one. In either case the save counts
                // as failed.
                if (ex.Message != String.Empty)
                {
                    GeneralUtility.ShowError(_parentWindow, ex.Message, null);
                }
                return false;
            }
            return true;

        }

        public IDocument GetCurrentTabDocument()
        {
            // Null when no tab is selected.
            return GetTabDocument(_container.SelectedTab);
        }

        public Control GetTabDocumentView(IDocument document)
        {
            C1DockingTabPage page = GetTabPage(document);
            if (page != null)
            {
                // The view is taken to be the first control on the page, as placed by the plugin
                // in AddTabPage.
                return page.Controls[0];
            }
            else
                return null;
        }

        public Control GetCurrentTabDocumentView()
        {
            IDocument document = GetCurrentTabDocument();
            if (document != null)
            {
                // Null when no tab is selected or the selected page holds no document.
                return GetTabDocumentView(document);
            }
            else
                return null;
        }

        public bool ExistsDocumentTitle(DocumentTypeEnum docType, String docTitle)
        {
            foreach (C1DockingTabPage page in _container.TabPages)
            {
                IDocument doc = GetTabDocument(page);
                // Matches on document type and case-insensitive title. Example: "Label" equals an
                // open "LABEL" of the same type.
                if ((doc != null) &&
                    (doc.GetDocumentType() == docType) &&
                    doc.GetTitle().Equals(docTitle, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        public bool ActivateDocument(DocumentTypeEnum docType, string docId)
        {
            foreach (C1DockingTabPage page in _container.TabPages)
            {
                IDocument doc = GetTabDocument(page);
                if ((doc != null) &&
                    (doc.GetDocumentType() == docType) &&
                    doc.GetDocumentId().Equals(docId, StringComparison.OrdinalIgnoreCase))
                {
                    // force to activate the document
                    _container.SelectedTab = page;
                    return true;
                }
            }

            return false;
        }

        public IDocument GetDocument(DocumentTypeEnum docType, string docId)
        {
            foreach (C1DockingTabPage page in _container.TabPages)
            {
                IDocument doc = GetTabDocument(page);
                // Returns the first match in tab order. Ids differing only in case count as the
                // same document.
                if ((doc != null) &&
                    (doc.GetDocumentType() == docType) &&
                    doc.GetDocumentId().Equals(docId, StringComparison.OrdinalIgnoreCase))
                    return doc;
            }

            return null;
        }

        public bool IsDocumentOpen(DocumentTypeEnum docType, string docId)
        {
            // Shares GetDocument's matching rule, which AddTabPage relies on to refuse duplicates.
            return (GetDocument(docType, docId) != null);
        }

        public bool IsDocumentOpen(IDocument doc)
        {
            // A null document counts as not open.
            if (doc != null) return IsDocumentOpen(doc.GetDocumentType(), doc.GetDocumentId());
            else
                return false;
        }

        #endregion helper functions for interface IDocumentContainer
    }
}

/*
 * Hosts a message editor in its own ribbon window and keeps that ribbon in step with the editor
 * and with a host ribbon. The constructor stores the host ribbon, editor, printer and connection
 * panel. Load fetches the document, copies captions and item lists from the host's message tab
 * group, then subscribes to editor, document and clipboard events. Shown sets the title and runs a
 * first ribbon refresh. Closing asks whether to save a modified message, and Closed hides the
 * property window and unsubscribes. While code writes ribbon values, _ribbonDataInUpdating is set
 * and then put back to its earlier value.
 */
#region using

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

#endregion

namespace NorleRio.Orion.UIMessageEditor
{
    public partial class MessageEditorContainerForm : C1.Win.C1Ribbon.C1RibbonForm
    {
        #region Private members

        /// <summary>
        /// Host ribbon that supplies the localized captions; it is null if the constructor argument
        /// is not a ribbon, and InitializeUI reads it without a check.
        /// </summary>
        private C1.Win.C1Ribbon.C1Ribbon _hostRibbon = null;
        private NorleRio.Orion.UI.MessageEditorForm _editor = null;
        /// <summary>
        /// Set from the editor in Load, so the title, closing and handler code that reads it relies
        /// on Load having run first.
        /// </summary>
        private NorleRio.Orion.Model.MessageModel _message = null;
        private NorleRio.Orion.Model.PrinterModel _printer = null;

        /// <summary>
        /// Set while ribbon values are being written by code; callers save and restore the old
        /// value so a nested update does not clear it early.
        /// </summary>
        private bool _ribbonDataInUpdating = false;

        private NorleRio.Orion.Model.IPrinterConnectionPanel _connectionPanel = null;

        /// <summary>
        /// Designer caption captured before any change and later used as a format string, with {0}
        /// replaced by the message name.
        /// </summary>
        private string _windowTitle = string.Empty;

        /// <summary>
        /// Reported to the caller through IsMessageSaved and IsMessagePrinted; the constructor
        /// resets both to false.
        /// </summary>
        private bool _messageSaved = false;
        private bool _messagePrinted = false;

        private ElementPropertyContainerModelessForm _elementPropContainer = null;

        private PrintheadTypeModel _lastSelectedPrintheadType = null;
        private bool _lastSupportedTrueTypeFont = false;
        private List<C1.Win.C1Ribbon.RibbonButton> _trueTypeFontList = null;
        private Image _buttonImage_TrueTypeFont = null;
        private Image _buttonImage_Checked = null;

        #endregion

        #region constructors/destructor

        /// <summary>
        /// Only runs the designer setup; the public constructor chains to it so the controls exist
        /// before any field is set.
        /// </summary>
        private MessageEditorContainerForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// hostRibbon is typed as object and converted with "as", so any other type leaves
        /// _hostRibbon null.
        /// </summary>
        public MessageEditorContainerForm(object hostRibbon, MessageEditorForm editor, PrinterModel printer, NorleRio.Orion.Model.IPrinterConnectionPanel connectionPanel)
            : this()
        {
            _hostRibbon = hostRibbon as C1.Win.C1Ribbon.C1Ribbon;
            _editor = editor;
            _printer = printer;
            _message = null;
            // Text still holds the designer caption here, and UpdateWindowTitle later overwrites
            // Text, so the template must be kept now.
            _windowTitle = this.Text;
            _connectionPanel = connectionPanel;
            _messageSaved = false;
            _messagePrinted = false;
            ApplyRightToLeftLayoutForForm();
        }

        #endregion

        #region Public properties

        public Panel EditorContainer
        {
            get { return panelEditor; }
        }

        public bool IsMessageSaved
        {
            get { return _messageSaved; }
        }

        public bool IsMessagePrinted
        {
            get { return _messagePrinted; }
        }

        #endregion

        #region Form events

        /// <summary>
        /// The document must be fetched before the handlers are attached, because that step
        /// subscribes to the document's modified-flag event.
        /// </summary>
        private void MessageEditorRibbonForm_Load(object sender, EventArgs e)
        {
            _message = _editor.GetDocument();
            InitializeUI();
            AttachMessageEditorEventHandlers();
        }

        /// <summary>
        /// Calling the selection handler directly fills the ribbon for the starting selection
        /// without waiting for a selection change.
        /// </summary>
        private void MessageEditorContainerForm_Shown(object sender, EventArgs e)
        {
            UpdateWindowTitle();
            _docView_DocumentInternalSelectionChanged(sender, e);
        }

        private void MessageEditorContainerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a modified message prompts: Cancel keeps the form open, Yes saves first, and No
            // closes without saving.
            if (_message.IsModified())
            {
                string sDoNotPromptForSave = UIFactory.GetResourceString("DOCCONTAINER_PROMPT_SAVECHANGES", _message.GetTitle());

                DialogResult res = GeneralUtility.ShowYesNoCancel(this, sDoNotPromptForSave, null);
                if (res == DialogResult.Cancel)
                    e.Cancel = true;
                else if (res == DialogResult.Yes)
                {
                    // A save that returns false cancels the close, so the window stays open and
                    // the changes remain.
                    if (SaveMessage(_message, null, false) == false)
                        e.Cancel = true;
                }
            }
        }

        private void MessageEditorContainerForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            HideElementProperties();    // Mono leaves the owned property window open when the dialog closes
            DetachMessageEditorEventHandlers();
        }
        #endregion

        #region MessageEditor events

        /// <summary>
        /// A null sender means a direct call and always reads the editor's zoom; otherwise only a
        /// change from the editor's selected view is used, and in any other case the value stays
        /// 100.
        /// </summary>
        private void _docView_ZoomFactorChanged(object sender, EventArgs e)
        {
            float fCurrentZoomFactor = 100.0f;
            if (sender != null)
            {
                if (_editor != null && _editor.SelectedView == sender)
                {
                    fCurrentZoomFactor = _editor.ZoomFactor;
                }
            }
            else
            {
                if (_editor != null)
                {
                    fCurrentZoomFactor = _editor.ZoomFactor;
                }
            }

            bool bRibbonDataInUpdating = _ribbonDataInUpdating;
            _ribbonDataInUpdating = true;

            ribbonTrackBar_ZoomFactor.Value = ZoomFactorToTrackBarValue(fCurrentZoomFactor);
            // The label shows the rounded whole percent, so a zoom of 133.3 gives "133%".
            ribbonLabel_ZoomFactor.Text = string.Format("{0}%", (int)Math.Round(fCurrentZoomFactor, 0));

            _ribbonDataInUpdating = bRibbonDataInUpdating;
        }
       
        private void _document_DocumentModifiedFlagChangedEventHandler(object sender, EventArgs e)
        {
            UpdateWindowTitle();
        }

        /// <summary>
        /// The location and size arrive in inches, since millimetres scale by 25.4 and centimetres
        /// by 2.54; for example X = 1.5 gives "38.1 mm" with one decimal or "3.81 cm" with two.
        /// </summary>
        private void _docView_SelectionMovingByMouse(object sender, PointF location, SizeF size, ElementModel element, EventArgs e)
        {
            double x = 0;
            double y = 0;
            double cx = 0;
            double cy = 0;
            int decimals = 2;
            string unitSign = "\"";

            // A null sender, or a unit other than the three handled, leaves every value at zero
            // and shows it as inches with two decimals.
            if (sender != null)
            {
                if (Host.Settings.MeasureUnit == MeasureUnitEnum.Inches)
                {
                    x = location.X;
                    y = location.Y;
                    cx = size.Width;
                    cy = size.Height;
                    decimals = 2;
                    unitSign = "\"";
                }
                else if (Host.Settings.MeasureUnit == MeasureUnitEnum.Millimeters)
                {
                    x = location.X * 25.4;
                    y = location.Y * 25.4;
                    cx = size.Width * 25.4;
                    cy = size.Height * 25.4;
                    decimals = 1;
                    unitSign = " mm";
                }
                else if (Host.Settings.MeasureUnit == MeasureUnitEnum.Centimeters)
                {
                    x = location.X * 2.54;
                    y = location.Y * 2.54;
                    cx = size.Width * 2.54;
                    cy = size.Height * 2.54;
                    decimals = 2;
                    unitSign = " cm";
                }
                
            }

            // For example, 2 decimals gives the format "F2", so 0.5 prints as "0.50".
            string formatType = "F" + decimals;

            // The resource strings are expected to hold three placeholders: two numbers and the
            // unit sign.
            ribbonLabel_Position.Text = string.Format(ThisUtils.GetResourceString("RIBBON_STATUS_POSITION"), x.ToString(formatType), y.ToString(formatType), unitSign);
            ribbonLabel_Size.Text = string.Format(ThisUtils.GetResourceString("RIBBON_STATUS_SIZE"), cx.ToString(formatType), cy.ToString(formatType), unitSign);
            
            if (element != null)
            {
                // The tooltip and size box show the element's raw integer bound, not the converted
                // display units.
                Rectangle rectBound = element.Bound;
                ribbonLabel_Size.ToolTip = string.Format("X={0} Y={1} CX={2} CY={3}", rectBound.Left, rectBound.Top, rectBound.Width, rectBound.Height);
                ribbonTextBox_Element_Size.Text = string.Format("{0} x {1}", rectBound.Width, rectBound.Height);
            }
            else
                ribbonLabel_Size.ToolTip = string.Empty;
        }

        private void _docView_UndoBufferChanged(object sender, EventArgs e)
        {
            UpdateRibbonUndoRedoStatus();
        }

        private void _docView_DocumentItemBeginEdit(object sender, EventArgs e)
        {
            ShowElementProperties(sender as ElementModel, _editor);
        }

        /// <summary>
        /// The layout is suspended so the ribbon redraws once after all changes. Any exception from
        /// the status update is swallowed, and the finally block still restores the flag and
        /// layout.
        /// </summary>
        private void _docView_DocumentInternalSelectionChanged(object sender, EventArgs e)
        {
            mainRibbon.SuspendLayout();
            mainRibbon.BeginUpdate();

            bool bRibbonDataInUpdating = _ribbonDataInUpdating;
            try
            {
                _ribbonDataInUpdating = true;
                UpdateRibbonStatusForMessageDocumentSelectionChange();
            }
            catch { }
            finally
            {
                _ribbonDataInUpdating = bRibbonDataInUpdating;
                mainRibbon.EndUpdate();
                mainRibbon.ResumeLayout();
            }
        }

        private void clipboardMonitor_ClipboardChanged(object sender, ClipboardChangedEventArgs e)
        {
            NorleRio.Orion.Model.MessageModel.PrintheadData data = _editor.GetCurrentPrintheadData();

            // Paste is enabled only when print head data exists, its CopyOfHead is 0, and the
            // editor reports usable clipboard data.
            this.ribbonButton_Clipboard_Paste.Enabled = data != null && data.CopyOfHead == 0 && _editor.IsClipboardDataAvailable();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Searches every tab of the host's message contextual group and returns the first group
        /// whose name matches, ignoring case, or null if none does. For example, "groupClipboard"
        /// matches a host group named "GROUPCLIPBOARD".
        /// </summary>
        private C1.Win.C1Ribbon.RibbonGroup GetHostRibbonGroup(string name)
        {
            foreach (C1.Win.C1Ribbon.RibbonTab tab in _hostRibbon.ContextualTabGroups["ribbonContextualTabGroup_Message"].Tabs)
            {
                foreach (C1.Win.C1Ribbon.RibbonGroup group in tab.Groups)
                {
                    if (name.Equals(group.Name, StringComparison.InvariantCultureIgnoreCase))
                        return group;
                }
            }
            return null;
        }

        /// <summary>
        /// Updates are batched and ended in a finally block, so the ribbon is not left suspended if
        /// a lookup throws.
        /// </summary>
        private void InitializeUI()
        {
            mainRibbon.BeginUpdate();
            mainRibbon.SuspendLayout();
            try
            {
                foreach (C1.Win.C1Ribbon.RibbonTab tab in mainRibbon.Tabs)
                {
                    // Looked up by the local tab's name, so every local tab needs a host tab with
                    // the same name.
                    C1.Win.C1Ribbon.RibbonTab srcTab = _hostRibbon.ContextualTabGroups["ribbonContextualTabGroup_Message"].Tabs[tab.Name];
                    tab.Text = srcTab.Text;

                    foreach (C1.Win.C1Ribbon.RibbonGroup group in tab.Groups)
                    {
                        // Groups are matched by name across all host tabs, not only the tab with
                        // the same name, and a group with no match keeps its designer text.
                        C1.Win.C1Ribbon.RibbonGroup srcGroup = GetHostRibbonGroup(group.Name);
                        if (srcGroup != null)
                        {
                            group.Text = srcGroup.Text;
                            UpdateRibbonItemText(group.Items, srcGroup.Items);
                        }
                    }
                }
                UpdateVisualStyle();
            }
            finally
            {
                mainRibbon.ResumeLayout();
                mainRibbon.EndUpdate();
            }

            if (_printer != null)
            {
                // The status label shows the printer's display name and IP joined by " - ", and
                // only when a printer was given.
                ribbonLabel_Status.Text = _printer.DisplayInfoName + " - " + _printer.IP;
            }
        }

        /// <summary>
        /// Takes effect only when the shared right-to-left switch is on; the culture check then
        /// sets both properties together, and any failure leaves the layout as it is.
        /// </summary>
        protected void ApplyRightToLeftLayoutForForm()
        {
            if (NorleRio.Orion.UI.OrionFormBase.EnableRightToLeftLayout)
            {
                try
                {
                    if (Application.CurrentCulture.TextInfo.IsRightToLeft)
                    {
                        this.RightToLeft = RightToLeft.Yes;
                        this.RightToLeftLayout = true;
                    }
                    else
                    {
                        this.RightToLeftLayout = false;
                        this.RightToLeft = RightToLeft.No;
                    }
                }
                catch { }
            }
        }

        private static C1.Win.C1Ribbon.VisualStyle GetRibbonVisualStyle()
        {
            C1.Win.C1Ribbon.VisualStyle result;
            // TryParse without the ignore-case flag needs the theme name to match an enum member
            // exactly; any other text falls back to a fixed style.
            if (Enum.TryParse<C1.Win.C1Ribbon.VisualStyle>(Host.PaintTheme.RibbonVisualStyle, out result) == false)
            {
                result = (C1.Win.C1Ribbon.VisualStyle)5;
            }
            return result;
        }

        private void UpdateVisualStyle()
        {
            // The form and its ribbon get the same style, so the title bar and ribbon stay
            // consistent.
            VisualStyle = mainRibbon.VisualStyle = GetRibbonVisualStyle();
            this.mainRibbon.TitleBar.Modified = true;

            if (mainRibbon.VisualStyle == C1.Win.C1Ribbon.VisualStyle.Office2007)
            {
                // The Office 2007 style also gets the blue, light color scheme applied.
                C1.Win.C1Ribbon.RibbonStyle.UpdateInstance(C1.Win.C1Ribbon.ThemeColor.Blue, C1.Win.C1Ribbon.ThemeLightness.Light);
            }
        }

        /// <summary>
        /// For each target item, the first source item with the same name supplies its tooltip and
        /// text. The source is cast to the target's type, so items with the same name must also
        /// have the same kind. Menus recurse into their children, combo boxes and galleries rebuild
        /// their item lists, and unmatched target items stay unchanged.
        /// </summary>
        private void UpdateRibbonItemText(C1.Win.C1Ribbon.RibbonItemCollection tgt, C1.Win.C1Ribbon.RibbonItemCollection src)
        {
            foreach (C1.Win.C1Ribbon.RibbonItem item in tgt)
            {
                foreach (C1.Win.C1Ribbon.RibbonItem scritem in src)
                {
                    if (item.Name == scritem.Name)
                    {
                        item.ToolTip = scritem.ToolTip;
                        if (item is C1.Win.C1Ribbon.RibbonButton)
                        {
                            (item as C1.Win.C1Ribbon.RibbonButton).Text = (scritem as C1.Win.C1Ribbon.RibbonButton).Text;
                        }
                        else if (item is C1.Win.C1Ribbon.RibbonMenu)
                        {
                            (item as C1.Win.C1Ribbon.RibbonMenu).Text = (scritem as C1.Win.C1Ribbon.RibbonMenu).Text;
                            UpdateRibbonItemText((item as C1.Win.C1Ribbon.RibbonMenu).Items, (scritem as C1.Win.C1Ribbon.RibbonMenu).Items);
                        }
                        else if (item is C1.Win.C1Ribbon.RibbonLabel)
                        {
                            (item as C1.Win.C1Ribbon.RibbonLabel).Text = (scritem as C1.Win.C1Ribbon.RibbonLabel).Text;
                        }
                        else if (item is C1.Win.C1Ribbon.RibbonNumericBox)
                        {
                            (item as C1.Win.C1Ribbon.RibbonNumericBox).Label = (scritem as C1.Win.C1Ribbon.RibbonNumericBox).Label;
                            (item as C1.Win.C1Ribbon.RibbonNumericBox).LabelWidth = (scritem as C1.Win.C1Ribbon.RibbonNumericBox).LabelWidth;
                        }
                        else if (item is C1.Win.C1Ribbon.RibbonComboBox)
                        {
                            C1.Win.C1Ribbon.RibbonComboBox tgtCombo = item as C1.Win.C1Ribbon.RibbonComboBox;
                            C1.Win.C1Ribbon.RibbonComboBox srcCombo = scritem as C1.Win.C1Ribbon.RibbonComboBox;
                            tgtCombo.Label = srcCombo.Label;
                            tgtCombo.LabelWidth = srcCombo.LabelWidth;

                            // The old items are disposed before the copy, so repeated calls do not
                            // pile up entries; each new button keeps the source item's text and
                            // Tag.
                            tgtCombo.Items.ClearAndDisposeItems();
                            foreach (C1.Win.C1Ribbon.RibbonItem srcItem in srcCombo.Items)
                            {
                                C1.Win.C1Ribbon.RibbonButton button = new C1.Win.C1Ribbon.RibbonButton((srcItem as C1.Win.C1Ribbon.RibbonButton).Text);
                                button.Tag = srcItem.Tag;
                                tgtCombo.Items.Add(button);
                            }
                        }
                        else if (item is C1.Win.C1Ribbon.RibbonGallery)
                        {
                            C1.Win.C1Ribbon.RibbonGallery tgtGallery = item as C1.Win.C1Ribbon.RibbonGallery;
                            C1.Win.C1Ribbon.RibbonGallery srcGallery = scritem as C1.Win.C1Ribbon.RibbonGallery;
                            tgtGallery.Text = srcGallery.Text;
                            tgtGallery.ItemSize = srcGallery.ItemSize;
                            tgtGallery.ItemSpacing = srcGallery.ItemSpacing;
                            tgtGallery.VisibleItems = srcGallery.VisibleItems;
                            tgtGallery.Visible = srcGallery.Visible;

                            // Gallery items are recreated rather than shared, each one copying the
                            // source item's text, image, image key and Tag.
                            tgtGallery.Items.ClearAndDisposeItems();
                            foreach (C1.Win.C1Ribbon.RibbonGalleryItem srcItem in srcGallery.Items)
                            {
                                C1.Win.C1Ribbon.RibbonGalleryItem galleryItem = new C1.Win.C1Ribbon.RibbonGalleryItem(srcItem.Text, srcItem.LargeImage);
                                galleryItem.Tag = srcItem.Tag;
                                galleryItem.LargeImageKey = srcItem.LargeImageKey;

                                // Every recreated item is wired to the same click handler, which
                                // reads the copied Tag.
                                galleryItem.Click += ribbonGallery_GraphicGalleryItem_Clicked;
                                tgtGallery.Items.Add(galleryItem);
                            }
                        }
                        // Stops at the first source item with a matching name.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// For example, the template "Editor - {0}" with the message "Label1" becomes "Editor -
        /// Label1 *" while the message is modified.
        /// </summary>
        private void UpdateWindowTitle()
        {
            string strTitle = string.Format(_windowTitle, _message.MessageName);
            if (_message.IsModified())
                strTitle += " *";

            this.Text = strTitle;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Every subscription here has a matching removal in DetachMessageEditorEventHandlers,
        /// which runs when the form closes.
        /// </summary>
        private void AttachMessageEditorEventHandlers()
        {
            _editor.DocumentInternalSelectionChanged += new EventHandler(_docView_DocumentInternalSelectionChanged);
            _editor.DocumentItemBeginEdit += new EventHandler(_docView_DocumentItemBeginEdit);
            _editor.UndoBufferChanged += new EventHandler(_docView_UndoBufferChanged);
            _editor.SelectionMovingByMouse += new SelectionMovingByMouseDelegate(_docView_SelectionMovingByMouse);

            _editor.ZoomFactorChanged += new EventHandler(_docView_ZoomFactorChanged);

            _message.DocumentModifiedFlagChangedEventHandler += new EventHandler(_document_DocumentModifiedFlagChangedEventHandler);
            // Called once by hand so the title is correct before any change to the modified flag.
            _document_DocumentModifiedFlagChangedEventHandler(_message, null);

            ClipboardMonitor clipboardMonitor = ClipboardMonitor.GetInstance();
            clipboardMonitor.ClipboardChanged += new EventHandler<ClipboardChangedEventArgs>(clipboardMonitor_ClipboardChanged);
            // Called with null arguments to set the paste button's starting state from the current
            // clipboard.
            clipboardMonitor_ClipboardChanged(null, null);
        }

        /// <summary>
        /// Each "-=" with a new delegate removes the earlier one because delegates with the same
        /// target and method compare equal. The clipboard monitor is a shared instance, so if this
        /// form stayed subscribed the monitor would keep the closed form alive.
        /// </summary>
        private void DetachMessageEditorEventHandlers()
        {
            _editor.DocumentInternalSelectionChanged -= new EventHandler(_docView_DocumentInternalSelectionChanged);
            _editor.DocumentItemBeginEdit -= new EventHandler(_docView_DocumentItemBeginEdit);
            _editor.UndoBufferChanged -= new EventHandler(_docView_UndoBufferChanged);
            _editor.SelectionMovingByMouse -= new SelectionMovingByMouseDelegate(_docView_SelectionMovingByMouse);

            _message.DocumentModifiedFlagChangedEventHandler -= new EventHandler(_document_DocumentModifiedFlagChangedEventHandler);

            if (_editor != null)
            {
                ((IZoomView)_editor).ZoomFactorChanged -= new EventHandler(_docView_ZoomFactorChanged);
            }

            ClipboardMonitor clipboardMonitor = ClipboardMonitor.GetInstance();
            clipboardMonitor.ClipboardChanged -= new EventHandler<ClipboardChangedEventArgs>(clipboardMonitor_ClipboardChanged);
        }

        #endregion
    }
}

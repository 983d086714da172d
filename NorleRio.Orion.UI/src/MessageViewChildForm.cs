/*
 * Displays one message's printhead layout on a MindFusion diagram and keeps the host informed of
 * what the user selects or drags. The printhead data in _printheadDataList and the nodes in
 * _printheadNodes are matched by reference, and _selectedPrintheadIndex picks the highlighted
 * lane. Selection-change requests are counted and raised later from a timer tick, so a burst of
 * requests produces one event. Drag notifications go out at once: each element's jet bound is
 * converted to physical inches, the bounds are unioned, and X is mirrored when the printheads sit
 * on the right. Host settings and language changes refresh only the affected parts of the diagram.
 */
#region - Imports ----------------------------------------------------------------
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Collections;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using MindFusion.Diagramming.Layout;
using MindFusion.Drawing;
using NorleRio.Orion.Model;
using NorleRio.Orion.MessageConverter;
using NorleRio.Orion.Utility;
#endregion

namespace NorleRio.Orion.UI
{
    public partial class MessageViewChildForm : Form, IPluginPanelChild,  IZoomView
    {
        #region - Private Fields ---------------------------------------------------
        private MessageModel _message = null;
        /// <summary>
        /// Set once by the view-index constructor and exposed read-only through ViewIndex.
        /// </summary>
        private int _viewIndex = 0;
        /// <summary>
        /// Read by IsPrintheadOnRight and for the substrate size in mouse notifications, so it must
        /// be set before either runs.
        /// </summary>
        private SubstrateModel _substrate = null;
        /// <summary>
        /// Only the view-index constructor creates this list. SelectedPrintheadIndex,
        /// GetPrintheadDataByIndex and GetPrintheadDataIndex all use positions in it.
        /// </summary>
        private List<MessageModel.PrintheadData> _printheadDataList = null;
        /// <summary>
        /// The setter keeps this inside the bounds of _printheadDataList. It starts at 0, even when
        /// the list is empty.
        /// </summary>
        private int _selectedPrintheadIndex = 0;
        private double _printheadAreaTop = 0;
        private double _printheadAreaBottom = 0;
        /// <summary>
        /// While true, NotifySelectionChangedEventHandler returns at once: it neither scrolls,
        /// notifies drag listeners nor increments the pending count.
        /// </summary>
        private bool _suspendSelectionChangedEventHandler = false;
        // number of selection changed notification waiting for dispatching 
        private int _selectionChangedNotificationCount = 0;
        private ShapeNode _substrateNode = null;
        private ShapeNode _photocellNode = null;
        /// <summary>
        /// GetPrintheadNode looks up nodes here by comparing each node's PrintheadData with ==.
        /// </summary>
        private List<OrionPrintheadNode> _printheadNodes = null;
        #endregion
        #region - Public Events ----------------------------------------------------
        // SelectionChangedEventHandler will be raised when MessageView detect the
        // selection changed on the diagram surface, use NotifySelectionChangedEventHandler
        // to raise this event externally.
        public event EventHandler<NodeEventArgs> SelectionChangedEventHandler;
        /// <summary>
        /// Does not raise SelectionChangedEventHandler itself; it increments a counter that the
        /// timer tick drains. For example, three calls before one tick leave the count at 3, the
        /// tick raises one event, and the count returns to 0. Drag listeners are still updated
        /// immediately on every call.
        /// </summary>
        public void NotifySelectionChangedEventHandler(Object sender, bool ensureActiveItemVisible)
        {
            if (_suspendSelectionChangedEventHandler) return;
            if (ensureActiveItemVisible)
            {
                EnsureActiveItemVisible();
            }
            // Uses the diagram's active item, so the reported position follows the active node,
            // not the node that triggered the call.
            NotifyElementSelectionMovingByMouse(diagram.ActiveItem);
            _selectionChangedNotificationCount++;
        }

        /// <summary>
        /// Raises at most one event per tick, and only when requests are pending. The tick's own
        /// sender is passed on.
        /// </summary>
        private void selectionChangeTimer_Tick(object sender, EventArgs e)
        {
            if (_selectionChangedNotificationCount > 0)
            {
                // Subscribers receive null arguments and must query the view for the current
                // selection themselves.
                if (SelectionChangedEventHandler != null) SelectionChangedEventHandler(sender, null);
                // Reset even when no handler is attached, so requests made with no subscriber are
                // dropped rather than queued.
                _selectionChangedNotificationCount = 0;
            }
        }
        // SelectionMovingByMouse event will be raised when the user changed the diagram
        // item by dragging the element from inside the diagram.
        // Notify BMPEditorForm to update the position and length, so that the user could 
        // see the exact position of the selection after releasing the mouse.
        public event SelectionMovingByMouseDelegate SelectionMovingByMouse;
        /// <summary>
        /// Takes one of two paths. If the active item is an element node, it reports the union of
        /// all selected element bounds, locked ones included, in inches. Otherwise, for a shape
        /// being drawn with an element tool, it reports the mouse position in inches together with
        /// the substrate size.
        /// </summary>
        private void NotifyElementSelectionMovingByMouse(DiagramItem node)
        {
            if (SelectionMovingByMouse != null)
            {
                // user moving an element from inside the diagram
                if (node is OrionElementNode)
                {
                    // The active node comes first in this list, but the union does not depend on
                    // order.
                    List<OrionElementNode> nodeList = GetSelectedElementNodes(true);
                    // A zero width marks the accumulator as unset, so the first rectangle is
                    // copied instead of unioned. Unioning (1,1,2,1) with the empty (0,0,0,0) would
                    // give (0,0,3,2) and wrongly include the origin. A node whose converted width
                    // is zero also leaves it unset, and the next node replaces it.
                    RectangleF length = new RectangleF(0, 0, 0, 0); // length in inch
                    foreach (OrionElementNode currNode in nodeList)
                    {
                        Rectangle bound = currNode.Element.Bound;
                        // Each element is converted by its own printhead's data, so a selection
                        // that spans several printheads is measured consistently.
                        MessageModel.PrintheadData printheadData = currNode.Element.PrintheadData;
                        // location and size in SBUG
                        PointF newLocation = PrintheadJetLocationToPhysicalLocation(printheadData, bound.Location);
                        SizeF newSize = PrintheadJetSizeToPhysicalSize(printheadData, bound.Size);
                        // convert to inch length
                        RectangleF newLength = new RectangleF(newLocation, newSize);
                        // ElementOffsetY is divided by Host.ScreenDpiY before it is added, so the
                        // printhead's vertical offset is in the same units as the converted
                        // rectangle.
                        newLength.Y += printheadData.ElementOffsetY / Host.ScreenDpiY;
                        if (length.Width == 0) length = newLength;
                        else length = System.Drawing.RectangleF.Union(length, newLength);
                    }
                    // invert X axis value if the printheads are installed on the right side of the substrate
                    if (IsPrintheadOnRight())
                    {
                        // Only the location is negated and the width is kept. For example, X = 2.5
                        // becomes -2.5 with the same width.
                        length.X = -length.X;
                    }
                    // The element reported is the active node's element, even when the union
                    // covers several selected nodes.
                    SelectionMovingByMouse(this, length.Location, length.Size, (node as OrionElementNode).Element, null);
                }
                // user moving the shape of the new element when using element tools
                else
                {
                    // The screen mouse position is mapped to view client coordinates, then to
                    // diagram document coordinates, and each axis is divided by its own screen
                    // DPI. For example, a document X of 192 at ScreenDpiX 96 becomes 2.
                    System.Drawing.Point mousePosition = diagramView.PointToClient(System.Windows.Forms.Control.MousePosition);
                    PointF location = diagramView.ClientToDoc(mousePosition);
                    location.X /= Host.ScreenDpiX;
                    location.Y /= Host.ScreenDpiY;
                    // invert X axis value if the printheads are installed on the right side of the substrate
                    if (IsPrintheadOnRight())
                    {
                        location.X = -location.X;
                    }
                    // There is no element bound in this case, so the substrate dimensions stand in
                    // as the size, cast from double to float.
                    SizeF size = new SizeF((float)_substrate.Width, (float)_substrate.Height);
                    SelectionMovingByMouse(this, location, size, null, null);
                }
            }
        }
        #endregion
        #region - Public Methods ---------------------------------------------------

        // HostForm tells PathManager that message configuration has been changed.
        // call this function to update the printer on MessageView.
        public void NotifyMessageConfigurationSaved(PrinterModel printer)
        {
            // Reuses the printer-document-saved handler, passing the printer as sender and null
            // event arguments.
            MessageViewChildForm_PrinterDocumentSavedEventHander(printer, null);
        }

        /// <summary>
        /// Workspace spacing constants; the units come from their inline comments.
        /// </summary>
        const float WORKSPACE_MARGIN_X = 0.8f; //inch
        const float WORKSPACE_PRINTHEAD_SPACE = 1.5f; //inch
        const float WORKSPACE_MARGIN_Y = 0.4f; //inch
        const float WORKSPACE_PHOTOCELL_SPACE = 1.5f; //inch
        const float WORKSPACE_PHOTOCELL_WIDTH = 1f; //inch
        const float WORKSPACE_PHOTOCELL_HEIGHT = 1f; //inch
        const float WORKSPACE_SUBSTRATE_MINWIDTH = 0.2f; // inch, minimum title bar width
        /// <summary>
        /// The layer indexes match the ZINDEX_LAYER_* values one to one: background 0, element 1,
        /// printhead 2.
        /// </summary>
        const int LAYERINDEX_BACKGROUND = 0;
        const int LAYERINDEX_ELEMENT = 1;
        const int LAYERINDEX_PRINTHEAD = 2;
        const int ZINDEX_LAYER_BACKGROUND = 0;
        const int ZINDEX_LAYER_ELEMENT = 1;
        const int ZINDEX_LAYER_PRINTHEAD = 2;
        const int ZINDEX_PHOTOCELL = 3;
        const int ZINDEX_SUBSTRATE = 4;
        const int ZINDEX_ELEMENT = -1;
        /// <summary>
        /// Element z-indexes span 5 to 131072. Printhead lines start at 131073 and printheads at
        /// 196609, so both sit above the whole element range.
        /// </summary>
        const int ZINDEX_ELEMENT_BOTTOM = 5;    // minimum zindex of element
        const int ZINDEX_ELEMENT_TOP = 131072;  // maximum zindex of element
        const int ZINDEX_PRINTHEAD_LINE_START = 131073; // 2^17
        const int ZINDEX_PRINTHEAD_START = 196609; // 2^17+2^16

        #endregion
        #region - Public Constructors ----------------------------------------------

        /// <summary>
        /// Builds the static units lazily. The null check on CentimeterMeasureUnit means only the
        /// first call assigns all four fields, and later constructions reuse them. Centimeters is a
        /// custom unit built on MeasureUnit.Millimeter, while the editor works in pixels.
        /// </summary>
        private static void InitializeMeasureUnit()
        {
            if (CentimeterMeasureUnit == null)
            {
                CentimeterMeasureUnit = new MeasureUnit("Centimeters", MeasureUnit.Millimeter, 10d, 10);
                MillimeterMeasureUnit = MeasureUnit.Millimeter;
                InchMeasureUnit = MeasureUnit.Inch;
                EditorMeasureUnit = MeasureUnit.Pixel;
            }
        }
        /// <summary>
        /// Static, so every MessageViewChildForm instance shares these unit objects.
        /// </summary>
        public static MeasureUnit CentimeterMeasureUnit;
        public static MeasureUnit MillimeterMeasureUnit;
        public static MeasureUnit InchMeasureUnit;
        public static MeasureUnit EditorMeasureUnit;

        /// <summary>
        /// DoNotPrintElements records its batch through this manager, and callers reach the same
        /// instance through the UndoManager property.
        /// </summary>
        private UndoManager _undoManager = null;
        public UndoManager UndoManager { get { return _undoManager; } }
        /// <summary>
        /// Runs only InitializeComponent; the printhead lists and measure units are set up by the
        /// view-index overload.
        /// </summary>
        public MessageViewChildForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to this() so the designer components exist before the fields below are set.
        /// </summary>
        public MessageViewChildForm(int viewIndex) : this()
        {
            _viewIndex = viewIndex;
            _printheadDataList = new List<MessageModel.PrintheadData>();
            _printheadNodes = new List<OrionPrintheadNode>();
            _selectedPrintheadIndex = 0;
            InitializeMeasureUnit();
        }

        #endregion
        #region - Public Propteries ------------------------------------------------

        public SubstrateModel Substrate { get { return _substrate; } }
        public int ViewIndex { get { return _viewIndex; } }

        /// <summary>
        /// The setter ignores out-of-range or unchanged values, so UpdateHighlightLane runs only on
        /// a real change. With three printheads, setting 3 or -1 does nothing, and setting 1 while
        /// already at 1 does nothing.
        /// </summary>
        public int SelectedPrintheadIndex
        {
            get
            {
                return _selectedPrintheadIndex;
            }
            set
            {
                if (value >= 0 && value < _printheadDataList.Count && value != _selectedPrintheadIndex)
                {
                    _selectedPrintheadIndex = value;
                    UpdateHighlightLane();
                }
            }
        }

        /// <summary>
        /// Returns null when the list is empty or the index is out of range, instead of throwing.
        /// </summary>
        public MessageModel.PrintheadData SelectedPrintheadData
        {
            get
            {
                if (_selectedPrintheadIndex >= 0 && _selectedPrintheadIndex < _printheadDataList.Count) return _printheadDataList[_selectedPrintheadIndex];
                else return null;
            }
        }

        /// <summary>
        /// Uses the same bounds check as SelectedPrintheadData; out-of-range indexes give null.
        /// </summary>
        public MessageModel.PrintheadData GetPrintheadDataByIndex(int index)
        {
            if (index >= 0 && index < _printheadDataList.Count) return _printheadDataList[index];
            else return null;
        }

        /// <summary>
        /// Linear scan comparing with ==; returns -1 when the data is not in the list.
        /// </summary>
        public int GetPrintheadDataIndex(MessageModel.PrintheadData printheadData)
        {
            for (int i = 0; i < _printheadDataList.Count; i++)
            {
                if (_printheadDataList[i] == printheadData) return i;
            }
            return -1;
        }

        /// <summary>
        /// Returns the first node whose PrintheadData matches, or null if there is none.
        /// </summary>
        OrionPrintheadNode GetPrintheadNode(MessageModel.PrintheadData printheadData)
        {
            for (int i = 0; i < _printheadNodes.Count; i++)
            {
                if (_printheadNodes[i].PrintheadData == printheadData) return _printheadNodes[i];
            }
            return null;
        }

        /// <summary>
        /// Dereferences _substrate, so the substrate must be set before any mirroring check.
        /// </summary>
        private bool IsPrintheadOnRight()
        {
            return _substrate.PrintheadSide == PrintheadSideEnum.Right;
        }
        #endregion

        #region - Public Methods ---------------------------------------------------
        public int GetPrintheadDataCount()
        {
            return _printheadDataList.Count;
        }

        /// <summary>
        /// The lane highlight is refreshed whether the view is activated or deactivated. On
        /// activation, the active item's position is pushed to drag listeners so they show this
        /// view's selection.
        /// </summary>
        public void SetViewSelected(bool activated)
        {
            UpdateHighlightLane();
            // FromArgb(255, color) forces the theme highlight colour to be fully opaque.
            if (activated)    // set ruler highlighted
                this.ruler.BackColor = Color.FromArgb(255, Host.PaintTheme.HighlightPrintheadLaneColor);
            else
                this.ruler.BackColor = Color.FromArgb(240, 240, 240);
            if (activated)
            {
                NotifyElementSelectionMovingByMouse(diagram.ActiveItem);
            }
        }

        public void SetFocus(bool notifySelectionChanged, bool ensureActiveVisible)
        {
            // Focus is moved before notifying, so listeners that query the view see it as focused.
            this.diagramView.Focus();
            if (notifySelectionChanged)
            {
                NotifySelectionChangedEventHandler(this, ensureActiveVisible);
            }
        }

        /// <summary>
        /// Builds the view in this order: printhead data list, background substrate and photocell,
        /// then printheads and elements. It then zooms to the substrate's top-left at 100% and
        /// scrolls to the top, all between SuspendLayout and ResumeLayout.
        /// </summary>
        public void LoadMessage()
        { 
            this.diagramView.SuspendLayout();
            // build _printheadDataList
            InitializePrintheadDataList();

            // create substrate, photocell
            CreateBackgroundObjects();

            // create printheads and elements
            CreateMessageObjects();

            ZoomTo(MessageViewZoomEnum.SubstrateTopLeftScale100);
            // Set after ZoomTo so the vertical scroll is reset to the top whatever offset the zoom
            // left.
            this.diagramView.ScrollY = 0;
            this.diagramView.ResumeLayout();

        }

        /// <summary>
        /// Lists every element whose bound is not wholly inside its printhead's substrate jet
        /// bound. For example, with a jet bound of Y 0–128, an element at Y 120 with height 16
        /// reaches 136 and is listed. Partial overlap counts as exceeding.
        /// </summary>
        public List<ElementModel> GetExceedingElementList()
        {
            List<ElementModel> exceedingElementList = new List<ElementModel>();
            foreach (DiagramItem node in this.diagram.Nodes)
            {
                OrionElementNode elementNode = node as OrionElementNode;
                // Skips non-element nodes such as printheads and the substrate, and element nodes
                // without a model.
                if (elementNode != null && elementNode.Element != null)
                {
                    ElementModel element = elementNode.Element;
                    Rectangle bound = element.PrintheadData.GetSubstrateJetBound();
                    if (!bound.Contains(element.Bound)) exceedingElementList.Add(element);
                }
            }
            return exceedingElementList;
        }

        public void SelectElement(ElementModel element)
        {
            OrionElementNode node = GetElementNode(element);
            SelectDiagramItem(node);
        }

        /// <summary>
        /// Walks the input from last to first, so nodes go to ResetSelection in reverse order.
        /// Elements with no node are skipped silently.
        /// </summary>
        public void SelectElements(IList<ElementModel> elements)
        {
            List<OrionElementNode> selectingNodes = new List<OrionElementNode>();
            for (int i = elements.Count - 1; i >= 0; i--)
            {
                OrionElementNode node = GetElementNode(elements[i]);
                if (node != null)
                {
                    selectingNodes.Add(node);
                }
            }
            ResetSelection(selectingNodes);
        }

        /// <summary>
        /// Walks the selection backwards and moves the active node to the front. For example, a
        /// selection [A, B, C] with B active yields [B, C, A]. Non-element items are dropped, and
        /// locked ones are dropped unless includeLocked is true.
        /// </summary>
        public List<OrionElementNode> GetSelectedElementNodes(bool includeLocked)
        {
            List<OrionElementNode> elementList = new List<OrionElementNode>();
            for (int i = this.diagram.Selection.Items.Count - 1; i >= 0; i--)
            {
                OrionElementNode elementNode = this.diagram.Selection.Items[i] as OrionElementNode;
                if (elementNode != null && (includeLocked || (elementNode.Element.Locked == false)))
                {
                    if (elementNode == diagram.ActiveItem) elementList.Insert(0, elementNode);
                    else elementList.Add(elementNode);
                }
            }
            return elementList;
        }

        /// <summary>
        /// Keeps the order from GetSelectedElementNodes, so the active element, if selected, comes
        /// first.
        /// </summary>
        public List<ElementModel> GetSelectedElements(bool includeLocked)
        {
            List<OrionElementNode> nodeList = GetSelectedElementNodes(includeLocked);
            List<ElementModel> elementlist = new List<ElementModel>();
            foreach (OrionElementNode node in nodeList)
            {
                elementlist.Add(node.Element);
            }
            return elementlist;

        }

        /// <summary>
        /// Both selection tests require the active item to be an element, but the count includes
        /// selected items of any type.
        /// </summary>
        public bool IsSingleElementSelection()
        {
            return this.diagram.ActiveItem is OrionElementNode && this.diagram.Selection.Items.Count == 1;
        }

        public bool IsMultipleElementSelection()
        {
            return this.diagram.ActiveItem is OrionElementNode && this.diagram.Selection.Items.Count > 1;
        }

        /// <summary>
        /// If the node is not selected, it goes through SelectElementNode. If it is already
        /// selected, it only becomes the active item and the rest of the selection is kept. An
        /// element with no node is ignored.
        /// </summary>
        public void SetActiveElement(ElementModel element)
        {
            OrionElementNode node = GetElementNode(element);
            if (node != null)
            {
                if (!this.diagram.Selection.Items.Contains(node))
                {
                    SelectElementNode(node);
                }
                else this.diagram.ActiveItem = node;
            }
        }

        /// <summary>
        /// Returns null when nothing is active or when the active item is not an element node.
        /// </summary>
        public ElementModel GetActiveElement()
        {
            if (diagram.ActiveItem != null && diagram.ActiveItem is OrionElementNode)
            {
                return (diagram.ActiveItem as OrionElementNode).Element;
            }
            else return null;
        }
        #endregion

        #region - Private Methods --------------------------------------------------

        #region - Printer Manager Instance -----------------------------------------
        /// <summary>
        /// Rebuilds the printheads only for a status change of a printer that belongs to this
        /// substrate; other changes and other printers are ignored.
        /// </summary>
        private void PrinterManagerInstance_DataChangeEventHandler(object sender, DataChangeEventArgs<PrinterModel> e)
        {
            if (e.DataChangeFlag == DataChangeFlagEnum.StatusChanged && Substrate.GetPrinters(false).Contains(e.ItemAffected))
            {
                CreatePrintheads();
            }
        }
        #endregion

        #region - Host Setting, Language -------------------------------------------
        /// <summary>
        /// Each changed key is handled on its own and several can apply in one call. The new values
        /// are read from Host.Settings, not from newValues. A null list is ignored.
        /// </summary>
        private void HostSettings_SettingChangedEventHandler(Object sender, Object obj, PropertyList oldValues, PropertyList newValues)
        {
            if (newValues == null) return;
            if (newValues.Exists("ShowRuler")) ToggleRuler(Host.Settings.ShowRuler);
            if (newValues.Exists("ShowGrid")) ToggleGrid(Host.Settings.ShowGrid);
            if (newValues.Exists("ShowPrinthead")) TogglePrinthead(Host.Settings.ShowPrinthead, false);
            if (newValues.Exists("ElementDisplayFormat")) ToggleElementDisplayFormat(Host.Settings.ElementDisplayFormat);
            if (newValues.Exists("DpiCorrection")) UpdateAllQRCodeDataMatrixNodes();
            // A measure unit change also refreshes each printhead's tooltip, since that text shows
            // measurements.
            if (newValues.Exists("MeasureUnit"))
            {
                ToggleMeasureUnit(Host.Settings.MeasureUnit);
                // update printhead information text for each printhead
                foreach (OrionPrintheadNode printheadNode in _printheadNodes)
                {
                    UpdatePrintheadToolTip(printheadNode);
                }
            }
            if (newValues.Exists("UseDitherGrayscale"))// update graphic Graphics
            {
                UpdateAllGraphicElementNodes();
            }
            if (newValues.Exists("UseEncoderDividerDpi"))
            {
                UpdateSubstratePrinthead(null, false);
            }
            if (newValues.Exists("ShowDynaElementInfo"))
            {
                this.diagram.Invalidate();
            }
        }

        /// <summary>
        /// Re-applies the localized resources to the form's components and releases the resource
        /// manager. It then refreshes element nodes, printhead tooltips and lane info before
        /// repainting.
        /// </summary>
        private void Host_LanguageChangedEventHandler(object sender, EventArgs e)
        {
            // re-apply component languange
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(this.GetType());
            GeneralUtility.ApplyLangugageResourceForFormComponents(this.components.Components, resources);
            resources.ReleaseAllResources();

            UpdateAllElementNodes(true);
            // update printhead information text for each printhead
            foreach (OrionPrintheadNode printheadNode in _printheadNodes)
            {
                UpdatePrintheadToolTip(printheadNode);
            }
            UpdateLanePrintheadInfo();
            diagramView.Invalidate();
        }
        #endregion

        #region - Elements ---------------------------------------------------------
        /// <summary>
        /// Sets Visible to the opposite of notPrint on every selected element, locked ones
        /// included. BeginBatchRecord is called before the changes and EndBatchRecord after them.
        /// With an empty selection neither is called and nothing changes.
        /// </summary>
        public void DoNotPrintElements(bool notPrint)
        {
            List<ElementModel> elements = GetSelectedElements(true);
            ActionItem actionItem = null;
            if (elements.Count > 0)
            {
                actionItem = _undoManager.BeginBatchRecord(ActionTypeEnum.SetElementDisable, elements, null, null);
            }
            foreach (ElementModel element in elements)
            {
                element.Visible = !notPrint;
            }
            // EndBatchRecord is called only when a batch was actually begun.
            if (elements.Count > 0 && actionItem != null)
            {
                _undoManager.EndBatchRecord();
            }
        }
        #endregion
        #endregion

        private int _elementChangedNotificationCount = 0;
        private ToolStripItem[] _graphicGalleryItems = null;
        private BackgroundWorker _backgroundInitializer = null;
        private OrionElementNodeResizingHelper _elementNodeResizingHelper = null;
        private int _nodeCountToSkipForSelectionDeleting = 0;
        internal int _nodeModifiedToSkipForSelectionMoved = 0;
        private ToolTip _rulerTooltip = new ToolTip();

        /// <summary>
        /// Designer-created controls. diagram holds the nodes, selection and active item, and
        /// diagramView displays it and maps client points to document points.
        /// </summary>
        private Ruler ruler;
        private DiagramView diagramView;
        private Diagram diagram;
        private ContextMenuStrip elementContextMenu;
        private ToolStripMenuItem elementDeleteToolStripMenuItem;
        private ToolStripSeparator elementCopyCutPasteSeparatorToolStripMenuItem;
        private ToolStripMenuItem propertiesToolStripMenuItem;
        private ContextMenuStrip substrateContextMenu;
        private ToolStripMenuItem createTextToolStripMenuItem;
        private ToolStripMenuItem createCounterToolStripMenuItem;
        private ToolStripMenuItem createDateToolStripMenuItem;
        private ToolStripMenuItem createTimeToolStripMenuItem;
        private ToolStripSeparator substratePasteToolStripSeparator;
        private ToolStripMenuItem substratePropertiesToolStripMenuItem;
        private ToolStripMenuItem createBarcodeToolStripMenuItem;
        private ToolStripMenuItem createShiftToolStripMenuItem;
        private ToolStripMenuItem createGraphicToolStripMenuItem;
        private ToolStripMenuItem createCalculationFieldToolStripMenuItem;
        private ToolStripMenuItem createVPCodeToolStripMenuItem;
        private ToolStripMenuItem createCalcFieldToolStripMenuItem;
        private ToolStripMenuItem elementDuplicateToolStripMenuItem;
        private ToolStripMenuItem elementCutToolStripMenuItem;
        private ToolStripMenuItem elementCopyToolStripMenuItem;
        private ToolStripMenuItem substratePasteToolStripMenuItem;
        private ToolStripSeparator elementToggleSeparatorToolStripMenuItem;
        private ToolStripSeparator substratePropertiesToolStripSeparator;
        private ToolStripMenuItem elementDoNotPrintToolStripMenuItem;
        private ToolStripMenuItem elementInversePrintToolStripMenuItem;
        private ToolStripMenuItem elementInverseBgPrintToolStripMenuItem;
        private ToolStripMenuItem elementLockedToolStripMenuItem;
        private ToolStripSeparator elementPropertiesSeparatorToolStripMenuItem;
        private ToolStripMenuItem elementInvertPrintToolStripMenuItem;
        private ContextMenuStrip printheadContextMenu;
        private ToolStripMenuItem printheadEnablePrintToolStripMenuItem;
        private ToolStripMenuItem printheadInversePrintToolStripMenuItem;
        private ToolStripMenuItem printheadInvertPrintToolStripMenuItem;
        private ToolStripMenuItem printheadMultipleHitsToolStripMenuItem;
        private ToolStripMenuItem printheadXHit1ToolStripMenuItem;
        private ToolStripMenuItem printheadXHit2ToolStripMenuItem;
        private ToolStripMenuItem printheadXHit3ToolStripMenuItem;
        private ToolStripMenuItem printheadXHit4ToolStripMenuItem;
        private ToolStripSeparator printheadXHitsToolStripSeparator;
        private ToolStripMenuItem elementRotationToolStripMenuItem;
        private ToolStripMenuItem elementRotation0ToolStripMenuItem;
        private ToolStripMenuItem elementRotation90ToolStripMenuItem;
        private ToolStripMenuItem elementRotation180ToolStripMenuItem;
        private ToolStripMenuItem elementRotation270ToolStripMenuItem;
        private ToolStripMenuItem elementChangeGraphicFileToolStripMenuItem;
        private ToolStripMenuItem createFromImageFileToolStripMenuItem;
        private ToolStripSeparator createGraphicSeparatorToolStripMenuItem;
        private ToolStripMenuItem createHVLineToolStripMenuItem;
        private ToolStripMenuItem createLineToolStripMenuItem;
        private ToolStripMenuItem createRectangleToolStripMenuItem;
        private ToolStripMenuItem createEllipseToolStripMenuItem;
        private ToolStripMenuItem selectToolStripMenuItem;
        private ToolStripSeparator printheadConfigurePrinterToolStripSeparator;
        private ToolStripMenuItem printheadConfigurePrinterToolStripMenuItem;
        private ToolStripSeparator elementConfigurePrinterToolStripSeparator;
        private ToolStripMenuItem elementConfigurePrinterToolStripMenuItem;
        private ToolStripSeparator substrateConfigurePrinterToolStripSeparator;
        private ToolStripMenuItem substrateConfigurePrinterToolStripMenuItem;
        private ToolStripMenuItem createSplitElementToolStripMenuItem;
        private ToolStripSeparator elementPrintheadSpanSeparatorToolStripMenuItem;
        private ToolStripMenuItem allowPrintheadSpanToolStripMenuItem;
        private ToolStripMenuItem snapToPrintheadTopToolStripMenuItem;
        private ToolStripMenuItem snapToPrintheadBottomToolStripMenuItem;
        private ToolStripMenuItem elementConvertToGraphicToolStripMenuItem;
        private ToolStripMenuItem elementFontTypeToolStripMenuItem;
        private ToolStripMenuItem trueTypeFontToolStripMenuItem;
        private ToolStripSeparator trueTypeFontSeparatorToolStripMenuItem;
        private ToolStripSeparator elementFontSeparatorToolStripMenuItem;
        private ToolStripMenuItem elementFontWidthXToolStripMenuItem;
        private ToolStripMenuItem createGraphicFromGalleryToolStripMenuItem;
        private ToolStripMenuItem createParaTextToolStripMenuItem;
        /// <summary>
        /// Designer-created timers; the selection-change tick logic lives in
        /// selectionChangeTimer_Tick.
        /// </summary>
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Timer selectionChangeTimer;
        private ToolStripMenuItem elementSendToBackToolStripMenuItem;
        private ToolStripMenuItem elementBringToFrontToolStripMenuItem;
        private ToolStripMenuItem elementSquidCheckToolStripMenuItem;
        private ToolStripMenuItem substratePasteAndScaleToolStripMenuItem;
        private ToolStripMenuItem substratePasteScaleFitPrintheadToolStripMenuItem;
        private ToolStripMenuItem substratePasteScaleSameWidthToolStripMenuItem;
        private ToolStripMenuItem substratePasteScaleSameHeightToolStripMenuItem;
        private ToolStripMenuItem substratePasteScaleSameWidthHeightToolStripMenuItem;
        private ToolStripMenuItem elementDoNotPrintConditionToolStripMenuItem;
        private ToolStripMenuItem elementDNPConditionSetToolStripMenuItem;
        private ToolStripSeparator elementDNPConditionSepToolStripMenuItem;
        private ToolStripMenuItem elementDNPConditionClearToolStripMenuItem;
        /// <summary>
        /// The seventh to seventh X-hit items are declared here, apart from the first four hits
        /// further up.
        /// </summary>
        private ToolStripMenuItem printheadXHit5ToolStripMenuItem;
        private ToolStripMenuItem printheadXHit6ToolStripMenuItem;
        private ToolStripMenuItem printheadXHit7ToolStripMenuItem;
        private ToolStripMenuItem substratePasteByJetsToolStripMenuItem;
        private ToolStripMenuItem elementRepositionToolStripMenuItem;
        private ToolStripMenuItem elementRepositionNoChangeToolStripMenuItem;
        private ToolStripMenuItem elementRepositionRightAlignedMarginToolStripMenuItem;
        private ToolStripMenuItem elementRepositionCenterAlignedToolStripMenuItem;
        private ToolStripMenuItem elementRepositionScaleToolStripMenuItem;
        private ToolStripMenuItem elementMoveToToolStripMenuItem;
        private ToolStripMenuItem elementMoveToLeftMostToolStripMenuItem;
        private ToolStripMenuItem elementMoveToRightMostToolStripMenuItem;
        private ToolStripMenuItem elementMoveToCenterToolStripMenuItem;
        private ToolStripMenuItem elementMoveToCenterFlatBoxToolStripMenuItem;
        private ToolStripSeparator elementMoveToSepToolStripMenuItem;
        private ToolStripMenuItem elementMoveToTopMostToolStripMenuItem;
        private ToolStripMenuItem elementMoveToMiddleOfTheHeadToolStripMenuItem;
        private ToolStripMenuItem elementMoveToMiddleOfTheSubstrateToolStripMenuItem;
        private ToolStripMenuItem elementMoveToBottomMostToolStripMenuItem;
        private ToolStripMenuItem elementMoveToLeftMostFlatBoxToolStripMenuItem;
        private ToolStripMenuItem elementMoveToRightMostFlatBoxToolStripMenuItem;
    }
}

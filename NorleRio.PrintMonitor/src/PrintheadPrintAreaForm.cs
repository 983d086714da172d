/*
 * Initialize must run before the form is shown, because Load reads the station and the label image
 * it sets. On Load, heads without a stored position are stacked, listed and drawn by BuildDiagram
 * over the label image. Each edit made with a button or the checkbox changes the station's
 * PrintheadInfo objects and then rebuilds the whole diagram from them. A dragged node is handled
 * by diagram_NodeModified, which writes the new position back and places every area node again.
 * _modified drives the discard prompt on close, and the label image is disposed once the form has
 * closed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MindFusion.Diagramming;
using NorleRio.Orion.Utility;
using NorleRio.PrintMonitor.Model;

namespace NorleRio.PrintMonitor
{
    /// <summary>
    /// Print area editor of a print station over its reference label (page 1 of the last document
    /// printed with "save for reference"): moves the print heads up and down the label, adds,
    /// moves and deletes print zones and cut zones of the selected head, marks a head
    /// complementary. Edits go straight into the station's PrintheadInfo list; the caller keeps a
    /// copy to restore on Cancel.
    /// </summary>
    public partial class PrintheadPrintAreaForm : FormBase
    {
        /// <summary>
        /// The station whose PrintheadInfoList every handler reads and changes in place.
        /// </summary>
        private PrintStationModel _printStation;
        /// <summary>
        /// The label bitmap: its width sizes head nodes and new zones, its height bounds the check
        /// in okButton_Click, and it stays null when Initialize fails.
        /// </summary>
        private Image _labelImage;
        private LabelImageNode _labelImageNode;
        private LabelMaskNode _labelMaskNode;
        /// <summary>
        /// Cleared and refilled, never replaced, so this same list object handed to the image and
        /// mask nodes always holds the heads of the current build.
        /// </summary>
        private List<PrintheadNode> _printheadNodes = new List<PrintheadNode>();
        /// <summary>
        /// Set by every edit and read only in FormClosing, to ask before discarding changes.
        /// </summary>
        private bool _modified;
        /// <summary>
        /// True while UpdateControlStatus sets the checkbox, so
        /// complementaryCheckBox_CheckedChanged ignores that programmatic change.
        /// </summary>
        private bool _updatingUI;

        public PrintheadPrintAreaForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the station's reference label; false (after telling the user) when it can't be
        /// read.
        /// </summary>
        public bool Initialize(PrintStationModel printStation)
        {
            _printStation = printStation;
            // Page 1 of the station's reference label.
            _labelImage = FileIOUtility.LoadImageFromFile(printStation.GetReferenceLabelImageFile(1));
            if (_labelImage == null)
            {
                GeneralUtility.ShowError(Host.MainWindow, ThisUtils.GetResourceString("PRINTAREA_ERROR_LOADREFIMAGE"));
                return false;
            }
            return true;
        }

        private void PrintheadPrintAreaForm_Load(object sender, EventArgs e)
        {
            // Bounds saved by FormClosing; they are Empty when the form last closed in a state
            // other than Normal, and then the designer size stays.
            Rectangle lastBounds = Host.Settings.LastPrintAreaPosSize;
            if (!lastBounds.IsEmpty)
            {
                Bounds = lastBounds;
            }

            // Called before BuildDiagram creates any PrintheadNode.
            PrintheadNode.Initialize();
            diagramView.Diagram = diagram;
            diagram.NodeModified += new EventHandler<NodeEventArgs>(diagram_NodeModified);
            diagram.NodeClicked += new EventHandler<NodeEventArgs>(diagram_NodeClicked);

            // Heads without a position start one below the other.
            int nextY = 0;
            foreach (PrintheadInfo info in _printStation.PrintheadInfoList)
            {
                if (!info.YPosInitialized)
                {
                    info.Y = nextY;
                }
                // A positioned head moves nextY to its own bottom edge; for example, a head at Y 0
                // with 128 effective jets puts the next unpositioned head at Y 128.
                nextY = info.Y + info.GetEffectiveJets();
                printheadListBox.Items.Add(info);
            }
            // No item is selected yet, so every head is built unhighlighted; the selection below
            // highlights the first one through SelectedIndexChanged.
            BuildDiagram();
            if (printheadListBox.Items.Count > 0)
            {
                printheadListBox.SelectedIndex = 0;
            }
        }

        private void BuildDiagram()
        {
            diagram.ClearAll();
            _printheadNodes.Clear();

            // The image sits at the origin, so a head rectangle at (0, info.Y) with a height of
            // GetEffectiveJets() shares the image's pixel units, one unit per jet row.
            _labelImageNode = new LabelImageNode(diagram, _labelImage, PointF.Empty, _printheadNodes);
            diagram.Nodes.Add(_labelImageNode);
            foreach (PrintheadInfo info in _printStation.PrintheadInfoList)
            {
                PrintheadNode node = new PrintheadNode(diagram, info, new Rectangle(0, info.Y, _labelImage.Width, info.GetEffectiveJets()));
                // Keeps the selected head highlighted across rebuilds.
                node.Highlight = (info == printheadListBox.SelectedItem);
                _printheadNodes.Add(node);
                diagram.Nodes.Add(node);
            }
            foreach (PrintheadNode node in _printheadNodes)
            {
                AddZoneNodes(node);
            }
            // The mask covers only the label image, and its list holds all heads by now.
            RectangleF bounds = _labelImageNode.Bounds;
            _labelMaskNode = new LabelMaskNode(diagram, bounds, _printheadNodes);
            diagram.Nodes.Add(_labelMaskNode);

            foreach (PrintheadNode node in _printheadNodes)
            {
                bounds = RectangleF.Union(bounds, node.Bounds);
            }
            // Heads may reach past the label; for example, an 800x400 label and a head at Y -50
            // with 128 jets union to (0,-50,800,450), which becomes (-20,-70,840,490) after the
            // 20-unit margin.
            diagram.Bounds = RectangleF.Inflate(bounds, 20, 20);
        }

        private void AddZoneNodes(PrintheadNode headNode)
        {
            // A complementary head shows no zone nodes, but its zones stay in the model.
            if (headNode.PrintheadInfo.ComplementaryPrinthead)
            {
                return;
            }
            foreach (PrintCutZone zone in headNode.PrintheadInfo.PrintCutZoneList)
            {
                // IsPrintZone chooses the node type, and both types get the label image node.
                PrintCutZoneNode zoneNode = zone.IsPrintZone ?
                    (PrintCutZoneNode)new PrintZoneNode(diagram, headNode, zone, _labelImageNode) :
                    new CutZoneNode(diagram, headNode, zone, _labelImageNode);
                diagram.Nodes.Add(zoneNode);
            }
        }

        /// <summary>
        /// A moved head or zone is written back to the model in jets, then every node is placed
        /// again from the model.
        /// </summary>
        private void diagram_NodeModified(object sender, NodeEventArgs e)
        {
            // The image and mask nodes are not PrintAreaNode, so they are ignored.
            PrintAreaNode node = e.Node as PrintAreaNode;
            if (node == null)
            {
                return;
            }
            // Reads the dragged bounds as jets and stores them in the model.
            node.SetBoundInJets(node.GetBoundInJets());
            // Each area node is placed again from the model, not only the one that moved.
            foreach (DiagramNode item in diagram.Nodes)
            {
                PrintAreaNode areaNode = item as PrintAreaNode;
                if (areaNode != null)
                {
                    areaNode.UpdateNodeBound();
                }
            }
            _modified = true;
            // List items are the PrintheadInfo objects themselves, so their text is redrawn after
            // a move.
            printheadListBox.Refresh();
            diagram.Invalidate();
        }

        private void diagram_NodeClicked(object sender, NodeEventArgs e)
        {
            PrintAreaNode node = e.Node as PrintAreaNode;
            if (node != null)
            {
                // Clicking a head or one of its zones selects that head in the list, which
                // highlights it.
                printheadListBox.SelectedItem = node.PrintheadInfo;
            }
        }

        private PrintheadInfo SelectedPrinthead
        {
            get { return printheadListBox.SelectedItem as PrintheadInfo; }
        }

        private void printheadListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (PrintheadNode node in _printheadNodes)
            {
                // At most one head is highlighted, and none when nothing is selected.
                node.Highlight = (node.PrintheadInfo == SelectedPrinthead);
            }
            UpdateControlStatus();
            diagram.Invalidate();
        }

        private void UpdateControlStatus()
        {
            _updatingUI = true;
            PrintheadInfo info = SelectedPrinthead;
            complementaryCheckBox.Enabled = info != null;
            complementaryCheckBox.Checked = info != null && info.ComplementaryPrinthead;
            // A complementary head can't get zones.
            addPrintZoneButton.Enabled = addCutZoneButton.Enabled = info != null && !info.ComplementaryPrinthead;
            // Delete is enabled only while the diagram's active item is a zone node.
            deleteZoneButton.Enabled = GetSelectedZoneNode() != null;
            _updatingUI = false;
        }

        private PrintCutZoneNode GetSelectedZoneNode()
        {
            // Null when the active item is a head, the image, the mask or nothing.
            return diagram.ActiveItem as PrintCutZoneNode;
        }

        private void diagram_SelectionChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        private void AddZone(bool isPrintZone)
        {
            PrintheadInfo info = SelectedPrinthead;
            if (info == null)
            {
                return;
            }
            // New zones are always rectangles; GetNextPrintArea receives the label width to choose
            // the area, and the diagram is rebuilt because nodes aren't created for it one by one.
            info.AddPrintCutZone(isPrintZone, ZoneTypeEnum.Rectangle, info.GetNextPrintArea(isPrintZone, _labelImage.Width));
            _modified = true;
            BuildDiagram();
            UpdateControlStatus();
        }

        private void addPrintZoneButton_Click(object sender, EventArgs e)
        {
            AddZone(true);
        }

        private void addCutZoneButton_Click(object sender, EventArgs e)
        {
            AddZone(false);
        }

        private void deleteZoneButton_Click(object sender, EventArgs e)
        {
            PrintCutZoneNode node = GetSelectedZoneNode();
            if (node == null || !GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PRINTAREA_WARNING_DELETE")))
            {
                return;
            }
            // Removes the zone from the head that owns the node, which can differ from the head
            // selected in the list.
            node.PrintheadInfo.RemovePrintCutZone(node.Zone);
            _modified = true;
            BuildDiagram();
            UpdateControlStatus();
        }

        private void resetButton_Click(object sender, EventArgs e)
        {
            if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PRINTAREA_WARNING_RESET")))
            {
                return;
            }
            // Unlike Load, every head is restacked and stored positions are overwritten; for
            // example, heads with 128 and 256 jets get Y 0 and 128.
            _printStation.ResetPrintArea();
            int nextY = 0;
            foreach (PrintheadInfo info in _printStation.PrintheadInfoList)
            {
                info.Y = nextY;
                nextY += info.GetEffectiveJets();
            }
            _modified = true;
            BuildDiagram();
            printheadListBox.Refresh();
            UpdateControlStatus();
        }

        private void complementaryCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            PrintheadInfo info = SelectedPrinthead;
            // Skips the change made by UpdateControlStatus and the case with no selected head.
            if (_updatingUI || info == null)
            {
                return;
            }
            info.ComplementaryPrinthead = complementaryCheckBox.Checked;
            _modified = true;
            BuildDiagram();
            UpdateControlStatus();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // A head that lies wholly outside the label prints nothing.
            foreach (PrintheadInfo info in _printStation.PrintheadInfoList)
            {
                // With a label 400 high, Y 400 is rejected, and so is Y -128 with 128 jets (bottom
                // at 0), while Y -127 keeps one row on the label; the first such head is selected
                // and the dialog stays open.
                if (info.Y >= _labelImage.Height || info.Y + info.GetEffectiveJets() <= 0)
                {
                    printheadListBox.SelectedItem = info;
                    GeneralUtility.ShowWarning(this, ThisUtils.GetResourceString("PRINTAREAFORM_WARNING_HEADOUTOFLABEL"));
                    return;
                }
            }
            // DialogResult is set before Close so FormClosing skips the discard prompt.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void PrintheadPrintAreaForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel, Esc or the close box after edits asks first; answering No keeps the form
            // open.
            if (DialogResult != DialogResult.OK && _modified &&
                !GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PRINTAREA_WARNING_CANCELNOSAVE")))
            {
                e.Cancel = true;
                return;
            }
            // Reached only when the form really closes; bounds are saved only in Normal state,
            // otherwise Empty, which Load ignores.
            Host.Settings.LastPrintAreaPosSize = (WindowState == FormWindowState.Normal) ? Bounds : Rectangle.Empty;
        }

        private void PrintheadPrintAreaForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Null when Initialize failed to load the image.
            if (_labelImage != null)
            {
                _labelImage.Dispose();
                _labelImage = null;
            }
        }
    }
}

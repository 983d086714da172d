/*
 * Builds a tree view that mirrors the message shown in the active document tab, under three roots:
 * a print-station hierarchy (substrate, printer, printhead, element category, element, embedded
 * copies), a dynamic-elements branch grouped by printer and data type with optional data-source
 * columns, and a per-printer font list. PlugIn attaches the panel to the document container. When
 * the selected document changes, the panel moves its model event subscriptions to the new message,
 * rebuilds the tree and re-selects the editor's active element. Element add, remove and modify
 * events patch only the affected nodes. Tree selection and dragged data-source columns flow back
 * to the editor, with a flag that stops the editor's echo from re-entering.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections.Generic;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using C1.Win.C1FlexGrid;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Node lookups depend on a Tag convention: root and category nodes carry string tags, element
    /// nodes carry their ElementModel, printhead nodes carry their PrintheadData and printer nodes
    /// carry their PrinterModel. Code that adds nodes must keep this convention, or the search and
    /// removal helpers will stop finding the nodes they expect.
    /// </summary>
    public class MessageExplorerPanelChildForm : Form, IPluginPanelChild
    {
        #region Private Types

        /// <summary>
        /// Member names, not numeric values, select the icons: AddNode stores imageType.ToString()
        /// as the ImageList key. Each name here matches a key registered in InitializeComponent, so
        /// renaming a member also requires renaming its key. Unknown clears the key so the node
        /// shows no image.
        /// </summary>
        enum MessageDataImageEnum
        {
            Unknown = -1,
            PrintStation = 0,
            DynamicElements,
            FontList,
            Substrate,
            Printer,
            Printhead,
            Counter,
            Datetime,
            Shift,
            Text,
            Barcode,
            Graphic,
            ElementItem,
            ElementItemAutoData,
            ElementItemUserData,
            ElementItemDatabaseField,
            EmbeddedItem,
            DataSource,
            DataSourceColumn,
            TrueTypeFont,
        }

        #endregion

        #region Private Fields

        private DocumentContainer _docContainer = null;
        /// <summary>
        /// The message currently rendered. Event handlers compare it by reference with the current
        /// tab's document and ignore events that belong to any other document.
        /// </summary>
        private MessageModel _message = null;
        /// <summary>
        /// The editor view of the current tab. It is null whenever that tab does not hold a
        /// message, and RefreshMessageData does nothing while it is null.
        /// </summary>
        private MessageEditorForm _editor = null;
        /// <summary>
        /// Static, so every instance shares it. It is created lazily from the Font of the first
        /// form that needs it.
        /// </summary>
        private static Font _boldFont = null;
        /// <summary>
        /// The three root nodes are kept so that each lookup searches only its own branch. After
        /// ResetMessageData they still point at detached nodes until the next load assigns them
        /// again.
        /// </summary>
        private TreeNode _printStationRootNode = null;
        private TreeNode _dynamicElementsRootNode = null;
        private TreeNode _fontListRootNode = null;
        /// <summary>
        /// True only while AfterSelect pushes a selection into the editor. It makes
        /// docContainer_DocumentInternalSelectionChanged skip the notification that this push
        /// causes.
        /// </summary>
        private bool _selectionChangeFromMessageExplorer = false;
        /// <summary>
        /// The starting folder for the font-copy browse dialog. It is updated after each folder the
        /// user confirms.
        /// </summary>
        private string _lastFontFileFolder = string.Empty;

        #endregion

        #region Constructor

        public MessageExplorerPanelChildForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Tree View Support Functions

        #region Common
        
        /// <summary>
        /// Also detaches the context menu, so that a menu chosen for a node that is now gone cannot
        /// open over the empty tree.
        /// </summary>
        private void ResetMessageData()
        {
            messageDataTreeView.Nodes.Clear();
            messageDataTreeView.ContextMenuStrip = null;
        }

        /// <summary>
        /// The active element is read before the rebuild because reloading discards every node,
        /// including the selection. forceLoad is true because _message is unchanged, so without it
        /// LoadMessageData would skip the reload.
        /// </summary>
        private void RefreshMessageData()
        {
            if (_editor != null)
            {
                ElementModel element = _editor.GetActiveElement();
                LoadMessageData(_message, true);
                SetActiveElement(element, _editor.GetCurrentPrintheadData());
            }
        }

        /// <summary>
        /// A reload happens only when a different message is passed or forceLoad is set.
        /// BeginUpdate and EndUpdate suppress redraw during the rebuild. The load order decides the
        /// top-level order of the roots: print station, then dynamic elements, then font list.
        /// </summary>
        private void LoadMessageData(MessageModel message, bool forceLoad)
        {
            if (_message != message || forceLoad)
            {
                messageDataTreeView.BeginUpdate();
                ResetMessageData();
                LoadPrintStationStructure(message);
                LoadDynamicElementsCategory(message);
                LoadFontList(message);
                messageDataTreeView.EndUpdate();
            }

        }

        /// <summary>
        /// When index is negative or not below the current child count, the node is appended. For
        /// example, index 0 on an empty collection appends, and index 5 with three children also
        /// appends. The same key goes to ImageKey and SelectedImageKey so the icon does not change
        /// when the node is selected. A null refObject leaves Tag null.
        /// </summary>
        private TreeNode AddNode(TreeNode parentNode, string text, MessageDataImageEnum imageType, object refObject, int index = -1)
        {
            TreeNode node = new TreeNode(text);

            if (imageType != MessageDataImageEnum.Unknown)
                node.ImageKey = node.SelectedImageKey = imageType.ToString();
            else
                node.ImageKey = node.SelectedImageKey = null;

            if (refObject != null) node.Tag = refObject;

            if (parentNode == null)
            {
                if (index >= 0 && index < messageDataTreeView.Nodes.Count)
                    messageDataTreeView.Nodes.Insert(index, node);
                else
                    messageDataTreeView.Nodes.Add(node);
            }
            else
            {
                if (index >= 0 && index < parentNode.Nodes.Count)
                    parentNode.Nodes.Insert(index, node);
                else
                    parentNode.Nodes.Add(node);
            }

            return node;
        }

        /// <summary>
        /// Depth-first pre-order search that returns the first match, starting with parentNode
        /// itself. A string tag is matched by text, so a freshly built string such as
        /// typeEnum.ToString() finds the category node created earlier. Any other tag is matched by
        /// reference.
        /// </summary>
        private TreeNode GetNodeByTagObject(TreeNode parentNode, object tagObject)
        {
            Debug.Assert(parentNode != null);

            if ((parentNode.Tag != null && parentNode.Tag is string && parentNode.Tag.ToString() == tagObject.ToString()) ||
                (!(parentNode.Tag is string) && parentNode.Tag == tagObject))
            {
                return parentNode;
            }

            TreeNode subNode;
            foreach (TreeNode tn in parentNode.Nodes)
            {
                subNode = GetNodeByTagObject(tn, tagObject);
                if (subNode != null)
                    return subNode;
            }

            return null;
        }

        /// <summary>
        /// Unlike GetNodeByTagObject, this tests only descendants, not parentNode itself, and
        /// compares by reference only. It returns null rather than an empty list when nothing
        /// matches.
        /// </summary>
        private List<TreeNode> GetAllNodesByTagObject(TreeNode parentNode, object tagObject)
        {
            if (parentNode == null || tagObject == null)
                return null;

            List<TreeNode> resultList = null;
            List<TreeNode> subResultList;
            foreach (TreeNode tn in parentNode.Nodes)
            {
                if (tn.Tag != null && tn.Tag == tagObject)
                {
                    if (resultList == null)
                        resultList = new List<TreeNode>();
                    resultList.Add(tn);
                }

                subResultList = GetAllNodesByTagObject(tn, tagObject);
                if (subResultList != null)
                {
                    if (resultList == null)
                        resultList = new List<TreeNode>();
                    resultList.AddRange(subResultList);
                }
            }

            return resultList;
        }
        
        /// <summary>
        /// A match counts only when the node's parent carries a string tag, that is, when the node
        /// sits directly under a category node. Embedded copies of the same element sit under
        /// another element node, so they are skipped and the primary node is returned.
        /// </summary>
        private TreeNode GetElementNode(TreeNode parentNode, ElementModel element)
        {
            if (parentNode.Tag != null &&
                parentNode.Tag is ElementModel &&
                parentNode.Parent != null &&
                parentNode.Parent.Tag is string &&
                parentNode.Tag == element)
            {
                return parentNode;
            }

            TreeNode subNode;
            foreach (TreeNode tn in parentNode.Nodes)
            {
                subNode = GetElementNode(tn, element);
                if (subNode != null)
                    return subNode;
            }

            return null;
        }

        /// <summary>
        /// Setting the text again after the font change makes the tree re-measure the label for the
        /// wider bold font.
        /// </summary>
        private void SetNodeBoldFont(TreeNode node)
        {
            if (node == null)
                return;

            if (_boldFont == null)
            {
                _boldFont = new Font(this.Font, FontStyle.Bold);
            }

            if (node.NodeFont != _boldFont)
            {
                node.NodeFont = _boldFont;
            }

            string text = node.Text;
            node.Text = string.Empty;
            node.Text = text;
        }

        #endregion

        #region Print Station Category

        /// <summary>
        /// The root label is formatted from a resource string with the message name and the print
        /// node name. Printer nodes are created whenever a printhead's printer differs by reference
        /// from the previous printhead's printer, so this grouping assumes that printheads of one
        /// printer are adjacent in substrate.Printheads. For example, the order A, A, B yields two
        /// printer nodes, while A, B, A yields three.
        /// </summary>
        private void LoadPrintStationStructure(MessageModel message)
        {
            string text = ThisUtils.GetResourceString("MESSAGEEXPLORER_NODE_PRINTSTATION", message.MessageName, message.PrintNode.Name);
            // The root's tag is a string, so GetElementNode and the removal code treat the root
            // like any other category node.
            _printStationRootNode = AddNode(null, text, MessageDataImageEnum.PrintStation, MessageDataImageEnum.PrintStation.ToString());

            TreeNode substrateNode;
            TreeNode printerNode;
            PrinterModel lastPrinter;
            PrintheadModel printhead;
            MessageModel.PrinterData printerData;
            MessageModel.PrintheadData printheadData;
            string printheadText;
            TreeNode printheadNode;

            foreach (var substrate in message.Substrates)
            {
                substrateNode = AddNode(_printStationRootNode, substrate.Name, MessageDataImageEnum.Substrate, substrate);

                printerNode = null;
                lastPrinter = null;
                for (int i = 0; i < substrate.Printheads.Count; i++)
                {
                    printhead = substrate.Printheads[i];

                    // lastPrinter starts as null for each substrate, so the first printhead of a
                    // substrate always opens a new printer node under that substrate.
                    if (printhead.Printer != lastPrinter)
                    {
                        lastPrinter = printhead.Printer;
                        printerNode = AddNode(substrateNode, lastPrinter.DisplayInfoName, MessageDataImageEnum.Printer, lastPrinter);
                    }

                    printerData = message.GetPrinterData(lastPrinter.Id);
                    printheadData = printerData.GetPrintheadData(printhead.Index); 

                    printheadText = ThisUtils.GetResourceString("MESSAGEEXPLORER_PRINTHEAD_NAME", printheadData.PrintheadIndex, printheadData.Printhead.Jets);
                    // The printhead node must exist before its elements are added, because
                    // CreateElementNodeUnderPrintStationStructure finds it by the PrintheadData
                    // reference stored here and throws if it is missing.
                    printheadNode = AddNode(printerNode, printheadText, MessageDataImageEnum.Printhead, printheadData);

                    var elementList = printheadData.GetElementList();
                    foreach (var element in printheadData.GetElementList())
                    {
                        // Each element goes through the same create path that add events use. That
                        // path removes any existing node, places the element under its type
                        // category and refreshes the referencing elements.
                        CreateElementNodeUnderPrintStationStructure(element);
                    }

                    printerNode.Expand();
                }

                substrateNode.Expand();
            }

            _printStationRootNode.Expand();
        }

        /// <summary>
        /// The new node goes before the first sibling whose Index is greater, which keeps each
        /// category sorted by ascending Index, and an equal Index lands after the existing nodes.
        /// For example, with siblings 1, 3 and 5, element 4 stops at position 2 and gives 1, 3, 4,
        /// 5. When no sibling is greater, index equals Count and AddNode appends. Every child of a
        /// category must carry an ElementModel tag.
        /// </summary>
        private TreeNode AddElementNodeUnderPrintStationStructure(TreeNode elementCategoryNode, ElementModel element)
        {
            // Determine the position for the element node, ordered by element index

            int index = 0;          // by default, add element to the end of node region

            index = 0;
            ElementModel elementInMap;
            for (; index < elementCategoryNode.Nodes.Count; index++)
            {
                elementInMap = elementCategoryNode.Nodes[index].Tag as ElementModel;
                if (elementInMap.Index > element.Index)
                {
                    break;
                }
            }

            // assign different icon to corresponding element
            MessageDataImageEnum messageImageEnum = MessageDataImageEnum.ElementItem;
            // The data-type icon replaces the generic item icon. The category node already shows
            // the element's class, so this icon shows how the data is supplied.
            if (element.ElementType == ElementTypeEnum.AutoData)
            {
                messageImageEnum = MessageDataImageEnum.ElementItemAutoData;
            }
            else if (element.ElementType == ElementTypeEnum.UserData)
            {
                messageImageEnum = MessageDataImageEnum.ElementItemUserData;
            }
            else if (element.ElementType == ElementTypeEnum.DatabaseField)
            {
                messageImageEnum = MessageDataImageEnum.ElementItemDatabaseField;
            }

            // Add element node
            string nodeText = GenerateElementNodeTextUnderPrintStationStructure(element);
            TreeNode elementNode = AddNode(elementCategoryNode, nodeText, messageImageEnum, element, index);
            elementNode.ForeColor = element.GetDisplayForeColor();

            // Add contained elements
            List<ElementModel> elementList = element.PrintheadData.GetEmbeddedElementList(element);
            if (elementList != null && elementList.Count > 0)
            {
                for (int i = 0; i < elementList.Count; i++)
                {
                    nodeText = GenerateElementNodeTextUnderPrintStationStructure(elementList[i]);
                    TreeNode node = AddNode(elementNode, nodeText, MessageDataImageEnum.EmbeddedItem, elementList[i]);
                    node.ForeColor = Color.DarkGray;
                }
            }

            return elementNode;
        }

        /// <summary>
        /// Builds the label as "InfoName [value] (left, top, width, height)". For example, an
        /// AutoData element named Text1 with index 2, value ABC and bounds (10, 20, 100, 30) gives
        /// "Text1 [#2: ABC] (10, 20, 100, 30)". A UserData prompt of "Lot" becomes "Lot:", and
        /// "Lot:" is left as it is.
        /// </summary>
        private string GenerateElementNodeTextUnderPrintStationStructure(ElementModel element)
        {
            Rectangle elementRect = element.Bound;
            string elementText = element.ToString();

            switch (element.ElementType)
            {
                case ElementTypeEnum.AutoData:
                    elementText = string.Format("#{0}: {1}", element.AutoDataIndex, elementText);
                    break;
                case ElementTypeEnum.UserData:
                    string userDataPrompt = element.UserDataPrompt.Trim();
                    if (!userDataPrompt.EndsWith(":")) userDataPrompt += ":";
                    elementText = string.Format("{0} {1}", userDataPrompt, elementText);
                    break;
            }

            return string.Format("{0} [{1}] ({2}, {3}, {4}, {5})", element.InfoName, elementText, elementRect.Left, elementRect.Top, elementRect.Width, elementRect.Height);
        }

        private TreeNode GetElementNodeUnderPrintStationStructure(ElementModel element)
        {
            return GetElementNode(_printStationRootNode, element);
        }

        private TreeNode GetPrintheadNodeUnderPrintStationStructure(MessageModel.PrintheadData printhead)
        {
            return GetNodeByTagObject(_printStationRootNode, printhead);
        }

        /// <summary>
        /// Returns early when the selected node already carries the element, so the tree is not
        /// re-selected while the editor and tree already agree. A null element means no element is
        /// active, and the printhead node is selected instead.
        /// </summary>
        private void SetActiveElement(ElementModel element, MessageModel.PrintheadData printheadData)
        {
            TreeNode targetNode = messageDataTreeView.SelectedNode;
            if (targetNode != null && targetNode.Tag == element)
                return;

            targetNode = null;
            if (element == null)
                targetNode = GetPrintheadNodeUnderPrintStationStructure(printheadData);
            else
                targetNode = GetElementNodeUnderPrintStationStructure(element);

            if (targetNode != null)
            {
                messageDataTreeView.SelectedNode = targetNode;
            }
        }

        /// <summary>
        /// Removing first means a repeated add never duplicates the node. Category nodes are tagged
        /// with the class's IdPrefix string and created on first use. The type tests run in order
        /// and the first match wins, so any listed type that derives from another listed type must
        /// come before it. An unlisted type throws NotImplementedException.
        /// </summary>
        private TreeNode CreateElementNodeUnderPrintStationStructure(ElementModel element)
        {
            RemoveElementNodeUnderPrintStationStructure(element);

            TreeNode printheadNode = GetPrintheadNodeUnderPrintStationStructure(element.PrintheadData);
            TreeNode elementNode = null;

            if (printheadNode != null)
            {
                // Determine element type subtree
                TreeNode elementCategoryNode = null;
                string categoryName, typeToSearch;
                MessageDataImageEnum elementCategoryIcon = MessageDataImageEnum.ElementItem;

                // find the right category node, according to the type of this element
                if (element is CounterElementModel)
                {
                    categoryName = ThisUtils.GetResourceString("MESSAGEEXPLORER_COUNTER");
                    typeToSearch = CounterElementModel.IdPrefix;
                    elementCategoryIcon = MessageDataImageEnum.Counter;
                }
                else if (element is DatetimeElementModel)
                {
                    categoryName = ThisUtils.GetResourceString("MESSAGEEXPLORER_DATETIME");
                    typeToSearch = DatetimeElementModel.IdPrefix;
                    elementCategoryIcon = MessageDataImageEnum.Datetime;
                }
                else if (element is ShiftElementModel)
                {
                    categoryName = ThisUtils.GetResourceString("MESSAGEEXPLORER_SHIFT");
                    typeToSearch = ShiftElementModel.IdPrefix;
                    elementCategoryIcon = MessageDataImageEnum.Shift;
                }
                else if (element is BarcodeElementModel)
                {
                    categoryName = ThisUtils.GetResourceString("MESSAGEEXPLORER_BARCODE");
                    typeToSearch = BarcodeElementModel.IdPrefix;
                    elementCategoryIcon = MessageDataImageEnum.Barcode;
                }
                else if (element is TextElementModel)
                {
                    categoryName = ThisUtils.GetResourceString("MESSAGEEXPLORER_TEXT");
                    typeToSearch = TextElementModel.IdPrefix;
                    elementCategoryIcon = MessageDataImageEnum.Text;
                }
                else if (element is GraphicElementModel)
                {
                    categoryName = ThisUtils.GetResourceString("MESSAGEEXPLORER_GRAPHIC");
                    typeToSearch = GraphicElementModel.IdPrefix;
                    elementCategoryIcon = MessageDataImageEnum.Graphic;
                }
                else
                {
                    throw new NotImplementedException("Element type not implemented.");
                }

                for (int i = 0; i < printheadNode.Nodes.Count; i++)
                {
                    // Every direct child of a printhead node must have a non-null Tag here. In
                    // this code those children are all category nodes with string tags.
                    if (typeToSearch.Equals(printheadNode.Nodes[i].Tag.ToString()))
                    {
                        elementCategoryNode = printheadNode.Nodes[i];
                        break;
                    }
                }

                if (elementCategoryNode == null)
                {
                    // Create the category node
                    elementCategoryNode = AddNode(printheadNode, categoryName, elementCategoryIcon, typeToSearch); ;
                }

                elementNode = AddElementNodeUnderPrintStationStructure(elementCategoryNode, element);

                // Update referencing elements
                List<ElementModel> refererList = element.PrintheadData.GetReferencedElementList(element);
                foreach (ElementModel refer in refererList)
                {
                    UpdateElementNodeUnderPrintStationStructure(refer);
                }
            }
            else
            {
                throw new ArgumentNullException("Invalid printheadData object referenced by element.");
            }

            return elementNode;
        }

        /// <summary>
        /// Loops because the element may appear several times, as its primary node and as embedded
        /// copies, and each pass removes the first node found. When a category node becomes empty
        /// it is removed too, and its parent, the printhead node, becomes the selection candidate.
        /// The candidate is selected only when its own parent is expanded.
        /// </summary>
        private void RemoveElementNodeUnderPrintStationStructure(ElementModel element)
        {
            TreeNode printheadNode = GetPrintheadNodeUnderPrintStationStructure(element.PrintheadData);
            if (printheadNode != null)
            {
                TreeNode selectNode = null;

                TreeNode parentNode;
                TreeNode node = GetNodeByTagObject(printheadNode, element);
                while (node != null)
                {
                    parentNode = node.Parent;

                    if (parentNode != null)
                    {
                        parentNode.Nodes.Remove(node);
                        if (parentNode.Tag != null && parentNode.Tag is string)
                        {
                            selectNode = parentNode;
                            if (parentNode.Nodes.Count == 0 && parentNode.Parent != null)
                            {
                                selectNode = parentNode.Parent;
                                parentNode.Parent.Nodes.Remove(parentNode);
                            }
                        }
                    }

                    node = GetNodeByTagObject(printheadNode, element);
                }

                if (selectNode != node && selectNode != null && selectNode.Parent != null && selectNode.Parent.IsExpanded)
                {
                    messageDataTreeView.SelectedNode = selectNode;
                }
            }
        }

        /// <summary>
        /// Rebuilds the element's nodes when the primary node is missing or when the embedded child
        /// nodes no longer match the model. For example, if the nodes hold A and B but the model
        /// lists A, B and C, C is left in the list after matching and the node is recreated.
        /// Otherwise only the labels, icons and colors are updated in place.
        /// </summary>
        private void UpdateElementNodeUnderPrintStationStructure(ElementModel element)
        {
            TreeNode printheadNode = GetPrintheadNodeUnderPrintStationStructure(element.PrintheadData);
            TreeNode elementNode = GetElementNode(printheadNode, element);

            bool recreateNode = false;
            if (elementNode == null) recreateNode = true;

            // compare embedded element
            if (!recreateNode)
            {
                List<ElementModel> embeddedElementList = element.PrintheadData.GetEmbeddedElementList(element);
                foreach (TreeNode tn in elementNode.Nodes)
                {
                    ElementModel embeddedElement = tn.Tag as ElementModel;
                    if (embeddedElementList.IndexOf(embeddedElement) < 0)
                    {
                        recreateNode = true;
                        break;
                    }

                    embeddedElementList.Remove(embeddedElement);
                }
                if (!recreateNode)
                {
                    if (embeddedElementList.Count > 0) recreateNode = true;
                }
            }

            // compare reference element
            List<ElementModel> referenceElementList = null;
            if (!recreateNode)
            {
                referenceElementList = element.PrintheadData.GetReferencedElementList(element);
                List<TreeNode> searchResult = GetAllNodesByTagObject(printheadNode, element);
                searchResult.Remove(elementNode);   // Remove the element node itself.
                foreach (TreeNode referenceNode in searchResult)
                {
                    if (referenceNode.Parent != null && referenceNode.Parent.Tag != null && referenceNode.Parent.Tag is ElementModel)
                    {
                        ElementModel referenceElement = referenceNode.Parent.Tag as ElementModel;
                        if (referenceElementList.IndexOf(referenceElement) < 0)
                        {
                            recreateNode = true;
                            break;
                        }

                        referenceElementList.Remove(referenceElement);

                        if (!recreateNode)
                        {
                            if (referenceElementList.Count > 0) recreateNode = true;
                        }
                    }
                }
            }

            if (recreateNode)
            {
                CreateElementNodeUnderPrintStationStructure(element);
            }
            else
            {
                // Update element text and image
                string elementNodeText = GenerateElementNodeTextUnderPrintStationStructure(element);
                // The in-place update covers every node tagged with the element, both the primary
                // node and its embedded copies elsewhere, so all of them show the same text and
                // color.
                List<TreeNode> searchResult = GetAllNodesByTagObject(printheadNode, element);
                foreach (TreeNode referenceNode in searchResult)
                {

                    // The comparison is made against each node's own text, and the result is
                    // applied to every copy, embedded ones included.
                    if (elementNodeText != referenceNode.Text)
                    {
                        referenceNode.Text = elementNodeText;
                    }

                    // assign different icon to corresponding element
                    MessageDataImageEnum messageImageIndex = MessageDataImageEnum.ElementItem;
                    if (element.ElementType == ElementTypeEnum.AutoData)
                    {
                        messageImageIndex = MessageDataImageEnum.ElementItemAutoData;
                    }
                    else if (element.ElementType == ElementTypeEnum.UserData)
                    {
                        messageImageIndex = MessageDataImageEnum.ElementItemUserData;
                    }
                    else if (element.ElementType == ElementTypeEnum.DatabaseField)
                    {
                        messageImageIndex = MessageDataImageEnum.ElementItemDatabaseField;
                    }
                    else
                    {
                        // For the plain element types, the icon depends on where the node sits:
                        // under a category (string tag) it is the primary node and gets
                        // ElementItem, and under another element it is an embedded copy and gets
                        // EmbeddedItem.
                        TreeNode parentNode = referenceNode.Parent;
                        if (parentNode != null && parentNode.Tag is string)
                        {
                            messageImageIndex = MessageDataImageEnum.ElementItem;
                        }
                        else
                        {
                            messageImageIndex = MessageDataImageEnum.EmbeddedItem;
                        }
                    }

                    referenceNode.SelectedImageKey = referenceNode.ImageKey = messageImageIndex.ToString();
                    referenceNode.ForeColor = element.GetDisplayForeColor();
                }
            }

            // Runs after either branch, so the referencing elements are brought up to date even
            // when only text changed.
            referenceElementList = element.PrintheadData.GetReferencedElementList(element);
            foreach (ElementModel refer in referenceElementList)
            {
                UpdateElementNodeUnderPrintStationStructure(refer);
            }
        }

        #endregion

        #region Dynamic Elements Category

        /// <summary>
        /// Each PrinterData gets one printer node, found through its first printhead, so each
        /// PrinterData needs at least one printhead. The data-source node is set up before the
        /// elements are added, and it is inserted at index 0, so it comes before the type group
        /// nodes.
        /// </summary>
        private void LoadDynamicElementsCategory(MessageModel message)
        {
            _dynamicElementsRootNode = AddNode(null, ThisUtils.GetResourceString("MESSAGEEXPLORER_NODE_DYNAMICELEMENTS"), MessageDataImageEnum.DynamicElements, MessageDataImageEnum.DynamicElements.ToString());

            TreeNode printerNode;
            foreach (var printerData in message.PrintersData)
            {
                printerNode = GetOrCreatePrinterNode(_dynamicElementsRootNode, printerData.PrintheadData[0].Printhead.Printer);
                UpdatePrinterDataSourceNode(printerData);

                IList<ElementModel> elementList = printerData.GetDynamicElementList();
                foreach (ElementModel element in elementList)
                {
                    AddElementNodeUnderDynamicElementsCategory(element);
                }
                printerNode.Expand();
            }

            _dynamicElementsRootNode.Expand();
        }

        private TreeNode GetElementNodeUnderDynamicElementsCategory(ElementModel element)
        {
            return GetElementNode(_dynamicElementsRootNode, element);
        }

        /// <summary>
        /// Only AutoData, UserData, DatabaseField and Variable produce text. Any other type returns
        /// an empty string, and AddElementNodeUnderDynamicElementsCategory then skips the element.
        /// For example, AutoData index 3 on printhead PH1 with Id T2 and value X gives "03: PH1.T2
        /// [X]", where {0:00} pads the index to two digits.
        /// </summary>
        private string GenerateElementNodeTextUnderDynamicElementsCategory(ElementModel element)
        {
            ElementTypeEnum elementType = element.ElementType;
            string nodeText = string.Empty;

            if (elementType == ElementTypeEnum.AutoData)
            {
                nodeText = string.Format("{0:00}: {1}.{2} [{3}]", element.AutoDataIndex, element.PrintheadData.Printhead.DisplayName, element.Id, element.ToString());
            }
            else if (elementType == ElementTypeEnum.UserData)
            {
                nodeText = string.Format("{0}: {1}.{2} [{3}]", element.UserDataPrompt, element.PrintheadData.Printhead.DisplayName, element.Id, element.ToString());
            }
            else if (elementType == ElementTypeEnum.DatabaseField)
            {
                nodeText = string.Format("{0}: {1}.{2} [{3}]", element.DatabaseField, element.PrintheadData.Printhead.DisplayName, element.Id, element.ToString());
            }
            else if (elementType == ElementTypeEnum.Variable)
            {
                nodeText = string.Format("{0}.{1} - [{2}]", element.PrintheadData.Printhead.DisplayName, element.Id, element.ToString());
            }

            return nodeText;
        }

        /// <summary>
        /// The icon follows the element's class. A class not listed here keeps ElementItem.
        /// </summary>
        private TreeNode AddElementNodeUnderDynamicElementsCategory(ElementModel element)
        {
            TreeNode elementNode = null;

            string elementNodeText = GenerateElementNodeTextUnderDynamicElementsCategory(element);
            if (!string.IsNullOrEmpty(elementNodeText))
            {
                TreeNode elementCategoryNode = GetOrCreateDynamicElementParentNode(element);
                
                MessageDataImageEnum messageImageIndex = MessageDataImageEnum.ElementItem;
                if (element is BarcodeElementModel) messageImageIndex = MessageDataImageEnum.Barcode;
                else if (element is GraphicElementModel) messageImageIndex = MessageDataImageEnum.Graphic;
                else if (element is DatetimeElementModel) messageImageIndex = MessageDataImageEnum.Datetime;
                else if (element is ShiftElementModel) messageImageIndex = MessageDataImageEnum.Shift;
                else if (element is CounterElementModel) messageImageIndex = MessageDataImageEnum.Counter;
                else if (element is TextElementModel) messageImageIndex = MessageDataImageEnum.Text;

                elementNode = AddNode(elementCategoryNode, elementNodeText, messageImageIndex, element);
                elementNode.ForeColor = element.GetDisplayForeColor();
            }

            return elementNode;
        }

        /// <summary>
        /// The search covers the whole subtree under parentNode, not only its direct children, and
        /// the first printer node with a matching tag is reused.
        /// </summary>
        private TreeNode GetOrCreatePrinterNode(TreeNode parentNode, PrinterModel printer)
        {
            TreeNode printerNode = GetNodeByTagObject(parentNode, printer);
            if (printerNode == null)
            {
                printerNode = AddNode(parentNode, printer.DisplayInfoName, MessageDataImageEnum.Printer, printer);
            }

            return printerNode;
        }

        private TreeNode GetOrCreateDynamicElementPrinterNode(PrinterModel printer)
        {
            TreeNode printerNode = GetNodeByTagObject(_dynamicElementsRootNode, printer);
            if (printerNode == null)
            {
                printerNode = AddNode(_dynamicElementsRootNode, printer.DisplayInfoName, MessageDataImageEnum.Printer, printer);
            }

            return printerNode;
        }

        /// <summary>
        /// The group node is tagged with the ElementType name, so GetNodeByTagObject finds it again
        /// by comparing text. AutoData, UserData and DatabaseField groups take their color from the
        /// paint theme, and the Variable group keeps the printer node's color.
        /// </summary>
        private TreeNode GetOrCreateDynamicElementParentNode(ElementModel element)
        {
            ElementTypeEnum typeEnum = element.ElementType;
            PrinterModel printer = element.PrintheadData.Printhead.Printer;

            TreeNode printerNode = GetOrCreatePrinterNode(_dynamicElementsRootNode, printer);
            TreeNode targetNode = GetNodeByTagObject(printerNode, typeEnum.ToString());

            if (targetNode == null)
            {
                string nodeText = string.Empty;
                MessageDataImageEnum messageImageIndex = MessageDataImageEnum.ElementItemAutoData;
                Color fontColor = printerNode.ForeColor;

                if (typeEnum == ElementTypeEnum.AutoData)
                {
                    nodeText = ThisUtils.GetResourceString("MESSAGEEXPLORER_NODE_AUTODATA");
                    messageImageIndex = MessageDataImageEnum.ElementItemAutoData;
                    fontColor = ElementModel.PaintTheme.AutoDataElementColor;
                }
                else if (typeEnum == ElementTypeEnum.UserData)
                {
                    nodeText = ThisUtils.GetResourceString("MESSAGEEXPLORER_NODE_USERDATA");
                    messageImageIndex = MessageDataImageEnum.ElementItemUserData;
                    fontColor = ElementModel.PaintTheme.UserDataElementColor;
                }
                else if (typeEnum == ElementTypeEnum.DatabaseField)
                {
                    nodeText = ThisUtils.GetResourceString("MESSAGEEXPLORER_NODE_DATABASEFIELD");
                    messageImageIndex = MessageDataImageEnum.ElementItemDatabaseField;
                    fontColor = ElementModel.PaintTheme.DatabaseFieldElementColor;
                }
                else if (typeEnum == ElementTypeEnum.Variable)
                {
                    nodeText = ThisUtils.GetResourceString("MESSAGEEXPLORER_NODE_VARIABLE");
                    messageImageIndex = MessageDataImageEnum.ElementItem;
                }

                targetNode = AddNode(printerNode, nodeText, messageImageIndex, typeEnum.ToString());
                if (fontColor != targetNode.ForeColor)
                    targetNode.ForeColor = fontColor;
            }

            return targetNode;
        }

        /// <summary>
        /// Remove-then-add moves the element to the right group when its data type changes. An
        /// element whose type produces no label is only removed.
        /// </summary>
        private TreeNode CreateElementNodeUnderDynamicElementsCategory(ElementModel element)
        {
            RemoveElementNodeUnderDynamicElementsCategory(element);

            return AddElementNodeUnderDynamicElementsCategory(element);
        }

        /// <summary>
        /// If the removed node was selected, selection falls back to its group node, or to the
        /// printer node when the emptied group is also removed. The selection is applied only when
        /// the target's parent is expanded.
        /// </summary>
        private void RemoveElementNodeUnderDynamicElementsCategory(ElementModel element)
        {
            TreeNode selectNode = messageDataTreeView.SelectedNode;     // selection may change.
            TreeNode node = GetNodeByTagObject(_dynamicElementsRootNode, element);
            selectNode = messageDataTreeView.SelectedNode;

            if (node != null)
            {
                TreeNode parentNode = node.Parent;
                if (parentNode != null)
                {
                    parentNode.Nodes.Remove(node);
                    if (parentNode.Tag is string)
                    {
                        if (parentNode.Nodes.Count == 0 && parentNode.Parent != null)
                        {
                            parentNode.Parent.Nodes.Remove(parentNode);

                            // Make the parent node selected
                            parentNode = parentNode.Parent;
                        }
                    }

                    if (selectNode == node)
                        selectNode = parentNode;
                }
            }

            if (selectNode != node && selectNode != null && selectNode.Parent != null && selectNode.Parent.IsExpanded)
            {
                messageDataTreeView.SelectedNode = selectNode;
            }
        }

        /// <summary>
        /// The node is recreated when it is missing or when its group tag no longer equals the
        /// element's type name (case-insensitive). For example, an element changed from UserData to
        /// AutoData moves from one group to the other, and one changed to a type with no dynamic
        /// label is removed. Otherwise only the text is refreshed.
        /// </summary>
        private void UpdateElementNodeUnderDynamicElementsCategory(ElementModel element)
        {
            TreeNode elementNode = GetElementNodeUnderDynamicElementsCategory(element);
            
            bool recreateNode = false;
            if (elementNode == null) recreateNode = true;

            if (!recreateNode)
            {
                string parentNodeTag = elementNode.Parent.Tag.ToString();
                if (!parentNodeTag.Equals(element.ElementType.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    recreateNode = true;
                }
            }

            if (recreateNode)
            {
                CreateElementNodeUnderDynamicElementsCategory(element);
            }
            else
            {
                // Update element text and image
                string elementNodeText = GenerateElementNodeTextUnderDynamicElementsCategory(element);
                if (elementNodeText != elementNode.Text)
                {
                    elementNode.Text = elementNodeText;
                }
            }
        }

        #endregion

        #region Printer Data Sources

        /// <summary>
        /// Scans the printer node's direct children for a DataSourceModel tag and returns null when
        /// the printer has no printer node or no such child.
        /// </summary>
        private TreeNode GetPrinterDataSourceNode(MessageModel.PrinterData printerData)
        {
            TreeNode dataSourceNode = null;

            TreeNode printerNode = GetNodeByTagObject(_dynamicElementsRootNode, printerData.PrintheadData[0].Printhead.Printer);
            if (printerNode != null)
            {
                // Data source node is always one of the first nodes
                for (int i = 0; i < printerNode.Nodes.Count; i++)
                {
                    dataSourceNode = printerNode.Nodes[i];
                    if (dataSourceNode.Tag != null && dataSourceNode.Tag is DataSourceModel)
                    {
                        break;
                    }
                    dataSourceNode = null;
                }
            }

            return dataSourceNode;
        }

        /// <summary>
        /// Does nothing while database-field support is off. With a data source, the node is
        /// created at index 0 or, if it already exists, its column children are cleared, and then
        /// one child is added per column section. A column shows its Id plus " [type]" when the
        /// oriontype property is set, so Id Lot with type Text gives "Lot [Text]". Without a data
        /// source, an existing node is removed.
        /// </summary>
        private TreeNode UpdatePrinterDataSourceNode(MessageModel.PrinterData printerData)
        {
            // Check if DBField support is enabled
            if (!Host.Settings.DBFieldSupport)
                return null;

            TreeNode printerNode = GetNodeByTagObject(_dynamicElementsRootNode, printerData.PrintheadData[0].Printhead.Printer);
            TreeNode dataSourceNode = GetPrinterDataSourceNode(printerData);

            DataSourceModel source = printerData.DataSource;
            if (source != null)
            {
                string nodeText = string.Format("{0} - {1}", ThisUtils.GetResourceString("MESSAGEEXPLORER_DATASOURCE"), source.ToString());

                if (dataSourceNode == null)
                {
                    dataSourceNode = AddNode(printerNode, nodeText, MessageDataImageEnum.DataSource, source, 0);
                }
                else
                {
                    dataSourceNode.Nodes.Clear();
                }

                XmlSetting columnXml = source.GetColumnsInfo(true);
                TreeNode colNode;
                string colType;

                foreach (var columnInfo in columnXml.Sections)
                {
                    colType = columnInfo.GetProperty("oriontype", string.Empty);
                    nodeText = columnInfo.Id + (string.IsNullOrEmpty(colType) ? string.Empty : string.Format(" [{0}]", colType));

                    colNode = AddNode(dataSourceNode, nodeText, MessageDataImageEnum.DataSourceColumn, columnInfo);
                }

                dataSourceNode.Expand();
            }
            else
            {
                if (dataSourceNode != null)
                {
                    printerNode.Nodes.Remove(dataSourceNode);
                }
            }

            return dataSourceNode;
        }

        /// <summary>
        /// Accepts the node only when it carries an element and the editor allows this column on
        /// that element. Category, printer and column nodes are therefore never drop targets.
        /// </summary>
        private ElementModel CheckAndGetDBFieldSupportedElementByNode(DataSourceColumnInfo dsColumnInfo, TreeNode node)
        {
            ElementModel element = node.Tag as ElementModel;
            if (element != null && _editor != null && _editor.IsDataSourceColumnAllowedOnElement(dsColumnInfo, element))
            {
                return element;
            }

            return null;
        }

        /// <summary>
        /// Recognizes a column node by its position: the parent is tagged with a DataSourceModel
        /// and the grandparent with the printer. The column's Tag is the section object added in
        /// UpdatePrinterDataSourceNode, read back as a PropertyList.
        /// </summary>
        private DataSourceColumnInfo GetPrinterDataSourceColumn(TreeNode node)
        {
            if (node != null && node.Parent != null && node.Parent.Parent != null)
            {
                DataSourceModel dataSource = node.Parent.Tag as DataSourceModel;
                if (dataSource != null)
                {
                    PrinterModel printer = node.Parent.Parent.Tag as PrinterModel;
                    PropertyList columnInfo = node.Tag as PropertyList;
                    return new DataSourceColumnInfo(printer, dataSource, columnInfo);
                }
            }

            return null;
        }

        #endregion

        #region Font File List

        /// <summary>
        /// Duplicates are detected by comparing full file names without regard to case. When two
        /// fonts share one file, the first label is kept and the existing node is returned.
        /// </summary>
        private TreeNode AddFontToPrinterNode(TreeNode parentNode, string text, MessageDataImageEnum imageType, string fullFilename)
        {
            foreach (TreeNode childNode in parentNode.Nodes)
            {
                if (fullFilename.Equals(childNode.Tag.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    // duplicate node
                    return childNode;
                }
            }

            // add a font node
            return AddNode(parentNode, text, imageType, fullFilename);
        }

        /// <summary>
        /// Rebuilds the children of one printer's font node. Only fonts used by at least one text
        /// element are listed, and fonts that are not TrueType go to the text group. For a TrueType
        /// font, a font from GetCorrespondingBarcodeHRFont is listed in the text group and mapped
        /// back to the TrueType font, so its color counts the elements of both. The TrueType font
        /// itself is listed as well when no such font exists or notAllHRIsUsed is set.
        /// </summary>
        private TreeNode LoadFontListForPrinter(MessageModel.PrinterData printerData)
        {
            TreeNode printerNode = GetOrCreatePrinterNode(_fontListRootNode, printerData.PrintheadData[0].Printhead.Printer);
            printerNode.Nodes.Clear();

            // first group font by their name and size
            List<FontData> txtFontList = new List<FontData>();
            List<FontData> bcFontList = new List<FontData>();
            bool notAllHRIsUsed = false;
            System.Collections.Generic.Dictionary<FontData, FontData> matchingHRToFontDic = new Dictionary<FontData, FontData>();
            foreach (var fontData in printerData.FontList)
            {
                List<TextElementModel> list = printerData.GetElementListWithFont(fontData, false, false);
                if (list.Count > 0)
                {
                    if (fontData.FontType != FontTypeEnum.TrueType)
                    {
                        txtFontList.Add(fontData);
                    }
                    else
                    {
                        FontData hrTxtFontData = printerData.GetCorrespondingBarcodeHRFont(fontData, list, out notAllHRIsUsed);
                        if (hrTxtFontData != null)
                        {
                            txtFontList.Add(hrTxtFontData);

                            // Two TrueType fonts can map to the same font, and Add would throw on
                            // the duplicate key, so the first mapping is kept.
                            if (!matchingHRToFontDic.ContainsKey(hrTxtFontData))
                            {
                                matchingHRToFontDic.Add(hrTxtFontData, fontData);
                            }
                        }

                        if (hrTxtFontData == null || notAllHRIsUsed == true)
                            bcFontList.Add(fontData);
                    }
                }

            }

            // Orders by face name, then by height. For example, (Arial, 12), (Arial, 8) and
            // (Courier, 10) sort as Arial 8, Arial 12, Courier 10. The TrueType group below is
            // ordered by face name only.
            txtFontList.Sort(delegate(FontData fd1, FontData fd2)
            {
                int comparison1 = fd1.FaceName.CompareTo(fd2.FaceName);
                if (comparison1 == 0)
                    comparison1 = fd1.Height.CompareTo(fd2.Height);
                return comparison1;
            }
            );
            bcFontList.Sort(delegate(FontData fd1, FontData fd2)
            {
                return fd1.FaceName.CompareTo(fd2.FaceName);
            });

            // then add the grouped font to font list root node
            string text;
            string fontFullFilename;
            foreach (var fontData in txtFontList)
            {
                fontFullFilename = fontData.Font.FontFileFullName;
                // The label is "Face, pixelSize [file]". TrueType entries below use "Face,style
                // [file]", with the file name taken from the path that FreeTypeAPI resolves.
                text = string.Format("{0}, {1} [{2}]", fontData.FaceName, fontData.Font.FontPixelSize, fontData.FileName);
                TreeNode fontNode = AddFontToPrinterNode(printerNode, text, MessageDataImageEnum.Unknown, fontFullFilename);
                FontData extraFont = null;
                if (matchingHRToFontDic.ContainsKey(fontData))
                    extraFont = matchingHRToFontDic[fontData];
                UpdateFontItemTreeNodeForeColor(fontNode, printerData, fontData, extraFont);
            }

            foreach (var fontData in bcFontList)
            {
                FreeTypeAPI.GetFontFilename(fontData, out fontFullFilename);
                text = string.Format("{0},{1} [{2}]", fontData.FaceName, fontData.GetFontStyle(), FileIOUtility.GetFileNameFromFullPath(fontFullFilename));
                TreeNode fontNode = AddFontToPrinterNode(printerNode, text, MessageDataImageEnum.TrueTypeFont, fontFullFilename);
                UpdateFontItemTreeNodeForeColor(fontNode, printerData, fontData, null);
            }

            return printerNode;
        }

        /// <summary>
        /// The node is gray when every element using the font (or its mapped extra font) is static,
        /// including when no element uses it, and normal text color when any element is not static.
        /// </summary>
        private void UpdateFontItemTreeNodeForeColor(TreeNode treeNode, MessageModel.PrinterData printerData, FontData fontData, FontData extraFont)
        {
            List<TextElementModel> refList = printerData.GetElementListWithFont(fontData, false, false);
            if (extraFont != null) refList.AddRange(printerData.GetElementListWithFont(extraFont, false, false));

            bool allStatic = true;
            foreach (var refModel in refList)
            {
                if (!refModel.IsStaticElement(true))
                {
                    allStatic = false;
                    break;
                }
            }

            treeNode.ForeColor = allStatic ? SystemColors.GrayText : SystemColors.WindowText;
        }

        /// <summary>
        /// An existing font root is removed first, so calling this outside a full reload does not
        /// leave two font roots.
        /// </summary>
        private void LoadFontList(MessageModel message)
        {
            if (_fontListRootNode != null)
            {
                _fontListRootNode.Remove();
                _fontListRootNode = null;
            }

            _fontListRootNode = AddNode(null, ThisUtils.GetResourceString("MESSAGEEXPLORER_NODE_FONTLIST"), MessageDataImageEnum.FontList, MessageDataImageEnum.FontList.ToString());

            TreeNode printerNode;
            foreach (var printerData in message.PrintersData)
            {
                printerNode = LoadFontListForPrinter(printerData);
                printerNode.Expand();
            }

            _fontListRootNode.Expand();
        }

        /// <summary>
        /// Returns null for the font root, which the copy command treats as all printers. A printer
        /// node returns its own tag, and a font node returns its parent's printer.
        /// </summary>
        private PrinterModel GetPrinterForFontItem(TreeNode item)
        {
            PrinterModel printer = null;
            if (item != _fontListRootNode)
            {
                if (item.Parent == _fontListRootNode)
                {
                    printer = item.Tag as PrinterModel;
                }
                else if (item.Parent.Tag is PrinterModel)
                {
                    printer = item.Parent.Tag as PrinterModel;
                }
            }

            return printer;
        }

        #endregion

        #endregion

        #region Plugin Event Handlers

        /// <summary>
        /// The message is compared by reference. Subscriptions on the previous message are removed
        /// before the tree is cleared. Each add is preceded by a remove, so a message shown before
        /// is never handled twice. _message must be assigned before RefreshMessageData, because the
        /// refresh reloads _message.
        /// </summary>
        private void docContainer_SelectedDocumentChanged(object sender, EventArgs e)
        {
            MessageModel message = null;
            IDocument doc = _docContainer.GetCurrentTabDocument();
            if (doc != null && doc.GetDocumentType() == DocumentTypeEnum.Message)
            {
                message = doc as MessageModel;
            }

            if (message != _message)
            {
                // Cancel data changed event listening for former selected message
                if (_message != null)
                {
                    foreach (var printerData in _message.PrintersData)
                    {
                        printerData.PrinterDataPropertiesChangeEventHandler -= printerData_PrinterDataPropertiesChangeEventHandler;
                        printerData.PrinterFontDataChangedEventHandler -= printerData_PrinterFontDataChangedEventHandler;

                        foreach (var printheadData in printerData.PrintheadData)
                        {
                            printheadData.ElementChangeEventHandler -= printheadData_ElementChangeEventHandler;
                        }
                    }
                }

                // Reset selected tree nodes
                ResetMessageData();

                _editor = null;
                if (message != null)
                {
                    // Add/Cancel event listeners for printers
                    foreach (var printerData in message.PrintersData)
                    {
                        printerData.PrinterDataPropertiesChangeEventHandler -= printerData_PrinterDataPropertiesChangeEventHandler;
                        printerData.PrinterDataPropertiesChangeEventHandler += printerData_PrinterDataPropertiesChangeEventHandler;

                        printerData.PrinterFontDataChangedEventHandler -= printerData_PrinterFontDataChangedEventHandler;
                        printerData.PrinterFontDataChangedEventHandler += printerData_PrinterFontDataChangedEventHandler;

                        foreach (var printheadData in printerData.PrintheadData)
                        {
                            printheadData.ElementChangeEventHandler -= printheadData_ElementChangeEventHandler;
                            printheadData.ElementChangeEventHandler += printheadData_ElementChangeEventHandler;
                        }
                    }

                    // Get message editor
                    _editor = _docContainer.GetCurrentTabDocumentView() as MessageEditorForm;
                }

                _message = message;

                // Reload selected data
                RefreshMessageData();
            }
        }

        /// <summary>
        /// A font change on one printer rebuilds only that printer's font nodes.
        /// </summary>
        private void printerData_PrinterFontDataChangedEventHandler(object sender, EventArgs e)
        {
            LoadFontListForPrinter(sender as MessageModel.PrinterData);
        }

        /// <summary>
        /// Only property changes that involve the data-source property rebuild the printer's
        /// data-source node. Other property changes leave the tree unchanged.
        /// </summary>
        private void printerData_PrinterDataPropertiesChangeEventHandler(object sender, object obj, PropertyList oldValues, PropertyList newValues)
        {
            MessageModel.PrinterData printerData = sender as MessageModel.PrinterData;
            if ((printerData != null && oldValues.Exists(MessageModel.PrinterData.PROP_DATA_SOURCE)) || newValues.Exists(MessageModel.PrinterData.PROP_DATA_SOURCE))
            {
                UpdatePrinterDataSourceNode(printerData);
            }
        }

        /// <summary>
        /// Skips notifications caused by this panel's own selection push, and acts only when the
        /// current tab still shows the rendered message.
        /// </summary>
        private void docContainer_DocumentInternalSelectionChanged(object sender, EventArgs e)
        {
            if (_selectionChangeFromMessageExplorer) return;

            IDocument doc = _docContainer.GetCurrentTabDocument();
            if (doc != null && doc.GetDocumentType() == DocumentTypeEnum.Message)
            {
                if (_message == doc as MessageModel)
                {
                    MessageEditorForm editor = _docContainer.GetCurrentTabDocumentView() as MessageEditorForm;
                    ElementModel element = editor.GetActiveElement();

                    SetActiveElement(element, editor.GetCurrentPrintheadData());
                }
            }
        }

        /// <summary>
        /// Handles only events for the rendered message, and needs a PrintheadData as the first
        /// item of ExtraParam or the event is dropped. Both branches are patched inside one
        /// BeginUpdate block. Removing a text element also rebuilds its printer's font list,
        /// because a font may no longer be used. The editor's selection is synced again at the end.
        /// </summary>
        private void printheadData_ElementChangeEventHandler(object sender, DataChangeEventArgs<ElementModel> e)
        {
            IDocument doc = _docContainer.GetCurrentTabDocument();
            if (doc != null && doc.GetDocumentType() == DocumentTypeEnum.Message)
            {
                if (_message == doc as MessageModel)
                {
                    ElementModel element = e.ItemAffected;
                    List<object> args = null;
                    MessageModel.PrintheadData printheadData = null;
                    if (e.ExtraParam != null && e.ExtraParam is List<object>)
                    {
                        args = e.ExtraParam as List<object>;
                        if (args.Count > 0)
                        {
                            printheadData = (e.ExtraParam as List<object>)[0] as MessageModel.PrintheadData;
                        }
                    }

                    if (printheadData == null) return;

                    messageDataTreeView.BeginUpdate();
                    if (e.DataChangeFlag == DataChangeFlagEnum.Add)
                    {
                        CreateElementNodeUnderPrintStationStructure(element);
                        CreateElementNodeUnderDynamicElementsCategory(element);
                    }
                    else if (e.DataChangeFlag == DataChangeFlagEnum.Remove)
                    {
                        RemoveElementNodeUnderPrintStationStructure(element);
                        RemoveElementNodeUnderDynamicElementsCategory(element);

                        if (element is TextElementModel)
                        {
                            LoadFontListForPrinter(element.PrintheadData.PrinterData);
                        }
                    }
                    else if (e.DataChangeFlag == DataChangeFlagEnum.Modify)
                    {
                        UpdateElementNodeUnderPrintStationStructure(element);
                        UpdateElementNodeUnderDynamicElementsCategory(element);
                    }
                    messageDataTreeView.EndUpdate();

                    // Select the element
                    docContainer_DocumentInternalSelectionChanged(this, null);
                }
            }
        }

        /// <summary>
        /// Acts only while the tree has focus, so only user-driven selections are pushed to the
        /// editor. The flag set around the call makes the echoed selection notification return
        /// early.
        /// </summary>
        private void messageDataTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (messageDataTreeView.Focused && e.Node != null)
            {
                if (e.Node.Tag is ElementModel)
                {
                    ElementModel element = e.Node.Tag as ElementModel;
                    _selectionChangeFromMessageExplorer = true;
                    _editor.SetActiveElement(element);
                    _selectionChangeFromMessageExplorer = false;
                }
            }
        }

        /// <summary>
        /// Double-clicking an element node moves focus to the editor's view so editing can continue
        /// there.
        /// </summary>
        private void messageDataTreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (messageDataTreeView.Focused && e.Node != null)
            {
                if (e.Node.Tag is ElementModel)
                {
                    ElementModel element = e.Node.Tag as ElementModel;
                    if (_editor != null)
                    {
                        _editor.SelectedView.SetFocus(true, true);
                    }
                }
            }
        }

        private TreeNode GetRootNode(TreeNode node)
        {
            TreeNode rootNode = node;
            while (rootNode.Parent != null) rootNode = rootNode.Parent;

            return rootNode;
        }

        /// <summary>
        /// The menu is cleared on every mouse-down, so a right-click on empty space shows no menu.
        /// A right-click on a node selects it first so the menu commands act on that node, and the
        /// font branch gets its own menu.
        /// </summary>
        private void messageDataTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            messageDataTreeView.ContextMenuStrip = null;
            if (e.Button == MouseButtons.Right)
            {
                TreeViewHitTestInfo hitTest = messageDataTreeView.HitTest(e.Location);
                if (hitTest.Node != null)
                {
                    messageDataTreeView.SelectedNode = hitTest.Node;

                    if (GetRootNode(hitTest.Node) == _fontListRootNode)
                    {
                        messageDataTreeView.ContextMenuStrip = fontListContextMenuStrip;
                    }
                    else messageDataTreeView.ContextMenuStrip = contextMenuStrip;
                }
            }
        }

        /// <summary>
        /// Shared by the Expand All items of both context menus.
        /// </summary>
        private void expandAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode node = messageDataTreeView.SelectedNode;
            if (node != null) node.ExpandAll();
        }

        /// <summary>
        /// Copies the fonts of the selected printer, or of every printer when the font root is
        /// selected, into a subfolder named by each printer's serial number under the chosen
        /// folder. For example, serial 123 and font file a.ttf give targetPath + "123\a.ttf". An
        /// error is shown when no printer has font files.
        /// </summary>
        private void fontListPrepareFontFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode selectedNode = messageDataTreeView.SelectedNode;
            if (selectedNode != null && GetRootNode(selectedNode) == _fontListRootNode)
            {
                PrinterModel printer = GetPrinterForFontItem(selectedNode);
                Dictionary<PrinterModel, List<string>> printerFontDic = new Dictionary<PrinterModel, List<string>>();

                List<string> fontFileList;
                if (printer == null)
                {
                    foreach (var p in _message.GetPrinters())
                    {
                        fontFileList = _message.GetFontFiles(p.Id, false);
                        if (fontFileList.Count > 0)
                        {
                            printerFontDic.Add(p, fontFileList);
                        }
                    }
                }
                else
                {
                    fontFileList = _message.GetFontFiles(printer.Id, false);
                    if (fontFileList.Count > 0)
                    {
                        printerFontDic.Add(printer, fontFileList);
                    }
                }

                if (printerFontDic.Count > 0)
                {
                    string targetPath = FileIOUtility.BrowseFolderDialog(this, true, ThisUtils.GetResourceString("MESSAGEEXPLORER_PROMPT_FONTFOLDER"), _lastFontFileFolder, Environment.SpecialFolder.Desktop);
                    if (!string.IsNullOrEmpty(targetPath))
                    {
                        _lastFontFileFolder = targetPath;

                        List<string> sourceFileList = new List<string>();
                        List<string> targetFileList = new List<string>();

                        try
                        {
                            foreach (var kvp in printerFontDic)
                            {
                                string printerFolder = targetPath + kvp.Key.SerialNo + "\\";
                                FileIOUtility.CreateFolder(printerFolder);

                                foreach (var fontFilename in kvp.Value)
                                {
                                    sourceFileList.Add(fontFilename);
                                    targetFileList.Add(printerFolder + FileIOUtility.GetFileNameFromFullPath(fontFilename));
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralUtility.ShowError(this, ex.Message);
                            Cursor.Current = Cursors.Default;
                        }

                        // The information message appears only when the copy reports a positive
                        // count.
                        int flockFileCount = UIFactory.CopyFile(sourceFileList, targetFileList, null, this);
                        if (flockFileCount > 0)
                        {
                            GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("MESSAGEEXPLORER_INFO_COPYFONTFILE", targetPath));
                        }
                    }
                }
                else
                {
                    GeneralUtility.ShowError(this, ThisUtils.GetResourceString("MESSAGEEXPLORER_ERROR_NOFONTFILE"));
                }
            }
        }

        /// <summary>
        /// When the tree gets focus, the container is told which message this panel shows.
        /// </summary>
        private void messageDataTreeView_GotFocus(object sender, EventArgs e)
        {
            if (_docContainer != null)
            {
                _docContainer.NotifySelectedDocumentChanged(_message);
            }
        }

        /// <summary>
        /// Only data-source column nodes start a drag, and the payload is the DataSourceColumnInfo
        /// built from the node's position.
        /// </summary>
        private void messageDataTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode node = e.Item as TreeNode;
            object obj = null;

            DataSourceColumnInfo colInfo = GetPrinterDataSourceColumn(node);
            if (colInfo != null)
            {
                obj = colInfo;
            }

            // Perform the drag-and-drop when the node is a data source column.
            if (obj != null)
            {
                messageDataTreeView.DoDragDrop(colInfo, DragDropEffects.All);
            }
        }

        /// <summary>
        /// A collapsed node with children expands under the cursor so its elements can be reached
        /// while dragging. An element node that accepts the column is selected and allows Copy, and
        /// any other node refuses the drop.
        /// </summary>
        private void messageDataTreeView_DragOver(object sender, DragEventArgs e)
        {
            DataSourceColumnInfo dbFieldInfo = e.Data.GetData(typeof(DataSourceColumnInfo)) as DataSourceColumnInfo;
            if (dbFieldInfo != null)
            {
                // select the node under mouse position
                Point pt = messageDataTreeView.PointToClient(new Point(e.X, e.Y));
                TreeViewHitTestInfo hitTest = messageDataTreeView.HitTest(pt);
                TreeNode hitNode = hitTest.Node;

                if (hitNode != null)
                {
                    if (hitNode.Nodes.Count > 0 && hitNode.Nodes.Count > 0 &&
                        !hitNode.IsExpanded)
                    {
                        hitNode.Expand();
                    }

                    ElementModel targetElement = CheckAndGetDBFieldSupportedElementByNode(dbFieldInfo, hitNode);
                    if (targetElement != null)
                    {
                        messageDataTreeView.SelectedNode = hitNode;
                        e.Effect = DragDropEffects.Copy | DragDropEffects.Scroll;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
            }
        }

        /// <summary>
        /// The drop repeats the DragOver check on the node under the cursor before the editor
        /// assigns the column to the element.
        /// </summary>
        private void messageDataTreeView_DragDrop(object sender, DragEventArgs e)
        {
            DataSourceColumnInfo dbFieldInfo = e.Data.GetData(typeof(DataSourceColumnInfo)) as DataSourceColumnInfo;
            if (dbFieldInfo != null && _editor != null)
            {
                Point pt = messageDataTreeView.PointToClient(new Point(e.X, e.Y));
                TreeViewHitTestInfo hitTest = messageDataTreeView.HitTest(pt);
                TreeNode hitNode = hitTest.Node;

                if (hitNode != null)
                {
                    ElementModel targetElement = CheckAndGetDBFieldSupportedElementByNode(dbFieldInfo, hitNode);
                    if (targetElement != null)
                    {
                        _editor.SetElementDBField(dbFieldInfo, targetElement);
                    }
                }
            }
        }

        #endregion
        
        #region IPluginPanelChild Implementations

        /// <summary>
        /// args[0] must be the DocumentContainer, because the panel's document tracking is driven
        /// by its events. Host language and theme changes are subscribed here and released in
        /// UnPlugIn.
        /// </summary>
        public void PlugIn(Control.ControlCollection controls, params object[] args)
        {
            Host.LanguageChangedEventHandler += Host_LanguageChangedEventHandler;
            Host.PaintTheme.PaintThemeChanged += Host_PaintThemeChanged;

            ThisUtils.DisplayPanelChildIn(this, controls);

            _docContainer = args[0] as DocumentContainer;
            _docContainer.SelectedDocumentChanged += new EventHandler(docContainer_SelectedDocumentChanged);
            _docContainer.DocumentInternalSelectionChanged += new EventHandler(docContainer_DocumentInternalSelectionChanged);
        }

        /// <summary>
        /// Mirrors PlugIn and the per-message subscriptions made in
        /// docContainer_SelectedDocumentChanged, so that the models and the host hold no handlers
        /// into this form after it closes.
        /// </summary>
        public void UnPlugIn()
        {
            Host.LanguageChangedEventHandler -= Host_LanguageChangedEventHandler;
            Host.PaintTheme.PaintThemeChanged -= Host_PaintThemeChanged;

            if (_docContainer != null)
            {
                _docContainer.SelectedDocumentChanged -= docContainer_SelectedDocumentChanged;
                _docContainer.DocumentInternalSelectionChanged -= docContainer_DocumentInternalSelectionChanged;
            }

            if (_message != null)
            {
                foreach (var printerData in _message.PrintersData)
                {
                    printerData.PrinterDataPropertiesChangeEventHandler -= printerData_PrinterDataPropertiesChangeEventHandler;
                    printerData.PrinterFontDataChangedEventHandler -= printerData_PrinterFontDataChangedEventHandler;

                    foreach (var printheadData in printerData.PrintheadData)
                    {
                        printheadData.ElementChangeEventHandler -= printheadData_ElementChangeEventHandler;
                    }
                }
            }

            if (this.Parent != null) this.Parent.Controls.Remove(this);
            Close();
            base.Dispose();
        }

        /// <summary>
        /// Resources are applied again to the designer components, and the tree is rebuilt because
        /// node labels come from resource strings.
        /// </summary>
        private void Host_LanguageChangedEventHandler(object sender, EventArgs e)
        {
            ComponentResourceManager resources = new ComponentResourceManager(this.GetType());
            GeneralUtility.ApplyLangugageResourceForFormComponents(components.Components, resources);
            resources.ReleaseAllResources();

            RefreshMessageData();
        }

        /// <summary>
        /// Rebuilds the tree because node colors come from the paint theme.
        /// </summary>
        void Host_PaintThemeChanged(object sender, EventArgs e)
        {
            RefreshMessageData();
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Owns the image list and both context menus, which Dispose releases.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TreeView messageDataTreeView;
        private System.Windows.Forms.ImageList treeNodeImageList;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem expandAllToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip fontListContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem fontListExpandAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem fontListPrepareFontFilesToolStripMenuItem;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on the disposing path, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageExplorerPanelChildForm));
            this.messageDataTreeView = new System.Windows.Forms.TreeView();
            this.treeNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.expandAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fontListContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.fontListExpandAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.fontListPrepareFontFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip.SuspendLayout();
            this.fontListContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // messageDataTreeView
            // 
            this.messageDataTreeView.AllowDrop = true;
            resources.ApplyResources(this.messageDataTreeView, "messageDataTreeView");
            this.messageDataTreeView.FullRowSelect = true;
            this.messageDataTreeView.HideSelection = false;
            this.messageDataTreeView.ImageList = this.treeNodeImageList;
            this.messageDataTreeView.ItemHeight = 22;
            this.messageDataTreeView.Name = "messageDataTreeView";
            this.messageDataTreeView.ShowRootLines = false;
            this.messageDataTreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.messageDataTreeView_ItemDrag);
            this.messageDataTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.messageDataTreeView_AfterSelect);
            this.messageDataTreeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.messageDataTreeView_NodeMouseDoubleClick);
            this.messageDataTreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.messageDataTreeView_DragDrop);
            this.messageDataTreeView.DragOver += new System.Windows.Forms.DragEventHandler(this.messageDataTreeView_DragOver);
            this.messageDataTreeView.GotFocus += new System.EventHandler(this.messageDataTreeView_GotFocus);
            this.messageDataTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.messageDataTreeView_MouseDown);
            // 
            // treeNodeImageList
            // 
            this.treeNodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeNodeImageList.ImageStream")));
            this.treeNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.treeNodeImageList.Images.SetKeyName(0, "blank");
            this.treeNodeImageList.Images.SetKeyName(1, "Substrate");
            this.treeNodeImageList.Images.SetKeyName(2, "Printer");
            this.treeNodeImageList.Images.SetKeyName(3, "Printhead");
            this.treeNodeImageList.Images.SetKeyName(4, "Barcode");
            this.treeNodeImageList.Images.SetKeyName(5, "Counter");
            this.treeNodeImageList.Images.SetKeyName(6, "ElementItem");
            this.treeNodeImageList.Images.SetKeyName(7, "ArtitsticText");
            this.treeNodeImageList.Images.SetKeyName(8, "Datetime");
            this.treeNodeImageList.Images.SetKeyName(9, "Graphic");
            this.treeNodeImageList.Images.SetKeyName(10, "Shift");
            this.treeNodeImageList.Images.SetKeyName(11, "Text");
            this.treeNodeImageList.Images.SetKeyName(12, "EmbeddedItem");
            this.treeNodeImageList.Images.SetKeyName(13, "ElementItemAutoData");
            this.treeNodeImageList.Images.SetKeyName(14, "ElementItemUserData");
            this.treeNodeImageList.Images.SetKeyName(15, "ElementItemDatabaseField");
            this.treeNodeImageList.Images.SetKeyName(16, "PrintStation");
            this.treeNodeImageList.Images.SetKeyName(17, "DynamicElements");
            this.treeNodeImageList.Images.SetKeyName(18, "DataSource");
            this.treeNodeImageList.Images.SetKeyName(19, "DataSourceColumn");
            this.treeNodeImageList.Images.SetKeyName(20, "FontList");
            this.treeNodeImageList.Images.SetKeyName(21, "TrueTypeFont");
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.expandAllToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            // 
            // expandAllToolStripMenuItem
            // 
            this.expandAllToolStripMenuItem.Name = "expandAllToolStripMenuItem";
            resources.ApplyResources(this.expandAllToolStripMenuItem, "expandAllToolStripMenuItem");
            this.expandAllToolStripMenuItem.Click += new System.EventHandler(this.expandAllToolStripMenuItem_Click);
            // 
            // fontListContextMenuStrip
            // 
            this.fontListContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fontListExpandAllToolStripMenuItem,
            this.toolStripMenuItem1,
            this.fontListPrepareFontFilesToolStripMenuItem});
            this.fontListContextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.fontListContextMenuStrip, "fontListContextMenuStrip");
            // 
            // fontListExpandAllToolStripMenuItem
            // 
            this.fontListExpandAllToolStripMenuItem.Name = "fontListExpandAllToolStripMenuItem";
            resources.ApplyResources(this.fontListExpandAllToolStripMenuItem, "fontListExpandAllToolStripMenuItem");
            this.fontListExpandAllToolStripMenuItem.Click += new System.EventHandler(this.expandAllToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // fontListPrepareFontFilesToolStripMenuItem
            // 
            this.fontListPrepareFontFilesToolStripMenuItem.Name = "fontListPrepareFontFilesToolStripMenuItem";
            resources.ApplyResources(this.fontListPrepareFontFilesToolStripMenuItem, "fontListPrepareFontFilesToolStripMenuItem");
            this.fontListPrepareFontFilesToolStripMenuItem.Click += new System.EventHandler(this.fontListPrepareFontFilesToolStripMenuItem_Click);
            // 
            // MessageExplorerPanelChildForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.messageDataTreeView);
            this.Name = "MessageExplorerPanelChildForm";
            this.ShowInTaskbar = false;
            this.contextMenuStrip.ResumeLayout(false);
            this.fontListContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

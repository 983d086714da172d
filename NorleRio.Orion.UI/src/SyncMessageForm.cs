/*
 * Shows a dialog in which the user maps each printhead of a print node to a printhead of a
 * message. The print node, its substrates and its printheads are drawn as a tree in a grid.
 * Callers call SetData before showing the form. SetData flattens both printhead sets and asks the
 * message for a first mapping, and Load draws that mapping in column 1. Each edit to column 1
 * re-reads the grid to decide whether the auto-scale choice is enabled. OK re-reads and checks the
 * mapping, and GetData then returns it with the chosen auto-scale mode. Grid text is matched back
 * to printheads by display name.
 */
using C1.Win.C1FlexGrid;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace NorleRio.Orion.UI
{
    public class SyncMessageForm : OrionFormBase
    {
        /// <summary>
        /// Set by SetData; Load does nothing when it is still null.
        /// </summary>
        private MessageModel _message;
        private PrintNodeModel _printNode;
        /// <summary>
        /// Print node printheads in substrate order. Index i here is the same print node printhead
        /// as index i in _printheadRowIndexes and _mappingPrintheads.
        /// </summary>
        private List<PrintheadModel> _printNodePrintheads = new List<PrintheadModel>();
        /// <summary>
        /// Entry i is the message printhead mapped to print node printhead i, or null when it has
        /// none. It starts from the message's auto mapping and is rebuilt from the grid by
        /// GetUIData.
        /// </summary>
        private List<PrintheadModel> _mappingPrintheads = new List<PrintheadModel>();
        private List<PrintheadModel> _messagePrintheads = new List<PrintheadModel>();
        /// <summary>
        /// Grid row of each print node printhead, indexed like _printNodePrintheads.
        /// </summary>
        private int[] _printheadRowIndexes;
        /// <summary>
        /// Static, so once the auto-scale warning has been shown, later combo changes in any
        /// instance of this form no longer pop it up automatically.
        /// </summary>
        public static bool AlreadyShowWarning = false;
        /// <summary>
        /// Stored as the combo index, so the enum values must follow the order of the combo items,
        /// with 0 meaning off.
        /// </summary>
        MessageAutoScaleModeEnum _autoScaleMode = MessageAutoScaleModeEnum.AutoScaleOff;
        /// <summary>
        /// Stays true until Load finishes, so the cell and combo handlers ignore the changes
        /// LoadData makes itself.
        /// </summary>
        private bool _loading = true;
        public SyncMessageForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Call once before the form is shown, because Load reads these fields. The flattened lists
        /// are appended to and never cleared.
        /// </summary>
        public void SetData(MessageModel message, PrintNodeModel printNode, MessageAutoScaleModeEnum autoScaleMode)
        {
            this._message = message;
            this._printNode = printNode;
            _autoScaleMode = autoScaleMode;
            this.InitializePrintheadsMapping();
        }

        /// <summary>
        /// Returns the list as last rebuilt by GetUIData. After OK this is the checked mapping, and
        /// it may hold null entries for unmapped print node printheads.
        /// </summary>
        public List<PrintheadModel> GetData(out MessageAutoScaleModeEnum autoScaleMode)
        {
            autoScaleMode = _autoScaleMode;
            return _mappingPrintheads;
        }

        #region client events
        private void SyncMessageForm_Load(object sender, EventArgs e)
        {
            if (_message == null) return;
            this.InitializeGrid();
            this.LoadData();
            _loading = false;
        }

        /// <summary>
        /// Rebuilds column 1's dropdown for each newly current row, so the choices reflect the
        /// mappings already made in the other rows.
        /// </summary>
        private void mappingFlexGrid_RowColChange(object sender, EventArgs e)
        {
            int row = mappingFlexGrid.Row;
            if (row >= 0 && row < mappingFlexGrid.Rows.Count)
            {
                mappingFlexGrid.Cols[1].ComboList = this.GenerateComboList(row);
            }
        }

        /// <summary>
        /// Only column 1 holds mappings, so only its edits can change whether jet counts differ.
        /// </summary>
        private void mappingFlexGrid_CellChanged(object sender, RowColEventArgs e)
        {
            if (_loading) return;
            if (e.Col == 1)
            {
                UpdateControlStatus();
            }
        }

        /// <summary>
        /// Warns only for a non-off mode. The combo handler also calls this directly, passing null
        /// event args.
        /// </summary>
        private void autoScaleInfoPictureBox_Click(object sender, EventArgs e)
        {
            if (autoScaleComboBox.SelectedIndex > 0)
            {
                GeneralUtility.ShowWarning(this, ThisUtils.GetResourceString("SYNCPRINTNODE_WARNING_AUTOSCALE"));
                AlreadyShowWarning = true;
            }
        }

        /// <summary>
        /// The first non-off choice shows the warning automatically; after that the warning is
        /// shown only by clicking the info icon.
        /// </summary>
        private void autoScaleComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_loading) return;
            if (!AlreadyShowWarning)
            {
                autoScaleInfoPictureBox_Click(sender, null);
            }
            autoScaleInfoPictureBox.Visible = autoScaleComboBox.SelectedIndex > 0;
        }

        /// <summary>
        /// With prompt set, GetUIData shows errors or the unmapped-printhead question. On failure
        /// the dialog stays open.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (this.GetUIData(true))
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }
        #endregion

        #region Common functions
        /// <summary>
        /// Both flattenings walk the substrates in order, matching the order LoadData uses.
        /// LoadData reads _mappingPrintheads[index] for every print node printhead, so the
        /// generated list needs at least that many entries.
        /// </summary>
        private void InitializePrintheadsMapping()
        {
            foreach (SubstrateModel substrate in _message.Substrates)
            {
                foreach (PrintheadModel printhead in substrate.Printheads)
                {
                    _messagePrintheads.Add(printhead);
                }
            }
            foreach (SubstrateModel substrate in _printNode.Substrates)
            {
                foreach (PrintheadModel printhead in substrate.Printheads)
                {
                    _printNodePrintheads.Add(printhead);
                }
            }
            // Initialize the _mappingPrintheads field
            bool needScale = false;
            // The scale hint returned by the message is not used here; the mode comes from SetData
            // and the combo.
            _mappingPrintheads = _message.GenerateAutoMappingList(_printNode, out needScale);
        }

        /// <summary>
        /// Must run before LoadData, because AddRowNode and LoadData look up the "Printhead" style
        /// added here. Column 0 carries the tree lines and symbols, and column 1 holds the editable
        /// mapping text.
        /// </summary>
        private void InitializeGrid()
        {
            this.mappingFlexGrid.Rows.Count = 1;
            this.mappingFlexGrid.Cols.Count = 2;      // Column 0 displays the printer structure, and Column 1 displays the corresponding printheads in the message
            this.mappingFlexGrid.Cols.Fixed = 0;
            this.mappingFlexGrid.ExtendLastCol = true;

            this.mappingFlexGrid[0, 0] = ThisUtils.GetResourceString("SYNCPRINTNODE_PRINTNODESTRUCTURE");
            this.mappingFlexGrid[0, 1] = ThisUtils.GetResourceString("SYNCPRINTNODE_MESSAGEPRINTHEAD");

            this.mappingFlexGrid.Cols[0].Width = this.mappingFlexGrid.Width / 2;

            this.mappingFlexGrid.Cols[0].AllowMerging = true;
            this.mappingFlexGrid.Cols[0].AllowEditing = false;

            this.mappingFlexGrid.Cols[1].AllowMerging = true;
            this.mappingFlexGrid.Cols[1].AllowEditing = true;

            this.mappingFlexGrid.AllowSorting = AllowSortingEnum.None;
            this.mappingFlexGrid.AllowDragging = AllowDraggingEnum.None;

            this.mappingFlexGrid.Tree.Column = 0;
            this.mappingFlexGrid.Tree.Style = TreeStyleFlags.Lines | TreeStyleFlags.Symbols;
            this.mappingFlexGrid.AllowMerging = AllowMergingEnum.Free;
            this.mappingFlexGrid.AllowResizing = AllowResizingEnum.Columns;
            this.mappingFlexGrid.SelectionMode = SelectionModeEnum.CellRange;
            CellStyle printheadStyle = this.mappingFlexGrid.Styles.Add("Printhead");
            printheadStyle.BackColor = SystemColors.Info;
            printheadStyle.ForeColor = SystemColors.ControlText;
        }

        private void LoadData()
        {
            // The form title from resources holds a format placeholder that is filled with the
            // message name.
            this.Text = string.Format(this.Text, this._message.MessageName);
            // Show print node 
            AddRowNode(this._printNode.Name, 0);
            // Sized to the print node printhead count and filled as each printhead row is added.
            this._printheadRowIndexes = new int[this._printNodePrintheads.Count];
            // Show substrate
            foreach (SubstrateModel substrate in this._printNode.Substrates)
            {
                AddRowNode(substrate.Name, 1);
                // Show printheads
                foreach (PrintheadModel printhead in substrate.Printheads)
                {
                    // Looked up in the flattened list so that the grid row, the mapping entry and
                    // the print node printhead share one index.
                    int index = this._printNodePrintheads.IndexOf(printhead);
                    string printheadName = this.GetPrintheadDisplayName(printhead);
                    // A null mapping entry is shown as the "none" text.
                    string mappingPrintheadName = this.GetPrintheadDisplayName(this._mappingPrintheads[index]);
                    int printheadRow = AddRowNode(printheadName, 2);
                    mappingFlexGrid.SetCellStyle(printheadRow, 1, mappingFlexGrid.Styles["Printhead"]);
                    this.mappingFlexGrid[printheadRow, 1] = mappingPrintheadName;
                    this._printheadRowIndexes[index] = printheadRow;
                }
            }
            // After all rows are added, we need to resize the first column to make all text visible
            mappingFlexGrid.AutoSizeCols();
            // The handler is removed before it is added so that it is attached once, and only
            // after every row exists.
            mappingFlexGrid.RowColChange -= this.mappingFlexGrid_RowColChange;
            mappingFlexGrid.RowColChange += this.mappingFlexGrid_RowColChange;
            // Moving to -1 and then to the first printhead row forces a RowColChange, which builds
            // the dropdown for that row. This needs at least one print node printhead, or the
            // index 0 read fails.
            mappingFlexGrid.Row = -1;
            mappingFlexGrid.Row = this._printheadRowIndexes[0]; 

            autoScaleComboBox.SelectedIndex = (int)this._autoScaleMode;
            // This may force the combo back to off when no jets differ; _loading is still true, so
            // the combo handler does not run its warning.
            this.UpdateControlStatus();
        }

        /// <summary>
        /// Re-reads the grid silently and then compares jet counts pair by pair; unmapped pairs are
        /// skipped. For example, a 512-jet print node printhead mapped to a 256-jet message
        /// printhead makes the result true.
        /// </summary>
        private bool ExistDifferentPrintheadJets()
        {
            GetUIData(false);
            bool different = false;
            for (int i = 0; i < _printNodePrintheads.Count; i++)
            {
                if (i < _mappingPrintheads.Count && _mappingPrintheads[i] != null)
                {
                    if (_printNodePrintheads[i].Jets != _mappingPrintheads[i].Jets)
                    {
                        different = true;
                    }
                }
            }
            return different;
        }

        /// <summary>
        /// With equal jet counts, auto-scale has no use, so the combo is disabled and reset to off;
        /// the info icon is shown only for a non-off mode.
        /// </summary>
        private void UpdateControlStatus()
        {
            bool different = ExistDifferentPrintheadJets();
            autoScaleComboBox.Enabled = different;
            autoScaleLabel.Enabled = different;
            if (!different)
            {
                autoScaleComboBox.SelectedIndex = 0;
            }
            autoScaleInfoPictureBox.Visible = autoScaleComboBox.SelectedIndex > 0;
        }

        /// <summary>
        /// Rebuilds _mappingPrintheads from column 1 text and checks it. Problems are raised as
        /// exceptions and handled in the catch block. With prompt false there are no dialogs, but a
        /// mapping with no printheads still returns false.
        /// </summary>
        private bool GetUIData( bool prompt)
        {
            Control errorControl = null;
            try
            {
                // Stays true while none of the PrintNode Printheads is mapped to a message printhead
                bool allPrintheadsMapped = true;
                // All Message Printheads
                List<PrintheadModel> messagePrintheads = new List<PrintheadModel>();
                messagePrintheads.AddRange(_messagePrintheads);
                // Cleared and refilled in place, so the list GetData returned earlier sees the new
                // contents.
                _mappingPrintheads.Clear();
                for (int i = 0; i < _printheadRowIndexes.Length; i++)
                {
                    int row = _printheadRowIndexes[i];
                    string mapping = mappingFlexGrid[row, 1].ToString();
                    PrintheadModel printhead = null;
                    // find out corresponding message printhead by display name
                    for (int j = 0; j < messagePrintheads.Count; j++)
                    {
                        if (mapping == GetPrintheadDisplayName(messagePrintheads[j]))
                        {
                            printhead = messagePrintheads[j];
                            break;
                        }
                    }
                    if (printhead != null)
                    {
                        _mappingPrintheads.Add(printhead);
                        // Removing the match keeps one message printhead from being matched by two
                        // rows. Whatever is left after the loop was mapped nowhere.
                        messagePrintheads.Remove(printhead);
                        allPrintheadsMapped = false;
                    }
                    else  // add null to mapping printheads
                    {
                        // Text that matches no remaining message printhead, including the "none"
                        // text, maps to null.
                        _mappingPrintheads.Add(null);
                    }
                }
                // After mapping is completed
                // If none of the Printheads in the PrintNode are mapped, the operation is invalid
                if(allPrintheadsMapped)
                {
                    errorControl = mappingFlexGrid;
                    throw new Exception(ThisUtils.GetResourceString("SYNCPRINTNODE_ERROR_NOPRINTHEAD"));
                }
                // Otherwise, if some printheads are left in messagePrintheads. then those printheads will not be printed
                if (messagePrintheads.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach(PrintheadModel printhead in messagePrintheads)
                    {
                        if (sb.Length > 0) sb.Append("\n");
                        sb.Append("* " + GetPrintheadDisplayName(printhead));
                    }
                    // The resource key is chosen by count. For example, two leftovers use the
                    // plural text with the list "* A\n* B".
                    string promptText = ThisUtils.GetResourceString(messagePrintheads.Count > 1 ? "SYNCPRINTNODE_PRINTHEADSNOTMAPPEDWARNING" : "SYNCPRINTNODE_PRINTHEADNOTMAPPEDWARNING", sb.ToString());
                    if (prompt && !GeneralUtility.YesToPrompt(this, promptText))
                    {
                        errorControl = mappingFlexGrid;
                        // The empty message marks a user cancel, so the catch block shows no error
                        // for it.
                        throw new Exception(string.Empty);
                    }
                }
                // Get the autoscale mode value
                if (autoScaleComboBox.SelectedIndex >= 0)
                    _autoScaleMode = (MessageAutoScaleModeEnum)autoScaleComboBox.SelectedIndex;
                else
                    _autoScaleMode = MessageAutoScaleModeEnum.AutoScaleOff;
                return true;
            }
            catch (Exception ex)
            {
                // Errors are shown only in prompting mode; silent calls just return false.
                if (prompt && ex.Message != string.Empty)
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }
                if (errorControl != null) errorControl.Focus();
                return false;
            }
        }

        /// <summary>
        /// Appends a tree row at the given level and returns its index. Level 0 is the print node,
        /// 1 a substrate and 2 a printhead; any other level gets no image and no extra styling.
        /// </summary>
        private int AddRowNode(string text, int level)
        {
            int row = mappingFlexGrid.Rows.Count;
            mappingFlexGrid.Rows.Add();
            mappingFlexGrid[row, 0] = text;
            mappingFlexGrid.Rows[row].IsNode = true;
            mappingFlexGrid.Rows[row].Node.Level = level;
            Image image = null;
            switch (level)
            {
                case 0:
                    image = treeNodeImageList.Images["PrintNode"];
                    break;
                case 1:
                    image = treeNodeImageList.Images["Substrate"];
                    break;
                case 2:
                    image = treeNodeImageList.Images["Printhead"];
                    break;
            }

            mappingFlexGrid.Rows[row].Node.Image = image;
            // printNode and substrate, merge the column 0 and 1
            if (level < 2)
            {
                // Merging columns 0 and 1 lets print node and substrate names span the grid, since
                // those rows have no mapping.
                CellRange range = mappingFlexGrid.GetCellRange(row, 0, row, 1);
                mappingFlexGrid.MergedRanges.Add(range);
            }
            // printhead
            else if (level == 2)
            {
                mappingFlexGrid.SetCellStyle(row, 0, mappingFlexGrid.Styles["Printhead"]);
                mappingFlexGrid.SetCellStyle(row, 1, mappingFlexGrid.Styles["Printhead"]);
            }

            return row;
        }

        /// <summary>
        /// Get the displayname format of a printhead/null printhead
        /// </summary>
        private string GetPrintheadDisplayName(PrintheadModel printhead)
        {
            // Null maps to the "none" text, which is also the first dropdown entry for removing a
            // mapping.
            if (printhead == null) return ThisUtils.GetResourceString("SYNCPRINTNODE_NONEPRINTHEAD");
            // This formatted text is the key by which grid cells are matched back to printheads,
            // so it has to tell message printheads apart.
            return ThisUtils.GetResourceString("SYNCPRINTNODE_PRINTHEADDISPLAYNAME", printhead.Printer.PrinterTypeId, printhead.Printer.SerialNo, printhead.Index, printhead.Jets);
        }

        /// <summary>
        /// Check if the message printhead is already mapped to some printnode printheads
        /// </summary>
        /// <param name="printhead">Message printhead</param>
        private bool IsMappedToSomePrintNodePrinthead(PrintheadModel printhead)
        {
            // Scans column 1 of every printhead row, including the row being edited;
            // GenerateComboList exempts that row's own current value.
            string displayname = GetPrintheadDisplayName(printhead);
            for (int i = 0; i < _printheadRowIndexes.Length; i++)
            {
                if (mappingFlexGrid[_printheadRowIndexes[i], 1].ToString() == displayname) return true;
            }
            return false;
        }

        /// <summary>
        /// Generate the printheads combolist based on the print node printhead type
        /// </summary>
        /// <param name="row"></param>
        private string GenerateComboList(int row)
        {
            // Finds the print node printhead shown on this row, if any. Print node and substrate
            // rows have none and get an empty list.
            PrintheadModel printNodePrinthead = null;
            for (int i = 0; i < _printheadRowIndexes.Length; i++)
            {
                if (_printheadRowIndexes[i] == row)
                {
                    printNodePrinthead = _printNodePrintheads[i];
                    break;
                }
            }
            // The combobox for printer/substrate row
            if (printNodePrinthead == null)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            // Add the null printhead for removing printhead mapping
            sb.Append(GetPrintheadDisplayName(null));
            PrintheadTypeManager printheadTypeManager = PrintheadTypeManager.GetInstance();
            string selectedPrintheadDisplayName = mappingFlexGrid[row, 1].ToString();
            for (int i = 0; i < _messagePrintheads.Count; i++)
            {
                // Pick out all compatible message printhead
                if (PrinterModel.PrintheadTypeMatch(printNodePrinthead, _messagePrintheads[i], false, -1))
                {
                    string displayname = GetPrintheadDisplayName(_messagePrintheads[i]);
                    // add printhead that is not mapped or already selected.
                    if (displayname == selectedPrintheadDisplayName || !IsMappedToSomePrintNodePrinthead( _messagePrintheads[i]))
                    {
                        sb.Append("|" + GetPrintheadDisplayName(_messagePrintheads[i]));
                    }
                }
            }
            return sb.ToString();
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds four keyed images, of which AddRowNode uses PrintNode, Substrate and Printhead.
        /// </summary>
        private ImageList treeNodeImageList;
        private Label mapLabel;
        private Button cancelButton;
        private Button okButton;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private C1FlexGrid mappingFlexGrid;
        private Label autoScaleLabel;
        /// <summary>
        /// Its five items are indexed to match the auto-scale enum, in both LoadData and GetUIData.
        /// </summary>
        private ComboBox autoScaleComboBox;
        private PictureBox autoScaleInfoPictureBox;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncMessageForm));
            this.treeNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.mapLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.mappingFlexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.autoScaleLabel = new System.Windows.Forms.Label();
            this.autoScaleComboBox = new System.Windows.Forms.ComboBox();
            this.autoScaleInfoPictureBox = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mappingFlexGrid)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autoScaleInfoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // treeNodeImageList
            // 
            this.treeNodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeNodeImageList.ImageStream")));
            this.treeNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.treeNodeImageList.Images.SetKeyName(0, "PrintNode");
            this.treeNodeImageList.Images.SetKeyName(1, "Substrate");
            this.treeNodeImageList.Images.SetKeyName(2, "Printer");
            this.treeNodeImageList.Images.SetKeyName(3, "Printhead");
            // 
            // mapLabel
            // 
            resources.ApplyResources(this.mapLabel, "mapLabel");
            this.mapLabel.Name = "mapLabel";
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
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.mappingFlexGrid, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.mapLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // mappingFlexGrid
            // 
            resources.ApplyResources(this.mappingFlexGrid, "mappingFlexGrid");
            this.mappingFlexGrid.Name = "mappingFlexGrid";
            this.mappingFlexGrid.Rows.DefaultSize = 20;
            this.mappingFlexGrid.StyleInfo = resources.GetString("mappingFlexGrid.StyleInfo");
            this.mappingFlexGrid.CellChanged += new C1.Win.C1FlexGrid.RowColEventHandler(this.mappingFlexGrid_CellChanged);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.cancelButton, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.okButton, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.autoScaleLabel, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.autoScaleComboBox, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.autoScaleInfoPictureBox, 2, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // autoScaleLabel
            // 
            resources.ApplyResources(this.autoScaleLabel, "autoScaleLabel");
            this.autoScaleLabel.Name = "autoScaleLabel";
            // 
            // autoScaleComboBox
            // 
            resources.ApplyResources(this.autoScaleComboBox, "autoScaleComboBox");
            this.autoScaleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.autoScaleComboBox.DropDownWidth = 400;
            this.autoScaleComboBox.FormattingEnabled = true;
            this.autoScaleComboBox.Items.AddRange(new object[] {
            resources.GetString("autoScaleComboBox.Items"),
            resources.GetString("autoScaleComboBox.Items1"),
            resources.GetString("autoScaleComboBox.Items2"),
            resources.GetString("autoScaleComboBox.Items3"),
            resources.GetString("autoScaleComboBox.Items4")});
            this.autoScaleComboBox.Name = "autoScaleComboBox";
            this.autoScaleComboBox.SelectedIndexChanged += new System.EventHandler(this.autoScaleComboBox_SelectedIndexChanged);
            // 
            // autoScaleInfoPictureBox
            // 
            resources.ApplyResources(this.autoScaleInfoPictureBox, "autoScaleInfoPictureBox");
            this.autoScaleInfoPictureBox.Image = global::NorleRio.Orion.UI.Properties.Resources.Info;
            this.autoScaleInfoPictureBox.Name = "autoScaleInfoPictureBox";
            this.autoScaleInfoPictureBox.TabStop = false;
            this.autoScaleInfoPictureBox.Click += new System.EventHandler(this.autoScaleInfoPictureBox_Click);
            // 
            // SyncMessageForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SyncMessageForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.SyncMessageForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mappingFlexGrid)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.autoScaleInfoPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

/*
 * Estimates ink and makeup-fluid use and cost for each printhead of a message, and shows the
 * results in two editable grids. SetMessage must run before the form loads: it stores the message
 * and fills three parallel lists (heads, dot counts, max-row dot counts) that the Load handler
 * turns into grid rows, with main-grid row r mapping to list index r - 1. Cell edits, the quantity
 * box and the currency text feed back into CalculatePrintsAndCost, CalculateMaxPrintSpeed and
 * CalculateMakeupCost, which rewrite the computed columns in place. Container prices are read from
 * and written to the "User.InkUsage" settings section. Closing the form saves the quantity, the
 * hide-cost flag, the currency symbol and the speed-alert option.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.IO;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using C1.Win.C1FlexGrid;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Dialog that turns a message's dot counts into per-head ink estimates. Host.Settings is read
    /// and written throughout for persisted options and prices.
    /// </summary>
    public class InkUsageForm : OrionFormBase
    {
        /// <summary>
        /// Controls created and placed in InitializeComponent; their text, sizes and positions come
        /// from the form's resources.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel qtyTableLayoutPanel;
        private System.Windows.Forms.NumericUpDown qtyUpDown;
        private System.Windows.Forms.Label qtyLabel;
        private System.Windows.Forms.TableLayoutPanel buttonTableLayoutPanel;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button aboutButton;
        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private C1.Win.C1FlexGrid.C1FlexGrid printheadListGrid;
        private System.Windows.Forms.CheckBox hideCostCheckBox;
        private System.Windows.Forms.Button exportToExcelButton;
        private C1.Win.C1FlexGrid.C1FlexGrid makeupPrintheadListGrid;
        private System.Windows.Forms.Label makeupUsageLabel;
        private System.Windows.Forms.Label inkUsageLabel;
        private System.Windows.Forms.Label currencySymbolLabel;
        private System.Windows.Forms.TextBox currencySymbolTextBox;
        private System.Windows.Forms.CheckBox noSpeedAlertCheckBox;

        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose only
        /// passes through to the base.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Standard dispose pattern: the component container is released only on an explicit
        /// dispose, then the base form cleans up its own controls.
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
        /// Builds the control tree with layout suspended and resumes it at the end so each panel
        /// lays out once. The quantity box runs from 1 to 1,000,000,000 in steps of 100 and starts
        /// at 1000; its ValueChanged handler is attached after that start value is set, so building
        /// the form does not trigger a cost calculation. The close button returns Cancel and is
        /// also the form's CancelButton, so Escape closes the dialog. Load, Resize and FormClosed
        /// drive the rest of the form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InkUsageForm));
            this.qtyTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.currencySymbolLabel = new System.Windows.Forms.Label();
            this.inkUsageLabel = new System.Windows.Forms.Label();
            this.qtyUpDown = new System.Windows.Forms.NumericUpDown();
            this.qtyLabel = new System.Windows.Forms.Label();
            this.currencySymbolTextBox = new System.Windows.Forms.TextBox();
            this.buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.noSpeedAlertCheckBox = new System.Windows.Forms.CheckBox();
            this.exportToExcelButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.aboutButton = new System.Windows.Forms.Button();
            this.hideCostCheckBox = new System.Windows.Forms.CheckBox();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.makeupUsageLabel = new System.Windows.Forms.Label();
            this.makeupPrintheadListGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.printheadListGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.qtyTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.qtyUpDown)).BeginInit();
            this.buttonTableLayoutPanel.SuspendLayout();
            this.mainTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.makeupPrintheadListGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printheadListGrid)).BeginInit();
            this.SuspendLayout();

            resources.ApplyResources(this.qtyTableLayoutPanel, "qtyTableLayoutPanel");
            this.qtyTableLayoutPanel.Controls.Add(this.currencySymbolLabel, 0, 0);
            this.qtyTableLayoutPanel.Controls.Add(this.inkUsageLabel, 0, 0);
            this.qtyTableLayoutPanel.Controls.Add(this.qtyUpDown, 4, 0);
            this.qtyTableLayoutPanel.Controls.Add(this.qtyLabel, 3, 0);
            this.qtyTableLayoutPanel.Controls.Add(this.currencySymbolTextBox, 2, 0);
            this.qtyTableLayoutPanel.Name = "qtyTableLayoutPanel";

            resources.ApplyResources(this.currencySymbolLabel, "currencySymbolLabel");
            this.currencySymbolLabel.Name = "currencySymbolLabel";

            resources.ApplyResources(this.inkUsageLabel, "inkUsageLabel");
            this.inkUsageLabel.Name = "inkUsageLabel";

            resources.ApplyResources(this.qtyUpDown, "qtyUpDown");
            this.qtyUpDown.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.qtyUpDown.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.qtyUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.qtyUpDown.Name = "qtyUpDown";
            this.qtyUpDown.Value = new decimal(new int[] { 1000, 0, 0, 0 });
            this.qtyUpDown.ValueChanged += new System.EventHandler(this.qtyUpDown_ValueChanged);

            resources.ApplyResources(this.qtyLabel, "qtyLabel");
            this.qtyLabel.Name = "qtyLabel";

            resources.ApplyResources(this.currencySymbolTextBox, "currencySymbolTextBox");
            this.currencySymbolTextBox.Name = "currencySymbolTextBox";
            this.currencySymbolTextBox.TextChanged += new System.EventHandler(this.currencySymbolTextBox_TextChanged);

            resources.ApplyResources(this.buttonTableLayoutPanel, "buttonTableLayoutPanel");
            this.buttonTableLayoutPanel.Controls.Add(this.noSpeedAlertCheckBox, 0, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.exportToExcelButton, 3, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.closeButton, 4, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.aboutButton, 2, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.hideCostCheckBox, 0, 0);
            this.buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";

            resources.ApplyResources(this.noSpeedAlertCheckBox, "noSpeedAlertCheckBox");
            this.noSpeedAlertCheckBox.Name = "noSpeedAlertCheckBox";
            this.noSpeedAlertCheckBox.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.exportToExcelButton, "exportToExcelButton");
            this.exportToExcelButton.Name = "exportToExcelButton";
            this.exportToExcelButton.UseVisualStyleBackColor = true;
            this.exportToExcelButton.Click += new System.EventHandler(this.exportToExcelButton_Click);

            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.aboutButton, "aboutButton");
            this.aboutButton.Name = "aboutButton";
            this.aboutButton.UseVisualStyleBackColor = true;
            this.aboutButton.Click += new System.EventHandler(this.aboutButton_Click);

            resources.ApplyResources(this.hideCostCheckBox, "hideCostCheckBox");
            this.hideCostCheckBox.Name = "hideCostCheckBox";
            this.hideCostCheckBox.UseVisualStyleBackColor = true;
            this.hideCostCheckBox.CheckedChanged += new System.EventHandler(this.hideCostCheckBox_CheckedChanged);

            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.makeupUsageLabel, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.makeupPrintheadListGrid, 0, 3);
            this.mainTableLayoutPanel.Controls.Add(this.printheadListGrid, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.buttonTableLayoutPanel, 0, 4);
            this.mainTableLayoutPanel.Controls.Add(this.qtyTableLayoutPanel, 0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";

            resources.ApplyResources(this.makeupUsageLabel, "makeupUsageLabel");
            this.makeupUsageLabel.Name = "makeupUsageLabel";

            this.makeupPrintheadListGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.makeupPrintheadListGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            resources.ApplyResources(this.makeupPrintheadListGrid, "makeupPrintheadListGrid");
            this.makeupPrintheadListGrid.ExtendLastCol = true;
            this.makeupPrintheadListGrid.Name = "makeupPrintheadListGrid";
            this.makeupPrintheadListGrid.Rows.Count = 2;
            this.makeupPrintheadListGrid.Rows.DefaultSize = 20;
            this.makeupPrintheadListGrid.ShowThemedHeaders = C1.Win.C1FlexGrid.ShowThemedHeadersEnum.Both;
            this.makeupPrintheadListGrid.StyleInfo = resources.GetString("makeupPrintheadListGrid.StyleInfo");
            this.makeupPrintheadListGrid.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.System;
            this.makeupPrintheadListGrid.BeforeRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.makeupPrintheadListGrid_BeforeRowColChange);
            this.makeupPrintheadListGrid.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.makeupPrintheadListGrid_BeforeEdit);
            this.makeupPrintheadListGrid.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.makeupPrintheadListGrid_AfterEdit);

            this.printheadListGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.printheadListGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            resources.ApplyResources(this.printheadListGrid, "printheadListGrid");
            this.printheadListGrid.ExtendLastCol = true;
            this.printheadListGrid.Name = "printheadListGrid";
            this.printheadListGrid.Rows.Count = 2;
            this.printheadListGrid.Rows.DefaultSize = 20;
            this.printheadListGrid.ShowThemedHeaders = C1.Win.C1FlexGrid.ShowThemedHeadersEnum.Both;
            this.printheadListGrid.StyleInfo = resources.GetString("printheadListGrid.StyleInfo");
            this.printheadListGrid.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.System;
            this.printheadListGrid.BeforeRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.printheadListGrid_BeforeRowColChange);
            this.printheadListGrid.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.printheadListGrid_BeforeEdit);
            this.printheadListGrid.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.printheadListGrid_AfterEdit);

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.MinimizeBox = false;
            this.Name = "InkUsageForm";
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.InkUsageForm_FormClosed);
            this.Load += new System.EventHandler(this.InkUsageForm_Load);
            this.Resize += new System.EventHandler(this.InkUsageForm_Resize);
            this.qtyTableLayoutPanel.ResumeLayout(false);
            this.qtyTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.qtyUpDown)).EndInit();
            this.buttonTableLayoutPanel.ResumeLayout(false);
            this.buttonTableLayoutPanel.PerformLayout();
            this.mainTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.makeupPrintheadListGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printheadListGrid)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Set by SetMessage and read later for substrates, per-head data and the default export
        /// file name, so it must be set before the form is shown.
        /// </summary>
        private MessageModel _message = null;
        /// <summary>
        /// Heads that get an ink row. Index i here, in _bmpDotCounts and in _bmpDotMaxRowCounts all
        /// describe the same head.
        /// </summary>
        private List<PrintheadModel> _printheads = new List<PrintheadModel>();
        /// <summary>
        /// One array per head, with one dot count per entry of the head type's running DPI list;
        /// slot 0 goes with the first DPI.
        /// </summary>
        private List<int[]> _bmpDotCounts = new List<int[]>();
        /// <summary>
        /// Parallel to _bmpDotCounts, but holding the highest dot count found in any single row of
        /// the head's bitmap at each DPI slot.
        /// </summary>
        private List<int[]> _bmpDotMaxRowCounts = new List<int[]>();
        /// <summary>
        /// Symbol passed into the price captions. It holds the trimmed text box value, or the
        /// current region's symbol when the box is empty.
        /// </summary>
        private string _currencySymbol = string.Empty;
        /// <summary>
        /// Last export path. Later exports offer it again in the save dialog; it stays null until
        /// the first export.
        /// </summary>
        private string _exportFile = null;
        /// <summary>
        /// Dark-red cell style created in InitializePrintheadListGrid and put on a printer's
        /// max-speed cell when ink supply limits the speed.
        /// </summary>
        private CellStyle _alertStyle = null;

        /// <summary>
        /// Only builds the controls; the grids are filled later by the Load handler from the lists
        /// SetMessage produced.
        /// </summary>
        public InkUsageForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Dot counting and head ordering are delegated to the message. The result is -1 if
        /// counting throws, after the error is shown.
        /// </summary>
        public long SetMessage(MessageModel message)
        {
            // The message is stored before counting, so it stays set even if counting fails.
            _message = message;
            // Counting can take a while for large bitmaps, so the wait cursor is shown until the
            // result is ready.
            Cursor.Current = Cursors.WaitCursor;
            long totalDots = -1;
            try
            {
                // The three lists are passed by reference for the message to fill, and the grids
                // are later built from what it leaves in them.
                totalDots = _message.CountDotsInMessageBitmap(_printheads, _bmpDotCounts, _bmpDotMaxRowCounts);
            }
            catch(Exception ex)
            {
                GeneralUtility.ShowError(this, ex.Message, null);
            }
            // The exception is caught above, so the cursor is restored on both the success and the
            // failure path.
            Cursor.Current = Cursors.Default;
            return totalDots;
        }

        /// <summary>
        /// Counts dots locally. For every head whose type has drops-per-mL data, it renders the
        /// head's bitmap, counts black pixels at each running DPI scaled by the multiple-hit
        /// factor, and stores the counts next to the head in the parallel lists.
        /// </summary>
        public long SetMessage_obsolete(MessageModel message)
        {
            Cursor.Current = Cursors.WaitCursor;
            _message = message;
            // All three lists are cleared together so a repeated call rebuilds them from scratch
            // and their indexes stay aligned.
            _printheads.Clear();
            _bmpDotCounts.Clear();
            _bmpDotMaxRowCounts.Clear();
            int count, multipleHit;
            // This setting chooses which column of each pair is kept when the second DPI is
            // counted.
            bool skipEven = Host.Settings.CPMax150DpiSkipEven;
            foreach(SubstrateModel substrate in _message.Substrates)
            {
                for(int i = 0; i < substrate.Printheads.Count; i++)
                {
                    PrintheadModel printhead = substrate.Printheads[i];
                    PrintheadTypeModel printheadType = printhead.GetPrintheadType();

                    // Heads of a type without drops-per-mL data are skipped here, so they get no
                    // row in either grid.
                    if(printheadType.InkDropsPerMLAvailable)
                    {
                        multipleHit = _message.GetPrintheadData(printhead).MultipleHits;
                        Rectangle rect = new Rectangle();
                        // The bitmap is disposed when the using block ends. The out rectangle is
                        // not used by the counting code.
                        using(System.Drawing.Bitmap bmp = _message.GeneratePrintheadBitmap(printhead, false, false, true, out rect))
                        {
                            int[] dpiXList = printheadType.RunningDpiXList;
                            // Both arrays are sized to the DPI list, so a single-DPI type has only
                            // slot 0; their slots stay 0 when no bitmap is produced.
                            int[] bmpDotCounts = new int[dpiXList.Length];
                            int[] bmpDotMaxRowCounts = new int[dpiXList.Length];

                            if (bmp != null)
                            {
                                int maxRowCount = 0;
                                count = MonoBitmapDotMatrixHelper.GetMonoBitmapBlackPixelCount(bmp,(byte)0,true,out maxRowCount);
                                // Each dot is fired MultipleHits times, so both counts are scaled
                                // by it.
                                bmpDotCounts[0] = multipleHit * count;
                                bmpDotMaxRowCounts[0] = multipleHit * maxRowCount;

                                if (dpiXList.Length > 1)
                                {
                                    // At the second DPI the bitmap is sampled with an
                                    // alternating-column byte mask, choosing which of each pair of
                                    // columns is counted.
                                    byte b = (byte)(skipEven ? 0x55 : 0xAA);
                                    // On a left-side head with an even-width bitmap the mask is
                                    // inverted, so the same physical columns are counted as on the
                                    // other side.
                                    if (bmp.Width % 2 == 0 && printhead.Printer.Configuration.GetPrintheadSide(printhead.Index) == PrintheadSideEnum.Left)
                                    {
                                        b = (byte)~b;
                                    }
                                    count = MonoBitmapDotMatrixHelper.GetMonoBitmapBlackPixelCount(bmp,b,true,out maxRowCount);
                                    bmpDotCounts[1] = multipleHit * count;
                                    bmpDotMaxRowCounts[1] = multipleHit * maxRowCount;
                                }
                            }

                            // The default is to append at the end of the list.
                            int index = _printheads.Count;
                            // The head is inserted after the last existing head of the same
                            // printer, which keeps each printer's heads contiguous. The grids rely
                            // on this for grouping and merging.
                            for(int n = _printheads.Count-1; n >= 0; n--)
                            {
                                if(_printheads[n].Printer.Id == printhead.Printer.Id)
                                {
                                    index = n + 1;
                                }
                            }
                            // If no head of the same printer is listed yet, index is still Count
                            // and the head is appended to all three lists.
                            if(index < _printheads.Count)
                            {
                                _printheads.Insert(index,printhead);
                                _bmpDotCounts.Insert(index,bmpDotCounts);
                                _bmpDotMaxRowCounts.Insert(index,bmpDotMaxRowCounts);
                            }
                            else
                            {
                                _printheads.Add(printhead);
                                _bmpDotCounts.Add(bmpDotCounts);
                                _bmpDotMaxRowCounts.Add(bmpDotMaxRowCounts);
                            }
                        }
                    }
                }
            }

            // A copy-of-head reuses its source head's arrays, so both rows report the same counts.
            for(int i = 0; i < _printheads.Count; i++)
            {
                // Heads marked as a copy of another head are found through the message's per-head
                // data.
                MessageModel.PrintheadData pd = _message.GetPrintheadData(_printheads[i]);
                if (pd.IsCopyOfHead)
                {
                    MessageModel.PrintheadData spd = _message.GetCopyOfHeadSourcePrintheadData(_printheads[i]);
                    if (spd != null)
                    {
                        // IndexOf returns -1 when the source head was not counted (for example its
                        // type lacks drops-per-mL data); the copy then keeps its own counts.
                        int spIndex = _printheads.IndexOf(spd.Printhead);
                        if (spIndex >= 0)
                        {
                            // The arrays are shared by reference, not copied.
                            _bmpDotCounts[i] = _bmpDotCounts[spIndex];
                            _bmpDotMaxRowCounts[i] = _bmpDotMaxRowCounts[spIndex];
                        }
                    }
                }
            }

            Cursor.Current = Cursors.Default;

            // The result is -1 when no head has drops-per-mL data. Otherwise it is the sum of
            // first-DPI dots.
            long totalDots = -1;
            if (_printheads.Count > 0)
            {
                totalDots = 0;
                for(int i=0;i<_printheads.Count;i++)
                {
                    totalDots += _bmpDotCounts[i][0];
                }
            }
            return totalDots;
        }

        /// <summary>
        /// Runs when the dialog closes, whether by the close button or Escape, and saves the user's
        /// choices for the next time it opens.
        /// </summary>
        private void InkUsageForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The quantity round-trips through a string formatted with "#0.0#".
            Host.Settings.InkUsageQtyToPrint = double.Parse(qtyUpDown.Value.ToString("#0.0#"));
            // These settings are read back by the Load handler and InitializeCurrencySymbol the
            // next time the form opens.
            Host.Settings.HideInkCostEstimate = hideCostCheckBox.Checked;
            Host.Settings.SetOption("User.InkUsage","CurrencySymbol",currencySymbolTextBox.Text.Trim());
            Host.Settings.SetDonotShowOptionDlg("MaxSpeedAlert",noSpeedAlertCheckBox.Checked);
            // Only the head list is emptied here; the two count lists keep their arrays.
            _printheads.Clear();
        }

        /// <summary>
        /// Grids are filled before the settings are restored, because the hide-cost and quantity
        /// handlers work on grid columns and rows that must already exist.
        /// </summary>
        private void InkUsageForm_Load(object sender, EventArgs e)
        {
            InitializePrintheadListGrid();
            InitializeMakeupPrintheadListGrid();

            InitializeCurrencySymbol();
            hideCostCheckBox.Checked = Host.Settings.HideInkCostEstimate;
            // Called directly so column visibility matches the restored setting even if Checked
            // did not change.
            hideCostCheckBox_CheckedChanged(this, null);
            noSpeedAlertCheckBox.Checked = Host.Settings.GetDonotShowOptionDlg("MaxSpeedAlert");

            qtyUpDown.Value = (decimal)Host.Settings.InkUsageQtyToPrint;
            // Called directly so costs are computed even when the restored quantity equals the
            // default and raises no event.
            qtyUpDown_ValueChanged(this, null);
        }

        /// <summary>
        /// Grid columns are re-fitted whenever the form is resized.
        /// </summary>
        private void InkUsageForm_Resize(object sender, EventArgs e)
        {
            AutoSizeGridColumns();
        }

        /// <summary>
        /// Every keystroke re-captions the price columns through UpdateCurrencySymbol.
        /// </summary>
        private void currencySymbolTextBox_TextChanged(object sender, EventArgs e)
        {
            UpdateCurrencySymbol();
        }

        /// <summary>
        /// Only the cost figures depend on the quantity, so the max-speed column is not
        /// recalculated here.
        /// </summary>
        private void qtyUpDown_ValueChanged(object sender, EventArgs e)
        {
            CalculatePrintsAndCost();
            AutoSizeGridColumns();
        }

        /// <summary>
        /// Shows a fixed explanatory text from resources; nothing is computed.
        /// </summary>
        private void aboutButton_Click(object sender, EventArgs e)
        {
            string msg = ThisUtils.GetResourceString("INKUSAGE_ABOUTESTIMATE");
            GeneralUtility.ShowInformation(this, msg, null);
        }

        /// <summary>
        /// Exports both grids to a file chosen in a save dialog. The extension picked decides
        /// between comma text and a spreadsheet, and success or failure is reported in a message
        /// box.
        /// </summary>
        private void exportToExcelButton_Click(object sender, EventArgs e)
        {
            string filter = ThisUtils.GetResourceString("INKUSAGE_EXPORTFILEFILTER");
            string title = ThisUtils.GetResourceString("INKUSAGE_EXPORTTITLE");

            // The first export suggests a name built from the message; later ones suggest the last
            // path chosen.
            if (string.IsNullOrEmpty(_exportFile))
                _exportFile = string.Format("InkUsage_{0}.xls",_message.MessageName);

            // An empty or null result means the dialog was cancelled, and nothing is written.
            string savefile = FileIOUtility.SaveAsFileDialog(this, filter, null, _exportFile, "xls", title);
            if(!string.IsNullOrEmpty(savefile))
            {
                // The chosen path is kept even if the save below fails, so the next attempt offers
                // it again.
                _exportFile = savefile;
                try
                {
                    // A .txt export writes both grids as comma text into one file. Otherwise both
                    // are saved as sheets of one workbook.
                    if(_exportFile.EndsWith(".txt",StringComparison.OrdinalIgnoreCase))
                    {
                        // Fixed cells include the header row, and VisibleOnly leaves out hidden
                        // columns such as the head object, share and ContainerSize2 columns, and
                        // the cost columns when costs are hidden.
                        printheadListGrid.SaveGrid(_exportFile,FileFormatEnum.TextComma,FileFlags.IncludeFixedCells | FileFlags.VisibleOnly, Encoding.Unicode);
                        // A count above 1 means the makeup grid has data rows beyond its header;
                        // when no head uses makeup fluid it has only the header.
                        if(makeupPrintheadListGrid.Rows.Count>1)
                        {
                            // The makeup grid is saved to a side file, appended and then deleted,
                            // because SaveGrid writes a whole file.
                            string makeupFile = _exportFile + ".1";

                            // Same encoding as the main file, so the appended bytes match its
                            // UTF-16 text.
                            makeupPrintheadListGrid.SaveGrid(makeupFile,FileFormatEnum.TextComma,FileFlags.IncludeFixedCells | FileFlags.VisibleOnly, Encoding.Unicode);

                            using(FileStream exportFs = new FileStream(_exportFile, FileMode.Append, FileAccess.Write))
                            using(FileStream makeupFs = new FileStream(makeupFile, FileMode.Open, FileAccess.Read))
                            {
                                // Two UTF-16 line breaks leave a blank line between the two
                                // tables.
                                byte[] bytes = Encoding.Unicode.GetBytes("\r\n\r\n");
                                exportFs.Seek(0, SeekOrigin.End);
                                exportFs.Write(bytes, 0, bytes.Length);

                                bytes = new byte[makeupFs.Length];
                                makeupFs.Read(bytes, 0, bytes.Length);
                                // The side file's UTF-16 byte-order mark is skipped so no second
                                // mark lands in the middle of the export.
                                if(bytes.Length >= 2 && bytes[0] == 0xFF && bytes[1] == 0xFE)
                                    exportFs.Write(bytes,2,bytes.Length-2);
                                else if(bytes.Length > 0)
                                    exportFs.Write(bytes,0,bytes.Length);

                                makeupFs.Close();
                                exportFs.Close();
                            }

                            // The side file is deleted only after both streams are closed by the
                            // using blocks, so the file is no longer held open.
                            FileIOUtility.TryDeleteFile(makeupFile);
                        }
                    }
                    else
                    {
                        // Fixed-cell, merge and outline flags keep the headers, shared-container
                        // merges and tree grouping in the sheet.
                        printheadListGrid.SaveExcel(this._exportFile,"Ink Usage Estimate",FileFlags.IncludeFixedCells | FileFlags.VisibleOnly | FileFlags.SaveMergedRanges | FileFlags.LoadMergedRanges | FileFlags.NoFreezing | FileFlags.Outline);
                        if(makeupPrintheadListGrid.Rows.Count > 1)
                        {
                            makeupPrintheadListGrid.SaveExcel(this._exportFile,"Make Up Usage Estimate",FileFlags.IncludeFixedCells | FileFlags.VisibleOnly | FileFlags.SaveMergedRanges | FileFlags.LoadMergedRanges | FileFlags.NoFreezing | FileFlags.Outline);
                        }
                    }
                    GeneralUtility.ShowInformation(this,ThisUtils.GetResourceString("INKUSAGE_EXPORTSUCCESS", _exportFile), null);
                }
                catch(Exception ex)
                {
                    // The failure message carries the path and the exception text; the partly
                    // written file is left as it is.
                    GeneralUtility.ShowError(this,ThisUtils.GetResourceString("INKUSAGE_EXPORTFAILURE",_exportFile,ex.Message), null);
                } 
            }
        }

        /// <summary>
        /// The first data row has no row above it to share with, so its Share cell cannot be
        /// edited.
        /// </summary>
        private void printheadListGrid_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Column 0 is InkUsageGrid_ShareColumn, and row 1 is the first data row, after the
            // fixed header row.
            if(e.Row == 1 && e.Col == 0)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Dispatches on the edited column. Share, DPI, container size and price edits each lead to
        /// recomputing prints, cost and max speed, then re-fitting the columns; edits to any other
        /// column change nothing else.
        /// </summary>
        private void printheadListGrid_AfterEdit(object sender, RowColEventArgs e)
        {
            if (e.Row > printheadListGrid.Rows.Count)
                return;

            // With no heads there are no data rows to rebuild or cost.
            if(_printheads.Count == 0)
                return;

            bool updateCost = false;

            // The Share column is hidden and only edited through the synthetic call in
            // InitializePrintheadListGrid, which rebuilds the tree levels and merges.
            if(e.Col == InkUsageGrid_ShareColumn )
            {
                // The synthetic call from InitializePrintheadListGrid passes row 2, so it passes
                // this check even when only one head is listed; the loops then find nothing to do
                // and costs are still computed.
                if(e.Row > 1)
                {
                    // Scanning starts at row 2 because row 1 cannot share, having no row above it.
                    for(int i=2;i<printheadListGrid.Rows.Count;i++)
                    {
                        Row row = printheadListGrid.Rows[i];
                        // The row's share flag sets its tree level: level 1 joins the container of
                        // the nearest level-0 row above it.
                        bool share = (bool)row[0];
                        if(share)
                            row.Node.Level = 1;
                        else
                            row.Node.Level = 0;
                    }

                    // Old container merges are removed in reverse so that removing an entry does
                    // not shift the indexes still to be visited.
                    for(int i=printheadListGrid.MergedRanges.Count-1; i>=0; i--)
                    {
                        // Only ranges covering the container-size column are removed, so the
                        // per-printer max-speed merges made in PopulatePrintheadListGrid stay in
                        // place.
                        if(printheadListGrid.MergedRanges[i].ContainsCol(InkUsageGrid_ContainerSizeColumn))
                        {
                            printheadListGrid.MergedRanges.RemoveAt(i);
                        }
                    }

                    for(int i=2;i<printheadListGrid.Rows.Count;i++)
                    {
                        Row row = printheadListGrid.Rows[i];
                        int last = i;
                        // last ends one past the run of level-1 rows starting at i, or at i itself
                        // when row i is level 0.
                        while(last < printheadListGrid.Rows.Count && printheadListGrid.Rows[last].Node.Level == 1)
                            last++;

                        if(row.Node.Level == 1)
                        {
                            // This walks columns 8 to 12: container size, prints, container price,
                            // print price and cost estimate, so these column indexes must stay
                            // next to each other in that order.
                            for(int m=InkUsageGrid_ContainerSizeColumn;m<=InkUsageGrid_CostEstimatedColumn;m++)
                            {
                                if(m != InkUsageGrid_PrintsColumn)
                                {
                                    // The merge starts at i - 1, the owning level-0 row, so
                                    // container size, price and cost show once per shared group.
                                    // The prints column is left unmerged.
                                    CellRange range = printheadListGrid.GetCellRange(i - 1, m, last - 1, m);
                                    printheadListGrid.MergedRanges.Add(range, true);
                                }
                            }
                            // The container size of a shared row moves into the hidden
                            // ContainerSize2 column, so it comes back if the row later stops
                            // sharing.
                            if(row[InkUsageGrid_ContainerSizeColumn]!=null)
                            {
                                row[InkUsageGrid_ContainerSize2Column] = row[InkUsageGrid_ContainerSizeColumn];
                                row[InkUsageGrid_ContainerSizeColumn] = null;
                            }
                        }
                        else
                        {
                            // A row that no longer shares gets back the container size that was
                            // set aside when it joined a group.
                            if (row[InkUsageGrid_ContainerSizeColumn] == null && row[InkUsageGrid_ContainerSize2Column] != null)
                            {
                                row[InkUsageGrid_ContainerSizeColumn] = row[InkUsageGrid_ContainerSize2Column];
                                row[InkUsageGrid_ContainerSize2Column] = null;
                            }
                        }

                        // The outer loop's i++ then moves past the group. When row i is level 0,
                        // last equals i and this has no effect.
                        i = last;

                    }

                    updateCost = true;
                }
            }
            else if(e.Col == InkUsageGrid_DpiXColumn)
            {
                // The edited row's head decides which printer's rows are changed.
                Row row = printheadListGrid.Rows[e.Row];
                PrintheadModel printhead = row[InkUsageGrid_PrintheadObjectColumn] as PrintheadModel;
                string printerId = printhead.Printer.Id;

                // Changing DPI on one head applies it to every head of the same printer, and each
                // row's dot counts are reloaded from the matching DPI slot.
                int newDpiX = (int)row[InkUsageGrid_DpiXColumn];
                // The new DPI's position in the edited head's running list selects which slot of
                // each head's count arrays is shown.
                int dpiXIndex = GetDpiXIndex(printhead.GetPrintheadType(), newDpiX);

                for(int i=1;i<printheadListGrid.Rows.Count;i++)
                {
                    row = printheadListGrid.Rows[i];
                    printhead = row[InkUsageGrid_PrintheadObjectColumn] as PrintheadModel;
                    if(printhead.Printer.Id == printerId)
                    {
                        if(i != e.Row) row[InkUsageGrid_DpiXColumn] = newDpiX;
                        // Grid row i maps to _printheads index i - 1 because row 0 is the fixed
                        // header.
                        row[InkUsageGrid_DotsColumn] = _bmpDotCounts[i-1][dpiXIndex];
                        row[InkUsageGrid_MaxRowDotsColumn] = _bmpDotMaxRowCounts[i-1][dpiXIndex];
                    }
                }

                // Dot counts changed, so prints, cost and max speed are recomputed.
                updateCost = true;
            }
            else if(e.Col == InkUsageGrid_ContainerSizeColumn)
                updateCost = true;
            else if(e.Col == InkUsageGrid_ContainerPriceColumn)
            {
                Row row = printheadListGrid.Rows[e.Row];
                PrintheadModel printhead = row[InkUsageGrid_PrintheadObjectColumn] as PrintheadModel;
                string printerId = printhead.Printer.Id;

                // The edited price is stored in settings under both printer and printhead-type
                // keys and is then copied to every row of the same printer.
                int containerSize = (int)row[InkUsageGrid_ContainerSizeColumn];
                float price = 0;
                // An unparsable entry leaves the price at 0.
                float.TryParse(row[InkUsageGrid_ContainerPriceColumn].ToString(), out price);

                // The new price is saved to settings as soon as it is entered, not only when the
                // form closes.
                UpdateContainerPrice(printhead.Printer.Id, printhead.GetPrintheadType(), containerSize, price, false);

                for(int i=1;i<printheadListGrid.Rows.Count;i++)
                {
                    row = printheadListGrid.Rows[i];
                    printhead = row[InkUsageGrid_PrintheadObjectColumn] as PrintheadModel;
                    // Other rows of the same printer get the same price; the edited row already
                    // holds it.
                    if(printhead.Printer.Id == printerId && i != e.Row)
                    {
                        row[InkUsageGrid_ContainerPriceColumn] = price;
                    }
                }

                updateCost = true;
            }

            if(updateCost )
            {
                CalculatePrintsAndCost();
                CalculateMaxPrintSpeed();
                AutoSizeGridColumns();
            }
        }

        /// <summary>
        /// Returns the position of dpiX in the type's running DPI list, or 0 when it is missing.
        /// For example, with a list of {300, 150}, 150 gives 1 and 200 gives 0.
        /// </summary>
        private int GetDpiXIndex(PrintheadTypeModel printheadType, int dpiX)
        {
            int dpiXIndex = Array.IndexOf(printheadType.RunningDpiXList, dpiX);
            if(dpiXIndex < 0) dpiXIndex = 0;
            return dpiXIndex;
        }

        /// <summary>
        /// A column has one shared combo list for all its rows, so before the user moves into a
        /// single data cell of the container-size or DPI column, the list is rebuilt from that
        /// row's head type.
        /// </summary>
        private void printheadListGrid_BeforeRowColChange(object sender, RangeEventArgs e)
        {
            if (printheadListGrid.Focused && e.NewRange.r1 == e.NewRange.r2 
                && e.NewRange.r1 >= 1)
            {
                int index = e.NewRange.r1;
                // Grid row r maps to _printheads[r - 1]. The combo list is rebuilt for that head's
                // type before the cell enters edit mode.
                PrintheadTypeModel printheadType = _printheads[index - 1].GetPrintheadType();
                if (e.NewRange.LeftCol == InkUsageGrid_ContainerSizeColumn && e.NewRange.RightCol == InkUsageGrid_ContainerSizeColumn)
                {
                    // Values are joined with "|", the separator the grid's combo list uses; for
                    // example {500, 1000} becomes "500|1000".
                    int[] supportedContainerSize = printheadType.SupportedContainerSize;
                    StringBuilder sb = new StringBuilder();
                    for(int i=0;i<supportedContainerSize.Length;i++)
                    {
                        if(i>0) sb.Append("|");
                        sb.Append(supportedContainerSize[i]);
                    }
                    printheadListGrid.Cols[InkUsageGrid_ContainerSizeColumn].ComboList = sb.ToString();
                }
                else if(e.NewRange.LeftCol == InkUsageGrid_DpiXColumn && e.NewRange.RightCol == InkUsageGrid_DpiXColumn)
                {
                    StringBuilder sb = new StringBuilder();
                    int[] runningDpiXList = printheadType.RunningDpiXList;
                    // With no running DPI list, the combo list is set to an empty string.
                    if(runningDpiXList != null && runningDpiXList.Length > 0)
                    {
                        for(int i=0;i<runningDpiXList.Length;i++)
                        {
                            if(i>0) sb.Append("|");
                            sb.Append(runningDpiXList[i]);
                        }
                    }
                    printheadListGrid.Cols[InkUsageGrid_DpiXColumn].ComboList = sb.ToString();
                }
            }
        }

        /// <summary>
        /// In this grid column 0 is MakeupUsageGrid_PrinterPrintheadColumn; the first data row's
        /// cell in it cannot be edited.
        /// </summary>
        private void makeupPrintheadListGrid_BeforeEdit(object sender, RowColEventArgs e)
        {
            if(e.Row == 1 && e.Col == 0)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Same dispatch pattern as the ink grid, but it only reruns the makeup cost calculation
        /// and never touches the ink grid's figures.
        /// </summary>
        private void makeupPrintheadListGrid_AfterEdit(object sender, RowColEventArgs e)
        {
            if (e.Row > makeupPrintheadListGrid.Rows.Count)
                return;

            bool updateCost = false;

            // The synthetic call from InitializeMakeupPrintheadListGrid passes the hours-per-week
            // column, so it takes this branch and computes the initial costs.
            if (e.Col == MakeupUsageGrid_ContainerSizeColumn || e.Col == MakeupUsageGrid_HoursPerWeekColumn)
            {
                updateCost = true;
            }
            else if (e.Col == MakeupUsageGrid_ContainerPriceColumn)
            {
                Row row = makeupPrintheadListGrid.Rows[e.Row];
                PrintheadModel printhead = row[MakeupUsageGrid_PrintheadObjectColumn] as PrintheadModel;
                string printerId = printhead.Printer.Id;

                int containerSize = (int)row[MakeupUsageGrid_ContainerSizeColumn];
                float price = 0;
                float.TryParse(row[MakeupUsageGrid_ContainerPriceColumn].ToString(), out price);

                // The makeup flag adds the "_makeup" suffix to the settings keys, so makeup prices
                // never overwrite ink prices for the same container size.
                UpdateContainerPrice(printhead.Printer.Id, printhead.GetPrintheadType(), containerSize, price, true);

                for(int i=1;i<makeupPrintheadListGrid.Rows.Count;i++)
                {
                    row = makeupPrintheadListGrid.Rows[i];
                    printhead = row[MakeupUsageGrid_PrintheadObjectColumn] as PrintheadModel;
                    if(printhead.Printer.Id == printerId && i != e.Row)
                    {
                        row[MakeupUsageGrid_ContainerPriceColumn] = price;
                    }
                }

                updateCost = true;
            }

            if (updateCost)
            {
                CalculateMakeupCost();
                AutoSizeGridColumns();
            }
        }

        /// <summary>
        /// Rebuilds the container-size combo list for the row about to be entered, using the head
        /// type's makeup container sizes.
        /// </summary>
        private void makeupPrintheadListGrid_BeforeRowColChange(object sender, RangeEventArgs e)
        {
            if (makeupPrintheadListGrid.Focused 
                && e.NewRange.r1 == e.NewRange.r2 
                && e.NewRange.r1 >= 1
                && e.NewRange.LeftCol == MakeupUsageGrid_ContainerSizeColumn && e.NewRange.RightCol == MakeupUsageGrid_ContainerSizeColumn)
            {
                int index = e.NewRange.r1;
                // Makeup rows are a filtered subset of heads, so the head comes from the hidden
                // object column rather than by index.
                PrintheadModel printhead = makeupPrintheadListGrid.Rows[index][MakeupUsageGrid_PrintheadObjectColumn] as PrintheadModel;
                // Looked up again from the row's own head, so heads of different types can offer
                // different size lists in the same column.
                PrintheadTypeModel printheadType = printhead.GetPrintheadType();
                int[] supportedContainerSize = printheadType.SupportedMakeupContainerSize;
                StringBuilder sb = new StringBuilder();
                for(int i=0;i<supportedContainerSize.Length;i++)
                {
                    if(i>0) sb.Append("|");
                    sb.Append(supportedContainerSize[i]);
                }
                makeupPrintheadListGrid.Cols[MakeupUsageGrid_ContainerSizeColumn].ComboList = sb.ToString();
            }
        }

        /// <summary>
        /// The quantity only feeds the cost estimate, so it is disabled together with the cost
        /// columns. Hidden columns are also left out of exports, because exports save visible
        /// columns only.
        /// </summary>
        private void hideCostCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            qtyLabel.Enabled = !hideCostCheckBox.Checked;
            qtyUpDown.Enabled = !hideCostCheckBox.Checked;
            printheadListGrid.Cols[InkUsageGrid_ContainerPriceColumn].Visible = !hideCostCheckBox.Checked;
            printheadListGrid.Cols[InkUsageGrid_PrintPriceColumn].Visible = !hideCostCheckBox.Checked;
            printheadListGrid.Cols[InkUsageGrid_CostEstimatedColumn].Visible = !hideCostCheckBox.Checked;

            makeupPrintheadListGrid.Cols[MakeupUsageGrid_ContainerPriceColumn].Visible = !hideCostCheckBox.Checked;
            makeupPrintheadListGrid.Cols[MakeupUsageGrid_CostPerWeekColumn].Visible = !hideCostCheckBox.Checked;
            makeupPrintheadListGrid.Cols[MakeupUsageGrid_CostPerYearColumn].Visible = !hideCostCheckBox.Checked;
        }

        private void InitializePrintheadListGrid()
        {
            // The style is created here, so CalculateMaxPrintSpeed can only run after this method.
            _alertStyle = printheadListGrid.Styles.Add("alert");
            _alertStyle.ForeColor = Color.DarkRed;

            // Tree symbols and lines are drawn in column 1, the printer and printhead column, and
            // show which rows share a container.
            printheadListGrid.Tree.Column = 1;
            printheadListGrid.Tree.Style = TreeStyleFlags.Symbols | TreeStyleFlags.Lines;
            // The fixed column is the share column, which is hidden below; the first visible
            // column is the printer and printhead caption.
            printheadListGrid.Cols.Fixed = 1;
            printheadListGrid.ExtendLastCol = true;
            // With custom merging only the ranges listed in MergedRanges merge, and the per-column
            // AllowMerging flags below allow them in those columns.
            printheadListGrid.AllowMerging = AllowMergingEnum.Custom;

            printheadListGrid.ShowThemedHeaders = ShowThemedHeadersEnum.Rows;

            printheadListGrid.Cols[InkUsageGrid_ShareColumn].Caption = ThisUtils.GetResourceString("INKUSAGE_COLUMN_SHARE");
            printheadListGrid.Cols[InkUsageGrid_PrinterPrintheadColumn].Caption = ThisUtils.GetResourceString("INKUSAGE_COLUMN_PRINTERPRINTHEAD");
            printheadListGrid.Cols[InkUsageGrid_PrintheadTypeColumn].Caption = ThisUtils.GetResourceString("INKUSAGE_COLUMN_TYPE");
            printheadListGrid.Cols[InkUsageGrid_DotsColumn].Caption = ThisUtils.GetResourceString("INKUSAGE_COLUMN_DOTS");
            printheadListGrid.Cols[InkUsageGrid_MaxRowDotsColumn].Caption = ThisUtils.GetResourceString("INKUSAGE_COLUMN_MAXROWDOTS");
            printheadListGrid.Cols[InkUsageGrid_DotSizeColumn].Caption = ThisUtils.GetResourceString("INKUSAGE_COLUMN_DOTSIZE");
            printheadListGrid.Cols[InkUsageGrid_DpiXColumn].Caption = ThisUtils.GetResourceString("INKUSAGE_COLUMN_DPIX");
            printheadListGrid.Cols[InkUsageGrid_ContainerSizeColumn].Caption = ThisUtils.GetResourceString("INKUSAGE_COLUMN_CONTAINERSIZE");
            printheadListGrid.Cols[InkUsageGrid_PrintsColumn].Caption = ThisUtils.GetResourceString("INKUSAGE_COLUMN_PRINTSPERCONTAINER");
            printheadListGrid.Cols[InkUsageGrid_MaxSpeedColumn].Caption = ThisUtils.GetResourceString("INKUSAGE_COLUMN_MAXSPEED");

            printheadListGrid.Cols[InkUsageGrid_DpiXColumn].ComboList = string.Empty;
            // The DPI column is shown only when at least one head type has more than one running
            // DPI to choose from.
            printheadListGrid.Cols[InkUsageGrid_DpiXColumn].Visible = false;

            foreach(PrintheadModel printhead in _printheads)
            {
                if(printhead.GetPrintheadType().RunningDpiXList.Length > 1)
                {
                    printheadListGrid.Cols[InkUsageGrid_DpiXColumn].Visible = true;
                    break;
                }
            }

            printheadListGrid.Cols[InkUsageGrid_ContainerSizeColumn].AllowMerging = true;
            printheadListGrid.Cols[InkUsageGrid_ContainerSizeColumn].ComboList = string.Empty;
            printheadListGrid.Cols[InkUsageGrid_PrintsColumn].AllowMerging = true;
            printheadListGrid.Cols[InkUsageGrid_ContainerPriceColumn].AllowMerging = true;
            printheadListGrid.Cols[InkUsageGrid_PrintPriceColumn].AllowMerging = true;
            printheadListGrid.Cols[InkUsageGrid_CostEstimatedColumn].AllowMerging = true;

            // Hidden columns carry state rather than display: the set-aside container size, the
            // head object used for lookups, and the share flags that set tree levels.
            printheadListGrid.Cols[InkUsageGrid_ContainerSize2Column].Visible = false;
            printheadListGrid.Cols[InkUsageGrid_PrintheadObjectColumn].Visible = false;
            printheadListGrid.Cols[InkUsageGrid_ShareColumn].Visible = false;

            // Trims the grid to its header row so it is filled fresh from _printheads.
            printheadListGrid.Rows.Count = 1;

            PopulatePrintheadListGrid();

            // This synthetic edit of the Share column builds the initial tree levels and merges
            // and computes the first costs.
            RowColEventArgs e = new RowColEventArgs(2,InkUsageGrid_ShareColumn);
            printheadListGrid_AfterEdit(this,e);
        }

        /// <summary>
        /// Loads the saved currency symbol into the text box and decides whether the symbol
        /// controls are shown.
        /// </summary>
        private void InitializeCurrencySymbol()
        {
            _currencySymbol = Host.Settings.GetOption("User.InkUsage","CurrencySymbol");

            if(string.IsNullOrEmpty(_currencySymbol))
            {
                // With no stored symbol, the captions are built from the text box, which falls
                // back to the region's currency symbol.
                currencySymbolTextBox_TextChanged(this, null);
            }
            else
            {
                // Setting the text raises TextChanged, which calls UpdateCurrencySymbol, so both
                // branches end with the captions built.
                currencySymbolTextBox.Text = _currencySymbol;
            }

            // The symbol box is shown only when a price caption has a {0} placeholder to receive
            // it.
            bool show = ThisUtils.GetResourceString("INKUSAGE_COLUMN_CONTAINERPRICE").IndexOf("{0}") >= 0
                || ThisUtils.GetResourceString("MAKEUPUSAGE_COLUMN_CONTAINERPRICE").IndexOf("{0}") >= 0;

            currencySymbolLabel.Visible = show;
            currencySymbolTextBox.Visible = show;
        }

        /// <summary>
        /// Re-captions the price and cost columns of both grids with the current symbol and re-fits
        /// those columns to the new caption width.
        /// </summary>
        private void UpdateCurrencySymbol()
        {
            _currencySymbol = currencySymbolTextBox.Text.Trim();
            if(string.IsNullOrEmpty(_currencySymbol))
            {
                // The region's symbol is not written back into the text box, so the box stays
                // empty and the fallback is worked out again on each change.
                try { _currencySymbol = RegionInfo.CurrentRegion.CurrencySymbol; }
                catch (NotImplementedException) { _currencySymbol = new RegionInfo(CultureInfo.CreateSpecificCulture(CultureInfo.CurrentCulture.Name).Name).CurrencySymbol; } // Mono has no region for a neutral culture
            }

            // The symbol is passed along with each resource name; captions without a {0}
            // placeholder do not show it.
            printheadListGrid.Cols[InkUsageGrid_ContainerPriceColumn].Caption = ThisUtils.GetResourceString("INKUSAGE_COLUMN_CONTAINERPRICE", _currencySymbol);
            printheadListGrid.Cols[InkUsageGrid_PrintPriceColumn].Caption = ThisUtils.GetResourceString("INKUSAGE_COLUMN_PRINTPRICE", _currencySymbol);
            printheadListGrid.Cols[InkUsageGrid_CostEstimatedColumn].Caption = ThisUtils.GetResourceString("INKUSAGE_COLUMN_COSTESTIMATE", _currencySymbol);
            printheadListGrid.AutoSizeCol(InkUsageGrid_ContainerPriceColumn);
            printheadListGrid.AutoSizeCol(InkUsageGrid_PrintPriceColumn);
            printheadListGrid.AutoSizeCol(InkUsageGrid_CostEstimatedColumn);

            makeupPrintheadListGrid.Cols[MakeupUsageGrid_ContainerPriceColumn].Caption
                = ThisUtils.GetResourceString("MAKEUPUSAGE_COLUMN_CONTAINERPRICE", _currencySymbol);
            makeupPrintheadListGrid.Cols[MakeupUsageGrid_CostPerWeekColumn].Caption
                = ThisUtils.GetResourceString("MAKEUPUSAGE_COLUMN_COSTPERWEEK", _currencySymbol);

            makeupPrintheadListGrid.Cols[MakeupUsageGrid_CostPerYearColumn].Caption
                = ThisUtils.GetResourceString("MAKEUPUSAGE_COLUMN_COSTPERYEAR", _currencySymbol);

            makeupPrintheadListGrid.AutoSizeCol(MakeupUsageGrid_ContainerPriceColumn);
            makeupPrintheadListGrid.AutoSizeCol(MakeupUsageGrid_CostPerWeekColumn);
            makeupPrintheadListGrid.AutoSizeCol(MakeupUsageGrid_CostPerYearColumn);
        }

        /// <summary>
        /// Adds one row per head after the header, so head i sits in grid row i + 1, fills each
        /// row's starting values, then merges the max-speed cell over each run of heads from the
        /// same printer.
        /// </summary>
        private void PopulatePrintheadListGrid()
        {
            printheadListGrid.Rows.Add(_printheads.Count);

            string printerPrinthead;
            int[] dpiXList;
            int dpiX,dpiXIndex;
            int[] supportedContainerSize;
            int containerSize;
            bool inkDropsPerMLAvailable = false;

            for (int i = 0; i < _printheads.Count; i++)
            {
              
                // The resource text is used as a format string that receives the printer id and
                // the head index.
                printerPrinthead = string.Format(ThisUtils.GetResourceString("GLOBAL_PRINTHEADINFO"), _printheads[i].Printer.Id,_printheads[i].Index);

                PrintheadTypeModel printheadType = _printheads[i].GetPrintheadType();
                inkDropsPerMLAvailable = printheadType.InkDropsPerMLAvailable;

                Row row = printheadListGrid.Rows[i + 1];

                // Sharing defaults to the printer's combine-bags setting, but only for a head that
                // follows another head of the same printer.
                if(i > 0 && _printheads[i].Printer == _printheads[i-1].Printer)
                    row[InkUsageGrid_ShareColumn] = _printheads[i].Printer.Configuration.InkCombineBags;
                else
                    row[InkUsageGrid_ShareColumn] = false;

                row[InkUsageGrid_PrinterPrintheadColumn] = printerPrinthead;
                row[InkUsageGrid_PrintheadObjectColumn] = _printheads[i];
                row[InkUsageGrid_PrintheadTypeColumn] = printheadType.DisplayName;

                // Drop-on-demand heads that are not continuous-ink-jet heads show the printer's
                // configured dot size, which CalculatePrintsAndCost later uses as an index into
                // the drops-per-mL table; all others show the multiple-hit count as text.
                if(inkDropsPerMLAvailable && _printheads[i].Printer.PrinterType.IsDODPrinter() && !_printheads[i].Printer.PrinterType.IsCIJPrinter())
                {
                    row[InkUsageGrid_DotSizeColumn] = _printheads[i].Printer.Configuration.DotSize;
                }
                else
                {
                    row[InkUsageGrid_DotSizeColumn] = _message.GetPrintheadData(_printheads[i]).MultipleHits.ToString();
                }

                dpiXList = printheadType.RunningDpiXList;

                // The printer's configured maximum DPI is used only when it appears in the type's
                // running list. Otherwise the type's own DPI is used.
                dpiX = printheadType.GetPrettyDpiX(printheadType.DpiX);
                if(dpiXList.Length > 1 && Array.IndexOf(dpiXList, _printheads[i].Printer.Configuration.CPMaxDpiX) >= 0)
                {
                    dpiX = _printheads[i].Printer.Configuration.CPMaxDpiX;
                }

                row[InkUsageGrid_DpiXColumn] = dpiX;
                // For example, with a running list of {300, 150} and a configured maximum of 150,
                // the row shows 150 and its counts come from slot 1.
                dpiXIndex = GetDpiXIndex(printheadType, dpiX);

                row[InkUsageGrid_DotsColumn] = _bmpDotCounts[i][dpiXIndex];
                row[InkUsageGrid_MaxRowDotsColumn] = _bmpDotMaxRowCounts[i][dpiXIndex];

                supportedContainerSize = printheadType.SupportedContainerSize;
                containerSize = _printheads[i].Printer.Configuration.InkContainerSize;

                // The container size falls back to the configured size, then the type default,
                // then the first supported size.
                if(containerSize <= 0 || Array.IndexOf(supportedContainerSize,containerSize) < 0)
                {
                    containerSize = printheadType.DefaultContainerSize;
                }

                if(Array.IndexOf(supportedContainerSize, containerSize) < 0)
                {
                    containerSize = supportedContainerSize[0];
                }

                row[InkUsageGrid_ContainerSizeColumn] = containerSize;

                row[InkUsageGrid_ContainerPriceColumn] = GetContainerPrice(_printheads[i].Printer.Id, printheadType, containerSize, false);

                // These zeros are placeholders that the synthetic share edit at the end of
                // InitializePrintheadListGrid replaces with real figures.
                if(inkDropsPerMLAvailable)
                {
                    row[InkUsageGrid_PrintsColumn] = 0;
                    row[InkUsageGrid_PrintPriceColumn] = 0;
                    row[InkUsageGrid_CostEstimatedColumn] = 0;
                }
                else
                {
                    // Types without drops-per-mL data show "-" and are never costed.
                    row[InkUsageGrid_PrintsColumn] = "-";
                    row[InkUsageGrid_PrintPriceColumn] = "-";
                    row[InkUsageGrid_CostEstimatedColumn] = "-";
                }

                // Every row starts as a level-0 tree node; the share flags set above are turned
                // into levels by the synthetic share edit.
                row.IsNode = true;
                row.Node.Level = 0;
            }

            int lastPrinterPrintheadIndex;
            // Walks runs of consecutive heads with the same printer. For heads A, A, B: the first
            // pass finds rows 1 and 2 and merges them; the second pass finds B alone and merges
            // nothing.
            for (int i = 0; i < _printheads.Count; i = lastPrinterPrintheadIndex )
            {
                lastPrinterPrintheadIndex = i + 1;
                while(lastPrinterPrintheadIndex < _printheads.Count 
                    && _printheads[lastPrinterPrintheadIndex].Printer == _printheads[i].Printer)
                {
                    lastPrinterPrintheadIndex++;
                }

                // The max-speed cell is merged across all heads of a printer because they share
                // one speed.
                if(lastPrinterPrintheadIndex - 1 > i)
                {
                    // lastPrinterPrintheadIndex is one past the run's last head, which is that
                    // head's grid row, so the range covers exactly the run.
                    CellRange range = printheadListGrid.GetCellRange(i+1,InkUsageGrid_MaxSpeedColumn, lastPrinterPrintheadIndex,InkUsageGrid_MaxSpeedColumn);
                    printheadListGrid.MergedRanges.Add(range);
                }
            }
        }

        /// <summary>
        /// Sets up the makeup grid as a flat list with no tree and no merging, fills it, then runs
        /// a synthetic edit to compute its costs.
        /// </summary>
        private void InitializeMakeupPrintheadListGrid()
        {
            makeupPrintheadListGrid.Tree.Style = TreeStyleFlags.None;
            makeupPrintheadListGrid.Cols.Fixed = 1;
            makeupPrintheadListGrid.ExtendLastCol = true;
            makeupPrintheadListGrid.AllowMerging = AllowMergingEnum.None;

            makeupPrintheadListGrid.ShowThemedHeaders = ShowThemedHeadersEnum.Rows;

            makeupPrintheadListGrid.Cols[MakeupUsageGrid_PrinterPrintheadColumn].Caption = ThisUtils.GetResourceString("INKUSAGE_COLUMN_PRINTERPRINTHEAD");
            makeupPrintheadListGrid.Cols[MakeupUsageGrid_PrintheadTypeColumn].Caption = ThisUtils.GetResourceString("INKUSAGE_COLUMN_TYPE");
            makeupPrintheadListGrid.Cols[MakeupUsageGrid_mlPerHourColumn].Caption = ThisUtils.GetResourceString("MAKEUPUSAGE_COLUMN_MLPERHOUR");
            makeupPrintheadListGrid.Cols[MakeupUsageGrid_HoursPerWeekColumn].Caption = ThisUtils.GetResourceString("MAKEUPUSAGE_COLUMN_HOURSPERWEEK");
            makeupPrintheadListGrid.Cols[MakeupUsageGrid_mlPerWeekColumn].Caption = ThisUtils.GetResourceString("MAKEUPUSAGE_COLUMN_MLPERWEEK");
            makeupPrintheadListGrid.Cols[MakeupUsageGrid_ContainerSizeColumn].Caption = ThisUtils.GetResourceString("MAKEUPUSAGE_COLUMN_CONTAINERSIZE");
            makeupPrintheadListGrid.Cols[MakeupUsageGrid_ContainerSizeColumn].ComboList = string.Empty;

            // The head object is kept in a hidden column because makeup rows are a filtered subset
            // and cannot be matched to heads by index.
            makeupPrintheadListGrid.Cols[MakeupUsageGrid_PrintheadObjectColumn].Visible = false;

            // Header only, before rows are added.
            makeupPrintheadListGrid.Rows.Count = 1;

            PopulateMakeupPrintheadListGrid();

            // This synthetic edit computes the initial makeup costs for all rows.
            RowColEventArgs e = new RowColEventArgs(2,MakeupUsageGrid_HoursPerWeekColumn);
            makeupPrintheadListGrid_AfterEdit(this,e);
        }

        /// <summary>
        /// Builds the makeup rows from the heads already in _printheads, keeping only types with a
        /// makeup rate; when none qualify, the makeup label and grid are hidden and their layout
        /// rows collapsed.
        /// </summary>
        private void PopulateMakeupPrintheadListGrid()
        {
            List<PrintheadModel> printheads = new List<PrintheadModel>();
            foreach(PrintheadModel printhead in _printheads)
            {
                PrintheadTypeModel printheadType = printhead.GetPrintheadType();
                // Only heads with a makeup consumption rate get a makeup row. With none, the
                // makeup section is collapsed.
                if(printheadType != null && printheadType.MakeupMLPerHour > 0)
                {
                    printheads.Add(printhead);
                }
            }

            if(printheads.Count < 1)
            {
                HideTableLayoutPanelRowByControl(mainTableLayoutPanel, makeupUsageLabel);
                HideTableLayoutPanelRowByControl(mainTableLayoutPanel, makeupPrintheadListGrid);
            }
            else
            {
                makeupPrintheadListGrid.Rows.Add(printheads.Count);

                string printerPrinthead;

                for (int i = 0; i < printheads.Count; i++)
                {
                    
                    // Same caption format as the ink grid, so a head reads alike in both grids.
                    printerPrinthead = string.Format(ThisUtils.GetResourceString("GLOBAL_PRINTHEADINFO"), printheads[i].Printer.Id, printheads[i].Index);
                    PrintheadTypeModel printheadType = printheads[i].GetPrintheadType();
       
                    Row row = makeupPrintheadListGrid.Rows[i + 1];

                    row[MakeupUsageGrid_PrinterPrintheadColumn] = printerPrinthead;
                    row[MakeupUsageGrid_PrintheadObjectColumn] = printheads[i];
                    row[MakeupUsageGrid_PrintheadTypeColumn] = printheadType.DisplayName;
                    row[MakeupUsageGrid_mlPerHourColumn] = printheadType.MakeupMLPerHour;

                    int[] supportedContainerSize = printheadType.SupportedMakeupContainerSize;
                    int containerSize = printheadType.DefaultMakeupContainerSize;

                    if(Array.IndexOf(supportedContainerSize,containerSize) < 0)
                    {
                        // If the default makeup size is not in the supported list, the first
                        // supported size is used.
                        containerSize = supportedContainerSize[0];
                    }

                    row[MakeupUsageGrid_ContainerSizeColumn] = containerSize;
                    // The makeup flag looks up makeup prices, which are stored apart from ink
                    // prices.
                    row[MakeupUsageGrid_ContainerPriceColumn] = GetContainerPrice(printheads[i].Printer.Id, printheadType, containerSize, true);
                    // The hours per week start at 70.
                    row[MakeupUsageGrid_HoursPerWeekColumn] = 70;
                    // Placeholders that CalculateMakeupCost fills in or replaces with "-".
                    row[MakeupUsageGrid_mlPerWeekColumn] = 0;
                    row[MakeupUsageGrid_CostPerWeekColumn] = 0;
                    row[MakeupUsageGrid_CostPerYearColumn] = 0;
                }
            }
        }

        /// <summary>
        /// Hides a control and shrinks its table row to an absolute height so the freed space goes
        /// to the other rows.
        /// </summary>
        private void HideTableLayoutPanelRowByControl(TableLayoutPanel tableLayoutPanel, Control control)
        {
            control.Visible = false;

            // GetRow gives -1 when the control has no row in the panel, and then the row styles
            // are left alone.
            int row = tableLayoutPanel.GetRow(control);
		    if (row >= 0) 
            {
                // A height of 1 rather than 0 collapses the row.
                tableLayoutPanel.RowStyles[row].SizeType = SizeType.Absolute;
                tableLayoutPanel.RowStyles[row].Height = 1;
            }
        }

        /// <summary>
        /// Re-fits every column of both grids, adding GRID_COLUMN_SPACING to each fitted width.
        /// </summary>
        private void AutoSizeGridColumns()
        {
            printheadListGrid.AutoSizeCols(GRID_COLUMN_SPACING);
            makeupPrintheadListGrid.AutoSizeCols(GRID_COLUMN_SPACING);
        }

        /// <summary>
        /// Returns the widest substrate among all heads of the printer, or 0 when the printer has
        /// no heads.
        /// </summary>
        private double GetPrinterSubstrateWidth(PrinterModel printer)
        {
            double width = 0;
            foreach(PrintheadModel printhead in printer.Printheads)
            {
                SubstrateModel sub = _message.GetSubstrate(printhead);
                if(width < sub.Width) width = sub.Width;
            }
            return width;
        }

        /// <summary>
        /// For each container group it turns prints per container into the line speed the ink
        /// supply can sustain, keeps the lowest speed per printer, and marks printers where that
        /// falls below the head's rated maximum.
        /// </summary>
        private void CalculateMaxPrintSpeed()
        {
            PrintheadModel printhead;
            PrintheadTypeModel printheadType;
            // Keyed by printer: the first row seen for each printer, which holds the merged speed
            // cell, and the lowest speed found so far.
            Dictionary<PrinterModel,Row> printRow = new Dictionary<PrinterModel,Row>();
            Dictionary<PrinterModel,float> printSpeed = new Dictionary<PrinterModel,float>();

            int rowIndex = 1;
            while(rowIndex < printheadListGrid.Rows.Count)
            {
                Row row = printheadListGrid.Rows[rowIndex];

                // Grid row r maps to _printheads[r - 1], the same mapping
                // PopulatePrintheadListGrid set up.
                printhead = _printheads[rowIndex-1];
                printheadType = printhead.GetPrintheadType();
                PrinterModel printer = printhead.Printer;

                if(row.Node.Level == 0)
                { 
                    long containerPrints = 0;
                    // Rows still showing "-" fail to parse and get no speed. A number formatted
                    // with "N0" parses back under the current culture.
                    if(Int64.TryParse(row[InkUsageGrid_PrintsColumn].ToString(),
                        NumberStyles.Any,
                        Application.CurrentCulture.NumberFormat,
                        out containerPrints))
                    {            
                        double width = _message.GetSubstrate(printhead).Width;
                        // The distance is width × prints / 12, which converts the substrate width
                        // into the speed unit over the whole container. For example, a width of 6
                        // × 1200 prints / 12 gives 600.
                        double totalDistance  = width*containerPrints/12d;

                        // The container size is in mL, the same unit as the 500 mL reference
                        // below.
                        float container = (int)row[InkUsageGrid_ContainerSizeColumn];
                        
                        // The time to empty the container is scaled from the configured minutes
                        // per 500 mL and converted to hours. For example, a 1000 mL container at
                        // 120 min per 500 mL takes 4 hours.
                        float time = container * Host.Settings.Ink500mlTimeMin / 500 / 60;
    
                        // The speed is the distance covered before the container runs dry divided
                        // by that time, capped at the head's rated maximum.
                        float speed = (float)(totalDistance / time);
                        if(speed > printheadType.MaxSpeed) speed = printheadType.MaxSpeed;
		
                        if(!printRow.ContainsKey(printer))
                        {
                            printRow.Add(printer,row);
                            printSpeed.Add(printer,speed);
                        }
                        else
                        {
                            // All heads on one printer share the lowest speed, which is written
                            // back to the first row recorded for that printer, where the merged
                            // speed cell sits.
                            if(printSpeed[printer] > speed)
                            {
                                printSpeed[printer] = speed;
                                // When a later head is slower, the printer's first row is updated
                                // too, so the merged cell always shows the printer's minimum.
                                printRow[printer][InkUsageGrid_MaxSpeedColumn] = speed.ToString("N1");
                            }
                        }
        
                        row[InkUsageGrid_MaxSpeedColumn] = speed.ToString("N1");
        
                        // A speed below the head's rating means ink supply limits the line, so the
                        // merged cell is drawn in the alert colour.
                        if(speed < printheadType.MaxSpeed)
                        {
                            // The style goes on the printer's first row, where the merged cell is
                            // drawn; each later head of the same printer sets it again from its
                            // own speed.
                            printheadListGrid.SetCellStyle(printRow[printer].Index,InkUsageGrid_MaxSpeedColumn,_alertStyle);
                        }
                        else
                        {
                            printheadListGrid.SetCellStyle(printRow[printer].Index,InkUsageGrid_MaxSpeedColumn,null);
                        }

                    }     
                    // Rows in the same shared group are skipped because their prints count was
                    // copied from the group's first row.
                    rowIndex++;
                    while(rowIndex < printheadListGrid.Rows.Count 
                        && printheadListGrid.Rows[rowIndex].Node.Level == 1)
                        rowIndex++;
                }
                else
                {
                    rowIndex++;
                }
            }
        }

        /// <summary>
        /// Computes prints per container, cost per print and the batch cost for each container
        /// group, working only on level-0 rows and treating the level-1 rows below them as drawing
        /// from the same container.
        /// </summary>
        private void CalculatePrintsAndCost()
        {
            // Only the header row exists, so there is nothing to compute.
            if (printheadListGrid.Rows.Count <= 1) return;

            decimal qty = qtyUpDown.Value;
            long dotsPerMl = 0;
            List<decimal> shareUsages = new List<decimal>();

            for (int i = 1; i < printheadListGrid.Rows.Count; i++)
            {
                Row row = printheadListGrid.Rows[i];
                // A level-0 row starts a container group, and the level-1 rows directly after it
                // share that container.
                if (row.Node.Level == 0)
                {
                    // Usage is collected per row in the group and then summed, so the container is
                    // split across all heads that draw from it.
                    shareUsages.Clear();
                    int last = i + 1;
                    while (last < printheadListGrid.Rows.Count
                        && printheadListGrid.Rows[last].Node.Level == 1)
                        last++;

                    row = printheadListGrid.Rows[i];
                    // Head type, printer type and drops-per-mL data are taken from the group's
                    // first row and applied to every row of the group.
                    PrintheadModel printhead = row[InkUsageGrid_PrintheadObjectColumn] as PrintheadModel;
                    PrintheadTypeModel printheadType = printhead.GetPrintheadType();
                    PrinterTypeModel printerType = printhead.Printer.PrinterType;
                    bool inkDropsPerMLAvailable = printheadType.InkDropsPerMLAvailable;

                    for (int m = i; m < last; m++)
                    {
                        row = printheadListGrid.Rows[m];

                        decimal usage = 0;
           
                        if (inkDropsPerMLAvailable)
                        {
                            // The printer's configured table is used when present; otherwise the
                            // head type's table is used.
                            int[] dropsPerML = printhead.Printer.Configuration.InkDropsPerML;
                            if (dropsPerML == null || dropsPerML.Length == 0 || printerType.IsDODPrinter() )
                            {
                                if (!printerType.IsDODPrinter())
                                {
                                    // we detect a printer configure issue, while the Menu->Inks Usage still print as a CIJ printer, we show a warning here.
                                    GeneralUtility.ShowWarning(this,
                                    ThisUtils.GetResourceString("INKUSAGE_WARNING_INVALIDDROPSPERML",
                                    printhead.Printer.DisplayInfoName), null);
 
                                }
 
                                 dropsPerML = printheadType.InkDropsPerML;
                            }

                            // With no usable per-dot-size table, the middle entry of the
                            // drops-per-mL list is the figure used. For example, a list of five
                            // values takes index 2.
                            dotsPerMl = dropsPerML[dropsPerML.Length / 2];

                            if (printerType.IsDODPrinter() && ! printerType.IsCIJPrinter() )
                            {
                                // The dot size cell holds a 1-based index into the drops-per-mL
                                // list for drop-on-demand heads. Values below 1 clamp to the first
                                // entry and values past the end clamp to the last.
                                int eID = Convert.ToInt32(row[InkUsageGrid_DotSizeColumn]);
                                if (eID >= 1 && eID <= dropsPerML.Length) dotsPerMl = dropsPerML[eID-1];
                                else if (eID < 1) dotsPerMl = dropsPerML[0];
                                else dotsPerMl = dropsPerML[dropsPerML.Length - 1];
                            }

                            // Usage is in mL per print. For example, 50,000 dots at 100,000 drops
                            // per mL gives 0.5 mL.
                            usage = ((int)row[InkUsageGrid_DotsColumn] / new decimal(dotsPerMl));
                        }

                        shareUsages.Add(usage);

                        // Every row of the group is reset first, prints to "-" and both price
                        // cells to blank, so nothing stale is left when no result can be computed.
                        row[InkUsageGrid_PrintsColumn] = "-";
                        row[InkUsageGrid_PrintPriceColumn] = "";
                        row[InkUsageGrid_CostEstimatedColumn] = "";
                    }

                    // Results are written to the group's first row, where the merged container,
                    // price and cost cells are shown.
                    row = printheadListGrid.Rows[i];

                    if (inkDropsPerMLAvailable)
                    {
                        decimal totalUsage = new decimal(0);
                        foreach(decimal usage in shareUsages)
                            totalUsage += usage;
                       
                        // A total of zero (no dots, or a type without drops-per-mL data) leaves
                        // the reset values in place.
                        if (totalUsage > new decimal(0))
                        {
                            int containerSize = (int)row[InkUsageGrid_ContainerSizeColumn];
                            // Prints per container is the container size divided by the combined
                            // usage of every head sharing it, truncated to a whole number. For
                            // example, 500 mL / 0.5 mL gives 1000 prints.
                            long container = (long)(containerSize/ totalUsage);
  
                            // A zero result (usage larger than the container) leaves the "-"
                            // placeholders written above in place of a division by zero.
                            if (container > 0)
                            {
                                decimal containerPrice = new decimal(0);
                                // The price cell can hold a float, from GetContainerPrice or an
                                // edit, or a decimal. Each is unboxed by its own type because a
                                // boxed float cannot be cast straight to decimal.
                                if (row[InkUsageGrid_ContainerPriceColumn] is float)
                                    containerPrice = (decimal)(float)row[InkUsageGrid_ContainerPriceColumn];
                                else
                                    containerPrice = (decimal)row[InkUsageGrid_ContainerPriceColumn];

                                // Cost per print is the container price spread over the prints it
                                // yields; for example 20.00 / 1000 gives 0.020000.
                                decimal printPrice = containerPrice / container;
                                // The batch cost is container price × quantity / prints per
                                // container. For example, 20.00 × 1000 / 1000 gives 20.00.
                                decimal totalCost = containerPrice * (int)qtyUpDown.Value / container;

                                // "N0" adds group separators; CalculateMaxPrintSpeed parses this
                                // text back with the current culture.
                                row[InkUsageGrid_PrintsColumn] = container.ToString("N0");
                                row[InkUsageGrid_PrintPriceColumn] = printPrice.ToString("#,0.000000");
                                row[InkUsageGrid_CostEstimatedColumn] = totalCost.ToString("#,0.00");

                                // update shared printslike
                                for (int m = i + 1; m < last; m++)
                                {
                                    // Only the prints count is copied to shared rows; their price
                                    // and cost cells stay blank under the merged cells of the
                                    // first row.
                                    row = printheadListGrid.Rows[m];
                                    row[InkUsageGrid_PrintsColumn] = container.ToString("N0");
                                }
                            }
                        }
                    }

                    // The loop resumes after the last shared row, so each group is costed once
                    // from its level-0 row.
                    i = last - 1;
                }
            }
        }
        
        /// <summary>
        /// Works out weekly and yearly makeup-fluid cost for each makeup row from its rate, weekly
        /// hours, container size and container price.
        /// </summary>
        private void CalculateMakeupCost()
        {
            if(makeupPrintheadListGrid.Rows.Count <= 1) return;

            float mlPerHour;
            float hourPerWeek;
            int containerSize = 0;
            decimal containerPrice = 0;
            float mlPerWeek;
            decimal costPerWeek;

            for(int i=1;i<makeupPrintheadListGrid.Rows.Count;i++)
            {
                Row row = makeupPrintheadListGrid.Rows[i];
                // The casts unbox the cell values directly, so the rate cell must hold a float and
                // the hours and size cells an int.
                mlPerHour = (float)row[MakeupUsageGrid_mlPerHourColumn];
                hourPerWeek = (int)row[MakeupUsageGrid_HoursPerWeekColumn];
                containerSize =(int)row[MakeupUsageGrid_ContainerSizeColumn];
                // The price cell is unboxed by its runtime type, the same way as in
                // CalculatePrintsAndCost.
                if (row[MakeupUsageGrid_ContainerPriceColumn] is float)
                    containerPrice = (decimal)(float)row[MakeupUsageGrid_ContainerPriceColumn];
                else
                    containerPrice = (decimal)row[MakeupUsageGrid_ContainerPriceColumn];

                mlPerWeek = mlPerHour * hourPerWeek;

                // Rows with zero rate, size or price show "-" instead of a cost.
                if(mlPerWeek > 0 && containerSize > 0 && containerPrice > 0)
                {
                    // The weekly cost is price × mL per week / container size, and yearly is 52
                    // weeks. For example, 3 mL/h × 70 h = 210 mL; with a 1000 mL container at
                    // 50.00 that gives 10.50 per week and 546.00 per year.
                    costPerWeek = containerPrice * (decimal)mlPerWeek / containerSize;

                    // Weekly volume is shown rounded to whole mL, while the cost uses the
                    // unrounded value.
                    row[MakeupUsageGrid_mlPerWeekColumn] = (int)Math.Round(mlPerWeek,0);
                    row[MakeupUsageGrid_CostPerWeekColumn] = costPerWeek.ToString("#,0.00");
                    row[MakeupUsageGrid_CostPerYearColumn] = (costPerWeek*52).ToString("#,0.00");
                }
                else
                {
                    row[MakeupUsageGrid_mlPerWeekColumn] = "-";
                    row[MakeupUsageGrid_CostPerWeekColumn] = "-";
                    row[MakeupUsageGrid_CostPerYearColumn] = "-";
                }
            }
        }


        /// <summary>
        /// Looks up a container price in the "User.InkUsage" settings, trying the printer key and
        /// then the head-type key, and falls back to the type's default for the size; the makeup
        /// flag switches to makeup keys and defaults.
        /// </summary>
        private float GetContainerPrice(string printerId, PrintheadTypeModel printheadType, int containerSize, bool makeup)
		{ 
			float price = 0;
                           
			// With no settings section, only the head type's default price is used.
			PropertyList pl = Host.Settings.GetSection("User.InkUsage");

            if(pl != null)
            {
                string key = null;
                // A price stored for the printer takes priority over one for the head type, which
                // takes priority over the type's built-in default.
                if(printerId != null && printerId != string.Empty) // higher priority
                {
                    // The key has the form price_<id>_<size>, with _makeup appended for makeup
                    // fluid.
                    key = string.Format("price_{0}_{1}",printerId,containerSize);
                    if(makeup)
                        key += "_makeup";
                    // A missing key reads as 0, which sends the lookup on to the next level.
                    price = (float)pl.GetDoubleProperty(key,0);
                }
                if(price <= 0 && printheadType != null)
                {
                    key = string.Format("price_{0}_{1}",printheadType.Id,containerSize);
                    if(makeup)
                        key += "_makeup";
                    price = (float)pl.GetDoubleProperty(key,0);
                }
            } 

            // At every level a stored value of 0 or less counts as unset.
            if(price <= 0 && printheadType != null)
            {		 
                if(makeup)
                    price = printheadType.GetDefaultMakeupContainerPrice(containerSize);
                else
                    price = printheadType.GetDefaultContainerPrice(containerSize);
            }

            return price;
        }

        /// <summary>
        /// Saves a price under both the printer key and the head-type key. Key text must match what
        /// GetContainerPrice builds; a whole-number float size such as 500 is written as "500",
        /// just like the int size used there.
        /// </summary>
        private void UpdateContainerPrice(string printerId, PrintheadTypeModel printheadType,float containerSize, 
            float price, bool makeup)
        {
            string key = null;
            if(printerId != null && printerId != "") // higher priority
            {
                key = string.Format("price_{0}_{1}",printerId,containerSize);
                if(makeup)
                    key += "_makeup";
                // Both keys are written, so a later lookup for another printer of the same type
                // inherits this price.
                Host.Settings.SetOption("User.InkUsage",key,GeneralUtility.DoubleToString(price,2));
            }
            // Without a head type, only the printer key is written.
            if(printheadType != null)
            {
                key = string.Format("price_{0}_{1}",printheadType.Id,containerSize);
                if(makeup)
                    key += "_makeup";
                Host.Settings.SetOption("User.InkUsage",key,GeneralUtility.DoubleToString(price,2));
            }
        }

        /// <summary>
        /// Extra width given to each column when the grids are auto-sized.
        /// </summary>
        private const int GRID_COLUMN_SPACING = 5;

        /// <summary>
        /// Column indexes of the ink grid. Share (0) is the fixed column; Share, PrintheadObject
        /// and ContainerSize2 are hidden; and the merge loop in the ink grid's AfterEdit handler
        /// relies on ContainerSize through CostEstimated (8 to 12) being next to each other.
        /// </summary>
        private static int InkUsageGrid_ShareColumn = 0;
        private static int InkUsageGrid_PrinterPrintheadColumn = 1;
        private static int InkUsageGrid_PrintheadObjectColumn = 2;
        private static int InkUsageGrid_PrintheadTypeColumn = 3;
        private static int InkUsageGrid_DotsColumn = 4;
        private static int InkUsageGrid_MaxRowDotsColumn = 5;
        private static int InkUsageGrid_DotSizeColumn = 6;
        private static int InkUsageGrid_DpiXColumn = 7;
        private static int InkUsageGrid_ContainerSizeColumn = 8;
        private static int InkUsageGrid_PrintsColumn = 9;
        private static int InkUsageGrid_ContainerPriceColumn = 10;
        private static int InkUsageGrid_PrintPriceColumn = 11;
        private static int InkUsageGrid_CostEstimatedColumn = 12;
        private static int InkUsageGrid_ContainerSize2Column = 13;
        private static int InkUsageGrid_MaxSpeedColumn = 14;

        /// <summary>
        /// Column indexes of the makeup grid; the head object column is hidden and is used to find
        /// each row's head.
        /// </summary>
        private static int MakeupUsageGrid_PrinterPrintheadColumn = 0;
        private static int MakeupUsageGrid_PrintheadObjectColumn = 1;
        private static int MakeupUsageGrid_PrintheadTypeColumn = 2;
        private static int MakeupUsageGrid_mlPerHourColumn = 3;
        private static int MakeupUsageGrid_HoursPerWeekColumn = 4;
        private static int MakeupUsageGrid_mlPerWeekColumn = 5;
        private static int MakeupUsageGrid_ContainerSizeColumn = 6;
        private static int MakeupUsageGrid_ContainerPriceColumn = 7;
        private static int MakeupUsageGrid_CostPerWeekColumn = 8;
        private static int MakeupUsageGrid_CostPerYearColumn = 9;
    }
}

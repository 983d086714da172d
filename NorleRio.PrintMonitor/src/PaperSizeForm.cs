/*
 * Reads the label sizes of the printer named in Host.Settings.PrinterName through
 * System.Drawing.Printing and lists each with its width and height converted to the configured
 * measure unit. Adding or deleting a size goes through CallSpooler, which opens that printer with
 * administer and use access, runs one winspool call, closes the handle and turns any failure into
 * an exception carrying the resource text and the system error. After each successful change the
 * list is reloaded from the driver. UpdateControlStatus ties the Delete button to the Add button's
 * state and the current selection.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NorleRio.Orion.Utility;
using NorleRio.PrintMonitor.Model;

namespace NorleRio.PrintMonitor
{
    /// <summary>
    /// Label (paper) sizes of the Print Monitor printer driver (Host.Settings.PrinterName): lists
    /// the driver's sizes and adds or deletes user-defined label forms through the print spooler.
    /// </summary>
    public partial class PaperSizeForm : FormBase
    {
        public PaperSizeForm()
        {
            InitializeComponent();
        }

        private void PaperSizeForm_Load(object sender, EventArgs e)
        {
            // Ranges are set before loading, so the size fields are bounded even when the driver
            // cannot be read.
            widthMeasureUnit.SetRange(0.1, Host.Settings.MaxLabelWidth, 3);
            heightMeasureUnit.SetRange(0.1, Host.Settings.MaxLabelHeight, 3);
            if (!LoadPaperSizes())
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("PAPERSIZE_ERROR_NODRIVER"));
                // With no readable driver both buttons stay off; UpdateControlStatus then keeps
                // Delete off too, because it depends on addButton.Enabled.
                addButton.Enabled = deleteButton.Enabled = false;
            }
            UpdateControlStatus();
        }

        /// <summary>
        /// Fills the list from the driver; false when the driver is not installed.
        /// </summary>
        private bool LoadPaperSizes()
        {
            // Clearing first means a failed reload leaves an empty list rather than stale entries.
            labelListView.Items.Clear();
            PrinterSettings printer = new PrinterSettings();
            try
            {
                printer.PrinterName = Host.Settings.PrinterName;
                // IsValid is false when no installed printer has that name, which is reported like
                // a missing driver.
                if (!printer.IsValid)
                {
                    return false;
                }
                MeasureUnitEnum unit = Host.Settings.MeasureUnit;
                foreach (PaperSize size in printer.PaperSizes)
                {
                    // Paper sizes are in hundredths of an inch.
                    ListViewItem item = labelListView.Items.Add(size.PaperName);
                    // Example: a PaperSize of Width 400 and Height 600 is 4.00 by 6.00 inches;
                    // each value is converted to the unit and formatted with at most three
                    // decimals, so 4 shows as "4", not "4.000".
                    item.SubItems.Add(ThisUtils.GetResourceString("PAPERSIZE_TITLE_WIDTHHEIGHT",
                        UcMeasureUnit.ConvertInchesToMeasureUnit(size.Width / 100.0, unit).ToString("0.###"),
                        UcMeasureUnit.ConvertInchesToMeasureUnit(size.Height / 100.0, unit).ToString("0.###"),
                        unit));
                    item.Tag = size;
                }
                GeneralUtility.AutoResizeListViewColumns(labelListView, 0);
                return true;
            }
            catch (Exception)
            {
                // Any exception while reading the driver counts as no driver, the same as IsValid
                // being false.
                return false;
            }
        }

        private void UpdateControlStatus()
        {
            // Delete needs both an enabled Add button and a selected item, so without a driver it
            // stays disabled whatever is selected.
            deleteButton.Enabled = addButton.Enabled && labelListView.SelectedItems.Count > 0;
        }

        private void labelListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            // Trimming makes a name of only spaces count as empty.
            string name = labelNameTextBox.Text.Trim();
            try
            {
                if (string.IsNullOrEmpty(name))
                {
                    labelNameTextBox.Focus();
                    // Throwing sends validation messages through the same catch and ShowError as
                    // spooler failures; focus moves first so the user lands on the field at fault.
                    throw new Exception(ThisUtils.GetResourceString("PAPERSIZE_ERROR_NOLABELNAME"));
                }
                // Width and height are checked in inches, whatever unit the field displays.
                double width = widthMeasureUnit.InchesValue;
                if (width <= 0)
                {
                    widthMeasureUnit.Focus();
                    throw new Exception(ThisUtils.GetResourceString("PAPERSIZE_ERROR_NOLABELWIDTH"));
                }
                double height = heightMeasureUnit.InchesValue;
                if (height <= 0)
                {
                    heightMeasureUnit.Focus();
                    throw new Exception(ThisUtils.GetResourceString("PAPERSIZE_ERROR_NOLABELHEIGHT"));
                }

                // Spooler forms are in thousandths of a millimetre.
                FORM_INFO_1 form = new FORM_INFO_1();
                form.Flags = FORM_USER;
                form.Name = name;
                // One inch is 25400 thousandths of a millimetre: 4 inches gives 101600 and 6
                // inches gives 152400, rounded to the nearest whole value.
                form.Size.cx = (int)Math.Round(width * 25400);
                form.Size.cy = (int)Math.Round(height * 25400);
                // The imageable area covers the whole label; left and top keep their default of 0.
                form.ImageableArea.right = form.Size.cx;
                form.ImageableArea.bottom = form.Size.cy;
                CallSpooler(delegate(IntPtr hPrinter)
                {
                    // Replaces a form of the same name.
                    DeleteForm(hPrinter, name);
                    // Only AddForm's result decides success; DeleteForm's result is ignored, so a
                    // name with no existing form still adds.
                    return AddForm(hPrinter, 1, ref form);
                }, "PAPERSIZE_ERROR_ADDLABEL");
                // Reached only when CallSpooler did not throw; on failure the list keeps its
                // previous contents.
                LoadPaperSizes();
            }
            catch (Exception ex)
            {
                GeneralUtility.ShowError(this, ex.Message);
            }
            UpdateControlStatus();
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            if (labelListView.SelectedItems.Count == 0)
            {
                return;
            }
            // The item text is the driver's PaperName, which is the form name passed to the
            // spooler.
            string name = labelListView.SelectedItems[0].Text;
            if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PAPERSIZE_PROMPT_DELETELABELCONFIRM", name)))
            {
                return;
            }
            try
            {
                // DeleteForm's boolean result decides whether CallSpooler throws the delete error.
                CallSpooler(delegate(IntPtr hPrinter) { return DeleteForm(hPrinter, name); }, "PAPERSIZE_ERROR_DELETELABEL");
                LoadPaperSizes();
            }
            catch (Exception ex)
            {
                GeneralUtility.ShowError(this, ex.Message);
            }
            UpdateControlStatus();
        }

        /// <summary>
        /// Opens the driver's printer, runs the call and closes it; a failure throws the resource
        /// text with the system error.
        /// </summary>
        private static void CallSpooler(Func<IntPtr, bool> call, string errorKey)
        {
            IntPtr hPrinter;
            bool ok;
            try
            {
                PRINTER_DEFAULTS defaults = new PRINTER_DEFAULTS();
                defaults.DesiredAccess = PRINTER_ACCESS_ADMINISTER | PRINTER_ACCESS_USE;
                // If OpenPrinter fails, ok stays false, the call is skipped and the error text is
                // built below.
                ok = OpenPrinter(Host.Settings.PrinterName, out hPrinter, ref defaults);
                if (ok)
                {
                    try
                    {
                        ok = call(hPrinter);
                    }
                    finally
                    {
                        // The finally block closes the handle even when the call throws.
                        ClosePrinter(hPrinter);
                    }
                }
            }
            catch (Exception ex)
            {
                // No print spooler on this system (e.g. the library is missing).
                throw new Exception(ThisUtils.GetResourceString(errorKey) + "\n" + ex.Message);
            }
            if (!ok)
            {
                // The system message comes from Marshal.GetLastWin32Error, which the imports
                // expose through SetLastError = true.
                throw new Exception(ThisUtils.GetResourceString(errorKey) + "\n" + new Win32Exception(Marshal.GetLastWin32Error()).Message);
            }
        }

        #region Print spooler

        /// <summary>
        /// Zero is the spooler's flag for a user-defined form, the only kind added here.
        /// </summary>
        private const int FORM_USER = 0;
        /// <summary>
        /// CallSpooler combines both rights; adding and deleting forms needs administer access on
        /// the printer handle.
        /// </summary>
        private const int PRINTER_ACCESS_ADMINISTER = 0x4;
        private const int PRINTER_ACCESS_USE = 0x8;

        [StructLayout(LayoutKind.Sequential)]
        private struct SIZEL
        {
            public int cx;
            public int cy;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct RECTL
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>
        /// Field order and Unicode strings follow the native FORM_INFO_1W layout that AddFormW
        /// reads at level 1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct FORM_INFO_1
        {
            public int Flags;
            public string Name;
            public SIZEL Size;
            public RECTL ImageableArea;
        }

        /// <summary>
        /// pDatatype and pDevMode stay zero so the printer's defaults apply; only DesiredAccess is
        /// filled in.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct PRINTER_DEFAULTS
        {
            public IntPtr pDatatype;
            public IntPtr pDevMode;
            public int DesiredAccess;
        }

        [DllImport("winspool.drv", EntryPoint = "OpenPrinterW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool OpenPrinter(string printerName, out IntPtr hPrinter, ref PRINTER_DEFAULTS defaults);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        /// <summary>
        /// Level 1 tells the spooler the structure passed is FORM_INFO_1.
        /// </summary>
        [DllImport("winspool.drv", EntryPoint = "AddFormW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool AddForm(IntPtr hPrinter, int level, ref FORM_INFO_1 form);

        [DllImport("winspool.drv", EntryPoint = "DeleteFormW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool DeleteForm(IntPtr hPrinter, string formName);

        #endregion
    }
}

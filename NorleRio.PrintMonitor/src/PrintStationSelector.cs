/*
 * Shows a modal dialog in which the user picks the print station that should print a document. A
 * caller passes the station manager and, optionally, a document's INI file path to SelectDataUI,
 * which shows the dialog and reports whether OK was chosen; GetData then returns the picked
 * station. On load the form shows the document's host and name, fills the drop-down with the
 * sorted stations and preselects the default. Each drop-down row is owner-drawn with an icon whose
 * key reflects printer count, online state and default status.
 */
using NorleRio.PrintMonitor.Model;
using NorleRio.Orion.Utility;
using IniParser;
using IniParser.Model;
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace NorleRio.PrintMonitor
{
    public partial class PrintStationSelector : FormBase, IDataSelectorUI
    {
        private PrintStationManager _printStationManager;
        private String _printDocFile = null;
        private PrintStationModel _selectedPrintStation = null;

        public PrintStationSelector()
        {
            InitializeComponent();
            printStationComboBox.SelectedIndexChanged += (s, e) => UpdateControlStatus();
        }

        #region IDataSelectorUI Members

        public void SetData(object data)
        {
        }

        public object GetData()
        {
            return _selectedPrintStation;
        }

        /// <summary>
        /// args[0] must be the station manager; args[1], when present, is the document file path
        /// read on load.
        /// </summary>
        public bool SelectDataUI(IWin32Window parent, params object[] args)
        {
            _printStationManager = args[0] as PrintStationManager;
            if (args.Length > 1)
            {
                _printDocFile = args[1] as String;
            }
            DialogResult result = ShowDialog(parent);
            Close();
            // Returns true only when okButton_Click set the OK result after a station was
            // confirmed.
            return result == System.Windows.Forms.DialogResult.OK;
        }
        #endregion

        #region Form Event
        private void PrintStationSelector_Load(object sender, EventArgs e)
        {
            LoadPrintDocInfo();
            LoadPrintStationList();
            UpdateControlStatus();
            NorleRio.Orion.Utility.User32Api.SetWindowTopMost(this);
        }

        /// <summary>
        /// Draws each row as an icon inside a square the height of the row, followed by the
        /// station's display name.
        /// </summary>
        private void printStationComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();
            if (e.Index < 0)
            {
                return;
            }
            PrintStationModel printStation = printStationComboBox.Items[e.Index] as PrintStationModel;
            String printStationImageKey = GetPrintStationImageKey(printStation);
            Image image = printStationImageList.Images[printStationImageKey];
            if (image != null)
            {
                // For a 20-pixel row and a 16x16 icon, offsetY is 2, offsetX is 2 and imageWidth
                // is 16; an icon as wide as the row or wider keeps imageWidth at the row height
                // and gets a 2-pixel left margin.
                int offsetX = 0;
                int offsetY = 0;
                int imageWidth = e.Bounds.Height;
                if (e.Bounds.Height > image.Height)
                {
                    offsetY = (e.Bounds.Height - image.Height) / 2;
                }
                if (e.Bounds.Height > image.Width)
                {
                    offsetX = (e.Bounds.Height - image.Width) / 2;
                    imageWidth = image.Width;
                }
                if (offsetX == 0)
                {
                    offsetX = 2;
                }

                if (printStationComboBox != null)
                {
                    // A selected row gets a white patch behind the icon so it is drawn on white
                    // instead of the selection highlight.
                    if (e.State.HasFlag(DrawItemState.Selected))
                    {
                        Rectangle rect = e.Bounds;
                        rect.Width = imageWidth + offsetX + 2;
                        e.Graphics.FillRectangle(Brushes.White, rect);
                    }
                    e.Graphics.DrawImage(image, e.Bounds.X + offsetX, e.Bounds.Y + offsetY);
                }
            }
            using (Brush brush = new SolidBrush(SystemColors.ControlText))
            {
                StringFormat sFormat = new StringFormat();
                sFormat.LineAlignment = StringAlignment.Center;
                sFormat.Alignment = StringAlignment.Near;
                Rectangle bounds = e.Bounds;
                // Text starts 10 pixels past the square reserved for the icon, whatever the icon's
                // real width.
                bounds.X += (e.Bounds.Height + 10);
                bounds.Width -= bounds.X;
                e.Graphics.DrawString(printStation.DisplayInfoName, printStationComboBox.Font, brush, bounds, sFormat);
            }
        }
        private void okButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        #endregion

        #region local function
        private void LoadPrintDocInfo()
        {
            // Reads the Name and MachineName keys of the INI file's Document section, matching key
            // names without regard to case; a later duplicate key overwrites an earlier one.
            if (!String.IsNullOrEmpty(_printDocFile) && File.Exists(_printDocFile))
            {
                FileIniDataParser fiParser = new FileIniDataParser();
                IniData data = fiParser.ReadFile(_printDocFile);
                SectionData section = data.Sections.GetSectionData("Document");
                if (section != null)
                {
                    string strTitle = string.Empty;
                    string strHost = string.Empty;
                    foreach (KeyData kData in section.Keys)
                    {
                        if (kData.KeyName.Equals("Name", StringComparison.OrdinalIgnoreCase))
                        {
                            strTitle = kData.Value;
                        }
                        else if (kData.KeyName.Equals("MachineName", StringComparison.OrdinalIgnoreCase))
                        {
                            strHost = kData.Value;
                        }
                    }
                    // Shown as host\name; a missing key leaves its part empty, for example
                    // "\Report" when only Name is present.
                    printDocNameTextBox.Text = string.Format(@"{0}\{1}", strHost, strTitle);
                }
            }
        }
        private void LoadPrintStationList()
        {
            printStationComboBox.Items.Clear();
            foreach (PrintStationModel printStation in _printStationManager.GetSortedPrintStationList())
            {
                printStationComboBox.Items.Add(printStation);
            }
            // Preselects the manager's default station, so OK can be enabled as soon as the form
            // loads.
            printStationComboBox.SelectedItem = _printStationManager.DefaultPrintStation;
        }

        /// <summary>
        /// Throws on a missing selection so that one catch block shows the message and moves focus
        /// to the offending control.
        /// </summary>
        private Boolean GetUIData(Boolean displayError)
        {
            Control control = null;
            String msg;
            try
            {
                _selectedPrintStation = printStationComboBox.SelectedItem as PrintStationModel;
                if (_selectedPrintStation == null)
                {
                    control = printStationComboBox;
                    msg = ThisUtils.GetResourceString("PRINTSTATIONSELECTOR_NOSELECTED");
                    throw new Exception(msg);
                }
                return true;
            }
            catch (Exception exp)
            {
                GeneralUtility.ShowError(this, exp.Message);
                if (control != null)
                {
                    control.Focus();
                }
                return false;
            }
        }
        private void UpdateControlStatus()
        {
            // This runs on load and on selection change; GetUIData still checks the selection when OK is pressed.
            okButton.Enabled = printStationComboBox.SelectedItem != null;
        }
        private Boolean IsPrinterOnline(PrinterModel printer)
        {
            // Queried for each printer every time a row is drawn, so drawing reflects the current
            // online state.
            return PrinterDetector.IsPrinterOnline(printer.SerialNo);
        }
        /// <summary>
        /// Builds a key matching the image list names: a default station with two printers, one
        /// online and one offline, gives "PrintersOnOffDefault", and a virtual station gives
        /// "VirtualPrinter" or "VirtualPrinterDefault".
        /// </summary>
        private String GetPrintStationImageKey(PrintStationModel item)
        {
            StringBuilder sb = new StringBuilder();
            if (item.IsVirtualPrinter)
            {
                sb.Append("VirtualPrinter");
            }
            else
            {
                sb.Append("Printer");
                if (item.Printers.Count > 1)
                {
                    sb.Append("s");
                }
                Boolean specifyOnline = false;
                Boolean specifyOffline = false;
                foreach (PrinterModel printer in item.Printers)
                {
                    if (IsPrinterOnline(printer))
                    {
                        specifyOnline = true;
                    }
                    else
                    {
                        specifyOffline = true;
                    }
                }
                // Both flags can be set, giving "OnOff"; a station with no printers sets neither
                // and gets a key with no matching image, so its row shows only text.
                if (specifyOnline)
                {
                    sb.Append("On");
                }
                if (specifyOffline)
                {
                    sb.Append("Off");
                }
            }
            // Compared by reference with the manager's default station.
            if (_printStationManager.DefaultPrintStation == item)
            {
                sb.Append("Default");
            }
            return sb.ToString();
        }
        #endregion

    }
}

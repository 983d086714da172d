using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
    /// <summary>
    /// Base class for CIJ status displaying child forms
    /// </summary>
    public partial class PrinterSetting_CIJStatusDataChildForm : Form, IPluginPanelChild
    {
        // property in system status
        public const string PROP_VOSCOSITY = "Viscosity";
        /// <summary>
        /// Live readings come from the status list passed to SetData; setpoints use the same key
        /// names looked up in the system params list.
        /// </summary>
        public const string PROP_PRESSURE = "Pressure";
        public const string PROP_PUMPSPEED = "PumpSpeed";
        public const string PROP_AIRTEMP = "AirTemp";
        public const string PROP_ELECTEMP = "ElecTemp";
        public const string PROP_INKTEMP = "InkTemp";
        public const string PROP_PRINTHEADTEMP = "PrintheadTemp";
        public const string PROP_PRINTHEADCOVER = "PrintheadCover";
        public const string PROP_GUTTER = "Gutter";
        public const string PROP_HIGHVOLTAGE = "HighVoltage";
        public const string PROP_INKEMPTY = "InkEmpty";
        public const string PROP_SOLVENTEMPTY = "SolventEmpty";
        public const string PROP_MIXOVERFLOW = "MixOverflow";
        public const string PROP_MIXREFILLSTATUS = "MixRefillStatus";
        public const string PROP_INKHOURS = "InkHours";

        // NEW PARAMS
        public const string PROP_DYNATARGETVISCOSITY = "DynaTargetVisco";

        /// <summary>
        /// CONSTRUCTOR
        /// </summary>
        public PrinterSetting_CIJStatusDataChildForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// CONSTRUCTOR
        /// </summary>
        /// <param name="printer">The target printer</param>
        public PrinterSetting_CIJStatusDataChildForm(PrinterModel printer)
            : this()
        {
            // Needed on load to check whether the printhead heater hardware exists; the
            // parameterless constructor leaves it null.
            _printer = printer;
        }

        /// <summary>
        /// Set status data to display
        /// </summary>
        /// <param name="data"></param>
        public void SetData(PropertyList data)
        {
            // A null list is swapped for an empty one so UpdateUI can read it without null checks;
            // every field then falls back to its default.
            if (data == null)
                _data = new PropertyList();
            else
                _data = data;

            // Runs before the form has loaded, so the printhead heater flag still holds its
            // earlier value until Load refreshes it.
            UpdateUI();
        }

        /// <summary>
        /// Set system params
        /// </summary>
        /// <param name="systemParams"></param>
        public void SetSystemParms(PropertyList systemParams)
        {
            // This does not refresh the labels; the setpoints appear on the next SetData call or
            // on Load.
            _systemParams = systemParams;
        }

        #region Non-public members
        private PrinterModel _printer = null;
        private PropertyList _data = new PropertyList(); // new an empty one for safety
        private PropertyList _systemParams = null;
        private bool _printheadHeaterSupported = false;
        #endregion

        private void PrinterSetting_CIJStatusDataChildForm_Load(object sender, EventArgs e)
        {
            // The heater check runs once per load, so a hardware change shows only after the form
            // is loaded again.
            _printheadHeaterSupported = PrinterSetting_CIJInkOperation.IsPrintheadHeaterHardwareAvailable(_printer);
            UpdateUI();
        }

        private string GetSetViscosityValue()
        {
            string setVisco = string.Empty;
            string targetVisco = string.Empty;

            // show setting viscosity always
            if (_systemParams != null)
            {
                // A missing setpoint gives "-", so "?" below only shows when the stored value is
                // empty.
                setVisco = _systemParams.GetProperty(PROP_VOSCOSITY, "-"); // default "-"
            }

            // override target viscosity when dynamic visco correction is on
            if (_data != null)
            {
                // Only a non-empty target is appended, e.g. setpoint "4.2" with target "4.0" shows
                // "4.2 / 4.0".
                targetVisco = _data.GetProperty(PROP_DYNATARGETVISCOSITY, string.Empty);
            }

            string viscosityValue = setVisco;
            if (string.IsNullOrEmpty(viscosityValue))
                viscosityValue = "?";
            else if (!string.IsNullOrEmpty(targetVisco))
            {
                viscosityValue += " / " + targetVisco;
            }

            return viscosityValue;
        }

        /// <summary>
        /// Update data values in UI
        /// </summary>
        private void UpdateUI()
        {
            viscosityValueLabel.Text = _data.GetProperty(PROP_VOSCOSITY, string.Empty);
            // The raw integer is scaled by 1.8 and rounded to a whole number, e.g. 50 shows "90";
            // a missing value shows "0".
            pressureValueLabel.Text = (_data.GetIntProperty(PROP_PRESSURE, 0) * 1.8).ToString("0");
            pumpSpeedValueLabel.Text = _data.GetProperty(PROP_PUMPSPEED, string.Empty);

            if (_systemParams != null)
            {
                viscositySetValueLabel.Text = GetSetViscosityValue();
                pressureSetValueLabel.Text = _systemParams.GetProperty(PROP_PRESSURE, "-");
                modulationValueLabel.Text = _systemParams.GetProperty("Modulation", "-");
            }
            else
            {
                viscositySetValueLabel.Text = "?";
                pressureSetValueLabel.Text = "?";
                modulationValueLabel.Text = "?";
            }

            airTempValueLabel.Text = ConvertTemperaturePropertyToStatus(PROP_AIRTEMP);
            elecTempValueLabel.Text = ConvertTemperaturePropertyToStatus(PROP_ELECTEMP);
            inkTempValueLabel.Text = ConvertTemperaturePropertyToStatus(PROP_INKTEMP);

            // Hiding both the caption and the value keeps the row blank on printers without a
            // printhead heater.
            printheadTempLabel.Visible = printheadTempValueLabel.Visible = _printheadHeaterSupported;

            if (_printheadHeaterSupported)        // the line above is already hiding label in case of not supporting
            {                                    // so there is no need to set the label text to null (any display will be ok).
                printheadTempValueLabel.Text = ConvertTemperaturePropertyToStatus(PROP_PRINTHEADTEMP);
            }
            else
            {
                printheadTempValueLabel.Text = "-";
            }

            SetStatusValueLabel(printheadStatusValueLabel, PROP_PRINTHEADCOVER,
                "CIJ_STATUS_OPEN", "CIJ_STATUS_NORMAL", Color.Red, Color.Blue);
            // Both states use blue, so the gutter row only changes its text and never turns red.
            SetStatusValueLabel(gutterValueLabel, PROP_GUTTER,
                "CIJ_STATUS_ERROR", "CIJ_STATUS_NORMAL", Color.Blue, Color.Blue);
            // Both states use blue, so high voltage on or off is shown by text alone.
            SetStatusValueLabel(highVoltageValueLabel, PROP_HIGHVOLTAGE,
                "CIJ_STATUS_ON", "CIJ_STATUS_OFF", Color.Blue, Color.Blue);
            SetStatusValueLabel(inkStatusValueLabel, PROP_INKEMPTY,
                "CIJ_STATUS_EMPTY", "CIJ_STATUS_NORMAL", Color.Red, Color.Blue);
            SetStatusValueLabel(solventStatusValueLabel, PROP_SOLVENTEMPTY,
                "CIJ_STATUS_EMPTY", "CIJ_STATUS_NORMAL", Color.Red, Color.Blue);
            SetStatusValueLabel(mixRefillStatusValueLabel, PROP_MIXREFILLSTATUS,
                "CIJ_STATUS_ERROR", "CIJ_STATUS_NORMAL", Color.Red, Color.Blue);

            // The reading is in seconds, e.g. 5400 shows "1.50h".
            double inkHours = ((double)_data.GetDoubleProperty(PROP_INKHOURS, 0)) / 3600.00; //Convert Secs to Hours
            inkHoursValueLabel.Text = inkHours.ToString("0.00") + "h";
            // 1 means overflow and 2 means low level; 0, a missing value or any other code shows
            // normal in blue.
            int mixStatusCode = _data.GetIntProperty(PROP_MIXOVERFLOW, 0);
            string strMixStatus = ThisUtils.GetResourceString("CIJ_STATUS_NORMAL");
            Color mixStatusColor = Color.Blue;
            if (mixStatusCode == 1)
            {
                strMixStatus = ThisUtils.GetResourceString("CIJ_STATUS_OVERFLOW");
                mixStatusColor = Color.Red;
            }
            else if (mixStatusCode == 2)
            {
                strMixStatus = ThisUtils.GetResourceString("CIJ_STATUS_LOWLEVEL");
                mixStatusColor = Color.Red;
            }

            mixStatusValueLabel.Text = strMixStatus;
            mixStatusValueLabel.ForeColor = mixStatusColor;            
        }

        /// <summary>
        /// Set a status label with data value
        /// </summary>
        /// <param name="statusValueLabel">target label control</param>
        /// <param name="propName">property in status model</param>
        /// <param name="trueValueId">resource id for a 'true' value</param>
        /// <param name="falseValueId">resource id for a 'false' value</param>
        /// <param name="trueColor">color used for a 'true' value</param>
        /// <param name="falseColor">color used for a 'false' value</param>
        private void SetStatusValueLabel(Label statusValueLabel, string propName,
            string trueValueId, string falseValueId,
            Color trueColor, Color falseColor)
        {
            // A missing or empty property clears the text but keeps the previous colour, so a
            // stale red can remain until a value arrives.
            if (string.IsNullOrEmpty(_data.GetProperty(propName, string.Empty)))
            {
                statusValueLabel.Text = string.Empty;
            }
            else
            {
                // Parsing follows PropertyList.GetBoolProperty; a value it cannot read falls back
                // to false and shows the 'false' text.
                bool value = _data.GetBoolProperty(propName, false);
                string resourceId = value ? trueValueId : falseValueId;
                // update label
                statusValueLabel.Text = ThisUtils.GetResourceString(resourceId);
                statusValueLabel.ForeColor = (value ? trueColor : falseColor);
            }
        }

        /// <summary>
        /// Convert read well temperature reading to absolute temp value, in Celsius
        /// </summary>
        /// <param name="readingTemp"></param>
        /// <returns></returns>
        private static double ConvertTemperature(int readingTemp)
        {
            // Linear scale from the raw reading, e.g. 170 gives 1.76 * 170 - 273 = 26.2.
            return 1.76 * readingTemp - 273;
        }

        /// <summary>
        /// Convert temperature property to a valid temperature display
        /// </summary>
        /// <param name="propName">property name</param>
        /// <returns>returns empty string if none value there</returns>
        private string ConvertTemperaturePropertyToStatus(string propName)
        {
            string readingstr = string.Empty;
            // int.MinValue marks a missing property, so only real readings are converted and a
            // missing one shows an empty string.
            int readingTemp = _data.GetIntProperty(propName, int.MinValue);
            if (readingTemp > int.MinValue)
            {
                double readingTemp_C = ConvertTemperature(readingTemp);
                // Readings that convert to -100 or below, or 100 or above, show the error text
                // instead of a number.
                if (readingTemp_C <= -100 || readingTemp_C >= 100)
                    readingstr = ThisUtils.GetResourceString("CIJ_STATUS_ERROR");
                else
                    readingstr = readingTemp_C.ToString("0.0");
            }

            return readingstr;
        }

        #region IPluginPanelChild Members

        /// <summary>
        /// Initialize runs before the form is shown, so any setup it does is in place before the
        /// Load handler.
        /// </summary>
        public void PlugIn(Control.ControlCollection controls, params object[] args)
        {
            // do initialize stuff that derived classes might not know what it is...
            Initialize(args);

            ThisUtils.DisplayPanelChildIn(this, controls);
        }

        private void Initialize(params object[] args)
        {
        }

        public void UnPlugIn()
        {
            // The form is detached from its host before Close and Dispose, so the host never keeps
            // a disposed child.
            if (Parent != null)
                Parent.Controls.Remove(this);
            Close();
            Dispose();
        }

        #endregion
    }
}

/*
 * Lets a user edit the print section of a CIJ printer configuration through a panel of controls.
 * The host calls SetData with the configuration and printer, then PlugIn, which shows the panel
 * and fills the controls through SetUIData. After that, each control change writes all values back
 * through UpdateConfigurationDataFromUI, which prunes properties and notifies listeners. The
 * _inSetUIData flag blocks those write-backs while the controls are being filled. GetData
 * validates, writes back, normalizes through the validator and returns the same configuration
 * object, or null when validation fails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using NorleRio.Orion.Model;
using static NorleRio.Orion.Model.PrinterConfigurationHelper;
using NorleRio.Orion.Communication;
using static NorleRio.Orion.Communication.TcpProtocolCIJ;

using NorleRio.Orion.Utility;


namespace NorleRio.Orion.UI
{
	public partial class PrinterConfiguratorCIJChildForm : Form, IPropertiesPanel,	IPluginPanelChild
	{
		/// <summary>
		/// Set by SetData; the type of its first printhead decides whether external control of the
		/// reverse count is forced.
		/// </summary>
		PrinterModel			_printer = null;
		/// <summary>
		/// Edited in place by the write-backs and returned as is by GetData.
		/// </summary>
		PrinterConfigurationModel	_configuration = null;
		
		public PrinterConfiguratorCIJChildForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
		
		/// <summary>
		/// Shared change handler; it skips the write-back while SetUIData is loading values, so a
		/// half-filled panel is not copied into the configuration.
		/// </summary>
		void configurationDataValueChangedHandler(object sender, EventArgs e)
		{
			if (!_inSetUIData) UpdateConfigurationDataFromUI();
		}

		/// <summary>
		/// Used by controls whose change can enable or disable others. Enabled states are refreshed
		/// first because that step may force prints per trigger to 1 before the values are written.
		/// It runs even during SetUIData, so loading also sets the enabled states.
		/// </summary>
		void configurationDataValueChangedHandler2(object sender, EventArgs e)
		{
			UpdateControlStatus();
			configurationDataValueChangedHandler(sender, e);
		}

		void revPrintDirectionComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// An index of 0, or -1 for no selection, means no reverse printing, so external
			// control is cleared and the count goes back to its minimum. Each of these assignments
			// can fire its own change handler.
			if (revPrintDirectionComboBox.SelectedIndex <= 0)
			{
				externalControlCheckBox.Checked = false;
				reversePrintCountNumericUpDown.Value = reversePrintCountNumericUpDown.Minimum;
			}
			
			//not allow this control in backend controlled PH
			if (IsAlwaysExternalControl()) externalControlCheckBox.Checked = true;
			
			configurationDataValueChangedHandler2(sender, e);
		}
		
		void externalControlCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// While checked, the count's text is emptied; the configuration stores -1 instead of
			// the number.
			if (externalControlCheckBox.Checked)
			{
				reversePrintCountNumericUpDown.ResetText();
			}
			else
			{
				// Setting Value to a different number and then back makes it change twice, so the
				// control rewrites the text that ResetText emptied. For example, a value equal to
				// the minimum goes to the maximum and back.
				decimal val = reversePrintCountNumericUpDown.Value;
				if (val != reversePrintCountNumericUpDown.Minimum) reversePrintCountNumericUpDown.Value = reversePrintCountNumericUpDown.Minimum;
				else reversePrintCountNumericUpDown.Value = reversePrintCountNumericUpDown.Maximum;
				reversePrintCountNumericUpDown.Value = val;
			}
			configurationDataValueChangedHandler2(sender, e);
		}
		
		/// <summary>
		/// Fails without changing the configuration when validation fails; otherwise writes back
		/// and then lets the validator normalize the configuration against the printer.
		/// </summary>
		bool GetUIData(bool promptError)
		{
			if (ValidateData(promptError))
			{
				UpdateConfigurationDataFromUI();
				
				//check print configuration
				CIJPrintConfigurationValidator validator = new CIJPrintConfigurationValidator();
				validator.NormalizeConfigurationProperties(_printer, _configuration);
				
				return true;
			}
			else return false;
		}
		
		/// <summary>
		/// Trigger modes 0 and 1 enable prints per trigger; the interval then stays enabled only if
		/// prints per trigger is above 1. Example: mode 2 disables and forces the count to 1, so
		/// the interval is off; mode 0 with 3 prints keeps the interval on. Reverse count and
		/// external control need a reverse direction above index 0.
		/// </summary>
		void UpdateControlStatus()
		{
			int tm = GetPrintTriggerMode();
			if (tm == 0 ||
			    tm == 1)
			{
				printsPerTriggerLabel.Enabled = true;
				printsPerTriggerNumericUpDown.Enabled = true;
				printIntervalLabel.Enabled = true;
				printIntervalNumericUpDown.Enabled = true;
			}
			else
			{
				printsPerTriggerLabel.Enabled = false;
				printsPerTriggerNumericUpDown.Enabled = false;
				printIntervalLabel.Enabled = false;
				printIntervalNumericUpDown.Enabled = false;
			}

			// Setting 1 fires ValueChanged, which calls this method again; the repeat stops
			// because the value is already 1.
			if (printsPerTriggerNumericUpDown.Enabled == false) printsPerTriggerNumericUpDown.Value = (decimal)1;
			if (printsPerTriggerNumericUpDown.Value > 1)
			{
				printIntervalNumericUpDown.Enabled = true;
				printIntervalLabel.Enabled = true;
			}
			else
			{
				printIntervalNumericUpDown.Enabled = false;
				printIntervalLabel.Enabled = false;
			}

			bool normalRevPrint = (revPrintDirectionComboBox.SelectedIndex > 0);
			bool alwaysExternalControl = IsAlwaysExternalControl();
			bool externalControl = externalControlCheckBox.Checked;

			reversePrintCountLabel.Enabled = normalRevPrint;
			reversePrintCountNumericUpDown.Enabled = (normalRevPrint && !externalControl);
			externalControlCheckBox.Enabled = (normalRevPrint && !alwaysExternalControl);
		}
		
		/// <summary>
		/// False when there is no printer, no printhead, or no type for the first printhead;
		/// otherwise the type's "AlwaysExternalControl" flag.
		/// </summary>
		bool IsAlwaysExternalControl()
		{
			bool alwaysExternalControl = false;
			
			if (_printer != null && _printer.Printheads.Count > 0)
			{
				var type = _printer.Printheads[0].GetPrintheadType();
				
				if (type != null)
				{
					alwaysExternalControl = type.GetBoolProperty("AlwaysExternalControl", false);
				}
			}
			
			return alwaysExternalControl;
		}

		/// <summary>
		/// A stored index outside the item range falls back to defaultIndex; for example, 7 with
		/// four items selects defaultIndex.
		/// </summary>
		void InitComboBoxControl(ComboBox ctrl, string propName, int defaultIndex)
		{
			int index = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, propName, defaultIndex);
			if (index < 0 || index >= ctrl.Items.Count) index = defaultIndex;
			ctrl.SelectedIndex = index;
		}

		/// <summary>
		/// values holds the default, minimum and maximum in that order; a stored value outside that
		/// range is replaced by the default.
		/// </summary>
		void InitNumericUpDownControl(NumericUpDown ctrl, int[] values, string propName)
		{
			int val = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, propName, values[0]);
			if (val < values[1] || val > values[2]) val = values[0];
			
			ctrl.Minimum = values[1];
			ctrl.Maximum = values[2];
			ctrl.Value = val;
		}

		/// <summary>
		/// The stored value is offset lower than the shown one, and the default is read as
		/// values[0] minus offset so that it matches after adding. With offset 1, a stored
		/// char_width of 0 shows as 1.
		/// </summary>
		void InitNumericUpDownControl(NumericUpDown ctrl, int[] values, string propName, int offset)
		{
			int val = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, propName, values[0] - offset);
			val += offset;
			if (val < values[1] || val > values[2]) val = values[0];
			
			ctrl.Minimum = values[1];
			ctrl.Maximum = values[2];
			ctrl.Value = val;
		}

		/// <summary>
		/// Returns -1 when nothing is selected, which UpdateControlStatus handles like any mode
		/// other than 0 or 1.
		/// </summary>
		int GetPrintTriggerMode()
		{		
			PrintModeData data = printTriggerModeComboBox.SelectedItem as PrintModeData;
			if (data != null)
			{
				return data.Mode;
			}
			return -1;
		}

		/// <summary>
		/// Matches on PrintModeData.Mode, not on the index; with no match it selects the first item
		/// and returns false.
		/// </summary>
		bool SetPrintTriggerMode(int mode)
		{
			for (int i = 0; i < printTriggerModeComboBox.Items.Count; i++)
			{
				PrintModeData data = printTriggerModeComboBox.Items[i] as PrintModeData;
				if (data.Mode == mode)
				{
					printTriggerModeComboBox.SelectedItem = data;
					return true;
				}
			}
			
			//also ensure that we always select a valid print trigger mode.
			if (printTriggerModeComboBox.Items.Count > 0) printTriggerModeComboBox.SelectedIndex = 0;
			
			return false;
		}

		/// <summary>
		/// Starts true so that change events fired before the first SetUIData write nothing.
		/// </summary>
		bool _inSetUIData = true;
		/// <summary>
		/// Any exception ends loading early; it is swallowed, the later controls keep their old
		/// values, and the flag is still cleared.
		/// </summary>
		void SetUIData()
		{
			_inSetUIData = true;
			
			try
			{
				int val;
				
				//Print Mode section
				IList<PrintModeData> modes = TcpProtocolCIJ.GetPrintModeList();
				printTriggerModeComboBox.Items.Clear();
				for (int i=0; i<modes.Count; i++)
				{
					printTriggerModeComboBox.Items.Add(modes[i]);
				}
				// print_mode stores the mode value, which SetPrintTriggerMode maps to a list item.
				val = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, "print_mode", 0);
				SetPrintTriggerMode((int)val);
				val = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, "trigger_mode", 0);
				// 0 means rising edge; any other value means falling edge.
				risingEdgeRadioButton.Checked = (val == 0);
				fallingEdgeRadioButton.Checked = (val != 0);
				
				InitNumericUpDownControl(printDelayNumericUpDown, CIJPrintDelayValues, "print_delay");
				InitComboBoxControl(delayMultiplierComboBox, "delay_mode", 0);
				InitNumericUpDownControl(printsPerTriggerNumericUpDown, CIJPrintsPerTriggerValues, "prints_per_trigger");
				InitNumericUpDownControl(printIntervalNumericUpDown, CIJPrintIntervalValues, "print_interval");
				InitNumericUpDownControl(triggerBoundTimeNumericUpDown, CIJTriggerBoundTimeValues, "trigger_bound_time");

				InitNumericUpDownControl(meterFactorNumericUpDown, CIJMeterFactorValues, "meter_factor");
				InitNumericUpDownControl(encoderDividerNumericUpDown, CIJEncoderDividerValues, "encoder_divider");
				InitNumericUpDownControl(printSpeedNumericUpDown, CIJPrintSpeedValues, "speed");

				//direction section
				InitComboBoxControl(printDirectionComboBox, "direction", 0);
				InitComboBoxControl(revPrintDirectionComboBox, "rev_direction", 0);

				//bold height section
				InitNumericUpDownControl(charWidthNumericUpDown, CIJCharWidthValues, "char_width", 1);
				InitNumericUpDownControl(charHeightNumericUpDown, CIJCharHeightValues, "char_height");

				// A stored -1 is outside the range, so the count shows its default, and the check
				// below marks external control.
				InitNumericUpDownControl(reversePrintCountNumericUpDown, CIJReverseCountValues, "rev_print_count");
				
				val = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, "rev_print_count", -1);
				externalControlCheckBox.Checked = (val == -1);				
			}
			catch {}
			
			_inSetUIData = false;
		}
		
		/// <summary>
		/// Writes every control, including disabled ones: numbers as their decimal values and combo
		/// boxes as their indexes.
		/// </summary>
		void UpdateConfigurationDataFromUI()
		{
			if (_inSetUIData) return;
			
			PropertyList section = _configuration.GetSection(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION);
			
			int val = GetPrintTriggerMode();
			section.SetPropertyExactName("print_mode", val);
			if (risingEdgeRadioButton.Checked) section.SetPropertyExactName("trigger_mode", 0);
			else section.SetPropertyExactName("trigger_mode", 1);

			section.SetPropertyExactName("print_delay", printDelayNumericUpDown.Value);
			section.SetPropertyExactName("delay_mode", delayMultiplierComboBox.SelectedIndex);
			section.SetPropertyExactName("prints_per_trigger", printsPerTriggerNumericUpDown.Value);
			section.SetPropertyExactName("print_interval", printIntervalNumericUpDown.Value);
			section.SetPropertyExactName("trigger_bound_time", triggerBoundTimeNumericUpDown.Value);

			section.SetPropertyExactName("meter_factor", meterFactorNumericUpDown.Value);
			section.SetPropertyExactName("encoder_divider", encoderDividerNumericUpDown.Value);
			section.SetPropertyExactName("speed", printSpeedNumericUpDown.Value);

			section.SetPropertyExactName("direction", printDirectionComboBox.SelectedIndex);
			section.SetPropertyExactName("rev_direction", revPrintDirectionComboBox.SelectedIndex);
			
			if (externalControlCheckBox.Checked) section.SetPropertyExactName("rev_print_count", -1);
			else section.SetPropertyExactName("rev_print_count", reversePrintCountNumericUpDown.Value);

			// Removes the offset of 1 added when loading, so a shown width of 1 is stored as 0.
			section.SetPropertyExactName("char_width", charWidthNumericUpDown.Value - 1);
			section.SetPropertyExactName("char_height", charHeightNumericUpDown.Value);
			
			// Pruning runs before listeners are told of the change, with this panel passed as the
			// sender.
			CIJPrintConfigurationValidator.AddOrRemoveUnusedProperties(_printer, section);
			
			_configuration.NotifyPropertiesChanged(this, PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION);
		}
		
		#region IPropertiesPanel implementation
		/// <summary>
		/// Gates GetUIData. On an exception it shows a non-empty message when promptError is set,
		/// and it returns false.
		/// </summary>
		public bool ValidateData(bool promptError)
		{
			Control focusControl = null;
			try
			{
				return true;
			}
			catch (Exception x)
			{
				if (promptError && x.Message != null && x.Message != string.Empty)
				{
					GeneralUtility.ShowError(this, x.Message, null);
				}
				if (focusControl != null && focusControl.CanFocus)
				{
					focusControl.Focus();
				}
			}
			
			return false;
		}
		#endregion

		#region IPluginPanelChild implementation
		/// <summary>
		/// Expects an object array with the configuration at index 0 and the printer at index 1;
		/// further elements are ignored. A short array or a wrong or null element throws
		/// ArgumentNullException.
		/// </summary>
		public void SetData(object data)
		{
			object[] args = data as object[];
			if (args == null || args.Length <  2)
			{
				throw new ArgumentNullException("Too few parameters.");
			} 
			
			_configuration = args[0] as PrinterConfigurationModel;
			if (_configuration == null)
			{
				throw new ArgumentNullException("Null Configuration object.");
			}
			
			_printer = args[1] as PrinterModel;
			if (_printer == null)
			{
				throw new ArgumentNullException("Invalid Printer object.");
			} 
		}
		
		/// <summary>
		/// Returns the same configuration instance that SetData received, edited in place, or null.
		/// </summary>
		public object GetData(bool promptError)
		{
			if (GetUIData(promptError))
			{
				return _configuration;
			}

			return null;
		}
		
		/// <summary>
		/// Must follow SetData, because SetUIData reads the configuration; the panel is shown at
		/// its designed size before it is filled.
		/// </summary>
		public void PlugIn(Control.ControlCollection controls, params object[] args)
		{
			Host.LanguageChangedEventHandler += Host_LanguageChangedEventHandler;
			ThisUtils.DisplayPanelChildWithOriginalSizeIn(this, controls);
			
			SetUIData();
		}
		
		/// <summary>
		/// Unsubscribes first, then detaches, closes and disposes the form, so the instance cannot
		/// be plugged in again.
		/// </summary>
		public void UnPlugIn()
		{
			Host.LanguageChangedEventHandler -= Host_LanguageChangedEventHandler;
			if (this.Parent != null) this.Parent.Controls.Remove(this);
			this.Close();
			this.Dispose();
		}
		#endregion
		
		#region general plugin event handler
		/// <summary>
		/// Reapplies this form type's localized resources to its controls, then releases the
		/// resource sets the manager cached.
		/// </summary>
		private void Host_LanguageChangedEventHandler(object sender, EventArgs e)
		{
			System.ComponentModel.ComponentResourceManager resManager = new System.ComponentModel.ComponentResourceManager(this.GetType());
			GeneralUtility.ApplyLangugageResourceForControls(this.Controls, resManager, false, true);
			resManager.ReleaseAllResources();
		}
		#endregion
	}
}

/*
 * A WinForms panel that edits a printer configuration: global print settings (clock source, speed,
 * encoder timeout, dot size, character width) and, for up to two heads, a trigger distance and a
 * conveyor direction. SetData must run first, because PlugIn then calls SetUIData, and both use
 * the stored configuration and printer models. SetUIData fills the controls while _inSetUIData
 * suppresses write-back. After that, each control event goes through the change handlers into
 * UpdateConfigurationDataFromUI, which rewrites the print section and notifies listeners. GetData
 * returns the same configuration object after validation.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
using System.Resources;
using System.Reflection;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
	public class PrinterConfiguratorJetlineChildForm : Form, IPropertiesPanel, IPluginPanelChild
	{
		GroupBox printerGroupBox;
		GroupBox printheadGroupBox;
		// UI data
		PrinterModel _printer = null;
		PrinterConfigurationModel _configuration = null;

		/// <summary>
		/// Starts true so that change events raised while the designer code and SetUIData assign
		/// values are ignored; writes to the model begin only once SetUIData clears it.
		/// </summary>
		bool _inSetUIData = true;
		private System.Windows.Forms.Label substrateDirectionLabel;
		private System.Windows.Forms.ComboBox substrateDirectionComboBox;
		private System.Windows.Forms.Label speedDetectionLabel;
		private System.Windows.Forms.ComboBox speedDetectionComboBox;
		private System.Windows.Forms.Label speedLabel;
		private System.Windows.Forms.NumericUpDown speedNumericUpDown;
		private System.Windows.Forms.Label encoderTimeoutLabel;
		private System.Windows.Forms.NumericUpDown encoderTimeoutNumericUpDown;
		private System.Windows.Forms.Label characterWidthLabel;
		private System.Windows.Forms.NumericUpDown characterWidthNumericUpDown;
		private System.Windows.Forms.Label dotSizeLabel;
		private System.Windows.Forms.NumericUpDown dotSizeNumericUpDown;
		private System.Windows.Forms.Label head1Label;
		private System.Windows.Forms.Label delayLabel;
		private UcMeasureUnit delayMeasureUnit;
		private System.Windows.Forms.Panel head2Panel;
		private System.Windows.Forms.Label head2Label;
		private System.Windows.Forms.ComboBox substrateDirection2ComboBox;
		private UcMeasureUnit delay2MeasureUnit;

		private System.ComponentModel.IContainer components = null;


		#region Construction

		public PrinterConfiguratorJetlineChildForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Shared handler for value controls. It does nothing during programmatic loading;
		/// otherwise it pushes the entire UI state, not only the changed field, back into the
		/// model.
		/// </summary>
		void configurationDataValueChangedHandler(object sender, EventArgs e)
		{
			if (_inSetUIData) return;

			UpdateConfigurationDataFromUI();
		}

		/// <summary>
		/// Used by controls that affect other controls. It refreshes enable states and the head-2
		/// minimum before writing. The refresh runs even during loading, because it sits before the
		/// guard.
		/// </summary>
		void configurationDataValueChangedHandler2(object sender, EventArgs e)
		{
			UpdateControlStatus();

			configurationDataValueChangedHandler(sender, e);
		}
		#endregion Construction


		#region Operations

		/// <summary>
		/// Writes the UI into the model only when validation passes, so GetData returns null
		/// instead of a half-applied configuration.
		/// </summary>
		bool GetUIData(bool promptError)
		{
			if (ValidateData(promptError))
			{
				UpdateConfigurationDataFromUI();
				return true;
			}
			else
				return false;
		}

		void UpdateControlStatus()
		{
            // Clock source index 0 enables the speed box and disables the encoder-timeout box; any
            // other index does the reverse. Both values are still saved either way.
            if (speedDetectionComboBox.SelectedIndex == 0)
            {
                speedNumericUpDown.Enabled = true;
                encoderTimeoutNumericUpDown.Enabled = false;
            }
            else
            {
                speedNumericUpDown.Enabled = false;
                encoderTimeoutNumericUpDown.Enabled = true;
            }

			// When the back-print is set, the delay of head 2 must be larger than or equal to that of head 1.
			if (_printer.Heads > 1)
			{
				// Keeps head 2's current maximum and decimal digits, and raises only its minimum
				// to head 1's delay in inches. For example, if head 1 is at 1.5 in, head 2 can no
				// longer go below 1.5 in.
				double minDelay2, maxDelay2;
				int delayDecimminalDigits2;
				delay2MeasureUnit.GetRange(out minDelay2, out maxDelay2, out delayDecimminalDigits2);
				delay2MeasureUnit.SetRange(delayMeasureUnit.InchesValue, maxDelay2, delayDecimminalDigits2);
			}

		}

		void SetUIData()
		{
			_inSetUIData = true;

			try
			{
				// Each helper array holds the default at index 0, the minimum at index 1 and the
				// maximum at index 2; these limits replace the designer's limits.
				speedNumericUpDown.Minimum = (decimal)PrinterConfigurationHelper.JetlineSpeedValues[1];
				speedNumericUpDown.Maximum = (decimal)PrinterConfigurationHelper.JetlineSpeedValues[2];
				encoderTimeoutNumericUpDown.Minimum = (decimal)PrinterConfigurationHelper.JetlineEncoderTimeoutValues[1];
				encoderTimeoutNumericUpDown.Maximum = (decimal)PrinterConfigurationHelper.JetlineEncoderTimeoutValues[2];
				dotSizeNumericUpDown.Minimum = (decimal)PrinterConfigurationHelper.JetlineDotSizeValues[1];
				dotSizeNumericUpDown.Maximum = (decimal)PrinterConfigurationHelper.JetlineDotSizeValues[2];
				characterWidthNumericUpDown.Minimum = (decimal)PrinterConfigurationHelper.JetlineCharacterWidthValues[1];
				characterWidthNumericUpDown.Maximum = (decimal)PrinterConfigurationHelper.JetlineCharacterWidthValues[2];
			}
			catch { }

            string clockSource = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, "print_clock_source", PrinterConfigurationHelper.JetlineSpeedDetectionValues[0]);
            // The stored string is matched against the helper array, so combo item order must
            // follow that array; an unknown or missing value falls back to index 0.
            speedDetectionComboBox.SelectedIndex = Array.IndexOf<string>(PrinterConfigurationHelper.JetlineSpeedDetectionValues, clockSource);
            if (speedDetectionComboBox.SelectedIndex == -1)
                speedDetectionComboBox.SelectedIndex = 0;

			int speed = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, "speed", PrinterConfigurationHelper.JetlineSpeedValues[0]);
            // An out-of-range stored value is replaced with the default rather than clamped,
            // because NumericUpDown.Value throws outside Minimum..Maximum. For example, with
            // limits 1..500 a stored 600 becomes the index-0 default.
            if (speed < speedNumericUpDown.Minimum || speed > speedNumericUpDown.Maximum)
            {
                speed = PrinterConfigurationHelper.JetlineSpeedValues[0];
            }
            speedNumericUpDown.Value = speed;

            int encoderTimeout = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, "encoder_timeout", PrinterConfigurationHelper.JetlineEncoderTimeoutValues[0]);
            if (encoderTimeout < encoderTimeoutNumericUpDown.Minimum || encoderTimeout > encoderTimeoutNumericUpDown.Maximum)
            {
                encoderTimeout = PrinterConfigurationHelper.JetlineEncoderTimeoutValues[0];
            }
            encoderTimeoutNumericUpDown.Value = encoderTimeout;

			int dotSize = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, "dot_size", PrinterConfigurationHelper.JetlineDotSizeValues[0]);
			if (dotSize < dotSizeNumericUpDown.Minimum || dotSize > dotSizeNumericUpDown.Maximum)
			{
				dotSize = PrinterConfigurationHelper.JetlineDotSizeValues[0];
			}
			dotSizeNumericUpDown.Value = dotSize;

			int characterWidth = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, "character_width", PrinterConfigurationHelper.JetlineCharacterWidthValues[0]);
			if (characterWidth < characterWidthNumericUpDown.Minimum || characterWidth > characterWidthNumericUpDown.Maximum)
			{
				characterWidth = PrinterConfigurationHelper.JetlineCharacterWidthValues[0];
			}
			characterWidthNumericUpDown.Value = characterWidth;


			// Only show UI controls for the number of heads defined in the printer type.
			head2Panel.Visible = _printer.Heads > 1;

			// Check width of head 1 for we may hide head2Panel and then change Size and Width property of head1Panel.
			if (_printer.Heads == 1 && printheadGroupBox.ClientRectangle.Width > head2Panel.Right)
			{
				// The group box and the form both shrink by exactly head2Panel's width, so the
				// hidden panel leaves no empty gap.
				printheadGroupBox.Size = new System.Drawing.Size(printheadGroupBox.Width - head2Panel.Width, printheadGroupBox.Height);
				// Adjust main UI size in the tab.
				this.Size = new System.Drawing.Size(this.Width - head2Panel.Width, this.Height);
			}

			// Head data loads after the global fields; the UpdateControlStatus call inside it
			// needs both delay controls already set.
			LoadPrintheadConfigurationData();

			_inSetUIData = false;
		}

		/// <summary>
		/// Saves and restores the flag instead of clearing it, so calling this from SetUIData does
		/// not re-enable writes before SetUIData finishes.
		/// </summary>
		void LoadPrintheadConfigurationData()
		{
			bool backupInSetUIData = _inSetUIData;
			_inSetUIData = true;

			double inches;
            double delay;
            string strValue;

			// Get DPI.
			PrintheadTypeModel ptype = _printer.Printheads[0].GetPrintheadType();
			// The first head's DPI is used to convert units for both heads.
			float dpiX = ptype.DpiX;

			// Get printer max_image_width
			double maxImageWidth = _configuration.GetDoubleProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "max_width", 65535);
			// Trigger distances are stored in dots and shown in inches. With the 65535 default and
			// 300 dpi, the maximum is about 218.45 in. The minimum comes from the printer type and
			// is never below 0.01 in.
			float maxTriggerDistance = (float)(maxImageWidth / dpiX);
			float minTriggerDistanceInches = (float)(_printer.PrinterType.MinPrintDelay / dpiX);
			if (minTriggerDistanceInches < 0.01f) minTriggerDistanceInches = 0.01f;

			// Get print head names
			int ihead = 1;
			head1Label.Text = _printer.Printheads[ihead - 1].DisplayName;

			// Get print head trigger distance.
		    delay = _configuration.GetDoubleProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, PrinterConfigurationHelper.GetPrintheadPropertyName("distance_to_trigger", ihead), 50);
            // The default of 50 dots at 300 dpi gives about 0.167 in, which is then clamped into
            // the min..max range.
            inches = delay / dpiX;
			if (inches < minTriggerDistanceInches) inches = minTriggerDistanceInches;
			else if (inches > maxTriggerDistance) inches = maxTriggerDistance;
			// The range is set before the value so the control accepts the clamped inches.
			delayMeasureUnit.SetRange(minTriggerDistanceInches, maxTriggerDistance, 2);
			delayMeasureUnit.InchesValue = inches;

            strValue = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, PrinterConfigurationHelper.GetPrintheadPropertyName("conveyor_direction", ihead), PrinterConfigurationHelper.ConveyorDirectionValues[0]);
            substrateDirectionComboBox.SelectedIndex = Array.IndexOf<string>(PrinterConfigurationHelper.ConveyorDirectionValues, strValue);
            if (substrateDirectionComboBox.SelectedIndex == -1)
                substrateDirectionComboBox.SelectedIndex = 0;


			// Get print head names
			ihead = 2;
			// Only the label depends on the head count; head-2 distance and direction are still
			// loaded into the panel, which may be hidden.
			if (_printer.Heads >= ihead)
			{
				head2Label.Text = _printer.Printheads[ihead - 1].DisplayName;
			}

			// Get print head trigger distance.
			delay = _configuration.GetDoubleProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, PrinterConfigurationHelper.GetPrintheadPropertyName("distance_to_trigger", ihead), 50);
            inches = delay / dpiX;
			if (inches < minTriggerDistanceInches) inches = minTriggerDistanceInches;
			else if (inches > maxTriggerDistance) inches = maxTriggerDistance;
			delay2MeasureUnit.SetRange(minTriggerDistanceInches, maxTriggerDistance, 2);
			delay2MeasureUnit.InchesValue = inches;

            strValue = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, PrinterConfigurationHelper.GetPrintheadPropertyName("conveyor_direction", ihead), PrinterConfigurationHelper.ConveyorDirectionValues[0]);
            substrateDirection2ComboBox.SelectedIndex = Array.IndexOf<string>(PrinterConfigurationHelper.ConveyorDirectionValues, strValue);
            if (substrateDirection2ComboBox.SelectedIndex == -1)
                substrateDirection2ComboBox.SelectedIndex = 0;

            // Runs while writes are still suppressed, so head 2's minimum tracks head 1 without
            // touching the model.
            UpdateControlStatus();

			_inSetUIData = backupInSetUIData;			
		}

		void UpdateConfigurationDataFromUI()
		{
			if (_inSetUIData) return;

			PrintheadTypeModel ptype = _printer.Printheads[0].GetPrintheadType();

			PropertyList printSection = _configuration.GetSection(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION);
            // GetValue maps the combo position back to the stored string, the reverse of the
            // IndexOf lookup in SetUIData.
            printSection.SetProperty("print_clock_source", PrinterConfigurationHelper.JetlineSpeedDetectionValues.GetValue(speedDetectionComboBox.SelectedIndex));
            printSection.SetProperty("speed", speedNumericUpDown.Value);
            printSection.SetProperty("encoder_timeout", encoderTimeoutNumericUpDown.Value);
			printSection.SetProperty("dot_size", dotSizeNumericUpDown.Value);
			printSection.SetProperty("character_width", characterWidthNumericUpDown.Value);

			// Update head 1
			int ihead = 1;
            // Converts inches back to dots with the first head's DPI; 0.5 in at 300 dpi gives 150,
            // formatted by DoubleToString with 3 as the digits argument.
            double inches = delayMeasureUnit.InchesValue * ptype.DpiX;
            printSection.SetProperty(PrinterConfigurationHelper.GetPrintheadPropertyName("distance_to_trigger", ihead), GeneralUtility.DoubleToString(inches, 3));
			printSection.SetProperty(PrinterConfigurationHelper.GetPrintheadPropertyName("conveyor_direction", ihead), PrinterConfigurationHelper.ConveyorDirectionValues.GetValue(substrateDirectionComboBox.SelectedIndex));

			// Update head 2
            ihead = 2;
            // Head-2 properties are written even when the printer has one head; the validator call
            // below then adjusts the section against the printer before listeners are notified.
            inches = delay2MeasureUnit.InchesValue * ptype.DpiX;
            printSection.SetProperty(PrinterConfigurationHelper.GetPrintheadPropertyName("distance_to_trigger", ihead), GeneralUtility.DoubleToString(inches, 3));
			printSection.SetProperty(PrinterConfigurationHelper.GetPrintheadPropertyName("conveyor_direction", ihead), PrinterConfigurationHelper.ConveyorDirectionValues.GetValue(substrateDirection2ComboBox.SelectedIndex));

			PrinterConfigurationHelper.JetlinePrintConfigurationValidator.AddOrRemoveUnusedProperties(_printer, printSection);

			// Passes this panel as the sender, so the change notification identifies where it came
			// from.
			_configuration.NotifyPropertiesChanged(this, PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION);
		}


		#endregion Operation 


		#region IPropertiesPanel

		/// <summary>
		/// Validate configuration GUI input.
		/// </summary>
		/// <returns></returns>
		public bool ValidateData(bool promptError)
		{
			// Validate devices
			Control firstFocusControl = null;
			try
			{
				return true;
			}
			catch (Exception ex)
			{
				if (promptError && ex.Message != null && ex.Message != string.Empty)
				{
					GeneralUtility.ShowError(this, ex.Message, null);
				}
				if (firstFocusControl != null && firstFocusControl.CanFocus)
				{
					firstFocusControl.Focus();
				}
			}
			return false;
		}

		/// <summary>
		/// Expects an object array holding the configuration model, then the printer model. A short
		/// array or a wrong type throws ArgumentNullException, and this must precede PlugIn.
		/// </summary>
		public void SetData(object data)
		{
			object[] inputValues = data as object[];
			if (inputValues == null || inputValues.Length < 2)
			{
				throw new ArgumentNullException("Too few parameters.");
			}

			_configuration = inputValues[0] as PrinterConfigurationModel;
			if (_configuration == null)
			{
				throw new ArgumentNullException("Null Configuration object.");
			}

			_printer = inputValues[1] as PrinterModel;
			if (_printer == null)
			{
				throw new ArgumentNullException("Invalid Printer object.");
			}
		}

		/// <summary>
		/// Returns the shared configuration instance, not a copy, so the caller sees the same
		/// object this panel edits.
		/// </summary>
		public object GetData(bool promptError)
		{
			if (GetUIData(promptError))
			{
				return _configuration;
			}

			return null;
		}

		#endregion IPropertiesPanel 


		#region IPluginPanelChild Members

		/// <summary>
		/// Subscribes to language changes, embeds the form in the host collection, and only then
		/// loads values, so the layout resizing in SetUIData acts on the hosted form.
		/// </summary>
		public void PlugIn(Control.ControlCollection controls, params object[] args)
		{
            Host.LanguageChangedEventHandler += new EventHandler(Host_LanguageChangedEventHandler);

            ThisUtils.DisplayPanelChildWithOriginalSizeIn(this, controls);

			// UI
			SetUIData();
		}

		public void UnPlugIn()
		{
            // Unsubscribing with a new delegate works because delegates compare equal when their
            // target and method match.
            Host.LanguageChangedEventHandler -= new EventHandler(Host_LanguageChangedEventHandler);

			// Remove UI
			if (this.Parent != null)
				this.Parent.Controls.Remove(this);

			// Close and then Dispose release the form and its components after it has left the
			// parent's collection.
			Close();

			// Clean up
            Dispose();
		}

        /// <summary>
        /// Reapplies localized resources to the form's controls. The measure-unit controls refresh
        /// their own text, so each is called separately.
        /// </summary>
        private void Host_LanguageChangedEventHandler(object sender, EventArgs e)
        {
            // Apply language changes to each item of the form's Controls collection.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(this.GetType());
            GeneralUtility.ApplyLangugageResourceForControls(this.Controls, resources, false, true);

            // Apply language changes to each child member, like UcMeasureUnit
            delayMeasureUnit.ApplyLanguageChange();
            delay2MeasureUnit.ApplyLanguageChange();

            resources.ReleaseAllResources();
        }

		#endregion IPluginPanelChild 


		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Standard dispose pattern: the designer container is disposed only on explicit
			// disposal, never from a finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Designer layout. delayMeasureUnit and speedDetectionComboBox use the status-refreshing
		/// handler because they change enable states and head 2's minimum; all other inputs use the
		/// plain handler. The numeric limits set here are replaced in SetUIData.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterConfiguratorJetlineChildForm));
            this.delayMeasureUnit = new NorleRio.Orion.UI.UcMeasureUnit();
            this.head1Label = new System.Windows.Forms.Label();
            this.delayLabel = new System.Windows.Forms.Label();
            this.printheadGroupBox = new System.Windows.Forms.GroupBox();
            this.head2Panel = new System.Windows.Forms.Panel();
            this.head2Label = new System.Windows.Forms.Label();
            this.substrateDirection2ComboBox = new System.Windows.Forms.ComboBox();
            this.delay2MeasureUnit = new NorleRio.Orion.UI.UcMeasureUnit();
            this.substrateDirectionLabel = new System.Windows.Forms.Label();
            this.substrateDirectionComboBox = new System.Windows.Forms.ComboBox();
            this.printerGroupBox = new System.Windows.Forms.GroupBox();
            this.speedDetectionLabel = new System.Windows.Forms.Label();
            this.speedDetectionComboBox = new System.Windows.Forms.ComboBox();
            this.speedLabel = new System.Windows.Forms.Label();
            this.speedNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.encoderTimeoutLabel = new System.Windows.Forms.Label();
            this.encoderTimeoutNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.characterWidthLabel = new System.Windows.Forms.Label();
            this.characterWidthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.dotSizeLabel = new System.Windows.Forms.Label();
            this.dotSizeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.printheadGroupBox.SuspendLayout();
            this.head2Panel.SuspendLayout();
            this.printerGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.speedNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.encoderTimeoutNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.characterWidthNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dotSizeNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // delayMeasureUnit
            // 
            resources.ApplyResources(this.delayMeasureUnit, "delayMeasureUnit");
            this.delayMeasureUnit.InchesValue = 0D;
            this.delayMeasureUnit.Name = "delayMeasureUnit";
            this.delayMeasureUnit.MeasureUnitChanged += new System.EventHandler(this.configurationDataValueChangedHandler2);
            this.delayMeasureUnit.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler2);
            // 
            // head1Label
            // 
            resources.ApplyResources(this.head1Label, "head1Label");
            this.head1Label.Name = "head1Label";
            // 
            // delayLabel
            // 
            resources.ApplyResources(this.delayLabel, "delayLabel");
            this.delayLabel.Name = "delayLabel";
            // 
            // printheadGroupBox
            // 
            this.printheadGroupBox.Controls.Add(this.head2Panel);
            this.printheadGroupBox.Controls.Add(this.substrateDirectionLabel);
            this.printheadGroupBox.Controls.Add(this.delayMeasureUnit);
            this.printheadGroupBox.Controls.Add(this.substrateDirectionComboBox);
            this.printheadGroupBox.Controls.Add(this.head1Label);
            this.printheadGroupBox.Controls.Add(this.delayLabel);
            resources.ApplyResources(this.printheadGroupBox, "printheadGroupBox");
            this.printheadGroupBox.Name = "printheadGroupBox";
            this.printheadGroupBox.TabStop = false;
            // 
            // head2Panel
            // 
            this.head2Panel.Controls.Add(this.head2Label);
            this.head2Panel.Controls.Add(this.substrateDirection2ComboBox);
            this.head2Panel.Controls.Add(this.delay2MeasureUnit);
            resources.ApplyResources(this.head2Panel, "head2Panel");
            this.head2Panel.Name = "head2Panel";
            // 
            // head2Label
            // 
            resources.ApplyResources(this.head2Label, "head2Label");
            this.head2Label.Name = "head2Label";
            // 
            // substrateDirection2ComboBox
            // 
            this.substrateDirection2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.substrateDirection2ComboBox.FormattingEnabled = true;
            this.substrateDirection2ComboBox.Items.AddRange(new object[] {
            resources.GetString("substrateDirection2ComboBox.Items"),
            resources.GetString("substrateDirection2ComboBox.Items1")});
            resources.ApplyResources(this.substrateDirection2ComboBox, "substrateDirection2ComboBox");
            this.substrateDirection2ComboBox.Name = "substrateDirection2ComboBox";
            this.substrateDirection2ComboBox.SelectionChangeCommitted += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // delay2MeasureUnit
            // 
            resources.ApplyResources(this.delay2MeasureUnit, "delay2MeasureUnit");
            this.delay2MeasureUnit.InchesValue = 0D;
            this.delay2MeasureUnit.Name = "delay2MeasureUnit";
            this.delay2MeasureUnit.MeasureUnitChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            this.delay2MeasureUnit.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // substrateDirectionLabel
            // 
            resources.ApplyResources(this.substrateDirectionLabel, "substrateDirectionLabel");
            this.substrateDirectionLabel.Name = "substrateDirectionLabel";
            // 
            // substrateDirectionComboBox
            // 
            this.substrateDirectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.substrateDirectionComboBox.FormattingEnabled = true;
            this.substrateDirectionComboBox.Items.AddRange(new object[] {
            resources.GetString("substrateDirectionComboBox.Items"),
            resources.GetString("substrateDirectionComboBox.Items1")});
            resources.ApplyResources(this.substrateDirectionComboBox, "substrateDirectionComboBox");
            this.substrateDirectionComboBox.Name = "substrateDirectionComboBox";
            this.substrateDirectionComboBox.SelectionChangeCommitted += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // printerGroupBox
            // 
            this.printerGroupBox.Controls.Add(this.speedDetectionLabel);
            this.printerGroupBox.Controls.Add(this.speedDetectionComboBox);
            this.printerGroupBox.Controls.Add(this.speedLabel);
            this.printerGroupBox.Controls.Add(this.speedNumericUpDown);
            this.printerGroupBox.Controls.Add(this.encoderTimeoutLabel);
            this.printerGroupBox.Controls.Add(this.encoderTimeoutNumericUpDown);
            this.printerGroupBox.Controls.Add(this.characterWidthLabel);
            this.printerGroupBox.Controls.Add(this.characterWidthNumericUpDown);
            this.printerGroupBox.Controls.Add(this.dotSizeLabel);
            this.printerGroupBox.Controls.Add(this.dotSizeNumericUpDown);
            resources.ApplyResources(this.printerGroupBox, "printerGroupBox");
            this.printerGroupBox.Name = "printerGroupBox";
            this.printerGroupBox.TabStop = false;
            // 
            // speedDetectionLabel
            // 
            resources.ApplyResources(this.speedDetectionLabel, "speedDetectionLabel");
            this.speedDetectionLabel.Name = "speedDetectionLabel";
            // 
            // speedDetectionComboBox
            // 
            this.speedDetectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.speedDetectionComboBox.FormattingEnabled = true;
            this.speedDetectionComboBox.Items.AddRange(new object[] {
            resources.GetString("speedDetectionComboBox.Items"),
            resources.GetString("speedDetectionComboBox.Items1")});
            resources.ApplyResources(this.speedDetectionComboBox, "speedDetectionComboBox");
            this.speedDetectionComboBox.Name = "speedDetectionComboBox";
            this.speedDetectionComboBox.SelectionChangeCommitted += new System.EventHandler(this.configurationDataValueChangedHandler2);
            // 
            // speedLabel
            // 
            resources.ApplyResources(this.speedLabel, "speedLabel");
            this.speedLabel.Name = "speedLabel";
            // 
            // speedNumericUpDown
            // 
            resources.ApplyResources(this.speedNumericUpDown, "speedNumericUpDown");
            this.speedNumericUpDown.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.speedNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.speedNumericUpDown.Name = "speedNumericUpDown";
            this.speedNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.speedNumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // encoderTimeoutLabel
            // 
            resources.ApplyResources(this.encoderTimeoutLabel, "encoderTimeoutLabel");
            this.encoderTimeoutLabel.Name = "encoderTimeoutLabel";
            // 
            // encoderTimeoutNumericUpDown
            // 
            resources.ApplyResources(this.encoderTimeoutNumericUpDown, "encoderTimeoutNumericUpDown");
            this.encoderTimeoutNumericUpDown.Maximum = new decimal(new int[] {
            86400,
            0,
            0,
            0});
            this.encoderTimeoutNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.encoderTimeoutNumericUpDown.Name = "encoderTimeoutNumericUpDown";
            this.encoderTimeoutNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.encoderTimeoutNumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // characterWidthLabel
            // 
            resources.ApplyResources(this.characterWidthLabel, "characterWidthLabel");
            this.characterWidthLabel.Name = "characterWidthLabel";
            // 
            // characterWidthNumericUpDown
            // 
            resources.ApplyResources(this.characterWidthNumericUpDown, "characterWidthNumericUpDown");
            this.characterWidthNumericUpDown.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.characterWidthNumericUpDown.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            -2147483648});
            this.characterWidthNumericUpDown.Name = "characterWidthNumericUpDown";
            this.characterWidthNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.characterWidthNumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // dotSizeLabel
            // 
            resources.ApplyResources(this.dotSizeLabel, "dotSizeLabel");
            this.dotSizeLabel.Name = "dotSizeLabel";
            // 
            // dotSizeNumericUpDown
            // 
            resources.ApplyResources(this.dotSizeNumericUpDown, "dotSizeNumericUpDown");
            this.dotSizeNumericUpDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.dotSizeNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.dotSizeNumericUpDown.Name = "dotSizeNumericUpDown";
            this.dotSizeNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.dotSizeNumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // PrinterConfiguratorJetlineChildForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.printerGroupBox);
            this.Controls.Add(this.printheadGroupBox);
            this.Name = "PrinterConfiguratorJetlineChildForm";
            this.ShowInTaskbar = false;
            this.printheadGroupBox.ResumeLayout(false);
            this.printheadGroupBox.PerformLayout();
            this.head2Panel.ResumeLayout(false);
            this.head2Panel.PerformLayout();
            this.printerGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.speedNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.encoderTimeoutNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.characterWidthNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dotSizeNumericUpDown)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion Component Designer generated code 

	}
}

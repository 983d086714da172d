/*
 * Lets an operator read and edit the spit parameters of one printhead at a time.
 * InitializeInternal builds one SpitSetting per head and fills the head combo. Choosing a head
 * queues a GetPrintheadParam_SPIT job on the printer connection, and its completion handler parses
 * the reply into the selected SpitSetting before refreshing the controls. Apply copies the
 * controls back through GetUIData, disables the parent form and queues a SetPrintheadParam_SPIT
 * job. That job's handler re-enables the form and reloads the head. The shared _spitSetting field
 * is the record that all handlers read and write.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
namespace NorleRio.Orion.UIOperatorTablet
{
	/// <summary>
	/// Panel for a single printhead's spit parameters, built on PrinterSettingPanelBaseForm, which
	/// supplies _printer.
	/// </summary>
	public class PrinterSetting_Spit : PrinterSettingPanelBaseForm
	{
		/// <summary>
		/// Holds one head's spit values and converts them to and from the comma-separated text
		/// exchanged with the printer.
		/// </summary>
		internal class SpitSetting
		{
			private int _head;
			/// <summary>
			/// -1 marks values that are not loaded or could not be parsed; IsReady tests for it.
			/// </summary>
			private int _spitMode;

			private int _quantity;

			private int _period;

			private int _delay;

			private int _timeout;

			/// <summary>
			/// Only the Setting setter assigns this, and Reset leaves it unchanged.
			/// </summary>
			private string _trigger;
			public int Head
			{
				get
				{
					return _head;
				}
				private set
				{
					_head = value;
				}
			}
			public int SpitMode
			{
				get
				{
					return _spitMode;
				}
				set
				{
					_spitMode = value;
				}
			}
			public int Quantity
			{
				get
				{
					return _quantity;
				}
				set
				{
					_quantity = value;
				}
			}
			public int Period
			{
				get
				{
					return _period;
				}
				set
				{
					_period = value;
				}
			}
			public int Delay
			{
				get
				{
					return _delay;
				}
				set
				{
					_delay = value;
				}
			}
			public int Timeout
			{
				get
				{
					return _timeout;
				}
				set
				{
					_timeout = value;
				}
			}
			public string Trigger
			{
				get
				{
					return _trigger;
				}
				private set
				{
					_trigger = value;
				}
			}
			/// <summary>
			/// False right after construction or Reset, which makes UpdateUIControlStatus disable
			/// the whole setting panel.
			/// </summary>
			public bool IsReady
			{
				get
				{
					return this.SpitMode != -1;
				}
			}
			/// <summary>
			/// Serializes five fields in a fixed order (mode, quantity, period, delay, timeout);
			/// Head and Trigger are not included.
			/// </summary>
			public string Setting
			{
				get
				{
					return string.Format("{0},{1},{2},{3},{4}", new object[]
					{
						this.SpitMode,
						this.Quantity,
						this.Period,
						this.Delay,
						this.Timeout
					});
				}
				// Parses the same five-field order. For example, "1,2,3,3000,50" gives mode 1,
				// quantity 2, period 3, delay 3000 and timeout 50, with the timeout then clamped.
				set
				{
					try
					{
						string[] array = value.Split(new char[]
						{
							','
						});
						this.SpitMode = int.Parse(array[0]);
						this.Quantity = int.Parse(array[1]);
						this.Period = int.Parse(array[2]);
						this.Delay = int.Parse(array[3]);
						this.Timeout = int.Parse(array[4]);
						// Clamps Timeout into the range given by entries [1] (lower) and [2]
						// (upper) of CoPilotSpitTimeoutValues.
						if (this.Timeout > PrinterConfigurationHelper.CoPilotSpitTimeoutValues[2])
						{
							this.Timeout = PrinterConfigurationHelper.CoPilotSpitTimeoutValues[2];
						}
						else
						{
							if (this.Timeout < PrinterConfigurationHelper.CoPilotSpitTimeoutValues[1])
							{
								this.Timeout = PrinterConfigurationHelper.CoPilotSpitTimeoutValues[1];
							}
						}
						// Trigger is not read from the reply; it is always set to the first entry
						// of CoPilotSpitTriggerValues.
						this.Trigger = PrinterConfigurationHelper.CoPilotSpitTriggerValues[0];
					}
					catch
					{
						// A null string, fewer than five fields or a non-integer field lands here;
						// fields already parsed are overwritten, and SpitMode becomes -1.
						this.Reset();
					}
				}
			}
			/// <summary>
			/// Restores the not-loaded state, where IsReady is false.
			/// </summary>
			public void Reset()
			{
				this.SpitMode = -1;
				this.Quantity = 0;
				this.Period = 0;
				this.Delay = 0;
				this.Timeout = 0;
			}
			/// <summary>
			/// A new setting starts not ready until a reply is parsed into it.
			/// </summary>
			public SpitSetting(int head)
			{
				this.Head = head;
				this.Reset();
			}
			/// <summary>
			/// The head combo displays items with this method, so each entry shows just the head
			/// number.
			/// </summary>
			public override string ToString()
			{
				return this.Head.ToString();
			}
		}
		private System.ComponentModel.IContainer components = null;
		private Label titleLabel;
		private PictureBox titlePictureBox;
		private Label headLabel;
		private ComboBox headComboBox;
		private Panel settingPanel;
		private Button applyButton;
		private Label spitPeriodUnitSecondsLabel;
		private Label spitTimeoutUnitLabel;
		private Label spitDelayUnitLabel;
		private Label spitPeriodUnitColumnsLabel;
		private Label spitQuantityUnitLabel;
		private DateTimePicker spitTimeoutDateTimePicker;
		private Label spitPeriodLabel;
		private ComboBox spitTriggerComboBox;
		private Label spitModeLabel;
		private ComboBox spitModeComboBox;
		private NumericUpDown spitDelayNumericUpDown;
		private Label spitQuantityLabel;
		private NumericUpDown spitQuantityNumericUpDown;
		private Label spitDelayLabel;
		private NumericUpDown spitPeriodNumericUpDown;
		private Label spitTimeoutLabel;
		private Label spitTriggerLabel;

		/// <summary>
		/// One entry per head, numbered from 1, filled once in InitializeInternal.
		/// </summary>
		private List<PrinterSetting_Spit.SpitSetting> _spitSettingList = new List<PrinterSetting_Spit.SpitSetting>();

		/// <summary>
		/// The head being edited. It is null when no head is selected and is briefly null while a
		/// head switch is in progress.
		/// </summary>
		private PrinterSetting_Spit.SpitSetting _spitSetting = null;
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// The numeric ranges and the timeout picker bounds set here are replaced at runtime by
		/// UpdateUIControlStatus.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_Spit));
			this.titleLabel = new Label();
			this.titlePictureBox = new PictureBox();
			this.headLabel = new Label();
			this.headComboBox = new ComboBox();
			this.settingPanel = new Panel();
			this.applyButton = new Button();
			this.spitPeriodUnitSecondsLabel = new Label();
			this.spitTimeoutUnitLabel = new Label();
			this.spitDelayUnitLabel = new Label();
			this.spitPeriodUnitColumnsLabel = new Label();
			this.spitQuantityUnitLabel = new Label();
			this.spitTimeoutDateTimePicker = new DateTimePicker();
			this.spitPeriodLabel = new Label();
			this.spitTriggerComboBox = new ComboBox();
			this.spitModeLabel = new Label();
			this.spitModeComboBox = new ComboBox();
			this.spitDelayNumericUpDown = new NumericUpDown();
			this.spitQuantityLabel = new Label();
			this.spitQuantityNumericUpDown = new NumericUpDown();
			this.spitDelayLabel = new Label();
			this.spitPeriodNumericUpDown = new NumericUpDown();
			this.spitTimeoutLabel = new Label();
			this.spitTriggerLabel = new Label();
			((System.ComponentModel.ISupportInitialize)this.titlePictureBox).BeginInit();
			this.settingPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.spitDelayNumericUpDown).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.spitQuantityNumericUpDown).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.spitPeriodNumericUpDown).BeginInit();
			base.SuspendLayout();
			componentResourceManager.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_spit;
			componentResourceManager.ApplyResources(this.titlePictureBox, "titlePictureBox");
			this.titlePictureBox.Name = "titlePictureBox";
			this.titlePictureBox.TabStop = false;
			componentResourceManager.ApplyResources(this.headLabel, "headLabel");
			this.headLabel.Name = "headLabel";
			this.headComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.headComboBox.FormattingEnabled = true;
			componentResourceManager.ApplyResources(this.headComboBox, "headComboBox");
			this.headComboBox.Name = "headComboBox";
			this.headComboBox.SelectionChangeCommitted += new System.EventHandler(this.headComboBox_SelectionChangeCommitted);
			this.settingPanel.Controls.Add(this.applyButton);
			this.settingPanel.Controls.Add(this.spitPeriodUnitSecondsLabel);
			this.settingPanel.Controls.Add(this.spitTimeoutUnitLabel);
			this.settingPanel.Controls.Add(this.spitDelayUnitLabel);
			this.settingPanel.Controls.Add(this.spitPeriodUnitColumnsLabel);
			this.settingPanel.Controls.Add(this.spitQuantityUnitLabel);
			this.settingPanel.Controls.Add(this.spitTimeoutDateTimePicker);
			this.settingPanel.Controls.Add(this.spitPeriodLabel);
			this.settingPanel.Controls.Add(this.spitTriggerComboBox);
			this.settingPanel.Controls.Add(this.spitModeLabel);
			this.settingPanel.Controls.Add(this.spitModeComboBox);
			this.settingPanel.Controls.Add(this.spitDelayNumericUpDown);
			this.settingPanel.Controls.Add(this.spitQuantityLabel);
			this.settingPanel.Controls.Add(this.spitQuantityNumericUpDown);
			this.settingPanel.Controls.Add(this.spitDelayLabel);
			this.settingPanel.Controls.Add(this.spitPeriodNumericUpDown);
			this.settingPanel.Controls.Add(this.spitTimeoutLabel);
			this.settingPanel.Controls.Add(this.spitTriggerLabel);
			componentResourceManager.ApplyResources(this.settingPanel, "settingPanel");
			this.settingPanel.Name = "settingPanel";
			componentResourceManager.ApplyResources(this.applyButton, "applyButton");
			this.applyButton.Name = "applyButton";
			this.applyButton.UseVisualStyleBackColor = true;
			this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
			componentResourceManager.ApplyResources(this.spitPeriodUnitSecondsLabel, "spitPeriodUnitSecondsLabel");
			this.spitPeriodUnitSecondsLabel.Name = "spitPeriodUnitSecondsLabel";
			componentResourceManager.ApplyResources(this.spitTimeoutUnitLabel, "spitTimeoutUnitLabel");
			this.spitTimeoutUnitLabel.Name = "spitTimeoutUnitLabel";
			componentResourceManager.ApplyResources(this.spitDelayUnitLabel, "spitDelayUnitLabel");
			this.spitDelayUnitLabel.Name = "spitDelayUnitLabel";
			componentResourceManager.ApplyResources(this.spitPeriodUnitColumnsLabel, "spitPeriodUnitColumnsLabel");
			this.spitPeriodUnitColumnsLabel.Name = "spitPeriodUnitColumnsLabel";
			componentResourceManager.ApplyResources(this.spitQuantityUnitLabel, "spitQuantityUnitLabel");
			this.spitQuantityUnitLabel.Name = "spitQuantityUnitLabel";
			componentResourceManager.ApplyResources(this.spitTimeoutDateTimePicker, "spitTimeoutDateTimePicker");
			this.spitTimeoutDateTimePicker.Format = DateTimePickerFormat.Custom;
			this.spitTimeoutDateTimePicker.MaxDate = new System.DateTime(2006, 4, 9, 0, 0, 0, 0);
			this.spitTimeoutDateTimePicker.MinDate = new System.DateTime(2006, 4, 8, 0, 0, 0, 0);
			this.spitTimeoutDateTimePicker.Name = "spitTimeoutDateTimePicker";
			this.spitTimeoutDateTimePicker.ShowUpDown = true;
			this.spitTimeoutDateTimePicker.Value = new System.DateTime(2006, 4, 8, 0, 50, 0, 0);
			componentResourceManager.ApplyResources(this.spitPeriodLabel, "spitPeriodLabel");
			this.spitPeriodLabel.Name = "spitPeriodLabel";
			this.spitTriggerComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.spitTriggerComboBox.FormattingEnabled = true;
			this.spitTriggerComboBox.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("spitTriggerComboBox.Items"),
				componentResourceManager.GetString("spitTriggerComboBox.Items1"),
				componentResourceManager.GetString("spitTriggerComboBox.Items2")
			});
			componentResourceManager.ApplyResources(this.spitTriggerComboBox, "spitTriggerComboBox");
			this.spitTriggerComboBox.Name = "spitTriggerComboBox";
			componentResourceManager.ApplyResources(this.spitModeLabel, "spitModeLabel");
			this.spitModeLabel.Name = "spitModeLabel";
			this.spitModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.spitModeComboBox.FormattingEnabled = true;
			this.spitModeComboBox.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("spitModeComboBox.Items"),
				componentResourceManager.GetString("spitModeComboBox.Items1"),
				componentResourceManager.GetString("spitModeComboBox.Items2"),
				componentResourceManager.GetString("spitModeComboBox.Items3"),
				componentResourceManager.GetString("spitModeComboBox.Items4")
			});
			componentResourceManager.ApplyResources(this.spitModeComboBox, "spitModeComboBox");
			this.spitModeComboBox.Name = "spitModeComboBox";
			this.spitModeComboBox.SelectionChangeCommitted += new System.EventHandler(this.spitModeComboBox_SelectionChangeCommitted);
			componentResourceManager.ApplyResources(this.spitDelayNumericUpDown, "spitDelayNumericUpDown");
			this.spitDelayNumericUpDown.Maximum = new decimal(new int[]
			{
				5000,
				0,
				0,
				0
			});
			this.spitDelayNumericUpDown.Minimum = new decimal(new int[]
			{
				1,
				0,
				0,
				0
			});
			this.spitDelayNumericUpDown.Name = "spitDelayNumericUpDown";
			this.spitDelayNumericUpDown.Value = new decimal(new int[]
			{
				3000,
				0,
				0,
				0
			});
			componentResourceManager.ApplyResources(this.spitQuantityLabel, "spitQuantityLabel");
			this.spitQuantityLabel.Name = "spitQuantityLabel";
			componentResourceManager.ApplyResources(this.spitQuantityNumericUpDown, "spitQuantityNumericUpDown");
			this.spitQuantityNumericUpDown.Maximum = new decimal(new int[]
			{
				15,
				0,
				0,
				0
			});
			this.spitQuantityNumericUpDown.Minimum = new decimal(new int[]
			{
				1,
				0,
				0,
				0
			});
			this.spitQuantityNumericUpDown.Name = "spitQuantityNumericUpDown";
			this.spitQuantityNumericUpDown.Value = new decimal(new int[]
			{
				2,
				0,
				0,
				0
			});
			componentResourceManager.ApplyResources(this.spitDelayLabel, "spitDelayLabel");
			this.spitDelayLabel.Name = "spitDelayLabel";
			componentResourceManager.ApplyResources(this.spitPeriodNumericUpDown, "spitPeriodNumericUpDown");
			this.spitPeriodNumericUpDown.Maximum = new decimal(new int[]
			{
				30,
				0,
				0,
				0
			});
			this.spitPeriodNumericUpDown.Minimum = new decimal(new int[]
			{
				1,
				0,
				0,
				0
			});
			this.spitPeriodNumericUpDown.Name = "spitPeriodNumericUpDown";
			this.spitPeriodNumericUpDown.Value = new decimal(new int[]
			{
				3,
				0,
				0,
				0
			});
			componentResourceManager.ApplyResources(this.spitTimeoutLabel, "spitTimeoutLabel");
			this.spitTimeoutLabel.Name = "spitTimeoutLabel";
			componentResourceManager.ApplyResources(this.spitTriggerLabel, "spitTriggerLabel");
			this.spitTriggerLabel.Name = "spitTriggerLabel";
			this.AutoScaleMode = AutoScaleMode.None;
			componentResourceManager.ApplyResources(this, "$this");
			base.Controls.Add(this.settingPanel);
			base.Controls.Add(this.headLabel);
			base.Controls.Add(this.headComboBox);
			base.Controls.Add(this.titleLabel);
			base.Controls.Add(this.titlePictureBox);
			base.Name = "PrinterSetting_Spit";
			((System.ComponentModel.ISupportInitialize)this.titlePictureBox).EndInit();
			this.settingPanel.ResumeLayout(false);
			this.settingPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.spitDelayNumericUpDown).EndInit();
			((System.ComponentModel.ISupportInitialize)this.spitQuantityNumericUpDown).EndInit();
			((System.ComponentModel.ISupportInitialize)this.spitPeriodNumericUpDown).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
		public PrinterSetting_Spit()
		{
			this.InitializeComponent();
		}
		/// <summary>
		/// Clearing _spitSetting first makes UpdateUIControlStatus disable the panel while the new
		/// head's values are fetched. The panel is re-enabled only if the reply parses.
		/// </summary>
		private void headComboBox_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			this._spitSetting = null;
			this.UpdateUIControlStatus();
			this._spitSetting = (this.headComboBox.SelectedItem as PrinterSetting_Spit.SpitSetting);
			if (this._spitSetting != null)
			{
				this.GetSpitSetting();
			}
		}
		private void spitModeComboBox_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			// Writes only the mode right away, so that the enabled controls and ranges follow it.
			// The other values wait for GetUIData.
			if (this._spitSetting != null && this._spitSetting.IsReady)
			{
				this._spitSetting.SpitMode = this.spitModeComboBox.SelectedIndex;
				this.UpdateUIControlStatus();
			}
		}
		/// <summary>
		/// The parent form stays disabled until SetSpitSettingJob_JobCompletedEvent runs.
		/// </summary>
		private void applyButton_Click(object sender, System.EventArgs e)
		{
			if (this.GetUIData(true))
			{
				this.ParentForm.Enabled = false;
				this.ApplyNewSpitSetting();
			}
		}
		/// <summary>
		/// Reads the inherited _printer field rather than the printer argument.
		/// </summary>
		public override void InitializeInternal(PrinterModel printer, PropertyList props, params object[] args)
		{
			string printheadInkType = this._printer.PrintheadInkType;
			// Removes the fifth mode entry (mode 4, which uses the Shake tables) unless three
			// things hold: the ink type is empty, "U", "S" or "N/A"; the engine check passes; and
			// SpitShake is supported.
			if (((!string.IsNullOrEmpty(printheadInkType) && printheadInkType != "U" && printheadInkType != "S" && printheadInkType != "N/A") || !this._printer.IsKonicaMinoltaMaxEngine() || !this._printer.IsFeatureSupported(PrinterFeatureEnum.SpitShake)))
			{
				this.spitModeComboBox.Items.RemoveAt(4);
			}
			// This panel supplies its own applyButton.
			props.SetProperty("NoApplyButton", true);
			int normalizedHeadCount = this._printer.GetNormalizedHeadCount();
			for (int i = 1; i <= normalizedHeadCount; i++)
			{
				PrinterSetting_Spit.SpitSetting item = new PrinterSetting_Spit.SpitSetting(i);
				this._spitSettingList.Add(item);
			}
			this.LoadSpitSettingList();
			// This is a programmatic selection, so SelectionChangeCommitted does not fire; the
			// first head's data is fetched through PrepareRetrieveDataJobList.
			this.headComboBox.SelectedIndex = 0;
			this._spitSetting = (this.headComboBox.SelectedItem as PrinterSetting_Spit.SpitSetting);
		}
		public override IList<PrinterConnectionModel.PrinterJob> PrepareRetrieveDataJobList()
		{
			List<PrinterConnectionModel.PrinterJob> list = new List<PrinterConnectionModel.PrinterJob>();
			// Requires _spitSetting to be set, which InitializeInternal does beforehand.
			PrinterConnectionModel.PrinterJob printerJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetPrintheadParam_SPIT, this._spitSetting.Head, null);
			printerJob.JobCompletedEvent += new System.EventHandler(this.GetSpitSettingJob_JobCompletedEvent);
			list.Add(printerJob);
			return list;
		}
		public override IList<PrinterConnectionModel.PrinterJob> PrepareApplyDataJobList()
		{
			List<PrinterConnectionModel.PrinterJob> list = new List<PrinterConnectionModel.PrinterJob>();
			// No completion handler is attached, so the caller that runs this list handles the
			// result.
			PrinterConnectionModel.PrinterJob item = this.GenerateApplyDataJob(false);
			list.Add(item);
			return list;
		}
		/// <summary>
		/// The job input is the head number plus the five-field Setting string. Passing true routes
		/// completion to SetSpitSettingJob_JobCompletedEvent.
		/// </summary>
		private PrinterConnectionModel.PrinterJob GenerateApplyDataJob(bool attachHandler)
		{
			PrinterConnectionModel.PrinterJob printerJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SetPrintheadParam_SPIT, new object[]
			{
				this._spitSetting.Head,
				this._spitSetting.Setting
			}, null);
			if (attachHandler)
			{
				printerJob.JobCompletedEvent += new System.EventHandler(this.SetSpitSettingJob_JobCompletedEvent);
			}
			return printerJob;
		}
		public override bool GetUIData(bool prompt)
		{
			// Tracks the control under validation, so a failure moves focus to the field that
			// caused it.
			Control control = null;
			try
			{
				this._spitSetting = (this.headComboBox.SelectedItem as PrinterSetting_Spit.SpitSetting);
				control = this.headComboBox;
				if (this._spitSetting == null)
				{
					throw new Exception(ThisUtils.GetResourceString("SETTING_SPIT_ERROR_SELECTPRINTHEAD", new object[0]));
				}
				control = this.spitModeComboBox;
				if (this.spitModeComboBox.SelectedItem == null)
				{
					throw new Exception(ThisUtils.GetResourceString("SETTING_SPIT_ERROR_SELECTSPITMODE", new object[0]));
				}
				this._spitSetting.SpitMode = this.spitModeComboBox.SelectedIndex;
				this._spitSetting.Quantity = (int)this.spitQuantityNumericUpDown.Value;
				this._spitSetting.Period = (int)this.spitPeriodNumericUpDown.Value;
				this._spitSetting.Delay = (int)this.spitDelayNumericUpDown.Value;
				// Only the picker's time of day counts as the timeout in seconds. For example,
				// 0:50:00 gives 50×60 = 3000.
				int num = this.spitTimeoutDateTimePicker.Value.Hour * 3600 + this.spitTimeoutDateTimePicker.Value.Minute * 60 + this.spitTimeoutDateTimePicker.Value.Second;
				this._spitSetting.Timeout = num;
			}
			catch (Exception ex)
			{
				// The error text is shown only when prompt is true; focus and the false result
				// happen either way.
				if (prompt && !string.IsNullOrWhiteSpace(ex.Message))
				{
					GeneralUtility.ShowError(this, ex.Message, null);
				}
				if (control != null && control.CanFocus)
				{
					control.Focus();
				}
				return false;
			}
			return true;
		}
		private void GetSpitSettingJob_JobCompletedEvent(object sender, System.EventArgs e)
		{
			// Completion can arrive on a non-UI thread, so the call is re-posted to the UI thread
			// and this pass returns.
			if (this.InvokeRequired)
			{
				this.Invoke(new System.EventHandler(this.GetSpitSettingJob_JobCompletedEvent), new object[]
				{
					sender,
					e
				});
				return;
			}
			PrinterConnectionModel.PrinterJob printerJob = sender as PrinterConnectionModel.PrinterJob;
			if (printerJob == null)
			{
				return;
			}
			// Unsubscribes so the same job cannot trigger this handler again.
			printerJob.JobCompletedEvent -= new System.EventHandler(this.GetSpitSettingJob_JobCompletedEvent);
			if (printerJob.Succeeded)
			{
				// The reply is parsed into whichever head is current when the job completes. A
				// null or malformed Output resets it, and the panel is then disabled.
				this._spitSetting.Setting = (printerJob.Output as string);
				// Ranges must be set for the new mode before SetUIData checks values against them.
				this.UpdateUIControlStatus();
				this.SetUIData();
				return;
			}
			if (!string.IsNullOrEmpty(printerJob.CommandResultUIMessage))
			{
				GeneralUtility.ShowError(this, printerJob.CommandResultUIMessage, printerJob.Title);
			}
		}
		private void SetSpitSettingJob_JobCompletedEvent(object sender, System.EventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new System.EventHandler(this.SetSpitSettingJob_JobCompletedEvent), new object[]
				{
					sender,
					e
				});
				return;
			}
			PrinterConnectionModel.PrinterJob printerJob = sender as PrinterConnectionModel.PrinterJob;
			if (printerJob == null)
			{
				return;
			}
			printerJob.JobCompletedEvent -= new System.EventHandler(this.SetSpitSettingJob_JobCompletedEvent);
			// Re-enables the form on success and on failure alike.
			this.ParentForm.Enabled = true;
			if (printerJob.Succeeded)
			{
				// Reloads the head from the printer, so the controls show what the printer now
				// holds.
				this.headComboBox_SelectionChangeCommitted(this, null);
				GeneralUtility.ShowInformation(this, "Split setting applied successfully.", null);
			}
			else
			{
				if (!string.IsNullOrEmpty(printerJob.CommandResultUIMessage))
				{
					GeneralUtility.ShowError(this, printerJob.CommandResultUIMessage, printerJob.Title);
				}
			}
		}
		private void GetSpitSetting()
		{
			if (this._spitSetting != null)
			{
				PrinterConnectionModel.PrinterJob printerJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetPrintheadParam_SPIT, this._spitSetting.Head, null);
				printerJob.JobCompletedEvent += new System.EventHandler(this.GetSpitSettingJob_JobCompletedEvent);
				// Queues the job and starts execution at once; the result arrives through the
				// completion event.
				this._printer.PrinterConnection.AddJob(printerJob);
				this._printer.PrinterConnection.ExecutePrinterJob(null, false);
			}
		}
		private void ApplyNewSpitSetting()
		{
			if (this._spitSetting != null)
			{
				List<PrinterConnectionModel.PrinterJob> list = new List<PrinterConnectionModel.PrinterJob>();
				PrinterConnectionModel.PrinterJob item = this.GenerateApplyDataJob(true);
				list.Add(item);
				this._printer.PrinterConnection.AddJobs(list);
				this._printer.PrinterConnection.ExecutePrinterJob(null, false);
			}
		}
		/// <summary>
		/// Uses the seconds period table by default, the columns table for modes 2 and 3, and the
		/// Shake tables for mode 4. Index [1] is taken as the minimum and [2] as the maximum.
		/// </summary>
		private void UpdatePrintheadSpitParamValueRange(int spitMode, NumericUpDown qtyUpDown, NumericUpDown periodUpDown)
		{
			int[] coPilotSpitQuantityValues = PrinterConfigurationHelper.CoPilotSpitQuantityValues;
			int[] array = PrinterConfigurationHelper.CoPilotSpitPeriodSecondsValues;
			if (spitMode == 2 || spitMode == 3)
			{
				array = PrinterConfigurationHelper.CoPilotSpitPeriodColumnsValues;
			}
			else
			{
				if (spitMode == 4)
				{
					coPilotSpitQuantityValues = PrinterConfigurationHelper.CoPilotSpitQuantityValues_Shake;
					array = PrinterConfigurationHelper.CoPilotSpitPeriodSecondsValues_Shake;
				}
			}
			GeneralUtility.SetNumericUpDownIntValueRange(qtyUpDown, coPilotSpitQuantityValues[1], coPilotSpitQuantityValues[2]);
			GeneralUtility.SetNumericUpDownIntValueRange(periodUpDown, array[1], array[2]);
		}
		private void UpdateUIControlStatus()
		{
			if (this._spitSetting != null && this._spitSetting.IsReady)
			{
				this.settingPanel.Enabled = true;
				this.spitQuantityNumericUpDown.Minimum = (decimal)PrinterConfigurationHelper.CoPilotSpitQuantityValues[1];
				this.spitQuantityNumericUpDown.Maximum = (decimal)PrinterConfigurationHelper.CoPilotSpitQuantityValues[2];
				// The period range is set from the columns table here and then replaced by
				// UpdatePrintheadSpitParamValueRange further down.
				this.spitPeriodNumericUpDown.Minimum = (decimal)PrinterConfigurationHelper.CoPilotSpitPeriodColumnsValues[1];
				this.spitPeriodNumericUpDown.Maximum = (decimal)PrinterConfigurationHelper.CoPilotSpitPeriodColumnsValues[2];
				this.spitDelayNumericUpDown.Minimum = (decimal)PrinterConfigurationHelper.CoPilotSpitDelayValues[1];
				this.spitDelayNumericUpDown.Maximum = (decimal)PrinterConfigurationHelper.CoPilotSpitDelayValues[2];
				// Timeout bounds are built as seconds added to a fixed base date at midnight, so
				// the up-down picker's time portion shows the allowed seconds range.
				this.spitTimeoutDateTimePicker.MinDate = new System.DateTime(2006, 4, 8, 0, 0, 0).AddSeconds((double)PrinterConfigurationHelper.CoPilotSpitTimeoutValues[1]);
				this.spitTimeoutDateTimePicker.MaxDate = new System.DateTime(2006, 4, 8, 0, 0, 0).AddSeconds((double)PrinterConfigurationHelper.CoPilotSpitTimeoutValues[2]);
				// Modes 0, 1 and 4 show the period in seconds; the other modes show it in columns.
				if (this._spitSetting.SpitMode == 0 || this._spitSetting.SpitMode == 1 || this._spitSetting.SpitMode == 4)
				{
					this.spitPeriodUnitColumnsLabel.Visible = false;
					this.spitPeriodUnitSecondsLabel.Visible = true;
				}
				else
				{
					this.spitPeriodUnitColumnsLabel.Visible = true;
					this.spitPeriodUnitSecondsLabel.Visible = false;
				}
				this.UpdatePrintheadSpitParamValueRange(this._spitSetting.SpitMode, this.spitQuantityNumericUpDown, this.spitPeriodNumericUpDown);
				// Per-mode enabling: mode 0 disables every input, mode 1 enables all, mode 2
				// enables period and timeout, mode 3 enables period, delay and timeout, and mode 4
				// enables quantity and period.
				if (this._spitSetting.SpitMode == 0)
				{
					this.spitQuantityNumericUpDown.Enabled = false;
					this.spitPeriodNumericUpDown.Enabled = false;
					this.spitDelayNumericUpDown.Enabled = false;
					this.spitTimeoutDateTimePicker.Enabled = false;
					this.spitTriggerComboBox.Enabled = false;
				}
				else
				{
					if (this._spitSetting.SpitMode == 1)
					{
						this.spitQuantityNumericUpDown.Enabled = true;
						this.spitPeriodNumericUpDown.Enabled = true;
						this.spitDelayNumericUpDown.Enabled = true;
						this.spitTimeoutDateTimePicker.Enabled = true;
						this.spitTriggerComboBox.Enabled = true;
					}
					else
					{
						if (this._spitSetting.SpitMode == 2)
						{
							this.spitQuantityNumericUpDown.Enabled = false;
							this.spitPeriodNumericUpDown.Enabled = true;
							this.spitDelayNumericUpDown.Enabled = false;
							this.spitTimeoutDateTimePicker.Enabled = true;
							this.spitTriggerComboBox.Enabled = true;
						}
						else
						{
							if (this._spitSetting.SpitMode == 3)
							{
								this.spitQuantityNumericUpDown.Enabled = false;
								this.spitPeriodNumericUpDown.Enabled = true;
								this.spitDelayNumericUpDown.Enabled = true;
								this.spitTimeoutDateTimePicker.Enabled = true;
								this.spitTriggerComboBox.Enabled = true;
							}
							else
							{
								if (this._spitSetting.SpitMode == 4)
								{
									this.spitQuantityNumericUpDown.Enabled = true;
									this.spitPeriodNumericUpDown.Enabled = true;
									this.spitDelayNumericUpDown.Enabled = false;
									this.spitTimeoutDateTimePicker.Enabled = false;
									this.spitTriggerComboBox.Enabled = false;
								}
							}
						}
					}
				}
				// Whatever the mode, the trigger combo ends up disabled.
				this.spitTriggerComboBox.Enabled = false;
				// Each caption and unit label takes the enabled state of the input it belongs to.
				Label quantityLabel = this.spitQuantityLabel;
				bool flag = this.spitQuantityUnitLabel.Enabled = this.spitQuantityNumericUpDown.Enabled;
				quantityLabel.Enabled = flag;
				Label periodLabel = this.spitPeriodLabel;
				Label periodUnitColumnsLabel = this.spitPeriodUnitColumnsLabel;
				this.spitPeriodUnitSecondsLabel.Enabled = (flag = this.spitPeriodNumericUpDown.Enabled);
				periodLabel.Enabled = (periodUnitColumnsLabel.Enabled = flag);
				Label delayLabel = this.spitDelayLabel;
				this.spitDelayUnitLabel.Enabled = (flag = this.spitDelayNumericUpDown.Enabled);
				delayLabel.Enabled = flag;
				Label timeoutLabel = this.spitTimeoutLabel;
				this.spitTimeoutUnitLabel.Enabled = (flag = this.spitTimeoutDateTimePicker.Enabled);
				timeoutLabel.Enabled = flag;
				this.spitTriggerLabel.Enabled = this.spitTriggerComboBox.Enabled;
				return;
			}
			// Reached when no head is selected or its values are not loaded.
			this.settingPanel.Enabled = false;
		}
		private void SetUIData()
		{
			try
			{
				// Each value is assigned only if it lies in the control's current range, since
				// NumericUpDown rejects out-of-range values. A value outside the range leaves the
				// previous display in place.
				this.spitModeComboBox.SelectedIndex = this._spitSetting.SpitMode;
				if ((decimal)this._spitSetting.Quantity >= this.spitQuantityNumericUpDown.Minimum && (decimal)this._spitSetting.Quantity <= this.spitQuantityNumericUpDown.Maximum)
				{
					this.spitQuantityNumericUpDown.Value = (decimal)this._spitSetting.Quantity;
				}
				if ((decimal)this._spitSetting.Period >= this.spitPeriodNumericUpDown.Minimum && (decimal)this._spitSetting.Period <= this.spitPeriodNumericUpDown.Maximum)
				{
					this.spitPeriodNumericUpDown.Value = (decimal)this._spitSetting.Period;
				}
				if ((decimal)this._spitSetting.Delay >= this.spitDelayNumericUpDown.Minimum && (decimal)this._spitSetting.Delay <= this.spitDelayNumericUpDown.Maximum)
				{
					this.spitDelayNumericUpDown.Value = (decimal)this._spitSetting.Delay;
				}
				System.DateTime dateTime = new System.DateTime(2006, 4, 8, 0, 0, 0).AddSeconds((double)this._spitSetting.Timeout);
				if (dateTime >= this.spitTimeoutDateTimePicker.MinDate && dateTime <= this.spitTimeoutDateTimePicker.MaxDate)
				{
					this.spitTimeoutDateTimePicker.Value = dateTime;
				}
				// IndexOf returns -1 when the trigger is absent, which leaves the combo with no
				// selection.
				this.spitTriggerComboBox.SelectedIndex = System.Array.IndexOf<string>(PrinterConfigurationHelper.CoPilotSpitTriggerValues, this._spitSetting.Trigger);
			}
			catch
			{
			}
		}
		private void LoadSpitSettingList()
		{
			this.headComboBox.Items.Clear();
			this.headComboBox.Items.AddRange(this._spitSettingList.ToArray());
			this.headComboBox.Enabled = (this.headComboBox.Items.Count > 0);
			// During InitializeInternal _spitSetting is still null, so nothing is selected yet and
			// the panel stays disabled.
			this.headComboBox.SelectedItem = this._spitSetting;
			this.UpdateUIControlStatus();
		}
	}
}

/*
 * Shows and edits one print delay per printhead in inches, while the printer stores each delay as
 * a count of dots. Retrieval queues three jobs: encoder divider, encoder status and print delay.
 * Their completion handlers move to the UI thread, store results in shared fields and refresh the
 * controls through UpdateUI. GetUIData converts inches back to dots using the same rounded DPI,
 * and PrepareApplyDataJobList sends one delay per head the printer reported. Once the delays load,
 * a timer polls the last message build time if the host setting enables it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;
using static NorleRio.Orion.Model.PrinterConnectionModel;

namespace NorleRio.Orion.UIOperatorTablet
{
	public class PrinterSetting_PrintDelay : PrinterSettingPanelBaseForm
	{
		private UcMeasureUnit head1DelayMeasureUnit;
		private PictureBox titlePictureBox;
		private Label titleLabel;
		private Label head1Label;
		private UcMeasureUnit head2DelayMeasureUnit;
		private UcMeasureUnit head3DelayMeasureUnit;
		private UcMeasureUnit head4DelayMeasureUnit;
		private Label head2Label;
		private Label head3Label;
		private Label head4Label;
		private Label buildTimeLabel;
		private Label buildTimeValueLabel;
		private Timer readBuildTimeTimer;
		private System.ComponentModel.IContainer components = null;

		private bool _encoderOn = false;
		private int _encoderDivider = 0;
		/// <summary>
		/// Delay in dots for each visible head, sized by the normalized head count in
		/// InitializeInternal, which must run before any job handler touches it.
		/// </summary>
		private int[] _delays = null;
		private Label[] headLabels = null;
		private UcMeasureUnit[] headDelayMeasureUnitControls = null;

		/// <summary>
		/// Number of delays the printer works with; it starts as the printer's head count, is
		/// replaced by the length the printer reports, and may differ from _delays.Length.
		/// </summary>
		private int _headCountFromDelayValue = 0;

		public PrinterSetting_PrintDelay()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_PrintDelay));
			this.head1DelayMeasureUnit = new UcMeasureUnit();
			this.titlePictureBox = new PictureBox();
			this.titleLabel = new Label();
			this.head1Label = new Label();
			this.head2DelayMeasureUnit = new UcMeasureUnit();
			this.head3DelayMeasureUnit = new UcMeasureUnit();
			this.head4DelayMeasureUnit = new UcMeasureUnit();
			this.head2Label = new Label();
			this.head3Label = new Label();
			this.head4Label = new Label();
			this.buildTimeLabel = new Label();
			this.buildTimeValueLabel = new Label();
			this.readBuildTimeTimer = new Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// head1DelayMeasureUnit
			// 
			resources.ApplyResources(this.head1DelayMeasureUnit, "head1DelayMeasureUnit");
			this.head1DelayMeasureUnit.InchesValue = 0D;
			this.head1DelayMeasureUnit.Name = "head1DelayMeasureUnit";
			this.head1DelayMeasureUnit.ValueChanged += new EventHandler(this.head1DelayMeasureUnit_ValueChanged);
			// 
			// titlePictureBox
			// 
			this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_delay;
			resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
			this.titlePictureBox.Name = "titlePictureBox";
			this.titlePictureBox.TabStop = false;
			// 
			// titleLabel
			// 
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			// 
			// head1Label
			// 
			resources.ApplyResources(this.head1Label, "head1Label");
			this.head1Label.Name = "head1Label";
			// 
			// head2DelayMeasureUnit
			// 
			resources.ApplyResources(this.head2DelayMeasureUnit, "head2DelayMeasureUnit");
			this.head2DelayMeasureUnit.InchesValue = 0D;
			this.head2DelayMeasureUnit.Name = "head2DelayMeasureUnit";
			this.head2DelayMeasureUnit.ValueChanged += new EventHandler(this.head2DelayMeasureUnit_ValueChanged);
			// 
			// head3DelayMeasureUnit
			// 
			resources.ApplyResources(this.head3DelayMeasureUnit, "head3DelayMeasureUnit");
			this.head3DelayMeasureUnit.InchesValue = 0D;
			this.head3DelayMeasureUnit.Name = "head3DelayMeasureUnit";
			// 
			// head4DelayMeasureUnit
			// 
			resources.ApplyResources(this.head4DelayMeasureUnit, "head4DelayMeasureUnit");
			this.head4DelayMeasureUnit.InchesValue = 0D;
			this.head4DelayMeasureUnit.Name = "head4DelayMeasureUnit";
			// 
			// head2Label
			// 
			resources.ApplyResources(this.head2Label, "head2Label");
			this.head2Label.Name = "head2Label";
			// 
			// head3Label
			// 
			resources.ApplyResources(this.head3Label, "head3Label");
			this.head3Label.Name = "head3Label";
			// 
			// head4Label
			// 
			resources.ApplyResources(this.head4Label, "head4Label");
			this.head4Label.Name = "head4Label";
			// 
			// buildTimeLabel
			// 
			resources.ApplyResources(this.buildTimeLabel, "buildTimeLabel");
			this.buildTimeLabel.Name = "buildTimeLabel";
			// 
			// buildTimeValueLabel
			// 
			resources.ApplyResources(this.buildTimeValueLabel, "buildTimeValueLabel");
			this.buildTimeValueLabel.Name = "buildTimeValueLabel";
			// 
			// readBuildTimeTimer
			// 
			this.readBuildTimeTimer.Interval = 500;
			this.readBuildTimeTimer.Tick += new EventHandler(this.readBuildTimeTimer_Tick);
			// 
			// PrinterSetting_PrintDelay
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.buildTimeValueLabel);
			this.Controls.Add(this.buildTimeLabel);
			this.Controls.Add(this.head4DelayMeasureUnit);
			this.Controls.Add(this.head3DelayMeasureUnit);
			this.Controls.Add(this.head2DelayMeasureUnit);
			this.Controls.Add(this.head4Label);
			this.Controls.Add(this.head3Label);
			this.Controls.Add(this.head2Label);
			this.Controls.Add(this.head1Label);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.titlePictureBox);
			this.Controls.Add(this.head1DelayMeasureUnit);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrinterSetting_PrintDelay";
			((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Keeps head 1's delay no larger than head 2's: with head 2 at 2.50 in, entering 3.00 for
		/// head 1 raises head 2 to 3.00. Heads 3 and 4 are not linked.
		/// </summary>
		private void head1DelayMeasureUnit_ValueChanged(object sender, EventArgs e)
		{
			if (_printer.Heads > 1)
			{
				if (head1DelayMeasureUnit.InchesValue > head2DelayMeasureUnit.InchesValue)
				{
					head2DelayMeasureUnit.InchesValue = head1DelayMeasureUnit.InchesValue;
				}
			}
		}

		/// <summary>
		/// The mirror rule: lowering head 2 below head 1 pulls head 1 down to match.
		/// </summary>
		private void head2DelayMeasureUnit_ValueChanged(object sender, EventArgs e)
		{
			if (_printer.Heads > 1)
			{
				if (head1DelayMeasureUnit.InchesValue > head2DelayMeasureUnit.InchesValue)
				{
					head1DelayMeasureUnit.InchesValue = head2DelayMeasureUnit.InchesValue;
				}
			}
		}

		/// <summary>
		/// Every 500 ms, queues a build-time request only if one is not already waiting, then
		/// starts job execution.
		/// </summary>
		private void readBuildTimeTimer_Tick(object sender, EventArgs e)
		{
			if (Host.Settings.ShowMessageBuildTime)
			{
				List<PrinterJob> jobList = new List<PrinterJob>();
				var job = new PrinterJob(PrinterJobTypeEnum.GetBuildTimeJob);
				job.JobCompletedEvent += ReadBuildTimeJob_JobCompletedEvent;
				jobList.Add(job);

				_printer.PrinterConnection.AddJobsIfNotExists(jobList, false);
				_printer.PrinterConnection.ExecutePrinterJob(null, false);
			}
		}


		public override void InitializeInternal(PrinterModel printer, PropertyList props, params object[] args)
		{
			int headCount;
			
			// Heads beyond the count returned here are hidden, and their delays are neither shown
			// nor converted.
			headCount = _printer.GetNormalizedHeadCount();
			_headCountFromDelayValue = _printer.Heads;
			_delays = new int[headCount];

			headLabels = new Label[] { head1Label, head2Label, head3Label, head4Label };
			headDelayMeasureUnitControls = new UcMeasureUnit[] { head1DelayMeasureUnit, head2DelayMeasureUnit, head3DelayMeasureUnit, head4DelayMeasureUnit };

			// Fallback range in inches, used when the printer has no configuration.
			double minValue = 0.010d;
			double maxValue = 25.0d;
			if (printer != null && printer.Configuration != null)
			{
				// Limits are stored in dots and divided by the first head's DPI. For example, a
				// max_width of 65535 at 600 dpi gives about 109.2 in. The minimum never drops
				// below 0.01 in.
				minValue = (printer.PrinterType.MinPrintDelay / printer.Printheads[0].GetPrintheadType().DpiX);
				if (minValue < 0.01d) minValue = 0.01d;

				maxValue = printer.Configuration.GetDoubleProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "max_width", 65535d) / printer.Printheads[0].GetPrintheadType().DpiX;
			}

			for (int i = 0; i < headLabels.Length; i++)
			{
				headLabels[i].Text = ThisUtils.GetResourceString("OPERATOR_HEAD_NO_LABEL", new object[] { i + 1 });
				headLabels[i].Visible = (i < headCount);
				headDelayMeasureUnitControls[i].Visible = (i < headCount);

				headDelayMeasureUnitControls[i].SetRange(minValue, maxValue, 2);
			}

			// Reserves room for the build-time row, which is the label height plus 15 px, only
			// when it is shown.
			int buildTimeHeight = 0;
			if (Host.Settings.ShowMessageBuildTime)
			{
				buildTimeHeight = buildTimeLabel.Height + 15;
			}

			// Clamped to the four controls, so the panel ends at the bottom of the last visible
			// head label.
			int lastEnabledControl = headCount;
			if (headCount >= headDelayMeasureUnitControls.Length)
			{
				lastEnabledControl = headDelayMeasureUnitControls.Length;
			}
			this.Height = (headLabels[lastEnabledControl - 1].Bottom) + buildTimeHeight;

			// Both build-time labels share one row at the bottom, positioned with the value
			// label's height.
			buildTimeLabel.Location = new Point(buildTimeLabel.Location.X, this.Height - buildTimeValueLabel.Height);
			buildTimeValueLabel.Location = new Point(buildTimeValueLabel.Location.X, this.Height - buildTimeValueLabel.Height);

			buildTimeLabel.Visible = Host.Settings.ShowMessageBuildTime;
			buildTimeValueLabel.Visible = Host.Settings.ShowMessageBuildTime;

			buildTimeLabel.Text = ThisUtils.GetResourceString("OPERATOR_SETTINGS_LASTBUILDTIME");
			titleLabel.Text = ThisUtils.GetResourceString("OPERATOR_SETTINGS_DELAY");
		}

		public override IList<PrinterJob> PrepareRetrieveDataJobList()
		{
			List<PrinterJob> jobList = new List<PrinterJob>();

			var job = new PrinterJob(PrinterJobTypeEnum.GetPrintBufferEncoderDividerJob);
			job.JobCompletedEvent += GetEncoderDividerJob_JobCompletedEvent;
			jobList.Add(job);

			job = new PrinterJob(PrinterJobTypeEnum.GetEncoderStatusJob);
			job.JobCompletedEvent += GetEncoderStatusJob_JobCompletedEvent;
			jobList.Add(job);

			job = new PrinterJob(PrinterJobTypeEnum.GetPrintDelayJob);
			job.JobCompletedEvent += GetPrintDelayJob_JobCompletedEvent;
			jobList.Add(job);

			return jobList;
		}

		/// <summary>
		/// Sends exactly as many delays as the printer reported, and pads extra heads with the last
		/// known value. For example, _delays {120, 150} with 4 reported heads sends {120, 150, 150,
		/// 150}. If the printer reports fewer heads, only the leading entries are sent.
		/// </summary>
		public override IList<PrinterJob> PrepareApplyDataJobList()
		{
			List<PrinterJob> jobList = new List<PrinterJob>();

			int[] delaysToApply = new int[_headCountFromDelayValue];
			for (int i = 0; i < _headCountFromDelayValue; i++)
			{
				if (i < _delays.Length) delaysToApply[i] = _delays[i]; else delaysToApply[i] = delaysToApply[i - 1];
			}

			var job = new PrinterJob(PrinterJobTypeEnum.SetPrintDelayJob, delaysToApply);
			jobList.Add(job);

			return jobList;
		}

		/// <summary>
		/// Converts each inch value to dots at the DPI from the encoder divider when it is nonzero,
		/// otherwise at the head's native DPI, rounded to a whole number just as UpdateUI does, so
		/// a loaded value survives the round trip. For example, 0.5 in at 300 dpi gives 150 dots.
		/// No validation is done, so this always returns true.
		/// </summary>
		public override bool GetUIData(bool prompt)
		{
			double dpi = _printer.Printheads[0].GetPrintheadType().DpiX;
			if (_encoderDivider != 0)
			{
				dpi = PrinterConfigurationHelper.CalculateDPI(_printer.Printheads[0].GetPrintheadType(), _encoderDivider);
			}
			dpi = Math.Round(dpi, 0);

			for (int i = 0; i < _delays.Length; i++)
			{
				_delays[i] = (int)Math.Round(headDelayMeasureUnitControls[i].InchesValue * dpi, 0);
			}

			return true;
		}

		/// <summary>
		/// Job completion may arrive off the UI thread, so the handler re-invokes itself on the
		/// form's thread. It then unsubscribes, so it handles a job only once. A failed job leaves
		/// the state and the UI untouched.
		/// </summary>
		private void GetEncoderStatusJob_JobCompletedEvent(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler(GetEncoderStatusJob_JobCompletedEvent), new object[] { sender, e });
				return;
			}

			PrinterJob job = sender as PrinterJob;
			if (job != null)
			{
				job.JobCompletedEvent -= this.GetEncoderStatusJob_JobCompletedEvent;
				if (job.Succeeded)
				{
					try
					{
						// Any positive output counts as encoder on. A cast failure is reported to
						// the user, and the UI still refreshes.
						_encoderOn = ((int)job.Output > 0);
					}
					catch (Exception ex)
					{
						GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}", ex.Message, job.Output));
					}

					UpdateUI();
				}
			}
		}

		private void GetEncoderDividerJob_JobCompletedEvent(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler(GetEncoderDividerJob_JobCompletedEvent), new object[] { sender, e });
				return;
			}

			PrinterJob job = sender as PrinterJob;
			if (job != null)
			{
				job.JobCompletedEvent -= this.GetEncoderDividerJob_JobCompletedEvent;
				if (job.Succeeded)
				{
					try
					{
						// if the encoder divider is set, it is used to calculate the head's DPI instead of the system resolution
						_encoderDivider = (int)job.Output;
					}
					catch (Exception ex)
					{
						GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}", ex.Message, job.Output));
					}

					// Refreshes the UI because the divider changes the DPI used to display delays
					// that may already be loaded.
					UpdateUI();
				}
			}
		}

		private void GetPrintDelayJob_JobCompletedEvent(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler(GetPrintDelayJob_JobCompletedEvent), new object[] { sender, e });
				return;
			}

			PrinterJob job = sender as PrinterJob;
			if (job != null)
			{
				job.JobCompletedEvent -= this.GetPrintDelayJob_JobCompletedEvent;
				if (job.Succeeded)
				{
					try
					{
						// Fills every slot with max_width first, so a head the printer gives no
						// value for shows that maximum.
						int defaultDelay = (int)_printer.Configuration.GetDoubleProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "max_width", 65535d);

						for (int i = 0; i < _delays.Length; i++)
						{
							_delays[i] = defaultDelay;
						}

						int[] delays = job.Output as int[];

						if (delays != null)
						{
							// Records the printer's own count for the apply step, but copies only
							// as many values as there are visible slots.
							_headCountFromDelayValue = delays.Length;

							for (int i = 0; i < _headCountFromDelayValue; i++)
							{
								if (i < _delays.Length)
								{
									_delays[i] = delays[i];
								}
							}
						}
					}
					catch (Exception ex)
					{
						GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}", ex.Message, job.Output));
					}

					UpdateUI();

					// Polling starts only after delays load successfully, and only when the
					// build-time setting is on.
					readBuildTimeTimer.Enabled = Host.Settings.ShowMessageBuildTime;
				}
			}
		}

		private void ReadBuildTimeJob_JobCompletedEvent(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler(ReadBuildTimeJob_JobCompletedEvent), new object[] { sender, e });
				return;
			}

			PrinterJob job = sender as PrinterJob;
			if (job != null)
			{
				job.JobCompletedEvent -= this.ReadBuildTimeJob_JobCompletedEvent;
				if (job.Succeeded)
				{
					// The build time from the printer is shown as whole milliseconds.
					buildTimeValueLabel.Text = (int)job.Output + " ms";
				}
			}
		}

		/// <summary>
		/// Turns the stored dots back into inches at the effective DPI. For example, 150 dots at
		/// 300 dpi shows 0.5 in.
		/// </summary>
		private void UpdateUI()
		{
			// DPI calculation for the encoder vs non-encoder scenario
			double displayedDPI = _printer.Printheads[0].GetPrintheadType().DpiX;
			
			if(_encoderDivider != 0)
			{
				displayedDPI = PrinterConfigurationHelper.CalculateDPI(_printer.Printheads[0].GetPrintheadType(), _encoderDivider);
			}

			// Heads are written from the last to the first.
			for (int i = _delays.Length - 1; i >= 0; i--)
			{
				// The divisor is rounded to a whole dpi, and GetUIData uses the same rounded
				// dpi when converting back.
				headDelayMeasureUnitControls[i].InchesValue = (_delays[i] / Math.Round(displayedDPI, 0));
			}
		}

		/// <summary>
		/// Disposing the components container also disposes the build-time timer created with it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}

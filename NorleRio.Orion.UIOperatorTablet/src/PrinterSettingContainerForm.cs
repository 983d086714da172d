using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;
using System.Diagnostics;

namespace NorleRio.Orion.UIOperatorTablet
{
	/// <summary>
	/// Dynamic printer setting window based on N-in-1 child panels
	/// </summary>
	public partial class PrinterSettingContainerForm : OrionFormBase, IProgressMonitor, IPrinterSettingParent
	{
		#region Constant
		/// <summary>
		/// [in property key][bool][default: false] - Whether show close button instead of cancel button
		/// </summary>
		public const string PROP_CLOSEBUTTON = "CloseButton";
		/// <summary>
		/// [in property key][bool][default: false] - Do not show any button
		/// </summary>
		public const string PROP_NOBUTTON = "NoButton";
		/// <summary>
		/// [in property key][bool][default: false] - Do not show apply button
		/// </summary>
		public const string PROP_NOAPPLYBUTTON = "NoApplyButton";
		/// <summary>
		/// [in property key][bool][default: false] - make the form resizable
		/// </summary>
		public const string PROP_RESIZABLE = "Resizable";
		/// <summary>
		/// [in property key][bool][default: false] - maximize the form when it shown
		/// </summary>
		public const string PROP_MAXIMIZED = "Maximized";
		/// <summary>
		/// [in property key][bool][default: false] - make form do not has default button
		/// </summary>
		public const string PROP_NODEFAULTBUTTON = "NoDefaultButton";
		/// <summary>
		/// [in property key][bool][default: true] - Whether this dialog requires connection
		/// </summary>
		public const string PROP_CONNECTREQUIRED = "ConnRequired";
		#endregion

		#region Member
		
		PrinterModel _printer;
		IPrinterSettingPanel _settingPanel;
		int _waitingJobId = -1;
		int disconnected = 0;
		PropertyList _initParams = new PropertyList();
		bool _pendingCloseRequest = false;
		bool _okClicked = false;
		ExecutionCompleteProcessEnum _processOnComplete = ExecutionCompleteProcessEnum.Unknown;
		bool _jobFailure = false;
		Control _lastEnteredControl = null;
		int _keyboardProcessId = -1;//store real touch keyboard process id.

		#endregion

		#region Operation
        /// <summary>
        /// Constructor.
        /// </summary>
		public PrinterSettingContainerForm()
		{
			InitializeComponent();
		}

		#region public method
        /// <summary>
        /// Initiate the container form with the specified setting panel.
        /// </summary>
        /// <param name="settingPanel">Specified setting panel.</param>
        /// <param name="args">Printer model and window title.</param>
        /// <returns></returns>
		public bool Initialize(IPrinterSettingPanel settingPanel, params object[] args)
		{
			_printer = args[0] as PrinterModel;
            this.Text = args[1] as string;
            if(_printer!=null)
            _printer.PrinterConnection.PrinterDisconnectedHandler += new EventHandler(PrinterConnection_PrinterDisconnectedHandler);
            _settingPanel = settingPanel;
			// The panel fills _initParams here, so every property read below reflects what the
			// panel asked for, not what the caller passed.
			_settingPanel.Initialize(_printer, _initParams);

			ApplyRightToLeftLayoutForForm(_settingPanel as Form);

			bool closeInsteadOfCancel = _initParams.GetBoolProperty(PROP_CLOSEBUTTON, false);
			bool noButton = _initParams.GetBoolProperty(PROP_NOBUTTON, false);
			bool noApplyButton = _initParams.GetBoolProperty(PROP_NOAPPLYBUTTON, false);
            bool resizable = _initParams.GetBoolProperty(PROP_RESIZABLE, false);
            bool connRequired = _initParams.GetBoolProperty(PROP_CONNECTREQUIRED, true);
			if (_initParams.GetBoolProperty(PROP_NODEFAULTBUTTON, false))
			{
				this.AcceptButton = null;
				this.okButton.DialogResult = DialogResult.None;
			}

			// Apply is hidden whenever all buttons are hidden or Close replaces Cancel, whatever
			// PROP_NOAPPLYBUTTON says.
			noApplyButton |= (noButton || closeInsteadOfCancel);

			this.okButton.Visible = !closeInsteadOfCancel;			
			this.applyButton.Visible = !noApplyButton;
			this.cancelButton.Text = ThisUtils.GetResourceString(
				closeInsteadOfCancel ? "BUTTONTEXT_CLOSE" : "BUTTONTEXT_CANCEL");
			this.okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
			this.applyButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_APPLY");

			if (noButton)
			{
				okButton.Visible = cancelButton.Visible = applyButton.Visible = false;
				// With no buttons, the form is cut off at the top of the button row and that row
				// shrinks to 1 so it takes no visible space.
				this.Height = okButton.Top;
				mainTableLayoutPanel.RowStyles[1].Height = 1f;
			}

			Form settingForm = settingPanel as Form;

			#region Window resizing
			// Scaling is turned off before the size is measured so the pad computed below uses the
			// panel's designed size.
			settingForm.AutoScaleMode = AutoScaleMode.None;

			// The form grows by however much the panel exceeds the placeholder, e.g. a 600 wide
			// panel in a 400 wide childPanel adds 200 to the form width. A smaller panel gives a
			// negative pad and shrinks the form.
			int childPanelPadWidth = settingForm.Size.Width - Math.Max(childPanel.Width, childPanel.MinimumSize.Width);
			int childPanelPadHeight = settingForm.Size.Height - Math.Max(childPanel.Height, childPanel.MinimumSize.Height);
			this.Size = new Size(this.Width + childPanelPadWidth, this.Height + childPanelPadHeight);
			#endregion

			ThisUtils.DisplayPanelChildWithOriginalSizeIn(settingForm, childPanel.Controls);

			foreach (Control ctrl in childPanel.Controls)
			{
				AttachTextBoxEnterHandler(ctrl);
			}

			if (resizable)
			{
				settingForm.Dock = DockStyle.Fill;
				this.FormBorderStyle = FormBorderStyle.Sizable;
			}

			#region Touch Keyboard
			if (Host.IsTabletPC)
			{
				if (ExistKeyboardInputControl(childPanel))
				{
					touchKeyboardCheckBox.Visible = true;
					// The keyboard checkbox is excluded so that clicking it does not become the
					// control that gets focus back.
					AttachEnterEventForControl(childPanel, new Control[] { touchKeyboardCheckBox });
				}
				else
				{
					touchKeyboardCheckBox.Visible = false;
				}
			}
			else
			{
				touchKeyboardCheckBox.Visible = false;
			}
			#endregion

            if (connRequired && !_printer.PrinterConnection.IsConnected())
			{
			}

			return true;
		}

		
		void AttachTextBoxEnterHandler(Control ctrl)
		{
			if (ctrl is TextBox || ctrl is NumericUpDown)
			{
				ctrl.Enter += new EventHandler(textBox_Enter);
			}
			else if (ctrl.Controls != null && ctrl.Controls.Count > 0)
				{
					foreach (Control sub in ctrl.Controls)
					{
						AttachTextBoxEnterHandler(sub);
					}
				}
		}
		void textBox_Enter(object sender, EventArgs e)
		{
			if (sender is TextBox)
			{
				TextBox t = sender as TextBox;
				t.SelectAll();
			}
			else
				if (sender is NumericUpDown)
				{
					NumericUpDown n = sender as NumericUpDown;
					// NumericUpDown has no SelectAll, so the whole text is selected by range
					// instead.
					n.Select(0, n.Text.Length);
				}
		}

		public void EnableOKButton(bool enabled)
		{
			okButton.Enabled = enabled;
		}

		public void NotifyToClose()
		{
			// Closing is only flagged here. The timer tick does the actual Close, so a close
			// requested from a job or disconnect handler never runs inside that handler.
			_pendingCloseRequest = true;
		}

		public void InvokeApplyButton(object sender, EventArgs e)
		{
			// BeginInvoke queues the click, so it runs after the caller's current event has
			// finished.
			BeginInvoke(new EventHandler(applyButton_Click), sender);
		}

		public void InvokeOKButton(object sender, EventArgs e)
		{
			BeginInvoke(new EventHandler(okButton_Click), sender);
		}
		#endregion

		#region Response to Action

		void PrinterSettingContainerForm_Shown(object sender, EventArgs e)
		{
			timerCheckClose.Interval = 200;
			timerCheckClose.Enabled = true;

			if (_initParams.GetBoolProperty(PROP_MAXIMIZED, false))
			{
				if (this.Owner != null)
				{
					Rectangle rectParent = this.Owner.Bounds;
					// The maximized form covers the owner's bounds less 48 pixels of height.
					rectParent.Height -= 48;
					this.Bounds = rectParent;
				}
			}

			// Mono's ShowDialog disables every other open Form, the embedded panel too; panels that read nothing stay usable.
			(_settingPanel as Control).Enabled = true;
			// Retrieve printer data
			RetrieveDataFromPrinter(ExecutionCompleteProcessEnum.CloseOnFailure);
		}

		private void PrinterSettingContainerForm_FormClosed(object sender, FormClosedEventArgs e)
		{
            if(_printer!=null)
            _printer.PrinterConnection.PrinterDisconnectedHandler -= new EventHandler(PrinterConnection_PrinterDisconnectedHandler);
            if (_settingPanel != null)
			{
				// The keyboard is closed before the panel is disposed, while _keyboardProcessId
				// still holds the process this form started.
				CloseTouchKeyboard();
				
				Form settingForm = _settingPanel as Form;
				if (settingForm != null)
				{
					settingForm.Close();
					settingForm.Dispose();
				}
			}
		}

		void okButton_Click(object sender, EventArgs e)
		{
			if (_settingPanel.GetUIData(true))
			{
				ApplyDataToPrinter(ExecutionCompleteProcessEnum.CloseOnSuccess);
				_okClicked = true;
			}
			else
			{
				// Failed validation keeps the dialog open and leaves nothing to report on close.
				this.DialogResult = DialogResult.None;
				_okClicked = false;
			}
		}

		void applyButton_Click(object sender, EventArgs e)
		{
			if (_settingPanel.GetUIData(true))
			{
				ApplyDataToPrinter(ExecutionCompleteProcessEnum.Nothing);
				// Apply also sets _okClicked, so a later close after a successful Apply still
				// shows the result and returns OK.
				_okClicked = true;
			}
		}

		private void timerCheckClose_Tick(object sender, EventArgs e)
		{
			if (_pendingCloseRequest)
			{
				// The timer stops before Close so a later tick cannot call Close a second time.
				timerCheckClose.Enabled = false;
				if (_okClicked)
				{
					_settingPanel.ShowResult();
					DialogResult = DialogResult.OK;
				}
				Close();
			}
		}

		private void touchKeyboardCheckBox_GotFocus(object sender, EventArgs e)
		{
			bool isKeyboardRunning = IsTouchKeyboardRunning();
			if (touchKeyboardCheckBox.Checked && !isKeyboardRunning) //touch keboard is not run while checkbox is checked
			{
				// Unchecking raises CheckedChanged, which calls CloseTouchKeyboard and resets the
				// stored process id.
				touchKeyboardCheckBox.Checked = isKeyboardRunning;
			}
		}

		private void touchKeyboardCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (touchKeyboardCheckBox.Checked)
			{
				OpenTouchKeyboard();
			}
			else
			{
				CloseTouchKeyboard();
			}
		}

		private void PrinterConnection_PrinterDisconnectedHandler(object sender, EventArgs e)
		{
            // Only the first disconnect is handled. The check runs before marshalling, so repeat
            // notifications from other threads are dropped early.
            if (disconnected > 0) return;
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler(PrinterConnection_PrinterDisconnectedHandler), sender, e);
				return;
			}

			disconnected++;
			
			EnableWindowExceptCancelButton(false);
			GeneralUtility.ShowError(this, ThisUtils.GetResourceString("SETTING_ERROR_DISCONNECTNOTIFY"));
			NotifyToClose();
		}
		#endregion

		#endregion

		#region Printer Operation

		/// <summary>
		/// Indicate the process to do when the execution of printer jobs is completed
		/// </summary>
		protected enum ExecutionCompleteProcessEnum
		{
			Unknown = -1,
			Nothing = 0,
			CloseOnFailure = 1,
			CloseOnSuccess = 2
		}

		void RetrieveDataFromPrinter(ExecutionCompleteProcessEnum processOnComplete)
		{
			_jobFailure = false;

			IList<PrinterConnectionModel.PrinterJob> jobList = _settingPanel.PrepareRetrieveDataJobList();
			// With an empty job list nothing runs and the form stays open with its controls
			// enabled, even for CloseOnFailure.
			if (jobList != null && jobList.Count > 0)
			{
				ExecutePrinterJobList(jobList, processOnComplete);
			}
		}

		void ApplyDataToPrinter(ExecutionCompleteProcessEnum processOnComplete)
		{
			IList<PrinterConnectionModel.PrinterJob> jobList = _settingPanel.PrepareApplyDataJobList();
			if (jobList != null && jobList.Count > 0)
			{
				ExecutePrinterJobList(jobList, processOnComplete);
			}
			else if (processOnComplete == ExecutionCompleteProcessEnum.CloseOnSuccess)
			{
				this.Close();
			}
		}



		void EnableWindowExceptCancelButton(bool enabled)
		{
			if (_settingPanel != null)
				(_settingPanel as Control).Enabled = enabled;
			// Hidden buttons are not touched, so they keep whatever enabled state they already
			// had.
			if (applyButton.Visible)
				applyButton.Enabled = enabled;
			if (okButton.Visible)
				okButton.Enabled = enabled;
		}

		void ExecutePrinterJobList(IList<PrinterConnectionModel.PrinterJob> jobList, ExecutionCompleteProcessEnum processOnComplete)
		{
			this.Cursor = Cursors.WaitCursor;
			EnableWindowExceptCancelButton(false);
			this.Update();

			// A close request left over from an earlier batch is cleared so it cannot close the
			// form while this batch runs.
			_pendingCloseRequest = false;
			_processOnComplete = processOnComplete;
			_jobFailure = false;

			// The batch counts as finished when the job with the last list entry's id reports.
			// Earlier jobs only report errors.
			_waitingJobId = jobList[jobList.Count - 1].JobId;
			foreach (PrinterConnectionModel.PrinterJob printerJob in jobList)
			{
				// Every job uses this form as its monitor, so IsCanceled reports the batch's
				// failure state to them.
				printerJob.Monitor = this;
				printerJob.JobCompletedEvent += GeneralJob_JobCompletedEvent;
			}
			_printer.PrinterConnection.AddJobs(jobList);
			_printer.PrinterConnection.ExecutePrinterJob(null, false);
		}

		void GeneralJob_JobCompletedEvent(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				// Invoke, not BeginInvoke, so the calling thread waits until the UI thread has
				// handled this completion.
				Invoke(new EventHandler(GeneralJob_JobCompletedEvent), sender, e);
				return;
			}

			PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
			if (job != null)
			{
				// Each job is unhooked as it reports, so a job's completion is handled only once.
				job.JobCompletedEvent -= GeneralJob_JobCompletedEvent;

				if (!job.Succeeded || !job.IsCommandResultSuccess)
				{
                    // A job that ran but returned a failed command result shows its message
                    // without counting as a failure. This flag follows the latest reporting job,
                    // not the worst one.
                    _jobFailure = !job.Succeeded;

					if (!string.IsNullOrEmpty(job.CommandResultUIMessage))
					{
                        GeneralUtility.ShowError(this, job.CommandResultUIMessage, job.Title);
					}

				}

				// Only the final job restores the cursor, re-enables the window and decides about
				// closing.
				if (job.JobId == _waitingJobId)
				{
					this.Cursor = Cursors.Default;
                    
					EnableWindowExceptCancelButton(true);
					// CloseOnFailure closes when the flag was set by the last reporting job.
					// CloseOnSuccess looks only at the final job's Succeeded.
					if ((_processOnComplete == ExecutionCompleteProcessEnum.CloseOnFailure && _jobFailure)
						|| (_processOnComplete == ExecutionCompleteProcessEnum.CloseOnSuccess && job.Succeeded))
					{
						_pendingCloseRequest = true;
					}

					if (_okClicked)
					{
						// The panel is told about the final job's outcome only.
						_settingPanel.NotifySettingApplied(job.Succeeded);
					}
				}
			}
		}

		#endregion

		#region Keyboard 

		/// <summary>
		/// Determine whether the parameter is a keyboard input control or not
		/// </summary>
		/// <param name="control">control to be check</param>
		/// <returns>true if is keyboard input control.</returns>
		private bool IsKeyboardInputControl(Control control)
		{
			return control is TextBox
				|| control is NumericUpDown
				|| control is DateTimePicker
				|| control is ComboBox && (control as ComboBox).DropDownStyle != ComboBoxStyle.DropDownList;
		}

		/// <summary>
		/// Determine whether exist keyboard input control in the input controls
		/// </summary>
		/// <param name="control">control to be check</param>
		/// <returns>true if exist keyboard input control.</returns>
		private bool ExistKeyboardInputControl(Control control)
		{
			if (IsKeyboardInputControl(control))
				return true;

			foreach (Control subControl in control.Controls)
			{
				if (ExistKeyboardInputControl(subControl))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Attach enter control event handler on input control for focus recover.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="exceptedControl"></param>
        private void AttachEnterEventForControl(Control control, Control[] exceptedControl)
        {
            if (IsKeyboardInputControl(control) && Array.IndexOf<Control>(exceptedControl, control) < 0)
            {
                control.Enter += (sender, e) =>
                {
                    _lastEnteredControl = (Control)sender;
                };
            }

            foreach (Control subControl in control.Controls)
            {
                AttachEnterEventForControl(subControl, exceptedControl);
            }
        }

		/// <summary>
		/// Close touch keyboard
		/// </summary>
		private void CloseTouchKeyboard()
		{
			GeneralUtility.CloseTouchKeyboard(_keyboardProcessId);
			_keyboardProcessId = -1;
		}

		/// <summary>
		/// Check whether touch keyboard is running,
		/// NOTE: this method can not check touch keyboard run from system shortcut.
		///				only check self run touch keyboard
		/// </summary>
		/// <returns></returns>
		private bool IsTouchKeyboardRunning()
		{
			Process[] processes = System.Diagnostics.Process.GetProcesses();
			foreach (Process process in processes)
			{
				// A process named TabTip counts as running even if this form did not start it, as
				// does the process whose id this form stored.
				if (process.ProcessName == "TabTip" || process.Id == _keyboardProcessId)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Open touch keyboard and try to set focus back to last entered input control
		/// </summary>
		private void OpenTouchKeyboard()
		{
			// Any keyboard this form started earlier is closed first so only one stored process id
			// is ever tracked.
			if (_keyboardProcessId != -1)	//previous touchkeyboard may be killed by shortcut or opened by focus gained.
			{
				CloseTouchKeyboard();
			}
			_keyboardProcessId = GeneralUtility.OpenTouchKeyboard();
			// Opening the keyboard follows a click on the checkbox, so focus is sent back to the
			// last input control that had it.
			if (_lastEnteredControl != null && _lastEnteredControl.CanFocus)
			{
				_lastEnteredControl.Focus();
			}
		}
		#endregion



		#region IProgressMonitor Members

		public void ShowUI(System.Windows.Forms.IWin32Window owner)
		{
			throw new NotSupportedException();
		}

		public bool IsReady()
		{
			return true;
		}

		public bool IsCanceled()
		{
			// A failed job makes the monitor report cancellation until the next batch resets
			// _jobFailure.
			return _jobFailure;
		}

		public bool IsPaused()
		{
			return false;
		}

		public void SetJobProgress(int progress, string status, object data, string jobId = null)
		{
		}

		public void SetJobCompleted(ProcessCompleteTypeEnum completeFlag, object data, string jobId = null)
		{
		}

		#endregion
	}
}

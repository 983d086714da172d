/*
 * Lets the operator pick one detected printer from a list and start or stop operator mode on the
 * selected printers. A refresh, run once when the form is shown and again from the refresh button,
 * starts detection in the background; its completion event filters the results on the UI thread,
 * refills and re-sorts the list, and queues a job per printer to read its operator mode, whose
 * completion handler fills the OperatorMode cell. The start and stop buttons queue set-mode jobs
 * the same way. OK resolves the selection through GetUIData, and the caller reads the printer and
 * its last known mode through GetData.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
	public partial class PrinterSelectorForm : OrionFormBase, IDataSelectorUI
	{
		// The index of the Status column in the list view, used in ListView.SubItems[].
		private const int StatusIconColumnIndex = 0;

		// The index of the Printer column in the list view, used in ListView.SubItems[].
		private const int PrinterNameColumnIndex = 1;

		// The index of the Type column in the list view, used in ListView.SubItems[].
		private const int PrinterTypeColumnIndex = 2;

		// The index of the SerialNo column in the list view, used in ListView.SubItems[].
		private const int PrinterSerialNoColumnIndex = 3;

		// The index of the IpAddressColumnIndex column in the list view, used in ListView.SubItems[].
		private const int IpAddressColumnIndex = 4;

		// The index of the OperatorMode column in the list view, used in ListView.SubItems[].
		private const int OperatorModeColumnIndex = 5;

		// Store the detected printer list.
		private List<PrinterDetectData> _printerDetectDataList = null;

		// The printer or printer list (list contains only 1 printer) object user selected.
		// If found a suitable printer, the printer will be returned to the invoking method by the GetData method.
		private PrinterModel _selectedPrinter = null;

		// Store the system operator mode after user selects it in the combo box.
		private PrinterOperatorModeEnum _inOperatorMode = PrinterOperatorModeEnum.None;

		// Always show all online printers.
		private bool _showAllOnlinePrinter;

		// Remember the last clicked column (1-based column number, negative means descending order).
		private int _lastClickedColumn = Int32.MaxValue;

		//===========================================================================
		// PrinterSelectorForm
		//===========================================================================
		public PrinterSelectorForm()
		{
			InitializeComponent();
		} // PrinterSelectorForm


		//===========================================================================
		// PrinterSelectorForm_Load
		//===========================================================================
		private void PrinterSelectorForm_Load(object sender, EventArgs e)
		{
			// Double buffering reduces flicker while the list is cleared and refilled.
			GeneralUtility.SetControlDoubleBuffered(printersListView);

			// The operator mode buttons stay hidden and OK stays disabled until a selection change
			// decides whether any selected printer supports operator mode.
			startOperatorModeButton.Visible = false;
			stopOperatorModeButton.Visible = false;
			okButton.Enabled = false;
		} // PrinterSelectorForm_Load


		//===========================================================================
		// PrinterSelectorForm_Shown
		//===========================================================================
		private void PrinterSelectorForm_Shown(object sender, EventArgs e)
		{
			// Process all messages currently in the message queue.
			Update();

			// Refresh the detected printer list.
			refreshButton_Click(this, null);
		} // PrinterSelectorForm_Shown


		//===========================================================================
		// startOperatorModeButton_Click
		//===========================================================================
		private void startOperatorModeButton_Click(object sender, EventArgs e)
		{
			// Multiple selection is allowed here; on no selection GetSelectedPrinters has already
			// shown an error and returns an empty list, so nothing happens.
			List<PrinterModel> printers = GetSelectedPrinters(true);
			if(printers.Count > 0)
			{
				// Set when any selected printer supports SelectOperatorMode; such printers get a
				// mode chooser, the others only a yes/no prompt that means SystemOperator.
				bool noUI = false;
				foreach(PrinterModel myPrinter in printers)
				{
					if(myPrinter.IsFeatureSupported(PrinterFeatureEnum.SelectOperatorMode))
					{
						noUI = true;
						break;
					}
				}

				PrinterOperatorModeEnum mode = PrinterOperatorModeEnum.None;
				if(noUI)
				{
					mode = SelectPrinterOperatorMode(printers);
				}
				else
				{
					if(GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("SELECTPRINTER_WARNING_STARTOPERATORMODE"),false,null))
					{
						mode = PrinterOperatorModeEnum.SystemOperator;						
					}
				}

				// None means the user cancelled the chooser or answered no, so no job is sent.
				if(mode != PrinterOperatorModeEnum.None)
				{
					// Blanking the cells first keeps an old mode from showing until the set job
					// completes and writes the new one.
					ClearPrintersOperatorModeStatus(printers);
					StartStopPrintersOperatorMode(printers, mode);
				}
			}
		} // startOperatorModeButton_Click


		//===========================================================================
		// SelectPrinterOperatorMode
		//===========================================================================
		private PrinterOperatorModeEnum SelectPrinterOperatorMode(IList<PrinterModel> printers)
		{
			// Preselects the first printer's current mode in the chooser; None or Ready are not
			// choices to start into, so they fall back to SystemOperator, as does an empty list.
			PrinterOperatorModeEnum validMode = PrinterOperatorModeEnum.SystemOperator;
			if(printers.Count > 0)
			{
				validMode = printers[0].PrinterConnection.StatusData.PrinterOperatorMode;
			}
			if(validMode == PrinterOperatorModeEnum.None || validMode == PrinterOperatorModeEnum.Ready)
			{
				validMode = PrinterOperatorModeEnum.SystemOperator;
			}

			using(SelectPrinterOperatorModeForm selectOpModeForm = new SelectPrinterOperatorModeForm())
			{
				// A 10 point font of the same family is applied to the chooser before it is shown.
				selectOpModeForm.Font = new System.Drawing.Font(selectOpModeForm.Font.FontFamily, 10);
				selectOpModeForm.SetData(validMode);
				if(selectOpModeForm.SelectDataUI(this, printers))
				{
					return (PrinterOperatorModeEnum) selectOpModeForm.GetData();
				}
			}
			// Cancelling the chooser gives None, which the caller treats as do nothing.
			return PrinterOperatorModeEnum.None;
		} // SelectPrinterOperatorMode


		//===========================================================================
		// stopOperatorModeButton_Click
		//===========================================================================
		private void stopOperatorModeButton_Click(object sender, EventArgs e)
		{
			List<PrinterModel> printers = GetSelectedPrinters(true);
			if(printers.Count > 0)
			{
				if(GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("SELECTPRINTER_WARNING_STOPOPERATORMODE"),false,null))
				{
					ClearPrintersOperatorModeStatus(printers);
					// Stopping means asking the printers to return to Ready.
					StartStopPrintersOperatorMode(printers, PrinterOperatorModeEnum.Ready);
				}
			}
		} // stopOperatorModeButton_Click


		//===========================================================================
		// refreshButton_Click
		//===========================================================================
		private void refreshButton_Click(object sender, EventArgs e)
		{
			// Clearing first means the list stays empty if detection cannot start or fails.
			printersListView.Items.Clear();
			try
			{
				if(PrinterDetectorProgressMonitorForm.IsNICAvailable(this,true) == false)
				{
					// An exception with an empty message jumps to the catch without showing an
					// error box, because the catch shows only non-empty messages.
					throw new Exception(string.Empty);
				}

				PrinterDetector printerDetector = new PrinterDetector();
				// Detection finishes asynchronously; results arrive through this handler, which
				// removes itself when called.
				printerDetector.PrinterDetectCompleteEvent += new PrinterDetector.PrinterDetectCompleteEventHandler(printerDetector_ProcessCompletedEvent);

				PrinterDetectorOption option = null;
				// Multicast discovery uses the configured multicast address, port and network
				// card; IP scan mode probes a configured address range plus extra addresses and
				// gets twice the connect timeout.
				if(Host.Settings.ScanIPMode == false)
				{
					option = new PrinterDetectorOption(Host.Settings.MulticastIp,
						Host.Settings.MulticastPort,
						Host.Settings.MulticastNIC, 
						Host.Settings.PrinterPort,
						true);
					option.ConnectTimeout = CommunicationTimeout.ConnectTimeout;
				}
				else
				{
					option = new PrinterDetectorOption(Host.Settings.StartIP, 
						Host.Settings.EndIP, 
						Host.Settings.ExtraIPs,
						Host.Settings.PrinterPort,
						true);
					option.ConnectTimeout = CommunicationTimeout.ConnectTimeout * 2;
				}
				option.UdpMulticastTimeout = CommunicationTimeout.MulticastTimeout;

				PrinterDetectorProgressMonitorForm progressMonitor = new PrinterDetectorProgressMonitorForm();
				// With IgnoreError set, detection errors are not reported through the monitor; a
				// failed detection reaches the completion handler with a flag other than Success
				// and leaves the list empty.
				progressMonitor.IgnoreError = true;
				progressMonitor.CloseDelay = 400;
				option.ProgressMonitor = progressMonitor;
				printerDetector.BeginPrinterDetect(option, this);
			}
			catch(Exception exp)
			{
				if(string.IsNullOrEmpty(exp.Message) == false)
				{
					GeneralUtility.ShowError(this, exp.Message);
				}
			}
		} // refreshButton_Click


		//===========================================================================
		// printerDetector_ProcessCompletedEvent
		//===========================================================================
		private void printerDetector_ProcessCompletedEvent(object sender, PrinterDetectCompleteEventArgs e)
		{
			// The detector is unsubscribed so it no longer holds a reference to this form after
			// completion.
			PrinterDetector printerDetector = sender as PrinterDetector;
			if(printerDetector != null)
			{
				printerDetector.PrinterDetectCompleteEvent -= new PrinterDetector.PrinterDetectCompleteEventHandler(printerDetector_ProcessCompletedEvent);
				printerDetector = null;
			}

			if(e.CompleteFlag == ProcessCompleteTypeEnum.Success && e.PrinterDetectDataList != null)
			{
				try
				{
					List<PrinterDetectData> list = null;
					// A new list is built so that the filtering in ProcessLocatedPrinterList
					// removes entries from this form's copy and not from the event's collection.
					list = new List<PrinterDetectData>(e.PrinterDetectDataList);
					ProcessLocatedPrinterList(list);
				}
				catch(Exception exp)
				{
					// Errors while loading results are logged rather than shown, because this may
					// run off the UI thread.
					Host.ForceLogRunningStatus(exp.ToString(), true);
				}
			} // Success
		} // printerDetector_ProcessCompletedEvent


		//===========================================================================
		// delegate ProcessLocatedPrinterListCallback
		//===========================================================================
		private delegate void ProcessLocatedPrinterListCallback(List<PrinterDetectData> list);
		/// <summary>
		/// Called from the detector's completion event, which may run on another thread; in that
		/// case it re-calls itself through Invoke so every list view change happens on the UI
		/// thread.
		/// </summary>
		private void ProcessLocatedPrinterList(List<PrinterDetectData> list)
		{
			// InvokeRequired required compares the thread ID of the calling thread to the thread ID of the creating thread. 
			// If these threads are different, it returns true. 
			if (printersListView.InvokeRequired)
			{
				ProcessLocatedPrinterListCallback d = new ProcessLocatedPrinterListCallback(ProcessLocatedPrinterList);
				this.Invoke(d, new object[] { list });
			}
			else
			{
				_printerDetectDataList = list;
				if (_printerDetectDataList != null)
				{
					// Remove items with error level NOT equal to IP_SCAN_ERROR_DEVICE (0)
					for(int i=_printerDetectDataList.Count-1; i >= 0; i--)
					{
						// Loops run backwards so RemoveAt does not shift entries that have not
						// been checked yet; null entries and entries with a non-zero error level
						// are dropped.
						if (_printerDetectDataList[i] == null || _printerDetectDataList[i].ErrorLevel != 0)
						{
							_printerDetectDataList.RemoveAt(i);
						}
					}

					// If NOT show all online printers, then remove online, but network printer.
					if (!_showAllOnlinePrinter)
					{
						for (int i = _printerDetectDataList.Count - 1; i >= 0; i--)
						{
							// Keeps only printers registered and not temporary in the printer
							// manager when the form was not asked to show all online printers.
							PrinterModel printer = Host.PrinterManagerInstance.GetItem(_printerDetectDataList[i].Printer.Id);
							if (printer == null || printer.IsTemporary)
							{
								_printerDetectDataList.RemoveAt(i);
							}
						}
					}
				}
				LoadDetectedPrinterList();
				// A null event argument re-applies the current sort order without toggling it, so
				// the refilled list keeps the user's sort.
				printersListView_ColumnClick(printersListView, null);

				// Update status
				List<PrinterModel> printers = new List<PrinterModel>();
				// Only printers known to the printer manager get an operator mode query; the
				// results fill the OperatorMode cells later through
				// getOperatorModeJob_JobCompletedEvent.
				if (_printerDetectDataList != null)
				{
					foreach (PrinterDetectData printerDetectData in _printerDetectDataList)
					{
						PrinterModel printer = Host.PrinterManagerInstance.GetItem(printerDetectData.Printer.Id);
						if (printer != null) printers.Add(printer);
					}
				}
				UpdatePrintersOperatorModeStatus(printers);
			}
		} // ProcessLocatedPrinterList


		//===========================================================================
		// refreshButton_Click_NoMonitor
		//===========================================================================
		private void refreshButton_Click_NoMonitor(object sender, EventArgs e)
		{
			// Synchronous refresh: it fetches the online printer list directly and blocks the form
			// instead of showing a progress monitor, then applies the same filtering, loading,
			// sorting and status queries as the asynchronous path.
			printersListView.Items.Clear();

			// Disable box parent while searching for printers.
			Enabled = false;
			// The form is disabled during the blocking call and re-enabled in finally, even when
			// detection throws.
			this.Cursor = Cursors.WaitCursor;

			try
			{
				if(PrinterDetectorProgressMonitorForm.IsNICAvailable(this,true) == false)
				{
					throw new Exception(string.Empty);
				}

				_printerDetectDataList = Host.PrinterManagerInstance.GetOnlinePrintersList(false);

				// Remove items with error level NOT equal to IP_SCAN_ERROR_DEVICE (0)
				if(_printerDetectDataList != null)
				{
					for(int i=_printerDetectDataList.Count-1; i >= 0; i--)
					{
						if(_printerDetectDataList[i] == null || _printerDetectDataList[i].ErrorLevel != 0)
						{
							_printerDetectDataList.RemoveAt(i);
						}
					}

					// If NOT show all online printers, then remove online, but network printer.
					if (!_showAllOnlinePrinter)
					{
						for(int i=_printerDetectDataList.Count-1; i >= 0; i--)
						{
							PrinterModel printer = Host.PrinterManagerInstance.GetItem(_printerDetectDataList[i].Printer.Id);
							if(printer == null || printer.IsTemporary)
							{
								_printerDetectDataList.RemoveAt(i);
							}
						}
					}
				}
			}
			catch(Exception exp)
			{
				if(string.IsNullOrEmpty(exp.Message) == false)
				{
					GeneralUtility.ShowError(this,exp.Message);
				}
			}
			finally
			{
				Enabled = true;
				this.Cursor = Cursors.Default;
			}

			// Runs after the finally block, so the list is reloaded with whatever was found, or
			// not at all if the list is still null.
			LoadDetectedPrinterList();
			printersListView_ColumnClick(printersListView, null);
			
			// Update status
			List<PrinterModel> printers = new List<PrinterModel>();
			if(_printerDetectDataList != null)
			{
				foreach(PrinterDetectData printerDetectData in _printerDetectDataList)
				{
					PrinterModel printer = Host.PrinterManagerInstance.GetItem(printerDetectData.Printer.Id);
					if(printer != null) printers.Add(printer);
				}
			}
			UpdatePrintersOperatorModeStatus(printers);
		} // refreshButton_Click_NoMonitor


		//===========================================================================
		// mainTableLayoutPanel_SizeChanged
		//===========================================================================
		private void mainTableLayoutPanel_SizeChanged(object sender, EventArgs e)
		{
			if(printersListView.Visible)
			{
				// Columns are resized only while the list is visible.
				GeneralUtility.AutoResizeListViewColumns(printersListView,1);
			}
		} // mainTableLayoutPanel_SizeChanged


		//===========================================================================
		// printersListView_ItemSelectionChanged
		//===========================================================================
		private void printersListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			// Named noUI but set true when any selected printer supports GotoSystemOperatorMode,
			// or, for a printer not in the manager, when its printer type exists and is not NoUI;
			// it controls whether the start and stop buttons are shown.
			bool noUI = false;
			foreach(ListViewItem item in printersListView.SelectedItems)
			{
				PrinterDetectData printerDetectData = item.Tag as PrinterDetectData;
				PrinterModel printer = Host.PrinterManagerInstance.GetItem(printerDetectData.Printer.Id);
				if (printer != null)
				{
					if (printer.IsFeatureSupported(PrinterFeatureEnum.GotoSystemOperatorMode))
					{ noUI = true; }
				}
				else
				{
					PrinterTypeModel printerType = Host.PrinterTypeManagerInstance.GetItem(printerDetectData.Printer.PrinterTypeId);
					if (printerType != null && !printerType.NoUI) noUI = true;
				}
				// One qualifying printer is enough, so the loop stops at the first.
				if (noUI) { break; }
			}
			// OK is enabled for any selection; GetUIData later rejects a selection of more than
			// one printer.
			okButton.Enabled = printersListView.SelectedIndices.Count > 0;
			startOperatorModeButton.Visible = noUI;
			stopOperatorModeButton.Visible = noUI;
			startOperatorModeButton.Enabled = noUI && printersListView.SelectedIndices.Count > 0;
			stopOperatorModeButton.Enabled = noUI && printersListView.SelectedIndices.Count > 0;
		} // printersListView_ItemSelectionChanged


		//===========================================================================
		// printersListView_MouseDoubleClick
		//===========================================================================
		private void printersListView_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// The hit test makes only a double click on a row act as OK, not one on empty space.
			ListViewHitTestInfo hit = printersListView.HitTest(e.X, e.Y);
			if (hit.Item != null)
			{
				okButton_Click(sender, e);
			}
		} // printersListView_MouseDoubleClick


		//===========================================================================
		// okButton_Click
		//===========================================================================
		private void okButton_Click(object sender, EventArgs e)
		{
			// The dialog closes with OK only when GetUIData resolved one printer; otherwise the
			// form stays open after the error shown there.
			if(GetUIData())
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		} // okButton_Click


		//===========================================================================
		// LoadDetectedPrinterList
		//===========================================================================
		private void LoadDetectedPrinterList()
		{
			if(_printerDetectDataList != null)
			{
				// Store the current selected printer in the list view.
				string curSelectedSerailNo = _selectedPrinter != null ? _selectedPrinter.Id : string.Empty;
				if(printersListView.SelectedItems.Count > 0)
				{
					curSelectedSerailNo = printersListView.SelectedItems[0].SubItems[PrinterSerialNoColumnIndex].Text;
				}

				// Refresh the list view.
				printersListView.BeginUpdate();
				printersListView.Items.Clear();
				foreach (PrinterDetectData printerDetectData in _printerDetectDataList)
				{
					ListViewItem item = new ListViewItem();
					item.Text = string.Empty;
					while(item.SubItems.Count < printersListView.Columns.Count) item.SubItems.Add(string.Empty);
					printersListView.Items.Add(item);
					// Every row shows the online icon; other keys of the image list are not used
					// here.
					item.ImageKey = "onlinePrinter";
					// Turning off the item style lets each cell keep its own style.
					item.UseItemStyleForSubItems = false;
					item.Tag = printerDetectData;
					item.SubItems[PrinterNameColumnIndex].Text = printerDetectData.Printer.PrettyName != null ? printerDetectData.Printer.PrettyName : "?";
					// Shows the type object's Id if present, else the raw type Id, and "?" when
					// that is empty.
					item.SubItems[PrinterTypeColumnIndex].Text = printerDetectData.Printer.PrinterType != null ? printerDetectData.Printer.PrinterType.Id :
						(printerDetectData.Printer.PrinterTypeId != string.Empty ? printerDetectData.Printer.PrinterTypeId : "?");
					item.SubItems[PrinterSerialNoColumnIndex].Text = printerDetectData.Printer.SerialNo != null ? printerDetectData.Printer.SerialNo : "?";
					item.SubItems[IpAddressColumnIndex].Text = printerDetectData.Printer.IP;
					item.SubItems[OperatorModeColumnIndex].Text = string.Empty;
					// None marks a row whose mode has not been read yet;
					// ClearPrintersOperatorModeStatus sets null and the job handlers set the mode
					// read or set.
					item.SubItems[OperatorModeColumnIndex].Tag = PrinterOperatorModeEnum.None;
					// Serial numbers are compared without case, so "ab12" reselects a row with
					// serial "AB12".
					if (curSelectedSerailNo.Equals(printerDetectData.Printer.SerialNo, StringComparison.OrdinalIgnoreCase))
					{
						item.Selected = true;
					}
				}
				printersListView.EndUpdate();

				// When no row matched the previous selection, the first row becomes the default
				// choice.
				if(printersListView.Items.Count > 0 && printersListView.SelectedItems.Count < 1)
				{
					// If no item selected, then the first printer will be the default.
					printersListView.Items[0].Selected = true;
				}
				GeneralUtility.AutoResizeListViewColumns(printersListView,1);
			}
		} // LoadDetectedPrinterList


		//===========================================================================
		// GetSelectedPrinters
		//===========================================================================
		private List<PrinterModel> GetSelectedPrinters(bool multiSelect)
		{
			// Returns the printer manager entries for the selected rows; on any error the message
			// is shown and the printers collected before the error are returned, which is an empty
			// list when the selection is empty or too large.
			List<PrinterModel> printers = new List<PrinterModel>();

			try
			{
				if (printersListView.SelectedItems.Count == 0)
					throw new Exception(ThisUtils.GetResourceString("SELECTPRINTER_ERROR_NOSELECTION"));

				// With multiSelect false, more than one selected row is an error rather than
				// taking the first.
				if (!multiSelect && printersListView.SelectedItems.Count > 1)
					throw new Exception(ThisUtils.GetResourceString("SELECTPRINTER_ERROR_TOOMANYSELECTION"));

				foreach (ListViewItem item in printersListView.SelectedItems)
				{
					PrinterDetectData printerDetectData = item.Tag as PrinterDetectData;
					PrinterModel printer = Host.PrinterManagerInstance.GetItem(printerDetectData.Printer.Id);

					// Show online printer, but not in printer manager, we will add it as a temporary printer.
					if (printer == null && _showAllOnlinePrinter)
					{
						// An online printer not yet in the manager is added as a temporary entry,
						// then fetched again so the manager's own instance is returned.
						Host.PrinterManagerInstance.AddTemporaryItem(printerDetectData.Printer);
						printer = Host.PrinterManagerInstance.GetItem(printerDetectData.Printer.Id);
					}

					if (printer == null)
					{
						throw new Exception("Selected printer is not registered.");
					}

					if (printer != null)
					{
						printers.Add(printer);
					}
				}
			}
			catch (Exception exp)
			{
				if (string.IsNullOrEmpty(exp.Message) == false)
				{
					GeneralUtility.ShowError(this, exp.Message);
					printersListView.Focus();
				}
			}

			return printers;
		} // GetSelectedPrinters


		//===========================================================================
		// ClearPrintersOperatorModeStatus
		//===========================================================================
		private void ClearPrintersOperatorModeStatus(List<PrinterModel> printers)
		{
			// Clears the OperatorMode cell of every row whose printer Id matches one of the given
			// printers, ignoring case; the null Tag then makes GetUIData report None for that row.
			if(printers != null)
			{
				foreach (ListViewItem item in printersListView.Items)
				{
					PrinterDetectData printerDetectData = item.Tag as PrinterDetectData;
					if(printerDetectData != null)
					{
						foreach (PrinterModel printer in printers)
						{
							if(printerDetectData.Printer.Id.Equals(printer.Id, StringComparison.OrdinalIgnoreCase))
							{
								item.SubItems[OperatorModeColumnIndex].Text = string.Empty;
								item.SubItems[OperatorModeColumnIndex].Tag = null;
								break;
							}
						}
					}
				}
			}
		} // ClearPrintersOperatorModeStatus


		//===========================================================================
		// UpdatePrintersOperatorModeStatus
		//===========================================================================
		private void UpdatePrintersOperatorModeStatus(List<PrinterModel> printers)
		{
			// Each printer is looked up again in the manager; only those supporting
			// GotoSystemOperatorMode get a GetSystemOperatorMode job, queued and run on its
			// connection, with the result handled in getOperatorModeJob_JobCompletedEvent.
			if(printers != null)
			{
				foreach (PrinterModel printer in printers)
				{
					PrinterModel theRealPrinter = Host.PrinterManagerInstance.GetItem(printer.Id);
					if(theRealPrinter != null && theRealPrinter.IsFeatureSupported(PrinterFeatureEnum.GotoSystemOperatorMode))
					{
						PrinterConnectionModel.PrinterJob printerJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetSystemOperatorMode, null, null);
						printerJob.JobCompletedEvent += new EventHandler(getOperatorModeJob_JobCompletedEvent);
						theRealPrinter.PrinterConnection.AddJob(printerJob);
						theRealPrinter.PrinterConnection.ExecutePrinterJob(null, true);
					}
				}
			}
		} // UpdatePrintersOperatorModeStatus


		//===========================================================================
		// StartStopPrintersOperatorMode
		//===========================================================================
		private void StartStopPrintersOperatorMode(List<PrinterModel> printers, PrinterOperatorModeEnum mode)
		{
			if (printers != null)
			{
				foreach (PrinterModel printer in printers)
				{
					PrinterModel theRealPrinter = Host.PrinterManagerInstance.GetItem(printer.Id);
					if (theRealPrinter != null && theRealPrinter.IsFeatureSupported(PrinterFeatureEnum.GotoSystemOperatorMode))
					{
						// The requested mode is passed as the job's input;
						// setOperatorModeJob_JobCompletedEvent reads it back to label the row
						// after success.
						PrinterConnectionModel.PrinterJob printerJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SetSystemOperatorMode, mode, null);
						printerJob.JobCompletedEvent += new EventHandler(setOperatorModeJob_JobCompletedEvent);
						theRealPrinter.PrinterConnection.AddJob(printerJob);
						theRealPrinter.PrinterConnection.ExecutePrinterJob(null, true);
					}
				}
			}
		} // StartStopPrintersOperatorMode


		//===========================================================================
		// GetUIData
		//===========================================================================
		private bool GetUIData()
		{
			// Exactly one selected printer is required; the first entry of the result becomes the
			// selection.
			List<PrinterModel> printers = GetSelectedPrinters(false);
			if (printers.Count > 0)
			{
				_selectedPrinter = printers[0];

				// A temporary printer must be identified again and have its configuration
				// downloaded before use; either failure shows an error, returns false and keeps
				// the dialog open.
				if (_selectedPrinter.IsTemporary)
				{
					PrinterDetectData matchedPrinterDetectData = null;
					// The detect data is found by serial number ignoring case, and the identified
					// printer is written back to the manager still marked temporary.
					foreach(PrinterDetectData printerDetectData in _printerDetectDataList)
					{
						if (printerDetectData.Printer.SerialNo.Equals(_selectedPrinter.SerialNo, StringComparison.OrdinalIgnoreCase))
						{
							matchedPrinterDetectData = printerDetectData;
							break;
						}
					}

					if (PrinterDetector.IdentifyPrinter(matchedPrinterDetectData, 5000))
					{
						matchedPrinterDetectData.Printer.IsTemporary = true;
                        Host.PrinterManagerInstance.UpdateItem(matchedPrinterDetectData.Printer, false);
					}
					else
					{
						GeneralUtility.ShowError(this, "Failed to retrieve printer information - " + _selectedPrinter.SerialNo);
						return false;
					}

					// Sets up the communication log file for the printer according to the
					// LogCommunication setting before the configuration download.
					_selectedPrinter.PrinterConnection.CheckAndCreateCommunicationLogFile(Host.Settings.LogCommunication);
					// Checking and updating the printer model data.
					using(DownloadConfigurationForm downloadForm = new DownloadConfigurationForm())
					{
						downloadForm.Initialize(_selectedPrinter);
						downloadForm.ShowDialog(this);
						// GetResult is read after the modal dialog returns; false aborts the
						// selection.
						bool result = downloadForm.GetResult();
						downloadForm.Close();
						if (result == false)
						{
							GeneralUtility.ShowError(this, "Failed to retrieve printer's configuration - " + _selectedPrinter.SerialNo);
							return false;
						}
					}
				}

				// Retrieve the operator mode column in the selected item.
				_inOperatorMode = PrinterOperatorModeEnum.None;
				// Rows are matched on serial number; the first match supplies the mode, and a null
				// Tag leaves None.
				foreach (ListViewItem item in printersListView.Items)
				{
					PrinterDetectData printerDetectData = item.Tag as PrinterDetectData;
					if (_selectedPrinter.SerialNo.Equals(printerDetectData.Printer.SerialNo, StringComparison.OrdinalIgnoreCase))
					{
						if (item.SubItems[OperatorModeColumnIndex].Tag != null)
						{
							_inOperatorMode = (PrinterOperatorModeEnum)item.SubItems[OperatorModeColumnIndex].Tag;
						}
						break;
					}
				}
				return true;
			}

			return false;
		} // GetUIData


		//===========================================================================
		// getOperatorModeJob_JobCompletedEvent
		//===========================================================================
		private void getOperatorModeJob_JobCompletedEvent(object sender, EventArgs e)
		{
			// Job completion may be raised off the UI thread, so the handler re-enters itself
			// through Invoke before touching the list view.
			if (InvokeRequired)
			{
				Invoke(new EventHandler(getOperatorModeJob_JobCompletedEvent), new object[] { sender, e });
			}
			else
			{
				PrinterConnectionModel.PrinterJob printerJob = sender as PrinterConnectionModel.PrinterJob;
				if (printerJob != null)
				{
					// The handler removes itself from the job, so each job is handled once.
					printerJob.JobCompletedEvent -= new EventHandler(getOperatorModeJob_JobCompletedEvent);
					if (printerJob.Succeeded)
					{
						string serialNo = printerJob.PrinterConnection.Printer.Id;
						// For a get job the mode is the job's output; the row whose printer Id
						// matches the connection's printer Id ignoring case shows its text and
						// keeps the value in the Tag for GetUIData.
						PrinterOperatorModeEnum mode = (PrinterOperatorModeEnum)printerJob.Output;

						foreach (ListViewItem item in printersListView.Items)
						{
							PrinterDetectData printerDetectData = item.Tag as PrinterDetectData;
							if (serialNo.Equals(printerDetectData.Printer.Id, StringComparison.OrdinalIgnoreCase))
							{
								item.SubItems[OperatorModeColumnIndex].Text = PrinterStatusModel.GetOperatorModeStatusString(mode);
								item.SubItems[OperatorModeColumnIndex].Tag = mode;
								break;
							}
						}
					}
				}
			}
		} // getOperatorModeJob_JobCompletedEvent


		//===========================================================================
		// setOperatorModeJob_JobCompletedEvent
		//===========================================================================
		private void setOperatorModeJob_JobCompletedEvent(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				Invoke(new EventHandler(setOperatorModeJob_JobCompletedEvent), new object[] { sender, e });
			}
			else
			{
				PrinterConnectionModel.PrinterJob printerJob = sender as PrinterConnectionModel.PrinterJob;
				if (printerJob != null)
				{
					// Failed set jobs change nothing, so a cell blanked before the request stays
					// blank.
					printerJob.JobCompletedEvent -= new EventHandler(setOperatorModeJob_JobCompletedEvent);
					if (printerJob.Succeeded)
					{
						string serialNo = printerJob.PrinterConnection.Printer.Id;
						// For a set job the mode shown is the one requested, taken from the job's
						// input, not read back from the printer.
						PrinterOperatorModeEnum mode = (PrinterOperatorModeEnum)printerJob.Input;

						foreach (ListViewItem item in printersListView.Items)
						{
							PrinterDetectData printerDetectData = item.Tag as PrinterDetectData;
							if (serialNo.Equals(printerDetectData.Printer.Id, StringComparison.OrdinalIgnoreCase))
							{
								item.SubItems[OperatorModeColumnIndex].Text = PrinterStatusModel.GetOperatorModeStatusString(mode);
								item.SubItems[OperatorModeColumnIndex].Tag = mode;
								break;
							}
						}
					}
				}
			}
		} // setOperatorModeJob_JobCompletedEvent



		#region IDataSelectorUI Members
		//===========================================================================
		// SetData
		//===========================================================================
		public void SetData(object args)
		{
			// Accepts either a PrinterModel or an object array whose first element is one; any
			// other argument leaves the current selection unchanged.
			if(args is PrinterModel)
			{
				_selectedPrinter = args as PrinterModel;
			}
			else
			{
				object[] args2 = args as object[];
				if (args2 != null)
				{
					if (args2.Length > 0) _selectedPrinter = args2[0] as PrinterModel;
				}
			}
		} // SetData


		//===========================================================================
		// GetData
		//===========================================================================
		public object GetData()
		{
			// The caller receives a two-element array: the chosen printer, possibly null, and the
			// operator mode read for it.
			return new object[] { _selectedPrinter, _inOperatorMode };
		} // GetData


		//===========================================================================
		// SelectDataUI
		//===========================================================================
		public bool SelectDataUI(IWin32Window parent, params object[] args)
		{
			if(args != null)
			{
				// args[0] must be a bool; any other value makes the unboxing cast throw before the
				// dialog is shown.
				if(args.Length > 0) _showAllOnlinePrinter = (bool) args[0];
			}
			if(ShowDialog(parent) == DialogResult.OK)
			{
				return true;
			}
			return false;
		} // SelectDataUI
		#endregion

		/// <summary>
		/// Sorts list view rows by one column: column 0 by the detect data error level, column 4 as
		/// IPv4 addresses converted to numbers, columns 1, 2, 3 and 5 as text ignoring case, and
		/// any other column as equal.
		/// </summary>
		internal class PrinterDetectListItemComparer : System.Collections.IComparer
		{
			private int col;
			private bool _increasing;

			public PrinterDetectListItemComparer()
			{
				col = 0;
				_increasing = true;
			}
			public PrinterDetectListItemComparer(int column, bool increasing)
			{
				col = column;
				_increasing = increasing;
			}

			public int Compare(object x, object y)
			{
				// A null item compares as equal to anything.
				if (x == null || y == null) return (0);

				int result = 0;

				// 0: Status (int)
				if (col == 0)
				{
					result = ((PrinterDetectData)((ListViewItem)x).Tag).ErrorLevel.CompareTo(((PrinterDetectData)((ListViewItem)y).Tag).ErrorLevel);
				}
				// 4: IP (IP address)
				else if (col == 4)
				{
					string px = ((ListViewItem)x).SubItems[col].Text;
					string py = ((ListViewItem)y).SubItems[col].Text;
					if(!GeneralUtility.IsValidIpAddress(px)) px = "0.0.0.0";
					if(!GeneralUtility.IsValidIpAddress(py)) py = "0.0.0.0";
					uint xx = GeneralUtility.InternetStringToNumber(px);
					uint yy = GeneralUtility.InternetStringToNumber(py);
					result = xx.CompareTo(yy);
				}
				// 1, 2, 3, 5: Printer, Type, SerialNo, OptMode
				else if (col == 1 || col == 2 || col == 3 || col == 5)
				{
					result = String.Compare(((System.Windows.Forms.ListViewItem)x).SubItems[col].Text, ((System.Windows.Forms.ListViewItem)y).SubItems[col].Text,true);
				}

				// Decide ascending or descending at last.
				if (!_increasing) result = -result;
				// Negating after the comparison flips the order for every column type, including
				// equal results, which stay 0.
				return (result);
			}
		} // PrinterDetectListItemComparer


		//===========================================================================
		// printersListView_ColumnClick
		//===========================================================================
		private void printersListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Remember last clicked column and current sort order. Then performs a toggle action on clicked column.
			int clickedColumn = -1;
			// A null argument, as passed after a reload, skips the toggle and reuses the stored
			// column and direction.
			if (e != null)
			{
				// The stored value is 1-based so its sign can carry the direction; clicking column
				// index 2 stores 3 (ascending), clicking it again stores -3 (descending), and
				// clicking another column stores that column ascending.
				clickedColumn = e.Column + 1;
				if (_lastClickedColumn == clickedColumn || _lastClickedColumn == -clickedColumn)
					_lastClickedColumn = -_lastClickedColumn;
				else
					_lastClickedColumn = clickedColumn;
			}

			clickedColumn = Math.Abs(_lastClickedColumn);
			// Guards against the initial Int32.MaxValue and any value beyond the columns, so no
			// sorter is set until a valid column is chosen.
			if (clickedColumn >= 1 && clickedColumn <= printersListView.Columns.Count)
			{
				bool _increasing = _lastClickedColumn > 0 ? true : false;
				printersListView.ListViewItemSorter = new PrinterDetectListItemComparer(clickedColumn - 1, _increasing);

				// Sets the sort arrow shown on the column header to match the sort direction.
				User32Api.SetListViewSortOrder(printersListView, clickedColumn - 1, _increasing ? SortOrder.Ascending : SortOrder.Descending);
			}
		} // printersListView_ColumnClick
	} // PrinterSelectorForm
} // NorleRio.Orion.UIOperatorTablet

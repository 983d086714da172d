/*
 * Lets the user choose printers to register. It lists printers handed in through SetData, adds
 * printers found by network detection or entered in an editor, and on OK returns the checked ones.
 * SelectDataUI must receive the printer manager before the dialog shows, and SetData must run
 * before that, because Load turns the stored printers into rows. Detection runs asynchronously;
 * its completion handler copies the result onto the UI thread, where unchanged registered printers
 * are dropped and the rest are merged by Id. Each row's Tag holds its PrinterModel, and lookup,
 * sorting and the returned selection all read those Tags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
	public partial class PrinterRegisterForm : OrionFormBase, IDataSelectorUI
	{
		/// <summary>
		/// Positions match the order the columns are added to the list view; AddPrinter,
		/// UpdatePrinterItemData and the comparer index SubItems by these values.
		/// </summary>
		private const int StatusIconColumnIndex = 0;
		private const int PrinterNameColumnIndex = 1;
		private const int PrinterTypeColumnIndex = 2;
		private const int PrinterSerialNoColumnIndex = 3;
		private const int PrinterHeadsColumnIndex = 4;
		private const int PrinterJetsColumnIndex = 5;
		private const int IpAddressColumnIndex = 6;
		private const int MacAddressColumnIndex = 7;

		/// <summary>
		/// Used with Invoke to re-enter ProcessLocatedPrinterList on the thread that owns the list
		/// view.
		/// </summary>
		private delegate void ProcessLocatedPrinterListCallback(List<PrinterDetectData> list);

		/// <summary>
		/// Holds the printers given to SetData until Load shows them, then is refilled with the
		/// checked printers on OK; GetData returns this same list object.
		/// </summary>
		private List<PrinterModel> _selectedPrinters = new List<PrinterModel>();

		// Data source
		private PrinterManager _printerManager;
		private PrinterTypeManager _printerTypeManager;

		/// <summary>
		/// Sort state: the magnitude is the column index plus one and the sign is the direction,
		/// positive meaning ascending. int.MaxValue means no column was clicked yet, which fails
		/// the range check in the column click handler so nothing is sorted.
		/// </summary>
		private int _lastClickedColumn = int.MaxValue;

		public PrinterRegisterForm()
		{
			InitializeComponent();
			GeneralUtility.SetControlDoubleBuffered(printersListView);
		}

		private void PrinterRegisterForm_Load(object sender, EventArgs e)
		{
			// Without a manager from SelectDataUI the list stays empty and nothing is checked.
			if (_printerManager == null)
				return;

			InitializeUI();
			UpdateUIData();

			// Every preloaded printer starts checked; each change raises ItemChecked, which keeps
			// the OK button state current.
			foreach (ListViewItem item in printersListView.Items)
			{
				item.Checked = true;
			}
		}

		private void PrinterRegisterForm_ClientSizeChanged(object sender, EventArgs e)
		{
			if (printersListView.Visible)
			{
				GeneralUtility.AutoResizeListViewColumns(printersListView,
														 PrinterNameColumnIndex);
			}
		}

		private void printersListView_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			UpdateControlStatus();
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// GetUIData both validates and refills _selectedPrinters; the dialog closes with OK
			// only when it succeeds, otherwise it stays open.
			if (GetUIData(true))
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void locatePrinterButton_Click(object sender, EventArgs e)
		{
			if (!PrinterDetectorProgressMonitorForm.IsNICAvailable(this, true))
				return;

			PrinterDetector printerDetector = new PrinterDetector();

			// The handler unsubscribes itself on completion, so the detector stops referencing the
			// form once detection finishes.
			printerDetector.PrinterDetectCompleteEvent +=
				new PrinterDetector.PrinterDetectCompleteEventHandler(printerDetector_ProcessCompletedEvent);

			// Get search criteria by use of default settings;
			PrinterDetectorOption option = null;
			// Scan mode probes a range plus extra addresses and doubles the connect timeout;
			// otherwise multicast discovery is used with the normal timeout. For example, a
			// ConnectTimeout of 5 becomes 10 in scan mode.
			if (Host.Settings.ScanIPMode)
			{
				option = new PrinterDetectorOption(Host.Settings.StartIP,
															  Host.Settings.EndIP,
															  Host.Settings.ExtraIPs,
															  Host.Settings.PrinterPort,
															  true);
				option.ConnectTimeout = CommunicationTimeout.ConnectTimeout * 2;
			}
			else
			{
				option = new PrinterDetectorOption(Host.Settings.MulticastIp,
															  Host.Settings.MulticastPort,
															  Host.Settings.MulticastNIC,
															  Host.Settings.PrinterPort,
															  true);
				option.ConnectTimeout = CommunicationTimeout.ConnectTimeout;
			}
			option.UdpMulticastTimeout = CommunicationTimeout.MulticastTimeout;
			option.ProgressMonitor = new PrinterDetectorProgressMonitorForm();

			// Initialize the locating process
			printerDetector.BeginPrinterDetect(option, this);
		}

		private void ProcessLocatedPrinterList(List<PrinterDetectData> list)
		{
			// Completion may arrive on another thread; Invoke runs this method again synchronously
			// on the UI thread with the same list.
			if (printersListView.InvokeRequired)
			{
				ProcessLocatedPrinterListCallback d = new ProcessLocatedPrinterListCallback(ProcessLocatedPrinterList);
				Invoke(d, new object[] { list });
			}
			else
			{
				// Located printers that are already registered and unchanged
				// are not shown in the list.
				// Looping from the last element to the first,
				// remove them starting with the last.
				if (list != null)
				{
					// Walking backwards lets RemoveAt proceed without skipping entries. A printer
					// is dropped only when it is registered, not temporary, and its structure
					// matches the detected one.
					for (int i = list.Count - 1; i >= 0; i--)
					{
						PrinterModel printer =_printerManager.GetItem(list[i].Printer.Id);
						if (printer != null && !printer.IsTemporary)
						{
							if (!printer.IsStructureChanged(list[i].Printer))
							{
								list.RemoveAt(i);
							}
						}
					}
				}

				if (list == null || list.Count == 0)
				{
					GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("PRINTERREGISTER_NOPRINTERFOUND"));
				}
				else
				{
					// Add located printer to the existing collection.
					PrinterModel item;
					foreach (PrinterDetectData data in list)
					{
						item = new PrinterModel();
						item.CopyWithoutConfiguration(data.Printer);
						// Setting Id to the serial number lets AddOrUpdatePrinter find an existing
						// row for the same printer and update it instead of adding a duplicate.
						item.Id = data.Printer.SerialNo;  //Id is the key of the printer
						AddOrUpdatePrinter(item);
					}

					// A null argument reapplies the current sort without toggling its direction.
					printersListView_ColumnClick(printersListView, null);

				}
			}
		}

		/// <summary>
		/// Handles PrinterDetectCompleteEvent event generated by PrinterDetector.
		/// </summary>
		private void printerDetector_ProcessCompletedEvent(object sender, PrinterDetectCompleteEventArgs e)
		{
			PrinterDetector detector = sender as PrinterDetector;
			if (detector != null)
			{
				detector.PrinterDetectCompleteEvent -=
					new PrinterDetector.PrinterDetectCompleteEventHandler(printerDetector_ProcessCompletedEvent);
				detector = null; // for GC
			}

			// Failed detection or a null list is ignored without a message; exceptions while
			// processing are only logged.
			if (e.CompleteFlag == ProcessCompleteTypeEnum.NoError && e.PrinterDetectDataList != null)
			{
				try
				{
					List<PrinterDetectData> list = null;
					// Works on a new list because ProcessLocatedPrinterList removes entries from
					// what it receives.
					list = new List<PrinterDetectData>(e.PrinterDetectDataList);
					ProcessLocatedPrinterList(list);
				}
				catch (Exception ex)
				{
					Host.ForceLogRunningStatus(ex.ToString(), true);
				}
			}
		}

		/// <summary>
		/// Builds the list the editor checks against: registered printers, with any row in this
		/// dialog replacing the entry of the same Id (case-insensitive) and rows with new Ids
		/// appended. With manager A,B and rows b',C: B is removed and b' added, then C is added,
		/// giving A,b',C.
		/// </summary>
		private List<PrinterModel> GetExistingPrinterList()
		{
			List<PrinterModel> list = new List<PrinterModel>();

			// First, add printers that exist in the printer manager
			list.AddRange(_printerManager.Printers);

			// Secondly, apply the batch editing results
			PrinterModel printer;
			int index;
			foreach (ListViewItem item in printersListView.Items)
			{
				printer = item.Tag as PrinterModel;
				if (printer != null)
				{
					for (index = list.Count - 1; index >= 0; index--)
					{
						if (printer.Id.Equals(list[index].Id, StringComparison.OrdinalIgnoreCase))
						{
							list.RemoveAt(index);
							break;
						}
					}
					list.Add(printer);
				}
			}
			return list;
		}

		private void specifyPrinterButton_Click(object sender, EventArgs e)
		{
			using (PrinterEditorForm specifyPrinter = new PrinterEditorForm())
			{
				string prompt;
				List<PrinterModel> printers = GetExistingPrinterList();
				// Continues only when the editor reports success; the entered printer is then
				// marked virtual.
				if (specifyPrinter.AddDataUI(this, _printerManager, printers))
				{
					PrinterModel printer = specifyPrinter.GetData() as PrinterModel;
					printer.IsVirtual = true;

					PrinterModel oldPrinterSame = _printerManager.GetItem(printer.Id);
					if (oldPrinterSame != null)
					{
						// A temporary registration lends its type, jets and name, and heads are
						// raised to at least its count: 2 entered against 4 registered gives 4. A
						// permanent registration rejects the entry.
						if (oldPrinterSame.IsTemporary)
						{
							if (printer.Heads < oldPrinterSame.Heads)
								printer.Heads = oldPrinterSame.Heads;
							printer.PrinterTypeId = oldPrinterSame.PrinterTypeId;
							printer.Jets = oldPrinterSame.Jets;
							printer.PrettyName = oldPrinterSame.PrettyName;
						}
						else
						{
							prompt = ThisUtils.GetResourceString("PRINTERREGISTER_ALREADYREGISTERED", printer.Id);
							GeneralUtility.ShowError(this, prompt);
							return;
						}
					}

					// A detected row with the same Id cannot be replaced; a virtual one can, after
					// the user confirms.
					ListViewItem oldItemSame = GetPrinter(printer.Id);
					if (oldItemSame != null)
					{
						PrinterModel item = oldItemSame.Tag as PrinterModel;
						if (!item.IsVirtual)
						{
							prompt = ThisUtils.GetResourceString("PRINTERREGISTER_ALREADYLOCATEDPRINTER", printer.Id);

							GeneralUtility.ShowError(this, prompt);
							return;
						}
						else
						{
							prompt = ThisUtils.GetResourceString("PRINTERREGISTER_UPDATEPRINTERWARNING", printer.Id);
							if (!GeneralUtility.YesToPrompt(this, prompt, true))
							{
								return;
							}
						}
					}

					AddOrUpdatePrinter(printer);
					printersListView_ColumnClick(printersListView, null);
					// The row is looked up again because AddOrUpdatePrinter does not return it;
					// the row is then checked and scrolled into view.
					oldItemSame = GetPrinter(printer.Id);
					if (oldItemSame != null)
					{
						oldItemSame.Checked = true;
						oldItemSame.EnsureVisible();
					}
				}
			}
		}

		private void InitializeUI()
		{
			printersListView.Items.Clear();
		}

		private ListViewItem GetPrinter(string id)
		{
			PrinterModel printer;
			foreach (ListViewItem item in printersListView.Items)
			{
				if (item.Tag != null)
				{
					printer = item.Tag as PrinterModel;
					// Rows without a Tag are skipped; Ids match case-insensitively and the first
					// match wins.
					if (printer.Id.Equals(id, StringComparison.OrdinalIgnoreCase))
						return item;
				}
			}

			return null;
		}

		private void AddPrinter(PrinterModel item)
		{
			if (item != null)
			{
				// Image 0 is a placeholder icon; UpdatePrinterItemData later sets ImageKey and
				// clears this text. The padding below makes SubItems reach every column index
				// before they are written.
				ListViewItem newPrinter = new ListViewItem(item.Id, 0);  // for storing virtual status.

				// Make sure newPrinter.SubItems.Count == 8 
				while (newPrinter.SubItems.Count < printersListView.Columns.Count)
					newPrinter.SubItems.Add(string.Empty);

				newPrinter.Tag = item;	// Save the assocated printer.
				printersListView.Items.Add(newPrinter);

				UpdatePrinterItemData(newPrinter, item);
			}
		}

		private void UpdatePrinter(ListViewItem printerItem, PrinterModel printer)
		{
			if (printerItem != null && printer != null)
			{
				PrinterModel itemPrinter = printerItem.Tag as PrinterModel;
				// Updates the model already in Tag instead of replacing it, so the row keeps the
				// same model object.
				itemPrinter.CopyWithoutConfiguration(printer);
				UpdatePrinterItemData(printerItem, printer);
			}
		}

		private int AddOrUpdatePrinter(PrinterModel item)
		{
			// Returns 1 when a row was added and 0 when one was updated; columns are resized in
			// both cases.
			int result = -1;
			ListViewItem printerItem = GetPrinter(item.Id);
			if (printerItem != null)
			{
				UpdatePrinter(printerItem, item);
				result = 0;
			}
			else
			{
				AddPrinter(item);
				result = 1;
			}
			GeneralUtility.AutoResizeListViewColumns(printersListView, PrinterNameColumnIndex);

			return result;
		}

		private void UpdatePrinterItemData(ListViewItem printerItem, PrinterModel printer)
		{
			// The first column shows only the status icon, so its text is empty.
			printerItem.Text = string.Empty;
			printerItem.SubItems[PrinterNameColumnIndex].Text = printer.PrettyName != null ? printer.PrettyName : string.Empty;
			printerItem.SubItems[PrinterTypeColumnIndex].Text = printer.PrinterType != null ? printer.PrinterType.Id : printer.PrinterTypeId;
			printerItem.SubItems[PrinterSerialNoColumnIndex].Text = printer.SerialNo;
			printerItem.SubItems[PrinterHeadsColumnIndex].Text = printer.Heads.ToString();
			// Jets come from the first printhead, so Printheads must have at least one element.
			printerItem.SubItems[PrinterJetsColumnIndex].Text = printer.Printheads[0].Jets.ToString();
			printerItem.SubItems[IpAddressColumnIndex].Text = printer.IP;
			printerItem.SubItems[MacAddressColumnIndex].Text = printer.MacAddress;
			printerItem.ImageKey = printer.IsVirtual ? "virtualPrinter" : "onlinePrinter";
			printerItem.EnsureVisible();
		}

		/// <summary>
		/// Refills the given list in place with the Tags of checked rows, in their current display
		/// order.
		/// </summary>
		private void GetSelectedPrinters(List<PrinterModel> printers)
		{
			printers.Clear();
			PrinterModel printer;
			foreach (ListViewItem item in printersListView.Items)
			{
				if (item.Checked)
				{
					printer = item.Tag as PrinterModel;
					printers.Add(printer);
				}
			}
		}

		private void SetUIData()
		{
			# region Display existing printers

			foreach (PrinterModel printer in _selectedPrinters)
			{
				AddPrinter(printer);
			}

			// 1 is PrinterNameColumnIndex.
			GeneralUtility.AutoResizeListViewColumns(printersListView, 1);

			# endregion
		}

		private bool GetUIData(bool displayError)
		{
			string prompt;
			Control controlCaption = null;

			try
			{
				GetSelectedPrinters(_selectedPrinters);

				List<PrinterModel> existList = new List<PrinterModel>();
				// Walking backwards lets RemoveAt proceed; each printer that cannot be updated
				// gets its own warning, is unchecked and is dropped from the selection.
				for (int i = _selectedPrinters.Count - 1; i >= 0; i--)
				{
					PrinterModel p = _selectedPrinters[i];
					if (!Host.PrintNodePanelInstance.IsSafeToUpdatePrinterInfo(p, out prompt))
					{
						GeneralUtility.ShowWarning(this, prompt);
						existList.Add(p);
						// Set unchecked
						ListViewItem item = GetPrinter(p.Id);
						if (item != null) item.Checked = false;

						_selectedPrinters.RemoveAt(i);
					}
				}

				if (_selectedPrinters.Count == 0)
				{
					controlCaption = printersListView;
					prompt = ThisUtils.GetResourceString("PRINTERREGISTER_NOPRINTERSELECTED");
					// Throwing sends control to the catch, which shows the message and focuses the
					// list.
					throw new Exception(prompt);
				}

				// Update unknow printers-to-be-added so their configuration can be downloaded.
				List<PrinterModel> unknownList = new List<PrinterModel>();
				bool pickedUp = false;
				foreach (PrinterModel printer in _selectedPrinters)
				{
					PrinterModel printerInWork = _printerManager.GetItem(printer.Id);
					// A printer needs configuration when it is not registered, when it was
					// detected and its structure differs from the registration, or when its
					// configuration file is not ready. pickedUp marks that at least one detected
					// printer is among them, which requires the user to agree to connect; if every
					// one is virtual, only a note is shown.
					if (printerInWork == null ||
						(printerInWork != null && !printer.IsVirtual && printerInWork.IsStructureChanged(printer)) ||
						!_printerManager.IsConfigurationFileReady(printer))
					{
						if (!printer.IsVirtual)
							pickedUp = true;
						unknownList.Add(printer);
					}
				}

				if (unknownList.Count > 0)
				{
					if (pickedUp)
					{
						prompt = ThisUtils.GetResourceString("PRINTERREGISTER_CONNECTTOPRINTERFORCONFIG");
						if (!GeneralUtility.YesToPrompt(this, prompt, false))
						{
							return false;
						}
					}
					else
					{
						prompt = ThisUtils.GetResourceString("PRINTERREGISTER_COPYDEFAULTCONFIG");
						GeneralUtility.ShowInformation(this, prompt);
					}

					// Failure or cancellation in the download dialog keeps this form open.
					if (!RetrievePrinterConfiguration(unknownList))
					{
						return false;
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				GeneralUtility.ShowError(this, ex.Message);
				if (controlCaption != null) controlCaption.Focus();
				return false;
			}
		}

		private void UpdateUIData()
		{
			SetUIData();
			UpdateControlStatus();
		}

		private void UpdateControlStatus()
		{
			okButton.Enabled = printersListView.CheckedItems.Count > 0;
		}

		private bool RetrievePrinterConfiguration(List<PrinterModel> printers)
		{
			// This method will attempt to retrieve printer configuration from associated printers.
			// If it is not possible, prompt user to provide one to use to replace printer configuration.

			bool result = false;

			// The result is read after the modal dialog returns and before disposal.
			using (DownloadConfigurationForm form = new DownloadConfigurationForm())
			{
				form.Initialize(printers);
				form.ShowDialog(this);
				result = form.GetResult();
				form.Close();
			}
			return result;
		}

		private void printersListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			int result = -1;

			// Check if parameter e is null passed from form loading
			if (e != null)
			{
				// Column 0 cannot carry a sign, so one is added. Clicking column 2 gives 3
				// (ascending); clicking it again gives -3 (descending); clicking column 5 next
				// gives 6.
				result = e.Column + 1;  // Make it positive
				if (_lastClickedColumn == result || _lastClickedColumn == -result)
					_lastClickedColumn = -_lastClickedColumn;	// Just reverse the signal
				else
					_lastClickedColumn = result;  // must be positive
			}
			result = Math.Abs(_lastClickedColumn);
			// Also rejects the initial int.MaxValue state.
			if (result >= 1 && result <= printersListView.Columns.Count)    //force the valid range
			{
				bool isAscending = _lastClickedColumn > 0;
				printersListView.ListViewItemSorter = new PrinterListItemComparer(result - 1, isAscending);
				User32Api.SetListViewSortOrder(printersListView, result - 1, isAscending ? SortOrder.Ascending : SortOrder.Descending);
			}
		}
		#region IDataSelectorUI Members

		/// <summary>
		/// Each printer becomes a new PrinterModel filled by CopyWithoutConfiguration and marked
		/// non-temporary; data that is not a List of PrinterModel is ignored.
		/// </summary>
		public void SetData(object data)
		{
			List<PrinterModel> printers = data as List<PrinterModel>;
			if (printers != null)
			{
				PrinterModel printer;
				foreach (PrinterModel p in printers)
				{
					printer = new PrinterModel();
					printer.CopyWithoutConfiguration(p);
					printer.IsTemporary = false;
					_selectedPrinters.Add(printer);
				}
			}
		}

		public object GetData()
		{
			// The selection list is wrapped as the single element of an array.
			return new object[] { _selectedPrinters };
		}

		public bool SelectDataUI(IWin32Window parent, params object[] args)
		{
			// args[0] must be the PrinterManager and args[1] the PrinterTypeManager; fewer than
			// two arguments throws.
			_printerManager = args[0] as PrinterManager;
			_printerTypeManager = args[1] as PrinterTypeManager;

			DialogResult dr = base.ShowDialog(parent);
			Close();
			return dr == DialogResult.OK ? true : false;
		}

		#endregion
		/// <summary>
		/// Orders rows by one column: the icon by image key, name, type, serial and MAC as
		/// case-insensitive text, IP numerically, and heads and jets as integers. Other columns
		/// compare as equal, and a descending sort negates the result.
		/// </summary>
		private class PrinterListItemComparer : IComparer
		{
			private int col;
			private bool _increasing;

			public PrinterListItemComparer()
			{
				col = 0;
				_increasing = true;
			}

			/// <param name="column">Zero based.</param>
			public PrinterListItemComparer(int column, bool increasing)
			{
				col = column;
				_increasing = increasing;
			}
			public int Compare(object x, object y)
			{
				// A null operand makes the pair equal.
				if (x == null || y == null)
					return 0;

				int result = 0;
				if (col == StatusIconColumnIndex) //StatusIconColumnIndex
				{
					result = ((ListViewItem)x).ImageKey.CompareTo(((ListViewItem)y).ImageKey);	//IsVirtual
				}
				else if (col == PrinterNameColumnIndex || col == PrinterTypeColumnIndex 
					|| col == PrinterSerialNoColumnIndex || col == MacAddressColumnIndex) //Strings - (SerialNo is string)
				{
					result = string.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text, true);
				}
				else if (col == IpAddressColumnIndex) //IP
				{
					string ip1 = ((ListViewItem)x).SubItems[col].Text;
					string ip2 = ((ListViewItem)y).SubItems[col].Text;
					if (!GeneralUtility.IsValidIpAddress(ip1))
						ip1 = "0.0.0.0";
					if (!GeneralUtility.IsValidIpAddress(ip2))
						ip2 = "0.0.0.0";
					uint ipNum1 = GeneralUtility.InternetStringToNumber(ip1);
					uint ipNum2 = GeneralUtility.InternetStringToNumber(ip2);
					result = ipNum1.CompareTo(ipNum2);
				}
				else if (col == PrinterHeadsColumnIndex || col == PrinterJetsColumnIndex ) //Numbers - (Heads and Jets)
				{
					int count1 = 0;
					int count2 = 0;
					// A failed parse leaves 0, so unparsable cells sort as zero.
					int.TryParse(((ListViewItem)x).SubItems[col].Text, out count1);
					int.TryParse(((ListViewItem)y).SubItems[col].Text, out count2);
					result = count1.CompareTo(count2);
				}

				if (!_increasing)
					result = -result;

				return result;
			}
		}
	}
}

/*
 * Holds the per-printer monitoring state for the server form and fixes the column layout of its
 * printer list grid. PrinterMonitorData wraps a PrinterModel. Its status setters raise
 * NeedsUpdatePrintStatusDataUI only when a value really changes, which lets the form redraw a
 * printer's status only after new data arrives and then clear the flag. Whether status or the
 * print bitmap should be fetched again is decided by comparing the stored update times against an
 * interval in milliseconds. The static indices give each displayed field its grid column.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using SApplication = System.Windows.Forms.Application;
using SColor = System.Drawing.Color;
using SColumn = C1.Win.C1FlexGrid.Column;
using SFont = System.Drawing.Font;

using NorleRio.Orion.Communication;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;


namespace NorleRio.Orion.UIDbMessageServer
{
	public partial class DBServerForm : OrionFormBase, IServerModule
	{
		#region Embedded types

		private class PrinterMonitorData
		{
			public PrinterMonitorData()
			{
				// Starting both times at MinValue makes the elapsed time enormous, so the first
				// reload check reports a reload as due.
				PrintStatusUpdateTime = DateTime.MinValue;
				PrintBitmapUpdateTime = DateTime.MinValue;
			}

			public PrinterMonitorData(PrinterModel printer)
				: this()
			{
				Printer = printer;
			}

			private int[] _elementLeftMargin = null;
			private int _productionCounter;
			private string _printingMessage;
			private string _inkLevelData;
			private string _errorMessage;

			PrinterModel printer = null;
			public PrinterModel Printer
			{
				get { return printer; }
				set { printer = value; }
			}

			/// <summary>
			/// Uses Printer.ConnectedHeads only when it lies in 1..Printheads.Count and otherwise
			/// falls back to the full head count. For example, with 4 heads, a value of 0 or 5
			/// yields 4. Printer must be set before this is called.
			/// </summary>
			public Int32 GetConnectedHeads()
			{
				Int32 connectedHeads = Printer.ConnectedHeads;
				if (!(connectedHeads > 0 && connectedHeads <= Printer.Printheads.Count))
				{
					connectedHeads = Printer.Printheads.Count;
				}
				return connectedHeads;
			}

			public Int32 ProductionCounter
			{
				get { return _productionCounter; }
				set
				{
					// The inequality check means assigning the same value again leaves the UI flag
					// as it was. The string setters below compare by value in the same way.
					if (_productionCounter != value)
					{
						_productionCounter = value;
						NeedsUpdatePrintStatusDataUI = true;
					}
				}
			}

			public String PrintingMessage
			{
				get { return _printingMessage; }
				set
				{
					if (_printingMessage != value)
					{
						_printingMessage = value;
						NeedsUpdatePrintStatusDataUI = true;
					}
				}
			}

			public String InkLevelData
			{
				get { return _inkLevelData; }
				set
				{
					if (_inkLevelData != value)
					{
						_inkLevelData = value;
						NeedsUpdatePrintStatusDataUI = true;
					}
				}
			}

			public String ErrorMessage
			{
				get { return _errorMessage; }
				set
				{
					if (_errorMessage != value)
					{
						_errorMessage = value;
						NeedsUpdatePrintStatusDataUI = true;
					}
				}
			}

			/// <summary>
			/// The array is created zero-filled on first read, sized to the connected head count at
			/// that moment. It is replaced only by SetElementLeftMargin.
			/// </summary>
			public Int32[] ElementLeftMargin
			{
				get
				{
					if (_elementLeftMargin == null) _elementLeftMargin = new Int32[GetConnectedHeads()];
					return _elementLeftMargin;
				}
			}
			/// <summary>
			/// Parses a comma-separated margin list into one entry per connected head. With 4
			/// heads, "10,x,30" gives [10,0,30,0], because TryParse writes 0 for an entry it cannot
			/// parse and heads beyond the list keep 0. Entries past the head count are ignored, and
			/// a null or empty string gives all zeros.
			/// </summary>
			public void SetElementLeftMargin(String margin)
			{
				_elementLeftMargin = new Int32[GetConnectedHeads()];
				if (!String.IsNullOrEmpty(margin))
				{
					String[] leftMargins = margin.Split(',');
					for (Int32 nIdx = 0; nIdx < leftMargins.Length; ++nIdx)
					{
						if (nIdx >= _elementLeftMargin.Length) break;
						_elementLeftMargin[nIdx] = -1;
						Int32.TryParse(leftMargins[nIdx], out _elementLeftMargin[nIdx]);
					}
				}
			}

			private bool _needsUpdatePrintStatusDataUI = false;
			public bool NeedsUpdatePrintStatusDataUI
			{
				get { return _needsUpdatePrintStatusDataUI; }
				set { _needsUpdatePrintStatusDataUI = value; }
			}

			/// <summary>
			/// A zero or negative interval means status is reloaded on every check. Otherwise a
			/// reload is due once more than interval ms have passed since PrintStatusUpdateTime;
			/// for example, an interval of 1000 with the last update 1.5 s ago returns true.
			/// </summary>
			public bool NeedsReloadPrintStatusData(Int32 interval)
			{
				return (interval <= 0 || (DateTime.Now - PrintStatusUpdateTime).TotalMilliseconds > interval);
			}

			private bool _needsUpdatePrintBitmapUI = false;
			public bool NeedsUpdatePrintBitmapUI
			{
				get { return _needsUpdatePrintBitmapUI; }
				set { _needsUpdatePrintBitmapUI = value; }
			}

			/// <summary>
			/// Unlike status, a zero or negative interval here turns bitmap reloading off entirely
			/// rather than forcing it each time.
			/// </summary>
			public bool NeedsReloadPrintBitmap(Int32 interval)
			{
				return (interval > 0 && (DateTime.Now - PrintBitmapUpdateTime).TotalMilliseconds > interval);
			}

			private DateTime _printStatusUpdateTime;
			public DateTime PrintStatusUpdateTime
			{
				get { return _printStatusUpdateTime; }
				set { _printStatusUpdateTime = value; }
			}

			private Int32 _printBitmapCount = 0;
			public Int32 DownloadedPrintBitmapCount
			{
				get { return _printBitmapCount; }
				set { _printBitmapCount = value; }
			}

			private DateTime _printBitmapUpdateTime;
			public DateTime PrintBitmapUpdateTime
			{
				get { return _printBitmapUpdateTime; }
				set { _printBitmapUpdateTime = value; }
			}
		}

		private delegate void LogDataDelegate(String log, Color color, Boolean timestamp);
		private delegate void UpdateStatusBarDBServerDataDelegate();

		#endregion

		#region Variables

		/// <summary>
		/// Grid column indices 0 through 12 in display order. They are static, so every instance of
		/// the form shares the same layout.
		/// </summary>
		private static Int32 PrinterListGrid_CommStatusColumn = 0;
		private static Int32 PrinterListGrid_PrinterStatusColumn = 1;
		private static Int32 PrinterListGrid_NameColumn = 2;
		private static Int32 PrinterListGrid_SerialNoColumn = 3;
		private static Int32 PrinterListGrid_PrinterTypeColumn = 4;
		private static Int32 PrinterListGrid_PrintheadTypeColumn = 5;
		private static Int32 PrinterListGrid_HeadsColumn = 6;
		private static Int32 PrinterListGrid_JetsColumn = 7;
		private static Int32 PrinterListGrid_IPAddressColumn = 8;
		private static Int32 PrinterListGrid_MessageColumn = 9;
		private static Int32 PrinterListGrid_ProdCounterColumn = 10;
		private static Int32 PrinterListGrid_InkLevelColumn = 11;
		private static Int32 PrinterListGrid_ErrorMessageColumn = 12;

		#endregion
	}
}

/*
 * Defines nested helper types of MessageModel. PrintheadData validates newly added elements,
 * computes re-index mappings for each element category, and writes elements to XML in a fixed sort
 * order, enlarging the bounds of non-static barcodes. MessageFileInfo parses one FTP directory
 * listing line into name, date, size and attribute, choosing between two fixed-column layouts by
 * where the fifth field ends. UserData holds a pending data string for one element and copies it
 * back on request, across messages that share a printhead. PrinterData keeps printer-level
 * settings in a PropertyList, raises a change event with old and new values only for keys whose
 * value really changed, and maps CIJ raster modes to per-jet masks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NorleRio.Orion.Utility;
using System.Xml;
using System.Drawing;
using System.Net.Sockets;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using NorleRio.Orion.Communication;
using ZXing;
using System.Drawing.Imaging;
using ZXing.Datamatrix;
using ZXing.Datamatrix.Encoder;
using ZXing.Common;
using System.Reflection;

namespace NorleRio.Orion.Model
{
	/// 
	/// MessageModel is the model of a message. A message is a collection of text elements, bitmaps, date & time, 
	/// and user defined elements, etc for printing on a printer
	/// 
	public partial class MessageModel : IDocument
	{
		#region Printhead Specific Data Class

		#region PrintheadData Class
		public partial class PrintheadData
		{
			#region Delegates

			/// <summary>
			/// The element is passed by ref, so a handler may replace it. The CancelEventArgs lets
			/// a handler set Cancel.
			/// </summary>
			public delegate void ElementDataValidatingHandler(
				object sender,
				PrintheadData printhead,
				ref ElementModel element,
				CancelEventArgs e
			);

			#endregion Delegates

			#region Constants

			/// <summary>
			/// Key names used to read and write printhead settings in property lists.
			/// </summary>
			public static string PROP_PRINT_DELAY = "Print Delay";
			public static string PROP_PRINT_ENABLE = "Print Enable";
			public static string PROP_INVERSE_PRINT = "Inverse Print";
			public static string PROP_INVERT_PRINT = "Invert Print";
			public static string PROP_MULTIPLE_HITS = "Multiple Hits";
			public static string PROP_PRINTHEAD_TYPE = "Printhead Type";
			public static string PROP_STATIC_BMP_X = "Static Elements Bitmap X Position";
			public static string PROP_STATIC_BMP_Y = "Static Elements Bitmap Y Position";
			public static string PROP_STATIC_BMP = "Static Elements Bitmap";
			public static string PROP_STATIC_EXT_BMP = "Static Elements Ext Bitmap";
			public static string PROP_STATIC_ELEMENTS = "Static Elements";
			public static string PROP_SUBSTRATE_JET_WIDTH = "Substrate Jet Width";
			public static string PROP_SUBSTRATE_JET_HEIGHT = "Substrate Jet Height";
			public static string PROP_ELEMENT_LEFT_MARGIN = "Element Left Margin";
			public static string PROP_ELEMENT_RIGHT_MARGIN = "Element Right Margin";
			public static string PROP_ELEMENT_TOP_MARGIN = "Element Top Margin";
			public static string PROP_ELEMENT_BOTTOM_MARGIN = "Element Bottom Margin";
			public static string PROP_PRINTHEAD_OFFSET_JETS = "Printhead Offset Jets";

			public static string STATIC_ELEMENTS_BMP_FILENAE = "StaticElements";
			public static string STATIC_ELEMENTS_EXT_BMP_FILENAE = "StaticElementsExt";
			public static string PROP_COPY_OF_HEAD = "Copy Of Head";
			public static string PROP_COPY_OFFSET = "Copy Offset";
			public static string PROP_COPY_SQUIDCHECK = "Copy SquidCheck";
			public static string PROP_VERTICALSPACE = "Vertical Space";

			#endregion Constants

			#region Methods

			/// <summary>
			/// Validates an element that has just been added, then subscribes this printhead to its
			/// property changes. Warnings and errors both go into warningMessages, and an exception
			/// during validation becomes one more message. The subscription and the
			/// embedded-handler update run even when validation fails or throws. Each call adds
			/// another handler, so a given element should pass through here only once.
			/// </summary>
			private void PostProcessForNewAddedElement(ElementModel element, ref bool dataChanged,
				List<string> warningMessages)
			{
				try
				{
					List<string> warnMsgs = new List<string>();
					List<string> errMsgs = new List<string>();

					// A true result from ValidateElement is taken to mean the element's data was
					// changed during validation, and that is reported back through dataChanged.
					if (element.ValidateElement(null, warnMsgs, errMsgs))
					{
						dataChanged = true;
					}
					warningMessages.AddRange(warnMsgs);
					warningMessages.AddRange(errMsgs);
				}
				catch (Exception exc)
				{
					warningMessages.Add(exc.Message);
				}

				element.PropertiesChangedEventHandler += this.element_PropertiesChangedEventHandler;
				element.UpdateEmbeddedElementChangeHandlers();
			}

			/// The element types might be saved in different order in the settings file,
			/// but to make it easy to compare file content, and also for reset index usage later,
			/// we need to sort them, first by element type order, then by element index.
			private static void SortElementListByElementTypeAndIndex(List<ElementModel> elements)
			{
				// Lists with zero or one element are already in order.
				if (elements.Count > 1)
				{
					elements.Sort(
						delegate(ElementModel a, ElementModel b)
						{
							// Sorts by ElementIdPrefix using a culture-aware string comparison,
							// then by Index. List.Sort is not stable, so elements equal on both
							// keys keep no defined order.
							int cmp = a.ElementIdPrefix.CompareTo(b.ElementIdPrefix);
							if (cmp == 0) cmp = a.Index.CompareTo(b.Index);
							return cmp;
						}
					);
				}
			}

			/// <summary>
			/// Returns only the elements whose Index is not their 1-based position after sorting,
			/// each mapped to that position. Every category list is sorted and numbered on its own.
			/// For example, text elements with indexes 1, 3 and 4 produce the entries 3→2 and 4→3.
			/// No Index is changed here. If one element object appears in two lists, Dictionary.Add
			/// throws.
			/// </summary>
			public Dictionary<ElementModel, int> GetReIndexMapping()
			{
				Dictionary<ElementModel, int> elementReIndexMapping = new Dictionary<ElementModel, int>();

				List<ElementModel> elements = new List<ElementModel>();

				// just system generated incremental elelment id number.
				// but the index is considered as ordering number of each element after all elements are sorted.
				// will need to reset index values after remove/merge/combine/delete elements.

				#region Gether Elements and Reset Index

				elements.Clear();
				elements.AddRange(_textElements);
				SortElementListByElementTypeAndIndex(elements);
				// Positions start at 1, so the first element of each sorted category should have
				// Index 1.
				for (int i = 0; i < elements.Count; i++)
				{
					if (elements[i].Index != (i + 1))
					{
						elementReIndexMapping.Add(elements[i], (i + 1));
					}
				}

				elements.Clear();
				elements.AddRange(_paraTextElements);
				SortElementListByElementTypeAndIndex(elements);
				for (int i = 0; i < elements.Count; i++)
				{
					if (elements[i].Index != (i + 1))
					{
						elementReIndexMapping.Add(elements[i], (i + 1));
					}
				}

				elements.Clear();
				elements.AddRange(_barcodeElements);
				SortElementListByElementTypeAndIndex(elements);
				for (int i = 0; i < elements.Count; i++)
				{
					if (elements[i].Index != (i + 1))
					{
						elementReIndexMapping.Add(elements[i], (i + 1));
					}
				}

				elements.Clear();
				elements.AddRange(_counterElements);
				SortElementListByElementTypeAndIndex(elements);
				for (int i = 0; i < elements.Count; i++)
				{
					if (elements[i].Index != (i + 1))
					{
						elementReIndexMapping.Add(elements[i], (i + 1));
					}
				}

				elements.Clear();
				elements.AddRange(_datetimeElements);
				SortElementListByElementTypeAndIndex(elements);
				for (int i = 0; i < elements.Count; i++)
				{
					if (elements[i].Index != (i + 1))
					{
						elementReIndexMapping.Add(elements[i], (i + 1));
					}
				}

				elements.Clear();
				elements.AddRange(_calcFieldElements);
				SortElementListByElementTypeAndIndex(elements);
				for (int i = 0; i < elements.Count; i++)
				{
					if (elements[i].Index != (i + 1))
					{
						elementReIndexMapping.Add(elements[i], (i + 1));
					}
				}

				elements.Clear();
				elements.AddRange(_voicePickCodeElements);
				SortElementListByElementTypeAndIndex(elements);
				for (int i = 0; i < elements.Count; i++)
				{
					if (elements[i].Index != (i + 1))
					{
						elementReIndexMapping.Add(elements[i], (i + 1));
					}
				}

				elements.Clear();
				elements.AddRange(_shiftElements);
				SortElementListByElementTypeAndIndex(elements);
				for (int i = 0; i < elements.Count; i++)
				{
					if (elements[i].Index != (i + 1))
					{
						elementReIndexMapping.Add(elements[i], (i + 1));
					}
				}

				elements.Clear();
				elements.AddRange(_graphicElements);
				SortElementListByElementTypeAndIndex(elements);
				for (int i = 0; i < elements.Count; i++)
				{
					if (elements[i].Index != (i + 1))
					{
						elementReIndexMapping.Add(elements[i], (i + 1));
					}
				}

				#endregion Gether Elements and Reset Index

				return elementReIndexMapping;
			}

			/// <summary>
			/// Builds an "elements" XML node with one child per element, in the same
			/// prefix-then-index order used for re-indexing, so saved files can be compared. The X
			/// and Y offsets are applied to each element's saved properties before they are
			/// written.
			/// </summary>
			private XmlElement SaveElementsData(XmlDocument doc, int elementXOffset, int elementYOffset)
			{
				XmlElement root = doc.CreateElement("elements");
				XmlElement elem;
				PropertyList elemData;

				List<ElementModel> elements = GetElementList();
				SortElementListByElementTypeAndIndex(elements);
				for (int i = 0; i < elements.Count; i++)
				{
					elemData = elements[i].SaveData(false);
					// Only barcode elements whose type is not Static get enlarged bounds.
					if ((elements[i] as BarcodeElementModel) != null &&
					    elements[i].ElementType != ElementTypeEnum.Static)
					{
						BarcodeElementModel barcodeElem = elements[i] as BarcodeElementModel;
						int barWidth = elemData.GetIntProperty("Bound Width", 0);

						// Width grows by half, using integer division: 100 becomes 150, and 7
						// becomes 10.
						barWidth += barWidth / 2;

						elemData.SetProperty("Bound Width", barWidth);
						if (BarcodeNeoDynamicHelper.Is2DBarcode(barcodeElem.BarcodeSymbology))
						{
							int barHeight = elemData.GetIntProperty("Bound Height", 0);

							// For 2D symbologies the height grows the same way, but it is capped
							// at Jets unless the barcode may span printheads. For example, height
							// 30 with 32 jets becomes 45 and is then capped to 32.
							barHeight += barHeight / 2;

							if (barHeight > Jets && (barcodeElem.PrintheadSpan == false)) barHeight = Jets;
							elemData.SetProperty("Bound Height", barHeight);
						}
					}
					// The offsets are applied after the barcode resizing, so both changes end up
					// in the written element.
					UpdateElementProperty_Offset(elemData, elementXOffset, elementYOffset);
					elem = elemData.SaveXmlElement(doc);
					root.AppendChild(elem);
				}

				return root;
			}

			#endregion Methods
		}

		#endregion PrintheadData Class

		#region MessageFileInfo Class

		/// <summary>
		/// Holds one entry of an FTP directory listing. The fields are filled by Parse or by one of
		/// the layout-specific Parse_* methods.
		/// </summary>
		public class MessageFileInfo
		{
			private string fileName;

			public string FileName
			{
				get { return fileName; }
				set { fileName = value; }
			}

			private DateTime fileDatetime;

			public DateTime FileDatetime
			{
				get { return fileDatetime; }
				set { fileDatetime = value; }
			}

			private string fileDatetimeString;

			public string FileDatetimeString
			{
				get { return fileDatetimeString; }
				private set { fileDatetimeString = value; }
			}

			private long fileLength;

			public long FileLength
			{
				get { return fileLength; }
				set { fileLength = value; }
			}

			private string attribute;

			public string Attribute
			{
				get { return attribute; }
				set { attribute = value; }
			}

			/// <summary>
			/// Directory when the attribute text starts with "d". Attribute is null until a Parse_*
			/// method has run, so this must not be read before parsing.
			/// </summary>
			public bool IsDirectory
			{
				get { return Attribute.StartsWith("d", StringComparison.OrdinalIgnoreCase); }
			}

			public override string ToString()
			{
				return FileName;
			}

			public string FileLengthUI
			{
				get { return NorleRio.Orion.Utility.GeneralUtility.GetFileSizeString(FileLength); }
			}

			/// <summary>
			/// Chooses the column layout by locating the end of the fifth space-separated field,
			/// which the Parse_* methods read as the size. In the CoPilot layout the size ends
			/// exactly at column 42 (exclusive), and anything further right selects the NewA9CIJ
			/// layout. Lines of 56 characters or fewer, or with fewer than five fields, return
			/// false and leave the fields untouched.
			/// </summary>
			public bool Parse(string ftpFileListItem)
			{
				if (!string.IsNullOrEmpty(ftpFileListItem) && ftpFileListItem.Length > 56)
				{
					string[] fields = ftpFileListItem.Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
					if (fields.Length > 4)
					{
						int chIndex = 0;

						for (int i = 0; i <= 4; i++)
						{
							// Each search starts after the previous match, so a repeated token is
							// found at its own position and not at an earlier one.
							chIndex = ftpFileListItem.IndexOf(fields[i], chIndex) + fields[i].Length;
						}

						if (chIndex > 42) return Parse_NewA9CIJ(ftpFileListItem);
						else return Parse_CoPilot(ftpFileListItem);
					}
				}

				return false;
			}

			/// <summary>
			/// Reads fixed columns: the attribute from columns 0–9, the date from column 43 up to
			/// the first space at or after column 55, the size ending at column 41, and the name
			/// from column 56 onward. All fields are reset first. The method returns true only when
			/// a size was parsed, although the name and date may already be set when it returns
			/// false.
			/// </summary>
			public bool Parse_CoPilot(string ftpFileListItem)
			{
				fileName = string.Empty;
				fileDatetime = default(DateTime);
				fileLength = -1;
				attribute = string.Empty;

				if (!string.IsNullOrWhiteSpace(ftpFileListItem) && ftpFileListItem.Length > 56)
				{
					fileName = ftpFileListItem.Substring(56).Trim();
					attribute = ftpFileListItem.Substring(0, 10).Trim();

					DateTime dt;
					int index = ftpFileListItem.IndexOf(" ", 55);
					if (index < 0) index = 55;
					// If there is no space at or after column 55, the date text ends at column 55.
					string datetimeString = ftpFileListItem.Substring(43, index - 43).Trim();

					// trick to make .NET DateTime.Parse function work
					// "Jun  8 09:09" means "Jun 8, year 09:09"
					StringBuilder datetimeBuilder = new StringBuilder(datetimeString);
					// Column 6 of the date text is the separator after the day, so "Jun  8  YYYY"
					// becomes "Jun  8, YYYY". For the time form, "Jun  8 09:09" becomes "Jun
					// 8,09:09", and the next step inserts ", " plus the current year before that
					// comma and appends ":00". The result reads "Jun  8, YYYY,09:09:00".
					datetimeBuilder[6] = ',';
					// This interim text stays the display string if parsing fails.
					FileDatetimeString = datetimeBuilder.ToString();
					if (datetimeString.IndexOf(":") > 0)
					{
						datetimeBuilder.Insert(6, ", " + DateTime.Now.Year.ToString("0000"));
						datetimeBuilder.Append(":00");
					}
					try
					{
						if (DateTime.TryParse(datetimeBuilder.ToString(), NorleRio.Orion.Utility.GeneralUtility.EnglishUSCultureInfo,
							System.Globalization.DateTimeStyles.AdjustToUniversal, out dt))
						{
							// Listings that show a time leave out the year. A date that lands in
							// the future under the current year must belong to the previous year.
							if (dt > DateTime.Now) dt = dt.AddYears(-1);
							fileDatetime = dt;
							// The interim display text still holds the colon when the listing
							// showed a time, so time entries show month/day and time, and year
							// entries show the full date.
							if (FileDatetimeString.IndexOf(":") > 0)
							{
								FileDatetimeString = dt.ToString("MM/dd hh:mm",
									NorleRio.Orion.Utility.GeneralUtility.EnglishUSCultureInfo);
							}
							else
							{
								FileDatetimeString = dt.ToString("MM/dd/yyyy",
									NorleRio.Orion.Utility.GeneralUtility.EnglishUSCultureInfo);
							}
						}
					}
					catch
					{
						FileDatetimeString = datetimeBuilder.ToString();
					}

					// The size is the run of characters after the last space at or before column
					// 41, up to and including column 41.
					index = ftpFileListItem.LastIndexOf(' ', 41);
					if (index > 0)
					{
						int length = -1;
						if (GeneralUtility.TryParseStringToInt32(ftpFileListItem.Substring(index + 1, 41 - index), out length))
						{
							fileLength = length;
						}
					}

					return (fileLength >= 0);
				}

				return false;
			}

			/// <summary>
			/// Same steps as Parse_CoPilot, with the columns shifted: the date starts at 49, the
			/// date end is searched from 61, the name starts at 62, and the size ends at column 48.
			/// </summary>
			public bool Parse_NewA9CIJ(string ftpFileListItem)
			{
				fileName = string.Empty;
				fileDatetime = default(DateTime);
				fileLength = -1;
				attribute = string.Empty;

				if (!string.IsNullOrWhiteSpace(ftpFileListItem) && ftpFileListItem.Length > 62)
				{
					fileName = ftpFileListItem.Substring(62).Trim();
					attribute = ftpFileListItem.Substring(0, 10).Trim();

					DateTime dt;
					int index = ftpFileListItem.IndexOf(" ", 61);
					if (index < 0) index = 61;
					string datetimeString = ftpFileListItem.Substring(49, index - 49).Trim();

					// trick to make .NET DateTime.Parse function work
					// "Jun  8 09:09" means "Jun 8, year 09:09"
					StringBuilder datetimeBuilder = new StringBuilder(datetimeString);
					datetimeBuilder[6] = ',';
					FileDatetimeString = datetimeBuilder.ToString();
					if (datetimeString.IndexOf(":") > 0)
					{
						datetimeBuilder.Insert(6, ", " + DateTime.Now.Year.ToString("0000"));
						datetimeBuilder.Append(":00");
					}
					try
					{
						if (DateTime.TryParse(datetimeBuilder.ToString(), NorleRio.Orion.Utility.GeneralUtility.EnglishUSCultureInfo,
							System.Globalization.DateTimeStyles.AdjustToUniversal, out dt))
						{
							if (dt > DateTime.Now) dt = dt.AddYears(-1);
							fileDatetime = dt;
							if (FileDatetimeString.IndexOf(":") > 0)
							{
								FileDatetimeString = dt.ToString("MM/dd hh:mm",
									NorleRio.Orion.Utility.GeneralUtility.EnglishUSCultureInfo);
							}
							else
							{
								FileDatetimeString = dt.ToString("MM/dd/yyyy",
									NorleRio.Orion.Utility.GeneralUtility.EnglishUSCultureInfo);
							}
						}
					}
					catch
					{
						FileDatetimeString = datetimeBuilder.ToString();
					}

					index = ftpFileListItem.LastIndexOf(' ', 47);
					if (index > 0)
					{
						int length = -1;
						if (GeneralUtility.TryParseStringToInt32(ftpFileListItem.Substring(index + 1, 48 - index), out length))
						{
							fileLength = length;
						}
					}

					return (fileLength >= 0);
				}

				return false;
			}
		}

		#endregion MessageFileInfo Class

		#region PrintheadBmpDotData Class

		/// <summary>
		/// Per-printhead dot statistics. The arrays are shared by reference unless they are copied
		/// through CopyDataFrom.
		/// </summary>
		public class PrintheadBmpDotData
		{
			public PrintheadModel Printhead;
			public int XHits;
			public long DropsPerML;
			public long[] BmpDotCounts;
			public long[] BmpDotMaxRowCounts;
			public float[] MaxSpeed;

			// To set to which X index of resolutions data is meeting the dpiX in this Printhead
			public int DpiXIndex;

			/// <summary>
			/// Clones the two count arrays so later edits do not affect the source, and it copies
			/// XHits only on request. Printhead and MaxSpeed keep their current values. Both count
			/// arrays of the source must be non-null, or Clone throws.
			/// </summary>
			public void CopyDataFrom(PrintheadBmpDotData other, bool includeXHits)
			{
				if (includeXHits) XHits = other.XHits;
				DropsPerML = other.DropsPerML;
				BmpDotCounts = other.BmpDotCounts.Clone() as long[];
				BmpDotMaxRowCounts = other.BmpDotMaxRowCounts.Clone() as long[];
				DpiXIndex = other.DpiXIndex;
			}

			/// <summary>
			/// Returns the first entry whose Printhead equals the given printhead, or null when
			/// none matches or the list is empty.
			/// </summary>
			public static PrintheadBmpDotData GetDataByPrinthead(IList<PrintheadBmpDotData> list,
				PrintheadModel printhead)
			{
				foreach (PrintheadBmpDotData data in list)
				{
					if (data.Printhead == printhead) return data;
				}
				return null;
			}
		}

		#endregion PrintheadBmpDotData Class

		#region UserData Class

		/// <summary>
		/// Wraps one element's user-data settings for prompting. Most properties read straight
		/// through to the element, while Data is a separate working copy.
		/// </summary>
		public class UserData
		{
			/// 
			/// m_message should though never be null as ctor has it as required argument
			/// 
			private MessageModel _message = null;

			public MessageModel Message
			{
				get { return _message; }
			}

			private PrintheadModel _printhead = null;

			public PrintheadModel Printhead
			{
				get { return _printhead; }
			}

			/// Underlying UserData element. 
			private ElementModel _element = null;

			public ElementModel Element
			{
				get { return _element; }
			}

			public string Id
			{
				get { return _element.Id; }
			}

			public string PromptString
			{
				get { return _element.UserDataPrompt; }
			}

			/// <summary>
			/// Falls back from the prompt to the element name, and then to the element Id, treating
			/// both null and empty as missing.
			/// </summary>
			public string GetPromptString()
			{
				string promptString = PromptString;
				if (string.IsNullOrEmpty(promptString))
				{
					promptString = _element.Name;
					if (string.IsNullOrEmpty(promptString)) promptString = _element.Id;
				}
				return promptString;
			}

			public string Name
			{
				get { return _element.Name; }
			}

			public string DefaultData
			{
				get { return _element.UserDataDefault; }
			}

			public int DataLength
			{
				get { return _element.UserDataLength; }
			}

			public bool PromptFromOrion
			{
				get { return _element.UserDataPromptFromOrion; }
			}

			public bool AllowBlank
			{
				get { return _element.UserDataAllowBlank; }
			}

			public bool NumericOnly
			{
				get { return _element.UserDataNumericOnly; }
			}

			public bool UserDataValueAllowInput
			{
				get { return _element.UserDataValueAllowInput; }
			}

			public int UserDataValueCount
			{
				get { return _element.GetUserDataValueCount(); }
			}

			public string[] UserDataValueList
			{
				get { return _element.GetUserDataValueList(false); }
			}

			private string _data = string.Empty;

			/// <summary>
			/// Setting Data does not touch the element. UpdateElementData must be called to push
			/// the value.
			/// </summary>
			public string Data
			{
				get { return _data; }
				set { _data = value; }
			}

			public UserData(MessageModel message, PrintheadModel printhead, ElementModel element)
			{
				_message = message;
				_printhead = printhead;
				_element = element;
				// Starts from the element's current data, so an unedited UserData writes back the
				// same value.
				_data = element.Data;
			}

			public void UpdateElementData()
			{
				// Wrapping the assignment in a batch groups the data change into one batch of
				// property updates.
				_element.BeginBatchSetProperties();
				_element.Data = _data;
				_element.EndBatchSetProperties();
			}

			/// 
			/// This should update all the print heads from all of the ui data list
			/// 
			public static void UpdateUserData(IList<UserData> targetList,
				IList<UserData> sourceList)
			{
				// Copies data only between entries of different messages that have the same
				// printhead and the same element Id. Pairs from the same message are skipped. If
				// several sources match one target, each one is applied in turn and the last one
				// wins. Each match also writes through to the target's element at once.
				foreach (UserData targetData in targetList)
				{
					foreach (UserData sourceData in sourceList)
					{
						if (targetData._message != sourceData._message &&
						    targetData._printhead == sourceData._printhead &&
						    targetData._element.Id == sourceData._element.Id)
						{
							targetData.Data = sourceData.Data;
							targetData.UpdateElementData();
						}
					}
				}
			}
		}

		#endregion UserData Class

		#region PrinterData Class

		public partial class PrinterData
		{
			private List<FontData> _fontList;
			private List<MessageModel.PrintheadData> _printheadDataList;

			/// <summary>
			/// The lists must exist before Reset runs. The _properties field initializer has
			/// already run by this point.
			/// </summary>
			protected PrinterData()
			{
				_printheadDataList = new List<MessageModel.PrintheadData>();
				_fontList = new List<FontData>();

				Reset();
			}

			public PrinterData(MessageModel message, PrintheadModel printhead) : this()
			{
				_message = message;

				PrinterId = printhead.Printer.Id;
				// These setters go through SetProperty and may raise the change event, but no
				// subscriber can be attached while the constructor is still running.
				ReloadConfig = Host.Settings.GetReloadConfigFromMessageSettingForPrinter(printhead.Printer);

				if (printhead.Printer.PrinterType.IsCIJPrinter())
				{
					// Only CIJ printers take the raster mode from host settings. A missing or
					// unparseable setting falls back to None.
					RasterModeEnum rasterMode = RasterModeEnum.None;
					if (!Enum.TryParse(Host.Settings.CIJRasterMode, out rasterMode))
						rasterMode = RasterModeEnum.None;
					RasterMode = rasterMode;
				}
			}

			#region Events

			public event PropertiesChangedHandler PrinterDataPropertiesChangeEventHandler;

			protected void NotifyPrinterDataPropertyChanged(string name, object oldValue)
			{
				PropertyList old = new PropertyList();
				old.SetProperty(name, oldValue);
				NotifyPrinterDataPropertiesChanged(old);
			}

			/// <summary>
			/// Builds the new values by reading the current properties for each changed key, so
			/// this must be called after the store has been updated. Empty or null change sets
			/// raise nothing. The printer data is passed both as sender and as the changed object.
			/// </summary>
			protected void NotifyPrinterDataPropertiesChanged(PropertyList oldValues)
			{
				if (oldValues == null || oldValues.Properties.Count == 0) return;

				if (PrinterDataPropertiesChangeEventHandler != null)
				{
					PropertyList newValues = new PropertyList();
					foreach (KeyValuePair<string, string> pair in oldValues.Properties)
					{
						newValues.SetProperty(pair.Key, _properties.GetProperty(pair.Key, string.Empty));
					}

					PrinterDataPropertiesChangeEventHandler(
						this,
						this,
						oldValues,
						newValues
					);
				}
			}

			public event EventHandler PrinterFontDataChangedEventHandler;

			public void NotifyFontDataListChanged()
			{
				if (PrinterFontDataChangedEventHandler != null)
				{
					// Raised with null event arguments. Handlers must not rely on EventArgs.
					PrinterFontDataChangedEventHandler(this, null);
				}
			}

			#endregion Events

			#region Static Methods

			/// <summary>
			/// Turns an enum name into display text. For example, CIJ_12x12B loses its "CIJ_"
			/// prefix, its last letter "B" is split off, and "12x12" is relabelled "12x10". The
			/// result is the CIJ format string filled with "12x10B" and the "B" description. If the
			/// description resource is empty, the text stays "12x10" without its letter. None uses
			/// a resource string instead.
			/// </summary>
			public static string GetRasterModeDispayString(RasterModeEnum mode)
			{
				string displayValue = mode.ToString();
				if (mode == RasterModeEnum.None)
				{
					displayValue = ThisUtils.GetResourceString("MODEL_ITEM_NONE");
				}
				else
				{
					if (displayValue.StartsWith("CIJ_", StringComparison.OrdinalIgnoreCase))
					{
						displayValue = displayValue.Substring(4, displayValue.Length - 4).Trim();
					}

					string strFmt = ThisUtils.GetResourceString("MODEL_RASTERMODE_CIJ_FORMAT");
					string desc = null;
					if (displayValue.Length > 0)
					{
						string typ = displayValue.Substring(displayValue.Length - 1, 1);
						displayValue = displayValue.Substring(0, displayValue.Length - 1);
						if (displayValue == "12x12") displayValue = "12x10";
						else if (displayValue == "16x16") displayValue = "16x12";
						else if (displayValue == "24x24") displayValue = "24x18";
						else if (displayValue == "32x32") displayValue = "32x24";
						desc = ThisUtils.GetResourceString("MODEL_RASTERMODE_CIJ_DESC_" + typ);
						if (!string.IsNullOrEmpty(desc))
							displayValue = string.Format(strFmt, displayValue + typ, desc);
					}
				}
				return displayValue;
			}

			#endregion Static Methods

			#region Methods

			private MessageModel _message = null;

			public MessageModel Message
			{
				get { return _message; }
			}

			public PrinterModel Printer
			{
				get
				{
					// Printer, PrinterTypeId and Heads are all taken from the first printhead
					// entry. With no entries they give null, an empty string and 0.
					if (_printheadDataList.Count > 0)
						return _printheadDataList[0].Printhead.Printer;
					else return null;
				}
			}

			private PropertyList _properties = new PropertyList();
			Dictionary<string, bool> _conditionValue = new Dictionary<string, bool>();
			private PropertyList _previewDataProps = null;

			/// <summary>
			/// Records the old value of every incoming key whose value differs, and returns without
			/// updating anything when nothing differs. Otherwise it merges the whole incoming list
			/// and raises a single change event listing only the keys that changed.
			/// </summary>
			public void SetProperties(PropertyList properties)
			{
				PropertyList old = new PropertyList();
				string value;
				foreach (KeyValuePair<string, string> pair in properties.Properties)
				{
					value = _properties.GetProperty(pair.Key);
					if (pair.Value != value)
					{
						old.SetProperty(pair.Key, value);
					}
				}

				if (old.Properties.Count == 0) return;

				_properties.Update(properties);

				NotifyPrinterDataPropertiesChanged(old);
			}

			/// <summary>
			/// Skips the write when a null value meets a missing or empty stored value, or when the
			/// stored string equals value.ToString(). Only a real change is stored and reported,
			/// with the previous string as the old value.
			/// </summary>
			private void SetProperty(string name, Object value)
			{
				string str = _properties.GetProperty(name);
				if (value == null && string.IsNullOrEmpty(str)) return;
				if (value != null && str == value.ToString()) return;
				_properties.SetProperty(name, value);

				NotifyPrinterDataPropertyChanged(name, str);
			}

			private string printerId;

			public string PrinterId
			{
				get { return printerId; }
				set { printerId = value; }
			}

			public string PrinterTypeId
			{
				get
				{
					if (_printheadDataList.Count > 0)
						return _printheadDataList[0].Printhead.Printer.PrinterTypeId;
					else return string.Empty;
				}
			}

			public int Heads
			{
				get
				{
					if (_printheadDataList.Count > 0)
					{
						return _printheadDataList[0].Printhead.Printer.Heads;
					}
					else
					{
						return 0;
					}
				}
			}

			public string PrettyFileName
			{
				get { return _properties.GetProperty(PROP_PRETTY_FILE_NAME); }
				// Writes directly to the store, so changing the file name raises no change event,
				// unlike the other setters.
				set { _properties.SetProperty(PROP_PRETTY_FILE_NAME, value); }
			}

			public bool AllowPrintingBeforeAutoDataReceived
			{
				get { return _properties.GetBoolProperty(PROP_PRINT_WITHOUT_AD, false); }
				set { SetProperty(PROP_PRINT_WITHOUT_AD, value); }
			}

			public bool ShareCounters
			{
				get { return _properties.GetBoolProperty(PROP_SHARED_COUNTERS, false); }
				set { SetProperty(PROP_SHARED_COUNTERS, value); }
			}

			public bool CountInkEveryPrint
			{
				get { return _properties.GetBoolProperty(PROP_COUNTINK_EVERY_PRINT, false); }
				set { SetProperty(PROP_COUNTINK_EVERY_PRINT, value); }
			}

			public bool PreBuild
			{
				get { return _properties.GetBoolProperty(PROP_PRE_BUILD, false); }
				set { SetProperty(PROP_PRE_BUILD, value); }
			}

			public bool ReloadConfig
			{
				get { return _properties.GetBoolProperty(PROP_RELOAD_CONFIG, false); }
				set { SetProperty(PROP_RELOAD_CONFIG, value); }
			}

			public RasterModeEnum RasterMode
			{
				get
				{
					RasterModeEnum result = RasterModeEnum.None;
					string value = _properties.GetProperty(PROP_RASTER_MODE, string.Empty);
					// The stored text is parsed case-insensitively, and a missing or unknown value
					// reads as None.
					if (!Enum.TryParse(value, true, out result))
					{
						result = RasterModeEnum.None;
					}
					return result;
				}
				set { SetProperty(PROP_RASTER_MODE, value.ToString()); }
			}

			/// <summary>
			/// Returns one byte per jet, with 1 marking the jets a raster mode uses. For example,
			/// CIJ_7x5A sets jets 1–7, and each further letter adds another band of 7 jets eight
			/// places higher. The 5x5 modes use bands of 5 starting at jets 3, 11, 19 and 27. None,
			/// CIJ_32x32A and unknown modes return null rather than an array. jets must be larger
			/// than the highest index a mode sets (32 for the D, B and C bands that reach jet 31),
			/// or the writes go out of range.
			/// </summary>
			public static byte[] GetRasterModeData(RasterModeEnum rasterMode, int jets)
			{
				byte[] dots = new byte[jets];
				int i;
				switch (rasterMode)
				{
					case RasterModeEnum.CIJ_5x5D:
						i = 27;
						for (; i < 32; i++) dots[i] = 1;
						i = 19;
						for (; i < 24; i++) dots[i] = 1;
						i = 11;
						for (; i < 16; i++) dots[i] = 1;
						i = 3;
						for (; i < 8; i++) dots[i] = 1;
						break;
					case RasterModeEnum.CIJ_5x5C:
						i = 19;
						for (; i < 24; i++) dots[i] = 1;
						i = 11;
						for (; i < 16; i++) dots[i] = 1;
						i = 3;
						for (; i < 8; i++) dots[i] = 1;
						break;
					case RasterModeEnum.CIJ_5x5B:
						i = 11;
						for (; i < 16; i++) dots[i] = 1;
						i = 3;
						for (; i < 8; i++) dots[i] = 1;
						break;
					case RasterModeEnum.CIJ_5x5A:
						i = 3;
						for (; i < 8; i++) dots[i] = 1;
						break;
					case RasterModeEnum.CIJ_7x5D:
						i = 25;
						for (; i < 32; i++) dots[i] = 1;
						i = 17;
						for (; i < 24; i++) dots[i] = 1;
						i = 9;
						for (; i < 16; i++) dots[i] = 1;
						i = 1;
						for (; i < 8; i++) dots[i] = 1;
						break;
					case RasterModeEnum.CIJ_7x5C:
						i = 17;
						for (; i < 24; i++) dots[i] = 1;
						i = 9;
						for (; i < 16; i++) dots[i] = 1;
						i = 1;
						for (; i < 8; i++) dots[i] = 1;
						break;
					case RasterModeEnum.CIJ_7x5B:
						i = 9;
						for (; i < 16; i++) dots[i] = 1;
						i = 1;
						for (; i < 8; i++) dots[i] = 1;
						break;
					case RasterModeEnum.CIJ_7x5A:
						i = 1;
						for (; i < 8; i++) dots[i] = 1;
						break;
					// CIJ_9x7C uses three bands of 9, at jets 1–9, 12–20 and 23–31.
					case RasterModeEnum.CIJ_9x7C:
						i = 23;
						for (; i < 32; i++) dots[i] = 1;
						i = 12;
						for (; i < 21; i++) dots[i] = 1;
						i = 1;
						for (; i < 10; i++) dots[i] = 1;
						break;
					// CIJ_9x7B uses the middle and top bands, at jets 7–15 and 23–31, while
					// CIJ_9x7A uses only jets 7–15.
					case RasterModeEnum.CIJ_9x7B:
						i = 23;
						for (; i < 32; i++) dots[i] = 1;
						i = 7;
						for (; i < 16; i++) dots[i] = 1;
						break;
					case RasterModeEnum.CIJ_9x7A:
						i = 7;
						for (; i < 16; i++) dots[i] = 1;
						break;
					// CIJ_12x12B uses two bands of 12, at jets 4–15 and 20–31. The A mode keeps
					// only the lower band.
					case RasterModeEnum.CIJ_12x12B:
						i = 20;
						for (; i < 32; i++) dots[i] = 1;
						i = 4;
						for (; i < 16; i++) dots[i] = 1;
						break;
					case RasterModeEnum.CIJ_12x12A:
						i = 4;
						for (; i < 16; i++) dots[i] = 1;
						break;
					case RasterModeEnum.CIJ_16x16A:
						i = 0;
						for (; i < 16; i++) dots[i] = 1;
						break;
					case RasterModeEnum.CIJ_24x24A:
						i = 0;
						for (; i < 24; i++) dots[i] = 1;
						break;
					case RasterModeEnum.None:
					case RasterModeEnum.CIJ_32x32A:
					default:
						dots = null;
						break;
				}
				return dots;
			}

			#endregion
		}

		#endregion PrinterData Class

		#endregion Printhead Specific Data Class
	}
}

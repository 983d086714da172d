using Neodynamic.WinControls.BarcodeProfessional;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NorleRio.Orion.MessageConverter
{
	public partial class MessageConverter
	{
		/// <summary>
		/// Parses the file line by line as an INI-like format. A "[...]" or ";IM;[...]" header, or
		/// a "^Z" line, starts a section. Key lines are routed by the current section name held in
		/// text. Each element is built in a field and only added to its list when the next header
		/// arrives. Some lists and fields are shared with the rest of the partial class and are not
		/// cleared here, so a second load appends to them.
		/// </summary>
		private void LoadImageMasterMessage(string filename)
		{
			var array = new System.Collections.Generic.List<string>();
			bool flag = false;
			bool flag2 = false;
			try
			{
				// Code page 1252 is used for the first pass. Bitmap text whose font names a
				// character set is reread later in that font's code page, because bytes above 0x7F
				// in its text data would decode wrongly here.
				System.IO.StreamReader streamReader = new System.IO.StreamReader(filename, System.Text.Encoding.GetEncoding(1252));
				try
				{
					string item;
					while ((item = streamReader.ReadLine()) != null)
					{
						array.Add(item);
					}
				}
				finally
				{
					if (streamReader != null)
					{
						streamReader.Dispose();
					}
				}
			}
			catch (System.Exception ex)
			{
				// Rethrowing the caught variable resets the stack trace to this line. The
				// exception still reaches the caller, and nothing is parsed.
				throw ex;
			}
			string text = string.Empty;
			int num = 0;
			try
			{
				foreach (string text2 in array)
				{
					if (string.IsNullOrEmpty(text2))
					{
						continue;
					}
					// Only this marker sets flag. Without it the import still completes, but the
					// not-created-by warning is shown at the end.
					if (text2.ToUpperInvariant().StartsWith("IMAGEMASTER CREATED"))
					{
						flag = true;
						continue;
					}
					// Sets flag2, which makes the [GLOBAL DATA] header stop the whole parse.
					if (text2.StartsWith(";Modified ImageMaster File") || text2.StartsWith(";PZ Pilot Modified ImageMaster File"))
					{
						flag2 = true;
						continue;
					}
					// Flushes the element collected under the previous section before the new
					// header is handled. The "^Z" line counts as a header, so the last section of
					// a file ending in "^Z" is committed. A section still open when the file ends
					// without "^Z" is never added.
					if (text2.StartsWith("[") || text2.StartsWith(";IM;[") || text2 == "^Z")
					{
						if (!string.IsNullOrEmpty(text))
						{
							if (text == "Auto Data")
							{
								// An element is committed only with Index > 0. If Index is at or
								// past the list's Count it is appended, otherwise it is inserted
								// at Index. Example: Count 1 and Index 1 appends to position 1, so
								// position 0 is empty of headers numbered 0. Out-of-order indexes
								// are therefore only roughly ordered. The same rule repeats for
								// every element kind below.
								if (autoDataElement != null && autoDataElement.Index > 0)
								{
									if (autoDataList.Count <= autoDataElement.Index)
									{
										autoDataList.Add(autoDataElement);
									}
									else
									{
										autoDataList.Insert(autoDataElement.Index, autoDataElement);
									}
								}
							}
							else if (text == "Dynamic Barcode")
							{
								if (dynamicBarcodeElement != null && dynamicBarcodeElement.Index > 0)
								{
									if (dynamicBarcodeList.Count <= dynamicBarcodeElement.Index)
									{
										dynamicBarcodeList.Add(dynamicBarcodeElement);
									}
									else
									{
										dynamicBarcodeList.Insert(dynamicBarcodeElement.Index, dynamicBarcodeElement);
									}
								}
							}
							else if (text == "Bitmap Barcode")
							{
								if (bitmapBarcodeElement != null && bitmapBarcodeElement.Index > 0)
								{
									if (bitmapBarcodeList.Count <= bitmapBarcodeElement.Index)
									{
										bitmapBarcodeList.Add(bitmapBarcodeElement);
									}
									else
									{
										bitmapBarcodeList.Insert(bitmapBarcodeElement.Index, bitmapBarcodeElement);
									}
								}
							}
							else if (text == "Bitmap Text")
							{
								if (bitmapTextElement != null && bitmapTextElement.Index > 0)
								{
									if (bitmapTextList.Count <= bitmapTextElement.Index)
									{
										bitmapTextList.Add(bitmapTextElement);
									}
									else
									{
										bitmapTextList.Insert(bitmapTextElement.Index, bitmapTextElement);
									}
								}
							}
							else if (text == "Counter")
							{
								if (counterElement != null && counterElement.Index > 0)
								{
									if (counterList.Count <= counterElement.Index)
									{
										counterList.Add(counterElement);
									}
									else
									{
										counterList.Insert(counterElement.Index, counterElement);
									}
								}
							}
							else if (text == "Graphic Data")
							{
								if (graphicElement != null && graphicElement.Index > 0)
								{
									if (graphicList.Count <= graphicElement.Index)
									{
										graphicList.Add(graphicElement);
									}
									else
									{
										graphicList.Insert(graphicElement.Index, graphicElement);
									}
								}
							}
							else if (text == "Printhead")
							{
								// Printhead settings follow the same Index > 0 commit rule as the
								// elements.
								if (printheadSettings != null && printheadSettings.Index > 0)
								{
									if (printheadSettingsList.Count <= printheadSettings.Index)
									{
										printheadSettingsList.Add(printheadSettings);
									}
									else
									{
										printheadSettingsList.Insert(printheadSettings.Index, printheadSettings);
									}
								}
							}
							else if (text == "Shift Data")
							{
								if (shiftElement != null && shiftElement.Index > 0)
								{
									if (shiftList.Count <= shiftElement.Index)
									{
										shiftList.Add(shiftElement);
									}
									else
									{
										shiftList.Insert(shiftElement.Index, shiftElement);
									}
								}
							}
							else if (text == "Text")
							{
								if (textElement != null && textElement.Index > 0)
								{
									if (textList.Count <= textElement.Index)
									{
										textList.Add(textElement);
									}
									else
									{
										textList.Insert(textElement.Index, textElement);
									}
								}
							}
						}
						// After the pending element is flushed, "^Z" carries no section of its
						// own.
						if (text2 == "^Z")
						{
							continue;
						}
						if (text2.StartsWith("[AUTO DATA "))
						{
							text = "Auto Data";
							// The number sits between the prefix and the closing bracket. Example:
							// "[AUTO DATA 3]" gives Substring(11, 13 - 1 - 11), which is "3". A
							// line without a trailing "]", or one with a non-numeric body, throws
							// a FormatException out of the method.
							num = System.Convert.ToInt32(text2.Substring(11, text2.Length - 1 - 11));
							autoDataElement = new AutoDataElement();
							autoDataElement.Index = num;
							continue;
						}
						if (text2.StartsWith("[BarCode "))
						{
							text = "Dynamic Barcode";
							num = System.Convert.ToInt32(text2.Substring(9, text2.Length - 1 - 9));
							dynamicBarcodeElement = new DynamicBarcodeElement();
							dynamicBarcodeElement.Index = num;
							continue;
						}
						if (text2.StartsWith(";IM;[BMP Barcode "))
						{
							text = "Bitmap Barcode";
							num = System.Convert.ToInt32(text2.Substring(17, text2.Length - 1 - 17));
							bitmapBarcodeElement = new BitmapBarcodeElement();
							bitmapBarcodeElement.Index = num;
							continue;
						}
						if (text2.StartsWith(";IM;[BMP Text "))
						{
							text = "Bitmap Text";
							num = System.Convert.ToInt32(text2.Substring(14, text2.Length - 1 - 14));
							bitmapTextElement = new BitmapTextElement();
							bitmapTextElement.Index = num;
							continue;
						}
						if (text2.StartsWith("[Counter "))
						{
							text = "Counter";
							num = System.Convert.ToInt32(text2.Substring(9, text2.Length - 1 - 9));
							counterElement = new CounterElement();
							counterElement.Index = num;
							continue;
						}
						// Daily counter, global, graphic, line and shift sections have no index in
						// the header, so num is reset to 0. For graphics and shifts, num then
						// tracks the highest per-key index seen.
						if (text2 == "[DAILY COUNTER]")
						{
							text = "Daily Counter";
							num = 0;
							dailyCounterElement = new DailyCounterElement();
							continue;
						}
						if (text2 == "[GLOBAL DATA]")
						{
							text = "Global Data";
							num = 0;
							globalDataSettings = new GlobalDataSettings();
							// A file marked as modified gets this placeholder name, and parsing
							// stops here. Every section after [GLOBAL DATA] is ignored. The bitmap
							// text rereading and the creator check still run.
							if (flag2)
							{
								globalDataSettings.PrettyFileName = "{Error: PrinterModifiedMessage}";
								break;
							}
							continue;
						}
						if (text2 == "[GRAPHIC DATA]")
						{
							text = "Graphic Data";
							num = 0;
							continue;
						}
						if (text2.StartsWith("[HEAD "))
						{
							text = "Printhead";
							num = System.Convert.ToInt32(text2.Substring(6, text2.Length - 1 - 6));
							printheadSettings = new PrintheadSettings();
							printheadSettings.Index = num;
							continue;
						}
						if (text2 == "[LINE DATA]")
						{
							text = "Line Data";
							num = 0;
							continue;
						}
						if (text2 == "[SHIFT DATA]")
						{
							text = "Shift Data";
							num = 0;
							continue;
						}
						if (text2.StartsWith("[Text "))
						{
							text = "Text";
							num = System.Convert.ToInt32(text2.Substring(6, text2.Length - 1 - 6));
							textElement = new TextElement();
							textElement.Index = num;
							continue;
						}
						continue;
					}
					// Lines before the first recognised header, or under an unrecognised one, are
					// skipped because text is still empty.
					if (string.IsNullOrEmpty(text))
					{
						continue;
					}
					if (text == "Auto Data" && autoDataElement != null)
					{
						string text3;
						// GetItemDataValue is called with (line, key, out string) or (line, key,
						// min, max, default, out int). The ranged form is relied on to put a value
						// in the field's range. Keys are tested in order and the first match wins,
						// so a key that is a prefix of a later one may shadow it, depending on how
						// the helper matches keys.
						if (GetItemDataValue(text2, "Field ID", out text3))
						{
							autoDataElement.FieldID = text3;
							continue;
						}
						if (GetItemDataValue(text2, "Field Length", 1, 255, 45, out int value))
						{
							autoDataElement.FieldLength = value;
							continue;
						}
						continue;
					}
					if (text == "Dynamic Barcode" && dynamicBarcodeElement != null)
					{
						string text4;
						if (GetItemDataValue(text2, "Cons-Smalls", out text4))
						{
							// Any value other than ON or OFF falls back to OFF. The same
							// normalisation is used for PIATS and Print Enable.
							string a = text4.ToUpperInvariant();
							if (!(a == "OFF"))
							{
								if (a == "ON")
								{
									dynamicBarcodeElement.ConsSmalls = a;
								}
								else
								{
									dynamicBarcodeElement.ConsSmalls = "OFF";
								}
							}
							else
							{
								dynamicBarcodeElement.ConsSmalls = a;
							}
							continue;
						}
						if (GetItemDataValue(text2, "Data", out text4))
						{
							dynamicBarcodeElement.Data = text4;
							continue;
						}
						if (GetItemDataValue(text2, "DataMatrix Mode", out text4))
						{
							dynamicBarcodeElement.DataMatrixMode = text4;
							continue;
						}
						if (GetItemDataValue(text2, "DataMatrix Size", out text4))
						{
							dynamicBarcodeElement.DataMatrixSize = text4;
							continue;
						}
						if (GetItemDataValue(text2, "DataMatrix Mirror", out text4))
						{
							// Any non-zero integer means mirrored. A non-numeric value throws, and
							// the whole load is aborted.
							long num2 = System.Convert.ToInt64(text4);
							dynamicBarcodeElement.DataMatrixMirror = (num2 != 0L);
							continue;
						}
						if (GetItemDataValue(text2, "Height", 16, 512, 64, out int value))
						{
							dynamicBarcodeElement.Height = value;
							continue;
						}
						if (GetItemDataValue(text2, "NB", 1, 9, 2, out value))
						{
							dynamicBarcodeElement.NarrowBar = value;
							continue;
						}
						if (GetItemDataValue(text2, "PIATS", out text4))
						{
							string a = text4.ToUpperInvariant();
							if (!(a == "OFF"))
							{
								if (a == "ON")
								{
									dynamicBarcodeElement.PIATS = a;
								}
								else
								{
									dynamicBarcodeElement.PIATS = "OFF";
								}
							}
							else
							{
								dynamicBarcodeElement.PIATS = a;
							}
							continue;
						}
						if (GetItemDataValue(text2, "Ratio", out text4))
						{
							// Only the exact strings "2", "2.5" and "3" are kept. Anything else
							// becomes "2".
							if (text4 == "2" || text4 == "2.5" || text4 == "3")
							{
								dynamicBarcodeElement.Ratio = text4;
							}
							else
							{
								dynamicBarcodeElement.Ratio = "2";
							}
							continue;
						}
						if (GetItemDataValue(text2, "Spread Factor", 0, 6, 1, out value))
						{
							dynamicBarcodeElement.SpreadFactor = value;
							continue;
						}
						if (GetItemDataValue(text2, "Type", out text4))
						{
							dynamicBarcodeElement.Type = text4;
							continue;
						}
						// Overloads that take a number and a bool are given a length limit, 64
						// here. Their exact behaviour is not visible from this method.
						if (GetItemDataValue(text2, ";IM;Database Field", 64, out text4, true))
						{
							dynamicBarcodeElement.FieldName = text4;
							continue;
						}
						continue;
					}
					if (text == "Bitmap Barcode" && bitmapBarcodeElement != null)
					{
						string text5;
						// Columns allows 0 to 30 while Spread Factor below allows 1 to 6. The
						// ranges differ between the dynamic and bitmap barcode variants, for
						// example Spread Factor 0 to 6 earlier.
						if (GetItemDataValue(text2, ";IM;Columns", 0, 30, 1, out int value))
						{
							bitmapBarcodeElement.PDF417Columns = value;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Data", out text5))
						{
							bitmapBarcodeElement.Data = text5;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Data Length", 0, 1835, 0, out value))
						{
							bitmapBarcodeElement.PDF417DataLength = value;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Error Level", 0, 8, 2, out value))
						{
							bitmapBarcodeElement.PDF417ErrorLevel = value;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Graphic Filename", out text5))
						{
							bitmapBarcodeElement.GraphicFileName = text5;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Height", 16, 512, 64, out value))
						{
							bitmapBarcodeElement.Height = value;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;NB", 1, 9, 2, out value))
						{
							bitmapBarcodeElement.NarrowBar = value;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;QR Code Error Level", out text5))
						{
							if (text5 == "L" || text5 == "M" || text5 == "Q" || text5 == "H")
							{
								bitmapBarcodeElement.QRECLevel = text5;
							}
							else
							{
								bitmapBarcodeElement.QRECLevel = "L";
							}
							continue;
						}
						if (GetItemDataValue(text2, ";IM;QR Code Mode", out text5))
						{
							// The file's "8-Bit" mode is renamed to the barcode library's "Byte".
							// Any value other than 8-Bit or Kanji becomes "Auto".
							if (text5 == "8-Bit")
							{
								bitmapBarcodeElement.QRMode = "Byte";
							}
							else if (text5 == "Kanji")
							{
								bitmapBarcodeElement.QRMode = text5;
							}
							else
							{
								bitmapBarcodeElement.QRMode = "Auto";
							}
							continue;
						}
						if (GetItemDataValue(text2, ";IM;QR Code Version", out text5))
						{
							// Maps the file's "N (SxS)" labels to QRCodeVersion names. An unlisted
							// label, including any version above 27, leaves QRVersion unchanged.
							switch (text5)
							{
							case "0 (Auto)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.Auto.ToString();
								break;
							case "1 (21x21)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V1.ToString();
								break;
							case "2 (25x25)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V2.ToString();
								break;
							case "3 (29x29)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V3.ToString();
								break;
							case "4 (33x33)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V4.ToString();
								break;
							case "5 (37x37)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V5.ToString();
								break;
							case "6 (41x41)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V6.ToString();
								break;
							case "7 (45x45)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V7.ToString();
								break;
							case "8 (49x49)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V8.ToString();
								break;
							case "9 (53x53)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V9.ToString();
								break;
							case "10 (57x57)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V10.ToString();
								break;
							case "11 (61x61)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V11.ToString();
								break;
							case "12 (65x65)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V12.ToString();
								break;
							case "13 (69x69)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V13.ToString();
								break;
							case "14 (73x73)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V14.ToString();
								break;
							case "15 (77x77)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V15.ToString();
								break;
							case "16 (81x81)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V16.ToString();
								break;
							case "17 (85x85)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V17.ToString();
								break;
							case "18 (89x89)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V18.ToString();
								break;
							case "19 (93x93)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V19.ToString();
								break;
							case "20 (97x97)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V20.ToString();
								break;
							case "21 (101x101)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V21.ToString();
								break;
							case "22 (105x105)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V22.ToString();
								break;
							case "23 (109x109)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V23.ToString();
								break;
							case "24 (113x113)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V24.ToString();
								break;
							case "25 (117x117)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V25.ToString();
								break;
							case "26 (121x121)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V26.ToString();
								break;
							case "27 (125x125)":
								bitmapBarcodeElement.QRVersion = QRCodeVersion.V27.ToString();
								break;
							}
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Ratio", out text5))
						{
							if (text5 == "2" || text5 == "2.5" || text5 == "3")
							{
								bitmapBarcodeElement.Ratio = text5;
							}
							else
							{
								bitmapBarcodeElement.Ratio = "2";
							}
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Rows", 0, 90, 0, out value))
						{
							bitmapBarcodeElement.PDF417Rows = value;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Spread Factor", 1, 6, 1, out value))
						{
							bitmapBarcodeElement.SpreadFactor = value;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Truncate", out text5))
						{
							string a = text5.ToUpperInvariant();
							if (a == "TRUE" || a == "FALSE")
							{
								bitmapBarcodeElement.PDF417Truncate = a;
							}
							else
							{
								bitmapBarcodeElement.PDF417Truncate = "FALSE";
							}
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Type", out text5))
						{
							bitmapBarcodeElement.Type = text5;
							continue;
						}
						continue;
					}
					if (text == "Bitmap Text" && bitmapTextElement != null)
					{
						string text6;
						if (GetItemDataValue(text2, ";IM;Font File Name", out text6))
						{
							bitmapTextElement.FontFileName = text6;
							continue;
						}
						// The font size index has no upper bound. Only a negative value is out of
						// range.
						if (GetItemDataValue(text2, ";IM;Font Size Index", 0, int.MaxValue, 0, out int value))
						{
							bitmapTextElement.FontSizeIndex = value;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Graphic Filename", out text6))
						{
							bitmapTextElement.GraphicFileName = text6;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Text Data", out text6))
						{
							bitmapTextElement.TextData = text6;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Text Width", out text6))
						{
							bitmapTextElement.Width = text6;
							continue;
						}
						continue;
					}
					if (text == "Counter" && counterElement != null)
					{
						string text7;
						if (GetItemDataValue(text2, "Current", 0, 9999999, 1, out int value))
						{
							counterElement.Current = value;
							continue;
						}
						if (GetItemDataValue(text2, "Direction", out text7))
						{
							string a = text7.ToUpperInvariant();
							if (a == "UP" || a == "DN")
							{
								counterElement.Direction = a;
							}
							else
							{
								counterElement.Direction = "UP";
							}
							continue;
						}
						if (GetItemDataValue(text2, "Leading Char", out text7))
						{
							string a = text7.ToUpperInvariant();
							if (a == "NONE" || a == "ZERO")
							{
								counterElement.LeadingCharacter = a;
							}
							else
							{
								counterElement.LeadingCharacter = "NONE";
							}
							continue;
						}
						if (GetItemDataValue(text2, "PCell", out text7))
						{
							string a = text7.ToUpperInvariant();
							// The counter photocell accepts A and 1 to 4. The daily counter below
							// accepts only A.
							if (!(a == "A") && !(a == "1") && !(a == "2") && !(a == "3") && !(a == "4"))
							{
								counterElement.PCell = "A";
							}
							else
							{
								counterElement.PCell = a;
							}
							continue;
						}
						if (GetItemDataValue(text2, "Start", 0, 9999999, 1, out value))
						{
							counterElement.Start = value;
							continue;
						}
						if (GetItemDataValue(text2, "Status", out text7))
						{
							string a = text7.ToUpperInvariant();
							// RECAL is kept only for ordinary counters. The daily counter forces
							// everything to RUN.
							if (!(a == "RUN"))
							{
								if (a == "RECAL")
								{
									counterElement.Status = a;
								}
								else
								{
									counterElement.Status = "RUN";
								}
							}
							else
							{
								counterElement.Status = a;
							}
							continue;
						}
						if (GetItemDataValue(text2, "Step", 0, 65535, 1, out value))
						{
							counterElement.Step = value;
							continue;
						}
						if (GetItemDataValue(text2, "Stop", 0, 9999999, 9999, out value))
						{
							counterElement.Stop = value;
							continue;
						}
						continue;
					}
					if (text == "Daily Counter" && dailyCounterElement != null)
					{
						string text8;
						if (GetItemDataValue(text2, "Current", 0, 9999999, 1, out int value))
						{
							dailyCounterElement.Current = value;
							continue;
						}
						if (GetItemDataValue(text2, "Direction", out text8))
						{
							string a = text8.ToUpperInvariant();
							if (a == "UP" || a == "DN")
							{
								dailyCounterElement.Direction = a;
							}
							else
							{
								dailyCounterElement.Direction = "UP";
							}
							continue;
						}
						if (GetItemDataValue(text2, "Leading Char", out text8))
						{
							string a = text8.ToUpperInvariant();
							if (a == "NONE" || a == "ZERO")
							{
								dailyCounterElement.LeadingCharacter = a;
							}
							else
							{
								dailyCounterElement.LeadingCharacter = "NONE";
							}
							continue;
						}
						if (GetItemDataValue(text2, "PCell", out text8))
						{
							string a = text8.ToUpperInvariant();
							if (!(a == "A"))
							{
								dailyCounterElement.PCell = "A";
							}
							else
							{
								dailyCounterElement.PCell = a;
							}
							continue;
						}
						if (GetItemDataValue(text2, "Reset Hour", 0, 23, 0, out value))
						{
							dailyCounterElement.ResetHour = value;
							continue;
						}
						if (GetItemDataValue(text2, "Reset Min", 0, 59, 0, out value))
						{
							dailyCounterElement.ResetMinute = value;
							continue;
						}
						if (GetItemDataValue(text2, "Status", out text8))
						{
							string a = text8.ToUpperInvariant();
							if (!(a == "RUN"))
							{
								dailyCounterElement.Status = "RUN";
							}
							else
							{
								dailyCounterElement.Status = a;
							}
							continue;
						}
						if (GetItemDataValue(text2, "Step", 0, 65535, 1, out value))
						{
							dailyCounterElement.Step = value;
							continue;
						}
						if (GetItemDataValue(text2, "Width", 1, 7, 3, out value))
						{
							// The width is stored as the largest value with that many digits.
							// Example: Width 3 gives Stop = 10^3 - 1 = 999, and the allowed range
							// 1 to 7 caps it at 9999999.
							dailyCounterElement.Stop = (int)System.Math.Pow(10.0, (double)value) - 1;
							continue;
						}
						continue;
					}
					if (text == "Global Data" && globalDataSettings != null)
					{
						string text9;
						// The key contains a typographic apostrophe, which must match the file
						// byte for byte after decoding with code page 1252.
						if (GetItemDataValue(text2, "Don’t Print Until AutoData Received", out text9))
						{
							long num3 = System.Convert.ToInt64(text9);
							if (num3 == 1L)
							{
								globalDataSettings.DontPrintUntilAutoDataReceived = (int)num3;
							}
							else
							{
								globalDataSettings.DontPrintUntilAutoDataReceived = 0;
							}
							continue;
						}
						if (GetItemDataValue(text2, "dtFormat1", out text9))
						{
							// DateFormat, ExpOffset, DateDatabaseField and StartOfDayHour are
							// indexed 0 to 3. They are assumed to be created with at least four
							// slots by GlobalDataSettings.
							globalDataSettings.DateFormat[0] = text9.ToUpperInvariant();
							continue;
						}
						if (GetItemDataValue(text2, "dtFormat2", out text9))
						{
							globalDataSettings.DateFormat[1] = text9.ToUpperInvariant();
							continue;
						}
						if (GetItemDataValue(text2, "dtFormat3", out text9))
						{
							globalDataSettings.DateFormat[2] = text9.ToUpperInvariant();
							continue;
						}
						if (GetItemDataValue(text2, "dtFormat4", out text9))
						{
							globalDataSettings.DateFormat[3] = text9.ToUpperInvariant();
							continue;
						}
						if (GetItemDataValue(text2, "Encoder Divider", 1, 100, 1, out int value))
						{
							globalDataSettings.EncoderDivider = value;
							continue;
						}
						// Both spellings of the timeout key are accepted. Whichever comes later in
						// the file wins.
						if (GetItemDataValue(text2, "Encoder Time Out", 1, 60000, 5000, out value))
						{
							globalDataSettings.EncoderTimeOut = value;
							continue;
						}
						if (GetItemDataValue(text2, "Encoder Timeout", 1, 60000, 5000, out value))
						{
							globalDataSettings.EncoderTimeOut = value;
							continue;
						}
						if (GetItemDataValue(text2, "EXP Offset1", out text9))
						{
							long num3 = System.Convert.ToInt64(text9);
							// Offsets are accepted in 0 to 9999 or 30000 to 39999. Any other value
							// becomes 0, and a non-numeric value throws.
							if ((num3 >= 0L && num3 <= 9999L) || (num3 >= 30000L && num3 <= 39999L))
							{
								globalDataSettings.ExpOffset[0] = (int)num3;
							}
							else
							{
								globalDataSettings.ExpOffset[0] = 0;
							}
							continue;
						}
						if (GetItemDataValue(text2, "EXP Offset2", out text9))
						{
							long num3 = System.Convert.ToInt64(text9);
							if ((num3 >= 0L && num3 <= 9999L) || (num3 >= 30000L && num3 <= 39999L))
							{
								globalDataSettings.ExpOffset[1] = (int)num3;
							}
							else
							{
								globalDataSettings.ExpOffset[1] = 0;
							}
							continue;
						}
						if (GetItemDataValue(text2, "EXP Offset3", out text9))
						{
							long num3 = System.Convert.ToInt64(text9);
							if ((num3 >= 0L && num3 <= 9999L) || (num3 >= 30000L && num3 <= 39999L))
							{
								globalDataSettings.ExpOffset[2] = (int)num3;
							}
							else
							{
								globalDataSettings.ExpOffset[2] = 0;
							}
							continue;
						}
						if (GetItemDataValue(text2, "EXP Offset4", out text9))
						{
							long num3 = System.Convert.ToInt64(text9);
							if ((num3 >= 0L && num3 <= 9999L) || (num3 >= 30000L && num3 <= 39999L))
							{
								globalDataSettings.ExpOffset[3] = (int)num3;
							}
							else
							{
								globalDataSettings.ExpOffset[3] = 0;
							}
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Database Field1", out text9))
						{
							globalDataSettings.DateDatabaseField[0] = text9;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Database Field2", out text9))
						{
							globalDataSettings.DateDatabaseField[1] = text9;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Database Field3", out text9))
						{
							globalDataSettings.DateDatabaseField[2] = text9;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Database Field4", out text9))
						{
							globalDataSettings.DateDatabaseField[3] = text9;
							continue;
						}
						if (GetItemDataValue(text2, "Pretty File Name", 32, out text9, true))
						{
							globalDataSettings.PrettyFileName = text9;
							continue;
						}
						if (GetItemDataValue(text2, "Start of Day Minute", 0, 59, 0, out value))
						{
							globalDataSettings.StartOfDayMinute = value;
							continue;
						}
						if (GetItemDataValue(text2, "Start of Day1", 0, 23, 0, out value))
						{
							globalDataSettings.StartOfDayHour[0] = value;
							continue;
						}
						if (GetItemDataValue(text2, "Start of Day2", 0, 23, 0, out value))
						{
							globalDataSettings.StartOfDayHour[1] = value;
							continue;
						}
						if (GetItemDataValue(text2, "Start of Day3", 0, 23, 0, out value))
						{
							globalDataSettings.StartOfDayHour[2] = value;
							continue;
						}
						if (GetItemDataValue(text2, "Start of Day4", 0, 23, 0, out value))
						{
							globalDataSettings.StartOfDayHour[3] = value;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Box Right", 0, 24000, 2400, out value))
						{
							globalDataSettings.BoxRight = value;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Element X Adjustment", 0, 24000, 0, out value))
						{
							// The element X adjustment is used only while ObjectXAdjustment is
							// still -1. An explicit ";IM;Object X Adjustment" line overrides it in
							// either order.
							if (globalDataSettings.ObjectXAdjustment == -1)
							{
								globalDataSettings.ObjectXAdjustment = value;
							}
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Head Side", out text9))
						{
							string a = text9.ToUpperInvariant();
							if (a == "LEFT")
							{
								globalDataSettings.HeadOnTheLeft = true;
							}
							else
							{
								globalDataSettings.HeadOnTheLeft = false;
							}
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Margin", 0, 24000, 0, out value))
						{
							globalDataSettings.Margin = value;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Margin Opposite", 0, 24000, 2400, out value))
						{
							globalDataSettings.MarginOpposite = value;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Object X Adjustment", 0, 24000, 0, out value))
						{
							globalDataSettings.ObjectXAdjustment = value;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Printer Type", out text9))
						{
							globalDataSettings.PrinterType = text9;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Showing Heads", 0, 1, 0, out value))
						{
							globalDataSettings.ShowingHeads = value;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Substrate Type", out text9))
						{
							globalDataSettings.SubstrateType = text9.ToUpperInvariant();
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Substrate Bitmap", out text9))
						{
							globalDataSettings.SubstrateBitmap = text9.ToUpperInvariant();
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Database Filename", out text9))
						{
							globalDataSettings.DatabaseFilename = text9;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Database Table", 64, out text9, true))
						{
							globalDataSettings.DatabaseTable = text9;
							continue;
						}
						continue;
					}
					if (text == "Graphic Data")
					{
						string text9;
						// Graphic lines carry their own index, as in "Graphic N=file". A higher N
						// commits the previous graphic and starts a new one. Later attribute lines
						// only apply when their N equals the current num. Indexes must therefore
						// rise through the file, and a lower or repeated N reuses the current
						// element.
						if (text2.StartsWith("Graphic "))
						{
							int num2 = text2.IndexOf('=', 8);
							int num4 = 0;
							if (num2 > 8)
							{
								num4 = System.Convert.ToInt32(text2.Substring(8, num2 - 8));
								// The last graphic in the section is committed by the flush at the
								// next header, with the same Index > 0 rule.
								if (num4 > num)
								{
									if (num > 0 && graphicElement != null && graphicElement.Index > 0)
									{
										if (graphicList.Count <= graphicElement.Index)
										{
											graphicList.Add(graphicElement);
										}
										else
										{
											graphicList.Insert(graphicElement.Index, graphicElement);
										}
									}
									num = num4;
									graphicElement = new GraphicElement();
									graphicElement.Index = num;
								}
								graphicElement.GraphicFileName = text2.Substring(num2 + 1);
								continue;
							}
						}
						else if (text2.StartsWith(";IM;Graphic "))
						{
							int num2 = text2.IndexOf('=', 12);
							int num4 = 0;
							if (num2 > 12)
							{
								num4 = System.Convert.ToInt32(text2.Substring(12, num2 - 12));
								if (num4 > num)
								{
									if (num > 0 && graphicElement != null && graphicElement.Index > 0)
									{
										if (graphicList.Count <= graphicElement.Index)
										{
											graphicList.Add(graphicElement);
										}
										else
										{
											graphicList.Insert(graphicElement.Index, graphicElement);
										}
									}
									num = num4;
									graphicElement = new GraphicElement();
									graphicElement.Index = num;
								}
								graphicElement.GraphicFileName = text2.Substring(num2 + 1);
								continue;
							}
						}
						else if (text2.StartsWith(";IM;Egl Fmt Graphic "))
						{
							int num2 = text2.IndexOf('=', 20);
							int num4 = 0;
							if (num2 > 20)
							{
								num4 = System.Convert.ToInt32(text2.Substring(20, num2 - 20));
								// An attribute line for a graphic other than the current one falls
								// through to the continue at the end of the section and is
								// dropped. If no "Graphic N" line has come first, graphicElement
								// may still be null here.
								if (num4 == num)
								{
									graphicElement.EagleFormattedGraphic = System.Convert.ToInt32(text2.Substring(num2 + 1));
									continue;
								}
							}
						}
						else if (text2.StartsWith(";IM;Flip Graphic "))
						{
							int num2 = text2.IndexOf('=', 17);
							int num4 = 0;
							if (num2 > 17)
							{
								num4 = System.Convert.ToInt32(text2.Substring(17, num2 - 17));
								if (num4 == num)
								{
									graphicElement.FlipGraphic = System.Convert.ToInt32(text2.Substring(num2 + 1));
									continue;
								}
							}
						}
						else if (text2.StartsWith(";IM;Height Graphic "))
						{
							int num2 = text2.IndexOf('=', 19);
							int num4 = 0;
							if (num2 > 19)
							{
								num4 = System.Convert.ToInt32(text2.Substring(19, num2 - 19));
								if (num4 == num)
								{
									graphicElement.Height = System.Convert.ToInt32(text2.Substring(num2 + 1));
									continue;
								}
							}
						}
						else if (text2.StartsWith(";IM;Original Graphic "))
						{
							int num2 = text2.IndexOf('=', 21);
							int num4 = 0;
							if (num2 > 21)
							{
								num4 = System.Convert.ToInt32(text2.Substring(21, num2 - 21));
								if (num4 == num)
								{
									graphicElement.OriginalGraphicFileName = text2.Substring(num2 + 1);
									continue;
								}
							}
						}
						else if (text2.StartsWith(";IM;Rotate Graphic "))
						{
							int num2 = text2.IndexOf('=', 19);
							int num4 = 0;
							if (num2 > 19)
							{
								num4 = System.Convert.ToInt32(text2.Substring(19, num2 - 19));
								if (num4 == num)
								{
									long num5 = System.Convert.ToInt64(text2.Substring(num2 + 1));
									// Rotation must be 1 to 3. Anything else means 0.
									if (num5 >= 1L && num5 <= 3L)
									{
										graphicElement.Rotation = (int)num5;
										continue;
									}
									graphicElement.Rotation = 0;
									continue;
								}
							}
						}
						else if (text2.StartsWith(";IM;Tint Graphic "))
						{
							int num2 = text2.IndexOf('=', 17);
							int num4 = 0;
							if (num2 > 17)
							{
								num4 = System.Convert.ToInt32(text2.Substring(17, num2 - 17));
								if (num4 == num)
								{
									long num5 = System.Convert.ToInt64(text2.Substring(num2 + 1));
									// Tint must be 1 to 99. Anything else means full strength,
									// 100.
									if (num5 >= 1L && num5 <= 99L)
									{
										graphicElement.TintPercentage = (int)num5;
										continue;
									}
									graphicElement.TintPercentage = 100;
									continue;
								}
							}
						}
						else if (text2.StartsWith(";IM;Width Graphic "))
						{
							int num2 = text2.IndexOf('=', 18);
							int num4 = 0;
							if (num2 > 18)
							{
								num4 = System.Convert.ToInt32(text2.Substring(18, num2 - 18));
								if (num4 == num)
								{
									graphicElement.Width = System.Convert.ToInt32(text2.Substring(num2 + 1));
									continue;
								}
							}
						}
						else if (text2.StartsWith(";IM;XPercent Graphic "))
						{
							int num2 = text2.IndexOf('=', 21);
							int num4 = 0;
							if (num2 > 21)
							{
								num4 = System.Convert.ToInt32(text2.Substring(21, num2 - 21));
								if (num4 == num)
								{
									float num6 = System.Convert.ToSingle(text2.Substring(num2 + 1), System.Globalization.CultureInfo.InvariantCulture);
									// Scale percentages must be 1 to 999. Anything else resets to
									// 100.
									if (num6 >= 1.0 && num6 <= 999.0)
									{
										graphicElement.XScale = num6;
										continue;
									}
									graphicElement.XScale = 100f;
									continue;
								}
							}
						}
						else if (text2.StartsWith(";IM;YPercent Graphic "))
						{
							int num2 = text2.IndexOf('=', 21);
							int num4 = 0;
							if (num2 > 21)
							{
								num4 = System.Convert.ToInt32(text2.Substring(21, num2 - 21));
								if (num4 == num)
								{
									float num6 = System.Convert.ToSingle(text2.Substring(num2 + 1), System.Globalization.CultureInfo.InvariantCulture);
									if (num6 >= 1.0 && num6 <= 999.0)
									{
										graphicElement.YScale = num6;
										continue;
									}
									graphicElement.YScale = 100f;
									continue;
								}
							}
						}
						else if (text2.StartsWith(";IM;Extra Graphics Head "))
						{
							int num2 = text2.IndexOf('=', 24);
							int num4 = 0;
							if (num2 > 24)
							{
								num4 = System.Convert.ToInt32(text2.Substring(24, num2 - 24));
								// Heads are numbered from 1 in the file. N = 0, or N beyond the
								// array, throws and aborts the load.
								graphics_extraGraphicsHead[num4 - 1] = text2.Substring(num2 + 1);
								continue;
							}
						}
						else if (GetItemDataValue(text2, ";IM;Number of Extra Graphics", out text9))
						{
							graphics_extraGraphicsNumber = text9;
							continue;
						}
						else if (text2.StartsWith(";IM;Database Field Graphic "))
						{
							int num2 = text2.IndexOf('=', 27);
							int num4 = 0;
							if (num2 > 27)
							{
								num4 = System.Convert.ToInt32(text2.Substring(27, num2 - 27));
								if (num4 == num)
								{
									graphicElement.FieldName = text2.Substring(num2 + 1);
									continue;
								}
							}
						}
						continue;
					}
					if (text == "Printhead" && printheadSettings != null)
					{
						string text10;
						if (GetItemDataValue(text2, "Message Data", out text10))
						{
							printheadSettings.MessageData_Print = text10;
							continue;
						}
						if (GetItemDataValue(text2, "Pre-Build", out text10))
						{
							string a = text10.ToUpperInvariant();
							if (!(a == "ON"))
							{
								printheadSettings.PreBuild = "OFF";
							}
							else
							{
								printheadSettings.PreBuild = "ON";
							}
							continue;
						}
						if (GetItemDataValue(text2, "Print Enable", out text10))
						{
							string a = text10.ToUpperInvariant();
							if (!(a == "OFF"))
							{
								if (a == "ON")
								{
									printheadSettings.PrintEnable = a;
								}
								else
								{
									printheadSettings.PrintEnable = "OFF";
								}
							}
							else
							{
								printheadSettings.PrintEnable = a;
							}
							continue;
						}
						if (GetItemDataValue(text2, "Print Head Delay", 2, 28999, 2, out int value))
						{
							printheadSettings.PrintDelay = value;
							continue;
						}
						if (GetItemDataValue(text2, "Repeat Length", 0, 99999, 0, out value))
						{
							printheadSettings.RepeatLength = value;
							continue;
						}
						if (GetItemDataValue(text2, "Repeat Mode", out text10))
						{
							string a = text10.ToUpperInvariant();
							// Both "CNT#" and "CNT #" select count mode. Any other value selects
							// false.
							if (!(a == "CNT#") && !(a == "CNT #"))
							{
								printheadSettings.RepeatMode = false;
							}
							else
							{
								printheadSettings.RepeatMode = true;
							}
							continue;
						}
						if (GetItemDataValue(text2, "Repeat Quantity", 0, 9999, 0, out value))
						{
							printheadSettings.RepeatQuantity = value;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Head Jet Count", 128, 512, 128, out value))
						{
							printheadSettings.MaximumJetCount = value;
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Head X Size", out text10))
						{
							printheadSettings.PrintheadWidth = System.Convert.ToSingle(text10, System.Globalization.CultureInfo.InvariantCulture);
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Head Y Size", out text10))
						{
							printheadSettings.PrintheadHeight = System.Convert.ToSingle(text10, System.Globalization.CultureInfo.InvariantCulture);
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Do not print message data", out text10))
						{
							// The older key only fills the field when it is still empty. The newer
							// key below always overwrites it, so the newer one wins in either
							// order.
							if (string.IsNullOrEmpty(printheadSettings.MessageData_DoNotPrint))
							{
								printheadSettings.MessageData_DoNotPrint = text10;
							}
							continue;
						}
						if (GetItemDataValue(text2, ";IM;Message Data Not To Print", out text10))
						{
							printheadSettings.MessageData_DoNotPrint = text10;
							continue;
						}
						if (GetItemDataValue(text2, "Conveyor Direction", out text10))
						{
							string a = text10.ToUpperInvariant();
							if (a == "R-L")
							{
								printheadSettings.ConveyorDirectionRightToLeft = true;
							}
							else
							{
								printheadSettings.ConveyorDirectionRightToLeft = false;
							}
							continue;
						}
						continue;
					}
					if (text == "Line Data")
					{
						string text10;
						if (GetItemDataValue(text2, "Product Width A", out text10))
						{
							float num6 = System.Convert.ToSingle(text10, System.Globalization.CultureInfo.InvariantCulture);
							double value2 = (double)num6;
							// Product width is accepted from 0.1 to 120. Anything else becomes 12.
							if (value2 >= 0.1 && value2 <= 120.0)
							{
								lineData_productWidth = value2;
							}
							else
							{
								lineData_productWidth = 12.0;
							}
							continue;
						}
						continue;
					}
					if (text == "Shift Data")
					{
						// Shifts follow the graphic scheme, but "Reset HourN" starts a new shift
						// when N rises. Minute, name and number lines only apply to the current N.
						if (text2.StartsWith("Reset Hour"))
						{
							int num2 = text2.IndexOf('=', 10);
							int num4 = 0;
							if (num2 > 10)
							{
								num4 = System.Convert.ToInt32(text2.Substring(10, num2 - 10));
								if (num4 > num)
								{
									if (num > 0 && shiftElement != null && shiftElement.Index > 0)
									{
										if (shiftList.Count <= shiftElement.Index)
										{
											shiftList.Add(shiftElement);
										}
										else
										{
											shiftList.Insert(shiftElement.Index, shiftElement);
										}
									}
									num = num4;
									shiftElement = new ShiftElement();
									shiftElement.Index = num;
								}
								long num5 = System.Convert.ToInt64(text2.Substring(num2 + 1));
								if (num5 >= 0L && num5 <= 23L)
								{
									shiftElement.ResetHour = (int)num5;
									continue;
								}
								shiftElement.ResetHour = 0;
								continue;
							}
						}
						else if (text2.StartsWith("Reset Min"))
						{
							int num2 = text2.IndexOf('=', 9);
							int num4 = 0;
							if (num2 > 9)
							{
								num4 = System.Convert.ToInt32(text2.Substring(9, num2 - 9));
								if (num4 == num)
								{
									long num5 = System.Convert.ToInt64(text2.Substring(num2 + 1));
									if (num5 >= 0L && num5 <= 59L)
									{
										shiftElement.ResetMinute = (int)num5;
										continue;
									}
									shiftElement.ResetMinute = 0;
									continue;
								}
							}
						}
						else if (text2.StartsWith("Name"))
						{
							int num2 = text2.IndexOf('=', 4);
							int num4 = 0;
							if (num2 > 4)
							{
								num4 = System.Convert.ToInt32(text2.Substring(4, num2 - 4));
								if (num4 == num)
								{
									shiftElement.ShiftName = text2.Substring(num2 + 1);
									// Shift names are cut to 20 characters.
									if (shiftElement.ShiftName.Length > 20)
									{
										shiftElement.ShiftName = shiftElement.ShiftName.Substring(0, 20);
										continue;
									}
									continue;
								}
							}
						}
						else if (text2.StartsWith("Number"))
						{
							int num2 = text2.IndexOf('=', 6);
							int num4 = 0;
							if (num2 > 6)
							{
								num4 = System.Convert.ToInt32(text2.Substring(6, num2 - 6));
								if (num4 == num)
								{
									long num5 = System.Convert.ToInt64(text2.Substring(num2 + 1));
									if (num5 >= 1L && num5 <= 65535L)
									{
										shiftElement.ShiftNumber = (int)num5;
										continue;
									}
									// An out-of-range shift number falls back to the shift's own
									// index N.
									shiftElement.ShiftNumber = num4;
									continue;
								}
							}
						}
						continue;
					}
					if (text != "Text" || textElement == null)
					{
						continue;
					}
					string text11;
					if (GetItemDataValue(text2, "Current", out text11))
					{
						textElement.Current = text11;
						// The current text value is cut to 99 characters.
						if (textElement.Current.Length > 99)
						{
							textElement.Current = textElement.Current.Substring(0, 99);
							continue;
						}
						continue;
					}
					if (GetItemDataValue(text2, "Font File Name", out text11))
					{
						textElement.FontFileName = text11;
						continue;
					}
					if (GetItemDataValue(text2, "Text Data", 512, out text11, false))
					{
						textElement.TextData = text11;
						continue;
					}
					if (GetItemDataValue(text2, "Text Width", out text11))
					{
						float num7 = 1f;
						// The stored string uses culture formatting, as it is read back later.
						if (!float.TryParse(text11, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out num7))
						{
							num7 = 1f;
						}
						if (num7 >= 0.5f && num7 <= 9f)
						{
							textElement.TextWidth = num7.ToString();
							continue;
						}
						// Out-of-range widths are stored as the literal "1." rather than
						// num7.ToString().
						textElement.TextWidth = "1.";
						continue;
					}
					if (GetItemDataValue(text2, ";IM;Prompt from IM", out text11))
					{
						long num3 = System.Convert.ToInt64(text11);
						if (num3 == 1L)
						{
							textElement.PromptFromIM = (int)num3;
						}
						else
						{
							textElement.PromptFromIM = 0;
						}
						continue;
					}
					if (GetItemDataValue(text2, ";IM;User Data", 128, out text11, true))
					{
						textElement.UserData = text11;
						continue;
					}
					if (GetItemDataValue(text2, ";IM;Database Field", 64, out text11, true))
					{
						textElement.FieldName = text11;
						continue;
					}
				}
			}
			catch (System.Exception ex2)
			{
				throw ex2;
			}
			// Second pass for bitmap text. The font name is expected to contain "[" and then
			// "(charset)". The charset number chooses a code page, the whole file is reread in it,
			// and only this element's ";IM;Text Data" line is taken again. A "[" with no "(" or
			// ")" after it throws. A null FontFileName throws as well.
			for (int i = 0; i < bitmapTextList.Count; i++)
			{
				if (bitmapTextList[i].FontFileName.Contains("["))
				{
					string fontFileName = bitmapTextList[i].FontFileName;
					int num8 = fontFileName.IndexOf("[");
					int num9 = fontFileName.IndexOf("(", num8);
					int num10 = fontFileName.IndexOf(")", num9);
					string value3 = fontFileName.Substring(num9 + 1, num10 - num9 - 1);
					int num11 = 0;
					int num12 = 0;
					if (!string.IsNullOrEmpty(value3))
					{
						num11 = System.Convert.ToInt32(value3);
					}
					// Maps Windows font charset numbers to code pages. Unknown charsets and an
					// empty value fall back to 1252.
					switch (num11)
					{
					case 0:
						num12 = 1252;
						break;
					case 128:
						num12 = 932;
						break;
					case 129:
						num12 = 949;
						break;
					case 130:
						num12 = 1361;
						break;
					case 134:
						num12 = 936;
						break;
					case 136:
						num12 = 950;
						break;
					case 161:
						num12 = 1253;
						break;
					case 162:
						num12 = 1254;
						break;
					case 163:
						num12 = 1258;
						break;
					case 177:
						num12 = 1255;
						break;
					case 178:
						num12 = 1256;
						break;
					case 186:
						num12 = 1257;
						break;
					case 204:
						num12 = 1251;
						break;
					case 222:
						num12 = 874;
						break;
					case 238:
						num12 = 1250;
						break;
					default:
						num12 = 1252;
						break;
					}
					// array is reused. The first-pass lines are no longer needed because all
					// parsing above is done.
					array.Clear();
					try
					{
						System.IO.StreamReader streamReader = new System.IO.StreamReader(filename, System.Text.Encoding.GetEncoding(num12));
						try
						{
							string item;
							while ((item = streamReader.ReadLine()) != null)
							{
								array.Add(item);
							}
						}
						finally
						{
							if (streamReader != null)
							{
								streamReader.Dispose();
							}
						}
					}
					catch (System.Exception ex2)
					{
						throw ex2;
					}
					// Finds this element's header by exact text, then takes the first Text Data
					// line after it. If that section has no such line, a later section's line
					// could be picked up.
					string text14 = string.Format(";IM;[BMP Text {0}]", bitmapTextList[i].Index);
					bool flag3 = false;
					foreach (string text2 in array)
					{
						if (string.IsNullOrEmpty(text2))
						{
							continue;
						}
						if (!flag3 && text2.Equals(text14))
						{
							flag3 = true;
							continue;
						}
						if (flag3)
						{
							string text15;
							if (GetItemDataValue(text2, ";IM;Text Data", out text15))
							{
								bitmapTextList[i].TextData = text15;
								break;
							}
							continue;
						}
					}
				}
			}
			// The warning is only shown when the creator marker line was never seen. The import
			// result is kept either way.
			if (!flag)
			{
				string resourceString = ThisUtils.GetResourceString("MESSAGECONVERTER_MESSAGENOTCREATEDBYIMAGEMASTER", System.IO.Path.GetFileNameWithoutExtension(filename));
				string resourceString2 = ThisUtils.GetResourceString("MESSAGECONVERTER_WARNING");
				MessageBox.Show(resourceString, resourceString2, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
	}
}

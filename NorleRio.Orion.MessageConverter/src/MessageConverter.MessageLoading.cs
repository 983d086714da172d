/*
 * Reads a printer message file into the converter's shared element lists and settings objects,
 * using two passes over its text. The file is first read whole as code page 1252 and walked once.
 * Each section header decides which element or settings object the following key lines fill, and
 * which list gets the finished element. Most values are checked against fixed ranges or allowed
 * words and replaced by a default when outside them, but non-numeric text in header indexes and in
 * values passed to Convert throws, and the exception reaches the caller. A second pass rereads the
 * file for bitmap text elements whose font name carries a charset number. A warning dialog follows
 * when the creation marker line was never seen.
 */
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
		/// currentSection. Each element is built in a field and only added to its list when the next header
		/// arrives. Some lists and fields are shared with the rest of the partial class and are not
		/// cleared here, so a second load appends to them.
		/// </summary>
		private void LoadImageMasterMessage(string filename)
		{
			// All lines are held in memory before any parsing starts. The bitmap text pass later
			// clears and refills this list, so nothing after the main loop can rely on its
			// first-pass contents.
			var lines = new System.Collections.Generic.List<string>();
			// Only the creation marker line sets this. It is read once, after both passes, to
			// decide whether the warning dialog appears.
			bool createdByImageMaster = false;
			// Only takes effect when the modified-file marker line comes before the [GLOBAL DATA]
			// header, because the flag is read only when that header arrives.
			bool printerModified = false;
			try
			{
				// The first pass always decodes with code page 1252, whatever the file's real
				// encoding. Only bitmap text elements get their text decoded again with another
				// code page.
				System.IO.StreamReader streamReader = new System.IO.StreamReader(filename, System.Text.Encoding.GetEncoding(1252));
				try
				{
					string line;
					while ((line = streamReader.ReadLine()) != null)
					{
						lines.Add(line);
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
				// Open or read failures are rethrown here, before any shared list or field has
				// been touched.
				throw ex;
			}
			// currentSection holds one of the fixed names set by the header branches below. The
			// key branches compare against these exact strings, so renaming a section means
			// changing both places. currentIndex holds the header number for indexed sections, and
			// the highest key index for graphics and shifts.
			string currentSection = string.Empty;
			int currentIndex = 0;
			try
			{
				foreach (string line in lines)
				{
					// Blank lines are dropped before any other test, so they neither end a section
					// nor reach the key parsers.
					if (string.IsNullOrEmpty(line))
					{
						continue;
					}
					// Only this marker sets createdByImageMaster. Without it the import still completes, but the
					// not-created-by warning is shown at the end.
					if (line.ToUpperInvariant().StartsWith("IMAGEMASTER CREATED"))
					{
						createdByImageMaster = true;
						continue;
					}
					// Sets printerModified, which makes the [GLOBAL DATA] header stop the whole parse.
					if (line.StartsWith(";Modified ImageMaster File") || line.StartsWith(";PZ Pilot Modified ImageMaster File"))
					{
						printerModified = true;
						continue;
					}
					// Headers are lines starting with "[" or ";IM;[", or exactly "^Z". The element
					// built for the section being left is committed first. Daily Counter, Global
					// Data and Line Data write straight into fields, so they have nothing to
					// commit.
					if (line.StartsWith("[") || line.StartsWith(";IM;[") || line == "^Z")
					{
						// An empty currentSection means no recognised header has been seen yet, so
						// there is nothing to commit.
						if (!string.IsNullOrEmpty(currentSection))
						{
							if (currentSection == "Auto Data")
							{
								// Commit rule shared by all lists: an element whose Index is 0 or
								// lower is never added. When Count <= Index the element is
								// appended, otherwise it is inserted at position Index. For
								// example, headers 1, 2, 3 in file order are appended one by one.
								// If the list already holds three items, an element with Index 2
								// is inserted at position 2, ahead of the third.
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
							else if (currentSection == "Dynamic Barcode")
							{
								// Same commit rule, so a "[BarCode 0]" section is never added to
								// the list.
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
							else if (currentSection == "Bitmap Barcode")
							{
								// Bitmap barcodes follow the same rule, keyed by the number in
								// their ";IM;[BMP Barcode N]" header.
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
							else if (currentSection == "Bitmap Text")
							{
								// Bitmap text elements committed here are the ones the second pass
								// may later update in place.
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
							else if (currentSection == "Counter")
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
							else if (currentSection == "Graphic Data")
							{
								// Only the last graphic of the section is committed here. Earlier
								// graphics are committed inside the Graphic key branch when a
								// higher index appears.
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
							else if (currentSection == "Printhead")
							{
								// Printhead settings are committed by the same rule, so "[HEAD 0]"
								// is dropped.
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
							else if (currentSection == "Shift Data")
							{
								// As with graphics, this commits only the last shift of the
								// section. The earlier ones are committed when a Reset Hour key
								// with a higher index arrives.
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
							else if (currentSection == "Text")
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
						// "^Z" commits the open element but keeps currentSection and the element
						// field. Key lines after it are therefore still applied to that element.
						if (line == "^Z")
						{
							continue;
						}
						if (line.StartsWith("[AUTO DATA "))
						{
							currentSection = "Auto Data";
							// The index is the text between the prefix and the last character.
							// "[AUTO DATA 3]" has length 13, so Substring(11, 1) gives "3".
							// Non-numeric text such as "[AUTO DATA X]" makes Convert.ToInt32
							// throw, which ends the load.
							currentIndex = System.Convert.ToInt32(line.Substring(11, line.Length - 1 - 11));
							// A fresh element replaces the field. The previous one is already in
							// its list from the commit step above, or was dropped because its
							// index was not positive.
							autoDataElement = new AutoDataElement();
							autoDataElement.Index = currentIndex;
							continue;
						}
						if (line.StartsWith("[BarCode "))
						{
							currentSection = "Dynamic Barcode";
							// The prefix is matched with exact case. "[BarCode 12]" has length 12,
							// so Substring(9, 2) gives "12".
							currentIndex = System.Convert.ToInt32(line.Substring(9, line.Length - 1 - 9));
							dynamicBarcodeElement = new DynamicBarcodeElement();
							dynamicBarcodeElement.Index = currentIndex;
							continue;
						}
						if (line.StartsWith(";IM;[BMP Barcode "))
						{
							currentSection = "Bitmap Barcode";
							// The prefix ";IM;[BMP Barcode " is 17 characters long, so ";IM;[BMP
							// Barcode 4]" yields "4".
							currentIndex = System.Convert.ToInt32(line.Substring(17, line.Length - 1 - 17));
							bitmapBarcodeElement = new BitmapBarcodeElement();
							bitmapBarcodeElement.Index = currentIndex;
							continue;
						}
						if (line.StartsWith(";IM;[BMP Text "))
						{
							currentSection = "Bitmap Text";
							// The prefix ";IM;[BMP Text " is 14 characters long. The number read
							// here is also what the second pass uses to find this section again.
							currentIndex = System.Convert.ToInt32(line.Substring(14, line.Length - 1 - 14));
							bitmapTextElement = new BitmapTextElement();
							bitmapTextElement.Index = currentIndex;
							continue;
						}
						if (line.StartsWith("[Counter "))
						{
							currentSection = "Counter";
							// "[Counter 5]" has length 11, so Substring(9, 1) gives "5".
							currentIndex = System.Convert.ToInt32(line.Substring(9, line.Length - 1 - 9));
							counterElement = new CounterElement();
							counterElement.Index = currentIndex;
							continue;
						}
						// Daily counter, global, graphic, line and shift sections have no index in
						// the header, so currentIndex is reset to 0. For graphics and shifts, currentIndex then
						// tracks the highest per-key index seen.
						if (line == "[DAILY COUNTER]")
						{
							currentSection = "Daily Counter";
							currentIndex = 0;
							// The daily counter is one object, not a list entry. Each [DAILY
							// COUNTER] header replaces it with a new one.
							dailyCounterElement = new DailyCounterElement();
							continue;
						}
						if (line == "[GLOBAL DATA]")
						{
							currentSection = "Global Data";
							currentIndex = 0;
							// A new settings object replaces the old one at each [GLOBAL DATA]
							// header, so values from an earlier such section are not kept.
							globalDataSettings = new GlobalDataSettings();
							if (printerModified)
							{
								globalDataSettings.PrettyFileName = "{Error: PrinterModifiedMessage}";
								// break leaves the line loop entirely and skips every later
								// section. The bitmap text pass and the warning below still run.
								// The error marker text is left as the pretty file name.
								break;
							}
							continue;
						}
						if (line == "[GRAPHIC DATA]")
						{
							currentSection = "Graphic Data";
							// No element is created here. The first "Graphic N=" key line creates
							// one.
							currentIndex = 0;
							continue;
						}
						if (line.StartsWith("[HEAD "))
						{
							currentSection = "Printhead";
							// "[HEAD 2]" has length 8, so Substring(6, 1) gives "2".
							currentIndex = System.Convert.ToInt32(line.Substring(6, line.Length - 1 - 6));
							printheadSettings = new PrintheadSettings();
							printheadSettings.Index = currentIndex;
							continue;
						}
						if (line == "[LINE DATA]")
						{
							currentSection = "Line Data";
							currentIndex = 0;
							continue;
						}
						if (line == "[SHIFT DATA]")
						{
							currentSection = "Shift Data";
							currentIndex = 0;
							continue;
						}
						if (line.StartsWith("[Text "))
						{
							currentSection = "Text";
							// "[Text 7]" gives Substring(6, 1) = "7". A header such as "[Textual]"
							// also starts with "[Text " only when followed by a space, so it does
							// not match.
							currentIndex = System.Convert.ToInt32(line.Substring(6, line.Length - 1 - 6));
							textElement = new TextElement();
							textElement.Index = currentIndex;
							continue;
						}
						// An unrecognised header ends here with currentSection, currentIndex and
						// the element field unchanged. Key lines after it are still read into the
						// previous section's element.
						continue;
					}
					// Lines before the first recognised header, or under an unrecognised one, are
					// skipped because currentSection is still empty.
					if (string.IsNullOrEmpty(currentSection))
					{
						continue;
					}
					// Each section branch tries its keys in a fixed order and ends with continue,
					// so a line updates at most one property. Keys that match nothing are ignored.
					if (currentSection == "Auto Data" && autoDataElement != null)
					{
						string dataValue;
						if (GetItemDataValue(line, "Field ID", out dataValue))
						{
							autoDataElement.FieldID = dataValue;
							continue;
						}
						if (GetItemDataValue(line, "Field Length", 1, 255, 45, out int value))
						{
							autoDataElement.FieldLength = value;
							continue;
						}
						continue;
					}
					if (currentSection == "Dynamic Barcode" && dynamicBarcodeElement != null)
					{
						string dataValue;
						if (GetItemDataValue(line, "Cons-Smalls", out dataValue))
						{
							// Only ON and OFF survive, in any case, and they are stored
							// upper-cased. Anything else, for example "yes", becomes OFF.
							string upperValue = dataValue.ToUpperInvariant();
							if (!(upperValue == "OFF"))
							{
								if (upperValue == "ON")
								{
									dynamicBarcodeElement.ConsSmalls = upperValue;
								}
								else
								{
									dynamicBarcodeElement.ConsSmalls = "OFF";
								}
							}
							else
							{
								dynamicBarcodeElement.ConsSmalls = upperValue;
							}
							continue;
						}
						if (GetItemDataValue(line, "Data", out dataValue))
						{
							dynamicBarcodeElement.Data = dataValue;
							continue;
						}
						if (GetItemDataValue(line, "DataMatrix Mode", out dataValue))
						{
							dynamicBarcodeElement.DataMatrixMode = dataValue;
							continue;
						}
						if (GetItemDataValue(line, "DataMatrix Size", out dataValue))
						{
							dynamicBarcodeElement.DataMatrixSize = dataValue;
							continue;
						}
						if (GetItemDataValue(line, "DataMatrix Mirror", out dataValue))
						{
							// Any non-zero integer turns mirroring on. Non-numeric text makes
							// Convert.ToInt64 throw and ends the load.
							long mirror = System.Convert.ToInt64(dataValue);
							dynamicBarcodeElement.DataMatrixMirror = (mirror != 0L);
							continue;
						}
						if (GetItemDataValue(line, "Height", 16, 512, 64, out int value))
						{
							dynamicBarcodeElement.Height = value;
							continue;
						}
						if (GetItemDataValue(line, "NB", 1, 9, 2, out value))
						{
							dynamicBarcodeElement.NarrowBar = value;
							continue;
						}
						if (GetItemDataValue(line, "PIATS", out dataValue))
						{
							// Same ON/OFF normalising as Cons-Smalls.
							string upperValue = dataValue.ToUpperInvariant();
							if (!(upperValue == "OFF"))
							{
								if (upperValue == "ON")
								{
									dynamicBarcodeElement.PIATS = upperValue;
								}
								else
								{
									dynamicBarcodeElement.PIATS = "OFF";
								}
							}
							else
							{
								dynamicBarcodeElement.PIATS = upperValue;
							}
							continue;
						}
						if (GetItemDataValue(line, "Ratio", out dataValue))
						{
							// The match is on exact strings, so "2.0" or "3.00" fall back to "2".
							if (dataValue == "2" || dataValue == "2.5" || dataValue == "3")
							{
								dynamicBarcodeElement.Ratio = dataValue;
							}
							else
							{
								dynamicBarcodeElement.Ratio = "2";
							}
							continue;
						}
						if (GetItemDataValue(line, "Spread Factor", 0, 6, 1, out value))
						{
							dynamicBarcodeElement.SpreadFactor = value;
							continue;
						}
						if (GetItemDataValue(line, "Type", out dataValue))
						{
							dynamicBarcodeElement.Type = dataValue;
							continue;
						}
						if (GetItemDataValue(line, ";IM;Database Field", 64, out dataValue, true))
						{
							dynamicBarcodeElement.FieldName = dataValue;
							continue;
						}
						continue;
					}
					if (currentSection == "Bitmap Barcode" && bitmapBarcodeElement != null)
					{
						string dataValue;
						// Every bitmap barcode key carries the ";IM;" prefix, while the dynamic
						// barcode keys above are plain, except for the database field.
						if (GetItemDataValue(line, ";IM;Columns", 0, 30, 1, out int value))
						{
							bitmapBarcodeElement.PDF417Columns = value;
							continue;
						}
						if (GetItemDataValue(line, ";IM;Data", out dataValue))
						{
							bitmapBarcodeElement.Data = dataValue;
							continue;
						}
						if (GetItemDataValue(line, ";IM;Data Length", 0, 1835, 0, out value))
						{
							bitmapBarcodeElement.PDF417DataLength = value;
							continue;
						}
						if (GetItemDataValue(line, ";IM;Error Level", 0, 8, 2, out value))
						{
							bitmapBarcodeElement.PDF417ErrorLevel = value;
							continue;
						}
						if (GetItemDataValue(line, ";IM;Graphic Filename", out dataValue))
						{
							bitmapBarcodeElement.GraphicFileName = dataValue;
							continue;
						}
						if (GetItemDataValue(line, ";IM;Height", 16, 512, 64, out value))
						{
							bitmapBarcodeElement.Height = value;
							continue;
						}
						if (GetItemDataValue(line, ";IM;NB", 1, 9, 2, out value))
						{
							bitmapBarcodeElement.NarrowBar = value;
							continue;
						}
						if (GetItemDataValue(line, ";IM;QR Code Error Level", out dataValue))
						{
							// Case-sensitive match: "m" falls back to "L".
							if (dataValue == "L" || dataValue == "M" || dataValue == "Q" || dataValue == "H")
							{
								bitmapBarcodeElement.QRECLevel = dataValue;
							}
							else
							{
								bitmapBarcodeElement.QRECLevel = "L";
							}
							continue;
						}
						if (GetItemDataValue(line, ";IM;QR Code Mode", out dataValue))
						{
							// "8-Bit" is renamed to "Byte" and "Kanji" is kept. Any other mode,
							// including a case mismatch such as "kanji", becomes "Auto".
							if (dataValue == "8-Bit")
							{
								bitmapBarcodeElement.QRMode = "Byte";
							}
							else if (dataValue == "Kanji")
							{
								bitmapBarcodeElement.QRMode = dataValue;
							}
							else
							{
								bitmapBarcodeElement.QRMode = "Auto";
							}
							continue;
						}
						if (GetItemDataValue(line, ";IM;QR Code Version", out dataValue))
						{
							// Turns the displayed version text into the name of the barcode
							// library's QRCodeVersion value, for example "5 (37x37)" gives "V5".
							// There is no default case, so unlisted text such as "28 (129x129)"
							// leaves QRVersion as it was.
							switch (dataValue)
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
						if (GetItemDataValue(line, ";IM;Ratio", out dataValue))
						{
							if (dataValue == "2" || dataValue == "2.5" || dataValue == "3")
							{
								bitmapBarcodeElement.Ratio = dataValue;
							}
							else
							{
								bitmapBarcodeElement.Ratio = "2";
							}
							continue;
						}
						if (GetItemDataValue(line, ";IM;Rows", 0, 90, 0, out value))
						{
							bitmapBarcodeElement.PDF417Rows = value;
							continue;
						}
						// The range starts at 1 here, while the dynamic barcode Spread Factor key
						// allows 0.
						if (GetItemDataValue(line, ";IM;Spread Factor", 1, 6, 1, out value))
						{
							bitmapBarcodeElement.SpreadFactor = value;
							continue;
						}
						if (GetItemDataValue(line, ";IM;Truncate", out dataValue))
						{
							// TRUE or FALSE in any case is kept upper-cased. Anything else becomes
							// FALSE.
							string upperValue = dataValue.ToUpperInvariant();
							if (upperValue == "TRUE" || upperValue == "FALSE")
							{
								bitmapBarcodeElement.PDF417Truncate = upperValue;
							}
							else
							{
								bitmapBarcodeElement.PDF417Truncate = "FALSE";
							}
							continue;
						}
						if (GetItemDataValue(line, ";IM;Type", out dataValue))
						{
							bitmapBarcodeElement.Type = dataValue;
							continue;
						}
						continue;
					}
					if (currentSection == "Bitmap Text" && bitmapTextElement != null)
					{
						string dataValue;
						if (GetItemDataValue(line, ";IM;Font File Name", out dataValue))
						{
							bitmapTextElement.FontFileName = dataValue;
							continue;
						}
						if (GetItemDataValue(line, ";IM;Font Size Index", 0, int.MaxValue, 0, out int value))
						{
							bitmapTextElement.FontSizeIndex = value;
							continue;
						}
						if (GetItemDataValue(line, ";IM;Graphic Filename", out dataValue))
						{
							bitmapTextElement.GraphicFileName = dataValue;
							continue;
						}
						if (GetItemDataValue(line, ";IM;Text Data", out dataValue))
						{
							bitmapTextElement.TextData = dataValue;
							continue;
						}
						if (GetItemDataValue(line, ";IM;Text Width", out dataValue))
						{
							bitmapTextElement.Width = dataValue;
							continue;
						}
						continue;
					}
					if (currentSection == "Counter" && counterElement != null)
					{
						string dataValue;
						// Current, Start and Stop share the range 0 to 9999999, while Step is
						// limited to 65535.
						if (GetItemDataValue(line, "Current", 0, 9999999, 1, out int value))
						{
							counterElement.Current = value;
							continue;
						}
						if (GetItemDataValue(line, "Direction", out dataValue))
						{
							string upperValue = dataValue.ToUpperInvariant();
							// UP or DN in any case is kept upper-cased. Anything else, such as
							// "DOWN", becomes UP.
							if (upperValue == "UP" || upperValue == "DN")
							{
								counterElement.Direction = upperValue;
							}
							else
							{
								counterElement.Direction = "UP";
							}
							continue;
						}
						if (GetItemDataValue(line, "Leading Char", out dataValue))
						{
							string upperValue = dataValue.ToUpperInvariant();
							if (upperValue == "NONE" || upperValue == "ZERO")
							{
								counterElement.LeadingCharacter = upperValue;
							}
							else
							{
								counterElement.LeadingCharacter = "NONE";
							}
							continue;
						}
						if (GetItemDataValue(line, "PCell", out dataValue))
						{
							string upperValue = dataValue.ToUpperInvariant();
							// Allowed photocell values are A and 1 to 4. Any other value becomes
							// A.
							if (!(upperValue == "A") && !(upperValue == "1") && !(upperValue == "2") && !(upperValue == "3") && !(upperValue == "4"))
							{
								counterElement.PCell = "A";
							}
							else
							{
								counterElement.PCell = upperValue;
							}
							continue;
						}
						if (GetItemDataValue(line, "Start", 0, 9999999, 1, out value))
						{
							counterElement.Start = value;
							continue;
						}
						if (GetItemDataValue(line, "Status", out dataValue))
						{
							string upperValue = dataValue.ToUpperInvariant();
							// RUN and RECAL are kept. Every other status becomes RUN.
							if (!(upperValue == "RUN"))
							{
								if (upperValue == "RECAL")
								{
									counterElement.Status = upperValue;
								}
								else
								{
									counterElement.Status = "RUN";
								}
							}
							else
							{
								counterElement.Status = upperValue;
							}
							continue;
						}
						if (GetItemDataValue(line, "Step", 0, 65535, 1, out value))
						{
							counterElement.Step = value;
							continue;
						}
						if (GetItemDataValue(line, "Stop", 0, 9999999, 9999, out value))
						{
							counterElement.Stop = value;
							continue;
						}
						continue;
					}
					if (currentSection == "Daily Counter" && dailyCounterElement != null)
					{
						string dataValue;
						if (GetItemDataValue(line, "Current", 0, 9999999, 1, out int value))
						{
							dailyCounterElement.Current = value;
							continue;
						}
						if (GetItemDataValue(line, "Direction", out dataValue))
						{
							string upperValue = dataValue.ToUpperInvariant();
							if (upperValue == "UP" || upperValue == "DN")
							{
								dailyCounterElement.Direction = upperValue;
							}
							else
							{
								dailyCounterElement.Direction = "UP";
							}
							continue;
						}
						if (GetItemDataValue(line, "Leading Char", out dataValue))
						{
							string upperValue = dataValue.ToUpperInvariant();
							if (upperValue == "NONE" || upperValue == "ZERO")
							{
								dailyCounterElement.LeadingCharacter = upperValue;
							}
							else
							{
								dailyCounterElement.LeadingCharacter = "NONE";
							}
							continue;
						}
						if (GetItemDataValue(line, "PCell", out dataValue))
						{
							string upperValue = dataValue.ToUpperInvariant();
							// The daily counter accepts only A, so "1" to "4" also become A here.
							if (!(upperValue == "A"))
							{
								dailyCounterElement.PCell = "A";
							}
							else
							{
								dailyCounterElement.PCell = upperValue;
							}
							continue;
						}
						if (GetItemDataValue(line, "Reset Hour", 0, 23, 0, out value))
						{
							dailyCounterElement.ResetHour = value;
							continue;
						}
						if (GetItemDataValue(line, "Reset Min", 0, 59, 0, out value))
						{
							dailyCounterElement.ResetMinute = value;
							continue;
						}
						if (GetItemDataValue(line, "Status", out dataValue))
						{
							string upperValue = dataValue.ToUpperInvariant();
							// Unlike the plain counter, RECAL is not kept here and becomes RUN.
							if (!(upperValue == "RUN"))
							{
								dailyCounterElement.Status = "RUN";
							}
							else
							{
								dailyCounterElement.Status = upperValue;
							}
							continue;
						}
						if (GetItemDataValue(line, "Step", 0, 65535, 1, out value))
						{
							dailyCounterElement.Step = value;
							continue;
						}
						if (GetItemDataValue(line, "Width", 1, 7, 3, out value))
						{
							// Width is converted to the largest value with that many digits: Width
							// 3 gives 10^3 - 1 = 999, and Width 7 gives 9999999, the top of the
							// counter ranges.
							dailyCounterElement.Stop = (int)System.Math.Pow(10.0, (double)value) - 1;
							continue;
						}
						continue;
					}
					if (currentSection == "Global Data" && globalDataSettings != null)
					{
						string dataValue;
						// The key uses a typographic apostrophe, not the ASCII one, so a line
						// written with a straight apostrophe does not match.
						if (GetItemDataValue(line, "Don’t Print Until AutoData Received", out dataValue))
						{
							// Only 1 is kept, and 0, 2 or -1 all become 0. Non-numeric text
							// throws.
							long dontPrint = System.Convert.ToInt64(dataValue);
							if (dontPrint == 1L)
							{
								globalDataSettings.DontPrintUntilAutoDataReceived = (int)dontPrint;
							}
							else
							{
								globalDataSettings.DontPrintUntilAutoDataReceived = 0;
							}
							continue;
						}
						if (GetItemDataValue(line, "dtFormat1", out dataValue))
						{
							// Numbered keys fill zero-based slots: dtFormat1 goes to slot 0 and
							// dtFormat4 to slot 3. The DateFormat, ExpOffset, DateDatabaseField
							// and StartOfDayHour arrays must each have at least four entries on a
							// fresh settings object.
							globalDataSettings.DateFormat[0] = dataValue.ToUpperInvariant();
							continue;
						}
						if (GetItemDataValue(line, "dtFormat2", out dataValue))
						{
							globalDataSettings.DateFormat[1] = dataValue.ToUpperInvariant();
							continue;
						}
						if (GetItemDataValue(line, "dtFormat3", out dataValue))
						{
							globalDataSettings.DateFormat[2] = dataValue.ToUpperInvariant();
							continue;
						}
						if (GetItemDataValue(line, "dtFormat4", out dataValue))
						{
							globalDataSettings.DateFormat[3] = dataValue.ToUpperInvariant();
							continue;
						}
						if (GetItemDataValue(line, "Encoder Divider", 1, 100, 1, out int value))
						{
							globalDataSettings.EncoderDivider = value;
							continue;
						}
						if (GetItemDataValue(line, "Encoder Time Out", 1, 60000, 5000, out value))
						{
							globalDataSettings.EncoderTimeOut = value;
							continue;
						}
						// Both spellings set the same property, so whichever comes later in the
						// file wins.
						if (GetItemDataValue(line, "Encoder Timeout", 1, 60000, 5000, out value))
						{
							globalDataSettings.EncoderTimeOut = value;
							continue;
						}
						if (GetItemDataValue(line, "EXP Offset1", out dataValue))
						{
							long offset = System.Convert.ToInt64(dataValue);
							// Two bands are accepted: 0 to 9999 and 30000 to 39999. For example,
							// 30005 is kept and 12000 becomes 0.
							if ((offset >= 0L && offset <= 9999L) || (offset >= 30000L && offset <= 39999L))
							{
								globalDataSettings.ExpOffset[0] = (int)offset;
							}
							else
							{
								globalDataSettings.ExpOffset[0] = 0;
							}
							continue;
						}
						if (GetItemDataValue(line, "EXP Offset2", out dataValue))
						{
							long offset = System.Convert.ToInt64(dataValue);
							if ((offset >= 0L && offset <= 9999L) || (offset >= 30000L && offset <= 39999L))
							{
								globalDataSettings.ExpOffset[1] = (int)offset;
							}
							else
							{
								globalDataSettings.ExpOffset[1] = 0;
							}
							continue;
						}
						if (GetItemDataValue(line, "EXP Offset3", out dataValue))
						{
							long offset = System.Convert.ToInt64(dataValue);
							if ((offset >= 0L && offset <= 9999L) || (offset >= 30000L && offset <= 39999L))
							{
								globalDataSettings.ExpOffset[2] = (int)offset;
							}
							else
							{
								globalDataSettings.ExpOffset[2] = 0;
							}
							continue;
						}
						if (GetItemDataValue(line, "EXP Offset4", out dataValue))
						{
							long offset = System.Convert.ToInt64(dataValue);
							if ((offset >= 0L && offset <= 9999L) || (offset >= 30000L && offset <= 39999L))
							{
								globalDataSettings.ExpOffset[3] = (int)offset;
							}
							else
							{
								globalDataSettings.ExpOffset[3] = 0;
							}
							continue;
						}
						if (GetItemDataValue(line, ";IM;Database Field1", out dataValue))
						{
							globalDataSettings.DateDatabaseField[0] = dataValue;
							continue;
						}
						if (GetItemDataValue(line, ";IM;Database Field2", out dataValue))
						{
							globalDataSettings.DateDatabaseField[1] = dataValue;
							continue;
						}
						if (GetItemDataValue(line, ";IM;Database Field3", out dataValue))
						{
							globalDataSettings.DateDatabaseField[2] = dataValue;
							continue;
						}
						if (GetItemDataValue(line, ";IM;Database Field4", out dataValue))
						{
							globalDataSettings.DateDatabaseField[3] = dataValue;
							continue;
						}
						if (GetItemDataValue(line, "Pretty File Name", 32, out dataValue, true))
						{
							globalDataSettings.PrettyFileName = dataValue;
							continue;
						}
						// One minute value is kept beside the four numbered start hours.
						if (GetItemDataValue(line, "Start of Day Minute", 0, 59, 0, out value))
						{
							globalDataSettings.StartOfDayMinute = value;
							continue;
						}
						if (GetItemDataValue(line, "Start of Day1", 0, 23, 0, out value))
						{
							globalDataSettings.StartOfDayHour[0] = value;
							continue;
						}
						if (GetItemDataValue(line, "Start of Day2", 0, 23, 0, out value))
						{
							globalDataSettings.StartOfDayHour[1] = value;
							continue;
						}
						if (GetItemDataValue(line, "Start of Day3", 0, 23, 0, out value))
						{
							globalDataSettings.StartOfDayHour[2] = value;
							continue;
						}
						if (GetItemDataValue(line, "Start of Day4", 0, 23, 0, out value))
						{
							globalDataSettings.StartOfDayHour[3] = value;
							continue;
						}
						if (GetItemDataValue(line, ";IM;Box Right", 0, 24000, 2400, out value))
						{
							globalDataSettings.BoxRight = value;
							continue;
						}
						if (GetItemDataValue(line, ";IM;Element X Adjustment", 0, 24000, 0, out value))
						{
							// This key fills ObjectXAdjustment only while it still holds -1.
							// Object X Adjustment overwrites it unconditionally, so that key wins
							// when both are present, in either order.
							if (globalDataSettings.ObjectXAdjustment == -1)
							{
								globalDataSettings.ObjectXAdjustment = value;
							}
							continue;
						}
						if (GetItemDataValue(line, ";IM;Head Side", out dataValue))
						{
							string upperValue = dataValue.ToUpperInvariant();
							// Only LEFT, in any case, sets HeadOnTheLeft. Every other value leaves
							// it false.
							if (upperValue == "LEFT")
							{
								globalDataSettings.HeadOnTheLeft = true;
							}
							else
							{
								globalDataSettings.HeadOnTheLeft = false;
							}
							continue;
						}
						if (GetItemDataValue(line, ";IM;Margin", 0, 24000, 0, out value))
						{
							globalDataSettings.Margin = value;
							continue;
						}
						if (GetItemDataValue(line, ";IM;Margin Opposite", 0, 24000, 2400, out value))
						{
							globalDataSettings.MarginOpposite = value;
							continue;
						}
						if (GetItemDataValue(line, ";IM;Object X Adjustment", 0, 24000, 0, out value))
						{
							globalDataSettings.ObjectXAdjustment = value;
							continue;
						}
						if (GetItemDataValue(line, ";IM;Printer Type", out dataValue))
						{
							globalDataSettings.PrinterType = dataValue;
							continue;
						}
						if (GetItemDataValue(line, ";IM;Showing Heads", 0, 1, 0, out value))
						{
							globalDataSettings.ShowingHeads = value;
							continue;
						}
						if (GetItemDataValue(line, ";IM;Substrate Type", out dataValue))
						{
							// Substrate type and bitmap are both stored upper-cased.
							globalDataSettings.SubstrateType = dataValue.ToUpperInvariant();
							continue;
						}
						if (GetItemDataValue(line, ";IM;Substrate Bitmap", out dataValue))
						{
							globalDataSettings.SubstrateBitmap = dataValue.ToUpperInvariant();
							continue;
						}
						if (GetItemDataValue(line, ";IM;Database Filename", out dataValue))
						{
							globalDataSettings.DatabaseFilename = dataValue;
							continue;
						}
						if (GetItemDataValue(line, ";IM;Database Table", 64, out dataValue, true))
						{
							globalDataSettings.DatabaseTable = dataValue;
							continue;
						}
						continue;
					}
					if (currentSection == "Graphic Data")
					{
						string dataValue;
						// Graphic lines carry their own index, as in "Graphic N=file". A higher N
						// commits the previous graphic and starts a new one. Later attribute lines
						// only apply when their N equals currentIndex. Indexes must therefore
						// rise through the file, and a lower or repeated N reuses the current
						// element.
						if (line.StartsWith("Graphic "))
						{
							// Example "Graphic 2=logo.bmp": "=" is at 9, so the index is
							// Substring(8, 1) = "2". With currentIndex 1, graphic 1 is committed
							// and graphic 2 is created. A line with nothing between the prefix and
							// "=" fails the equalsPos test and is ignored.
							int equalsPos = line.IndexOf('=', 8);
							int keyIndex = 0;
							if (equalsPos > 8)
							{
								keyIndex = System.Convert.ToInt32(line.Substring(8, equalsPos - 8));
								if (keyIndex > currentIndex)
								{
									if (currentIndex > 0 && graphicElement != null && graphicElement.Index > 0)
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
									currentIndex = keyIndex;
									graphicElement = new GraphicElement();
									graphicElement.Index = currentIndex;
								}
								// The file name is set even when the index did not rise. A
								// repeated "Graphic N=" line therefore overwrites the current
								// graphic's file name.
								graphicElement.GraphicFileName = line.Substring(equalsPos + 1);
								continue;
							}
						}
						else if (line.StartsWith(";IM;Graphic "))
						{
							// The ";IM;Graphic " form is 12 characters long and otherwise behaves
							// like the plain form, so either one can start a new graphic.
							int equalsPos = line.IndexOf('=', 12);
							int keyIndex = 0;
							if (equalsPos > 12)
							{
								keyIndex = System.Convert.ToInt32(line.Substring(12, equalsPos - 12));
								if (keyIndex > currentIndex)
								{
									if (currentIndex > 0 && graphicElement != null && graphicElement.Index > 0)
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
									currentIndex = keyIndex;
									graphicElement = new GraphicElement();
									graphicElement.Index = currentIndex;
								}
								graphicElement.GraphicFileName = line.Substring(equalsPos + 1);
								continue;
							}
						}
						else if (line.StartsWith(";IM;Egl Fmt Graphic "))
						{
							int equalsPos = line.IndexOf('=', 20);
							int keyIndex = 0;
							if (equalsPos > 20)
							{
								keyIndex = System.Convert.ToInt32(line.Substring(20, equalsPos - 20));
								// Attribute lines for any index other than the graphic being built
								// are dropped. For example, ";IM;Egl Fmt Graphic 1=..." after
								// graphic 2 has started changes nothing.
								if (keyIndex == currentIndex)
								{
									// No range check is applied. Non-numeric text throws, as it
									// does for flip, height and width.
									graphicElement.EagleFormattedGraphic = System.Convert.ToInt32(line.Substring(equalsPos + 1));
									continue;
								}
							}
						}
						else if (line.StartsWith(";IM;Flip Graphic "))
						{
							int equalsPos = line.IndexOf('=', 17);
							int keyIndex = 0;
							if (equalsPos > 17)
							{
								keyIndex = System.Convert.ToInt32(line.Substring(17, equalsPos - 17));
								if (keyIndex == currentIndex)
								{
									graphicElement.FlipGraphic = System.Convert.ToInt32(line.Substring(equalsPos + 1));
									continue;
								}
							}
						}
						else if (line.StartsWith(";IM;Height Graphic "))
						{
							int equalsPos = line.IndexOf('=', 19);
							int keyIndex = 0;
							if (equalsPos > 19)
							{
								keyIndex = System.Convert.ToInt32(line.Substring(19, equalsPos - 19));
								if (keyIndex == currentIndex)
								{
									graphicElement.Height = System.Convert.ToInt32(line.Substring(equalsPos + 1));
									continue;
								}
							}
						}
						else if (line.StartsWith(";IM;Original Graphic "))
						{
							int equalsPos = line.IndexOf('=', 21);
							int keyIndex = 0;
							if (equalsPos > 21)
							{
								keyIndex = System.Convert.ToInt32(line.Substring(21, equalsPos - 21));
								if (keyIndex == currentIndex)
								{
									graphicElement.OriginalGraphicFileName = line.Substring(equalsPos + 1);
									continue;
								}
							}
						}
						else if (line.StartsWith(";IM;Rotate Graphic "))
						{
							int equalsPos = line.IndexOf('=', 19);
							int keyIndex = 0;
							if (equalsPos > 19)
							{
								keyIndex = System.Convert.ToInt32(line.Substring(19, equalsPos - 19));
								if (keyIndex == currentIndex)
								{
									long rotation = System.Convert.ToInt64(line.Substring(equalsPos + 1));
									// Rotation 1 to 3 is kept. 0 and any other number become 0.
									if (rotation >= 1L && rotation <= 3L)
									{
										graphicElement.Rotation = (int)rotation;
										continue;
									}
									graphicElement.Rotation = 0;
									continue;
								}
							}
						}
						else if (line.StartsWith(";IM;Tint Graphic "))
						{
							int equalsPos = line.IndexOf('=', 17);
							int keyIndex = 0;
							if (equalsPos > 17)
							{
								keyIndex = System.Convert.ToInt32(line.Substring(17, equalsPos - 17));
								if (keyIndex == currentIndex)
								{
									long tint = System.Convert.ToInt64(line.Substring(equalsPos + 1));
									// Tint 1 to 99 is kept. 0, or 100 and above, become 100.
									if (tint >= 1L && tint <= 99L)
									{
										graphicElement.TintPercentage = (int)tint;
										continue;
									}
									graphicElement.TintPercentage = 100;
									continue;
								}
							}
						}
						else if (line.StartsWith(";IM;Width Graphic "))
						{
							int equalsPos = line.IndexOf('=', 18);
							int keyIndex = 0;
							if (equalsPos > 18)
							{
								keyIndex = System.Convert.ToInt32(line.Substring(18, equalsPos - 18));
								if (keyIndex == currentIndex)
								{
									graphicElement.Width = System.Convert.ToInt32(line.Substring(equalsPos + 1));
									continue;
								}
							}
						}
						else if (line.StartsWith(";IM;XPercent Graphic "))
						{
							int equalsPos = line.IndexOf('=', 21);
							int keyIndex = 0;
							if (equalsPos > 21)
							{
								keyIndex = System.Convert.ToInt32(line.Substring(21, equalsPos - 21));
								if (keyIndex == currentIndex)
								{
									// Parsed with the invariant culture, so "150.5" reads as 150.5
									// under any system locale. Values outside 1 to 999 become 100.
									float percent = System.Convert.ToSingle(line.Substring(equalsPos + 1), System.Globalization.CultureInfo.InvariantCulture);
									if (percent >= 1.0 && percent <= 999.0)
									{
										graphicElement.XScale = percent;
										continue;
									}
									graphicElement.XScale = 100f;
									continue;
								}
							}
						}
						else if (line.StartsWith(";IM;YPercent Graphic "))
						{
							int equalsPos = line.IndexOf('=', 21);
							int keyIndex = 0;
							if (equalsPos > 21)
							{
								keyIndex = System.Convert.ToInt32(line.Substring(21, equalsPos - 21));
								if (keyIndex == currentIndex)
								{
									// Same invariant parsing and 1 to 999 range as XPercent.
									float percent = System.Convert.ToSingle(line.Substring(equalsPos + 1), System.Globalization.CultureInfo.InvariantCulture);
									if (percent >= 1.0 && percent <= 999.0)
									{
										graphicElement.YScale = percent;
										continue;
									}
									graphicElement.YScale = 100f;
									continue;
								}
							}
						}
						else if (line.StartsWith(";IM;Extra Graphics Head "))
						{
							int equalsPos = line.IndexOf('=', 24);
							int keyIndex = 0;
							if (equalsPos > 24)
							{
								keyIndex = System.Convert.ToInt32(line.Substring(24, equalsPos - 24));
								// Extra heads are keyed by their own number, not by currentIndex:
								// "Extra Graphics Head 1" goes to slot 0. Number 0 gives slot -1,
								// which throws.
								graphics_extraGraphicsHead[keyIndex - 1] = line.Substring(equalsPos + 1);
								continue;
							}
						}
						else if (GetItemDataValue(line, ";IM;Number of Extra Graphics", out dataValue))
						{
							// The count is stored as the raw text, without conversion.
							graphics_extraGraphicsNumber = dataValue;
							continue;
						}
						else if (line.StartsWith(";IM;Database Field Graphic "))
						{
							int equalsPos = line.IndexOf('=', 27);
							int keyIndex = 0;
							if (equalsPos > 27)
							{
								keyIndex = System.Convert.ToInt32(line.Substring(27, equalsPos - 27));
								if (keyIndex == currentIndex)
								{
									// Sets the database field for the graphic currently being
									// built only.
									graphicElement.FieldName = line.Substring(equalsPos + 1);
									continue;
								}
							}
						}
						// Lines that match no key, or whose index differs from currentIndex, end
						// here without effect.
						continue;
					}
					if (currentSection == "Printhead" && printheadSettings != null)
					{
						string dataValue;
						if (GetItemDataValue(line, "Message Data", out dataValue))
						{
							printheadSettings.MessageData_Print = dataValue;
							continue;
						}
						if (GetItemDataValue(line, "Pre-Build", out dataValue))
						{
							string upperValue = dataValue.ToUpperInvariant();
							// Pre-Build is ON only for ON, in any case. Everything else becomes
							// OFF.
							if (!(upperValue == "ON"))
							{
								printheadSettings.PreBuild = "OFF";
							}
							else
							{
								printheadSettings.PreBuild = "ON";
							}
							continue;
						}
						if (GetItemDataValue(line, "Print Enable", out dataValue))
						{
							string upperValue = dataValue.ToUpperInvariant();
							// Same ON/OFF normalising as the barcode flags: only ON and OFF are
							// kept.
							if (!(upperValue == "OFF"))
							{
								if (upperValue == "ON")
								{
									printheadSettings.PrintEnable = upperValue;
								}
								else
								{
									printheadSettings.PrintEnable = "OFF";
								}
							}
							else
							{
								printheadSettings.PrintEnable = upperValue;
							}
							continue;
						}
						if (GetItemDataValue(line, "Print Head Delay", 2, 28999, 2, out int value))
						{
							printheadSettings.PrintDelay = value;
							continue;
						}
						if (GetItemDataValue(line, "Repeat Length", 0, 99999, 0, out value))
						{
							printheadSettings.RepeatLength = value;
							continue;
						}
						if (GetItemDataValue(line, "Repeat Mode", out dataValue))
						{
							string upperValue = dataValue.ToUpperInvariant();
							// Repeat mode is on only for "CNT#" or "CNT #", in any case.
							if (!(upperValue == "CNT#") && !(upperValue == "CNT #"))
							{
								printheadSettings.RepeatMode = false;
							}
							else
							{
								printheadSettings.RepeatMode = true;
							}
							continue;
						}
						if (GetItemDataValue(line, "Repeat Quantity", 0, 9999, 0, out value))
						{
							printheadSettings.RepeatQuantity = value;
							continue;
						}
						if (GetItemDataValue(line, ";IM;Head Jet Count", 128, 512, 128, out value))
						{
							printheadSettings.MaximumJetCount = value;
							continue;
						}
						if (GetItemDataValue(line, ";IM;Head X Size", out dataValue))
						{
							// Head sizes are parsed with the invariant culture and no range check.
							// Non-numeric text throws.
							printheadSettings.PrintheadWidth = System.Convert.ToSingle(dataValue, System.Globalization.CultureInfo.InvariantCulture);
							continue;
						}
						if (GetItemDataValue(line, ";IM;Head Y Size", out dataValue))
						{
							printheadSettings.PrintheadHeight = System.Convert.ToSingle(dataValue, System.Globalization.CultureInfo.InvariantCulture);
							continue;
						}
						if (GetItemDataValue(line, ";IM;Do not print message data", out dataValue))
						{
							// This key fills the do-not-print data only while it is still empty.
							// "Message Data Not To Print" always overwrites, so that key wins when
							// both appear, in either order.
							if (string.IsNullOrEmpty(printheadSettings.MessageData_DoNotPrint))
							{
								printheadSettings.MessageData_DoNotPrint = dataValue;
							}
							continue;
						}
						if (GetItemDataValue(line, ";IM;Message Data Not To Print", out dataValue))
						{
							printheadSettings.MessageData_DoNotPrint = dataValue;
							continue;
						}
						if (GetItemDataValue(line, "Conveyor Direction", out dataValue))
						{
							string upperValue = dataValue.ToUpperInvariant();
							// Only R-L, in any case, sets right-to-left. Any other direction
							// leaves it false.
							if (upperValue == "R-L")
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
					if (currentSection == "Line Data")
					{
						string dataValue;
						if (GetItemDataValue(line, "Product Width A", out dataValue))
						{
							// Accepted widths are 0.1 to 120, and anything else becomes 12.0. The
							// value passes through float first, so "0.1" becomes about
							// 0.10000000149 and is accepted.
							float width = System.Convert.ToSingle(dataValue, System.Globalization.CultureInfo.InvariantCulture);
							double productWidth = (double)width;
							if (productWidth >= 0.1 && productWidth <= 120.0)
							{
								lineData_productWidth = productWidth;
							}
							else
							{
								lineData_productWidth = 12.0;
							}
							continue;
						}
						continue;
					}
					if (currentSection == "Shift Data")
					{
						if (line.StartsWith("Reset Hour"))
						{
							int equalsPos = line.IndexOf('=', 10);
							int keyIndex = 0;
							if (equalsPos > 10)
							{
								// Example "Reset Hour2=6": "=" is at 11, so the index is "2". This
								// commits shift 1, starts shift 2 and stores hour 6, while 24
								// would store 0. Only Reset Hour opens a new shift, so each shift
								// must list it before its minute, name and number.
								keyIndex = System.Convert.ToInt32(line.Substring(10, equalsPos - 10));
								if (keyIndex > currentIndex)
								{
									if (currentIndex > 0 && shiftElement != null && shiftElement.Index > 0)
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
									currentIndex = keyIndex;
									shiftElement = new ShiftElement();
									shiftElement.Index = currentIndex;
								}
								// The hour is applied to the current shift even when the index did
								// not rise.
								long hour = System.Convert.ToInt64(line.Substring(equalsPos + 1));
								if (hour >= 0L && hour <= 23L)
								{
									shiftElement.ResetHour = (int)hour;
									continue;
								}
								shiftElement.ResetHour = 0;
								continue;
							}
						}
						else if (line.StartsWith("Reset Min"))
						{
							int equalsPos = line.IndexOf('=', 9);
							int keyIndex = 0;
							if (equalsPos > 9)
							{
								// Example "Reset Min2=30": the prefix is 9 characters long, so the
								// index is "2". The minute is kept only when shift 2 is the one
								// being built.
								keyIndex = System.Convert.ToInt32(line.Substring(9, equalsPos - 9));
								if (keyIndex == currentIndex)
								{
									long minute = System.Convert.ToInt64(line.Substring(equalsPos + 1));
									if (minute >= 0L && minute <= 59L)
									{
										shiftElement.ResetMinute = (int)minute;
										continue;
									}
									shiftElement.ResetMinute = 0;
									continue;
								}
							}
						}
						else if (line.StartsWith("Name"))
						{
							int equalsPos = line.IndexOf('=', 4);
							int keyIndex = 0;
							if (equalsPos > 4)
							{
								keyIndex = System.Convert.ToInt32(line.Substring(4, equalsPos - 4));
								if (keyIndex == currentIndex)
								{
									// Names longer than 20 characters are cut to their first 20.
									shiftElement.ShiftName = line.Substring(equalsPos + 1);
									if (shiftElement.ShiftName.Length > 20)
									{
										shiftElement.ShiftName = shiftElement.ShiftName.Substring(0, 20);
										continue;
									}
									continue;
								}
							}
						}
						else if (line.StartsWith("Number"))
						{
							int equalsPos = line.IndexOf('=', 6);
							int keyIndex = 0;
							if (equalsPos > 6)
							{
								keyIndex = System.Convert.ToInt32(line.Substring(6, equalsPos - 6));
								if (keyIndex == currentIndex)
								{
									// Numbers 1 to 65535 are kept. Otherwise the shift's own index
									// is used, so "Number3=0" stores 3.
									long number = System.Convert.ToInt64(line.Substring(equalsPos + 1));
									if (number >= 1L && number <= 65535L)
									{
										shiftElement.ShiftNumber = (int)number;
										continue;
									}
									shiftElement.ShiftNumber = keyIndex;
									continue;
								}
							}
						}
						continue;
					}
					// Only the Text section remains. Any other section name, or a Text section
					// without an element, stops here.
					if (currentSection != "Text" || textElement == null)
					{
						continue;
					}
					string textValue;
					if (GetItemDataValue(line, "Current", out textValue))
					{
						textElement.Current = textValue;
						// Values longer than 99 characters are cut to their first 99.
						if (textElement.Current.Length > 99)
						{
							textElement.Current = textElement.Current.Substring(0, 99);
							continue;
						}
						continue;
					}
					if (GetItemDataValue(line, "Font File Name", out textValue))
					{
						textElement.FontFileName = textValue;
						continue;
					}
					if (GetItemDataValue(line, "Text Data", 512, out textValue, false))
					{
						textElement.TextData = textValue;
						continue;
					}
					if (GetItemDataValue(line, "Text Width", out textValue))
					{
						// Examples: "12" parses to 12, which is outside 0.5 to 9, so it is stored
						// as "1.". "abc" fails to parse and falls back to 1, which is in range and
						// stored as "1".
						float textWidth = 1f;
						// The stored string uses culture formatting, as it is read back later.
						if (!float.TryParse(textValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out textWidth))
						{
							textWidth = 1f;
						}
						if (textWidth >= 0.5f && textWidth <= 9f)
						{
							textElement.TextWidth = textWidth.ToString();
							continue;
						}
						// Out-of-range widths are stored as the literal "1." rather than
						// textWidth.ToString().
						textElement.TextWidth = "1.";
						continue;
					}
					if (GetItemDataValue(line, ";IM;Prompt from IM", out textValue))
					{
						// Only 1 is kept and any other number becomes 0. Non-numeric text throws.
						long prompt = System.Convert.ToInt64(textValue);
						if (prompt == 1L)
						{
							textElement.PromptFromIM = (int)prompt;
						}
						else
						{
							textElement.PromptFromIM = 0;
						}
						continue;
					}
					if (GetItemDataValue(line, ";IM;User Data", 128, out textValue, true))
					{
						textElement.UserData = textValue;
						continue;
					}
					if (GetItemDataValue(line, ";IM;Database Field", 64, out textValue, true))
					{
						textElement.FieldName = textValue;
						continue;
					}
				}
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
			// Second pass: each bitmap text element whose font file name contains "[" has its text
			// read again, using the code page given by the charset number in that name.
			for (int i = 0; i < bitmapTextList.Count; i++)
			{
				if (bitmapTextList[i].FontFileName.Contains("["))
				{
					string fontFileName = bitmapTextList[i].FontFileName;
					int bracketPos = fontFileName.IndexOf("[");
					// The charset number is the text between the first "(" after the "[" and the
					// next ")". Both must be present. A missing "(" gives -1 as the start position
					// of the next IndexOf, which then throws.
					int openParenPos = fontFileName.IndexOf("(", bracketPos);
					int closeParenPos = fontFileName.IndexOf(")", openParenPos);
					string charsetText = fontFileName.Substring(openParenPos + 1, closeParenPos - openParenPos - 1);
					int charset = 0;
					int codePage = 0;
					// Empty parentheses leave charset at 0, which selects 1252, the same code page
					// as the first pass.
					if (!string.IsNullOrEmpty(charsetText))
					{
						charset = System.Convert.ToInt32(charsetText);
					}
					// Maps the charset number to a Windows code page. 0 and any unlisted number
					// fall back to 1252. For example, "(204)" selects 1251.
					switch (charset)
					{
					case 0:
						codePage = 1252;
						break;
					case 128:
						codePage = 932;
						break;
					case 129:
						codePage = 949;
						break;
					case 130:
						codePage = 1361;
						break;
					case 134:
						codePage = 936;
						break;
					case 136:
						codePage = 950;
						break;
					case 161:
						codePage = 1253;
						break;
					case 162:
						codePage = 1254;
						break;
					case 163:
						codePage = 1258;
						break;
					case 177:
						codePage = 1255;
						break;
					case 178:
						codePage = 1256;
						break;
					case 186:
						codePage = 1257;
						break;
					case 204:
						codePage = 1251;
						break;
					case 222:
						codePage = 874;
						break;
					case 238:
						codePage = 1250;
						break;
					default:
						codePage = 1252;
						break;
					}
					// lines is reused. The first-pass lines are no longer needed because all
					// parsing above is done.
					lines.Clear();
					try
					{
						// The whole file is reread for each such element, even when several
						// elements share one charset.
						System.IO.StreamReader streamReader = new System.IO.StreamReader(filename, System.Text.Encoding.GetEncoding(codePage));
						try
						{
							string line;
							while ((line = streamReader.ReadLine()) != null)
							{
								lines.Add(line);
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
						throw ex;
					}
					// Builds this element's own header, for example ";IM;[BMP Text 3]". It must
					// match a file line exactly, just as the first-pass header parser read it.
					string header = string.Format(";IM;[BMP Text {0}]", bitmapTextList[i].Index);
					bool headerFound = false;
					foreach (string line in lines)
					{
						if (string.IsNullOrEmpty(line))
						{
							continue;
						}
						// Only the first line equal to the header starts the search.
						if (!headerFound && line.Equals(header))
						{
							headerFound = true;
							continue;
						}
						if (headerFound)
						{
							string textData;
							// The first ";IM;Text Data" line found after the header replaces the
							// text from the first pass, and the search stops. If the header is
							// never found, the 1252-decoded text stays.
							if (GetItemDataValue(line, ";IM;Text Data", out textData))
							{
								bitmapTextList[i].TextData = textData;
								break;
							}
							continue;
						}
					}
				}
			}
			// Runs after both passes, and also after an early stop at [GLOBAL DATA]. The file name
			// without folder or extension is passed as the resource string's argument.
			if (!createdByImageMaster)
			{
				string warningText = ThisUtils.GetResourceString("MESSAGECONVERTER_MESSAGENOTCREATEDBYIMAGEMASTER", System.IO.Path.GetFileNameWithoutExtension(filename));
				string warningTitle = ThisUtils.GetResourceString("MESSAGECONVERTER_WARNING");
				// The dialog blocks until it is dismissed. The method then returns normally, with
				// everything parsed above kept.
				MessageBox.Show(warningText, warningTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
	}
}

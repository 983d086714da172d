/*
 * Holds a printer's message data: its printheads, its fonts and its configuration properties. The
 * printhead list is kept sorted by PrintheadIndex. The font list is deduplicated with IsSameFont
 * and numbered from 1, and RemoveUnusedFont prunes and reorders it, then asks every element using
 * a font to refresh its index. The PROP_ strings are keys into the shared _properties list.
 * LoadConfigurationData fills that list, ValidateRepeatModeData keeps the repeat length consistent
 * across its unit forms, and SaveConfigurationData validates before copying it out.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.Model
{
	public partial class MessageModel
	{
		public partial class PrinterData
		{
			#region Constants
			public static string PROP_PREVIEW_DATA = "Preview Data";
			public static string PROP_PRETTY_FILE_NAME = "Pretty File Name";
			public static string PROP_PRE_BUILD = "PreBuild";
			public static string PROP_PRINT_WITHOUT_AD = "Allow Printing Before Auto Data Received";
			public static string PROP_ONESHOT_MODE = "OneShot Mode";
			public static string PROP_REPEAT_MODE = "Repeat Mode";
			public static string PROP_SHARED_COUNTERS = "Share Counters";
			public static string PROP_COUNTINK_EVERY_PRINT = "Count Ink Every Print";
			public static string PROP_REPEAT_LENGTH = "Repeat Length";
			public static string PROP_REPEAT_LENGTH_UNIT = "Repeat Length Unit";
			public static string PROP_REPEAT_LENGTH_IN_UNIT = "Repeat Length In Unit";
			public static string PROP_REPEAT_QUANTITY = "Repeat Quantity";
			public static string PROP_CONTINUOUS_LINE_MODE = "Continuous Line";
			public static string PROP_REPEAT_PRINT_NO_PC_BLOCKED = "Repeat Print No PC Blocked";
			public static string PROP_DATA_SOURCE = "Data Source";
			public static string PROP_DATA_SOURCE_CALCFIELDS = "Data Source Calc Fields";
			public static string PROP_RASTER_MODE = "Raster Mode";
			public static string PROP_RELOAD_CONFIG = "Reload Config";
			public static string PROP_DPIX = "DpiX";
			#endregion

			#region Printhead Methods
			/// <summary>
			/// Any printhead with the same index is replaced, and the list stays ascending. For
			/// example, with indices 0 and 2, adding 1 inserts at position 1 and returns 1, while
			/// adding 3 appends it and returns 2.
			/// </summary>
			public int AddPrintheadData(MessageModel.PrintheadData item)
			{
				MessageModel.PrintheadData existing = GetPrintheadData(item.PrintheadIndex);
				if (existing != null)
				{
					_printheadDataList.Remove(existing);
				}
				item.PrinterData = this;
				for (int i = 0; i < _printheadDataList.Count; i++)
				{
					if (_printheadDataList[i].PrintheadIndex > item.PrintheadIndex)
					{
						_printheadDataList.Insert(i, item);
						return i;
					}
				}
				_printheadDataList.Add(item);
				return _printheadDataList.IndexOf(item);
			}

			/// <summary>
			/// Returns false and changes nothing when the printhead is not in the list.
			/// </summary>
			public bool RemovePrinthead(MessageModel.PrintheadData printheadData)
			{
				if (_printheadDataList.IndexOf(printheadData) >= 0)
				{
					_printheadDataList.Remove(printheadData);
					return true;
				}
				return false;
			}
			#endregion

			#region Font Methods
			/// <summary>
			/// When no matching font exists, a copy is stored rather than the caller's object.
			/// Callers should therefore use the returned instance.
			/// </summary>
			public FontData GetFontOrAdd(FontData fontData)
			{
				FontData found = null;
				for (int i = 0; i < _fontList.Count; i++)
				{
					if (fontData.IsSameFont(_fontList[i]))
					{
						found = _fontList[i];
						break;
					}
				}
				if (found == null)
				{
					FontData newFont = fontData.Copy();
					_fontList.Add(newFont);
					// FontIndex is one-based. With three stored fonts, the new one becomes 4.
					newFont.FontIndex = _fontList.IndexOf(newFont) + 1;
					found = newFont;
				}
				return found;
			}

			/// <summary>
			/// Only a TrueType font with the barcode human-readable face name is considered. A
			/// replacement is built from the font manager's example font only when at least one
			/// barcode uses it and its height equals one of the listed points. Otherwise the result
			/// is null.
			/// </summary>
			public FontData GetCorrespondingBarcodeHRFont(FontData fontData, List<TextElementModel> elementsUsingIt, out bool onlyBarcodeUsingIt)
			{
				FontData result = null;
				onlyBarcodeUsingIt = false;
				if (fontData.FontType == FontTypeEnum.TrueType && fontData.FaceName == BarcodeElementModel.BarcodeHRTextFontFaceName)
				{
					int barcodeCount = 0;
					foreach (TextElementModel element in elementsUsingIt)
					{
						if (element is BarcodeElementModel)
						{
							barcodeCount++;
						}
					}
					IFont exampleFont, font;
					if (barcodeCount > 0)
					{
						foreach (int point in BarcodeElementModel.BarcodeHRTextFontPoint)
						{
							if (point == fontData.Height)
							{
								exampleFont = Host.FontManagerInstance.GetBarcodeHRFontExample();
								font = Host.FontManagerInstance.GetFont(exampleFont.FontFaceName, point, exampleFont.FontType);
								result = Host.FontManagerInstance.CreateFontData(font, point);
								break;
							}
						}
					}
					// This is true when every element using the font is a barcode. It is also true
					// for an empty list.
					onlyBarcodeUsingIt = barcodeCount == elementsUsingIt.Count;
				}
				return result;
			}

			/// <summary>
			/// Unknown acts as a wildcard for the font type. The list is walked from the end, so
			/// the result comes out in reverse stored order.
			/// </summary>
			public List<FontData> GetInUseFontList(FontTypeEnum fontType, bool excludeStaticElements)
			{
				List<FontData> result = new List<FontData>();
				for (int i = _fontList.Count - 1; i >= 0; i--)
				{
					if (fontType == FontTypeEnum.Unknown || _fontList[i].FontType == fontType)
					{
						List<TextElementModel> elements = GetElementListWithFont(_fontList[i], excludeStaticElements, false);
						if (elements.Count > 0)
						{
							bool onlyBarcodeUsingIt = false;
							FontData hrFont = GetCorrespondingBarcodeHRFont(_fontList[i], elements, out onlyBarcodeUsingIt);
							if (hrFont != null)
							{
								result.Add(hrFont);
							}
							// The original font is dropped only when a replacement was built and
							// only barcodes use it.
							if (hrFont == null || !onlyBarcodeUsingIt)
							{
								result.Add(_fontList[i]);
							}
						}
					}
				}
				return result;
			}

			/// <summary>
			/// Elements that are not text elements are skipped. A barcode without human-readable
			/// text is skipped only when skipBarcodeWithoutHRText is set.
			/// </summary>
			public List<TextElementModel> GetElementListWithFont(FontData fontData, bool excludeStaticElement, bool skipBarcodeWithoutHRText)
			{
				List<TextElementModel> result = new List<TextElementModel>();
				List<ElementModel> elements;
				TextElementModel textElement;
				foreach (MessageModel.PrintheadData printheadData in _printheadDataList)
				{
					elements = printheadData.GetElementList();
					foreach (ElementModel element in elements)
					{
						if (!(element is TextElementModel))
						{
							continue;
						}
						if (excludeStaticElement && element.IsStaticElement(false))
						{
							continue;
						}
						if (skipBarcodeWithoutHRText && element is BarcodeElementModel && (element as BarcodeElementModel).BarcodeTextPosition == BarcodeTextPositionEnum.None)
						{
							continue;
						}
						textElement = element as TextElementModel;
						if (fontData.IsSameFont(textElement.FontData))
						{
							result.Add(textElement);
						}
						else if (element is VoicePickCodeElementModel)
						{
							// The small font of a voice-pick element is matched by reference
							// identity, not by IsSameFont. Only that exact FontData object counts.
							if ((object)(element as VoicePickCodeElementModel).SmallFontData == (object)fontData)
							{
								result.Add(textElement);
							}
						}
					}
				}
				return result;
			}

			/// <summary>
			/// Runs in three passes. First it drops fonts that no element uses, static ones
			/// included. It then puts fonts used by non-static elements first, in reverse stored
			/// order, followed by the rest. Finally it renumbers all fonts from 1 and has every
			/// element refresh its index.
			/// </summary>
			private void RemoveUnusedFont()
			{
				int i;
				List<TextElementModel>[] elementLists = new List<TextElementModel>[_fontList.Count];
				for (i = _fontList.Count - 1; i >= 0; i--)
				{
					// The element lists are captured before removal, indexed by the original
					// positions. Walking backwards keeps the lower indices valid while entries are
					// removed.
					elementLists[i] = GetElementListWithFont(_fontList[i], false, false);
					if (elementLists[i].Count == 0)
					{
						_fontList.RemoveAt(i);
					}
				}
				List<FontData> inUseFonts = GetInUseFontList(FontTypeEnum.Unknown, true);
				for (i = inUseFonts.Count - 1; i >= 0; i--)
				{
					// Entries that are not in the font list, such as newly built human-readable
					// fonts, are dropped from the ordering.
					if (_fontList.IndexOf(inUseFonts[i]) < 0)
					{
						inUseFonts.RemoveAt(i);
					}
				}
				for (i = 0; i < _fontList.Count; i++)
				{
					if (inUseFonts.IndexOf(_fontList[i]) < 0)
					{
						inUseFonts.Add(_fontList[i]);
					}
				}
				_fontList.Clear();
				_fontList.AddRange(inUseFonts);
				for (i = 0; i < _fontList.Count; i++)
				{
					_fontList[i].FontIndex = i + 1;
				}
				// Fonts removed in the first pass have empty lists and are skipped here.
				for (i = 0; i < elementLists.Length; i++)
				{
					if (elementLists[i].Count > 0)
					{
						foreach (TextElementModel element in elementLists[i])
						{
							element.UpdateFontIndex();
						}
					}
				}
				NotifyFontDataListChanged();
			}
			#endregion

			#region Configuration Methods
			/// <summary>
			/// Returns the widest substrate across all printheads, in inches. It returns 0 when no
			/// printhead has a substrate.
			/// </summary>
			public float GetMaxSubstrateWidth()
			{
				float maxWidth = 0f;
				SubstrateModel substrate;
				SizeF substrateSize;
				foreach (MessageModel.PrintheadData printheadData in this.PrintheadData)
				{
					substrate = printheadData.PrinterData.Message.GetSubstrate(printheadData.Printhead);
					if (substrate != null)
					{
						substrateSize = substrate.GetSubstrateSizeInInches();
						if (maxWidth < substrateSize.Width)
						{
							maxWidth = substrateSize.Width;
						}
					}
				}
				return maxWidth;
			}

			private void LoadConfigurationData(PropertyList properties)
			{
				_properties.Update(properties);
				if (_properties.GetBoolProperty(PROP_REPEAT_MODE, false))
				{
					// In repeat mode, a column length below 2 is raised to 2.
					if (_properties.GetIntProperty(PROP_REPEAT_LENGTH, 0) < 2)
					{
						_properties.SetProperty(PROP_REPEAT_LENGTH, 2);
					}
				}
				// When no unit form exists, it is seeded from the column length with the unit
				// "column".
				if (!_properties.Exists(PROP_REPEAT_LENGTH_IN_UNIT))
				{
					_properties.SetProperty(PROP_REPEAT_LENGTH_IN_UNIT, _properties.GetProperty(PROP_REPEAT_LENGTH));
					_properties.SetProperty(PROP_REPEAT_LENGTH_UNIT, "column");
				}
				// The printhead-type and printer rules apply only when the first printhead has a
				// Printhead.
				if (_printheadDataList != null && _printheadDataList.Count > 0 && _printheadDataList[0].Printhead != null)
				{
					PrintheadTypeModel printheadType = _printheadDataList[0].Printhead.GetPrintheadType();
					if (printheadType.PreBuildAlwaysOn)
					{
						_properties.SetProperty(PROP_PRE_BUILD, true);
					}
					PrinterModel printer = this.PrintheadData[0].Printhead.Printer;
					if (printer.IsFeatureSupported(PrinterFeatureEnum.ReloadConfigFromMessage))
					{
						// Reload-config values other than Always or No leave the loaded value in
						// place. A printer without the feature has the property removed.
						if (printer.PrinterType.ReloadConfigFromMessage == PrinterTypeModel.ReloadConfigFromMessageEnum.Always)
						{
							_properties.SetProperty(PROP_RELOAD_CONFIG, true);
						}
						else if (printer.PrinterType.ReloadConfigFromMessage == PrinterTypeModel.ReloadConfigFromMessageEnum.No)
						{
							_properties.SetProperty(PROP_RELOAD_CONFIG, false);
						}
					}
					else
					{
						_properties.RemoveProperty(PROP_RELOAD_CONFIG);
					}
				}
			}

			private void ValidateRepeatModeData()
			{
				// Nothing is changed without printheads or when repeat mode is off.
				if (this.PrintheadData.Count == 0 || !_properties.GetBoolProperty(PROP_REPEAT_MODE, false))
				{
					return;
				}
				MessageModel.PrintheadData printheadData = this.PrintheadData[0];
				float dpiX = printheadData.DpiX;
				int repeatLength = _properties.GetIntProperty(PROP_REPEAT_LENGTH, 0);
				string unit = string.Empty;
				float lengthInUnit = 0f;
				// Converts the unit value to columns using the first printhead's horizontal dpi.
				// At 300 dpi, 2 inch gives 600, and 5 cm gives 5 / 2.54 × 300 = 590.55, rounded to
				// 591. Any other unit string is taken as a column count. Math.Round rounds halves
				// to even.
				if (_properties.Exists(PROP_REPEAT_LENGTH_IN_UNIT) && _properties.Exists(PROP_REPEAT_LENGTH_UNIT))
				{
					lengthInUnit = _properties.GetFloatProperty(PROP_REPEAT_LENGTH_IN_UNIT, 0f);
					unit = _properties.GetProperty(PROP_REPEAT_LENGTH_UNIT, string.Empty).ToLower();
					if (unit == "inch")
						repeatLength = (int)Math.Round(lengthInUnit * dpiX);
					else if (unit == "cm")
						repeatLength = (int)Math.Round(lengthInUnit / 2.54f * dpiX);
					else if (unit == "mm")
						repeatLength = (int)Math.Round(lengthInUnit / 25.4f * dpiX);
					else
						repeatLength = (int)Math.Round(lengthInUnit);
				}
				else
				{
					unit = "column";
				}
				// The repeat must exceed the widest substrate. A 2-inch substrate at 300 dpi gives
				// a minimum of 601 columns, so a length of 600 is raised to 601.
				int minLength = (int)Math.Round(GetMaxSubstrateWidth() * dpiX) + 1;
				if (repeatLength < minLength)
				{
					repeatLength = minLength;
				}
				// The unit value is recomputed from the final column count, to 3 decimals for
				// inch, 2 for cm and 1 for mm. For example, 601 columns at 300 dpi is stored as
				// 2.003 inch. The unit is stored lower-cased.
				if (unit == "inch")
					lengthInUnit = (float)Math.Round(repeatLength / dpiX, 3);
				else if (unit == "cm")
					lengthInUnit = (float)Math.Round(repeatLength / dpiX * 2.54f, 2);
				else if (unit == "mm")
					lengthInUnit = (float)Math.Round(repeatLength / dpiX * 25.4f, 1);
				else
					lengthInUnit = repeatLength;
				_properties.SetProperty(PROP_REPEAT_LENGTH, repeatLength);
				_properties.SetProperty(PROP_REPEAT_LENGTH_IN_UNIT, lengthInUnit);
				_properties.SetProperty(PROP_REPEAT_LENGTH_UNIT, unit);
				_properties.SetProperty(PROP_DPIX, dpiX);
			}

			private PropertyList SaveConfigurationData()
			{
				// Validation runs first so that the saved repeat length and unit values agree.
				ValidateRepeatModeData();
				PropertyList config = new PropertyList("configuration");
				config.Update(_properties);
				config.SetProperty("Printer Type", PrinterTypeId);
				config.SetProperty("Total Heads", Heads);
				if (PrinterId != this.Printer.SerialNo)
				{
					// The serial number is written only when it differs from PrinterId.
					config.SetProperty("Serial No", this.Printer.SerialNo);
				}
				// This needs at least one printhead, since the first printhead supplies both DpiX
				// and the printer.
				config.SetProperty(PROP_DPIX, this.PrintheadData[0].DpiX);
				if (RasterMode == RasterModeEnum.None)
				{
					config.RemoveProperty(PROP_RASTER_MODE);
				}
				PrinterModel printer = this.PrintheadData[0].Printhead.Printer;
				if (printer.IsFeatureSupported(PrinterFeatureEnum.ReloadConfigFromMessage))
				{
					if (printer.PrinterType.ReloadConfigFromMessage == PrinterTypeModel.ReloadConfigFromMessageEnum.Always)
					{
						config.SetProperty(PROP_RELOAD_CONFIG, true);
					}
					else if (printer.PrinterType.ReloadConfigFromMessage == PrinterTypeModel.ReloadConfigFromMessageEnum.No)
					{
						config.SetProperty(PROP_RELOAD_CONFIG, false);
					}
				}
				else
				{
					config.SetProperty(PROP_RELOAD_CONFIG, false);
				}
				// Together with the branches above, the property is saved only when its value is
				// true.
				if (!config.GetBoolProperty(PROP_RELOAD_CONFIG, false))
				{
					config.RemoveProperty(PROP_RELOAD_CONFIG);
				}
				return config;
			}
			#endregion

			/// <summary>
			/// None is -1, and the other members run from 0 to 16 in order.
			/// </summary>
			public enum RasterModeEnum
			{
				None = -1,
				CIJ_5x5A = 0,
				CIJ_5x5B = 1,
				CIJ_5x5C = 2,
				CIJ_5x5D = 3,
				CIJ_7x5A = 4,
				CIJ_7x5B = 5,
				CIJ_7x5C = 6,
				CIJ_7x5D = 7,
				CIJ_9x7A = 8,
				CIJ_9x7B = 9,
				CIJ_9x7C = 10,
				CIJ_12x12A = 11,
				CIJ_12x12B = 12,
				CIJ_16x16A = 13,
				CIJ_16x16B = 14,
				CIJ_24x24A = 15,
				CIJ_32x32A = 16,
			}
		}
	}
}

/*
 * Edits the barcode settings of a message element, moving values between a BarcodeElementModel and
 * a set of combo boxes and check boxes. SetDataInternal copies the element into private fields,
 * and SetControlData rebuilds the lists from the symbology's BarcodeSetting, clamping each stored
 * value into its allowed range. GetDataInternal goes the other way: it reads the fields through
 * GetControlData and writes them back, replacing the text font only when its size changes. Several
 * lists read other controls' current selections, so they are rebuilt in a fixed order: text height
 * reads bar height, text position and bearer bars; spread factor reads narrow bar; the multiplier
 * reads height, text and narrow bar. Picking a new symbology reads the controls and reloads them
 * with that symbology's defaults. InitializeDataAndControls must run before these methods, because
 * it caches the element and printhead they use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;

namespace NorleRio.Orion.UIMessageEditor
{
    /// <summary>
    /// Property panel for a barcode element. The private value fields sit between the element and
    /// the controls, and InitializeComponent creates the control fields.
    /// </summary>
    public class ElementPropertyBarcodeChildForm : ElementPropertyChildFormBase
    {
        /// <summary>
        /// Working copies of the element's barcode settings. SetDataInternal or GetControlData
        /// fills them, and SetControlData or GetDataInternal consumes them.
        /// </summary>
        private BarcodeSymbologyEnum _symbology;
        private int _height;
        private int _textHeight;
        private int _bearerBarsMultiplier;
        private int _narrowBar;
        private int _spreadFactor;
        /// <summary>
        /// Bar ratio as a double, which the ratio list offers in steps of 0.5.
        /// </summary>
        private double _ratio;
        private bool _checkDigit;
        private bool _startStopChar;
        private System.Windows.Forms.Label textHeightLabel;
        private System.Windows.Forms.Label bearerBarsLabel;
        private System.Windows.Forms.Label bearerBarMultiplerLabel;
        private System.Windows.Forms.Label ratioLabel;
        private System.Windows.Forms.Label heightLabel;
        private System.Windows.Forms.ComboBox heightComboBox;
        private System.Windows.Forms.Label textPosLabel;
        private System.Windows.Forms.ComboBox TextPositionComboBox;
        private System.Windows.Forms.Label narrowBarLabel;
        private System.Windows.Forms.Label spreadFactorLabel;
        private System.Windows.Forms.ComboBox spreadFactorComboBox;
        private System.Windows.Forms.ComboBox bearerBarsComboBox;
        private System.Windows.Forms.ComboBox textHeightComboBox;
        private System.Windows.Forms.ComboBox bearerBarMultiplerComboBox;
        private System.Windows.Forms.ComboBox narrowBarComboBox;
        private System.Windows.Forms.ComboBox ratioComboBox;
        private System.Windows.Forms.CheckBox checkDigitCheckBox;
        private System.Windows.Forms.CheckBox startStopCharCheckBox;
        private System.Windows.Forms.ComboBox symbologyComboBox;
        private System.Windows.Forms.Label symbologyLabel;

        /// <summary>
        /// Set by InitializeDataAndControls from the base class's _element and null until then; the
        /// data methods dereference it.
        /// </summary>
        private BarcodeElementModel _barcodeElement = null;
        /// <summary>
        /// Printhead of that element. The narrow bar, bearer bar and support checks test it for
        /// null, but the height list uses it unchecked when the setting has a positive maximum
        /// height.
        /// </summary>
        private PrintheadModel _printhead = null;
        /// <summary>
        /// Read only by the height list: at 0 or 180 the maximum height is capped by the jet count,
        /// and other values skip that cap.
        /// </summary>
        private int _rotation = 0;
        /// <summary>
        /// Initial values only; SetDataInternal overwrites both from the element.
        /// </summary>
        private BarcodeTextPositionEnum _textPosition = BarcodeTextPositionEnum.BarcodeTextPositionBelowCenter;
        private BarcodeBearerBarsEnum _bearerBars = BarcodeBearerBarsEnum.BarcodeBearerBarsNone;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Creates a new <see cref="ElementPropertyBarcodeChildForm" />.
        /// </summary>
        public ElementPropertyBarcodeChildForm()
        {
            InitializeComponent();
        }



        /// <summary>
        /// Returns early when IsInSettingData reports true, for example while SetControlData
        /// selects the symbology. Otherwise it reads the controls first so _symbology holds the new
        /// choice, rebuilds the lists with that symbology's defaults, and only then reports the
        /// change.
        /// </summary>
        private void symbologyComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsInSettingData())
                return;

            GetControlData();
            Barcode_LoadBarcodeSymbologyDefault(BarcodeElementModel.GetBarcodeSetting(_symbology));

            generalUIDataChangedEventHandler(sender, e);
        }

        /// <summary>
        /// The height box is editable rather than a drop-down list, so typing is filtered. Enter or
        /// line feed commits the value at once through the Validated handler, and any other key the
        /// utility does not accept as numeric or a shortcut is swallowed.
        /// </summary>
        private void heightComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' || e.KeyChar == '\n')
            {
                heightComboBox_Validated(sender, null);
            }
            else if (!GeneralUtility.IsNumericKeyCharOrShortcutChar(e.KeyChar, null))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Commits a typed height in two steps. It reports the change first, then SetDataInternal
        /// reloads the fields from the element and rebuilds every list from them, so the dependent
        /// text-height and multiplier lists follow the element's stored height.
        /// </summary>
        private void heightComboBox_Validated(object sender, EventArgs e)
        {
            generalUIDataChangedEventHandler(sender, e);
            SetDataInternal();
        }

        /// <summary>
        /// Shared handler for every combo box and check box except symbology; it forwards to
        /// UpdateElementProperties.
        /// </summary>
        private void generalUIDataChangedEventHandler(object sender, EventArgs e)
        {
            UpdateElementProperties();
        }

        /// <summary>
        /// Caches the element as a barcode element and its printhead, then fills the symbology
        /// list; the other data methods depend on these caches.
        /// </summary>
        protected override void InitializeDataAndControls()
        {
            _barcodeElement = _element as BarcodeElementModel;
            _printhead = _barcodeElement.PrintheadData.Printhead;

            LoadBarcodeSymbologies();
        }

        /// <summary>
        /// Element-to-UI direction: copies each barcode setting, taking the text height from the
        /// element's FontData, then lets SetControlData rebuild and select the controls.
        /// </summary>
        protected override void SetDataInternal()
        {
            _symbology = _barcodeElement.BarcodeSymbology;
            _textPosition = _barcodeElement.BarcodeTextPosition;
            _height = _barcodeElement.BarcodeHeight;
            _textHeight = _barcodeElement.FontData.Height;
            _bearerBars = _barcodeElement.BarcodeBearerBars;
            _bearerBarsMultiplier = _barcodeElement.BarcodeBearerBarsWidthMultiplier;
            _ratio = _barcodeElement.BarcodeRatio;
            _narrowBar = _barcodeElement.BarcodeNarrowBar;
            _spreadFactor = _barcodeElement.BarcodeSpreadFactor;
            _checkDigit = _barcodeElement.BarcodeCheckDigit;
            _startStopChar = _barcodeElement.BarcodeDisplayStartStopChar;

            SetControlData();
        }

        /// <summary>
        /// UI-to-element direction: GetControlData refreshes the fields, which are then written
        /// back one by one. Text height is not a barcode property but part of the font data, so a
        /// font of the HR text face at that size is created and set only if it differs from the
        /// current one. With a text height of 0 the element keeps its old font data.
        /// </summary>
        protected override void GetDataInternal()
        {
            GetControlData();

            _barcodeElement.BarcodeSymbology = _symbology;
            _barcodeElement.BarcodeTextPosition = _textPosition;
            _barcodeElement.BarcodeHeight = _height;
            _barcodeElement.BarcodeBearerBars = _bearerBars;
            _barcodeElement.BarcodeBearerBarsWidthMultiplier = _bearerBarsMultiplier;
            _barcodeElement.BarcodeRatio = _ratio;
            _barcodeElement.BarcodeNarrowBar = _narrowBar;
            _barcodeElement.BarcodeSpreadFactor = _spreadFactor;
            _barcodeElement.BarcodeCheckDigit = _checkDigit;
            _barcodeElement.BarcodeDisplayStartStopChar = _startStopChar;

            if (_textHeight > 0)
            {
                IFont font = Host.FontManagerInstance.GetFont(BarcodeElementModel.BarcodeHRTextFontFaceName, _textHeight, FontTypeEnum.TrueType);
                FontData fontData = Host.FontManagerInstance.CreateFontData(font, _textHeight);
                if (!fontData.IsSameFont(_barcodeElement.FontData))
                {
                    _barcodeElement.SetFontData(fontData);
                }
            }
        }

        protected override void UpdateUIStatus()
        {
        }





        /// <summary>
        /// Reads the controls into the fields, with a fallback when a box gives no usable value: 64
        /// for height, 2 for narrow bar and bearer multiplier, 2.5 for ratio, and 0 for spread
        /// factor.
        /// </summary>
        protected void GetControlData()
        {
            // Symbology
            _symbology = Barcode_GetSelectedSymbology();

            // TextPositionComboBox
            _textPosition = (BarcodeTextPositionEnum)GeneralUtility.GetStringValueComboBoxSelectedValue(TextPositionComboBox, BarcodeTextPositionEnum.BarcodeTextPositionNone);

            // Height
            _height = GeneralUtility.GetComboBoxSelectedIntValue(heightComboBox, 64);
            // A typed height can exceed the list, so it is clamped to the largest listed value;
            // for example, 500 typed with a list ending at 256 gives 256. With an empty list the
            // typed value is kept.
            if (heightComboBox.Items.Count > 0)
            {
                int maxHeight = GeneralUtility.GetComboBoxMaxIntValue(heightComboBox);
                if (_height > maxHeight) _height = maxHeight;
            }

            // Text Height
            _textHeight = 0;
            // Text height is read only when a position is chosen, and a text height of 0 forces
            // the position to None. For example, BelowCenter with a text height read back as 0 is
            // stored as None.
            if (_textPosition != BarcodeTextPositionEnum.BarcodeTextPositionNone)
            {
                _textHeight = GeneralUtility.GetComboBoxSelectedIntValue(textHeightComboBox, _textHeight);
            }
            if (_textHeight == 0) _textPosition = BarcodeTextPositionEnum.BarcodeTextPositionNone;

            // Narrow Bar
            _narrowBar = GeneralUtility.GetComboBoxSelectedIntValue(narrowBarComboBox, 2);

            // Ratio
            _ratio = (double)GeneralUtility.GetStringValueComboBoxSelectedValue(ratioComboBox, 2.5);

            // Spread Factor
            _spreadFactor = GeneralUtility.GetComboBoxSelectedIntValue(spreadFactorComboBox, 0);

            // Check Digit
            _checkDigit = checkDigitCheckBox.Checked;

            // Start/Stop Char
            _startStopChar = startStopCharCheckBox.Checked;

            // Bearer Bars
            _bearerBars = (BarcodeBearerBarsEnum)GeneralUtility.GetStringValueComboBoxSelectedValue(bearerBarsComboBox, BarcodeBearerBarsEnum.BarcodeBearerBarsNone);

            // Bearer Bars Multiplier
            _bearerBarsMultiplier = 0;

            // The multiplier stays 0 when bearer bars are off and is read, with a fallback of 2,
            // only when they are on.
            if (_bearerBars != BarcodeBearerBarsEnum.BarcodeBearerBarsNone)
            {
                _bearerBarsMultiplier = GeneralUtility.GetStringValueComboBoxSelectedIntValue(bearerBarMultiplerComboBox, 2);
            }
        }

        /// <summary>
        /// Selects the symbology and rebuilds the other controls from the fields. Height comes
        /// before text height and multiplier, text position before text height and start/stop,
        /// narrow bar before spread factor, and bearer bars before multiplier, because each later
        /// list reads the earlier box's selection. Stored values are passed in; the height, text
        /// height, narrow bar and ratio lists treat 0 as missing and fall back.
        /// </summary>
        protected void SetControlData()
        {
            // The selection changes below raise SelectedIndexChanged and CheckedChanged; the
            // symbology handler tests IsInSettingData before acting.
            BeginSettingData();

            BarcodeSetting setting = BarcodeElementModel.GetBarcodeSetting(_symbology);

            Barcode_SetSelectedSymbology(_symbology);

            Barcode_UpdateBarcodeHeightList(setting, _height);
            Barcode_UpdateBarcodeTextPositionList(setting, (int)_textPosition);
            Barcode_UpdateBarcodeTextHeightList(setting, _textHeight);
            Barcode_UpdateBarcodeNarrowBarWidthList(setting, _narrowBar);
            Barcode_UpdateBarcodeSpreadFactorList(setting, _spreadFactor);
            Barcode_UpdateBarcodeRatioList(setting, _ratio);
            Barcode_UpdateBarcodeBearerBarsList(setting, (int)_bearerBars);
            Barcode_UpdateBarcodeBearerBarMultiplierList(setting, _bearerBarsMultiplier);
            // Check boxes take 1 or 0 for the stored state, while -1, used when loading defaults,
            // takes the first allowed value.
            Barcode_UpdateBarcodeStartStopCharCheckBox(setting, _startStopChar ? 1 : 0);
            Barcode_UpdateBarcodeCheckDigitCheckBox(setting, _checkDigit ? 1 : 0);

            UpdateLabelEnableStatus();

            EndSettingData();
        }

        /// <summary>
        /// Fills the symbology list once with display names sorted alphabetically, and the
        /// Items.Count guard stops repeated initialisation from adding duplicates. Selection works
        /// by these strings, converted to and from the enum in the two methods below.
        /// </summary>
        private void LoadBarcodeSymbologies()
        {
            if (symbologyComboBox.Items.Count == 0)
            {
                symbologyComboBox.BeginUpdate();

                List<KeyValuePair<BarcodeSymbologyEnum, string>> symbologies = BarcodeElementModel.GetSupportedBarcodeSymbologySortedByAlphabetic();
                foreach (KeyValuePair<BarcodeSymbologyEnum, string> kv in symbologies)
                {
                    symbologyComboBox.Items.Add(kv.Value);
                }
                symbologyComboBox.MaxDropDownItems = 20;

                symbologyComboBox.EndUpdate();
            }
        }

        private void Barcode_SetSelectedSymbology(BarcodeSymbologyEnum symbology)
        {
            string symStr = BarcodeElementModel.BarcodeSymbologyEnumToString(symbology);
            symbologyComboBox.SelectedItem = symStr;
        }

        /// <summary>
        /// A selection that maps to None is treated as C128_FULL, so callers get a real symbology.
        /// </summary>
        private BarcodeSymbologyEnum Barcode_GetSelectedSymbology()
        {
            string selectedSymbology = symbologyComboBox.SelectedItem as string;
            BarcodeSymbologyEnum symbology = BarcodeElementModel.BarcodeSymbologyStringToEnum(selectedSymbology);
            if (symbology == BarcodeSymbologyEnum.BarcodeSymbologyNone) symbology = BarcodeSymbologyEnum.BarcodeSymbologyC128_FULL;
            return symbology;
        }

        /// <summary>
        /// False when the element has no printhead; otherwise the printer configuration decides for
        /// this printhead.
        /// </summary>
        private bool IsSymbologySupportedByPrinter(BarcodeSymbologyEnum symbology)
        {
            return _printhead != null && _printhead.Printer.Configuration.IsBarcodeSupported(symbology, _printhead);
        }

        /// <summary>
        /// Sets visibility, enablement and state of a barcode check box. When visible, a status of
        /// 0 or 1 forces the state, -1 takes allowedValues[0], and other values leave it unchanged.
        /// A hidden box takes allowedValues[0], so its value still follows the symbology.
        /// </summary>
        private void Barcode_UpdateCheckBox(CheckBox checkBox, bool visible, bool enable, IList<bool> allowedValues, int defaultCheckStatus)
        {
            checkBox.Visible = visible;
            checkBox.Enabled = enable;

            if (visible)
            {
                if (defaultCheckStatus == 0)
                {
                    checkBox.Checked = false;
                }
                else if (defaultCheckStatus == 1)
                {
                    checkBox.Checked = true;
                }
                else if (defaultCheckStatus == -1)
                {
                    checkBox.Checked = allowedValues[0];
                }
            }
            else
            {
                checkBox.Checked = allowedValues[0];
            }
        }

        /// <summary>
        /// Rebuilds the height list for the symbology and shows a height within its range. A
        /// defaultValue of 0 or less reuses the box's current number, or else the setting default.
        /// </summary>
        private void Barcode_UpdateBarcodeHeightList(BarcodeSetting setting, int defaultValue)
        {
            int height = defaultValue;
            if (height <= 0)
            {
                height = GeneralUtility.GetComboBoxSelectedIntValue(heightComboBox, setting.DefaultHeight);
            }

            heightComboBox.Items.Clear();

            int maxBarcodeHeight = setting.MaxHeight;
            // A positive MaxHeight gives a bounded list. Otherwise the box only shows the
            // element's bound height, or is left blank when that is 0.
            if (maxBarcodeHeight > 0)
            {
                PrinterTypeModel type = _printhead.Printer.PrinterType;
                int jets = _printhead.Jets;

                // At rotation 0 or 180 the maximum is capped to the jet count, doubled when
                // PrintheadSpan is set; for example, 256 jets with span give 512.
                if (_rotation == 0 || _rotation == 180)
                {
                    int span = _element.PrintheadSpan ? 2 : 1;
                    if (maxBarcodeHeight > jets * span) maxBarcodeHeight = jets * span;
                }

                int minBarcodeHeight = setting.MinHeight;
                // The printer type's minimum height overrides a lower setting minimum.
                if (type.MinBCHeight > minBarcodeHeight) minBarcodeHeight = type.MinBCHeight;

                // The step between offered heights grows with the jet count: 8 below 500 jets, 16
                // from 500, 32 from 1000 and 64 from 2000, so larger printheads get a coarser
                // list.
                int height_step = 8;
                if (jets >= 2000)
                    height_step = 64;
                else if (jets >= 1000)
                    height_step = 32;
                else if (jets >= 500)
                    height_step = 16;
                // Candidates are multiples of the step, at most 401 of them. The first entry is
                // the minimum itself when it is below 8, and the first multiple past the maximum
                // is replaced by the maximum. A 0 below the minimum is skipped without ending the
                // loop. Example with step 8, minimum 5 and maximum 250: the list is 5, 8, 16, …,
                // 248, then 256 becomes 250, and 264 stops the loop.
                int i;
                for (i = 0; i <= 400; i++)
                {
                    int tmpHeight = i * height_step;
                    if (i == 0 && minBarcodeHeight < 8) tmpHeight = minBarcodeHeight;
                    if (tmpHeight > maxBarcodeHeight && (i - 1) * height_step < maxBarcodeHeight) tmpHeight = maxBarcodeHeight;

                    if (tmpHeight >= minBarcodeHeight && tmpHeight <= maxBarcodeHeight)
                    {
                        heightComboBox.Items.Add(tmpHeight);
                    }
                    else if (tmpHeight > maxBarcodeHeight)
                        break;
                }

                // The chosen height is clamped and written as text, so a value between steps, such
                // as 100 with step 8, is shown even though it is not a list item.
                if (height < minBarcodeHeight) height = minBarcodeHeight;
                if (height > maxBarcodeHeight) height = maxBarcodeHeight;
                heightComboBox.Text = (height).ToString();
            }
            else
            {
                if (_element.Bound.Height > 0)
                    heightComboBox.Text = _element.Bound.Height.ToString();
                else
                    heightComboBox.Text = string.Empty;
            }
            // Enabled only with more than one entry; a single height or the unbounded case leaves
            // the box disabled.
            heightComboBox.Enabled = heightComboBox.Items.Count > 1;
        }

        /// <summary>
        /// Builds the text-position list from two index-aligned arrays of resource keys and enum
        /// values, which must keep the same length and order. Only positions in the setting's
        /// TextPositionValues are offered.
        /// </summary>
        private void Barcode_UpdateBarcodeTextPositionList(BarcodeSetting setting, int defaultValue)
        {
            string[] textPosStrList = {"BARCODE_TEXTPOS_NONE", "BARCODE_TEXTPOS_ABOVECENTER", "BARCODE_TEXTPOS_ABOVELEFT", "BARCODE_TEXTPOS_ABOVERIGHT",
                                           "BARCODE_TEXTPOS_ABOVEJUSTIFY", "BARCODE_TEXTPOS_BELOWCENTER", "BARCODE_TEXTPOS_BELOWLEFT", "BARCODE_TEXTPOS_BELOWRIGHT",
                                           "BARCODE_TEXTPOS_BELOWJUSTIFY" };
            BarcodeTextPositionEnum[] textPosList ={BarcodeTextPositionEnum.BarcodeTextPositionNone, BarcodeTextPositionEnum.BarcodeTextPositionAboveCenter,
                                                       BarcodeTextPositionEnum.BarcodeTextPositionAboveLeft, BarcodeTextPositionEnum.BarcodeTextPositionAboveRight, BarcodeTextPositionEnum.BarcodeTextPositionAboveJustify,
                                                       BarcodeTextPositionEnum.BarcodeTextPositionBelowCenter, BarcodeTextPositionEnum.BarcodeTextPositionBelowLeft,
                                                       BarcodeTextPositionEnum.BarcodeTextPositionBelowRight, BarcodeTextPositionEnum.BarcodeTextPositionBelowJustify
                                                   };

            List<BarcodeTextPositionEnum> allowedValues = setting.TextPositionValues;

            List<StringValueComboBoxItem> stringValueList = new List<StringValueComboBoxItem>();
            for (int i = 0; i < textPosStrList.Length; i++)
            {
                if (allowedValues.Contains(textPosList[i]))
                {
                    stringValueList.Add(new StringValueComboBoxItem(Host.GetResourceString(textPosStrList[i]), textPosList[i]));
                }
            }

            BarcodeTextPositionEnum textPos = setting.DefaultTextPosition;
            // A value of -1 or above is taken as a stored position. The symbology-change path
            // passes -2 instead, which keeps the box's current position or falls back to the
            // setting default.
            if (defaultValue >= -1)
                textPos = (BarcodeTextPositionEnum)defaultValue;
            else
                textPos = (BarcodeTextPositionEnum)GeneralUtility.GetStringValueComboBoxSelectedIntValue(TextPositionComboBox, (int)setting.DefaultTextPosition);

            GeneralUtility.LoadComboBoxStringValueList(TextPositionComboBox, stringValueList.ToArray(), true, true, -1);
            GeneralUtility.SetStringValueComboBoxSelectedValue(TextPositionComboBox, textPos, 0);
        }

        /// <summary>
        /// Rebuilds the list of human-readable text sizes, which is loaded empty unless the setting
        /// has HRText and a position other than None is selected. The size cap comes from the bar
        /// height, a setting limit and the room left by bearer bars.
        /// </summary>
        private void Barcode_UpdateBarcodeTextHeightList(BarcodeSetting setting, int defaultValue)
        {
            BarcodeTextPositionEnum textPos = (BarcodeTextPositionEnum)GeneralUtility.GetStringValueComboBoxSelectedValue(TextPositionComboBox, BarcodeTextPositionEnum.BarcodeTextPositionNone);
            int textHeight = defaultValue;
            // A value of 0 or less reuses the box's current size, or else the setting default.
            if (textHeight <= 0)
            {
                textHeight = GeneralUtility.GetComboBoxSelectedIntValue(textHeightComboBox, setting.DefaultTextHeight);
            }

            textHeightComboBox.Items.Clear();

            bool isSuppoertedByPrinter = !IsSymbologySupportedByPrinter(_symbology);
            int[] fontSizeList = Host.FontManagerInstance.GetBarcodeHRTextList(isSuppoertedByPrinter);
            List<int> HRTextFonSizeList = new List<int>();

            if (setting.HRText && textPos != BarcodeTextPositionEnum.BarcodeTextPositionNone)
            {
                int maxSize = 0;
                int barcodeHeight = GeneralUtility.GetComboBoxSelectedIntValue(heightComboBox, 0);

                // A MaxHeight of -1 means the height list was left empty, so the bar height is
                // derived from the element instead.
                if (setting.MaxHeight == -1)
                {
                    if (fontSizeList.Length > 0)
                    {
                        // With no fixed maximum height, the text-size cap starts at the largest
                        // listed font size. It is then limited to the jets left over after the bar
                        // height.
                        maxSize = fontSizeList[fontSizeList.Length - 1];
                    }

                    BarcodeElementModel barcodeElement = _element as BarcodeElementModel;
                    // Bar height here is the bound height minus the current font height, and text
                    // may use only the jets left over. For example, bound 100, font 20 and 128
                    // jets give a bar height of 80 and a cap of 48.
                    if (barcodeElement != null && barcodeElement.Bound.Height > 0)
                    {
                        barcodeHeight = barcodeElement.Bound.Height - barcodeElement.FontData.Height;
                        if (maxSize > barcodeElement.PrintheadData.Jets - barcodeHeight)
                        {
                            maxSize = barcodeElement.PrintheadData.Jets - barcodeHeight;
                        }
                    }
                }
                else if (barcodeHeight > 2)
                {
                    maxSize = barcodeHeight - 2;
                    if (setting.MaxTextHeight > 0 && maxSize > setting.MaxTextHeight)
                        maxSize = setting.MaxTextHeight;
                }

                BarcodeBearerBarsEnum barType = (BarcodeBearerBarsEnum)GeneralUtility.GetStringValueComboBoxSelectedValue(bearerBarsComboBox, BarcodeBearerBarsEnum.BarcodeBearerBarsNone);
                // Bearer bars take twice narrow bar × multiplier plus 2 from the bar height, and a
                // multiplier of 0 counts as 2. Example: bar 64, narrow bar 2 and multiplier 2 give
                // 64 − 8 − 2 = 54, so a cap of 62 drops to 54. If the bars leave no room, the cap
                // becomes 0 and no sizes are offered.
                if (barType != BarcodeBearerBarsEnum.BarcodeBearerBarsNone)
                {
                    int nbar = GeneralUtility.GetComboBoxSelectedIntValue(narrowBarComboBox, setting.DefaultNarrowBar);
                    int bearerBarsMultiplier = GeneralUtility.GetComboBoxSelectedIntValue(bearerBarMultiplerComboBox, setting.DefaultBearerBarsMultiplier);
                    if (bearerBarsMultiplier == 0) bearerBarsMultiplier = 2;
                    if (barcodeHeight > nbar * bearerBarsMultiplier * 2 + 2)
                    {
                        if (maxSize > barcodeHeight - nbar * bearerBarsMultiplier * 2 - 2)
                        {
                            maxSize = barcodeHeight - nbar * bearerBarsMultiplier * 2 - 2;
                        }
                    }
                    else
                        maxSize = 0;
                }

                // Keeps each listed size within the cap, and minSize ends as the largest kept
                // size; a stored size above it is lowered to it. Example: sizes 8, 12 and 16 with
                // cap 14 keep 8 and 12, and a stored 16 becomes 12.
                if (maxSize > 0)
                {
                    int minSize = 0;
                    for (int i = 0; i < fontSizeList.Length; i++)
                    {
                        if (fontSizeList[i] <= maxSize)
                        {
                            HRTextFonSizeList.Add(fontSizeList[i]);
                            if (minSize < fontSizeList[i])
                                minSize = fontSizeList[i];
                        }
                    }
                    if (textHeight > minSize)
                    {
                        textHeight = minSize;
                    }
                }
            }
            GeneralUtility.LoadComboBoxIntValueList(textHeightComboBox, HRTextFonSizeList.ToArray(), true, true, -1);
            // Only a positive size is selected.
            if (textHeight > 0)
            {
                GeneralUtility.SetComboBoxSelectedIntValue(textHeightComboBox, textHeight, false);
            }
        }

        /// <summary>
        /// Rebuilds the narrow-bar list as the integer range from the setting's minimum to maximum
        /// for this printhead type, which is null without a printhead. The kept width is clamped
        /// into that range, and with a maximum of 0 or less nothing is selected.
        /// </summary>
        private void Barcode_UpdateBarcodeNarrowBarWidthList(BarcodeSetting setting, int defaultValue)
        {
            int narrowBar = defaultValue;
            if (narrowBar <= 0)
            {
                narrowBar = GeneralUtility.GetComboBoxSelectedIntValue(narrowBarComboBox, setting.DefaultNarrowBar);
            }

            PrintheadTypeModel printheadType = null;
            if (_printhead != null) printheadType = _printhead.GetPrintheadType();

            int minNbar = setting.GetMinNarrowBar(printheadType);
            int maxNbar = setting.GetMaxNarrowBar(printheadType);
            GeneralUtility.LoadComboBoxIntValueList(narrowBarComboBox, minNbar, maxNbar, true, true, -1);

            if (maxNbar > 0)
            {
                if (narrowBar < minNbar) narrowBar = minNbar;
                if (narrowBar > maxNbar) narrowBar = maxNbar;
                GeneralUtility.SetComboBoxSelectedIntValue(narrowBarComboBox, narrowBar, false);
            }
        }

        /// <summary>
        /// Rebuilds the spread-factor list. Unlike the other lists, 0 is a valid stored value here,
        /// and only a negative one falls back to the box or the setting default.
        /// </summary>
        private void Barcode_UpdateBarcodeSpreadFactorList(BarcodeSetting setting, int defaultValue)
        {
            int spreadFactor = defaultValue;
            if (spreadFactor < 0)
            {
                spreadFactor = GeneralUtility.GetComboBoxSelectedIntValue(spreadFactorComboBox, setting.DefaultSpreadFactor);
            }
            int maxSpreadFactor = setting.MaxSpreadFactor;
            // Spread factor stays below the narrow bar width; for example, narrow bar 3 limits a
            // setting maximum of 5 to 2. A narrow bar of 0 applies no limit.
            if (maxSpreadFactor > 0)
            {
                int nbar = GeneralUtility.GetComboBoxSelectedIntValue(narrowBarComboBox, 0);
                if (nbar > 0 && maxSpreadFactor > nbar - 1) maxSpreadFactor = nbar - 1;
            }
            GeneralUtility.LoadComboBoxIntValueList(spreadFactorComboBox, setting.MinSpreadFactor, maxSpreadFactor, true, true, -1);

            // Clamped only when a maximum exists, against the setting minimum and the reduced
            // maximum.
            if (maxSpreadFactor > 0)
            {
                if (spreadFactor < setting.MinSpreadFactor) spreadFactor = setting.MinSpreadFactor;
                if (spreadFactor > maxSpreadFactor) spreadFactor = maxSpreadFactor;
                GeneralUtility.SetComboBoxSelectedIntValue(spreadFactorComboBox, spreadFactor, false);
            }
        }

        /// <summary>
        /// Rebuilds the ratio list from 1.0 to 10.0 in steps of 0.5, giving 19 candidates, and
        /// keeps those inside the setting's range; for example, 2.0 to 3.0 offers 2, 2.5 and 3.
        /// Halves are exact in binary floating point, so the loop and range checks do not drift. A
        /// MaxRatio of 0 or less leaves the list empty.
        /// </summary>
        private void Barcode_UpdateBarcodeRatioList(BarcodeSetting setting, double defaultValue)
        {
            double ratio = defaultValue;
            if (ratio <= 0)
            {
                ratio = (double)GeneralUtility.GetStringValueComboBoxSelectedValue(ratioComboBox, setting.DefaultRatio);
            }

            List<StringValueComboBoxItem> stringValueList = new List<StringValueComboBoxItem>();

            if (setting.MaxRatio > 0.0)
            {
                for (double i = 1.0; i <= 10.0; i += 0.5)
                {
                    if (i >= setting.MinRatio && i <= setting.MaxRatio)
                    {
                        stringValueList.Add(new StringValueComboBoxItem(i.ToString(), i));
                    }
                }
            }
            GeneralUtility.LoadComboBoxStringValueList(ratioComboBox, stringValueList.ToArray(), true, true, -1);

            if (setting.MaxRatio > 0.0)
            {
                if (ratio < setting.MinRatio) ratio = setting.MinRatio;
                if (ratio > setting.MaxRatio) ratio = setting.MaxRatio;
                GeneralUtility.SetStringValueComboBoxSelectedValue(ratioComboBox, ratio, 0);
            }
            // Enabled only with more than one ratio.
            ratioComboBox.Enabled = ratioComboBox.Items.Count > 1;
        }

        /// <summary>
        /// Builds the bearer-bar list from two index-aligned arrays of resource keys and enum
        /// values, offering only the kinds in the setting's BearerBarsValues.
        /// </summary>
        private void Barcode_UpdateBarcodeBearerBarsList(BarcodeSetting setting, int defaultValue)
        {
            string[] bearerBarsStrList = {"BARCODE_BEARERBARS_NONE", "BARCODE_BEARERBARS_FRAME", "BARCODE_BEARERBARS_HORIZONTALRULES"
	};
            BarcodeBearerBarsEnum[] bearerBarsList = { BarcodeBearerBarsEnum.BarcodeBearerBarsNone, BarcodeBearerBarsEnum.BarcodeBearerBarsFrame, BarcodeBearerBarsEnum.BarcodeBearerBarsHorizontalRules
                                                     };

            List<BarcodeBearerBarsEnum> allowedValues = setting.BearerBarsValues;

            List<StringValueComboBoxItem> stringValueList = new List<StringValueComboBoxItem>();
            for (int i = 0; i < bearerBarsStrList.Length; i++)
            {
                if (allowedValues.Contains(bearerBarsList[i]))
                {
                    stringValueList.Add(new StringValueComboBoxItem(Host.GetResourceString(bearerBarsStrList[i]), bearerBarsList[i]));
                }
            }

            BarcodeBearerBarsEnum bearerBars = setting.DefaultBearerBars;
            // A non-negative value is a stored kind, while -1 from the symbology-change path takes
            // the setting default.
            if (defaultValue >= 0)
            {
                bearerBars = (BarcodeBearerBarsEnum)defaultValue;
            }

            GeneralUtility.LoadComboBoxStringValueList(bearerBarsComboBox, stringValueList.ToArray(), true, true, -1);
            // A kind the symbology does not allow is replaced by its first allowed kind; for
            // example, a stored Frame with only None allowed becomes None. With no allowed kinds
            // the value is kept.
            if (allowedValues.IndexOf(bearerBars) < 0 && allowedValues.Count > 0) bearerBars = allowedValues[0];
            GeneralUtility.SetStringValueComboBoxSelectedValue(bearerBarsComboBox, bearerBars, -1);
        }

        /// <summary>
        /// Rebuilds the bearer multiplier list, labelled "x1", "x2" and so on. Entries exist only
        /// when the setting has a positive maximum and bearer bars are selected.
        /// </summary>
        private void Barcode_UpdateBarcodeBearerBarMultiplierList(BarcodeSetting setting, int defaultValue)
        {
            int bearerBarsMultiplier = defaultValue;
            if (bearerBarsMultiplier < 0)
            {
                bearerBarsMultiplier = GeneralUtility.GetComboBoxSelectedIntValue(bearerBarMultiplerComboBox, setting.DefaultBearerBarsMultiplier);
            }

            List<StringValueComboBoxItem> stringValueList = new List<StringValueComboBoxItem>();
            int maxMultiplier = setting.MaxBearerBarsMultiplier;
            if (maxMultiplier > 0)
            {
                BarcodeBearerBarsEnum barType = BarcodeBearerBarsEnum.BarcodeBearerBarsNone;
                barType = (BarcodeBearerBarsEnum)GeneralUtility.GetStringValueComboBoxSelectedValue(bearerBarsComboBox, BarcodeBearerBarsEnum.BarcodeBearerBarsNone);

                if (barType != BarcodeBearerBarsEnum.BarcodeBearerBarsNone)
                {
                    int height = 0;
                    int textheight = 0;
                    int nbar = 2;
                    height = GeneralUtility.GetComboBoxSelectedIntValue(heightComboBox, height);
                    BarcodeTextPositionEnum textPos = (BarcodeTextPositionEnum)GeneralUtility.GetStringValueComboBoxSelectedValue(TextPositionComboBox, BarcodeTextPositionEnum.BarcodeTextPositionNone);
                    if (textPos != BarcodeTextPositionEnum.BarcodeTextPositionNone)
                    {
                        textheight = GeneralUtility.GetComboBoxSelectedIntValue(textHeightComboBox, textheight);
                    }

                    nbar = GeneralUtility.GetComboBoxSelectedIntValue(narrowBarComboBox, nbar);
                    // The multiplier is capped by the space left: height minus text height minus
                    // 6, divided by twice the narrow bar. For example, height 64, text 12 and
                    // narrow bar 2 give 46 / 4 = 11 with integer division. On a CIJ printer type
                    // the cap is 2 instead.
                    int barsMutipler = (height - textheight - 6) / (2 * nbar);
                    if (_printhead != null && _printhead.Printer.PrinterType.IsCIJPrinter())
                    {
                        barsMutipler = 2;
                    }
                    if (maxMultiplier > barsMutipler) maxMultiplier = barsMutipler;
                    for (int i = setting.MinBearerBarsMultiplier; i <= maxMultiplier; i++)
                    {
                        stringValueList.Add(new StringValueComboBoxItem("x" + i.ToString(), i));
                    }
                }
            }
            // After loading, the kept multiplier is clamped to the setting minimum and the cap;
            // when bearer bars are off, the cap is the setting's own maximum.
            GeneralUtility.LoadComboBoxStringValueList(bearerBarMultiplerComboBox, stringValueList , true, true, -1);
            if (bearerBarsMultiplier < setting.MinBearerBarsMultiplier) bearerBarsMultiplier = setting.MinBearerBarsMultiplier;
            if (bearerBarsMultiplier > maxMultiplier) bearerBarsMultiplier = maxMultiplier;
            GeneralUtility.SetStringValueComboBoxSelectedValue(bearerBarMultiplerComboBox, bearerBarsMultiplier, -1);
        }

        /// <summary>
        /// Start/stop character box: shown only when more than one value is allowed, and enabled
        /// only when a text position other than None is selected.
        /// </summary>
        private void Barcode_UpdateBarcodeStartStopCharCheckBox(BarcodeSetting setting, int defaultCheckStatus)
        {
            BarcodeTextPositionEnum textPos = (BarcodeTextPositionEnum)GeneralUtility.GetStringValueComboBoxSelectedValue(TextPositionComboBox, BarcodeTextPositionEnum.BarcodeTextPositionNone);
            List<bool> allowedValues = setting.DisplayStartStopCharValues;
            bool visible = allowedValues.Count > 1;
            bool enable = (allowedValues.Count > 1) && (textPos != BarcodeTextPositionEnum.BarcodeTextPositionNone);

            Barcode_UpdateCheckBox(startStopCharCheckBox, visible, enable, allowedValues, defaultCheckStatus);
        }

        /// <summary>
        /// Check digit box: shown when more than one value is allowed or the single allowed value
        /// is true, and enabled only with more than one. Example: allowed [true] with status -1
        /// gives a visible, checked, disabled box.
        /// </summary>
        private void Barcode_UpdateBarcodeCheckDigitCheckBox(BarcodeSetting setting, int defaultCheckStatus)
        {
            List<bool> allowedValues = setting.CheckDigitValues;
            bool visible = (allowedValues.Count > 1) || ((allowedValues.Count == 1) && allowedValues[0]);
            bool enable = (allowedValues.Count > 1);

            Barcode_UpdateCheckBox(checkDigitCheckBox, visible, enable, allowedValues, defaultCheckStatus);
        }

        /// <summary>
        /// Resets the lists to the new symbology's defaults in the same order as SetControlData.
        /// The -1 arguments make height, text height, narrow bar, ratio, spread factor and
        /// multiplier reuse the current selection or the setting default. Bearer bars take the
        /// setting default, check boxes take their first allowed state, and -2 keeps the current
        /// text position. The finally block resumes layout and ends the setting-data bracket even
        /// if an update throws.
        /// </summary>
        private void Barcode_LoadBarcodeSymbologyDefault(BarcodeSetting setting)
        {
            // Load default data
            BeginSettingData();
            this.SuspendLayout();

            try
            {
                // update content
                Barcode_UpdateBarcodeHeightList(setting, -1);
                Barcode_UpdateBarcodeTextPositionList(setting, -2);
                Barcode_UpdateBarcodeTextHeightList(setting, -1);
                Barcode_UpdateBarcodeNarrowBarWidthList(setting, -1);
                Barcode_UpdateBarcodeSpreadFactorList(setting, -1);
                Barcode_UpdateBarcodeRatioList(setting, -1);
                Barcode_UpdateBarcodeBearerBarsList(setting, -1);
                Barcode_UpdateBarcodeBearerBarMultiplierList(setting, -1);
                Barcode_UpdateBarcodeStartStopCharCheckBox(setting, -1);
                Barcode_UpdateBarcodeCheckDigitCheckBox(setting, -1);

                // update label enable status
                UpdateLabelEnableStatus();
            }
            catch
            {
            }
            finally
            {
                this.ResumeLayout();
                EndSettingData();
            }
        }

        /// <summary>
        /// Greys each label along with its control; it runs after the rebuilds because the height
        /// and ratio rebuilds set their boxes' Enabled state.
        /// </summary>
        private void UpdateLabelEnableStatus()
        {
            heightLabel.Enabled = heightComboBox.Enabled;
            textHeightLabel.Enabled = textHeightComboBox.Enabled;
            textPosLabel.Enabled = TextPositionComboBox.Enabled;
            bearerBarsLabel.Enabled = bearerBarsComboBox.Enabled;
            bearerBarMultiplerLabel.Enabled = bearerBarMultiplerComboBox.Enabled;
            ratioLabel.Enabled = ratioComboBox.Enabled;
            narrowBarLabel.Enabled = narrowBarComboBox.Enabled;
            spreadFactorLabel.Enabled = spreadFactorComboBox.Enabled;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires their events. Symbology has its own
        /// SelectedIndexChanged handler, and the height box adds KeyPress and Validated handlers.
        /// Every other combo box and both check boxes report through
        /// generalUIDataChangedEventHandler. Only the height box keeps the editable default style;
        /// the others are drop-down lists.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementPropertyBarcodeChildForm));
            this.symbologyComboBox = new System.Windows.Forms.ComboBox();
            this.symbologyLabel = new System.Windows.Forms.Label();
            this.startStopCharCheckBox = new System.Windows.Forms.CheckBox();
            this.checkDigitCheckBox = new System.Windows.Forms.CheckBox();
            this.ratioComboBox = new System.Windows.Forms.ComboBox();
            this.bearerBarMultiplerComboBox = new System.Windows.Forms.ComboBox();
            this.bearerBarsComboBox = new System.Windows.Forms.ComboBox();
            this.textHeightComboBox = new System.Windows.Forms.ComboBox();
            this.narrowBarComboBox = new System.Windows.Forms.ComboBox();
            this.spreadFactorComboBox = new System.Windows.Forms.ComboBox();
            this.textHeightLabel = new System.Windows.Forms.Label();
            this.bearerBarsLabel = new System.Windows.Forms.Label();
            this.heightLabel = new System.Windows.Forms.Label();
            this.heightComboBox = new System.Windows.Forms.ComboBox();
            this.textPosLabel = new System.Windows.Forms.Label();
            this.TextPositionComboBox = new System.Windows.Forms.ComboBox();
            this.bearerBarMultiplerLabel = new System.Windows.Forms.Label();
            this.ratioLabel = new System.Windows.Forms.Label();
            this.narrowBarLabel = new System.Windows.Forms.Label();
            this.spreadFactorLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // symbologyComboBox
            // 
            this.symbologyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.symbologyComboBox.DropDownWidth = 400;
            this.symbologyComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.symbologyComboBox, "symbologyComboBox");
            this.symbologyComboBox.Name = "symbologyComboBox";
            this.symbologyComboBox.SelectedIndexChanged += new System.EventHandler(this.symbologyComboBox_SelectedIndexChanged);
            // 
            // symbologyLabel
            // 
            resources.ApplyResources(this.symbologyLabel, "symbologyLabel");
            this.symbologyLabel.Name = "symbologyLabel";
            // 
            // startStopCharCheckBox
            // 
            resources.ApplyResources(this.startStopCharCheckBox, "startStopCharCheckBox");
            this.startStopCharCheckBox.Name = "startStopCharCheckBox";
            this.startStopCharCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // checkDigitCheckBox
            // 
            resources.ApplyResources(this.checkDigitCheckBox, "checkDigitCheckBox");
            this.checkDigitCheckBox.Name = "checkDigitCheckBox";
            this.checkDigitCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // ratioComboBox
            // 
            this.ratioComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ratioComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.ratioComboBox, "ratioComboBox");
            this.ratioComboBox.Name = "ratioComboBox";
            this.ratioComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // bearerBarMultiplerComboBox
            // 
            this.bearerBarMultiplerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.bearerBarMultiplerComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.bearerBarMultiplerComboBox, "bearerBarMultiplerComboBox");
            this.bearerBarMultiplerComboBox.Name = "bearerBarMultiplerComboBox";
            this.bearerBarMultiplerComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // bearerBarsComboBox
            // 
            this.bearerBarsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.bearerBarsComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.bearerBarsComboBox, "bearerBarsComboBox");
            this.bearerBarsComboBox.Name = "bearerBarsComboBox";
            this.bearerBarsComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // textHeightComboBox
            // 
            this.textHeightComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.textHeightComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.textHeightComboBox, "textHeightComboBox");
            this.textHeightComboBox.Name = "textHeightComboBox";
            this.textHeightComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // narrowBarComboBox
            // 
            this.narrowBarComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.narrowBarComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.narrowBarComboBox, "narrowBarComboBox");
            this.narrowBarComboBox.Name = "narrowBarComboBox";
            this.narrowBarComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // spreadFactorComboBox
            // 
            this.spreadFactorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.spreadFactorComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.spreadFactorComboBox, "spreadFactorComboBox");
            this.spreadFactorComboBox.Items.AddRange(new object[] {
            resources.GetString("spreadFactorComboBox.Items"),
            resources.GetString("spreadFactorComboBox.Items1")});
            this.spreadFactorComboBox.Name = "spreadFactorComboBox";
            this.spreadFactorComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // textHeightLabel
            // 
            resources.ApplyResources(this.textHeightLabel, "textHeightLabel");
            this.textHeightLabel.Name = "textHeightLabel";
            // 
            // bearerBarsLabel
            // 
            resources.ApplyResources(this.bearerBarsLabel, "bearerBarsLabel");
            this.bearerBarsLabel.Name = "bearerBarsLabel";
            // 
            // heightLabel
            // 
            resources.ApplyResources(this.heightLabel, "heightLabel");
            this.heightLabel.Name = "heightLabel";
            // 
            // heightComboBox
            // 
            this.heightComboBox.DropDownWidth = 300;
            this.heightComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.heightComboBox, "heightComboBox");
            this.heightComboBox.Name = "heightComboBox";
            this.heightComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            this.heightComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.heightComboBox_KeyPress);
            this.heightComboBox.Validated += new System.EventHandler(this.heightComboBox_Validated);
            // 
            // textPosLabel
            // 
            resources.ApplyResources(this.textPosLabel, "textPosLabel");
            this.textPosLabel.Name = "textPosLabel";
            // 
            // TextPositionComboBox
            // 
            this.TextPositionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TextPositionComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.TextPositionComboBox, "TextPositionComboBox");
            this.TextPositionComboBox.Name = "TextPositionComboBox";
            this.TextPositionComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // bearerBarMultiplerLabel
            // 
            resources.ApplyResources(this.bearerBarMultiplerLabel, "bearerBarMultiplerLabel");
            this.bearerBarMultiplerLabel.Name = "bearerBarMultiplerLabel";
            // 
            // ratioLabel
            // 
            resources.ApplyResources(this.ratioLabel, "ratioLabel");
            this.ratioLabel.Name = "ratioLabel";
            // 
            // narrowBarLabel
            // 
            resources.ApplyResources(this.narrowBarLabel, "narrowBarLabel");
            this.narrowBarLabel.Name = "narrowBarLabel";
            // 
            // spreadFactorLabel
            // 
            resources.ApplyResources(this.spreadFactorLabel, "spreadFactorLabel");
            this.spreadFactorLabel.Name = "spreadFactorLabel";
            // 
            // ElementPropertyBarcodeChildForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.symbologyComboBox);
            this.Controls.Add(this.symbologyLabel);
            this.Controls.Add(this.startStopCharCheckBox);
            this.Controls.Add(this.checkDigitCheckBox);
            this.Controls.Add(this.ratioComboBox);
            this.Controls.Add(this.bearerBarMultiplerComboBox);
            this.Controls.Add(this.bearerBarsComboBox);
            this.Controls.Add(this.textHeightComboBox);
            this.Controls.Add(this.narrowBarComboBox);
            this.Controls.Add(this.spreadFactorComboBox);
            this.Controls.Add(this.textHeightLabel);
            this.Controls.Add(this.bearerBarsLabel);
            this.Controls.Add(this.heightLabel);
            this.Controls.Add(this.heightComboBox);
            this.Controls.Add(this.textPosLabel);
            this.Controls.Add(this.TextPositionComboBox);
            this.Controls.Add(this.bearerBarMultiplerLabel);
            this.Controls.Add(this.ratioLabel);
            this.Controls.Add(this.narrowBarLabel);
            this.Controls.Add(this.spreadFactorLabel);
            this.Name = "ElementPropertyBarcodeChildForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }





}

/*
 * Lets the user choose how a message element's content is supplied: off (static), user data, auto
 * data or a database field. Each choice has a radio button and a panel, and the three panels are
 * stacked in one place. SetControlData copies the shared _element into the controls, and
 * GetControlData writes the controls back. Handlers size the default text boxes and route every
 * edit to UpdateElementProperties. Programmatic control updates are bracketed by BeginSettingData
 * and EndSettingData, and each handler here does nothing while IsInSettingData is true, so loading
 * values does not set off nested updates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;

namespace NorleRio.Orion.UIMessageEditor
{
    public partial class ElementPropertyDynaDataChildForm : ElementPropertyChildFormBase
    {
        /// <summary>
        /// Holds Size.Empty; no method in this class reads or writes it.
        /// </summary>
        private Size _sizeInPixel = Size.Empty;

        public ElementPropertyDynaDataChildForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs for all four radio buttons. It fills the newly selected panel with starting values
        /// only when that panel's default text box is still empty, so switching back to a type
        /// keeps what was typed before.
        /// </summary>
        private void dynaDataTypeRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (!IsInSettingData())
            {
                // Fires for both the button being cleared and the one being checked. Only the
                // checked one, or a caller that is not a RadioButton, gets past this test.
                if (!(sender is RadioButton) || (sender as RadioButton).Checked)
                {
                    // The size and text assignments below raise ValueChanged and TextChanged
                    // events. Those handlers skip their work while setting data, so the size
                    // handlers do not cut the text a second time.
                    BeginSettingData();
                    int size = 0;
                    // Starts at 255. The user data branch uses this as the size for a graphic
                    // element that is not an Orion graphic, and as the upper bound in the
                    // text-length test.
                    int maxAutoDataSize = 255;
                    GraphicElementModel graphic = _element as GraphicElementModel;
                    // Default text is generated once up front; when it is empty, the section for
                    // the checked type still sets up its fields.
                    string strDefaultData = ElementModel.GenerateDefaultData(_element, true);
                    if (strDefaultData != null)
                    {
                        // The size comes from the element's stored UserDataLength, or is derived
                        // when it is zero or negative. Non-Orion graphics get 255. Otherwise a
                        // default text of length 40 gives size 40, while lengths of 10 or 300 both
                        // give 32, because 300 is not below 255.
                        if (string.IsNullOrEmpty(userDataDefaultDataTextBox.Text) && dynaUserDataRadioButton.Checked)
                        {
                            size = _element.UserDataLength;
                            if (size <= 0)
                            {
                                if (graphic != null && !graphic.IsOrionGraphic)
                                    size = maxAutoDataSize;
                                else if (strDefaultData.Length > 32 && strDefaultData.Length < maxAutoDataSize)
                                    size = strDefaultData.Length;
                                else
                                    size = 32;
                            }
                            GeneralUtility.SetNumericUpDownIntValue(userDataSizeNumericUpDown, size);
                            // MaxLength only limits typed input and does not shorten Text set from
                            // code, so the default text is also cut to the size explicitly.
                            userDataDefaultDataTextBox.MaxLength = size;
                            userDataDefaultDataTextBox.Text = GeneralUtility.Left(strDefaultData, size);
                            // Keeps an existing prompt. Otherwise it takes the element's prompt,
                            // or a resource string built from the element Id, cut to the prompt
                            // box's MaxLength.
                            if (string.IsNullOrEmpty(userDataPromptTextBox.Text))
                            {
                                string prompt = _element.UserDataPrompt;
                                if (string.IsNullOrEmpty(prompt))
                                    prompt = ThisUtils.GetResourceString("ORION_USERDATA_PROMPTSTRING", _element.Id);
                                userDataPromptTextBox.Text = GeneralUtility.Left(prompt, userDataPromptTextBox.MaxLength);
                            }
                        }
                        if (string.IsNullOrEmpty(autoDataDefaultDataTextBox.Text) && dynaAutoDataRadioButton.Checked)
                        {
                            MessageModel.PrinterData printerData = _element.PrintheadData.PrinterData;
                            // The auto data size limit comes from the printer configuration. For a
                            // non-Orion graphic it comes instead from the filename_limit property,
                            // with 105 when that property is absent.
                            maxAutoDataSize = printerData.Printer.Configuration.MaxAutoDataSize;
                            if (graphic != null && !graphic.IsOrionGraphic)
                            {
                                maxAutoDataSize = printerData.Printer.Configuration.GetIntProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "filename_limit", 105);
                            }
                            // A stored AutoDataLength above zero wins. Otherwise a non-Orion
                            // graphic uses the whole limit, and other elements use the current
                            // Data length when it exceeds 16 (for example 20 gives 20) or 16 when
                            // it does not. This uses _element.Data, not the generated default
                            // text.
                            size = _element.AutoDataLength;
                            if (size <= 0)
                            {
                                if (graphic != null && !graphic.IsOrionGraphic)
                                    size = maxAutoDataSize;
                                else if (_element.Data.Length > 16)
                                    size = _element.Data.Length;
                                else
                                    size = 16;
                            }
                            // An empty message means the printer can take another auto data item.
                            // Any text is an error to show instead.
                            string msg = printerData.CheckIfCanAddMoreAutoData();
                            if (string.IsNullOrEmpty(msg))
                            {
                                int index = _element.AutoDataIndex;
                                // An element with no index yet gets the printer data's next free
                                // auto data index.
                                if (index <= 0)
                                    index = _element.PrintheadData.PrinterData.GetNextAutoDataIndex(-1);
                                // The Maximum is set before the value, so the index is checked
                                // against the printer's count and not against the designer's limit
                                // of 32. The size control below follows the same order.
                                autoDataIndexNumericUpDown.Maximum = printerData.Printer.Configuration.MaxAutoDataCount;
                                GeneralUtility.SetNumericUpDownIntValue(autoDataIndexNumericUpDown, index);

                                autoDataSizeNumericUpDown.Maximum = maxAutoDataSize;
                                GeneralUtility.SetNumericUpDownIntValue(autoDataSizeNumericUpDown, size);

                                autoDataDefaultDataTextBox.MaxLength = size;
                                autoDataDefaultDataTextBox.Text = GeneralUtility.Left(strDefaultData, size);
                            }
                            else
                            {
                                GeneralUtility.ShowError(this, msg);
                                // Falls back to the off option. That radio's own CheckedChanged
                                // comes under the same setting-data guard and does nothing here;
                                // the call after EndSettingData then applies the change.
                                dynaOffRadioButton.Checked = true;
                            }
                        }
                        if (string.IsNullOrEmpty(dbFieldDefaultDataTextBox.Text) && dynaDbFieldRadioButton.Checked)
                        {
                            // Database field text may hold up to 1024 characters. That limit is
                            // used when there is no data source or field name, or when the column
                            // reports a length of zero or less.
                            maxAutoDataSize = 1024;
                            string dbField = _element.DatabaseField;
                            DataSourceModel dataSource = _element.PrintheadData.PrinterData.DataSource;
                            size = maxAutoDataSize;
                            if (dataSource != null && !string.IsNullOrEmpty(dbField))
                            {
                                size = dataSource.GetColumnMaxLength(dbField);
                            }
                            if (size <= 0)
                                size = maxAutoDataSize;
                            dbFieldDefaultDataTextBox.MaxLength = size;
                            // The default text is generated again with false in place of the
                            // earlier true. Line breaks are shown in macro form so they fit in the
                            // single-line box, and GetControlData turns them back.
                            strDefaultData = ElementModel.GenerateDefaultData(_element, false);
                            dbFieldDefaultDataTextBox.Text = TextElementModel.ConvertTextToNewLineMacro(GeneralUtility.Left(strDefaultData, size));
                        }
                    }
                    EndSettingData();
                    // The change is pushed into the element only after the guard is released, so
                    // UpdateElementProperties sees the completed panel.
                    generalUIDataChangedEventHandler(sender, e);
                }
            }
        }

        /// <summary>
        /// Applies a new user data size to the default text box. For example, lowering the size
        /// from 16 to 8 shortens "ABCDEFGHIJ" to "ABCDEFGH" before the element is updated.
        /// </summary>
        private void userDataSizeNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (!IsInSettingData())
            {
                BeginSettingData();
                int maxLength = (int)userDataSizeNumericUpDown.Value;
                userDataDefaultDataTextBox.MaxLength = maxLength;
                // The text is cut explicitly because changing MaxLength leaves existing text
                // untouched. An empty box is skipped.
                if (!string.IsNullOrEmpty(userDataDefaultDataTextBox.Text))
                {
                    userDataDefaultDataTextBox.Text = GeneralUtility.Left(userDataDefaultDataTextBox.Text, maxLength);
                }
                EndSettingData();
                generalUIDataChangedEventHandler(sender, e);
            }
        }

        /// <summary>
        /// Does the same for auto data: it resizes and cuts the auto data default text, then
        /// updates the element. The guard keeps it inactive while the radio handler or
        /// SetControlData sets the size.
        /// </summary>
        private void autoDataSizeNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (!IsInSettingData())
            {
                BeginSettingData();
                int maxLength = (int)autoDataSizeNumericUpDown.Value;
                autoDataDefaultDataTextBox.MaxLength = maxLength;
                if (!string.IsNullOrEmpty(autoDataDefaultDataTextBox.Text))
                {
                    autoDataDefaultDataTextBox.Text = GeneralUtility.Left(autoDataDefaultDataTextBox.Text, maxLength);
                }
                EndSettingData();
                generalUIDataChangedEventHandler(sender, e);
            }
        }

        /// <summary>
        /// Opens the value-list editor only when the element's saved type is already UserData, not
        /// merely when the radio button is checked.
        /// </summary>
        private void userDataDropDownValueButton_Click(object sender, EventArgs e)
        {
            if (_element.ElementType == ElementTypeEnum.UserData)
            {
                using (DataListEditForm editForm = new DataListEditForm())
                {
                    // The editor gets four values in order: the value list, the allow-input flag,
                    // the length and the numeric-only flag. Only the first two are read back and
                    // stored.
                    object[] data = new object[] { _element.GetUserDataValueList(true), _element.UserDataValueAllowInput, _element.UserDataLength, _element.UserDataNumericOnly };
                    editForm.SetData(data);
                    if (editForm.EditDataUI(this))
                    {
                        data = editForm.GetData() as object[];
                        // The batch calls bracket the two property writes so they are applied
                        // together.
                        _element.BeginBatchSetProperties();
                        _element.SetUserDataValueList(data[0] as IList<string>);
                        _element.UserDataValueAllowInput = (bool)data[1];
                        _element.EndBatchSetProperties();
                    }
                }
            }
        }

        /// <summary>
        /// Only when the element's saved type is DatabaseField, this opens the format editor for
        /// the current field. The format string is stored only when the dialog reports success.
        /// </summary>
        private void dbFieldDataFormatButton_Click(object sender, EventArgs e)
        {
            if (_element.ElementType == ElementTypeEnum.DatabaseField)
            {
                using (DBFieldDataFormatForm formatForm = new DBFieldDataFormatForm())
                {
                    formatForm.SetData(_element.DatabaseFieldFormat);
                    if (formatForm.SelectDataUI(this, _element.DatabaseField))
                    {
                        _element.DatabaseFieldFormat = formatForm.GetData() as string;
                    }
                }
            }
        }

        /// <summary>
        /// The text boxes normally commit on Validated, which needs focus to leave. Pressing Return
        /// commits the current text at once.
        /// </summary>
        private void generalTextBoxKeyUpEventHandler(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                generalUIDataChangedEventHandler(sender, e);
            }
        }

        /// <summary>
        /// Every control change ends here. The element is rebuilt from the controls through
        /// UpdateElementProperties.
        /// </summary>
        private void generalUIDataChangedEventHandler(object sender, EventArgs e)
        {
            UpdateElementProperties();
        }

        /// <summary>
        /// This is the base class hook for loading the element into the controls.
        /// </summary>
        protected override void SetDataInternal()
        {
            SetControlData();
        }

        /// <summary>
        /// This is the base class hook for writing the controls back to the element.
        /// </summary>
        protected override void GetDataInternal()
        {
            GetControlData();
        }

        /// <summary>
        /// Sets which options this element can use. Paragraph text elements get neither auto nor
        /// user data, and graphics do not get user data.
        /// </summary>
        protected override void InitializeDataAndControls()
        {
            GraphicElementModel graphic = _element as GraphicElementModel;
            dynaAutoDataRadioButton.Enabled = !(_element is ParaTextElementModel);
            dynaUserDataRadioButton.Enabled = graphic == null && !(_element is ParaTextElementModel);

            // All three panels share the user data panel's position. UpdateUIStatus then shows
            // only the one for the checked type.
            autoDataPanel.Location = dbFieldPanel.Location = userDataPanel.Location;

            // Keep original size applies only to graphics. Trim space can be changed only for
            // elements that are not graphics.
            dbFieldKeepOriginalSizeCheckBox.Visible = graphic != null;
            dbFieldTrimSpaceCheckBox.Enabled = graphic == null;

            dbFieldDataFormatButton.Visible = _element is TextElementModel && Host.Settings.EnableDBFieldFormat;

            MessageModel.PrinterData printerData = _element.PrintheadData.PrinterData;
            // A database field needs all four: an element that is not an Orion graphic, the DB
            // field setting, printer support for PlaceholderCheck, and a data source.
            bool dbFieldSupported = (graphic == null || !graphic.IsOrionGraphic) && Host.Settings.DBFieldSupport
                    && printerData.Printer.IsFeatureSupported(Communication.PrinterFeatureEnum.PlaceholderCheck)
                    && printerData.DataSource != null;
            dynaDbFieldRadioButton.Enabled = dbFieldSupported;
            if (dbFieldSupported)
            {
                XmlSetting columns = printerData.DataSource.GetColumnsInfo(true);
                LoadDatabaseFieldIntoComboBox(dbFieldComboBox, columns, false);
            }
        }

        /// <summary>
        /// Rebuilds the combo box from the column sections. It lists only sections that have an
        /// oriontype value, using their Id, with an optional none item first. It then tries to
        /// restore the earlier selection by its text.
        /// </summary>
        public static void LoadDatabaseFieldIntoComboBox(ComboBox comboBox, XmlSetting columns, bool addNoneItem)
        {
            // The selection is read before Items.Clear, because clearing the items drops the
            // selected item.
            string selectedItem = string.Empty;
            if (comboBox.SelectedItem != null)
                selectedItem = comboBox.SelectedItem as string;
            List<string> items = new List<string>();
            if (addNoneItem)
            {
                items.Add(UIFactory.GetResourceString("ALL_ITEM_NONE"));
            }
            if (columns != null && columns.Sections.Count > 0)
            {
                foreach (PropertyList section in columns.Sections)
                {
                    string strType = section.GetProperty("oriontype");
                    if (!string.IsNullOrEmpty(strType))
                    {
                        items.Add(section.Id);
                    }
                }
            }
            comboBox.Items.Clear();
            comboBox.Items.AddRange(items.ToArray());
            comboBox.Text = selectedItem;
        }

        /// <summary>
        /// Each panel is shown and enabled only when its radio button is both enabled and checked.
        /// With off checked, all three panels are hidden.
        /// </summary>
        protected override void UpdateUIStatus()
        {
            userDataPanel.Visible = userDataPanel.Enabled = dynaUserDataRadioButton.Enabled && dynaUserDataRadioButton.Checked;
            autoDataPanel.Visible = autoDataPanel.Enabled = dynaAutoDataRadioButton.Enabled && dynaAutoDataRadioButton.Checked;
            dbFieldPanel.Visible = dbFieldPanel.Enabled = dynaDbFieldRadioButton.Enabled && dynaDbFieldRadioButton.Checked;
            // The drop-down values button also depends on the EnableUserDataDropDown setting.
            userDataDropDownValueButton.Visible = Host.Settings.EnableUserDataDropDown && dynaUserDataRadioButton.Checked;
        }

        /// <summary>
        /// Errors are reported by throwing. errorCtrl is set first so the caller can point at the
        /// combo box that has no selection.
        /// </summary>
        protected override void ValidateUIDataInternal(bool promptError, ref Control errorCtrl)
        {
            if (dynaDbFieldRadioButton.Checked && dbFieldComboBox.SelectedIndex < 0)
            {
                errorCtrl = dbFieldComboBox;
                throw new Exception("Please select a DB field for this element.");
            }
        }

        /// <summary>
        /// Writes the checked type into the element and calls UpdateElementType. Each branch then
        /// sets its own fields and clears or resets the fields of the other modes, so no settings
        /// left over from an earlier type remain.
        /// </summary>
        protected void GetControlData()
        {
            ElementTypeEnum type = _element.ElementType;
            if (dynaAutoDataRadioButton.Checked) type = ElementTypeEnum.AutoData;
            else if (dynaUserDataRadioButton.Checked) type = ElementTypeEnum.UserData;
            else if (dynaDbFieldRadioButton.Checked) type = ElementTypeEnum.DatabaseField;
            else type = ElementTypeEnum.Static;
            // The type is set and UpdateElementType is called before the branch-specific
            // properties are assigned.
            _element.ElementType = type;
            _element.UpdateElementType();
            if (type == ElementTypeEnum.AutoData)
            {
                _element.AutoDataIndex = (int)autoDataIndexNumericUpDown.Value;
                _element.AutoDataLength = (int)autoDataSizeNumericUpDown.Value;
                _element.UserDataPrompt = string.Empty;
                _element.UserDataDefault = string.Empty;
                _element.UserDataLength = 0;
                _element.UserDataPromptFromOrion = false;
                _element.UserDataAllowBlank = false;
                _element.UserDataNumericOnly = false;
                // DataSource is set to 1 in the database field branch and to -1 in every other
                // branch.
                _element.DataSource = -1;
                _element.DatabaseField = string.Empty;
                _element.Data = TextElementModel.ConvertTextFromNewLineMacro(autoDataDefaultDataTextBox.Text);
                // Choosing auto data turns PreBuild off when the printer data is in one-shot mode
                // or the settings disallow auto data prebuild. Otherwise the flag is left as it
                // was.
                if (_element.PrintheadData.PrinterData.PreBuild)
                {
                    if (_element.PrintheadData.PrinterData.OneShotMode || !Host.Settings.AllowAutoDataPreBuild)
                    {
                        _element.PrintheadData.PrinterData.PreBuild = false;
                    }
                }
            }
            else if (type == ElementTypeEnum.UserData)
            {
                _element.AutoDataIndex = -1;
                _element.AutoDataLength = 0;
                // The prompt is cut to the text box's MaxLength so the stored value matches what
                // the box allows.
                _element.UserDataPrompt = GeneralUtility.Left(userDataPromptTextBox.Text, userDataPromptTextBox.MaxLength);
                _element.UserDataLength = (int)userDataSizeNumericUpDown.Value;
                _element.UserDataPromptFromOrion = userDataPromptFromOrionCheckBox.Checked;
                _element.UserDataAllowBlank = userDataAllowBlankCheckBox.Checked;
                _element.UserDataNumericOnly = userDataNumericOnlyCheckBox.Checked;
                _element.UserDataDefault = TextElementModel.ConvertTextFromNewLineMacro(userDataDefaultDataTextBox.Text);
                // A numeric-only default that holds a non-digit becomes zeros of the same length.
                // For example "12a4" becomes "0000".
                if (_element.UserDataNumericOnly && !GeneralUtility.IsStringAllDigits(_element.UserDataDefault))
                {
                    _element.UserDataDefault = new string('0', _element.UserDataDefault.Length);
                }
                _element.DataSource = -1;
                _element.DatabaseField = string.Empty;
                // For user data, the element's Data is the same as the default value.
                _element.Data = _element.UserDataDefault;
            }
            else if (type == ElementTypeEnum.DatabaseField)
            {
                _element.AutoDataIndex = -1;
                _element.AutoDataLength = 0;
                _element.UserDataPrompt = string.Empty;
                _element.UserDataDefault = string.Empty;
                _element.UserDataLength = 0;
                _element.UserDataPromptFromOrion = true;
                _element.UserDataAllowBlank = false;
                _element.UserDataNumericOnly = false;
                _element.DataSource = 1;
                // When the field has changed and the element has no Data, other elements take the
                // field name as their Data and barcodes take the default text box. In every other
                // case the default text box is used.
                if (_element.DatabaseField != dbFieldComboBox.Text && string.IsNullOrEmpty(_element.Data))
                {
                    if (!(_element is BarcodeElementModel))
                    {
                        _element.Data = dbFieldComboBox.Text;
                    }
                    else
                    {
                        _element.Data = TextElementModel.ConvertTextFromNewLineMacro(dbFieldDefaultDataTextBox.Text);
                    }
                }
                else
                {
                    _element.Data = TextElementModel.ConvertTextFromNewLineMacro(dbFieldDefaultDataTextBox.Text);
                }
                // DatabaseField is assigned only when it differs from the combo box. The
                // comparison above depends on the old value being read first.
                if (_element.DatabaseField != dbFieldComboBox.Text)
                {
                    _element.DatabaseField = dbFieldComboBox.Text;
                }
                _element.DatabaseFieldTrim = dbFieldTrimSpaceCheckBox.Checked;
                // Only graphics store the keep-original-size flag.
                if (_element is GraphicElementModel)
                {
                    GraphicElementModel graphic = _element as GraphicElementModel;
                    graphic.DBFieldKeepOriginalResize = dbFieldKeepOriginalSizeCheckBox.Checked;
                }
            }
            else
            {
                _element.AutoDataIndex = -1;
                _element.AutoDataLength = 0;
                _element.UserDataPrompt = string.Empty;
                _element.UserDataDefault = string.Empty;
                _element.UserDataLength = 0;
                _element.UserDataPromptFromOrion = true;
                _element.UserDataAllowBlank = false;
                _element.UserDataNumericOnly = false;
                _element.DataSource = -1;
                _element.DatabaseField = string.Empty;
                // Static elements keep their current Data and fall back to DefaultData only when
                // Data is empty.
                if (string.IsNullOrEmpty(_element.Data))
                {
                    _element.Data = _element.DefaultData;
                }
            }
        }
        /// <summary>
        /// Loads the element into the controls inside the setting-data guard. Checking a radio
        /// button here does not run the change handler, so each branch fills its panel directly.
        /// </summary>
        protected void SetControlData()
        {
            BeginSettingData();
            switch (_element.ElementType)
            {
                case ElementTypeEnum.UserData:
                    dynaUserDataRadioButton.Checked = true;
                    break;
                case ElementTypeEnum.AutoData:
                    dynaAutoDataRadioButton.Checked = true;
                    break;
                case ElementTypeEnum.DatabaseField:
                    dynaDbFieldRadioButton.Checked = true;
                    break;
                default:
                    dynaOffRadioButton.Checked = true;
                    break;
            }
            int size = 0;
            int maxAutoDataSize = 255;
            GraphicElementModel graphic = _element as GraphicElementModel;
            // Generated once for the auto and user data branches. The database field branch
            // generates it again with false.
            string strDefaultData = ElementModel.GenerateDefaultData(_element, true);
            if (dynaAutoDataRadioButton.Checked)
            {
                MessageModel.PrinterData printerData = _element.PrintheadData.PrinterData;
                maxAutoDataSize = printerData.Printer.Configuration.MaxAutoDataSize;
                if (graphic != null && !graphic.IsOrionGraphic)
                {
                    maxAutoDataSize = printerData.Printer.Configuration.GetIntProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "filename_limit", 105);
                }
                // Uses the same size rules as the radio handler: the stored length, else the full
                // limit for non-Orion graphics, else the Data length above 16, else 16.
                size = _element.AutoDataLength;
                if (size <= 0)
                {
                    if (graphic != null && !graphic.IsOrionGraphic)
                        size = maxAutoDataSize;
                    else if (_element.Data.Length > 16)
                        size = _element.Data.Length;
                    else
                        size = 16;
                }
                autoDataDefaultDataTextBox.MaxLength = size;
                autoDataDefaultDataTextBox.Text = GeneralUtility.Left(strDefaultData, size);

                int index = _element.AutoDataIndex;
                if (index <= 0)
                    index = printerData.GetNextAutoDataIndex(-1);
                autoDataIndexNumericUpDown.Maximum = printerData.Printer.Configuration.MaxAutoDataCount;
                GeneralUtility.SetNumericUpDownIntValue(autoDataIndexNumericUpDown, index);
                autoDataSizeNumericUpDown.Maximum = maxAutoDataSize;
                GeneralUtility.SetNumericUpDownIntValue(autoDataSizeNumericUpDown, size);
            }
            else if (dynaUserDataRadioButton.Checked)
            {
                // A user data size of zero or less comes from the Data length when it exceeds 32,
                // and is 32 otherwise. For example, Data of 50 characters gives 50.
                size = _element.UserDataLength;
                if (size <= 0)
                {
                    if (_element.Data.Length > 32)
                        size = _element.Data.Length;
                    else
                        size = 32;
                }
                string strDefaultPrompt = _element.UserDataPrompt;
                if (string.IsNullOrEmpty(strDefaultPrompt))
                    strDefaultPrompt = ThisUtils.GetResourceString("ORION_USERDATA_PROMPTSTRING", _element.Id);
                userDataPromptTextBox.Text = GeneralUtility.Left(strDefaultPrompt, userDataPromptTextBox.MaxLength);
                userDataDefaultDataTextBox.MaxLength = size;
                userDataDefaultDataTextBox.Text = GeneralUtility.Left(strDefaultData, size);
                // In this branch maxAutoDataSize is still its starting value of 255, so the size
                // control's upper bound is 255.
                userDataSizeNumericUpDown.Maximum = maxAutoDataSize;
                GeneralUtility.SetNumericUpDownIntValue(userDataSizeNumericUpDown, size);
                // The element's prompt-from-Orion value is copied only while the checkbox is
                // enabled. Otherwise the checkbox keeps its current state.
                if (userDataPromptFromOrionCheckBox.Enabled)
                {
                    userDataPromptFromOrionCheckBox.Checked = _element.UserDataPromptFromOrion;
                }
                userDataAllowBlankCheckBox.Checked = _element.UserDataAllowBlank;
                userDataNumericOnlyCheckBox.Checked = _element.UserDataNumericOnly;
            }
            else if (dynaDbFieldRadioButton.Checked)
            {
                maxAutoDataSize = 1024;
                string dbField = _element.DatabaseField;
                DataSourceModel dataSource = _element.PrintheadData.PrinterData.DataSource;
                size = maxAutoDataSize;
                if (dataSource != null && !string.IsNullOrEmpty(dbField))
                {
                    // A known field with a data source uses the column's maximum length. A result
                    // of zero or less falls back to 1024.
                    size = dataSource.GetColumnMaxLength(dbField);
                }
                if (size <= 0)
                    size = maxAutoDataSize;
                dbFieldDefaultDataTextBox.MaxLength = size;
                strDefaultData = ElementModel.GenerateDefaultData(_element, false);
                dbFieldDefaultDataTextBox.Text = TextElementModel.ConvertTextToNewLineMacro(GeneralUtility.Left(strDefaultData, size));

                // Selects the stored field name in the combo box, with -1 passed as the third
                // argument to SetComboBoxSelectedStringValue.
                GeneralUtility.SetComboBoxSelectedStringValue(dbFieldComboBox, dbField, -1);
                dbFieldTrimSpaceCheckBox.Checked = _element.DatabaseFieldTrim;
                dbFieldKeepOriginalSizeCheckBox.Checked = graphic != null && graphic.DBFieldKeepOriginalResize;
                // Only elements that are not graphics can edit the default data for a database
                // field. For graphics the label and box are disabled.
                dbFieldDefaultDataLabel.Enabled = dbFieldDefaultDataTextBox.Enabled = (graphic == null);
            }
            EndSettingData();
        }
    }
}

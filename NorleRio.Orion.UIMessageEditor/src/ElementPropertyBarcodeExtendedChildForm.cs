/*
 * Edits the symbology-specific settings of a barcode element by showing one of six overlaid panels
 * and copying values between its controls and the BarcodeElementModel. The base class's
 * SetDataInternal runs ShowExtendedPanel, which picks the panel and fills its lists, and then
 * SetControlData_Core, which reads the model into the controls. GetDataInternal copies the
 * controls back into the model, choosing by symbology. _barcodeElement and _visiblePanel are the
 * state these steps share, so InitializeDataAndControls must run before either data path. Every
 * value change on the panels' input controls goes to generalUIDataChangedEventHandler.
 */
using System;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using Neodynamic.WinControls.BarcodeProfessional;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using System.Collections.Generic;
using System.Linq;

namespace NorleRio.Orion.UIMessageEditor
{
    public partial class ElementPropertyBarcodeExtendedChildForm : ElementPropertyChildFormBase
    {
        #region Constructors

        public ElementPropertyBarcodeExtendedChildForm()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Fields

        /// <summary>
        /// Typed view of the base class's _element, set in InitializeDataAndControls; null if the
        /// element is not a BarcodeElementModel.
        /// </summary>
        private BarcodeElementModel _barcodeElement = null;
        /// <summary>
        /// Panel chosen by the last ShowExtendedPanel call, or null when the symbology has no
        /// extended settings; SetControlData_Core uses it to decide which controls to fill.
        /// </summary>
        private Panel _visiblePanel = null;

        #endregion Fields

        #region General Call Back

        /// <summary>
        /// Every combo box, check box, numeric box and the file ID text box is wired to this
        /// handler, so any edit on a panel leads to a call to UpdateElementProperties.
        /// </summary>
        private void generalUIDataChangedEventHandler(Object sender, EventArgs e) {
			UpdateElementProperties();
		}

        #endregion General Call Back

        #region Overrides
		
        /// <summary>
        /// Model to controls: picks and prepares the panel, then loads the values.
        /// </summary>
        protected override void SetDataInternal()
        {
			SetControlData();
		}

        /// <summary>
        /// Controls to model: writes only the fields of the current symbology.
        /// </summary>
        protected override void GetDataInternal()
        {
			GetControlData();
		}

        protected override void InitializeDataAndControls()
        {
			// The panels are placed at the origin so that whichever panel ShowExtendedPanel makes
			// visible fills the same area.
			_barcodeElement = _element as BarcodeElementModel;

			// show the panels in appropriate locations
			this.gs1128Panel.Location = this.dataMatrixPanel.Location = this.qrPanel.Location = 
				this.gs1DatabarExpStackedPanel.Location = this.pdf417Panel.Location = this.code128Panel.Location = 
				new System.Drawing.Point(0, 0);

			// consider specific situations

			// code128 force code b
			code128SuppressCodeCCheckBox.Enabled = _element.IsStaticElement(true) || _element.PrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.MultiplePrintHeadVariableDataBarcode); // single printhead or static barcode
		}

		#endregion Overrides
		
		#region Get Set custom logic
		
		/// <summary>
		/// Picks what to write from the model's BarcodeSymbology, not from _visiblePanel, so any
		/// symbology without a case here leaves the model untouched.
		/// </summary>
		protected void GetControlData() {
			var symbology = _barcodeElement.BarcodeSymbology;
            switch (symbology)
            {
                case BarcodeSymbologyEnum.Code128:
                    {
                        // A checked box fixes character set B; unchecked leaves the choice to
                        // Auto.
                        if (code128SuppressCodeCCheckBox.Checked)
                            _barcodeElement.Code128CharacterSet = Neodynamic.WinControls.BarcodeProfessional.Code128.CodeSetB;
                        else
                            _barcodeElement.Code128CharacterSet = Neodynamic.WinControls.BarcodeProfessional.Code128.Auto;

                        break;
                    }
                case BarcodeSymbologyEnum.DataMatrix:
                case BarcodeSymbologyEnum.GS1DataMatrix:
                    {
                        // Combo text is stored as a string, with the XC40 and Auto enum names as
                        // fallbacks when nothing is selected.
                        _barcodeElement.DataMatrixEncodingMode = GeneralUtility.GetComboBoxSelectedStringValue(dataMatrixEncodingComboBox,
                            DataMatrixEncoding.XC40.ToString());
                        _barcodeElement.DataMatrixFormat = GeneralUtility.GetComboBoxSelectedStringValue(dataMatrixFormatComboBox,
                            DataMatrixFormat.Auto.ToString());
                        _barcodeElement.DataMatrixMirror = dataMatrixMirrorCheckBox.Checked;

                        break;
                    }
                case BarcodeSymbologyEnum.GS1128:
                    {
                        // One combo choice becomes three flags; at most one is set, and Standard
                        // clears all three, e.g. ConsSmalls gives false, true, false.
                        var i = (GS1128BarcodeTypeEnum)GeneralUtility.GetStringValueComboBoxSelectedValue(gs1128FormatComboBox, GS1128BarcodeTypeEnum.Standard);
                        _barcodeElement.GS1128PIATS = (i == GS1128BarcodeTypeEnum.PIATS);
                        _barcodeElement.GS1128ConsSmalls = (i == GS1128BarcodeTypeEnum.ConsSmalls);
                        _barcodeElement.GS1128UCC128 = (i == GS1128BarcodeTypeEnum.UCC128);

                        break;
                    }
                case BarcodeSymbologyEnum.SSCC18:
                case BarcodeSymbologyEnum.SCC14:
                case BarcodeSymbologyEnum.EAN14:
                    {
                        // These symbologies share the GS1-128 flags but have no panel for them, so
                        // the flags are cleared each time.
                        _barcodeElement.GS1128PIATS = false;
                        _barcodeElement.GS1128ConsSmalls = false;
                        _barcodeElement.GS1128UCC128 = false;

                        break;
                    }
                case BarcodeSymbologyEnum.PDF417:
                case BarcodeSymbologyEnum.PDF417Truncated:
                case BarcodeSymbologyEnum.MacroPDF417:
                case BarcodeSymbologyEnum.MicroPDF417:
                    {
                        // The numeric boxes hold decimals; the casts drop any fraction.
                        _barcodeElement.PDF417Rows = (int)((pdf417RowsNumericUpDown.Value));
                        _barcodeElement.PDF417Columns = (int)((pdf417ColsNumericUpDown.Value));
                        // Truncated and Micro variants always store true, whatever the hidden
                        // check box holds.
                        if (symbology == BarcodeSymbologyEnum.PDF417Truncated || symbology == BarcodeSymbologyEnum.MicroPDF417)
                            _barcodeElement.PDF417Truncated = true;
                        else
                            _barcodeElement.PDF417Truncated = pdf417TruncateCheckBox.Checked;

                        _barcodeElement.PDF417CompactionType = 
							GeneralUtility.GetComboBoxSelectedStringValue(pdf417EncodingComboBox, Pdf417CompactionType.Auto.ToString());
						
						_barcodeElement.PDF417Version = 
							GeneralUtility.GetComboBoxSelectedStringValue(pdf417VersionComboBox, Neodynamic.WinControls.BarcodeProfessional.MicroPdf417Version.Auto.ToString());

						// The EC combo items carry integer values (see InitializePDF417Panel); 0
						// is used when nothing is selected.
						_barcodeElement.PDF417ECLevel = (int)(GeneralUtility.GetStringValueComboBoxSelectedValue(pdf417ECLevelComboBox,
                            0));

                        // File ID and segment values are written for all four PDF417 variants,
                        // even when ShowExtendedPanel hid their controls.
                        _barcodeElement.PDF417FileID = pdf417FileIDTextBox.Text.Trim();
                        _barcodeElement.PDF417SegmentCount = (int)pdf417SegmentCountNumericUpDown.Value;
                        _barcodeElement.PDF417SegmentIndex = (int)pdf417SegmentIndexNumericUpDown.Value;
                        break;
                    }
                case BarcodeSymbologyEnum.QRCode:
                case BarcodeSymbologyEnum.MicroQRCode:
                case BarcodeSymbologyEnum.GS1QRCode:
                    {
                        // One combo serves both version lists; the value goes to
                        // MicroQRCodeVersion or QRCodeVersion by symbology.
                        var version = (string)(GeneralUtility.GetStringValueComboBoxSelectedValue(qrVersionComboBox,
                            QRCodeVersion.Auto.ToString()));
                        if (symbology == BarcodeSymbologyEnum.MicroQRCode)
                        {
                            _barcodeElement.MicroQRCodeVersion = version;
                        }
                        else
                        {
                            _barcodeElement.QRCodeVersion = version;
                        }

                        // GS1 QR is always stored with Byte encoding; SetControlData_Core disables
                        // the encoding combo for it.
                        if (symbology == BarcodeSymbologyEnum.GS1QRCode)
                            _barcodeElement.QRCodeEncodingMode = QRCodeEncoding.Byte.ToString();
                        else
                            _barcodeElement.QRCodeEncodingMode = GeneralUtility.GetComboBoxSelectedStringValue(qrEncodingComboBox,
                                QRCodeEncoding.Byte.ToString());
                        _barcodeElement.QRCodeECLevel =
                            GeneralUtility.GetComboBoxSelectedStringValue(qrECLevelComboBox, QRCodeErrorCorrectionLevel.M.ToString());

                        break;
                    }
                case BarcodeSymbologyEnum.GS1DataBarExpandedStacked:
                case BarcodeSymbologyEnum.RSSExpandedStacked:
                case BarcodeSymbologyEnum.GS1DataBarExpandedStackedComposite:
                    {
                        // 4 is stored when no segments-per-row item is selected.
                        _barcodeElement.GS1DBExpStackedSegPerRow = GeneralUtility.GetComboBoxSelectedIntValue(gs1DBExpStackedSegPerRowComboBox, 4);
                        break;
                    }
                default:
					break;
            }
		}

		/// <summary>
		/// Panel choice must come first: it fills the combo lists and sets _visiblePanel, which
		/// SetControlData_Core relies on.
		/// </summary>
		protected void SetControlData() {
			this.BeginSettingData();

			// adjust visibility of panels
			ShowExtendedPanel(_barcodeElement);
			SetControlData_Core(_barcodeElement);

			this.EndSettingData();
		}

        /// <summary>
        /// Fills only the controls of _visiblePanel; when no panel applies nothing is loaded.
        /// </summary>
        protected void SetControlData_Core(BarcodeElementModel barcode) {
			if (this.code128Panel == _visiblePanel) {
				// Only CodeSetB checks the box; any other character set shows unchecked.
				code128SuppressCodeCCheckBox.Checked = barcode.Code128CharacterSet == Neodynamic.WinControls.BarcodeProfessional.Code128.CodeSetB;
			} else if (this.dataMatrixPanel == _visiblePanel) {
				// encoding mode
				GeneralUtility.SetComboBoxSelectedStringValue(dataMatrixEncodingComboBox, barcode.DataMatrixEncodingMode, 0);

				// format
				GeneralUtility.SetComboBoxSelectedStringValue(dataMatrixFormatComboBox, barcode.DataMatrixFormat, 0);

				// mirror
				var supportsMirror = barcode.PrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.BarcodeTextDataMirror);
				// Without printer support the box is hidden and shown unchecked, so a later
				// GetControlData stores false for the mirror.
				dataMatrixMirrorCheckBox.Visible = supportsMirror;
				dataMatrixMirrorCheckBox.Checked = supportsMirror && barcode.DataMatrixMirror;
			} else if (this.gs1128Panel == _visiblePanel) {
				// GS1-128 Format
				GS1128BarcodeTypeEnum gs1128BarcodeType = GS1128BarcodeTypeEnum.Standard;
				// Flags are tested in order PIATS, ConsSmalls, UCC128, so if several were set the
				// first one wins.
				if (barcode.GS1128PIATS)
					gs1128BarcodeType = GS1128BarcodeTypeEnum.PIATS;
				else if (barcode.GS1128ConsSmalls)
					gs1128BarcodeType = GS1128BarcodeTypeEnum.ConsSmalls;
				else if (barcode.GS1128UCC128)
					gs1128BarcodeType = GS1128BarcodeTypeEnum.UCC128;

				// The final 0 is passed in case the value is not in the list.
				GeneralUtility.SetStringValueComboBoxSelectedValue(gs1128FormatComboBox, gs1128BarcodeType, 0);
			} else if (this.pdf417Panel == _visiblePanel) {
				// Columns:
				pdf417ColsNumericUpDown.Value = (barcode.PDF417Columns > 0 ? barcode.PDF417Columns : 3);
				// Rows:
				pdf417RowsNumericUpDown.Value = (barcode.PDF417Rows >= 3 && barcode.PDF417Rows <= 90 ? barcode.PDF417Rows : 0);

				// Truncated
				if (barcode.BarcodeSymbology == BarcodeSymbologyEnum.PDF417Truncated || barcode.BarcodeSymbology == BarcodeSymbologyEnum.MicroPDF417)
					pdf417TruncateCheckBox.Checked = true;
				else
					pdf417TruncateCheckBox.Checked = barcode.PDF417Truncated;

				// Type:	    
				GeneralUtility.SetComboBoxSelectedStringValue(pdf417EncodingComboBox, barcode.PDF417CompactionType, 0);

				// Error tolerance:
				GeneralUtility.SetStringValueComboBoxSelectedValue(pdf417ECLevelComboBox, barcode.PDF417ECLevel, 0);

				// The version combo is only loaded for MicroPDF417, the one variant where
				// ShowExtendedPanel makes it visible.
				if (barcode.BarcodeSymbology == BarcodeSymbologyEnum.MicroPDF417) {
					// PDF417 version
					GeneralUtility.SetComboBoxSelectedStringValue(pdf417VersionComboBox, barcode.PDF417Version, 0);
				}

				if (barcode.BarcodeSymbology == BarcodeSymbologyEnum.MacroPDF417 || barcode.BarcodeSymbology == BarcodeSymbologyEnum.MicroPDF417) {
					// Only Macro and Micro variants load these fields; for the others the controls
					// keep earlier values and stay hidden.
					pdf417FileIDTextBox.Text = barcode.PDF417FileID;
					// Segment count is set before the index so the index maximum can follow it: a
					// count of 5 gives a maximum index of 4.
					GeneralUtility.SetNumericUpDownIntValue(pdf417SegmentCountNumericUpDown, barcode.PDF417SegmentCount);
					pdf417SegmentIndexNumericUpDown.Maximum = pdf417SegmentCountNumericUpDown.Value - 1;
					GeneralUtility.SetNumericUpDownIntValue(pdf417SegmentIndexNumericUpDown, barcode.PDF417SegmentIndex);
				}
			} else if (this.qrPanel == _visiblePanel) {
				// For GS1 QR the stored mode is replaced by Byte before display, matching what
				// GetControlData writes.
				var encodingMode = barcode.QRCodeEncodingMode;

				// encoding mode
				if (barcode.BarcodeSymbology == BarcodeSymbologyEnum.GS1QRCode)
					encodingMode = QRCodeEncoding.Byte.ToString();
				GeneralUtility.SetComboBoxSelectedStringValue(qrEncodingComboBox, encodingMode, 0);
				// Label and combo are disabled together for GS1 QR, where the encoding is fixed.
				qrEncodingLabel.Enabled = qrEncodingComboBox.Enabled = (barcode.BarcodeSymbology != BarcodeSymbologyEnum.GS1QRCode);

				// ec level
				GeneralUtility.SetComboBoxSelectedStringValue(qrECLevelComboBox, barcode.QRCodeECLevel, 0);

				// version
				if (barcode.BarcodeSymbology == BarcodeSymbologyEnum.MicroQRCode)
					GeneralUtility.SetStringValueComboBoxSelectedValue(qrVersionComboBox, barcode.MicroQRCodeVersion, 0);
				else
					GeneralUtility.SetStringValueComboBoxSelectedValue(qrVersionComboBox, barcode.QRCodeVersion, 0);
			} else if (this.gs1DatabarExpStackedPanel == _visiblePanel) {
				// Segments-per-row items are integers 2 to 20 in steps of 2 (see
				// InitializeGS1DatabarExpandedStackedPanel).
				GeneralUtility.SetComboBoxSelectedIntValue(gs1DBExpStackedSegPerRowComboBox, barcode.GS1DBExpStackedSegPerRow, false);
			}
		}
		
		/// <summary>
		/// Resets _visiblePanel, then sets it and fills that panel's lists according to the
		/// symbology.
		/// </summary>
		protected void ShowExtendedPanel(BarcodeElementModel barcode) {
			this._visiblePanel = null;
            switch (barcode.BarcodeSymbology)
            {
                case BarcodeSymbologyEnum.Code128:
                    _visiblePanel = this.code128Panel;
                    break;
                case BarcodeSymbologyEnum.GS1128:
                    _visiblePanel = this.gs1128Panel;
					InitializeGS1128Panel();
                    break;
                case BarcodeSymbologyEnum.DataMatrix:
                case BarcodeSymbologyEnum.GS1DataMatrix:
                    _visiblePanel = this.dataMatrixPanel;
					InitializeDataMatrixPanel(barcode);
                    break;
                case BarcodeSymbologyEnum.PDF417:
                case BarcodeSymbologyEnum.PDF417Truncated:
                case BarcodeSymbologyEnum.MacroPDF417:
                case BarcodeSymbologyEnum.MicroPDF417:
                    _visiblePanel = this.pdf417Panel;

					// Fills the lists once, before the visibility of the child controls is
					// adjusted.
					InitializePDF417Panel();

                    //adjust the visibility of the children elements                   
                    bool macroOrMicro = barcode.BarcodeSymbology == BarcodeSymbologyEnum.MacroPDF417 || barcode.BarcodeSymbology == BarcodeSymbologyEnum.MicroPDF417;
                    // For Truncated and Micro the truncation is implied, so the check box is
                    // hidden and forced on.
                    bool truncatedOrMicro = barcode.BarcodeSymbology == BarcodeSymbologyEnum.PDF417Truncated || barcode.BarcodeSymbology == BarcodeSymbologyEnum.MicroPDF417;
                    // File ID and segment controls appear only for Macro and Micro PDF417.
                    pdf417FileIDLabel.Visible = pdf417FileIDTextBox.Visible = pdf417SegmentIndexLabel.Visible = pdf417SegmentIndexNumericUpDown.Visible =
                        pdf417SegmentCountLabel.Visible = pdf417SegmentCountNumericUpDown.Visible =
                        macroOrMicro;

					// MicroPDF417 hides rows, columns and EC level and shows the version combo in
					// their place.
					pdf417ColsNumericUpDown.Visible = pdf417ColsLabel.Visible = pdf417RowsLabel.Visible =
						pdf417RowsNumericUpDown.Visible = pdf417ECLevelComboBox.Visible = pdf417ECLevelLabel.Visible = 
						barcode.BarcodeSymbology != BarcodeSymbologyEnum.MicroPDF417;

                    // the version applies to MicroPDF417 only
                    pdf417VersionComboBox.Visible = pdf417VersionLabel.Visible = barcode.BarcodeSymbology == BarcodeSymbologyEnum.MicroPDF417;
                    pdf417TruncateCheckBox.Visible = !(truncatedOrMicro);
                    pdf417TruncateCheckBox.Checked = truncatedOrMicro;
                    break;
				case BarcodeSymbologyEnum.MicroQRCode:
				case BarcodeSymbologyEnum.QRCode:
				case BarcodeSymbologyEnum.GS1QRCode:
					_visiblePanel = this.qrPanel;
					InitializeQRPanel(barcode);
					break;
				case BarcodeSymbologyEnum.GS1DataBarExpandedStacked:
				case BarcodeSymbologyEnum.RSSExpandedStacked:
				case BarcodeSymbologyEnum.GS1DataBarExpandedStackedComposite:
					_visiblePanel = this.gs1DatabarExpStackedPanel;
					InitializeGS1DatabarExpandedStackedPanel();
					break;
				default:
					break;
            }

			// Every panel is shown and enabled only when it is the chosen one, so a stale panel
			// from an earlier element is hidden.
			Panel[] panelArray = new Panel[]{
				this.code128Panel, this.gs1128Panel, this.dataMatrixPanel, this.qrPanel, this.pdf417Panel, this.gs1DatabarExpStackedPanel
			};
			foreach (var p in panelArray) {
				p.Enabled = p.Visible = (_visiblePanel == p);
			}
			// With no match, e.g. for EAN14, the first panel (code128Panel) is made visible but
			// stays disabled from the loop above.
			if (_visiblePanel == null) {	// show the first panel when no panel applies
				panelArray[0].Visible = true;
			}
        }

		/// <summary>
		/// The four GS1-128 types are loaded once, on the first call; later calls reuse the filled
		/// list.
		/// </summary>
		protected void InitializeGS1128Panel() {
			if (gs1128FormatComboBox.Items.Count == 0) {
				GS1128BarcodeTypeEnum[] appIndicatorsSymbologiesValues = new GS1128BarcodeTypeEnum[]{
					GS1128BarcodeTypeEnum.Standard,
					GS1128BarcodeTypeEnum.PIATS,
					GS1128BarcodeTypeEnum.ConsSmalls,
					GS1128BarcodeTypeEnum.UCC128
				};
				// Keys pair with the values above by index, so both arrays must keep the same
				// order and length.
				string[] l10nKeyArray = new string[]{
					"ORION_BARCODE_GS1128_STANDARD",
					"ORION_BARCODE_GS1128_PIATS",
					"ORION_BARCODE_GS1128_CONSSMALLS",
					"ORION_BARCODE_GS1128_UCC128"
				};
				List<StringValueComboBoxItem> items = new List<StringValueComboBoxItem>();
				for (int i = 0; i < appIndicatorsSymbologiesValues.Length; i++) {
					StringValueComboBoxItem symbologyItem = new StringValueComboBoxItem(ThisUtils.GetResourceString(l10nKeyArray[i]), appIndicatorsSymbologiesValues[i]);
					items.Add(symbologyItem);
				}
				GeneralUtility.LoadComboBoxStringValueList(
					this.gs1128FormatComboBox,
					items, false, true);
			}
		}
		/// <summary>
		/// Unlike the other panels, the EC level and version lists are adjusted on every call,
		/// because QR and Micro QR need different items.
		/// </summary>
		protected void InitializeQRPanel(BarcodeElementModel barcode) {
			List<StringValueComboBoxItem> items = new List<StringValueComboBoxItem>();
			var isMicroQR = (barcode.BarcodeSymbology == BarcodeSymbologyEnum.MicroQRCode);
			
			// encoding mode
			if (qrEncodingComboBox.Items.Count == 0) {
				GeneralUtility.LoadComboBoxEnumList(this.qrEncodingComboBox, typeof(QRCodeEncoding), false, true);
			}
			
			// ec level
			if (qrECLevelComboBox.Items.Count == 0) {
				GeneralUtility.LoadComboBoxEnumList(this.qrECLevelComboBox, typeof(QRCodeErrorCorrectionLevel), false, true);
			}
			// Level H is taken out for Micro QR and put back for other QR symbologies; the
			// selection then goes back to the first item.
			var levelH = QRCodeErrorCorrectionLevel.H.ToString();
			var isLevelHInList = qrECLevelComboBox.Items.Contains(levelH);
			if (isMicroQR && isLevelHInList) {
				qrECLevelComboBox.Items.Remove(levelH);
			} else if (!isMicroQR && !isLevelHInList) {
				qrECLevelComboBox.Items.Add(levelH);
			}
			qrECLevelComboBox.SelectedIndex = 0;
			
			// version
			var jetCount = 0;
			// jetCount is how many narrow bars fit in the printhead's jets, e.g. 128 jets / 2 =
			// 64.
			if (barcode != null)
				jetCount = barcode.PrintheadData.Jets / barcode.BarcodeNarrowBar;
			var versionValueList = Enum.GetValues(isMicroQR ? typeof(MicroQRCodeVersion) : typeof(QRCodeVersion)).Cast<int>().ToList();
			// Walks from the highest version down and never visits index 0.
			for (int i = versionValueList.Count - 1; i > 0; i--) {	// the last value (i == 0) is "Auto"
				// 1. filter the versions by jet count
				var itemValue = versionValueList[i];	// the version
				if (isMicroQR) {	// MicroQR: https://zh.wikipedia.org/wiki/QR%E7%A0%81
					// A Micro QR version v has a side of 9 + 2v modules, e.g. v = 4 gives 17; the
					// test only applies when jetCount is positive.
					if (9 + itemValue * 2 > jetCount && jetCount > 0)
						versionValueList.Remove(i);
				} else {	// QR: https://zh.wikipedia.org/wiki/QR%E7%A0%81
					// A QR version v has a side of 17 + 4v modules; with 64 jets, v = 12 gives 65
					// > 64, so Remove is called, while v = 11 gives 61 and passes.
					if (17 + itemValue * 4 > jetCount && jetCount > 0)
						versionValueList.Remove(i);
				}
			}
			
			// reset the value list only when the list is changed
			if (qrVersionComboBox.Items.Count != versionValueList.Count) {
				// The list is only rebuilt when the item count differs, so it stays as it is when
				// a new element gives the same count.
				items.Clear();
				// merge the 'Auto' from enum
				string versionDesc = null;
				foreach (var itemValue in versionValueList) {
					if (isMicroQR) {
						if (itemValue == 0)
							versionDesc = MicroQRCodeVersion.Auto.ToString();
						else
							versionDesc = string.Format("{0} - {1}", itemValue.ToString(), string.Format("{0}X{0}", 9 + itemValue * 2));
					} else {
						if (itemValue == 0)
							versionDesc = QRCodeVersion.Auto.ToString();
						else
							versionDesc = string.Format("{0} - {1}", itemValue.ToString(), string.Format("{0}X{0}", 17 + itemValue * 4));
					}
					
					var versionItem = new StringValueComboBoxItem();
					versionItem.Desc = versionDesc;
					// The stored value is the enum name, which is what GetControlData writes into
					// the model.
					if (isMicroQR)
						versionItem.Value = ((MicroQRCodeVersion)itemValue).ToString();
					else
						versionItem.Value = ((QRCodeVersion)itemValue).ToString();
					items.Add(versionItem);
				}
				GeneralUtility.LoadComboBoxStringValueList(
					this.qrVersionComboBox,
					items, true, true, -1);
			}
		}
		protected void InitializeDataMatrixPanel(BarcodeElementModel barcode) {
			// encoding mode
			if (dataMatrixEncodingComboBox.Items.Count == 0) {
				GeneralUtility.LoadComboBoxEnumList(this.dataMatrixEncodingComboBox, typeof(DataMatrixEncoding), false, true);
			}
			
			// format
			var isStatic = barcode != null && barcode.IsStaticElement(false);
			var formatItemList = DataMatrixHelper.GenerateDataMatrixFormatList(isStatic, barcode.PrintheadData.PrinterData.Printer);
			// The format list is replaced and its selection reset to the first item only when the
			// item count changes.
			if (dataMatrixFormatComboBox.Items.Count != formatItemList.Length) {
				dataMatrixFormatComboBox.Items.Clear();
				dataMatrixFormatComboBox.Items.AddRange(formatItemList);
				dataMatrixFormatComboBox.SelectedIndex = 0;
			}
		}
		/// <summary>
		/// The three lists are filled once, on the first call.
		/// </summary>
		protected void InitializePDF417Panel() {
			if (pdf417EncodingComboBox.Items.Count == 0) {
				GeneralUtility.LoadComboBoxEnumList(this.pdf417EncodingComboBox, typeof(Pdf417CompactionType), false, true);
			}
			if (pdf417VersionComboBox.Items.Count == 0) {
				GeneralUtility.LoadComboBoxEnumList(this.pdf417VersionComboBox, typeof(MicroPdf417Version), false, true);
			}
			if (pdf417ECLevelComboBox.Items.Count == 0) {
				List<StringValueComboBoxItem> items = new List<StringValueComboBoxItem>();
                foreach (Pdf417ErrorCorrection ec in Enum.GetValues(typeof(Pdf417ErrorCorrection)))
                {
					// Each item shows the enum name and carries its integer value, which
					// GetControlData reads back as PDF417ECLevel.
					items.Add(new StringValueComboBoxItem(ec.ToString(), (int)ec));
				}
				GeneralUtility.LoadComboBoxStringValueList(
					this.pdf417ECLevelComboBox,
					items, false, true);
			}
		}
		protected void InitializeGS1DatabarExpandedStackedPanel() {
			if (gs1DBExpStackedSegPerRowComboBox.Items.Count == 0) {
				List<int> versionValueList = new List<int>();
				// GS1 data bar has segments per row:
				for (var i = 2; i <= 20; i += 2)
					versionValueList.Add(i);
				GeneralUtility.LoadComboBoxIntValueList(
					this.gs1DBExpStackedSegPerRowComboBox,
					versionValueList.ToArray(),
					false, true, 1);
			}
		}

		#endregion Get Set custom logic
    }
}

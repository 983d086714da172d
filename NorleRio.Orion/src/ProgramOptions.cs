/*
 * Holds the control fields and working state of the program options dialog, plus two helpers that
 * read and set a font choice in a combo box filled with FontItem objects. The controls are spread
 * over general, communication, message, appearance, security and tools tab pages. Parallel arrays
 * map barcode text positions to their description ids, and further arrays hold the width and ratio
 * choices. Both constructors run InitializeComponent first. The one taking an AppUpdateChecker
 * chains to the default constructor, so the controls exist before the checker is stored. Callers
 * can read ForceRestart, but only this class or a subclass can set it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1Ribbon;
using IPAddressControlLib;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Timers;
using NorleRio.Orion.UISquidCheckLog;
using NorleRio.Orion.UIOperatorTablet;
using NorleRio.Orion.UIDbMessageServer;
using NorleRio.Orion.UIAutoDataServer;
using NorleRio.Orion.UIRESTApiServer;

namespace NorleRio.Orion
{
    internal partial class ProgramOptions : OrionFormBase
    {
        /// <summary>
        /// Kept as a named constant so this two-character marker text is defined in one place
        /// rather than repeated as a literal.
        /// </summary>
        private const string PZFontBitmapFontTypePrefix = "* ";

        /// <summary>
        /// Each combo box in the barcode defaults group is paired with the label that captions it,
        /// and both are declared next to each other.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox_SpreadFactor;
        private System.Windows.Forms.Label label_SpreadFactor;
        private System.Windows.Forms.ComboBox comboBox_Ratio;
        private System.Windows.Forms.Label label_Ratio;
        private System.Windows.Forms.ComboBox comboBox_NarrowBarWidth;
        private System.Windows.Forms.Label label_NarrowBarWidth;
        private System.Windows.Forms.ComboBox comboBox_HumanReadableJustification;
        private System.Windows.Forms.Label label_HumanReadableJustification;
        private System.Windows.Forms.ComboBox comboBox_HumanReadableHeight;
        private System.Windows.Forms.Label label_HumanReadableHeight;
        private System.Windows.Forms.ComboBox comboBox_BarcodeHeight;
        private System.Windows.Forms.Label label_BarcodeHeight;
        private System.Windows.Forms.ComboBox comboBox_BarcodeSymbology;
        private System.Windows.Forms.GroupBox groupBox_BarcodeDefaults;
        private System.Windows.Forms.Label label_BarcodeSymbology;
        /// <summary>
        /// The width and height combo boxes for PZ text defaults sit with their labels; the font
        /// type combo for PZ is declared just after them.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox_PZFontWidth;
        private System.Windows.Forms.Label label_PZFontWidth;
        private System.Windows.Forms.ComboBox comboBox_PZFontHeight;
        private System.Windows.Forms.GroupBox groupBox_PZTextDefaults;
        private System.Windows.Forms.Label label_PZFontHeight;
        private System.Windows.Forms.ComboBox comboBox_PZFontType;
        /// <summary>
        /// The DOD and CIJ groups each hold their own font type combo box, which
        /// GetComboBoxSelectedFont and SetComboBoxSelectedFont read and set in the same way as the
        /// PZ one.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox_DODFontType;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.GroupBox groupBox_FileStorage;
        private System.Windows.Forms.Button button_Export;
        private System.Windows.Forms.Button button_Import;
        private System.Windows.Forms.TextBox textBox_AlternatePath;
        private System.Windows.Forms.RadioButton radioButton_Alternate;
        private System.Windows.Forms.RadioButton radioButton_Default;
        private System.Windows.Forms.Button button_Browse;
        private System.Windows.Forms.Button button_CheckForUpdates;
        private System.Windows.Forms.GroupBox groupBox_CommDefaults;
        private System.Windows.Forms.Label label_UDPGroup;
        private System.Windows.Forms.Label label_TCPPort;
        private System.Windows.Forms.CheckBox checkBox_LogCommunicationData;
        /// <summary>
        /// The UDP group address is entered through an IPAddressControl from IPAddressControlLib
        /// rather than a plain text box, so the address is typed in separate fields.
        /// </summary>
        private IPAddressControlLib.IPAddressControl ipAddressControl_UDPGroup;
        private System.Windows.Forms.Label label_UDPPort;
        private System.Windows.Forms.GroupBox groupBox_Message;
        private System.Windows.Forms.CheckBox checkBox_AlwaysDelete;
        private System.Windows.Forms.CheckBox checkBox_CustomizedUDPSettings;
        private System.Windows.Forms.CheckBox checkBox_MidnightAs2400;
        private System.Windows.Forms.ComboBox comboBox_UDPInterfaceCard;
        private System.Windows.Forms.Label label_UDPInterfaceCard;
        private System.Windows.Forms.GroupBox groupBox_DODTextDefaults;
        private System.Windows.Forms.Label label_MessageView;
        private System.Windows.Forms.ComboBox comboBox_MessageView;
        private System.Windows.Forms.CheckBox checkBox_SelectAllMessages;
        /// <summary>
        /// One TabControl holds the option pages; the security and tools pages are declared further
        /// down with their own controls.
        /// </summary>
        private System.Windows.Forms.TabControl optionTabControl;
        private System.Windows.Forms.TabPage generalTabPage;
        private System.Windows.Forms.TabPage communicationTabPage;
        private System.Windows.Forms.TabPage messageTabPage;
        private System.Windows.Forms.TabPage appearanceTabPage;
        private System.Windows.Forms.Label themeLabel;
        private System.Windows.Forms.ComboBox presetComboBox;
        private System.Windows.Forms.GroupBox workspaceGroupBox;
        private System.Windows.Forms.ComboBox ribbonStyleComboBox;
        private System.Windows.Forms.Label ribbonStyleLabel;
        private System.Windows.Forms.GroupBox elementColorGroupBox;
        private System.Windows.Forms.Label graphicElementColorLabel;
        private System.Windows.Forms.Label shiftElementColorLabel;
        private System.Windows.Forms.Label datetimeElementColorLabel;
        private System.Windows.Forms.Label counterElementColorLabel;
        private System.Windows.Forms.Label textElementColorLabel;
        private System.Windows.Forms.Label databaseFieldElementColorLabel;
        private System.Windows.Forms.Label autoDataElementColorLabel;
        private System.Windows.Forms.Label userDataElementColorLabel;
        private System.Windows.Forms.Label bmpBarcodeElementColorLabel;
        private System.Windows.Forms.Label barcodeElementColorLabel;
        private System.Windows.Forms.Label lockedElementColorLabel;
        private System.Windows.Forms.Label notToPrintElementColorLabel;
        private System.Windows.Forms.Label inkjetPrintheadLabel;
        private System.Windows.Forms.Label substrateLabel;
        private System.Windows.Forms.Label gridLineLabel;
        private System.Windows.Forms.Label dodPrintheadLabel;
        private System.Windows.Forms.Label backgroundLabel;
        /// <summary>
        /// Each alpha NumericUpDown in the appearance tab sits beside a color label for the same
        /// drawing element, such as the highlight lane, printhead lane or substrate.
        /// </summary>
        private System.Windows.Forms.NumericUpDown highlightLaneAlphaUpDown;
        private System.Windows.Forms.NumericUpDown printheadLaneAlphaUpDown;
        private System.Windows.Forms.NumericUpDown dodPrintheadAlphaUpDown;
        private System.Windows.Forms.NumericUpDown inkjetPrintheadAlphaUpDown;
        private System.Windows.Forms.Label printheadLaneLabel;
        private System.Windows.Forms.NumericUpDown substrateAlphaUpDown;
        private System.Windows.Forms.Label highlightLaneLabel;
        /// <summary>
        /// A single ColorDialog instance is shared by every color label on the appearance tab
        /// rather than one dialog per element.
        /// </summary>
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.NumericUpDown backgroundAlphaUpDown;
        private System.Windows.Forms.NumericUpDown gridLineAlphaUpDown;
        private System.Windows.Forms.Label printheadLineLabel;
        private System.Windows.Forms.NumericUpDown printheadLineAlphaUpDown;
        private System.Windows.Forms.Label alphaLabel;
        private System.Windows.Forms.Label colorLabel;
        private System.Windows.Forms.Label clickToChangeLabel;
        private System.Windows.Forms.GroupBox groupBox_Log;
        private System.Windows.Forms.Label Label_UDPInterfaceCardTip;
        private System.Windows.Forms.Button button_ExportToUSB;
        private System.Windows.Forms.CheckBox checkBox_RefreshPrinterList;
        /// <summary>
        /// The TCP and UDP ports use NumericUpDown controls, so the entry is always a number within
        /// the control's Minimum and Maximum.
        /// </summary>
        private System.Windows.Forms.NumericUpDown upDown_TcpPort;
        private System.Windows.Forms.NumericUpDown upDown_UDPPort;
        private System.Windows.Forms.Label clickToChangeLabel2;
        private System.Windows.Forms.ComboBox syncMessageComboBox;
        private System.Windows.Forms.Label syncMessageLabel;
        private System.Windows.Forms.CheckBox scanIPCheckBox;
        private System.Windows.Forms.Label endIPAddressLabel;
        /// <summary>
        /// The scan range start is a full IP address control, while the end is a NumericUpDown
        /// shown next to a prefix label rather than a second address control.
        /// </summary>
        private IPAddressControlLib.IPAddressControl startIPAddressControl;
        private System.Windows.Forms.Label startIPAddressLabel;
        private System.Windows.Forms.Label endIPAddressPrefixLabel;
        private System.Windows.Forms.NumericUpDown endIPAddressNumericUpDown;
        /// <summary>
        /// Extra addresses are typed as free text in this box, alongside the start and end range
        /// controls above it.
        /// </summary>
        private System.Windows.Forms.TextBox extraIPsTextBox;
        private System.Windows.Forms.Label extraIPsLabel;
        private System.Windows.Forms.Button timtoutButton;
        private System.Windows.Forms.Label rasterModeLabel;
        private System.Windows.Forms.NumericUpDown rasterModeNumericUpDown;
        private System.Windows.Forms.CheckBox checkBox_FtpUsePassive;
        private System.Windows.Forms.GroupBox groupBox_CIJTextDefaults;
        private System.Windows.Forms.ComboBox comboBox_CIJFontType;
        private System.Windows.Forms.ComboBox comboBox_CIJRasterMode;
        private System.Windows.Forms.Label label_CIJRasterMode;
        private System.Windows.Forms.CheckBox checkBox_EnableSecurityMode;
        private System.Windows.Forms.Button button_UserMgmt;
        private System.Windows.Forms.CheckBox checkBox_includeAllCommands;
        private System.Windows.Forms.Button deleteLogFilesButton;
        private System.Windows.Forms.GroupBox groupBox_Transfer;
        private System.Windows.Forms.TabPage securityTabPage;
        private System.Windows.Forms.Label autoZoomModeLabel;
        private System.Windows.Forms.ComboBox autoZoomModeComboBox;
        private System.Windows.Forms.CheckBox checkBox_SkipPrinterVersionCheck;
        private System.Windows.Forms.CheckBox checkBox_SendMessageAutoCloseTime;
        private System.Windows.Forms.CheckBox checkBox_KeepOriginalGraphicSize;
        private System.Windows.Forms.CheckBox checkBox_CheckUpdatesOnStartup;
        private System.Windows.Forms.CheckBox checkBox_CIJAutoTrimLeadingSpace;
        private System.Windows.Forms.TabPage toolsTabPage;
        private System.Windows.Forms.Button createOpModeRecoveryButton;
        private System.Windows.Forms.GroupBox toolsGroupBox;
        private System.Windows.Forms.CheckBox trackCounterInfoCheckBox;
        /// <summary>
        /// The row count for the database preview is entered through a NumericUpDown, which keeps
        /// it within the control's configured bounds.
        /// </summary>
        private System.Windows.Forms.NumericUpDown NumericUpDown_DatabasePreviewRows;
        private System.Windows.Forms.Label Label_DatabasePreviewRows;
        private System.Windows.Forms.CheckBox checkBox_EmailWithOutlook;
        private System.Windows.Forms.CheckBox autoStartStopOpModeCheckBox;
        private System.Windows.Forms.GroupBox loginControlGroupBox;
        private System.Windows.Forms.Label lockoutTimeLabel;
        private System.Windows.Forms.Label maxRetriesBeforeLockoutLabel;
        /// <summary>
        /// The lockout time and the retry count are numeric inputs shown with enbaleLockoutCheckBox
        /// in the login control group.
        /// </summary>
        private System.Windows.Forms.NumericUpDown lockoutTimeNumericUpDown;
        private System.Windows.Forms.NumericUpDown maxRetriesBeforeLockoutNumericUpDown;
        private System.Windows.Forms.CheckBox enbaleLockoutCheckBox;
        private System.Windows.Forms.CheckBox checkBox_SkipBarcodeErrorMsg;
        private System.Windows.Forms.CheckBox fastUpdateTabletProdCounterCheckBox;
        private System.Windows.Forms.CheckBox checkBox_UserSelectImportHeadMapping;
        private System.Windows.Forms.CheckBox checkBox_DpiCorrection;
        private System.Windows.Forms.GroupBox sendMessageGroupBox;
        private System.Windows.Forms.CheckBox checkBox_NotPrintOnSending;
        private System.Windows.Forms.CheckBox checkBox_NoPreviewFile;
        private System.Windows.Forms.Button genNativeFontFromBmpsButton;
        private System.Windows.Forms.Button testFeaturesButton;
        private System.Windows.Forms.Button showHideOptionDialogButton;
        private System.Windows.Forms.GroupBox syncPrinterTimeGroupBox;
        private System.Windows.Forms.Button syncPrinterTimeButton;
        private System.Windows.Forms.CheckBox checkBox_AutoSyncPrinterTime;
        private System.Windows.Forms.CheckBox checkBox_GS1DataStrictValidation;
        private System.Windows.Forms.CheckBox checkBox_DbBlobField;
        private System.Windows.Forms.CheckBox useLocalServerSettingCheckBox;

        /// <summary>
        /// Backing field for ForceRestart; it starts false and changes only through the protected
        /// setter.
        /// </summary>
        private bool _forceRestart;
        /// <summary>
        /// Ten width choices held as display strings, from ".5" up to "9", so they can be shown in
        /// a combo box without formatting.
        /// </summary>
        private string[] PZFontWidthValues = new string[] { ".5", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
        /// <summary>
        /// Parallel to BarcodeTextPositionDescriptionId: entry i here matches entry i there. For
        /// example, index 2 is BelowLeft and pairs with "BARCODE_TEXTPOS_BELOWLEFT", so both arrays
        /// must be reordered or extended together.
        /// </summary>
        private BarcodeTextPositionEnum[] BarcodeTextPositionValues = new BarcodeTextPositionEnum[]
        {
            BarcodeTextPositionEnum.None,
            BarcodeTextPositionEnum.BelowCenter,
            BarcodeTextPositionEnum.BelowLeft,
            BarcodeTextPositionEnum.BelowRight
        };
        /// <summary>
        /// Four description ids, one for each of the four enum values above and in the same order.
        /// </summary>
        private string[] BarcodeTextPositionDescriptionId = new string[] { "BARCODE_TEXTPOS_NONE", "BARCODE_TEXTPOS_BELOWCENTER", "BARCODE_TEXTPOS_BELOWLEFT", "BARCODE_TEXTPOS_BELOWRIGHT" };
        /// <summary>
        /// Three barcode ratio choices stored as doubles: 2, 2.5 and 3.
        /// </summary>
        private double[] BarcodeRatioValues = new double[] { 2d, 2.5, 3d };
        /// <summary>
        /// Created at construction, so the field is never null when the dialog first uses it.
        /// </summary>
        private XmlSetting _colorPreset = new XmlSetting();
        /// <summary>
        /// Starts as null, meaning no paint theme has been picked yet.
        /// </summary>
        private PaintTheme _selectedPaintTheme = null;
        /// <summary>
        /// Starts false; a flag that can mark when the form is filling its controls during load.
        /// </summary>
        private bool bFormLoading = false;
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        private string startingPath = "";
        /// <summary>
        /// Starts false; a flag that can mark when the security mode change is in progress.
        /// </summary>
        private bool _inEnableSecurityModeProcess = false;
        /// <summary>
        /// Created empty at construction, so it is never null before timeout properties are added.
        /// </summary>
        private PropertyList _communicationTimeoutProps = new PropertyList();
        /// <summary>
        /// Stays null when the dialog is built with the parameterless constructor; only the
        /// AppUpdateChecker constructor sets it.
        /// </summary>
        private AppUpdateChecker _appUpdateChecker = null;
        /// <summary>
        /// Starts null; a container for components that InitializeComponent may create.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds all the controls through InitializeComponent; no update checker is stored, so
        /// _appUpdateChecker stays null.
        /// </summary>
        public ProgramOptions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the default constructor so the controls already exist when the checker
        /// reference is stored.
        /// </summary>
        public ProgramOptions(AppUpdateChecker appUpdateChecker)
            : this()
        {
            _appUpdateChecker = appUpdateChecker;
        }

        /// <summary>
        /// Callers read whether a restart is required after the dialog; only this class or a
        /// derived one can set it.
        /// </summary>
        public bool ForceRestart
        {
            get { return _forceRestart; }
            protected set { _forceRestart = value; }
        }

        /// <summary>
        /// Returns the font file name of the selected FontItem, not its display text. The "as" cast
        /// gives null when nothing is selected or when the selected item is not a FontItem, and
        /// null is returned in both cases.
        /// </summary>
        private string GetComboBoxSelectedFont(ComboBox comboBox)
        {
            FontItem fontItem = comboBox.SelectedItem as FontItem;
            if (fontItem != null)
            {
                return fontItem.Font.FontFileName;
            }
            return null;
        }

        /// <summary>
        /// Selects the first item whose font file name matches fontFileName, ignoring case, so
        /// "ABC.fnt" matches "abc.FNT". fontFileName must not be null, because Equals is called on
        /// it. The foreach casts every item to FontItem, so the list may hold only FontItem entries
        /// or nulls, and null entries are skipped. If nothing matches, the current selection is
        /// left as it is.
        /// </summary>
        private void SetComboBoxSelectedFont(ComboBox comboBox, string fontFileName, bool selectFirstIfNotFound)
        {
            foreach (FontItem fontItem in comboBox.Items)
            {
                if (fontItem != null && fontFileName.Equals(fontItem.Font.FontFileName, StringComparison.OrdinalIgnoreCase))
                {
                    comboBox.SelectedItem = fontItem;
                    break;
                }
            }
            // The fallback applies only when nothing is selected at all. If the box already had
            // item 3 selected and no name matched, item 3 stays selected even when
            // selectFirstIfNotFound is true. On an empty list nothing is selected and the method
            // returns quietly.
            if (selectFirstIfNotFound && comboBox.SelectedIndex == -1 && comboBox.Items.Count > 0)
            {
                comboBox.SelectedIndex = 0;
            }
        }
    }
}

namespace NorleRio.Orion.UI.Properties {
    internal partial class Resources {

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DoNotPrint {
            get {
                object obj = ResourceManager.GetObject("DoNotPrint", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DoNotPrint_24 {
            get {
                object obj = ResourceManager.GetObject("DoNotPrint_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DOWNLOADCONFIG_ERROR_COPYDEFAULTCONFIGFILE {
            get {
                return ResourceManager.GetString("DOWNLOADCONFIG_ERROR_COPYDEFAULTCONFIGFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DOWNLOADCONFIG_ERROR_RETRIEVECONFIGFAILURE {
            get {
                return ResourceManager.GetString("DOWNLOADCONFIG_ERROR_RETRIEVECONFIGFAILURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DOWNLOADCONFIG_ERROR_SAVETOSTORAGE {
            get {
                return ResourceManager.GetString("DOWNLOADCONFIG_ERROR_SAVETOSTORAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DOWNLOADCONFIG_ERROR_ZEROLENGTHCONFIGFILE {
            get {
                return ResourceManager.GetString("DOWNLOADCONFIG_ERROR_ZEROLENGTHCONFIGFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DOWNLOADCONFIG_INFO_COPYDEFAULTCONFIG {
            get {
                return ResourceManager.GetString("DOWNLOADCONFIG_INFO_COPYDEFAULTCONFIG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DOWNLOADCONFIG_INFO_RETRIEVEPRINTERCONFIG {
            get {
                return ResourceManager.GetString("DOWNLOADCONFIG_INFO_RETRIEVEPRINTERCONFIG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DPI_ERROR_INVALIDDPI {
            get {
                return ResourceManager.GetString("DPI_ERROR_INVALIDDPI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DrawEllipse_24 {
            get {
                object obj = ResourceManager.GetObject("DrawEllipse_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DrawEllipse16 {
            get {
                object obj = ResourceManager.GetObject("DrawEllipse16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DrawHVLine_24 {
            get {
                object obj = ResourceManager.GetObject("DrawHVLine_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DrawHVLine16 {
            get {
                object obj = ResourceManager.GetObject("DrawHVLine16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DrawLine_24 {
            get {
                object obj = ResourceManager.GetObject("DrawLine_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DrawLine16 {
            get {
                object obj = ResourceManager.GetObject("DrawLine16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DrawRectangle_24 {
            get {
                object obj = ResourceManager.GetObject("DrawRectangle_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DrawRectangle16 {
            get {
                object obj = ResourceManager.GetObject("DrawRectangle16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Duplicate {
            get {
                object obj = ResourceManager.GetObject("Duplicate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Duplicate_24 {
            get {
                object obj = ResourceManager.GetObject("Duplicate_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Duplicate_32 {
            get {
                object obj = ResourceManager.GetObject("Duplicate_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ELEMPROP_TEXTDATA_ERROR_MASKFORMAT {
            get {
                return ResourceManager.GetString("ELEMPROP_TEXTDATA_ERROR_MASKFORMAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ELEMPROP_TEXTDATA_ERROR_MASKFORMATCONFIRM {
            get {
                return ResourceManager.GetString("ELEMPROP_TEXTDATA_ERROR_MASKFORMATCONFIRM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ELEMPROP_TEXTDATA_ERROR_NEWLINE {
            get {
                return ResourceManager.GetString("ELEMPROP_TEXTDATA_ERROR_NEWLINE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ELEMPROP_TEXTDATA_ERROR_TOOMANYNEWLINES {
            get {
                return ResourceManager.GetString("ELEMPROP_TEXTDATA_ERROR_TOOMANYNEWLINES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ELEMPROP_TEXTDATA_INFO_MASKFORMATOK {
            get {
                return ResourceManager.GetString("ELEMPROP_TEXTDATA_INFO_MASKFORMATOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ELEMPROP_TEXTFONT_ERROR_NOFONTTYPE {
            get {
                return ResourceManager.GetString("ELEMPROP_TEXTFONT_ERROR_NOFONTTYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ELEMPROP_TEXTFONT_ITEM_NOCHANGE {
            get {
                return ResourceManager.GetString("ELEMPROP_TEXTFONT_ITEM_NOCHANGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ELEMPROP_TEXTFONT_WARNING_TOOLARGEHEIGHT {
            get {
                return ResourceManager.GetString("ELEMPROP_TEXTFONT_WARNING_TOOLARGEHEIGHT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_ERROR_NOCLIENTFOUND {
            get {
                return ResourceManager.GetString("EMAIL_ERROR_NOCLIENTFOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ExportToUSB_24 {
            get {
                object obj = ResourceManager.GetObject("ExportToUSB_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ExportToUSB_32 {
            get {
                object obj = ResourceManager.GetObject("ExportToUSB_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ExportToUSB1_24 {
            get {
                object obj = ResourceManager.GetObject("ExportToUSB1_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ExportToUSB1_32 {
            get {
                object obj = ResourceManager.GetObject("ExportToUSB1_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ExportToUSB2_16 {
            get {
                object obj = ResourceManager.GetObject("ExportToUSB2_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ExportToUSB2_24 {
            get {
                object obj = ResourceManager.GetObject("ExportToUSB2_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ExportToUSB2_32 {
            get {
                object obj = ResourceManager.GetObject("ExportToUSB2_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ExportUsbDisk {
            get {
                object obj = ResourceManager.GetObject("ExportUsbDisk", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FileNew {
            get {
                object obj = ResourceManager.GetObject("FileNew", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FileOpen {
            get {
                object obj = ResourceManager.GetObject("FileOpen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FilterData_24 {
            get {
                object obj = ResourceManager.GetObject("FilterData_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FilterData_32 {
            get {
                object obj = ResourceManager.GetObject("FilterData_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FilterSearch_24 {
            get {
                object obj = ResourceManager.GetObject("FilterSearch_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FilterSearch_32 {
            get {
                object obj = ResourceManager.GetObject("FilterSearch_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Folder_24 {
            get {
                object obj = ResourceManager.GetObject("Folder_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Folder_32 {
            get {
                object obj = ResourceManager.GetObject("Folder_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string GLOBAL_DISABLED {
            get {
                return ResourceManager.GetString("GLOBAL_DISABLED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string GLOBAL_ENABLED {
            get {
                return ResourceManager.GetString("GLOBAL_ENABLED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string GLOBAL_FILENOTFOUND {
            get {
                return ResourceManager.GetString("GLOBAL_FILENOTFOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string GLOBAL_PRINTHEADINFO {
            get {
                return ResourceManager.GetString("GLOBAL_PRINTHEADINFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string GLOBAL_UNKNOWN {
            get {
                return ResourceManager.GetString("GLOBAL_UNKNOWN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Graphic {
            get {
                object obj = ResourceManager.GetObject("Graphic", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Graphic_24 {
            get {
                object obj = ResourceManager.GetObject("Graphic_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Graphic_32 {
            get {
                object obj = ResourceManager.GetObject("Graphic_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string GS1AI_ERROR_EMPTYDATA {
            get {
                return ResourceManager.GetString("GS1AI_ERROR_EMPTYDATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string GS1AI_ERROR_INVALIDDATA {
            get {
                return ResourceManager.GetString("GS1AI_ERROR_INVALIDDATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Info {
            get {
                object obj = ResourceManager.GetObject("Info", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string INKUSAGE_ABOUTESTIMATE {
            get {
                return ResourceManager.GetString("INKUSAGE_ABOUTESTIMATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string INKUSAGE_COLUMN_CONTAINERPRICE {
            get {
                return ResourceManager.GetString("INKUSAGE_COLUMN_CONTAINERPRICE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string INKUSAGE_COLUMN_CONTAINERSIZE {
            get {
                return ResourceManager.GetString("INKUSAGE_COLUMN_CONTAINERSIZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string INKUSAGE_COLUMN_COSTESTIMATE {
            get {
                return ResourceManager.GetString("INKUSAGE_COLUMN_COSTESTIMATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string INKUSAGE_COLUMN_DOTS {
            get {
                return ResourceManager.GetString("INKUSAGE_COLUMN_DOTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string INKUSAGE_COLUMN_DOTSIZE {
            get {
                return ResourceManager.GetString("INKUSAGE_COLUMN_DOTSIZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string INKUSAGE_COLUMN_DPIX {
            get {
                return ResourceManager.GetString("INKUSAGE_COLUMN_DPIX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string INKUSAGE_COLUMN_MAXROWDOTS {
            get {
                return ResourceManager.GetString("INKUSAGE_COLUMN_MAXROWDOTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string INKUSAGE_COLUMN_MAXSPEED {
            get {
                return ResourceManager.GetString("INKUSAGE_COLUMN_MAXSPEED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string INKUSAGE_COLUMN_PRINTERPRINTHEAD {
            get {
                return ResourceManager.GetString("INKUSAGE_COLUMN_PRINTERPRINTHEAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string INKUSAGE_COLUMN_PRINTPRICE {
            get {
                return ResourceManager.GetString("INKUSAGE_COLUMN_PRINTPRICE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string INKUSAGE_COLUMN_PRINTSPERCONTAINER {
            get {
                return ResourceManager.GetString("INKUSAGE_COLUMN_PRINTSPERCONTAINER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string INKUSAGE_COLUMN_SHARE {
            get {
                return ResourceManager.GetString("INKUSAGE_COLUMN_SHARE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string INKUSAGE_COLUMN_TYPE {
            get {
                return ResourceManager.GetString("INKUSAGE_COLUMN_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string INKUSAGE_EXPORTFAILURE {
            get {
                return ResourceManager.GetString("INKUSAGE_EXPORTFAILURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string INKUSAGE_EXPORTFILEFILTER {
            get {
                return ResourceManager.GetString("INKUSAGE_EXPORTFILEFILTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string INKUSAGE_EXPORTSUCCESS {
            get {
                return ResourceManager.GetString("INKUSAGE_EXPORTSUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string INKUSAGE_EXPORTTITLE {
            get {
                return ResourceManager.GetString("INKUSAGE_EXPORTTITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string INKUSAGE_WARNING_INVALIDDROPSPERML {
            get {
                return ResourceManager.GetString("INKUSAGE_WARNING_INVALIDDROPSPERML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Inverse {
            get {
                object obj = ResourceManager.GetObject("Inverse", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Inverse_24 {
            get {
                object obj = ResourceManager.GetObject("Inverse_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Invert {
            get {
                object obj = ResourceManager.GetObject("Invert", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Invert_24 {
            get {
                object obj = ResourceManager.GetObject("Invert_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOBCOMPLETE_CANCELED {
            get {
                return ResourceManager.GetString("JOBCOMPLETE_CANCELED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOBCOMPLETE_EXECUTING {
            get {
                return ResourceManager.GetString("JOBCOMPLETE_EXECUTING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOBCOMPLETE_FAILURE {
            get {
                return ResourceManager.GetString("JOBCOMPLETE_FAILURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOBCOMPLETE_NOTSUPPORTED {
            get {
                return ResourceManager.GetString("JOBCOMPLETE_NOTSUPPORTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOBCOMPLETE_SKIPPED {
            get {
                return ResourceManager.GetString("JOBCOMPLETE_SKIPPED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOBCOMPLETE_SUCCESS {
            get {
                return ResourceManager.GetString("JOBCOMPLETE_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap L_ZoomFit {
            get {
                object obj = ResourceManager.GetObject("L_ZoomFit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap L_ZoomIn32 {
            get {
                object obj = ResourceManager.GetObject("L_ZoomIn32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap L_ZoomOrig32 {
            get {
                object obj = ResourceManager.GetObject("L_ZoomOrig32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap L_ZoomOut32 {
            get {
                object obj = ResourceManager.GetObject("L_ZoomOut32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LICENSEACTIVATE_ACTIVATE_FAILURE {
            get {
                return ResourceManager.GetString("LICENSEACTIVATE_ACTIVATE_FAILURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LICENSEACTIVATE_ACTIVATE_SUCCESS {
            get {
                return ResourceManager.GetString("LICENSEACTIVATE_ACTIVATE_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LICENSEACTIVATE_COMPUTERID {
            get {
                return ResourceManager.GetString("LICENSEACTIVATE_COMPUTERID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LICENSEACTIVATE_DEACTIVATESUCCESS {
            get {
                return ResourceManager.GetString("LICENSEACTIVATE_DEACTIVATESUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LICENSEACTIVATE_ERROR_CERTSAVETOFILEFAIL {
            get {
                return ResourceManager.GetString("LICENSEACTIVATE_ERROR_CERTSAVETOFILEFAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LICENSEACTIVATE_ERROR_DEACTIVATEAUTOFAILED {
            get {
                return ResourceManager.GetString("LICENSEACTIVATE_ERROR_DEACTIVATEAUTOFAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LICENSEACTIVATE_ERROR_DEACTIVATEMANUALLYFAILED {
            get {
                return ResourceManager.GetString("LICENSEACTIVATE_ERROR_DEACTIVATEMANUALLYFAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LICENSEACTIVATE_ERROR_INVALIDLICENSE {
            get {
                return ResourceManager.GetString("LICENSEACTIVATE_ERROR_INVALIDLICENSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LICENSEACTIVATE_ERROR_LICENSEBLANK {
            get {
                return ResourceManager.GetString("LICENSEACTIVATE_ERROR_LICENSEBLANK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LICENSEACTIVATE_ERROR_LICENSEINVALID {
            get {
                return ResourceManager.GetString("LICENSEACTIVATE_ERROR_LICENSEINVALID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LICENSEACTIVATE_ERROR_METHODBLANK {
            get {
                return ResourceManager.GetString("LICENSEACTIVATE_ERROR_METHODBLANK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LICENSEACTIVATE_ERROR_UNLOCKCODEBLANK {
            get {
                return ResourceManager.GetString("LICENSEACTIVATE_ERROR_UNLOCKCODEBLANK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LICENSEACTIVATE_INFO_CERTCOPIED {
            get {
                return ResourceManager.GetString("LICENSEACTIVATE_INFO_CERTCOPIED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LICENSEACTIVATE_INFO_CERTSAVEDTOFILE {
            get {
                return ResourceManager.GetString("LICENSEACTIVATE_INFO_CERTSAVEDTOFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LICENSEACTIVATE_NEEDADMINISTRATOR_WARNING {
            get {
                return ResourceManager.GetString("LICENSEACTIVATE_NEEDADMINISTRATOR_WARNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LICENSEACTIVATE_NOLICENSE {
            get {
                return ResourceManager.GetString("LICENSEACTIVATE_NOLICENSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LICENSEACTIVATE_PROMPT_DEACTIVATE {
            get {
                return ResourceManager.GetString("LICENSEACTIVATE_PROMPT_DEACTIVATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LICENSEACTIVATE_PROMPT_DEACTIVATERETRY {
            get {
                return ResourceManager.GetString("LICENSEACTIVATE_PROMPT_DEACTIVATERETRY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Lock {
            get {
                object obj = ResourceManager.GetObject("Lock", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Lock_24 {
            get {
                object obj = ResourceManager.GetObject("Lock_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Lock_32 {
            get {
                object obj = ResourceManager.GetObject("Lock_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MAKEUPUSAGE_COLUMN_CONTAINERPRICE {
            get {
                return ResourceManager.GetString("MAKEUPUSAGE_COLUMN_CONTAINERPRICE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MAKEUPUSAGE_COLUMN_CONTAINERSIZE {
            get {
                return ResourceManager.GetString("MAKEUPUSAGE_COLUMN_CONTAINERSIZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MAKEUPUSAGE_COLUMN_COSTPERWEEK {
            get {
                return ResourceManager.GetString("MAKEUPUSAGE_COLUMN_COSTPERWEEK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MAKEUPUSAGE_COLUMN_COSTPERYEAR {
            get {
                return ResourceManager.GetString("MAKEUPUSAGE_COLUMN_COSTPERYEAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MAKEUPUSAGE_COLUMN_HOURSPERWEEK {
            get {
                return ResourceManager.GetString("MAKEUPUSAGE_COLUMN_HOURSPERWEEK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MAKEUPUSAGE_COLUMN_MLPERHOUR {
            get {
                return ResourceManager.GetString("MAKEUPUSAGE_COLUMN_MLPERHOUR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MAKEUPUSAGE_COLUMN_MLPERWEEK {
            get {
                return ResourceManager.GetString("MAKEUPUSAGE_COLUMN_MLPERWEEK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MEASUREMENT_VALUE_CM {
            get {
                return ResourceManager.GetString("MEASUREMENT_VALUE_CM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MEASUREMENT_VALUE_INCH {
            get {
                return ResourceManager.GetString("MEASUREMENT_VALUE_INCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MEASUREMENT_VALUE_MM {
            get {
                return ResourceManager.GetString("MEASUREMENT_VALUE_MM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MEASUREUNIT_CM {
            get {
                return ResourceManager.GetString("MEASUREUNIT_CM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MEASUREUNIT_INCHES {
            get {
                return ResourceManager.GetString("MEASUREUNIT_INCHES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MEASUREUNIT_MM {
            get {
                return ResourceManager.GetString("MEASUREUNIT_MM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MenuDownloadBmp {
            get {
                object obj = ResourceManager.GetObject("MenuDownloadBmp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MenuPrintBmp {
            get {
                object obj = ResourceManager.GetObject("MenuPrintBmp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MESSAGEEDITOR_BARCODEELEMENT_COUNT {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_BARCODEELEMENT_COUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MESSAGEEDITOR_CALCFIELDELEMENT_COUNT {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_CALCFIELDELEMENT_COUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MESSAGEEDITOR_CONFIRM_ELEMENT_TOOLARGE {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_CONFIRM_ELEMENT_TOOLARGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MESSAGEEDITOR_CONFIRM_ELEMENT_TOOMANY {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_CONFIRM_ELEMENT_TOOMANY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MESSAGEEDITOR_CONFIRM_ON_DELETE_DATASOURCE {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_CONFIRM_ON_DELETE_DATASOURCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MESSAGEEDITOR_CONFIRM_ON_DELETE_ELEMENT {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_CONFIRM_ON_DELETE_ELEMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MESSAGEEDITOR_CONFIRM_ON_DELETE_ELEMENTS {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_CONFIRM_ON_DELETE_ELEMENTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MESSAGEEDITOR_CONFIRM_ON_DELETE_SPLITELEMENTS {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_CONFIRM_ON_DELETE_SPLITELEMENTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MESSAGEEDITOR_CONFIRM_OVERWRITEBMPFILE {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_CONFIRM_OVERWRITEBMPFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MESSAGEEDITOR_COUNTERELEMENT_COUNT {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_COUNTERELEMENT_COUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MESSAGEEDITOR_DAILYCOUNTERELEMENT_COUNT {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_DAILYCOUNTERELEMENT_COUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MESSAGEEDITOR_DATETIMEELEMENT_COUNT {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_DATETIMEELEMENT_COUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MESSAGEEDITOR_ERROR_AUTODATAINDEXSKIPPED {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_ERROR_AUTODATAINDEXSKIPPED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MESSAGEEDITOR_ERROR_AUTODATATOOMANY {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_ERROR_AUTODATATOOMANY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MESSAGEEDITOR_ERROR_COPYOFHEAD_OFFSET {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_ERROR_COPYOFHEAD_OFFSET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MESSAGEEDITOR_ERROR_DBFIELD_NOTSET {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_ERROR_DBFIELD_NOTSET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MESSAGEEDITOR_ERROR_ELEMENT_TOOMANY {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_ERROR_ELEMENT_TOOMANY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MESSAGEEDITOR_ERROR_FONT_TOOMANY {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_ERROR_FONT_TOOMANY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MESSAGEEDITOR_ERROR_HRFONT_NOTFOUND {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_ERROR_HRFONT_NOTFOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MESSAGEEDITOR_ERROR_INVALIDAUTODATAINDEX {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_ERROR_INVALIDAUTODATAINDEX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MESSAGEEDITOR_ERROR_INVALIDEMBED {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_ERROR_INVALIDEMBED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MESSAGEEDITOR_ERROR_INVALIDIMAGEFILE {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_ERROR_INVALIDIMAGEFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MESSAGEEDITOR_ERROR_INVALIDSHIFTSTARTTIME {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_ERROR_INVALIDSHIFTSTARTTIME", resourceCulture);
            }
        }
    }
}

namespace NorleRio.Orion.UI.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class Resources {
        
        /// <summary>
        ///   Looks up a localized string similar to Artwork size is different from substrate size, product name will be updated..
        /// </summary>
        internal static string MESSAGEVIEWCHILDFORM_SUBSTRATECHANGEUPDATEPROMPT {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_SUBSTRATECHANGEUPDATEPROMPT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WARNING: Flip RTL setting has also been converted to apply to all multi-line text elements..
        /// </summary>
        internal static string MESSAGEVIEWCHILDFORM_WARNING_CONVERTTOBMP_MULTI {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_WARNING_CONVERTTOBMP_MULTI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WARNING: Flip RTL setting has also been converted to apply to all line based multi-line text elements..
        /// </summary>
        internal static string MESSAGEVIEWCHILDFORM_WARNING_CONVERTTOBMP_SINGLE {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_WARNING_CONVERTTOBMP_SINGLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Element(s) might have been modified by Orion to be compatible with printer setting..
        /// </summary>
        internal static string MESSAGEVIEWCHILDFORM_WARNING_ELEMENTPROPERTIESCHANGE {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_WARNING_ELEMENTPROPERTIESCHANGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incompatible settings detected:.
        /// </summary>
        internal static string MESSAGEVIEWCHILDFORM_WARNING_ELEMENTPROPERTIESVALIDATION {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_WARNING_ELEMENTPROPERTIESVALIDATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Embedded objects are removed from message and will not be printed..
        /// </summary>
        internal static string MESSAGEVIEWCHILDFORM_WARNING_EMBEDDEDDATALOST {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_WARNING_EMBEDDEDDATALOST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Proceeding with this change may create incompatibility with printer settings..
        /// </summary>
        internal static string MESSAGEVIEWCHILDFORM_WARNING_FONTCHANGE {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_WARNING_FONTCHANGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Artwork for &quot;{0}&quot; is not found or not a valid Orion Artwork image. Check &quot;Link To&quot; setting..
        /// </summary>
        internal static string MESSAGEVIEWCHILDFORM_WARNING_INVALIDEMBED {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_WARNING_INVALIDEMBED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Element&apos;s properties have been validated for best compatibility when printed..
        /// </summary>
        internal static string MESSAGEVIEWCHILDFORM_WARNING_LOCATIONVALIDATED {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_WARNING_LOCATIONVALIDATED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Artwork contains embedded Orion Artwork images. Data is removed to prevent crash..
        /// </summary>
        internal static string MESSAGEVIEWCHILDFORM_WARNING_RECUSIVEEMBED {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_WARNING_RECUSIVEEMBED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;{0}&quot; is split to multiple lines. Element splitting can take a long time for files with large number of elements. Proceed?.
        /// </summary>
        internal static string MESSAGEVIEWCHILDFORM_WARNING_SPLITELEMENT {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_WARNING_SPLITELEMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Elements properties change.
        /// </summary>
        internal static string MESSAGEVIEWCHILDFORM_WARNINGS_ELEMENTCHANGES {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_WARNINGS_ELEMENTCHANGES", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap MoveDown {
            get {
                object obj = ResourceManager.GetObject("MoveDown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap MoveDown_24 {
            get {
                object obj = ResourceManager.GetObject("MoveDown_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap MoveUp {
            get {
                object obj = ResourceManager.GetObject("MoveUp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap MoveUp_24 {
            get {
                object obj = ResourceManager.GetObject("MoveUp_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap NewMessage_24 {
            get {
                object obj = ResourceManager.GetObject("NewMessage_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap NewMessage_32 {
            get {
                object obj = ResourceManager.GetObject("NewMessage_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (none).
        /// </summary>
        internal static string NEWMESSAGE_NONETEMPLATE {
            get {
                return ResourceManager.GetString("NEWMESSAGE_NONETEMPLATE", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap NewWizard {
            get {
                object obj = ResourceManager.GetObject("NewWizard", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OpenMessage_24 {
            get {
                object obj = ResourceManager.GetObject("OpenMessage_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OpenMessage_32 {
            get {
                object obj = ResourceManager.GetObject("OpenMessage_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OperatorMode_24 {
            get {
                object obj = ResourceManager.GetObject("OperatorMode_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OperatorMode_32 {
            get {
                object obj = ResourceManager.GetObject("OperatorMode_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Orion will be running in printers monitoring mode. This mode will automatically display information on all connected printers. No message or control is available in this mode..
        /// </summary>
        internal static string OPERATORMODE_DESC_PRINTERSMONITORMODE {
            get {
                return ResourceManager.GetString("OPERATORMODE_DESC_PRINTERSMONITORMODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Orion will be running in print nodes monitoring mode. This mode will automatically display information on connected nodes in your printer network configuration. No message or control is available in this mode..
        /// </summary>
        internal static string OPERATORMODE_DESC_PRINTNODESMONITORMODE {
            get {
                return ResourceManager.GetString("OPERATORMODE_DESC_PRINTNODESMONITORMODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select an option to set Orion into that operator mode..
        /// </summary>
        internal static string OPERATORMODE_DESC_SCANANDPRINTMODE {
            get {
                return ResourceManager.GetString("OPERATORMODE_DESC_SCANANDPRINTMODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Orion will be running in operator mode. Operator mode does not allow control of printers, you can only monitor and load messages to printer for printing. Operator Mode will auto load the last printed message unless otherwise directed..
        /// </summary>
        internal static string OPERATORMODE_DESC_TABLETOPERATORMODE {
            get {
                return ResourceManager.GetString("OPERATORMODE_DESC_TABLETOPERATORMODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid password entered..
        /// </summary>
        internal static string OPERATORMODE_ERROR_INVALIDPASSWORD {
            get {
                return ResourceManager.GetString("OPERATORMODE_ERROR_INVALIDPASSWORD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No message available.
        /// </summary>
        internal static string OPERATORMODE_INFO_NOMESSAGE {
            get {
                return ResourceManager.GetString("OPERATORMODE_INFO_NOMESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No print station defined in configuration.
        /// </summary>
        internal static string OPERATORMODE_INFO_NOPRINTSTATION {
            get {
                return ResourceManager.GetString("OPERATORMODE_INFO_NOPRINTSTATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exit administrator mode?.
        /// </summary>
        internal static string OPERATORMODE_PROMPT_EXITORION {
            get {
                return ResourceManager.GetString("OPERATORMODE_PROMPT_EXITORION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Printer Monitoring Mode.
        /// </summary>
        internal static string OPERATORMODE_SETTINGTEXT_PRINTERSMONITORMODE {
            get {
                return ResourceManager.GetString("OPERATORMODE_SETTINGTEXT_PRINTERSMONITORMODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print Station Monitoring Mode.
        /// </summary>
        internal static string OPERATORMODE_SETTINGTEXT_PRINTSTATIONSMONITORMODE {
            get {
                return ResourceManager.GetString("OPERATORMODE_SETTINGTEXT_PRINTSTATIONSMONITORMODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Orion Operator Mode.
        /// </summary>
        internal static string OPERATORMODE_SETTINGTEXT_TABLETOPERATORMODE {
            get {
                return ResourceManager.GetString("OPERATORMODE_SETTINGTEXT_TABLETOPERATORMODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose an operator mode before launching Orion..
        /// </summary>
        internal static string OPERATORMODESETUP_ERROR_OPMODENOTSELECTED {
            get {
                return ResourceManager.GetString("OPERATORMODESETUP_ERROR_OPMODENOTSELECTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password and confirm password do not match..
        /// </summary>
        internal static string OPERATORMODESETUP_ERROR_PASSWORDNOTMATCH {
            get {
                return ResourceManager.GetString("OPERATORMODESETUP_ERROR_PASSWORDNOTMATCH", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon Orion {
            get {
                object obj = ResourceManager.GetObject("Orion", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ParaText {
            get {
                object obj = ResourceManager.GetObject("ParaText", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ParaText_24 {
            get {
                object obj = ResourceManager.GetObject("ParaText_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ParaText_32 {
            get {
                object obj = ResourceManager.GetObject("ParaText_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Paste {
            get {
                object obj = ResourceManager.GetObject("Paste", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Paste_24 {
            get {
                object obj = ResourceManager.GetObject("Paste_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Paste_32 {
            get {
                object obj = ResourceManager.GetObject("Paste_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PasteAndScale_24 {
            get {
                object obj = ResourceManager.GetObject("PasteAndScale_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PasteAndScale_32 {
            get {
                object obj = ResourceManager.GetObject("PasteAndScale_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job is ongoing. Are you sure you want to cancel job?.
        /// </summary>
        internal static string PD_CONFIRMCANCEL {
            get {
                return ResourceManager.GetString("PD_CONFIRMCANCEL", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap print_go32 {
            get {
                object obj = ResourceManager.GetObject("print_go32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Printer {
            get {
                object obj = ResourceManager.GetObject("Printer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height.
        /// </summary>
        internal static string PRINTERCONFIG_COLUMN_FONT_HEIGHT {
            get {
                return ResourceManager.GetString("PRINTERCONFIG_COLUMN_FONT_HEIGHT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string PRINTERCONFIG_COLUMN_FONT_NAME {
            get {
                return ResourceManager.GetString("PRINTERCONFIG_COLUMN_FONT_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Style.
        /// </summary>
        internal static string PRINTERCONFIG_COLUMN_FONT_STYLE {
            get {
                return ResourceManager.GetString("PRINTERCONFIG_COLUMN_FONT_STYLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        internal static string PRINTERCONFIG_COLUMN_FONT_TYPE {
            get {
                return ResourceManager.GetString("PRINTERCONFIG_COLUMN_FONT_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting.
        /// </summary>
        internal static string PRINTERCONFIG_COLUMN_SETTING {
            get {
                return ResourceManager.GetString("PRINTERCONFIG_COLUMN_SETTING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value.
        /// </summary>
        internal static string PRINTERCONFIG_COLUMN_VALUE {
            get {
                return ResourceManager.GetString("PRINTERCONFIG_COLUMN_VALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File not found. Please download firmware file from the website..
        /// </summary>
        internal static string PRINTERCONFIG_ERROR_UPDATEFILENOTFOUND {
            get {
                return ResourceManager.GetString("PRINTERCONFIG_ERROR_UPDATEFILENOTFOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware updated..
        /// </summary>
        internal static string PRINTERCONFIG_INFO_FIRMWAREUPDATED {
            get {
                return ResourceManager.GetString("PRINTERCONFIG_INFO_FIRMWAREUPDATED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current firmware version &quot;v{0}&quot;.
        /// </summary>
        internal static string PRINTERCONFIG_INFO_FIRMWAREVERSION {
            get {
                return ResourceManager.GetString("PRINTERCONFIG_INFO_FIRMWAREVERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ink system (*.ini file) updated..
        /// </summary>
        internal static string PRINTERCONFIG_INFO_INKSYSTEMCONFIGUPDATED {
            get {
                return ResourceManager.GetString("PRINTERCONFIG_INFO_INKSYSTEMCONFIGUPDATED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current ink system (*.ini file) version &quot;v{0}&quot;.
        /// </summary>
        internal static string PRINTERCONFIG_INFO_INKSYSTEMCONFIGVERSION {
            get {
                return ResourceManager.GetString("PRINTERCONFIG_INFO_INKSYSTEMCONFIGVERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Everything is up to date. Nothing to update..
        /// </summary>
        internal static string PRINTERCONFIG_INFO_NOTHINGTOUPDATE {
            get {
                return ResourceManager.GetString("PRINTERCONFIG_INFO_NOTHINGTOUPDATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Printhead firmware updated..
        /// </summary>
        internal static string PRINTERCONFIG_INFO_PRINTHEADSOFTWAREUPDATED {
            get {
                return ResourceManager.GetString("PRINTERCONFIG_INFO_PRINTHEADSOFTWAREUPDATED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current printhead firmware version &quot;v{0}&quot;.
        /// </summary>
        internal static string PRINTERCONFIG_INFO_PRINTHEADSOFTWAREVERSION {
            get {
                return ResourceManager.GetString("PRINTERCONFIG_INFO_PRINTHEADSOFTWAREVERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Keyboard firmware updated..
        /// </summary>
        internal static string PRINTERCONFIG_INFO_SOFTWAREUPDATED {
            get {
                return ResourceManager.GetString("PRINTERCONFIG_INFO_SOFTWAREUPDATED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current keyboard firmware version &quot;v{0}&quot;.
        /// </summary>
        internal static string PRINTERCONFIG_INFO_SOFTWAREVERSION {
            get {
                return ResourceManager.GetString("PRINTERCONFIG_INFO_SOFTWAREVERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation completed. Reconnect to reload Printer&apos;s configuration..
        /// </summary>
        internal static string PRINTERCONFIG_WARNING_APPLYUPDATES {
            get {
                return ResourceManager.GetString("PRINTERCONFIG_WARNING_APPLYUPDATES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation completed. Power cycle the Printer Node then restart Orion..
        /// </summary>
        internal static string PRINTERCONFIG_WARNING_APPLYUPDATES_POWERCYCLE {
            get {
                return ResourceManager.GetString("PRINTERCONFIG_WARNING_APPLYUPDATES_POWERCYCLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation completed. Reboot keyboard to enabled updated beta features..
        /// </summary>
        internal static string PRINTERCONFIG_WARNING_APPLYUPDATES_REBOOT {
            get {
                return ResourceManager.GetString("PRINTERCONFIG_WARNING_APPLYUPDATES_REBOOT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update abandoned. Dependent file &quot;{0}&quot; not available..
        /// </summary>
        internal static string PRINTERCONFIG_WARNING_INSTALLDEPENDENTFIRST {
            get {
                return ResourceManager.GetString("PRINTERCONFIG_WARNING_INSTALLDEPENDENTFIRST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Printer manually upgraded to version &quot;v{0}&quot;.
        /// </summary>
        internal static string PRINTERCONFIG_WARNING_MANUALVERSION {
            get {
                return ResourceManager.GetString("PRINTERCONFIG_WARNING_MANUALVERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This printer is of a newer configuration version. Upgrade Orion to the latest version..
        /// </summary>
        internal static string PRINTERCONFIG_WARNING_ORIONTOOLOW {
            get {
                return ResourceManager.GetString("PRINTERCONFIG_WARNING_ORIONTOOLOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connect to Printer to reload printer configuration..
        /// </summary>
        internal static string PRINTERCONFIG_WARNING_RELOADCONFIGAFTERUPDATE {
            get {
                return ResourceManager.GetString("PRINTERCONFIG_WARNING_RELOADCONFIGAFTERUPDATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Serial number is not valid (character allowed A-Z, a-z, 0-9, max of 90 characters)..
        /// </summary>
        internal static string PRINTEREDITOR_INVALIDSERIALNO {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_INVALIDSERIALNO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No printer type selected..
        /// </summary>
        internal static string PRINTEREDITOR_NOPRINTERTYPESELECTED {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_NOPRINTERTYPESELECTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No printhead type selected..
        /// </summary>
        internal static string PRINTEREDITOR_NOPRINTHEADTYPESELECTED {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_NOPRINTHEADTYPESELECTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No serial number entered..
        /// </summary>
        internal static string PRINTEREDITOR_NOSERIALNO {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_NOSERIALNO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Printer type does not match serial number..
        /// </summary>
        internal static string PRINTEREDITOR_PRINTERTYPENOTMATCHSERIALNO {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_PRINTERTYPENOTMATCHSERIALNO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Printhead type does not match serial number..
        /// </summary>
        internal static string PRINTEREDITOR_PRINTHEADTYPENOTMATCHSERIALNO {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_PRINTHEADTYPENOTMATCHSERIALNO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max autodata count.
        /// </summary>
        internal static string PRINTEREDITOR_PROP_MAXAUTODATACOUNT {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_PROP_MAXAUTODATACOUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max autodata length.
        /// </summary>
        internal static string PRINTEREDITOR_PROP_MAXAUTODATALENGTH {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_PROP_MAXAUTODATALENGTH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max barcode count.
        /// </summary>
        internal static string PRINTEREDITOR_PROP_MAXBARCODENO {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_PROP_MAXBARCODENO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max counter count.
        /// </summary>
        internal static string PRINTEREDITOR_PROP_MAXCOUNTERNO {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_PROP_MAXCOUNTERNO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max datetime count.
        /// </summary>
        internal static string PRINTEREDITOR_PROP_MAXDATETIMENO {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_PROP_MAXDATETIMENO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max filename&apos;s length.
        /// </summary>
        internal static string PRINTEREDITOR_PROP_MAXFILENAMELENGTH {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_PROP_MAXFILENAMELENGTH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max graphic count.
        /// </summary>
        internal static string PRINTEREDITOR_PROP_MAXGRAPHICNO {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_PROP_MAXGRAPHICNO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max printhead count.
        /// </summary>
        internal static string PRINTEREDITOR_PROP_MAXPRINTHEADNO {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_PROP_MAXPRINTHEADNO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max shift count.
        /// </summary>
        internal static string PRINTEREDITOR_PROP_MAXSHIFTNO {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_PROP_MAXSHIFTNO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max substrate width.
        /// </summary>
        internal static string PRINTEREDITOR_PROP_MAXSUBSTRATEWIDTH {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_PROP_MAXSUBSTRATEWIDTH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max text count.
        /// </summary>
        internal static string PRINTEREDITOR_PROP_MAXTEXTNO {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_PROP_MAXTEXTNO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preprint.
        /// </summary>
        internal static string PRINTEREDITOR_PROP_PREBUILD {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_PROP_PREBUILD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Printhead type.
        /// </summary>
        internal static string PRINTEREDITOR_PROP_PRINTHEADTYPE {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_PROP_PRINTHEADTYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Security.
        /// </summary>
        internal static string PRINTEREDITOR_PROP_SECURITY {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_PROP_SECURITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print screen text entry prompt.
        /// </summary>
        internal static string PRINTEREDITOR_PROP_USERDATAPROMPT {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_PROP_USERDATAPROMPT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware updated available realease &quot;v{0}&quot;.
        /// </summary>
        internal static string PRINTEREDITOR_VERSION_FIRMWAREAVAILABLE {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_VERSION_FIRMWAREAVAILABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware updated available realease &quot;v{0}&quot;. OVERRIDING VERSION CHECK.
        /// </summary>
        internal static string PRINTEREDITOR_VERSION_FIRMWAREAVAILABLE_MANUAL {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_VERSION_FIRMWAREAVAILABLE_MANUAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware is up to date.
        /// </summary>
        internal static string PRINTEREDITOR_VERSION_FIRMWAREUPTODATE {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_VERSION_FIRMWAREUPTODATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration (*.ini file version) available realease &quot;v{0}&quot;.
        /// </summary>
        internal static string PRINTEREDITOR_VERSION_INKSYSTEMCONFIGAVAILABLE {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_VERSION_INKSYSTEMCONFIGAVAILABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration (*.ini file version) is up to date.
        /// </summary>
        internal static string PRINTEREDITOR_VERSION_INKSYSTEMCONFIGUPTODATE {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_VERSION_INKSYSTEMCONFIGUPTODATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ERROR reading ini file.
        /// </summary>
        internal static string PRINTEREDITOR_VERSION_INKSYSTEMERROR {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_VERSION_INKSYSTEMERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Printhead firmware available &quot;v{0}&quot;.
        /// </summary>
        internal static string PRINTEREDITOR_VERSION_PRINTHEADSOFTWAREAVAILABLE {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_VERSION_PRINTHEADSOFTWAREAVAILABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Printhead firmware is up to date.
        /// </summary>
        internal static string PRINTEREDITOR_VERSION_PRINTHEADSOFTWAREUPTODATE {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_VERSION_PRINTHEADSOFTWAREUPTODATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware available realease &quot;v{0}&quot;.
        /// </summary>
        internal static string PRINTEREDITOR_VERSION_SOFTWAREAVAILABLE {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_VERSION_SOFTWAREAVAILABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware is up to date.
        /// </summary>
        internal static string PRINTEREDITOR_VERSION_SOFTWAREUPTODATE {
            get {
                return ResourceManager.GetString("PRINTEREDITOR_VERSION_SOFTWAREUPTODATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Applying to printer configuration.
        /// </summary>
        internal static string PRINTERJOB_APPLYCONFIG_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_APPLYCONFIG_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Success.
        /// </summary>
        internal static string PRINTERJOB_APPLYCONFIG_SUCCESS {
            get {
                return ResourceManager.GetString("PRINTERJOB_APPLYCONFIG_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apply Configuration.
        /// </summary>
        internal static string PRINTERJOB_APPLYCONFIG_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_APPLYCONFIG_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check &lt;Orion Drive&gt;\{0} for file compatibility..
        /// </summary>
        internal static string PRINTERJOB_CHECKKEYBOARDFONT_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_CHECKKEYBOARDFONT_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ADQ File Clean.
        /// </summary>
        internal static string PRINTERJOB_CLEARADQ_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_CLEARADQ_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connecting to &quot;{0}&quot;.
        /// </summary>
        internal static string PRINTERJOB_CONNECT_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_CONNECT_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} does not match printer Product Name &quot;{1}&quot;. Connection cancelled!.
        /// </summary>
        internal static string PRINTERJOB_CONNECT_PRINTERNOTMATCH {
            get {
                return ResourceManager.GetString("PRINTERJOB_CONNECT_PRINTERNOTMATCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apply All.
        /// </summary>
        internal static string PRINTERJOB_CONNECT_PROMPT_BUTTONDESC {
            get {
                return ResourceManager.GetString("PRINTERJOB_CONNECT_PROMPT_BUTTONDESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This printer&apos;s configuration was previously modified. Do you want to always update the config file to print to this printer?.
        /// </summary>
        internal static string PRINTERJOB_CONNECT_PROMPT_UPDATEMODIFIEDCONFIG {
            get {
                return ResourceManager.GetString("PRINTERJOB_CONNECT_PROMPT_UPDATEMODIFIEDCONFIG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This printer&apos;s configuration has an unknown status. Do you want to always update the config file to print to this printer?.
        /// </summary>
        internal static string PRINTERJOB_CONNECT_PROMPT_UPDATEUNKNOWNSTATUSCONFIG {
            get {
                return ResourceManager.GetString("PRINTERJOB_CONNECT_PROMPT_UPDATEUNKNOWNSTATUSCONFIG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To reload printer configuration, log off other users, then connect..
        /// </summary>
        internal static string PRINTERJOB_CONNECT_RELOADCONFIG_WARNING {
            get {
                return ResourceManager.GetString("PRINTERJOB_CONNECT_RELOADCONFIG_WARNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connect.
        /// </summary>
        internal static string PRINTERJOB_CONNECT_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_CONNECT_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switch to Orion keyboard font and reboot printer..
        /// </summary>
        internal static string PRINTERJOB_DISABLECUSTOMKEYBOARD_DESC {
            get {
                return ResourceManager.GetString("PRINTERJOB_DISABLECUSTOMKEYBOARD_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable Custom Keyboard Font.
        /// </summary>
        internal static string PRINTERJOB_DISABLECUSTOMKEYBOARD_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_DISABLECUSTOMKEYBOARD_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right click update_jobInfo.TargetAddress. Select Disconnect..
        /// </summary>
        internal static string PRINTERJOB_DISCONNECT_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_DISCONNECT_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disconnecting.
        /// </summary>
        internal static string PRINTERJOB_DISCONNECT_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_DISCONNECT_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Orion Configuration File(*.ini){0} version &quot;v{1}&quot; is available.
        /// </summary>
        internal static string PRINTERJOB_DOWNLOAD_CFGFILE {
            get {
                return ResourceManager.GetString("PRINTERJOB_DOWNLOAD_CFGFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Orion Message(*.ADQ) version &quot;v{0}&quot; is available.
        /// </summary>
        internal static string PRINTERJOB_DOWNLOAD_MSGFILE {
            get {
                return ResourceManager.GetString("PRINTERJOB_DOWNLOAD_MSGFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download latest keyboard system file &quot;{0}\{1}&quot; to internal memory and show Orion keyboard font option in printer configuration..
        /// </summary>
        internal static string PRINTERJOB_DOWNLOADCUSTOMKEYFILE_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_DOWNLOADCUSTOMKEYFILE_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download Orion Keyboard System File.
        /// </summary>
        internal static string PRINTERJOB_DOWNLOADCUSTOMKEYFILE_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_DOWNLOADCUSTOMKEYFILE_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download passcode file to Orion Drives and show Orion Keyboard Firmware option..
        /// </summary>
        internal static string PRINTERJOB_DOWNLOADOPERATORPASSCODEFILE_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_DOWNLOADOPERATORPASSCODEFILE_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download Operator Passcode File.
        /// </summary>
        internal static string PRINTERJOB_DOWNLOADOPERATORPASSCODEFILE_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_DOWNLOADOPERATORPASSCODEFILE_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download SQUIDCHECK.CSV to Orion Drives..
        /// </summary>
        internal static string PRINTERJOB_DOWNLOADSQUIDCHECKFILE_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_DOWNLOADSQUIDCHECKFILE_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download SQUIDCHECK.CSV.
        /// </summary>
        internal static string PRINTERJOB_DOWNLOADSQUIDCHECKFILE_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_DOWNLOADSQUIDCHECKFILE_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Orion Keyboard File &lt;Orion Drive&gt;\{0} was found.
        /// </summary>
        internal static string PRINTERJOB_ENABLECUSTOMKEYBOARD_DESC {
            get {
                return ResourceManager.GetString("PRINTERJOB_ENABLECUSTOMKEYBOARD_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Orion Keyboard Font.
        /// </summary>
        internal static string PRINTERJOB_ENABLECUSTOMKEYBOARD_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_ENABLECUSTOMKEYBOARD_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download of necessary file(s) for printer update failed.
        /// </summary>
        internal static string PRINTERJOB_ERROR_NOTLOCATED {
            get {
                return ResourceManager.GetString("PRINTERJOB_ERROR_NOTLOCATED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Printer update is not successful.
        /// </summary>
        internal static string PRINTERJOB_ERROR_UPDATEMSG {
            get {
                return ResourceManager.GetString("PRINTERJOB_ERROR_UPDATEMSG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removing unnecessary files from Orion Drive..
        /// </summary>
        internal static string PRINTERJOB_FILECLEAN_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_FILECLEAN_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Clean.
        /// </summary>
        internal static string PRINTERJOB_FILECLEAN_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_FILECLEAN_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronizing Orion File Drives.
        /// </summary>
        internal static string PRINTERJOB_GETMESSAGELIST_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_GETMESSAGELIST_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Orion File Drive Synchronization.
        /// </summary>
        internal static string PRINTERJOB_GETMESSAGELIST_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_GETMESSAGELIST_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to cci Ignore Check or Shutdown?.
        /// </summary>
        internal static string PRINTERJOB_REBOOT_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_REBOOT_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reboot.
        /// </summary>
        internal static string PRINTERJOB_REBOOT_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_REBOOT_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reading printer configuration.
        /// </summary>
        internal static string PRINTERJOB_RELOADCONFIG_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_RELOADCONFIG_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reload Configuration.
        /// </summary>
        internal static string PRINTERJOB_RELOADCONFIG_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_RELOADCONFIG_TITLE", resourceCulture);
            }
        }
    }
}

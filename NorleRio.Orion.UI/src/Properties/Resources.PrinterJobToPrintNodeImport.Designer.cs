namespace NorleRio.Orion.UI.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class Resources {
        
        internal static string PRINTERJOB_RESETCALIBRATION_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_RESETCALIBRATION_DESCRIPTION", resourceCulture);
            }
        }

        internal static string PRINTERJOB_RESETCALIBRATION_REBOOT_INFO {
            get {
                return ResourceManager.GetString("PRINTERJOB_RESETCALIBRATION_REBOOT_INFO", resourceCulture);
            }
        }

        internal static string PRINTERJOB_RESETCALIBRATION_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_RESETCALIBRATION_TITLE", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_RESETINKLEVEL_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_RESETINKLEVEL_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_RESETINKLEVEL_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_RESETINKLEVEL_TITLE", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_RESETPRODUCTIONCOUNTER_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_RESETPRODUCTIONCOUNTER_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_RESETPRODUCTIONCOUNTER_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_RESETPRODUCTIONCOUNTER_TITLE", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_RESTORECONNECTION_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_RESTORECONNECTION_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_RESTORECONNECTION_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_RESTORECONNECTION_TITLE", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_SAVECFGTOMSG_DESC_DOWNLOAD {
            get {
                return ResourceManager.GetString("PRINTERJOB_SAVECFGTOMSG_DESC_DOWNLOAD", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_SAVECFGTOMSG_DESC_SAVE {
            get {
                return ResourceManager.GetString("PRINTERJOB_SAVECFGTOMSG_DESC_SAVE", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_SAVECFGTOMSG_DESC_UPLOAD {
            get {
                return ResourceManager.GetString("PRINTERJOB_SAVECFGTOMSG_DESC_UPLOAD", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_SAVECFGTOMSG_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_SAVECFGTOMSG_TITLE", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_STARTOPTMODE_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_STARTOPTMODE_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_STARTOPTMODE_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_STARTOPTMODE_TITLE", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_STARTOPTMODEPERSIST_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_STARTOPTMODEPERSIST_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_STARTOPTMODEPERSIST_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_STARTOPTMODEPERSIST_TITLE", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_STARTPRINTING_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_STARTPRINTING_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_STARTPRINTING_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_STARTPRINTING_TITLE", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_STARTSTOPOPTMODE_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_STARTSTOPOPTMODE_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_STARTSTOPOPTMODE_PROMPT_TURNOFF {
            get {
                return ResourceManager.GetString("PRINTERJOB_STARTSTOPOPTMODE_PROMPT_TURNOFF", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_STARTSTOPOPTMODE_PROMPT_TURNON {
            get {
                return ResourceManager.GetString("PRINTERJOB_STARTSTOPOPTMODE_PROMPT_TURNON", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_STARTSTOPOPTMODE_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_STARTSTOPOPTMODE_TITLE", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_STOPOPTMODE_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_STOPOPTMODE_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_STOPOPTMODE_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_STOPOPTMODE_TITLE", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_STOPPRINTING_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_STOPPRINTING_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_STOPPRINTING_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_STOPPRINTING_TITLE", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_SYNCDATETIME_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_SYNCDATETIME_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_SYNCDATETIME_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_SYNCDATETIME_TITLE", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_SYNCDATETIME_WARNING {
            get {
                return ResourceManager.GetString("PRINTERJOB_SYNCDATETIME_WARNING", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_UPLOAD_MSGFILE {
            get {
                return ResourceManager.GetString("PRINTERJOB_UPLOAD_MSGFILE", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_UPLOADCUSTOMKEYFILE_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_UPLOADCUSTOMKEYFILE_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_UPLOADCUSTOMKEYFILE_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_UPLOADCUSTOMKEYFILE_TITLE", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_UPLOADKEYBOARDFONT_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_UPLOADKEYBOARDFONT_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_UPLOADKEYBOARDFONT_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_UPLOADKEYBOARDFONT_TITLE", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_UPLOADOPERATORPASSCODEFILE_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRINTERJOB_UPLOADOPERATORPASSCODEFILE_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_UPLOADOPERATORPASSCODEFILE_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_UPLOADOPERATORPASSCODEFILE_TITLE", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_WARNING_STARTPRINTING {
            get {
                return ResourceManager.GetString("PRINTERJOB_WARNING_STARTPRINTING", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_WARNING_STOPPRINTING {
            get {
                return ResourceManager.GetString("PRINTERJOB_WARNING_STOPPRINTING", resourceCulture);
            }
        }
        
        internal static string PRINTERJOB_WRITEAUTODATA_TITLE {
            get {
                return ResourceManager.GetString("PRINTERJOB_WRITEAUTODATA_TITLE", resourceCulture);
            }
        }
        
        internal static string PRINTERLIST_ERROR_DELETEINUSEPRINTER {
            get {
                return ResourceManager.GetString("PRINTERLIST_ERROR_DELETEINUSEPRINTER", resourceCulture);
            }
        }
        
        internal static string PRINTERLIST_INFO_REFRESHIPADDRESS {
            get {
                return ResourceManager.GetString("PRINTERLIST_INFO_REFRESHIPADDRESS", resourceCulture);
            }
        }
        
        internal static string PRINTERLIST_WARNING_DELETEPRINTERCONFIRMATION {
            get {
                return ResourceManager.GetString("PRINTERLIST_WARNING_DELETEPRINTERCONFIRMATION", resourceCulture);
            }
        }
        
        internal static string PRINTERLIST_WARNING_REMOVEALLUNREFPRINTERS {
            get {
                return ResourceManager.GetString("PRINTERLIST_WARNING_REMOVEALLUNREFPRINTERS", resourceCulture);
            }
        }
        
        internal static string PRINTERNETWORKCONFIG_ERROR_BLANKBYTEINGATEWAY {
            get {
                return ResourceManager.GetString("PRINTERNETWORKCONFIG_ERROR_BLANKBYTEINGATEWAY", resourceCulture);
            }
        }
        
        internal static string PRINTERNETWORKCONFIG_ERROR_BLANKBYTEINIP {
            get {
                return ResourceManager.GetString("PRINTERNETWORKCONFIG_ERROR_BLANKBYTEINIP", resourceCulture);
            }
        }
        
        internal static string PRINTERNETWORKCONFIG_ERROR_BLANKBYTEINSUBNETMASK {
            get {
                return ResourceManager.GetString("PRINTERNETWORKCONFIG_ERROR_BLANKBYTEINSUBNETMASK", resourceCulture);
            }
        }
        
        internal static string PRINTERNETWORKCONFIG_ERROR_BLANKIP {
            get {
                return ResourceManager.GetString("PRINTERNETWORKCONFIG_ERROR_BLANKIP", resourceCulture);
            }
        }
        
        internal static string PRINTERNETWORKCONFIG_ERROR_CLASSANOTSTART255 {
            get {
                return ResourceManager.GetString("PRINTERNETWORKCONFIG_ERROR_CLASSANOTSTART255", resourceCulture);
            }
        }
        
        internal static string PRINTERNETWORKCONFIG_ERROR_CLASSBNOTSTART255 {
            get {
                return ResourceManager.GetString("PRINTERNETWORKCONFIG_ERROR_CLASSBNOTSTART255", resourceCulture);
            }
        }
        
        internal static string PRINTERNETWORKCONFIG_ERROR_CLASSCNOTSTART255 {
            get {
                return ResourceManager.GetString("PRINTERNETWORKCONFIG_ERROR_CLASSCNOTSTART255", resourceCulture);
            }
        }
        
        internal static string PRINTERNETWORKCONFIG_ERROR_CLASSDNOTALLOWED {
            get {
                return ResourceManager.GetString("PRINTERNETWORKCONFIG_ERROR_CLASSDNOTALLOWED", resourceCulture);
            }
        }
        
        internal static string PRINTERNETWORKCONFIG_ERROR_CLASSENOTALLOWED {
            get {
                return ResourceManager.GetString("PRINTERNETWORKCONFIG_ERROR_CLASSENOTALLOWED", resourceCulture);
            }
        }
        
        internal static string PRINTERNETWORKCONFIG_ERROR_INVALIDIP {
            get {
                return ResourceManager.GetString("PRINTERNETWORKCONFIG_ERROR_INVALIDIP", resourceCulture);
            }
        }
        
        internal static string PRINTERNETWORKCONFIG_ERROR_IPBROADCASTIP {
            get {
                return ResourceManager.GetString("PRINTERNETWORKCONFIG_ERROR_IPBROADCASTIP", resourceCulture);
            }
        }
        
        internal static string PRINTERNETWORKCONFIG_ERROR_IPLOOPBACKADDRESS {
            get {
                return ResourceManager.GetString("PRINTERNETWORKCONFIG_ERROR_IPLOOPBACKADDRESS", resourceCulture);
            }
        }
        
        internal static string PRINTERNETWORKCONFIG_ERROR_IPNETWORKID {
            get {
                return ResourceManager.GetString("PRINTERNETWORKCONFIG_ERROR_IPNETWORKID", resourceCulture);
            }
        }
        
        internal static string PRINTERNETWORKCONFIG_ERROR_IPOUTOFSUBNETMASK {
            get {
                return ResourceManager.GetString("PRINTERNETWORKCONFIG_ERROR_IPOUTOFSUBNETMASK", resourceCulture);
            }
        }
        
        internal static string PRINTERNETWORKCONFIG_ERROR_IPSTARTWITHZERO {
            get {
                return ResourceManager.GetString("PRINTERNETWORKCONFIG_ERROR_IPSTARTWITHZERO", resourceCulture);
            }
        }
        
        internal static string PRINTERNETWORKCONFIG_ERROR_SAMECAMERASELECTED {
            get {
                return ResourceManager.GetString("PRINTERNETWORKCONFIG_ERROR_SAMECAMERASELECTED", resourceCulture);
            }
        }
        
        internal static string PRINTERNETWORKCONFIG_PROMPT_FIXERROR {
            get {
                return ResourceManager.GetString("PRINTERNETWORKCONFIG_PROMPT_FIXERROR", resourceCulture);
            }
        }
        
        internal static string PRINTERNETWORKCONFIG_WARNING_STATICIP {
            get {
                return ResourceManager.GetString("PRINTERNETWORKCONFIG_WARNING_STATICIP", resourceCulture);
            }
        }
        
        internal static string PRINTERPRINTHEADSELECTOR_ERROR_NOPRINTHEADSELECTED {
            get {
                return ResourceManager.GetString("PRINTERPRINTHEADSELECTOR_ERROR_NOPRINTHEADSELECTED", resourceCulture);
            }
        }
        
        internal static string PRINTERPRINTHEADSELECTOR_PRINTHEADITEM {
            get {
                return ResourceManager.GetString("PRINTERPRINTHEADSELECTOR_PRINTHEADITEM", resourceCulture);
            }
        }
        
        internal static string PRINTERREGISTER_ALREADYLOCATEDPRINTER {
            get {
                return ResourceManager.GetString("PRINTERREGISTER_ALREADYLOCATEDPRINTER", resourceCulture);
            }
        }
        
        internal static string PRINTERREGISTER_ALREADYREGISTERED {
            get {
                return ResourceManager.GetString("PRINTERREGISTER_ALREADYREGISTERED", resourceCulture);
            }
        }
        
        internal static string PRINTERREGISTER_CONNECTTOPRINTERFORCONFIG {
            get {
                return ResourceManager.GetString("PRINTERREGISTER_CONNECTTOPRINTERFORCONFIG", resourceCulture);
            }
        }
        
        internal static string PRINTERREGISTER_COPYDEFAULTCONFIG {
            get {
                return ResourceManager.GetString("PRINTERREGISTER_COPYDEFAULTCONFIG", resourceCulture);
            }
        }
        
        internal static string PRINTERREGISTER_COPYDEFAULTCONFIGFILEERROR {
            get {
                return ResourceManager.GetString("PRINTERREGISTER_COPYDEFAULTCONFIGFILEERROR", resourceCulture);
            }
        }
        
        internal static string PRINTERREGISTER_NOPRINTERFOUND {
            get {
                return ResourceManager.GetString("PRINTERREGISTER_NOPRINTERFOUND", resourceCulture);
            }
        }
        
        internal static string PRINTERREGISTER_NOPRINTERSELECTED {
            get {
                return ResourceManager.GetString("PRINTERREGISTER_NOPRINTERSELECTED", resourceCulture);
            }
        }
        
        internal static string PRINTERREGISTER_RETRIEVECONFIGFAILUREERROR {
            get {
                return ResourceManager.GetString("PRINTERREGISTER_RETRIEVECONFIGFAILUREERROR", resourceCulture);
            }
        }
        
        internal static string PRINTERREGISTER_UPDATEPRINTERWARNING {
            get {
                return ResourceManager.GetString("PRINTERREGISTER_UPDATEPRINTERWARNING", resourceCulture);
            }
        }
        
        internal static string PRINTERSSELECTOR_TITLE_REFRESHPRINTERLIST {
            get {
                return ResourceManager.GetString("PRINTERSSELECTOR_TITLE_REFRESHPRINTERLIST", resourceCulture);
            }
        }
        
        internal static string PRINTERUPDATE_APPLYINKSYSTEMCONFIG {
            get {
                return ResourceManager.GetString("PRINTERUPDATE_APPLYINKSYSTEMCONFIG", resourceCulture);
            }
        }
        
        internal static string PRINTERUPDATE_COLUMNTITLE_PROGRESS {
            get {
                return ResourceManager.GetString("PRINTERUPDATE_COLUMNTITLE_PROGRESS", resourceCulture);
            }
        }
        
        internal static string PRINTERUPDATE_COLUMNTITLE_RESULT {
            get {
                return ResourceManager.GetString("PRINTERUPDATE_COLUMNTITLE_RESULT", resourceCulture);
            }
        }
        
        internal static string PRINTERUPDATE_COLUMNTITLE_TODO {
            get {
                return ResourceManager.GetString("PRINTERUPDATE_COLUMNTITLE_TODO", resourceCulture);
            }
        }
        
        internal static string PRINTERUPDATE_CREATEUPDATEDIR {
            get {
                return ResourceManager.GetString("PRINTERUPDATE_CREATEUPDATEDIR", resourceCulture);
            }
        }
        
        internal static string PRINTERUPDATE_ERROR_RECONNECT {
            get {
                return ResourceManager.GetString("PRINTERUPDATE_ERROR_RECONNECT", resourceCulture);
            }
        }
        
        internal static string PRINTERUPDATE_FAILEDRETRYPROMPT {
            get {
                return ResourceManager.GetString("PRINTERUPDATE_FAILEDRETRYPROMPT", resourceCulture);
            }
        }
        
        internal static string PRINTERUPDATE_POWERCYCLEPRINTER {
            get {
                return ResourceManager.GetString("PRINTERUPDATE_POWERCYCLEPRINTER", resourceCulture);
            }
        }
        
        internal static string PRINTERUPDATE_REBOOTPROMPT {
            get {
                return ResourceManager.GetString("PRINTERUPDATE_REBOOTPROMPT", resourceCulture);
            }
        }
        
        internal static string PRINTERUPDATE_RESETPRINTER {
            get {
                return ResourceManager.GetString("PRINTERUPDATE_RESETPRINTER", resourceCulture);
            }
        }
        
        internal static string PRINTERUPDATE_STARTFPGAUPDATE {
            get {
                return ResourceManager.GetString("PRINTERUPDATE_STARTFPGAUPDATE", resourceCulture);
            }
        }
        
        internal static string PRINTERUPDATE_STARTPRINTHEADSOFTWAREUPDATE {
            get {
                return ResourceManager.GetString("PRINTERUPDATE_STARTPRINTHEADSOFTWAREUPDATE", resourceCulture);
            }
        }
        
        internal static string PRINTERUPDATE_STARTSWUPDATE {
            get {
                return ResourceManager.GetString("PRINTERUPDATE_STARTSWUPDATE", resourceCulture);
            }
        }
        
        internal static string PRINTERUPDATE_UPLOADFPGAUPDATE {
            get {
                return ResourceManager.GetString("PRINTERUPDATE_UPLOADFPGAUPDATE", resourceCulture);
            }
        }
        
        internal static string PRINTERUPDATE_UPLOADINKSYSTEMCONFIGUPDATE {
            get {
                return ResourceManager.GetString("PRINTERUPDATE_UPLOADINKSYSTEMCONFIGUPDATE", resourceCulture);
            }
        }
        
        internal static string PRINTERUPDATE_UPLOADPRINTHEADUPDATE {
            get {
                return ResourceManager.GetString("PRINTERUPDATE_UPLOADPRINTHEADUPDATE", resourceCulture);
            }
        }
        
        internal static string PRINTERUPDATE_UPLOADSWUPDATE {
            get {
                return ResourceManager.GetString("PRINTERUPDATE_UPLOADSWUPDATE", resourceCulture);
            }
        }
        
        internal static string PRINTERUPDATE_WAITFPGAUPDATE {
            get {
                return ResourceManager.GetString("PRINTERUPDATE_WAITFPGAUPDATE", resourceCulture);
            }
        }
        
        internal static string PRINTERUPDATE_WAITPRINTHEADSOFTWAREUPDATE {
            get {
                return ResourceManager.GetString("PRINTERUPDATE_WAITPRINTHEADSOFTWAREUPDATE", resourceCulture);
            }
        }
        
        internal static string PRINTERUPDATE_WAITSWUPDATE {
            get {
                return ResourceManager.GetString("PRINTERUPDATE_WAITSWUPDATE", resourceCulture);
            }
        }
        
        internal static string PRINTERUPDATE_WAITUNTILCONNECT {
            get {
                return ResourceManager.GetString("PRINTERUPDATE_WAITUNTILCONNECT", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap PrintNode1 {
            get {
                object obj = ResourceManager.GetObject("PrintNode1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string PRINTNODEEDITOR_BUTTON_NEXT {
            get {
                return ResourceManager.GetString("PRINTNODEEDITOR_BUTTON_NEXT", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEDITOR_BUTTON_OK {
            get {
                return ResourceManager.GetString("PRINTNODEEDITOR_BUTTON_OK", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEDITOR_DEFAULTNODENAME {
            get {
                return ResourceManager.GetString("PRINTNODEEDITOR_DEFAULTNODENAME", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEDITOR_ERROR_DEPTHEMPTY {
            get {
                return ResourceManager.GetString("PRINTNODEEDITOR_ERROR_DEPTHEMPTY", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEDITOR_ERROR_HEIGHTEMPTY {
            get {
                return ResourceManager.GetString("PRINTNODEEDITOR_ERROR_HEIGHTEMPTY", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEDITOR_ERROR_INVALIDNAME {
            get {
                return ResourceManager.GetString("PRINTNODEEDITOR_ERROR_INVALIDNAME", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEDITOR_ERROR_INVALIDSUBSTRATETYPE {
            get {
                return ResourceManager.GetString("PRINTNODEEDITOR_ERROR_INVALIDSUBSTRATETYPE", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEDITOR_ERROR_NAMEEMPTY {
            get {
                return ResourceManager.GetString("PRINTNODEEDITOR_ERROR_NAMEEMPTY", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEDITOR_ERROR_NAMEEXISTING {
            get {
                return ResourceManager.GetString("PRINTNODEEDITOR_ERROR_NAMEEXISTING", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEDITOR_ERROR_SUBSTRATEIMAGEMISSING {
            get {
                return ResourceManager.GetString("PRINTNODEEDITOR_ERROR_SUBSTRATEIMAGEMISSING", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEDITOR_ERROR_SURFACEEMPTY {
            get {
                return ResourceManager.GetString("PRINTNODEEDITOR_ERROR_SURFACEEMPTY", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEDITOR_ERROR_UNITEMPTY {
            get {
                return ResourceManager.GetString("PRINTNODEEDITOR_ERROR_UNITEMPTY", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEDITOR_ERROR_WIDTHEMPTY {
            get {
                return ResourceManager.GetString("PRINTNODEEDITOR_ERROR_WIDTHEMPTY", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEDITOR_PROMPT_DELETESURFACE {
            get {
                return ResourceManager.GetString("PRINTNODEEDITOR_PROMPT_DELETESURFACE", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEXPORT_CHOOSEFOLDER {
            get {
                return ResourceManager.GetString("PRINTNODEEXPORT_CHOOSEFOLDER", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEXPORT_ERROR_NOPRINTNODESELECTED {
            get {
                return ResourceManager.GetString("PRINTNODEEXPORT_ERROR_NOPRINTNODESELECTED", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEXPORT_INFO_ALREADYFINISHED {
            get {
                return ResourceManager.GetString("PRINTNODEEXPORT_INFO_ALREADYFINISHED", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEXPORT_INFO_EXPORTSUCCESS {
            get {
                return ResourceManager.GetString("PRINTNODEEXPORT_INFO_EXPORTSUCCESS", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEXPORT_JOB_CLEAR {
            get {
                return ResourceManager.GetString("PRINTNODEEXPORT_JOB_CLEAR", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEXPORT_JOB_EXPORTMESSAGE {
            get {
                return ResourceManager.GetString("PRINTNODEEXPORT_JOB_EXPORTMESSAGE", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEXPORT_JOB_EXPORTPRINTER {
            get {
                return ResourceManager.GetString("PRINTNODEEXPORT_JOB_EXPORTPRINTER", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEXPORT_JOB_GENERATEPRINTERLIST {
            get {
                return ResourceManager.GetString("PRINTNODEEXPORT_JOB_GENERATEPRINTERLIST", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEXPORT_JOB_GENERATEPRINTNODELIST {
            get {
                return ResourceManager.GetString("PRINTNODEEXPORT_JOB_GENERATEPRINTNODELIST", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEXPORT_STATUS_CANCELED {
            get {
                return ResourceManager.GetString("PRINTNODEEXPORT_STATUS_CANCELED", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEXPORT_STATUS_DONE {
            get {
                return ResourceManager.GetString("PRINTNODEEXPORT_STATUS_DONE", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEXPORT_STATUS_FAILED {
            get {
                return ResourceManager.GetString("PRINTNODEEXPORT_STATUS_FAILED", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEXPORT_STATUS_INPROCESS {
            get {
                return ResourceManager.GetString("PRINTNODEEXPORT_STATUS_INPROCESS", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEXPORT_STATUS_WAITING {
            get {
                return ResourceManager.GetString("PRINTNODEEXPORT_STATUS_WAITING", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEXPORT_WARNING_CANCEL {
            get {
                return ResourceManager.GetString("PRINTNODEEXPORT_WARNING_CANCEL", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEXPORT_WARNING_CLEARALL {
            get {
                return ResourceManager.GetString("PRINTNODEEXPORT_WARNING_CLEARALL", resourceCulture);
            }
        }
        
        internal static string PRINTNODEEXPORT_WARNING_OVERWRITEMESSAGE {
            get {
                return ResourceManager.GetString("PRINTNODEEXPORT_WARNING_OVERWRITEMESSAGE", resourceCulture);
            }
        }
        
        internal static string PRINTNODEIMPORT_CHOOSEFOLDER {
            get {
                return ResourceManager.GetString("PRINTNODEIMPORT_CHOOSEFOLDER", resourceCulture);
            }
        }
        
        internal static string PRINTNODEIMPORT_ERROR_NOPRINTNODESELECTED {
            get {
                return ResourceManager.GetString("PRINTNODEIMPORT_ERROR_NOPRINTNODESELECTED", resourceCulture);
            }
        }
        
        internal static string PRINTNODEIMPORT_INFO_ALREADYFINISHED {
            get {
                return ResourceManager.GetString("PRINTNODEIMPORT_INFO_ALREADYFINISHED", resourceCulture);
            }
        }
        
        internal static string PRINTNODEIMPORT_INFO_IMPORTSUCCESS {
            get {
                return ResourceManager.GetString("PRINTNODEIMPORT_INFO_IMPORTSUCCESS", resourceCulture);
            }
        }
        
        internal static string PRINTNODEIMPORT_INVALIDFOLDER {
            get {
                return ResourceManager.GetString("PRINTNODEIMPORT_INVALIDFOLDER", resourceCulture);
            }
        }
        
        internal static string PRINTNODEIMPORT_JOB_CLEAR {
            get {
                return ResourceManager.GetString("PRINTNODEIMPORT_JOB_CLEAR", resourceCulture);
            }
        }
        
        internal static string PRINTNODEIMPORT_JOB_IMPORTMESSAGE {
            get {
                return ResourceManager.GetString("PRINTNODEIMPORT_JOB_IMPORTMESSAGE", resourceCulture);
            }
        }
        
        internal static string PRINTNODEIMPORT_JOB_UPDATEPRINTERLIST {
            get {
                return ResourceManager.GetString("PRINTNODEIMPORT_JOB_UPDATEPRINTERLIST", resourceCulture);
            }
        }
        
        internal static string PRINTNODEIMPORT_JOB_UPDATEPRINTNODELIST {
            get {
                return ResourceManager.GetString("PRINTNODEIMPORT_JOB_UPDATEPRINTNODELIST", resourceCulture);
            }
        }
        
        internal static string PRINTNODEIMPORT_PRINTSTATIONFILEFILTER {
            get {
                return ResourceManager.GetString("PRINTNODEIMPORT_PRINTSTATIONFILEFILTER", resourceCulture);
            }
        }
        
        internal static string PRINTNODEIMPORT_STATUS_CANCELED {
            get {
                return ResourceManager.GetString("PRINTNODEIMPORT_STATUS_CANCELED", resourceCulture);
            }
        }
        
        internal static string PRINTNODEIMPORT_STATUS_DONE {
            get {
                return ResourceManager.GetString("PRINTNODEIMPORT_STATUS_DONE", resourceCulture);
            }
        }
        
        internal static string PRINTNODEIMPORT_STATUS_FAILED {
            get {
                return ResourceManager.GetString("PRINTNODEIMPORT_STATUS_FAILED", resourceCulture);
            }
        }
    }
}

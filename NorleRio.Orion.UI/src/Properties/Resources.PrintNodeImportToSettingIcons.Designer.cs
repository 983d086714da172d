namespace NorleRio.Orion.UI.Properties {
    internal partial class Resources {
        /// <summary>
        /// Each property looks up its value by the literal key string, not by the property name.
        /// Renaming a property is safe only if the key string is left alone, and renaming a key
        /// needs the same change in every culture's resource file. The lookup uses resourceCulture,
        /// the culture held on this partial class. While it is null, ResourceManager falls back to
        /// the thread's CurrentUICulture, so text follows the UI language at the moment of each
        /// call.
        /// </summary>
        internal static string PRINTNODEIMPORT_STATUS_INPROCESS {
            get {
                // GetString returns null when no resource file in the fallback chain has this key.
                // Callers that format or measure the text would then fail at their own site, not
                // here. The value is read on every get, so a culture change takes effect on the
                // next read without restarting.
                return ResourceManager.GetString("PRINTNODEIMPORT_STATUS_INPROCESS", resourceCulture);
            }
        }
        /// <summary>
        /// The import status and warning strings in this group are read each time a message box or
        /// grid cell is built. Nothing here caches them, so showing them repeatedly costs a lookup
        /// per call.
        /// </summary>
        internal static string PRINTNODEIMPORT_STATUS_WAITING {
            get {
                return ResourceManager.GetString("PRINTNODEIMPORT_STATUS_WAITING", resourceCulture);
            }
        }
        internal static string PRINTNODEIMPORT_WARNING_CANCEL {
            get {
                return ResourceManager.GetString("PRINTNODEIMPORT_WARNING_CANCEL", resourceCulture);
            }
        }
        internal static string PRINTNODEIMPORT_WARNING_CLEARALL {
            get {
                return ResourceManager.GetString("PRINTNODEIMPORT_WARNING_CLEARALL", resourceCulture);
            }
        }
        internal static string PRINTNODEIMPORT_WARNING_CLOSEMESSAGES {
            get {
                return ResourceManager.GetString("PRINTNODEIMPORT_WARNING_CLOSEMESSAGES", resourceCulture);
            }
        }
        internal static string PRINTNODEIMPORT_WARNING_OVERWRITEMESSAGE {
            get {
                return ResourceManager.GetString("PRINTNODEIMPORT_WARNING_OVERWRITEMESSAGE", resourceCulture);
            }
        }
        internal static string PRINTNODEIMPORT_WARNING_OVERWRITEPRINTSTATION {
            get {
                return ResourceManager.GetString("PRINTNODEIMPORT_WARNING_OVERWRITEPRINTSTATION", resourceCulture);
            }
        }
        /// <summary>
        /// This key is spelled PANDEL while its neighbours use PANEL. The property name and the
        /// resource key must match character for character, so the spelling has to stay as it
        /// stands in both places.
        /// </summary>
        internal static string PRINTNODEPANDEL_ERROR_CLEARUSBDISK {
            get {
                return ResourceManager.GetString("PRINTNODEPANDEL_ERROR_CLEARUSBDISK", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_CLEAR_BEFORE_EXPORT {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_CLEAR_BEFORE_EXPORT", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_CONFIRM_REMOVABLE_DISK {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_CONFIRM_REMOVABLE_DISK", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_CREATEPRINTERMESSAGE_ERROR {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_CREATEPRINTERMESSAGE_ERROR", resourceCulture);
            }
        }
        /// <summary>
        /// This suffix is looked up per culture like every other string, so any name built from it
        /// depends on the active UI culture when it is built.
        /// </summary>
        internal static string PRINTNODEPANEL_DUP_PRINTNODENAME_SUFFIX {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_DUP_PRINTNODENAME_SUFFIX", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_ERROR_EXPORTMESSAGE_COPYFILE {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_ERROR_EXPORTMESSAGE_COPYFILE", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_ERROR_FILENOTFOUND {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_ERROR_FILENOTFOUND", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_ERROR_HEADSONPERPENDICULARSURFACE {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_ERROR_HEADSONPERPENDICULARSURFACE", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_ERROR_NETWORKCONFIGERROR {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_ERROR_NETWORKCONFIGERROR", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_ERROR_OPENMESSAGE {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_ERROR_OPENMESSAGE", resourceCulture);
            }
        }
        /// <summary>
        /// A message naming a file system, like any other, is translated per culture. The text
        /// itself is not checked by any code in this file.
        /// </summary>
        internal static string PRINTNODEPANEL_EXPORT_FAT32ONLY {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_EXPORT_FAT32ONLY", resourceCulture);
            }
        }
        /// <summary>
        /// The key spells SUCECSS. The lookup only succeeds because the resource file uses the
        /// identical spelling, so changing either side alone makes GetString return null.
        /// </summary>
        internal static string PRINTNODEPANEL_EXPORT_TO_USB_SUCECSS {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_EXPORT_TO_USB_SUCECSS", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_EXPORT_TO_USB_TITLE {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_EXPORT_TO_USB_TITLE", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_INFO_NOPRINTHEADADDED {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_INFO_NOPRINTHEADADDED", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_INFO_OSNOTSUPPORTED_NLS {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_INFO_OSNOTSUPPORTED_NLS", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_INFO_PRINTHEADADDED {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_INFO_PRINTHEADADDED", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_MESSAGEALREADYOPEN {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_MESSAGEALREADYOPEN", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_MESSAGEDIFFERENTFROMPRINTNODEWARNING {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_MESSAGEDIFFERENTFROMPRINTNODEWARNING", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_NODATATOPRINT_ERROR {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_NODATATOPRINT_ERROR", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_NOINKUSAGEESTIMATE_ERROR {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_NOINKUSAGEESTIMATE_ERROR", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_NOSUBSTRATESURFACEAVAILABLE {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_NOSUBSTRATESURFACEAVAILABLE", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_NOTALLSUBSTRATECONFIGURED {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_NOTALLSUBSTRATECONFIGURED", resourceCulture);
            }
        }
        /// <summary>
        /// This value is looked up per culture like every other string. Because of that, a
        /// translator can change whatever this text holds, just as with any other entry in this
        /// file.
        /// </summary>
        internal static string PRINTNODEPANEL_ORIONMESSAGEFILTER {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_ORIONMESSAGEFILTER", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_PRINTERCONFIGURATION_ALREADY_OPEN {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_PRINTERCONFIGURATION_ALREADY_OPEN", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_PRINTERCONFIGURATION_OPENLASTCONFIG {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_PRINTERCONFIGURATION_OPENLASTCONFIG", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_PRINTERDELETEWARNING {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_PRINTERDELETEWARNING", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_PRINTHEADDELETEWARNING {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_PRINTHEADDELETEWARNING", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_PRINTNODEDELETEWARNING {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_PRINTNODEDELETEWARNING", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_PROMPT_CLOSEORION {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_PROMPT_CLOSEORION", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_PROMPT_EXCEEDINGELEMENTS {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_PROMPT_EXCEEDINGELEMENTS", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_PROMPT_FIXLICFILE {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_PROMPT_FIXLICFILE", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_PROMPT_NOENOUGHSUBSTRATESPACE {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_PROMPT_NOENOUGHSUBSTRATESPACE", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_PROMPT_NOUSBFOUND_RETRY {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_PROMPT_NOUSBFOUND_RETRY", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_PROMPT_PLUGIN_USBDISK {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_PROMPT_PLUGIN_USBDISK", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_PROMPT_SAVE_BEFORE_EXPORT {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_PROMPT_SAVE_BEFORE_EXPORT", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_PROMPT_SAVE_BEFORE_SENDTOPRINTER {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_PROMPT_SAVE_BEFORE_SENDTOPRINTER", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_PROMPT_SYNCMESSAGES {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_PROMPT_SYNCMESSAGES", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_PROMPT_SYNCMESSAGESTRUCTURE {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_PROMPT_SYNCMESSAGESTRUCTURE", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_PROMPT_SYNCMESSAGESTRUCTUREWITHSAVE {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_PROMPT_SYNCMESSAGESTRUCTUREWITHSAVE", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_REPLACEPRINTER_APPLYTOALL {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_REPLACEPRINTER_APPLYTOALL", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_REPLACEPRINTER_DESC {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_REPLACEPRINTER_DESC", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_REPLACEPRINTER_TITLE {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_REPLACEPRINTER_TITLE", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_REPLACEPRINTER_WARNING {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_REPLACEPRINTER_WARNING", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_REPLACEPRINTER_WARNING_ALL {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_REPLACEPRINTER_WARNING_ALL", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_SELECT_MESSAGE_TO_EXPORT_TITLE {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_SELECT_MESSAGE_TO_EXPORT_TITLE", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_SELECT_MESSAGE_TO_OPEN_TITLE {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_SELECT_MESSAGE_TO_OPEN_TITLE", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_SELECT_MESSAGE_TO_PRINT_TITLE {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_SELECT_MESSAGE_TO_PRINT_TITLE", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_SELECT_REMOVABLE_DISK {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_SELECT_REMOVABLE_DISK", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_SELECTEXPORTFOLDER {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_SELECTEXPORTFOLDER", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_SHADOWPRINTERS_DESC {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_SHADOWPRINTERS_DESC", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_SHADOWPRINTERS_MENUITEM {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_SHADOWPRINTERS_MENUITEM", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_SHADOWPRINTERS_TITLE {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_SHADOWPRINTERS_TITLE", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_SUBSTRATEDELETEWARNING {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_SUBSTRATEDELETEWARNING", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_UPDATE_INUSEPRINTER_ERROR {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_UPDATE_INUSEPRINTER_ERROR", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_UPDATE_INUSEPRINTER_ERROR_SOLUTION {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_UPDATE_INUSEPRINTER_ERROR_SOLUTION", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_UPDATE_INUSEPRINTER_HEADS {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_UPDATE_INUSEPRINTER_HEADS", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_UPDATE_INUSEPRINTER_JETS {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_UPDATE_INUSEPRINTER_JETS", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_UPDATE_INUSEPRINTER_PRINTERTYPE {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_UPDATE_INUSEPRINTER_PRINTERTYPE", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_WARNING_CLOSEPRINTCONFIG {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_WARNING_CLOSEPRINTCONFIG", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_WARNING_CONNECTTOVIRTUALPRINTER {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_WARNING_CONNECTTOVIRTUALPRINTER", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_WARNING_MODIFIEDCONFIGURATION_APPLY {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_WARNING_MODIFIEDCONFIGURATION_APPLY", resourceCulture);
            }
        }
        internal static string PRINTNODEPANEL_WARNING_REQUIREDPRINTERNOTMATCHTEMPLATE {
            get {
                return ResourceManager.GetString("PRINTNODEPANEL_WARNING_REQUIREDPRINTERNOTMATCHTEMPLATE", resourceCulture);
            }
        }
        /// <summary>
        /// The PRINTNODESPANEL prefix differs from the PRINTNODEPANEL prefix above. These are
        /// separate keys, and they sort apart in the resource file because of that one letter.
        /// </summary>
        internal static string PRINTNODESPANEL_ERROR_NOTCOMPATIBLEBATCHMESSAGETOEXPORT {
            get {
                return ResourceManager.GetString("PRINTNODESPANEL_ERROR_NOTCOMPATIBLEBATCHMESSAGETOEXPORT", resourceCulture);
            }
        }
        internal static string PRINTNODESPANEL_ERROR_NOTCOMPATIBLEBATCHMESSAGETOPRINTER {
            get {
                return ResourceManager.GetString("PRINTNODESPANEL_ERROR_NOTCOMPATIBLEBATCHMESSAGETOPRINTER", resourceCulture);
            }
        }
        internal static string PRINTNODESPANEL_TITLE_EXPORTMESSAGETOPRINTER {
            get {
                return ResourceManager.GetString("PRINTNODESPANEL_TITLE_EXPORTMESSAGETOPRINTER", resourceCulture);
            }
        }
        /// <summary>
        /// Image properties call GetObject and cast the result to Bitmap. If the stored entry is
        /// not a Bitmap, the cast throws InvalidCastException. If the key is missing, the getter
        /// returns null instead. The _24 and _32 suffixes are separate resources with separate
        /// keys, so adding one size does not provide the other.
        /// </summary>
        internal static System.Drawing.Bitmap PrintStation_24 {
            get {
                // GetObject also honours resourceCulture, so an image can be overridden per
                // culture just like text. With no culture-specific entry, the neutral resource is
                // used.
                object obj = ResourceManager.GetObject("PrintStation_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap PrintStation_32 {
            get {
                object obj = ResourceManager.GetObject("PrintStation_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap PrintStationWizard_24 {
            get {
                object obj = ResourceManager.GetObject("PrintStationWizard_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap PrintStationWizard_32 {
            get {
                object obj = ResourceManager.GetObject("PrintStationWizard_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        /// <summary>
        /// This property has the same name as the Properties namespace that encloses this class.
        /// Code inside the namespace that writes Properties may bind to the namespace rather than
        /// to this bitmap, depending on scope, so qualified access through Resources is the
        /// unambiguous form.
        /// </summary>
        internal static System.Drawing.Bitmap Properties {
            get {
                object obj = ResourceManager.GetObject("Properties", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Properties_24 {
            get {
                object obj = ResourceManager.GetObject("Properties_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Properties_32 {
            get {
                object obj = ResourceManager.GetObject("Properties_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Refresh_24 {
            get {
                object obj = ResourceManager.GetObject("Refresh_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Refresh_32 {
            get {
                object obj = ResourceManager.GetObject("Refresh_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        /// <summary>
        /// The three RegisterPrinter images are independent entries. The plain one has no size
        /// suffix, so its pixel size is whatever the stored bitmap holds.
        /// </summary>
        internal static System.Drawing.Bitmap RegisterPrinter {
            get {
                object obj = ResourceManager.GetObject("RegisterPrinter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap RegisterPrinter_24 {
            get {
                object obj = ResourceManager.GetObject("RegisterPrinter_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap RegisterPrinter_32 {
            get {
                object obj = ResourceManager.GetObject("RegisterPrinter_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        /// <summary>
        /// The send-message and select-printhead strings below follow the same rule as every other
        /// string here. Each read goes back to ResourceManager, and a missing key yields null.
        /// </summary>
        internal static string SELECTPRINTER_ERROR_NOSELECTION {
            get {
                return ResourceManager.GetString("SELECTPRINTER_ERROR_NOSELECTION", resourceCulture);
            }
        }
        internal static string SELECTPRINTHEAD_ALLPRINTHEADSADDED {
            get {
                return ResourceManager.GetString("SELECTPRINTHEAD_ALLPRINTHEADSADDED", resourceCulture);
            }
        }
        internal static string SELECTPRINTHEAD_ALLSELECTEDPRINTERSEXIST {
            get {
                return ResourceManager.GetString("SELECTPRINTHEAD_ALLSELECTEDPRINTERSEXIST", resourceCulture);
            }
        }
        internal static string SELECTPRINTHEAD_CONNECTTOPRINTERFORCONFIG {
            get {
                return ResourceManager.GetString("SELECTPRINTHEAD_CONNECTTOPRINTERFORCONFIG", resourceCulture);
            }
        }
        internal static string SELECTPRINTHEAD_COPYDEFAULTCONFIG {
            get {
                return ResourceManager.GetString("SELECTPRINTHEAD_COPYDEFAULTCONFIG", resourceCulture);
            }
        }
        internal static string SELECTPRINTHEAD_NOPRINTERFOUND {
            get {
                return ResourceManager.GetString("SELECTPRINTHEAD_NOPRINTERFOUND", resourceCulture);
            }
        }
        internal static string SELECTPRINTHEAD_NOPRINTERSELECTED {
            get {
                return ResourceManager.GetString("SELECTPRINTHEAD_NOPRINTERSELECTED", resourceCulture);
            }
        }
        internal static string SELECTPRINTHEAD_PRINTERADDED {
            get {
                return ResourceManager.GetString("SELECTPRINTHEAD_PRINTERADDED", resourceCulture);
            }
        }
        internal static string SELECTPRINTHEAD_PRINTHEADADDED {
            get {
                return ResourceManager.GetString("SELECTPRINTHEAD_PRINTHEADADDED", resourceCulture);
            }
        }
        internal static string SELECTPRINTHEAD_PROMPT_NOENOUGHSUBSTRATESPACE {
            get {
                return ResourceManager.GetString("SELECTPRINTHEAD_PROMPT_NOENOUGHSUBSTRATESPACE", resourceCulture);
            }
        }
        internal static string SELECTPRINTHEAD_UPDATEPRINTERWARNING {
            get {
                return ResourceManager.GetString("SELECTPRINTHEAD_UPDATEPRINTERWARNING", resourceCulture);
            }
        }
        internal static string SENDMSG_ERROR_EXCEEDINGLICENSEPRINTERS {
            get {
                return ResourceManager.GetString("SENDMSG_ERROR_EXCEEDINGLICENSEPRINTERS", resourceCulture);
            }
        }
        internal static string SENDMSG_ERROR_NOPRINTERSELECTED {
            get {
                return ResourceManager.GetString("SENDMSG_ERROR_NOPRINTERSELECTED", resourceCulture);
            }
        }
        internal static string SENDMSG_ERROR_PRINTERALREADYSELECTED {
            get {
                return ResourceManager.GetString("SENDMSG_ERROR_PRINTERALREADYSELECTED", resourceCulture);
            }
        }
        internal static string SENDMSG_ERROR_PRINTERTYPEMISMATCH {
            get {
                return ResourceManager.GetString("SENDMSG_ERROR_PRINTERTYPEMISMATCH", resourceCulture);
            }
        }
        /// <summary>
        /// The key name says PRINTERTIME. The property must keep exactly that spelling to match the
        /// stored key.
        /// </summary>
        internal static string SENDMSG_ERROR_SPECIALPRINTERTIMENOTSUPPORTED {
            get {
                return ResourceManager.GetString("SENDMSG_ERROR_SPECIALPRINTERTIMENOTSUPPORTED", resourceCulture);
            }
        }
        internal static string SENDMSG_ERROR_SUBSTRATETOOWIDEFORPRINTER {
            get {
                return ResourceManager.GetString("SENDMSG_ERROR_SUBSTRATETOOWIDEFORPRINTER", resourceCulture);
            }
        }
        internal static string SENDMSG_NOTTOPRINTMESSAGEITEM {
            get {
                return ResourceManager.GetString("SENDMSG_NOTTOPRINTMESSAGEITEM", resourceCulture);
            }
        }
        internal static string SENDMSG_TITLE_PRINTER {
            get {
                return ResourceManager.GetString("SENDMSG_TITLE_PRINTER", resourceCulture);
            }
        }
        internal static string SENDMSG_TITLE_REFRESHPRINTERLIST {
            get {
                return ResourceManager.GetString("SENDMSG_TITLE_REFRESHPRINTERLIST", resourceCulture);
            }
        }
        internal static string SENDMSG_WARNING_REMOVEALLMSGS {
            get {
                return ResourceManager.GetString("SENDMSG_WARNING_REMOVEALLMSGS", resourceCulture);
            }
        }
        internal static string SENDMSG_WARNING_VIRTUALPRINTERSELECTED {
            get {
                return ResourceManager.GetString("SENDMSG_WARNING_VIRTUALPRINTERSELECTED", resourceCulture);
            }
        }
        internal static string SENDMSGMONITOR_BUILDMESSAGE {
            get {
                return ResourceManager.GetString("SENDMSGMONITOR_BUILDMESSAGE", resourceCulture);
            }
        }
        internal static string SENDMSGMONITOR_COLUMNTITLE_PROGRESS {
            get {
                return ResourceManager.GetString("SENDMSGMONITOR_COLUMNTITLE_PROGRESS", resourceCulture);
            }
        }
        internal static string SENDMSGMONITOR_COLUMNTITLE_RESULT {
            get {
                return ResourceManager.GetString("SENDMSGMONITOR_COLUMNTITLE_RESULT", resourceCulture);
            }
        }
        internal static string SENDMSGMONITOR_COLUMNTITLE_TODO {
            get {
                return ResourceManager.GetString("SENDMSGMONITOR_COLUMNTITLE_TODO", resourceCulture);
            }
        }
        internal static string SENDMSGMONITOR_ERROR_NOPRINTER {
            get {
                return ResourceManager.GetString("SENDMSGMONITOR_ERROR_NOPRINTER", resourceCulture);
            }
        }
        internal static string SENDMSGMONITOR_READBUILDTIME {
            get {
                return ResourceManager.GetString("SENDMSGMONITOR_READBUILDTIME", resourceCulture);
            }
        }
        internal static string SENDMSGMONITOR_SETNAMEANDBUILDMESSAGE {
            get {
                return ResourceManager.GetString("SENDMSGMONITOR_SETNAMEANDBUILDMESSAGE", resourceCulture);
            }
        }
        internal static string SENDMSGMONITOR_SETWORKINGFILE {
            get {
                return ResourceManager.GetString("SENDMSGMONITOR_SETWORKINGFILE", resourceCulture);
            }
        }
        internal static string SENDMSGMONITOR_STARTFILECLEAN {
            get {
                return ResourceManager.GetString("SENDMSGMONITOR_STARTFILECLEAN", resourceCulture);
            }
        }
        internal static string SENDMSGMONITOR_UPLOADFILE {
            get {
                return ResourceManager.GetString("SENDMSGMONITOR_UPLOADFILE", resourceCulture);
            }
        }
        internal static string SENDMSGMONITOR_WAITFILECLEANFINISH {
            get {
                return ResourceManager.GetString("SENDMSGMONITOR_WAITFILECLEANFINISH", resourceCulture);
            }
        }
        internal static System.Drawing.Bitmap SendToBack {
            get {
                object obj = ResourceManager.GetObject("SendToBack", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap SendToBack_24 {
            get {
                object obj = ResourceManager.GetObject("SendToBack_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap SendToPrinter {
            get {
                object obj = ResourceManager.GetObject("SendToPrinter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap SendToPrinter_24 {
            get {
                object obj = ResourceManager.GetObject("SendToPrinter_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap SendToPrinter_32 {
            get {
                object obj = ResourceManager.GetObject("SendToPrinter_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        /// <summary>
        /// The passcode error strings are separate keys for each validation failure. Adding a new
        /// check needs a new key in every culture file, or that culture falls back to the neutral
        /// text.
        /// </summary>
        internal static string SETPASSCODE_ERROR_BLANKNEWCODE {
            get {
                return ResourceManager.GetString("SETPASSCODE_ERROR_BLANKNEWCODE", resourceCulture);
            }
        }
        internal static string SETPASSCODE_ERROR_CODENOCHANGE {
            get {
                return ResourceManager.GetString("SETPASSCODE_ERROR_CODENOCHANGE", resourceCulture);
            }
        }
        internal static string SETPASSCODE_ERROR_EXPORTFAIL {
            get {
                return ResourceManager.GetString("SETPASSCODE_ERROR_EXPORTFAIL", resourceCulture);
            }
        }
        internal static string SETPASSCODE_ERROR_INCORRECTCODE {
            get {
                return ResourceManager.GetString("SETPASSCODE_ERROR_INCORRECTCODE", resourceCulture);
            }
        }
        internal static string SETPASSCODE_ERROR_NEWCODENOTMATCH {
            get {
                return ResourceManager.GetString("SETPASSCODE_ERROR_NEWCODENOTMATCH", resourceCulture);
            }
        }
        internal static string SETPASSCODE_ERROR_NOSETTINGCHECKED {
            get {
                return ResourceManager.GetString("SETPASSCODE_ERROR_NOSETTINGCHECKED", resourceCulture);
            }
        }
        internal static string SETPASSCODE_ERROR_NOTALLDIGITS {
            get {
                return ResourceManager.GetString("SETPASSCODE_ERROR_NOTALLDIGITS", resourceCulture);
            }
        }
        internal static string SETPASSCODE_INFO_EXPORTOK {
            get {
                return ResourceManager.GetString("SETPASSCODE_INFO_EXPORTOK", resourceCulture);
            }
        }
        internal static string SETPASSCODE_LOADERROR {
            get {
                return ResourceManager.GetString("SETPASSCODE_LOADERROR", resourceCulture);
            }
        }
        internal static string SETPASSCODE_PROMPT_CLEARPASSCODE {
            get {
                return ResourceManager.GetString("SETPASSCODE_PROMPT_CLEARPASSCODE", resourceCulture);
            }
        }
        internal static string SETPASSCODE_TITLE_SELECTUSBDISK {
            get {
                return ResourceManager.GetString("SETPASSCODE_TITLE_SELECTUSBDISK", resourceCulture);
            }
        }
        internal static string SETPASSCODE_UPDATESUCCESS {
            get {
                return ResourceManager.GetString("SETPASSCODE_UPDATESUCCESS", resourceCulture);
            }
        }
        /// <summary>
        /// The settingicon images use lower-case keys, unlike the other images. The exact case must
        /// be kept in the key string so the lookup finds the resource.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon {
            get {
                object obj = ResourceManager.GetObject("settingicon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap settingicon_about {
            get {
                object obj = ResourceManager.GetObject("settingicon_about", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap settingicon_calibrate {
            get {
                object obj = ResourceManager.GetObject("settingicon_calibrate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap settingicon_counters {
            get {
                object obj = ResourceManager.GetObject("settingicon_counters", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}

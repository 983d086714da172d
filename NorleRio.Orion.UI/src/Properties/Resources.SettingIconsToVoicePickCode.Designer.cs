namespace NorleRio.Orion.UI.Properties {
    internal partial class Resources {
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_date {
            get {
                object obj = ResourceManager.GetObject("settingicon_date", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_dbserver {
            get {
                object obj = ResourceManager.GetObject("settingicon_dbserver", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_deletemessage {
            get {
                object obj = ResourceManager.GetObject("settingicon_deletemessage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_direction {
            get {
                object obj = ResourceManager.GetObject("settingicon_direction", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_distance {
            get {
                object obj = ResourceManager.GetObject("settingicon_distance", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_divider {
            get {
                object obj = ResourceManager.GetObject("settingicon_divider", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_gemini {
            get {
                object obj = ResourceManager.GetObject("settingicon_gemini", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_headenable {
            get {
                object obj = ResourceManager.GetObject("settingicon_headenable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_headspacing {
            get {
                object obj = ResourceManager.GetObject("settingicon_headspacing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_keyboard {
            get {
                object obj = ResourceManager.GetObject("settingicon_keyboard", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_language {
            get {
                object obj = ResourceManager.GetObject("settingicon_language", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_max {
            get {
                object obj = ResourceManager.GetObject("settingicon_max", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_messages {
            get {
                object obj = ResourceManager.GetObject("settingicon_messages", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_passiveink {
            get {
                object obj = ResourceManager.GetObject("settingicon_passiveink", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_peakencoderspeed {
            get {
                object obj = ResourceManager.GetObject("settingicon_peakencoderspeed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_repeattrigger {
            get {
                object obj = ResourceManager.GetObject("settingicon_repeattrigger", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_reset {
            get {
                object obj = ResourceManager.GetObject("settingicon_reset", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_speed {
            get {
                object obj = ResourceManager.GetObject("settingicon_speed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_spit {
            get {
                object obj = ResourceManager.GetObject("settingicon_spit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_squidcheck {
            get {
                object obj = ResourceManager.GetObject("settingicon_squidcheck", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_staticip {
            get {
                object obj = ResourceManager.GetObject("settingicon_staticip", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_sysid {
            get {
                object obj = ResourceManager.GetObject("settingicon_sysid", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_temperature {
            get {
                object obj = ResourceManager.GetObject("settingicon_temperature", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_time {
            get {
                object obj = ResourceManager.GetObject("settingicon_time", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_update {
            get {
                object obj = ResourceManager.GetObject("settingicon_update", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settingicon_wifi {
            get {
                object obj = ResourceManager.GetObject("settingicon_wifi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Shift {
            get {
                object obj = ResourceManager.GetObject("Shift", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Shift_24 {
            get {
                object obj = ResourceManager.GetObject("Shift_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Shift_32 {
            get {
                object obj = ResourceManager.GetObject("Shift_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SHIFTDATA_ERROR_BLANKNAME {
            get {
                return ResourceManager.GetString("SHIFTDATA_ERROR_BLANKNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SHIFTDATA_ERROR_INVALIDTIMEORDER {
            get {
                return ResourceManager.GetString("SHIFTDATA_ERROR_INVALIDTIMEORDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SHIFTDATA_ERROR_SAMETIME {
            get {
                return ResourceManager.GetString("SHIFTDATA_ERROR_SAMETIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SHIFTDATA_WARNING_SAMENAME {
            get {
                return ResourceManager.GetString("SHIFTDATA_WARNING_SAMENAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SHOWBMP_ZOOM_AUTOFIT {
            get {
                return ResourceManager.GetString("SHOWBMP_ZOOM_AUTOFIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SquidCheck {
            get {
                object obj = ResourceManager.GetObject("SquidCheck", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SquidCheck_24 {
            get {
                object obj = ResourceManager.GetObject("SquidCheck_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SquidCheck_32 {
            get {
                object obj = ResourceManager.GetObject("SquidCheck_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SquidCheckIcon {
            get {
                object obj = ResourceManager.GetObject("SquidCheckIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SquidCheckIconBlue {
            get {
                object obj = ResourceManager.GetObject("SquidCheckIconBlue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Status_OpMode_Off {
            get {
                object obj = ResourceManager.GetObject("Status_OpMode_Off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Status_OpMode_On {
            get {
                object obj = ResourceManager.GetObject("Status_OpMode_On", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Status_OpMode_Persistent {
            get {
                object obj = ResourceManager.GetObject("Status_OpMode_Persistent", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Substrate {
            get {
                object obj = ResourceManager.GetObject("Substrate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Substrate_24 {
            get {
                object obj = ResourceManager.GetObject("Substrate_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Substrate_2SideBox {
            get {
                object obj = ResourceManager.GetObject("Substrate_2SideBox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Substrate_2SideFlatBox {
            get {
                object obj = ResourceManager.GetObject("Substrate_2SideFlatBox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Substrate_32 {
            get {
                object obj = ResourceManager.GetObject("Substrate_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Substrate_Box {
            get {
                object obj = ResourceManager.GetObject("Substrate_Box", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Substrate_Label {
            get {
                object obj = ResourceManager.GetObject("Substrate_Label", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Substrate_Pipe {
            get {
                object obj = ResourceManager.GetObject("Substrate_Pipe", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SUBSTRATEEDITOR_BUTTON_FINISH {
            get {
                return ResourceManager.GetString("SUBSTRATEEDITOR_BUTTON_FINISH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SUBSTRATEEDITOR_ERROR_BACKUP_SUBSTRATEBMPFILE_FAILURE {
            get {
                return ResourceManager.GetString("SUBSTRATEEDITOR_ERROR_BACKUP_SUBSTRATEBMPFILE_FAILURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SUBSTRATEEDITOR_ERROR_BITMAPFILENOTFOUND {
            get {
                return ResourceManager.GetString("SUBSTRATEEDITOR_ERROR_BITMAPFILENOTFOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SUBSTRATEEDITOR_ERROR_HEIGHTEMPTY {
            get {
                return ResourceManager.GetString("SUBSTRATEEDITOR_ERROR_HEIGHTEMPTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SUBSTRATEEDITOR_ERROR_INVALIDBITMAP {
            get {
                return ResourceManager.GetString("SUBSTRATEEDITOR_ERROR_INVALIDBITMAP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SUBSTRATEEDITOR_ERROR_INVALIDSURFACENAME {
            get {
                return ResourceManager.GetString("SUBSTRATEEDITOR_ERROR_INVALIDSURFACENAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SUBSTRATEEDITOR_ERROR_NOSURFACE {
            get {
                return ResourceManager.GetString("SUBSTRATEEDITOR_ERROR_NOSURFACE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SUBSTRATEEDITOR_ERROR_NOSURFACENAME {
            get {
                return ResourceManager.GetString("SUBSTRATEEDITOR_ERROR_NOSURFACENAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SUBSTRATEEDITOR_ERROR_SUBSTRATEBMPFILE_NOT_FOUND {
            get {
                return ResourceManager.GetString("SUBSTRATEEDITOR_ERROR_SUBSTRATEBMPFILE_NOT_FOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SUBSTRATEEDITOR_ERROR_SURFACENAMEEXISTING {
            get {
                return ResourceManager.GetString("SUBSTRATEEDITOR_ERROR_SURFACENAMEEXISTING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SUBSTRATEEDITOR_ERROR_WIDTHEMPTY {
            get {
                return ResourceManager.GetString("SUBSTRATEEDITOR_ERROR_WIDTHEMPTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SYNCPRINTNODE_ERROR_NOPRINTHEAD {
            get {
                return ResourceManager.GetString("SYNCPRINTNODE_ERROR_NOPRINTHEAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SYNCPRINTNODE_MESSAGEPRINTHEAD {
            get {
                return ResourceManager.GetString("SYNCPRINTNODE_MESSAGEPRINTHEAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SYNCPRINTNODE_NONEPRINTHEAD {
            get {
                return ResourceManager.GetString("SYNCPRINTNODE_NONEPRINTHEAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SYNCPRINTNODE_PRINTHEADDISPLAYNAME {
            get {
                return ResourceManager.GetString("SYNCPRINTNODE_PRINTHEADDISPLAYNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SYNCPRINTNODE_PRINTHEADNOTMAPPEDWARNING {
            get {
                return ResourceManager.GetString("SYNCPRINTNODE_PRINTHEADNOTMAPPEDWARNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SYNCPRINTNODE_PRINTHEADSNOTMAPPEDWARNING {
            get {
                return ResourceManager.GetString("SYNCPRINTNODE_PRINTHEADSNOTMAPPEDWARNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SYNCPRINTNODE_PRINTNODESTRUCTURE {
            get {
                return ResourceManager.GetString("SYNCPRINTNODE_PRINTNODESTRUCTURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SYNCPRINTNODE_WARNING_AUTOSCALE {
            get {
                return ResourceManager.GetString("SYNCPRINTNODE_WARNING_AUTOSCALE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Text {
            get {
                object obj = ResourceManager.GetObject("Text", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Text_24 {
            get {
                object obj = ResourceManager.GetObject("Text_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Time {
            get {
                object obj = ResourceManager.GetObject("Time", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Time_24 {
            get {
                object obj = ResourceManager.GetObject("Time_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap TrueTypeFont {
            get {
                object obj = ResourceManager.GetObject("TrueTypeFont", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap TrueTypeFont_24 {
            get {
                object obj = ResourceManager.GetObject("TrueTypeFont_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap TrueTypeFont_32 {
            get {
                object obj = ResourceManager.GetObject("TrueTypeFont_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string UIFACTORY_ERROR_COPYFILE {
            get {
                return ResourceManager.GetString("UIFACTORY_ERROR_COPYFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string UIFACTORY_INFO_CREATERECOVERYOK {
            get {
                return ResourceManager.GetString("UIFACTORY_INFO_CREATERECOVERYOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string UIFACTORY_TITLE_CREATERECOVERY {
            get {
                return ResourceManager.GetString("UIFACTORY_TITLE_CREATERECOVERY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string UIFACTORY_WARNING_COPYFILE_OVERWRITE {
            get {
                return ResourceManager.GetString("UIFACTORY_WARNING_COPYFILE_OVERWRITE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap UnCheckedBox {
            get {
                object obj = ResourceManager.GetObject("UnCheckedBox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap uncheckedbox_24 {
            get {
                object obj = ResourceManager.GetObject("uncheckedbox_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap uncheckedbox_32 {
            get {
                object obj = ResourceManager.GetObject("uncheckedbox_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string UPDATEPRINTERS_ERROR_INVALIDVERSIONXML {
            get {
                return ResourceManager.GetString("UPDATEPRINTERS_ERROR_INVALIDVERSIONXML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string UPDATEPRINTERS_ERROR_NOPRINTER {
            get {
                return ResourceManager.GetString("UPDATEPRINTERS_ERROR_NOPRINTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string UPDATEPRINTERS_ERROR_NOUPDATEDOWNLOAD {
            get {
                return ResourceManager.GetString("UPDATEPRINTERS_ERROR_NOUPDATEDOWNLOAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string UPDATEPRINTERS_INFO_DEPENDENTUPDATEPRINTERS {
            get {
                return ResourceManager.GetString("UPDATEPRINTERS_INFO_DEPENDENTUPDATEPRINTERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string UPDATEPRINTERS_INFO_NOUPDATEPRINTERS {
            get {
                return ResourceManager.GetString("UPDATEPRINTERS_INFO_NOUPDATEPRINTERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap UsbStick_24 {
            get {
                object obj = ResourceManager.GetObject("UsbStick_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string USERDATA_ALPHANUMERIC {
            get {
                return ResourceManager.GetString("USERDATA_ALPHANUMERIC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string USERDATA_CONFIRMCANCEL {
            get {
                return ResourceManager.GetString("USERDATA_CONFIRMCANCEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string USERDATA_ERROR_CANNOTBLANK {
            get {
                return ResourceManager.GetString("USERDATA_ERROR_CANNOTBLANK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string USERDATA_ERROR_INPUTCANTBLANK {
            get {
                return ResourceManager.GetString("USERDATA_ERROR_INPUTCANTBLANK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string USERDATA_ERROR_INPUTMUSTBENNUMERIC {
            get {
                return ResourceManager.GetString("USERDATA_ERROR_INPUTMUSTBENNUMERIC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string USERDATA_ERROR_NUMERICONLY {
            get {
                return ResourceManager.GetString("USERDATA_ERROR_NUMERICONLY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string USERDATA_NUMERICONLY {
            get {
                return ResourceManager.GetString("USERDATA_NUMERICONLY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string USERLOGIN_ERROR_BLANKNEWPWD {
            get {
                return ResourceManager.GetString("USERLOGIN_ERROR_BLANKNEWPWD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string USERLOGIN_ERROR_BLANKPWD {
            get {
                return ResourceManager.GetString("USERLOGIN_ERROR_BLANKPWD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string USERLOGIN_ERROR_LOGINID {
            get {
                return ResourceManager.GetString("USERLOGIN_ERROR_LOGINID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string USERLOGIN_ERROR_LOGINIDORPWD {
            get {
                return ResourceManager.GetString("USERLOGIN_ERROR_LOGINIDORPWD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string USERLOGIN_ERROR_NEWPWDNOTMATCH {
            get {
                return ResourceManager.GetString("USERLOGIN_ERROR_NEWPWDNOTMATCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string USERLOGIN_ERROR_PWDNOCHANGE {
            get {
                return ResourceManager.GetString("USERLOGIN_ERROR_PWDNOCHANGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string USERLOGIN_ERROR_PWDNOTMATCH {
            get {
                return ResourceManager.GetString("USERLOGIN_ERROR_PWDNOTMATCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string USERMGMT_COL_ENABLEDFEATURES {
            get {
                return ResourceManager.GetString("USERMGMT_COL_ENABLEDFEATURES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string USERMGMT_COL_LOGINID {
            get {
                return ResourceManager.GetString("USERMGMT_COL_LOGINID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string USERMGMT_COL_USERROLE {
            get {
                return ResourceManager.GetString("USERMGMT_COL_USERROLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string USERMGMT_WARNING_DELETELOGINID {
            get {
                return ResourceManager.GetString("USERMGMT_WARNING_DELETELOGINID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string VERTICALSPACE_INFO_RETRIEVEOK {
            get {
                return ResourceManager.GetString("VERTICALSPACE_INFO_RETRIEVEOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap VoicePickCode_16x16 {
            get {
                object obj = ResourceManager.GetObject("VoicePickCode_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap VoicePickCode_24 {
            get {
                object obj = ResourceManager.GetObject("VoicePickCode_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap VoicePickCode_32x32 {
            get {
                object obj = ResourceManager.GetObject("VoicePickCode_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}

namespace NorleRio.Orion.UI.Properties {
    internal partial class Resources {
        
        internal static string MESSAGEEDITOR_ERROR_LEVEL2EMBED {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_ERROR_LEVEL2EMBED", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_ERROR_MASKFORMATEMBED {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_ERROR_MASKFORMATEMBED", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_ERROR_PRINTERAUTODATA {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_ERROR_PRINTERAUTODATA", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_ERROR_RASTERMODE_NONE {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_ERROR_RASTERMODE_NONE", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_ERROR_SAVEBITMAPTOFILE {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_ERROR_SAVEBITMAPTOFILE", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_ERROR_SAVEBLANKMESSAGE {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_ERROR_SAVEBLANKMESSAGE", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_ERROR_SAVEGRAPHICTOCLIPBOARD {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_ERROR_SAVEGRAPHICTOCLIPBOARD", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_ERROR_SUBSTRATE_TOOLARGE {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_ERROR_SUBSTRATE_TOOLARGE", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_ERROR_SUBSTRATES_TOOLARGE {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_ERROR_SUBSTRATES_TOOLARGE", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_ERROR_TOOMANYEXTVERIFICATION {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_ERROR_TOOMANYEXTVERIFICATION", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_ERROR_TOOMANYSQUIDCHECK {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_ERROR_TOOMANYSQUIDCHECK", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_ERROR_USERDATA_XMLLINETOOLONG {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_ERROR_USERDATA_XMLLINETOOLONG", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_FONT_COUNT {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_FONT_COUNT", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_GRAPHICELEMENT_COUNT {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_GRAPHICELEMENT_COUNT", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_INFO_SAMEADINDEX {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_INFO_SAMEADINDEX", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_INFO_SAVESELECTEDASBMP {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_INFO_SAVESELECTEDASBMP", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_INFO_SOMEDBFIELDNOTFOUND {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_INFO_SOMEDBFIELDNOTFOUND", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_OPENIMAGEFILE {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_OPENIMAGEFILE", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_PRINTER_FONT_COUNT {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_PRINTER_FONT_COUNT", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_PROMPT_CREATEDATASOURCE {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_PROMPT_CREATEDATASOURCE", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_SAVEASBMP_FILTER {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_SAVEASBMP_FILTER", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_SAVEASBMP_TITLE {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_SAVEASBMP_TITLE", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_SHIFTELEMENT_COUNT {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_SHIFTELEMENT_COUNT", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_TEXTELEMENT_COUNT {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_TEXTELEMENT_COUNT", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_VPCODEELEMENT_COUNT {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_VPCODEELEMENT_COUNT", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_WARNING_COUNTERTRIGGER_RESET {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_WARNING_COUNTERTRIGGER_RESET", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_WARNING_ELEMENTTOOLARGE {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_WARNING_ELEMENTTOOLARGE", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_WARNING_FIXGS1BARCODEAI {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_WARNING_FIXGS1BARCODEAI", resourceCulture);
            }
        }
        
        internal static string MESSAGEEDITOR_WARNING_RESET_COUNTERTRIGGER {
            get {
                return ResourceManager.GetString("MESSAGEEDITOR_WARNING_RESET_COUNTERTRIGGER", resourceCulture);
            }
        }
        
        internal static string MESSAGEEXPLORER_ARTISTICTEXT {
            get {
                return ResourceManager.GetString("MESSAGEEXPLORER_ARTISTICTEXT", resourceCulture);
            }
        }
        
        internal static string MESSAGEEXPLORER_BARCODE {
            get {
                return ResourceManager.GetString("MESSAGEEXPLORER_BARCODE", resourceCulture);
            }
        }
        
        internal static string MESSAGEEXPLORER_COUNTER {
            get {
                return ResourceManager.GetString("MESSAGEEXPLORER_COUNTER", resourceCulture);
            }
        }
        
        internal static string MESSAGEEXPLORER_DATASOURCE {
            get {
                return ResourceManager.GetString("MESSAGEEXPLORER_DATASOURCE", resourceCulture);
            }
        }
        
        internal static string MESSAGEEXPLORER_DATETIME {
            get {
                return ResourceManager.GetString("MESSAGEEXPLORER_DATETIME", resourceCulture);
            }
        }
        
        internal static string MESSAGEEXPLORER_ERROR_NOFONTFILE {
            get {
                return ResourceManager.GetString("MESSAGEEXPLORER_ERROR_NOFONTFILE", resourceCulture);
            }
        }
        
        internal static string MESSAGEEXPLORER_GRAPHIC {
            get {
                return ResourceManager.GetString("MESSAGEEXPLORER_GRAPHIC", resourceCulture);
            }
        }
        
        internal static string MESSAGEEXPLORER_INFO_COPYFONTFILE {
            get {
                return ResourceManager.GetString("MESSAGEEXPLORER_INFO_COPYFONTFILE", resourceCulture);
            }
        }
        
        internal static string MESSAGEEXPLORER_NODE_AUTODATA {
            get {
                return ResourceManager.GetString("MESSAGEEXPLORER_NODE_AUTODATA", resourceCulture);
            }
        }
        
        internal static string MESSAGEEXPLORER_NODE_DATABASEFIELD {
            get {
                return ResourceManager.GetString("MESSAGEEXPLORER_NODE_DATABASEFIELD", resourceCulture);
            }
        }
        
        internal static string MESSAGEEXPLORER_NODE_DYNAMICELEMENTS {
            get {
                return ResourceManager.GetString("MESSAGEEXPLORER_NODE_DYNAMICELEMENTS", resourceCulture);
            }
        }
        
        internal static string MESSAGEEXPLORER_NODE_FONTLIST {
            get {
                return ResourceManager.GetString("MESSAGEEXPLORER_NODE_FONTLIST", resourceCulture);
            }
        }
        
        internal static string MESSAGEEXPLORER_NODE_PRINTSTATION {
            get {
                return ResourceManager.GetString("MESSAGEEXPLORER_NODE_PRINTSTATION", resourceCulture);
            }
        }
        
        internal static string MESSAGEEXPLORER_NODE_USERDATA {
            get {
                return ResourceManager.GetString("MESSAGEEXPLORER_NODE_USERDATA", resourceCulture);
            }
        }
        
        internal static string MESSAGEEXPLORER_NODE_VARIABLE {
            get {
                return ResourceManager.GetString("MESSAGEEXPLORER_NODE_VARIABLE", resourceCulture);
            }
        }
        
        internal static string MESSAGEEXPLORER_PRINTHEAD_NAME {
            get {
                return ResourceManager.GetString("MESSAGEEXPLORER_PRINTHEAD_NAME", resourceCulture);
            }
        }
        
        internal static string MESSAGEEXPLORER_PROMPT_FONTFOLDER {
            get {
                return ResourceManager.GetString("MESSAGEEXPLORER_PROMPT_FONTFOLDER", resourceCulture);
            }
        }
        
        internal static string MESSAGEEXPLORER_SHIFT {
            get {
                return ResourceManager.GetString("MESSAGEEXPLORER_SHIFT", resourceCulture);
            }
        }
        
        internal static string MESSAGEEXPLORER_TEXT {
            get {
                return ResourceManager.GetString("MESSAGEEXPLORER_TEXT", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_BROWSEEXPORTFOLDER {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_BROWSEEXPORTFOLDER", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_ERROR_DELETEMESSAGE {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_ERROR_DELETEMESSAGE", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_ERROR_EXPORTCOPYFILE {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_ERROR_EXPORTCOPYFILE", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_ERROR_IMPORTCOPYFAILURE {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_ERROR_IMPORTCOPYFAILURE", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_ERROR_IMPORTFROMPRINTNODESTORAGE {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_ERROR_IMPORTFROMPRINTNODESTORAGE", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_ERROR_IMPORTOPENDOCUMENT {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_ERROR_IMPORTOPENDOCUMENT", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_ERROR_INVALIDIMMESSAGEFILE {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_ERROR_INVALIDIMMESSAGEFILE", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_ERROR_INVALIDMESSAGEFILE {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_ERROR_INVALIDMESSAGEFILE", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_ERROR_MESSAGEEMAILATTACHERROR {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_ERROR_MESSAGEEMAILATTACHERROR", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_ERROR_NOMESSAGESELECTED {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_ERROR_NOMESSAGESELECTED", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_ERROR_OPENMESSAGETOEXPORTTOUSB {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_ERROR_OPENMESSAGETOEXPORTTOUSB", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_ERROR_OPENMESSAGETOSENDTOPRINTER {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_ERROR_OPENMESSAGETOSENDTOPRINTER", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_ERROR_PRINTNODEEMPTY {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_ERROR_PRINTNODEEMPTY", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_ERROR_PRINTNODEIDNOTMATCH {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_ERROR_PRINTNODEIDNOTMATCH", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_ERROR_PRINTNODESTRUCTURENOTMATCH {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_ERROR_PRINTNODESTRUCTURENOTMATCH", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_IMAGEMASTERMESSAGEFILTER {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_IMAGEMASTERMESSAGEFILTER", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_IMPORT_TITLE {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_IMPORT_TITLE", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_INFO_EXPORTDONE {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_INFO_EXPORTDONE", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_INFO_IMPORTDONE {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_INFO_IMPORTDONE", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_INFO_IMPORTDONEWITHFAILURE {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_INFO_IMPORTDONEWITHFAILURE", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_INFO_SELECTCOPYTOPRINTNODE {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_INFO_SELECTCOPYTOPRINTNODE", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_INFO_SELECTTARGETPRINTNODE {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_INFO_SELECTTARGETPRINTNODE", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_MESSAGEDIFFERENTFROMPRINTNODEWARNING {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_MESSAGEDIFFERENTFROMPRINTNODEWARNING", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_MESSAGEEMAILBODY {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_MESSAGEEMAILBODY", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_MESSAGEEMAILBODY_MULTIPLE {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_MESSAGEEMAILBODY_MULTIPLE", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_MESSAGEEMAILSUBJECT {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_MESSAGEEMAILSUBJECT", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_PROMPT_IMPORTMAPPINGPRINTHEADS {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_PROMPT_IMPORTMAPPINGPRINTHEADS", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_VALIDATION_ERROR_MULILTPLE {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_VALIDATION_ERROR_MULILTPLE", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_VALIDATION_ERROR_SINGLE {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_VALIDATION_ERROR_SINGLE", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_WARNING_CONVERSION_MULTIPLE {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_WARNING_CONVERSION_MULTIPLE", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_WARNING_CONVERSION_SINGLE {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_WARNING_CONVERSION_SINGLE", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_WARNING_DELETECONFIRMATION {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_WARNING_DELETECONFIRMATION", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_WARNING_DELETEOPENMESSAGE {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_WARNING_DELETEOPENMESSAGE", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_WARNING_EMPTY_MESSAGE {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_WARNING_EMPTY_MESSAGE", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_WARNING_EXPORTOVERWRITE {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_WARNING_EXPORTOVERWRITE", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_WARNING_IMPORTOVERWRITE {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_WARNING_IMPORTOVERWRITE", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_WARNING_IMPORTOVERWRITEALL {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_WARNING_IMPORTOVERWRITEALL", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_WARNING_INVALIDMSGNAME {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_WARNING_INVALIDMSGNAME", resourceCulture);
            }
        }
        
        internal static string MESSAGEMGMT_WARNING_RENAMEOPENMESSAGE {
            get {
                return ResourceManager.GetString("MESSAGEMGMT_WARNING_RENAMEOPENMESSAGE", resourceCulture);
            }
        }
        
        internal static string MESSAGENAMEEDITOR_ERROR_INVALIDMESSAGENAME {
            get {
                return ResourceManager.GetString("MESSAGENAMEEDITOR_ERROR_INVALIDMESSAGENAME", resourceCulture);
            }
        }
        
        internal static string MESSAGENAMEEDITOR_ERROR_MESSAGENAMEEMPTY {
            get {
                return ResourceManager.GetString("MESSAGENAMEEDITOR_ERROR_MESSAGENAMEEMPTY", resourceCulture);
            }
        }
        
        internal static string MESSAGENAMEEDITOR_ERROR_PRINTNODEEMPTY {
            get {
                return ResourceManager.GetString("MESSAGENAMEEDITOR_ERROR_PRINTNODEEMPTY", resourceCulture);
            }
        }
        
        internal static string MESSAGENAMEEDITOR_NEWMESSAGENAME {
            get {
                return ResourceManager.GetString("MESSAGENAMEEDITOR_NEWMESSAGENAME", resourceCulture);
            }
        }
        
        internal static string MESSAGENAMEEDITOR_NEWMESSAGETITLE {
            get {
                return ResourceManager.GetString("MESSAGENAMEEDITOR_NEWMESSAGETITLE", resourceCulture);
            }
        }
        
        internal static string MESSAGENAMEEDITOR_SAVEMESSAGEASTITLE {
            get {
                return ResourceManager.GetString("MESSAGENAMEEDITOR_SAVEMESSAGEASTITLE", resourceCulture);
            }
        }
        
        internal static string MESSAGENAMEEDITOR_WARNING_MESSAGEALREADYOPEN {
            get {
                return ResourceManager.GetString("MESSAGENAMEEDITOR_WARNING_MESSAGEALREADYOPEN", resourceCulture);
            }
        }
        
        internal static string MESSAGENAMEEDITOR_WARNING_MESSAGENAMEEQUALSTEMPLATE {
            get {
                return ResourceManager.GetString("MESSAGENAMEEDITOR_WARNING_MESSAGENAMEEQUALSTEMPLATE", resourceCulture);
            }
        }
        
        internal static string MESSAGENAMEEDITOR_WARNING_OVERWRITEMESSAGENAME {
            get {
                return ResourceManager.GetString("MESSAGENAMEEDITOR_WARNING_OVERWRITEMESSAGENAME", resourceCulture);
            }
        }
        
        internal static string MESSAGENAMESELECTOR_BROWSEFOLDERITEM {
            get {
                return ResourceManager.GetString("MESSAGENAMESELECTOR_BROWSEFOLDERITEM", resourceCulture);
            }
        }
        
        internal static string MESSAGENAMESELECTOR_BROWSEMESSAGEFOLDER {
            get {
                return ResourceManager.GetString("MESSAGENAMESELECTOR_BROWSEMESSAGEFOLDER", resourceCulture);
            }
        }
        
        internal static string MESSAGENAMESELECTOR_ERROR_EXTRACTMESSAGE {
            get {
                return ResourceManager.GetString("MESSAGENAMESELECTOR_ERROR_EXTRACTMESSAGE", resourceCulture);
            }
        }
        
        internal static string MESSAGENAMESELECTOR_ERROR_NOMESSAGESELECTED {
            get {
                return ResourceManager.GetString("MESSAGENAMESELECTOR_ERROR_NOMESSAGESELECTED", resourceCulture);
            }
        }
        
        internal static string MESSAGENAMESELECTOR_ERROR_PRINTNODEEMPTY {
            get {
                return ResourceManager.GetString("MESSAGENAMESELECTOR_ERROR_PRINTNODEEMPTY", resourceCulture);
            }
        }
        
        internal static string MESSAGEPREVIEW_FIRSTPAGE {
            get {
                return ResourceManager.GetString("MESSAGEPREVIEW_FIRSTPAGE", resourceCulture);
            }
        }
        
        internal static string MESSAGEPREVIEW_FITTOPAGE {
            get {
                return ResourceManager.GetString("MESSAGEPREVIEW_FITTOPAGE", resourceCulture);
            }
        }
        
        internal static string MESSAGEPREVIEW_FOURPAGE {
            get {
                return ResourceManager.GetString("MESSAGEPREVIEW_FOURPAGE", resourceCulture);
            }
        }
        
        internal static string MESSAGEPREVIEW_LANDCAPE {
            get {
                return ResourceManager.GetString("MESSAGEPREVIEW_LANDCAPE", resourceCulture);
            }
        }
        
        internal static string MESSAGEPREVIEW_LASTPAGE {
            get {
                return ResourceManager.GetString("MESSAGEPREVIEW_LASTPAGE", resourceCulture);
            }
        }
        
        internal static string MESSAGEPREVIEW_NEXTPAGE {
            get {
                return ResourceManager.GetString("MESSAGEPREVIEW_NEXTPAGE", resourceCulture);
            }
        }
        
        internal static string MESSAGEPREVIEW_ONEPAGE {
            get {
                return ResourceManager.GetString("MESSAGEPREVIEW_ONEPAGE", resourceCulture);
            }
        }
        
        internal static string MESSAGEPREVIEW_PORTRAIT {
            get {
                return ResourceManager.GetString("MESSAGEPREVIEW_PORTRAIT", resourceCulture);
            }
        }
        
        internal static string MESSAGEPREVIEW_PREVIOUSPAGE {
            get {
                return ResourceManager.GetString("MESSAGEPREVIEW_PREVIOUSPAGE", resourceCulture);
            }
        }
        
        internal static string MESSAGEPREVIEW_PRINT {
            get {
                return ResourceManager.GetString("MESSAGEPREVIEW_PRINT", resourceCulture);
            }
        }
        
        internal static string MESSAGEPREVIEW_SCALEDECREASE {
            get {
                return ResourceManager.GetString("MESSAGEPREVIEW_SCALEDECREASE", resourceCulture);
            }
        }
        
        internal static string MESSAGEPREVIEW_SCALEDOUBLE {
            get {
                return ResourceManager.GetString("MESSAGEPREVIEW_SCALEDOUBLE", resourceCulture);
            }
        }
        
        internal static string MESSAGEPREVIEW_SCALEFITTOPAGE {
            get {
                return ResourceManager.GetString("MESSAGEPREVIEW_SCALEFITTOPAGE", resourceCulture);
            }
        }
        
        internal static string MESSAGEPREVIEW_SCALEHALVE {
            get {
                return ResourceManager.GetString("MESSAGEPREVIEW_SCALEHALVE", resourceCulture);
            }
        }
        
        internal static string MESSAGEPREVIEW_SCALEINCREASE {
            get {
                return ResourceManager.GetString("MESSAGEPREVIEW_SCALEINCREASE", resourceCulture);
            }
        }
        
        internal static string MESSAGEPREVIEW_SCALEORIGINAL {
            get {
                return ResourceManager.GetString("MESSAGEPREVIEW_SCALEORIGINAL", resourceCulture);
            }
        }
        
        internal static string MESSAGEPREVIEW_SIXPAGE {
            get {
                return ResourceManager.GetString("MESSAGEPREVIEW_SIXPAGE", resourceCulture);
            }
        }
        
        internal static string MESSAGEPREVIEW_THREEPAGE {
            get {
                return ResourceManager.GetString("MESSAGEPREVIEW_THREEPAGE", resourceCulture);
            }
        }
        
        internal static string MESSAGEPREVIEW_TWOPAGE {
            get {
                return ResourceManager.GetString("MESSAGEPREVIEW_TWOPAGE", resourceCulture);
            }
        }
        
        internal static string MESSAGEPREVIEW_ZOOM {
            get {
                return ResourceManager.GetString("MESSAGEPREVIEW_ZOOM", resourceCulture);
            }
        }
        
        internal static string MESSAGEPREVIEW_ZOOMAUTO {
            get {
                return ResourceManager.GetString("MESSAGEPREVIEW_ZOOMAUTO", resourceCulture);
            }
        }
        
        internal static string MESSAGEPRINTSETTING_WARNING_RELOAD {
            get {
                return ResourceManager.GetString("MESSAGEPRINTSETTING_WARNING_RELOAD", resourceCulture);
            }
        }
        
        internal static string MESSAGEPRINTSETTING_WARNING_RELOADERROR {
            get {
                return ResourceManager.GetString("MESSAGEPRINTSETTING_WARNING_RELOADERROR", resourceCulture);
            }
        }
        
        internal static string MESSAGEVIEWCHILDFORM_COPYOFFSET {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_COPYOFFSET", resourceCulture);
            }
        }
        
        internal static string MESSAGEVIEWCHILDFORM_COPYOFHEAD {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_COPYOFHEAD", resourceCulture);
            }
        }
        
        internal static string MESSAGEVIEWCHILDFORM_DBCONDITION_DONOTPRINT {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_DBCONDITION_DONOTPRINT", resourceCulture);
            }
        }
        
        internal static string MESSAGEVIEWCHILDFORM_DBCONDITION_DONOTPRINT_CLEARDATA {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_DBCONDITION_DONOTPRINT_CLEARDATA", resourceCulture);
            }
        }
        
        internal static string MESSAGEVIEWCHILDFORM_DBCONDITION_DONOTPRINT_DESC {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_DBCONDITION_DONOTPRINT_DESC", resourceCulture);
            }
        }
        
        internal static string MESSAGEVIEWCHILDFORM_DBCONDITION_INFO {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_DBCONDITION_INFO", resourceCulture);
            }
        }
        
        internal static string MESSAGEVIEWCHILDFORM_ERROR_BARCODEONDODPRINTHEAD {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_ERROR_BARCODEONDODPRINTHEAD", resourceCulture);
            }
        }
        
        internal static string MESSAGEVIEWCHILDFORM_ERROR_INVALIDIMAGEFILE {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_ERROR_INVALIDIMAGEFILE", resourceCulture);
            }
        }
        
        internal static string MESSAGEVIEWCHILDFORM_ERROR_SAVECONVERTTOBMP {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_ERROR_SAVECONVERTTOBMP", resourceCulture);
            }
        }
        
        internal static string MESSAGEVIEWCHILDFORM_ERROR_SUBSTRATEBMP {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_ERROR_SUBSTRATEBMP", resourceCulture);
            }
        }
        
        internal static string MESSAGEVIEWCHILDFORM_PRINTDELAYTOOLTIP {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_PRINTDELAYTOOLTIP", resourceCulture);
            }
        }
        
        internal static string MESSAGEVIEWCHILDFORM_PRINTHEADINFO {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_PRINTHEADINFO", resourceCulture);
            }
        }
        
        internal static string MESSAGEVIEWCHILDFORM_PRINTHEADINFO_LANE {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_PRINTHEADINFO_LANE", resourceCulture);
            }
        }
        
        internal static string MESSAGEVIEWCHILDFORM_RULER_TOOLTIP {
            get {
                return ResourceManager.GetString("MESSAGEVIEWCHILDFORM_RULER_TOOLTIP", resourceCulture);
            }
        }
    }
}

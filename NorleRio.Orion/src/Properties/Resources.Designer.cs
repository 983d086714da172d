namespace NorleRio.Orion.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   Written for the first commit, which had Properties/Resources.resx's keys but no Designer:
    ///   only the images the code reads as properties are here; texts are read by key (ThisUtils).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("NorleRio.Orion.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
    

        internal static global::System.Drawing.Bitmap AboutOrion {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("AboutOrion", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ContinuousLine {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ContinuousLine", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap DNPFilter {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("DNPFilter", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap iconCalcField16 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("iconCalcField16", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap iconCalcField32 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("iconCalcField32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap iconKeyboard {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("iconKeyboard", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap iconPhotocell {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("iconPhotocell", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap iconVPCode16 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("iconVPCode16", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap iconVPCode32 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("iconVPCode32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap OpenFile {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("OpenFile", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap PasteAndScale {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("PasteAndScale", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap pinned {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("pinned", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap print_go16 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("print_go16", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap print_go32 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("print_go32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ResetCalibration {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ResetCalibration", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ResizeByPercentage32 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ResizeByPercentage32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ResizeByPixel32 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ResizeByPixel32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap SquidCheck16 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("SquidCheck16", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap SquidCheck32 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("SquidCheck32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap SquidCheckLog {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("SquidCheckLog", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap unpinned {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("unpinned", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap UploadFile {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("UploadFile", resourceCulture))); }
        }
    }
}

/*
 * Holds the editor's look and feel: the names of the ribbon, visual, docking and tab styles, a dot
 * pattern for the DOD printer, the colors used to draw each element kind and the workspace, and a
 * few sizes in integer units. The constructor fills every value through LoadDefaultData. LoadData
 * resets to those defaults and then overlays whatever an XML settings file holds, while SaveData
 * writes the same four sections back. Colors travel as comma-separated strings: ColorToString
 * writes them, and StringToColor reads numbers or a color name. None of the setters raise
 * PaintThemeChanged; callers change values and then call NotifyPaintThemeChanged themselves.
 */
using System;
using System.Drawing;
using System.Text;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// This defines the general color/style scheme of the program
    /// </summary>
    public class PaintTheme
    {
        #region theme class

        /// <summary>
        /// Backing delegate for the PaintThemeChanged event, whose explicit add and remove
        /// accessors combine handlers into it; null while no handler is attached.
        /// </summary>
        private EventHandler PaintThemeChangedEvent;

        /// <summary>
        /// Style names. Their setters are protected, so outside code changes them only through
        /// SetVisualStyle, LoadData, CopyFrom or LoadDefaultData.
        /// </summary>
        private string m_RibbonVisualStyle;
        private string m_VisualStyle;
        private string m_DockingStyle;
        private string m_TabStyle;

        /// <summary>
        /// Starts as DotPattern.Dot8x8. LoadData replaces it only when the stored bytes are long
        /// enough for the stored size.
        /// </summary>
        private DotPattern m_DODPrinterDotPattern;

        /// <summary>
        /// Every color below is a System.Drawing.Color value. LoadDefaultData, LoadColorTheme,
        /// SaveColorTheme, CopyColorTheme and IsSameAs each handle all of them, so a new color
        /// needs an entry in all five.
        /// </summary>
        private Color m_DefaultElementColor;
        private Color m_BarcodeElementColor;
        private Color m_BitmapBarcodeElementColor;
        private Color m_GraphicElementColor;
        private Color m_CounterElementColor;
        private Color m_DatetimeElementColor;
        private Color m_ShiftElementColor;
        private Color m_TextElementColor;
        private Color m_TTFTextElementColor;
        private Color m_HiddenElementColor;
        private Color m_LockedElementColor;
        private Color m_UserDataElementColor;
        private Color m_AutoDataElementColor;
        private Color m_DatabaseFieldElementColor;
        private Color m_SelectedHandleColor;
        private Color m_DisabledHandleColor;
        private Color m_ActiveHandleColor;

        private Color m_WorkspaceBackgroundColor;
        private Color m_WorkspaceGridColor;

        /// <summary>
        /// Backs HighlightPrintheadLaneColor, which is stored under the key
        /// "PrintheadStripeHighlightColor".
        /// </summary>
        private Color m_HightlightPrintheadLaneColor;
        private Color m_PrintheadLaneColor;
        private Color m_PrintheadDivisionLineColor;
        private Color m_PrintheadSurfaceColor;
        private Color m_SubstrateSurfaceColor;
        private Color m_DODSubstrateSurfaceColor;
        private Color m_InkjetSubstrateSurfaceColor;

        private Color m_RasterModeColor;

        private Color m_GalleryItemColor;

        private Color m_PrinterConfigurationTabColor;
        
        /// <summary>
        /// Calling LoadDefaultData here means a new or deserialized theme never has unset strings,
        /// a null dot pattern or empty colors.
        /// </summary>
        public PaintTheme()
        {
            //for deserialization
            LoadDefaultData();
        }

        #endregion

        #region PaintTheme Properties

        public string RibbonVisualStyle
        {
            get { return m_RibbonVisualStyle; }
            protected set { m_RibbonVisualStyle = value; }
        }

        public string VisualStyle
        {
            get { return m_VisualStyle; }
            protected set { m_VisualStyle = value; }
        }

        public string DockingStyle
        {
            get { return m_DockingStyle; }
            protected set { m_DockingStyle = value; }
        }

        public string TabStyle
        {
            get { return m_TabStyle; }
            protected set { m_TabStyle = value; }
        }

        /// <summary>
        /// The public setter stores the given reference as is. CopyFrom builds a new DotPattern
        /// object instead of sharing one.
        /// </summary>
        public DotPattern DODPrinterDotPattern
        {
            get { return m_DODPrinterDotPattern; }
            set { m_DODPrinterDotPattern = value; }
        }

        public Color DefaultElementColor
        {
            get { return m_DefaultElementColor; }
            set { m_DefaultElementColor = value; }
        }

        public Color BarcodeElementColor
        {
            get { return m_BarcodeElementColor; }
            set { m_BarcodeElementColor = value; }
        }

        public Color BitmapBarcodeElementColor
        {
            get { return m_BitmapBarcodeElementColor; }
            set { m_BitmapBarcodeElementColor = value; }
        }

        public Color GraphicElementColor
        {
            get { return m_GraphicElementColor; }
            set { m_GraphicElementColor = value; }
        }

        public Color CounterElementColor
        {
            get { return m_CounterElementColor; }
            set { m_CounterElementColor = value; }
        }

        public Color DatetimeElementColor
        {
            get { return m_DatetimeElementColor; }
            set { m_DatetimeElementColor = value; }
        }

        public Color ShiftElementColor
        {
            get { return m_ShiftElementColor; }
            set { m_ShiftElementColor = value; }
        }
        
        public Color TextElementColor
        {
            get { return m_TextElementColor; }
            set { m_TextElementColor = value; }
        }

        public Color TTFTextElementColor
        {
            get { return m_TTFTextElementColor; }
            set { m_TTFTextElementColor = value; }
        }

        /// <summary>
        /// Saved and loaded under the key "NotToPrintElementColor", not under the property's own
        /// name.
        /// </summary>
        public Color HiddenElementColor
        {
            get { return m_HiddenElementColor; }
            set { m_HiddenElementColor = value; }
        }

        public Color LockedElementColor
        {
            get { return m_LockedElementColor; }
            set { m_LockedElementColor = value; }
        }

        public Color UserDataElementColor
        {
            get { return m_UserDataElementColor; }
            set { m_UserDataElementColor = value; }
        }

        public Color AutoDataElementColor
        {
            get { return m_AutoDataElementColor; }
            set { m_AutoDataElementColor = value; }
        }

        public Color DatabaseFieldElementColor
        {
            get
            {
                return this.m_DatabaseFieldElementColor;
            }
            set
            {
                this.m_DatabaseFieldElementColor = value;
            }
        }
        
        public Color SelectedHandleColor
        {
            get { return m_SelectedHandleColor; }
            set { m_SelectedHandleColor = value; }
        }

        public Color DisabledHandleColor
        {
            get { return m_DisabledHandleColor; }
            set { m_DisabledHandleColor = value; }
        }

        public Color ActiveHandleColor
        {
            get { return m_ActiveHandleColor; }
            set { m_ActiveHandleColor = value; }
        }

        public Color WorkspaceBackgroundColor
        {
            get { return m_WorkspaceBackgroundColor; }
            set { m_WorkspaceBackgroundColor = value; }
        }

        public Color WorkspaceGridColor
        {
            get { return m_WorkspaceGridColor; }
            set { m_WorkspaceGridColor = value; }
        }

        public Color HighlightPrintheadLaneColor
        {
            get { return m_HightlightPrintheadLaneColor; }
            set { m_HightlightPrintheadLaneColor = value; }
        }

        /// <summary>
        /// Saved and loaded under the key "PrintheadStripeColor".
        /// </summary>
        public Color PrintheadLaneColor
        {
            get { return m_PrintheadLaneColor; }
            set { m_PrintheadLaneColor = value; }
        }

        public Color PrintheadDivisionLineColor
        {
            get { return m_PrintheadDivisionLineColor; }
            set { m_PrintheadDivisionLineColor = value; }
        }

        public Color PrintheadSurfaceColor
        {
            get { return m_PrintheadSurfaceColor; }
            set { m_PrintheadSurfaceColor = value; }
        }

        public Color SubstrateSurfaceColor
        {
            get { return m_SubstrateSurfaceColor; }
            set { m_SubstrateSurfaceColor = value; }
        }

        public Color DODSubstrateSurfaceColor
        {
            get { return m_DODSubstrateSurfaceColor; }
            set { m_DODSubstrateSurfaceColor = value; }
        }

        /// <summary>
        /// The settings key spells this "InkJetSubstrateSurfaceColor", with a capital J, in both
        /// SaveColorTheme and LoadColorTheme.
        /// </summary>
        public Color InkjetSubstrateSurfaceColor
        {
            get { return m_InkjetSubstrateSurfaceColor; }
            set { m_InkjetSubstrateSurfaceColor = value; }
        }

        public Color RasterModeColor
        {
            get { return m_RasterModeColor; }
            set { m_RasterModeColor = value; }
        }

        public Color GalleryItemColor
        {
            get { return m_GalleryItemColor; }
            set { m_GalleryItemColor = value; }
        }

        public Color PrinterConfigurationTabColor
        {
            get { return m_PrinterConfigurationTabColor; }
            set { m_PrinterConfigurationTabColor = value; }
        }
        #endregion

        #region PaintTheme Propersties - size definitions

        /// <summary>
        /// Size values have no range check. They are written to and read from the "Size" section
        /// exactly as stored.
        /// </summary>
        private int m_AdjustmentHandleSize;
        private int m_GridSizeX;
        private int m_GridSizeY;
        private int m_ScrollStep;

        public int AdjustmentHandleSize
        {
            get { return m_AdjustmentHandleSize; }
            set { m_AdjustmentHandleSize = value; }
        }

        public int GridSizeX
        {
            get { return m_GridSizeX; }
            set { m_GridSizeX = value; }
        }

        public int GridSizeY
        {
            get { return m_GridSizeY; }
            set { m_GridSizeY = value; }
        }

        public int ScrollStep
        {
            get { return m_ScrollStep; }
            set { m_ScrollStep = value; }
        }
        #endregion

        #region PaintTheme functions
        /// <summary>
        /// A value equal to "Custom" in any letter case is stored as "Custom" for both style names
        /// and selects the "Rounded" tab style. Any other value is stored unchanged and selects
        /// "Office2010" tabs. DockingStyle is left alone. A null argument throws, because Equals is
        /// called on it.
        /// </summary>
        public void SetVisualStyle(string visualStyle)
        {
            if (visualStyle.Equals("Custom",
                    StringComparison.OrdinalIgnoreCase) == true)
            {
                RibbonVisualStyle = VisualStyle = "Custom";
                TabStyle = "Rounded";
            }
            else
            {
                RibbonVisualStyle = VisualStyle = visualStyle;
                TabStyle = "Office2010";
            }
        }

        /// <summary>
        /// Explicit accessors route subscriptions to the private PaintThemeChangedEvent delegate.
        /// </summary>
        public event EventHandler PaintThemeChanged
        {
            add { PaintThemeChangedEvent += value; }
            remove { PaintThemeChangedEvent -= value; }
        }

        /// <summary>
        /// Raises PaintThemeChanged with this theme as sender and null event args. If a handler
        /// throws, the exception is swallowed. Because a multicast delegate stops at the first
        /// handler that throws, any handlers after it are not called.
        /// </summary>
        public void NotifyPaintThemeChanged()
        {
            if (PaintThemeChangedEvent != null)
            {
                try
                {
                    PaintThemeChangedEvent(this, null);
                }
                catch
                {
                }
            }
        }
        #endregion

        #region save/load data

        /// <summary>
        /// Writes each color in hex form, for example "0xFF,0x00,0x00,0x8B". The key names here
        /// must match those read in LoadColorTheme, including the renamed keys for the hidden, lane
        /// and inkjet colors.
        /// </summary>
        private void SaveColorTheme(PropertyList colorProperties)
        {
            // Save the colors for the various element types.
            colorProperties.SetProperty("DefaultElementColor", ColorToString(DefaultElementColor, true));
            colorProperties.SetProperty("BarcodeElementColor", ColorToString(BarcodeElementColor, true));
            colorProperties.SetProperty("BitmapBarcodeElementColor", ColorToString(BitmapBarcodeElementColor, true));

            colorProperties.SetProperty("TextElementColor", ColorToString(TextElementColor, true));
            colorProperties.SetProperty("TTFTextElementColor", ColorToString(TTFTextElementColor, true));
            colorProperties.SetProperty("GraphicElementColor", ColorToString(GraphicElementColor, true));
            colorProperties.SetProperty("CounterElementColor", ColorToString(CounterElementColor, true));
            colorProperties.SetProperty("DatetimeElementColor", ColorToString(DatetimeElementColor, true));
            colorProperties.SetProperty("ShiftElementColor", ColorToString(ShiftElementColor, true));
            colorProperties.SetProperty("NotToPrintElementColor", ColorToString(HiddenElementColor, true));
            colorProperties.SetProperty("LockedElementColor", ColorToString(LockedElementColor, true));
            colorProperties.SetProperty("UserDataElementColor", ColorToString(UserDataElementColor, true));
            colorProperties.SetProperty("AutoDataElementColor", ColorToString(AutoDataElementColor, true));
            colorProperties.SetProperty("DatabaseFieldElementColor", ColorToString(DatabaseFieldElementColor, true));

            // Save the colors used in the workspace.
            colorProperties.SetProperty("SelectedHandleColor", ColorToString(SelectedHandleColor, true));
            colorProperties.SetProperty("ActiveHandleColor", ColorToString(ActiveHandleColor, true));
            colorProperties.SetProperty("DisabledHandleColor", ColorToString(DisabledHandleColor, true));
            colorProperties.SetProperty("WorkspaceBackgroundColor", ColorToString(WorkspaceBackgroundColor, true));
            colorProperties.SetProperty("WorkspaceGridColor", ColorToString(WorkspaceGridColor, true));
            colorProperties.SetProperty("PrintheadStripeHighlightColor", ColorToString(HighlightPrintheadLaneColor, true));
            colorProperties.SetProperty("PrintheadStripeColor", ColorToString(PrintheadLaneColor, true));
            colorProperties.SetProperty("PrintheadDivisionLineColor", ColorToString(PrintheadDivisionLineColor, true));
            colorProperties.SetProperty("PrintheadSurfaceColor", ColorToString(PrintheadSurfaceColor, true));
            colorProperties.SetProperty("SubstrateSurfaceColor", ColorToString(SubstrateSurfaceColor, true));
            colorProperties.SetProperty("DODSubstrateSurfaceColor", ColorToString(DODSubstrateSurfaceColor, true));
            colorProperties.SetProperty("InkJetSubstrateSurfaceColor", ColorToString(InkjetSubstrateSurfaceColor, true));

            colorProperties.SetProperty("RasterModeColor", ColorToString(RasterModeColor, true));

            // Save the colors used for the gallery controls
            colorProperties.SetProperty("GalleryItemColor", ColorToString(GalleryItemColor, true));

            colorProperties.SetProperty("PrinterConfigurationTabColor", ColorToString(PrinterConfigurationTabColor, true));
        }

        /// <summary>
        /// Builds four sections, "DODDotPattern", "VisualStyle", "Size" and "Color", in memory,
        /// then writes them to fileName. Only the write itself is guarded: any exception from Save
        /// makes the method return false, while a failure while building the sections still
        /// propagates.
        /// </summary>
        public bool SaveData(string fileName)
        {
            XmlSetting windowSetting = new XmlSetting();

            PropertyList theme = windowSetting.AddItem("DODDotPattern");
            // Only the width is written. LoadData rebuilds the pattern from that single size and
            // the byte list.
            theme.SetProperty("Size", DODPrinterDotPattern.Width);
            // Bytes are stored as a comma-separated hex list such as "0x18,0x3C".
            // StringToByteArray reads this form back.
            theme.SetProperty("DotPattern", ByteArrayToString(DODPrinterDotPattern.Pattern));

            theme = windowSetting.AddItem("VisualStyle");
            theme.SetProperty("RibbonVisualStyle", RibbonVisualStyle);
            theme.SetProperty("VisualStyle", VisualStyle);
            theme.SetProperty("TabStyle", TabStyle);
            theme.SetProperty("DockingStyle", DockingStyle);

            theme = windowSetting.AddItem("Size");
            theme.SetProperty("AdjustmentHandleSize", AdjustmentHandleSize);
            theme.SetProperty("GridSizeX", GridSizeX);
            theme.SetProperty("GridSizeY", GridSizeY);
            theme.SetProperty("ScrollStep", ScrollStep);

            theme = windowSetting.AddItem("Color");
            // Color values share the "Color" section so that LoadColorTheme can read them as one
            // PropertyList.
            SaveColorTheme(theme);

            //if no error occurs when saving
            try
            {
                windowSetting.Save(fileName);
                return true;
            }
            catch
            {
            }

            return false;

        }

        /// <summary>
        /// Starts from the defaults so that any section or key missing from the file keeps its
        /// default value. If loading the file throws, the method returns with only the defaults
        /// applied. orionSettings must not be null, because its section is read before the file's.
        /// </summary>
        public void LoadData(String fileName, AppSettings orionSettings)
        {
            LoadDefaultData();
            XmlSetting windowSetting = new XmlSetting();

            //
            // Note that a default theme is loaded if the file doesn't exist.
            //
            try
            {
                windowSetting.Load(fileName, true);
            }
            catch
            {
                // Every value still holds the default from LoadDefaultData, so the theme stays
                // usable even when the file cannot be read.
                return;
            }

            // A "DODDotPattern" section in the application settings takes priority. The file's own
            // section is used only when the application settings have none.
            PropertyList section = orionSettings.GetSection("DODDotPattern");
            if (section == null)
            {
                section = windowSetting.GetItem("DODDotPattern");
            }

            if (section != null)
            {
                // A missing or non-positive size skips the pattern, which keeps the 8x8 default.
                int dotSize = section.GetIntProperty("Size", 0);
                if (dotSize > 0)
                {
                    // Rounds dotSize up to whole bytes: 8 gives (8+7)>>3 = 1, 12 gives (12+7)>>3 =
                    // 2. The pattern then needs rows * dotSize bytes, which is 8 bytes for size 8
                    // and 24 bytes for size 12.
                    int rows = (dotSize + 7) >> 3;
                    // An empty or malformed list makes StringToByteArray return null. An empty
                    // string splits into one empty entry, that entry fails to parse, and the whole
                    // result becomes null.
                    byte[] data = StringToByteArray(section.GetProperty("DotPattern", string.Empty));
                    // Extra bytes past the required count are accepted and passed on. Too few
                    // bytes leave the current pattern in place.
                    if (data != null && data.Length >= (rows * dotSize))
                    {
                        DotPattern dodPrinterDotPattern = new DotPattern(dotSize, data);
                        DODPrinterDotPattern = dodPrinterDotPattern;
                    }
                }
            }

            // Each GetProperty call passes the current value as its fallback, so an absent key
            // keeps the default.
            section = windowSetting.GetItem("VisualStyle");
            if (section != null)
            {
                RibbonVisualStyle = section.GetProperty("RibbonVisualStyle", RibbonVisualStyle);
                VisualStyle = section.GetProperty("VisualStyle", VisualStyle);
                TabStyle = section.GetProperty("TabStyle", TabStyle);
                DockingStyle = section.GetProperty("DockingStyle", DockingStyle);
            }

            section = windowSetting.GetItem("Size");
            if (section != null)
            {
                this.AdjustmentHandleSize = section.GetIntProperty("AdjustmentHandleSize", AdjustmentHandleSize);
                this.GridSizeX = section.GetIntProperty("GridSizeX", GridSizeX);
                this.GridSizeY = section.GetIntProperty("GridSizeY", GridSizeY);
                this.ScrollStep = section.GetIntProperty("ScrollStep", ScrollStep);
            }

            // Colors are applied only when the file has a "Color" section. Without one, every
            // color stays at its default.
            section = windowSetting.GetItem("Color");
            if (section != null)
            {
                LoadColorTheme(section);
            }

        }

        /// <summary>
        /// Each color is parsed with its current value as the fallback. An absent, empty or
        /// unparseable entry leaves that color unchanged. Because the method is public, it can also
        /// apply a color section to an already loaded theme without touching styles, sizes or the
        /// dot pattern.
        /// </summary>
        public void LoadColorTheme(PropertyList colorProperties)
        { 
            // Get the colors for the various element types.
            DefaultElementColor = StringToColor(colorProperties.GetProperty("DefaultElementColor"), DefaultElementColor);
            BarcodeElementColor = StringToColor(colorProperties.GetProperty("BarcodeElementColor"), BarcodeElementColor);
            BitmapBarcodeElementColor = StringToColor(colorProperties.GetProperty("BitmapBarcodeElementColor"), BitmapBarcodeElementColor);

            TextElementColor = StringToColor(colorProperties.GetProperty("TextElementColor"), TextElementColor);

            TTFTextElementColor = StringToColor(colorProperties.GetProperty("TTFTextElementColor"), TTFTextElementColor);

            GraphicElementColor = StringToColor(colorProperties.GetProperty("GraphicElementColor"), GraphicElementColor);

            CounterElementColor = StringToColor(colorProperties.GetProperty("CounterElementColor"), CounterElementColor);

            DatetimeElementColor = StringToColor(colorProperties.GetProperty("DatetimeElementColor"), DatetimeElementColor);

            ShiftElementColor = StringToColor(colorProperties.GetProperty("ShiftElementColor"), ShiftElementColor);

            // Reads the "NotToPrintElementColor" key written by SaveColorTheme.
            HiddenElementColor = StringToColor(colorProperties.GetProperty("NotToPrintElementColor"), HiddenElementColor);

            LockedElementColor = StringToColor(colorProperties.GetProperty("LockedElementColor"), LockedElementColor);

            UserDataElementColor = StringToColor(colorProperties.GetProperty("UserDataElementColor"), UserDataElementColor);

            AutoDataElementColor = StringToColor(colorProperties.GetProperty("AutoDataElementColor"), AutoDataElementColor);

            DatabaseFieldElementColor = StringToColor(colorProperties.GetProperty("DatabaseFieldElementColor"), DatabaseFieldElementColor);

            // Get the colors used in the workspace.
            SelectedHandleColor = StringToColor(colorProperties.GetProperty("SelectedHandleColor"), SelectedHandleColor);
            ActiveHandleColor = StringToColor(colorProperties.GetProperty("ActiveHandleColor"), ActiveHandleColor);
            DisabledHandleColor = StringToColor(colorProperties.GetProperty("DisabledHandleColor"), DisabledHandleColor);

            WorkspaceBackgroundColor = StringToColor(colorProperties.GetProperty("WorkspaceBackgroundColor"),this.WorkspaceBackgroundColor);

            WorkspaceGridColor = StringToColor(colorProperties.GetProperty("WorkspaceGridColor"),this.WorkspaceGridColor);

            // Reads the "PrintheadStripeHighlightColor" key, matching SaveColorTheme.
            HighlightPrintheadLaneColor = StringToColor(colorProperties.GetProperty("PrintheadStripeHighlightColor"),this.HighlightPrintheadLaneColor);

            PrintheadLaneColor = StringToColor(colorProperties.GetProperty("PrintheadStripeColor"), this.PrintheadLaneColor);

            PrintheadDivisionLineColor = StringToColor(colorProperties.GetProperty("PrintheadDivisionLineColor"), this.PrintheadDivisionLineColor);

            PrintheadSurfaceColor = StringToColor(colorProperties.GetProperty("PrintheadSurfaceColor"), this.PrintheadSurfaceColor);

            SubstrateSurfaceColor = StringToColor(colorProperties.GetProperty("SubstrateSurfaceColor"), this.SubstrateSurfaceColor);

            DODSubstrateSurfaceColor = StringToColor(colorProperties.GetProperty("DODSubstrateSurfaceColor"), this.DODSubstrateSurfaceColor);

            // The capital J must match the key written by SaveColorTheme, or the default stays in
            // use.
            InkjetSubstrateSurfaceColor = StringToColor(colorProperties.GetProperty("InkJetSubstrateSurfaceColor"), this.InkjetSubstrateSurfaceColor);

            RasterModeColor = StringToColor(colorProperties.GetProperty("RasterModeColor"), this.RasterModeColor);

            // Get the colors used for the gallery controls.
            GalleryItemColor = StringToColor(colorProperties.GetProperty("GalleryItemColor"), this.GalleryItemColor);

            // Get the colors used for the printer configuration.
            PrinterConfigurationTabColor = StringToColor(colorProperties.GetProperty("PrinterConfigurationTabColor"), this.PrinterConfigurationTabColor);
        }

        /// <summary>
        /// Copies only the colors. Color is a struct, so each assignment copies the value, and
        /// later changes to item do not reach this theme. A null item throws.
        /// </summary>
        public void CopyColorTheme(PaintTheme item)
        {
            DefaultElementColor = item.DefaultElementColor;
            BarcodeElementColor = item.BarcodeElementColor;
            BitmapBarcodeElementColor = item.BitmapBarcodeElementColor;
            GraphicElementColor = item.GraphicElementColor;
            CounterElementColor = item.CounterElementColor;
            DatetimeElementColor = item.DatetimeElementColor;
            ShiftElementColor = item.ShiftElementColor;
            TextElementColor = item.TextElementColor;
            TTFTextElementColor = item.TTFTextElementColor;
            HiddenElementColor = item.HiddenElementColor;
            LockedElementColor = item.LockedElementColor;
            UserDataElementColor = item.UserDataElementColor;
            AutoDataElementColor = item.AutoDataElementColor;
            DatabaseFieldElementColor = item.DatabaseFieldElementColor;
            SelectedHandleColor = item.SelectedHandleColor;
            DisabledHandleColor = item.DisabledHandleColor;
            ActiveHandleColor = item.ActiveHandleColor;
            WorkspaceBackgroundColor = item.WorkspaceBackgroundColor;
            WorkspaceGridColor = item.WorkspaceGridColor;
            HighlightPrintheadLaneColor = item.HighlightPrintheadLaneColor;
            PrintheadLaneColor = item.PrintheadLaneColor;
            PrintheadDivisionLineColor = item.PrintheadDivisionLineColor;
            PrintheadSurfaceColor = item.PrintheadSurfaceColor;
            SubstrateSurfaceColor = item.SubstrateSurfaceColor;
            DODSubstrateSurfaceColor = item.DODSubstrateSurfaceColor;
            InkjetSubstrateSurfaceColor = item.InkjetSubstrateSurfaceColor;
            RasterModeColor = item.RasterModeColor;
            GalleryItemColor = item.GalleryItemColor;
            PrinterConfigurationTabColor = item.PrinterConfigurationTabColor;
        }

        /// <summary>
        /// Copies styles, sizes, the dot pattern and then all colors. It does not raise
        /// PaintThemeChanged, so call NotifyPaintThemeChanged afterwards if listeners must react.
        /// </summary>
        public void CopyFrom(PaintTheme item)
        {
            RibbonVisualStyle = item.RibbonVisualStyle;
            VisualStyle = item.VisualStyle;
            DockingStyle = item.DockingStyle;
            TabStyle = item.TabStyle;
            AdjustmentHandleSize = item.AdjustmentHandleSize;
            GridSizeX = item.GridSizeX;
            GridSizeY = item.GridSizeY;
            ScrollStep = item.ScrollStep;
            // Builds a new DotPattern object from the source's width, height and pattern, so the
            // two themes do not hold the same DotPattern reference.
            DODPrinterDotPattern = new DotPattern(item.DODPrinterDotPattern.Width, item.DODPrinterDotPattern.Height, item.DODPrinterDotPattern.Pattern);
            CopyColorTheme(item);
        }

        /// <summary>
        /// Strings are compared with ==, which is ordinal and case-sensitive. Colors are compared
        /// through ToArgb, so a named color such as Color.Red equals Color.FromArgb(255, 255, 0,
        /// 0), although Color.Equals would treat them as different. The dot patterns are compared
        /// last through DotPattern.IsSameAs. The &amp;&amp; chain stops at the first mismatch.
        /// </summary>
        public bool IsSameAs(PaintTheme item)
        {
            return (RibbonVisualStyle == item.RibbonVisualStyle &&
                    VisualStyle == item.VisualStyle &&
                    DockingStyle == item.DockingStyle &&
                    TabStyle == item.TabStyle &&
                    DefaultElementColor.ToArgb() == item.DefaultElementColor.ToArgb() &&
                    BarcodeElementColor.ToArgb() == item.BarcodeElementColor.ToArgb() &&
                    BitmapBarcodeElementColor.ToArgb() == item.BitmapBarcodeElementColor.ToArgb() &&
                    GraphicElementColor.ToArgb() == item.GraphicElementColor.ToArgb() &&
                    CounterElementColor.ToArgb() == item.CounterElementColor.ToArgb() &&
                    DatetimeElementColor.ToArgb() == item.DatetimeElementColor.ToArgb() &&
                    ShiftElementColor.ToArgb() == item.ShiftElementColor.ToArgb() &&
                    TextElementColor.ToArgb() == item.TextElementColor.ToArgb() &&
                    TTFTextElementColor.ToArgb() == item.TTFTextElementColor.ToArgb() &&
                    HiddenElementColor.ToArgb() == item.HiddenElementColor.ToArgb() &&
                    LockedElementColor.ToArgb() == item.LockedElementColor.ToArgb() &&
                    UserDataElementColor.ToArgb() == item.UserDataElementColor.ToArgb() &&
                    AutoDataElementColor.ToArgb() == item.AutoDataElementColor.ToArgb() &&
                    DatabaseFieldElementColor.ToArgb() == item.DatabaseFieldElementColor.ToArgb() &&
                    SelectedHandleColor.ToArgb() == item.SelectedHandleColor.ToArgb() &&
                    DisabledHandleColor.ToArgb() == item.DisabledHandleColor.ToArgb() &&
                    ActiveHandleColor.ToArgb() == item.ActiveHandleColor.ToArgb() &&
                    WorkspaceBackgroundColor.ToArgb() == item.WorkspaceBackgroundColor.ToArgb() &&
                    WorkspaceGridColor.ToArgb() == item.WorkspaceGridColor.ToArgb() &&
                    HighlightPrintheadLaneColor.ToArgb() == item.HighlightPrintheadLaneColor.ToArgb() &&
                    PrintheadLaneColor.ToArgb() == item.PrintheadLaneColor.ToArgb() &&
                    PrintheadDivisionLineColor.ToArgb() == item.PrintheadDivisionLineColor.ToArgb() &&
                    PrintheadSurfaceColor.ToArgb() == item.PrintheadSurfaceColor.ToArgb() &&
                    SubstrateSurfaceColor.ToArgb() == item.SubstrateSurfaceColor.ToArgb() &&
                    DODSubstrateSurfaceColor.ToArgb() == item.DODSubstrateSurfaceColor.ToArgb() &&
                    InkjetSubstrateSurfaceColor.ToArgb() == item.InkjetSubstrateSurfaceColor.ToArgb() &&
                    RasterModeColor.ToArgb() == item.RasterModeColor.ToArgb() &&
                    GalleryItemColor.ToArgb() == item.GalleryItemColor.ToArgb() &&
                    PrinterConfigurationTabColor.ToArgb() == item.PrinterConfigurationTabColor.ToArgb() &&
                    AdjustmentHandleSize == item.AdjustmentHandleSize &&
                    GridSizeX == item.GridSizeX &&
                    GridSizeY == item.GridSizeY &&
                    ScrollStep == item.ScrollStep &&
                    DODPrinterDotPattern.IsSameAs(item.DODPrinterDotPattern)
                    );
        }

        /// <summary>
        /// Assigns every style, pattern, color and size, which is why LoadData can call it to clear
        /// a previous load.
        /// </summary>
        public void LoadDefaultData()
        {

            RibbonVisualStyle = "Office2010Blue";
            VisualStyle = "Office2010Blue";
            DockingStyle = "VS2010";
            TabStyle = "Office2010";

            // Set up the default DOD printer dot pattern
            DODPrinterDotPattern = DotPattern.Dot8x8;

            // Set up the default element colors
            DefaultElementColor = Color.Black;
            // DefaultElementColor must be set first. These copy its value at this moment, so a
            // later change to DefaultElementColor does not carry over to them.
            BarcodeElementColor = DefaultElementColor;
            BitmapBarcodeElementColor = Color.FromArgb(255, 64, 64, 0);
            TextElementColor = DefaultElementColor;
            TTFTextElementColor = DefaultElementColor;
            GraphicElementColor = DefaultElementColor;
            CounterElementColor = Color.DarkBlue;
            DatetimeElementColor = Color.DarkBlue;
            ShiftElementColor = Color.DarkBlue;
            HiddenElementColor = Color.Gray;
            // The first argument is alpha. 64 out of 255 makes locked elements mostly transparent.
            LockedElementColor = Color.FromArgb(64, 170, 170, 192);
            UserDataElementColor = Color.DarkBlue;
            AutoDataElementColor = Color.DarkRed;
            DatabaseFieldElementColor = Color.DarkGreen;

            // Set up the default workspace colors
            SelectedHandleColor = Color.Red;
            ActiveHandleColor = Color.LightGreen;
            DisabledHandleColor = Color.Red;
            WorkspaceBackgroundColor = Color.FromArgb(255, 96, 96, 128);
            WorkspaceGridColor = Color.FromArgb(128, 224, 224, 224);
            PrintheadLaneColor = Color.FromArgb(128, 170, 170, 200);
            // FromArgb(alpha, baseColor) keeps Wheat's red, green and blue and sets alpha to 224.
            HighlightPrintheadLaneColor = Color.FromArgb(224, Color.Wheat);
            PrintheadDivisionLineColor = Color.FromArgb(128, Color.Red);
            PrintheadSurfaceColor = Color.FromArgb(64, 64, 64, 64);
            SubstrateSurfaceColor = Color.FromArgb(160, Color.White);
            DODSubstrateSurfaceColor = Color.FromArgb(96, Color.White);
            InkjetSubstrateSurfaceColor = Color.FromArgb(96, Color.White);
            RasterModeColor = Color.FromArgb(96, 255, 160, 160);

            // Set up the gallery control colors
            GalleryItemColor = Color.FromArgb(255, 90, 90, 90);

            // Set up the printer configuration tab colors
            PrinterConfigurationTabColor = Color.DarkBlue;

            // Set up the default element sizes
            AdjustmentHandleSize = 5;
            // Grid spacing and scroll step are plain integers. No unit is applied here.
            GridSizeX = 32;
            GridSizeY = 32;
            ScrollStep = 12;
        }
        /// <summary>
        /// Writes alpha first. Color.FromArgb(128, 224, 224, 224) becomes "0x80,0xE0,0xE0,0xE0" in
        /// hex form and "128,224,224,224" in decimal form. StringToColor accepts both forms.
        /// </summary>
        public static string ColorToString(System.Drawing.Color color, bool hex = true)
        {
            if (hex)
            {
                return string.Format("0x{0},0x{1},0x{2},0x{3}", color.A.ToString("X2"), color.R.ToString("X2"), color.G.ToString("X2"), color.B.ToString("X2"));
            }
            else
            {
                return string.Format("{0},{1},{2},{3}", color.A, color.R, color.G, color.B);
            }
        }

        /// <summary>
        /// Parses a comma-separated list or a color name and never throws. With 4 numbers the order
        /// is A,R,G,B: "0x80,0xE0,0xE0,0xE0" gives alpha 128. With 3 numbers, as in "255,0,0", the
        /// color is opaque red. Any other count, such as a single "5", returns defaultColor. A
        /// value above 255 makes FromArgb throw; the catch then returns defaultColor. A null
        /// dataString throws inside StringToIntArray and ends the same way.
        /// </summary>
        public static Color StringToColor(string dataString, System.Drawing.Color defaultColor)
        {
            Color color = defaultColor;

            try
            {
                int[] argbValues = StringToIntArray(dataString);
                // Reached when some entry is not a number, for example "Red" or "Dark Blue". The
                // string is then tried as a known color name.
                if (argbValues == null || argbValues.Length == 0)
                {
                    //check with colorname if exist
                    if (dataString != null && dataString != string.Empty)
                    {
                        color = Color.FromName(dataString);
                        // An unknown name gives a color whose ARGB value is zero, which is treated
                        // as "not found", so defaultColor is used.
                        if (color.ToArgb() == Color.FromArgb(0, 0, 0, 0).ToArgb())
                            color = defaultColor;
                    }
                }
                else if (argbValues.Length == 3)
                {
                    color = Color.FromArgb(argbValues[0], argbValues[1], argbValues[2]);
                }
                else if (argbValues.Length == 4)
                {
                    color = Color.FromArgb(argbValues[0], argbValues[1], argbValues[2], argbValues[3]);
                }
            }
            catch
            {
            }
            return color;
        }

        /// <summary>
        /// Splits on commas and parses each piece with StringToInt. It returns null as soon as one
        /// piece fails, so "0x10,abc,3" gives null rather than a partial array. An empty string
        /// splits into one empty piece, which fails to parse. A null string throws before the try
        /// block, so the caller must handle that.
        /// </summary>
        private static int[] StringToIntArray(string dataString)
        {
            string[] values;
            int[] intValues;

            values = dataString.Split(',');
            intValues = new int[values.Length];
            try
            {
                for (int i = 0; i < values.Length; i++)
                {
                    if (StringToInt(values[i], out intValues[i]) == false)
                    {
                        intValues = null;
                        break;
                    }
                }
            }
            catch
            {
                intValues = null;
            }

            return intValues;
        }
        /// <summary>
        /// A "0x" or "0X" prefix selects hex parsing of the rest, so "0xE0" gives 224. Otherwise
        /// the original, untrimmed text is parsed as a decimal, which NumberStyles.Number allows
        /// because it permits surrounding whitespace. Both branches use the fixed
        /// EnglishUSNumberFormat, so results do not depend on the user's culture. It returns false
        /// instead of throwing.
        /// </summary>
        private static bool StringToInt(string str, out int data)
        {
            bool bRtn = false;

            string dataTrim = str.Trim().ToUpperInvariant();
            if (dataTrim.StartsWith("0X"))
            {
                bRtn = Int32.TryParse(dataTrim.Substring(2), System.Globalization.NumberStyles.HexNumber, NorleRio.Orion.Utility.GeneralUtility.EnglishUSNumberFormat, out data);
            }
            else
            {
                bRtn = Int32.TryParse(str, System.Globalization.NumberStyles.Number, NorleRio.Orion.Utility.GeneralUtility.EnglishUSNumberFormat, out data);
            }

            return bRtn;
        }

        /// <summary>
        /// Parses each comma-separated piece with StringToByte. Any exception turns the whole
        /// result into null, so one bad entry rejects the entire pattern.
        /// </summary>
        private static byte[] StringToByteArray(string dataString)
        {
            string[] values;
            byte[] byteValues;

            values = dataString.Split(',');
            byteValues = new byte[values.Length];
            try
            {
                for (int i = 0; i < values.Length; i++)
                {
                    byteValues[i] = StringToByte(values[i]);
                }
            }
            catch
            {
                byteValues = null;
            }

            return byteValues;
        }

        /// <summary>
        /// Joins each byte as two-digit uppercase hex with a "0x" prefix and a comma between
        /// entries: {24, 255} becomes "0x18,0xFF". An empty array gives an empty string.
        /// </summary>
        private static string ByteArrayToString(byte[] bytes)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                if (builder.Length > 0)
                    builder.Append(",");
                builder.Append("0x" + bytes[i].ToString("X2"));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Unlike StringToInt, this uses Int32.Parse with the current culture and throws on bad
        /// text; StringToByteArray catches that. The hex branch trims its text, and the decimal
        /// branch parses the original string.
        /// </summary>
        private static byte StringToByte(string str)
        {
            int data;

            string dataTrim = str.Trim().ToUpperInvariant();
            if (dataTrim.StartsWith("0X"))
            {
                data = Int32.Parse(dataTrim.Substring(2), System.Globalization.NumberStyles.HexNumber);
            }
            else
            {
                data = Int32.Parse(str, System.Globalization.NumberStyles.Number);
            }

            // The parsed int is cast to byte, so only values from 0 to 255 come through unchanged.
            return (byte)data;
        }
        #endregion
    }
}

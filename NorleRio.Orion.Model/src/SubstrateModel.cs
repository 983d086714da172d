/*
 * Holds one print substrate: its size in inches, surface, printhead side, optional background
 * bitmap settings, and an ordered list of printheads kept index for index with a list of the
 * vertical gap above each head. Reset supplies defaults and a fresh GUID Id, and the bitmap file
 * name is derived from that Id whenever the hint is assigned or UpdateToNewId runs. The
 * head-editing methods change the two parallel lists, and the geometry methods sum orifice
 * heights, gaps and ElementYOffset to find free space, used height and a head's start position.
 * LoadData and SaveData convert to and from a <substrate> XML element whose <configuration> child
 * passes through a PropertyList, and LoadData needs every referenced printer to be known to
 * PrinterManager already. GetDifferentLevel reports which kinds of change separate two substrates,
 * while ContainsSameProperties gives a strict yes or no.
 */
using System;
using System.Collections.Generic;
using Graphics = System.Drawing.Graphics;
using Pen = System.Drawing.Pen;
using Color = System.Drawing.Color;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Utility;
using System.Xml;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// a substrate object, a container object of printheadModel
    /// </summary>
    public class SubstrateModel : ICloneable
    {
        /// <summary>
        /// Static and writable, unlike the other limits, so it can change at run time;
        /// GetMaximumAllowedWidth and MaximumCalculatedWidth start from it, and a substrate with no
        /// printheads gets exactly this limit.
        /// </summary>
        public static double MaximumWidth = 120.0; // inche

        /// <summary>
        /// The minimum bounds are applied only when LoadConfigurationData clamps loaded sizes;
        /// MaximumHeight reaches that clamp through MaximumCalculatedHeight.
        /// </summary>
        public const double MinimumWidth = 0.1; // inche
        public const double MinimumHeight = 0.1; // inche
        public const double MaximumHeight = 120; // inches (10 Feet)

        /// <summary>
        /// Keys of the PropertyList written by SaveConfigurationData and read by
        /// LoadConfigurationData; renaming a string means saved configurations no longer supply
        /// that key.
        /// </summary>
        public const string PROP_SURFACE = "Surface";
        public const string PROP_NAME = "Name";
        public const string PROP_PRINTHEAD_SIDE = "Printhead Side";
        public const string PROP_ELEMENT_Y_OFFSET = "Element Y Offset";
        public const string PROP_SUBSTRATE_FILE_HINT = "Substrate File Hint";
        public const string PROP_SUBSTRATE_FILE_NAME = "Substrate File Name";
        public const string PROP_SUBSTRATE_TRANSPARENCY = "Substrate Transparency";
        public const string PROP_SUBSTRATE_TRANSPARENCY_COLOR = "Substrate Transparency Color";
        public const string PROP_SUBSTRATE_TRANSPARENCY_TOLLERANCE = "Substrate Transparency Tollerance";
        public const string PROP_SUBSTRATE_PHOTOCELL_MARGIN = "Substrate Photocell Margin";

        public const string PROP_SUBSTRATE_WIDTH = "Substrate Width";
        public const string PROP_SUBSTRATE_HEIGHT = "Substrate Height";

        public const string PROP_SUBSTRATE_WIDTH2 = "Substrate Width2";

        /// <summary>
        /// _id is part of the background bitmap file name, so assigning Id alone leaves
        /// SubstrateBmpFileName built from the old Id until UpdateToNewId or the hint setter runs.
        /// </summary>
        private string _id;
        private string _name;

        private SubstrateSurfaceEnum _substrateSurface;
        private PrintheadSideEnum _printheadSide;

        /// <summary>
        /// inch
        /// </summary>
        private double _substrateWidth;

        /// <summary>
        /// substrate height (included margin between heads) in inches, on page
        /// </summary>
        private double _substrateHeight;

        /// <summary>
        /// y offset to start printing for the first head
        /// </summary>
        private double _elementYOffset;

        /// <summary>
        /// right-margin for bitmap repeat on leading branding edge
        /// </summary>
        private double _substrateBmpPhotocellMargin = 0f;

        /// <summary>
        /// substrate background bitmap file name (just bitmap name in the substrates folder)
        /// </summary>
        private string _substrateBmpFileName;

        /// <summary>
        /// substrate background source file to hint file selection dialog
        /// </summary>
        private string _substrateBmpFileHint;

        /// <summary>
        /// true if substrate background bitmap is transparent
        /// </summary>
        private bool _substrateBmpTransparency;

        /// <summary>
        /// background bitmap - transparency color
        /// </summary>
        private Color _substrateBmpTransparencyColor;

        /// <summary>
        /// background bitmap - transparency color tollerance (%)
        /// </summary>
        private float _substrateBmpTransparencyTollerance;

        /// <summary>
        /// width2 for flag box to show the indication
        /// </summary>
        private double _substrateWidth2;

        /// <summary>
        /// the printheads used by this substrate, in print order
        /// </summary>
        private List<PrintheadModel> _printheads = null;

        /// <summary>
        /// the offset from the bottom of last head to the top of next head
        /// </summary>
        private List<double> _printheadOffsets = null;

        /// <summary>
        /// The lists must exist before Reset runs, because Reset clears them rather than creating
        /// them.
        /// </summary>
        public SubstrateModel()
        {
            _printheads = new List<PrintheadModel>();
            _printheadOffsets = new List<double>();

            Reset();
        }

        /// <summary>
        /// this() runs first, so Reset has already generated a new Id and defaults before these
        /// values overwrite them; the new substrate starts with no printheads.
        /// </summary>
        public SubstrateModel(SubstrateSurfaceEnum surface, string name, double width, double height)
            : this()
        {
            this.Surface = surface;
            Name = name;
            Width = width;
            Height = height;

            // no second flag box as default
           Width2 = 0.0;
        }

        public string Id
        {
            get { return _id; }
            set
            {
                _id = value;
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
            }
        }

        public SubstrateSurfaceEnum Surface
        {
            get { return _substrateSurface; }
            set
            {
                _substrateSurface = value;
            }
        }

        // the side of head for this substrate
        public PrintheadSideEnum PrintheadSide
        {
            get { return _printheadSide; }
            set
            {
                _printheadSide = value;
            }
        }

        /// <summary>
        /// Plain store with no clamping; LoadConfigurationData is the only place that limits it to
        /// MinimumWidth through MaximumCalculatedWidth.
        /// </summary>
        public double Width
        {
            get
            {
                return _substrateWidth;
            }
            set
            {
                _substrateWidth = value;
            }
        }

        /// <summary>
        /// Plain store as well; only LoadConfigurationData clamps it to MinimumHeight through
        /// MaximumCalculatedHeight.
        /// </summary>
        public double Height
        {
            get
            {
                return _substrateHeight;
            }
            set
            {
                _substrateHeight = value;
            }

        }

        public double ElementYOffset
        {
            get { return _elementYOffset; }
            set
            {
                _elementYOffset = value;
            }
        }

        public double SubstrateBmpPhotocellMargin
        {
            get { return _substrateBmpPhotocellMargin; }
            set
            {
                _substrateBmpPhotocellMargin = value;
            }
        }

        public string SubstrateBmpFileName
        {
            get { return _substrateBmpFileName; }
            set
            {
                _substrateBmpFileName = value;
            }
        }

        public bool SubstrateBmpTransparency
        {
            get { return _substrateBmpTransparency; }
            set
            {
                _substrateBmpTransparency = value;
            }
        }


        public Color SubstrateBmpTransparencyColor
        {
            get { return _substrateBmpTransparencyColor; }
            set
            {
                _substrateBmpTransparencyColor = value;
            }
        }

        public float SubstrateBmpTransparencyTollerance
        {
            get { return _substrateBmpTransparencyTollerance; }
            set
            {
                _substrateBmpTransparencyTollerance = value;
            }
        }

        /// <summary>
        /// Width2 is left out of GetDifferentLevel but compared by ContainsSameProperties, and
        /// LoadConfigurationData caps it at Width.
        /// </summary>
        public double Width2
        {
            get
            {
                return _substrateWidth2;
            }
            set
            {
                _substrateWidth2 = value;
            }
        }

        /// <summary>
        /// Treats SubstrateSurfaceEnum as a bit set and returns the four faces at right angles to
        /// this one, that is, every face except itself and its opposite; Top, for example, yields
        /// Front | Back | Left | Right.
        /// </summary>
        public SubstrateSurfaceEnum GetPerpendicularSurfaces()
        {
            if (this.Surface == SubstrateSurfaceEnum.Front ||
                this.Surface == SubstrateSurfaceEnum.Back)
            {
                return SubstrateSurfaceEnum.Top |
                    SubstrateSurfaceEnum.Bottom |
                    SubstrateSurfaceEnum.Left |
                    SubstrateSurfaceEnum.Right;
            }
            else if (this.Surface == SubstrateSurfaceEnum.Top ||
                this.Surface == SubstrateSurfaceEnum.Bottom)
            {
                return SubstrateSurfaceEnum.Front |
                    SubstrateSurfaceEnum.Back |
                    SubstrateSurfaceEnum.Left |
                    SubstrateSurfaceEnum.Right;
            }
            else if (this.Surface == SubstrateSurfaceEnum.Left ||
                this.Surface == SubstrateSurfaceEnum.Right)
            {
                return SubstrateSurfaceEnum.Front |
                    SubstrateSurfaceEnum.Back |
                    SubstrateSurfaceEnum.Top |
                    SubstrateSurfaceEnum.Bottom;
            }

            // Reached for None or for any value that is not exactly one face, such as a
            // combination of flags.
            return SubstrateSurfaceEnum.None;
        }

        /// <summary>
        /// get the width of the longest printhead calculated based on default num of 
        /// columns for the printeheads and dpi_x
        /// Note - this is independent of the state (enabled, disabled, testfires emulate mode....etc)
        /// </summary>
        public double MaximumCalculatedWidth
        {
            // Takes the smallest per-head limit, so the narrowest head decides the width; with no
            // printheads the loop is skipped and MaximumWidth comes back unchanged.
            get
            {
                double minWidth = MaximumWidth; // as the original
                double tempWidth;
                foreach (PrintheadModel head in _printheads)
                {
                    tempWidth = GetMaximumAllowedWidth(head);

                    if (minWidth > tempWidth)
                    {
                        minWidth = tempWidth;
                    }
                }
                return minWidth;
            }
        } //prop

        /// <summary>
        /// One head's limit is its column count divided by horizontal dpi, used only when smaller
        /// than MaximumWidth. Columns come from the head type, falling back to the printer type
        /// when the head type reports 0; a null printer, printer type or head type, or non-positive
        /// columns or dpi, leaves MaximumWidth.
        /// </summary>
        public static double GetMaximumAllowedWidth(PrintheadModel printhead)
        {
            double minWidth = MaximumWidth;

            PrintheadTypeModel printheadType = printhead.GetPrintheadType();
            if (printhead.Printer != null && printhead.Printer.PrinterType != null && printheadType != null)
            {
                int maxCol = printheadType.MaxColumn;
                if (maxCol == 0) maxCol = printhead.Printer.PrinterType.MaxColumn;
                double dpi_x = printheadType.DpiX;
                if (maxCol > 0 && dpi_x > 0.0)
                {
                    if (minWidth > maxCol / dpi_x)
                    {
                        // Truncates to thousandths before rounding to two places: maxCol 2000 at
                        // dpi_x 300 gives 6666.67, truncated to 6666, times 0.001 is 6.666,
                        // rounded to 6.67.
                        minWidth = Math.Round((double)(0.001f * (int)(maxCol * 1000.0 / dpi_x)), 2);
                    }
                }
            }
            return minWidth;
        }

        /// <summary>
        /// get the maximum physical height for the substrate - determined by assemble hardware setup
        /// </summary>
        public double MaximumCalculatedHeight
        {
            get
            {
                // Fixed at MaximumHeight; the printheads play no part in it.
                return MaximumHeight;
            }
        } //prop

        /// <summary>
        /// the name of the bitmap file preferred by user, we will calculate SubstrateBmpFileName internally
        /// because we will rename it per substrate, per product to allow multiple purpose bitmaps with same name and jobs 
        /// </summary>
        public string SubstrateBmpFileHint
        {
            get
            {
                return _substrateBmpFileHint;
            }
            set
            {
                _substrateBmpFileHint = value;

                // Every assignment, even of the same text, rebuilds SubstrateBmpFileName from the
                // current Id and overwrites any file name set before.
                UpdateSubstrateFileName();
            }
        } //prop

        /// <summary>
        /// update the actual file name based on the hint and unique substrate id
        /// </summary>
        private void UpdateSubstrateFileName()
        {
            // A null or empty hint clears the file name, so IsBitmapSubstrate turns false;
            // otherwise the name becomes Id + "_bg" + the extension FileIOUtility takes from the
            // hint, tying the stored file to this substrate rather than to the user's file name.
            if (_substrateBmpFileHint == null || _substrateBmpFileHint == string.Empty)
            {
                SubstrateBmpFileName = string.Empty; // file
            }
            else
            {
                // get extension name
                string extName = FileIOUtility.GetFileExtensionName(_substrateBmpFileHint);

                // the background bmp file name for substrate
                string bgFileName = Id + "_bg";

                // append back the extension name
                SubstrateBmpFileName = bgFileName + extName;
            }
        }

        /// <summary>
        /// tell the caller if the substrate is using a background bitmap
        /// </summary>
        public bool IsBitmapSubstrate()
        {
            // Any non-empty file name counts as a bitmap substrate; whether the file exists is not
            // checked here.
            return (SubstrateBmpFileName != null && SubstrateBmpFileName != string.Empty);
        }

        /// <summary>
        /// get the readonly collection of printheads, use reset(), addPrinthead() and removePrinthead() method to manipulate printheads
        /// </summary>
        public List<PrintheadModel> Printheads
        {
            get
            {
                // Returns the live list, not a copy, so a caller editing it directly changes heads
                // without touching PrintheadOffsets.
                return _printheads;
            }
        }

        /// <summary>
        /// get the readonly collection of printhead offsets, use reset(), addPrinthead() and removePrinthead() method to manipulate this collection
        /// </summary>
        public List<double> PrintheadOffsets
        {
            get
            {
                // Live list parallel to Printheads: entry i is the gap in inches above head i;
                // LoadData sets entry 0 to 0.0, and GetPrintheadAllowedOffset uses ElementYOffset
                // in place of entry 0.
                return _printheadOffsets;
            }
        }

        /// <summary>
        /// clears all fields to initial or default vaules
        ///  and clear the collection of printheads.
        /// </summary>
        public void Reset()
        {
            // Id is generated before the hint is cleared so the hint setter works from the new Id;
            // the two lists are cleared together so they stay the same length.
            Id = GeneralUtility.GenerateGUID();
            Name = string.Empty;
            Surface = SubstrateSurfaceEnum.None;
            PrintheadSide = PrintheadSideEnum.Left;
            Width = 10.0;
            Height = 6.0;
            Width2 = 0.0;
            ElementYOffset = 0.0;
            SubstrateBmpPhotocellMargin = 0;
            SubstrateBmpFileName = string.Empty;
            // Assigning an empty hint also empties SubstrateBmpFileName through
            // UpdateSubstrateFileName.
            SubstrateBmpFileHint = string.Empty;
            SubstrateBmpTransparency = false;
            SubstrateBmpTransparencyColor = Color.White;
            SubstrateBmpTransparencyTollerance = (float)10.0;

            _printheads.Clear();
            _printheadOffsets.Clear();
        }

        /// <summary>
        /// get the difference level between this item and specified item
        /// </summary>
        public DifferentLevelEnum GetDifferentLevel(SubstrateModel item)
        {
            // Starts at Same and only gains bits ORed in independently, so one result can report
            // structure, size and property changes at once.
            DifferentLevelEnum diffLevel = DifferentLevelEnum.Same;

            // check structure first
            if (_printheads.Count != item.Printheads.Count)
            {
                // Structure counts as changed when head counts differ or any position holds a head
                // that != the other substrate's head there; order matters, so swapping two heads
                // alone is a structural change.
                diffLevel |= DifferentLevelEnum.StructureDifferent;
            }
            else
            {
                for (int i = 0; i < _printheads.Count; i++)
                {
                    if (_printheads[i] != item.Printheads[i])
                    {
                        diffLevel |= DifferentLevelEnum.StructureDifferent;
                        break;
                    }
                }
            }

            // check the size of substrate - this will require triggering BuildRuntimeData().
            if (!GeneralUtility.DoubleValueEqual(Width, item.Width, 3) ||
                !GeneralUtility.DoubleValueEqual(Height, item.Height, 3) ||
                !GeneralUtility.DoubleValueEqual(ElementYOffset, item.ElementYOffset, 3))
            {
                // Width, Height and ElementYOffset are compared at 3 digits through
                // DoubleValueEqual; Width2 plays no part in this check.
                diffLevel |= DifferentLevelEnum.SubstrateSizeDifferent;
            }

            // check properties and background bmp file - this will only need to trigger the redraw
            if ((Id == item.Id) && (Name == item.Name) && (Surface == item.Surface) &&
                ((PrintheadSide == item.PrintheadSide) || (Host.Settings.UpdateSubstratePrintheadSide)) &&
                (SubstrateBmpFileName.Equals(item.SubstrateBmpFileName, StringComparison.OrdinalIgnoreCase)) &&
                ((
                (SubstrateBmpFileName != string.Empty)
                && GeneralUtility.DoubleValueEqual(SubstrateBmpPhotocellMargin, item.SubstrateBmpPhotocellMargin, 3) &&
                (SubstrateBmpTransparency == item.SubstrateBmpTransparency) &&
                (SubstrateBmpTransparencyColor.ToArgb() == item.SubstrateBmpTransparencyColor.ToArgb()) &&
                (SubstrateBmpTransparencyTollerance == item.SubstrateBmpTransparencyTollerance)
                ) || (
                (SubstrateBmpFileName == string.Empty))))
            {
                // do nothing
            }
            else
            {
                // Reached when Id, Name or Surface differ, the printhead side differs while
                // Host.Settings.UpdateSubstratePrintheadSide is off, file names differ ignoring
                // case, or this substrate has a bitmap and its margin, transparency flag, ARGB
                // colour or tolerance differ. With both names empty the bitmap settings are not
                // compared.
                diffLevel |= DifferentLevelEnum.PropertyDifferent;
            }

            // check head margin
            if (_printheads.Count == item.Printheads.Count)
            {
                for (int i = 0; i < _printheads.Count; i++)
                {
                    // Offsets are compared only when the head counts match, so both lists can be
                    // indexed together; a different gap is reported as a property change, not a
                    // structural one.
                    if (!GeneralUtility.DoubleValueEqual(_printheadOffsets[i], item._printheadOffsets[i], 3))
                    {
                        diffLevel |= DifferentLevelEnum.PropertyDifferent;
                        break;
                    }
                }
            }

            return diffLevel;
        }

        /// <summary>
        /// this will not determine the difference structure - use GetDifferentLevel() instead  
        /// check if this item is the same as the specified item
        /// </summary>
        public bool ContainsSameProperties(SubstrateModel item)
        {
            // first check substrate object
            if (Id != item.Id ||
                Name != item.Name ||
                Surface != item.Surface ||
                PrintheadSide != item.PrintheadSide ||
                !GeneralUtility.DoubleValueEqual(Width, item.Width, 3) ||
                !GeneralUtility.DoubleValueEqual(Height, item.Height, 3) ||
                !GeneralUtility.DoubleValueEqual(Width2, item.Width2, 3) ||
                !GeneralUtility.DoubleValueEqual(ElementYOffset, item.ElementYOffset, 3) ||
                SubstrateBmpFileName != item.SubstrateBmpFileName ||
                !GeneralUtility.DoubleValueEqual(SubstrateBmpPhotocellMargin, item.SubstrateBmpPhotocellMargin, 3) ||
                SubstrateBmpTransparency != item.SubstrateBmpTransparency ||
                SubstrateBmpTransparencyColor != item.SubstrateBmpTransparencyColor ||
                SubstrateBmpTransparencyTollerance != item.SubstrateBmpTransparencyTollerance
                )
            {
                // Stricter than GetDifferentLevel: printhead side is always compared, Width2 is
                // included, the file name match is case-sensitive, colours use Color's != operator
                // instead of ToArgb, and bitmap settings are compared even when there is no
                // bitmap.
                return false;
            }

            // then check printheads and margin
            if (_printheads.Count != item.Printheads.Count)
            {
                return false;
            }

            // Heads and gaps must match position by position, so the same heads in another order
            // return false.
            for (int i = 0; i < _printheads.Count; i++)
            {
                if (_printheads[i] != item.Printheads[i]) return false;

                if (!GeneralUtility.DoubleValueEqual(_printheadOffsets[i], item._printheadOffsets[i], 3))
                    return false;
            }

            return true;
        }

        public void UpdateToNewId()
        {
            // The file name embeds the Id, so it is rebuilt right after; otherwise the substrate
            // would keep the bitmap name built from the old Id.
            Id = GeneralUtility.GenerateGUID();
            UpdateSubstrateFileName();
        }

        /// <summary>
        /// Adds head and offset at the same position so the lists stay aligned; index -1 appends,
        /// and any other value goes to List.Insert, which throws ArgumentOutOfRangeException when
        /// it is negative or above Count.
        /// </summary>
        public void AddPrinthead(PrintheadModel printhead, double offset, int index)
        {
            if (index == -1)
            {
                _printheads.Add(printhead);
                _printheadOffsets.Add(offset);
            }
            else
            {
                _printheads.Insert(index, printhead);
                _printheadOffsets.Insert(index, offset);
            }
        } //method

        /// <summary>
        /// return original index for the printhead in the array, -1 if not removed or not found
        /// </summary>
        public int RemovePrinthead(PrintheadModel printhead)
        {
            // Removes only the first occurrence, from both lists at the same index, so the
            // returned index can be handed back to AddPrinthead to restore it.
            int index = _printheads.IndexOf(printhead);
            if (index >= 0)
            {
                _printheads.RemoveAt(index);
                _printheadOffsets.RemoveAt(index);
            }
            return index;
        } // method

        public bool ReplacePrinthead(PrintheadModel printhead, PrintheadModel newPrinthead)
        {
            // Replaces the head in place at the first match; the offset at that index is left
            // alone, so the new head takes over the old head's gap.
            int index = _printheads.IndexOf(printhead);
            if (index >= 0)
            {
                _printheads.RemoveAt(index);
                _printheads.Insert(index, newPrinthead);
                return true;
            }
            return false;
        }

        public int ReplacePrinter(PrinterModel oldPrinter, PrinterModel newPrinter)
        {
            int replaced = 0;
            // For each head whose printer Id matches oldPrinter ignoring case, takes the head with
            // the same 1-based Index from newPrinter, so newPrinter.Printheads needs at least that
            // many entries; the return value counts the replacements.
            for (int i = _printheads.Count - 1; i >= 0; i--)
            {
                PrintheadModel head = _printheads[i];
                if (oldPrinter.Id.Equals(head.Printer.Id, StringComparison.OrdinalIgnoreCase))
                {
                    int headIndex = head.Index;

                    if (ReplacePrinthead(head, newPrinter.Printheads[headIndex - 1]))
                    {
                        replaced++;
                    }
                }
            }

            return replaced;
        }

        /// <summary>
        /// do not this this one to copy properties, because the printheads are not really cloned, just the collection cloned
        /// </summary>
        public object Clone()
        {
            // The default constructor runs Reset and generates a fresh Id, which CopyProperties
            // then overwrites with this substrate's Id.
            SubstrateModel clonedItem = new SubstrateModel();

            // copy all properties (Id is copied)
            clonedItem.CopyProperties(this);

            // then we can clone the printheads for new substrate
            foreach (PrintheadModel head in _printheads)
            {
                // we can safely clone (shallow copy) one as we don't alter printer data
                clonedItem._printheads.Add(head);
            }

            // Offsets are doubles, so adding them copies the values and the clone's offset list is
            // independent, while the head objects above are shared with this substrate.
            double offset;
            foreach (double item in _printheadOffsets)
            {
                offset = item;
                clonedItem._printheadOffsets.Add(offset);
            }

            return clonedItem;
        }


        /// <summary>
        /// Copies scalar settings only; heads and offsets are untouched, which is why Clone fills
        /// them separately.
        /// </summary>
        public void CopyProperties(SubstrateModel item)
        {
            // Id must be set before SubstrateBmpFileHint, because the hint setter builds the file
            // name from Id.
            Id = item.Id;
            Name = item.Name;
            Surface = item.Surface;
            PrintheadSide = item.PrintheadSide;
            Width = item.Width;
            Height = item.Height;
            Width2 = item.Width2;
            ElementYOffset = item.ElementYOffset;
            SubstrateBmpFileName = item.SubstrateBmpFileName;
            // This assignment rebuilds SubstrateBmpFileName from the copied hint and Id, replacing
            // the name copied on the line above; with an empty hint the file name ends up empty.
            SubstrateBmpFileHint = item.SubstrateBmpFileHint;
            SubstrateBmpPhotocellMargin = item.SubstrateBmpPhotocellMargin;
            SubstrateBmpTransparency = item.SubstrateBmpTransparency;
            SubstrateBmpTransparencyColor = item.SubstrateBmpTransparencyColor;
            SubstrateBmpTransparencyTollerance = item.SubstrateBmpTransparencyTollerance;
        }

        public SizeF GetSubstrateSizeInInches()
        {
            // A bitmap substrate 10 wide with a 0.5 inch photocell margin gives 9.5 by Height;
            // without a bitmap the margin is not subtracted.
            SizeF substrateSize = new SizeF((float)Width, (float)Height);

            // only for bmp substrate
            if (IsBitmapSubstrate()) substrateSize.Width -= (float)SubstrateBmpPhotocellMargin;

            return substrateSize;
        }

        /// <summary>
        /// get the space left on substrate
        /// </summary>
        public double GetSpaceLeft()
        {
            // Passing index 0 leaves ElementYOffset out of the sum, so the result is Height minus
            // every orifice height and every gap after the first; with no heads it equals Height.
            return GetPrintheadAllowedOffset(0);
        }

        /// <summary>
        /// get used height (total heigh - space left)
        /// </summary>
        public double GetPrintheadUsedHeight()
        {
            // Adds offset 0 but never ElementYOffset, unlike GetPrintheadAllowedOffset. Two heads
            // of 0.5 inch orifice height with offsets 0 and 0.2 give 1.2.
            double height = 0.0;
            for (int i = 0; i < _printheads.Count; i++)
            {
                height += (_printheads[i].GetPrintheadType()).OrificeHeight;
                height += (_printheadOffsets[i]);
            }
            return height;
        }

        /// <summary>
        /// get the max availale offset
        /// </summary>
        public double GetPrintheadAllowedOffset(int index)
        {
            // Room left for the gap of the head at index: all orifice heights, this head's
            // included, plus every other head's gap, with ElementYOffset standing in for head 0,
            // are subtracted from Height. With Height 6, ElementYOffset 1 and two 0.5 inch heads,
            // index 1 gives 6 - (1 + 0.5 + 0.5) = 4; a negative result means the rest already
            // exceed Height.
            double height = 0;
            for (int i = 0; i < _printheads.Count; i++)
            {
                if (i != index)
                {
                    if (i == 0) height += ElementYOffset;
                    else height += _printheadOffsets[i];
                }
                height += (_printheads[i].GetPrintheadType()).OrificeHeight;
            }

            return Height - height;
        }
        /// <summary>
        /// get list of printers for heads used by current substrate
        /// </summary>
        public IList<PrinterModel> GetPrinters(bool excludeVirtual)
        {
            // Keeps first-use order and drops repeats through List.Contains; with excludeVirtual,
            // printers whose IsVirtual is true are skipped.
            List<PrinterModel> printers = new List<PrinterModel>();
            foreach (PrintheadModel head in _printheads)
            {
                if (excludeVirtual && head.Printer.IsVirtual)
                {
                    continue;
                }

                if (!printers.Contains(head.Printer))
                {
                    printers.Add(head.Printer);
                }
            }
            return printers;
        }

        /// <summary>
        /// true if one or multiple printheads referring the specified printer
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public bool ContainsPrinter(PrinterModel printer)
        {
            // Matches by printer Id, not by the printer instance.
            return ContainsPrinter(printer.Id);
        }

        public bool ContainsPrinter(string printerId)
        {
            foreach (PrintheadModel head in _printheads)
            {
                // The Id comparison ignores case, as ReplacePrinter does.
                if (head.Printer.Id.Equals(printerId, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// tell the caller if the specified printhead object instance is found in the substrate
        /// </summary>
        /// <param name="printhead"></param>
        /// <returns></returns>
        public bool ContainsPrinthead(PrintheadModel printhead)
        {
            // Compares each head with ==, unlike ContainsPrinter, which matches on printer Id.
            foreach (PrintheadModel head in _printheads)
            {
                if (head == printhead)
                {
                    return true;
                }
            }

            return false;
        }

        public bool MoveUpPrinthead(PrintheadModel printhead)
        {
            // Swaps the head with the one above it in Printheads only; PrintheadOffsets stays as
            // it was, so each position keeps its gap. Returns false when the head is absent or
            // first.
            for (int i = 0; i < this.Printheads.Count; i++)
            {
                if (this.Printheads[i] == printhead)
                {
                    if (i > 0)
                    {
                        this.Printheads[i] = this.Printheads[i - 1];
                        this.Printheads[i - 1] = printhead;
                        return true;
                    }
                }
            }

            return false;
        }

        public bool MoveDownPrinthead(PrintheadModel printhead)
        {
            // Same as MoveUpPrinthead toward the end of the list; returns false when the head is
            // absent or last, and offsets stay in place.
            for (int i = 0; i < this.Printheads.Count; i++)
            {
                if (this.Printheads[i] == printhead)
                {
                    if (i < this.Printheads.Count - 1)
                    {
                        this.Printheads[i] = this.Printheads[i + 1];
                        this.Printheads[i + 1] = printhead;
                        return true;
                    }
                }
            }

            return false;
        }

        public int MovePrintheadsTo(IList<PrintheadModel> printheads, PrintheadModel beforePrinthead)
        {
            // The target position is taken before anything is removed; with a null beforePrinthead
            // the heads go to the end.
            int insert = -1;
            if (beforePrinthead != null)
            {
                insert = _printheads.IndexOf(beforePrinthead);
            }
            else
            {
                insert = _printheads.Count;
            }

            if (printheads.Count == 1)
            {
                // A single head already sitting just before the target is left alone: in [A,B,C],
                // moving B before C gives insert 2 and index 1, so 0 comes back with nothing
                // changed.
                int i = _printheads.IndexOf(printheads[0]);
                if (i >= 0 && i == insert - 1) return 0;
            }

            // left unsorted offset, because it will be reset at the last
            foreach (PrintheadModel head in printheads)
            {
                // Each head already present is removed first, and a removal in front of the target
                // shifts it left, hence the decrement. Moving A before C in [A,B,C] removes index
                // 0, drops insert from 2 to 1 and yields [B,A,C].
                int i = _printheads.IndexOf(head);

                if (i >= 0)
                {
                    _printheads.RemoveAt(i);
                    // adjust the insert position
                    if (insert > i) insert--;
                }
            }

            // Heads that were not in the list before are inserted as well, so the list can grow.
            _printheads.InsertRange(insert, printheads);

            // make sure the offset entries are aligned with the printheads
            while (_printheadOffsets.Count < _printheads.Count) _printheadOffsets.Add(0.0);
            while (_printheadOffsets.Count > _printheads.Count) _printheadOffsets.RemoveAt(_printheadOffsets.Count - 1);

            // Offsets were only padded with 0.0 or trimmed at the end to the new count, not
            // reordered with the heads. Returns how many heads were passed in, whether or not they
            // were already present.
            return printheads.Count;
        }

        public int RemovePrintheads(IList<PrintheadModel> printheads)
        {
            int count = 0;
            foreach (PrintheadModel head in printheads)
            {
                // Counts only heads found and removed; each removal also drops that head's offset.
                if (RemovePrinthead(head) >= 0) count++;
            }

            return count;
        }

        public int InsertPrintheads(IList<PrintheadModel> printheads, PrintheadModel beforePrinthead)
        {
            int insert = -1;
            if (beforePrinthead != null)
            {
                insert = _printheads.IndexOf(beforePrinthead);
            }
            else
            {
                insert = _printheads.Count;
            }

            // Heads already on the substrate are skipped, so none is added twice.
            List<PrintheadModel> newPrintheads = new List<PrintheadModel>();

            foreach (PrintheadModel head in printheads)
            {
                if (_printheads.IndexOf(head) < 0)
                {
                    newPrintheads.Add(head);
                }
            }

            // Adding in reverse at a fixed index keeps the given order: inserting [X,Y] before B
            // in [A,B] puts Y at 1, then X at 1, giving [A,X,Y,B]. Every new head gets a 0.0 gap.
            for (int i = newPrintheads.Count - 1; i >= 0; i--)
            {
                AddPrinthead(newPrintheads[i], 0.0, insert);
            }

            return newPrintheads.Count;
        }

        /// <summary>
        /// load substrate xml node for configuration only
        /// </summary>
        private void LoadConfigurationData(XmlElement configurationNode)
        {
            // A missing configuration node leaves the defaults Reset just set.
            if (configurationNode != null)
            {
                PropertyList properties = new PropertyList();
                properties.LoadXmlNode(configurationNode, true);

                this.LoadConfigurationData(properties);
            }
        }

        /// <summary>
        /// this only read the basic setting for the substrate, not the geometry layout for printheads etc.
        /// </summary>
        public void LoadConfigurationData(PropertyList properties)
        {
            // Name has no fallback here, so it takes whatever GetProperty returns for a missing
            // key.
            Name = properties.GetProperty(PROP_NAME);

            // The hint goes first because its setter derives a file name from Id; the stored file
            // name read next then replaces that derived one.
            SubstrateBmpFileHint = properties.GetProperty(PROP_SUBSTRATE_FILE_HINT, string.Empty);
            SubstrateBmpFileName = properties.GetProperty(PROP_SUBSTRATE_FILE_NAME, string.Empty);
            SubstrateBmpTransparency = properties.GetBoolProperty(PROP_SUBSTRATE_TRANSPARENCY, false);
            // Color.White is passed to PaintTheme.StringToColor as the fallback colour.
            SubstrateBmpTransparencyColor = PaintTheme.StringToColor(properties.GetProperty(PROP_SUBSTRATE_TRANSPARENCY_COLOR, "0xFF,0xFF,0xFF,0xFF"), Color.White);
            SubstrateBmpTransparencyTollerance = properties.GetFloatProperty(PROP_SUBSTRATE_TRANSPARENCY_TOLLERANCE, (float)10.0);

            // Each size defaults to its current value and is rounded to 3 decimals before the
            // clamping below.
            Width = Math.Round(properties.GetDoubleProperty(PROP_SUBSTRATE_WIDTH, Width), 3);
            Height = Math.Round(properties.GetDoubleProperty(PROP_SUBSTRATE_HEIGHT, Height), 3);
            Width2 = Math.Round(properties.GetDoubleProperty(PROP_SUBSTRATE_WIDTH2, Width2), 3);

            if (Width < MinimumWidth)
            {
                Width = MinimumWidth;
            }

            // MaximumCalculatedWidth depends on the heads present; when called from LoadData the
            // list has just been cleared by Reset, so the limit there is MaximumWidth.
            if (Width > MaximumCalculatedWidth)
            {
                Width = MaximumCalculatedWidth;
            }

            if (Height < MinimumHeight)
            {
                Height = MinimumHeight;
            }

            if (Height > MaximumCalculatedHeight)
            {
                Height = MaximumCalculatedHeight;
            }

            // Width2 is capped at the already clamped Width and has no lower bound.
            if (Width2 > Width)
                Width2 = Width;

            ElementYOffset = Math.Round(properties.GetDoubleProperty(PROP_ELEMENT_Y_OFFSET, ElementYOffset), 3);
            SubstrateBmpPhotocellMargin = Math.Round(properties.GetDoubleProperty(PROP_SUBSTRATE_PHOTOCELL_MARGIN, SubstrateBmpPhotocellMargin), 3);

            // test for no bitmap for 0.0 margin
            if (SubstrateBmpFileName == string.Empty && SubstrateBmpPhotocellMargin != 0.0)
            {
                // A photocell margin applies only to bitmap substrates, so it is zeroed when no
                // file name was loaded; GetSubstrateSizeInInches would ignore it in that case
                // anyway.
                SubstrateBmpPhotocellMargin = 0.0; // clear
            }

            string tempStr = properties.GetProperty(PROP_SURFACE);
            if (tempStr != null && tempStr.Length > 0)
            {
                // Enum.IsDefined checks the string against member names with case kept, so only
                // exact names reach Parse; any other text throws.
                if (Enum.IsDefined(typeof(SubstrateSurfaceEnum), tempStr))
                {
                    Surface = (SubstrateSurfaceEnum)Enum.Parse(typeof(SubstrateSurfaceEnum), tempStr, true);
                }
                else
                {
                    throw new Exception("Invalid Surface specified - " + tempStr);
                }
            }

            tempStr = properties.GetProperty(PROP_PRINTHEAD_SIDE);
            if (tempStr != null && tempStr.Length > 0)
            {
                // No prior check here: Enum.Parse throws ArgumentException for an unknown name,
                // and a missing or empty value keeps the current side.
                PrintheadSide = (PrintheadSideEnum)Enum.Parse(typeof(PrintheadSideEnum), tempStr, true);
            }
        }

        public double GetPrintheadStartPositionInInches(PrintheadModel printhead, MessageModel message)
        {
            // Walks heads in print order from ElementYOffset, adding each gap and, for heads
            // before the target, jets / DpiY rounded to 3 decimals. ElementYOffset 0.5, a first
            // head of 256 jets at 300 dpi (0.853) and a target second head with gap 0.2 give
            // 1.553.
            double height = ElementYOffset;
            bool found = false;

            for (int i = 0; i < Printheads.Count; i++)
            {
                PrintheadModel head = Printheads[i];
                height = height + PrintheadOffsets[i];

                // A head matches on printer Id, ignoring case, and Index rather than on the
                // object, so an equal head object from elsewhere is still found.
                if (printhead.Printer.Id.Equals(head.Printer.Id, StringComparison.InvariantCultureIgnoreCase) &&
                    printhead.Index == head.Index)
                {
                    found = true;
                    break;
                }

                MessageModel.PrintheadData data = message.GetPrintheadData(head);

                // there might be scaling applied on printhead height
                height = height + (float)Math.Round(data.Jets * 1.0 / head.GetPrintheadType().DpiY, 3);
            }

            // if this printhead is not used, the height will not be any changed
            if (!found) height = Height;

            // When no head matched, the result is Height rather than the partial sum; either value
            // passes through float before returning.
            return (float)Math.Round(height, 3);
        }

        /// <summary>
        /// for label apply transform
        /// </summary>
        public PrintheadModel GetPrintheadAndJetLocationFromPositionForLabelConvert(float xInches, float yInches, out int x, out int y)
        {
            x = 0;
            y = 0;

            // With no heads, returns null and leaves x and y at 0.
            if (Printheads.Count == 0) return null;

            float tempYInches = 0.0f;
            PrintheadModel head = null;

            if (yInches < 0)
            {
                // A point above the top maps to the first head with y 0, since tempYInches stays
                // 0.
                head = Printheads[0];
            }
            else // for y >= 0
            {
                // Heads are stacked by orifice height alone, without gaps or ElementYOffset, and
                // the head whose band from its top up to but excluding top + height holds yInches
                // is chosen.
                float yHeight = 0.0f;

                for (int i = 0; i < Printheads.Count; i++)
                {
                    PrintheadModel tempHead = Printheads[i];

                    // ignored the offset - don;t need multiple head support
                    if (yInches >= yHeight && yInches < (yHeight + tempHead.GetPrintheadType().OrificeHeight))
                    {
                        head = tempHead;
                        break;
                    }
                    else
                    {
                        yHeight += (float)tempHead.GetPrintheadType().OrificeHeight;
                    }
                }

                // this fixed the problem when yInches > all heights summation
                if (head == null) head = Printheads[Printheads.Count - 1];

                // yHeight is the top of the chosen band, so y is relative to that head: two 0.5
                // inch heads at 300 dpi and yInches 0.7 pick the second head with 0.2 inch, giving
                // y 60. Past the last band the last head is used and y counts from the bottom of
                // all bands.
                tempYInches = (float)(yInches - yHeight);
            }

            PrintheadTypeModel printheadType = head.GetPrintheadType();
            // x is xInches at the chosen head's horizontal dpi, with no per-head offset.
            x = (int)Math.Round(xInches * printheadType.DpiX);
            y = (int)Math.Round(tempYInches * printheadType.DpiY);

            return head;
        }

        public PropertyList SaveConfigurationData()
        {
            // Sizes, offset and margin are rounded to 3 decimals, matching the rounding
            // LoadConfigurationData applies; the tolerance is rounded to 1 decimal.
            PropertyList properties = new PropertyList();

            properties.SetProperty(PROP_NAME, Name);

            properties.SetProperty(PROP_SURFACE, Surface);
            properties.SetProperty(PROP_SUBSTRATE_FILE_HINT, SubstrateBmpFileHint);
            properties.SetProperty(PROP_SUBSTRATE_FILE_NAME, SubstrateBmpFileName);
            properties.SetProperty(PROP_SUBSTRATE_TRANSPARENCY, SubstrateBmpTransparency);

            properties.SetProperty(PROP_SUBSTRATE_TRANSPARENCY_COLOR, PaintTheme.ColorToString(SubstrateBmpTransparencyColor, true));
            properties.SetProperty(PROP_SUBSTRATE_TRANSPARENCY_TOLLERANCE, (double)Math.Round(SubstrateBmpTransparencyTollerance, 1));

            properties.SetProperty(PROP_SUBSTRATE_WIDTH, (double)Math.Round(Width, 3));
            properties.SetProperty(PROP_SUBSTRATE_HEIGHT, (double)Math.Round(Height, 3));
            properties.SetProperty(PROP_SUBSTRATE_WIDTH2, (double)Math.Round(Width2, 3));
            properties.SetProperty(PROP_ELEMENT_Y_OFFSET, (double)Math.Round(ElementYOffset, 3));

            properties.SetProperty(PROP_SUBSTRATE_PHOTOCELL_MARGIN, (double)Math.Round(SubstrateBmpPhotocellMargin, 3));
            properties.SetProperty(PROP_PRINTHEAD_SIDE, PrintheadSide);

            // The tag matches the child name LoadData selects under <substrate>.
            properties.Tag = "configuration";

            return properties;
        }

        /// <summary>
        /// XML form of SaveConfigurationData, appended by SaveData as the configuration child.
        /// </summary>
        private XmlElement SaveConfigurationData(XmlDocument doc)
        {
            PropertyList properties = this.SaveConfigurationData();
            return properties.SaveXmlElement(doc);
        } //method

        /// <summary>
        /// load <substrate>, this can only be done when the primary data loaded so the 
        /// referred printers can be defined.
        /// </summary>
        /// <param name="element"></param>
        public void LoadData(string printNodeName, XmlElement element, IList<string> warningMessages)
        {
            // The element must be named substrate, in any case; anything else throws before any
            // state changes.
            if (element == null) throw new ArgumentNullException("element");
            if (!element.Name.Equals("substrate", StringComparison.OrdinalIgnoreCase)) throw new ArgumentException("Invalid xml element specified - <substrate> required.");

            // Reset clears the heads and generates a new Id, which the id attribute replaces when
            // present.
            Reset();

            if (element.Attributes.GetNamedItem("id") != null) Id = element.Attributes["id"].Value;

            XmlNode sNode = element.SelectSingleNode("./configuration");
            // Configuration is loaded while the head list is still empty, before the printers
            // section is read.
            LoadConfigurationData(sNode as XmlElement);

            // printer related configuration
            XmlNodeList printerNodes = element.SelectNodes("./printers/printer");
            XmlAttribute attr;
            XmlElement printerNode;
            PrinterModel printer;
            int headIndex = 0;
            string printerId, printerTypeId;
            // Each <printer> needs id and type attributes and an id known to PrinterManager,
            // otherwise loading stops with an exception.
            for (int i = 0; i < printerNodes.Count; i++)
            {
                attr = printerNodes[i].Attributes.GetNamedItem("id") as XmlAttribute;
                if (attr == null) throw new Exception("Printer ID missing in substrate defintion.");
                printerId = attr.Value;

                attr = printerNodes[i].Attributes.GetNamedItem("type") as XmlAttribute;
                if (attr == null) throw new Exception("Printer type missing in substrate defintion.");
                printerTypeId = attr.Value;

                // get list of heads
                printer = PrinterManager.GetInstance().GetItem(printerId);
                if (printer == null) throw new Exception("Printer used in substrate not defined in system - " + printerId);

                XmlNodeList headNodes = printerNodes[i].SelectNodes("./head");

                for (int j = 0; j < headNodes.Count; j++)
                {
                    PrintheadModel head = null;
                    printerNode = headNodes[j] as XmlElement;
                    // 0 is the fallback passed to StringToInt32, so a head without a usable index
                    // ends up in the invalid branch below.
                    headIndex = GeneralUtility.StringToInt32(printerNode.GetAttribute("index"), 0);
              
                    if (headIndex > 0)
                    {
                        printer.EnsurePrintheadsValid(headIndex);
                    }

                    // Index is 1-based and must fall within both printer.Heads and
                    // GetMaxHeadCount(); the head added is the printer's own object, shared with
                    // it.
                    if (headIndex >= 1 && headIndex <= printer.Heads && headIndex <= printer.GetMaxHeadCount())
                    {
                        head = printer.Printheads[headIndex - 1];
                        // A missing offset falls back to 0.0, matching SaveData, which leaves zero
                        // offsets out.
                        double headMargin = GeneralUtility.StringToDouble(printerNode.GetAttribute("offset"), 0.0);
                        headMargin = Math.Round(headMargin, 3);

                        AddPrinthead(head, headMargin, -1);
                    }
                    else
                    {
                        // With a warning list the bad head is skipped and loading continues; with
                        // null the same text is thrown as an exception.
                        string warning = string.Format("[{0}: {1}] - Invalid head# {2} referenced by substrate.", printNodeName, printer.Id, printerNode.GetAttribute("index"));
                        if (warningMessages != null)
                        {
                            warning += " The head removed from Print Station.";
                            warningMessages.Add(warning);
                        }
                        else
                        {
                            throw new Exception(warning);
                        }
                    }
                }
            }

            // always ignore the margin offset for the first printhead
            if (_printheadOffsets != null && _printheadOffsets.Count > 0)
            {
                // Zeroing entry 0 makes head 0 start exactly at ElementYOffset in
                // GetPrintheadStartPositionInInches, which adds every gap, the first included.
                _printheadOffsets[0] = 0.0;
            }
        }

        public XmlElement SaveData(XmlDocument doc)
        {
            XmlElement elementNode = doc.CreateElement("substrate");

            // An empty Id writes no attribute, so LoadData keeps the Id generated by Reset.
            if (Id != null && Id != string.Empty) elementNode.SetAttribute("id", Id);

            // store the configuration data for substrate
            XmlElement configNode = SaveConfigurationData(doc);
            elementNode.AppendChild(configNode);

            XmlElement printersNode = doc.CreateElement("printers");
            elementNode.AppendChild(printersNode);

            XmlElement headNode;
            XmlElement lastHeadNode = null;
            XmlElement printerNode = null;

            // do not change the print order
            for (int i = 0; i < _printheads.Count; i++)
            {
                PrintheadModel head = _printheads[i];
                double margin = _printheadOffsets[i];

                // Consecutive heads of the same printer, compared with ==, share one <printer>
                // element; a printer that comes back after another printer's heads gets a new
                // element, so print order survives a reload. Heads P1#1, P1#2, P2#1, P1#3 give
                // three <printer> elements.
                if (i > 0 && head.Printer == _printheads[i - 1].Printer)
                {
                    // lastHeadNode is set here, because i > 0 means a head was already written in
                    // an earlier pass.
                    printerNode = lastHeadNode.ParentNode as XmlElement;
                }
                else
                {
                    printerNode = doc.CreateElement("printer");
                    printerNode.SetAttribute("id", head.Printer.Id);
                    printerNode.SetAttribute("type", head.Printer.PrinterTypeId);
                    printersNode.AppendChild(printerNode);
                }

                headNode = doc.CreateElement("head");
                headNode.SetAttribute("index", head.Index.ToString());
                headNode.SetAttribute("jets", head.Jets.ToString());
                headNode.SetAttribute("type", head.PrintheadTypeId);
                // Zero gaps are left out; LoadData reads a missing offset as 0.0.
                if (margin != 0.0)
                {
                    headNode.SetAttribute("offset", GeneralUtility.DoubleToString(margin, 3));
                }
                printerNode.AppendChild(headNode);
                lastHeadNode = headNode;
            }

            return elementNode;
        }
    } //class
} //namespace

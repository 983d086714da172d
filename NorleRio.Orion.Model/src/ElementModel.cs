using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Base of every message element. An element keeps all its settings in one property list, the
    /// same list it is saved to and loaded from in the message file: one XML node per element, its
    /// tag the lower-case ElementIdPrefix, its "index" attribute the Index, one prop per setting.
    /// Changes made through SetProperty or SetProperties are validated, then raise
    /// PropertiesChangedEventHandler with the old and new values; while a batch is open
    /// (BeginBatchSetProperties) the changes are gathered and raised once at EndBatchSetProperties.
    /// SetPropertySilent changes a value without any event.
    /// </summary>
    public abstract partial class ElementModel
    {
        #region Property names

        public static string PROP_TYPE = "Type";
        public static string PROP_FORMAT = "Format";
        public static string PROP_DATA = "Data";
        public static string PROP_NAME = "Name";
        public static string PROP_X = "X Position";
        public static string PROP_Y = "Y Position";
        public static string PROP_BOUND_WIDTH = "Bound Width";
        public static string PROP_BOUND_HEIGHT = "Bound Height";
        public static string PROP_ROTATION = "Rotation";
        public static string PROP_ALIGNMENT = "Alignment";
        public static string PROP_INVERT = "Invert";
        public static string PROP_INVERSE = "Inverse";
        public static string PROP_INVERSEBG = "Inverse Background";
        public static string PROP_TINT = "Tint";
        public static string PROP_LOCKED = "Locked";
        public static string PROP_DISABLED = "Disabled";
        public static string PROP_PRINTHEADSPAN = "Printhead Span";
        public static string PROP_SQUIDCHECK = "SquidCheck";
        public static string PROP_EXTERNALVERIFICATION = "External Verification";
        public static string PROP_AUTODATA_INDEX = "Auto Data Index";
        public static string PROP_AUTODATA_LENGTH = "Auto Data Length";
        public static string PROP_USERDATA_PROMPT = "User Data Prompt";
        public static string PROP_USERDATA_DEFAULT = "User Data Default";
        public static string PROP_USERDATA_LENGTH = "User Data Length";
        public static string PROP_USERDATA_NUMERICONLY = "User Data Numeric Only";
        public static string PROP_USERDATA_ALLOWBLANK = "User Data Allow Blank";
        public static string PROP_USERDATA_PROMPTFROMORION = "User Data Prompt From Orion";
        public static string PROP_USERDATA_VALUEALLOWINPUT = "User Data Value Allow Input";
        public static string PROP_USERDATA_VALUE_BASE = "User Data Value ";
        public static string PROP_REPOSITION = "Reposition";
        public static string PROP_SPANID = "Span Id";
        public static string PROP_DATA_SOURCE = "Data Source";
        public static string PROP_ZINDEX = "ZIndex";
        public static string PROP_DATABASE_FIELD = "Database Field";
        public static string PROP_DATABASE_FIELD_FORMAT = "Database Field Format";
        public static string PROP_DATABASE_FIELD_TRIM = "Database Field Trim";
        public static string PROP_DONOTPRINT_CONDITION = "Do Not Print Condition";
        public static string PROP_GRAPHIC_FILENAME = "Graphic";
        public static string PROP_BORDER_WIDTH = "Border Width";
        public static string PROP_BORDER_SPACE = "Border Space";

        /// <summary>
        /// Properties whose name starts with this exist only while the program runs (rendering
        /// results); SaveData(false) leaves them out.
        /// </summary>
        public const string RUNTIME_PROPERTY_PREFIX = "$";

        static string[] ElementPropertyList =
        {
            PROP_TYPE, PROP_DATA, PROP_NAME, PROP_X, PROP_Y, PROP_BOUND_WIDTH, PROP_BOUND_HEIGHT,
            PROP_ROTATION, PROP_ALIGNMENT, PROP_INVERT, PROP_INVERSE, PROP_INVERSEBG, PROP_TINT,
            PROP_LOCKED, PROP_DISABLED, PROP_PRINTHEADSPAN, PROP_SQUIDCHECK, PROP_EXTERNALVERIFICATION,
            PROP_AUTODATA_INDEX, PROP_AUTODATA_LENGTH,
            PROP_USERDATA_PROMPT, PROP_USERDATA_DEFAULT, PROP_USERDATA_LENGTH, PROP_USERDATA_NUMERICONLY, PROP_USERDATA_ALLOWBLANK,
            PROP_DATABASE_FIELD, PROP_DATABASE_FIELD_FORMAT, PROP_DATABASE_FIELD_TRIM, PROP_DONOTPRINT_CONDITION,
            PROP_BORDER_WIDTH, PROP_BORDER_SPACE,
        };

        /// <summary>
        /// Rotations an element may take when nothing restricts it.
        /// </summary>
        public static int[] SupportedRotationValues = { 0, 90, 180, 270 };

        #endregion

        #region Nested types

        /// <summary>
        /// Kind of format a database field's value gets (ParseDBFieldFormatData).
        /// </summary>
        public enum DBFieldFormatTypeEnum
        {
            General = 0,
            Datetime = 1,
            Numeric = 2,

            Text = General,
            DateTime = Datetime,
        }

        public enum LetterCaseTypeEnum
        {
            None = 0,
            Upper = 1,
            Lower = 2,

            NoChange = None,
            UpperCase = Upper,
            LowerCase = Lower,
        }

        /// <summary>
        /// Verification of a printed code by an external device; listed in the printer
        /// configuration by name, in this order.
        /// </summary>
        public enum ExternalVerificationEnum
        {
            None = 0,
            Verify = 1,
        }

        #endregion

        #region Data

        protected PropertyList _properties = new PropertyList();
        protected MessageModel.PrintheadData _printheadData = null;
        protected string _renderingInfo = string.Empty;

        private int _index = 0;
        private int _batchLevel = 0;
        private PropertyList _batchOldValues = null;
        private bool _batchBitmapChanged = false;
        private List<ElementModel> _embeddedElementsWatched = new List<ElementModel>();

        #endregion

        #region Events

        /// <summary>
        /// Raised with (this element, this element, old values, new values) after a change.
        /// </summary>
        public event PropertiesChangedHandler PropertiesChangedEventHandler;

        /// <summary>
        /// Raised when the element's picture must be drawn again.
        /// </summary>
        public event EventHandler BitmapChangedEventHandler;

        #endregion

        #region Constructors

        protected ElementModel()
        {
            Reset();
        }

        public ElementModel(MessageModel.PrintheadData printheadData)
            : this()
        {
            _printheadData = printheadData;
        }

        #endregion

        #region Identity

        /// <summary>
        /// Type name used in element ids ("Text 1") and as the XML tag ("text").
        /// </summary>
        public abstract string ElementIdPrefix { get; }

        /// <summary>
        /// Number of the element among the elements of its type on its printhead, from 1.
        /// </summary>
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        public string Id
        {
            get { return ElementIdPrefix + " " + _index.ToString(); }
        }

        /// <summary>
        /// The user's name of the element; its id when none was given.
        /// </summary>
        public string Name
        {
            get
            {
                string name = _properties.GetProperty(PROP_NAME, string.Empty);
                return string.IsNullOrEmpty(name) ? Id : name;
            }
            set { SetProperty(PROP_NAME, value); }
        }

        /// <summary>
        /// Id, with the name when the user gave one: "Text 1 (Lot)".
        /// </summary>
        public string InfoName
        {
            get
            {
                string name = _properties.GetProperty(PROP_NAME, string.Empty);
                return string.IsNullOrEmpty(name) ? Id : string.Format("{0} ({1})", Id, name);
            }
        }

        public string XmlTag
        {
            get { return ElementIdPrefix.ToLowerInvariant(); }
        }

        public string GetEmbeddedElementIdString()
        {
            return GetEmbeddedElementIdString(this, _index);
        }

        public string GetEmbeddedElementIdString(int index)
        {
            return GetEmbeddedElementIdString(this, index);
        }

        public static string GetEmbeddedElementIdString(ElementModel element, int index)
        {
            return "{" + element.ElementIdPrefix + " " + index.ToString() + "}";
        }

        /// <summary>
        /// Ids of the elements embedded in data, "{Text 2}" style, each once, in order of
        /// appearance. A brace pair holds an id when its text ends in a space and a number.
        /// </summary>
        public static List<string> GetEmbeddedElementList(string data)
        {
            List<string> result = new List<string>();
            if (string.IsNullOrEmpty(data)) return result;
            int start = data.IndexOf('{');
            while (start >= 0)
            {
                int end = data.IndexOf('}', start + 1);
                if (end < 0) break;
                int nextStart = data.IndexOf('{', start + 1);
                if (nextStart >= 0 && nextStart < end)
                {
                    start = nextStart;
                    continue;
                }
                string inner = data.Substring(start + 1, end - start - 1).Trim();
                int space = inner.LastIndexOf(' ');
                int n;
                if (space > 0 && GeneralUtility.TryParseStringToInt32(inner.Substring(space + 1), out n) && n > 0)
                {
                    string id = data.Substring(start, end - start + 1);
                    bool found = false;
                    foreach (string s in result)
                    {
                        if (s.Equals(id, StringComparison.OrdinalIgnoreCase)) { found = true; break; }
                    }
                    if (!found) result.Add(id);
                }
                start = data.IndexOf('{', end + 1);
            }
            return result;
        }

        /// <summary>
        /// Folder, relative to the message folder, of the bitmaps made for the printers.
        /// </summary>
        public const string ELEMENT_GRAPHIC_FOLDER_NAME = "Graphics\\Element\\";

        /// <summary>
        /// Folder, relative to the message folder, that holds one printer's element bitmaps (and
        /// its static elements bitmaps).
        /// </summary>
        public static string GetElementGraphicFileRelatedFolderName(string printerId)
        {
            return ELEMENT_GRAPHIC_FOLDER_NAME + (printerId ?? string.Empty) + "\\";
        }

        /// <summary>
        /// Folder, relative to the message folder, of the source pictures the elements use; one
        /// for all printers of the message.
        /// </summary>
        public static string GetElementOriginalGraphicFileRelatedFolderName(string printerId)
        {
            return MessageModel.ORIGINAL_GRAPHIC_FOLDER_NAME;
        }

        #endregion

        #region Owner

        public MessageModel.PrintheadData PrintheadData
        {
            get { return _printheadData; }
            set { _printheadData = value; }
        }

        public static PaintTheme PaintTheme
        {
            get { return Host.PaintTheme; }
        }

        #endregion

        #region Common properties

        public virtual ElementTypeEnum ElementType
        {
            get
            {
                ElementTypeEnum result;
                if (!Enum.TryParse<ElementTypeEnum>(_properties.GetProperty(PROP_TYPE, string.Empty), true, out result))
                    result = ElementTypeEnum.Static;
                return result;
            }
            set { SetProperty(PROP_TYPE, value); }
        }

        public virtual string Data
        {
            get { return _properties.GetProperty(PROP_DATA, string.Empty); }
            set { SetProperty(PROP_DATA, value); }
        }

        /// <summary>
        /// Data a new element of this kind starts with.
        /// </summary>
        public virtual string DefaultData
        {
            get { return string.Empty; }
        }

        public Point Location
        {
            get { return new Point(_properties.GetIntProperty(PROP_X, 0), _properties.GetIntProperty(PROP_Y, 0)); }
            set
            {
                PropertyList p = new PropertyList();
                p.SetProperty(PROP_X, value.X);
                p.SetProperty(PROP_Y, value.Y);
                SetProperties(p);
            }
        }

        /// <summary>
        /// Position and size in dots on the printhead. The size is the one of the last picture
        /// made (Bound Width/Height), or the one set for elements that are drawn to a size.
        /// </summary>
        public Rectangle Bound
        {
            get
            {
                return new Rectangle(Location, new Size(_properties.GetIntProperty(PROP_BOUND_WIDTH, 0), _properties.GetIntProperty(PROP_BOUND_HEIGHT, 0)));
            }
            set
            {
                PropertyList p = new PropertyList();
                p.SetProperty(PROP_X, value.X);
                p.SetProperty(PROP_Y, value.Y);
                p.SetProperty(PROP_BOUND_WIDTH, value.Width);
                p.SetProperty(PROP_BOUND_HEIGHT, value.Height);
                SetProperties(p);
            }
        }

        /// <summary>
        /// Elements that are parts of one element split over printheads share a span id.
        /// </summary>
        public string SpanId
        {
            get { return _properties.GetProperty(PROP_SPANID, string.Empty); }
            set { SetProperty(PROP_SPANID, value); }
        }

        /// <summary>
        /// How the element moves when the substrate gets wider or narrower.
        /// </summary>
        public ElementRepositionEnum Reposition
        {
            get
            {
                ElementRepositionEnum result;
                if (!Enum.TryParse<ElementRepositionEnum>(_properties.GetProperty(PROP_REPOSITION, string.Empty), true, out result))
                    result = ElementRepositionEnum.NoChange;
                return result;
            }
            set { SetProperty(PROP_REPOSITION, value); }
        }

        public int Rotation
        {
            get
            {
                int r = _properties.GetIntProperty(PROP_ROTATION, 0) % 360;
                if (r < 0) r += 360;
                return r;
            }
            set { SetProperty(PROP_ROTATION, value); }
        }

        public virtual int[] AllowedRotationValues
        {
            get { return SupportedRotationValues; }
        }

        public ElementAlignmentEnum Alignment
        {
            get
            {
                ElementAlignmentEnum result;
                if (!Enum.TryParse<ElementAlignmentEnum>(_properties.GetProperty(PROP_ALIGNMENT, string.Empty), true, out result))
                    result = ElementAlignmentEnum.TopLeft;
                return result;
            }
            set { SetProperty(PROP_ALIGNMENT, value); }
        }

        /// <summary>Printed upside down.</summary>
        public bool Invert
        {
            get { return AllowInvert && _properties.GetBoolProperty(PROP_INVERT, false); }
            set { SetProperty(PROP_INVERT, value); }
        }

        /// <summary>Printed as a negative (white on black).</summary>
        public bool Inverse
        {
            get { return AllowInverse && _properties.GetBoolProperty(PROP_INVERSE, false); }
            set { SetProperty(PROP_INVERSE, value); }
        }

        /// <summary>
        /// Printed as a negative over the dots of the elements beneath it.
        /// </summary>
        public bool InverseBg
        {
            get { return AllowInverse && _properties.GetBoolProperty(PROP_INVERSEBG, false); }
            set { SetProperty(PROP_INVERSEBG, value); }
        }

        /// <summary>
        /// Share of the dots printed, in percent (100: all; 50: every other dot).
        /// </summary>
        public int Tint
        {
            get
            {
                int tint = _properties.GetIntProperty(PROP_TINT, 100);
                if (!AllowTint || tint > 100) return 100;
                return tint < 0 ? 0 : tint;
            }
            set { SetProperty(PROP_TINT, value); }
        }

        public bool Locked
        {
            get { return _properties.GetBoolProperty(PROP_LOCKED, false); }
            set { SetProperty(PROP_LOCKED, value); }
        }

        public bool Disabled
        {
            get { return _properties.GetBoolProperty(PROP_DISABLED, false); }
            set { SetProperty(PROP_DISABLED, value); }
        }

        /// <summary>
        /// The element is printed (not disabled).
        /// </summary>
        public bool Visible
        {
            get { return !Disabled; }
            set { Disabled = !value; }
        }

        /// <summary>
        /// The element may run over the printhead's jets onto the next printhead.
        /// </summary>
        public bool PrintheadSpan
        {
            get { return AllowPrintheadSpan && _properties.GetBoolProperty(PROP_PRINTHEADSPAN, false); }
            set { SetProperty(PROP_PRINTHEADSPAN, value); }
        }

        public bool SquidCheck
        {
            get { return _properties.GetBoolProperty(PROP_SQUIDCHECK, false); }
            set { SetProperty(PROP_SQUIDCHECK, value); }
        }

        public ExternalVerificationEnum ExternalVerification
        {
            get
            {
                ExternalVerificationEnum result;
                if (!Enum.TryParse<ExternalVerificationEnum>(_properties.GetProperty(PROP_EXTERNALVERIFICATION, string.Empty), true, out result))
                    result = ExternalVerificationEnum.None;
                return result;
            }
            set
            {
                if (value == ExternalVerificationEnum.None) RemoveProperty(PROP_EXTERNALVERIFICATION);
                else SetProperty(PROP_EXTERNALVERIFICATION, value);
            }
        }

        /// <summary>
        /// The external verification kinds with their display names, in enum order.
        /// </summary>
        public static List<KeyValuePair<ExternalVerificationEnum, string>> GetExternalVerificationList()
        {
            List<KeyValuePair<ExternalVerificationEnum, string>> list = new List<KeyValuePair<ExternalVerificationEnum, string>>();
            foreach (ExternalVerificationEnum e in Enum.GetValues(typeof(ExternalVerificationEnum)))
            {
                list.Add(new KeyValuePair<ExternalVerificationEnum, string>(e, e.ToString()));
            }
            return list;
        }

        public virtual bool AllowInvert { get { return true; } }
        public virtual bool AllowInverse { get { return true; } }
        public virtual bool AllowTint { get { return false; } }
        public virtual bool AllowEmbed { get { return false; } }
        public virtual bool AllowPrintheadSpan { get { return false; } }

        public virtual bool IsEmpty
        {
            get { return false; }
        }

        /// <summary>
        /// The element can be drawn into a bitmap in advance. With shallowCheck only a Static
        /// element counts; otherwise a Variable element counts too when every element it embeds
        /// is static.
        /// </summary>
        public virtual bool IsStaticElement(bool shallowCheck)
        {
            ElementTypeEnum t = ElementType;
            if (t == ElementTypeEnum.Static) return true;
            if (shallowCheck || t != ElementTypeEnum.Variable || _printheadData == null) return false;
            List<ElementModel> embedded = _printheadData.GetEmbeddedElementList(Data, null);
            foreach (ElementModel e in embedded)
            {
                if (e == this || !e.IsStaticElement(false)) return false;
            }
            return true;
        }

        /// <summary>
        /// The element's data can be printed as it is.
        /// </summary>
        public virtual bool IsDataValid
        {
            get { return true; }
        }

        public virtual Color ForeColor
        {
            get { return PaintTheme.DefaultElementColor; }
        }

        /// <summary>
        /// Colour the element is drawn in on screen, by the kind of data it takes.
        /// </summary>
        public Color GetDisplayForeColor()
        {
            if (Disabled) return PaintTheme.HiddenElementColor;
            switch (ElementType)
            {
                case ElementTypeEnum.UserData: return PaintTheme.UserDataElementColor;
                case ElementTypeEnum.AutoData: return PaintTheme.AutoDataElementColor;
                case ElementTypeEnum.DatabaseField: return PaintTheme.DatabaseFieldElementColor;
            }
            return ForeColor;
        }

        /// <summary>
        /// Text about the last rendering: why no picture could be made.
        /// </summary>
        public string RenderingInfo
        {
            get { return _renderingInfo; }
        }

        #endregion

        #region Dynamic data properties

        public int AutoDataIndex
        {
            get { return _properties.GetIntProperty(PROP_AUTODATA_INDEX, -1); }
            set { SetProperty(PROP_AUTODATA_INDEX, value); }
        }

        public int AutoDataLength
        {
            get { return _properties.GetIntProperty(PROP_AUTODATA_LENGTH, 10); }
            set { SetProperty(PROP_AUTODATA_LENGTH, value); }
        }

        public string UserDataPrompt
        {
            get { return _properties.GetProperty(PROP_USERDATA_PROMPT, string.Empty); }
            set { SetProperty(PROP_USERDATA_PROMPT, value); }
        }

        public string UserDataDefault
        {
            get { return _properties.GetProperty(PROP_USERDATA_DEFAULT, string.Empty); }
            set { SetProperty(PROP_USERDATA_DEFAULT, value); }
        }

        public int UserDataLength
        {
            get { return _properties.GetIntProperty(PROP_USERDATA_LENGTH, 10); }
            set { SetProperty(PROP_USERDATA_LENGTH, value); }
        }

        public bool UserDataNumericOnly
        {
            get { return _properties.GetBoolProperty(PROP_USERDATA_NUMERICONLY, false); }
            set { SetProperty(PROP_USERDATA_NUMERICONLY, value); }
        }

        public bool UserDataAllowBlank
        {
            get { return _properties.GetBoolProperty(PROP_USERDATA_ALLOWBLANK, false); }
            set { SetProperty(PROP_USERDATA_ALLOWBLANK, value); }
        }

        /// <summary>
        /// The printer asks the operator for the value (not only Orion).
        /// </summary>
        public bool UserDataPromptFromOrion
        {
            get { return _properties.GetBoolProperty(PROP_USERDATA_PROMPTFROMORION, false); }
            set { SetProperty(PROP_USERDATA_PROMPTFROMORION, value); }
        }

        /// <summary>
        /// With a value list, the operator may also type a value of his own.
        /// </summary>
        public bool UserDataValueAllowInput
        {
            get { return _properties.GetBoolProperty(PROP_USERDATA_VALUEALLOWINPUT, false); }
            set { SetProperty(PROP_USERDATA_VALUEALLOWINPUT, value); }
        }

        /// <summary>
        /// Values the operator chooses from ("User Data Value 1", "User Data Value 2", ...).
        /// </summary>
        public string[] GetUserDataValueList(bool includeEmpty)
        {
            return GetUserDataValueList(_properties, includeEmpty);
        }

        /// <summary>
        /// The value list in an element's properties (015 UserDataForm reads a message's user data this way).
        /// </summary>
        public static string[] GetUserDataValueList(PropertyList properties, bool includeEmpty)
        {
            List<string> list = new List<string>();
            for (int i = 1; properties.Exists(PROP_USERDATA_VALUE_BASE + i); i++)
            {
                string value = properties.GetProperty(PROP_USERDATA_VALUE_BASE + i);
                if (includeEmpty || !string.IsNullOrEmpty(value)) list.Add(value);
            }
            return list.ToArray();
        }

        public int GetUserDataValueCount()
        {
            return GetUserDataValueList(false).Length;
        }

        public void SetUserDataValueList(IList<string> values)
        {
            PropertyList p = new PropertyList();
            int count = values == null ? 0 : values.Count;
            for (int i = 1; i <= count; i++) p.SetProperty(PROP_USERDATA_VALUE_BASE + i, values[i - 1]);
            BeginBatchSetProperties();
            try
            {
                for (int i = count + 1; _properties.Exists(PROP_USERDATA_VALUE_BASE + i); i++)
                    RemoveProperty(PROP_USERDATA_VALUE_BASE + i);
                SetProperties(p);
            }
            finally
            {
                EndBatchSetProperties();
            }
        }

        /// <summary>
        /// The user data element takes its default value again.
        /// </summary>
        public void ResetUserDataToDefault()
        {
            SetPropertySilent(PROP_DATA, UserDataDefault);
        }

        public string DatabaseField
        {
            get { return _properties.GetProperty(PROP_DATABASE_FIELD, string.Empty); }
            set { SetProperty(PROP_DATABASE_FIELD, value); }
        }

        public string DatabaseFieldFormat
        {
            get { return _properties.GetProperty(PROP_DATABASE_FIELD_FORMAT, string.Empty); }
            set { SetProperty(PROP_DATABASE_FIELD_FORMAT, value); }
        }

        public bool DatabaseFieldTrim
        {
            get { return _properties.GetBoolProperty(PROP_DATABASE_FIELD_TRIM, false); }
            set { SetProperty(PROP_DATABASE_FIELD_TRIM, value); }
        }

        /// <summary>
        /// DBConditionHelper condition; when it holds for a record the element is not printed.
        /// </summary>
        public string DoNotPrintCondition
        {
            get { return _properties.GetProperty(PROP_DONOTPRINT_CONDITION, string.Empty); }
            set { SetProperty(PROP_DONOTPRINT_CONDITION, value); }
        }

        #endregion
    }
}

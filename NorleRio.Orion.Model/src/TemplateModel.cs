/*
 * Loads a printing template from an XML configuration file into an object tree: a Substrate built
 * from the <substrate> node, and Surfaces that hold Printers, which in turn hold Printheads. The
 * TemplateModel constructor drives the whole load. It reads the template version from the root
 * element first, because every Surface, Printer and Printhead is loaded with that version, and the
 * version decides where a printhead's invert flag comes from. Surface, Printer and Printhead copy
 * values out of PropertyList objects into read-only fields, while Substrate keeps its PropertyList
 * and reads each value on request. Loading also registers the substrate with SubstrateTypeManager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using NorleRio.Orion.Utility;
using System.Xml;
using System.IO;

namespace NorleRio.Orion.Model
{
	/// <summary>
	/// Settings for one printhead, filled only by LoadPrinthead; until that call every number is 0,
	/// every string is empty and InvertPrint is false.
	/// </summary>
	public class Printhead
	{
		private int _version = 0;
		public int Version { get { return _version; } }

        private int _jets = 0;
		public int Jets { get { return _jets; } }

		private string _type = string.Empty;
		public string Type { get { return _type; } }

		private string _printClockSource = string.Empty;
		public string PrintClockSource { get { return _printClockSource; } }

		private int _speed = 0;
		public int Speed { get { return _speed; } }

		private int _characterWidth = 0;
		public int CharacterWidth { get { return _characterWidth; } }

		private int _dotSize = 0;
		public int DotSize { get { return _dotSize; } }

		private int _encoderTimeout = 0;
        public int EncoderTimeout { get { return _encoderTimeout; } }

		private int _encoderDivider = 0;
		public int EncoderDivider { get { return _encoderDivider; } }

		private string _trackEncoderDirection = string.Empty;
		public string TrackEncoderDirection { get { return _trackEncoderDirection; } }

		private string _encoderRotationDirection = string.Empty;
		public string EncoderRotationDirection { get { return _encoderRotationDirection; } }

		private double _distanceToTrigger = 0;
		public double DistanceToTrigger { get { return _distanceToTrigger; } }

		private string _conveyorDirection = string.Empty;
		public string ConveyorDirection { get { return _conveyorDirection; } }

		private string _spitMode = string.Empty;
		public string SpitMode { get { return _spitMode; } }

		private int _spitQuantity = 0;
		public int SpitQuantity { get { return _spitQuantity; } }

		private int _spitPeriod = 0;
		public int SpitPeriod { get { return _spitPeriod; } }

		private int _spitDelay = 0;
		public int SpitDelay { get { return _spitDelay; } }

		private int _spitTimeout = 0;
		public int SpitTimeout { get { return _spitTimeout; } }

		private int _headSpacing = 0;
		public int HeadSpacing { get { return _headSpacing; } }

		private int _repeatTrigger = 0;
		public int RepeatTrigger { get { return _repeatTrigger; } }

		private bool _invertPrint = false;
		public bool InvertPrint { get { return _invertPrint; } }

		public Printhead()
		{

		}

		public Printhead(PropertyList properties) : this()
		{


		}

		public override string ToString()
		{
			string s = string.Empty;
			if (_type != null && _type != string.Empty)
			{
				s = _type;
			}
			return s;
		}

		/// <summary>
		/// Copies each printhead setting out of the list. Numeric fallbacks apply when a key is
		/// absent, such as speed 100, encoder timeout 5, encoder divider 13 and trigger distance
		/// 2.0; Jets falls back to its current value.
		/// </summary>
		public void LoadPrinthead(PropertyList properties, float templateVersion)
		{
			_version = properties.GetIntProperty("version", 0);
			_jets = properties.GetIntProperty("Jets", _jets);
			_type = properties.GetProperty("type");
			_printClockSource = properties.GetProperty("print_clock_source");
			_speed = properties.GetIntProperty("speed", 100);
			_characterWidth = properties.GetIntProperty("character_width", 0);
			_dotSize = properties.GetIntProperty("dot_size", 0);
			_encoderTimeout = properties.GetIntProperty("encoder_timeout", 5);
			_encoderDivider = properties.GetIntProperty("encoder_divider", 13);
			_trackEncoderDirection = properties.GetProperty("track_encoder_direction");
			_encoderRotationDirection = properties.GetProperty("encoder_rotation_direction");
			_distanceToTrigger = properties.GetDoubleProperty("distance_to_trigger", 2.0d);
			_conveyorDirection = properties.GetProperty("conveyor_direction");
			_spitMode = properties.GetProperty("spit_mode_enable");
			_spitQuantity = properties.GetIntProperty("spit_quantity", 0);
			_spitPeriod = properties.GetIntProperty("spit_period", 0);
			_spitDelay = properties.GetIntProperty("spit_delay", 0);
			_spitTimeout = properties.GetIntProperty("spit_timeout", 0);
			_headSpacing = properties.GetIntProperty("head_spacing", 0);
			_repeatTrigger = properties.GetIntProperty("repeat_trigger", 0);

			// new template for enw(encoder rotation direction) = CW that does not contain invert property will be overwrote to invert=1
			if (templateVersion < 2)
			{
				// Below version 2 no "invert" key is read: a rotation direction of "CW", in any
				// case, gives true and anything else gives false. The derived value is then
				// written into the supplied list under "invert".
				_invertPrint = _encoderRotationDirection.Equals("CW", StringComparison.InvariantCultureIgnoreCase);				
				properties.SetProperty("invert", _invertPrint);
			}
			else
			{
				// since template version >= 2
				// new template for rom that contain invert property we just load(ignore enw) it for printhead invert property
				_invertPrint = properties.GetBoolProperty("invert", false);
			}

		}

	}

	/// <summary>
	/// One printer of a surface with its printheads in document order; the Printheads list is
	/// handed out directly, so callers share it.
	/// </summary>
	public class Printer
	{
		private List<Printhead> _printheads = new List<Printhead>();
		public List<Printhead> Printheads { get { return _printheads; } }

		private string _type = string.Empty;
		public string Type { get { return _type; } }

		private int _heads = 0;
		public int Heads { get { return _heads; } }

		private int _jets = 0;
		public int Jets { get { return _jets; } }

		public Printer()
		{

		}

		public Printer(PropertyList properties) : this()
		{


		}

		public override string ToString()
		{
			string s = string.Empty;
			if (_type != null && _type != string.Empty)
			{
				s = _type;
			}
			return s;
		}

		/// <summary>
		/// Reads the printer's own Type, Heads and Jets, then creates one Printhead per
		/// &lt;head&gt; child of element. Heads is stored as read and isn't compared with the
		/// number of &lt;head&gt; nodes found.
		/// </summary>
		public void LoadPrinter(PropertyList properties, XmlElement element, float templateVersion)
		{
			_type = properties.GetProperty("Type");
			_heads = properties.GetIntProperty("Heads", 0);
			_jets = properties.GetIntProperty("Jets", 0);

			XmlNodeList items = element.SelectNodes("./head");
			foreach (XmlNode node in items)
			{
				PropertyList psl = new PropertyList();
				psl.LoadXmlNode(node, false);

				Printhead phead = new Printhead();
				phead.LoadPrinthead(psl, templateVersion);
				_printheads.Add(phead);
			}
		}
	}

	/// <summary>
	/// One printable face of the template, with width and height each clamped to 0.1–120 and
	/// optional background-bitmap settings; it owns the printers read from its &lt;printers&gt;
	/// node.
	/// </summary>
	public class Surface
	{
		private const double MinimumWidth = 0.1d;
		private const double MinimumHeight = 0.1d;
		private const double MaximumWidth = 120.0d;
		private const double MaximumHeight = 120.0d;

		private List<Printer> _printers = new List<Printer>();
		public List<Printer> Printers { get { return _printers; } }

		private string _name = string.Empty;
		public string Name { get { return _name; } }

		private SubstrateSurfaceEnum _surfaceName = SubstrateSurfaceEnum.None;
		public SubstrateSurfaceEnum SurfaceName { get { return _surfaceName; } }

		private double _width = 10.0d;
		public double Width { get { return _width; } }

		private double _height = 6.0d;
		public double Height { get { return _height; } }

		private string _printheadType = string.Empty;
		public string PrintheadType { get { return _printheadType; } }

		private PrintheadSideEnum _printheadSide = PrintheadSideEnum.Left;
		public PrintheadSideEnum PrintheadSide { get { return _printheadSide; } }

		private double _elementYOffset = 0.0d;
		public double ElementYOffset { get { return _elementYOffset; } }

		private double _surfaceBmpPhotocellMargin = 0.0d;
		public double SurfaceBmpPhotocellMargin { get { return _surfaceBmpPhotocellMargin; } }

		private string _surfaceBmpFileName = string.Empty;
		public string SurfaceBmpFileName { get { return _surfaceBmpFileName; } }

		private bool _surfaceBmpTransparency = false;
		public bool SurfaceBmpTransparency { get { return _surfaceBmpTransparency; } }

		private Color _surfaceBmpTransparencyColor = Color.White;
		public Color SurfaceBmpTransparencyColor { get { return _surfaceBmpTransparencyColor; } }

		private float  _surfaceBmpTransparencyTolerance = 10.0f;
		public float SurfaceBmpTransparencyTolerance { get { return _surfaceBmpTransparencyTolerance; } }

		/// <summary>
		/// Flattens the heads of all printers, in printer order, into one list and indexes it: with
		/// printers holding 2 and 3 heads, index 3 is the second head of the second printer.
		/// Returns null when index is out of range, or when printheadToMatch is given and its Jets
		/// count differs.
		/// </summary>
		public Printhead GetPrinthead(int index, PrintheadModel printheadToMatch)
		{
			Printhead head = null;

			List<Printhead> heads = new List<Printhead>();
			foreach (Printer printer in _printers)
			{
				heads.AddRange(printer.Printheads);
			}

			if (index >= 0 && index < heads.Count)
			{
				head = heads[index];

				// check if it has same number of jets
				if (printheadToMatch != null && head.Jets != printheadToMatch.Jets)
				{
					head = null;
				}
			}

			return head;
		}

		public Surface()
		{
		}

		public Surface(PropertyList properties) : this()
		{
		}

		public override string ToString()
		{
			string s = string.Empty;
			if (_name != null && _name != string.Empty)
			{
				s = _name;
			}
			return s;
		}

		/// <summary>
		/// Accepts only a &lt;surface&gt; node. It reads the surface's own values through
		/// LoadSurfaceInfoData, then every printer under ./printers/printer. Printers are appended,
		/// so calling it twice on one Surface adds a second set.
		/// </summary>
		public void LoadSurface(XmlNode node, float templateVersion)
		{
			if (node == null) throw new ArgumentNullException("node");
			if (!node.Name.Equals("surface", StringComparison.OrdinalIgnoreCase)) throw new ArgumentException("Invalid xml node specified - <surface> required.");

			PropertyList sp = new PropertyList();
			sp.LoadXmlNode(node, false);
			LoadSurfaceInfoData(sp);

			XmlNodeList printers = node.SelectNodes("./printers/printer");
			foreach (XmlNode printer in printers)
			{
				PropertyList psl = new PropertyList();
				psl.LoadXmlNode(printer, false);
				
				Printer sur = new Printer();
				// The printer node is passed, so head lookup in LoadPrinter
				// is relative to this printer.
				sur.LoadPrinter(psl, printer as XmlElement, templateVersion);

				_printers.Add(sur);
			}

		}

		public void LoadSurfaceInfoData(PropertyList properties)
		{
			_name = properties.GetProperty("Name");

			// Enum.IsDefined matches the name exactly, including case, so the case-insensitive
			// Parse only runs for an exact member name. Any other non-empty value throws, and an
			// empty one leaves None.
			string enumStr = properties.GetProperty("Surface");
			if (enumStr != null && enumStr.Length > 0)
			{
				if (Enum.IsDefined(typeof(SubstrateSurfaceEnum), enumStr))
				{
					_surfaceName = (SubstrateSurfaceEnum)Enum.Parse(typeof(SubstrateSurfaceEnum), enumStr, true);
				}
				else
				{
					throw new Exception("Invalid Surface specified - " + enumStr);
				}
			}

			// A missing Width keeps the current value, 10 initially. The result is clamped, so 150
			// becomes 120 and 0.05 becomes 0.1. Height follows the same rule, starting from 6.
			_width = properties.GetDoubleProperty("Width", _width);
			if (_width < MinimumWidth) _width = MinimumWidth;
			if (_width > MaximumWidth) _width = MaximumWidth;

			_height = properties.GetDoubleProperty("Height", _height);
			if (_height < MinimumHeight) _height = MinimumHeight;
			if (_height > MaximumHeight) _height = MaximumHeight;
			
			_printheadType = properties.GetProperty("Printhead Type");

			// Unlike Surface, this name isn't checked with IsDefined first; Enum.Parse accepts any
			// letter case but throws on an unknown name.
			enumStr = properties.GetProperty("Printhead Side");
			if (enumStr != null && enumStr.Length > 0)
			{
				_printheadSide = (PrintheadSideEnum)Enum.Parse(typeof(PrintheadSideEnum), enumStr, true);
			}
			_elementYOffset = properties.GetDoubleProperty("Element Y Offset", _elementYOffset);
			
			_surfaceBmpPhotocellMargin = properties.GetDoubleProperty("Substrate Photocell Margin", _surfaceBmpPhotocellMargin);
			_surfaceBmpFileName = properties.GetProperty("Surface Image Name");
			// for fxserv9045, if suface bmp file is deleted, the substrate photocell still remain, leads to crash 
			if (SurfaceBmpFileName == string.Empty && _surfaceBmpPhotocellMargin != 0)
			{
				_surfaceBmpPhotocellMargin = 0.0d;
			}

			_surfaceBmpTransparency = properties.GetBoolProperty("Substrate Transparency", false);
			// Color.White is both the text default and the fallback passed to StringToColor.
			_surfaceBmpTransparencyColor = PaintTheme.StringToColor(properties.GetProperty("Substrate Transparency Color", "0xFF,0xFF,0xFF,0xFF"), Color.White);
			_surfaceBmpTransparencyTolerance = properties.GetFloatProperty("Substrate Transparency Tolerance", 10.0f);			
		}
	}

	/// <summary>
	/// Wraps its own PropertyList and derives every property from it at read time, so values always
	/// reflect the latest LoadData.
	/// </summary>
	public class Substrate
	{
		private PropertyList _properties;

		public string Id
		{
			get { return _properties.Id; }
		}

		public string Image
		{
			get { return _properties.GetProperty("Image", string.Empty); }
		}

		public string FolderName
		{
			get { return _properties.GetProperty("FolderName"); }
		}

		/// <summary>
		/// Upper-casing lets lower-case letters count. WidthRequired, HeightRequired and
		/// DepthRequired test for W, H and D, so "wd" means width and depth are required.
		/// </summary>
		public string WHDFlag
		{
			get
			{
				string flag = _properties.GetProperty("WHDFlag");
				return flag.ToUpperInvariant();
			}
		}

		/// <summary>
		/// Enum.TryParse in this overload is case-sensitive, so the stored text must match a member
		/// name's case.
		/// </summary>
		public SubstrateSurfaceEnum Surfaces
		{
			get
			{
				string str = _properties.GetProperty("Surfaces");
				SubstrateSurfaceEnum pr = SubstrateSurfaceEnum.None;
				Enum.TryParse<SubstrateSurfaceEnum>(str, out pr);
				return pr;
			}
		}

		public SubstrateSurfaceEnum DefaultSurfaces
		{
			get
			{
				string str = _properties.GetProperty("DefaultSurfaces");
				SubstrateSurfaceEnum pr = SubstrateSurfaceEnum.None;
				Enum.TryParse<SubstrateSurfaceEnum>(str, out pr);
				return pr;
			}
		}

		public bool WidthRequired
		{
			get { return (WHDFlag.IndexOf('W') >= 0); }
		}

		public bool HeightRequired
		{
			get { return (WHDFlag.IndexOf('H') >= 0); }
		}

		public bool DepthRequired
		{
			get { return (WHDFlag.IndexOf('D') >= 0); }
		}

		public string DepthValue
		{
			get 
			{ 
				string str = _properties.GetProperty("DepthValue", string.Empty);
				return str.Trim().ToUpperInvariant();
			}
		}

		/// <summary>
		/// Each location reads its own "...Loc" key and passes (-1,-1) to StringToPoint as the
		/// fallback point.
		/// </summary>
		public Point WidthLocation
		{
			get { return GeneralUtility.StringToPoint(_properties.GetProperty("WidthLoc", string.Empty), new Point(-1, -1)); }
		}

		public Point HeightLocation
		{
			get { return GeneralUtility.StringToPoint(_properties.GetProperty("HeightLoc", string.Empty), new Point(-1, -1)); }
		}

		public Point DepthLocation
		{
			get { return GeneralUtility.StringToPoint(_properties.GetProperty("DepthLoc", string.Empty), new Point(-1, -1)); }
		}

		public Point FrontLocation
		{
            get { return GeneralUtility.StringToPoint(_properties.GetProperty("FrontLoc", string.Empty), new Point(-1, -1)); }
		}

		public Point BackLocation
		{
            get { return GeneralUtility.StringToPoint(_properties.GetProperty("BackLoc", string.Empty), new Point(-1, -1)); }
		}

		public Point TopLocation
		{
            get { return GeneralUtility.StringToPoint(_properties.GetProperty("TopLoc", string.Empty), new Point(-1, -1)); }
		}

		public Point BottomLocation
		{
            get { return GeneralUtility.StringToPoint(_properties.GetProperty("BottomLoc", string.Empty), new Point(-1, -1)); }
		}

		public Point LeftLocation
		{
            get { return GeneralUtility.StringToPoint(_properties.GetProperty("LeftLoc", string.Empty), new Point(-1, -1)); }
		}

		public Point RightLocation
		{
            get { return GeneralUtility.StringToPoint(_properties.GetProperty("RightLoc", string.Empty), new Point(-1, -1)); }
		}

		/// <summary>
		/// Only the text "true", in any case, counts; "1" or "yes" gives false.
		/// </summary>
		public bool IsTemplate
		{
			get
			{
				string str = _properties.GetProperty("IsTemplate", string.Empty);
				str = str.ToUpperInvariant();

				return str == "TRUE";
			}
		}

		public string ImageFolderName
		{
			get { return _properties.GetProperty("ImageFolderName", string.Empty); }
		}

		public string Version
		{
			get { return _properties.GetProperty("Version", string.Empty); }
		}

		public string TimeStamp
		{
			get { return _properties.GetProperty("TimeStamp", string.Empty); }
		}

		public Substrate()
		{
			_properties = new PropertyList();
		}

		public Substrate(PropertyList properties) : this()
		{
			LoadData(properties);
		}

		public override string ToString()
		{
            // Looks up a localized name under "SUBSTRATETYPE_" plus the upper-cased Id, and uses
            // the raw Id when that lookup yields null or empty.
            string s = ThisUtils.GetResourceString("SUBSTRATETYPE_" + Id.ToUpperInvariant());
			if (s == null || s == string.Empty)
			{
				s = Id;
			}
			return s;
		}

		/// <summary>
		/// Resetting before Copy keeps keys from an earlier load from lingering.
		/// </summary>
		public void LoadData(PropertyList properties)
		{
			_properties.Reset();
			_properties.Copy(properties);
		}

		/// <summary>
		/// Returns a new PropertyList filled by Copy, not the internal list itself.
		/// </summary>
		public PropertyList SaveData()
		{
			PropertyList properties = new PropertyList();
			properties.Copy(_properties);
			return properties;
		}
	}

	/// <summary>
	/// Template read from one configuration file. Its Id comes from the substrate, while LoadData
	/// and SaveData work on a separate property list, which is the one NeedSetInvert reads.
	/// </summary>
	public class TemplateModel
	{
		private Substrate _substrate = new Substrate();
		public Substrate Substrate { get { return _substrate; } }

		private List<Surface> _surfaces = new List<Surface>();
		public List<Surface> Surfaces { get { return _surfaces; } }

		private PropertyList _properties;

		public string Id
		{
			get { return _properties.Id; }
		}

		private float _templateVersion = 1;
		public float TemplateVersion { get { return _templateVersion; } }

		public TemplateModel()
		{
			_properties = new PropertyList();
		}

		/// <summary>
		/// Reads encoder_rotation_direction from the list given to LoadData, not from the
		/// printheads; "CW" in any case gives true.
		/// </summary>
		public bool NeedSetInvert
		{
			get
			{
				string rotDir = _properties.GetProperty("encoder_rotation_direction", string.Empty);
				return rotDir.Equals("CW", StringComparison.InvariantCultureIgnoreCase);
			}
		}

		/// <summary>
		/// When the file is missing nothing is loaded and TemplateVersion stays 1. Otherwise the
		/// version comes from the root's "version" attribute, or from templateSettingVersion when
		/// that attribute is empty.
		/// </summary>
		public TemplateModel(string configXmlFile, string templateFilename, string templateSettingVersion, string timeStamp) : this()
		{
			if (File.Exists(configXmlFile))
			{
				try
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(configXmlFile);

					string tmplVersion = doc.DocumentElement.GetAttribute("version");
					if (string.IsNullOrEmpty(tmplVersion)) tmplVersion = templateSettingVersion;

					XmlNode node = doc.SelectSingleNode("/*/substrate");
					XmlSetting setting = new XmlSetting();
					setting.LoadXmlNode(node, true);
					// Only the first section produced from the <substrate> node is used as the
					// substrate's properties.
					PropertyList pl = setting.Sections[0];

					// ImageFolderName is derived only when absent: the template file's directory,
					// plus "\Images\", plus FolderName. For example, FolderName "Box" beside
					// template D:\t\a.tpl gives D:\t\Images\Box before normalization.
					if (string.IsNullOrEmpty(pl.GetProperty("ImageFolderName")) && !string.IsNullOrEmpty(pl.GetProperty("FolderName")))
					{
						pl.SetProperty("ImageFolderName", FileIOUtility.NormalizeFolderName(System.IO.Path.GetDirectoryName(templateFilename) + "\\Images\\" + pl.GetProperty("FolderName")));
					}

					// Text that doesn't parse as a float sets the version to 1, so printheads will
					// then derive invert from rotation direction.
					if (!GeneralUtility.TryParseStringToFloat(tmplVersion, ref _templateVersion))
					{
						_templateVersion = 1f;
					}

					// Version and TimeStamp are filled in before the list is registered and
					// copied, so both SubstrateTypeManager and Substrate see them.
					if (string.IsNullOrEmpty(pl.GetProperty("Version")))
					{
						pl.SetProperty("Version", tmplVersion);
					}

					if (string.IsNullOrEmpty(pl.GetProperty("TimeStamp")))
					{
						pl.SetProperty("TimeStamp", timeStamp);
					}

					SubstrateTypeModel subModel = new SubstrateTypeModel(pl);
					SubstrateTypeManager.UpdateItem(subModel);

					_substrate.LoadData(pl);

					// Surfaces are loaded only after the version is known, since each one passes
					// it down to its printers and printheads.
					XmlNodeList surfaces = doc.SelectNodes("/*/surfaces/surface");
				
					foreach (XmlNode surface in surfaces)
					{
						Surface sur = new Surface();
						sur.LoadSurface(surface as XmlElement, _templateVersion);

						_surfaces.Add(sur);
					}
				}
				catch (Exception)
				{
					throw;						
				}
			}

			// The model's Id is taken from the substrate only when the model has none yet and the
			// substrate's Id isn't empty.
			if (_substrate.Id != string.Empty)
			{
				if (_properties.Id == null || _properties.Id == string.Empty)
				{
					_properties.Id = _substrate.Id;
				}
			}
		}

		public override string ToString()
		{
            // Same localized-name lookup as Substrate, using the "TEMPLATETYPE_" prefix and
            // falling back to the raw Id.
            string s = ThisUtils.GetResourceString("TEMPLATETYPE_" + Id.ToUpperInvariant());
			if (s == null || s == string.Empty)
			{
				s = Id;
			}
			return s;
		}

		/// <summary>
		/// Resets before copying so NeedSetInvert and Id see only the newly supplied properties.
		/// </summary>
		public void LoadData(PropertyList properties)
		{
			_properties.Reset();
			_properties.Copy(properties);
		}

		public PropertyList SaveData()
		{
			PropertyList properties = new PropertyList();
			properties.Copy(_properties);
			return properties;
		}

	}
}

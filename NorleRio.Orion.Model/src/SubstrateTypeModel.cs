/*
 * Wraps a PropertyList that describes one substrate type and exposes its entries as typed,
 * read-only properties. Every getter reads the list again, so values follow whatever LoadData last
 * copied in. Missing keys fall back to per-property defaults such as empty strings, false, the
 * enum parse result or a (-1, -1) fallback point. LoadData and SaveData copy through
 * PropertyList.Copy rather than storing or returning the internal list.
 */
using System;
using NorleRio.Orion.Utility;
using System.Drawing;

namespace NorleRio.Orion.Model
{
    public class SubstrateTypeModel
    {
        /// <summary>
        /// Created in the parameterless constructor and afterwards only refilled by LoadData, never
        /// replaced.
        /// </summary>
        private PropertyList _properties;

        public SubstrateTypeModel()
        {
            _properties = new PropertyList();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the internal list exists before
        /// LoadData resets and fills it.
        /// </summary>
        public SubstrateTypeModel(PropertyList properties)
            : this()
        {
            LoadData(properties);
        }

        public override string ToString()
        {
            // Looks up a display name under "SUBSTRATETYPE_" plus the upper-cased Id, so Id "box"
            // uses the key "SUBSTRATETYPE_BOX". A null or empty lookup falls back to the raw Id.
            string modelStr = ThisUtils.GetResourceString("SUBSTRATETYPE_" + Id.ToUpperInvariant());
            if (modelStr == null || modelStr == string.Empty)
            {
                modelStr = Id;
            }
            return modelStr;
        }

        public string Id
        {
            get
            {
                return this._properties.Id;
            }
        }

        public string Image
        {
            get
            {
                return _properties.GetProperty("Image", string.Empty);
            }
        }

        public string WHDFlag
        {
            get
            {
                // Upper-cased so that WidthRequired, HeightRequired and DepthRequired only have to
                // test for capital letters.
                return _properties.GetProperty("WHDFlag").ToUpperInvariant();
            }
        }

        public SubstrateSurfaceEnum Surfaces
        {
            get
            {
                // Parsed with the case-sensitive generic Enum.TryParse. On failure TryParse
                // overwrites the out value with the enum's default, so the None initializer does
                // not decide the fallback.
                string surfacesStr = _properties.GetProperty("Surfaces");
                SubstrateSurfaceEnum surfaces = SubstrateSurfaceEnum.None;
                Enum.TryParse<SubstrateSurfaceEnum>(surfacesStr, out surfaces);
                return surfaces;
            }
        }

        public SubstrateSurfaceEnum DefaultSurfaces
        {
            get
            {
                string surfacesStr = _properties.GetProperty("DefaultSurfaces");

                SubstrateSurfaceEnum surfaces = SubstrateSurfaceEnum.None;
                Enum.TryParse<SubstrateSurfaceEnum>(surfacesStr, out surfaces);
                return surfaces;
            }
        }

        public bool WidthRequired
        {
            get
            {
                // Each of the three checks looks for one letter anywhere in WHDFlag, so a stored
                // value of "wh" requires width and height but not depth.
                return (WHDFlag.IndexOf('W') >= 0);
            }
        }

        public bool HeightRequired
        {
            get
            {
                return (WHDFlag.IndexOf('H') >= 0);
            }
        }

        public bool DepthRequired
        {
            get
            {
                return (WHDFlag.IndexOf('D') >= 0);
            }
        }

        public string DepthValue
        {
            get
            {
                // Trimmed and upper-cased, so " 2a " reads as "2A"; a missing entry gives an empty
                // string.
                string val = _properties.GetProperty("DepthValue", string.Empty);
                return val.Trim().ToUpperInvariant();
            }
        }

        public Point WidthLocation
        {
            get
            {
                // Each of the nine location getters parses a stored string with
                // GeneralUtility.StringToPoint, passing (-1, -1) as the fallback point, and parses
                // again on every read.
                string str = _properties.GetProperty("WidthLoc", string.Empty);
                return GeneralUtility.StringToPoint(str, new Point(-1, -1));
            }
        }

        public Point HeightLocation
        {
            get
            {
                string str = _properties.GetProperty("HeightLoc", string.Empty);
                return GeneralUtility.StringToPoint(str, new Point(-1, -1));
            }
        }

        public Point DepthLocation
        {
            get
            {
                string str = _properties.GetProperty("DepthLoc", string.Empty);
                return GeneralUtility.StringToPoint(str, new Point(-1, -1));
            }
        }

        public Point FrontLocation
        {
            get
            {
                string str = _properties.GetProperty("FrontLoc", string.Empty);
                return GeneralUtility.StringToPoint(str, new Point(-1, -1));
            }
        }

        public Point BackLocation
        {
            get
            {
                string str = _properties.GetProperty("BackLoc", string.Empty);
                return GeneralUtility.StringToPoint(str, new Point(-1, -1));
            }
        }

        public Point TopLocation
        {
            get
            {
                string str = _properties.GetProperty("TopLoc", string.Empty);
                return GeneralUtility.StringToPoint(str, new Point(-1, -1));
            }
        }

        public Point BottomLocation
        {
            get
            {
                string str = _properties.GetProperty("BottomLoc", string.Empty);
                return GeneralUtility.StringToPoint(str, new Point(-1, -1));
            }
        }

        public Point LeftLocation
        {
            get
            {
                string str = _properties.GetProperty("LeftLoc", string.Empty);
                return GeneralUtility.StringToPoint(str, new Point(-1, -1));
            }
        }

        public Point RightLocation
        {
            get
            {
                string str = _properties.GetProperty("RightLoc", string.Empty);
                return GeneralUtility.StringToPoint(str, new Point(-1, -1));
            }
        }

        public bool AddDepthToWidth
        {
            get
            {
                return _properties.GetBoolProperty("AddDepthToWidth", false);
            }
        }


        /// <summary>
        /// Use this property to hide the sync check box from the dimension page
        /// for substrate that must have the same width and height
        /// </summary>
        public bool SyncSizeRequired
        {
            get
            {
                // Unlike the other flags, this one defaults to true when the list has no entry,
                // and it reads the key "SyncSize" rather than the property's own name.
                return _properties.GetBoolProperty("SyncSize", true);
            }
        }

        /// <summary>
        /// Use this property to sync the file's OP size in Editor
        /// </summary>
        public bool SyncOpSizeInEditor
        {
            get
            {
                return _properties.GetBoolProperty("SyncOpSizeInEditor", false);
            }
        }

        /// <summary>
        /// This is used to mark a substrate as a group of full-bleed option tiles
        /// </summary>
        public bool IsTemplate
        {
            get
            {
                return _properties.GetBoolProperty("IsTemplate", false);
            }
        }

        public string ImageFolderName
        {
            get
            {
                return _properties.GetProperty("ImageFolderName", string.Empty);
            }
        }

        public string Version
        {
            get
            {
                return _properties.GetProperty("Version", string.Empty);
            }
        }

        public string TimeStamp
        {
            get
            {
                return _properties.GetProperty("TimeStamp", string.Empty);
            }
        }

        public void LoadData(PropertyList properties)
        {
            // Clears the current entries before copying, so keys absent from the new list do not
            // linger from an earlier load.
            _properties.Reset();
            _properties.Copy(properties);
        }

        public PropertyList SaveData()
        {
            // Returns a new list filled from the internal one, so callers can change the result
            // without altering this model.
            PropertyList properties = new PropertyList();
            properties.Copy(_properties);
            return properties;
        }
    }
}

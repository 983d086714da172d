using System;
using System.IO;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Editor state kept with a message file (info.xml in the message package): per substrate the
    /// zoom level and scroll position the message was last saved with.
    /// </summary>
    public class MessageFileInfoModel
    {
        const string SECTION_PREFIX = "Substrate ";
        const string PROP_ZOOM = "Zoom";
        const string PROP_SCROLLX = "ScrollX";
        const string PROP_SCROLLY = "ScrollY";

        private XmlSetting _setting = new XmlSetting();

        public void Reset()
        {
            _setting = new XmlSetting();
        }

        /// <summary>
        /// Reads the file; a missing or unreadable file leaves the information empty.
        /// </summary>
        public void LoadData(string fileName)
        {
            Reset();
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName)) return;
            try
            {
                _setting.Load(fileName, true);
            }
            catch (Exception)
            {
                Reset();
            }
        }

        public void SaveData(string fileName)
        {
            _setting.Save(fileName);
        }

        /// <summary>
        /// The zoom level saved for a substrate and its scroll position; 0 when none was saved.
        /// </summary>
        public float GetSubstrateZoomLevel(string substrateId, out float xReference, out float yReference)
        {
            PropertyList p = _setting.GetItem(SECTION_PREFIX + substrateId);
            if (p == null)
            {
                xReference = yReference = 0;
                return 0;
            }
            xReference = p.GetFloatProperty(PROP_SCROLLX, 0);
            yReference = p.GetFloatProperty(PROP_SCROLLY, 0);
            return p.GetFloatProperty(PROP_ZOOM, 0);
        }

        public void SetSubstrateZoomLevel(string substrateId, float zoomLevel, float xReference, float yReference)
        {
            string id = SECTION_PREFIX + substrateId;
            PropertyList p = _setting.GetItem(id);
            if (p == null) p = _setting.AddItem(id);
            p.SetProperty(PROP_ZOOM, zoomLevel);
            p.SetProperty(PROP_SCROLLX, xReference);
            p.SetProperty(PROP_SCROLLY, yReference);
        }
    }
}

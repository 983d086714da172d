/*
 * Wraps one item that can be embedded into other text: either an ElementModel or a string
 * key/value pair, held as a plain object. Element and KeyValueData each return a neutral value
 * (null or an empty pair) when the wrapped object is the other kind. DataToEmbed gives the text to
 * insert, and ToString builds a one-line label for selection lists.
 */
using System;
using System.Collections.Generic;

namespace NorleRio.Orion.Model
{
    public class EmbedElementItem
    {
        public const string ASCII = @"\#x??;";

        /// <summary>
        /// Holds an ElementModel, a KeyValuePair&lt;string,string&gt; or null. The type is tested
        /// at each access rather than recorded.
        /// </summary>
        private object _element = null;

        public EmbedElementItem()
        {
            _element = null;
        }

        public EmbedElementItem(object element)
        {
            _element = element;
        }
        
        public ElementModel Element
        {
            get
            {
                return _element as ElementModel;
            }
        }

        public KeyValuePair<string, string>  KeyValueData
        {
            get
            {
                if (_element is KeyValuePair<string, string>)
                {
                    return (KeyValuePair<string, string>)_element;
                }
                else return new KeyValuePair<string, string>("", "");
            }
        }

        /// <summary>
        /// For an element, the text to insert is its embedded id string. Otherwise it is the pair's
        /// key, which is empty when the wrapped value is null or any other object.
        /// </summary>
        public string DataToEmbed
        {
            get
            {
                if (_element is ElementModel) return (_element as ElementModel).GetEmbeddedElementIdString();
                else return KeyValueData.Key;
            }
        }

        /// <summary>
        /// Returns an empty label for null, and also for a pair whose key is empty or for any
        /// object that is neither an element nor a pair.
        /// </summary>
        public override string ToString()
        {
            if (_element == null) 
            { 
                return string.Empty; 
            }
            else
            {
                string retVal = string.Empty;
                if (Element != null)
                {
                    string data = Element.GetDisplayData(Host.Settings.ElementDisplayFormat);
                    // Line breaks are shown as markers, so "\r\n" becomes "<CR><LF>" because "\n"
                    // is replaced first. The 50-character cut comes after this, so the markers
                    // count toward the limit.
                    data = data.Replace("\n", "<LF>").Replace("\r", "<CR>");
                    if (data.Length > 50) data = data.Substring(0, 50) + "...";
                    retVal = string.Format("{0} - {1}", Element.InfoName, data);
                }
                else
                {
                    string key = KeyValueData.Key;
                    if (!string.IsNullOrEmpty(key))
                    {
                        // Keys starting with {SYSID show the key plus " - value" when a value
                        // exists. {PROD}, matched in any case, shows a fixed label. Any other pair
                        // shows the value first, then the key.
                        if (key.StartsWith("{SYSID "))
                        {
                            retVal = key;
                            if (!string.IsNullOrEmpty(KeyValueData.Value))
                            {
                                retVal += " - " + KeyValueData.Value;
                            }
                        }
                        else if (key.Equals("{PROD}", StringComparison.OrdinalIgnoreCase))
                        {
                            retVal = key + " - Production Counter";
                        }
                        else
                        {
                            retVal = string.Format("{0} - {1}", KeyValueData.Value, KeyValueData.Key);
                        }
                    }
                }
                return retVal;
            }
        }
    }

}

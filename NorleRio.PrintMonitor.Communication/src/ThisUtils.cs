/*
 * Small shared helpers for this library: cached access to its resource strings, optional
 * formatting of those strings, and conversion of an object into a string array.
 */
using System.Resources;
using NorleRio.PrintMonitor.Communication.Properties;

namespace NorleRio.PrintMonitor.Communication
{
    internal static class ThisUtils
    {
        private static ResourceManager _resourceManager = null;

        /// <summary>
        /// The ResourceManager that maintain access to all resources used by this library.
        /// </summary>
        public static ResourceManager ThisResourceManager
        {
            // Resources.ResourceManager is fetched on first use and kept in the static field
            // afterwards.
            get
            {
                // Initialize the ResourceManager as the first step.
                if (_resourceManager == null) _resourceManager = Resources.ResourceManager;

                return _resourceManager;
            }
        }


        public static string GetResourceString(string name, params object[] args)
        {
            string rs = ThisResourceManager.GetString(name);

            // Formatting happens only with arguments and a non-empty resource; a missing name
            // yields null, and an empty string or a call with no arguments returns the raw text.
            if (args != null && args.Length > 0 && rs != null && rs.Length > 0)
            {
                return string.Format(rs, args);
            }

            return rs;
        }

        public static string[] ObjectToStrings(object obj)
        {
            string[] strArray = null;
            if (obj != null)
            {
                // A string[] is returned as the same array, any other non-null object becomes a
                // one-element array holding its ToString, and null stays null.
                if (obj is string[])
                {
                    strArray = obj as string[];
                }
                else
                {
                    strArray = new[] { obj.ToString() };
                }
            }

            return strArray;
        }
    }
}

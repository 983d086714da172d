/*
 * Reads this assembly's resource strings. ThisResourceManager creates a ResourceManager for the
 * Properties.Resources table on first use, and GetResourceString looks a name up in it and formats
 * it with any arguments.
 */
using System;
using System.Text;
using System.Reflection;
using System.Resources;

namespace NorleRio.TcpUtility.Communication
{
    internal static class ThisUtils
    {
        private static ResourceManager _resourceManager;
        public static ResourceManager ThisResourceManager
        {
            get
            {
                if (_resourceManager == null)
                {
                    _resourceManager = new ResourceManager("NorleRio.TcpUtility.Communication.Properties.Resources", Assembly.GetExecutingAssembly());
                }
                return _resourceManager;
            }
        }

        public static String GetResourceString(String name, params object[] args)
        {
            String format = ThisResourceManager.GetString(name);
            // Formatting happens only with at least one argument and a non-empty string, so a
            // missing name returns null, and "Port {0}" with 4000 gives "Port 4000".
            if (args != null && args.Length > 0 && format != null && format.Length > 0)
            {
                return String.Format(format, args);
            }
            else
            {
                return format;
            }
        }

        /// <summary>
        /// Null gives null, a string[] is returned as the same array, and any other object becomes
        /// a one-element array holding its ToString.
        /// </summary>
        public static string[] ObjectToStrings(object obj)
        {
            string[] values = null;
            if (obj != null)
            {
                if (obj is string[])
                {
                    values = obj as string[];
                }
                else
                {
                    values = new string[] { obj.ToString() };
                }
            }
            return values;
        }
    }
}

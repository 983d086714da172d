/*
 * Reads strings from the converter's resources through one ResourceManager that is fetched on
 * first use and then reused.
 */
using System.Resources;

namespace NorleRio.Orion.MessageConverter
{
    static class ThisUtils
    {
        private static ResourceManager _resourceManager = null;

        public static ResourceManager ThisResourceManager
        {
            get
            {
                // Fetched only on the first access; later reads return the cached manager.
                if (_resourceManager == null)
                    _resourceManager = NorleRio.Orion.MessageConverter.Properties.Resources.ResourceManager;
                return _resourceManager;
            }
        }

        /// <summary>
        /// Formats only with arguments and a non-empty string; a missing name gives null.
        /// </summary>
        public static string GetResourceString(string name, params object[] args)
        {
            string str = ThisResourceManager.GetString(name);
            // With "Size {0}" and one argument 5 this gives "Size 5"; with no arguments the braces
            // stay literal.
            if (args != null && args.Length > 0 && str != null && str.Length > 0)
                return string.Format(str, args);
            else
                return str;
        }
    }
}

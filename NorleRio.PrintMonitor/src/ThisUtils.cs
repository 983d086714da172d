/*
 * Gives access to the program's resource strings and images through one ResourceManager, fetched
 * once from Properties.Resources and cached.
 */
using System.Drawing;
using System.Resources;

namespace NorleRio.PrintMonitor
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
                    _resourceManager = Properties.Resources.ResourceManager;
                }
                return _resourceManager;
            }
        }
        /// <summary>
        /// Returns null for a missing name, as ResourceManager.GetString does. Formatting is
        /// applied only when arguments are given and the text is non-empty, so format placeholders
        /// stay literal when called without arguments.
        /// </summary>
        public static string GetResourceString(string name, params object[] args)
        {
            string str = ThisResourceManager.GetString(name);
            if (args != null && args.Length > 0 && str != null && str.Length > 0)
            {
                return string.Format(str, args);
            }
            return str;
        }
        /// <summary>
        /// Returns null when the name is missing or the resource is not an Image.
        /// </summary>
        public static Image GetResourceImage(string name)
        {
            object obj = ThisResourceManager.GetObject(name);
            if (obj != null && obj is Image)
            {
                return obj as Image;
            }
            return null;
        }
    }
}

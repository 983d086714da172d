/*
 * Loads strings and images from the project's resources through one cached resource manager,
 * formatting strings when arguments are given.
 */
using System.Text;
using System.Resources;
using System.Drawing;

namespace NorleRio.Orion.UIAutoDataServer
{
    internal static class ThisUtils
    {
        static ResourceManager _resourceManager = null;
        public static ResourceManager ThisResourceManager
        {
            get
            {
                // Fetched on first access and reused afterwards.
                if (_resourceManager == null) 
                {
                    _resourceManager = Properties.Resources.ResourceManager;
                }
                return _resourceManager; 
            }
        }

        public static string GetResourceString(string name, params object[] args)
        {
            string ret = ThisResourceManager.GetString(name);
            // Only formats when there are arguments and a non-empty string, so braces in an
            // argument-free string stay literal and a missing name returns null; e.g. "Row {0}"
            // with 3 gives "Row 3".
            if ((args != null) && (args.Length > 0) && (ret != null) && (ret.Length > 0))
            {
                return string.Format(ret, args);
            }
            else
                return ret;
        }

        public static Image GetResourceImage(string name)
        {
            object obj = ThisResourceManager.GetObject(name);
            // A resource that is not an Image yields null, as a missing one does.
            if ((obj != null) && (obj is Image))
                return obj as Image;
            else
                return null;
        }
    }
}

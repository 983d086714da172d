/*
 * Gives lazy, cached access to this project's resource manager and looks up strings and images by
 * name. Strings are run through string.Format only when arguments are given and the resource is
 * non-empty.
 */
using System.Resources;

namespace NorleRio.Orion.UIRESTApiServer
{
    static class ThisUtils
    {
        private static ResourceManager _resourceManager;
        public static ResourceManager ThisResourceManager
        {
            get
            {
                // Cached on first use, so later calls reuse the same manager.
                if (_resourceManager == null)
                {
                    _resourceManager = NorleRio.Orion.UIRESTApiServer.Properties.Resources.ResourceManager;
                }
                return _resourceManager;
            }
        }

        public static string GetResourceString(string name, params object[] args)
        {
            string resourceString = ThisResourceManager.GetString(name);

            // A missing key returns whatever GetString returns, unformatted, and a "{0}" string
            // with no arguments comes back literally.
            if ((args != null) && (args.Length > 0)
                && (resourceString != null) && (resourceString.Length > 0))
            {
                return string.Format(resourceString, args);
            }
            return resourceString;
        }

        public static System.Drawing.Image GetResourceImage(string name)
        {
            object obj = ThisResourceManager.GetObject(name);
            // A resource that exists but is not an image also yields null.
            if ((obj != null) && (obj is System.Drawing.Image)) return (obj as System.Drawing.Image);
            return null;
        }
    }
}

/*
 * Reads strings and images from the assembly's generated Resources class. The ResourceManager is
 * fetched lazily on first use and kept in a static field that every helper shares.
 * GetResourceString formats the text only when args are given and the string is non-empty.
 * ToResourceString lets a resource name call it as an extension method.
 */
using System.Text;
using System.Resources;
using System.Windows.Forms;

namespace NorleRio.Orion.UIDbMessageServer
{
    static class ThisUtils
    {
        private static ResourceManager _resourceManager = null;

        public static ResourceManager ThisResourceManager
        {
            get
            {
                if (_resourceManager == null)
                    _resourceManager = NorleRio.Orion.UIDbMessageServer.Properties.Resources.ResourceManager;
                return _resourceManager;
            }
        }
        public static string GetResourceString(string name, params object[] args)
        {
            string str = ThisResourceManager.GetString(name);
            // Otherwise the string is returned unformatted, and it is null when no resource has
            // that name.
            if (args != null && args.Length > 0 && str != null && str.Length > 0)
                return string.Format(str, args);
            else
                return str;
        }

        /// <summary>
        /// The resource string of this name, formatted with args (as GetResourceString).
        /// </summary>
        public static string ToResourceString(this string name, params object[] args)
        {
            return GetResourceString(name, args);
        }

        public static System.Drawing.Image GetResourceImage(string name)
        {
            object o = ThisResourceManager.GetObject(name);
            // A missing entry and an object that is not an Image both give null.
            if (o == null || !(o is System.Drawing.Image))
                return null;
            else
                return o as System.Drawing.Image;
        }
    }
}

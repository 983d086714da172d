using System;
using System.Resources;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Resource access for the Model assembly, in the form the other parts' ThisUtils use.
    /// </summary>
    internal static partial class ThisUtils
    {
        static ResourceManager _resourceManager = null;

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
        /// Formats only when arguments are given and the text is not empty; a missing key gives null.
        /// </summary>
        public static string GetResourceString(string name, params object[] args)
        {
            string ret = ThisResourceManager.GetString(name);
            if ((args != null) && (args.Length > 0) && (ret != null) && (ret.Length > 0))
            {
                return string.Format(ret, args);
            }
            return ret;
        }
    }
}

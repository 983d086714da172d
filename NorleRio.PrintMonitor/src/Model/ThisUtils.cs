/*
 * Static helpers that read the application's embedded resources and turn an object into a string
 * array. One ResourceManager is created on first use and then reused by both the string and the
 * image lookups.
 */
using System;
using System.Text;
using System.Reflection;
using System.Resources;
using System.Drawing;

namespace NorleRio.PrintMonitor.Model
{
    internal static class ThisUtils
    {
        #region Resourcemanager
        private static ResourceManager _resourceManager = null;
        public static ResourceManager ThisResourceManager
        {
            get
            {
                // Created on first access and cached for all later calls.
                if (_resourceManager == null)
                {
                    _resourceManager = new ResourceManager("NorleRio.PrintMonitor.Properties.Resources", Assembly.GetExecutingAssembly());
                }
                return _resourceManager;
            }
        }

        public static string GetResourceString(string name, params object[] args)
        {
            string format = ThisResourceManager.GetString(name);

            // Formatting happens only when args are given and the resource is non-empty: with
            // "Found {0}" and 3 the result is "Found 3", and without args it is "Found {0}" as
            // stored.
            if (null != args && args.Length > 0 && null != format && format.Length > 0)
            {
                return string.Format(format, args);
            }

            // ResourceManager.GetString returns null for an unknown name, so this can return null.
            return format;
        }

        public static Image GetResourceImage(string name)
        {
            object obj = ThisResourceManager.GetObject(name);

            // A missing name or a resource that is not an Image yields null.
            if (null != obj && obj is Image)
            {
                return obj as Image;
            }

            return null;
        }
        #endregion

        // Convert object to string array
        public static string[] ObjectToStrings(object obj)
        {
            // Null gives null, a string array is returned as is, and any other object becomes a
            // one-element array, for example 42 gives {"42"}.
            string[] value = null;

            if (obj != null)
            {
                if (obj is string[])
                    value = obj as string[];
                else
                    value = new string[] { obj.ToString() };
            }

            return value;
        }
    }

}

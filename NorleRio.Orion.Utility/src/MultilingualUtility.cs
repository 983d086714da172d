using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;

namespace NorleRio.Orion.Utility
{
    /// <summary>
    /// Looks up texts in the Properties.Resources of the assembly that asks, in the current UI
    /// language.
    /// </summary>
    public static class MultilingualUtility
    {
        private static Dictionary<Assembly, ResourceManager> _resourceManagers = new Dictionary<Assembly, ResourceManager>();

        /// <summary>
        /// Returns the text formatted with args, or null for a key the resources don't have.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetTextByKey(string key, params object[] args)
        {
            ResourceManager rm = GetResourceManager(Assembly.GetCallingAssembly());
            string str = rm.GetString(key);
            if (args != null && args.Length > 0 && str != null && str.Length > 0)
                return string.Format(str, args);
            else
                return str;
        }

        private static ResourceManager GetResourceManager(Assembly assembly)
        {
            lock (_resourceManagers)
            {
                ResourceManager rm;
                if (!_resourceManagers.TryGetValue(assembly, out rm))
                {
                    rm = new ResourceManager(assembly.GetName().Name + ".Properties.Resources", assembly);
                    _resourceManagers.Add(assembly, rm);
                }
                return rm;
            }
        }
    }
}

// Stand-in for MindFusion.Licensing (MindFusion Diagramming for WinForms). The stand-in has no
// licensed features: the manager keeps the strings it is given and never reads them.
using System.Collections.Generic;

namespace MindFusion.Licensing
{
    public static class LicenseManager
    {
        private static readonly List<string> _licenses = new List<string>();

        public static void AddLicense(string license)
        {
            lock (_licenses) _licenses.Add(license);
        }

        public static void Clear()
        {
            lock (_licenses) _licenses.Clear();
        }
    }
}

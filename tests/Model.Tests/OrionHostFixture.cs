using System;
using System.IO;
using NorleRio.Orion.Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorleRio.Orion.Model.Tests
{
    /// <summary>
    /// Starts Orion's Host the way MainForm does (root and language, settings, data) in the test's own
    /// installation (bin/Orion/Bin and its sibling folders), from a clean user state.
    /// </summary>
    public class OrionHostFixture
    {
        public OrionHostFixture()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string root = Directory.GetParent(bin.TrimEnd(Path.DirectorySeparatorChar)).FullName;
            foreach (string file in new[] { Host.APP_SETTING_FILE, Host.APP_LICENSEDATA_FILE })
                File.Delete(Path.Combine(bin, file));
            foreach (string folder in new[] { "PrintNode", "Temp" })
                if (Directory.Exists(Path.Combine(root, folder))) Directory.Delete(Path.Combine(root, folder), true);

            Host host = Host.GetInstance();
            host.LoadRootAndLanguageSettings();
            host.LoadAppSettings();
            host.CheckAppFilesAndFolders(null);
            host.LoadAppData(null, true);
        }
    }

    [CollectionDefinition("Orion host")]
    public class OrionHostCollection : ICollectionFixture<OrionHostFixture>
    {
    }
}

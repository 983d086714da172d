/*
 * Checks that importing print stations by Id writes only the chosen stations to the host's stored
 * list. Two stations are exported to a scratch file, and one of them is imported through the
 * host's manager. A second manager, built through its non-public constructor, then reloads the
 * list from disk. The imported station is removed afterwards so the other tests of the "Orion
 * host" collection see the station list as before.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NorleRio.Orion.Model;
using Xunit;

namespace NorleRio.Orion.Model.Tests
{
    [Collection("Orion host")]
    public class PrintNodeTests
    {
        [Fact]
        public void StationsImportedByIdAreKeptOnDisk()
        {
            List<PrintNodeModel> exported = new List<PrintNodeModel>();
            foreach (string name in new[] { "Line A", "Line B" })
            {
                PrintNodeModel node = new PrintNodeModel { Name = name, Width = 8, Height = 4, Depth = 2 };
                node.AddSubstrate(SubstrateSurfaceEnum.Front, 8, 4);
                exported.Add(node);
            }
            // The trailing slash matters because the file name is appended to the folder by plain
            // concatenation below.
            string folder = Path.Combine(Path.GetTempPath(), "orion-import-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(folder);
            PrintNodeManager.SaveData(exported, folder + "PrintNodes.Setting");

            // Only the first station of the file is picked.
            Host.PrintNodeManagerInstance.ImportPrintNodes(folder, new List<string> { exported[0].Id }, false);
            try
            {
                // What a restart reads back.
                PrintNodeManager restarted = (PrintNodeManager)Activator.CreateInstance(typeof(PrintNodeManager), true);
                restarted.Load(new List<PrinterModel>(), null);
                Assert.Equal("Line A", restarted.PrintNodes.Single(n => n.Id == exported[0].Id).Name);
                Assert.DoesNotContain(restarted.PrintNodes, n => n.Id == exported[1].Id);
            }
            finally
            {
                Host.PrintNodeManagerInstance.RemoveItem(Host.PrintNodeManagerInstance.GetItem(exported[0].Id));
            }
        }
    }
}

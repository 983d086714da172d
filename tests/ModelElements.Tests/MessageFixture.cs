/*
 * Starts the host once for the "Message" collection and gives every test in it the same print
 * station, built on one registered printer, plus helpers for new messages and the test font. The
 * constructor first deletes the settings and licence-data files beside the binaries and the
 * PrintNode and Temp folders beside the bin folder, so loading starts from defaults. The printer's
 * type is then derived from its serial number, its printheads are set up and it is registered, and
 * its first printhead is placed on a front substrate of the station.
 */
using System;
using System.IO;
using NorleRio.Orion.Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorleRio.Orion.Model.Tests
{
    /// <summary>
    /// Starts Orion's Host the way MainForm does in the test's own installation (bin/Orion/Bin and its
    /// sibling folders), whose printer font (Fonts/Native/LUC16.FNT, 16 dots) the elements take, and makes a
    /// print station with one CoPilot printhead (256 jets).
    /// </summary>
    public class MessageFixture
    {
        public const string FontFile = "LUC16.FNT";

        public PrintNodeModel PrintNode { get; private set; }
        /// <summary>
        /// Read through the station on each access, so it is the first printhead of the first
        /// substrate as the constructor added it.
        /// </summary>
        public PrintheadModel Printhead { get { return PrintNode.Substrates[0].Printheads[0]; } }

        public MessageFixture()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // The installation root is the parent of the bin folder; TrimEnd drops the trailing
            // separator so GetParent does not return the bin folder itself.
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

            PrinterModel printer = new PrinterModel();
            printer.Id = printer.SerialNo = "CP2401030";
            printer.PrinterType = PrinterModel.RetrievePrinterType(printer.SerialNo, null);
            printer.UpdatePrinterPrintheadJetsAndType(0, null);
            Host.PrinterManagerInstance.UpdateItem(printer, false);

            SubstrateModel substrate = new SubstrateModel(SubstrateSurfaceEnum.Front, "Front", 4.0, 1.0);
            substrate.AddPrinthead(printer.Printheads[0], 0.0, 0);
            PrintNode = new PrintNodeModel();
            PrintNode.Name = "Elements";
            PrintNode.Substrates.Add(substrate);
            PrintNode.SyncDimensionsFromSubstrate(substrate);
        }

        public MessageModel NewMessage(string name)
        {
            MessageModel message = new MessageModel();
            message.NewMessage(PrintNode, name);
            return message;
        }

        public FontData TestFont()
        {
            // Each call asks the font manager for the native font file at size 16.
            return Host.FontManagerInstance.CreateFontData(FontFile, FontTypeEnum.Native, 16);
        }
    }

    [CollectionDefinition("Message")]
    public class MessageCollection : ICollectionFixture<MessageFixture>
    {
    }
}

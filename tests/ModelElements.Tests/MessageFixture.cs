using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorleRio.Orion.Model.Tests
{
    /// <summary>
    /// Starts Orion's Host the way MainForm does in the test's own installation (bin/Orion/Bin and its
    /// sibling folders), with one printer font installed (Fonts/Fonts.Setting, a 16-dot native font), and
    /// makes a print station with one CoPilot printhead (256 jets).
    /// </summary>
    public class MessageFixture
    {
        public const string FontFile = "TEST16.FNT";

        public PrintNodeModel PrintNode { get; private set; }
        public PrintheadModel Printhead { get { return PrintNode.Substrates[0].Printheads[0]; } }

        public MessageFixture()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string root = Directory.GetParent(bin.TrimEnd(Path.DirectorySeparatorChar)).FullName;
            foreach (string file in new[] { Host.APP_SETTING_FILE, Host.APP_LICENSEDATA_FILE })
                File.Delete(Path.Combine(bin, file));
            foreach (string folder in new[] { "PrintNode", "Temp", "Fonts" })
                if (Directory.Exists(Path.Combine(root, folder))) Directory.Delete(Path.Combine(root, folder), true);
            InstallFont(Path.Combine(root, "Fonts"));

            Host host = Host.GetInstance();
            host.LoadRootAndLanguageSettings();
            host.LoadAppSettings();
            host.CheckAppFilesAndFolders(null);
            host.LoadAppData(null, true);
            BarcodeElementModel.InitializeBarcodeSettings(Host.BinFolder); // Host.LoadAppData does not start it yet (asked of the core, BUILD-NOTES)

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

        /// <summary>
        /// A printer font as the installation has them: Fonts.Setting naming the Native folder (and the TrueType
        /// section, the system's TrueType fonts through FreeType), and the
        /// font file (digits, capitals and a few signs drawn 16 dots high).
        /// </summary>
        private static void InstallFont(string fontsFolder)
        {
            Directory.CreateDirectory(Path.Combine(fontsFolder, "Native"));
            File.WriteAllText(Path.Combine(fontsFolder, FontManager.SETTING_FILE),
                "<setting><section id=\"Native\"><prop name=\"folder\" value=\"Native\" /><prop name=\"file\" value=\"*.FNT\" /></section>" +
                "<section id=\"TrueType\"><prop name=\"folder\" value=\"TrueType\" /><prop name=\"file\" value=\"*.ttf|*.ttc\" /></section></setting>");

            NativeFont font = new NativeFont();
            font.Initialize(null, 1, null);
            font.SetFontFaceName("Test");
            IList<CharacterDotMatrix> chars = font.GetCharacterDotMatrixList(0);
            using (Font gdiFont = new Font(FontFamily.GenericMonospace, 13, GraphicsUnit.Pixel))
            {
                foreach (char ch in "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ :/-.")
                {
                    using (Bitmap rgb = new Bitmap(10, 16, PixelFormat.Format24bppRgb))
                    {
                        using (Graphics g = Graphics.FromImage(rgb))
                        {
                            g.Clear(Color.White);
                            g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
                            g.DrawString(ch.ToString(), gdiFont, Brushes.Black, -1, 0);
                        }
                        using (Bitmap mono = MonoBitmapDotMatrixHelper.ConvertGrayscaleBitmapToBitmap1bpp(rgb, 128))
                        {
                            int scanWidth, scanHeight;
                            byte[] bits = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(mono, out scanWidth, out scanHeight, -1);
                            CharacterDotMatrix cdm = new CharacterDotMatrix();
                            cdm.Character = ch;
                            cdm.Width = 10;
                            cdm.Height = 16;
                            cdm.Advance = 10;
                            cdm.DotMatrix = MonoBitmapDotMatrixHelper.GetDotMatrixFromBitmapBits(bits, scanWidth, scanHeight, new Rectangle(0, 0, 10, 16));
                            chars.Add(cdm);
                        }
                    }
                }
            }
            font.SaveNativeFontToFile(Path.Combine(fontsFolder, "Native", FontFile), 0);
        }

        public MessageModel NewMessage(string name)
        {
            MessageModel message = new MessageModel();
            message.NewMessage(PrintNode, name);
            return message;
        }

        public FontData TestFont()
        {
            return Host.FontManagerInstance.CreateFontData(FontFile, FontTypeEnum.Native, 16);
        }
    }

    [CollectionDefinition("Message")]
    public class MessageCollection : ICollectionFixture<MessageFixture>
    {
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using NorleRio.Orion.Model;
using ModelPrinterManager = NorleRio.Orion.Model.PrinterManager;
using ModelPrinterModel = NorleRio.Orion.Model.PrinterModel;
using OrionPrintStationModel = NorleRio.Orion.Model.PrintNodeModel;
using OrionSubstrateModel = NorleRio.Orion.Model.SubstrateModel;
using FileIOUtility = NorleRio.Orion.Utility.FileIOUtility;
using PropertyList = NorleRio.Orion.Utility.PropertyList;
using PrinterModel = NorleRio.PrintMonitor.Model.PrinterModel;
using PrintStationModel = NorleRio.PrintMonitor.Model.PrintStationModel;
using ImagePrintDocAutoDataHelper = NorleRio.PrintMonitor.Model.ImagePrintDocAutoDataHelper;



namespace NorleRio.PrintMonitor
{
    static class OrionLib
    {
        public static string OrionMessageExtName
        {
            get
            {
                return ".orion";          
            }
        }
        
        /// <summary>
        /// The Lib version in NorleRio.Orion.Dll.
        /// </summary>
        /// <returns></returns>
        public static Version GetOrionLibVersion()
        {
            return typeof(NorleRio.Orion.MessageConverter.ZPLMessageConverter).Assembly.GetName().Version;            
        }

        public static string GetOrionProductName()
        {
            return "Orion";
        }
        
        /// <summary>
        /// Normally the .Net code will be executed from where the executable is located.
        /// If the executable is located in a folder with strong permission control system such as Windows 7/Vista,
        /// It may not be able to write to specific file or folder such as Config, Config_CoreTech, Languages.
        /// So when functions in Orion Lib is called, the executable folder needs to be set to the Orion Lib folder.
        /// </summary>
        /// <returns> The original exe folder.</returns>
        public static string SetCurrentDirectoryToOrionLibBin()
        {
            string oldFolder = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(OrionLibFolder);
            return oldFolder;
        }

        public static void Initialize(Form mainWindow, string appFolder, string language)
        {
            // Runs only once per process. After _orionHost is assigned below, later calls return
            // without doing anything, even if a load step threw, and a different language argument
            // is ignored; use SetLanguage instead.
            if (_orionHost == null)
            {
                OrionForceLogRunningStatus("Loading Orion module..." + appFolder);

                // The folder comes from the assembly running this code, not from the Orion
                // assembly, so this helper must sit beside the library files.
                string orionLibFile = System.Reflection.Assembly.GetExecutingAssembly().Location;
                FileInfo fileInfo = new FileInfo(orionLibFile);
                _orionLibFolder = FileIOUtility.NormalizeFolderName(fileInfo.DirectoryName);

                OrionForceLogRunningStatus("Orion file folder: " + _orionLibFolder);
                //This is to resolve the situation printmonitor is in the same folder as Orion.
                string oldFolder = SetCurrentDirectoryToOrionLibBin();
                // The finally block puts the working directory back even when a load step throws.
                try
                {
                    _orionHost = Host.GetInstance();
                    Host.RunningStatusLogEnabled = true;
                    Host.MainWindow = mainWindow;

                    _orionHost.LoadRootAndLanguageSettings();

                    _orionHost.LoadAppSettings();
                    Host.Settings.EnableSecurityMode = false;

                    _orionHost.LoadAppData(mainWindow, true);
                    OrionForceLogRunningStatus("Orion Lib Loaded OK.");
                    // This takes effect here because _orionHost has just been set.
                    SetLanguage(language);
                }
                finally
                {
                    if (!string.IsNullOrEmpty(oldFolder))
                    {
                        Directory.SetCurrentDirectory(oldFolder);
                    }
                }
            }
        }
        public static void SetLanguage(string lang)
        {
            if (_orionHost != null)
            {
                Host.Language = lang;
            }
        }
        public static IList<int> ZplDpiList
        {
            get
            {
                return Host.Settings.ZplDpiList;
            }
        }
        /// <summary>
        /// This function is mostly used to cleanup the work folder used by Orion lib.
        /// This function may be called before the PrintMonitor is closed.
        /// </summary>
        public static void Cleanup()
        {
            // This does nothing if Initialize never ran. The single catch swallows every failure,
            // so if an early step throws, the later deletions are skipped.
            if (_orionHost != null)
            {
                try
                {
                    FreeTypeAPI.CloseFreeType();

                    _orionHost.Cleanup();

                    string printerDefinitionFile = Host.PrintNodeStorageAgentInstance.GetPrinterDefinitionFile();
                    FileIOUtility.TryDeleteFile(printerDefinitionFile);

                    printerDefinitionFile = Host.PrintNodeStorageAgentInstance.GetPrintNodeDefintionFile();
                    FileIOUtility.TryDeleteFile(printerDefinitionFile);
                }
                catch { }
            }
        }
        public static void OrionForceLogRunningStatus(string log)
        {
            // This uses the static Host, so Initialize can log before _orionHost exists.
            Host.ForceLogRunningStatus(log, true);
        }

        //The folder where the Orion Lib is located.
        public static string OrionLibFolder
        {
            get
            {
                return _orionLibFolder;
            }
        }

        
     

        private static ModelPrinterModel AddPrinterToOrionPrinterManager(PrinterModel printer)
        {
            ModelPrinterManager printerManager = Host.PrinterManagerInstance;
            
            // Printers are keyed by serial number. An existing entry is returned as is, and its
            // IP, firmware and head count are not refreshed from the passed printer.
            ModelPrinterModel orionPrinter = printerManager.GetItem(printer.SerialNo);
            if (orionPrinter == null)
            {
                //Add the printer information into Orion data files.
                orionPrinter = new ModelPrinterModel();
                // Id and SerialNo both hold the serial number, matching the key used by GetItem
                // above.
                orionPrinter.Id = orionPrinter.SerialNo = printer.SerialNo;
                orionPrinter.FirmwareVersion = printer.FirmwareVersion;
                orionPrinter.Version = printer.Version;
                orionPrinter.PrettyName = printer.PrettyName;
                orionPrinter.IP = printer.IP;
                orionPrinter.Port = printer.Port;
                orionPrinter.MacAddress = printer.MacAddress;
                orionPrinter.PrinterTypeId = printer.PrinterType.Id;
                orionPrinter.PrinterType = Host.PrinterTypeManagerInstance.GetItem(printer.PrinterType.Id);
                orionPrinter.Jets = printer.PrintheadType.Jets;
                orionPrinter.IsVirtual = false;
                orionPrinter.IsTemporary = false;
                // CreatePrintNode adds this many heads from Printheads, so Printheads must have at
                // least Heads entries.
                orionPrinter.Heads = printer.GetMaxHeadCount();

                printerManager.UpdateItem(orionPrinter, false);
            }
            return orionPrinter;
        }
        /// <summary>
        /// This function adds printer information to the Orion printer db and add the print node information 
        /// with a ready-to-add-graphic-element substrate into the model.
        /// The normally the print node will have several heads, but those detailed information has not yet been
        /// added into the print node model yet. This print node is just a temporarily stage for printer info and print node.
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="width">The width of the substrate in the print station.</param>
        /// <param name="height">The length of the substrate in the print station.</param>
        /// <returns>Returns a PrinterNodeModel contains substrate ready to have image added.</returns>
        private static OrionPrintStationModel CreatePrintNode(PrinterModel printer, float width = 15.0f, float height = 10.0f)
        {
            ModelPrinterModel orionPrinter = AddPrinterToOrionPrinterManager(printer);

            #region Add printer node and substrate information.

            //We have to use inch for model unit, we don't support mm at this stage.
            OrionSubstrateModel substrate = new OrionSubstrateModel(SubstrateSurfaceEnum.Front, "Front", width, height);

            // Each head is added at offset 0.0, with its loop index as the head index.
            for (int i = 0; i < orionPrinter.Heads; i++)
            {
                //Use virtual orion printhead
                substrate.AddPrinthead(orionPrinter.Printheads[i], 0.0, i);
            }

            //Create the print node mainly to be used as a container for the substrate.
            OrionPrintStationModel printNode = new OrionPrintStationModel();
            printNode.Name = printer.SerialNo;

            //Make sure the print node has a big enough area for all heads and jets.
            printNode.Substrates.Add(substrate);

            // This must follow the Add so the node takes its size from a substrate it already
            // holds.
            printNode.SyncDimensionsFromSubstrate(substrate);
            
            #endregion
            
            
            return printNode;        
        }



        public static bool ConvertZPL(string zplFile, PrintStationModel printStation, 
            bool splitElement, bool keepAspect, MessageModel.LabelAlignmentEnum labelAlignment, string orionMessageFile,
            string logFile, IList<string> fontFiles)
        {
            // Only the first printer of the station is used for the conversion.
            PrinterModel printer = printStation.GetPrinter(0);
             
            ModelPrinterModel orionPrinter = AddPrinterToOrionPrinterManager(printer);
            
            OrionPrintStationModel orionPrintStation = CreatePrintNode(printer);

            #region Convert ZPL file.
            NorleRio.Orion.MessageConverter.ZPLMessageConverter converter = new NorleRio.Orion.MessageConverter.ZPLMessageConverter();
            // The converter runs with the library folder as the working directory. The finally
            // block restores the old one even if the conversion throws.
            string oldFolder = SetCurrentDirectoryToOrionLibBin();
            try
            {
                return converter.ConvertToFile(zplFile,

                    printStation.ZplHDpi, printStation.ZplVDpi,
                    
                    printStation.ZplOrientation,
                    
                    printStation.ZPLOriginalDpi,
                    printStation.ZplKeepAspect, printStation.ZplLabelWidth, printStation.ZplLabelHeight,
                    printStation.ZplGraylevelThreshold, printStation.ZplTint,
                    orionPrintStation, splitElement, true, labelAlignment, orionMessageFile, 
                    fontFiles, logFile, false);

            }

            finally
            {
                if (!string.IsNullOrEmpty(oldFolder))
                {
                    Directory.SetCurrentDirectory(oldFolder);
                }
            }
            #endregion
        }


        public static string GeneratePrinterFontFilename(string fontFilename)
        {
            var onlyFileName = FileIOUtility.GetFileNameFromFullPath(fontFilename);
            return FontData.GenerateFontFileNameForPrinter(onlyFileName);
        }

        public static bool CreateAutoDataMessage(PrinterModel printer, string orionMessageFile, 
            int xPos, int imageWidth, string[] imageFiles)
        {
            AddPrinterToOrionPrinterManager(printer);

            int maxHead = printer.GetMaxHeadCount();
            int jets = printer.PrintheadType.Jets;

            //Add a margin, round to 0.1 inch.
            float width = (float) Math.Round(((imageWidth + xPos + 20) * 1.0f/printer.PrintheadType.DpiX + 0.05f), 1);
            // Both sizes are in inches. A margin is added (20 dots in width, 64 in height), then
            // 0.05 is added before rounding to one decimal. Example: 128 jets, 2 heads, DpiY 300
            // gives (256 + 64) / 300 + 0.05 = 1.12, rounded to 1.1. Width: 1000 + 100 + 20 = 1120
            // at DpiX 300 gives 3.78, rounded to 3.8.
            float height = (float) Math.Round(((jets * maxHead + 64) * 1.0f/ printer.PrintheadType.DpiY + 0.05f), 1);

            OrionPrintStationModel orionPrintStation = CreatePrintNode(printer, width, height);

            #region Create new message.
            MessageModel orionMsg = new MessageModel();

            orionMsg.NewMessage(orionPrintStation, null, orionMessageFile);

            GraphicElementModel element = null;

            NorleRio.Orion.Model.MessageModel.PrinterData printerData = orionMsg.GetPrinterData(printer.SerialNo);

            NorleRio.Orion.Model.MessageModel.PrintheadData printheadData;

            // The loop runs to printer.Heads, while the substrate was sized by GetMaxHeadCount.
            // PrintheadData must hold at least printer.Heads entries.
            for (int head = 0; head < printer.Heads; head++)
            {
                printheadData = printerData.PrintheadData[head];
                element = new GraphicElementModel(printheadData);
                // This placeholder is kept when imageFiles is null, is shorter than the head
                // count, has an empty entry, or names a file that does not exist.
                string sourceFileName = Host.GraphicsFolder + "NotAvailable.bmp";
                if ((imageFiles != null)&&(head < imageFiles.Length)&&(!string.IsNullOrEmpty(imageFiles[head])))
                {
                    // The existence check is made on the unrotated file name, and that name is
                    // used instead of the one passed in.
                    var imageFileName =
                        ImagePrintDocAutoDataHelper.GetUnRotatedImageFileName(imageFiles[head]);
                    if (File.Exists(imageFileName))
                    {
                        sourceFileName = imageFileName;
                    }
                }
                
                element.SourceGraphicFileNameHint = sourceFileName;
                element.ElementType = ElementTypeEnum.Constant;
                //The index is counted from 1 to configuration count.
                element.AutoDataIndex = head+1;
                element.AutoDataLength = 100;
                //Offset the elements into the same region as the print head.
                element.Location = new Point(xPos, 0);
                // The graphic is one row per jet high, with no margin.
                element.GraphicSize = new Size(imageWidth, jets);
                printheadData.AddElement(element, false);
            }

            PropertyList props = new PropertyList();
            props.SetProperty("id", GetOrionProductName());
            props.SetProperty("version", GetOrionLibVersion());
            // The saved file carries the product name and library version as its id and version
            // properties.
            orionMsg.SaveMessage(orionMessageFile, true, true, props);
            orionMsg.Close();
            orionMsg = null;
            orionPrintStation = null;
            #endregion
            // This always returns true. Failures surface only as exceptions.
            return true;
        }

        public static bool CreateAutoDataGraphicForMessage(MessageModel.PrinterData printerData, int xPos, bool saveMessage)
        {
            MessageModel message = printerData.Message;
            
            GraphicElementModel element = null;
            for (int index = 0; index < printerData.PrintheadData.Count; index++)
            {
                MessageModel.PrintheadData printheadData = printerData.PrintheadData[index];
                var size = printheadData.GetSubstrateJetSize();
                // The width is reduced by xPos so the element, starting at xPos, ends at the jet
                // area's right edge. For example, width 2000 and xPos 100 gives an element
                // spanning 100 to 2000.
                size.Width = size.Width - xPos;
                element = new GraphicElementModel(printheadData);
                string sourceFileName = Host.GraphicsFolder + "NotAvailable.bmp";
                
                element.SourceGraphicFileNameHint = sourceFileName;
                element.ElementType = ElementTypeEnum.Constant;
                //The index is counted from 1 to configuration count.
                element.AutoDataIndex = index+1;
                element.AutoDataLength = 100;
                //Offset the elements into the same region as the print head.
                element.Location = new Point(xPos, 0);
                element.GraphicSize = size;
                printheadData.AddElement(element, false);
            }

            // When saveMessage is false, the message is left open and unsaved, and the caller must
            // save and close it.
            if (saveMessage)
            {
                PropertyList props = new PropertyList();
                props.SetProperty("id", GetOrionProductName());
                props.SetProperty("version", GetOrionLibVersion());
                // The message is written back to the file it was opened from.
                message.SaveMessage(message.MessageFileFullName, true, true, props);
                message.Close();
            }
            // This always returns true.
            return true;
        }



        #region private stuff

        /// <summary>
        /// The folder where the Orion Lib is located.
        /// </summary>
        private static string _orionLibFolder = string.Empty;

        /// <summary>
        /// The host class instance for Orion Lib.
        /// </summary>
        private static Host _orionHost = null;
        #endregion
    }
}

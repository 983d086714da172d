/*
 * Keeps one process-wide list of template models and fills it by extracting every *.TEMPLATE
 * archive in the product subfolders of a template folder, building a model from each archive's
 * Config.xml and copying its images out. Load must run first: it creates the list, and until then
 * SubstrateTypes is null and every other member throws. Ids are matched ignoring case when looking
 * up and replacing entries. ApplyUpdatedTemplates extracts the same archives again, reads each
 * one's substrate id, and copies printhead settings from the loaded template into the printers of
 * print nodes that use that template, then saves them and marks them for a forced update. Each
 * extracted temporary folder is deleted after its archive is handled, even when handling fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.IO;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.Model
{
    public static class TemplateManager
    {
        /// <summary>
        /// Null until the first Load; all static members share this one instance, and Load clears
        /// it rather than replacing it.
        /// </summary>
        private static List<TemplateModel> _list = null;
        public const string CONFIG_FILE_NAME = "Config.xml";
        public const string SETTING_FILE = "Templates.Setting";

        #region --- Property ---

        /// <summary>
        /// Returns the live list itself, so changes a caller makes to it change the manager's state
        /// directly.
        /// </summary>
        public static List<TemplateModel> SubstrateTypes
        {
            get
            {
                return _list;
            }
        }
        #endregion

        #region --- Methods ---

        /// <summary>
        /// Returns the item with specified id.
        /// </summary>
        public static TemplateModel GetItem(string id)
        {
            // Returns the first entry whose Id matches ignoring case, or null when none does.
            int index = GetItemIndex(id);
            if (index >= 0)
                return SubstrateTypes[index];
            return null;
        }

        /// <summary>
        /// Returns the index of the specified item.
        /// </summary>
        public static int GetItemIndex(string id)
        {
            // Linear scan where the first match wins; "abc" and "ABC" are the same id. A null id
            // matches nothing and gives -1, but an entry whose Id is null throws here.
            for (int i = 0; i < TemplateManager.SubstrateTypes.Count; i++)
            {
                if (TemplateManager.SubstrateTypes[i].Id.Equals(id, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Adds a new item.
        /// </summary>
        public static int AddItem(TemplateModel item)
        {
            // Duplicates are refused with -1 instead of being replaced; use UpdateItem to
            // overwrite.
            int index = GetItemIndex(item.Id);
            if (index < 0)
            {
                _list.Add(item);
                // IndexOf returns Count-1 unless an item equal to this one already sits earlier in
                // the list.
                return _list.IndexOf(item);
            }
            return -1;
        }

        /// <summary>
        /// Updates an item if it exists or adds a new item, otherwise
        /// </summary>
        public static int UpdateItem(TemplateModel item)
        {
            int index = GetItemIndex(item.Id);
            if (index >= 0)
            {
                // Inserting before the old entry and then removing it keeps the position: [A,B,C]
                // with B' at index 1 becomes [A,B',B,C], then [A,B',C].
                _list.Insert(index, item);
                _list.RemoveAt(index + 1);
            }
            else
            {
                _list.Add(item);
            }

            return _list.IndexOf(item);
        }

        /// <summary>
        /// Removes the specified item.
        /// </summary>
        public static bool RemoveItem(TemplateModel item)
        {
            // List.Remove drops only the first entry equal to item and returns false when there is
            // none.
            return _list.Remove(item);
        }

        /// <summary>
        /// Removes the specified item.
        /// </summary>
        public static bool RemoveItem(string id)
        {
            // Resolves the id with the case-insensitive lookup first, so the entry removed is the
            // first whose Id matches.
            TemplateModel item = GetItem(id);
            if (item != null)
                return RemoveItem(item);
            return false;
        }

        public static int AddTemplate(TemplateModel item)
        {
            // Uses the same replace-in-place logic as UpdateItem, but the existing entry is found
            // by comparing the new item's Substrate.Id with the stored Ids, not by comparing
            // item.Id.
            int index = GetItemIndex(item.Substrate.Id);
            if (index >= 0)
            {
                _list.Insert(index, item);
                _list.RemoveAt(index + 1);
            }
            else
            {
                _list.Add(item);
            }

            return _list.IndexOf(item);
        }

        public static void Clear()
        {
            _list.Clear();
        }

        public static void Load(string folderName)
        {
            // An empty string is rejected as well as null, and the exception names
            // "templateFolder" as the parameter.
            if (string.IsNullOrEmpty(folderName))
                throw new ArgumentNullException("templateFolder");

            string templateFolder = FileIOUtility.NormalizeFolderName(folderName);

            // The list is created on the first call and emptied on every call, so each Load
            // replaces all templates loaded before.
            if (_list == null)
                _list = new List<TemplateModel>();
            Clear();

            // With no template folder the loop below runs zero times, and the list stays empty
            // without an error.
            string[] folderNames = new string[] { };

            if (Directory.Exists(templateFolder))
            {
                folderNames = Directory.GetDirectories(templateFolder);
                // When the only subfolder is Images, the template folder itself is scanned as the
                // single product folder: "C:\T" holding only "C:\T\Images" scans "C:\T". The check
                // is an exact string comparison with Path.Combine on the normalized folder.
                if (folderNames.Length == 1)
                {
                    if (folderNames[0] == System.IO.Path.Combine(templateFolder, "Images"))
                        folderNames[0] = folderName;
                }
            }

            foreach (string productFolder in folderNames)
            {
                string settingFile = System.IO.Path.Combine(productFolder, TemplateManager.SETTING_FILE);
                // These defaults are used when the setting file is missing or has no section named
                // after the product folder.
                string version = "0";
                string timestamp = string.Empty;

                if (System.IO.File.Exists(settingFile))
                {
                    XmlSetting setting = new XmlSetting();
                    setting.Load(settingFile, true);
                    foreach (PropertyList section in setting.Sections)
                    {
                        // A section matches when its id equals the product folder's own name; if
                        // several match, the last one wins.
                        if (section.Id == System.IO.Path.GetFileName(productFolder))
                        {
                            version = section.GetProperty("Version");
                            timestamp = section.GetProperty("TimeStamp");
                        }
                    }
                }

                // Only the top level of the product folder is searched.
                string[] templateFiles = Directory.GetFiles(productFolder, "*.TEMPLATE");
                foreach (string templateFile in templateFiles)
                {
                    string tempFolder = null;

                    try
                    {
                        // Extraction sets tempFolder through ref. A failure throws out of Load
                        // entirely, leaving the list with only the templates added before this
                        // archive.
                        if (!PrintNodeManager.StorageAgent.ExtractMessageFiles(templateFile, ref tempFolder))
                            throw new Exception(string.Format("Failed to extract template file: {0}", templateFile));
                        string configFile = FileIOUtility.NormalizeFolderName(tempFolder) + TemplateManager.CONFIG_FILE_NAME;

                        TemplateModel item = new TemplateModel(configFile, templateFile, version, timestamp);

                        if (item != null)
                        {
                            string newFolder = item.Substrate.ImageFolderName;
                            if (!string.IsNullOrEmpty(newFolder))
                            {
                                FileIOUtility.CreateFolder(newFolder);
                            }
                            // Added under its substrate id, so a later archive with the same
                            // substrate id replaces this entry in place.
                            AddTemplate(item);
                            // Paths are built by plain string concatenation, so the folder strings
                            // need a trailing separator. The copy overwrites an image that already
                            // exists.
                            string file1 = tempFolder + item.Substrate.Image;
                            string file2 = newFolder + item.Substrate.Image;
                            System.IO.File.Copy(file1, file2, true);

                            for (int j = 0; j < item.Surfaces.Count; j++)
                            {
                                // Each surface's bitmap is copied the same way as the substrate
                                // image, also overwriting.
                                string file3 = tempFolder + item.Surfaces[j].SurfaceBmpFileName;
                                string file4 = newFolder + item.Surfaces[j].SurfaceBmpFileName;
                                System.IO.File.Copy(file3, file4, true);
                            }
                        }
                    }
                    finally
                    {
                        // Runs on success and failure alike; the null check covers an extraction
                        // that failed before setting the folder.
                        if (!string.IsNullOrEmpty(tempFolder))
                            FileIOUtility.DeleteFolder(tempFolder);
                    }
                }
            }
        }

        public static void ApplyUpdatedTemplates(string folderName, PrintNodeManager printNodeManager)
        {
            // Returns before checking any arguments, so a bad folder is not reported when the host
            // says no update is needed.
            if (!Host.NeedUpdateTemplatePrinterConfig()) return;


            if (string.IsNullOrEmpty(folderName))
                throw new ArgumentNullException("templateFolder");

            string templateFolder = FileIOUtility.NormalizeFolderName(folderName);

            // Requires a previous Load; the templates read from the archives are looked up in that
            // list.
            if (_list == null)
                throw new ArgumentNullException("templatesNotLoaded");

            // repair printnodes
            List<KeyValuePair<string, string>> repairItems = new List<KeyValuePair<string, string>>();
            // Collects a (node name, substrate id) pair for each print node whose substrate type
            // is a template, before any archive is opened.
            foreach (PrintNodeModel printNode in printNodeManager.PrintNodes)
            {
                PrintNodeModel item = printNode;
                if (item.SubstrateType.IsTemplate)
                    repairItems.Add(new KeyValuePair<string, string>(item.Name, item.SubstrateType.Id));
            }

            // With no template-based nodes, no archive is extracted.
            if (repairItems.Count > 0)
            {
                // identify the updated templates and apply printer configuration settings to printnodes
                string[] folderNames = Directory.GetDirectories(templateFolder);
                // Unlike Load there is no existence check, so a missing folder makes
                // GetDirectories throw DirectoryNotFoundException.
                if (folderNames.Length == 1)
                {
                    if (folderNames[0] == System.IO.Path.Combine(templateFolder, "Images"))
                        folderNames[0] = folderName;
                }

                foreach (string productFolder in folderNames)
                {
                    string[] templateFiles = Directory.GetFiles(productFolder, "*.TEMPLATE");
                    foreach (string templateFile in templateFiles)
                    {
                        string tempFolder = null;

                        try
                        {
                            if (!PrintNodeManager.StorageAgent.ExtractMessageFiles(templateFile, ref tempFolder))
                                throw new Exception(string.Format("Failed to extract template file: {0}", templateFile));
                            string configFile = FileIOUtility.NormalizeFolderName(tempFolder) + TemplateManager.CONFIG_FILE_NAME;

                            // Only the substrate element of Config.xml is parsed, and the first
                            // section's id is taken as this archive's substrate id.
                            XmlDocument doc = new XmlDocument();
                            doc.Load(configFile);
                            XmlNode node = doc.SelectSingleNode("/*/substrate");
                            XmlSetting sub = new XmlSetting();
                            sub.LoadXmlNode(node, true);
                            string substrateId = sub.Sections[0].Id;

                            foreach (KeyValuePair<string, string> repair in repairItems)
                            {
                                // Plain == is an ordinal, case-sensitive comparison, unlike the
                                // case-insensitive lookups used elsewhere in this class.
                                if (repair.Value == substrateId)
                                {
                                    // Each repair pair scans all print nodes again to find the
                                    // ones whose name matches.
                                    foreach (PrintNodeModel printNode in printNodeManager.PrintNodes)
                                    {
                                        PrintNodeModel item = printNode;
                                        if (item.Name == repair.Key)
                                        {
                                            List<PrinterModel> printers = item.GetPrinters();

                                            foreach (PrinterModel printer in printers)
                                            {
                                                string cfgFile = printer.GetConfigurationFile();
                                                PrinterConfigurationModel cfg = printer.Configuration;
                                                PropertyList sec = cfg.GetSection(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION);
                                                // The template data comes from the list built by
                                                // Load, looked up by the substrate id read from the
                                                // archive.
                                                TemplateModel templateModel = TemplateManager.GetItem(substrateId);
                                                // The shared keys are always taken from the first
                                                // printhead of the first printer on the first
                                                // surface, and the same values are written to every
                                                // printer of the node.
                                                sec.SetProperty("character_width", templateModel.Surfaces[0].Printers[0].Printheads[0].CharacterWidth);
                                                sec.SetProperty("dot_size", templateModel.Surfaces[0].Printers[0].Printheads[0].DotSize);
                                                sec.SetProperty("encoder_divider", templateModel.Surfaces[0].Printers[0].Printheads[0].EncoderDivider);
                                                sec.SetProperty("encoder_rotation_direction", templateModel.Surfaces[0].Printers[0].Printheads[0].EncoderRotationDirection);
                                                sec.SetProperty("encoder_timeout", templateModel.Surfaces[0].Printers[0].Printheads[0].EncoderTimeout);
                                                sec.SetProperty("print_clock_source", templateModel.Surfaces[0].Printers[0].Printheads[0].PrintClockSource);
                                                sec.SetProperty("repeat_trigger", templateModel.Surfaces[0].Printers[0].Printheads[0].RepeatTrigger);
                                                sec.SetProperty("speed", templateModel.Surfaces[0].Printers[0].Printheads[0].Speed);
                                                sec.SetProperty("track_encoder_direction", templateModel.Surfaces[0].Printers[0].Printheads[0].TrackEncoderDirection);
                                                // Head-specific keys depend on the Index of the
                                                // printer's first printhead: 1 reads surface 0 and
                                                // writes "_head1" keys, 2 reads surface 1 and writes
                                                // "_head2" keys, and any other value gets only the
                                                // shared keys.
                                                if (printer.Printheads[0].Index == 1)
                                                {
                                                    sec.SetProperty("conveyor_direction_head1", templateModel.Surfaces[0].Printers[0].Printheads[0].ConveyorDirection);
                                                    sec.SetProperty("distance_to_trigger_head1", templateModel.Surfaces[0].Printers[0].Printheads[0].DistanceToTrigger);
                                                    sec.SetProperty("head_spacing_head1", templateModel.Surfaces[0].Printers[0].Printheads[0].HeadSpacing);
                                                    sec.SetProperty("spit_mode_enable_head1", templateModel.Surfaces[0].Printers[0].Printheads[0].SpitMode);
                                                    sec.SetProperty("spit_quantity_head1", templateModel.Surfaces[0].Printers[0].Printheads[0].SpitQuantity);
                                                    sec.SetProperty("spit_period_head1", templateModel.Surfaces[0].Printers[0].Printheads[0].SpitPeriod);
                                                    sec.SetProperty("spit_delay_head1", templateModel.Surfaces[0].Printers[0].Printheads[0].SpitDelay);
                                                    sec.SetProperty("spit_timeout_head1", templateModel.Surfaces[0].Printers[0].Printheads[0].SpitTimeout);
                                                }
                                                else if (printer.Printheads[0].Index == 2)
                                                {
                                                    sec.SetProperty("conveyor_direction_head2", templateModel.Surfaces[1].Printers[0].Printheads[0].ConveyorDirection);
                                                    sec.SetProperty("distance_to_trigger_head2", templateModel.Surfaces[1].Printers[0].Printheads[0].DistanceToTrigger);
                                                    sec.SetProperty("head_spacing_head2", templateModel.Surfaces[1].Printers[0].Printheads[0].HeadSpacing);
                                                    sec.SetProperty("spit_mode_enable_head2", templateModel.Surfaces[1].Printers[0].Printheads[0].SpitMode);
                                                    sec.SetProperty("spit_quantity_head2", templateModel.Surfaces[1].Printers[0].Printheads[0].SpitQuantity);
                                                    sec.SetProperty("spit_period_head2", templateModel.Surfaces[1].Printers[0].Printheads[0].SpitPeriod);
                                                    sec.SetProperty("spit_delay_head2", templateModel.Surfaces[1].Printers[0].Printheads[0].SpitDelay);
                                                    sec.SetProperty("spit_timeout_head2", templateModel.Surfaces[1].Printers[0].Printheads[0].SpitTimeout);
                                                }

                                                // Save failures of every kind are swallowed, so the
                                                // modified-status flags below are still set.
                                                try
                                                {
                                                    printer.Save();
                                                }
                                                catch (OperationAbortedException)
                                                {
                                                }
                                                catch (Exception)
                                                {
                                                }

                                                // The forced-update status is set both on the
                                                // configuration file and on the in-memory
                                                // configuration object.
                                                PrinterConfigurationModel.SetConfigFileModifiedStatus(cfgFile, PrinterConfigurationModel.ModifiedStatusEnum.ForceUpdate);
                                                printer.Configuration.SetConfigModifiedStatus(PrinterConfigurationModel.ModifiedStatusEnum.ForceUpdate);

                                            }
                                        }
                                    }
                                }
                            }
                        }
                        finally
                        {
                            // Removes this archive's extraction folder whether or not the printers
                            // were updated.
                            if (!string.IsNullOrEmpty(tempFolder))
                                FileIOUtility.DeleteFolder(tempFolder);
                        }
                    }
                }
            }
        }

        #endregion
    }
}

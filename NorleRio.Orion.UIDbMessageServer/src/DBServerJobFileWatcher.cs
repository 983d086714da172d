using System;
using System.Collections.Generic;
using System.IO;

using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIDbMessageServer
{
    /// <summary>
    /// One folder watched by the DB message server for job files: the files named by
    /// FileNamePattern that appear in Folder are requests for the printers in PrinterSNs (or for
    /// the printer each line names, when the manager's PrinterInFile is set).
    /// </summary>
    public class DBServerJobFileWatcher
    {
        private const char PRINTER_SN_SEPARATOR = ',';

        public DBServerJobFileWatcher()
        {
            Folder = string.Empty;
            FileNamePattern = "*.*";
            PrinterSNs = string.Empty;
            Enabled = true;
        }

        public string Folder { get; set; }

        public string FileNamePattern { get; set; }

        /// <summary>
        /// Serial numbers separated by ',', as PrinterSNListToString writes them.
        /// </summary>
        public string PrinterSNs { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// Splits on ',' or ';' and drops blank entries; an empty text gives an empty list.
        /// </summary>
        public static IList<string> PrinterSNStringToList(string printerSNs)
        {
            List<string> list = new List<string>();
            if (!string.IsNullOrEmpty(printerSNs))
            {
                foreach (string sn in printerSNs.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (sn.Trim().Length > 0) list.Add(sn.Trim());
                }
            }
            return list;
        }

        public static string PrinterSNListToString(IList<string> printerSNs)
        {
            if (printerSNs == null) return string.Empty;
            return string.Join(PRINTER_SN_SEPARATOR.ToString(), printerSNs);
        }

        /// <summary>
        /// Throws when the folder is not given or does not exist.
        /// </summary>
        public static void ValidateJobFileFolder(string folder)
        {
            if (string.IsNullOrEmpty(folder))
            {
                throw new Exception("Job file folder is not specified.");
            }
            if (!Directory.Exists(folder))
            {
                throw new Exception("Job file folder does not exist - " + folder);
            }
        }

        public void LoadData(PropertyList props)
        {
            Folder = props.GetProperty("Folder", string.Empty);
            FileNamePattern = props.GetProperty("FileNamePattern", "*.*");
            PrinterSNs = props.GetProperty("PrinterSNs", string.Empty);
            Enabled = props.GetBoolProperty("Enabled", true);
        }

        public void SaveData(PropertyList props)
        {
            props.SetProperty("Folder", Folder);
            props.SetProperty("FileNamePattern", FileNamePattern);
            props.SetProperty("PrinterSNs", PrinterSNs);
            props.SetProperty("Enabled", Enabled);
        }
    }
}

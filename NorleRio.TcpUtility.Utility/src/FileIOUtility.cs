/*
 * Static helpers for path string handling, copying, moving and deleting files and folders, writing
 * bitmaps and text, showing WinForms file and folder dialogs, and querying hardware through WMI.
 * Some file operations come in pairs: one method throws on failure, and a Try wrapper swallows
 * every exception and returns a flag. Deleting and copying first clear read-only, hidden or system
 * attributes through MakeFileAttributeWritable so those flags do not block the operation. Folder
 * normalization and path splitting use the backslash, while the FTP helper and the default for
 * concatenation use forward slashes. USB drive discovery walks WMI associations from physical disk
 * to partition to logical disk.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Management;

namespace NorleRio.TcpUtility.Utility
{
    /// <summary>
    /// File I/O helper class to simplify the use of most IO related utility and to provide more testability
    /// </summary>
    public class FileIOUtility
    {
        #region File System Manipulation Translation/Normalization

        /// <summary>
        /// Ensures a trailing separator so callers can append a file name directly, e.g. "C:\Data"
        /// becomes "C:\Data\"; an existing '\' or '/' is kept, and null or empty input is returned
        /// unchanged.
        /// </summary>
        public static string NormalizeFolderName(string folderName)
        {
            if (folderName != null && folderName.Length > 0 && folderName[folderName.Length - 1] != '\\' && folderName[folderName.Length - 1] != '/')
            {
                return folderName + '\\'; // add the missing '\'
            }

            return folderName;
        }

        /// <summary>
        /// Converts every backslash to '/' and forces one leading and one trailing slash, e.g.
        /// "in\sub" becomes "/in/sub/" and an empty string becomes "/".
        /// </summary>
        public static string NormalizeFtpFolderName(string folderName)
        {
            StringBuilder sb = new StringBuilder(folderName);
            sb.Replace("\\", "/");

            if (!sb.ToString().StartsWith("/"))
            {
                sb.Insert(0, "/");
            }

            if (!sb.ToString().EndsWith("/"))
            {
                sb.Append("/");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Splits only on the last backslash and keeps it, so "C:\a\b.txt" gives "C:\a\"; a path
        /// using only '/' gives an empty string, and null input gives null.
        /// </summary>
        public static string GetPathNameFromFullPath(string fullPathFileName)
        {
            string pathName = null;

            if (null != fullPathFileName)
            {
                int pos = fullPathFileName.LastIndexOf("\\");
                if (pos >= 0)
                {
                    pathName = fullPathFileName.Substring(0, pos + 1);
                }
                else
                {
                    pathName = string.Empty;
                }
            }

            return pathName;
        }

        public static string GetFileNameFromFullPath(string fullPathFileName)
        {
            return Path.GetFileName(fullPathFileName);
        }

        /// <summary>
        /// FileInfo.Extension includes the leading dot, e.g. ".txt", and is empty when the name has
        /// none.
        /// </summary>
        public static string GetFileExtensionName(string fileName)
        {
            FileInfo fi = new FileInfo(fileName);

            return fi.Extension;
        }

        public static string GetFileNameWithoutExtensionFromFullPath(string fullPathFileName)
        {
            return Path.GetFileNameWithoutExtension(fullPathFileName);
        }

        /// <summary>
        /// Rejects the listed separator and wildcard characters and any character from 128 to 255,
        /// e.g. 'é' (233); characters above 255 are not rejected by this check.
        /// </summary>
        public static bool IsValidFileName(string name)
        {
            string invalidString = "\\/:*\"?<>|";
            foreach (char c in name)
            {
                if ((c >= 128 && c <= 255) || invalidString.IndexOf(c) >= 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Accepts only a path that is already fully qualified: GetFullPath must return it
        /// unchanged, so relative paths or ones containing ".." return false, and the drive must
        /// report ready. Any exception along the way also yields false.
        /// </summary>
        public static bool IsValidPath(string path)
        {
            // check invalid characters in path
            try
            {
                string pathPart = Path.GetFullPath(path);

                if (pathPart == path)
                {
                    DriveInfo di = new DriveInfo(pathPart);

                    if (di.IsReady)
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Returns false instead of throwing on any failure. MoveTo fails when the destination
        /// already exists, which is why RenameFile and RenameToBakFile delete the target first.
        /// </summary>
        public static bool MoveFile(string sourceFile, string destinationFile)
        {
            try
            {
                FileInfo fi = new FileInfo(sourceFile);
                fi.MoveTo(destinationFile);
                return true;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Errors are swallowed, so this never throws. When any of the three flags is set, the
        /// whole attribute set is replaced with Archive, so other attributes on the file are
        /// dropped as well.
        /// </summary>
        public static void MakeFileAttributeWritable(string file)
        {
            try
            {
                FileInfo fi = new FileInfo(file);
                if (fi.Exists)
                {
                    if ((fi.Attributes & FileAttributes.ReadOnly) != 0 ||
                        (fi.Attributes & FileAttributes.System) != 0 ||
                        (fi.Attributes & FileAttributes.Hidden) != 0)
                    {
                        fi.Attributes = FileAttributes.Archive;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A missing file is a no-op. Attributes are cleared first so a read-only file can be
        /// removed; a failure in Delete propagates to the caller.
        /// </summary>
        public static void DeleteFile(string file)
        {
            FileInfo fi = new FileInfo(file);
            if (fi.Exists)
            {
                MakeFileAttributeWritable(file);
                fi.Delete();
            }
        }

        /// <summary>
        /// Returns true both after a deletion and when the file never existed; it returns false
        /// only when an exception was raised.
        /// </summary>
        public static bool TryDeleteFile(string file)
        {
            try
            {
                DeleteFile(file);
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Success means that no exception occurred and that the destination exists afterwards.
        /// </summary>
        public static bool TrySafeCopyFile(string sourceFile, string destinationFile)
        {
            try
            {
                SafeCopyFile(sourceFile, destinationFile);
                return File.Exists(destinationFile);
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Creates the destination folder when missing, including parent folders. When the folder
        /// already exists, an old destination file has its flags cleared so the overwriting copy is
        /// not blocked by a read-only target.
        /// </summary>
        public static void SafeCopyFile(string sourceFile, string destinationFile)
        {
            FileInfo sourceInfo = new FileInfo(sourceFile);
            FileInfo destinationInfo = new FileInfo(destinationFile);

            DirectoryInfo di = destinationInfo.Directory;
            if (!di.Exists)
            {
                di.Create();
            }
            else
            {
                MakeFileAttributeWritable(destinationFile);
            }

            sourceInfo.CopyTo(destinationFile, true);
            // CopyTo carries the source attributes over, so they are cleared again on the new
            // copy.
            MakeFileAttributeWritable(destinationFile);
        }

        /// <summary>
        /// "data.xml" is moved to "data.xml.bak", replacing any earlier backup; null or empty input
        /// returns false without touching the disk.
        /// </summary>
        public static bool RenameToBakFile(string sourceFile)
        {
            if (sourceFile != null && sourceFile.Length > 0)
            {
                string dstFileName = sourceFile + ".bak";
                TryDeleteFile(dstFileName);

                return MoveFile(sourceFile, dstFileName);
            }

            return false;
        }

        public static bool RenameFile(string sourceFile, string targetFile)
        {
            if (sourceFile != null && sourceFile.Length > 0)
            {
                TryDeleteFile(targetFile);

                return MoveFile(sourceFile, targetFile);
            }
            return false;
        }

        /// <summary>
        /// A separator is added only when both parts are non-empty and the path does not already
        /// end in '\' or '/'. For example, ("C:\dir", "a.txt") gives "C:\dir/a.txt" with the
        /// default slash, and an empty or null path returns just the file name.
        /// </summary>
        public static string ConcatPathAndFileName(string path, string filename, string slash = "/")
        {
            StringBuilder sb = new StringBuilder(path);
            if (sb.Length > 0 && filename != null && filename != string.Empty && path[path.Length - 1] != '\\' && path[path.Length - 1] != '/')
            {
                sb.Append(slash);
            }

            sb.Append(filename);
            return sb.ToString();
        }

        /// <summary>
        /// Create also builds any missing parent folders. The method returns true when the folder
        /// already exists and false on any exception.
        /// </summary>
        public static bool CreateFolder(string path)
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(path);
                if (!di.Exists)
                {
                    di.Create();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Recursive fallback deletion: each entry's attributes are reset to Normal before it is
        /// deleted, and a directory's children are deleted before the directory itself, because a
        /// non-recursive Delete needs an empty directory.
        /// </summary>
        private static void DeleteFileSystemInfo(FileSystemInfo fsi)
        {
            fsi.Attributes = FileAttributes.Normal;
            var di = fsi as DirectoryInfo;

            if (di != null)
            {
                foreach (var dirInfo in di.GetFileSystemInfos())
                    DeleteFileSystemInfo(dirInfo);
            }

            fsi.Delete();
        }

        /// <summary>
        /// A folder that does not exist counts as success.
        /// </summary>
        public static bool DeleteFolder(string path)
        {
            DirectoryInfo di = new DirectoryInfo(path);
            try
            {
                if (di.Exists)
                {
                    try
                    {
                        // Resetting the folder's own attributes is best effort; a failure here
                        // still lets the recursive delete be attempted.
                        di.Attributes = FileAttributes.Directory;
                    }
                    catch
                    { }
                    // A recursive delete can fail on read-only entries inside the tree, which
                    // sends control to the per-entry walk below.
                    di.Delete(true);
                }
                return true;
            }
            catch
            {
                try
                {
                    DeleteFileSystemInfo(di);
                    return true;
                }
                catch
                { }

                return false;
            }
        }

        /// <summary>
        /// validate file name with all non-ASCII (within range from 32 to 127) are substitute with '_'
        /// </summary>
        public static string ValidatePathNameWithOnlyAscii(string rawFileName, char invalidCharReplacement = '_')
        {
            // The standard invalid path characters are replaced first, and then any remaining
            // control character or character above 127 is replaced, e.g. "résumé" becomes
            // "r_sum_".
            StringBuilder retSb = new StringBuilder(ValidatePathName(rawFileName, invalidCharReplacement));

            for (int i = 0; i < retSb.Length; i++)
            {
                if (retSb[i] < 32 || retSb[i] > 127)
                {
                    retSb[i] = invalidCharReplacement;
                }
            }

            return retSb.ToString();
        }

        /// <summary>
        /// Only the characters from Path.GetInvalidPathChars are replaced. Separators such as '\'
        /// and '/' are not in that set, so the result can still contain them.
        /// </summary>
        public static string ValidatePathName(string rawPathName, char invalidCharReplacement = '_')
        {
            StringBuilder retSb = new StringBuilder(rawPathName);

            char[] invalidChars = Path.GetInvalidPathChars();
            for (int i = 0; i < invalidChars.Length; i++)
            {
                retSb.Replace(invalidChars[i], invalidCharReplacement);
            }

            return retSb.ToString();
        }

        /// <summary>
        /// Returns only the file name, not the full path. For example, if "report.txt" and
        /// "report1.txt" already exist in the folder, the loop yields "report2.txt". The counter is
        /// appended directly to the name with no separator.
        /// </summary>
        public static string GenerateUniqueFileNameInFolder(string sourceFileName, string targetFolder, bool asciiNameOnly)
        {
            string normalizedTargetFolder = NormalizeFolderName(targetFolder);
            string fileName = GetFileNameWithoutExtensionFromFullPath(sourceFileName);
            string fileExt = GetFileExtensionName(sourceFileName);
            if (asciiNameOnly)
            {
                fileName = ValidatePathNameWithOnlyAscii(fileName, '_');
                fileExt = ValidatePathNameWithOnlyAscii(fileExt, '_');
            }

            int i = 1;
            string retFileName = fileName + fileExt;
            // Loops until a free name is found; no upper bound is placed on the counter.
            while (File.Exists(normalizedTargetFolder + retFileName))
            {
                retFileName = fileName + i + fileExt;
                ++i;
            }

            return retFileName;
        }

        /// <summary>
        /// Directory.GetFiles returns full paths built from the folder argument, so keep entries
        /// must be full paths in the same form; they are compared without regard to case. A null
        /// keep list deletes every matched file.
        /// </summary>
        public static void DeleteAllFilesInFolderExcept(string folder, IEnumerable<string> filesToKeep, string searchPattern = null)
        {
            if (Directory.Exists(folder))
            {
                string[] files;
                if (searchPattern != null && searchPattern != string.Empty)
                {
                    files = Directory.GetFiles(folder, searchPattern);
                }
                else
                {
                    files = Directory.GetFiles(folder);
                }

                // First pass blanks out kept entries in place, so the second pass can skip them
                // without building another list.
                for (int i = 0; i < files.Length; i++)
                {

                    if (filesToKeep != null)
                    {
                        foreach (string keepFile in filesToKeep)
                        {
                            if (files[i].Equals(keepFile, StringComparison.OrdinalIgnoreCase))
                            {
                                files[i] = string.Empty;
                                break;
                            }
                        }
                    }
                }

                foreach (string file in files)
                {
                    if (file != string.Empty)
                    {
                        // Failures are ignored per file, so one locked file does not stop the
                        // remaining deletions.
                        TryDeleteFile(file);
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the single name into a one-element array for the overload below.
        /// </summary>
        public static void DeleteAllSubFolderExcept(string folder, string subFolderToKeep, string searchPattern = null)
        {
            DeleteAllSubFolderExcept(folder, new string[] { subFolderToKeep }, searchPattern);
        }

        public static void DeleteAllSubFolderExcept(string folder, IEnumerable<string> subFoldersToKeep, string searchPattern = null)
        {
            if (Directory.Exists(folder))
            {
                string[] subFolders = null;
                if (searchPattern != null && searchPattern != string.Empty)
                {
                    subFolders = Directory.GetDirectories(folder, searchPattern);
                }
                else
                {
                    subFolders = Directory.GetDirectories(folder);
                }
                
                for (int i = 0; i < subFolders.Length; i++)
                {
                    foreach (string keepFolder in subFoldersToKeep)
                    {
                        // Each found subfolder gains a trailing backslash before comparison, so a
                        // keep entry matches only as a full path ending in '\', e.g.
                        // "C:\root\keep\".
                        if (NormalizeFolderName(subFolders[i]).Equals(keepFolder, StringComparison.OrdinalIgnoreCase))
                        {
                            subFolders[i] = string.Empty;
                            break;
                        }
                    }
                }

                foreach (string folderToDelete in subFolders)
                {
                    if (folderToDelete != string.Empty)
                    {
                        // Failures are not reported, because DeleteFolder's result is discarded.
                        DeleteFolder(folderToDelete);
                    }
                }
            }
        }

        /// <summary>
        /// Delegates to the nested WMI searcher; only drives that answered a volume label query are
        /// returned.
        /// </summary>
        public static List<DriveInfo> GetAvailableExternalUSBDrives()
        {
            return FileIOUtility.USBDriveSearcher.GetAvailableUSBDrives();
        }

        #endregion File System Manipulation Translation/Normalization

        #region File Data Read/Write

        public static void SaveBitmapFile(Bitmap bitmap, string fileName, ImageFormat format)
        {
            // The folder part is taken with backslash splitting, so a name without '\' is written
            // relative to the current directory and no folder is created.
            string pathName = GetPathNameFromFullPath(fileName);
            if (pathName != null && pathName != string.Empty)
            {
                if (!Directory.Exists(pathName))
                {
                    Directory.CreateDirectory(pathName);
                }
            }

            // OpenOrCreate followed by SetLength(0) truncates an existing file, so bytes from a
            // longer earlier image do not remain after the new data.
            using (FileStream fs = new FileStream(fileName, FileMode.OpenOrCreate))
            {
                fs.SetLength(0);

                bitmap.Save(fs, format);
                fs.Flush();
                fs.Close();
                fs.Dispose();
            }
        }

        public static Bitmap LoadBitmapFromFile(string imageFile)
        {
            Bitmap bitmapToReturn = null;

            // Returns null both when the file is missing and when it cannot be decoded.
            if (File.Exists(imageFile))
            {
                FileStream fs = null;
                try
                {

                    fs = new FileStream(imageFile, FileMode.Open, FileAccess.Read);
                    if (fs != null)
                    {
                        // The stream-backed Bitmap is copied so the result outlives the stream
                        // closed in finally; any load failure is swallowed and null is returned.
                        using (Bitmap loadedBitmap = new Bitmap(fs))
                        {
                            bitmapToReturn = new Bitmap(loadedBitmap);
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Close();
                        fs.Dispose();
                    }
                }
            }

            return bitmapToReturn;
        }

        /// <summary>
        /// Writes UTF-16 little-endian text: the two bytes form the byte order mark matching
        /// Encoding.Unicode, whose GetBytes does not emit one. Existing content is truncated first,
        /// and any exception, including null text, returns false.
        /// </summary>
        public static bool SaveTextFile(string textData, string fileName)
        {
            FileStream fs = null;
            try
            {
                fs = new FileStream(fileName, FileMode.OpenOrCreate);

                fs.SetLength(0);
                fs.WriteByte(0xFF);
                fs.WriteByte(0xFE);

                byte[] contentData = Encoding.Unicode.GetBytes(textData);

                fs.Write(contentData, 0, contentData.Length);
                fs.Close();
                fs.Dispose();
                return true;
            }
            catch
            {
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }
            }
            return false;
        }

        /// <summary>
        /// Creates a metafile on disk referenced to the screen device context and fills its whole
        /// width by height pixel rectangle with solid black.
        /// </summary>
        public static void CreateVerticalLineMetaFile(string file, int width, int height)
        {
            Graphics screenGraphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero);
            Rectangle recMetaRect = new Rectangle(0, 0, width, height);
            // The device context from GetHdc stays held until ReleaseHdc below; the metafile and
            // its Graphics are disposed first, which finishes writing the file.
            Metafile metafile = new Metafile(file, screenGraphics.GetHdc(), recMetaRect, MetafileFrameUnit.Pixel);

            Graphics gp = Graphics.FromImage(metafile);
            SolidBrush sbrush = new SolidBrush(Color.Black);
            gp.FillRectangle(sbrush, recMetaRect);

            gp.Flush();
            gp.Dispose();
            metafile.Dispose();
            screenGraphics.ReleaseHdc();
            screenGraphics.Dispose();
        }

        #endregion File Data Read/Write

        #region File Dialog for FileOpen/FileSave/BrowseFolder

        /// <summary>
        /// Returns the chosen full path, or null when the user cancels. An empty extension or title
        /// leaves the dialog's default; the dialog asks before overwriting an existing file.
        /// </summary>
        public static string SaveAsFileDialog(IWin32Window ownerWindow, string filter, string initialDirectory, string initialFilename, string defaultExt = null, string title = null)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = filter;
            saveFileDialog.InitialDirectory = initialDirectory;
            saveFileDialog.FileName = initialFilename;
            if (null != defaultExt && defaultExt != string.Empty)
            {
                saveFileDialog.DefaultExt = defaultExt;
            }
            if (null != title && title != string.Empty)
            {
                saveFileDialog.Title = title;
            }

            saveFileDialog.CheckPathExists = true;
            saveFileDialog.OverwritePrompt = true;
            saveFileDialog.ValidateNames = true;

            string fileName = null;
            if (DialogResult.OK == saveFileDialog.ShowDialog(ownerWindow))
            {
                fileName = saveFileDialog.FileName;
            }

            saveFileDialog.Dispose();
            return fileName;
        }

        /// <summary>
        /// The initial folder and name are split from one path using backslash splitting, so a path
        /// with only '/' separators leaves the initial folder empty. Returns null on cancel.
        /// </summary>
        public static string OpenFileDialog(IWin32Window ownerWindow, string filter, string initialFilename, string defaultExt = null, string title = null)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = filter;
            openFileDialog.InitialDirectory = GetPathNameFromFullPath(initialFilename);
            openFileDialog.FileName = GetFileNameFromFullPath(initialFilename);
            if (null != defaultExt && defaultExt != string.Empty)
            {
                openFileDialog.AddExtension = true;
                openFileDialog.DefaultExt = defaultExt;
            }
            if (null != title && title != string.Empty)
            {
                openFileDialog.Title = title;
            }

            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;
            openFileDialog.Multiselect = false;
            openFileDialog.ShowReadOnly = false;
            openFileDialog.ValidateNames = true;

            string filename = null;
            if (DialogResult.OK == openFileDialog.ShowDialog(ownerWindow))
            {
                filename = openFileDialog.FileName;
            }

            openFileDialog.Dispose();
            return filename;
        }

        /// <summary>
        /// Returns the full paths of all selected files, or null when the dialog is cancelled.
        /// </summary>
        public static string[] OpenFileDialogMultiSelect(IWin32Window ownerWindow, string filter, string initialDirectory, string initialFilename, string defaultExt = null, string title = null)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = filter;
            openFileDialog.InitialDirectory = initialDirectory;
            openFileDialog.FileName = initialFilename;
            if (null != defaultExt && defaultExt != string.Empty)
            {
                openFileDialog.AddExtension = true;
                openFileDialog.DefaultExt = defaultExt;
            }
            if (null != title && title != string.Empty)
            {
                openFileDialog.Title = title;
            }

            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;
            openFileDialog.Multiselect = true;
            openFileDialog.ShowReadOnly = false;
            openFileDialog.ValidateNames = true;

            string[] files = null;
            if (DialogResult.OK == openFileDialog.ShowDialog(ownerWindow))
            {
                files = openFileDialog.FileNames;
            }

            openFileDialog.Dispose();
            return files;
        }

        /// <summary>
        /// Description and initial selection are set only when given. The chosen path is returned
        /// with a trailing backslash, e.g. "C:\Data" becomes "C:\Data\", and null is returned on
        /// cancel.
        /// </summary>
        public static string BrowseFolderDialog(IWin32Window ownerWindow, bool showNewFolderButton = false, string description = null, string selectedPath = null, Environment.SpecialFolder rootFolder = Environment.SpecialFolder.Desktop)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.RootFolder = rootFolder;
            folderBrowserDialog.ShowNewFolderButton = showNewFolderButton;
            if (null != description)
            {
                folderBrowserDialog.Description = description;
            }

            if (null != selectedPath)
            {
                folderBrowserDialog.SelectedPath = selectedPath;
            }

            string folderPath = null;
            if (DialogResult.OK == folderBrowserDialog.ShowDialog(ownerWindow))
            {
                folderPath = NormalizeFolderName(folderBrowserDialog.SelectedPath);
            }
            folderBrowserDialog.Dispose();

            return folderPath;
        }

        #endregion File Dialog for FileOpen/FileSave/BrowseFolder

        #region Hardware/System Level Information

        /// <summary>
        /// Returns the ProcessorId of the first processor the WMI query yields. The result is empty
        /// when no processor is returned, and null when the property value is not a string.
        /// </summary>
        public static string GetProcessorId()
        {
            string sProcessorId = string.Empty;

            string sQuery = "SELECT ProcessorId FROM Win32_Processor";

            ManagementObjectSearcher oSearcher = new ManagementObjectSearcher(sQuery);
            ManagementObjectCollection oCollection = oSearcher.Get();

            foreach (ManagementObject oMO in oCollection)
            {
                sProcessorId = oMO["ProcessorId"] as string;
                break;
            }

            return sProcessorId;
        }

        #endregion Hardware/System Level Information

        /// <summary>
        /// Finds ready USB volumes by chaining WMI queries: physical disks, then their partitions,
        /// then the logical disks on each partition, then the matching Win32_LogicalDisk entry
        /// whose DeviceID gives the drive name.
        /// </summary>
        internal class USBDriveSearcher
        {
            public static List<DriveInfo> GetAvailableUSBDrives()
            {
                List<DriveInfo> usbDrives = new List<DriveInfo>();

                string query = "select DeviceID, MediaType,InterfaceType from Win32_DiskDrive";
                ManagementObjectCollection diskDrives = new ManagementObjectSearcher(query).Get();
                foreach (ManagementObject diskDrive in diskDrives)
                {
                    try
                    {
                        // A missing MediaType or InterfaceType makes ToString throw; the outer
                        // catch then skips that disk.
                        string mediaType = diskDrive["MediaType"].ToString().ToLowerInvariant();
                        string interfaceType = diskDrive["InterfaceType"].ToString().ToLowerInvariant();
                        // Both values are lower-cased, so the checks for "external", "removable"
                        // and "usb" ignore case.
                        if (mediaType.Contains("external") || mediaType.Contains("removable"))
                        {
                            if (interfaceType.Contains("usb"))
                            {
                                // Doubled braces in the format string become literal braces, as
                                // the WQL associators syntax requires.
                                query = string.Format("associators of {{Win32_DiskDrive.DeviceID='{0}'}} where AssocClass = Win32_DiskDriveToDiskPartition", diskDrive["DeviceID"]);
                                ManagementObjectCollection partitions = new ManagementObjectSearcher(query).Get();
                                foreach (ManagementObject partition in partitions)
                                {
                                    if (partition != null)
                                    {
                                        query = string.Format("associators of {{Win32_DiskPartition.DeviceID='{0}'}} where AssocClass= Win32_LogicalDiskToPartition", partition["DeviceID"]);
                                        ManagementObjectCollection logicalDisks = new ManagementObjectSearcher(query).Get();
                                        foreach (ManagementObject logicalDisk in logicalDisks)
                                        {
                                            if (logicalDisk != null)
                                            {
                                                // Only the first matching logical disk record is
                                                // used.
                                                query = string.Format("select * from Win32_LogicalDisk where Name='{0}'", logicalDisk["Name"]);
                                                ManagementObjectCollection.ManagementObjectEnumerator volumeObjectEnumerator = new ManagementObjectSearcher(query).Get().GetEnumerator();
                                                if (volumeObjectEnumerator != null)
                                                {
                                                    if (volumeObjectEnumerator.MoveNext())
                                                    {
                                                        ManagementObject volume = (ManagementObject)volumeObjectEnumerator.Current;
                                                        if (volume != null)
                                                        {
                                                            try
                                                            {
                                                                DriveInfo driverInfo = new DriveInfo(volume["DeviceID"].ToString());
                                                                try
                                                                {
                                                                    // Reading the volume label forces access to the
                                                                    // device and throws when the drive is not ready, so
                                                                    // only drives that answer are added to the list.
                                                                    string volumeLabel = driverInfo.VolumeLabel; // ask the usb volume for volume label
                                                                    usbDrives.Add(driverInfo);
                                                                }
                                                                catch
                                                                {
                                                                    // The USB device is not ready, do nothing here
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }
                                                            // Each WMI object and collection in the chain is
                                                            // disposed after its loop finishes.
                                                            volume.Dispose();
                                                        }
                                                    }
                                                    volumeObjectEnumerator.Dispose();
                                                }
                                            }
                                        }
                                        logicalDisks.Dispose();
                                    }
                                }
                                partitions.Dispose();
                            }
                        }
                    }
                    catch
                    {
                        // ignore non USB drive
                    }
                }
                // Disposed once every disk has been walked.
                diskDrives.Dispose();

                return usbDrives;
            }
        }
    }
}

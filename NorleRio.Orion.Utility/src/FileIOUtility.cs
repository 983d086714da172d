/*
 * Static helpers for desktop file work: path and name strings, file and folder copy, move and
 * delete, XML recovery from a backup, unique file names, USB drive lookup through WMI, image and
 * UTF-16 text files, a metafile, the common file dialogs and the processor id. The class has no
 * fields, so its methods share no state and need no call order. The delete and copy helpers first
 * clear read-only, system or hidden flags through MakeFileAttributeWritable. Each Try* method
 * wraps its throwing counterpart and turns any exception into false or null. RenameToBakFile and
 * RenameFile delete the target before MoveFile, and CheckAndFixXmlFile uses TrySafeCopyFile to
 * keep the bad file and restore the backup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Management;
using System.Xml;
using System.Text;
using System.Windows.Forms;

namespace NorleRio.Orion.Utility
{
    public class FileIOUtility
    {
        #region NormalizeFolderName

        /// <summary>
        /// Appends a backslash unless the name already ends in '\' or '/'. For example, "C:\data"
        /// becomes "C:\data\" and "x/" stays as it is. A null or empty name is returned unchanged.
        /// </summary>
        public static string NormalizeFolderName(string folderName)
        {
            if (folderName != null && folderName.Length > 0)
            {
                if ((folderName[folderName.Length - 1] != '\\') && (folderName[folderName.Length - 1] != '/'))
                    folderName += '\\';
            }
            return folderName;
        }

        /// <summary>
        /// Turns every backslash into '/' and makes sure the name ends with '/'. For example,
        /// "in\2024" becomes "in/2024/".
        /// </summary>
        static public string NormalizeFtpFolderName(string folderName)
        {
            StringBuilder builder = new StringBuilder(folderName);
            builder.Replace("\\", "/");
            if (!builder.ToString().EndsWith("/"))
                builder.Append("/");

            return builder.ToString();
        }

        #endregion

        #region GetPathNameFromFullPath

        /// <summary>
        /// Returns everything up to and including the last backslash; '/' is not treated as a
        /// separator here. For example, "C:\a\b.txt" gives "C:\a\", "b.txt" gives an empty string,
        /// and null gives null. GetFileNameFromFullPath splits on the same separator, so the two
        /// halves join back into the input.
        /// </summary>
        static public string GetPathNameFromFullPath(string fullPathFileName)
        {
            string path = null;

            if (fullPathFileName != null)
            {
                int index = fullPathFileName.LastIndexOf("\\");
                if (index >= 0)
                    path = fullPathFileName.Substring(0, index + 1);
                else
                    path = string.Empty;
            }
            return path;
        }

        #endregion

        #region GetFileNameFromFullPath

        static public string GetFileNameFromFullPath(string fullPathFileName)
        {
            // '\\' separates folders on every system, as GetPathNameFromFullPath takes it (Mono's
            // Path does not).
            return Path.GetFileName(fullPathFileName == null ? null : fullPathFileName.Replace('\\', '/'));
        }

        /// <summary>
        /// FileInfo.Extension includes the dot, so "a.txt" gives ".txt" and a name with no dot
        /// gives an empty string. Callers append the result straight after the name part, as
        /// GenerateUniqueFileNameInFolder does.
        /// </summary>
        static public string GetFileExtensionName(string fileName)
        {
            var finfo = new FileInfo(fileName);
            return finfo.Extension;
        }

        #endregion

        #region GetFileNameWithoutExtensionFromFullPath

        static public string GetFileNameWithoutExtensionFromFullPath(string fullPathFileName)
        {
            // Backslashes become '/' before the split, as in GetFileNameFromFullPath. For example,
            // "C:\a\report.txt" gives "report".
            return Path.GetFileNameWithoutExtension(fullPathFileName == null ? null : fullPathFileName.Replace('\\', '/'));
        }

        #endregion

        #region IsValidFileName

        static public bool IsValidFileName(string name)
        {
            // The set comes from the platform the code runs on, so a name can pass on one system
            // and fail on another. IsValidWindowsLinuxFileName checks a fixed set instead.
            char[] invalidChars = Path.GetInvalidFileNameChars();

            if (name.IndexOfAny(invalidChars) >= 0)
            {
                // bad!
                return false;
            }
            else
            {
                // Okay
                return true;
            }
        }

        /// <summary>
        /// A name that both Windows and Linux accept: not empty, none of the characters Windows
        /// forbids (which include '/' and control characters), not ending in a dot or a space, not
        /// "." or "..", and not a Windows device name such as CON, NUL, COM1 or LPT1.
        /// </summary>
        static public bool IsValidWindowsLinuxFileName(string name)
        {
            // "." and ".." refer to the current and parent folder, so they are rejected along with
            // null and empty names.
            if (string.IsNullOrEmpty(name) || name == "." || name == "..")
                return false;

            foreach (char c in name)
            {
                // Characters below 32 are the control characters; the string holds the characters
                // Windows forbids in a name.
                if (c < 32 || "<>:\"/\\|?*".IndexOf(c) >= 0)
                    return false;
            }

            if (name.EndsWith(".") || name.EndsWith(" "))
                return false;

            // Device names are matched on the text before the first dot, trimmed and upper-cased.
            // So "con.txt" and " Nul .log" give "CON" and "NUL" and are rejected, while "CONSOLE"
            // or "CON1" pass.
            string baseName = name.Split('.')[0].Trim().ToUpperInvariant();
            string[] deviceNames = { "CON", "PRN", "AUX", "NUL" };
            if (Array.IndexOf(deviceNames, baseName) >= 0)
                return false;
            // Only COM1 to COM9 and LPT1 to LPT9 are rejected. "COM0" fails the '1'..'9' check and
            // "COM10" fails the length check, so both pass.
            if (baseName.Length == 4 && (baseName.StartsWith("COM") || baseName.StartsWith("LPT")) && baseName[3] >= '1' && baseName[3] <= '9')
                return false;

            return true;
        }

        #endregion

        #region MoveFile

        /// <summary>
        /// Any exception, such as a missing source or an existing destination, gives false. This is
        /// why RenameToBakFile and RenameFile delete the target first.
        /// </summary>
        static public bool MoveFile(string sourceFile, string destinationFile)
        {
            try
            {
                FileInfo finfo = new FileInfo(sourceFile);
                finfo.MoveTo(destinationFile);
                return true;
            }
            catch
            {
            }

            return false;
        }

        #endregion

        #region MakeFileAttributeNormal

        /// <summary>
        /// Runs only when the file exists, and swallows every error, so callers can use it before
        /// any overwrite or delete.
        /// </summary>
        static public void MakeFileAttributeWritable(string file)
        {
            try
            {
                FileInfo finfo = new FileInfo(file);
                if (finfo.Exists)
                {
                    if ((finfo.Attributes & FileAttributes.ReadOnly) != 0 ||
                        (finfo.Attributes & FileAttributes.System) != 0 ||
                        (finfo.Attributes & FileAttributes.Hidden) != 0
                        )
                    {
                        // This replaces the whole attribute set rather than clearing single flags.
                        // A read-only, hidden file ends with only Archive set.
                        finfo.Attributes = FileAttributes.Archive;
                    }
                }
            }
            catch
            {
            }
        }
        #endregion

        #region DeleteFile

        static public void DeleteFile(string file)
        {
            FileInfo finfo = new FileInfo(file);
            // A missing file is not an error: nothing happens, and TryDeleteFile then returns
            // true. Errors from Delete reach the caller.
            if (finfo.Exists)
            {
                // Deleting a read-only file fails, so its flags are cleared first.
                MakeFileAttributeWritable(file);
                finfo.Delete();
            }
        }

        /// <summary>
        /// Returns false instead of throwing when the delete fails.
        /// </summary>
        static public bool TryDeleteFile(string file)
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

        #endregion

        #region SafeCopyFile

        static public bool TrySafeCopyFile(string sourceFile, string destinationFile)
        {
            try
            {
                SafeCopyFile(sourceFile, destinationFile);
                // Success is measured by the destination existing after the copy, not just by the
                // absence of an exception.
                return File.Exists(destinationFile);
            }
            catch
            {
            }
            return false;
        }


        /// <summary>
        /// Creates the destination folder when needed, then overwrites any existing target.
        /// Exceptions reach the caller; TrySafeCopyFile turns them into false.
        /// </summary>
        static public void SafeCopyFile(string sourceFile, string destinationFile)
        {
            FileInfo sourceFInfo = new FileInfo(sourceFile);
            FileInfo destFInfo = new FileInfo(destinationFile);

            DirectoryInfo destDInfo = destFInfo.Directory;
            if (!destDInfo.Exists)
            {
                destDInfo.Create();
            }
            else
            {
                // An existing read-only or hidden destination would make the overwriting CopyTo
                // fail, so its flags are cleared first.
                MakeFileAttributeWritable(destinationFile);
            }

            sourceFInfo.CopyTo(destinationFile, true);
            // The copy carries the source's attributes, so they are cleared again. This way later
            // writes or deletes of the destination do not fail on a read-only flag.
            MakeFileAttributeWritable(destinationFile);
        }

        #endregion

        #region RenameToBakFile

        static public bool RenameToBakFile(string sourceFile)
        {
            if (sourceFile != null && sourceFile.Length > 0)
            {
                // For example, "settings.xml" becomes "settings.xml.bak", and an older .bak is
                // replaced. If that old .bak cannot be deleted, the move fails and false is
                // returned.
                string bakFile = sourceFile + ".bak";
                TryDeleteFile(bakFile);
                return MoveFile(sourceFile, bakFile);
            }
            return false;
        }
        #endregion

        #region TryOpenXmlFile

        /// <summary>
        /// Returns null when the file is missing or loads as XML. It returns a message when a
        /// damaged file was replaced by its backup and that backup loads. It throws when the
        /// damaged file cannot be saved aside, there is no backup, the backup cannot be copied, or
        /// the backup does not load either.
        /// </summary>
        static public string CheckAndFixXmlFile(string xmlFile, string bakFile)
        {
            if (File.Exists(xmlFile))
            {
                string resultMsg = null;

                Exception xmlException = null;
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, loading does not fetch external entities or DTDs the document
                // refers to.
                xmlDoc.XmlResolver = null;
                try
                {
                    xmlDoc.Load(xmlFile);
                    return resultMsg;
                }
                catch (Exception e)
                {
                    xmlException = e;
                }

                string fileName = GetFileNameFromFullPath(xmlFile);
                // The damaged file is copied to "<name>.bad" before anything overwrites it. If
                // that copy fails, recovery stops and nothing else is touched.
                if (TrySafeCopyFile(xmlFile, xmlFile + ".bad")) // save corupted xml file
                {
                    if (!File.Exists(bakFile))
                    {
                        resultMsg = string.Format("Xml document \"{0}\" corrupted and no backup file to recover from.\n\n{1}", fileName, xmlException.Message);
                        throw new Exception(resultMsg);
                    }
                    else
                    {
                        // The backup is copied over the damaged file, and the file is parsed again
                        // to confirm the restored copy is well-formed.
                        if (TrySafeCopyFile(bakFile, xmlFile))
                        {
                            // Try again
                            try
                            {
                                xmlDoc.Load(xmlFile);
                                // The message keeps the first parse error so the caller can show
                                // why recovery was needed.
                                resultMsg = string.Format("Xml document \"{0}\" corrupted and Orion recoverd the last backup file.\n\n{1}", fileName, xmlException.Message);
                            }
                            catch (Exception backupException)
                            {
                                // The message carries backupException, the error from reloading the
                                // restored backup, not the first parse error. By this point xmlFile
                                // already holds the bad backup and the original is only in the .bad
                                // copy.
                                resultMsg = string.Format("Xml document \"{0}\" corrupted and last backup file corrupted too.\n\n{1}", fileName, backupException.Message);
                                throw new Exception(resultMsg);
                            }
                        }
                        else
                        {
                            throw new Exception("Failed to copy .bak to xml document - " + GetFileNameFromFullPath(xmlFile));
                        }
                    }
                }
                else
                {
                    throw new Exception("Failed to copy corrupted xml document to .bad file - " + GetFileNameFromFullPath(xmlFile));
                }

                xmlDoc = null;
                return resultMsg;
            }

            return null;
        }
        #endregion

        #region RenameFile

        static public bool RenameFile(string sourceFile, string targetFile)
        {
            // Like RenameToBakFile, an existing target is deleted first so the move can succeed. A
            // null or empty source returns false without touching the target.
            if (sourceFile != null && sourceFile.Length > 0)
            {
                TryDeleteFile(targetFile);
                return MoveFile(sourceFile, targetFile);
            }
            return false;
        }
        #endregion

        #region ConcatPathAndFileName

        /// <summary>
        /// Adds the separator only when the path is not empty, the file name is not empty, and the
        /// path does not already end in '/' or '\'. For example, ("a/b", "c") gives "a/b/c", ("a\",
        /// "c") gives "a\c", ("", "c") gives "c", and ("a", null) gives "a". The default separator
        /// is '/'; pass "\\" for Windows-style paths.
        /// </summary>
        static public string ConcatPathAndFileName(string path, string filename, string slash = "/")
        {
            var builder = new StringBuilder(path);
            if (builder.Length > 0 && filename != null && filename != string.Empty)
            {
                if (path[path.Length-1] != '/' && path[path.Length - 1] != '\\')
                    builder.Append(slash);
            }
            builder.Append(filename);

            return builder.ToString();
        }
        #endregion

        #region CreateFolder

        /// <summary>
        /// Returns true when the folder already existed or was created, and false on any error.
        /// </summary>
        static public bool CreateFolder(string path)
        {
            try
            {
                var localDir = new DirectoryInfo(path);
                if (!localDir.Exists)
                    localDir.Create();

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes depth first: children go before their parent, because a non-recursive Delete of
        /// a directory needs it to be empty. Each entry's attributes are reset to Normal first so
        /// read-only entries do not block the delete.
        /// </summary>
        static private void DeleteFileSystemInfo(FileSystemInfo fsi)
        {
            fsi.Attributes = FileAttributes.Normal;
            var di = fsi as DirectoryInfo;

            if (di != null)
            {
                FileSystemInfo[] dirInfos = di.GetFileSystemInfos();

                foreach (var dirInfo in dirInfos)
                {
                    DeleteFileSystemInfo(dirInfo);
                }
            }

            fsi.Delete();
        }

        #endregion

        #region DeleteFolder
        /// <summary>
        /// Returns true when the folder is gone or never existed, and false only when both attempts
        /// fail.
        /// </summary>
        static public bool DeleteFolder(string path)
        {
            var localDir = new DirectoryInfo(path);
            try
            {
                if (localDir.Exists)
                {
                    try
                    {
                        // Resetting the folder's own attributes removes a read-only flag on it;
                        // failure here is ignored and the delete is still tried.
                        localDir.Attributes = FileAttributes.Directory;
                    }
                    catch
                    {
                    }
                    // Recursive delete stops at a read-only file inside the tree. The catch below
                    // then retries through DeleteFileSystemInfo, which resets every entry's
                    // attributes.
                    localDir.Delete(true);
                }

                return true;
            }
            catch
            {
                // retry again
                try
                {
                    DeleteFileSystemInfo(localDir);
                    return true;
                }
                catch
                { }

                return false;
            }

        }

        #endregion

        #region ValidatePathNameWithOnlyAscii

        /// <summary>
        /// Cleans the name with ValidatePathName, then replaces every character below space or
        /// above code 127. For example, "café" gives "caf_".
        /// </summary>
        static public string ValidatePathNameWithOnlyAscii(string rawFileName, int maxLength = 0, char invalidCharReplacement = '_')
        {
            StringBuilder builder = new StringBuilder(ValidatePathName(rawFileName, maxLength, invalidCharReplacement));
            for (int i = 0; i < builder.Length; i++)
            {
                if (builder[i] < ' ' || builder[i] > 127)
                    builder[i] = invalidCharReplacement;
            }

            return builder.ToString();
        }

        /// <summary>
        /// Replaces each character the platform forbids in paths or in file names. On Windows the
        /// file-name set includes '\', '/' and ':', so a full path comes back as one flat name,
        /// such as "C:\a" giving "C__a". When maxLength is positive, the result is cut to that many
        /// characters: "abcdef" with 4 gives "abcd".
        /// </summary>
        static public string ValidatePathName(string rawPathName, int maxLength = 0, char invalidCharReplacement = '_')
        {
            StringBuilder builder = new StringBuilder(rawPathName);
            char[] invalidChars = Path.GetInvalidPathChars();
            for (int i = 0; i < invalidChars.Length; i++)
            {
                builder.Replace(invalidChars[i], invalidCharReplacement);
            }

            invalidChars = Path.GetInvalidFileNameChars();
            for (int i = 0; i < invalidChars.Length; i++)
            {
                builder.Replace(invalidChars[i], invalidCharReplacement);
            }

            if ( maxLength <= 0 || builder.Length <= maxLength )
                return builder.ToString();
            else
                return builder.ToString().Substring(0, maxLength);
        }

        #endregion

        #region RemoveInvalidCharFromFileName

        /// <summary>
        /// Only characters invalid in paths are removed, not the wider file-name set, so separators
        /// and ':' stay.
        /// </summary>
        static public string RemoveInvalidCharFromFileName(string fileName)
        {
            StringBuilder builder = new StringBuilder(fileName);
            var invalidChars = Path.GetInvalidPathChars();
            // Walking backwards means a Remove shifts only characters already checked.
            for ( int i=builder.Length-1; i>=0 ; i--)
            {
                if (Array.IndexOf(invalidChars, builder[i]) >= 0)
                    builder.Remove(i, 1);
            }

            return builder.ToString();
		}

		#endregion

        #region GenerateUniqueFileNameInFolder
        /// <summary>
        /// Returns only a file name, not a path. It tries "name.ext" first, then "name1.ext",
        /// "name2.ext" and so on, until no such file exists in the folder. For example, with
        /// report.txt and report1.txt present, the result is "report2.txt".
        /// </summary>
        static public string GenerateUniqueFileNameInFolder(string sourceFileName, string targetFolder, bool asciiNameOnly)
        {
            string path = NormalizeFolderName(targetFolder);
            string fileNamePart = GetFileNameWithoutExtensionFromFullPath(sourceFileName);
            string fileExt = GetFileExtensionName(sourceFileName);

            if (asciiNameOnly)
            {
                // When ASCII-only names are asked for, the name and extension are each cleaned and
                // cut to 95 characters, so the base name before a number suffix stays at most 95
                // characters.
                fileNamePart = ValidatePathNameWithOnlyAscii(fileNamePart, 95, '_');
                fileExt = ValidatePathNameWithOnlyAscii(fileExt, 95, '_');
            }

            int index = 1;
            string filename = fileNamePart + fileExt;
            // The folder is normalized with a trailing separator, so plain concatenation gives a
            // full path.
            while (File.Exists(path + filename))
            {
                filename = fileNamePart + index.ToString() + fileExt;
                index += 1;
            }

            return filename;
        }

        #endregion

        #region DeleteAllFilesInFolderExpect
        /// <summary>
        /// Deletes every file in the folder, or those matching searchPattern, except the ones
        /// listed. Failed deletes are ignored; a missing folder does nothing. Files in subfolders
        /// are not touched.
        /// </summary>
        static public void DeleteAllFilesInFolderExcept(string folder, IEnumerable<string> filesToKeep, string searchPattern = null)
		{
			if ( Directory.Exists(folder) )
			{
				string[] existingFiles;
                if (!string.IsNullOrEmpty(searchPattern))
                    existingFiles = Directory.GetFiles(folder, searchPattern);
                else
				    existingFiles = Directory.GetFiles(folder);

				// 2. remove the files that we don't want to delete
				for ( int i = 0; i < existingFiles.Length; i ++)
				{
                    if (filesToKeep != null)
                    {
                        foreach (var file in filesToKeep)
                        {
                            string fullPathFile = file;
                            // Directory.GetFiles returns full paths, so the entries to keep must
                            // be full paths too. Both sides get '/' separators, have "//"
                            // collapsed and are compared ignoring case. For example, "C:\f\a.txt"
                            // matches "c:/f//a.txt".
                            if (existingFiles[i].Replace('\\', '/').Replace("//", "/").Equals(fullPathFile.Replace('\\', '/').Replace("//", "/"), StringComparison.OrdinalIgnoreCase))
                            {
                                // An empty string marks a file to keep, so the delete loop below
                                // skips it.
                                existingFiles[i] = string.Empty;
                                break;
                            }
                        }
                    }
				}

				// 3. delete the files if we have any left
				foreach ( var file in existingFiles )
				{
                    string fullPathFile = file;
                    if ( fullPathFile != string.Empty )
                    {
                        TryDeleteFile(fullPathFile);
                    } // if...
				} // for ...
			} 
		}
		#endregion

        #region DeleteAllSubFolderNot
        /// <summary>
        /// Wraps the single folder in a list for the overload below.
        /// </summary>
        static public void DeleteAllSubFolderExcept(string folder, string subFolderToKeep, string searchPattern = null)
        {
            var subFolders = new List<string> { subFolderToKeep };
            DeleteAllSubFolderExcept(folder, subFolders, searchPattern);
        }

        static public void DeleteAllSubFolderExcept(string folder, IEnumerable<string> subFoldersToKeep, string searchPattern = null)
        {
            if (Directory.Exists(folder))
            {
                string[] subFolders = null;
                if (searchPattern != null && searchPattern != string.Empty)
                    subFolders = Directory.GetDirectories(folder, searchPattern);
                else
                    subFolders = Directory.GetDirectories(folder);

                // 2. remove the folders that we don't want to delete
                for (int i = 0; i < subFolders.Length; i++)
                {
                    if (subFoldersToKeep != null)
                    {
                        foreach (var sf in subFoldersToKeep)
                        {
                            string fullPathFolder = sf;
                            // Only the found folder is normalized, so it gains a trailing
                            // backslash, while the entry to keep is compared as given, ignoring
                            // case. So "C:\f\keep\" matches, but "C:\f\keep" does not.
                            if (NormalizeFolderName(subFolders[i]).Equals(fullPathFolder, StringComparison.OrdinalIgnoreCase))
                            {
                                subFolders[i] = string.Empty;
                                break;
                            }
                        }
                    }
                }

                // 3. delete the folders if we have any left
                foreach (var subFolder in subFolders)
                {
                    string fullPathFolder = subFolder;
                    if (fullPathFolder != string.Empty)
                    {
                        // Each remaining subfolder is removed with its contents; the result of
                        // DeleteFolder is not checked.
                        FileIOUtility.DeleteFolder(fullPathFolder);
                    } // if...
                } // for ...
            }
        }
        #endregion

        #region DetectRemovableDrives

        internal class USBDriveSearcher
        {
            /// <summary>
            /// Walks WMI from physical disks to their partitions, then to logical disks, and
            /// returns a DriveInfo for each volume on a USB disk whose media type says external or
            /// removable. When formats are given, a volume is kept only if its DriveFormat (such as
            /// "NTFS") matches one of them, ignoring case.
            /// </summary>
            static public List<DriveInfo> GetAvailableUSBDrives(string[] supportedDriveFormats = null)
            {
                List<DriveInfo> removableDrives = new List<DriveInfo>();

                string query = "select DeviceID, MediaType,InterfaceType from Win32_DiskDrive";

                var managementObjectCollection = new ManagementObjectSearcher(query).Get();
                foreach (ManagementObject disk in managementObjectCollection)
                {
                    try
                    {
                        // A disk without these properties throws here. The catch at the end of the
                        // disk loop then skips just that disk.
                        string mediaType = disk["MediaType"].ToString().ToLowerInvariant();
                        string ifType = disk["InterfaceType"].ToString().ToLowerInvariant();
                        if ((mediaType.Contains("external") ||
                            mediaType.Contains("removable"))
                            && ifType.Contains("usb"))
                        {
                            // The disk's DeviceID is placed inside the WQL associators query.
                            // Braces are doubled because the text goes through string.Format.
                            query = string.Format("associators of {{Win32_DiskDrive.DeviceID='{0}'}} where AssocClass = Win32_DiskDriveToDiskPartition", disk["DeviceID"]);
                            var partitionCollection = new ManagementObjectSearcher(query).Get();
                            foreach (var partition in partitionCollection)
                            {
                                if (partition != null)
                                {
                                    query = string.Format("associators of {{Win32_DiskPartition.DeviceID='{0}'}} where AssocClass= Win32_LogicalDiskToPartition", partition["DeviceID"]);
                                    var diskCollection = new ManagementObjectSearcher(query).Get();
                                    foreach (var logicalDisk in diskCollection)
                                    {
                                        if (logicalDisk != null)
                                        {
                                            query = string.Format("select * from Win32_LogicalDisk where Name='{0}'", logicalDisk["Name"]);
                                            var driveEnum = new ManagementObjectSearcher(query).Get().GetEnumerator();
                                            if (driveEnum != null)
                                            {


                                                if (driveEnum.MoveNext())
                                                {
                                                    var dinfo = (ManagementObject)driveEnum.Current;
                                                    if (dinfo != null)
                                                    {
                                                        try
                                                        {
                                                            // The logical disk's DeviceID is the drive name that
                                                            // DriveInfo accepts.
                                                            var di = new DriveInfo(dinfo["DeviceID"].ToString());

                                                            try
                                                            {
                                                                // must be a valid drive with one of the supported formats, if any are given
                                                                bool isValidDriveFormat = false;
                                                                if (supportedDriveFormats == null || supportedDriveFormats.Length == 0)
                                                                {
                                                                    isValidDriveFormat = true;
                                                                }
                                                                else
                                                                {
                                                                    foreach (var dformat in supportedDriveFormats)
                                                                    {
                                                                        // Reading DriveFormat throws for a drive that is not
                                                                        // ready, such as an empty reader. The surrounding
                                                                        // catch then leaves that drive out.
                                                                        if (di.DriveFormat.Equals(dformat, StringComparison.OrdinalIgnoreCase))
                                                                        {
                                                                            isValidDriveFormat = true;
                                                                            break;
                                                                        }
                                                                    }
                                                                }

                                                                if (isValidDriveFormat)
                                                                {
                                                                    // The label is read before Add, so a volume whose
                                                                    // label cannot be read is also left out.
                                                                    var label = di.VolumeLabel;
                                                                    removableDrives.Add(di);
                                                                }
                                                            }
                                                            catch
                                                            { }
                                                        }
                                                        catch
                                                        { }

                                                        dinfo.Dispose();
                                                    }
                                                }
                                                driveEnum.Dispose();
                                            }
                                        }
                                    }

                                    diskCollection.Dispose();
                                }
                            }

                            partitionCollection.Dispose();
                        }
                    }
                    catch
                    { }
                }
                managementObjectCollection.Dispose();

                return removableDrives;
            }
        }

        static public List<DriveInfo> GetAvailableExternalUSBDrives(string[] supportedDriveFormats = null)
        {
            return USBDriveSearcher.GetAvailableUSBDrives(supportedDriveFormats);
        }

        #endregion

        #region BitmapImage
        /// <summary>
        /// Creates the folder part (split at the last backslash) if it is missing, then writes the
        /// image in the given format.
        /// </summary>
        static public void SaveBitmapFile(Image image, string fileName, ImageFormat format)
        {
            string folder = GetPathNameFromFullPath(fileName);
            if (folder != null && folder != string.Empty && !Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            using (FileStream file = new FileStream(fileName, FileMode.OpenOrCreate))
            {
                // OpenOrCreate keeps an existing file's bytes, so truncating to zero keeps a
                // shorter new image from leaving old bytes at the end.
                file.SetLength(0);
                image.Save(file, format);
                file.Flush();
                file.Close();
            }
        }

        /// <summary>
        /// Returns null when the file is missing or cannot be read as an image either way. The
        /// caller owns and must dispose the result.
        /// </summary>
        static public Image LoadImageFromFile(string imageFile)
        {
            Image image = null;

            if (File.Exists(imageFile))
            {
                try
                {
                    // Image.FromFile keeps the file open while the image lives. The stream path
                    // below is the fallback when it fails.
                    image = Image.FromFile(imageFile);
                }
                catch
                {
                    try
                    {
                        using (FileStream file = new FileStream(imageFile, FileMode.Open, FileAccess.Read))
                        {
                            image = Image.FromStream(file);
                            // The copy separates the bitmap from the stream, which GDI+ needs to
                            // stay open for the life of a stream-loaded image. This lets the
                            // stream be closed here. A bitmap keeps its pixel format (1bpp dots).
                            Image copy = (image is Bitmap) ? ((Bitmap)image).Clone(new Rectangle(Point.Empty, image.Size), image.PixelFormat) : new Bitmap(image);
                            image.Dispose();
                            file.Close();
                            image = copy;
                        }
                    }
                    catch
                    { }
                }
            }

            return image;
        }

        /// <summary>
        /// When the loaded image is already a Bitmap, that same object is returned. Otherwise it is
        /// converted to a new Bitmap and the original is disposed. Null when the file could not be
        /// loaded.
        /// </summary>
        static public Bitmap LoadBitmapFromFile(string imageFile)
        {
            Bitmap bitmap = null;

            Image image = LoadImageFromFile(imageFile);
            if (image != null)
            {
                if (image is Bitmap)
                {
                    bitmap = image as Bitmap;
                }
                else
                {
                    bitmap = new Bitmap(image);
                    image.Dispose();
                }
            }

            return bitmap;
        }

        /// <summary>
        /// Loads and disposes the image only to read its size. Size.Empty means the file was
        /// missing or unreadable.
        /// </summary>
        static public Size GetImageSize(string imageFile)
        {
            Size size = Size.Empty;

            using (Image image = LoadImageFromFile(imageFile))
            {
                if (image != null)
                    size = image.Size;
            }

            return size;
        }
        #endregion

        #region LoadTextFile

        /// <summary>
        /// Returns false instead of throwing, closing the stream on failure. An existing file is
        /// truncated first so no old bytes remain.
        /// </summary>
        static public bool SaveTextFile(string textData, string fileName)
        {
            FileStream file = null;
            try
            {
                file = new FileStream(fileName, FileMode.OpenOrCreate);
                file.SetLength(0);

                // Write the Unicode way
                // --------------------------
                // Byte Order Marks: When nothing else works, use these
                file.WriteByte(0xFF);
                file.WriteByte(0xFE);
                // Encoding.Unicode is UTF-16 little-endian, which matches the FF FE mark written
                // above; GetBytes adds no mark itself. For example, "hi" is stored as FF FE 68 00
                // 69 00.
                var bytesToWrite = Encoding.Unicode.GetBytes(textData);
                file.Write(bytesToWrite, 0, bytesToWrite.Length);
                file.Close();
                file.Dispose();
                return true;
            }
            catch
            {
                if (file != null)
                {
                    file.Close();
                    file.Dispose();
                }
            }
            return false;
        }


        #endregion

        #region MetaImage
        /// <summary>
        /// Records a metafile whose frame is width by height pixels and fills it completely with
        /// black. The screen's device context serves as the reference device.
        /// </summary>
        static public void CreateVerticalLineMetaFile(string file, int width, int height)
        {
            using (var g = Graphics.FromHwnd(IntPtr.Zero))
            {
                var rect = new Rectangle(0, 0, width, height);
                using (var metaFile = new Metafile(file, g.GetHdc(), rect, MetafileFrameUnit.Pixel))
                {
                    using (var vectorGraphics = Graphics.FromImage(metaFile))
                    {
                        using (var blackBrush = new SolidBrush(Color.Black))
                        {
                            vectorGraphics.FillRectangle(blackBrush, rect);
                            vectorGraphics.Flush();
                        }
                    }
                }
                // GetHdc locks the Graphics until ReleaseHdc, so the release must come after the
                // metafile that used the handle is disposed.
                g.ReleaseHdc();
            }
        }
        #endregion

        #region OpenFileDialog

        /// <summary>
        /// Shows a wait cursor on the owner while the dialog is prepared, and restores the default
        /// cursor afterwards. Returns the chosen path, or null when the user cancels. The dialog
        /// asks before overwriting an existing file.
        /// </summary>
        static public string SaveAsFileDialog(Form ownerWindow, string filter, string initialDirectory, string initialFilename, string defaultExt = null, string title = null)
        {
            if (ownerWindow != null)
            {
                ownerWindow.Cursor = Cursors.WaitCursor;
            }

            string resultFilename = null;
            using (var saveDialog = new SaveFileDialog())
            {
                saveDialog.Filter = filter;
                saveDialog.InitialDirectory = initialDirectory;
                saveDialog.FileName = initialFilename;
                if (defaultExt != null && defaultExt != string.Empty)
                    saveDialog.DefaultExt = defaultExt;
                if (title != null && title != string.Empty)
                    saveDialog.Title = title;

                saveDialog.CheckPathExists = true;
                saveDialog.OverwritePrompt = true;
                saveDialog.ValidateNames = true;
                if (saveDialog.ShowDialog(ownerWindow) == DialogResult.OK)
                {
                    resultFilename = saveDialog.FileName;
                }
            }

            if (ownerWindow != null)
            {
                ownerWindow.Cursor = Cursors.Default;
            }
            return resultFilename;
        }

        /// <summary>
        /// A filter index of 0 leaves the dialog's default filter, and the chosen index is
        /// discarded.
        /// </summary>
        static public string OpenFileDialog(Form ownerWindow, string filter, string initialFilename, string defaultExt = null, string title = null)
        {
            int filterIndex = 0;
            return OpenFileDialogEx(ownerWindow, filter, initialFilename, ref filterIndex, defaultExt, title);
        }

        /// <param name="filterIndex">the filter shown first (from 1; 0 leaves the dialog's default),
        /// and on return the filter the user chose</param>
        static public string OpenFileDialogEx(Form ownerWindow, string filter, string initialFilename, ref int filterIndex, string defaultExt = null, string title = null)
        {
            if (ownerWindow != null)
            {
                ownerWindow.Cursor = Cursors.WaitCursor;
            }

            string resultFilename = null;
            using (var openDialog = new OpenFileDialog())
            {
                openDialog.Filter = filter;
                // The initial path is split at the last backslash into the folder to open and the
                // preselected name. A null path gives null for both.
                openDialog.InitialDirectory = GetPathNameFromFullPath(initialFilename);
                openDialog.FileName = GetFileNameFromFullPath(initialFilename);
                if (defaultExt != null && defaultExt != string.Empty)
                {
                    openDialog.AddExtension = true;
                    openDialog.DefaultExt = defaultExt;
                }
                if (title != null && title != string.Empty)
                    openDialog.Title = title;
                if (filterIndex > 0)
                    openDialog.FilterIndex = filterIndex;

                openDialog.CheckFileExists = true;
                openDialog.CheckPathExists = true;
                openDialog.Multiselect = false;
                openDialog.ShowReadOnly = false;
                openDialog.ValidateNames = true;
                if (openDialog.ShowDialog(ownerWindow) == DialogResult.OK)
                {
                    resultFilename = openDialog.FileName;
                    filterIndex = openDialog.FilterIndex;
                }
            }

            if (ownerWindow != null)
            {
                ownerWindow.Cursor = Cursors.Default;
            }
            return resultFilename;
        }

        /// <summary>
        /// The index is passed by value into a local copy, so the caller does not get the chosen
        /// filter back. Title and defaultExt are passed in the order the overload below declares.
        /// </summary>
        static public string[] OpenFileDialogMultiSelect(Form ownerWindow, string filter, string initialDirectory, 
            string initialFilename, string defaultExt = null, string title = null, int filterIndex = 1)
        {
            return OpenFileDialogMultiSelect(ownerWindow, filter, initialDirectory, initialFilename, ref filterIndex, title, defaultExt);
        }

        /// <param name="filterIndex">on return, the filter the user chose</param>
        static public string[] OpenFileDialogMultiSelect(Form ownerWindow, string filter, string initialDirectory,
            string initialFilename, ref int filterIndex, string title, string defaultExt)
        {
            if (ownerWindow != null)
            {
                ownerWindow.Cursor = Cursors.WaitCursor;
            }

            string[] selectedFiles = null;
            using (var openDialog = new OpenFileDialog())
            {
                openDialog.Filter = filter;
                openDialog.InitialDirectory = initialDirectory;
                openDialog.FileName = initialFilename;
                if (defaultExt != null && defaultExt != string.Empty)
                {
                    openDialog.AddExtension = true;
                    openDialog.DefaultExt = defaultExt;
                    // The starting filter is applied only when a default extension is given too.
                    if (filterIndex > 0)
                        openDialog.FilterIndex = filterIndex;
                }
                if (title != null && title != string.Empty)
                {
                    openDialog.Title = title;
                }
                openDialog.CheckFileExists = true;
                openDialog.CheckPathExists = true;
                openDialog.Multiselect = true;
                openDialog.ShowReadOnly = false;
                openDialog.ValidateNames = true;
                if (openDialog.ShowDialog(ownerWindow) == DialogResult.OK)
                {
                    // Null when cancelled; otherwise every selected full path.
                    selectedFiles = openDialog.FileNames;
                    filterIndex = openDialog.FilterIndex;
                }
            }

            if (ownerWindow != null)
            {
                ownerWindow.Cursor = Cursors.Default;
            }
            return selectedFiles;
        }
        #endregion

        #region BrowseFolderDialog

        /// <summary>
        /// Returns the chosen folder with a trailing separator added by NormalizeFolderName, or
        /// null when cancelled.
        /// </summary>
        static public string BrowseFolderDialog(Form ownerWindow,
            bool showNewFolderButton = false,
            string description = null,
            string selectedPath = null,
            Environment.SpecialFolder rootFolder = Environment.SpecialFolder.Desktop)
        {
            if (ownerWindow != null)
            {
                ownerWindow.Cursor = Cursors.WaitCursor;
            }

            string seledtedFolder = null;
            using (var folderDialog = new FolderBrowserDialog())
            {
                folderDialog.RootFolder = rootFolder;
                folderDialog.ShowNewFolderButton = showNewFolderButton;
                if (description != null)
                    folderDialog.Description = description;
                if (selectedPath != null)
                    folderDialog.SelectedPath = selectedPath;

                if (folderDialog.ShowDialog(ownerWindow) == DialogResult.OK)
                {
                    seledtedFolder = NormalizeFolderName(folderDialog.SelectedPath);
                }
            }

            if (ownerWindow != null)
            {
                ownerWindow.Cursor = Cursors.Default;
            }

            return seledtedFolder;
        }

        #endregion

        #region ProcessorId

        /// <summary>
        /// Returns null instead of throwing on any WMI failure.
        /// </summary>
        static public string TryGetProcessorId()
        {
            try
            {
                return GetProcessorId();
            }
            catch
            { }

            return null;
        }

        /// <summary>
        /// Returns the first non-empty ProcessorId among the Win32_Processor instances. With no
        /// instances the result is string.Empty; if no instance has a non-empty value, it is the
        /// last instance's value, which may be null.
        /// </summary>
        static public string GetProcessorId()
        {
            string procId = string.Empty;

            string query = "SELECT ProcessorId FROM Win32_Processor";


            try
            {
                var managementObject = new ManagementObjectSearcher(query);
                var queryCollection = managementObject.Get();
                foreach (var mgmtObject in queryCollection)
                {
                    procId = mgmtObject["ProcessorId"] as string;
                    if (!string.IsNullOrEmpty(procId))
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // This exact message is turned into advice to reboot. Any other failure is
                // rethrown with its message behind a fixed prefix.
                if (ex.Message == "Invalid query ")
                {
                    throw new Exception("\n\nThe WMI Service appears to be having problems.  Please reboot your system and try again.\n\n");
                }
                else
                {
                    throw new Exception("GetProcessorId() failed!\r\n\r\n" + ex.Message);
                }
            }

            return procId;
        }

        #endregion
    }
}

/*
 * Static helpers for Windows file handling: path strings, copying, renaming and deleting, XML
 * backup recovery, image and text files, common file dialogs, and WMI lookups for the processor
 * and USB drives. No state is kept between calls. The copy, rename and delete routines first clear
 * read-only, hidden or system attributes through MakeFileAttributeWritable, and the Try* wrappers
 * turn any exception into a false result. RenameToBakFile keeps a ".bak" copy next to a file, and
 * CheckAndFixXmlFile can restore an XML file from a given backup when the file no longer parses.
 * The nested USB searcher walks WMI associations from disk drives to partitions to logical disks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Management;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace NorleRio.Orion.OrionHelper
{
    /// <summary>
    /// ファイルIO関連の機能を扱うクラスを提供する。
    /// </summary>
    public class FileIOUtility
    {
        #region ファイルパス表記

        /// <summary>
        /// 標準のフォルダー名表記に統一する。
        /// 末尾をスラッシュ(/)あるいはバックスラッシュ(\)にする。
        /// </summary>
        /// <param name="folderName"></param>
        /// <returns></returns>
        public static string NormalizeFolderName(string folderName)
        {
            // Null and empty input are returned unchanged. Otherwise a backslash is appended
            // unless the name already ends in either separator, so "C:\data" becomes "C:\data\"
            // while "C:\data/" stays as it is.
            if(folderName!=null && folderName.Length>0)
            {
                if( folderName[folderName.Length-1] != '\\' && folderName[folderName.Length-1] != '/' )
                    return folderName + @"\";
            }

            return folderName;
        }

        /// <summary>
        /// FTP用のフォルダー名に統一する。
        /// 先頭はスラッシュ(/)、末尾もスラッシュ(/)にする。
        /// </summary>
        /// <param name="folderName"></param>
        /// <returns></returns>
        public static string NormalizeFtpFolderName(string folderName)
        {
            // Backslashes are turned into slashes before the leading and trailing checks, so "a\b"
            // becomes "/a/b/". An empty name becomes "/" because the inserted slash also satisfies
            // the trailing check.
            StringBuilder builder = new StringBuilder(folderName);
            builder.Replace(@"\", "/");
            if(!builder.ToString().StartsWith("/"))
                builder.Insert(0, "/");
            if(!builder.ToString().EndsWith("/"))
                builder.Append("/");

            return builder.ToString();
        }

        /// <summary>
        /// ファイルフルパスから、フォルダ名を取得する。
        /// </summary>
        /// <param name="fullPathFileName"></param>
        /// <returns></returns>
        public static string GetPathNameFromFullPath(string fullPathFileName)
        {
            // Null input gives null, which is different from the empty result for a path with no
            // folder part.
            string result = null;
            if(fullPathFileName!=null)
            {
                // Only a backslash counts as a separator here, and the separator is kept in the
                // result: "C:\dir\file.txt" gives "C:\dir\", while "file.txt" gives string.Empty.
                int index = fullPathFileName.LastIndexOf(@"\");
                if(index >= 0)
                    result = fullPathFileName.Substring(0, index + 1);
                else
                    result = string.Empty;
            }

            return result;
        }

        /// <summary>
        /// ファイルフルパスから、ファイル名を取得する。
        /// </summary>
        /// <param name="fullPathFileName"></param>
        /// <returns></returns>
        public static string GetFileNameFromFullPath(string fullPathFileName)
        {
            return Path.GetFileName(fullPathFileName);
        }

        /// <summary>
        /// FileInfo.Extension includes the leading dot and returns only the last extension, so
        /// "a.tar.gz" gives ".gz". A name with no dot gives an empty string.
        /// </summary>
        public static string GetFileExtensionName(string fileName)
        {
            FileInfo file = new FileInfo(fileName);
            return file.Extension;
        }

        /// <summary>
        /// ファイルフルパスから、拡張子を除いたファイル名を取得する。
        /// </summary>
        /// <param name="fullPathFileName"></param>
        /// <returns></returns>
        public static string GetFileNameWithoutExtensionFromFullPath(string fullPathFileName)
        {
            return Path.GetFileNameWithoutExtension(fullPathFileName);
        }

        /// <summary>
        /// Checks against the invalid file-name set, which includes the path separators, so a full
        /// path such as "C:\x.txt" is rejected. The name must not be null.
        /// </summary>
        public static bool IsValidFileName(string name)
        {
            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
            if(-1 != name.IndexOfAny(invalidFileNameChars))
            {
                return false;
            }
            return true;
        }

        #endregion

        #region ファイルの移動とコピー

        /// <summary>
        /// Returns false on any failure, including a destination that already exists, because
        /// FileInfo.MoveTo does not overwrite; RenameFile and RenameToBakFile delete the target
        /// first for this reason.
        /// </summary>
        public static bool MoveFile(string sourceFile, string destinationFile)
        {
            try
            {
                FileInfo file = new FileInfo(sourceFile);
                file.MoveTo(destinationFile);
                return true;
            }
            catch
            {
            }
            return false;
        }

        #endregion

        #region ファイル削除

        /// <summary>
        /// All failures are swallowed, so callers cannot tell whether the attributes were changed.
        /// When ReadOnly, System or Hidden is set, the whole attribute set is replaced by Archive
        /// alone, which also drops any other flags on the file.
        /// </summary>
        public static void MakeFileAttributeWritable(string file)
        {
            try
            {
                FileInfo fi = new FileInfo(file);
                if (fi.Exists)
                {
                    // Files that have none of the three flags are left untouched, so their
                    // existing attributes survive.
                    if ((fi.Attributes & FileAttributes.ReadOnly) != 0
                        || (fi.Attributes & FileAttributes.System) != 0
                        || (fi.Attributes & FileAttributes.Hidden) != 0)
                    {
                        // set file as archive.
                        fi.Attributes = FileAttributes.Archive;
                    }
                }
            }
            catch
            {
            }
        }

        // Note: This should only work for user data rather than SDK defined file!
        public static void DeleteFile(string file)
        {
            // A missing file is a no-op. Errors from Delete propagate to the caller; TryDeleteFile
            // is the wrapper that converts them to a bool.
            FileInfo fi = new FileInfo(file);
            if(fi.Exists)
            {
                MakeFileAttributeWritable(file);
                fi.Delete();
            }
        }

        // Note: This should only work for user data rather than SDK defined file!
        public static bool TryDeleteFile(string file)
        {
            // Returns true when the file did not exist, because DeleteFile does nothing in that
            // case.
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

        #region ファイルコピー

        /// <summary>
        /// Success is judged by the destination existing after the copy, not just by SafeCopyFile
        /// returning without an exception.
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

        /// ファイルを安全にコピーする。

        /// コピー先ファイルが存在していて、Readonlyなどの属性の場合でも、エラーにはならずにコピー可能。

        /// </summary>

        public static void SafeCopyFile(string sourceFile, string destinationFile)
        {
            // The destination folder is created when it is missing. When the folder exists, an
            // existing destination has its blocking attributes cleared first, so the overwriting
            // CopyTo is not refused by a read-only target.
            FileInfo fiSource = new FileInfo(sourceFile);
            FileInfo fiDest = new FileInfo(destinationFile);
            DirectoryInfo diDest = fiDest.Directory;
            // Directory.Create also creates any missing parent folders, so a deep destination path
            // works in one call.
            if(!diDest.Exists)
                diDest.Create();
            else
            {
                // コピー先ファイルの属性を書き込み可能にする
                MakeFileAttributeWritable(destinationFile);
            }

            // Overwrite is enabled, so an existing destination is replaced. The attribute clearing
            // that follows stops a read-only source from leaving a read-only copy behind.
            fiSource.CopyTo(destinationFile, true);

            // コピー後のファイルの属性を書き込み可能にする
            MakeFileAttributeWritable(destinationFile);
        }

        #endregion

        /// <summary>
        /// ファイルに.bakの拡張子を付けて、別ファイルに変更する。
        /// Example:
        /// filename is Xxxx.xml -> Xxxx.xml.bak
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <returns></returns>
        public static bool RenameToBakFile(string sourceFile)
        {
            // Null or empty input returns false without touching the file system. For example,
            // "Xxxx.xml" is moved to "Xxxx.xml.bak".
            if(sourceFile!=null && sourceFile.Length>0)
            {
                string targetFile = sourceFile + ".bak";
                // Any older backup is removed first because MoveFile cannot overwrite; a failed
                // delete is ignored and will then show up as a false result from MoveFile.
                TryDeleteFile(targetFile);

                return MoveFile(sourceFile, targetFile);
            }
            return false;
        }

        /// <summary>
        /// .xml形式ファイルの中身をチェックし、異常であれば復旧を行う。
        /// </summary>
        /// <param name="xmlFile">全パスファイル名</param>
        /// <param name="bakFile">リカバー用の全パスファイル名</param>
        public static string CheckAndFixXmlFile(string xmlFile, string bakFile)
        {
            // Returns null both when the file is missing and when it parses cleanly. A string is
            // returned only after a successful recovery; every other failure path throws.
            if(!File.Exists(xmlFile))
                return null;

            string result = null;

            // The parse exception is kept so that its message can be placed in the recovery report
            // or in the thrown error.
            Exception exception = null;
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(xmlFile);
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            // check whether it is parse ok.
            if (exception != null)
            {                
                // The corrupted content is saved to xmlFile + ".bad" before anything is
                // overwritten. Recovery from bakFile is attempted only when that copy succeeds, so
                // the damaged file is never lost.
                string filename = GetFileNameFromFullPath(xmlFile);
                // Now pass the "broken" xml document
                // Copy the current xml document to .bad file.
                if(TrySafeCopyFile(xmlFile, xmlFile + ".bad"))
                {
                    // Recover from the backup file.
                    if(!File.Exists(bakFile))
                    {
                        // With no backup to restore, the method throws; the corrupted xmlFile
                        // stays in place next to its ".bad" copy.
                        result = string.Format("Xml document \"{0}\" corrupted and no backup file to recover from.\n\n{1}", filename, exception.Message);
                        throw new Exception(result);
                    }
                    else if( TrySafeCopyFile(bakFile, xmlFile) )
                    {
                        // check backup file again.
                        try
                        {
                            // The backup has already been copied over xmlFile at this point, so a
                            // parse failure here leaves xmlFile holding the bad backup content
                            // while the original damaged content stays in the ".bad" file.
                            doc.Load(xmlFile);
                            // recover ok.
                            result = string.Format("Xml document \"{0}\" corrupted and Orion recoverd the last backup file.\n\n{1}", filename, exception.Message);
                        }
                        catch(Exception ex)
                        {
                            // The message carries the backup's parse error, not the original one.
                            result = string.Format("Xml document \"{0}\" corrupted and last backup file corrupted too.\n\n{1}", filename, ex.Message);
                            throw new Exception(result);
                        }
                    }
                    else
                    {
                        throw new Exception("Failed to copy .bak to xml document - " + GetFileNameFromFullPath(xmlFile));
                    }
                }
                else
                {
                    throw new Exception("Failed to copy corrupted xml document to .bad file - " + GetFileNameFromFullPath(xmlFile));
                }
            }
            doc = null;
            return result;
        }

        /// <summary>
        /// ファイル名をsourceFileからtargetFileに変更する。
        /// 重複する場合は、最初に削除する。
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <param name="targetFile"></param>
        /// <returns></returns>
        public static bool RenameFile(string sourceFile, string targetFile)
        {
            // Same delete-then-move order as RenameToBakFile, with any target name. A null or
            // empty source returns false.
            if(sourceFile!=null && sourceFile.Length>0)
            {
                TryDeleteFile(targetFile);
                return MoveFile(sourceFile, targetFile);
            }

            return false;
        }

        /// <summary>
        /// パス名とファイル名を連結する。
        /// パス名の末尾が区切り文字でなければ、slashを挟む。
        /// </summary>
        /// <param name="path"></param>
        /// <param name="filename"></param>
        /// <param name="slash"></param>
        /// <returns></returns>
        public static string ConcatPathAndFileName(string path, string filename, string slash = "/")
        {
            // The separator is added only when both parts are non-empty and the path does not
            // already end in a slash or backslash. With the default, "C:\dir" and "a.txt" give
            // "C:\dir/a.txt", "C:\dir\" and "a.txt" give "C:\dir\a.txt", and an empty path gives
            // just "a.txt".
            StringBuilder builder = new StringBuilder(path);
            if(builder.Length > 0 && filename != null && filename != string.Empty)
            {
                // The check reads path rather than the builder; the two hold the same text here
                // because nothing has been appended yet.
                if( path[path.Length-1] != '\\' && path[path.Length-1] != '/' )
                    builder.Append(slash);
            }
            builder.Append(filename);

            return builder.ToString();
        }

        /// <summary>
        /// 指定パスにフォルダーを作る。
        /// 成功したら　true
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool CreateFolder(string path)
        {
            // Returns true both when the folder already exists and when it is created; any
            // exception gives false.
            try
            {
                DirectoryInfo diNew = new DirectoryInfo(path);
                if (!diNew.Exists)
                    diNew.Create();
                return true;
            }
            catch {
                return false;
            }
        }

        /// <summary>
        /// Recursive fallback delete used by DeleteFolder. Each entry's attributes are reset to
        /// Normal before deletion so that read-only files and folders can be removed.
        /// </summary>
        private static void DeleteFileSystemInfo(FileSystemInfo fsi)
        {
            fsi.Attributes = FileAttributes.Normal;
            DirectoryInfo di = fsi as DirectoryInfo;

            if (di != null)
            {
                // Children are deleted before their folder because Delete on a DirectoryInfo
                // without the recursive flag needs an empty folder. An exception anywhere stops
                // the walk and propagates to the caller.
                foreach (FileSystemInfo dirInfo in di.GetFileSystemInfos())
                {
                    DeleteFileSystemInfo(dirInfo);
                }
            }

            fsi.Delete();
        }

        // return true if succeeded.
        public static bool DeleteFolder(string path)
        {
            // Returns true when the folder does not exist. Otherwise it first tries the standard
            // recursive delete and, if that throws, falls back to DeleteFileSystemInfo. False is
            // returned only when both attempts fail.
            DirectoryInfo di = new DirectoryInfo(path);

            try
            {
                if (di.Exists)
                {
                    // first, reset folder attribute so that we can delete all the files and sub folders inside of the folder
                    try
                    {
                        // Setting the attributes to Directory alone clears read-only or hidden
                        // flags on the folder itself. A failure here is ignored so the delete is
                        // still attempted.
                        di.Attributes = FileAttributes.Directory;
                    }
                    catch
                    {
                    }
                    // Delete(true) removes the whole tree, but it can fail on read-only entries
                    // inside the folder, which is the case the fallback below handles.
                    di.Delete(true);
                }
                return true;
            }
            catch
            {
                // The fallback resets attributes on every entry as it goes; any entries deleted by
                // the failed first attempt are no longer enumerated.
                try
                {
                    // Standard method failed...let's try non-standard...
                    DeleteFileSystemInfo(di);

                    return true;
                }
                catch
                {
                }
                return false;
            }
        }

        /// <summary>

        /// ファイル名登録の禁止文字列のみ置換： (0x20)より小さく、または(0x7F)より大きい文字の場合'_'置換。

        /// ファイル名とフォルダー名をチェック、不正な文字入りのパスを禁止。

        /// </summary>

        public static string ValidatePathNameWithOnlyAscii(string rawFileName, char invalidCharReplacement = '_')
        {
            // Invalid path characters are replaced first; then every character below 32 or above
            // 127 is replaced as well, so "résumé" becomes "r_sum_". The value 127 itself is kept.
            StringBuilder sb = new StringBuilder(ValidatePathName(rawFileName, invalidCharReplacement));
            for (int i = 0; i < sb.Length; i++)
            {
                //' Windows file names in operation system (Unicode).
                if (sb[i] < Convert.ToChar(32) ||
                    sb[i] > Convert.ToChar(127))
                    sb[i] = invalidCharReplacement;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Uses the invalid path set, not the invalid file-name set, so separators such as '\' and
        /// ':' pass through unchanged. Each invalid character is replaced rather than removed, so
        /// the length is preserved.
        /// </summary>
        public static string ValidatePathName(string rawPathName, char invalidCharReplacement = '_')
        {
            StringBuilder validFileName = new StringBuilder(rawPathName);

            char[] invalidfilechars = Path.GetInvalidPathChars();
            for (int i = 0; i < invalidfilechars.Length; i++)
            {
                validFileName.Replace(invalidfilechars[i], invalidCharReplacement);
            }

            return validFileName.ToString();
        }

        /// <summary>
        /// Unlike ValidatePathName, matching characters are removed, so the result can be shorter
        /// than the input. The same invalid path set is used.
        /// </summary>
        public static string RemoveInvalidCharFromFileName(string fileName)
        {
            StringBuilder validname = new StringBuilder(fileName);

            char[] invalidfilechars = Path.GetInvalidPathChars();
            // The loop walks backwards so that removing a character does not shift the indexes
            // still to be visited.
            for (int i = validname.Length - 1; i >= 0; i--)
            {
                if (Array.IndexOf(invalidfilechars, validname[i]) >= 0)
                    validname.Remove(i, 1);
            }

            return validname.ToString();
        }

        // 一意なファイル名を生成する。
        public static string GenerateUniqueFileNameInFolder(string sourceFileName, string targetFolder, bool asciiNameOnly)
        {
            // Returns only the new file name, without the folder. The folder is normalized so that
            // it can be joined directly with the candidate name in the existence check.
            string folderName = NormalizeFolderName(targetFolder);
            string filename = GetFileNameWithoutExtensionFromFullPath(sourceFileName);
            // The extension keeps its leading dot, so joining name and extension restores the
            // original form.
            string extname = FileIOUtility.GetFileExtensionName(sourceFileName);

            // When ASCII-only names are requested, the name and the extension are sanitized
            // separately, and each non-ASCII character becomes '_'.
            if (asciiNameOnly)
            {
                filename = FileIOUtility.ValidatePathNameWithOnlyAscii(filename);
                extname = FileIOUtility.ValidatePathNameWithOnlyAscii(extname);
            }

            // Numbers are appended to the name before the extension, starting at 1. For
            // "report.txt" with "report.txt" and "report1.txt" already present, the loop returns
            // "report2.txt".
            int index = 1;
            string newFileName = filename + extname;
            while (File.Exists(folderName + newFileName))
            {
                newFileName = filename + index.ToString() + extname;
                index++;
            }

            return newFileName;
        }

        /// <summary>
        /// 指定のフォルダー内のすべてのファイルを削除する。
        /// 指定のファイル名の除外対象とそのパターンを指定できる。
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="filesToKeep"></param>
        public static void DeleteAllFilesInFolderExcept(string folder, IEnumerable<string> filesToKeep, string searchPattern = null)
        {
            // Nothing happens when the folder is missing. Only files directly in the folder are
            // considered, not files in subfolders.
            if(Directory.Exists(folder))
            {
                // delete all the files in the folder.
                string[] files = null;
                // A null or empty pattern lists every file.
                if(!string.IsNullOrEmpty(searchPattern))
                    files = Directory.GetFiles(folder, searchPattern);
                else
                    files = Directory.GetFiles(folder);

                for(int i=0; i<files.Length; i++)
                {
                    if(filesToKeep!=null)
                    {
                        foreach(string keepfile in filesToKeep)
                        {
                            // GetFiles returns full paths, so each keep entry must be a full path
                            // in the same form; the match ignores case. Kept entries are blanked
                            // out in the array so the delete pass can skip them.
                            if(files[i].Equals(keepfile, StringComparison.OrdinalIgnoreCase))
                            {
                                // keep this file...don't delete it.
                                files[i]=string.Empty;
                                break;
                            }
                        }
                    }
                }

                // Each delete goes through TryDeleteFile, so a file that cannot be removed is
                // skipped silently and the remaining files are still processed.
                foreach(string file in files)
                {
                    if(file != string.Empty)
                    {
                        TryDeleteFile(file);
                    }
                }
            }
        }

        /// <summary>
        /// 指定のフォルダー内のすべてのサブフォルダーを削除する。
        /// 指定のフォルダー名の除外対象とそのパターンを指定できる。
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="subFolderToKeep"></param>
        public static void DeleteAllSubFolderExcept(string folder, string subFolderToKeep, string searchPattern = null)
        {
            // Wraps the single name in a one-element array for the list overload; a null name
            // simply never matches.
            DeleteAllSubFolderExcept(folder, new string[] { subFolderToKeep }, searchPattern);
        }

        /// <summary>
        /// 指定のフォルダー内のすべてのサブフォルダーを削除する。
        /// 指定のフォルダー名の除外対象とそのパターンを指定できる。
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="subFoldersToKeep"></param>
        public static void DeleteAllSubFolderExcept(string folder, IEnumerable<string> subFoldersToKeep, string searchPattern = null)
        {
            // Nothing happens when the folder is missing. Only direct subfolders are listed, and
            // each one that is not kept is removed together with its contents.
            if (Directory.Exists(folder))
            {
                // delete all the sub folders in the folder.
                string[] subFolders = null;
                if(searchPattern!=null && searchPattern!=string.Empty)
                    subFolders = Directory.GetDirectories(folder, searchPattern);
                else
                    subFolders = Directory.GetDirectories(folder);

                for (int i = 0; i < subFolders.Length; i++)
                {
                    if(subFoldersToKeep!=null)
                    {
                        foreach(string keepfolder in subFoldersToKeep)
                        {
                            // The listed folder is normalized to end in a backslash before the
                            // case-insensitive comparison, so keep entries must be full paths with
                            // a trailing backslash, as NormalizeFolderName produces.
                            if(NormalizeFolderName(subFolders[i]).Equals(keepfolder, StringComparison.OrdinalIgnoreCase))
                            {
                                // keep this folder...don't delete it.
                                subFolders[i] = string.Empty;
                                break;
                            }
                        }
                    }
                }

                // DeleteFolder reports failure as false, and that result is ignored here, so
                // folders that cannot be deleted are skipped silently.
                foreach (string subFolder in subFolders)
                {
                    if(subFolder != string.Empty)
                    {
                        FileIOUtility.DeleteFolder(subFolder);
                    }
                }
            }
        }

        /// <summary>
        /// 使用可能なドライブを検索する
        /// </summary>
        /// <param name="supportedDriveFormats"></param>
        /// <returns></returns>
        public static List<DriveInfo> GetAvailableExternalUSBDrives(string[] supportedDriveFormats = null)
        {
            // A null or empty format list accepts any file system; see USBDriveSearcher for how
            // the drives are found.
            return USBDriveSearcher.GetAvailableUSBDrives(supportedDriveFormats);
        }

        #region フォルダーが存在しない場合は作る

        public static void SaveBitmapFile(Image image, string fileName, ImageFormat format)
        {
            // The folder is created only when the path has a backslash-separated folder part that
            // does not exist yet.
            string path = GetPathNameFromFullPath(fileName);
            if(path != null && path != string.Empty && !Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // OpenOrCreate followed by SetLength(0) truncates an existing file, so an older and
            // longer file leaves no trailing bytes behind the new image.
            using(FileStream fs = new FileStream(fileName, FileMode.OpenOrCreate))
            {
                fs.SetLength( 0 );
                image.Save(fs,format);
                fs.Flush();
                fs.Close();
            }
        }

        #endregion

        /// <summary>
        /// イメージファイルを読み込みます
        /// </summary>
        /// <param name="imageFile"></param>
        /// <returns></returns>
        public static Image LoadImageFromFile(string imageFile)
        {
            // Returns null when the file does not exist or when both loading attempts fail. The
            // caller owns and must dispose the returned image.
            Image img = null;
            if (File.Exists(imageFile))
            {
                try
                {
                    // Image.FromFile keeps the file locked until the image is disposed.
                    img = Image.FromFile(imageFile);
                }
                catch
                {
                    try
                    {
                        // The stream fallback copies the decoded image into a new Bitmap. GDI+
                        // needs the source stream for the image's whole lifetime, so the copy is
                        // what allows the stream to be closed and the first image disposed.
                        using (FileStream fs = new FileStream(imageFile, FileMode.Open, FileAccess.Read))
                        {
                            img = Image.FromStream(fs);
                            Bitmap tempBitmap = new Bitmap(img);
                            img.Dispose();
                            fs.Close();
                            img = tempBitmap;
                        }
                    }
                    catch
                    {
                    }
                }
            }

            return img;
        }

        /// <summary>
        /// ビットマップファイルを読み込みます
        /// </summary>
        /// <param name="imageFile"></param>
        /// <returns></returns>
        public static Bitmap LoadBitmapFromFile(string imageFile)
        {
            // Bitmap results are passed through unchanged. Other image types, such as metafiles,
            // are converted to a new Bitmap and the original is disposed. Null is returned when
            // loading fails.
            Bitmap result = null;
            Image image = LoadImageFromFile(imageFile);
            if(image!=null)
            {
                if(image is Bitmap)
                {
                    result = image as Bitmap;
                }
                else
                {
                    result = new Bitmap(image);
                    image.Dispose();
                }
            }
            return result;
        }

        /// <summary>
        /// イメージファイルのサイズを取得します。
        /// </summary>
        public static Size GetImageSize(string imageFile)
        {
            // Size.Empty is returned when the image cannot be loaded. The loaded image is disposed
            // after its size is read, and using tolerates a null image.
            Size size = Size.Empty;
            using (Image image = FileIOUtility.LoadImageFromFile(imageFile))
            {
                if(image!=null)
                    size = image.Size;
            }
            return size;
        }

        /// <summary>
        /// テキストファイルを書き込みます。
        /// </summary>
        /// <param name="textData"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool SaveTextFile(string textData,  string fileName)
        {
            // Returns true on success and false on any exception. The stream is closed on both
            // paths.
            FileStream fs = null;
            try
            {
                // An existing file is truncated to zero length before writing, so no old content
                // is left past the new text.
                fs = new FileStream(fileName, FileMode.OpenOrCreate);
                fs.SetLength( 0 );
                //' 2 bytes Unicode header
                fs.WriteByte(0xFF);
                // FF FE is the byte order mark for UTF-16 little-endian, which matches the
                // Encoding.Unicode bytes written next.
                fs.WriteByte(0xFE);

                // write each data
                byte[] sarray = Encoding.Unicode.GetBytes(textData);
                // Encoding.Unicode.GetBytes does not add a byte order mark, so the two bytes
                // written above appear only once.
                fs.Write(sarray, 0, sarray.Length);
                fs.Close();
                fs.Dispose();
                return true;
            }
            catch
            {
                if(fs!=null)
                {
                    fs.Close();
                    fs.Dispose();
                }
            }
            return false;
        }

        /// <summary>
        /// Writes a metafile at the given path whose frame is width by height pixels and fills the
        /// whole frame with solid black.
        /// </summary>
        public static void CreateVerticalLineMetaFile(string file, int width, int height)
        {
            // A screen Graphics from a zero window handle supplies the reference device context
            // that the Metafile constructor needs.
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                Rectangle mRectangle = new Rectangle(0, 0, width, height);

                // The reference device context stays acquired for as long as the metafile is alive
                // and is released only after the metafile has been disposed.
                using (Metafile mf = new Metafile(file, graphics.GetHdc(), mRectangle, MetafileFrameUnit.Pixel))
                {
                    using (Graphics g = Graphics.FromImage(mf))
                    {
                        using (SolidBrush brush = new SolidBrush(Color.Black))
                        {
                            // The fill covers the full frame rectangle, so the recorded picture is
                            // a solid black block of the requested size.
                            g.FillRectangle(brush, mRectangle);
                            g.Flush();
                        }
                    }
                }
                // Each GetHdc call must be paired with ReleaseHdc before the Graphics is disposed.
                graphics.ReleaseHdc();
            }
        }

        #region それぞれのファイルダイアログボックスの表示

        // Output Directory
        public static string SaveAsFileDialog(Form ownerWindow, string filter, string initialDirectory, string initialFilename, string defaultExt = null, string title = null)
        {
            // The owner form, if given, shows a wait cursor while the dialog is prepared and
            // shown, and the default cursor afterwards. Cancelling returns null.
            if (ownerWindow != null)
            {
                ownerWindow.Cursor = Cursors.WaitCursor;
            }

            // Existing files prompt for overwrite confirmation, and the folder part of the chosen
            // path must already exist.
            string filename = null;
            using (SaveFileDialog saveFile = new SaveFileDialog())
            {
                saveFile.Filter = filter;
                saveFile.InitialDirectory = initialDirectory;
                saveFile.FileName = initialFilename;
                if (defaultExt != null && defaultExt != string.Empty)
                    saveFile.DefaultExt = defaultExt;
                if (title != null && title != string.Empty)
                    saveFile.Title = title;
                saveFile.CheckPathExists = true;
                saveFile.OverwritePrompt = true;
                saveFile.ValidateNames = true;

                // The owner is passed so that the dialog is modal to it; a null owner is allowed.
                if (saveFile.ShowDialog(ownerWindow) == DialogResult.OK)
                {
                    filename = saveFile.FileName;
                }

            }

            // The cursor is reset to Default, not to whatever cursor the form had before the call.
            if (ownerWindow != null)
            {
                ownerWindow.Cursor = Cursors.Default;
            }

            return filename;
        }

        // Open File (history list)
        public static string OpenFileDialog(Form ownerWindow, string filter,
            string initialFilename, string defaultExt = null, string title = null)
        {
            // Returns one existing file's full path, or null when the user cancels.
            if (ownerWindow != null)
            {
                ownerWindow.Cursor = Cursors.WaitCursor;
            }

            string filename = null;
            using (OpenFileDialog openFile = new OpenFileDialog())
            {
                openFile.Filter = filter;
                // initialFilename is split into folder and name here; only a backslash separates
                // them, so the whole string becomes the file name when it has no backslash.
                openFile.InitialDirectory = GetPathNameFromFullPath(initialFilename);
                openFile.FileName = GetFileNameFromFullPath(initialFilename);
                if (defaultExt != null && defaultExt != string.Empty)
                {
                    openFile.AddExtension = true;
                    openFile.DefaultExt = defaultExt;
                }
                if (title != null && title != string.Empty)
                    openFile.Title = title;
                // CheckFileExists means that only files already on disk can be chosen.
                openFile.CheckFileExists = true;
                openFile.CheckPathExists = true;
                openFile.Multiselect = false;
                openFile.ShowReadOnly = false;
                openFile.ValidateNames = true;

                if (openFile.ShowDialog(ownerWindow) == DialogResult.OK)
                {
                    filename = openFile.FileName;
                }
            }

            if (ownerWindow != null)
            {
                ownerWindow.Cursor = Cursors.Default;
            }

            return filename;
        }

        /// <summary>
        /// Returns every selected path, or null when the user cancels.
        /// </summary>
        public static string[] OpenFileDialogMultiSelect(Form ownerWindow, string filter, string initialDirectory, string initialFilename, string defaultExt = null, string title = null, int filterIndex = 1)
        {
            if (ownerWindow != null)
            {
                ownerWindow.Cursor = Cursors.WaitCursor;
            }

            string[] filenames = null;
            using (OpenFileDialog openFile = new OpenFileDialog())
            {
                openFile.Filter = filter;
                openFile.InitialDirectory = initialDirectory;
                openFile.FileName = initialFilename;

                if (defaultExt != null && defaultExt != string.Empty)
                {
                    openFile.AddExtension = true;
                    openFile.DefaultExt = defaultExt;

                    // FilterIndex is one-based and is applied only when a default extension is
                    // given and the index is positive; otherwise the dialog keeps its own default.
                    if(filterIndex>0)
                        openFile.FilterIndex = filterIndex;
                }
                if (title != null && title != string.Empty)
                {
                    openFile.Title = title;
                }
                openFile.CheckFileExists = true;
                openFile.CheckPathExists = true;
                // Multiselect is what makes FileNames return more than one path.
                openFile.Multiselect = true;
                openFile.ShowReadOnly = false;
                openFile.ValidateNames = true;

                if (openFile.ShowDialog(ownerWindow) == DialogResult.OK)
                {
                    filenames = openFile.FileNames;
                }
            }

            if (ownerWindow != null)
            {
                ownerWindow.Cursor = Cursors.Default;
            }

            return filenames;
        }

        /// <summary>
        /// Returns the chosen folder, or null when the user cancels. The description and initial
        /// selection are applied only when they are not null.
        /// </summary>
        public static string BrowseFolderDialog(Form ownerWindow, bool showNewFolderButton = false, string description = null, string selectedPath = null, Environment.SpecialFolder rootFolder = Environment.SpecialFolder.Desktop)
        {
            if (ownerWindow != null)
            {
                ownerWindow.Cursor = Cursors.WaitCursor;
            }

            string path = null;
            using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
            {
                folderDialog.RootFolder = rootFolder;
                folderDialog.ShowNewFolderButton = showNewFolderButton;
                if(description!=null)
                    folderDialog.Description = description;
                if(selectedPath!=null)
                    folderDialog.SelectedPath = selectedPath;

                if (folderDialog.ShowDialog(ownerWindow) == DialogResult.OK)
                {
                    // The chosen folder is normalized to end with a backslash, so callers can
                    // append a file name directly.
                    path = FileIOUtility.NormalizeFolderName(folderDialog.SelectedPath);
                }
            }

            if (ownerWindow != null)
            {
                ownerWindow.Cursor = Cursors.Default;
            }

            return path;
        }
        #endregion

        #region プロセッサIDの取得

        /// <summary>
        /// Returns null on any failure, including the wrapped exceptions that GetProcessorId
        /// throws.
        /// </summary>
        public static string TryGetProcessorId()
        {
            try
            {
                return GetProcessorId();
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Queries WMI for processor IDs and returns the first non-empty one. With no processor
        /// objects the result is string.Empty, and when none of the values is non-empty it is the
        /// last value read. Any query error is rethrown as a new Exception with a message.
        /// </summary>
        public static string GetProcessorId()
        {
            string Id = string.Empty;

            string strQuery = "SELECT ProcessorId FROM Win32_Processor";

            try
            {
                // Enumeration happens inside the try, so errors raised while iterating the results
                // are also wrapped.
                ManagementObjectSearcher result = new ManagementObjectSearcher(strQuery);
                ManagementObjectCollection mObjCol = result.Get();

                foreach (ManagementObject mObj in mObjCol)
                {
                    // Values that are not strings become null through the as cast, and the loop
                    // moves on to the next processor object.
                    Id = mObj["ProcessorId"] as string;
                    if (!string.IsNullOrEmpty(Id))
                    {
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                // The comparison is exact and includes a trailing space; any other message falls
                // through to the generic wrapper.
                if (exc.Message == "Invalid query ")
                {
                    throw new Exception("\n\nThe WMI Service appears to be having problems.  Please reboot your system and try again.\n\n");
                }
                else
                {
                    throw new Exception("GetProcessorId() failed!\r\n\r\n" + exc.Message);
                }
            }

            return Id;
        }

        #endregion

        /// <summary>
        /// Finds USB drives by walking WMI associations: disk drive, then its partitions, then
        /// their logical disks, then the matching Win32_LogicalDisk, whose DeviceID becomes a
        /// DriveInfo.
        /// </summary>
        internal class USBDriveSearcher
        {
            /// <summary>
            /// An optional list of file-system names filters the result; a null or empty list
            /// accepts every drive found. Errors for a single drive are swallowed, so that drive is
            /// just left out of the list.
            /// </summary>
            public static List<DriveInfo> GetAvailableUSBDrives(string[] supportedDriveFormats=null)
            {
                List<DriveInfo> usbDrives = new List<DriveInfo>();
                string queryString = "select DeviceID, MediaType,InterfaceType from Win32_DiskDrive";
                // This top-level query is outside any try, so a WMI failure here propagates to the
                // caller.
                ManagementObjectCollection diskDriveCollection = (new ManagementObjectSearcher(queryString)).Get();
                foreach (ManagementObject diskDrive in diskDriveCollection)
                {
                    try
                    {
                        // Both properties are lower-cased so the substring tests ignore case. A
                        // missing property makes ToString throw, and the catch below then skips
                        // that disk.
                        string mediaType = diskDrive["MediaType"].ToString().ToLowerInvariant();
                        string interfaceType = diskDrive["InterfaceType"].ToString().ToLowerInvariant();
                        // Only check for removable or external drive
                        if ((mediaType.Contains("external") || mediaType.Contains("removable"))
                            && interfaceType.Contains("usb"))
                        {
                            // Associated with Disk Drive
                            queryString = String.Format("associators of " + "{{Win32_DiskDrive.DeviceID='{0}'}} where AssocClass = Win32_DiskDriveToDiskPartition",
                                diskDrive["DeviceID"]);
                            // The doubled braces in the format string become literal braces,
                            // producing a WQL associators query keyed on the disk's DeviceID.
                            ManagementObjectCollection diskPartitionCollection = (new ManagementObjectSearcher(queryString)).Get();
                            foreach (ManagementObject diskPartition in diskPartitionCollection)
                            {
                                if (diskPartition != null)
                                {
                                    // Associated with Disk partition
                                    queryString = String.Format("associators of " + "{{Win32_DiskPartition.DeviceID='{0}'}} where AssocClass= Win32_LogicalDiskToPartition",
                                        diskPartition["DeviceID"]);
                                    // Same associators pattern one level down: partition to
                                    // logical disks.
                                    ManagementObjectCollection logicalDiskCollection = (new ManagementObjectSearcher(queryString)).Get();
                                    foreach (ManagementObject logicalDisk in logicalDiskCollection)
                                    {
                                        if (logicalDisk != null)
                                        {
                                            // Associated with Logical Disk
                                            queryString = String.Format("select * from Win32_LogicalDisk where Name='{0}'", logicalDisk["Name"]);
                                            // The logical disk is looked up again by Name to get
                                            // the full Win32_LogicalDisk object.
                                            ManagementObjectSearcher LogicalDiskQuery = new ManagementObjectSearcher(queryString);
                                            ManagementObjectCollection LogicalDiskQueryCollection = LogicalDiskQuery.Get();
                                            ManagementObjectCollection.ManagementObjectEnumerator enumerator =
                                                LogicalDiskQueryCollection.GetEnumerator();
                                            // Only the first matching logical disk is used.
                                            if (enumerator != null)
                                            {
                                                if (enumerator.MoveNext())
                                                {
                                                    ManagementObject searchResult = (ManagementObject)enumerator.Current;
                                                    if (searchResult != null)
                                                    {
                                                        try
                                                        {
                                                            // The logical disk's DeviceID is the drive name
                                                            // passed to DriveInfo. Reading DriveFormat can throw
                                                            // for a drive that is not ready, and that drive is
                                                            // then left out.
                                                            DriveInfo targetDrive = new DriveInfo(searchResult["DeviceID"].ToString());
                                                            try
                                                            {
                                                                // Check if supported drive format.
                                                                bool supported = false;
                                                                // The format check is skipped entirely when no
                                                                // formats are given, so DriveFormat is read only
                                                                // when a filter exists.
                                                                if(supportedDriveFormats==null || supportedDriveFormats.Length==0)
                                                                {
                                                                    supported = true;
                                                                }
                                                                else
                                                                {
                                                                    // Formats match case-insensitively, so an entry
                                                                    // "fat32" accepts a drive reporting "FAT32".
                                                                    foreach(string support in supportedDriveFormats)
                                                                    {
                                                                        if(targetDrive.DriveFormat.Equals(support, StringComparison.OrdinalIgnoreCase))
                                                                        {
                                                                            supported = true;
                                                                            break;
                                                                        }
                                                                    }
                                                                }

                                                                if(supported)
                                                                {
                                                                    string label = targetDrive.VolumeLabel;

                                                                    usbDrives.Add(targetDrive);
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }                                                           
                                                        }
                                                        catch
                                                        {
                                                        }

                                                        // Each WMI object and collection is disposed after
                                                        // its level of the walk finishes.
                                                        searchResult.Dispose();
                                                    }
                                                }
                                                enumerator.Dispose();
                                            }
                                        }
                                    }
                                    logicalDiskCollection.Dispose();
                                }
                            }
                            diskPartitionCollection.Dispose();
                        }
                    }
                    catch
                    {
                    }
                }
                // The drive list is built up as the walk goes, so every drive that passed all
                // checks is returned even when other disks failed along the way.
                diskDriveCollection.Dispose();
                return usbDrives;
            }
        }
    }
}

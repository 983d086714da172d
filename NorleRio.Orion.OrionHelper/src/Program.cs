/*
 * Command-line entry point: the first argument, compared case-insensitively, selects one action,
 * and that action's return value becomes the exit code. Missing or unknown commands exit with -1.
 * The registry commands take a key, a value name and a value, and write the value as a string only
 * when it differs. The license commands load the stored license string through
 * `NLSV10LicenseHelper`, initialize it with a log folder at "..\log\" relative to the application
 * folder, then activate or return the license. Other commands clear stored license data, report
 * terminal-session state, or open a MAPI mail dialog described by a property file. The file
 * helpers carry out the license DLL swap.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NorleRio.Orion;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.OrionHelper
{
    class Program
    {
        /// <summary>
        /// Only `args[0]` is inspected here; each handler reads the remaining arguments itself and
        /// returns its own codes.
        /// </summary>
        static int Main(string[] args)
        {
            int ret = -1;

            if (args.Length > 0 )
            {
                if (args[0].Equals("-regLM", StringComparison.OrdinalIgnoreCase))
                {
                    ret = DoWriteRegistry_Core(Microsoft.Win32.Registry.LocalMachine, args);
                }
                else if (args[0].Equals("-regLM32", StringComparison.OrdinalIgnoreCase))
                {
                    // The 32-bit registry view of LocalMachine is opened just for this write and
                    // disposed afterwards.
                    using (Microsoft.Win32.RegistryKey baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32))
                    {
                        ret = DoWriteRegistry_Core(baseKey, args);
                    }                    
                }
                else if (args[0].Equals("-regCR", StringComparison.OrdinalIgnoreCase))
                {
                    ret = DoWriteRegistry_Core(Microsoft.Win32.Registry.ClassesRoot, args);
                }
                else if (args[0].Equals("-regAny", StringComparison.OrdinalIgnoreCase))
                {
                    ret = DoWriteRegistryAny(args);
                }                
                else if (args[0].Equals("-deactivate", StringComparison.OrdinalIgnoreCase))
                {
                    ret = DoDeactivate();
                }
                else if (args[0].Equals("-deactivate_upd", StringComparison.OrdinalIgnoreCase))
                {
                    ret = DoDeactivateAndUpgrade();
                }
                else if (args[0].Equals("-activate", StringComparison.OrdinalIgnoreCase))
                {
                    ret = DoActivate();
                }
                else if (args[0].Equals("-checkTSS", StringComparison.OrdinalIgnoreCase))
                {
                    ret = DoCheckTerminalServiceSession();
                }
                else if (args[0].Equals("-clearData", StringComparison.OrdinalIgnoreCase))
                {
                    ret = DoClearLicenseData(true);
                }
                else if (args[0].Equals("-clearDataQuiet", StringComparison.OrdinalIgnoreCase))
                {
                    ret = DoClearLicenseData(false);
                }
                else if (args[0].Equals("-email", StringComparison.OrdinalIgnoreCase))
                {
                    ret = DoEmail(args);
                }
            }

            return ret;
        }

        /// <summary>
        /// Same behavior as `DoWriteRegistry_Core` on LocalMachine, except that `args[1]` is used
        /// as given, without stripping a hive prefix. It compares the existing value's `ToString`
        /// text before writing.
        /// </summary>
        private static int DoWriteRegistry_LocalMachine(string[] args)
        {
            int ret = -1;
            Microsoft.Win32.RegistryKey key = null;

            try
            {
                if (args.Length >= 4)
                {
                    string sub = args[1];
                    string paramName = args[2];
                    string paramValue = args[3];

                    key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(sub, true);
                    if (key == null)
                    {
                        key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(sub);
                    }

                    if (key != null)
                    {
                        string current = string.Empty;
                        object obj = key.GetValue(paramName);
                        if (obj != null)
                            current = obj.ToString();
                        if (current != paramValue)
                        {
                            key.SetValue(paramName, paramValue, Microsoft.Win32.RegistryValueKind.String);
                        }
                        // Returns 0 whether or not a write was needed; any exception leaves -1.
                        ret = 0;
                    }
                }
            }
            catch { }
            finally
            {
                if (key != null)
                {
                    key.Close();
                    key.Dispose();
                }
            }

            return ret;
        }

        /// <summary>
        /// `args[1]` names a property file in "..\temp\" relative to the application folder. Return
        /// codes: -1 missing argument, -2 file failed to load, -3 bad descriptor or missing
        /// attachment, -4 mail dialog failed, 0 success.
        /// </summary>
        private static int DoEmail(string[] args)
        {
            if (args.Length >= 2 && args[1] != null)
            {
                string appFolder = NormalizeFolderName(AppDomain.CurrentDomain.BaseDirectory);
                string tempFolder = System.IO.Path.Combine(appFolder, "..\\temp\\");
                string fileName = tempFolder + args[1].Trim();

                PropertyList setting = new PropertyList();

                try
                {
                    setting.Load(fileName);
                }
                catch (Exception err)
                {
                    Console.Write("Failed to open setting file - " + fileName + "\r\n" + err.Message);
                    return -2;
                }

                string subject, body, to;
                int fileCount;
                List<string> attachFiles;
                try
                {
                    subject = setting.GetProperty("Subject");
                    body = setting.GetProperty("Body");
                    to = setting.GetProperty("To");
                    // Attachments are read from File1 through FileN, where N is FileCount. A
                    // missing FileCount defaults to 0, meaning no attachments; an empty entry or a
                    // nonexistent path aborts with -3.
                    fileCount = setting.GetIntProperty("FileCount", 0);
                    attachFiles = new List<string>();
                    for (int i = 1; i <= fileCount; i++)
                    {
                        string filePath = setting.GetProperty("File" + i.ToString(), string.Empty);
                        if (String.IsNullOrEmpty(filePath))
                        {
                            throw new Exception("Invalid attachment - " + i.ToString());
                        }
                        if (!File.Exists(filePath))
                        {
                            throw new Exception("Attachment file not found - " + filePath);
                        }
                        attachFiles.Add(filePath);
                    }                   
                }
                catch (Exception err)
                {
                    Console.Write("Error found in email descriptor\r\n" + err.Message);
                    return -3;
                }

                try
                {
                    MapiMailMessage message = new MapiMailMessage();
                    foreach (string file in attachFiles)
                    {
                        message.Files.Add(file);
                    }
                    message.Subject = subject;
                    message.Body = body;
                    message.Recipients.Add(to, MapiMailMessage.RecipientType.To);

                    // A false result from the dialog is turned into an exception carrying the
                    // message's error text, which produces -4.
                    if (!message.SendMailDialog())
                    {
                        throw new Exception(message.ErrorMessage);
                    }
                }
                catch (Exception err)
                {
                    Console.Write("Error in start MAPI email client:\r\n" + err.Message);
                    return -4;
                }
                return 0;
            }
            else
                return -1;
        }

        private static int DoWriteRegistry_ClassesRoot(string[] args)
        {
            return DoWriteRegistry_Core(Microsoft.Win32.Registry.ClassesRoot, args);
        }

        /// <summary>
        /// Expects `args[1]` as the subkey, `args[2]` as the value name and `args[3]` as the value;
        /// `args[0]` is ignored. Fewer than four arguments, or any exception, returns -1. A missing
        /// subkey is created.
        /// </summary>
        private static int DoWriteRegistry_Core(Microsoft.Win32.RegistryKey rootKey, string[] args)
        {
            int ret = -1;
            Microsoft.Win32.RegistryKey key = null;

            try
            {
                if (args.Length >= 4)
                {
                    string sub = args[1];
                    string paramName = args[2];
                    string paramValue = args[3];

                    // Accepts a full path that starts with the hive name. For example, with root
                    // "HKEY_LOCAL_MACHINE", "HKEY_LOCAL_MACHINE\SOFTWARE\X" becomes "SOFTWARE\X".
                    if (sub.StartsWith(rootKey.Name, System.StringComparison.OrdinalIgnoreCase))
                    {
                        sub = sub.Substring(rootKey.Name.Length);
                        if (sub.StartsWith("\\"))
                            sub = sub.Substring(1);
                    }

                    key = rootKey.OpenSubKey(sub, true);
                    if (key == null)
                    {
                        key = rootKey.CreateSubKey(sub);                        
                    }

                    if (key != null)
                    {
                        object obj = key.GetValue(paramName);
                        // An existing value that isn't a string gives null from `as`, so it is
                        // replaced by a string value.
                        if (obj == null || paramValue != (obj as string))
                        {
                            key.SetValue(paramName, paramValue, Microsoft.Win32.RegistryValueKind.String);                            
                        }
                        ret = 0;
                    }
                }
            }
            catch { }
            finally
            {
                if (key != null)
                {
                    key.Close();
                    key.Dispose();
                }
            }

            return ret;
        }

        /// <summary>
        /// `Registry.GetValue` and `SetValue` take a full key name that begins with the hive name,
        /// for example "HKEY_CURRENT_USER\Software\X"; `SetValue` creates the key if needed.
        /// Returns 0 after the check or write, and -1 for too few arguments or any exception.
        /// </summary>
        private static int DoWriteRegistryAny(string[] args)
        {
            int ret = -1;

            try
            {
                if (args.Length >= 4)
                {
                    string keyName = args[1];
                    string paramName = args[2];
                    string paramValue = args[3];

                    object obj = Microsoft.Win32.Registry.GetValue(keyName, paramName, null);
                    if (obj == null || paramValue != (obj as string))
                    {
                        Microsoft.Win32.Registry.SetValue(keyName, paramName, paramValue, Microsoft.Win32.RegistryValueKind.String);
                    }
                    ret = 0;
                }
            }
            catch { }

            return ret;
        }

        /// <summary>
        /// Returns -100 when no license number can be read, 0 when the license was returned, and
        /// -1001 when returning failed. `appFolder` ends with a backslash, which `LoadLicenseData`
        /// relies on when building the file name.
        /// </summary>
        private static int DoDeactivate()
        {
            int ret = -100;//-100; // not found
            string appFolder = NormalizeFolderName(AppDomain.CurrentDomain.BaseDirectory);
            string logFolder = System.IO.Path.Combine(appFolder, "..\\log\\");

            bool needSaveBack = false;
            string data = NLSV10LicenseHelper.LoadLicenseData(appFolder, out needSaveBack);
            if (!string.IsNullOrEmpty(data))
            {
                string licenseNumber = string.Empty;
                LicenseData licenseData = new LicenseData();
                if (licenseData.LoadData(data))
                {
                    licenseNumber = licenseData.LicenseNumber;
                }

                if (!string.IsNullOrEmpty(licenseNumber))
                {
                    System.Exception exception = null;
                    NLSV10License nls = new NLSV10License();
                    // `Initialize` throws when the library fails to start, and nothing in this
                    // method catches it.
                    NLSV10LicenseHelper.Initialize(logFolder);
                    if (NLSV10LicenseHelper.ReturnLicense(licenseNumber, out exception, false))
                    {
                        Console.WriteLine("License deactivated.");
                        ret = 0;
                    }
                    else
                    {
                        Console.WriteLine("License deactivation failed - " + exception.Message);
                        ret = -1001;
                    }
                }
            }

            if (ret == -100) // not found
                Console.WriteLine("License number not found.");

            return ret;
        }

        /// <summary>
        /// Requires "sionfc10.dll.new" beside the application; without it, returns -3001. It
        /// deactivates first and continues only on 0 or -100 (no license found). It then renames
        /// the current DLL to ".old" and the ".new" file to the current name. If the second rename
        /// fails, it tries to restore ".old".
        /// </summary>
        private static int DoDeactivateAndUpgrade()
        {
            int ret = -3001;
            string appFolder = NormalizeFolderName(AppDomain.CurrentDomain.BaseDirectory);
            string licenseDllFile = appFolder + "sionfc10.dll";
            string licenseDllFileOld = licenseDllFile + ".old";
            string licenseDllFileNew = licenseDllFile + ".new";
            if (System.IO.File.Exists(licenseDllFileNew))
            {
                ret = DoDeactivate();
                if (ret == 0 || ret == (-100))
                {
                    if (RenameFile(licenseDllFile, licenseDllFileOld))
                    {
                        if (RenameFile(licenseDllFileNew, licenseDllFile))
                        {
                            Console.WriteLine("License DLL upgraded OK.");
                            ret = 0;
                        }
                        else
                        {
                            Console.WriteLine("License Dll upgrading error - Failed to rename new License DLL.");
                            // `RenameFile` deletes the target first, so any partial current file
                            // is removed before ".old" is moved back.
                            if (RenameFile(licenseDllFileOld, licenseDllFile))
                            {
                                Console.WriteLine("Rollback to old License DLL.");
                            }
                            else
                            {
                                Console.WriteLine("Failed to rollback to old License DLL - You need to reinstall Orion.");
                            }
                        }
                    }
                    else
                    {
                        Console.WriteLine("License Dll upgrading error - Failed to rename to old License DLL.");
                    }
                }
            }
            else
            {
                Console.WriteLine("License Dll upgrading error - New License DLL not found.");
            }

            return ret;
        }

        /// <summary>
        /// Returns -100 when no license number can be read, 0 after a successful internet
        /// activation, and -2001 on failure. `Initialize` may throw, and that exception is not
        /// caught here.
        /// </summary>
        private static int DoActivate()
        {
            int ret = -100;//-100; // not found
            string appFolder = NormalizeFolderName(AppDomain.CurrentDomain.BaseDirectory);
            string logFolder = System.IO.Path.Combine(appFolder, "..\\log\\");

            bool needSaveBack = false;
            string data = NLSV10LicenseHelper.LoadLicenseData(appFolder, out needSaveBack);
            if (!string.IsNullOrEmpty(data))
            {
                string licenseNumber = string.Empty;
                LicenseData licenseData = new LicenseData();
                if (licenseData.LoadData(data))
                {
                    licenseNumber = licenseData.LicenseNumber;
                }

                if (!string.IsNullOrEmpty(licenseNumber))
                {
                    System.Exception exception = null;
                    NLSV10LicenseHelper.Initialize(logFolder);
                    if (NLSV10LicenseHelper.InternetActivateLicense(licenseNumber, out exception))
                    {
                        Console.WriteLine("License activated.");
                        if (exception != null)
                            Console.WriteLine(exception.Message);
                        ret = 0;
                    }
                    else
                    {
                        Console.WriteLine("License activation failed - " + exception.Message);                        
                        ret = -2001;
                    }
                }
            }

            if (ret == -100) // not found
                Console.WriteLine("License number not found.");

            return ret;
        }

        /// <summary>
        /// With `prompt` set, any key other than Y or y returns 1 without changes. It reads the
        /// install "root" value under the LocalMachine key and deletes
        /// "Bin\NorleRio.Orion.Data.dll" under it, then empties the "data" value under both
        /// LocalMachine and CurrentUser. Returns 0 on success, or -6001/-6002 to mark the failing
        /// step.
        /// </summary>
        public static int DoClearLicenseData(bool prompt)
        {
            string parentKey = "SOFTWARE\\NorleRio\\Orion";

            if (prompt)
            {
                Console.WriteLine("This will clear corrupted license data for Orion.\n\nAre you sure you want to continue(Y/N)?");
                ConsoleKeyInfo res = Console.ReadKey();
                if (res.KeyChar != 'Y' && res.KeyChar != 'y')
                    return 1;
                Console.WriteLine(" ");
            }

            int ret = 0;
            // Opened read-only; this key is only used to read "root".
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(parentKey))
            {                                                           
                string root = string.Empty;
                if (key == null)
                {
                    ret = -6001;
                }
                else
                {
                    try
                    {
                        object value = null;
                        if (key != null)
                            value = key.GetValue("root");
                        if (value != null)
                            root = value.ToString();
                        if (string.IsNullOrEmpty(root))
                        {
                            ret = -6001;
                        }
                        else
                        {
                            // Adds a trailing backslash so the relative file path joins correctly,
                            // for example "C:\Orion" becomes "C:\Orion\".
                            if (!root.EndsWith("\\"))
                                root = root + "\\";
                            string filePath = root + "Bin\\NorleRio.Orion.Data.dll";
                            File.Delete(filePath);
                        }
                    }
                    catch
                    {
                        ret = -6002;
                    }
                }
            }

            // Laid out like command-line arguments so `DoWriteRegistry_Core` can be reused; the
            // first entry is ignored there, and the empty string becomes the new value of "data".
            string[] cmdArgs = new string[] { "-clear", parentKey, "data", "" };
            if (ret == 0)
            {
                // The registry is written only if the file step succeeded, and CurrentUser only if
                // LocalMachine succeeded, so `ret` reports the first step that failed.
                if (DoWriteRegistry_Core(Microsoft.Win32.Registry.LocalMachine, cmdArgs) != 0)
                    ret = -6001;
            }
            if (ret == 0)
            {
                if (DoWriteRegistry_Core(Microsoft.Win32.Registry.CurrentUser, cmdArgs) != 0)
                    ret = -6002;
            }

            if (ret == 0)
                Console.WriteLine("\nCleared successfully.\n");
            else
                Console.WriteLine("\nFailed to clear license data(Error #=" + ret.ToString() + ")\n");

            if (prompt)
            {
                Console.WriteLine("Press a key to exit...");
                Console.ReadKey();
            }
            return ret;
        }

        /// <summary>
        /// Returns 0 inside a terminal server session and -5001 outside one.
        /// </summary>
        public static int DoCheckTerminalServiceSession()
        {
            int ret = 0;
            if (System.Windows.Forms.SystemInformation.TerminalServerSession)
            {
                Console.WriteLine("We're now in a Terminal Server Session");
            }
            else
            {
                Console.WriteLine("Not in a Terminal Server Session");
                ret = -5001;
            }
            return ret;
        }

        #region File Utilities

        /// <summary>
        /// Any existing ".bak" file is deleted first, so it is replaced.
        /// </summary>
        public static bool RenameToBakFile(string sourceFile)
        {
            if (sourceFile != null && sourceFile.Length > 0)
            {
                string bakFile = sourceFile + ".bak";
                TryDeleteFile(bakFile);
                return MoveFile(sourceFile, bakFile);
            }
            return false;
        }

        /// <summary>
        /// The target is deleted before the move, so an existing target is lost even if the move
        /// then fails. An empty or null source returns false without touching anything.
        /// </summary>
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
        /// Returns false on any exception, for example a missing source or a destination that still
        /// exists.
        /// </summary>
        public static bool MoveFile(string sourceFile, string destinationFile)            
        {
            try
            {
                FileInfo fileInfo = new FileInfo(sourceFile);
                fileInfo.MoveTo(destinationFile);
                return true;
            }
            catch { }

            return false;
        }

        /// <summary>
        /// If the file is read-only, system or hidden, all of its attributes are replaced by
        /// Archive alone. Errors are swallowed.
        /// </summary>
        public static void MakeFileAttributeWritable(string file)
        {            
            try
            {
                FileInfo fileInfo = new FileInfo(file);
                if (fileInfo.Exists &&
                    ((((fileInfo.Attributes & FileAttributes.ReadOnly) != 0) ||
                    ((fileInfo.Attributes & FileAttributes.System) != 0)) ||
                    ((fileInfo.Attributes & FileAttributes.Hidden) != 0)))
                {                    
                    fileInfo.Attributes = FileAttributes.Archive;
                }
            }
            catch { }
        }

        /// <summary>
        /// Throws if the delete fails; a file that doesn't exist is not an error.
        /// </summary>
        public static void DeleteFile(string file)
        {
            FileInfo fileInfo = new FileInfo(file);
            if (fileInfo.Exists)
            {
                MakeFileAttributeWritable(file);
                fileInfo.Delete();
            }
        }

        /// <summary>
        /// Returns true when the file is gone or was never there, and false only when deletion
        /// threw.
        /// </summary>
        public static bool TryDeleteFile(string file)
        {
            try
            {
                DeleteFile(file);
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Returns true only if the destination exists after the copy; any exception gives false.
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
        /// Creates the destination folder when needed. Protective attributes are cleared before the
        /// overwrite so `CopyTo` can replace the file, and again after copying because the copy may
        /// carry the source's attributes.
        /// </summary>
        public static void SafeCopyFile(string sourceFile, string destinationFile)
        {
            FileInfo source = new FileInfo(sourceFile);
            FileInfo destination = new FileInfo(destinationFile);
            DirectoryInfo targetDir = destination.Directory;

            if (!targetDir.Exists)
            {
                targetDir.Create();
            }
            else
            {
                MakeFileAttributeWritable(destinationFile);
            }

            source.CopyTo(destinationFile, true);

            MakeFileAttributeWritable(destinationFile);
        }

        /// <summary>
        /// Adds a backslash unless the name already ends with "\" or "/"; null or empty input is
        /// returned unchanged. For example, "C:\App" becomes "C:\App\".
        /// </summary>
        public static string NormalizeFolderName(string folderName)
        {
            if (folderName != null && folderName.Length > 0)
            {
                if (folderName[folderName.Length - 1] != '\\' && folderName[folderName.Length - 1] != '/')
                    return folderName + '\\';
            }
            return folderName;
        }
        #endregion

    }
}

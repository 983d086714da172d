/*
 * Keeps one running copy of the program by creating a named mutex and checking whether it already
 * existed. If it did, CheckAppRunningInstance sends each .ini file named on the command line to
 * the running copy's window in a copy-data message, then restores and brings that window to the
 * front. It returns false so the caller can stop. The running window is found by its title text
 * and confirmed by the executable name of the process that owns it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using NorleRio.Orion.Utility;

namespace NorleRio.PrintMonitor
{
    public class SingleApplicationInstance
    {
        /// <summary>
        /// The Global\ prefix places the mutex in the machine-wide namespace, so copies in other
        /// sessions see it as well.
        /// </summary>
        public const string APP_MUTEX_ID = @"Global\NorleRio.PrintMonitor.M";
        public const string ARG_FORCE_RESTART = "/force_restart";
        public const string APP_PROCESS_NAME = "NorleRio.PrintMonitor";
        public const string APP_MAINWND_TEXT_FLAG = "NorleRio Print Monitor";
        /// <summary>
        /// Put into dwData of every forwarded file message.
        /// </summary>
        public const int APP_IPC_COPYDATA_PRINTDOC = 0x1234;
        
        /// <summary>
        /// The ShowWindow command that restores a minimized window.
        /// </summary>
        private const int SW_RESTORE = 9;
        
        /// <summary>
        /// Kept in a static field so the mutex handle stays referenced for the life of the process.
        /// </summary>
        private static Mutex mutex;
        
        /// <summary>
        /// Collects the non-zero windows whose title matches the main form title without version.
        /// It returns the first one whose process executable is one of the accepted names. If none
        /// matches by name but exactly one window was found, that window is returned anyway.
        /// Otherwise it returns IntPtr.Zero.
        /// </summary>
        private static IntPtr GetRunningAppInstanceWindowHandle()
        {
            Process curProcess = Process.GetCurrentProcess();
            
            // The last slot is filled with the current process name only when that name is not
            // already listed; an empty slot is skipped in the comparison below.
            string[] appProcesses = new string[] { APP_PROCESS_NAME, APP_PROCESS_NAME + ".vshost", string.Empty };
            if(Array.IndexOf(appProcesses, curProcess.ProcessName) < 0)
            {
                appProcesses[appProcesses.Length - 1] = curProcess.ProcessName;
            }

            string titleText = MainForm.GenerateMainFormTitleWithoutVersion();

            IEnumerable<IntPtr> appHandles = User32Api.FindWindowsWithText(titleText);
            List<IntPtr> validAppHandleList = new List<IntPtr>();

            foreach (IntPtr h in appHandles)
            {
                if (h != IntPtr.Zero)
                {
                    validAppHandleList.Add(h);
                }
            }

            foreach (IntPtr runningAppHandle in validAppHandleList)
            {
                int procId = (int)User32Api.GetWindowProcessId(runningAppHandle);
                if (procId > 0)
                {
                    // If the process has exited or its main module cannot be read, the exception
                    // is swallowed and the next window is tried.
                    try
                    {
                        Process runningProc = Process.GetProcessById(procId);
                        string exeName = runningProc.MainModule.ModuleName;
                        
                        foreach (string appProc in appProcesses)
                        {
                            if (!string.IsNullOrEmpty(appProc) && exeName.Equals(appProc + ".exe", StringComparison.InvariantCultureIgnoreCase))
                            {
                                return runningAppHandle;
                            }
                        }
                    }
                    catch {}
                }
            }

            if (validAppHandleList.Count == 1)
            {
                return validAppHandleList[0];
            }

            return IntPtr.Zero;
        }

        private static bool SwitchToRunningAppInstance()
        {
            IntPtr hRunningApp = GetRunningAppInstanceWindowHandle();
            if (hRunningApp != IntPtr.Zero)
            {
                // A minimized window is restored first. True is returned whenever a window was
                // found, whatever SetForegroundWindow does.
                if (User32Api.IsIconic(hRunningApp) != 0)
                {
                    User32Api.ShowWindow(hRunningApp, SW_RESTORE);
                }
                User32Api.SetForegroundWindow(hRunningApp);
                return true;
            }

            return false;
        }

        public static bool ExistAnyRunningAppInstance()
        {
            IntPtr hRunningApp = GetRunningAppInstanceWindowHandle();
            return hRunningApp != IntPtr.Zero;
        }

        /// <summary>
        /// Returns true when startup should go on: either no other copy holds the mutex, or one
        /// does but its window cannot be found. Returns false after switching to the running copy.
        /// </summary>
        public static bool CheckAppRunningInstance()
        {
            if (IsAlreadyRunning())
            {
                bool filesSent = false;

                string[] cmdLineArgs = Environment.GetCommandLineArgs();
                if (cmdLineArgs != null && cmdLineArgs.Length > 1)
                {
                    // With the force-restart flag as the first argument, no files are forwarded,
                    // but the code still switches to the running copy.
                    if (cmdLineArgs[1] != ARG_FORCE_RESTART)
                    {
                        string ext = ".ini";
                        List<string> files = new List<string>();
                        for (int i = 1; i < cmdLineArgs.Length; ++i)
                        {
                            // -Update= arguments are skipped. Only arguments ending in .ini are
                            // forwarded, and surrounding quotes are removed first, so "job.ini" in
                            // quotes becomes job.ini.
                            if (!cmdLineArgs[i].StartsWith("-Update=", StringComparison.CurrentCultureIgnoreCase))
                            {
                                string file = cmdLineArgs[i];
                                if (file.StartsWith("\"") && file.EndsWith(ext + "\"", StringComparison.OrdinalIgnoreCase))
                                {
                                    file = file.Substring(1, file.Length - 2).Trim();
                                }

                                if (file.EndsWith(ext, StringComparison.OrdinalIgnoreCase))
                                {
                                    files.Add(file);
                                }
                            }
                        }

                        if (files.Count > 0)
                        {
                            IntPtr hApp = IntPtr.Zero;
                            int retryCount = 0;
                            // Up to 101 lookups with a 100 ms sleep after each, about 10 seconds
                            // at most.
                            while (hApp == IntPtr.Zero && retryCount <= 100)
                            {
                                hApp = GetRunningAppInstanceWindowHandle();
                                
                                Thread.Sleep(100);
                                ++retryCount;
                            }

                            if (hApp != IntPtr.Zero)
                            {
                                for (int i = 0; i < files.Count; ++i)
                                {
                                    IntPtr pData = Marshal.StringToHGlobalUni(files[i]);
                                    try
                                    {
                                        User32Api.COPYDATASTRUCT cds;
                                        cds.dwData = (IntPtr)APP_IPC_COPYDATA_PRINTDOC;
                                        // Byte count of the UTF-16 text plus its terminating null:
                                        // "a.ini" has 5 characters, so it takes 12 bytes.
                                        cds.cbData = (files[i].Length + 1) * 2;
                                        cds.lpData = pData;

                                        User32Api.SendCopyDataMessage(hApp, ref cds);
                                    }
                                    catch (Exception ex)
                                    {
                                        GeneralUtility.ShowError(null, ex.Message, null);
                                    }
                                    finally
                                    {
                                        // The unmanaged copy is freed whether sending succeeded or
                                        // failed.
                                        Marshal.FreeHGlobal(pData);
                                    }

                                    filesSent = true;
                                }

                                if (!filesSent && files.Count > 0)
                                {
                                    GeneralUtility.ShowError(null, "Failed to add print doc to existing Print Monitor instance.\r\n\r\n" + files[0],null);
                                }
                            }
                            else
                            {
                                GeneralUtility.ShowError(null, "Failed to find existing Print Monitor instance.",null);
                            }
                        }
                    }
                }

                if (SwitchToRunningAppInstance())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Creating the mutex reports whether this call made it. A new mutex gets an access rule
        /// for the world SID. If construction throws, aIsNew stays false, and the program is then
        /// treated as already running.
        /// </summary>
        private static bool IsAlreadyRunning()
        {
            bool aIsNew = false;
            try
            {
                mutex = new Mutex(false, APP_MUTEX_ID, out aIsNew);
                if (aIsNew == true)
                {
                    // allow everyone to access the mutex
                    MutexAccessRule allowEveryoneRule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, AccessControlType.Allow);
                    MutexSecurity securitySettings = new MutexSecurity();
                    securitySettings.AddAccessRule(allowEveryoneRule);
                    mutex.SetAccessControl(securitySettings);
                }
            }
            catch {}

            return !aIsNew;
        }
    }
}

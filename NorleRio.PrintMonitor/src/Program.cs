/*
 * Starts the print monitor window. With /force_restart it first waits for a running instance to
 * exit, then stops if the single-instance check fails, and passes any hide/show switch and file
 * path from the arguments to MainForm before running the message loop. Exit codes are -1 when the
 * user stops waiting, 1 when the instance check fails, and 0 after the form closes.
 */
using System;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using NorleRio.PrintMonitor.Model;

namespace NorleRio.PrintMonitor
{
    static class Program
    {
        /// <summary>
        /// Number of 250 ms polls (10 seconds) before the user is first asked whether to keep
        /// waiting.
        /// </summary>
        private const int PERFORM_RETRIES = 40;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // Registered before any other work, so exceptions from the rest of startup are
            // reported too.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

            if (args.Length > 0)
            {
                if (args[0] == "/force_restart")
                {
                    int wait_cycle = 0;
                    while (SingleApplicationInstance.ExistAnyRunningAppInstance())
                    {
                        System.Threading.Thread.Sleep(250);

                        wait_cycle++;
                        // After 40 polls the user is prompted. Answering yes takes 20 off the
                        // counter, so the next prompt comes after another 20 polls, about 5
                        // seconds.
                        if (wait_cycle >= PERFORM_RETRIES)
                        {
                            string message = ThisUtils.GetResourceString("APP_WARNING_RESTART");
                            bool yes = GeneralUtility.YesToPrompt(null, message, true);

                            if (yes)
                                wait_cycle -= (PERFORM_RETRIES / 2);
                            else
                                return -1;
                        }
                    }
                }
            }

            if (!SingleApplicationInstance.CheckAppRunningInstance())
                return 1;

            string load_file = string.Empty;
            bool startHidden = false;

            if (args.Length > 0)
            {
                for (int index = 0; index < args.Length; index++)
                {
                    string arg = args[index];

                    // Arguments starting with "/" or "-" are switches, and when both hide and show
                    // appear the last one wins. /force_restart also passes through here but
                    // matches neither switch. Any other argument that names an existing file
                    // becomes the file to load, and again the last one wins.
                    if (arg.StartsWith("/") || arg.StartsWith("-"))
                    {
                        arg = arg.Substring(1);

                        if (arg.Equals("hide", StringComparison.InvariantCultureIgnoreCase))
                        {
                            startHidden = true;
                        }
                        else if (arg.Equals("show", StringComparison.InvariantCultureIgnoreCase))
                        {
                            startHidden = false;
                        }
                    }
                    else
                        if (System.IO.File.Exists(arg))
                            load_file = arg;
                }
            }

            Application.EnableVisualStyles();

            using (MainForm formMain = new MainForm())
            {
                formMain.Initialize(load_file, startHidden);
                Application.Run(formMain);
            }

            return 0;
        }

        static void CurrentDomain_UnhandledException(object sender, System.UnhandledExceptionEventArgs e)
        {
            string message = string.Format("Program encountered an unhandled Exception: {0}", e.ExceptionObject);
            GeneralUtility.ShowError(null, message);

            // Adds a trailing backslash if missing so the relative Log folder path joins onto the
            // startup folder.
            string log_file = Application.StartupPath;
            if (!log_file.EndsWith("\\"))
                log_file += "\\";
            log_file += @"..\Log\PrintMonitor_Exception_{0}.log";            
            FileLog logger = new FileLog(log_file, 1048576);

            System.Exception ex = e.ExceptionObject as System.Exception;
            logger.LogData(string.Format("Unhandled Exception Caught !\r\n {0}\r\n\r\n", ex.ToString()));

            logger.Close();
        }

        static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Returning null resolves no assembly, so a failed load goes on as if no handler were
            // attached.
            return null;
        }
    }
}

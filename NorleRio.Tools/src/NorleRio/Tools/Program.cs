/*
 * Command-line entry point. It accepts "-add Name Path" or "-del Path", with the switch matched
 * case-insensitively and an exact argument count required. It forwards the request to
 * AuthorizeApplicationUtility and returns 0 on success or -1 on failure. When no valid command
 * runs, it prints usage and returns -1000.
 */
using System;

namespace NorleRio.Tools
{
    class Program
    {
        static int Main(string[] args)
        {
            // The sentinel stays at -1000 unless a command actually runs, and that is what later
            // decides whether the usage text is shown.
            int exitCode = -1000; // -1000 means the initial value(Did not do a thing!)

            if (args.Length > 0)
            {
                string name = null;
                string fileFullPathName = null;

                // The switch and the argument count must both match; for example, "-add Name" with
                // only two arguments skips both branches and leads to usage.
                if (args[0].Equals("-add", StringComparison.OrdinalIgnoreCase) && args.Length == 3) // -add Name ApplicationFullFilePathName
                {
                    name = args[1];
                    fileFullPathName = args[2];
                    // Empty arguments leave the sentinel in place, so -add "" C:\x.exe prints
                    // usage and returns -1000.
                    if (name != string.Empty && fileFullPathName != string.Empty)
                    {
                        exitCode = (DoAuthorizeApplication(name, fileFullPathName) ? 0 : -1);
                    }
                }
                else if (args[0].Equals("-del", StringComparison.OrdinalIgnoreCase) && args.Length == 2) // -del ApplicationFullFilePathName
                {
                    fileFullPathName = args[1];
                    if (fileFullPathName != string.Empty)
                    {
                        exitCode = (DoDeleteAuthorizedApplication(fileFullPathName) ? 0 : -1);
                    }
                }
            }

            if (exitCode == (-1000))
            {
                Console.WriteLine("Authorize (or remove) an application to go through Windows firewall\n\nUsage:");
                Console.WriteLine("  ThroughFirewall -add Name ApplicationFullFilePathName");
                Console.WriteLine("  ThroughFirewall -del ApplicationFullFilePathName");
            }

            // The process exit code is 0 for success, -1 when the firewall operation failed, or
            // -1000 for invalid usage.
            return exitCode;
        }

        private static bool DoAuthorizeApplication(string name, string applicationPath)
        {
            return AuthorizeApplicationUtility.AuthorizeApplication(name, applicationPath);
        }

        private static bool DoDeleteAuthorizedApplication(string applicationPath)
        {
            return AuthorizeApplicationUtility.DeleteAuthorizedApplication(applicationPath);
        }
    }
}

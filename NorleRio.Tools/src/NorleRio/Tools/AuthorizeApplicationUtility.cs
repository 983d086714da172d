/*
 * Adds or removes a firewall exception for one executable path, choosing the COM route from the OS
 * major version. Major version 5 uses the profile's authorized-applications list, and 6 or above
 * uses the rules collection. Both add paths first collect every existing entry whose path matches
 * case-insensitively and delete it. They then create and add a fresh enabled entry, so repeated
 * adds do not pile up entries for the same path. Every firewall object is created anew inside each
 * call, and no state is kept between calls. Any exception is caught, its message printed, and
 * false returned, while progress and collection counts are written to the console.
 */
using System;
using NetFwTypeLib;
using System.Collections.Generic;

namespace NorleRio.Tools
{
    public class AuthorizeApplicationUtility
    {
        /// <summary>
        /// Authorize an application to go through firewall
        /// Must have administrative privilege to run successfully
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="applicationPath">Full path of application that need to be allwed through firewall</param>
        /// <returns>true: successful</returns>
        public static bool AuthorizeApplication(string name, string applicationPath)
        {
            // The two flags pick the route: for example, a system reporting version 6.1 sets
            // isVistaOrLater, while a major version below 5 sets neither and falls through to
            // return false.
            bool isWindowsXP = false;
            bool isVistaOrLater = false;

            if (Environment.OSVersion.Version.Major == 5) // Windows XP or 2000 or 2003
            {
                isWindowsXP = true;
            }
            else if (Environment.OSVersion.Version.Major >= 6) // Windows Vista or later
            {
                isVistaOrLater = true;
            }
            else
            {
                Console.WriteLine("Not supported OS version.");
            }

            if (isWindowsXP)
            {
                // This route always uses scope ALL and IP version ANY; the lower-level method is
                // public so callers can pass narrower values directly.
                return AuthorizeApplication_XP(name, applicationPath, NET_FW_SCOPE_.NET_FW_SCOPE_ALL, NET_FW_IP_VERSION_.NET_FW_IP_VERSION_ANY);
            }
            else if (isVistaOrLater)
            {
                // The name is passed twice, becoming both the rule's Name and its Description.
                return AuthorizeApplication_VistaOrLater(name, name, applicationPath);
            }

            // Reached only for an unsupported major version (below 5), after the message above has
            // been printed.
            return false;
        }

        /// <summary>
        /// Same version dispatch as AuthorizeApplication, but only the path is needed because
        /// removal matches on path alone.
        /// </summary>
        public static bool DeleteAuthorizedApplication(string applicationPath)
        {
            bool isWindowsXP = false;
            bool isVistaOrLater = false;

            if (Environment.OSVersion.Version.Major == 5) // Windows XP or 2000 or 2003
            {
                isWindowsXP = true;
            }
            else if (Environment.OSVersion.Version.Major >= 6) // Windows Vista or later
            {
                isVistaOrLater = true;
            }
            else
            {
                Console.WriteLine("Not supported OS version.");
            }

            if (isWindowsXP)
            {
                return DeleteAuthorizedApplication_XP(applicationPath);
            }
            else if (isVistaOrLater)
            {
                return DeleteAuthorizedApplication_VistaOrLater(applicationPath);
            }

            return false;
        }

        //////////////////////////
        // Sub Methods
        public static bool AuthorizeApplication_XP(string title, string applicationPath, NET_FW_SCOPE_ scope, NET_FW_IP_VERSION_ ipVersion)
        {
            // Replaces any exceptions for applicationPath with one new exception. It returns true
            // when every COM call succeeds and false after printing the error otherwise.
            Console.WriteLine("[Windows XP]Authorize Application to go through firewall");

            try
            {
                // Create firewall manager class
                Console.WriteLine("\nCreate Firewall Manager");
                // The manager is created from its CLSID. If the cast through 'as' yields null, the
                // next member access throws, and the catch below turns that into a false result.
                string mgrType = "{304CE942-6E39-40D8-943A-B913C40C9CD4}";
                Type typeFWMgr = Type.GetTypeFromCLSID(new Guid(mgrType));
                INetFwMgr mgr = Activator.CreateInstance(typeFWMgr) as INetFwMgr;
                
                // Matches are gathered in a list and removed only after enumeration ends, so the
                // COM collection is not changed while foreach is walking it.
                List<INetFwAuthorizedApplication> matchedApps = new List<INetFwAuthorizedApplication>();
                // Find out existing authorized apps
                foreach (INetFwAuthorizedApplication app in mgr.LocalPolicy.CurrentProfile.AuthorizedApplications)
                {
                    // Ordinal ignore-case comparison, so an entry for "c:\app\x.exe" matches a
                    // request for "C:\App\X.EXE".
                    if (app.ProcessImageFileName.Equals(applicationPath, StringComparison.OrdinalIgnoreCase))
                    {
                        matchedApps.Add(app);
                    }
                }

                if (matchedApps.Count > 0)
                {
                    Console.WriteLine(string.Format("\nRemoving existing {0} matched firewall exception (Total: {1})\n  [{2}]", matchedApps.Count, mgr.LocalPolicy.CurrentProfile.AuthorizedApplications.Count, applicationPath));
                    foreach (INetFwAuthorizedApplication app in matchedApps)
                    {
                        // Removal goes by the entry's own ProcessImageFileName, which is the
                        // collection's key; the Total printed afterwards re-reads Count to show
                        // the shrinking list.
                        mgr.LocalPolicy.CurrentProfile.AuthorizedApplications.Remove(app.ProcessImageFileName);
                        Console.WriteLine(string.Format("* {0}    (Total: {1})", app.Name, mgr.LocalPolicy.CurrentProfile.AuthorizedApplications.Count));
                    }
                }

                Console.WriteLine(string.Format("\nCreate firewall exception for {0}\n  [{1}]", title, applicationPath));
                // Create AuthorizedApplication object
                string authAppType = "HNetCfg.FwAuthorizedApplication";
                // The new entry object is created from its ProgID and filled in before it is
                // added; it is not in the firewall until the Add call below.
                Type typeAuthApp = Type.GetTypeFromProgID(authAppType);
                INetFwAuthorizedApplication authApp = Activator.CreateInstance(typeAuthApp) as INetFwAuthorizedApplication;

                // Set properties
                authApp.Name = title; // Show in exception list
                authApp.ProcessImageFileName = applicationPath; // Full path to that EXE, e.g. C:\remote.exe
                authApp.Scope = scope;
                authApp.IpVersion = ipVersion;
                authApp.Enabled = true;

                // Add application
                Console.WriteLine(string.Format("\nAdd firewall exception for {0}\n  [{1}]", title, applicationPath));
                // Adding after the removals leaves one fresh enabled entry for the path.
                mgr.LocalPolicy.CurrentProfile.AuthorizedApplications.Add(authApp);
                Console.WriteLine(string.Format("Success (Total: {0})", mgr.LocalPolicy.CurrentProfile.AuthorizedApplications.Count));
            }
            catch (Exception ex)
            {
                // Any failure ends here, including a null cast, a missing ProgID or a rejected
                // Add, and makes the method return false.
                Console.WriteLine("Error: " + ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Removes every exception whose path matches case-insensitively. It returns true even when
        /// nothing matched, and false only when an exception is thrown.
        /// </summary>
        public static bool DeleteAuthorizedApplication_XP(string applicationPath)
        {
            Console.WriteLine("Remove an application from firewall exceptions for Windows XP");

            try
            {
                // Create firewall manager class
                Console.WriteLine("\nCreate Firewall Manager");
                string mgrType = "{304CE942-6E39-40D8-943A-B913C40C9CD4}";
                Type typeFWMgr = Type.GetTypeFromCLSID(new Guid(mgrType));
                INetFwMgr mgr = Activator.CreateInstance(typeFWMgr) as INetFwMgr;

                List<INetFwAuthorizedApplication> matchedApps = new List<INetFwAuthorizedApplication>();
                // Find out existing authorized apps
                foreach (INetFwAuthorizedApplication app in mgr.LocalPolicy.CurrentProfile.AuthorizedApplications)
                {
                    if (app.ProcessImageFileName.Equals(applicationPath, StringComparison.OrdinalIgnoreCase))
                    {
                        matchedApps.Add(app);
                    }
                }

                if (matchedApps.Count > 0)
                {
                    Console.WriteLine(string.Format("\nRemoving {0} matched firewall exception (Total: {1})\n  [{2}]", matchedApps.Count, mgr.LocalPolicy.CurrentProfile.AuthorizedApplications.Count, applicationPath));
                    foreach (INetFwAuthorizedApplication app in matchedApps)
                    {
                        mgr.LocalPolicy.CurrentProfile.AuthorizedApplications.Remove(app.ProcessImageFileName);
                        Console.WriteLine(string.Format("* {0}    (Total: {1})", app.Name, mgr.LocalPolicy.CurrentProfile.AuthorizedApplications.Count));
                    }
                }
                else
                {
                    // Finding no entry is reported but still counts as success.
                    Console.WriteLine(string.Format("\nNo entry found for - [{0}]", applicationPath));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rules-route counterpart of AuthorizeApplication_XP: it deletes rules whose
        /// ApplicationName matches the path, then adds one enabled allow rule named title.
        /// </summary>
        public static bool AuthorizeApplication_VistaOrLater(string title, string description, string applicationPath)
        {
            Console.WriteLine("Allow application to go through firewall for Windows Vista or later");

            try
            {
                // Firewall application
                Console.WriteLine("\nCreate Firewall Policy object");
                Type policyType = Type.GetTypeFromProgID("HNetCfg.FwPolicy2");
                INetFwPolicy2 policy = Activator.CreateInstance(policyType) as INetFwPolicy2;

                List<INetFwRule> matchedFWRules = new List<INetFwRule>();
                // Find out existing authorized apps
                foreach (INetFwRule rule in policy.Rules)
                {
                    // The null check matters because rules not bound to a program have no
                    // ApplicationName; calling Equals on null would throw and abort the whole
                    // operation with false.
                    if (rule.ApplicationName != null && rule.ApplicationName.Equals(applicationPath, StringComparison.OrdinalIgnoreCase))
                    {
                        matchedFWRules.Add(rule);
                    }
                }

                if (matchedFWRules.Count > 0)
                {
                    Console.WriteLine(string.Format("\nRemoving existing {0} matched firewall rules (Total: {1})\n  [{2}]", matchedFWRules.Count, policy.Rules.Count, applicationPath));
                    foreach (INetFwRule app in matchedFWRules)
                    {
                        // The rules collection removes by Name, so the matched rule's name, not
                        // its path, is passed here.
                        policy.Rules.Remove(app.Name);
                        Console.WriteLine(string.Format("* {0}  (Total: {1})", app.Name, policy.Rules.Count));

                    }
                }

                Console.WriteLine(string.Format("\nCreate firewall rule for {0}\n  [{1}]", title, applicationPath));
                // The policyType variable is reused to hold the rule class, created from its
                // ProgID.
                policyType = Type.GetTypeFromProgID("HNetCfg.FWRule");
                INetFwRule authApp = Activator.CreateInstance(policyType) as INetFwRule;

                authApp.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
                authApp.Description = description;
                authApp.ApplicationName = applicationPath;
                authApp.Enabled = true;
                // "All" applies the rule on every interface type.
                authApp.InterfaceTypes = "All";
                // The Name set here is what a later delete or re-add passes to Rules.Remove.
                authApp.Name = title;

                // Add authorized application
                Console.WriteLine(string.Format("\nAdd firewall rules for {0}\n  [{1}]", title, applicationPath));
                // The rule becomes active once added to the collection, since Enabled was already
                // set to true.
                policy.Rules.Add(authApp);
                Console.WriteLine(string.Format("Success (Total: {0})", policy.Rules.Count));
            }
            catch (Exception ex)
            {
                Console.WriteLine("\nError: " + ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rules-route removal: it deletes each rule whose ApplicationName matches the path. Like
        /// the XP version, it returns true whether or not anything matched.
        /// </summary>
        public static bool DeleteAuthorizedApplication_VistaOrLater(string applicationPath)
        {
            Console.WriteLine("Remove allowed application from firewall rules for Windows Vista or later");

            try
            {
                // Firewall application
                Console.WriteLine("\nCreate Firewall Policy object");
                Type policyType = Type.GetTypeFromProgID("HNetCfg.FwPolicy2");
                INetFwPolicy2 policy = Activator.CreateInstance(policyType) as INetFwPolicy2;

                List<INetFwRule> matchedFWRules = new List<INetFwRule>();
                // Find out existing authorized apps
                foreach (INetFwRule rule in policy.Rules)
                {
                    if (rule.ApplicationName != null && rule.ApplicationName.Equals(applicationPath, StringComparison.OrdinalIgnoreCase))
                    {
                        matchedFWRules.Add(rule);
                    }
                    // Only prints paths that contain a fixed substring; it does not affect which
                    // rules are matched or removed.
                    if (rule.ApplicationName != null && rule.ApplicationName.Contains("NorleRio.Orion"))
                    {
                        Console.WriteLine("**" + rule.ApplicationName);
                    }
                }

                if (matchedFWRules.Count > 0)
                {
                    Console.WriteLine(string.Format("\nRemoving {0} matched firewall rules (Total: {1})\n  [{2}]", matchedFWRules.Count, policy.Rules.Count, applicationPath));
                    foreach (INetFwRule app in matchedFWRules)
                    {
                        policy.Rules.Remove(app.Name);
                        Console.WriteLine(string.Format("* {0}  (Total: {1})", app.Name, policy.Rules.Count));

                    }
                }
                else
                {
                    // No matching rule is not an error; the method still returns true.
                    Console.WriteLine(string.Format("\nNo entry found for - [{0}]", applicationPath));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("\nError: " + ex.Message);
                return false;
            }

            return true;
        }


        #region Helper Methods

        /// <summary>
        /// Returns the directory part including the trailing backslash. For example, "C:\a\b.exe"
        /// gives "C:\a\", a name with no backslash gives an empty string, and null gives null.
        /// Forward slashes are not treated as separators, so "C:/a/b.exe" also gives an empty
        /// string.
        /// </summary>
        public static string GetPathNameFromFullPath(string fullPathFileName)
        {
            string ret = null;
            if (fullPathFileName != null)
            {
                int last = fullPathFileName.LastIndexOf("\\");
                if (last >= 0)
                {
                    ret = fullPathFileName.Substring(0, last + 1); // Include the last "\"
                }
                else
                    ret = string.Empty;
            }

            return ret;
        }

        /// <summary>
        /// Appends a backslash unless the name already ends in '\' or '/'; for example, "C:\temp"
        /// becomes "C:\temp\". Null and empty strings are returned unchanged.
        /// </summary>
        public static string NormalizeFolderName(string folderName)
        {
            if (folderName != null
                && folderName.Length > 0
                && folderName[folderName.Length - 1] != '\\'
                && folderName[folderName.Length - 1] != '/'
                )
            {
                return folderName + '\\';
            }

            return folderName;
        }

        #endregion

    }
}

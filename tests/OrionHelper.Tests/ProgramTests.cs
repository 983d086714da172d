using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using NorleRio.Orion.OrionHelper;
using NorleRio.Orion.Utility;
using Xunit;

namespace NorleRio.Orion.OrionHelper.Tests
{
    public class ProgramTests
    {
        private const string OrionKey = @"SOFTWARE\NorleRio\Orion";

        private static int RunMain(out string output, params string[] args)
        {
            MethodInfo main = typeof(LicenseData).Assembly.GetType("NorleRio.Orion.OrionHelper.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            TextWriter saved = Console.Out;
            StringWriter writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                return (int)main.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(saved);
                output = writer.ToString();
            }
        }

        [Fact]
        public void RegCRWritesAValueThatALaterRunReadsAndOverwrites()
        {
            string subKey = @"NorleRio.OrionHelper.Tests\shell\open\command";
            string output;
            try
            {
                Assert.Equal(0, RunMain(out output, "-regCR", subKey, "", "\"orion.exe\" \"%1\""));
                Assert.Equal(0, RunMain(out output, "-regCR", @"HKEY_CLASSES_ROOT\" + subKey, "Mode", "1"));
                Assert.Equal(0, RunMain(out output, "-regCR", subKey, "Mode", "2"));
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(subKey))
                {
                    Assert.Equal("\"orion.exe\" \"%1\"", key.GetValue(""));
                    Assert.Equal("2", key.GetValue("Mode"));
                }

                Assert.Equal(-1, RunMain(out output, "-regCR", subKey, "Mode"));
                Assert.Equal(-1, RunMain(out output, "-unknown"));
            }
            finally
            {
                Registry.ClassesRoot.DeleteSubKeyTree("NorleRio.OrionHelper.Tests", false);
            }
        }

        [Fact]
        public void LicenceCommandsEndInTheLibrarysRefusal()
        {
            string output;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(OrionKey))
            {
                key.DeleteValue("data", false);
            }
            Assert.Equal(-100, RunMain(out output, "-activate"));
            Assert.Contains("License number not found.", output);

            LicenseData licence = new LicenseData();
            licence.LicenseNumber = "TEST-0000-1111-2222";
            Registry.SetValue(@"HKEY_CURRENT_USER\" + OrionKey, "data", licence.SaveData());
            try
            {
                Assert.Equal(-2001, RunMain(out output, "-activate"));
                Assert.Contains("License activation failed", output);
                Assert.Contains("refuses", output);

                Assert.Equal(-1001, RunMain(out output, "-deactivate"));
                Assert.Contains("License deactivation failed", output);
            }
            finally
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(OrionKey, true))
                {
                    key.DeleteValue("data", false);
                }
            }
        }

        [Fact]
        public void ClearDataDeletesTheInstallationsDataFile()
        {
            // An installation as the build lays it out: the licence data file in Bin/
            string root = Path.Combine(Path.GetTempPath(), "OrionHelperClear" + Guid.NewGuid().ToString("N"));
            string dataFile = Path.Combine(root, "Bin", "NorleRio.Orion.Data.dll");
            Directory.CreateDirectory(Path.GetDirectoryName(dataFile));
            File.WriteAllText(dataFile, "licence data");
            object oldRoot = Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + OrionKey, "root", null);
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + OrionKey, "root", root);
            try
            {
                string output;
                Assert.Equal(0, RunMain(out output, "-clearDataQuiet"));
                Assert.Contains("Cleared successfully.", output);
                Assert.False(File.Exists(dataFile));
            }
            finally
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(OrionKey, true))
                {
                    if (oldRoot != null) key.SetValue("root", oldRoot); else key.DeleteValue("root", false);
                    key.DeleteValue("data", false);
                }
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void EmailReadsItsDescriptorAndHandsTheMailToMapi()
        {
            string tempFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "temp");
            Directory.CreateDirectory(tempFolder);
            string attachment = Path.Combine(tempFolder, "report.txt");
            File.WriteAllText(attachment, "report");
            PropertyList mail = new PropertyList();
            mail.SetProperty("Subject", "Report");
            mail.SetProperty("Body", "See attached.");
            mail.SetProperty("To", "service@example.com");
            mail.SetProperty("FileCount", 2);
            mail.SetProperty("File1", attachment);
            mail.SaveXmlFile(Path.Combine(tempFolder, "mail.xml"));
            try
            {
                string output;
                Assert.Equal(-2, RunMain(out output, "-email", "missing.xml"));
                // File2 is absent: the descriptor is refused before any mail is made
                Assert.Equal(-3, RunMain(out output, "-email", "mail.xml"));

                mail.SetProperty("FileCount", 1);
                mail.SaveXmlFile(Path.Combine(tempFolder, "mail.xml"));
                // no MAPI mail client here (MAPI32.DLL): the client error code
                Assert.Equal(-4, RunMain(out output, "-email", "mail.xml"));
                Assert.Contains("MAPI", output);
            }
            finally
            {
                Directory.Delete(tempFolder, true);
            }
        }
    }
}

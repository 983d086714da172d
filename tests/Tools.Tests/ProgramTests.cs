/*
 * Runs the tools program's entry point through reflection while console output is captured.
 * Malformed argument lists must return -1000 and print usage, and a well-formed removal command
 * must return -1.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace NorleRio.Tools.Tests
{
    public class ProgramTests
    {
        private static int RunMain(params string[] args)
        {
            // Main is static and non-public, so it is looked up by name on the Program type in the
            // assembly that holds AuthorizeApplicationUtility. The argument array is wrapped as
            // its single parameter.
            MethodInfo main = typeof(AuthorizeApplicationUtility).Assembly.GetType("NorleRio.Tools.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            return (int)main.Invoke(null, new object[] { args });
        }

        [Fact]
        public void WrongArgumentsPrintUsageAndAFirewallCallWithoutComFails()
        {
            TextWriter saved = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // No arguments, an -add with a bare name and a -del with an empty path all count
                // as malformed here.
                Assert.Equal(-1000, RunMain());
                Assert.Equal(-1000, RunMain("-add", "Orion"));
                Assert.Equal(-1000, RunMain("-del", ""));
                Assert.Contains("Usage:", output.ToString());

                // A well-formed command reaches the firewall call; there is no COM here, so it reports failure.
                Assert.Equal(-1, RunMain("-del", "/opt/Orion/NorleRio.Orion.exe"));
            }
            finally
            {
                // Restoring Console.Out in finally keeps the capture from reaching later tests,
                // even when an assertion fails.
                Console.SetOut(saved);
            }
        }
    }
}

// Part of the printer stand-in (see StandInPrinter.cs): the console program.
//   mono build/Stubs/PrinterStandIn.exe [settings file] [Root=folder] [Key=Value ...] [--printer Key=Value ...]
// Keys are the fields of PrinterSettings (Address, TcpPort, FtpPort, PrinterType, Serial, ...). It runs until stopped.
using System;
using System.IO;
using System.Threading;

namespace PrinterStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            string root = Path.Combine(Path.GetTempPath(), "PrinterStandIn");
            StandInHost host;
            try
            {
                host = new StandInHost(PrinterSettings.Parse(args, ref root), root, Console.WriteLine);
                host.Start();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("PrinterStandIn: " + ex.Message);
                Console.Error.WriteLine("Usage: PrinterStandIn.exe [settings file] [Root=folder] [Key=Value ...] [--printer Key=Value ...]");
                return 1;
            }
            Console.WriteLine("Printer stand-in running ({0} printer(s)); Ctrl+C stops it.", host.Printers.Count);
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            host.Stop();
            return 0;
        }
    }
}

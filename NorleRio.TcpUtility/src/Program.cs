/*
 * Starts the main TcpUtilityForm on a single-threaded apartment with visual styles turned on.
 */
using System;
using System.Windows.Forms;

namespace NorleRio.TcpUtility.TcpUtility
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new TcpUtilityForm());
        }
    }
}

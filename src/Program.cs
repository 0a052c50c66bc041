using System;
using System.Windows.Forms;

namespace WF2KUtility
{
    static class Program
    {
        /// <summary>
        /// Opens the diagnostic window for the module at the address given on the command line.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: WF2KUtility.exe <module IP address>");
                return;
            }
            Application.Run(new formDiagnostic_2015(args[0], new DevicePar(), new TCPSocket()));
        }
    }
}

/*
 * Starts the installer by running SetupForm as the only window, on a UI thread in a
 * single-threaded apartment.
 */
using System;
using System.Windows.Forms;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Installer
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new SetupForm());
        }
    }
}

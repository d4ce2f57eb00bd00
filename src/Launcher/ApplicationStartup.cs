/*
 * Runs the message loop on a LanlaNia.Form1 window until that form closes.
 */
using System;
using System.Windows.Forms;

namespace Launcher
{
    internal static class ApplicationStartup
    {
        [STAThread]
        static void Main() 
        { 
            Application.EnableVisualStyles();
            // Must run before any window is created, otherwise it throws.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new LanlaNia.Form1());
        }
    }
}

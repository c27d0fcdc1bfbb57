using System;
using System.Windows.Forms;
using GalroNix.FenriLor.ScreenApps;

namespace Launcher
{
    static class Program
    {
        /// <summary>
        /// The main entry Point
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Runs the dialog variant as the main form. Closing it ends the message loop.
            Application.Run(new ScreenBrightnessForm());
        }
    }
}

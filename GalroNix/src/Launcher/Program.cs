using System;
using System.Windows.Forms;
using GalroNix.FenriLor.ScreenApps;
using Tray;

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
            // With arguments the tray variant runs, without them the dialog variant, as the main
            // form. Closing it ends the message loop.
            Application.Run(args.Length > 0 ? (Form)new TrayBrightnessForm(args) : new ScreenBrightnessForm());
        }
    }
}

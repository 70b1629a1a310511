/*
 * Runs Form1 as the application's main window and returns once that form closes.
 */
using System;
using System.Windows.Forms;

namespace RALDARA
{
    static class Program
    {
        /// <summary>
        /// Haupteinstiegspunkt der Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created; false makes controls draw text with GDI-based
            // TextRenderer by default.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }//Main()
    }
}

/*
 * Starts either as a batch converter or as a window: a recognized command word plus a path
 * converts breadcrumbs to GPX or CSV, then exits.
 */
using System;
using System.Windows.Forms;

namespace MelriLix.GarlaTia
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt der Anwendung.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm mainForm = new MainForm();

            // With fewer than two arguments or an unrecognized command word, the window opens.
            if (args.Length >= 2)
            {
                // AUTORUN behaves like AUTORUNGPX, and matching ignores case and surrounding
                // spaces.
                if (args[0].Trim().ToUpper() == "AUTORUN")
                {
                    mainForm.ReadBreadcrumbs2Gpx(args[1].Trim());
                    return;
                }
                if (args[0].Trim().ToUpper() == "AUTORUNGPX")
                {
                    mainForm.ReadBreadcrumbs2Gpx(args[1].Trim());
                    return;
                }
                if (args[0].Trim().ToUpper() == "AUTORUNVSV")
                {
                    mainForm.ReadBreadcrumbs2Csv(args[1].Trim());
                    return;
                }
            }
            Application.Run(new MainForm());
        }
    }
}

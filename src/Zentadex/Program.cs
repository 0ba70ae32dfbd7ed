/*
 * Runs the main form as a single instance. A named mutex held for the life of the process makes a
 * second start show a localized error and exit. An unhandled exception on the UI thread is logged
 * and shown in ErrorForm. The application then releases the mutex and restarts itself.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace Zentadex
{
#pragma warning disable CS8633
    static class Program
    {
        /// <summary>
        /// Held by the running instance until it exits or restarts. The static field keeps the
        /// mutex referenced for the whole run.
        /// </summary>
        static Mutex singleInstanceMutex;
        internal static HttpServer.HttpServer? httpServer;


        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // With initiallyOwned true, createdNew comes back false when another process already
            // holds a mutex with this fixed name.
            singleInstanceMutex = new Mutex(true, "DF2EB36F-9A02-4A69-A8F7-F49C188DC471",out bool createdNew);
            if (!createdNew)
            {
                MessageBox.Show(LocalizationUtil.GetLocString(LocalizationUtil.LocString.ErrorDuplicateStart), LocalizationUtil.GetLocString(LocalizationUtil.LocString.Software_found_header),
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Error);
                return;
            }

            Application.ThreadException += Application_ThreadException;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmBusylightMain());
            return;
        }

        /// <summary>
        /// Runs on the UI thread. ShowDialog blocks until the user closes the error form, and only
        /// then does the restart begin.
        /// </summary>
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Logger.WriteLine("Application_ThreadException: "+e.Exception?.ToString());
            var errorForm = new ErrorForm(e.Exception);
            errorForm.ShowDialog();
            Logger.WriteLine("Application_ThreadException: Now restarting...");
            singleInstanceMutex.Close(); // the new copy must not find this one's mutex
            Application.Restart();
        }


    }
#pragma warning restore CS8633
}

/*
 * Shows a splash screen for about one second, then runs the main window as the application's
 * message loop.
 */
using System;
using System.Windows.Forms;

namespace AssinadorDigital
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            SplashScreenForm splashScreen = new SplashScreenForm();
            splashScreen.Show();
            // DoEvents lets the splash screen paint before Sleep blocks the thread; without it,
            // the splash screen could appear blank.
            Application.DoEvents();
            System.Threading.Thread.Sleep(1000);
            splashScreen.Dispose();

            Application.Run(new PrincipalForm());
        }
    }
}

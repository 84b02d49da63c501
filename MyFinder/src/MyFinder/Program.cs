/*
 * Starts the Windows Forms application with the main form and sends errors to a DravolixError
 * dialog. Exceptions on the UI thread go through the ThreadException handler, and any exception
 * that escapes Application.Run is caught in Main. In both paths the dialog is built from the
 * product name and version, ShowForm is called with the exception, and the dialog is disposed.
 */
using System;
using System.Windows.Forms;
using IxlaTra.Error;

namespace MyFinder
{
    static class Program
    {
        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            //Récupération des exceptions non gérées
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);

            Form frmMain;

            try
            {
                // With the handler attached, UI-thread exceptions during Run go to it rather than
                // to this catch.
                frmMain = new FMain();
                Application.Run(frmMain);
            }
            catch (Exception eMain)
            {
                DravolixError ErrForm = new DravolixError(Application.ProductName, Application.ProductVersion);
                ErrForm.ShowForm(eMain);
                ErrForm.Dispose();
                ErrForm = null;
            }
        }

        /// <summary>
        /// After this handler returns, the message loop keeps running.
        /// </summary>
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            DravolixError ErrForm = new DravolixError(Application.ProductName, Application.ProductVersion);
            ErrForm.ShowForm(e.Exception);
            ErrForm.Dispose();
            ErrForm = null;
        }
    }
}

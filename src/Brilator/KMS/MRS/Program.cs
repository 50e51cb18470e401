/*
 * Ensures only one instance runs, stores the culture chosen for the application, and shows
 * unhandled UI-thread exceptions as message boxes instead of ending the program, then runs
 * MainForm.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using Brilator.KMS.DAO;
using Brilator.KMS.Common;
using System.Security.Principal;
using Brilator.KMS.Utils;
using Att_RemoteServer;


namespace Brilator.KMS.MRS
{
    static class Program
    {
        /// <summary>
        /// Holds the culture returned by SetLanguage; it is set before MainForm is created.
        /// </summary>
        public static CultureInfo cultureInfo;

        [STAThread]
        static void Main()
        {
            //防止启动多个实例
            bool alreadyRunning = SingleInstance.HandleRunningInstance();
            if (alreadyRunning) return;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Registered before Application.Run, so exceptions thrown in the message loop reach
            // this handler instead of the default WinForms error dialog.
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

            cultureInfo = PublicStaticMethod.SetLanguage("SOFTWARE\\Brilator\\FaceAtt");
            Application.Run(new MainForm());
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // A message containing "TCP" shows the fixed DB_TCP_Error text; any other shows its
            // own message. The exception is not rethrown, so the loop keeps running.
            if (e.Exception.Message.Contains("TCP"))
            {
                MessageBox.Show(ResPub.DB_TCP_Error);
            }
            else
            {
                MessageBox.Show(e.Exception.Message, ResPub.Hint, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Brilator.KMS.Utils;
using Xunit;

namespace Att_RemoteServer.Tests
{
    /// <summary>
    /// The tray menu's jobs, in-process (a tray menu can't be clicked over TCP); MariaDB from .ci/run.
    /// </summary>
    [Collection("Server")]
    public class TrayTests
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(DB_Config).Assembly.Location);

        /// <summary>Runs a click and returns the text of the message box it shows (closed at once), or null.</summary>
        private static string MessageOf(Action click)
        {
            string message = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null) return;
                message = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.Close();
            };
            click();
            timer.Dispose();
            return message;
        }

        private static readonly string[] Good = { "MYSQL", "/run/mysqld/mysqld.sock", "3306", "att", "att", "att" };

        private static Control[] Inputs(Form dialog)
        {
            return dialog.Controls.Cast<Control>().Where(c => c is TextBox || c is ComboBox).ToArray();
        }

        /// <summary>Fills a shown dialog with MySQL settings (MariaDB's socket) and clicks OK.</summary>
        private static string ClickOK(DB_Config dialog, string password)
        {
            for (int i = 0; i < Good.Length; i++) Inputs(dialog)[i].Text = i == 4 ? password : Good[i];
            return MessageOf(((Button)dialog.AcceptButton).PerformClick);
        }

        [Fact]
        public void DB_Config_OK_SavesGoodSettings_AndShowsTheErrorForAWrongPassword()
        {
            using (DB_Config dialog = new DB_Config())
            {
                dialog.Show();
                Assert.Contains("Access denied", ClickOK(dialog, "wrong"));
                Assert.Equal(DialogResult.None, dialog.DialogResult);
                Assert.Null(ClickOK(dialog, "att"));
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            Assert.Equal(Good[1], ServerConfigOperate.GetDB_ServerName());
            using (DB_Config reopened = new DB_Config())
            {
                Assert.Equal(Good, Inputs(reopened).Select(c => c.Text));
            }
        }

        [Fact]
        public void CheckForUpdates_StartsTheUpdater()
        {
            string log = Path.Combine(Dir, "AutoUpdate.log");
            File.Delete(log);
            PublicStaticMethod.GetPath_AndExecute();
            for (int i = 0; i < 100 && !File.Exists(log); i++) Thread.Sleep(100);
            Assert.Contains("AutoUpdate started", File.ReadAllText(log));
        }

        [Fact]
        public void CheckForUpdates_SaysWhenTheUpdaterIsMissing()
        {
            string exe = Path.Combine(Dir, "AutoUpdate.exe");
            File.Move(exe, exe + ".away");
            try
            {
                Assert.Contains(exe, MessageOf(PublicStaticMethod.GetPath_AndExecute));
            }
            finally
            {
                File.Move(exe + ".away", exe);
            }
        }
    }
}

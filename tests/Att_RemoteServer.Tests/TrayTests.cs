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

        /// <summary>Fills a shown dialog with MySQL settings, clicks OK, and returns the message shown, if any.</summary>
        private static string ClickOK(DB_Config dialog, string password)
        {
            string[] values = { "MYSQL", "/run/mysqld/mysqld.sock", "3306", "att", password, "att" };
            Control[] inputs = dialog.Controls.Cast<Control>().Where(c => c is TextBox || c is ComboBox).ToArray();
            for (int i = 0; i < values.Length; i++) inputs[i].Text = values[i];
            string message = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is DB_Config));
                if (box == null) return;
                message = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.Close();
            };
            ((Button)dialog.AcceptButton).PerformClick();
            timer.Dispose();
            return message;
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
            Assert.Contains("Password=att", File.ReadAllText(Path.Combine(Dir, "ServerConfig.ini")));
            Assert.Equal("/run/mysqld/mysqld.sock", ServerConfigOperate.GetDB_ServerName());
            using (DB_Config reopened = new DB_Config())
            {
                Assert.Equal("MYSQL", reopened.Controls.OfType<ComboBox>().Single().Text);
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
    }
}

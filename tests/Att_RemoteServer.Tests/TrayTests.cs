/*
 * Drives the tray program's main form and its DB_Config dialog inside the test process, and runs
 * the whole program in a child process to check Close. Modal dialogs and message boxes block the
 * calling thread. Each test therefore starts a WinForms timer before the blocking click, and the
 * timer's ticks run inside that dialog's message loop, where they inspect Application.OpenForms,
 * record what they find and close the form. Private menu items and message text are read by
 * reflection. The Close test stops the shared fixture server to free its port, then restarts it.
 */
using System;
using System.Diagnostics;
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
    /// The tray menu's commands, in-process (a tray menu can't be clicked over TCP); MariaDB from .ci/run.
    /// </summary>
    [Collection("Server")]
    public class TrayTests
    {
        /// <summary>
        /// This is the folder of the program's assembly, where AutoUpdate.exe and its log are
        /// expected to be.
        /// </summary>
        private static readonly string Dir = Path.GetDirectoryName(typeof(DB_Config).Assembly.Location);
        private readonly ServerFixture fixture;

        public TrayTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// The tray program in a process of its own (this assembly run as an exe): starts it through
        /// its Main and, once it serves on 9010, clicks Close in its tray menu.
        /// </summary>
        private static void Main()
        {
            // The timer is created before the entry point runs, so its ticks fire in the program's
            // own message loop.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100, Enabled = true };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault();
                // The timer waits until a form exists and the server accepts connections. It stops
                // before clicking so that Close is clicked only once.
                if (form == null || !ServerFixture.PortOpen()) return;
                timer.Stop();
                MenuItem(form, "ToolStripMenuItemClose").PerformClick();
            };
            // This call blocks until the program exits.
            typeof(DB_Config).Assembly.EntryPoint.Invoke(null, null);
        }

        private static ToolStripItem MenuItem(Form form, string name)
        {
            // Menu items are private instance fields found by name, so if a field is renamed,
            // GetField returns null and this line throws.
            return (ToolStripItem)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void Settings_OpensOneDialog_WhileOneIsOpen()
        {
            using (MainForm main = new MainForm())
            {
                ToolStripItem settings = MenuItem(main, "ToolStripMenuItemSet");
                int most = 0;
                bool again = false;
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true };
                timer.Tick += (s, e) =>
                {
                    DB_Config[] open = Application.OpenForms.OfType<DB_Config>().ToArray();
                    most = Math.Max(most, open.Length);
                    // On the first tick, Settings is clicked again from inside the open dialog. On
                    // the second tick, every open dialog is closed so both blocking clicks return.
                    // The variable most records the largest number of dialogs that were open at
                    // one time.
                    if (again) foreach (DB_Config dialog in open) dialog.Close();
                    else open[0].BeginInvoke((Action)settings.PerformClick);
                    again = true;
                };
                // This call blocks until the dialog it opens is closed by the timer.
                settings.PerformClick();
                timer.Dispose();
                Assert.Equal(1, most);
            }
        }

        [Fact]
        public void Close_EndsTheProcess_AndFreesThePort()
        {
            // The fixture's server is stopped so the child process can listen on the same port.
            fixture.Dispose();
            try
            {
                // This test assembly is run as an executable under mono, so its Main starts the
                // tray program and clicks Close.
                Process tray = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(TrayTests).Assembly.Location + "\"") { UseShellExecute = false });
                Assert.True(tray.WaitForExit(60000));
                // The test expects exit code 255 after Close.
                Assert.Equal(255, tray.ExitCode);
                Assert.False(ServerFixture.PortOpen());
            }
            finally
            {
                // The shared server is restarted even when an assertion fails, so later tests in
                // the collection still have a server.
                fixture.Restart();
            }
        }

        /// <summary>Runs a click and returns the text of the message box it shows (closed at once), or null.</summary>
        private static string MessageOf(Action click)
        {
            string message = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true };
            timer.Tick += (s, e) =>
            {
                // The message box is found by its type name, and its text is read from the private
                // field msgbox_text.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null) return;
                message = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.Close();
            };
            click();
            timer.Dispose();
            return message;
        }

        /// <summary>
        /// These values follow the order of Inputs, and ClickOK replaces index 4 with the password
        /// under test.
        /// </summary>
        private static readonly string[] Good = { "MYSQL", "/run/mysqld/mysqld.sock", "3306", "att", "att", "att" };

        private static Control[] Inputs(Form dialog)
        {
            // Returns text boxes and combo boxes in Controls order, which must match the order of
            // Good.
            return dialog.Controls.Cast<Control>().Where(c => c is TextBox || c is ComboBox).ToArray();
        }

        /// <summary>Fills a shown dialog with MySQL settings (MariaDB's socket) and clicks OK.</summary>
        private static string ClickOK(DB_Config dialog, string password)
        {
            for (int i = 0; i < Good.Length; i++) Inputs(dialog)[i].Text = i == 4 ? password : Good[i];
            // Clicking through MessageOf captures and closes any error box, so the click returns.
            return MessageOf(((Button)dialog.AcceptButton).PerformClick);
        }

        [Fact]
        public void DB_Config_OK_SavesGoodSettings_AndShowsTheErrorForAWrongPassword()
        {
            using (DB_Config dialog = new DB_Config())
            {
                dialog.Show();
                // With a wrong password, the error text is shown and DialogResult stays None, so
                // the dialog stays open.
                Assert.Contains("Access denied", ClickOK(dialog, "wrong"));
                Assert.Equal(DialogResult.None, dialog.DialogResult);
                Assert.Null(ClickOK(dialog, "att"));
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            // A fresh dialog loads the saved settings, which shows that OK persisted exactly the
            // good values.
            using (DB_Config reopened = new DB_Config())
            {
                Assert.Equal(Good, Inputs(reopened).Select(c => c.Text));
            }
        }

        [Fact]
        public void CheckForUpdates_StartsTheUpdater()
        {
            string log = Path.Combine(Dir, "AutoUpdate.log");
            // The old log is deleted first, and the loop then polls for a new one for up to 100 ×
            // 100 ms = 10 s.
            File.Delete(log);
            PublicStaticMethod.GetPath_AndExecute();
            for (int i = 0; i < 100 && !File.Exists(log); i++) Thread.Sleep(100);
            Assert.Contains("AutoUpdate started", File.ReadAllText(log));
        }

        [Fact]
        public void CheckForUpdates_SaysWhenTheUpdaterIsMissing()
        {
            string exe = Path.Combine(Dir, "AutoUpdate.exe");
            // Moving the updater away makes the call show a message that contains its path. The
            // finally block moves it back even if the assertion fails.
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

/*
 * Exercises the server's system operations through the shared fixture's Server: the system log,
 * raw SQL queries and scripts, database creation, version and lock status, and backup with
 * restore. All tests in the "Server" collection share one server and database. Each test therefore
 * marks its rows with a fresh GUID tag, so data left by other tests cannot match. Tests that
 * change global state, such as the lock flag or a restored database, return it to a usable state
 * before they finish.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Brilator.KMS.DAO.ExceptionTypes;
using Brilator.KMS.Domain;
using Xunit;

namespace Att_RemoteServer.Tests
{
    /// <summary>
    /// xUnit runs the classes of one collection one after another and injects the same
    /// ServerFixture instance into each of them.
    /// </summary>
    [Collection("Server")]
    public class SystemTests
    {
        private readonly ServerFixture fixture;

        public SystemTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Every log is written with AdminID 7, which the filter test below relies on.
        /// </summary>
        private long AddLog(string content, int type = 1)
        {
            return fixture.Server.Log_Add(new SysLogItem { LogTime = DateTime.Now, AdminID = 7, AdminName = "admin", LogType = type, LogContent = content });
        }

        /// <summary>
        /// Queries with an empty filter, so this relies on a filter with no fields set returning
        /// every log.
        /// </summary>
        private bool LogExists(string content)
        {
            List<SysLogItem> logs;
            fixture.Server.Log_Query(new SysLogFilter(), out logs);
            return logs.Any(l => l.LogContent == content);
        }

        [Fact]
        public void Log_IsAddedFoundByFilterAndCleared()
        {
            string tag = Guid.NewGuid().ToString("N");
            AddLog(tag + "a", 1);
            AddLog(tag + "b", 2);
            List<SysLogItem> logs;
            // Only the "b" entry matches: it has type 2, admin 7 and a time within the last five
            // minutes, while "a" has type 1.
            fixture.Server.Log_Query(new SysLogFilter { LogType = 2, AdminID = 7, BeginTime = DateTime.Now.AddMinutes(-5) }, out logs);
            Assert.Contains(logs, l => l.LogContent == tag + "b");
            Assert.DoesNotContain(logs, l => l.LogContent == tag + "a");
            // An EndTime one day in the past excludes logs that were just added.
            fixture.Server.Log_Query(new SysLogFilter { EndTime = DateTime.Now.AddDays(-1) }, out logs);
            Assert.DoesNotContain(logs, l => l.LogContent.StartsWith(tag));
            fixture.Server.Log_Clear();
            Assert.False(LogExists(tag + "a"));
        }

        [Fact]
        public void Database_AnswersQueryAndVersion()
        {
            DataTable dt;
            // The DBVERSION table is expected to hold exactly one row.
            fixture.Server.DataTable_GetBySql("select VERSIONNO, LOCKSTATUS from DBVERSION", out dt);
            Assert.Equal(1, dt.Rows.Count);
            Assert.True(fixture.Server.JudgeVersion(true));
            bool hasVersion;
            fixture.Server.Admin_hasVersionTable(out hasVersion);
            Assert.True(hasVersion);
            long version;
            fixture.Server.GetDbVersion(out version);
            Assert.Equal(1, version);
        }

        [Fact]
        public void SqlScript_RunsInOrder_AndABadStatementIsReported()
        {
            // The name "T" plus 20 hex characters gives a table name of 21 characters.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 20);
            // The script returns 1 when every statement succeeds and 0 when one fails.
            Assert.Equal(1, fixture.Server.ExcuteSqlScript(new[] { "create table T" + tag + " (A integer)", "insert into T" + tag + " values (1)" }));
            // The first insert is kept even though the second statement fails, so the table ends
            // with two rows, not one.
            Assert.Equal(0, fixture.Server.ExcuteSqlScript(new[] { "insert into T" + tag + " values (2)", "insert into NO_SUCH_TABLE values (1)" }));
            DataTable dt;
            fixture.Server.DataTable_GetBySql("select * from T" + tag, out dt);
            Assert.Equal(2, dt.Rows.Count);
        }

        [Fact]
        public void CreateDataBase_MakesANewDatabaseWithTheSchema()
        {
            string dir = Path.Combine(fixture.Dir, "newdb");
            Assert.Equal(1, fixture.Server.CreateDataBase("NEW.GDB", dir));
            Assert.True(File.Exists(Path.Combine(dir, "NEW.GDB")));
        }

        [Fact]
        public void LockStatus_ThrowsWhileLocked()
        {
            // While the lock flag is 1, Get_LockStatus throws. Clearing it afterwards keeps other
            // tests usable, and the final call shows that it no longer throws.
            fixture.Server.Update_LockStatus(1);
            Assert.Throws<DbLockedException>(() => fixture.Server.Get_LockStatus());
            fixture.Server.Update_LockStatus(0);
            fixture.Server.Get_LockStatus();
        }

        [Fact]
        public void BackupAndRestore_BringBackTheBackedUpData_AfterAFailedCall()
        {
            string tag = Guid.NewGuid().ToString("N"), backup = Path.Combine(fixture.Dir, tag);
            for (int i = 0; i < 3; i++)
            {
                AddLog(tag + i);
                // The backup is taken after log i and before the "after" log, so a restore must
                // keep the first and drop the second.
                fixture.Server.BackupDB(backup + i, null);
                AddLog(tag + "after");
                // the error reaches the client; the failed call releases its connection
                Assert.Contains("NO_SUCH_TABLE", Assert.Throws<DataException>(() => fixture.Server.DataTable_GetBySql("select * from NO_SUCH_TABLE", out DataTable dt)).Message);
                fixture.Server.RestoreDB(backup + i, null);
                Assert.True(LogExists(tag + i));
                Assert.False(LogExists(tag + "after"));
            }
            // Restoring from a file that is not a backup fails, and the data from the last good
            // restore (tag + 2) survives.
            Assert.ThrowsAny<Exception>(() => fixture.Server.RestoreDB(Path.Combine(fixture.Dir, "Att_RemoteServer.exe"), null));
            Assert.True(LogExists(tag + 2));

            // A leftover tempBack.bak in the DB folder makes RestoreDB cancel. It is deleted
            // afterwards so later restores still work.
            File.WriteAllText(Path.Combine(fixture.Dir, "DB", "tempBack.bak"), "left over");
            Assert.Throws<OperationCanceledException>(() => fixture.Server.RestoreDB(backup + 0, null));
            File.Delete(Path.Combine(fixture.Dir, "DB", "tempBack.bak"));
        }
    }
}

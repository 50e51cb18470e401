/*
 * Reads and sets the version and lock status in DBVERSION, checks whether that table exists, runs
 * SQL statement lists and creates new database files.
 */
using System.IO;
using Brilator.KMS.DAO.ExceptionTypes;
using Brilator.KMS.MRS;
using FirebirdSql.Data.FirebirdClient;

namespace Brilator.KMS.DAO.DBAccess
{
    public class VersionDao : DaoBase, IversionDao
    {
        public VersionDao(IExecuteSql conn) : base(conn)
        {
        }

        public long Admin_hasVersionTable(out bool hasVersion)
        {
            // RDB$RELATIONS is Firebird's system table of relations, so this checks for DBVERSION
            // without querying it directly, which would fail if the table were missing.
            hasVersion = Scalar<int>("select count(*) from RDB$RELATIONS where RDB$RELATION_NAME = 'DBVERSION'") > 0;
            return 0;
        }

        /// <summary>
        /// 依次执行，遇到失败的语句即停止
        /// </summary>
        /// <returns>1 全部执行成功，0 有语句失败</returns>
        public long ExcuteSqlScript(string[] strSql)
        {
            try
            {
                // Only FbException is caught, and other exceptions propagate. Statements that ran
                // before a failing one are not undone here.
                foreach (string sql in strSql)
                {
                    Execute(sql);
                }
                return 1;
            }
            catch (FbException)
            {
                return 0;
            }
        }

        public long GetDbVersion(out long dbVersion)
        {
            dbVersion = Scalar<long>("select VERSIONNO from DBVERSION");
            return 0;
        }

        public long Update_LockStatus(int status)
        {
            return Execute("update DBVERSION set LOCKSTATUS = @status", new { status });
        }

        /// <summary>
        /// 数据库被锁定时抛出 DbLockedException
        /// </summary>
        public void Get_LockStatus()
        {
            // Any nonzero LOCKSTATUS counts as locked.
            if (Scalar<int>("select LOCKSTATUS from DBVERSION") != 0)
            {
                throw new DbLockedException(MrsRes.Tip_DBLocked);
            }
        }

        /// <summary>
        /// 在 mdfPath 下创建名为 dbName 的数据库及其表结构
        /// </summary>
        /// <returns>1 创建成功</returns>
        public long CreateDataBase(string dbName, string mdfPath)
        {
            // Starts from this connection's settings and replaces only the Database path, so the
            // new file is created with the same server and credentials.
            FbConnectionStringBuilder builder = new FbConnectionStringBuilder(conn.ConnectionString);
            builder.Database = Path.Combine(mdfPath, dbName);
            CommonDao.CreateDatabase(builder.ConnectionString);
            return 1;
        }
    }
}

/*
 * Creates and prepares the Firebird database and answers a few general queries. InitializeDB
 * creates the database file when it is missing. Otherwise it runs the schema only when the
 * SYSTEMPARAM table is absent. Both routes go through RunSchema, which executes the embedded SQL
 * resources in name order. The remaining methods report the version check, system parameters, ad
 * hoc query results and new GUID strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Brilator.KMS.Domain;
using Dapper;
using FirebirdSql.Data.FirebirdClient;

namespace Brilator.KMS.DAO.DBAccess
{
    public class CommonDao : DaoBase, ICommonDao
    {
        /// <summary>
        /// 本程序所用的数据库版本
        /// </summary>
        public const long DbVersion = 1;

        public CommonDao(IExecuteSql conn) : base(conn)
        {
        }

        public void InitializeDB()
        {
            FbConnectionStringBuilder builder = new FbConnectionStringBuilder(conn.ConnectionString);
            if (!File.Exists(builder.Database))
            {
                // CreateDatabase also builds the tables, so a new file needs nothing more here.
                CreateDatabase(conn.ConnectionString);
                return;
            }
            // An existing file without SYSTEMPARAM is treated as empty and gets the full schema on
            // the current connection.
            if (Scalar<int>("select count(*) from RDB$RELATIONS where RDB$RELATION_NAME = 'SYSTEMPARAM'") == 0)
            {
                RunSchema(Db);
            }
        }

        /// <summary>
        /// 在连接字符串所指的位置创建数据库文件及其表结构
        /// </summary>
        public static void CreateDatabase(string connString)
        {
            // The folder must exist before Firebird can create the file in it.
            Directory.CreateDirectory(Path.GetDirectoryName(new FbConnectionStringBuilder(connString).Database));
            // Page size 8192 with forced writes on; an existing file is not overwritten.
            FbConnection.CreateDatabase(connString, 8192, true, false);
            using (FbConnection db = new FbConnection(connString))
            {
                db.Open();
                RunSchema(db);
            }
        }

        /// <summary>
        /// 依次执行程序中的建表脚本（Schema/*.sql，每条语句以行尾的分号结束）
        /// </summary>
        public static void RunSchema(IDbConnection db)
        {
            Assembly assembly = typeof(CommonDao).Assembly;
            // Ordinal ordering makes the resource names decide execution order, so a script that
            // others depend on must sort first.
            foreach (string name in assembly.GetManifestResourceNames().Where(n => n.StartsWith("Schema.")).OrderBy(n => n, StringComparer.Ordinal))
            {
                string script;
                using (StreamReader reader = new StreamReader(assembly.GetManifestResourceStream(name)))
                {
                    script = reader.ReadToEnd();
                }
                // Splits only at a semicolon that ends a line. For example, "create table A
                // (...);" followed by a line "-- end" yields "create table A (...)" plus a chunk
                // that holds only the comment.
                foreach (string statement in Regex.Split(script, @";\s*$", RegexOptions.Multiline))
                {
                    // Chunks that are empty once comments and whitespace are removed are skipped,
                    // such as the tail after the last statement.
                    if (Regex.Replace(statement, "--.*", "").Trim().Length > 0)
                    {
                        db.Execute(statement);
                    }
                }
            }
        }

        public long GetDbType(out DB_TYPE dbType)
        {
            dbType = conn.DbType;
            // Always returns 0; the type is carried in the out value.
            return 0;
        }

        public long DataTable_GetBySql(string sql, out DataTable dt)
        {
            dt = new DataTable();
            using (IDataReader reader = Db.ExecuteReader(sql))
            {
                dt.Load(reader);
            }
            // Returns the number of rows loaded.
            return dt.Rows.Count;
        }

        /// <summary>
        /// 判断数据库版本是否为本程序所用的版本；不判断时为 true
        /// </summary>
        public bool JudgeVersion(bool isJudge)
        {
            // With isJudge set, the single VERSIONNO value must equal DbVersion.
            return !isJudge || Scalar<long>("select VERSIONNO from DBVERSION") == DbVersion;
        }

        /// <summary>
        /// 系统参数，以 名称=值; 连接
        /// </summary>
        public string GetSystemParam()
        {
            // The quoted aliases keep the column names exactly Key and Value for mapping onto
            // KeyValuePair. Rows A=1 and B=2 give "A=1;B=2".
            return string.Join(";", Query<KeyValuePair<string, string>>("select PARAMNAME as \"Key\", PARAMVALUE as \"Value\" from SYSTEMPARAM order by PARAMNAME").Select(p => p.Key + "=" + p.Value));
        }

        public string GetGuidID()
        {
            // A new random GUID string on every call.
            return Guid.NewGuid().ToString();
        }
    }
}

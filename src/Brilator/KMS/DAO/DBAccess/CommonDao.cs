using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Dapper;
using FirebirdSql.Data.FirebirdClient;
using Brilator.KMS.Domain;
using Brilator.KMS.Types;
using Brilator.KMS.Types.Arrange;
using Brilator.KMS.Types.Rules;
using Brilator.KMS.Remoting;
using Brilator.KMS.Common.ReportDefine;
using Brilator.KMS.Common.Item;
using Brilator.KMS.Common.Report;
using Brilator.RCS.DBCommon;

namespace Brilator.KMS.DAO.DBAccess
{
    public class CommonDao : DaoBase, ICommonDao
    {
        public CommonDao(IExecuteSql conn) : base(conn)
        {
        }

        public void InitializeDB()
        {
            FbConnectionStringBuilder builder = new FbConnectionStringBuilder(conn.ConnectionString);
            if (!File.Exists(builder.Database))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(builder.Database));
                FbConnection.CreateDatabase(conn.ConnectionString, 8192, true, false);
            }
            if (Scalar<int>("select count(*) from RDB$RELATIONS where RDB$RELATION_NAME = 'SYSTEMPARAM'") == 0)
            {
                RunSchema(Db);
            }
        }

        /// <summary>
        /// 依次执行程序中的建表脚本（Schema/*.sql，每条语句以行尾的分号结束）
        /// </summary>
        public static void RunSchema(IDbConnection db)
        {
            Assembly assembly = typeof(CommonDao).Assembly;
            foreach (string name in assembly.GetManifestResourceNames().Where(n => n.StartsWith("Schema.")).OrderBy(n => n, StringComparer.Ordinal))
            {
                string script;
                using (StreamReader reader = new StreamReader(assembly.GetManifestResourceStream(name)))
                {
                    script = reader.ReadToEnd();
                }
                foreach (string statement in Regex.Split(script, @";\s*$", RegexOptions.Multiline))
                {
                    if (statement.Trim().Length > 0)
                    {
                        db.Execute(statement);
                    }
                }
            }
        }

        public long GetDbType(out DB_TYPE dbType)
        {
            throw new NotImplementedException();
        }

        public long DataTable_GetBySql(string sql, out DataTable dt)
        {
            throw new NotImplementedException();
        }

        public bool JudgeVersion(bool isJudge)
        {
            throw new NotImplementedException();
        }

        public string GetSystemParam()
        {
            throw new NotImplementedException();
        }

        public string GetGuidID()
        {
            throw new NotImplementedException();
        }
    }
}

/*
 * Holds one Firebird connection string for the DAO classes. Connection opens an FbConnection on
 * first use and keeps returning that same instance until Close disposes it; the next access after
 * Close opens a fresh one. The report-design helpers convert between Firebird type names and
 * RDB$FIELD_TYPE numbers through one static table, and build CAST expressions from them.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Brilator.KMS.Domain;
using FirebirdSql.Data.FirebirdClient;

namespace Brilator.KMS.DAO.DBAccess
{
    /// <summary>
    /// Firebird 数据库连接
    /// </summary>
    public class FirebirdExecuteSql : IExecuteSql
    {
        private readonly string connString;
        private FbConnection connection;

        public FirebirdExecuteSql(string connString)
        {
            this.connString = connString;
        }

        public IDbConnection Connection
        {
            get
            {
                // Callers never open the connection themselves, and everything that uses this
                // instance shares the one open connection.
                if (connection == null)
                {
                    connection = new FbConnection(connString);
                    connection.Open();
                }
                return connection;
            }
        }

        public string ConnectionString
        {
            get { return connString; }
        }

        public DB_TYPE DbType
        {
            get { return DB_TYPE.FIREBIRD; }
        }

        public void Close()
        {
            if (connection != null)
            {
                connection.Dispose();
                // Nulling the field makes the next Connection access reopen rather than hand back
                // a disposed object.
                connection = null;
            }
        }

        #region 报表设计的数据类型
        /// <summary>
        /// Firebird 的类型名 → RDB$FIELDS.RDB$FIELD_TYPE
        /// </summary>
        private static readonly Dictionary<string, int> DataTypes = new Dictionary<string, int>
        {
            { "SMALLINT", 7 }, { "INTEGER", 8 }, { "FLOAT", 10 }, { "DATE", 12 }, { "TIME", 13 }, { "CHAR", 14 }, { "BIGINT", 16 },
            { "BOOLEAN", 23 }, { "DOUBLE PRECISION", 27 }, { "TIMESTAMP", 35 }, { "VARCHAR", 37 }, { "BLOB", 261 }
        };

        /// <summary>
        /// 类型编号的类型名
        /// </summary>
        public object GetDbDataTypeByNumber(int dataType)
        {
            // First throws InvalidOperationException when no type has that number.
            return DataTypes.First(p => p.Value == dataType).Key;
        }

        public Dictionary<string, int> GetAllDbDataType()
        {
            // Returns a copy, so callers can change the result without touching the shared static
            // table.
            return new Dictionary<string, int>(DataTypes);
        }

        /// <summary>
        /// CAST(列 AS 类型)，len > 0 时带长度，如 CAST(x AS VARCHAR(20))
        /// </summary>
        public string GetCastStr(string columnName, int dbType, int len)
        {
            // Example: GetCastStr("x", 37, 0) gives CAST(x AS VARCHAR), and with len 20 it gives
            // CAST(x AS VARCHAR(20)); an unknown dbType throws in GetDbDataTypeByNumber.
            return string.Format(len > 0 ? "CAST({0} AS {1}({2}))" : "CAST({0} AS {1})", columnName, GetDbDataTypeByNumber(dbType), len);
        }

        public int GetIDByName(string strType)
        {
            // ToUpper makes the lookup case-insensitive, so "varchar" gives 37; a name missing
            // from the table throws KeyNotFoundException.
            return DataTypes[strType.ToUpper()];
        }
        #endregion
    }
}

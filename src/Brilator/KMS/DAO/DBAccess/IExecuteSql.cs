/*
 * Contract for one database backend. DAO classes run their SQL on the shared Connection, and
 * report design reads the backend's type names, type numbers and CAST syntax without knowing which
 * database is behind it.
 */
using System.Collections.Generic;
using System.Data;
using Brilator.KMS.Domain;

namespace Brilator.KMS.DAO.DBAccess
{
    /// <summary>
    /// 一个数据库连接：DAO 类在其上执行 SQL，报表设计取其数据类型信息
    /// </summary>
    public interface IExecuteSql
    {
        /// <summary>
        /// 已打开的连接（第一次取用时打开）
        /// </summary>
        IDbConnection Connection { get; }
        string ConnectionString { get; }
        DB_TYPE DbType { get; }
        void Close();

        //根据数据源类型和数据类型获得Double类型
        object GetDbDataTypeByNumber(int dataType);
        //获取数据源类型和数据类型所有组合所对应的Double类型
        Dictionary<string, int> GetAllDbDataType();
        string GetCastStr(string columnName, int dbType, int len);
        int GetIDByName(string strType);
    }
}

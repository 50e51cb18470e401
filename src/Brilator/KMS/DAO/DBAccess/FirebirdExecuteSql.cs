using System;
using System.Collections.Generic;
using System.Data;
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
                connection = null;
            }
        }

        #region 报表设计的数据类型
        public object GetDbDataTypeByNumber(int dataType)
        {
            throw new NotImplementedException();
        }

        public Dictionary<string, int> GetAllDbDataType()
        {
            throw new NotImplementedException();
        }

        public string GetCastStr(string columnName, int dbType, int len)
        {
            throw new NotImplementedException();
        }

        public int GetIDByName(string strType)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}

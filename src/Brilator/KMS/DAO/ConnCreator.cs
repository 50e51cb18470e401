/*
 * Base for factories that turn a stored connection string into an IExecuteSql connection.
 * Subclasses choose the database type.
 */
using Brilator.KMS.DAO.DBAccess;

namespace Brilator.KMS.DAO
{
    /// <summary>
    /// 按连接字符串创建数据库连接
    /// </summary>
    public abstract class ConnCreator
    {
        protected ConnCreator(string connString)
        {
            ConnString = connString;
        }

        public string ConnString { get; private set; }

        public abstract IExecuteSql CreateConn();
    }
}

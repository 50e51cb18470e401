using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dapper;

namespace Brilator.KMS.DAO.DBAccess
{
    /// <summary>
    /// DAO 类的共同部分：在同一个连接上执行 SQL，值一律用参数传入
    /// </summary>
    public abstract class DaoBase
    {
        protected readonly IExecuteSql conn;

        protected DaoBase(IExecuteSql conn)
        {
            this.conn = conn;
        }

        protected IDbConnection Db
        {
            get { return conn.Connection; }
        }

        protected List<T> Query<T>(string sql, object param = null)
        {
            return Db.Query<T>(sql, param).ToList();
        }

        protected T QueryFirst<T>(string sql, object param = null)
        {
            return Db.Query<T>(sql, param).FirstOrDefault();
        }

        protected long Execute(string sql, object param = null)
        {
            return Db.Execute(sql, param);
        }

        protected T Scalar<T>(string sql, object param = null)
        {
            return Db.ExecuteScalar<T>(sql, param);
        }

        /// <summary>
        /// 在一个事务中执行，成功则提交
        /// </summary>
        protected long InTx(Func<IDbTransaction, long> work)
        {
            using (IDbTransaction tx = Db.BeginTransaction())
            {
                long ret = work(tx);
                tx.Commit();
                return ret;
            }
        }

        /// <summary>
        /// INSERT ... RETURNING 主键
        /// </summary>
        protected long Insert(string sql, object param = null)
        {
            return Db.ExecuteScalar<long>(sql, param);
        }
    }
}

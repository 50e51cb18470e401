/*
 * Gives every DAO one way to run SQL through Dapper on the connection held by IExecuteSql. Each
 * helper passes the tx field, so statements issued inside InTx join the open transaction. InTx
 * opens a transaction only at the outermost call. Nested calls on the same object run inside it,
 * and only the outermost call commits.
 */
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

        /// <summary>
        /// InTx 中的当前事务：Firebird 在事务中要求命令带上它
        /// </summary>
        protected IDbTransaction tx;

        protected DaoBase(IExecuteSql conn)
        {
            this.conn = conn;
        }

        protected IDbConnection Db
        {
            // Read on every use, so all helpers use whatever connection IExecuteSql currently
            // holds.
            get { return conn.Connection; }
        }

        protected List<T> Query<T>(string sql, object param = null)
        {
            return Db.Query<T>(sql, param, tx).ToList();
        }

        protected T QueryFirst<T>(string sql, object param = null)
        {
            // Returns the type's default, which is null for classes, when there are no rows.
            return Db.Query<T>(sql, param, tx).FirstOrDefault();
        }

        protected long Execute(string sql, object param = null)
        {
            return Db.Execute(sql, param, tx);
        }

        protected T Scalar<T>(string sql, object param = null)
        {
            return Db.ExecuteScalar<T>(sql, param, tx);
        }

        /// <summary>
        /// 在一个事务中执行，成功则提交（已在事务中则直接执行）
        /// </summary>
        protected T InTx<T>(Func<T> work)
        {
            // Nested call: run inside the outer transaction and leave the commit to it.
            if (tx != null)
                return work();
            using (tx = Db.BeginTransaction())
            {
                try
                {
                    T ret = work();
                    // Commit is reached only when work returns; if it throws, the transaction is
                    // disposed without a commit.
                    tx.Commit();
                    return ret;
                }
                finally
                {
                    // Cleared even on failure, so the next call starts a new transaction instead
                    // of reusing a finished one.
                    tx = null;
                }
            }
        }

        protected long InTx(Func<IDbTransaction, long> work)
        {
            // tx is read when the lambda runs, which is after the transaction has begun, so work
            // receives the open transaction.
            return InTx(() => work(tx));
        }

        protected void InTx(Action work)
        {
            InTx(() => { work(); return 0; });
        }

        /// <summary>
        /// 供 IN @ids 使用：Firebird 不接受 Dapper 为空列表生成的 SQL，空集合换成不存在的ID -1
        /// </summary>
        protected static List<long> In(IEnumerable<long> ids)
        {
            return ids.DefaultIfEmpty(-1).ToList();
        }
    }
}

/*
 * Wraps a DAO in a remoting RealProxy that forwards every call by reflection to the wrapped
 * object, using the caller's own argument array. Out and ref values reach the caller because
 * Invoke writes them into that array and the array is returned as the out arguments. The
 * connection is released only when the target method throws.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Brilator.KMS.DAO.DBAccess;

namespace Brilator.KMS.DAO
{
    /// <summary>
    /// DaoManager 交出的 DAO：调用失败时关闭其连接，数据库的异常换成能传到客户端的 DataException
    /// </summary>
    internal class DaoProxy : RealProxy
    {
        private readonly object dao;
        private readonly IExecuteSql conn;

        public DaoProxy(Type type, object dao, IExecuteSql conn) : base(type)
        {
            this.dao = dao;
            this.conn = conn;
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            object[] args = call.Args;
            try
            {
                return new ReturnMessage(call.MethodBase.Invoke(dao, args), args, args.Length, call.LogicalCallContext, call);
            }
            catch (TargetInvocationException e)
            {
                DaoManager.Release_DbConnection(conn);
                Exception error = e.InnerException;
                // The new DataException carries only the message. The DbException's type, stack
                // and inner details are dropped.
                return new ReturnMessage(error is DbException ? new DataException(error.Message) : error, call);
            }
        }
    }
}

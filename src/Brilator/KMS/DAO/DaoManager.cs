/*
 * Every Get method follows one pattern through Create: ask connCreator for a connection, build the
 * DAO on it, and wrap it in a DaoProxy typed as the requested interface. The connection is
 * returned alongside, so each DAO has its own connection, which its caller owns and closes.
 */
using System;
using Brilator.KMS.DAO.DBAccess;

namespace Brilator.KMS.DAO
{
    /// <summary>
    /// 为每个 DAO 接口取一个新连接上的实现，用完由 Release_DbConnection 释放（调用失败时由 DaoProxy 释放）
    /// </summary>
    public static class DaoManager
    {
        /// <summary>
        /// Must be assigned before any Get call, since every call asks it for a fresh connection.
        /// </summary>
        public static ConnCreator connCreator;

        private static IExecuteSql Create<T>(Func<IExecuteSql, T> newDao, out T dao)
        {
            IExecuteSql conn = connCreator.CreateConn();
            // The transparent proxy is cast to T, so callers see only the interface, and every
            // call passes through DaoProxy, which also holds the connection.
            dao = (T)new DaoProxy(typeof(T), newDao(conn), conn).GetTransparentProxy();
            return conn;
        }

        public static IExecuteSql GetArrangeDao(out IArrangeDao dao)
        {
            // Each getter supplies only the constructor, while connection creation and proxying
            // are shared in Create.
            return Create(c => new ArrangeDao(c), out dao);
        }

        public static IExecuteSql GetAttDao(out IAttDao dao)
        {
            return Create(c => new AttDao(c), out dao);
        }

        public static IExecuteSql GetCalculatedDao(out ICalculatedDao dao)
        {
            return Create(c => new CalculatedDao(c), out dao);
        }

        public static IExecuteSql GetCommonDao(out ICommonDao dao)
        {
            return Create(c => new CommonDao(c), out dao);
        }

        public static IExecuteSql GetDevDao(out IDevDao dao)
        {
            return Create(c => new DevDao(c), out dao);
        }

        public static IExecuteSql GetEmployeeDao(out IEmployeeDao dao)
        {
            return Create(c => new EmployeeDao(c), out dao);
        }

        public static IExecuteSql GetRcdDao(out IRcdDao dao)
        {
            return Create(c => new RcdDao(c), out dao);
        }

        public static IExecuteSql GetShiftDao(out IShiftDao dao)
        {
            return Create(c => new ShiftDao(c), out dao);
        }

        public static IExecuteSql GetSysLogDao(out ISysLogDao dao)
        {
            return Create(c => new SysLogDao(c), out dao);
        }

        public static IExecuteSql GetRuleDao(out IRuleDao dao)
        {
            return Create(c => new RuleDao(c), out dao);
        }

        public static IExecuteSql GetVersionDao(out IversionDao dao)
        {
            return Create(c => new VersionDao(c), out dao);
        }

        public static IExecuteSql GetReportDao(out IReportDao dao)
        {
            return Create(c => new ReportDao(c), out dao);
        }

        public static IExecuteSql GetReportDefineDao(out IReportDefineDao dao)
        {
            return Create(c => new ReportDefineDao(c), out dao);
        }

        public static void Release_DbConnection(IExecuteSql conn)
        {
            // A null connection is ignored, so callers can release unconditionally, even when no
            // getter was reached.
            if (conn != null)
            {
                conn.Close();
            }
        }
    }
}

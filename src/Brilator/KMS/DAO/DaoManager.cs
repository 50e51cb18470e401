using Brilator.KMS.DAO.DBAccess;

namespace Brilator.KMS.DAO
{
    /// <summary>
    /// 为每个 DAO 接口取一个新连接上的实现，用完由 Release_DbConnection 释放
    /// </summary>
    public static class DaoManager
    {
        public static ConnCreator connCreator;

        public static IExecuteSql GetArrangeDao(out IArrangeDao dao)
        {
            IExecuteSql conn = connCreator.CreateConn();
            dao = new ArrangeDao(conn);
            return conn;
        }

        public static IExecuteSql GetAttDao(out IAttDao dao)
        {
            IExecuteSql conn = connCreator.CreateConn();
            dao = new AttDao(conn);
            return conn;
        }

        public static IExecuteSql GetCalculatedDao(out ICalculatedDao dao)
        {
            IExecuteSql conn = connCreator.CreateConn();
            dao = new CalculatedDao(conn);
            return conn;
        }

        public static IExecuteSql GetCommonDao(out ICommonDao dao)
        {
            IExecuteSql conn = connCreator.CreateConn();
            dao = new CommonDao(conn);
            return conn;
        }

        public static IExecuteSql GetDevDao(out IDevDao dao)
        {
            IExecuteSql conn = connCreator.CreateConn();
            dao = new DevDao(conn);
            return conn;
        }

        public static IExecuteSql GetEmployeeDao(out IEmployeeDao dao)
        {
            IExecuteSql conn = connCreator.CreateConn();
            dao = new EmployeeDao(conn);
            return conn;
        }

        public static IExecuteSql GetRcdDao(out IRcdDao dao)
        {
            IExecuteSql conn = connCreator.CreateConn();
            dao = new RcdDao(conn);
            return conn;
        }

        public static IExecuteSql GetShiftDao(out IShiftDao dao)
        {
            IExecuteSql conn = connCreator.CreateConn();
            dao = new ShiftDao(conn);
            return conn;
        }

        public static IExecuteSql GetSysLogDao(out ISysLogDao dao)
        {
            IExecuteSql conn = connCreator.CreateConn();
            dao = new SysLogDao(conn);
            return conn;
        }

        public static IExecuteSql GetRuleDao(out IRuleDao dao)
        {
            IExecuteSql conn = connCreator.CreateConn();
            dao = new RuleDao(conn);
            return conn;
        }

        public static IExecuteSql GetVersionDao(out IversionDao dao)
        {
            IExecuteSql conn = connCreator.CreateConn();
            dao = new VersionDao(conn);
            return conn;
        }

        public static IExecuteSql GetReportDao(out IReportDao dao)
        {
            IExecuteSql conn = connCreator.CreateConn();
            dao = new ReportDao(conn);
            return conn;
        }

        public static IExecuteSql GetReportDefineDao(out IReportDefineDao dao)
        {
            IExecuteSql conn = connCreator.CreateConn();
            dao = new ReportDefineDao(conn);
            return conn;
        }

        public static void Release_DbConnection(IExecuteSql conn)
        {
            if (conn != null)
            {
                conn.Close();
            }
        }
    }
}

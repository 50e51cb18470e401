using System.Data;
using Brilator.KMS.Domain;
using Dapper;

namespace Brilator.KMS.DAO.DBAccess
{
    /// <summary>
    /// Builds attendance reports from ATTEND joined with EMPLOYEE. Both reports share the
    /// FROM/WHERE fragment in from and go through Table. Table gets the employee IDs from
    /// AttDao.EmployeeIDs and binds them together with the date-only BeginDate and EndDate. It then
    /// loads the reader into a DataTable whose columns are exactly those the SELECT names.
    /// </summary>
    public class ReportDao : DaoBase, IReportDao
    {
        /// <summary>
        /// BETWEEN includes both ends, so ATTDATE rows on both BeginDate and EndDate are counted.
        /// </summary>
        private const string from = " FROM ATTEND A JOIN EMPLOYEE E ON E.EMPLOYEEID = A.EMPLOYEEID WHERE A.EMPLOYEEID IN @ids AND A.ATTDATE BETWEEN @b AND @e";

        public ReportDao(IExecuteSql conn) : base(conn)
        {
        }

        /// <summary>
        /// 有迟到、早退、旷工或缺卡的日子
        /// </summary>
        public void GetAbnormal(CalculateCondition calculateCondition, out DataTable dt)
        {
            dt = Table("SELECT E.EMPLOYEECODE, E.EMPLOYEENAME, A.*" + from
                + " AND (A.LATECOUNT > 0 OR A.EARLYCOUNT > 0 OR A.ABSENTCOUNT > 0 OR A.MISSCOUNT > 0) ORDER BY E.EMPLOYEECODE, A.ATTDATE", calculateCondition);
        }

        /// <summary>
        /// 每人日期段内的合计：应出勤天数、实出勤天数（有打卡的应出勤日）及各项次数与分钟数
        /// </summary>
        public void GetReportData(CalculateCondition calculateCondition, out DataTable dataTable)
        {
            string sums = "";
            // Each column adds a fragment such as ", SUM(A.DUEMINUTES) DUEMINUTES", so each summed
            // result keeps the source column's name.
            foreach (string col in new[] { "DUEMINUTES", "WORKMINUTES", "LATECOUNT", "LATEMINUTES", "EARLYCOUNT", "EARLYMINUTES", "ABSENTCOUNT", "ABSENTMINUTES", "MISSCOUNT", "LEAVEMINUTES", "TRIPMINUTES", "OVERTIMEMINUTES" })
            {
                sums += string.Format(", SUM(A.{0}) {0}", col);
            }
            // DUEDAYS counts the days with due minutes; PRESENTDAYS counts those same days only
            // when PUNCHES is not empty. Grouping by employee gives one row per person.
            dataTable = Table("SELECT A.EMPLOYEEID, E.EMPLOYEECODE, E.EMPLOYEENAME, SUM(IIF(A.DUEMINUTES > 0, 1, 0)) DUEDAYS, SUM(IIF(A.DUEMINUTES > 0 AND A.PUNCHES <> '', 1, 0)) PRESENTDAYS"
                + sums + from + " GROUP BY A.EMPLOYEEID, E.EMPLOYEECODE, E.EMPLOYEENAME ORDER BY E.EMPLOYEECODE", calculateCondition);
        }

        private DataTable Table(string sql, CalculateCondition c)
        {
            DataTable dt = new DataTable();
            // .Date drops any time part, so the range runs whole day to whole day.
            using (IDataReader reader = Db.ExecuteReader(sql, new { ids = In(new AttDao(conn).EmployeeIDs(c)), b = c.BeginDate.Date, e = c.EndDate.Date }))
            {
                dt.Load(reader);
            }
            return dt;
        }
    }
}

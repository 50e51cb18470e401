/*
 * Reads and rewrites attendance result rows in ATTEND for the calculation and report code. The
 * people come either from an explicit ID list or from the department lookup in EmployeeDao,
 * narrowed by the name-or-code text. Their IDs then bound an ATTEND query over whole days.
 * Att_Replace swaps one person's rows for a date range inside one transaction. It builds its
 * INSERT from the columns field, so the column list and the parameter list always line up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brilator.KMS.Domain;

namespace Brilator.KMS.DAO.DBAccess
{
    public class AttDao : DaoBase, IAttDao
    {
        /// <summary>
        /// ATTEND 表中除 ATTID 外的列，与 AttendInfo 的属性同名
        /// </summary>
        private static readonly string[] columns = typeof(AttendInfo).GetProperties().Select(p => p.Name).Where(n => n != "AttID").ToArray();

        public AttDao(IExecuteSql conn) : base(conn)
        {
        }

        public long Att_GetByID(CalculateCondition calculatedCondition, out List<AttendInfo> attInfoList)
        {
            // Uses the condition's EmployeeIDList when it is present, otherwise the department's
            // people. The return value is just the row count.
            attInfoList = Att_Get(EmployeeIDs(calculatedCondition), calculatedCondition.BeginDate, calculatedCondition.EndDate);
            return attInfoList.Count;
        }

        public long Att_GetByBrchID(CalculateCondition calculatedCondition, out List<AttendInfo> listAtt)
        {
            // Unlike Att_GetByID, this always resolves people through the department and ignores
            // any EmployeeIDList.
            listAtt = Att_Get(Employees(calculatedCondition).Select(e => e.EmployeeID), calculatedCondition.BeginDate, calculatedCondition.EndDate);
            return listAtt.Count;
        }

        public long Att_UpdateShiftResult(List<ShiftResult> shiftResult)
        {
            // Dapper runs the statement once per ShiftResult and sums the affected rows; every row
            // it touches is flagged ISMANUAL.
            return Execute("UPDATE ATTEND SET LateCount = @LateCount, LateMinutes = @LateMinutes, EarlyCount = @EarlyCount, EarlyMinutes = @EarlyMinutes, AbsentCount = @AbsentCount, MissCount = @MissCount, OverTimeMinutes = @OverTimeMinutes, Remark = @Remark, ISMANUAL = TRUE WHERE ATTID = @AttID", shiftResult);
        }

        public long Att_IfCalculate(long employeeid, DateTime calculateDate, out long ifCalculate)
        {
            // The time of day is dropped, so the match is against the whole day. The count is both
            // the out value and the return, and 0 means no result is stored yet.
            ifCalculate = Scalar<long>("SELECT COUNT(*) FROM ATTEND WHERE EMPLOYEEID = @employeeid AND ATTDATE = @day", new { employeeid, day = calculateDate.Date });
            return ifCalculate;
        }

        #region 计算与报表共用

        /// <summary>
        /// 条件所指的人员：部门（及子部门）、管理员范围内，ID、编号或姓名符合 EmployeeNameOrCode 者
        /// </summary>
        internal List<EmployeeInfo> Employees(CalculateCondition c)
        {
            List<EmployeeInfo> list;
            // HDCP and photos are not loaded, because only IDs, codes and names are used here.
            new EmployeeDao(conn).Employee_GetByBrchID(c.BrchID, c.WithSubBrch, false, false, out list, c.OnlineAdminID);
            string f = c.EmployeeNameOrCode;
            if (string.IsNullOrEmpty(f))
            {
                return list;
            }
            // A person matches on exact ID text, or when the filter appears anywhere in the code
            // or name. For example, filter "12" keeps ID 12, code "A123" and any name containing
            // "12". A null code or name counts as empty.
            return list.Where(e => e.EmployeeID.ToString() == f || (e.EmployeeCode ?? "").Contains(f) || (e.EmployeeName ?? "").Contains(f)).ToList();
        }

        /// <summary>
        /// 条件中的人员ID集合；未给出时按部门取
        /// </summary>
        internal List<long> EmployeeIDs(CalculateCondition c)
        {
            return c.EmployeeIDList ?? Employees(c).Select(e => e.EmployeeID).ToList();
        }

        internal List<AttendInfo> Att_Get(IEnumerable<long> ids, DateTime beginDate, DateTime endDate)
        {
            // Dates are truncated and BETWEEN is inclusive, so the 1st to the 3rd gives up to
            // three days per person. An empty ID set becomes -1 and returns nothing.
            return Query<AttendInfo>("SELECT * FROM ATTEND WHERE EMPLOYEEID IN @ids AND ATTDATE BETWEEN @b AND @e ORDER BY EMPLOYEEID, ATTDATE", new { ids = In(ids), b = beginDate.Date, e = endDate.Date });
        }

        /// <summary>
        /// 以一个人的计算结果替换其在日期段内原有的结果
        /// </summary>
        internal void Att_Replace(long employeeID, DateTime beginDate, DateTime endDate, List<AttendInfo> attList)
        {
            InTx(() =>
            {
                // Deleting first means days that no longer have a result keep no old rows. With an
                // empty attList the period is simply cleared, because Dapper runs the insert zero
                // times.
                Execute("DELETE FROM ATTEND WHERE EMPLOYEEID = @employeeID AND ATTDATE BETWEEN @b AND @e", new { employeeID, b = beginDate.Date, e = endDate.Date });
                Execute(string.Format("INSERT INTO ATTEND ({0}) VALUES (@{1})", string.Join(", ", columns), string.Join(", @", columns)), attList);
            });
        }

        #endregion
    }
}

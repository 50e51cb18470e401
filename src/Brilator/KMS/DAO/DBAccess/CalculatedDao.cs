/*
 * Finds which people need attendance calculation and gathers what the calculation needs for them.
 * Employee IDs come from the whole EMPLOYEE table, or from personal and department arrangements on
 * given shifts or periods, and are returned as a comma-joined string. NeedInfo starts from the
 * people resolved by AttDao.Employees. It uses their IDs to pull arrangements, adjustments, the
 * shifts and periods those arrangements refer to, and the existing ATTEND rows, all over the same
 * date range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brilator.KMS.Domain;
using Brilator.KMS.Types;
using Brilator.KMS.Types.Arrange;

namespace Brilator.KMS.DAO.DBAccess
{
    public class CalculatedDao : DaoBase, ICalculatedDao
    {
        public CalculatedDao(IExecuteSql conn) : base(conn)
        {
        }

        public long Cal_GetAllEmployeeIDList(out List<long> employeeIDList)
        {
            employeeIDList = Query<long>("SELECT EMPLOYEEID FROM EMPLOYEE ORDER BY EMPLOYEEID");
            return employeeIDList.Count;
        }

        public long Cal_GetAllEmployeeIDList(out string employeeIDList)
        {
            List<long> list;
            long ret = Cal_GetAllEmployeeIDList(out list);
            // The list [3, 7, 9] becomes "3,7,9"; an empty table gives an empty string and a
            // return of 0.
            employeeIDList = string.Join(",", list);
            return ret;
        }

        public long Cal_GetEmployeeIDListByPrdID(List<long> prdIDList, out string employeeIDList)
        {
            // A subquery turns the period IDs into shift IDs; only normal shifts are considered.
            return ByShift("(SELECT SHIFTID FROM SHIFTPERIOD WHERE PRDID IN @ids)", SHIFT_TYPE.NORMAL, prdIDList, out employeeIDList);
        }

        public long Cal_GetEmployeeIDListByShift(List<long> shiftIDList, SHIFT_TYPE shiftType, out string employeeIDList)
        {
            return ByShift("@ids", shiftType, shiftIDList, out employeeIDList);
        }

        /// <summary>
        /// 本人或其部门排在 SHIFTID IN shiftIn 的班次上的人员
        /// </summary>
        private long ByShift(string shiftIn, SHIFT_TYPE shiftType, List<long> ids, out string employeeIDList)
        {
            // shiftIn is spliced into both halves of the UNION, so personal and department
            // arrangements are checked against the same shifts. UNION also drops an ID that is
            // found both ways.
            List<long> list = Query<long>(string.Format("SELECT EMPLOYEEID FROM ARRANGE WHERE SHIFTTYPE = @shiftType AND SHIFTID IN {0} UNION SELECT E.EMPLOYEEID FROM EMPLOYEE E JOIN ARRANGEBRCH A ON A.BRCHID = E.BRCHID WHERE A.SHIFTTYPE = @shiftType AND A.SHIFTID IN {0}", shiftIn), new { shiftType, ids = In(ids) });
            employeeIDList = string.Join(",", list);
            return list.Count;
        }

        public long Cal_GetCalculateNeedInfo(long brchID, string employeeNameOrCode, DateTime beginDate, DateTime endDate, out CalculateNeedInfo calculateNeedInfo, int? onlineUserAdminID)
        {
            // Always includes sub-departments; the return value is the number of people found.
            calculateNeedInfo = NeedInfo(new CalculateCondition { BrchID = brchID, WithSubBrch = true, EmployeeNameOrCode = employeeNameOrCode, BeginDate = beginDate, EndDate = endDate, OnlineAdminID = onlineUserAdminID });
            return calculateNeedInfo.EmployeeList.Count;
        }

        /// <summary>
        /// 条件所指人员在日期段内的排班、所用班次与时段、调整和已有结果
        /// </summary>
        internal CalculateNeedInfo NeedInfo(CalculateCondition c)
        {
            AttDao attDao = new AttDao(conn);
            IArrangeDao arrDao = new ArrangeDao(conn);
            // The employee list is fetched first because every later lookup is keyed by its IDs.
            CalculateNeedInfo info = new CalculateNeedInfo { EmployeeList = attDao.Employees(c) };
            List<long> ids = info.EmployeeList.Select(e => e.EmployeeID).ToList();
            List<ArrangeShift> view;
            List<PeriodBase> adjusts;
            arrDao.Arr_GetByEmpIDlist(ids, c.BeginDate, c.EndDate, true, out view);
            // The second output is discarded here.
            arrDao.Adjust_GetByEmpIDList(ids, c.BeginDate, c.EndDate, out adjusts, out _);
            info.ArrangeShiftList = view;
            info.AdjustList = adjusts;
            IShiftDao shiftDao = new ShiftDao(conn);
            // Each distinct positive ShiftID is loaded once, using the ShiftType of its first
            // arrangement row. Shifts that load as null are dropped.
            info.ShiftList = view.Where(a => a.ShiftID > 0).GroupBy(a => a.ShiftID).Select(g => { ShiftInfoBase shift; shiftDao.Shift_GetByID(g.First().ShiftType, g.Key, out shift); return shift; }).Where(s => s != null).ToList();
            // Only ShiftInfo shifts carry DayPrdList. A period shared by several days or shifts is
            // kept once, and the first occurrence wins.
            info.PeriodList = info.ShiftList.OfType<ShiftInfo>().SelectMany(s => s.DayPrdList.Values.SelectMany(l => l)).GroupBy(p => p.PrdID).Select(g => g.First()).ToList();
            info.AttendList = attDao.Att_Get(ids, c.BeginDate, c.EndDate);
            return info;
        }
    }
}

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
            employeeIDList = string.Join(",", list);
            return ret;
        }

        public long Cal_GetEmployeeIDListByPrdID(List<long> prdIDList, out string employeeIDList)
        {
            IShiftDao shiftDao = new ShiftDao(conn);
            List<long> shiftIDList = new List<long>();
            foreach (long prdID in prdIDList)
            {
                List<ShiftInfoBase> listShift;
                shiftDao.Prd_GetUsedShiftByID(prdID, out listShift);
                shiftIDList.AddRange(listShift.Select(s => s.ShiftID));
            }
            return Cal_GetEmployeeIDListByShift(shiftIDList.Distinct().ToList(), SHIFT_TYPE.NORMAL, out employeeIDList);
        }

        /// <summary>
        /// 排在这些班次上的人员，及排有这些班次的部门的人员
        /// </summary>
        public long Cal_GetEmployeeIDListByShift(List<long> shiftIDList, SHIFT_TYPE shiftType, out string employeeIDList)
        {
            IShiftDao shiftDao = new ShiftDao(conn);
            IEmployeeDao empDao = new EmployeeDao(conn);
            SortedSet<long> ids = new SortedSet<long>();
            foreach (long shiftID in shiftIDList)
            {
                List<EmployeeInfo> listEmployee;
                List<BranchInfo> listBrch;
                shiftDao.Shift_GetUsedEmployeeByID(shiftType, shiftID, out listEmployee);
                ids.UnionWith(listEmployee.Select(e => e.EmployeeID));
                shiftDao.Shift_GetUsedBrchByID(shiftType, shiftID, out listBrch);
                foreach (BranchInfo brch in listBrch)
                {
                    empDao.Employee_GetByBrchID(brch.BrchID, false, false, false, out listEmployee, null);
                    ids.UnionWith(listEmployee.Select(e => e.EmployeeID));
                }
            }
            employeeIDList = string.Join(",", ids);
            return ids.Count;
        }

        public long Cal_GetCalculateNeedInfo(long brchID, string employeeNameOrCode, DateTime beginDate, DateTime endDate, out CalculateNeedInfo calculateNeedInfo, int? onlineUserAdminID)
        {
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
            CalculateNeedInfo info = new CalculateNeedInfo { EmployeeList = attDao.Employees(c) };
            List<long> ids = info.EmployeeList.Select(e => e.EmployeeID).ToList();
            List<ArrangeShift> view;
            List<PeriodBase> adjusts;
            arrDao.Arr_GetByEmpIDlist(ids, c.BeginDate, c.EndDate, true, out view);
            arrDao.Adjust_GetByEmpIDList(ids, c.BeginDate, c.EndDate, out adjusts, out _);
            info.ArrangeShiftList = view;
            info.AdjustList = adjusts;
            info.ShiftList = view.Where(a => a.ShiftID > 0).Select(a => a.ShiftID).Distinct().Select(id => Shift(view.First(a => a.ShiftID == id))).ToList();
            info.PeriodList = info.ShiftList.OfType<ShiftInfo>().SelectMany(s => s.DayPrdList.Values.SelectMany(l => l)).GroupBy(p => p.PrdID).Select(g => g.First()).ToList();
            info.AttendList = attDao.Att_Get(ids, c.BeginDate, c.EndDate);
            return info;
        }

        private ShiftInfoBase Shift(ArrangeShift arr)
        {
            IShiftDao shiftDao = new ShiftDao(conn);
            if (arr.ShiftType == SHIFT_TYPE.SIGNIN)
            {
                ShiftInfoSignin signin;
                shiftDao.Shift_Get_Signin(arr.ShiftID, out signin);
                return signin;
            }
            if (arr.ShiftType == SHIFT_TYPE.SUM)
            {
                ShiftInfoSum sum;
                shiftDao.Shift_Get_Sum(arr.ShiftID, out sum);
                return sum;
            }
            ShiftInfo normal;
            shiftDao.Shift_Get_Normal(arr.ShiftID, arr.ShiftType, out normal);
            return normal;
        }
    }
}

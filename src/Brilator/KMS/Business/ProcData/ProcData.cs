using System;
using System.Collections.Generic;
using System.Linq;
using Brilator.KMS.DAO;
using Brilator.KMS.DAO.DBAccess;
using Brilator.KMS.Domain;
using Brilator.KMS.Remoting;
using Brilator.KMS.Types;
using Brilator.KMS.Types.Arrange;
using Brilator.KMS.Types.Rules;

namespace Brilator.KMS.Business.ProcData
{
    /// <summary>
    /// 考勤计算
    /// </summary>
    public static class ProcData
    {
        /// <summary>
        /// 计算所用的考勤规则；为空时用默认规则
        /// </summary>
        public static AttRuleInfo ruleInfo;

        /// <summary>
        /// 每个客户端（macString）的计算进度
        /// </summary>
        private class Progress
        {
            public int Done;
            public int Total;
            public string Employee;
            public bool Cancel;
        }

        private static readonly Dictionary<string, Progress> progress = new Dictionary<string, Progress>();

        /// <summary>
        /// 计算部门（及子部门）中符合条件的人员在日期段内每天的考勤，结果替换原有的；返回已算的人数
        /// </summary>
        public static int ProcBrch(long brchID, bool withSubBrch, string employeeIDorName, DateTime beginDate, DateTime endDate, out Dictionary<long, List<RcdRet>> dicEmployeeRcdList, int? onlineAdminID, OperationProgress2Message funcProgress, string macString)
        {
            dicEmployeeRcdList = new Dictionary<long, List<RcdRet>>();
            Progress state = new Progress();
            lock (progress)
            {
                progress[macString ?? ""] = state;
            }
            IAttDao _dao;
            IExecuteSql conn = DaoManager.GetAttDao(out _dao);
            try
            {
                CalculateCondition c = new CalculateCondition { BrchID = brchID, WithSubBrch = withSubBrch, EmployeeNameOrCode = employeeIDorName, BeginDate = beginDate.Date, EndDate = endDate.Date, OnlineAdminID = onlineAdminID };
                CalculateNeedInfo need = new CalculatedDao(conn).NeedInfo(c);
                Dictionary<long, List<RcdRet>> rcds = Punches(conn, need.EmployeeList, c);
                DayCalculator calc = new DayCalculator(ruleInfo ?? DefaultRule(conn));
                state.Total = need.EmployeeList.Count;
                foreach (EmployeeInfo emp in need.EmployeeList)
                {
                    if (state.Cancel)
                    {
                        break;
                    }
                    state.Employee = emp.EmployeeName;
                    List<RcdRet> used = new List<RcdRet>();
                    List<AttendInfo> days = new List<AttendInfo>();
                    List<PeriodBase> adjusts = need.AdjustList.Where(a => a.EmployeeID == emp.EmployeeID).ToList();
                    List<ArrangeShift> arrs = need.ArrangeShiftList.Where(a => a.EmployeeID == emp.EmployeeID).ToList();
                    List<RcdRet> empRcds = rcds.ContainsKey(emp.EmployeeID) ? rcds[emp.EmployeeID] : new List<RcdRet>();
                    for (DateTime day = c.BeginDate; day <= c.EndDate; day = day.AddDays(1))
                    {
                        ArrangeShift arr = arrs.FirstOrDefault(a => a.ArrDate.Date == day);
                        ShiftInfoBase shift = arr == null ? null : need.ShiftList.FirstOrDefault(s => s.ShiftID == arr.ShiftID);
                        days.Add(calc.Calc(emp.EmployeeID, day, shift, empRcds, adjusts, used));
                    }
                    ((AttDao)_dao).Att_Replace(emp.EmployeeID, c.BeginDate, c.EndDate, days);
                    dicEmployeeRcdList[emp.EmployeeID] = used;
                    state.Done++;
                    funcProgress?.Invoke(state.Done, state.Total, emp.EmployeeName);
                }
                return state.Done;
            }
            finally
            {
                DaoManager.Release_DbConnection(conn);
            }
        }

        /// <summary>
        /// 计算进度：{ 已算人数, 总人数, 正在算的人员 }；该客户端未算过时为 null
        /// </summary>
        public static object[] GetProgressMessage(string macString, Remote_Operator remote_Operator)
        {
            Progress state;
            lock (progress)
            {
                progress.TryGetValue(macString ?? "", out state);
            }
            return state == null ? null : new object[] { state.Done, state.Total, state.Employee };
        }

        /// <summary>
        /// 算完当前人员后停止
        /// </summary>
        public static void Cancel_ProcBrch(string macString)
        {
            lock (progress)
            {
                if (progress.ContainsKey(macString ?? ""))
                {
                    progress[macString ?? ""].Cancel = true;
                }
            }
        }

        /// <summary>
        /// 各人日期段内（含次日凌晨，供跨零点时段）的有效打卡，按时间排序
        /// </summary>
        private static Dictionary<long, List<RcdRet>> Punches(IExecuteSql conn, List<EmployeeInfo> employees, CalculateCondition c)
        {
            Dictionary<long, List<RcdRet>> dic;
            CalculateCondition rc = new CalculateCondition { EmployeeIDList = employees.Select(e => e.EmployeeID).ToList(), BeginDate = c.BeginDate, EndDate = c.EndDate.AddDays(2) };
            new RcdDao(conn).Rcd_GetByEmpIdAndTime(rc, RCD_ISVALIDATE.VALID, out dic);
            return dic;
        }

        private static AttRuleInfo DefaultRule(IExecuteSql conn)
        {
            IRuleDao ruleDao = new RuleDao(conn);
            AttRuleInfo rule;
            ruleDao.AttRule_GetByID(ruleDao.AttRule_Init(), out rule);
            return rule;
        }
    }
}

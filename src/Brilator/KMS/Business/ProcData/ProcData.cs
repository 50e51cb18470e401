/*
 * Runs attendance calculation for a department's employees over a date range and reports progress
 * per client. ProcBrch loads employees, adjustments, arrangements, shifts and valid punches once.
 * For each employee it then calls DayCalculator.Calc day by day with one used list and replaces
 * the stored results. The progress dictionary is shared with GetProgressMessage and
 * Cancel_ProcBrch, which may be called during a run; it is keyed by the client's macString, with
 * null treated as an empty key.
 */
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
        /// 计算按其 RuleID 从数据库读规则；为空或已删时用默认规则
        /// </summary>
        public static AttRuleInfo ruleInfo;

        /// <summary>
        /// Live state of one run. Done and Total feed the progress reply, and Cancel is checked
        /// between employees.
        /// </summary>
        private class Progress
        {
            public int Done, Total;
            public string Employee;
            public bool Cancel;
        }

        /// <summary>
        /// 各客户端（macString）最近一次计算的进度
        /// </summary>
        private static readonly Dictionary<string, Progress> progress = new Dictionary<string, Progress>();

        /// <summary>
        /// 逐人逐日计算，结果替换这些人在日期段内原有的；返回已算的人数
        /// </summary>
        public static int ProcBrch(long brchID, bool withSubBrch, string employeeIDorName, DateTime beginDate, DateTime endDate, out Dictionary<long, List<RcdRet>> dicEmployeeRcdList, int? onlineAdminID, OperationProgress2Message funcProgress, string macString)
        {
            dicEmployeeRcdList = new Dictionary<long, List<RcdRet>>();
            Progress state = new Progress();
            // A new run replaces the client's earlier state, so a cancel sent before the run
            // starts has no effect on it.
            lock (progress)
                progress[macString ?? ""] = state;
            IAttDao _dao;
            IExecuteSql conn = DaoManager.GetAttDao(out _dao);
            try
            {
                // Times are dropped from both dates so that whole days are calculated.
                CalculateCondition c = new CalculateCondition { BrchID = brchID, WithSubBrch = withSubBrch, EmployeeNameOrCode = employeeIDorName, BeginDate = beginDate.Date, EndDate = endDate.Date, OnlineAdminID = onlineAdminID };
                CalculateNeedInfo need = new CalculatedDao(conn).NeedInfo(c);
                Dictionary<long, List<RcdRet>> rcds;
                // 打卡取到次日，供跨零点的时段
                new RcdDao(conn).Rcd_GetByEmpIdAndTime(new CalculateCondition { EmployeeIDList = need.EmployeeList.Select(e => e.EmployeeID).ToList(), BeginDate = c.BeginDate, EndDate = c.EndDate.AddDays(1) }, RCD_ISVALIDATE.VALID, out rcds);
                // The rule is read once per run and shared by every employee and day.
                DayCalculator calc = new DayCalculator(Rule(conn));
                state.Total = need.EmployeeList.Count;
                // Cancel is checked before each employee, so the employee being calculated is
                // always finished and saved.
                foreach (EmployeeInfo emp in need.EmployeeList.TakeWhile(e => !state.Cancel))
                {
                    state.Employee = emp.EmployeeName;
                    // One used list per employee across all days, so a punch taken for a period
                    // that runs past midnight is not reused the next day.
                    List<RcdRet> used = new List<RcdRet>();
                    List<AttendInfo> days = new List<AttendInfo>();
                    List<PeriodBase> adjusts = need.AdjustList.Where(a => a.EmployeeID == emp.EmployeeID).ToList();
                    List<ArrangeShift> arrs = need.ArrangeShiftList.Where(a => a.EmployeeID == emp.EmployeeID).ToList();
                    for (DateTime day = c.BeginDate; day <= c.EndDate; day = day.AddDays(1))
                    {
                        ArrangeShift arr = arrs.FirstOrDefault(a => a.ArrDate.Date == day);
                        // With no arrangement the shift id is null, nothing matches and shift is
                        // null, which Calc treats as a rest day.
                        ShiftInfoBase shift = need.ShiftList.FirstOrDefault(s => s.ShiftID == arr?.ShiftID);
                        days.Add(calc.Calc(emp.EmployeeID, day, shift, rcds[emp.EmployeeID], adjusts, used));
                    }
                    // Results are written per employee, so a cancelled or failed run keeps the
                    // employees already saved.
                    new AttDao(conn).Att_Replace(emp.EmployeeID, c.BeginDate, c.EndDate, days);
                    // Gives the caller the punches each employee's days claimed.
                    dicEmployeeRcdList[emp.EmployeeID] = used;
                    state.Done++;
                    funcProgress?.Invoke(state.Done, state.Total, emp.EmployeeName);
                }
                return state.Done;
            }
            finally
            {
                // The connection is released even when a query or the calculation throws.
                DaoManager.Release_DbConnection(conn);
            }
        }

        /// <summary>
        /// 该客户端的计算进度 { 已算人数, 总人数, 正在算的人员 }；未算过时为 null
        /// </summary>
        public static object[] GetProgressMessage(string macString, Remote_Operator remote_Operator)
        {
            Progress state;
            lock (progress)
                progress.TryGetValue(macString ?? "", out state);
            // The values are copied into a new array, so the caller gets a snapshot.
            return state == null ? null : new object[] { state.Done, state.Total, state.Employee };
        }

        /// <summary>
        /// 算完当前人员后停止
        /// </summary>
        public static void Cancel_ProcBrch(string macString)
        {
            Progress state;
            lock (progress)
                if (progress.TryGetValue(macString ?? "", out state))
                    state.Cancel = true;
        }

        private static AttRuleInfo Rule(IExecuteSql conn)
        {
            IRuleDao ruleDao = new RuleDao(conn);
            AttRuleInfo rule;
            // A 0 return is taken as not found. AttRule_Init's result is then used as the id of
            // the rule to read.
            if (ruleInfo == null || ruleDao.AttRule_GetByID(ruleInfo.RuleID, out rule) == 0)
                ruleDao.AttRule_GetByID(ruleDao.AttRule_Init(), out rule);
            return rule;
        }
    }
}

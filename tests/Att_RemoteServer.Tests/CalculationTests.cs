using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using Brilator.KMS.Domain;
using Brilator.KMS.Remoting;
using Brilator.KMS.Types;
using Brilator.KMS.Types.Arrange;
using Brilator.KMS.Types.Rules;
using Xunit;

namespace Att_RemoteServer.Tests
{
    [Collection("Server")]
    public class CalculationTests
    {
        private static readonly DateTime Mon = new DateTime(2030, 3, 4);
        private readonly IAttServer s;
        private readonly List<RcdInfo> rcds = new List<RcdInfo>();
        private readonly List<PeriodBase> adjusts = new List<PeriodBase>();

        public CalculationTests(ServerFixture fixture)
        {
            s = fixture.Server;
        }

        private static string Uid(string p)
        {
            return p + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// 新部门中 n 人，都排上 08:00-12:00、13:00-17:00 两时段的一天班次
        /// </summary>
        private long Setup(int n, out List<long> emps, out ShiftInfo shift)
        {
            long brch = s.Brch_Add(new BranchInfo { BrchName = Uid("b-") });
            emps = Enumerable.Range(0, n).Select(i => s.Employee_Add(new EmployeeInfo { EmployeeCode = Uid("e-"), EmployeeName = "E" + i, BrchID = brch })).ToList();
            List<PeriodNormal> prds = new List<PeriodNormal> { Prd(480, 720, 420, 600, 660, 750), Prd(780, 1020, 751, 900, 960, 1200) };
            shift = new ShiftInfo { ShiftName = Uid("s-"), CycleDays = 1, DayPrdList = new Dictionary<int, List<PeriodNormal>> { { 0, prds } } };
            shift.ShiftID = s.Shift_Add(shift);
            foreach (long e in emps)
                s.Arr_Add(new ArrangeInfo { EmployeeID = e, ShiftID = shift.ShiftID, BeginDate = Mon, EndDate = Mon.AddDays(60) });
            return brch;
        }

        private PeriodNormal Prd(params int[] m)
        {
            PeriodNormal p = new PeriodNormal { PrdName = Uid("p-"), OnTime = m[0], OffTime = m[1], OnBegin = m[2], OnEnd = m[3], OffBegin = m[4], OffEnd = m[5] };
            p.PrdID = s.Prd_Add(p);
            return p;
        }

        private void Punch(long emp, int day, params int[] minutes)
        {
            rcds.AddRange(minutes.Select(m => new RcdInfo { EmployeeID = emp, RcdTime = Mon.AddDays(day).AddMinutes(m), IsValidate = RCD_ISVALIDATE.VALID }));
        }

        private void Adjust(long emp, short type, int day, int from, int to)
        {
            adjusts.Add(new PeriodBase { EmployeeID = emp, AdjustType = type, BeginTime = Mon.AddDays(day).AddMinutes(from), EndTime = Mon.AddDays(day).AddMinutes(to) });
        }

        private static string Day(AttendInfo a)
        {
            return string.Join(" ", a.WorkMinutes, a.LateCount, a.LateMinutes, a.LateLevel, a.EarlyCount, a.EarlyMinutes, a.EarlyLevel, a.AbsentCount, a.AbsentMinutes, a.MissCount, a.LeaveMinutes, a.TripMinutes, a.OverTimeMinutes, a.DayType);
        }

        [Fact]
        public void ProcBrch_Week_DaysReportAndAbnormal()
        {
            List<long> e;
            ShiftInfo shift;
            long brch = Setup(2, out e, out shift);
            s.AttRule_Add(new AttRuleInfo
            {
                RuleName = Uid("r-"),
                BasicInfoList = new List<BasicInfo> { new BasicInfo { LateAllowMinutes = 5, EarlyAllowMinutes = 5, OverTimeMinMinutes = 30 } },
                LateLevelList = new List<LateLevelInfo> { new LateLevelInfo { Level = 1, MinMinutes = 1, MaxMinutes = 30 }, new LateLevelInfo { Level = 2, MinMinutes = 31, MaxMinutes = 600 } },
                LeaveEarlyLevelList = new List<LeaveEarlyLevelInfo> { new LeaveEarlyLevelInfo { Level = 1, MinMinutes = 1, MaxMinutes = 30 } },
                UnNormalDayList = new List<UnNormalDayInfo> { new UnNormalDayInfo { DayType = 2, BeginDate = Mon.AddDays(4), EndDate = Mon.AddDays(4) } }
            });
            Punch(e[0], 0, 475, 720, 778, 960);
            Adjust(e[0], PeriodBase.OUT, 0, 960, 1020);
            Punch(e[0], 1, 483, 720, 800, 1010);
            Adjust(e[0], PeriodBase.OVERTIME, 1, 1080, 1200);
            Punch(e[0], 2, 480, 720);
            Punch(e[0], 3, 480, 780, 1020);
            Adjust(e[1], PeriodBase.VACATION, 0, 480, 1020);
            Punch(e[1], 1, 480, 720, 780, 1020);
            Adjust(e[1], PeriodBase.OVERTIME, 1, 1080, 1200);
            Punch(e[1], 2, 525, 720, 780, 1020);
            Punch(e[1], 4, 480, 720);
            List<RcdInfo> list = rcds;
            s.Rcd_AddList(ref list);
            AddedAdjustReturningInfo added;
            s.Adjust_Add(adjusts, out added);
            s.Adjust_ModifyOverTimePrdStatus(added.AddedList.Where(a => a.EmployeeID == e[1] && a.AdjustType == PeriodBase.OVERTIME).ToList(), OVERTIMESTATUS.APPROVED);

            Dictionary<long, List<RcdRet>> used;
            Assert.Equal(2, s.ProcBrch(brch, false, null, Mon, Mon.AddDays(4), out used, null, null, Uid("m-")));
            Assert.Equal(4, used[e[0]].Count(r => r.RcdTime.Date == Mon.AddDays(1)));

            CalculateCondition c = new CalculateCondition { EmployeeIDList = e, BeginDate = Mon, EndDate = Mon.AddDays(4) };
            List<AttendInfo> days;
            s.Att_GetByID(c, out days);
            Assert.Equal(new[] {
                "420 0 0 0 0 0 0 0 0 0 0 60 0 0", "447 1 20 1 1 10 1 0 0 0 0 0 0 0", "240 0 0 0 0 0 0 1 240 0 0 0 0 0", "240 0 0 0 0 0 0 0 0 1 0 0 0 0", "0 0 0 0 0 0 0 0 0 0 0 0 0 2",
                "0 0 0 0 0 0 0 0 0 0 480 0 0 0", "480 0 0 0 0 0 0 0 0 0 0 0 120 0", "435 1 45 2 0 0 0 0 0 0 0 0 0 0", "0 0 0 0 0 0 0 2 480 0 0 0 0 0", "0 0 0 0 0 0 0 0 0 0 0 0 240 2" }, days.Select(Day));

            DataTable report;
            s.GetReportData(c, out report);
            foreach (DataRow row in report.Rows)
            {
                List<AttendInfo> mine = days.Where(a => a.EmployeeID == Convert.ToInt64(row["EMPLOYEEID"])).ToList();
                Assert.Equal(mine.Sum(a => a.LateMinutes + a.EarlyMinutes + a.AbsentMinutes + a.LeaveMinutes + a.OverTimeMinutes + a.WorkMinutes),
                    new[] { "LATEMINUTES", "EARLYMINUTES", "ABSENTMINUTES", "LEAVEMINUTES", "OVERTIMEMINUTES", "WORKMINUTES" }.Sum(col => Convert.ToInt32(row[col])));
            }
            Assert.Equal(new[] { "4 4 1 1 1 1", "4 2 1 0 2 0" }, report.Rows.Cast<DataRow>().OrderBy(r => r["EMPLOYEEID"])
                .Select(r => string.Join(" ", new[] { "DUEDAYS", "PRESENTDAYS", "LATECOUNT", "EARLYCOUNT", "ABSENTCOUNT", "MISSCOUNT" }.Select(col => r[col]))));

            DataTable abnormal;
            s.GetAbnormal(c, out abnormal);
            Assert.Equal(new[] { e[0] + " 1", e[0] + " 2", e[0] + " 3", e[1] + " 2", e[1] + " 3" }, abnormal.Rows.Cast<DataRow>()
                .Select(r => r["EMPLOYEEID"] + " " + ((DateTime)r["ATTDATE"] - Mon).Days).OrderBy(x => x));
        }

        [Fact]
        public void Att_GetByBrch_UpdateShiftResult_IfCalculate()
        {
            List<long> e;
            ShiftInfo shift;
            long brch = Setup(1, out e, out shift);
            Dictionary<long, List<RcdRet>> used;
            s.ProcBrch(brch, false, "E0", Mon, Mon, out used, null, null, Uid("m-"));
            List<AttendInfo> days;
            s.Att_GetByBrchID(new CalculateCondition { BrchID = brch, BeginDate = Mon, EndDate = Mon.AddDays(1) }, out days);
            Assert.Equal(2, days.Single().AbsentCount);
            Assert.Equal(1, s.Att_UpdateShiftResult(new List<ShiftResult> { new ShiftResult { AttID = days[0].AttID, Remark = "ok" } }));
            s.Att_GetByID(new CalculateCondition { EmployeeIDList = e, BeginDate = Mon, EndDate = Mon }, out days);
            Assert.True(days[0].IsManual && days[0].AbsentCount == 0);
            long done;
            s.Att_IfCalculate(e[0], Mon, out done);
            Assert.Equal(1, done);
            s.Att_IfCalculate(e[0], Mon.AddDays(1), out done);
            Assert.Equal(0, done);
        }

        [Fact]
        public void Cal_EmployeesByShiftAndPeriod_NeedInfo()
        {
            List<long> e;
            ShiftInfo shift;
            long brch = Setup(2, out e, out shift);
            string ids;
            s.Cal_GetEmployeeIDListByShift(new List<long> { shift.ShiftID }, SHIFT_TYPE.NORMAL, out ids);
            Assert.Equal(string.Join(",", e), ids);
            s.Cal_GetEmployeeIDListByPrdID(new List<long> { shift.DayPrdList[0][1].PrdID }, out ids);
            Assert.Equal(string.Join(",", e), ids);
            List<long> all;
            s.Cal_GetAllEmployeeIDList(out all);
            s.Cal_GetAllEmployeeIDList(out ids);
            Assert.Equal(string.Join(",", all), ids);
            Assert.Subset(new HashSet<long>(all), new HashSet<long>(e));
            CalculateNeedInfo need;
            Assert.Equal(2, s.Cal_GetCalculateNeedInfo(brch, null, Mon, Mon.AddDays(1), out need, null));
            Assert.Equal(4, need.ArrangeShiftList.Count);
            Assert.Equal(shift.ShiftID, need.ShiftList.Single().ShiftID);
            Assert.Equal(2, need.PeriodList.Count);
        }

        [Fact]
        public void ProcBrch_ProgressSeenBySecondCall_CancelStops()
        {
            List<long> e;
            ShiftInfo shift;
            long brch = Setup(40, out e, out shift);
            string mac = Uid("m-");
            int ret = -1;
            Thread run = new Thread(() => { Dictionary<long, List<RcdRet>> used; ret = s.ProcBrch(brch, false, null, Mon, Mon.AddDays(60), out used, null, null, mac); });
            run.Start();
            object[] p = null;
            while (p == null || (int)p[0] == 0) { Thread.Sleep(5); p = s.GetProgressMessage(mac, Remote_Operator.ProcBrch); }
            s.Cancel_ProcBrch(mac);
            run.Join();
            Assert.Equal(40, p[1]);
            Assert.InRange(ret, 1, 39);
            Assert.Equal(ret, s.GetProgressMessage(mac, Remote_Operator.ProcBrch)[0]);
        }
    }
}

/*
 * Drives attendance calculation end to end against the shared server. Each test builds a
 * department whose employees are arranged on a two-period shift, queues punches and adjustments in
 * instance lists, sends them, and runs ProcBrch over a day range. It then reads back daily
 * results, reports, abnormal rows and lookup data. xUnit creates a new instance for each test, so
 * the queued lists and the e and shift fields start fresh every time.
 */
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
        /// <summary>
        /// Start day of every calculation; day numbers in the helpers are offsets from it.
        /// </summary>
        private static readonly DateTime Mon = new DateTime(2030, 3, 4);
        private readonly IAttServer s;
        /// <summary>
        /// Punches queued by Punch and sent in one batch, either by Calc or directly by a test.
        /// </summary>
        private readonly List<RcdInfo> rcds = new List<RcdInfo>();
        private readonly List<PeriodBase> adjusts = new List<PeriodBase>();
        /// <summary>
        /// Employee IDs in creation order; the helpers take an index into this list.
        /// </summary>
        private List<long> e;
        private ShiftInfo shift;

        public CalculationTests(ServerFixture fixture)
        {
            s = fixture.Server;
        }

        private static string Uid()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// 新部门 n 人，都排 08:00-12:00、13:00-17:00 两时段的班次
        /// </summary>
        private long Setup(int n)
        {
            long brch = s.Brch_Add(new BranchInfo { BrchName = Uid() });
            e = Enumerable.Range(0, n).Select(i => s.Employee_Add(new EmployeeInfo { EmployeeCode = Uid(), EmployeeName = "E" + i, BrchID = brch })).ToList();
            // Each row is OnTime, OffTime, OnBegin, OnEnd, OffBegin, OffEnd. 480–720 is
            // 08:00–12:00, with an on-window of 420–600 and an off-window of 660–750. 780–1020 is
            // 13:00–17:00, with windows 751–900 and 960–1200.
            List<PeriodNormal> prds = new[] { new[] { 480, 720, 420, 600, 660, 750 }, new[] { 780, 1020, 751, 900, 960, 1200 } }
                .Select(m => new PeriodNormal { PrdName = Uid(), OnTime = m[0], OffTime = m[1], OnBegin = m[2], OnEnd = m[3], OffBegin = m[4], OffEnd = m[5] }).ToList();
            prds.ForEach(p => p.PrdID = s.Prd_Add(p));
            // Day key 0 with CycleDays 1 makes both periods apply on every day.
            shift = new ShiftInfo { ShiftName = Uid(), CycleDays = 1, DayPrdList = new Dictionary<int, List<PeriodNormal>> { { 0, prds } } };
            shift.ShiftID = s.Shift_Add(shift);
            // Arranges every employee from Mon through Mon+60, so any range of up to 61 days has a
            // shift.
            e.ForEach(id => s.Arr_Add(new ArrangeInfo { EmployeeID = id, ShiftID = shift.ShiftID, BeginDate = Mon, EndDate = Mon.AddDays(60) }));
            return brch;
        }

        private void Punch(int emp, int day, params int[] minutes)
        {
            // Minutes count from midnight of the given day, and every punch is marked valid.
            rcds.AddRange(minutes.Select(m => new RcdInfo { EmployeeID = e[emp], RcdTime = Mon.AddDays(day).AddMinutes(m), IsValidate = RCD_ISVALIDATE.VALID }));
        }

        private void Adjust(int emp, short type, int day, int from, int to)
        {
            // from and to are minutes within the day; no VacationTypeID is set.
            adjusts.Add(new PeriodBase { EmployeeID = e[emp], AdjustType = type, BeginTime = Mon.AddDays(day).AddMinutes(from), EndTime = Mon.AddDays(day).AddMinutes(to) });
        }

        /// <summary>
        /// 加入打卡，算部门 Mon 起 n 天，读回结果
        /// </summary>
        private List<AttendInfo> Calc(long brch, int n)
        {
            // Sends every punch queued so far, so a second Calc sends the same punches again.
            List<RcdInfo> list = rcds;
            s.Rcd_AddList(ref list);
            Dictionary<long, List<RcdRet>> used;
            // Mon to Mon+(n−1) covers n days, as the four results for two employees over two days
            // in the sign-in test show.
            s.ProcBrch(brch, false, null, Mon, Mon.AddDays(n - 1), out used, null, null, Uid());
            List<AttendInfo> days;
            s.Att_GetByBrchID(new CalculateCondition { BrchID = brch, BeginDate = Mon, EndDate = Mon.AddDays(n - 1) }, out days);
            return days;
        }

        [Fact]
        public void ProcBrch_Week_DaysReportAbnormalManualChangeAndCalInfo()
        {
            long brch = Setup(2);
            // The rule gives 5 minutes of grace for lateness and early leave, grades lateness of
            // 1–30 minutes as level 1 and 31–600 as level 2, and marks day 4 with DayType 2.
            s.AttRule_Add(new AttRuleInfo
            {
                RuleName = Uid(),
                BasicInfoList = new List<BasicInfo> { new BasicInfo { LateAllowMinutes = 5, EarlyAllowMinutes = 5, OverTimeMinMinutes = 30 } },
                LateLevelList = new List<LateLevelInfo> { new LateLevelInfo { Level = 1, MinMinutes = 1, MaxMinutes = 30 }, new LateLevelInfo { Level = 2, MinMinutes = 31, MaxMinutes = 600 } },
                LeaveEarlyLevelList = new List<LeaveEarlyLevelInfo> { new LeaveEarlyLevelInfo { Level = 1, MinMinutes = 1, MaxMinutes = 30 } },
                UnNormalDayList = new List<UnNormalDayInfo> { new UnNormalDayInfo { DayType = 2, BeginDate = Mon.AddDays(4), EndDate = Mon.AddDays(4) } }
            });
            // e0 on day 0: 475 is before 480 and 778 before 780, so 480–720 and 780–960 are
            // worked, 240+180=420, and the trip adds 60 trip minutes.
            Punch(0, 0, 475, 720, 778, 960); Adjust(0, PeriodBase.OUT, 0, 960, 1020);
            // e0 on day 1: 3 minutes late is within grace, 800 is 20 minutes late (level 1) and
            // 1010 is 10 minutes early (level 1), so work is 237+210=447. This overtime is never
            // approved, so no overtime appears.
            Punch(0, 1, 483, 720, 800, 1010); Adjust(0, PeriodBase.OVERTIME, 1, 1080, 1200);
            // e0 has no afternoon punches on day 2, giving 240 absent minutes. On day 3 no punch
            // falls in the morning off-window 660–750, so one miss is counted and only the
            // afternoon's 240 minutes are worked.
            Punch(0, 2, 480, 720); Punch(0, 3, 480, 780, 1020);
            // e1 is on vacation for all of day 0, which is 480 leave minutes over both periods.
            Adjust(1, PeriodBase.VACATION, 0, 480, 1020);
            Punch(1, 1, 480, 720, 780, 1020); Adjust(1, PeriodBase.OVERTIME, 1, 1080, 1200);
            // e1 on day 2: 525 is 45 minutes late, level 2, and work is 195+240=435. On day 4,
            // e1's morning on a DayType 2 day becomes 240 overtime minutes. Day 3 has no punches
            // and counts two absences, 480 minutes.
            Punch(1, 2, 525, 720, 780, 1020); Punch(1, 4, 480, 720);
            List<RcdInfo> list = rcds;
            s.Rcd_AddList(ref list);
            AddedAdjustReturningInfo added;
            s.Adjust_Add(adjusts, out added);
            // Only e1's overtime is approved, so e0's stays unchecked and is not counted.
            s.Adjust_ModifyOverTimePrdStatus(added.AddedList.Where(a => a.EmployeeID == e[1] && a.AdjustType == PeriodBase.OVERTIME).ToList(), OVERTIMESTATUS.APPROVED);

            Dictionary<long, List<RcdRet>> used;
            // ProcBrch returns the number of employees processed; used maps each employee to the
            // punches used, four of e0's on day 1.
            Assert.Equal(2, s.ProcBrch(brch, false, null, Mon, Mon.AddDays(4), out used, null, null, Uid()));
            Assert.Equal(4, used[e[0]].Count(r => r.RcdTime.Date == Mon.AddDays(1)));
            CalculateCondition c = new CalculateCondition { BrchID = brch, BeginDate = Mon, EndDate = Mon.AddDays(4) };
            List<AttendInfo> days;
            s.Att_GetByBrchID(c, out days);
            // Days arrive per employee and then by date: e0 days 0–4, then e1 days 0–4. Each day
            // becomes a compact string where a field prints as its letter plus its value and zero
            // fields are left out, so e1's day 2 gives "W435 L1 l45 v2".
            Assert.Equal(new[] { "W420 T60", "W447 L1 l20 v1 E1 e10 u1", "W240 A1 a240", "W240 M1", "D2", "V480", "W480 O120", "W435 L1 l45 v2", "A2 a480", "O240 D2" }, days.Select(a =>
                string.Join(" ", new[] { "W", "L", "l", "v", "E", "e", "u", "A", "a", "M", "V", "T", "O", "D" }.Zip(new[] { a.WorkMinutes, a.LateCount, a.LateMinutes, a.LateLevel, a.EarlyCount, a.EarlyMinutes, a.EarlyLevel, a.AbsentCount, a.AbsentMinutes, a.MissCount, a.LeaveMinutes, a.TripMinutes, a.OverTimeMinutes, a.DayType }, (k, v) => v == 0 ? null : k + v).Where(x => x != null))));

            DataTable report;
            s.GetReportData(c, out report);
            // The seven report columns, summed over all rows, must equal the same fields summed
            // over the daily results; EARLYCOUNT pairs with EarlyCount, not with minutes.
            Assert.Equal(days.Sum(a => a.LateMinutes + a.EarlyCount + a.AbsentMinutes + a.MissCount + a.LeaveMinutes + a.OverTimeMinutes + a.WorkMinutes), report.Rows.Cast<DataRow>()
                .Sum(r => new[] { "LATEMINUTES", "EARLYCOUNT", "ABSENTMINUTES", "MISSCOUNT", "LEAVEMINUTES", "OVERTIMEMINUTES", "WORKMINUTES" }.Sum(col => Convert.ToInt32(r[col]))));
            // Day 4 is the DayType 2 day, so each employee is due 4 days; e0 is present on days
            // 0–3, and e1 only on days 1 and 2.
            Assert.Equal(new[] { "4 4", "4 2" }, report.Rows.Cast<DataRow>().OrderBy(r => r["EMPLOYEEID"]).Select(r => r["DUEDAYS"] + " " + r["PRESENTDAYS"]));

            DataTable abnormal;
            s.GetAbnormal(c, out abnormal);
            // The abnormal rows are exactly the days with lateness, early leave, absence or a
            // miss: e0's days 1–3 and e1's days 2–3.
            Assert.Equal(new[] { days[1], days[2], days[3], days[7], days[8] }.Select(a => a.AttID).OrderBy(id => id), abnormal.Rows.Cast<DataRow>().Select(r => (long)r["ATTID"]).OrderBy(id => id));

            // Saving a remark on e1's absent day 3 marks that day as manual and clears its
            // absence.
            Assert.Equal(1, s.Att_UpdateShiftResult(new List<ShiftResult> { new ShiftResult { AttID = days[8].AttID, Remark = "ok" } }));
            s.Att_GetByID(new CalculateCondition { EmployeeIDList = new List<long> { e[1] }, BeginDate = Mon.AddDays(3), EndDate = Mon.AddDays(3) }, out days);
            Assert.True(days.Single().IsManual && days[0].AbsentCount == 0);
            long done;
            // Day 5 lies outside the calculated range, so done comes back 0.
            s.Att_IfCalculate(e[1], Mon.AddDays(5), out done);
            Assert.Equal(0, done);

            string ids, all;
            s.Cal_GetEmployeeIDListByShift(new List<long> { shift.ShiftID }, SHIFT_TYPE.NORMAL, out ids);
            s.Cal_GetEmployeeIDListByPrdID(new List<long> { shift.DayPrdList[0][1].PrdID }, out all);
            // Both lookups must return this test's employees joined by commas; if they differ, the
            // comparison is against null and fails.
            Assert.Equal(string.Join(",", e), ids == all ? ids : null);
            List<long> allList;
            s.Cal_GetAllEmployeeIDList(out allList);
            s.Cal_GetAllEmployeeIDList(out all);
            // The list and string forms must agree, and the full list must end with this test's
            // employees.
            Assert.EndsWith(ids, string.Join(",", allList) == all ? all : null);
            CalculateNeedInfo need;
            Assert.Equal(2, s.Cal_GetCalculateNeedInfo(brch, null, Mon, Mon.AddDays(1), out need, null));
            // For two employees over two days this gives 4 schedule rows, 1 shift, its 2 periods
            // and 4 daily results.
            Assert.Equal("4 1 2 4", need.ArrangeShiftList.Count + " " + need.ShiftList.Count + " " + need.PeriodList.Count + " " + need.AttendList.Count);
        }

        [Fact]
        public void ProcBrch_ReadsTheRuleAsChanged()
        {
            long brch = Setup(1);
            AttRuleInfo r;
            // Reads the new rule back so its basic row can be changed in place and sent back.
            s.AttRule_GetByID(s.AttRule_Add(new AttRuleInfo { RuleName = Uid(), BasicInfoList = new List<BasicInfo> { new BasicInfo { LateAllowMinutes = 5 } } }), out r);
            // A punch at 490 is 10 minutes late, which counts as late with 5 minutes of grace but
            // not with 15.
            Punch(0, 0, 490, 720, 780, 1020);
            Assert.Equal(1, Calc(brch, 1)[0].LateCount);
            r.BasicInfoList[0].LateAllowMinutes = 15;
            s.AttRule_BasicInfo_Change(r.BasicInfoList);
            Assert.Equal(0, Calc(brch, 1)[0].LateCount);
        }

        [Fact]
        public void ProcBrch_RemovedShiftStillArranged_DayWithoutShift()
        {
            long brch = Setup(1);
            // The arrangement stays in place while its shift is removed; the day is still
            // calculated, with ShiftID 0.
            s.Shift_RemoveByID(SHIFT_TYPE.NORMAL, shift.ShiftID);
            Assert.Equal(0L, Calc(brch, 1).Single().ShiftID);
        }

        [Fact]
        public void ProcBrch_SigninAndSumDays_FromTheirPunches()
        {
            // No normal-shift employees are made, so the sign-in and sum employees added next take
            // indexes 0 and 1.
            long brch = Setup(0);
            foreach (ShiftInfoBase sh in new ShiftInfoBase[] { new ShiftInfoSignin { ShiftName = Uid(), ShiftType = SHIFT_TYPE.SIGNIN }, new ShiftInfoSum { ShiftName = Uid(), ShiftType = SHIFT_TYPE.SUM, SumMinutes = 480 } })
            {
                e.Add(s.Employee_Add(new EmployeeInfo { EmployeeCode = Uid(), EmployeeName = sh.ShiftName, BrchID = brch }));
                s.Arr_Add(new ArrangeInfo { EmployeeID = e.Last(), ShiftID = s.Shift_Add(sh), ShiftType = sh.ShiftType, BeginDate = Mon, EndDate = Mon.AddDays(1) });
            }
            Punch(0, 0, 600); Punch(1, 0, 470, 700, 1010);
            // Sign-in days are due 0 minutes and count as absent only without a punch. Sum days
            // are due SumMinutes, 480, and on day 0 the worked time is 540, the span from 470 to
            // 1010.
            Assert.Equal(new[] { "0 0 0", "0 0 1", "480 540 0", "480 0 1" }, Calc(brch, 2).Select(a => a.DueMinutes + " " + a.WorkMinutes + " " + a.AbsentCount));
        }

        [Fact]
        public void ProcBrch_DepartmentWithoutEmployees_ReturnsZero()
        {
            Dictionary<long, List<RcdRet>> used;
            // A department with no employees processes none and returns 0.
            Assert.Equal(0, s.ProcBrch(s.Brch_Add(new BranchInfo { BrchName = Uid() }), false, null, Mon, Mon, out used, null, null, Uid()));
        }

        [Fact]
        public void ProcBrch_ProgressSeenBySecondCall_CancelStops()
        {
            // 40 employees over 61 days make a run long enough to observe and then cancel.
            long brch = Setup(40);
            // Progress and cancellation are both keyed by this string together with the operation.
            string mac = Uid();
            int ret = 0;
            Thread run = new Thread(() => { Dictionary<long, List<RcdRet>> used; ret = s.ProcBrch(brch, false, null, Mon, Mon.AddDays(60), out used, null, null, mac); });
            run.Start();
            object[] p = null;
            // Polls every 5 ms, at most 2000 times, until progress exists and its done count is
            // non-zero.
            for (int i = 0; i < 2000 && (p == null || (int)p[0] == 0); i++)
            {
                Thread.Sleep(5);
                p = s.GetProgressMessage(mac, Remote_Operator.ProcBrch);
            }
            // Cancels, then Join waits for the run to return before anything is checked.
            s.Cancel_ProcBrch(mac);
            run.Join();
            // Index 1 of the progress holds the total employee count, and index 0 the done count.
            Assert.Equal(40, p[1]);
            // Cancelling stops the run after some employees but not all of them.
            Assert.InRange(ret, 1, 39);
            // Progress stays readable after the run and ends at the count that ProcBrch returned.
            Assert.Equal(ret, s.GetProgressMessage(mac, Remote_Operator.ProcBrch)[0]);
        }
    }
}

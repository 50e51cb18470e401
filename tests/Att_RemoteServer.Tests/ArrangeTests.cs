/*
 * Exercises the server's schedule and adjustment calls through a shared server fixture. Every test
 * makes its own department, employees and shifts with random eight-character names, so its counts
 * do not depend on other data. It then asserts the counts and views the calls return. Arr builds
 * an arrangement from day offsets and Adj an adjustment from hour offsets, both counted from D.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brilator.KMS.Domain;
using Brilator.KMS.Remoting;
using Brilator.KMS.Types;
using Brilator.KMS.Types.Arrange;
using Xunit;

namespace Att_RemoteServer.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection share one ServerFixture and are not run in parallel with
    /// each other.
    /// </summary>
    [Collection("Server")]
    public class ArrangeTests
    {
        private readonly ServerFixture fixture;
        /// <summary>
        /// Base day that all offsets in this class count from.
        /// </summary>
        private static readonly DateTime D = new DateTime(2030, 1, 1);

        public ArrangeTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        private IAttServer S => fixture.Server;

        private static string Name() => Guid.NewGuid().ToString("N").Substring(0, 8);

        private static List<long> L(params long[] ids) => ids.ToList();

        private long Brch() => S.Brch_Add(new BranchInfo { BrchName = Name() });

        private long Emp(long brch, string code = null) => S.Employee_Add(new EmployeeInfo { EmployeeCode = code ?? Name(), BrchID = brch });

        /// <summary>
        /// With no argument this makes a ShiftInfo with CycleDays 1, no periods and ShiftType
        /// NORMAL.
        /// </summary>
        private long Shift(ShiftInfoBase s = null) => S.Shift_Add(s ?? new ShiftInfo { ShiftName = Name(), CycleDays = 1 });

        private static ArrangeInfo Arr(long emp, long shift, int from, int to) => new ArrangeInfo { EmployeeID = emp, ShiftID = shift, BeginDate = D.AddDays(from), EndDate = D.AddDays(to) };

        /// <summary>
        /// VacationTypeID is always 7, which Adjust_AddOverlapApproveFind later looks up by type.
        /// </summary>
        private static PeriodBase Adj(long emp, short type, int from, int to, ADJUSTSOURCE src = ADJUSTSOURCE.CLIENT) => new PeriodBase { EmployeeID = emp, AdjustType = type, VacationTypeID = 7, BeginTime = D.AddHours(from), EndTime = D.AddHours(to), AdjustSource = src };

        [Fact]
        public void Arrange_SetCutSplitAndViewPerDay()
        {
            long brch = Brch(), a = Shift(), b = Shift(), e1 = Emp(brch), e2 = Emp(brch);
            S.Arr_Brch_Add(new ArrangeBrch { BrchID = brch, ShiftID = a });
            Assert.True(S.Arr_Add(Arr(e1, b, 0, 9)) > 0);
            Assert.Equal(1, S.Arr_Add(new List<ArrangeInfo> { Arr(e2, b, 0, 2) }));
            // Cuts days 3 to 5 out of e1's arrangement for days 0–9, leaving days 0–2 and 6–9, so
            // e1 then has two arrangements.
            Assert.Equal(1, S.Arr_Delete_Period_Arrange(L(e1), D.AddDays(3), D.AddDays(5)));
            // Splitting e2's arrangement for days 0–2 at day 1 leaves three pieces, which the
            // by-list lookup below counts.
            Assert.Equal(2, S.Arr_Divide_Period_Arrange(L(e2), D.AddDays(1), D.AddDays(1)));
            Assert.Equal(2, S.Arr_GetByID(e1, D, D.AddDays(9), out var arrs));
            Assert.Equal(3, S.Arr_GetByIDList(L(e2), D, D.AddDays(9), out arrs));
            // Two employees over ten days give 20 rows, one per employee per day, whether the
            // day's shift comes from an arrangement or from the department.
            Assert.Equal(20, S.Arr_GetByBrchIDList(brch, null, D, D.AddDays(9), false, out var view, null));
            Func<long, int, ArrangeShift> at = (e, d) => view.Single(v => v.EmployeeID == e && v.ArrDate == D.AddDays(d));
            // Codes below 100 mean e1 on that day, and codes from 100 mean e2 on the code minus
            // 100, so 103 is e2 on day 3. e1 has b except on cut days 3 and 5, which fall back to
            // the department's shift a. e2 keeps b on split day 1 and gets a on day 3, which lies
            // outside its arrangement.
            Assert.Equal(new[] { b, b, a, a, b, b, a }, new[] { 0, 2, 3, 5, 6, 101, 103 }.Select(d => at(d / 100 == 0 ? e1 : e2, d % 100).ShiftID));
            // Only day 3, the cut day, is marked as a department shift.
            Assert.Equal(new[] { false, true, false }, new[] { 2, 3, 6 }.Select(d => at(e1, d).IsBrchShift));
            // arrs now holds e2's pieces from the by-list call, so this removes one of those
            // pieces.
            Assert.Equal(1, S.Arr_Remove(L(arrs[0].ArrID)));
        }

        [Fact]
        public void Arrange_ViewFilters()
        {
            string code = Name();
            long brch = Brch(), e1 = Emp(brch), e2 = Emp(brch, code);
            // e1 has no arrangement and the department has no shift: false returns no rows, while
            // true returns one row per day with ShiftID 0.
            Assert.Equal(0, S.Arr_GetByEmpIDlist(L(e1), D, D.AddDays(1), false, out var view));
            Assert.Equal(2, S.Arr_GetByEmpIDlist(L(e1), D, D.AddDays(1), true, out view));
            Assert.Equal(0, view[0].ShiftID);
            // Filtering by e2's code leaves one row for the single day; if the count differs, the
            // ternary yields 0 and the assertion fails.
            Assert.Equal(e2, S.Arr_GetByBrchIDList(brch, code, D, D, true, out view, null) == 1 ? view[0].EmployeeID : 0);
            // Passing -1 as the last argument yields no rows.
            Assert.Equal(0, S.Arr_GetByBrchIDList(brch, null, D, D, true, out view, -1));
        }

        [Fact]
        public void BrchShift_AndExchange2Brch()
        {
            long brch = Brch(), a = Shift(), e = Emp(brch), e2 = Emp(brch), s = Shift(new ShiftInfoSignin { ShiftName = Name(), ShiftType = SHIFT_TYPE.SIGNIN });
            S.Arr_Brch_Add(new ArrangeBrch { BrchID = brch, ShiftID = a });
            S.Arr_Brch_Add(new ArrangeBrch { BrchID = brch, ShiftID = s, ShiftType = SHIFT_TYPE.SIGNIN });
            // Both department shifts come back in either output form; the normal-shift lookup
            // below returns only a.
            Assert.Equal(2, S.Arr_Brch_GetByID(brch, out List<ArrangeBrch> list));
            Assert.Equal(2, S.Arr_Brch_GetByID(brch, out ArrangeBrchShift bs));
            Assert.Equal(a, S.Arr_GetBrchNormalShiftByID(brch, out bs) == 1 ? bs.ShiftList[0].ShiftID : 0);
            Assert.Equal(2, S.Arr_Brch_GetByEmpList(L(e, e2), out var shifts));
            Assert.Equal(1, S.Arr_Brch_Remove(list[0]));
            Assert.Equal(1, S.Arr_Brch_RemoveByID(brch));
            S.Arr_Add(new List<ArrangeInfo> { Arr(e, a, 0, 1), Arr(e2, a, 0, 1) });
            // Removes e's arrangements using an ID string; the test expects one removal.
            Assert.Equal(1, S.Arr_Employee_RemoveByID(e.ToString()));
            // e2 is arranged on a as a normal shift, because ArrangeInfo's ShiftType defaults to
            // NORMAL, so removing it as SIGNIN matches nothing.
            Assert.Equal(0, S.Arr_Employee_RemoveByID(L(e2), a, SHIFT_TYPE.SIGNIN));
            // The test expects 1 while e2 keeps its arrangement, then 0 after the exchange turns
            // arrangements into department shifts, which leaves a as brch's only department shift.
            Assert.Equal(1, S.Arr_EmployeeIsArranged());
            Assert.True(S.Arr_EmployeeExchange2Brch() >= 1);
            Assert.Equal(0, S.Arr_EmployeeIsArranged());
            Assert.Equal(a, S.Arr_Brch_GetByID(brch, out list) == 1 ? list[0].ShiftID : 0);
            // RemoveAll clears the shifts of every department, brch included.
            Assert.True(S.Arr_Brch_RemoveAll() >= 1);
            Assert.Equal(0, S.Arr_Brch_GetByID(brch, out list));
        }

        [Fact]
        public void Adjust_AddOverlapApproveFind()
        {
            long brch = Brch(), e1 = Emp(brch), e2 = Emp(brch);
            // The third span, e1 from hour 11 to 13, overlaps e1's span from 9 to 12 in the same
            // batch, so only two spans are added and it goes to OverlapList.
            Assert.Equal(2, S.Adjust_Add(new List<PeriodBase> { Adj(e1, PeriodBase.VACATION, 9, 12), Adj(e2, PeriodBase.OVERTIME, 18, 20, ADJUSTSOURCE.WEB), Adj(e1, PeriodBase.VACATION, 11, 13) }, out var info));
            Assert.Equal(D.AddHours(11), info.OverlapList.Single().BeginTime);
            // Skip(1) relies on AddedList keeping input order, so it picks e2's overtime;
            // approving it changes one row.
            Assert.Equal(1, S.Adjust_ModifyOverTimePrdStatus(info.AddedList.Skip(1).ToList(), OVERTIMESTATUS.APPROVED));
            // If the count is not 1, the literal 0 converts to OVERTIMESTATUS.UNCHECKED and the
            // assertion fails.
            Assert.Equal(OVERTIMESTATUS.APPROVED, S.Adjust_GetByID(e2, D, D, out var adj, ADJUSTSOURCE.WEB) == 1 ? adj[0].OverTimeStatus : 0);
            // e1's spans are client-sourced, so a WEB filter finds none of them.
            Assert.Equal(0, S.Adjust_GetByID(e1, D, D, out adj, ADJUSTSOURCE.WEB));
            Assert.Equal(1, S.Adjust_GetWebData(new List<EmployeeInfo> { new EmployeeInfo { EmployeeID = e2 } }, D, D, out adj));
            S.Adjust_GetEmployeeIDByVacationType(7, out var ids);
            Assert.Equal(new[] { true, false }, new[] { e1, e2 }.Select(ids.Contains));
            // Hour 10–11 lies inside e1's stored span 9–12, giving 1; hour 13–14 touches no stored
            // span, because 11–13 was never added.
            Assert.Equal(new long[] { 1, 0 }, new[] { 10, 13 }.Select(h => S.Adjust_IsAttExists(e1, D.AddHours(h), D.AddHours(h + 1))));
            Assert.Equal(2, S.Adjust_GetByBrchIDList(brch, null, D, D, out adj, out var view, null));
            // After e1's span is removed, only e2's span remains for the pair.
            Assert.Equal(1, S.Adjust_Remove(info.AddedList[0]));
            Assert.Equal(1, S.Adjust_GetByEmpIDList(L(e1, e2), D, D, out adj, out view));
        }

        [Fact]
        public void Adjust_SpanMidnightAndWebTypes()
        {
            long e = Emp(Brch());
            // The span-midnight switch is server state, so each Adjust_Add below runs under the
            // setting made just before it.
            S.Adjust_SetAdjustSpanMidnightState(SPANMIDNIGHT.DISABLE);
            // With the switch disabled, hours 22–26 cross midnight at hour 24 and are stored as
            // two adjustments.
            Assert.Equal(2, S.Adjust_Add(new List<PeriodBase> { Adj(e, PeriodBase.OUT, 22, 26) }, out var info));
            S.Adjust_SetAdjustSpanMidnightState(SPANMIDNIGHT.ENABLE);
            // With the switch enabled, hours 46–50 cross the next midnight yet stay one
            // adjustment.
            Assert.Equal(1, S.Adjust_Add(new List<PeriodBase> { Adj(e, PeriodBase.OUT, 46, 50) }, out info));
            S.InitWebAttType();
            // The test expects a repeated call to return 0.
            Assert.Equal(0, S.InitWebAttType());
        }
    }
}

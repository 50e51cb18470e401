using System;
using System.Collections.Generic;
using System.Linq;
using Brilator.KMS.Domain;
using Brilator.KMS.Types;
using Brilator.KMS.Types.Arrange;
using Xunit;

namespace Att_RemoteServer.Tests
{
    [Collection("Server")]
    public class ArrangeTests
    {
        private readonly ServerFixture fixture;
        private static readonly DateTime D = new DateTime(2030, 1, 1);

        public ArrangeTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        private static string Name(string p)
        {
            return p + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private long Brch()
        {
            return fixture.Server.Brch_Add(new BranchInfo { BrchName = Name("br-") });
        }

        private long Emp(long brch, string code = null)
        {
            return fixture.Server.Employee_Add(new EmployeeInfo { EmployeeCode = code ?? Name("e-"), BrchID = brch });
        }

        private long Shift()
        {
            return fixture.Server.Shift_Add(new ShiftInfo { ShiftName = Name("sh-"), CycleDays = 1 });
        }

        private ArrangeInfo Arr(long emp, long shift, int from, int to)
        {
            return new ArrangeInfo { EmployeeID = emp, ShiftID = shift, BeginDate = D.AddDays(from), EndDate = D.AddDays(to) };
        }

        [Fact]
        public void Arrange_SetCutSplitAndViewPerDay()
        {
            long brch = Brch(), a = Shift(), b = Shift(), e1 = Emp(brch), e2 = Emp(brch);
            fixture.Server.Arr_Brch_Add(new ArrangeBrch { BrchID = brch, ShiftID = a });
            Assert.True(fixture.Server.Arr_Add(Arr(e1, b, 0, 9)) > 0);
            Assert.Equal(1, fixture.Server.Arr_Add(new List<ArrangeInfo> { Arr(e2, b, 0, 2) }));
            Assert.Equal(1, fixture.Server.Arr_Delete_Period_Arrange(new List<long> { e1 }, D.AddDays(3), D.AddDays(5)));
            Assert.Equal(2, fixture.Server.Arr_Divide_Period_Arrange(new List<long> { e2 }, D.AddDays(1), D.AddDays(1)));
            List<ArrangeInfo> arrs;
            Assert.Equal(2, fixture.Server.Arr_GetByID(e1, D, D.AddDays(9), out arrs));
            Assert.Equal(3, fixture.Server.Arr_GetByIDList(new List<long> { e2 }, D, D.AddDays(9), out arrs));
            List<ArrangeShift> view;
            Assert.Equal(20, fixture.Server.Arr_GetByBrchIDList(brch, null, D, D.AddDays(9), false, out view, null));
            Func<long, int, ArrangeShift> at = (e, d) => view.Single(v => v.EmployeeID == e && v.ArrDate == D.AddDays(d));
            Assert.Equal(new[] { b, b, a, a, b }, new[] { 0, 2, 3, 5, 6 }.Select(d => at(e1, d).ShiftID));
            Assert.Equal(new[] { false, true, false }, new[] { 2, 3, 6 }.Select(d => at(e1, d).IsBrchShift));
            Assert.Equal(b, at(e2, 1).ShiftID);
            Assert.Equal(a, at(e2, 3).ShiftID);
            Assert.Equal(1, fixture.Server.Arr_Remove(arrs.Select(x => x.ArrID).Take(1).ToList()));
        }

        [Fact]
        public void Arrange_ViewFilters()
        {
            string code = Name("c-");
            long brch = Brch(), e1 = Emp(brch), e2 = Emp(brch, code);
            List<ArrangeShift> view;
            Assert.Equal(0, fixture.Server.Arr_GetByEmpIDlist(new List<long> { e1 }, D, D.AddDays(1), false, out view));
            Assert.Equal(2, fixture.Server.Arr_GetByEmpIDlist(new List<long> { e1 }, D, D.AddDays(1), true, out view));
            Assert.Equal(0, view[0].ShiftID);
            fixture.Server.Arr_GetByBrchIDList(brch, null, D, D, true, out view, null);
            Assert.Equal(2, view.Count);
            fixture.Server.Arr_GetByBrchIDList(brch, code, D, D, true, out view, null);
            Assert.Equal(e2, view.Single().EmployeeID);
            Assert.Equal(0, fixture.Server.Arr_GetByBrchIDList(brch, null, D, D, true, out view, -1));
        }

        [Fact]
        public void BrchShift_AddGetRemove()
        {
            long brch = Brch(), a = Shift(), e = Emp(brch), s = fixture.Server.Shift_Add(new ShiftInfoSignin { ShiftName = Name("si-"), ShiftType = SHIFT_TYPE.SIGNIN });
            fixture.Server.Arr_Brch_Add(new ArrangeBrch { BrchID = brch, ShiftID = a });
            fixture.Server.Arr_Brch_Add(new ArrangeBrch { BrchID = brch, ShiftID = s, ShiftType = SHIFT_TYPE.SIGNIN });
            List<ArrangeBrch> list;
            Assert.Equal(2, fixture.Server.Arr_Brch_GetByID(brch, out list));
            ArrangeBrchShift bs;
            Assert.Equal(2, fixture.Server.Arr_Brch_GetByID(brch, out bs));
            Assert.Equal(a, fixture.Server.Arr_GetBrchNormalShiftByID(brch, out bs) == 1 ? bs.ShiftList[0].ShiftID : 0);
            List<ShiftInfoBase> shifts;
            Assert.Equal(2, fixture.Server.Arr_Brch_GetByEmpList(new List<long> { e }, out shifts));
            Assert.Equal(1, fixture.Server.Arr_Brch_Remove(list[0]));
            Assert.Equal(1, fixture.Server.Arr_Brch_RemoveByID(brch));
        }

        [Fact]
        public void Arrange_RemoveAndExchange2Brch()
        {
            long brch = Brch(), a = Shift(), e1 = Emp(brch), e2 = Emp(brch);
            fixture.Server.Arr_Add(new List<ArrangeInfo> { Arr(e1, a, 0, 1), Arr(e2, a, 0, 1) });
            Assert.Equal(1, fixture.Server.Arr_Employee_RemoveByID(e1.ToString()));
            Assert.Equal(0, fixture.Server.Arr_Employee_RemoveByID(new List<long> { e2 }, a, SHIFT_TYPE.SIGNIN));
            Assert.Equal(1, fixture.Server.Arr_EmployeeIsArranged());
            Assert.True(fixture.Server.Arr_EmployeeExchange2Brch() >= 1);
            Assert.Equal(0, fixture.Server.Arr_EmployeeIsArranged());
            List<ArrangeBrch> list;
            Assert.Equal(a, fixture.Server.Arr_Brch_GetByID(brch, out list) == 1 ? list[0].ShiftID : 0);
            Assert.True(fixture.Server.Arr_Brch_RemoveAll() >= 1);
            Assert.Equal(0, fixture.Server.Arr_Brch_GetByID(brch, out list));
        }

        private PeriodBase Adj(long emp, short type, double from, double to, ADJUSTSOURCE src = ADJUSTSOURCE.CLIENT)
        {
            return new PeriodBase { EmployeeID = emp, AdjustType = type, VacationTypeID = 7, BeginTime = D.AddHours(from), EndTime = D.AddHours(to), AdjustSource = src };
        }

        [Fact]
        public void Adjust_AddOverlapApproveFind()
        {
            long brch = Brch(), e1 = Emp(brch), e2 = Emp(brch);
            AddedAdjustReturningInfo info;
            Assert.Equal(2, fixture.Server.Adjust_Add(new List<PeriodBase> { Adj(e1, PeriodBase.VACATION, 9, 12), Adj(e2, PeriodBase.OVERTIME, 18, 20, ADJUSTSOURCE.WEB), Adj(e1, PeriodBase.VACATION, 11, 13) }, out info));
            Assert.Equal(D.AddHours(11), info.OverlapList.Single().BeginTime);
            Assert.Equal(1, fixture.Server.Adjust_ModifyOverTimePrdStatus(info.AddedList.Skip(1).ToList(), OVERTIMESTATUS.APPROVED));
            List<PeriodBase> adj;
            Assert.Equal(OVERTIMESTATUS.APPROVED, fixture.Server.Adjust_GetByID(e2, D, D, out adj, ADJUSTSOURCE.WEB) == 1 ? adj[0].OverTimeStatus : 0);
            Assert.Equal(0, fixture.Server.Adjust_GetByID(e1, D, D, out adj, ADJUSTSOURCE.WEB));
            Assert.Equal(1, fixture.Server.Adjust_GetWebData(new List<EmployeeInfo> { new EmployeeInfo { EmployeeID = e2 } }, D, D, out adj));
            List<long> ids;
            fixture.Server.Adjust_GetEmployeeIDByVacationType(7, out ids);
            Assert.Contains(e1, ids);
            Assert.DoesNotContain(e2, ids);
            Assert.Equal(new long[] { 1, 0 }, new[] { 10, 13 }.Select(h => fixture.Server.Adjust_IsAttExists(e1, D.AddHours(h), D.AddHours(h + 1))));
            List<ArrangeShift> view;
            Assert.Equal(2, fixture.Server.Adjust_GetByBrchIDList(brch, null, D, D, out adj, out view, null));
            Assert.Equal(1, fixture.Server.Adjust_Remove(info.AddedList[0]));
            Assert.Equal(1, fixture.Server.Adjust_GetByEmpIDList(new List<long> { e1, e2 }, D, D, out adj, out view));
        }

        [Fact]
        public void Adjust_SpanMidnightAndWebTypes()
        {
            long e = Emp(Brch());
            AddedAdjustReturningInfo info;
            fixture.Server.Adjust_SetAdjustSpanMidnightState(SPANMIDNIGHT.DISABLE);
            Assert.Equal(2, fixture.Server.Adjust_Add(new List<PeriodBase> { Adj(e, PeriodBase.OUT, 22, 26) }, out info));
            fixture.Server.Adjust_SetAdjustSpanMidnightState(SPANMIDNIGHT.ENABLE);
            Assert.Equal(1, fixture.Server.Adjust_Add(new List<PeriodBase> { Adj(e, PeriodBase.OUT, 46, 50) }, out info));
            fixture.Server.InitWebAttType();
            Assert.Equal(0, fixture.Server.InitWebAttType());
        }
    }
}

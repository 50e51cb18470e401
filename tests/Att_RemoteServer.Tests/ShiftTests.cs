using System;
using System.Collections.Generic;
using Brilator.KMS.Domain;
using Brilator.KMS.Types;
using Brilator.KMS.Types.Arrange;
using Xunit;

namespace Att_RemoteServer.Tests
{
    [Collection("Server")]
    public class ShiftTests
    {
        private readonly ServerFixture fixture;

        public ShiftTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        private static string Name()
        {
            return "sh-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private PeriodNormal AddPrd()
        {
            PeriodNormal prd = new PeriodNormal { PrdName = Name(), OnTime = 480, OffTime = 1020, OffEnd = 1500 };
            prd.PrdID = fixture.Server.Prd_Add(prd);
            return prd;
        }

        [Fact]
        public void Prd_AddModifyRemove()
        {
            PeriodNormal prd = AddPrd(), got;
            List<PeriodNormal> all;
            prd.PrdName = Name();
            Assert.Equal(1, fixture.Server.Prd_Modify(prd));
            fixture.Server.Prd_GetByName(prd.PrdName, out got);
            Assert.Equal(1500, got.OffEnd);
            fixture.Server.Prd_GetAll(out all);
            Assert.Contains(all, p => p.PrdID == prd.PrdID);
            Assert.Equal(1, fixture.Server.Prd_RemoveByID(prd.PrdID));
            Assert.Equal(0, fixture.Server.Prd_GetByID(prd.PrdID, out got));
        }

        [Fact]
        public void Shift_Normal_AddGetModifyRemove()
        {
            PeriodNormal p1 = AddPrd(), p2 = AddPrd();
            ShiftInfo shift = new ShiftInfo { ShiftName = Name(), CycleDays = 2, DayPrdList = new Dictionary<int, List<PeriodNormal>> { { 0, new List<PeriodNormal> { p1 } }, { 1, new List<PeriodNormal> { p2 } } } };
            shift.ShiftID = fixture.Server.Shift_Add(shift);
            ShiftInfoBase got;
            List<ShiftInfoBase> used;
            fixture.Server.Shift_GetByID(SHIFT_TYPE.NORMAL, shift.ShiftID, out got);
            Assert.Equal(p2.PrdID, Assert.IsType<ShiftInfo>(got).DayPrdList[1][0].PrdID);
            fixture.Server.Prd_GetUsedShiftByID(p1.PrdID, out used);
            Assert.Equal(shift.ShiftID, Assert.Single(used).ShiftID);
            shift.CycleDays = 1;
            shift.DayPrdList.Remove(1);
            Assert.Equal(1, fixture.Server.Shift_Modify(shift));
            fixture.Server.Shift_Get_Normal(shift.ShiftID, SHIFT_TYPE.NORMAL, out shift);
            Assert.Single(shift.DayPrdList);
            Assert.Equal(1, fixture.Server.Shift_RemoveByID(SHIFT_TYPE.NORMAL, shift.ShiftID));
            Assert.Equal(0, fixture.Server.Shift_GetByName(shift.ShiftName, out got));
        }

        [Fact]
        public void Shift_SigninAndSum_AddGetModifyRemove()
        {
            ShiftInfoSignin signin = new ShiftInfoSignin { ShiftName = Name(), ShiftType = SHIFT_TYPE.SIGNIN };
            ShiftInfoSum sum = new ShiftInfoSum { ShiftName = Name(), ShiftType = SHIFT_TYPE.SUM, SumMinutes = 480 };
            signin.ShiftID = fixture.Server.Shift_Add(signin);
            sum.ShiftID = fixture.Server.Shift_Add(sum);
            ShiftInfoBase got;
            List<ShiftInfoBase> all, normal;
            fixture.Server.Shift_GetByName(signin.ShiftName, out got);
            Assert.IsType<ShiftInfoSignin>(got);
            Assert.Equal(1, fixture.Server.Shift_Get_Signin(signin.ShiftID, out signin));
            sum.SumMinutes = 600;
            fixture.Server.Shift_Modify(sum);
            fixture.Server.Shift_Get_Sum(sum.ShiftID, out sum);
            Assert.Equal(600, sum.SumMinutes);
            fixture.Server.Shift_GetAll(out all);
            fixture.Server.Shift_GetAllNormal(out normal);
            Assert.Contains(all, s => s.ShiftID == sum.ShiftID);
            Assert.DoesNotContain(normal, s => s.ShiftID == sum.ShiftID);
            fixture.Server.Shift_RemoveByID(SHIFT_TYPE.SUM, sum.ShiftID);
            Assert.Equal(0, fixture.Server.Shift_Get_Sum(sum.ShiftID, out sum));
        }

        [Fact]
        public void Prd_ToShift_AddsAndRenamesItsShift_MinusOneForTakenName()
        {
            PeriodNormal prd = new PeriodNormal { PrdName = Name() };
            prd.PrdID = fixture.Server.Prd_Add_ToShift(prd);
            ShiftInfoBase got;
            fixture.Server.Shift_GetByName(prd.PrdName, out got);
            Assert.Equal(prd.PrdID, ((ShiftInfo)got).DayPrdList[0][0].PrdID);
            Assert.Equal(-1, fixture.Server.Prd_Add_ToShift(new PeriodNormal { PrdName = prd.PrdName }));
            prd.PrdName = Name();
            fixture.Server.Shift_Add(new ShiftInfoSignin { ShiftName = prd.PrdName, ShiftType = SHIFT_TYPE.SIGNIN });
            Assert.Equal(-1, fixture.Server.Prd_Modify_ToShift(prd));
            prd.PrdName = Name();
            Assert.Equal(1, fixture.Server.Prd_Modify_ToShift(prd));
            fixture.Server.Shift_GetByName(prd.PrdName, out ShiftInfoBase renamed);
            Assert.Equal(got.ShiftID, renamed.ShiftID);
        }

        [Fact]
        public void Shift_ArrangedToBrchAndEmployee_IsInUseUntilArrangementsRemoved()
        {
            SHIFT_TYPE t = SHIFT_TYPE.SIGNIN;
            long shift = fixture.Server.Shift_Add(new ShiftInfoSignin { ShiftName = Name(), ShiftType = t });
            long brch = fixture.Server.Brch_Add(new BranchInfo { BrchName = Name() });
            long emp = fixture.Server.Employee_Add(new EmployeeInfo { EmployeeCode = Name(), BrchID = brch });
            fixture.Server.Arr_Brch_Add(new ArrangeBrch { BrchID = brch, ShiftID = shift, ShiftType = t });
            fixture.Server.Arr_Add(new ArrangeInfo { EmployeeID = emp, ShiftID = shift, ShiftType = t, BeginDate = DateTime.Today, EndDate = DateTime.Today });
            List<BranchInfo> brchs;
            List<EmployeeInfo> emps;
            List<long> ids;
            bool isUse;
            fixture.Server.Shift_GetUsedBrchByID(t, shift, out brchs);
            Assert.Equal(brch, Assert.Single(brchs).BrchID);
            fixture.Server.Shift_GetUsedEmployeeByID(t, shift, out emps);
            Assert.Equal(emp, Assert.Single(emps).EmployeeID);
            fixture.Server.Shift_GetEmployeeByBrchAndShift(brch, shift, t, out ids);
            Assert.Equal(emp, Assert.Single(ids));
            fixture.Server.Shift_IsUse(t, shift, out isUse);
            Assert.True(isUse);
            Assert.Equal(2, fixture.Server.Shift_RemoveArrangeByID(t, shift));
            fixture.Server.Shift_IsUse(t, shift, out isUse);
            Assert.False(isUse);
        }
    }
}

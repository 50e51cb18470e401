/*
 * Covers work periods and shifts. These are periods with times, normal shifts that map cycle days
 * to lists of periods, sign-in and sum shifts, and shifts built from one period. It also covers
 * arranging a shift to branches and employees. Names get a random "sh-" prefix. Lookups return a
 * count and fill an out value, so 0 means nothing was found.
 */
using System;
using System.Collections.Generic;
using Brilator.KMS.Domain;
using Brilator.KMS.Remoting;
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

        /// <summary>
        /// Reads the proxy from the fixture on every use.
        /// </summary>
        private IAttServer S => fixture.Server;

        private static string Name()
        {
            return "sh-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private PeriodNormal AddPrd()
        {
            // OffEnd is read back after a rename, showing that Prd_Modify keeps fields the test
            // did not change.
            var prd = new PeriodNormal { PrdName = Name(), OnTime = 480, OffEnd = 1500 };
            prd.PrdID = S.Prd_Add(prd);
            return prd;
        }

        [Fact]
        public void Prd_AddModifyRemove()
        {
            var prd = AddPrd();
            prd.PrdName = Name();
            Assert.Equal(1, S.Prd_Modify(prd));
            // Looks the period up by its new name, so a 1 from Modify means the rename was stored.
            S.Prd_GetByName(prd.PrdName, out var got);
            Assert.Equal(1500, got.OffEnd);
            S.Prd_GetAll(out var all);
            Assert.Contains(all, p => p.PrdID == prd.PrdID);
            Assert.Equal(1, S.Prd_RemoveByID(prd.PrdID));
            // After removal, a lookup by ID returns 0.
            Assert.Equal(0, S.Prd_GetByID(prd.PrdID, out got));
        }

        [Fact]
        public void Shift_Normal_AddGetModifyRemove()
        {
            PeriodNormal p1 = AddPrd(), p2 = AddPrd();
            // Day keys 0 and 1 of the two-day cycle each hold one period.
            var shift = new ShiftInfo { ShiftName = Name(), CycleDays = 2, DayPrdList = new Dictionary<int, List<PeriodNormal>> { { 0, new List<PeriodNormal> { p1 } }, { 1, new List<PeriodNormal> { p2 } } } };
            shift.ShiftID = S.Shift_Add(shift);
            S.Shift_GetByID(SHIFT_TYPE.NORMAL, shift.ShiftID, out var got);
            // Shift_GetByID returns the base type, and for NORMAL the object is a ShiftInfo.
            Assert.Equal(p2.PrdID, Assert.IsType<ShiftInfo>(got).DayPrdList[1][0].PrdID);
            S.Prd_GetUsedShiftByID(p1.PrdID, out var used);
            // p1 is used by exactly this one shift.
            Assert.Equal(shift.ShiftID, Assert.Single(used).ShiftID);
            // Dropping day 1 and then modifying leaves only one day in the stored map.
            shift.DayPrdList.Remove(1);
            Assert.Equal(1, S.Shift_Modify(shift));
            S.Shift_Get_Normal(shift.ShiftID, SHIFT_TYPE.NORMAL, out shift);
            Assert.Single(shift.DayPrdList);
            Assert.Equal(1, S.Shift_RemoveByID(SHIFT_TYPE.NORMAL, shift.ShiftID));
            Assert.Equal(0, S.Shift_GetByName(shift.ShiftName, out got));
        }

        [Fact]
        public void Shift_RemoveByID_WithAnotherType_KeepsItsPeriods()
        {
            var shift = new ShiftInfo { ShiftName = Name(), DayPrdList = new Dictionary<int, List<PeriodNormal>> { { 0, new List<PeriodNormal> { AddPrd() } } } };
            shift.ShiftID = S.Shift_Add(shift);
            // The removal asks for SUM while the shift is NORMAL. So nothing is removed, and the
            // shift keeps its period.
            Assert.Equal(0, S.Shift_RemoveByID(SHIFT_TYPE.SUM, shift.ShiftID));
            S.Shift_Get_Normal(shift.ShiftID, SHIFT_TYPE.NORMAL, out shift);
            Assert.Single(shift.DayPrdList);
        }

        [Fact]
        public void Shift_SigninAndSum_AddGetModifyRemove()
        {
            var signin = new ShiftInfoSignin { ShiftName = Name(), ShiftType = SHIFT_TYPE.SIGNIN };
            var sum = new ShiftInfoSum { ShiftName = Name(), ShiftType = SHIFT_TYPE.SUM };
            signin.ShiftID = S.Shift_Add(signin);
            sum.ShiftID = S.Shift_Add(sum);
            S.Shift_GetByName(signin.ShiftName, out var got);
            // A lookup by name returns the subtype that matches the stored shift type.
            Assert.IsType<ShiftInfoSignin>(got);
            Assert.Equal(1, S.Shift_Get_Signin(signin.ShiftID, out signin));
            sum.SumMinutes = 600;
            S.Shift_Modify(sum);
            S.Shift_Get_Sum(sum.ShiftID, out sum);
            Assert.Equal(600, sum.SumMinutes);
            S.Shift_GetAll(out var all);
            S.Shift_GetAllNormal(out var normal);
            // Shift_GetAll includes every type, while Shift_GetAllNormal leaves the sum shift out.
            Assert.Contains(all, s => s.ShiftID == sum.ShiftID);
            Assert.DoesNotContain(normal, s => s.ShiftID == sum.ShiftID);
            S.Shift_RemoveByID(SHIFT_TYPE.SUM, sum.ShiftID);
            // After removal, the sum lookup returns 0.
            Assert.Equal(0, S.Shift_Get_Sum(sum.ShiftID, out sum));
        }

        [Fact]
        public void Prd_ToShift_AddsAndRenamesItsShift_MinusOneForATakenName()
        {
            var prd = new PeriodNormal { PrdName = Name() };
            // Adds the period together with a normal shift of the same name, which holds the
            // period on day 0.
            prd.PrdID = S.Prd_Add_ToShift(prd);
            S.Shift_GetByName(prd.PrdName, out var got);
            Assert.Equal(prd.PrdID, ((ShiftInfo)got).DayPrdList[0][0].PrdID);
            // A second period with a name already taken returns -1.
            Assert.Equal(-1, S.Prd_Add_ToShift(new PeriodNormal { PrdName = prd.PrdName }));
            prd.PrdName = Name();
            S.Shift_Add(new ShiftInfoSignin { ShiftName = prd.PrdName, ShiftType = SHIFT_TYPE.SIGNIN });
            // The new name is held by a sign-in shift, so the rename returns -1. The name check
            // therefore spans shift types.
            Assert.Equal(-1, S.Prd_Modify_ToShift(prd));
            prd.PrdName = Name();
            // With a free name, both the period and its shift are renamed, and the shift keeps its
            // ID.
            Assert.Equal(1, S.Prd_Modify_ToShift(prd));
            S.Shift_GetByName(prd.PrdName, out var renamed);
            Assert.Equal(got.ShiftID, renamed.ShiftID);
        }

        [Fact]
        public void Shift_ArrangedToBrchAndEmployee_IsInUseUntilArrangementsRemoved()
        {
            var t = SHIFT_TYPE.SIGNIN;
            long shift = S.Shift_Add(new ShiftInfoSignin { ShiftName = Name(), ShiftType = t });
            long brch = S.Brch_Add(new BranchInfo { BrchName = Name() });
            long emp = S.Employee_Add(new EmployeeInfo { EmployeeCode = Name(), BrchID = brch });
            // The shift is arranged once to the branch and once to the employee, for today only.
            S.Arr_Brch_Add(new ArrangeBrch { BrchID = brch, ShiftID = shift, ShiftType = t });
            S.Arr_Add(new ArrangeInfo { EmployeeID = emp, ShiftID = shift, ShiftType = t, BeginDate = DateTime.Today, EndDate = DateTime.Today });
            S.Shift_GetUsedBrchByID(t, shift, out var brchs);
            Assert.Equal(brch, Assert.Single(brchs).BrchID);
            S.Shift_GetUsedEmployeeByID(t, shift, out var emps);
            Assert.Equal(emp, Assert.Single(emps).EmployeeID);
            S.Shift_GetEmployeeByBrchAndShift(brch, shift, t, out var ids);
            // The branch's only employee on this shift is found through the employee arrangement.
            Assert.Equal(emp, Assert.Single(ids));
            S.Shift_IsUse(t, shift, out bool isUse);
            Assert.True(isUse);
            // Returns 2, for the branch arrangement and the employee arrangement. After that the
            // shift is no longer reported as in use.
            Assert.Equal(2, S.Shift_RemoveArrangeByID(t, shift));
            S.Shift_IsUse(t, shift, out isUse);
            Assert.False(isUse);
        }
    }
}

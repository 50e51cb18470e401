using System;
using System.Collections.Generic;
using Brilator.KMS.Types;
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

        private static string Name(string p)
        {
            return p + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private PeriodNormal AddPrd()
        {
            PeriodNormal prd = new PeriodNormal { PrdName = Name("prd-"), OnTime = 480, OffTime = 1020, OnBegin = 420, OnEnd = 540, OffBegin = 960, OffEnd = 1500 };
            prd.PrdID = fixture.Server.Prd_Add(prd);
            return prd;
        }

        [Fact]
        public void Prd_AddModifyRemove()
        {
            PeriodNormal prd = AddPrd(), got;
            Assert.Equal(1, fixture.Server.Prd_GetByID(prd.PrdID, out got));
            Assert.Equal(1500, got.OffEnd);
            prd.PrdName = Name("prd2-");
            Assert.Equal(1, fixture.Server.Prd_Modify(prd));
            fixture.Server.Prd_GetByName(prd.PrdName, out got);
            Assert.Equal(prd.PrdID, got.PrdID);
            List<PeriodNormal> all;
            Assert.Contains(prd.PrdID, fixture.Server.Prd_GetAll(out all) > 0 ? all.ConvertAll(p => p.PrdID) : null);
            Assert.Equal(1, fixture.Server.Prd_RemoveByID(prd.PrdID));
            Assert.Equal(0, fixture.Server.Prd_GetByID(prd.PrdID, out got));
        }

        [Fact]
        public void Shift_Normal_AddGetModifyRemove()
        {
            PeriodNormal p1 = AddPrd(), p2 = AddPrd();
            ShiftInfo shift = new ShiftInfo { ShiftName = Name("sh-"), CycleDays = 2, DayPrdList = new Dictionary<int, List<PeriodNormal>> { { 0, new List<PeriodNormal> { p1 } }, { 1, new List<PeriodNormal> { p2 } } } };
            shift.ShiftID = fixture.Server.Shift_Add(shift);
            ShiftInfoBase got;
            Assert.Equal(1, fixture.Server.Shift_GetByID(SHIFT_TYPE.NORMAL, shift.ShiftID, out got));
            ShiftInfo normal = Assert.IsType<ShiftInfo>(got);
            Assert.Equal(2, normal.CycleDays);
            Assert.Equal(p2.PrdID, normal.DayPrdList[1][0].PrdID);
            Assert.Equal(1500, normal.DayPrdList[0][0].OffEnd);
            List<ShiftInfoBase> used;
            fixture.Server.Prd_GetUsedShiftByID(p1.PrdID, out used);
            Assert.Equal(shift.ShiftID, Assert.Single(used).ShiftID);

            shift.CycleDays = 1;
            shift.DayPrdList.Remove(1);
            Assert.Equal(1, fixture.Server.Shift_Modify(shift));
            fixture.Server.Shift_Get_Normal(shift.ShiftID, SHIFT_TYPE.NORMAL, out normal);
            Assert.Equal(1, normal.CycleDays);
            Assert.Single(normal.DayPrdList);
            Assert.Equal(1, fixture.Server.Shift_RemoveByID(SHIFT_TYPE.NORMAL, shift.ShiftID));
            Assert.Equal(0, fixture.Server.Shift_GetByName(shift.ShiftName, out got));
        }
    }
}

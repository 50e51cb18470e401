using System;
using System.Collections.Generic;
using System.Linq;
using Brilator.KMS.Domain;
using Brilator.KMS.Types;
using Xunit;

namespace Att_RemoteServer.Tests
{
    [Collection("Server")]
    public class DevRcdTests
    {
        private readonly ServerFixture fixture;
        private static readonly DateTime T = new DateTime(2077, 1, 2, 8, 0, 0);

        public DevRcdTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        private static string Uid()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private long Emp(long brchID)
        {
            return fixture.Server.Employee_Add(new EmployeeInfo { EmployeeCode = Uid(), EmployeeName = "E", BrchID = brchID });
        }

        private long Rcd(long emp, DateTime t, long dev = 1, bool manual = false)
        {
            bool isNew;
            return fixture.Server.Rcd_Add(new RcdInfo { EmployeeID = emp, RcdTime = t, DevID = dev, RcdImg = new byte[] { 7 } }, manual, new AdminInfo { AdminID = 5 }, out isNew);
        }

        private List<RcdInfo> Find(RcdQueryCondition c, bool isAllEmp = false, int? admin = null)
        {
            List<RcdInfo> list;
            c.BeginTime = T.AddDays(-1);
            c.EndTime = T.AddDays(1);
            fixture.Server.Rcd_GetByCondition(c, out list, isAllEmp, admin);
            return list;
        }

        [Fact]
        public void Dev_AddModifyGetAllRemove_WithAndWithoutAdmin()
        {
            int admin = new Random().Next(100000, int.MaxValue);
            long mine = fixture.Server.Dev_Add(new DevInfo { DevName = "d1" }, admin), other = fixture.Server.Dev_Add(new DevInfo(), null);
            List<DevInfo> list;
            fixture.Server.Dev_GetAll(out list, admin);
            Assert.Equal(new[] { mine }, list.Select(d => d.DevID));
            fixture.Server.Dev_GetAll(out list, null);
            Assert.Contains(other, list.Select(d => d.DevID));
            Assert.Equal(1, fixture.Server.Dev_Modify(new DevInfo { DevID = mine, DevName = "d2", DevPort = 4370 }));
            DevInfo dev;
            fixture.Server.Dev_GetByID(mine, out dev);
            Assert.Equal(4370, dev.DevPort);
            Assert.Equal(1, fixture.Server.Dev_RemoveByID(mine));
            Assert.Equal(0, fixture.Server.Dev_GetAll(out list, admin));
        }

        [Fact]
        public void DevAdmin_AddModifyGetByConditionRemove()
        {
            long dev = fixture.Server.Dev_Add(new DevInfo(), null);
            long id = fixture.Server.DevAdmin_Add(new DevAdminInfo { DevID = dev, EmployeeID = 9 });
            fixture.Server.DevAdmin_Modify(new DevAdminInfo { DevAdminID = id, DevID = dev, EmployeeID = 9, AdminLevel = 3 });
            List<DevAdminInfo> list;
            fixture.Server.DevAdmin_GetByCondition("DEVID = " + dev, out list);
            Assert.Equal(3, list.Single().AdminLevel);
            fixture.Server.DevAdmin_GetAll(out list);
            Assert.Contains(id, list.Select(a => a.DevAdminID));
            Assert.Equal(1, fixture.Server.DevAdmin_RemoveByID(id));
            DevAdminInfo got;
            Assert.Equal(0, fixture.Server.DevAdmin_GetByID(id, out got));
        }

        [Fact]
        public void Rcd_TwoDevicesTwice_FoundInOrder_ImgStatus()
        {
            long brch = fixture.Server.Brch_Add(new BranchInfo { BrchName = Uid() }), emp = Emp(brch);
            long first = Rcd(emp, T.AddHours(1));
            bool isNew;
            fixture.Server.Rcd_Add(new RcdInfo { EmployeeID = emp, RcdTime = T.AddHours(1) }, false, null, out isNew);
            Assert.False(isNew);
            List<RcdInfo> batch = new List<RcdInfo> { new RcdInfo { EmployeeID = emp, RcdTime = T, DevID = 2 }, new RcdInfo { EmployeeID = emp, RcdTime = T.AddHours(1), DevID = 2 } };
            Assert.Equal(1, fixture.Server.Rcd_AddList(ref batch));
            Assert.Equal(T, batch.Single().RcdTime);
            Assert.Equal(new[] { batch[0].RcdID, first }, Find(new RcdQueryCondition { BrchID = brch }).Select(r => r.RcdID));
            RcdInfo r1;
            fixture.Server.Rcd_GetByID(first, false, out r1);
            Assert.Null(r1.RcdImg);
            Assert.Equal(new[] { first }, Find(new RcdQueryCondition { DevID = 1, EmployeeCodeOrName = r1.EmployeeCode }).Select(r => r.RcdID));
            Assert.Equal(1, fixture.Server.Rcd_ModifyImgStatus(new List<long> { first }, IMG_STATUS.READ));
            fixture.Server.Rcd_GetByID(first, true, out r1);
            Assert.Equal(IMG_STATUS.READ, r1.ImgStatus);
            Assert.Equal(new byte[] { 7 }, r1.RcdImg);
        }

        [Fact]
        public void Rcd_GetByCondition_SubBrch_AllEmp_AdminScope()
        {
            long root = fixture.Server.Brch_Add(new BranchInfo { BrchName = Uid() }), child = fixture.Server.Brch_Add(new BranchInfo { BrchPID = root, BrchName = Uid() });
            long a = Emp(child), b = Emp(child);
            Rcd(a, T);
            Assert.Empty(Find(new RcdQueryCondition { BrchID = root }));
            Assert.Single(Find(new RcdQueryCondition { BrchID = root, WithSubBrch = true }));
            Assert.Equal(new[] { 0L }, Find(new RcdQueryCondition { BrchID = child }, true).Where(r => r.EmployeeID == b).Select(r => r.RcdID));
            int admin = fixture.Server.Admin_Add(new AdminInfo { AdminName = Uid(), BrchIDList = new List<long> { root } });
            Assert.Empty(Find(new RcdQueryCondition { BrchID = root, WithSubBrch = true }, false, admin));
        }

        [Fact]
        public void Rcd_GetByEmpIdAndTime_WholeEndDayAndValidity()
        {
            long emp = Emp(0);
            Rcd(emp, T.AddHours(10));
            Rcd(emp, T.AddHours(-1));
            bool isNew;
            fixture.Server.Rcd_Add(new RcdInfo { EmployeeID = emp, RcdTime = T.AddHours(2), IsValidate = RCD_ISVALIDATE.INVALID }, false, null, out isNew);
            CalculateCondition c = new CalculateCondition { EmployeeIDList = new List<long> { emp }, BeginDate = T.Date, EndDate = T.Date };
            Dictionary<long, List<RcdRet>> dic;
            fixture.Server.Rcd_GetByEmpIdAndTime(c, RCD_ISVALIDATE.VALID, out dic);
            Assert.Equal(new[] { T.AddHours(-1), T.AddHours(10) }, dic[emp].Select(r => r.RcdTime));
            Assert.Equal(3, fixture.Server.Rcd_GetByEmpIdAndTime(c, RCD_ISVALIDATE.ALL, out dic));
        }

        [Fact]
        public void Rcd_ManualCancel_RemoveByDate()
        {
            long emp = Emp(0), manual = Rcd(emp, T.AddDays(300), 0, true), kept = Rcd(emp, T.AddDays(302));
            RcdInfo got;
            fixture.Server.Rcd_GetByID(manual, false, out got);
            Assert.Equal(5, got.AdminID);
            Assert.Equal(1, fixture.Server.CancelCardOP(got.OPID, null));
            Rcd(emp, T.AddDays(301));
            Assert.Equal(1, fixture.Server.Rcd_RemoveByDate(T.AddDays(301), T.AddDays(301).AddHours(1), null));
            Assert.Equal(1, fixture.Server.Rcd_RemoveByID(kept));
        }

        [Fact]
        public void Rcd_AddList_EmpToShift_StoresTheList()
        {
            List<RcdInfo> list = new List<RcdInfo> { new RcdInfo { EmployeeID = Emp(0), RcdTime = T } };
            Assert.Equal(1, fixture.Server.Rcd_AddList_EmpToShift(ref list));
            bool isNew;
            fixture.Server.Rcd_Add_EmpToShift(list[0], false, null, out isNew);
            Assert.False(isNew);
        }
    }
}

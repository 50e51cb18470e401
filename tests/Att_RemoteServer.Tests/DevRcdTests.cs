/*
 * Tests device, device-admin and punch-record calls on the shared server. Rcd adds a punch on
 * device 1 with a one-byte image, as admin 5, and stores in isNew whether the server reported it
 * as new. Find queries records from one hour before T to two hours after it and returns their IDs
 * in result order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brilator.KMS.Domain;
using Brilator.KMS.Remoting;
using Brilator.KMS.Types;
using Xunit;

namespace Att_RemoteServer.Tests
{
    [Collection("Server")]
    public class DevRcdTests
    {
        private readonly ServerFixture fixture;
        /// <summary>
        /// Set by every Rcd call and read right after a duplicate add.
        /// </summary>
        private bool isNew;
        /// <summary>
        /// Base time of the punches; Find's window runs from T−1h to T+2h.
        /// </summary>
        private static readonly DateTime T = new DateTime(2077, 1, 2, 8, 0, 0);

        public DevRcdTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        private IAttServer S => fixture.Server;

        private long Brch(long pid) => S.Brch_Add(new BranchInfo { BrchPID = pid, BrchName = Guid.NewGuid().ToString() });

        private long Emp(long brchID) => S.Employee_Add(new EmployeeInfo { EmployeeCode = Guid.NewGuid().ToString("N"), BrchID = brchID });

        private long Rcd(long emp, DateTime t, bool manual = false, RCD_ISVALIDATE v = RCD_ISVALIDATE.VALID)
            => S.Rcd_Add(new RcdInfo { EmployeeID = emp, RcdTime = t, DevID = 1, RcdImg = new byte[] { 7 }, IsValidate = v }, manual, new AdminInfo { AdminID = 5 }, out isNew);

        private List<long> Find(RcdQueryCondition c, bool isAllEmp = false, int? admin = null)
        {
            List<RcdInfo> list;
            c.BeginTime = T.AddHours(-1);
            c.EndTime = T.AddHours(2);
            S.Rcd_GetByCondition(c, out list, isAllEmp, admin);
            return list.Select(r => r.RcdID).ToList();
        }

        [Fact]
        public void Dev_WithAndWithoutAdmin_DevAdmin()
        {
            // A random admin ID of at least 1000, so the admin-scoped list sees only the device
            // added here.
            int admin = new Random().Next(1000, int.MaxValue);
            long mine = S.Dev_Add(new DevInfo(), admin), other = S.Dev_Add(new DevInfo(), null);
            List<DevInfo> list;
            S.Dev_GetAll(out list, null);
            Assert.Contains(other, list.Select(d => d.DevID));
            // Only the port is set; it is read back through the admin-scoped list, which must hold
            // exactly this device.
            Assert.Equal(1, S.Dev_Modify(new DevInfo { DevID = mine, DevPort = 4370 }));
            S.Dev_GetAll(out list, admin);
            Assert.Equal(4370, list.Single().DevPort);
            Assert.Equal(1, S.Dev_RemoveByID(mine));
            DevInfo dev;
            // After removal, the lookup returns 0.
            Assert.Equal(0, S.Dev_GetByID(mine, out dev));
            DevAdminInfo a = new DevAdminInfo { DevID = other };
            a.DevAdminID = S.DevAdmin_Add(a);
            a.AdminLevel = 3;
            S.DevAdmin_Modify(a);
            List<DevAdminInfo> admins;
            // The condition is filter text naming the device ID, and exactly one admin entry must
            // match it.
            S.DevAdmin_GetByCondition("DEVID = " + other, out admins);
            Assert.Equal(3, admins.Single().AdminLevel);
            Assert.Equal(1, S.DevAdmin_RemoveByID(a.DevAdminID));
            Assert.Equal(0, S.DevAdmin_GetByID(a.DevAdminID, out a));
        }

        [Fact]
        public void Rcd_TwoDevices_Twice_Found_ImgStatus()
        {
            // first is on device 1 at T+1h; adding the same employee and time again gives isNew
            // false.
            long brch = Brch(0), emp = Emp(brch), first = Rcd(emp, T.AddHours(1));
            Rcd(emp, T.AddHours(1));
            Assert.False(isNew);
            // The batch holds a new punch at T on device 2 and a repeat of T+1h with no device.
            List<RcdInfo> batch = new List<RcdInfo> { new RcdInfo { EmployeeID = emp, RcdTime = T, DevID = 2 }, new RcdInfo { EmployeeID = emp, RcdTime = T.AddHours(1) } };
            // Only the new punch is added, and the ref list comes back holding just that punch
            // with its RcdID.
            Assert.Equal(1, S.Rcd_AddList(ref batch));
            // Results come in time order: the punch at T, then first.
            Assert.Equal(new[] { batch.Single().RcdID, first }, Find(new RcdQueryCondition { BrchID = brch }));
            RcdInfo r;
            // Passing false leaves the image out; the later call with true loads it.
            S.Rcd_GetByID(first, false, out r);
            Assert.Null(r.RcdImg);
            // Filtering by device 1 and the employee's code drops the device-2 punch.
            Assert.Equal(new[] { first }, Find(new RcdQueryCondition { DevID = 1, EmployeeCodeOrName = r.EmployeeCode }));
            Assert.Equal(1, S.Rcd_ModifyImgStatus(new List<long> { first }, IMG_STATUS.READ));
            S.Rcd_GetByID(first, true, out r);
            Assert.Equal(IMG_STATUS.READ, r.ImgStatus);
            Assert.Equal(new byte[] { 7 }, r.RcdImg);
            // An invalid punch at T+14h, still on T's day.
            Rcd(emp, T.AddHours(14), false, RCD_ISVALIDATE.INVALID);
            CalculateCondition c = new CalculateCondition { EmployeeIDList = new List<long> { emp }, BeginDate = T.Date, EndDate = T.Date };
            Dictionary<long, List<RcdRet>> dic;
            // VALID returns only the two valid times; ALL counts all three punches.
            S.Rcd_GetByEmpIdAndTime(c, RCD_ISVALIDATE.VALID, out dic);
            Assert.Equal(new[] { T, T.AddHours(1) }, dic[emp].Select(x => x.RcdTime));
            Assert.Equal(3, S.Rcd_GetByEmpIdAndTime(c, RCD_ISVALIDATE.ALL, out dic));
        }

        [Fact]
        public void Rcd_GetByCondition_SubBrch_AllEmp_AdminScope()
        {
            // child sits under root; the record belongs to an employee of child, and a second
            // employee of child has no records.
            long root = Brch(0), child = Brch(root), rcd = Rcd(Emp(child), T);
            Emp(child);
            // Without WithSubBrch, only root's own employees count, and root has none.
            Assert.Empty(Find(new RcdQueryCondition { BrchID = root }));
            Assert.Equal(new[] { rcd }, Find(new RcdQueryCondition { BrchID = root, WithSubBrch = true }));
            // isAllEmp true gives a row for each of child's two employees, including the one
            // without records.
            Assert.Equal(2, Find(new RcdQueryCondition { BrchID = child }, true).Count);
            int admin = S.Admin_Add(new AdminInfo { AdminName = Guid.NewGuid().ToString(), BrchIDList = new List<long> { root } });
            // An admin scoped to root sees no records here.
            Assert.Empty(Find(new RcdQueryCondition { BrchID = root, WithSubBrch = true }, false, admin));
        }

        [Fact]
        public void Rcd_ManualCancel_RemoveByDate()
        {
            // The employee is in department 0; a manual record at T+300 days and a normal one at
            // T+302 days both lie outside Find's window.
            long emp = Emp(0), manual = Rcd(emp, T.AddDays(300), true), kept = Rcd(emp, T.AddDays(302));
            RcdInfo got;
            S.Rcd_GetByID(manual, false, out got);
            // The admin passed by Rcd is stored on the record.
            Assert.Equal(5, got.AdminID);
            // Cancels using the record's OPID; the test expects one change.
            Assert.Equal(1, S.CancelCardOP(got.OPID, null));
            Rcd(emp, T.AddDays(301));
            // The one-hour window starting at T+301 days holds only the record just added.
            Assert.Equal(1, S.Rcd_RemoveByDate(T.AddDays(301), T.AddDays(301).AddHours(1), null));
            Assert.Equal(1, S.Rcd_RemoveByID(kept));
        }

        [Fact]
        public void Rcd_AddList_EmpToShift()
        {
            List<RcdInfo> list = new List<RcdInfo> { new RcdInfo { EmployeeID = Emp(0), RcdTime = T } };
            Assert.Equal(1, S.Rcd_AddList_EmpToShift(ref list));
            // Adding the same record again on its own reports it as not new.
            S.Rcd_Add_EmpToShift(list[0], false, null, out isNew);
            Assert.False(isNew);
        }
    }
}

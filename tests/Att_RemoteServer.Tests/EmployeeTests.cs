using System;
using System.Collections.Generic;
using System.Linq;
using Brilator.KMS.Domain;
using Xunit;

namespace Att_RemoteServer.Tests
{
    [Collection("Server")]
    public class EmployeeTests
    {
        private readonly ServerFixture fixture;

        public EmployeeTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        private static string Uid(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private long Brch(long pid, short order = 0)
        {
            return fixture.Server.Brch_Add(new BranchInfo { BrchPID = pid, BrchName = Uid("brch-"), BrchOrder = order });
        }

        private long Emp(long brchID, List<EmployeeAdditionInfo> additions = null)
        {
            return fixture.Server.Employee_Add(new EmployeeInfo { EmployeeCode = Uid("emp-"), EmployeeName = "A", BrchID = brchID, AdditionInfoList = additions });
        }

        [Fact]
        public void Brch_Tree_AddGetAllChildren()
        {
            long root = Brch(0), child = Brch(root), grandChild = Brch(child);
            List<BranchInfo> all;
            fixture.Server.Brch_GetAll(out all);
            Assert.Equal(child, all.Single(b => b.BrchID == grandChild).BrchPID);
            List<long> ids = null;
            Assert.Equal(3, fixture.Server.Brch_GetChildBrchID(root, ref ids, true, null));
            Assert.Equal(new[] { root }, fixture.Server.Brch_GetChildBrchID(root, ref ids, false, null) == 1 ? ids : null);
        }

        [Fact]
        public void Employee_AddGetByIDGetByBrch()
        {
            long root = Brch(0), child = Brch(root);
            long id = Emp(child, new List<EmployeeAdditionInfo> { new EmployeeAdditionInfo { AddDefID = 1, AddValue = "x" } });
            List<EmployeeInfo> list;
            fixture.Server.Employee_GetByID(new List<long> { id }, out list);
            Assert.Equal(child, list.Single().BrchID);
            Assert.Equal(1, fixture.Server.Employee_GetByBrchID(root, true, false, false, out list, null));
            Assert.Equal(0, fixture.Server.Employee_GetByBrchID(root, false, false, false, out list, null));
//            Assert.Equal(0, fixture.Server.Employee_GetByBrchID(root, true, false, false, out list, 12345));
        }
    }
}

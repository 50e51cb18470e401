/*
 * Exercises the branch and employee operations of the remote server through the shared fixture's
 * proxy. Every test builds its own branches and employees with random eight-character names and
 * codes, so tests sharing one database never collide. Brch adds a branch under a given parent and
 * order. Emp stores the server-assigned ID back on the object it sends. Children turns the
 * ref-list call into a return value. Each assertion reads results back through a separate server
 * call rather than trusting the object that was sent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Brilator.KMS.Domain;
using Brilator.KMS.Remoting;
using Xunit;

namespace Att_RemoteServer.Tests
{
    [Collection("Server")]
    public class EmployeeTests
    {
        private readonly IAttServer s;
        /// <summary>
        /// Reused as the out target of list-returning calls inside a test, and every read
        /// overwrites it, so values from an earlier call are never checked.
        /// </summary>
        private List<EmployeeInfo> list;

        public EmployeeTests(ServerFixture fixture)
        {
            s = fixture.Server;
        }

        /// <summary>
        /// Keeps the first eight characters of a dashless GUID: a GUID beginning 3f2a9c1b-... gives
        /// "3f2a9c1b". That is short, yet distinct from run to run.
        /// </summary>
        private static string Uid() => Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Tests pass 0 as the parent for the root of each tree. The order sets a branch's position
        /// among its siblings, and that order is checked after moves.
        /// </summary>
        private long Brch(long pid, short order = 0) => s.Brch_Add(new BranchInfo { BrchPID = pid, BrchName = Uid(), BrchOrder = order });

        private EmployeeInfo Emp(long brchID)
        {
            EmployeeInfo e = new EmployeeInfo { EmployeeCode = Uid(), BrchID = brchID };
            e.EmployeeID = s.Employee_Add(e);
            return e;
        }

        /// <summary>
        /// Starts from a null list that the server fills by ref. The optional admin ID limits the
        /// result to that admin's branches, as the admin test shows.
        /// </summary>
        private List<long> Children(long brchID, bool withSub, int? adminID = null)
        {
            List<long> ids = null;
            s.Brch_GetChildBrchID(brchID, ref ids, withSub, adminID);
            return ids;
        }

        [Fact]
        public void Brch_Tree_BuildMoveRenameQuery()
        {
            long root = Brch(0), a = Brch(root, 0), b = Brch(root, 1), c = Brch(root, 2);
            // With sub-branches the list holds the root and then its children in order, and
            // without them only the root. The start branch is always included.
            Assert.Equal(new[] { root, a, b, c }, Children(root, true));
            Assert.Equal(new[] { root }, Children(root, false));
            // Moves a from root to c. The remaining children are renumbered, so b and c end at
            // orders 0 and 1, closing the gap a left at 0.
            s.Brch_ModifyBrchPID(a, c, 0, root, 0);
            List<BranchInfo> all;
            s.Brch_GetAll(out all);
            Assert.Equal(new[] { b + ":0", c + ":1" }, all.Where(x => x.BrchPID == root).Select(x => x.BrchID + ":" + x.BrchOrder));
            Assert.Equal(c, all.Single(x => x.BrchID == a).BrchPID);
            string name = all.Single(x => x.BrchID == b).BrchName, taken = name;
            // b's name is already taken under root, so the server appends "(1)". Given "abc", it
            // returns "abc(1)".
            s.Brch_GetUniqueBrchName(ref name, root);
            Assert.Equal(taken + "(1)", name);
            s.Brch_Modify(new BranchInfo { BrchID = b, BrchPID = root, BrchName = name });
            Assert.Equal(name, s.GetBranchInfoList_ByBranchIDList(new List<long> { b }).Single().BrchName);
        }

        [Fact]
        public void Brch_ModifyBrchPID_UnderItselfOrItsChild_ChangesNothing()
        {
            long root = Brch(0), a = Brch(root), b = Brch(a);
            // Moving root under its own child, and moving a under itself, each return 0. Adding
            // the two return values checks both at once, and the tree below is unchanged.
            Assert.Equal(0, s.Brch_ModifyBrchPID(root, a, 0, 0, 0) + s.Brch_ModifyBrchPID(a, a, 0, root, 0));
            Assert.Equal(new[] { root, a, b }, Children(root, true));
        }

        [Fact]
        public void Employee_Modify_ReadWithoutHdcpAndPhoto_KeepsThem()
        {
            long brch = Brch(0);
            s.Employee_Add(new EmployeeInfo { EmployeeCode = Uid(), BrchID = brch, Hdcp = new byte[] { 1 }, Photo = new byte[] { 2 } });
            // Both byte-array flags are false, so list[0] comes back without Hdcp or Photo.
            // Writing it back must not clear the stored bytes, and the second read with both flags
            // true checks this by joining them to {1, 2}.
            s.Employee_GetByBrchID(brch, false, false, false, out list, null);
            s.Employee_Modify(list[0]);
            s.Employee_GetByBrchID(brch, false, true, true, out list, null);
            Assert.Equal(new byte[] { 1, 2 }, list[0].Hdcp.Concat(list[0].Photo));
        }

        [Fact]
        public void Brch_RemoveByID_KeepsEmployeesInRecycleOrDeletesThem()
        {
            long root = Brch(0);
            EmployeeInfo kept = Emp(Brch(root));
            // Removing with false returns 2, for the root and its one child branch. The employee
            // survives and is found only when the lookup's last flag is true.
            Assert.Equal(2, s.Brch_RemoveByID(root, false));
            Assert.Equal(1, s.Employee_GetByEmployCode(kept.EmployeeCode, out list, true));
            Assert.Equal(0, s.Employee_GetByEmployCode(kept.EmployeeCode, out list, false));
            root = Brch(0);
            EmployeeInfo deleted = Emp(Brch(root));
            // With true the employee goes with the branches, so a lookup by its ID finds none.
            s.Brch_RemoveByID(root, true);
            Assert.Equal(0, s.Employee_GetByID(new List<long> { deleted.EmployeeID }, out list));
        }

        [Fact]
        public void Employee_ExtraFieldsModifyQueryUniqueCodeDelete()
        {
            long root = Brch(0), other = Brch(0);
            EmployeeInfo e = Emp(root);
            long def = s.Employee_Addition_Add(new EmployeeAdditionDef { AddDefName = Uid() });
            // Employee_Modify stores the new name together with the extra-field value attached
            // here.
            e.AdditionInfoList = new List<EmployeeAdditionInfo> { new EmployeeAdditionInfo { AddDefID = def, AddValue = "x" } };
            e.EmployeeName = "Bob";
            s.Employee_Modify(e);
            Assert.Equal("x", s.Employee_GetAdditionInfoList(e.EmployeeID).Single().AddValue);
            // The string is appended to the branch query as a raw SQL condition, which is why it
            // starts with " and ".
            Assert.Equal(1, s.Employee_GetByStr(" and EMPLOYEENAME = 'Bob'", out list, root, null));
            string code = e.EmployeeCode;
            // Passing the employee's own ID lets its current code count as free, so the code comes
            // back unchanged. With null the code counts as taken and gains "(1)".
            s.Employee_GetUniqueEmployeeCode(ref code, e.EmployeeID);
            Assert.Equal(e.EmployeeCode, code);
            s.Employee_GetUniqueEmployeeCode(ref code, null);
            Assert.Equal(e.EmployeeCode + "(1)", code);
            // Employee IDs travel as a string. The delete below takes a comma-terminated list,
            // such as "42,".
            s.Employee_modify_brch_by_employeeIDs(other, e.EmployeeID.ToString());
            List<EmployeeShortInfo> shorts;
            Assert.Equal(1, s.EmployeeShortInfo_GetByBrch(other, null, out shorts, null));
            Assert.Equal(1, s.Employee_delete_by_employeeIDs(e.EmployeeID + ","));
            // Deleting the employee also removes its extra-field values.
            Assert.Empty(s.Employee_GetAdditionInfoList(e.EmployeeID));
        }

        [Fact]
        public void Admin_LimitedToOneBrch_SeesOnlyItsEmployees()
        {
            long root = Brch(0), a = Brch(root);
            long seen = Emp(a).EmployeeID;
            Emp(Brch(root));
            // The admin is granted only branch a.
            int admin = s.Admin_Add(new AdminInfo { AdminName = Uid(), BrchIDList = new List<long> { a } });
            // The same root query with sub-branches returns only a's employee for this admin. With
            // no admin it returns both employees.
            s.Employee_GetByBrchID(root, true, false, false, out list, admin);
            Assert.Equal(new[] { seen }, list.Select(x => x.EmployeeID));
            Assert.Equal(2, s.Employee_GetByBrchID(root, true, false, false, out list, null));
            s.Admin_ModifyBranchPrivilege(new AdminInfo { AdminID = admin, BrchIDList = new List<long>() });
            // With an empty privilege list the admin sees no branch at all, not even the root.
            Assert.Empty(Children(root, true, admin));
            Assert.Equal(1, s.Admin_RemoveByID(admin));
        }

        [Fact]
        public void Employee_ImportList_ToShift_UpdatesExistingAddsNewPutsOnBrchShift()
        {
            long brch = Brch(0);
            EmployeeInfo old = Emp(brch);
            DataTable dt;
            // Inserts a branch arrangement directly by SQL, so the branch has a shift to place
            // imported employees on.
            s.DataTable_GetBySql("INSERT INTO ARRANGEBRCH (BRCHID, SHIFTID, SHIFTTYPE) VALUES (" + brch + ", 7, 0) RETURNING ARRID", out dt);
            old.EmployeeName = "New";
            // Import returns 2, for one updated employee and one new employee. The existing
            // employee is updated in place, so the branch ends with two employees and not three.
            Assert.Equal(2, s.Employee_ImportList_ToShift(new List<EmployeeInfo> { old, new EmployeeInfo { EmployeeCode = Uid(), BrchID = brch } }, null));
            s.Employee_GetByBrchID(brch, false, false, false, out list, null);
            Assert.Equal(new[] { "New", null }, list.OrderBy(x => x.EmployeeID).Select(x => x.EmployeeName));
            // Both employees, the updated one and the new one, now have a row in ARRANGE, counted
            // through a join on their branch.
            Assert.Equal(2, s.DataTable_GetBySql("SELECT * FROM ARRANGE A JOIN EMPLOYEE E ON E.EMPLOYEEID = A.EMPLOYEEID WHERE E.BRCHID = " + brch, out dt));
        }
    }
}

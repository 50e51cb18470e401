/*
 * Manages departments as a tree in BRANCH, employees with their extra attribute values, default
 * arrangements for new people, and admins with their department, module and device rights. BrchIDs
 * computes department scope in memory by walking BRCHPID links down from a department, and can
 * narrow it to what an admin may manage. Most employee queries feed that ID set into IN @ids.
 * Removing a department either deletes its people or moves them to a recycle department, which is
 * found or created on demand. Multi-step writes run through InTx, and write methods called from
 * other write methods join the caller's transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using Brilator.KMS.Domain;
using Brilator.KMS.Remoting;

namespace Brilator.KMS.DAO.DBAccess
{
    public class EmployeeDao : DaoBase, IEmployeeDao
    {
        /// <summary>
        /// 回收站部门的名称：删除部门而不删人员时，人员移到这里
        /// </summary>
        private const string RecycleBrchName = "回收站";
        private const string EmpSelect = "SELECT E.EMPLOYEEID, E.EMPLOYEECODE, E.EMPLOYEENAME, E.BRCHID, E.CARDNO, (SELECT B.BRCHNAME FROM BRANCH B WHERE B.BRCHID = E.BRCHID) AS BRCHNAME";
        private const string BrchSelect = "SELECT * FROM BRANCH ";
        private const string BrchOrder = " ORDER BY BRCHPID, BRCHORDER";
        /// <summary>
        /// Ends in WHERE, so callers append their own condition.
        /// </summary>
        private const string ShortSelect = "SELECT EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME, BRCHID FROM EMPLOYEE WHERE ";

        public EmployeeDao(IExecuteSql conn) : base(conn)
        {
        }

        #region 共用
        /// <summary>
        /// 逗号分隔的 ID 串
        /// </summary>
        private static List<long> IDs(string ids)
        {
            // "1,,2," gives [1, 2]. An empty string gives an empty list, and a non-numeric entry
            // makes long.Parse throw.
            return ids.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToList();
        }

        /// <summary>
        /// 名称已被占用时依次加 (1)、(2)……；sql 以 @name、@id 取可能冲突的名称
        /// </summary>
        private long Unique(ref string name, string sql, long id)
        {
            // The query returns every name that starts with the base name; the set then tests
            // exact matches.
            HashSet<string> taken = new HashSet<string>(Query<string>(sql, new { name, id }));
            int i = 0;
            string ret = name;
            // For example, "Sales" with "Sales" and "Sales(1)" taken becomes "Sales(2)" and 2 is
            // returned; 0 means the name was free.
            while (taken.Contains(ret))
                ret = name + "(" + ++i + ")";
            name = ret;
            return i;
        }

        /// <summary>
        /// 部门及（withSubBrch 时）其所有下级部门；给出管理员时只留其可管理的部门
        /// </summary>
        private List<long> BrchIDs(long brchID, bool withSubBrch, int? adminID)
        {
            List<BranchInfo> all = Query<BranchInfo>("SELECT BRCHID, BRCHPID FROM BRANCH" + BrchOrder);
            List<long> ids = new List<long> { brchID };
            // Breadth-first walk. The list grows while it is read, so the loop ends once a level
            // adds no children. For example, 1 with children 2 and 3, and 4 under 2, gives [1, 2,
            // 3, 4].
            for (int i = 0; withSubBrch && i < ids.Count; i++)
                ids.AddRange(all.Where(b => b.BrchPID == ids[i]).Select(b => b.BrchID));
            if (adminID != null)
                ids = ids.Intersect(Query<long>("SELECT BRCHID FROM ADMINBRANCH WHERE ADMINID = @adminID", new { adminID })).ToList();
            return ids;
        }

        private long RecycleBrchID()
        {
            // Looks for the recycle department only among top-level departments (BRCHPID 0). When
            // it is missing, it is created with the other BranchInfo fields at their defaults.
            return Scalar<long?>("SELECT FIRST 1 BRCHID FROM BRANCH WHERE BRCHPID = 0 AND BRCHNAME = @RecycleBrchName", new { RecycleBrchName }) ?? Brch_Add(new BranchInfo { BrchName = RecycleBrchName });
        }

        /// <summary>
        /// 删除人员及其附加属性值；where 针对 EMPLOYEE 表
        /// </summary>
        private long DeleteEmployees(string where, object param)
        {
            // Attribute values go first because the subquery needs the EMPLOYEE rows to still be
            // present to find them.
            Execute("DELETE FROM EMPLOYEEADDITION WHERE EMPLOYEEID IN (SELECT EMPLOYEEID FROM EMPLOYEE WHERE " + where + ")", param);
            return Execute("DELETE FROM EMPLOYEE WHERE " + where, param);
        }

        private List<EmployeeInfo> Employees(string where, object param, bool containHdcp = true, bool containPhoto = true)
        {
            // where must begin with WHERE. HDCP and PHOTO are selected only on request, so list
            // queries can skip them.
            return Query<EmployeeInfo>(EmpSelect + (containHdcp ? ", E.HDCP" : "") + (containPhoto ? ", E.PHOTO" : "") + " FROM EMPLOYEE E " + where + " ORDER BY E.EMPLOYEECODE", param);
        }
        #endregion

        #region 部门
        public long Brch_Add(BranchInfo brchObj)
        {
            // Returns the new BRCHID.
            return Scalar<long>("INSERT INTO BRANCH (BRCHPID, BRCHNAME, BRCHORDER) VALUES (@BrchPID, @BrchName, @BrchOrder) RETURNING BRCHID", brchObj);
        }

        public long Brch_GetAll(out List<BranchInfo> brchList)
        {
            brchList = Query<BranchInfo>(BrchSelect + BrchOrder);
            return brchList.Count;
        }

        //获得某部门下的所有子部门列表
        public long Brch_GetChildBrchID(long brchID, ref List<long> brchIDList, bool withSubBrch, int? onlineUserAdminID)
        {
            // The incoming list is replaced, not extended.
            brchIDList = BrchIDs(brchID, withSubBrch, onlineUserAdminID);
            return brchIDList.Count;
        }

        /// <summary>
        /// 删除部门及其下级部门；不删人员时人员移到回收站部门
        /// </summary>
        public long Brch_RemoveByID(long brchID, bool isDeleteEmployee)
        {
            return InTx(() =>
            {
                // The whole subtree is removed, without admin filtering; every statement below
                // uses the same wrapped ID list.
                List<long> ids = In(BrchIDs(brchID, true, null));
                if (isDeleteEmployee)
                    DeleteEmployees("BRCHID IN @ids", new { ids });
                else
                    Execute("UPDATE EMPLOYEE SET BRCHID = @recycle WHERE BRCHID IN @ids", new { recycle = RecycleBrchID(), ids });
                // Admin rights on the removed departments are dropped, so no ADMINBRANCH rows
                // point at them.
                Execute("DELETE FROM ADMINBRANCH WHERE BRCHID IN @ids", new { ids });
                // Returns the number of departments removed.
                return Execute("DELETE FROM BRANCH WHERE BRCHID IN @ids", new { ids });
            });
        }

        public long Brch_Modify(BranchInfo brchObj)
        {
            // All columns are overwritten; moving between parents with order bookkeeping is done
            // by Brch_ModifyBrchPID.
            return Execute("UPDATE BRANCH SET BRCHPID = @BrchPID, BRCHNAME = @BrchName, BRCHORDER = @BrchOrder WHERE BRCHID = @BrchID", brchObj);
        }

        /// <summary>
        /// 移到新上级部门的 newOrder 处，原上级部门下其后的部门前移
        /// </summary>
        public long Brch_ModifyBrchPID(long brchID, long newPID, short newOrder, long oldPID, long oldOrder)
        {
            // Moving a department under itself or any of its descendants would form a cycle, so
            // the move is refused with 0 and nothing changes.
            if (BrchIDs(brchID, true, null).Contains(newPID)) return 0;
            var p = new { brchID, newPID, newOrder, oldPID, oldOrder };
            return InTx(() =>
            {
                // Closes the gap under the old parent: with oldOrder 2, siblings 3 and 4 become 2
                // and 3.
                Execute("UPDATE BRANCH SET BRCHORDER = BRCHORDER - 1 WHERE BRCHPID = @oldPID AND BRCHORDER > @oldOrder", p);
                // Opens a slot under the new parent: siblings from newOrder upward move up by one.
                // The moved department is excluded because it may already sit under newPID.
                Execute("UPDATE BRANCH SET BRCHORDER = BRCHORDER + 1 WHERE BRCHPID = @newPID AND BRCHORDER >= @newOrder AND BRCHID <> @brchID", p);
                return Execute("UPDATE BRANCH SET BRCHPID = @newPID, BRCHORDER = @newOrder WHERE BRCHID = @brchID", p);
            });
        }

        public long Brch_GetUniqueBrchName(ref string brchName, long fatherBrchID)
        {
            // Only siblings under fatherBrchID count as conflicts.
            return Unique(ref brchName, "SELECT BRCHNAME FROM BRANCH WHERE BRCHPID = @id AND BRCHNAME STARTING WITH @name", fatherBrchID);
        }

        //获得指定部门ID集的所有部门信息
        public long Brch_GetBrchInfo(List<long> brchIDList, out List<BranchInfo> brchObjList)
        {
            brchObjList = GetBranchInfoList_ByBranchIDList(brchIDList);
            return brchObjList.Count;
        }

        public List<BranchInfo> GetBranchInfoList_ByBranchIDList(List<long> branchIDList)
        {
            // Results are ordered by parent, then BRCHORDER; an empty list returns nothing.
            return Query<BranchInfo>(BrchSelect + "WHERE BRCHID IN @ids" + BrchOrder, new { ids = In(branchIDList) });
        }
        #endregion

        #region 人员
        public long Employee_Add(EmployeeInfo employee)
        {
            return InTx(() =>
            {
                // RETURNING gives the new EMPLOYEEID, which the attribute rows need.
                long id = Scalar<long>("INSERT INTO EMPLOYEE (EMPLOYEECODE, EMPLOYEENAME, BRCHID, CARDNO, HDCP, PHOTO) VALUES (@EmployeeCode, @EmployeeName, @BrchID, @CardNo, @Hdcp, @Photo) RETURNING EMPLOYEEID", employee);
                SaveAdditions(id, employee.AdditionInfoList);
                return id;
            });
        }

        /// <summary>
        /// 以 AdditionInfoList 替换人员的附加属性值（为 null 时不动）
        /// </summary>
        private void SaveAdditions(long id, List<EmployeeAdditionInfo> list)
        {
            // null leaves the existing values untouched, while an empty list deletes them all.
            if (list == null)
                return;
            Execute("DELETE FROM EMPLOYEEADDITION WHERE EMPLOYEEID = @id", new { id });
            // Dapper inserts one row per attribute, pairing each with the employee ID.
            Execute("INSERT INTO EMPLOYEEADDITION (EMPLOYEEID, ADDDEFID, ADDVALUE) VALUES (@id, @AddDefID, @AddValue)", list.Select(a => new { id, a.AddDefID, a.AddValue }));
        }

        public long Employee_GetByID(List<long> empList, out List<EmployeeInfo> employeeList)
        {
            employeeList = Employees("WHERE E.EMPLOYEEID IN @ids", new { ids = In(empList) });
            return employeeList.Count;
        }

        public long Employee_GetByBrchID(long brchID, bool withSubBrch, bool containHdcp, bool containPhoto, out List<EmployeeInfo> listEmployee,int? onlineUserAdminID)
        {
            // HDCP and PHOTO load only when asked; the department set follows withSubBrch and the
            // admin's rights.
            listEmployee = Employees("WHERE E.BRCHID IN @ids", new { ids = In(BrchIDs(brchID, withSubBrch, onlineUserAdminID)) }, containHdcp, containPhoto);
            return listEmployee.Count;
        }
        public long Employee_AddList(List<EmployeeInfo> listEmployee)
        {
            return InTx(() =>
            {
                // Each Employee_Add joins this transaction, so either all people are committed or
                // none are.
                listEmployee.ForEach(e => Employee_Add(e));
                return listEmployee.Count;
            });
        }

        /// <summary>
        /// 批量导入：按人员编号，已有的修改，没有的新增
        /// </summary>
        public long Employee_ImportList(List<EmployeeInfo> listEmployee, OperationProgress2Message funcProgress)
        {
            return Import(listEmployee, funcProgress).Count;
        }

        /// <summary>
        /// 导入并返回各人员的 ID
        /// </summary>
        private List<long> Import(List<EmployeeInfo> listEmployee, OperationProgress2Message funcProgress)
        {
            return InTx(() =>
            {
                List<long> ids = new List<long>();
                foreach (EmployeeInfo e in listEmployee)
                {
                    // People are matched by employee code alone.
                    long? id = Scalar<long?>("SELECT EMPLOYEEID FROM EMPLOYEE WHERE EMPLOYEECODE = @EmployeeCode", e);
                    if (id == null)
                        id = Employee_Add(e);
                    else
                    {
                        // The ID is written back into the caller's object so that Employee_Modify
                        // updates the existing row.
                        e.EmployeeID = id.Value;
                        Employee_Modify(e);
                    }
                    ids.Add(id.Value);
                    // Reports the done count, the total and the current code after each person; a
                    // null callback is skipped.
                    funcProgress?.Invoke(ids.Count, listEmployee.Count, e.EmployeeCode);
                }
                // Everything runs in one transaction, so a failure part way commits none of the
                // list.
                return ids;
            });
        }

        public long Employee_Modify(EmployeeInfo employee)
        {
            return InTx(() =>
            {
                // Attribute values are replaced before the row itself, both in this transaction.
                SaveAdditions(employee.EmployeeID, employee.AdditionInfoList);
                // COALESCE keeps the stored HDCP and PHOTO when the object carries null, for
                // example when it was loaded without them.
                return Execute("UPDATE EMPLOYEE SET EMPLOYEECODE = @EmployeeCode, EMPLOYEENAME = @EmployeeName, BRCHID = @BrchID, CARDNO = @CardNo, HDCP = COALESCE(@Hdcp, HDCP), PHOTO = COALESCE(@Photo, PHOTO) WHERE EMPLOYEEID = @EmployeeID", employee);
            });
        }

        public long Employee_modify_brch_by_employeeIDs(long new_brchID, string listEmployeeIDs)
        {
            // A single statement, so no transaction is opened; the IDs come from the
            // comma-separated string.
            return Execute("UPDATE EMPLOYEE SET BRCHID = @new_brchID WHERE EMPLOYEEID IN @ids", new { new_brchID, ids = In(IDs(listEmployeeIDs)) });
        }

        public long Employee_delete_by_employeeIDs(string listEmployeeIDs)
        {
            // Returns the number of EMPLOYEE rows deleted; their attribute values are removed with
            // them.
            return InTx(() => DeleteEmployees("EMPLOYEEID IN @ids", new { ids = In(IDs(listEmployeeIDs)) }));
        }

        public long EmployeeShort_GetByListID(List<long> employeeIDList, out List<EmployeeShortInfo> employeeShortList)
        {
            employeeShortList = Query<EmployeeShortInfo>(ShortSelect + "EMPLOYEEID IN @ids ORDER BY EMPLOYEECODE", new { ids = In(employeeIDList) });
            return employeeShortList.Count;
        }

        /// <summary>
        /// 部门（含下级部门）中编号以 empCode 开头的人员
        /// </summary>
        public long EmployeeShortInfo_GetByBrch(long brchID, string empCode, out List<EmployeeShortInfo> employeeShortInfoList, int? onlineAdminID)
        {
            // A null code becomes empty, and STARTING WITH an empty string matches every code in
            // the departments.
            employeeShortInfoList = Query<EmployeeShortInfo>(ShortSelect + "BRCHID IN @ids AND EMPLOYEECODE STARTING WITH @empCode ORDER BY EMPLOYEECODE", new { ids = In(BrchIDs(brchID, true, onlineAdminID)), empCode = empCode ?? "" });
            return employeeShortInfoList.Count;
        }

        public long Employee_GetUniqueEmployeeCode(ref string employeeCode, long? employeeID)
        {
            // employeeID excludes the person's own code; null is passed as 0.
            return Unique(ref employeeCode, "SELECT EMPLOYEECODE FROM EMPLOYEE WHERE EMPLOYEECODE STARTING WITH @name AND EMPLOYEEID <> @id", employeeID ?? 0);
        }

        public List<EmployeeInfo> GetEmployeeInfoList_ByEmployeeIDList(List<long> employeeIDList)
        {
            List<EmployeeInfo> list;
            Employee_GetByID(employeeIDList, out list);
            return list;
        }

        public long Employee_GetByStr(string condition, out List<EmployeeInfo> listEmployee, long brchID,int? onlineAdminID)
        {
            // Loads neither HDCP nor PHOTO.
            return Employee_GetByStr(condition, false, false, out listEmployee, brchID, onlineAdminID);
        }

        /// <summary>
        /// 部门（含下级部门）中符合条件的人员；condition 是客户端给的 SQL（如 " and EMPLOYEENAME like 'A%'"），原样接在后面
        /// </summary>
        public long Employee_GetByStr(string condition, bool containHdcp, bool containPhoto, out List<EmployeeInfo> listEmployee, long brchID,int? onlineAdminID)
        {
            listEmployee = Employees("WHERE E.BRCHID IN @ids " + condition, new { ids = In(BrchIDs(brchID, true, onlineAdminID)) }, containHdcp, containPhoto);
            return listEmployee.Count;
        }

        /// <summary>
        /// isRecycle_Brch：只在回收站部门中找，否则只在回收站以外找
        /// </summary>
        public long Employee_GetByEmployCode(string employCode, out List<EmployeeInfo> listEmployee, bool isRecycle_Brch)
        {
            // RecycleBrchID runs even when isRecycle_Brch is false, and it can create the recycle
            // department.
            listEmployee = Employees("WHERE E.EMPLOYEECODE = @employCode AND E.BRCHID " + (isRecycle_Brch ? "=" : "<>") + " @recycle", new { employCode, recycle = RecycleBrchID() });
            return listEmployee.Count;
        }
        #endregion

        #region 对接MLS
        public long Employee_Add_ToShift(EmployeeInfo employee)
        {
            return InTx(() =>
            {
                // Adding and arranging share one transaction, so the person is not committed if
                // arranging fails.
                long id = Employee_Add(employee);
                AddEmployeeToShift(id);
                return id;
            });
        }

        public long Employee_ImportList_ToShift(List<EmployeeInfo> listEmployee, OperationProgress2Message funcProgress)
        {
            return InTx(() =>
            {
                List<long> ids = Import(listEmployee, funcProgress);
                // Runs for every imported person, existing or new; AddEmployeeToShift leaves
                // people who already have arrangements alone.
                ids.ForEach(id => AddEmployeeToShift(id));
                return ids.Count;
            });
        }

        /// <summary>
        /// 没有排班的人员，按其部门的班次排班（从今天到 9999-12-31）
        /// </summary>
        public long AddEmployeeToShift(long employeeID)
        {
            // Inserts at most one row: FIRST 1 picks a single department arrangement, and NOT
            // EXISTS skips anyone with any ARRANGE row, so the result is 1 or 0.
            return Execute("INSERT INTO ARRANGE (EMPLOYEEID, SHIFTID, SHIFTTYPE, BEGINDATE, ENDDATE) SELECT FIRST 1 E.EMPLOYEEID, A.SHIFTID, A.SHIFTTYPE, CURRENT_DATE, DATE '9999-12-31' FROM EMPLOYEE E JOIN ARRANGEBRCH A ON A.BRCHID = E.BRCHID WHERE E.EMPLOYEEID = @employeeID AND NOT EXISTS (SELECT 1 FROM ARRANGE R WHERE R.EMPLOYEEID = E.EMPLOYEEID)", new { employeeID });
        }
        #endregion

        #region 人员附加属性
        public long Employee_Addition_Add(EmployeeAdditionDef addDef)
        {
            // Returns the new ADDDEFID.
            return Scalar<long>("INSERT INTO EMPLOYEEADDITIONDEF (ADDDEFNAME) VALUES (@AddDefName) RETURNING ADDDEFID", addDef);
        }

        public long Employee_Addition_Modify(EmployeeAdditionDef addDef)
        {
            return Execute("UPDATE EMPLOYEEADDITIONDEF SET ADDDEFNAME = @AddDefName WHERE ADDDEFID = @AddDefID", addDef);
        }

        public long Employee_Addition_DeleteByID(long AddDefID)
        {
            return InTx(() =>
            {
                // Values that use the definition are removed before the definition itself.
                Execute("DELETE FROM EMPLOYEEADDITION WHERE ADDDEFID = @AddDefID", new { AddDefID });
                return Execute("DELETE FROM EMPLOYEEADDITIONDEF WHERE ADDDEFID = @AddDefID", new { AddDefID });
            });
        }

        public long Employee_Addition_GetAll(out List<EmployeeAdditionDef> listAddDef)
        {
            listAddDef = Query<EmployeeAdditionDef>("SELECT * FROM EMPLOYEEADDITIONDEF ORDER BY ADDDEFID");
            return listAddDef.Count;
        }

        public List<EmployeeAdditionInfo> Employee_GetAdditionInfoList(long employeeid)
        {
            // Joins the definitions to supply each value's name.
            return Query<EmployeeAdditionInfo>("SELECT A.EMPLOYEEID, A.ADDDEFID, D.ADDDEFNAME, A.ADDVALUE FROM EMPLOYEEADDITION A JOIN EMPLOYEEADDITIONDEF D ON D.ADDDEFID = A.ADDDEFID WHERE A.EMPLOYEEID = @employeeid ORDER BY A.ADDDEFID", new { employeeid });
        }
        #endregion

        #region 管理员
        /// <summary>
        /// 管理员及其可管理的部门
        /// </summary>
        private List<AdminInfo> Admins(string where, object param)
        {
            List<AdminInfo> list = Query<AdminInfo>("SELECT * FROM ADMININFO " + where + " ORDER BY ADMINID", param);
            // One extra query per admin; the AdminInfo itself supplies @AdminID.
            list.ForEach(a => a.BrchIDList = Query<long>("SELECT BRCHID FROM ADMINBRANCH WHERE ADMINID = @AdminID", a));
            return list;
        }

        /// <summary>
        /// 以 ids 替换管理员在 table（ADMINID, col）中的行
        /// </summary>
        private void SetAdminRows(string table, string col, int adminID, List<long> ids)
        {
            InTx(() =>
            {
                // An empty ids list leaves the admin with no rows in that table.
                Execute("DELETE FROM " + table + " WHERE ADMINID = @adminID", new { adminID });
                // Dapper inserts one row per ID.
                return Execute("INSERT INTO " + table + " (ADMINID, " + col + ") VALUES (@adminID, @id)", ids.Select(id => new { adminID, id }));
            });
        }

        public int Admin_Add(AdminInfo AdminObj)
        {
            return InTx(() =>
            {
                // The generated ID is written back into AdminObj before the department rights are
                // saved, because they need it.
                AdminObj.AdminID = (int)Scalar<long>("INSERT INTO ADMININFO (ADMINNAME, PASSWORD) VALUES (@AdminName, @Password) RETURNING ADMINID", AdminObj);
                // A null BrchIDList leaves the new admin with no department rows.
                if (AdminObj.BrchIDList != null)
                    Admin_ModifyBranchPrivilege(AdminObj);
                return AdminObj.AdminID;
            });
        }

        public long Admin_RemoveByID(long AdminID)
        {
            return InTx(() =>
            {
                long ret = 0;
                // Link tables are cleared before ADMININFO; ret ends as the ADMININFO count, 0 or
                // 1.
                foreach (string table in new[] { "ADMINBRANCH", "ADMINMODULE", "ADMINDEVICE", "ADMININFO" })
                    ret = Execute("DELETE FROM " + table + " WHERE ADMINID = @AdminID", new { AdminID });
                return ret;
            });
        }

        public long Admin_Modify(AdminInfo AdminObj)
        {
            // PASSWORD is written exactly as the object holds it.
            return Execute("UPDATE ADMININFO SET ADMINNAME = @AdminName, PASSWORD = @Password WHERE ADMINID = @AdminID", AdminObj);
        }

        /// <summary>
        /// 以 BrchIDList 替换管理员可管理的部门
        /// </summary>
        public void Admin_ModifyBranchPrivilege(AdminInfo AdminObj)
        {
            SetAdminRows("ADMINBRANCH", "BRCHID", AdminObj.AdminID, AdminObj.BrchIDList);
        }

        public long Admin_GetByID(long AdminID, out AdminInfo AdminObj)
        {
            // BrchIDList is filled as well. Returns 1 when found, and 0 with a null object
            // otherwise.
            AdminObj = Admins("WHERE ADMINID = @AdminID", new { AdminID }).FirstOrDefault();
            return AdminObj == null ? 0 : 1;
        }

        public long Admin_GetByAdminName(string adminName, out AdminInfo AdminObj)
        {
            AdminObj = Admins("WHERE ADMINNAME = @adminName", new { adminName }).FirstOrDefault();
            return AdminObj == null ? 0 : 1;
        }

        public long Admin_GetAll(out List<AdminInfo> AdminList)
        {
            AdminList = Admins("", null);
            return AdminList.Count;
        }

        public long Admin_GetUniqueAdminName(ref string adminName, int? adminID)
        {
            // adminID excludes the admin's own name; null is passed as 0.
            return Unique(ref adminName, "SELECT ADMINNAME FROM ADMININFO WHERE ADMINNAME STARTING WITH @name AND ADMINID <> @id", adminID ?? 0);
        }

        public void AddModule_TO_AdminModule(int adminID, string moduleIDs)
        {
            // moduleIDs is a comma-separated list that replaces the admin's modules.
            SetAdminRows("ADMINMODULE", "MODULEID", adminID, IDs(moduleIDs));
        }

        public void AddDevice_TO_AdminDevice(int adminID, string deviceIDs)
        {
            // deviceIDs is a comma-separated list that replaces the admin's device grants, the
            // same grants Dev_GetAll filters on.
            SetAdminRows("ADMINDEVICE", "DEVID", adminID, IDs(deviceIDs));
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dapper;
using Brilator.KMS.Domain;
using Brilator.KMS.Types;
using Brilator.KMS.Types.Arrange;
using Brilator.KMS.Types.Rules;
using Brilator.KMS.Remoting;
using Brilator.KMS.Common.ReportDefine;
using Brilator.KMS.Common.Item;
using Brilator.KMS.Common.Report;
using Brilator.RCS.DBCommon;

namespace Brilator.KMS.DAO.DBAccess
{
    public class EmployeeDao : DaoBase, IEmployeeDao
    {
        /// <summary>
        /// 回收站部门的名称：删除部门而不删人员时，人员移到这里
        /// </summary>
        private const string RecycleBrchName = "回收站";
        private const string EmpSelect = "SELECT E.EMPLOYEEID, E.EMPLOYEECODE, E.EMPLOYEENAME, E.BRCHID, E.CARDNO, (SELECT B.BRCHNAME FROM BRANCH B WHERE B.BRCHID = E.BRCHID) AS BRCHNAME";
        private IDbTransaction tx;

        public EmployeeDao(IExecuteSql conn) : base(conn)
        {
        }

        #region 共用
        // 同名的 DaoBase 方法，带上当前事务（Firebird 在事务中要求命令带事务）
        private new List<T> Query<T>(string sql, object param = null)
        {
            return Db.Query<T>(sql, param, tx).ToList();
        }

        private new long Execute(string sql, object param = null)
        {
            return Db.Execute(sql, param, tx);
        }

        private new T Scalar<T>(string sql, object param = null)
        {
            return Db.ExecuteScalar<T>(sql, param, tx);
        }

        private new long Insert(string sql, object param = null)
        {
            return Scalar<long>(sql, param);
        }

        /// <summary>
        /// 在一个事务中执行（已在事务中则直接执行）
        /// </summary>
        private T InTx<T>(Func<T> work)
        {
            if (tx != null)
                return work();
            using (tx = Db.BeginTransaction())
            {
                T ret = work();
                tx.Commit();
                tx = null;
                return ret;
            }
        }

        /// <summary>
        /// 逗号分隔的 ID 串
        /// </summary>
        private static List<long> IDs(string ids)
        {
            return ids.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToList();
        }

        /// <summary>
        /// 名称已被占用时依次加 (1)、(2)……；sql 以 @name、@id 取可能冲突的名称
        /// </summary>
        private long Unique(ref string name, string sql, long id)
        {
            HashSet<string> taken = new HashSet<string>(Query<string>(sql, new { name, id }));
            int i = 0;
            string ret = name;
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
            List<BranchInfo> all = Query<BranchInfo>("SELECT BRCHID, BRCHPID FROM BRANCH");
            List<long> ids = new List<long> { brchID };
            for (int i = 0; withSubBrch && i < ids.Count; i++)
                ids.AddRange(all.Where(b => b.BrchPID == ids[i]).Select(b => b.BrchID));
            if (adminID != null)
                ids = ids.Intersect(Query<long>("SELECT BRCHID FROM ADMINBRANCH WHERE ADMINID = @adminID", new { adminID })).ToList();
            return ids;
        }

        private List<EmployeeInfo> Employees(string where, object param, bool containHdcp = true, bool containPhoto = true)
        {
            return Query<EmployeeInfo>(EmpSelect + (containHdcp ? ", E.HDCP" : "") + (containPhoto ? ", E.PHOTO" : "") + " FROM EMPLOYEE E " + where + " ORDER BY E.EMPLOYEECODE", param);
        }
        #endregion

        #region 部门
        public long Brch_Add(BranchInfo brchObj)
        {
            return Insert("INSERT INTO BRANCH (BRCHPID, BRCHNAME, BRCHORDER) VALUES (@BrchPID, @BrchName, @BrchOrder) RETURNING BRCHID", brchObj);
        }

        public long Brch_GetAll(out List<BranchInfo> brchList)
        {
            brchList = Query<BranchInfo>("SELECT * FROM BRANCH ORDER BY BRCHPID, BRCHORDER");
            return brchList.Count;
        }

        //获得某部门下的所有子部门列表
        public long Brch_GetChildBrchID(long brchID, ref List<long> brchIDList, bool withSubBrch, int? onlineUserAdminID)
        {
            brchIDList = BrchIDs(brchID, withSubBrch, onlineUserAdminID);
            return brchIDList.Count;
        }
        #endregion

        #region 人员
        public long Employee_Add(EmployeeInfo employee)
        {
            return InTx(() =>
            {
                long id = Insert("INSERT INTO EMPLOYEE (EMPLOYEECODE, EMPLOYEENAME, BRCHID, CARDNO, HDCP, PHOTO) VALUES (@EmployeeCode, @EmployeeName, @BrchID, @CardNo, @Hdcp, @Photo) RETURNING EMPLOYEEID", employee);
                SaveAdditions(id, employee.AdditionInfoList);
                return id;
            });
        }

        /// <summary>
        /// 以 AdditionInfoList 替换人员的附加属性值（为 null 时不动）
        /// </summary>
        private void SaveAdditions(long id, List<EmployeeAdditionInfo> list)
        {
            if (list == null)
                return;
            Execute("DELETE FROM EMPLOYEEADDITION WHERE EMPLOYEEID = @id", new { id });
            Execute("INSERT INTO EMPLOYEEADDITION (EMPLOYEEID, ADDDEFID, ADDVALUE) VALUES (@id, @AddDefID, @AddValue)", list.Select(a => new { id, a.AddDefID, a.AddValue }));
        }

        public long Employee_GetByID(List<long> empList, out List<EmployeeInfo> employeeList)
        {
            employeeList = Employees("WHERE E.EMPLOYEEID IN @empList", new { empList });
            return employeeList.Count;
        }

        public long Employee_GetByBrchID(long brchID, bool withSubBrch, bool containHdcp, bool containPhoto, out List<EmployeeInfo> listEmployee,int? onlineUserAdminID)
        {
            listEmployee = Employees("WHERE E.BRCHID IN @ids", new { ids = BrchIDs(brchID, withSubBrch, onlineUserAdminID) }, containHdcp, containPhoto);
            return listEmployee.Count;
        }
        #endregion

        public long Brch_RemoveByID(long brchID, bool isDeleteEmployee)
        {
            throw new NotImplementedException();
        }

        public long Brch_Modify(BranchInfo brchObj)
        {
            throw new NotImplementedException();
        }

        public long Brch_ModifyBrchPID(long brchID, long newPID, short newOrder, long oldPID, long oldOrder)
        {
            throw new NotImplementedException();
        }

        public long Brch_GetUniqueBrchName(ref string brchName, long fatherBrchID)
        {
            throw new NotImplementedException();
        }

        public long Brch_GetBrchInfo(List<long> brchIDList, out List<BranchInfo> brchObjList)
        {
            throw new NotImplementedException();
        }

        public long EmployeeShortInfo_GetByBrch(long brchID, string empCode, out List<EmployeeShortInfo> employeeShortInfoList, int? onlineAdminID)
        {
            throw new NotImplementedException();
        }

        public List<BranchInfo> GetBranchInfoList_ByBranchIDList(List<long> branchIDList)
        {
            throw new NotImplementedException();
        }

        public long Employee_AddList(List<EmployeeInfo> listEmployee)
        {
            throw new NotImplementedException();
        }

        public long Employee_ImportList(List<EmployeeInfo> listEmployee, OperationProgress2Message funcProgress)
        {
            throw new NotImplementedException();
        }

        public long Employee_Add_ToShift(EmployeeInfo employee)
        {
            throw new NotImplementedException();
        }

        public long Employee_ImportList_ToShift(List<EmployeeInfo> listEmployee, OperationProgress2Message funcProgress)
        {
            throw new NotImplementedException();
        }

        public long AddEmployeeToShift(long employeeID)
        {
            throw new NotImplementedException();
        }

        public long Employee_Modify(EmployeeInfo employee)
        {
            throw new NotImplementedException();
        }

        public long Employee_modify_brch_by_employeeIDs(long new_brchID, string listEmployeeIDs)
        {
            throw new NotImplementedException();
        }

        public long Employee_delete_by_employeeIDs(string listEmployeeIDs)
        {
            throw new NotImplementedException();
        }

        public long EmployeeShort_GetByListID(List<long> employeeIDList, out List<EmployeeShortInfo> employeeShortList)
        {
            throw new NotImplementedException();
        }

        public long Employee_GetUniqueEmployeeCode(ref string employeeCode, long? employeeID)
        {
            throw new NotImplementedException();
        }

        public List<EmployeeInfo> GetEmployeeInfoList_ByEmployeeIDList(List<long> employeeIDList)
        {
            throw new NotImplementedException();
        }

        public long Employee_GetByStr(string condition, out List<EmployeeInfo> listEmployee, long brchID,int? onlineAdminID)
        {
            throw new NotImplementedException();
        }

        public long Employee_GetByStr(string condition, bool containHdcp, bool containPhoto, out List<EmployeeInfo> listEmployee, long brchID,int? onlineAdminID)
        {
            throw new NotImplementedException();
        }

        public long Employee_GetByEmployCode(string employCode, out List<EmployeeInfo> listEmployee, bool isRecycle_Brch)
        {
            throw new NotImplementedException();
        }

        public long Employee_Addition_Add(EmployeeAdditionDef addDef)
        {
            throw new NotImplementedException();
        }

        public long Employee_Addition_Modify(EmployeeAdditionDef addDef)
        {
            throw new NotImplementedException();
        }

        public long Employee_Addition_DeleteByID(long AddDefID)
        {
            throw new NotImplementedException();
        }

        public long Employee_Addition_GetAll(out List<EmployeeAdditionDef> listAddDef)
        {
            throw new NotImplementedException();
        }

        public int Admin_Add(AdminInfo AdminObj)
        {
            throw new NotImplementedException();
        }

        public long Admin_RemoveByID(long AdminID)
        {
            throw new NotImplementedException();
        }

        public long Admin_Modify(AdminInfo AdminObj)
        {
            throw new NotImplementedException();
        }

        public void Admin_ModifyBranchPrivilege(AdminInfo AdminObj)
        {
            throw new NotImplementedException();
        }

        public long Admin_GetByID(long AdminID, out AdminInfo AdminObj)
        {
            throw new NotImplementedException();
        }

        public long Admin_GetByAdminName(string adminName, out AdminInfo AdminObj)
        {
            throw new NotImplementedException();
        }

        public long Admin_GetAll(out List<AdminInfo> AdminList)
        {
            throw new NotImplementedException();
        }

        public long Admin_GetUniqueAdminName(ref string adminName, int? adminID)
        {
            throw new NotImplementedException();
        }

        public void AddModule_TO_AdminModule(int adminID, string moduleIDs)
        {
            throw new NotImplementedException();
        }

        public void AddDevice_TO_AdminDevice(int adminID, string deviceIDs)
        {
            throw new NotImplementedException();
        }

        public List<EmployeeAdditionInfo> Employee_GetAdditionInfoList(long employeeid)
        {
            throw new NotImplementedException();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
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
        public EmployeeDao(IExecuteSql conn) : base(conn)
        {
        }

        public long Brch_Add(BranchInfo brchObj)
        {
            throw new NotImplementedException();
        }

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

        public long Brch_GetAll(out List<BranchInfo> brchList)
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

        public long Brch_GetChildBrchID(long brchID, ref List<long> brchIDList, bool withSubBrch, int? onlineUserAdminID)
        {
            throw new NotImplementedException();
        }

        public long Employee_Add(EmployeeInfo employee)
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

        public long Employee_GetByID(List<long> empList, out List<EmployeeInfo> employeeList)
        {
            throw new NotImplementedException();
        }

        public long EmployeeShort_GetByListID(List<long> employeeIDList, out List<EmployeeShortInfo> employeeShortList)
        {
            throw new NotImplementedException();
        }

        public long Employee_GetByBrchID(long brchID, bool withSubBrch, bool containHdcp, bool containPhoto, out List<EmployeeInfo> listEmployee,int? onlineUserAdminID)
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

/*
 * Covers branches, employees, their extra fields and administrators. Most members return a long
 * and hand data back through out or ref parameters, while a few return lists directly or return
 * nothing. The import members take an OperationProgress2Message argument from the remoting layer.
 */
using System.Collections.Generic;
using Brilator.KMS.Domain;
using Brilator.KMS.Remoting;

namespace Brilator.KMS.DAO
{
    public interface IEmployeeDao
    {
        long Brch_Add(BranchInfo brchObj);
        long Brch_RemoveByID(long brchID, bool isDeleteEmployee);
        long Brch_Modify(BranchInfo brchObj);
        /// <summary>
        /// Takes both the new and the old parent and order. newOrder is a short, like
        /// BranchInfo.BrchOrder, while oldOrder is declared long.
        /// </summary>
        long Brch_ModifyBrchPID(long brchID, long newPID, short newOrder, long oldPID, long oldOrder);
        long Brch_GetAll(out List<BranchInfo> brchList);
        /// <summary>
        /// brchName is passed by ref, so the implementation can hand back a different name from the
        /// one given. Callers must read the variable again after the call.
        /// </summary>
        long Brch_GetUniqueBrchName(ref string brchName, long fatherBrchID);
        long Brch_GetBrchInfo(List<long> brchIDList, out List<BranchInfo> brchObjList);
        long EmployeeShortInfo_GetByBrch(long brchID, string empCode, out List<EmployeeShortInfo> employeeShortInfoList, int? onlineAdminID);
        List<BranchInfo> GetBranchInfoList_ByBranchIDList(List<long> branchIDList);
        /// <summary>
        /// brchIDList is passed by ref, so the caller supplies a list and may get it back filled or
        /// pointing to a new list.
        /// </summary>
        long Brch_GetChildBrchID(long brchID, ref List<long> brchIDList, bool withSubBrch, int? onlineUserAdminID);
        long Employee_Add(EmployeeInfo employee);
        long Employee_AddList(List<EmployeeInfo> listEmployee);
        long Employee_ImportList(List<EmployeeInfo> listEmployee, OperationProgress2Message funcProgress);
        long Employee_Add_ToShift(EmployeeInfo employee);
        long Employee_ImportList_ToShift(List<EmployeeInfo> listEmployee, OperationProgress2Message funcProgress);
        long AddEmployeeToShift(long employeeID);
        long Employee_Modify(EmployeeInfo employee);
        /// <summary>
        /// Employee IDs arrive packed in one string rather than a list, as they do in
        /// Employee_delete_by_employeeIDs.
        /// </summary>
        long Employee_modify_brch_by_employeeIDs(long new_brchID, string listEmployeeIDs);
        long Employee_delete_by_employeeIDs(string listEmployeeIDs);
        long Employee_GetByID(List<long> empList, out List<EmployeeInfo> employeeList);
        long EmployeeShort_GetByListID(List<long> employeeIDList, out List<EmployeeShortInfo> employeeShortList);
        long Employee_GetByBrchID(long brchID, bool withSubBrch, bool containHdcp, bool containPhoto, out List<EmployeeInfo> listEmployee,int? onlineUserAdminID);
        /// <summary>
        /// Like the other unique-name members, the code travels by ref. employeeID is nullable, so
        /// the call can be made without an employee.
        /// </summary>
        long Employee_GetUniqueEmployeeCode(ref string employeeCode, long? employeeID);
        List<EmployeeInfo> GetEmployeeInfoList_ByEmployeeIDList(List<long> employeeIDList);
        long Employee_GetByStr(string condition, out List<EmployeeInfo> listEmployee, long brchID,int? onlineAdminID);
        long Employee_GetByStr(string condition, bool containHdcp, bool containPhoto, out List<EmployeeInfo> listEmployee, long brchID,int? onlineAdminID);
        long Employee_GetByEmployCode(string employCode, out List<EmployeeInfo> listEmployee, bool isRecycle_Brch);
        long Employee_Addition_Add(EmployeeAdditionDef addDef);
        long Employee_Addition_Modify(EmployeeAdditionDef addDef);
        long Employee_Addition_DeleteByID(long AddDefID);
        long Employee_Addition_GetAll(out List<EmployeeAdditionDef> listAddDef);
        /// <summary>
        /// Returns int where its neighbours return long. AdminInfo.AdminID is also an int.
        /// </summary>
        int Admin_Add(AdminInfo AdminObj);
        long Admin_RemoveByID(long AdminID);
        long Admin_Modify(AdminInfo AdminObj);
        void Admin_ModifyBranchPrivilege(AdminInfo AdminObj);
        long Admin_GetByID(long AdminID, out AdminInfo AdminObj);
        long Admin_GetByAdminName(string adminName, out AdminInfo AdminObj);
        long Admin_GetAll(out List<AdminInfo> AdminList);
        long Admin_GetUniqueAdminName(ref string adminName, int? adminID);
        /// <summary>
        /// Module and device IDs are each passed as one string.
        /// </summary>
        void AddModule_TO_AdminModule(int adminID, string moduleIDs);
        void AddDevice_TO_AdminDevice(int adminID, string deviceIDs);
        List<EmployeeAdditionInfo> Employee_GetAdditionInfoList(long employeeid);
    }
}

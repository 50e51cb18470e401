/*
 * Declares the data-access contract for arrangements, branch shift assignments and adjustments
 * over date ranges. Every member returns a long, and anything it reads comes back through out
 * parameters, so callers take rows from those parameters rather than from the return value.
 * IAttServer inherits this interface, so a member added or changed here also changes what the
 * remote server must expose.
 */
using System;
using System.Collections.Generic;
using Brilator.KMS.Domain;
using Brilator.KMS.Types;
using Brilator.KMS.Types.Arrange;

namespace Brilator.KMS.DAO
{
    public interface IArrangeDao
    {
        long Arr_Brch_Add(ArrangeBrch arrObj);
        long Arr_Brch_Remove(ArrangeBrch arrObj);
        long Arr_Brch_RemoveAll();
        /// <summary>
        /// Two overloads share this name and argument list and differ only in the out type: a list
        /// of ArrangeBrch rows or a single ArrangeBrchShift. The compiler picks one by the declared
        /// type of the out variable.
        /// </summary>
        long Arr_Brch_GetByID(long brchID, out List<ArrangeBrch> listArr);
        long Arr_Brch_GetByID(long brchID, out ArrangeBrchShift arrBrch);
        long Arr_GetByEmpIDlist(List<long> empList, DateTime beginDate, DateTime endDate, bool isAllEmp, out List<ArrangeShift> ListArrShift);
        /// <summary>
        /// Unlike the employee-list variant, this one takes a single branch and an employee code,
        /// with a nullable online admin ID as its last argument.
        /// </summary>
        long Arr_GetByBrchIDList(long brchID, string empCode, DateTime beginDate, DateTime endDate, bool isAllEmp, out List<ArrangeShift> ListArrShift, int? onlineUserAdminID);
        long Arr_GetBrchNormalShiftByID(long brchID, out ArrangeBrchShift arrBrch);
        long Arr_Brch_RemoveByID(long brchID);
        long Arr_Add(ArrangeInfo arrObj);
        long Arr_Add(List<ArrangeInfo> listArr);
        long Arr_Remove(List<long> idList);
        long Arr_GetByID(long employeeID, DateTime beginDate, DateTime endDate, out List<ArrangeInfo> listArr);
        long Arr_GetByIDList(List<long> empList, DateTime beginDate, DateTime endDate, out List<ArrangeInfo> listArr);
        /// <summary>
        /// Overloaded: one form takes the IDs packed into a string, the other takes a
        /// List&lt;long&gt; together with a shift ID and a SHIFT_TYPE.
        /// </summary>
        long Arr_Employee_RemoveByID(string strIDList);
        long Arr_Employee_RemoveByID(List<long> empIDList, long shiftID, SHIFT_TYPE shiftType);
        long Arr_EmployeeIsArranged();
        long Arr_EmployeeExchange2Brch();
        long Adjust_Add(List<PeriodBase> adjustObjList, out AddedAdjustReturningInfo addedAdjustReturningInfo);
        long Adjust_Remove(PeriodBase adjustObj);
        long Adjust_GetByID(long employeeID, DateTime beginDate, DateTime endDate, out List<PeriodBase> listAdjust, ADJUSTSOURCE isCheck);
        long Adjust_GetByBrchIDList(long brchID, string empCode, DateTime beginDate, DateTime endDate, out List<PeriodBase> listAdjust, out List<ArrangeShift> ListArrShift, int? onlineUserAdminID);
        long Adjust_GetByEmpIDList(List<long> empList, DateTime beginDate, DateTime endDate, out List<PeriodBase> listAdjust, out List<ArrangeShift> ListArrShift);
        long Arr_Delete_Period_Arrange(List<long> empIDList, DateTime beginDate, DateTime endDate);
        long Arr_Divide_Period_Arrange(List<long> empIDList, DateTime beginDate, DateTime endDate);
        long Adjust_IsAttExists(long employeeID, DateTime beginDT, DateTime endDT);
        long Adjust_GetWebData(List<EmployeeInfo> empInfoList, DateTime beginDate, DateTime endDate, out List<PeriodBase> prdBaseList);
        long Adjust_ModifyOverTimePrdStatus(List<PeriodBase> prdList, OVERTIMESTATUS prdStatus);
        long Adjust_GetEmployeeIDByVacationType(short VacationTypeID, out List<long> employeeIDList);
        long Adjust_SetAdjustSpanMidnightState(SPANMIDNIGHT spanMidnight);
        long InitWebAttType();
        long Arr_Brch_GetByEmpList(List<long> empList, out List<ShiftInfoBase> shiftInfoBase);
    }
}

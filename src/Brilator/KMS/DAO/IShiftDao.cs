/*
 * Covers periods and shifts. A shift is a ShiftInfo, a ShiftInfoSignin or a ShiftInfoSum, chosen
 * by SHIFT_TYPE. Members that accept any kind use ShiftInfoBase. The _Dr members read from a
 * caller-supplied IDataReader instead of fetching by ID.
 */
using System.Collections.Generic;
using System.Data;
using Brilator.KMS.Domain;
using Brilator.KMS.Types;

namespace Brilator.KMS.DAO
{
    public interface IShiftDao
    {
        long Prd_Add(PeriodNormal prdObj);
        long Prd_Add_ToShift(PeriodNormal prdObj);
        long Prd_Modify_ToShift(PeriodNormal prdObj);
        long Prd_RemoveByID(long prdID);
        long Prd_Modify(PeriodNormal prdObj);
        long Prd_GetByID(long prdID, out PeriodNormal prdObj);
        long Prd_GetByName(string prdName, out PeriodNormal prdObj);
        long Prd_GetAll(out List<PeriodNormal> listPrd);
        long Prd_GetUsedShiftByID(long prdID, out List<ShiftInfoBase> listShift);
        long Shift_Add(ShiftInfoBase shiftObj);
        /// <summary>
        /// Both remove members take the type first and the ID second, while Shift_Get_Normal takes
        /// the ID first.
        /// </summary>
        long Shift_RemoveByID(SHIFT_TYPE shiftType, long shiftID);
        long Shift_RemoveArrangeByID(SHIFT_TYPE shiftType, long shiftID);
        long Shift_Modify(ShiftInfoBase shiftObj);
        long Shift_Get_Normal(long shiftID, SHIFT_TYPE shifttype, out ShiftInfo shiftInfo);
        long Shift_Get_Signin(long shiftID, out ShiftInfoSignin shiftInfo);
        long Shift_Get_Sum(long shiftID, out ShiftInfoSum shiftInfo);
        /// <summary>
        /// Both the reader and the result go by ref, so the caller passes an existing ShiftInfo
        /// variable and reads the result from it afterwards.
        /// </summary>
        long Shift_Get_Normal_Dr(ref IDataReader drShift, SHIFT_TYPE shifttype, ref ShiftInfo shiftInfo);
        long Shift_Get_Signin_Dr(ref IDataReader drShift, ref ShiftInfoSignin shiftInfo);
        long Shift_Get_Sum_Dr(ref IDataReader drShift, ref ShiftInfoSum shiftInfo);
        long Shift_GetByID(SHIFT_TYPE shiftType, long shiftID, out ShiftInfoBase shiftObj);
        long Shift_GetByName(string shiftName, out ShiftInfoBase shiftObj);
        long Shift_GetAll(out List<ShiftInfoBase> listShift);
        long Shift_GetAllNormal(out List<ShiftInfoBase> listShift);
        long Shift_GetUsedBrchByID(SHIFT_TYPE shiftType, long shiftID, out List<BranchInfo> listBrch);
        long Shift_GetUsedEmployeeByID(SHIFT_TYPE shiftType, long shiftID, out List<EmployeeInfo> listEmployee);
        long Shift_GetEmployeeByBrchAndShift(long brchID, long shiftID, SHIFT_TYPE shiftType, out List<long> employeeIDList);
        /// <summary>
        /// Use is reported through the out bool, kept separate from the long return value.
        /// </summary>
        long Shift_IsUse(SHIFT_TYPE shiftType, long shiftid, out bool isUse);
    }
}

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

namespace Brilator.KMS.DAO
{
    public interface IShiftDao
    {
        long Prd_Add(PeriodNormal prdObj);
        /// <summary>
        /// 添加一个时段(跟MLS结合的班次时段修改接口)
        /// </summary>
        /// <param name="prdObj">待修改的时段</param>
        /// <returns>-1有重名班次</returns>
        long Prd_Add_ToShift(PeriodNormal prdObj);
        /// <summary>
        /// 修改时段(跟MLS结合的班次时段修改接口)
        /// </summary>
        /// <param name="prdObj">待修改的时段</param>
        /// <returns>-1有重名班次</returns>
        long Prd_Modify_ToShift(PeriodNormal prdObj);
        long Prd_RemoveByID(long prdID);
        long Prd_Modify(PeriodNormal prdObj);
        long Prd_GetByID(long prdID, out PeriodNormal prdObj);
        long Prd_GetByName(string prdName, out PeriodNormal prdObj);
        long Prd_GetAll(out List<PeriodNormal> listPrd);
        long Prd_GetUsedShiftByID(long prdID, out List<ShiftInfoBase> listShift);
        /// <summary>
        /// 添加班次
        /// </summary>
        long Shift_Add(ShiftInfoBase shiftObj);
        /// <summary>
        /// 删除班次
        /// </summary>
        long Shift_RemoveByID(SHIFT_TYPE shiftType, long shiftID);
        /// <summary>
        /// 删除班次排班记录
        /// </summary>
        long Shift_RemoveArrangeByID(SHIFT_TYPE shiftType, long shiftID);
        /// <summary>
        /// 修改班次
        /// </summary>
        long Shift_Modify(ShiftInfoBase shiftObj);
        //根据shiftid 取 一个班次 的时段记录
        long Shift_Get_Normal(long shiftID, SHIFT_TYPE shifttype, out ShiftInfo shiftInfo);
        /// <summary>
        /// 根据nShiftID取一个班次的签到记录
        /// </summary>
        long Shift_Get_Signin(long shiftID, out ShiftInfoSignin shiftInfo);
        long Shift_Get_Sum(long shiftID, out ShiftInfoSum shiftInfo);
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
        long Shift_IsUse(SHIFT_TYPE shiftType, long shiftid, out bool isUse);
    }
}

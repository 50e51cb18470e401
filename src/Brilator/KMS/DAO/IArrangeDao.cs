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
    public interface IArrangeDao
    {
        long Arr_Brch_Add(ArrangeBrch arrObj);
        long Arr_Brch_Remove(ArrangeBrch arrObj);
        long Arr_Brch_RemoveAll();
        long Arr_Brch_GetByID(long brchID, out List<ArrangeBrch> listArr);
        long Arr_Brch_GetByID(long brchID, out ArrangeBrchShift arrBrch);
        /// <summary>
        /// 按照指定的人员编号集合查到弹性、白班、晚班、节次、注册、审核排班记录
        /// </summary>
        long Arr_GetByEmpIDlist(List<long> empList, DateTime beginDate, DateTime endDate, bool isAllEmp, out List<ArrangeShift> ListArrShift);
        long Arr_GetByBrchIDList(long brchID, string empCode, DateTime beginDate, DateTime endDate, bool isAllEmp, out List<ArrangeShift> ListArrShift, int? onlineUserAdminID);
        /// <summary>
        /// 查班次分组信息
        /// </summary>
        long Arr_GetBrchNormalShiftByID(long brchID, out ArrangeBrchShift arrBrch);
        long Arr_Brch_RemoveByID(long brchID);
        long Arr_Add(ArrangeInfo arrObj);
        long Arr_Add(List<ArrangeInfo> listArr);
        /// <summary>
        /// 通过ID集合，删除排班记录
        /// </summary>
        long Arr_Remove(List<long> idList);
        long Arr_GetByID(long employeeID, DateTime beginDate, DateTime endDate, out List<ArrangeInfo> listArr);
        long Arr_GetByIDList(List<long> empList, DateTime beginDate, DateTime endDate, out List<ArrangeInfo> listArr);
        long Arr_Employee_RemoveByID(string strIDList);
        long Arr_Employee_RemoveByID(List<long> empIDList, long shiftID, SHIFT_TYPE shiftType);
        /// <summary>
        /// 查询人部门异动表，看是否有某个班次id被引用
        /// </summary>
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
        /// <summary>
        /// 修改加班的状态
        /// </summary>
        /// <param name="prdList">加班调整列表</param>
        /// <param name="prdStatus">要修改为的状态</param>
        long Adjust_ModifyOverTimePrdStatus(List<PeriodBase> prdList, OVERTIMESTATUS prdStatus);
        /// <summary>
        /// 根据类型查找有该假种登记的人员ID
        /// </summary>
        long Adjust_GetEmployeeIDByVacationType(short VacationTypeID, out List<long> employeeIDList);
        /// <summary>
        /// 设置调整跨零天功能是否启用
        /// </summary>
        /// <param name="spanMidnight">0：不启用  1：启用</param>
        long Adjust_SetAdjustSpanMidnightState(SPANMIDNIGHT spanMidnight);
        /// <summary>
        /// 初始化WEB假种数据到假种表
        /// </summary>
        long InitWebAttType();
        long Arr_Brch_GetByEmpList(List<long> empList, out List<ShiftInfoBase> shiftInfoBase);
    }
}

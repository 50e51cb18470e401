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
    public class ArrangeDao : DaoBase, IArrangeDao
    {
        public ArrangeDao(IExecuteSql conn) : base(conn)
        {
        }

        public long Arr_Brch_Add(ArrangeBrch arrObj)
        {
            throw new NotImplementedException();
        }

        public long Arr_Brch_Remove(ArrangeBrch arrObj)
        {
            throw new NotImplementedException();
        }

        public long Arr_Brch_RemoveAll()
        {
            throw new NotImplementedException();
        }

        public long Arr_Brch_GetByID(long brchID, out List<ArrangeBrch> listArr)
        {
            throw new NotImplementedException();
        }

        public long Arr_Brch_GetByID(long brchID, out ArrangeBrchShift arrBrch)
        {
            throw new NotImplementedException();
        }

        public long Arr_GetByEmpIDlist(List<long> empList, DateTime beginDate, DateTime endDate, bool isAllEmp, out List<ArrangeShift> ListArrShift)
        {
            throw new NotImplementedException();
        }

        public long Arr_GetByBrchIDList(long brchID, string empCode, DateTime beginDate, DateTime endDate, bool isAllEmp, out List<ArrangeShift> ListArrShift, int? onlineUserAdminID)
        {
            throw new NotImplementedException();
        }

        public long Arr_GetBrchNormalShiftByID(long brchID, out ArrangeBrchShift arrBrch)
        {
            throw new NotImplementedException();
        }

        public long Arr_Brch_RemoveByID(long brchID)
        {
            throw new NotImplementedException();
        }

        public long Arr_Add(ArrangeInfo arrObj)
        {
            throw new NotImplementedException();
        }

        public long Arr_Add(List<ArrangeInfo> listArr)
        {
            throw new NotImplementedException();
        }

        public long Arr_Remove(List<long> idList)
        {
            throw new NotImplementedException();
        }

        public long Arr_GetByID(long employeeID, DateTime beginDate, DateTime endDate, out List<ArrangeInfo> listArr)
        {
            throw new NotImplementedException();
        }

        public long Arr_GetByIDList(List<long> empList, DateTime beginDate, DateTime endDate, out List<ArrangeInfo> listArr)
        {
            throw new NotImplementedException();
        }

        public long Arr_Employee_RemoveByID(string strIDList)
        {
            throw new NotImplementedException();
        }

        public long Arr_Employee_RemoveByID(List<long> empIDList, long shiftID, SHIFT_TYPE shiftType)
        {
            throw new NotImplementedException();
        }

        public long Arr_EmployeeIsArranged()
        {
            throw new NotImplementedException();
        }

        public long Arr_EmployeeExchange2Brch()
        {
            throw new NotImplementedException();
        }

        public long Adjust_Add(List<PeriodBase> adjustObjList, out AddedAdjustReturningInfo addedAdjustReturningInfo)
        {
            throw new NotImplementedException();
        }

        public long Adjust_Remove(PeriodBase adjustObj)
        {
            throw new NotImplementedException();
        }

        public long Adjust_GetByID(long employeeID, DateTime beginDate, DateTime endDate, out List<PeriodBase> listAdjust, ADJUSTSOURCE isCheck)
        {
            throw new NotImplementedException();
        }

        public long Adjust_GetByBrchIDList(long brchID, string empCode, DateTime beginDate, DateTime endDate, out List<PeriodBase> listAdjust, out List<ArrangeShift> ListArrShift, int? onlineUserAdminID)
        {
            throw new NotImplementedException();
        }

        public long Adjust_GetByEmpIDList(List<long> empList, DateTime beginDate, DateTime endDate, out List<PeriodBase> listAdjust, out List<ArrangeShift> ListArrShift)
        {
            throw new NotImplementedException();
        }

        public long Arr_Delete_Period_Arrange(List<long> empIDList, DateTime beginDate, DateTime endDate)
        {
            throw new NotImplementedException();
        }

        public long Arr_Divide_Period_Arrange(List<long> empIDList, DateTime beginDate, DateTime endDate)
        {
            throw new NotImplementedException();
        }

        public long Adjust_IsAttExists(long employeeID, DateTime beginDT, DateTime endDT)
        {
            throw new NotImplementedException();
        }

        public long Adjust_GetWebData(List<EmployeeInfo> empInfoList, DateTime beginDate, DateTime endDate, out List<PeriodBase> prdBaseList)
        {
            throw new NotImplementedException();
        }

        public long Adjust_ModifyOverTimePrdStatus(List<PeriodBase> prdList, OVERTIMESTATUS prdStatus)
        {
            throw new NotImplementedException();
        }

        public long Adjust_GetEmployeeIDByVacationType(short VacationTypeID, out List<long> employeeIDList)
        {
            throw new NotImplementedException();
        }

        public long Adjust_SetAdjustSpanMidnightState(SPANMIDNIGHT spanMidnight)
        {
            throw new NotImplementedException();
        }

        public long InitWebAttType()
        {
            throw new NotImplementedException();
        }

        public long Arr_Brch_GetByEmpList(List<long> empList, out List<ShiftInfoBase> shiftInfoBase)
        {
            throw new NotImplementedException();
        }
    }
}

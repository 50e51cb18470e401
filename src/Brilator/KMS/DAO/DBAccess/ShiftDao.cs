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
    public class ShiftDao : DaoBase, IShiftDao
    {
        public ShiftDao(IExecuteSql conn) : base(conn)
        {
        }

        public long Prd_Add(PeriodNormal prdObj)
        {
            throw new NotImplementedException();
        }

        public long Prd_Add_ToShift(PeriodNormal prdObj)
        {
            throw new NotImplementedException();
        }

        public long Prd_Modify_ToShift(PeriodNormal prdObj)
        {
            throw new NotImplementedException();
        }

        public long Prd_RemoveByID(long prdID)
        {
            throw new NotImplementedException();
        }

        public long Prd_Modify(PeriodNormal prdObj)
        {
            throw new NotImplementedException();
        }

        public long Prd_GetByID(long prdID, out PeriodNormal prdObj)
        {
            throw new NotImplementedException();
        }

        public long Prd_GetByName(string prdName, out PeriodNormal prdObj)
        {
            throw new NotImplementedException();
        }

        public long Prd_GetAll(out List<PeriodNormal> listPrd)
        {
            throw new NotImplementedException();
        }

        public long Prd_GetUsedShiftByID(long prdID, out List<ShiftInfoBase> listShift)
        {
            throw new NotImplementedException();
        }

        public long Shift_Add(ShiftInfoBase shiftObj)
        {
            throw new NotImplementedException();
        }

        public long Shift_RemoveByID(SHIFT_TYPE shiftType, long shiftID)
        {
            throw new NotImplementedException();
        }

        public long Shift_RemoveArrangeByID(SHIFT_TYPE shiftType, long shiftID)
        {
            throw new NotImplementedException();
        }

        public long Shift_Modify(ShiftInfoBase shiftObj)
        {
            throw new NotImplementedException();
        }

        public long Shift_Get_Normal(long shiftID, SHIFT_TYPE shifttype, out ShiftInfo shiftInfo)
        {
            throw new NotImplementedException();
        }

        public long Shift_Get_Signin(long shiftID, out ShiftInfoSignin shiftInfo)
        {
            throw new NotImplementedException();
        }

        public long Shift_Get_Sum(long shiftID, out ShiftInfoSum shiftInfo)
        {
            throw new NotImplementedException();
        }

        public long Shift_Get_Normal_Dr(ref IDataReader drShift, SHIFT_TYPE shifttype, ref ShiftInfo shiftInfo)
        {
            throw new NotImplementedException();
        }

        public long Shift_Get_Signin_Dr(ref IDataReader drShift, ref ShiftInfoSignin shiftInfo)
        {
            throw new NotImplementedException();
        }

        public long Shift_Get_Sum_Dr(ref IDataReader drShift, ref ShiftInfoSum shiftInfo)
        {
            throw new NotImplementedException();
        }

        public long Shift_GetByID(SHIFT_TYPE shiftType, long shiftID, out ShiftInfoBase shiftObj)
        {
            throw new NotImplementedException();
        }

        public long Shift_GetByName(string shiftName, out ShiftInfoBase shiftObj)
        {
            throw new NotImplementedException();
        }

        public long Shift_GetAll(out List<ShiftInfoBase> listShift)
        {
            throw new NotImplementedException();
        }

        public long Shift_GetAllNormal(out List<ShiftInfoBase> listShift)
        {
            throw new NotImplementedException();
        }

        public long Shift_GetUsedBrchByID(SHIFT_TYPE shiftType, long shiftID, out List<BranchInfo> listBrch)
        {
            throw new NotImplementedException();
        }

        public long Shift_GetUsedEmployeeByID(SHIFT_TYPE shiftType, long shiftID, out List<EmployeeInfo> listEmployee)
        {
            throw new NotImplementedException();
        }

        public long Shift_GetEmployeeByBrchAndShift(long brchID, long shiftID, SHIFT_TYPE shiftType, out List<long> employeeIDList)
        {
            throw new NotImplementedException();
        }

        public long Shift_IsUse(SHIFT_TYPE shiftType, long shiftid, out bool isUse)
        {
            throw new NotImplementedException();
        }
    }
}

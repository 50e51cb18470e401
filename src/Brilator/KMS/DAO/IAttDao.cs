/*
 * Reads AttendInfo rows for a CalculateCondition, writes ShiftResult rows back in a list, and
 * answers Att_IfCalculate for one employee and date through an out long.
 */
using System;
using System.Collections.Generic;
using Brilator.KMS.Domain;

namespace Brilator.KMS.DAO
{
    public interface IAttDao
    {
        long Att_GetByID(CalculateCondition calculatedCondition, out List<AttendInfo> attInfoList);
        long Att_GetByBrchID(CalculateCondition calculatedCondition, out List<AttendInfo> listAtt);
        long Att_UpdateShiftResult(List<ShiftResult> shiftResult);
        long Att_IfCalculate(long employeeid, DateTime calculateDate, out long ifCalculate);
    }
}

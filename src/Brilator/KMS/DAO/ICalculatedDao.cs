/*
 * Gathers employee IDs and the CalculateNeedInfo bundle. Cal_GetAllEmployeeIDList is overloaded by
 * out type and hands the IDs back either as a List<long> or packed into one string, the same
 * string form the lookups by period and by shift return.
 */
using System;
using System.Collections.Generic;
using Brilator.KMS.Domain;
using Brilator.KMS.Types;

namespace Brilator.KMS.DAO
{
    public interface ICalculatedDao
    {
        long Cal_GetAllEmployeeIDList(out List<long> employeeIDList);
        long Cal_GetAllEmployeeIDList(out string employeeIDList);
        long Cal_GetEmployeeIDListByPrdID(List<long> prdIDList, out string employeeIDList);
        long Cal_GetEmployeeIDListByShift(List<long> shiftIDList, SHIFT_TYPE shiftType, out string employeeIDList);
        long Cal_GetCalculateNeedInfo(long brchID, string employeeNameOrCode, DateTime beginDate, DateTime endDate, out CalculateNeedInfo calculateNeedInfo, int? onlineUserAdminID);
    }
}

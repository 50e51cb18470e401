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
    public interface ICalculatedDao
    {
        /// <summary>
        /// 获得系统中全部人员的ID
        /// </summary>
        long Cal_GetAllEmployeeIDList(out List<long> employeeIDList);
        /// <summary>
        /// 获得系统中全部人员的ID字符串
        /// </summary>
        long Cal_GetAllEmployeeIDList(out string employeeIDList);
        /// <summary>
        /// 基于指定日期段内考勤时间调整的人员ID字符串
        /// </summary>
        long Cal_GetEmployeeIDListByPrdID(List<long> prdIDList, out string employeeIDList);
        /// <summary>
        /// 基于指定的排班方案ID和班次类型ID获得相关人员的ID字符串
        /// </summary>
        long Cal_GetEmployeeIDListByShift(List<long> shiftIDList, SHIFT_TYPE shiftType, out string employeeIDList);
        /// <summary>
        /// 计算表格数据,需要的所有信息
        /// </summary>
        long Cal_GetCalculateNeedInfo(long brchID, string employeeNameOrCode, DateTime beginDate, DateTime endDate, out CalculateNeedInfo calculateNeedInfo, int? onlineUserAdminID);
    }
}

/*
 * Serializable bundle that Cal_GetCalculateNeedInfo hands back in a single out parameter, so one
 * call delivers employees, arrangements, shifts, periods, adjustments and attendance rows
 * together.
 */
using System;
using System.Collections.Generic;
using Brilator.KMS.Types;
using Brilator.KMS.Types.Arrange;

namespace Brilator.KMS.Domain
{
    /// <summary>
    /// 计算表格数据需要的所有信息
    /// </summary>
    [Serializable]
    public class CalculateNeedInfo
    {
        public List<EmployeeInfo> EmployeeList { get; set; }
        public List<ArrangeShift> ArrangeShiftList { get; set; }
        /// <summary>
        /// 所用班次：ShiftInfo（含时段）、ShiftInfoSignin 或 ShiftInfoSum
        /// </summary>
        public List<ShiftInfoBase> ShiftList { get; set; }
        public List<PeriodNormal> PeriodList { get; set; }
        public List<PeriodBase> AdjustList { get; set; }
        public List<AttendInfo> AttendList { get; set; }
    }
}

/*
 * Serializable attendance row, handed out in lists by the attendance DAO and carried in
 * CalculateNeedInfo.AttendList. ShiftID and ShiftType together identify the shift, because the
 * shift members look shifts up by both.
 */
using System;
using Brilator.KMS.Types;

namespace Brilator.KMS.Domain
{
    /// <summary>
    /// 一人一天的考勤结果（表 ATTEND）；时长为分钟，次数按时段计
    /// </summary>
    [Serializable]
    public class AttendInfo
    {
        /// <summary>
        /// AttID is the key a ShiftResult uses to point a hand edit back at this row.
        /// </summary>
        public long AttID { get; set; }
        public long EmployeeID { get; set; }
        public DateTime AttDate { get; set; }
        public long ShiftID { get; set; }
        public SHIFT_TYPE ShiftType { get; set; }
        /// <summary>
        /// 0 工作日，1 休息日，其他为规则的 UnNormalDayInfo.DayType
        /// </summary>
        public short DayType { get; set; }
        public int DueMinutes { get; set; }
        public int WorkMinutes { get; set; }
        /// <summary>
        /// ShiftResult carries a subset of these counts and minutes, without the levels, leave or
        /// trip minutes.
        /// </summary>
        public int LateCount { get; set; }
        public int LateMinutes { get; set; }
        public short LateLevel { get; set; }
        public int EarlyCount { get; set; }
        public int EarlyMinutes { get; set; }
        public short EarlyLevel { get; set; }
        public int AbsentCount { get; set; }
        public int AbsentMinutes { get; set; }
        public int MissCount { get; set; }
        public int LeaveMinutes { get; set; }
        public int TripMinutes { get; set; }
        public int OverTimeMinutes { get; set; }
        public string Punches { get; set; }
        public bool IsManual { get; set; }
        public string Remark { get; set; }
    }
}

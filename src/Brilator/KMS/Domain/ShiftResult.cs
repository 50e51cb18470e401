/*
 * Serializable edit row passed in a list to Att_UpdateShiftResult. It carries a subset of
 * AttendInfo's fields and has no levels, no absent minutes and no leave or trip minutes.
 */
using System;

namespace Brilator.KMS.Domain
{
    /// <summary>
    /// 手工修改的一天考勤结果（按 AttID）
    /// </summary>
    [Serializable]
    public class ShiftResult
    {
        public long AttID { get; set; }
        public int LateCount { get; set; }
        public int LateMinutes { get; set; }
        public int EarlyCount { get; set; }
        public int EarlyMinutes { get; set; }
        public int AbsentCount { get; set; }
        public int MissCount { get; set; }
        public int OverTimeMinutes { get; set; }
        public string Remark { get; set; }
    }
}

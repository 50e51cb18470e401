/*
 * Assigns one shift to a department; ShiftType tells which kind of shift ShiftID refers to, since
 * normal, sign-in and sum shifts are distinct kinds.
 */
using System;

namespace Brilator.KMS.Types.Arrange
{
    /// <summary>
    /// 部门排班：部门上某个班次
    /// </summary>
    [Serializable]
    public class ArrangeBrch
    {
        public long ArrID { get; set; }
        public long BrchID { get; set; }
        public long ShiftID { get; set; }
        public SHIFT_TYPE ShiftType { get; set; }
    }
}

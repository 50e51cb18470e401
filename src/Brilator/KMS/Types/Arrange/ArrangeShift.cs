/*
 * One row of the per-day schedule view: the shift an employee has on ArrDate, and whether it comes
 * from the department.
 */
using System;

namespace Brilator.KMS.Types.Arrange
{
    [Serializable]
    public class ArrangeShift
    {
        public long EmployeeID { get; set; }
        public DateTime ArrDate { get; set; }
        public long ShiftID { get; set; }
        public SHIFT_TYPE ShiftType { get; set; }
        public string ShiftName { get; set; }
        public bool IsBrchShift { get; set; }
    }
}

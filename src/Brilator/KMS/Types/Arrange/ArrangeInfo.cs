/*
 * Puts one employee on one shift for the days from BeginDate to EndDate, identified by ArrID.
 */
using System;

namespace Brilator.KMS.Types.Arrange
{
    [Serializable]
    public class ArrangeInfo
    {
        public long ArrID { get; set; }
        public long EmployeeID { get; set; }
        public long ShiftID { get; set; }
        public SHIFT_TYPE ShiftType { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}

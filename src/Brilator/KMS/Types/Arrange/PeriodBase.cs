using System;
using Brilator.KMS.Types;

namespace Brilator.KMS.Types.Arrange
{
    [Serializable]
    public class PeriodBase
    {
        public long AdjustID { get; set; }
        public long EmployeeID { get; set; }
        public short AdjustType { get; set; }
        public short VacationTypeID { get; set; }
        public DateTime BeginTime { get; set; }
        public DateTime EndTime { get; set; }
        public OVERTIMESTATUS OverTimeStatus { get; set; }
        public ADJUSTSOURCE AdjustSource { get; set; }
        public string Remark { get; set; }
    }
}

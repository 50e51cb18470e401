/*
 * An adjustment to attendance, which is a leave, a trip or overtime span for one employee, with
 * its approval state and source. Span derives another time span of the same adjustment.
 */
using System;

namespace Brilator.KMS.Types.Arrange
{
    [Serializable]
    public class PeriodBase
    {
        /// <summary>调整类型：请假（假种见 VacationTypeID）、出差、加班</summary>
        public const short VACATION = 1, OUT = 2, OVERTIME = 3;

        public long AdjustID { get; set; }
        public long EmployeeID { get; set; }
        public short AdjustType { get; set; }
        public short VacationTypeID { get; set; }
        public DateTime BeginTime { get; set; }
        public DateTime EndTime { get; set; }
        public OVERTIMESTATUS OverTimeStatus { get; set; }
        public ADJUSTSOURCE AdjustSource { get; set; }
        public string Remark { get; set; }

        /// <summary>同一调整的另一时间段</summary>
        public PeriodBase Span(DateTime begin, DateTime end)
        {
            // The shallow copy keeps the ID, employee, type, status, source and remark; only the
            // two times change, and the original object is left untouched.
            PeriodBase p = (PeriodBase)MemberwiseClone();
            p.BeginTime = begin;
            p.EndTime = end;
            return p;
        }
    }
}

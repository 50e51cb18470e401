/*
 * A dated range that a rule marks with a special DayType; calculated days inside the range report
 * that DayType.
 */
using System;

namespace Brilator.KMS.Types.Rules
{
    [Serializable]
    public class UnNormalDayInfo
    {
        public long ItemID { get; set; }
        public long RuleID { get; set; }
        public short DayType { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        public string DayName { get; set; }
    }
}

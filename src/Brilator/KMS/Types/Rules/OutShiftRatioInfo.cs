/*
 * Ratio a rule applies to out (trip) time on one DayType.
 */
using System;

namespace Brilator.KMS.Types.Rules
{
    [Serializable]
    public class OutShiftRatioInfo
    {
        public long ItemID { get; set; }
        public long RuleID { get; set; }
        public short DayType { get; set; }
        public double Ratio { get; set; }
    }
}

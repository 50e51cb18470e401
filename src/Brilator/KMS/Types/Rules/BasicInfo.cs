/*
 * Core thresholds of a rule, in minutes: grace for late arrival and early leave, when these count
 * as absence, and the shortest overtime counted.
 */
using System;

namespace Brilator.KMS.Types.Rules
{
    [Serializable]
    public class BasicInfo
    {
        public long ItemID { get; set; }
        public long RuleID { get; set; }
        public int LateAllowMinutes { get; set; }
        public int EarlyAllowMinutes { get; set; }
        public int LateAsAbsentMinutes { get; set; }
        public int EarlyAsAbsentMinutes { get; set; }
        public int OverTimeMinMinutes { get; set; }
    }
}

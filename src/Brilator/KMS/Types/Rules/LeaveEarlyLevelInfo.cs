/*
 * Grades early leave: an early span from MinMinutes to MaxMinutes is given this Level.
 */
using System;

namespace Brilator.KMS.Types.Rules
{
    [Serializable]
    public class LeaveEarlyLevelInfo
    {
        public long ItemID { get; set; }
        public long RuleID { get; set; }
        public short Level { get; set; }
        public int MinMinutes { get; set; }
        public int MaxMinutes { get; set; }
    }
}

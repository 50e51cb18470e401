/*
 * How a rule treats a missing on-punch or off-punch: what each counts as, and a minute figure for
 * each.
 */
using System;

namespace Brilator.KMS.Types.Rules
{
    [Serializable]
    public class ShiftRulesInfo
    {
        public long ItemID { get; set; }
        public long RuleID { get; set; }
        public int NoOnPunchAs { get; set; }
        public int NoOnPunchMinutes { get; set; }
        public int NoOffPunchAs { get; set; }
        public int NoOffPunchMinutes { get; set; }
    }
}

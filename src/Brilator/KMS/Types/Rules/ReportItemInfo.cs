/*
 * One report column of a rule: its name, its unit, and whether it is shown.
 */
using System;

namespace Brilator.KMS.Types.Rules
{
    [Serializable]
    public class ReportItemInfo
    {
        public long ItemID { get; set; }
        public long RuleID { get; set; }
        public string ItemName { get; set; }
        public string Unit { get; set; }
        public bool IsShow { get; set; }
    }
}

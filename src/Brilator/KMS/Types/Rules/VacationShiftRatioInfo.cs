/*
 * Ratio a rule applies to one vacation type, which is named by ID and name.
 */
using System;

namespace Brilator.KMS.Types.Rules
{
    [Serializable]
    public class VacationShiftRatioInfo
    {
        public long ItemID { get; set; }
        public long RuleID { get; set; }
        public short VacationTypeID { get; set; }
        public string VacationName { get; set; }
        public double Ratio { get; set; }
    }
}

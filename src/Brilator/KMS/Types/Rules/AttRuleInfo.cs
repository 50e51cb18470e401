/*
 * One attendance rule as a whole: its ID and name plus every kind of rule item, each list holding
 * rows tied back to it by RuleID. Adding a rule sends the lists together; the basic items can
 * later be changed on their own.
 */
using System;
using System.Collections.Generic;

namespace Brilator.KMS.Types.Rules
{
    [Serializable]
    public class AttRuleInfo
    {
        public long RuleID { get; set; }
        public string RuleName { get; set; }
        public List<BasicInfo> BasicInfoList { get; set; }
        public List<ShiftRulesInfo> ShiftRulesList { get; set; }
        public List<UnNormalDayInfo> UnNormalDayList { get; set; }
        public List<LateLevelInfo> LateLevelList { get; set; }
        public List<LeaveEarlyLevelInfo> LeaveEarlyLevelList { get; set; }
        public List<OutShiftRatioInfo> OutShiftRatioList { get; set; }
        public List<VacationShiftRatioInfo> VacationShiftRatioList { get; set; }
        public List<OverTimeShiftRatioInfo> OverTimeShiftRatioList { get; set; }
        public List<ReportItemInfo> ReportItemList { get; set; }
    }
}

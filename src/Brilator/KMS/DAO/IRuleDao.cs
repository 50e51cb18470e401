/*
 * Covers attendance rules, split into parts: basic info, shift rules, unusual days, late and
 * leave-early levels, out-of-shift, vacation and overtime ratios, and report items. Each part has
 * a Get...ByRuleID member that takes an AttRuleInfo by ref and returns nothing, along with
 * list-based Add and Change members that return a long. Every part also has a reset member that
 * takes two rule IDs.
 */
using System.Collections.Generic;
using Brilator.KMS.Types.Rules;

namespace Brilator.KMS.DAO
{
    public interface IRuleDao
    {
        long AttRule_Init();
        long Rule_GetByID(long ruleID, out RuleInfo ruleInfo);
        long AttRule_GetByID(long ruleID, out AttRuleInfo attRule);
        long AttRule_Add(AttRuleInfo attRule);
        long AttRule_Delete(long ruleID);
        long AttRule_GetAll(out List<AttRuleInfo> listAttRule);
        /// <summary>
        /// Takes a whole AttRuleInfo rather than just an ID.
        /// </summary>
        long AttRule_Recover(AttRuleInfo attRule);
        /// <summary>
        /// The AttRuleInfo goes by ref, so the caller passes an existing object and reads it back
        /// from the same variable afterwards, which may then point to a new object.
        /// </summary>
        void GetBasicInfoByRuleID(long ruleID, ref AttRuleInfo attRule);
        long AttRule_BasicInfo_Add(List<BasicInfo> listBasicInfo);
        long AttRule_BasicInfo_Change(List<BasicInfo> listBasicInfo);
        /// <summary>
        /// The two IDs are named ruleID1 and ruleID2 here, while the other reset members name them
        /// retRuleID, or ruleID, and defaultRuleID.
        /// </summary>
        long AttRule_BasicInfo_ReSet(long ruleID1, long ruleID2);
        /// <summary>
        /// Deletion differs between parts: basic info and the late and early levels delete by rule
        /// ID, while unusual days and the three ratio parts delete by list.
        /// </summary>
        long AttRule_BasicInfo_Delete(long ruleID);
        void GetShiftRuleInfoByRuleID(long ruleID, ref AttRuleInfo attRule);
        long AttRule_ShiftRule_Add(List<ShiftRulesInfo> listShiftRuleInfo);
        long AttRule_ShiftRule_Change(List<ShiftRulesInfo> listShiftRuleInfo);
        long AttRule_ShiftRule_Reset(long retRuleID, long defaultRuleID);
        void GetUnnormalDayInfoByRuleID(long ruleID, ref AttRuleInfo attRule);
        long AttRule_UnNormalDay_Add(List<UnNormalDayInfo> ListUnNormalDay);
        long AttRule_UnNormalDay_Delete(List<UnNormalDayInfo> listUnNormalDay);
        long AttRule_UnNormalDay_Change(List<UnNormalDayInfo> listUnNormalDay);
        long AttRule_UnNormalDay_ReSet(long ruleID, long defaultRuleID);
        void GetLateLevelInfoByRuleID(long ruleID, ref AttRuleInfo attRule);
        long AttRule_LaterLevel_Add(List<LateLevelInfo> listLateLevelInfo);
        long AttRule_LaterLevel_Delete(long ruleID);
        long AttRule_LaterLevel_Change(List<LateLevelInfo> listLateLevelInfo);
        long AttRule_LateLevel_Reset(long retRuleID, long defaultRuleID);
        void GetLeaveEarlyInfoByRuleID(long ruleID, ref AttRuleInfo attRule);
        long AttRule_EarlyLevel_Add(List<LeaveEarlyLevelInfo> listLeaveEarlyLevelInfo);
        long AttRule_EarlyLevel_Delete(long ruleID);
        long AttRule_EarlyLevel_Change(List<LeaveEarlyLevelInfo> listLeaveEarlyLevelInfo);
        long AttRule_EarlyLevel_Reset(long retRuleID, long defaultRuleID);
        void GetOutShiftRatioInfoByRuleID(long ruleID, ref AttRuleInfo attRule);
        long AttRule_OutShiftRatio_Add(List<OutShiftRatioInfo> listOutShiftRatioInfo);
        long AttRule_OutShiftRatio_Change(List<OutShiftRatioInfo> listOutShiftRatio);
        long AttRule_OutShiftRatio_Delete(List<OutShiftRatioInfo> listOutShiftRatio);
        long AttRule_OutShiftRatio_Reset(long retRuleID, long defaultRuleID);
        void GetVacationShiftRatioInfoByRuleID(long ruleID, ref AttRuleInfo attRule);
        long AttRule_VacationShiftRatio_Add(List<VacationShiftRatioInfo> listVacationShiftRatio);
        long AttRule_VacationShiftRatio_Change(List<VacationShiftRatioInfo> listVacationRatio);
        long AttRule_VacationShiftRatio_Delete(List<VacationShiftRatioInfo> listVacationRatio);
        long AttRule_VacationShiftRation_Reset(long retRuleID, long defaultRuleID);
        void GetOverTimeShiftRationInfoByRuleID(long ruleID, ref AttRuleInfo attRule);
        long AttRule_OverTimeShiftRatio_Add(List<OverTimeShiftRatioInfo> listOverTimeShiftRatio);
        long AttRule_OverTimeShiftRatio_Change(List<OverTimeShiftRatioInfo> listOverTimeRatio);
        long AttRule_OverTimeShiftRatio_Delete(List<OverTimeShiftRatioInfo> listOverTimeRatio);
        long AttRule_OverTimeShiftRatio_Reset(long retRuleID, long defaultRuleID);
        /// <summary>
        /// Report items have Add, Change and Reset members but no Delete member.
        /// </summary>
        void GetReportItemInfoByRuleID(long ruleID, ref AttRuleInfo attRule);
        long AttRule_ReportItem_Add(List<ReportItemInfo> listReportItemInfo);
        long AttRule_ReportItem_Reset(long retRuleID, long defaultRuleID);
        long AttRule_ReportItem_Change(List<ReportItemInfo> listReportItemInfo);
    }
}

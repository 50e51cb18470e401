using System;
using System.Collections.Generic;
using System.Data;
using Brilator.KMS.Domain;
using Brilator.KMS.Types;
using Brilator.KMS.Types.Arrange;
using Brilator.KMS.Types.Rules;
using Brilator.KMS.Remoting;
using Brilator.KMS.Common.ReportDefine;
using Brilator.KMS.Common.Item;
using Brilator.KMS.Common.Report;
using Brilator.RCS.DBCommon;

namespace Brilator.KMS.DAO.DBAccess
{
    public class RuleDao : DaoBase, IRuleDao
    {
        public RuleDao(IExecuteSql conn) : base(conn)
        {
        }

        public long AttRule_Init()
        {
            throw new NotImplementedException();
        }

        public long Rule_GetByID(long ruleID, out RuleInfo ruleInfo)
        {
            throw new NotImplementedException();
        }

        public long AttRule_GetByID(long ruleID, out AttRuleInfo attRule)
        {
            throw new NotImplementedException();
        }

        public long AttRule_Add(AttRuleInfo attRule)
        {
            throw new NotImplementedException();
        }

        public long AttRule_Delete(long ruleID)
        {
            throw new NotImplementedException();
        }

        public long AttRule_GetAll(out List<AttRuleInfo> listAttRule)
        {
            throw new NotImplementedException();
        }

        public long AttRule_Recover(AttRuleInfo attRule)
        {
            throw new NotImplementedException();
        }

        public void GetBasicInfoByRuleID(long ruleID, ref AttRuleInfo attRule)
        {
            throw new NotImplementedException();
        }

        public long AttRule_BasicInfo_Add(List<BasicInfo> listBasicInfo)
        {
            throw new NotImplementedException();
        }

        public long AttRule_BasicInfo_Change(List<BasicInfo> listBasicInfo)
        {
            throw new NotImplementedException();
        }

        public long AttRule_BasicInfo_ReSet(long ruleID1, long ruleID2)
        {
            throw new NotImplementedException();
        }

        public long AttRule_BasicInfo_Delete(long ruleID)
        {
            throw new NotImplementedException();
        }

        public void GetShiftRuleInfoByRuleID(long ruleID, ref AttRuleInfo attRule)
        {
            throw new NotImplementedException();
        }

        public long AttRule_ShiftRule_Add(List<ShiftRulesInfo> listShiftRuleInfo)
        {
            throw new NotImplementedException();
        }

        public long AttRule_ShiftRule_Change(List<ShiftRulesInfo> listShiftRuleInfo)
        {
            throw new NotImplementedException();
        }

        public long AttRule_ShiftRule_Reset(long retRuleID, long defaultRuleID)
        {
            throw new NotImplementedException();
        }

        public void GetUnnormalDayInfoByRuleID(long ruleID, ref AttRuleInfo attRule)
        {
            throw new NotImplementedException();
        }

        public long AttRule_UnNormalDay_Add(List<UnNormalDayInfo> ListUnNormalDay)
        {
            throw new NotImplementedException();
        }

        public long AttRule_UnNormalDay_Delete(List<UnNormalDayInfo> listUnNormalDay)
        {
            throw new NotImplementedException();
        }

        public long AttRule_UnNormalDay_Change(List<UnNormalDayInfo> listUnNormalDay)
        {
            throw new NotImplementedException();
        }

        public long AttRule_UnNormalDay_ReSet(long ruleID, long defaultRuleID)
        {
            throw new NotImplementedException();
        }

        public void GetLateLevelInfoByRuleID(long ruleID, ref AttRuleInfo attRule)
        {
            throw new NotImplementedException();
        }

        public long AttRule_LaterLevel_Add(List<LateLevelInfo> listLateLevelInfo)
        {
            throw new NotImplementedException();
        }

        public long AttRule_LaterLevel_Delete(long ruleID)
        {
            throw new NotImplementedException();
        }

        public long AttRule_LaterLevel_Change(List<LateLevelInfo> listLateLevelInfo)
        {
            throw new NotImplementedException();
        }

        public long AttRule_LateLevel_Reset(long retRuleID, long defaultRuleID)
        {
            throw new NotImplementedException();
        }

        public void GetLeaveEarlyInfoByRuleID(long ruleID, ref AttRuleInfo attRule)
        {
            throw new NotImplementedException();
        }

        public long AttRule_EarlyLevel_Add(List<LeaveEarlyLevelInfo> listLeaveEarlyLevelInfo)
        {
            throw new NotImplementedException();
        }

        public long AttRule_EarlyLevel_Delete(long ruleID)
        {
            throw new NotImplementedException();
        }

        public long AttRule_EarlyLevel_Change(List<LeaveEarlyLevelInfo> listLeaveEarlyLevelInfo)
        {
            throw new NotImplementedException();
        }

        public long AttRule_EarlyLevel_Reset(long retRuleID, long defaultRuleID)
        {
            throw new NotImplementedException();
        }

        public void GetOutShiftRatioInfoByRuleID(long ruleID, ref AttRuleInfo attRule)
        {
            throw new NotImplementedException();
        }

        public long AttRule_OutShiftRatio_Add(List<OutShiftRatioInfo> listOutShiftRatioInfo)
        {
            throw new NotImplementedException();
        }

        public long AttRule_OutShiftRatio_Change(List<OutShiftRatioInfo> listOutShiftRatio)
        {
            throw new NotImplementedException();
        }

        public long AttRule_OutShiftRatio_Delete(List<OutShiftRatioInfo> listOutShiftRatio)
        {
            throw new NotImplementedException();
        }

        public long AttRule_OutShiftRatio_Reset(long retRuleID, long defaultRuleID)
        {
            throw new NotImplementedException();
        }

        public void GetVacationShiftRatioInfoByRuleID(long ruleID, ref AttRuleInfo attRule)
        {
            throw new NotImplementedException();
        }

        public long AttRule_VacationShiftRatio_Add(List<VacationShiftRatioInfo> listVacationShiftRatio)
        {
            throw new NotImplementedException();
        }

        public long AttRule_VacationShiftRatio_Change(List<VacationShiftRatioInfo> listVacationRatio)
        {
            throw new NotImplementedException();
        }

        public long AttRule_VacationShiftRatio_Delete(List<VacationShiftRatioInfo> listVacationRatio)
        {
            throw new NotImplementedException();
        }

        public long AttRule_VacationShiftRation_Reset(long retRuleID, long defaultRuleID)
        {
            throw new NotImplementedException();
        }

        public void GetOverTimeShiftRationInfoByRuleID(long ruleID, ref AttRuleInfo attRule)
        {
            throw new NotImplementedException();
        }

        public long AttRule_OverTimeShiftRatio_Add(List<OverTimeShiftRatioInfo> listOverTimeShiftRatio)
        {
            throw new NotImplementedException();
        }

        public long AttRule_OverTimeShiftRatio_Change(List<OverTimeShiftRatioInfo> listOverTimeRatio)
        {
            throw new NotImplementedException();
        }

        public long AttRule_OverTimeShiftRatio_Delete(List<OverTimeShiftRatioInfo> listOverTimeRatio)
        {
            throw new NotImplementedException();
        }

        public long AttRule_OverTimeShiftRatio_Reset(long retRuleID, long defaultRuleID)
        {
            throw new NotImplementedException();
        }

        public void GetReportItemInfoByRuleID(long ruleID, ref AttRuleInfo attRule)
        {
            throw new NotImplementedException();
        }

        public long AttRule_ReportItem_Add(List<ReportItemInfo> listReportItemInfo)
        {
            throw new NotImplementedException();
        }

        public long AttRule_ReportItem_Reset(long retRuleID, long defaultRuleID)
        {
            throw new NotImplementedException();
        }

        public long AttRule_ReportItem_Change(List<ReportItemInfo> listReportItemInfo)
        {
            throw new NotImplementedException();
        }
    }
}

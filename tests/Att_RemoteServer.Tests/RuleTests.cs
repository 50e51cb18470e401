using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Brilator.KMS.Remoting;
using Brilator.KMS.Types.Rules;
using Xunit;

namespace Att_RemoteServer.Tests
{
    [Collection("Server")]
    public class RuleTests
    {
        private readonly IAttServer s;

        public RuleTests(ServerFixture fixture)
        {
            s = fixture.Server;
        }

        private static IEnumerable<IList> Sections(AttRuleInfo r) =>
            typeof(AttRuleInfo).GetProperties().Where(p => p.PropertyType.IsGenericType).Select(p => (IList)p.GetValue(r));

        // 各节各行的值（不含 ItemID、RuleID）
        private static string Values(IEnumerable rows) => string.Join(";", rows.Cast<object>().SelectMany(o =>
            o.GetType().GetProperties().Where(p => p.Name != "ItemID" && p.Name != "RuleID").Select(p => p.GetValue(o))));

        private static string Values(AttRuleInfo r) => Values(Sections(r).SelectMany(l => l.Cast<object>()));

        private AttRuleInfo Add(out AttRuleInfo sent)
        {
            sent = new AttRuleInfo
            {
                RuleName = "rule-" + Guid.NewGuid().ToString("N").Substring(0, 8),
                BasicInfoList = new List<BasicInfo> { new BasicInfo { LateAllowMinutes = 7, OverTimeMinMinutes = 45 } },
                ShiftRulesList = new List<ShiftRulesInfo> { new ShiftRulesInfo { NoOnPunchAs = 2, NoOffPunchMinutes = 30 } },
                UnNormalDayList = new List<UnNormalDayInfo> { new UnNormalDayInfo { DayType = 1, BeginDate = new DateTime(2024, 5, 1), EndDate = new DateTime(2024, 5, 3), DayName = "五一" } },
                LateLevelList = new List<LateLevelInfo> { new LateLevelInfo { Level = 2, MinMinutes = 10, MaxMinutes = 20 } },
                LeaveEarlyLevelList = new List<LeaveEarlyLevelInfo> { new LeaveEarlyLevelInfo { Level = 3, MaxMinutes = 15 } },
                OutShiftRatioList = new List<OutShiftRatioInfo> { new OutShiftRatioInfo { DayType = 1, Ratio = 0.5 } },
                VacationShiftRatioList = new List<VacationShiftRatioInfo> { new VacationShiftRatioInfo { VacationTypeID = 2, VacationName = "病假", Ratio = 0.8 } },
                OverTimeShiftRatioList = new List<OverTimeShiftRatioInfo> { new OverTimeShiftRatioInfo { DayType = 2, Ratio = 3 } },
                ReportItemList = new List<ReportItemInfo> { new ReportItemInfo { ItemName = "迟到", Unit = "次" } },
            };
            Assert.Equal(1, s.AttRule_GetByID(s.AttRule_Add(sent), out AttRuleInfo r));
            return r;
        }

        [Fact]
        public void AttRule_Init_CreatesTheDefaultRuleOnceWithEverySection()
        {
            long id = s.AttRule_Init();
            Assert.Equal(id, s.AttRule_Init());
            s.AttRule_GetByID(id, out AttRuleInfo d);
            Assert.All(Sections(d), l => Assert.Single(l));
            Assert.Equal(1, s.Rule_GetByID(id, out RuleInfo info));
            Assert.Equal(d.RuleName, info.RuleName);
        }

        [Fact]
        public void AttRule_Add_ReadsBackEverySection()
        {
            AttRuleInfo r = Add(out AttRuleInfo sent);
            Assert.Equal(Values(sent), Values(r));
            var part = new AttRuleInfo();
            s.GetLateLevelInfoByRuleID(r.RuleID, ref part);
            Assert.Equal(Values(r.LateLevelList), Values(part.LateLevelList));
            s.AttRule_GetAll(out List<AttRuleInfo> all);
            Assert.Equal(Values(r), Values(all.Single(a => a.RuleID == r.RuleID)));
        }

        [Fact]
        public void Section_Change_UpdatesTheRows()
        {
            AttRuleInfo r = Add(out _);
            r.BasicInfoList[0].LateAllowMinutes = 9;
            r.UnNormalDayList[0].EndDate = new DateTime(2024, 5, 5);
            Assert.Equal(1, s.AttRule_BasicInfo_Change(r.BasicInfoList));
            Assert.Equal(1, s.AttRule_UnNormalDay_Change(r.UnNormalDayList));
            s.AttRule_GetByID(r.RuleID, out AttRuleInfo back);
            Assert.Equal(Values(r), Values(back));
        }

        [Fact]
        public void Section_Reset_CopiesTheDefaultsRowsAndLeavesOtherSections()
        {
            AttRuleInfo r = Add(out _);
            long d = s.AttRule_Init();
            s.AttRule_BasicInfo_ReSet(r.RuleID, d);
            s.AttRule_UnNormalDay_ReSet(r.RuleID, d);
            s.AttRule_GetByID(d, out AttRuleInfo def);
            s.AttRule_GetByID(r.RuleID, out AttRuleInfo back);
            Assert.Equal(Values(def.BasicInfoList) + Values(def.UnNormalDayList), Values(back.BasicInfoList) + Values(back.UnNormalDayList));
            Assert.Equal(Values(r.LateLevelList), Values(back.LateLevelList));
        }

        [Fact]
        public void AttRule_Recover_MakesTheRuleEqualToTheDefault()
        {
            AttRuleInfo r = Add(out _);
            s.AttRule_Recover(r);
            s.AttRule_GetByID(s.AttRule_Init(), out AttRuleInfo def);
            s.AttRule_GetByID(r.RuleID, out AttRuleInfo back);
            Assert.Equal(Values(def), Values(back));
        }

        [Fact]
        public void AttRule_Delete_RemovesTheRuleAndItsRows()
        {
            AttRuleInfo r = Add(out _);
            Assert.Equal(1, s.AttRule_Delete(r.RuleID));
            Assert.Equal(0, s.AttRule_GetByID(r.RuleID, out _));
            var part = new AttRuleInfo();
            s.GetReportItemInfoByRuleID(r.RuleID, ref part);
            Assert.Empty(part.ReportItemList);
        }

        [Fact]
        public void Section_Delete_ByRuleOrByRows()
        {
            AttRuleInfo r = Add(out _);
            Assert.Equal(1, s.AttRule_LaterLevel_Delete(r.RuleID));
            Assert.Equal(1, s.AttRule_OutShiftRatio_Delete(r.OutShiftRatioList));
            s.AttRule_GetByID(r.RuleID, out AttRuleInfo back);
            Assert.Empty(back.LateLevelList);
            Assert.Empty(back.OutShiftRatioList);
            Assert.Single(back.BasicInfoList);
        }
    }
}

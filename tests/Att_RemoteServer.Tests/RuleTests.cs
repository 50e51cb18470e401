/*
 * Tests attendance rules, each made of several sections that are held as generic list properties
 * of AttRuleInfo. Sections gathers those lists by reflection. Values flattens the row values into
 * one string, so two rules compare equal when their rows match apart from IDs. Add copies the
 * default rule returned by AttRule_Init, changes one value in two sections and saves it as a new
 * rule.
 */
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

        private AttRuleInfo Get(long ruleID)
        {
            s.AttRule_GetByID(ruleID, out AttRuleInfo r);
            return r;
        }

        /// <summary>
        /// Every generic property is taken as a section and read as a non-generic IList. This lets
        /// sections with different row types be handled alike.
        /// </summary>
        private static IEnumerable<IList> Sections(AttRuleInfo r) =>
            typeof(AttRuleInfo).GetProperties().Where(p => p.PropertyType.IsGenericType).Select(p => (IList)p.GetValue(r));

        // 各行的值，不含 ItemID、RuleID
        private static string Values(AttRuleInfo r) => string.Join(";", Sections(r).SelectMany(l => l.Cast<object>())
            .SelectMany(o => o.GetType().GetProperties().Where(p => p.PropertyType != typeof(long)).Select(p => p.GetValue(o))));

        // 改自默认规则
        private AttRuleInfo Add()
        {
            AttRuleInfo r = Get(s.AttRule_Init());
            r.RuleName = "rule-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The values 7 and 20 set this rule apart from the default in BasicInfoList and
            // LateLevelList. The reset test relies on both of them.
            r.BasicInfoList[0].LateAllowMinutes = 7;
            r.LateLevelList[0].MaxMinutes = 20;
            // The new ID is stored back, so callers can reread the rule from the server.
            r.RuleID = s.AttRule_Add(r);
            return r;
        }

        [Fact]
        public void AttRule_Init_CreatesTheDefaultRuleOnce()
        {
            long id = s.AttRule_Init();
            // Init returns the same ID on every call, so the default rule exists only once. Each
            // of its sections holds exactly one row.
            Assert.Equal(id, s.AttRule_Init());
            Assert.All(Sections(Get(id)), l => Assert.Single(l));
            // The plain rule lookup finds the same rule under the same name.
            Assert.Equal(1, s.Rule_GetByID(id, out RuleInfo info));
            Assert.Equal(Get(id).RuleName, info.RuleName);
        }

        [Fact]
        public void AttRule_Add_ReadsBackEverySection()
        {
            AttRuleInfo r = Add();
            Assert.Equal(Values(r), Values(Get(r.RuleID)));
            var part = new AttRuleInfo();
            // Fills only the late-level list of the passed object, by ref.
            s.GetLateLevelInfoByRuleID(r.RuleID, ref part);
            Assert.Equal(20, part.LateLevelList.Single().MaxMinutes);
            s.AttRule_GetAll(out var all);
            Assert.Contains(all, a => a.RuleName == r.RuleName);
        }

        [Fact]
        public void Section_Change_UpdatesTheRows()
        {
            // Rereads the rule so its rows carry the IDs they were stored with before the section
            // is changed.
            AttRuleInfo r = Get(Add().RuleID);
            r.UnNormalDayList[0].EndDate = new DateTime(2024, 5, 5);
            Assert.Equal(1, s.AttRule_UnNormalDay_Change(r.UnNormalDayList));
            Assert.Equal(Values(r), Values(Get(r.RuleID)));
        }

        [Fact]
        public void Section_Reset_CopiesOnlyThatSectionFromTheDefault()
        {
            long id = Add().RuleID;
            // Resets only BasicInfoList from the default. The 7 reverts, while the 20 in
            // LateLevelList stays.
            s.AttRule_BasicInfo_ReSet(id, s.AttRule_Init());
            Assert.NotEqual(7, Get(id).BasicInfoList.Single().LateAllowMinutes);
            Assert.Equal(20, Get(id).LateLevelList.Single().MaxMinutes);
        }

        [Fact]
        public void AttRule_Recover_MakesTheRuleEqualToTheDefault()
        {
            AttRuleInfo r = Add();
            // Recover copies every section from the default, so all row values then match the
            // default rule.
            s.AttRule_Recover(r);
            Assert.Equal(Values(Get(s.AttRule_Init())), Values(Get(r.RuleID)));
        }

        [Fact]
        public void Reset_OfTheDefaultFromItself_KeepsItsRows()
        {
            long id = s.AttRule_Init();
            string before = Values(Get(id));
            // Resetting and recovering the default from itself must not empty or alter its rows.
            s.AttRule_BasicInfo_ReSet(id, id);
            s.AttRule_Recover(Get(id));
            Assert.Equal(before, Values(Get(id)));
        }

        [Fact]
        public void AttRule_Delete_RemovesTheRuleAndItsRows()
        {
            AttRuleInfo r = Add();
            Assert.Equal(1, s.AttRule_Delete(r.RuleID));
            // The deleted rule reads back as null, and its report item rows are gone as well.
            Assert.Null(Get(r.RuleID));
            s.GetReportItemInfoByRuleID(r.RuleID, ref r);
            Assert.Empty(r.ReportItemList);
        }

        [Fact]
        public void Section_Delete_ByRuleOrByRows()
        {
            AttRuleInfo r = Get(Add().RuleID);
            // One section is deleted by rule ID and another by its row list. Each call returns 1
            // for its single row.
            Assert.Equal(1, s.AttRule_LaterLevel_Delete(r.RuleID));
            Assert.Equal(1, s.AttRule_OutShiftRatio_Delete(r.OutShiftRatioList));
            r = Get(r.RuleID);
            Assert.Empty(r.LateLevelList.Concat<object>(r.OutShiftRatioList));
        }
    }
}

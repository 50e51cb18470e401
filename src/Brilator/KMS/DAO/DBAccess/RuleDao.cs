/*
 * Stores an attendance rule as one ATTRULE header row plus child rows in one table per section,
 * and finds the sections by reflection over AttRuleInfo's generic list properties. Each section's
 * row type name is its table name and its property names are its columns, with ITEMID as the
 * generated key and RULEID linking rows to the header. The generic helpers serve both the
 * whole-rule methods and the per-section wrappers at the end. Reset and AttRule_Recover copy rows
 * from the default rule, whose ID comes from AttRule_Init.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Brilator.KMS.Types.Rules;
using Dapper;

namespace Brilator.KMS.DAO.DBAccess
{
    public class RuleDao : DaoBase, IRuleDao
    {
        public RuleDao(IExecuteSql conn) : base(conn)
        {
        }

        #region 各节共用：表名即行类型名，列名即属性名，ITEMID 为行主键

        /// <summary>
        /// Every generic property of AttRuleInfo counts as a section, so adding one adds a table
        /// that this class reads, writes and deletes. Its generic argument must name an existing
        /// table and have RuleID and ItemID properties.
        /// </summary>
        private static readonly PropertyInfo[] Sections = typeof(AttRuleInfo).GetProperties().Where(p => p.PropertyType.IsGenericType).ToArray();

        private static Type RowType(PropertyInfo section) => section.PropertyType.GetGenericArguments()[0];

        /// <summary>
        /// ItemID is left out because the database generates it on insert, and on update it is the
        /// key rather than a value to set.
        /// </summary>
        private static string[] Cols(Type t) => t.GetProperties().Select(p => p.Name).Where(n => n != "ItemID").ToArray();

        private IList Rows(Type t, long ruleID)
        {
            // The list is built as a List of the exact row type so that PropertyInfo.SetValue can
            // assign it to the section property.
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(t));
            // Dapper's untyped Query overload maps each row to t. Ordering by ITEMID returns rows
            // in insertion order, so Reset copies them in that same order.
            foreach (var row in Db.Query(t, "SELECT * FROM " + t.Name + " WHERE RULEID = @ruleID ORDER BY ITEMID", new { ruleID }))
                list.Add(row);
            return list;
        }

        /// <summary>
        /// Replaces only the section whose row type is t. Enumerable.First throws when t is no
        /// section's row type.
        /// </summary>
        private void Fill(Type t, long ruleID, AttRuleInfo attRule) => Sections.First(s => RowType(s) == t).SetValue(attRule, Rows(t, ruleID));

        /// <summary>
        /// 逐行插入并回填 ItemID；给出 ruleID 时先把各行的 RuleID 设为它
        /// </summary>
        private long AddRows(IEnumerable rows, long? ruleID = null)
        {
            long n = 0;
            // A null list is treated as empty and returns 0.
            foreach (var row in rows ?? new object[0])
            {
                Type t = row.GetType();
                // The caller's row objects are overwritten, which lets Reset and AddRule attach
                // copied or new rows to a rule. Without a ruleID, the rows must already carry
                // their RuleID.
                if (ruleID != null) t.GetProperty("RuleID").SetValue(row, ruleID.Value);
                string[] cols = Cols(t);
                // For a row type with only ItemID, RuleID and Level, this builds INSERT INTO that
                // type (RuleID,Level) VALUES (@RuleID,@Level) RETURNING ITEMID, with the row
                // itself as the parameter object.
                long id = Scalar<long>("INSERT INTO " + t.Name + " (" + string.Join(",", cols) + ") VALUES (@" + string.Join(",@", cols) + ") RETURNING ITEMID", row);
                // The key is written back so the same objects can then be passed to ChangeRows or
                // DeleteRows, which match on ItemID.
                t.GetProperty("ItemID").SetValue(row, id);
                n++;
            }
            return n;
        }

        /// <summary>
        /// Updates every non-key column of each row, RuleID included, matching on ItemID, and sums
        /// the affected counts. Unlike AddRows, a null list is not treated as empty.
        /// </summary>
        private long ChangeRows(IEnumerable rows) => rows.Cast<object>().Sum(r =>
            Execute("UPDATE " + r.GetType().Name + " SET " + string.Join(",", Cols(r.GetType()).Select(c => c + "=@" + c)) + " WHERE ITEMID = @ItemID", r));

        private long DeleteRows(IEnumerable rows) => rows.Cast<object>().Sum(r => Execute("DELETE FROM " + r.GetType().Name + " WHERE ITEMID = @ItemID", r));

        private long DeleteRule(Type t, long ruleID) => Execute("DELETE FROM " + t.Name + " WHERE RULEID = @ruleID", new { ruleID });

        /// <summary>
        /// 该节：删去 ruleID 的行，复制默认规则的行；两者为同一规则时不动
        /// </summary>
        private long Reset(Type t, long ruleID, long defaultRuleID)
        {
            // Without this guard, the delete would first empty the default rule, and the copy
            // would then read nothing.
            if (ruleID == defaultRuleID)
                return 0;
            // Deleting before copying keeps the new copies from being removed with the old rows.
            // The copies get new ITEMIDs, and the return value counts copies, not deleted rows.
            DeleteRule(t, ruleID);
            return AddRows(Rows(t, defaultRuleID), ruleID);
        }

        #endregion

        /// <summary>
        /// 默认规则是 ATTRULE 中 ISDEFAULT 为真的唯一一条；返回其 RULEID（即 defaultRuleID），首次调用时连同各节一行建立
        /// </summary>
        public long AttRule_Init()
        {
            // A result of 0 is taken to mean that no default rule exists yet, which leads to
            // creating one.
            long id = Scalar<long>("SELECT RULEID FROM ATTRULE WHERE ISDEFAULT");
            // The seeded rule gets one row per section. Its holiday row uses January 1 of the year
            // in which it is created, and it is stored only once.
            return id != 0 ? id : AddRule(new AttRuleInfo
            {
                RuleName = "默认规则",
                BasicInfoList = new List<BasicInfo> { new BasicInfo { LateAllowMinutes = 5, EarlyAllowMinutes = 5, LateAsAbsentMinutes = 120, EarlyAsAbsentMinutes = 120, OverTimeMinMinutes = 30 } },
                ShiftRulesList = new List<ShiftRulesInfo> { new ShiftRulesInfo { NoOnPunchAs = 1, NoOnPunchMinutes = 60, NoOffPunchAs = 1, NoOffPunchMinutes = 60 } },
                UnNormalDayList = new List<UnNormalDayInfo> { new UnNormalDayInfo { DayType = 2, BeginDate = new DateTime(DateTime.Today.Year, 1, 1), EndDate = new DateTime(DateTime.Today.Year, 1, 1), DayName = "元旦" } },
                LateLevelList = new List<LateLevelInfo> { new LateLevelInfo { Level = 1, MinMinutes = 1, MaxMinutes = 30 } },
                LeaveEarlyLevelList = new List<LeaveEarlyLevelInfo> { new LeaveEarlyLevelInfo { Level = 1, MinMinutes = 1, MaxMinutes = 30 } },
                OutShiftRatioList = new List<OutShiftRatioInfo> { new OutShiftRatioInfo { DayType = 0, Ratio = 1 } },
                VacationShiftRatioList = new List<VacationShiftRatioInfo> { new VacationShiftRatioInfo { VacationTypeID = 1, VacationName = "事假", Ratio = 1 } },
                OverTimeShiftRatioList = new List<OverTimeShiftRatioInfo> { new OverTimeShiftRatioInfo { DayType = 0, Ratio = 1.5 } },
                ReportItemList = new List<ReportItemInfo> { new ReportItemInfo { ItemName = "出勤", Unit = "天", IsShow = true } },
            }, true);
        }

        private long AddRule(AttRuleInfo attRule, bool isDefault)
        {
            // The header goes in first because its generated RULEID is written back to attRule and
            // then stamped onto every section row.
            attRule.RuleID = Scalar<long>("INSERT INTO ATTRULE (RULENAME, ISDEFAULT) VALUES (@RuleName, @isDefault) RETURNING RULEID", new { attRule.RuleName, isDefault });
            // AddRows skips null section lists, so a rule may be added with some sections empty.
            foreach (var s in Sections)
                AddRows((IEnumerable)s.GetValue(attRule), attRule.RuleID);
            return attRule.RuleID;
        }

        public long Rule_GetByID(long ruleID, out RuleInfo ruleInfo)
        {
            // Reads the header only, without sections. Returns 1 when found and 0 otherwise.
            ruleInfo = QueryFirst<RuleInfo>("SELECT RULEID, RULENAME FROM ATTRULE WHERE RULEID = @ruleID", new { ruleID });
            return ruleInfo == null ? 0 : 1;
        }

        public long AttRule_GetByID(long ruleID, out AttRuleInfo attRule)
        {
            attRule = QueryFirst<AttRuleInfo>("SELECT RULEID, RULENAME FROM ATTRULE WHERE RULEID = @ruleID", new { ruleID });
            if (attRule == null) return 0;
            // Every section is loaded, and a section with no rows becomes an empty list rather
            // than null.
            foreach (var s in Sections)
                s.SetValue(attRule, Rows(RowType(s), ruleID));
            return 1;
        }

        /// <summary>
        /// Rules added here get ISDEFAULT false, so within this class only AttRule_Init creates a
        /// default.
        /// </summary>
        public long AttRule_Add(AttRuleInfo attRule) => AddRule(attRule, false);

        public long AttRule_Delete(long ruleID)
        {
            // Section rows are deleted first, then the header. The result counts only the header
            // rows deleted.
            foreach (var s in Sections)
                DeleteRule(RowType(s), ruleID);
            return Execute("DELETE FROM ATTRULE WHERE RULEID = @ruleID", new { ruleID });
        }

        public long AttRule_GetAll(out List<AttRuleInfo> listAttRule)
        {
            // Each rule is loaded through AttRule_GetByID, which costs one header query plus one
            // query per section for every rule.
            listAttRule = Query<long>("SELECT RULEID FROM ATTRULE ORDER BY RULEID").Select(id => { AttRule_GetByID(id, out AttRuleInfo r); return r; }).ToList();
            return listAttRule.Count;
        }

        /// <summary>
        /// 把该规则各节恢复为默认规则的
        /// </summary>
        public long AttRule_Recover(AttRuleInfo attRule)
        {
            // AttRule_Init makes sure a default exists, creating the seeded one if needed, before
            // its rows are copied.
            long defaultRuleID = AttRule_Init();
            // Sums the rows copied across all sections. Recovering the default rule itself returns
            // 0, because Reset skips it.
            return Sections.Sum(s => Reset(RowType(s), attRule.RuleID, defaultRuleID));
        }

        #region 各节

        /// <summary>
        /// The wrappers below bind one row type to the shared helpers. Their Add methods pass no
        /// ruleID, so each row's own RuleID decides its rule. The attRule argument is changed in
        /// place and never reassigned, despite ref.
        /// </summary>
        public void GetBasicInfoByRuleID(long ruleID, ref AttRuleInfo attRule) => Fill(typeof(BasicInfo), ruleID, attRule);
        public long AttRule_BasicInfo_Add(List<BasicInfo> listBasicInfo) => AddRows(listBasicInfo);
        public long AttRule_BasicInfo_Change(List<BasicInfo> listBasicInfo) => ChangeRows(listBasicInfo);
        /// <summary>
        /// ruleID1 is the rule being reset, and ruleID2 is the rule whose rows are copied into it.
        /// </summary>
        public long AttRule_BasicInfo_ReSet(long ruleID1, long ruleID2) => Reset(typeof(BasicInfo), ruleID1, ruleID2);
        public long AttRule_BasicInfo_Delete(long ruleID) => DeleteRule(typeof(BasicInfo), ruleID);

        public void GetShiftRuleInfoByRuleID(long ruleID, ref AttRuleInfo attRule) => Fill(typeof(ShiftRulesInfo), ruleID, attRule);
        public long AttRule_ShiftRule_Add(List<ShiftRulesInfo> listShiftRuleInfo) => AddRows(listShiftRuleInfo);
        public long AttRule_ShiftRule_Change(List<ShiftRulesInfo> listShiftRuleInfo) => ChangeRows(listShiftRuleInfo);
        public long AttRule_ShiftRule_Reset(long retRuleID, long defaultRuleID) => Reset(typeof(ShiftRulesInfo), retRuleID, defaultRuleID);

        public void GetUnnormalDayInfoByRuleID(long ruleID, ref AttRuleInfo attRule) => Fill(typeof(UnNormalDayInfo), ruleID, attRule);
        public long AttRule_UnNormalDay_Add(List<UnNormalDayInfo> ListUnNormalDay) => AddRows(ListUnNormalDay);
        /// <summary>
        /// Deletes only the listed rows by ItemID, whereas the Delete methods that take a ruleID
        /// clear the section for the whole rule.
        /// </summary>
        public long AttRule_UnNormalDay_Delete(List<UnNormalDayInfo> listUnNormalDay) => DeleteRows(listUnNormalDay);
        public long AttRule_UnNormalDay_Change(List<UnNormalDayInfo> listUnNormalDay) => ChangeRows(listUnNormalDay);
        public long AttRule_UnNormalDay_ReSet(long ruleID, long defaultRuleID) => Reset(typeof(UnNormalDayInfo), ruleID, defaultRuleID);

        public void GetLateLevelInfoByRuleID(long ruleID, ref AttRuleInfo attRule) => Fill(typeof(LateLevelInfo), ruleID, attRule);
        public long AttRule_LaterLevel_Add(List<LateLevelInfo> listLateLevelInfo) => AddRows(listLateLevelInfo);
        public long AttRule_LaterLevel_Delete(long ruleID) => DeleteRule(typeof(LateLevelInfo), ruleID);
        public long AttRule_LaterLevel_Change(List<LateLevelInfo> listLateLevelInfo) => ChangeRows(listLateLevelInfo);
        public long AttRule_LateLevel_Reset(long retRuleID, long defaultRuleID) => Reset(typeof(LateLevelInfo), retRuleID, defaultRuleID);

        public void GetLeaveEarlyInfoByRuleID(long ruleID, ref AttRuleInfo attRule) => Fill(typeof(LeaveEarlyLevelInfo), ruleID, attRule);
        public long AttRule_EarlyLevel_Add(List<LeaveEarlyLevelInfo> listLeaveEarlyLevelInfo) => AddRows(listLeaveEarlyLevelInfo);
        public long AttRule_EarlyLevel_Delete(long ruleID) => DeleteRule(typeof(LeaveEarlyLevelInfo), ruleID);
        public long AttRule_EarlyLevel_Change(List<LeaveEarlyLevelInfo> listLeaveEarlyLevelInfo) => ChangeRows(listLeaveEarlyLevelInfo);
        public long AttRule_EarlyLevel_Reset(long retRuleID, long defaultRuleID) => Reset(typeof(LeaveEarlyLevelInfo), retRuleID, defaultRuleID);

        public void GetOutShiftRatioInfoByRuleID(long ruleID, ref AttRuleInfo attRule) => Fill(typeof(OutShiftRatioInfo), ruleID, attRule);
        public long AttRule_OutShiftRatio_Add(List<OutShiftRatioInfo> listOutShiftRatioInfo) => AddRows(listOutShiftRatioInfo);
        public long AttRule_OutShiftRatio_Change(List<OutShiftRatioInfo> listOutShiftRatio) => ChangeRows(listOutShiftRatio);
        public long AttRule_OutShiftRatio_Delete(List<OutShiftRatioInfo> listOutShiftRatio) => DeleteRows(listOutShiftRatio);
        public long AttRule_OutShiftRatio_Reset(long retRuleID, long defaultRuleID) => Reset(typeof(OutShiftRatioInfo), retRuleID, defaultRuleID);

        public void GetVacationShiftRatioInfoByRuleID(long ruleID, ref AttRuleInfo attRule) => Fill(typeof(VacationShiftRatioInfo), ruleID, attRule);
        public long AttRule_VacationShiftRatio_Add(List<VacationShiftRatioInfo> listVacationShiftRatio) => AddRows(listVacationShiftRatio);
        public long AttRule_VacationShiftRatio_Change(List<VacationShiftRatioInfo> listVacationRatio) => ChangeRows(listVacationRatio);
        public long AttRule_VacationShiftRatio_Delete(List<VacationShiftRatioInfo> listVacationRatio) => DeleteRows(listVacationRatio);
        public long AttRule_VacationShiftRation_Reset(long retRuleID, long defaultRuleID) => Reset(typeof(VacationShiftRatioInfo), retRuleID, defaultRuleID);

        public void GetOverTimeShiftRationInfoByRuleID(long ruleID, ref AttRuleInfo attRule) => Fill(typeof(OverTimeShiftRatioInfo), ruleID, attRule);
        public long AttRule_OverTimeShiftRatio_Add(List<OverTimeShiftRatioInfo> listOverTimeShiftRatio) => AddRows(listOverTimeShiftRatio);
        public long AttRule_OverTimeShiftRatio_Change(List<OverTimeShiftRatioInfo> listOverTimeRatio) => ChangeRows(listOverTimeRatio);
        public long AttRule_OverTimeShiftRatio_Delete(List<OverTimeShiftRatioInfo> listOverTimeRatio) => DeleteRows(listOverTimeRatio);
        public long AttRule_OverTimeShiftRatio_Reset(long retRuleID, long defaultRuleID) => Reset(typeof(OverTimeShiftRatioInfo), retRuleID, defaultRuleID);

        public void GetReportItemInfoByRuleID(long ruleID, ref AttRuleInfo attRule) => Fill(typeof(ReportItemInfo), ruleID, attRule);
        public long AttRule_ReportItem_Add(List<ReportItemInfo> listReportItemInfo) => AddRows(listReportItemInfo);
        public long AttRule_ReportItem_Reset(long retRuleID, long defaultRuleID) => Reset(typeof(ReportItemInfo), retRuleID, defaultRuleID);
        public long AttRule_ReportItem_Change(List<ReportItemInfo> listReportItemInfo) => ChangeRows(listReportItemInfo);

        #endregion
    }
}

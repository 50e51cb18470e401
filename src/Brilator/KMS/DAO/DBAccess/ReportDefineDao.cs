/*
 * Stores and reads report definitions and report items, and turns a definition into SQL. A report
 * is a row in RPTREPORT plus its ordered items, table joins and WHERE conditions; saving deletes
 * and reinserts all of them inside InTx. Items live in RPTITEM, and ITEMTYPE is the item's index
 * in ItemKinds, which picks the class that Dapper maps each row into. CreateDataTable derives the
 * tables and joins from the chosen items by a breadth-first search over RPTRELATION. GetDtByStr
 * then assembles the SELECT from them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Brilator.KMS.Common.ReportDefine;
using Brilator.KMS.Common.Item;
using Brilator.KMS.Common.Report;
using Brilator.RCS.DBCommon;
using Dapper;

namespace Brilator.KMS.DAO.DBAccess
{
    public class ReportDefineDao : DaoBase, IReportDefineDao
    {
        /// <summary>
        /// 项目的类，下标即 RPTITEM.ITEMTYPE；0 原子项目为表的列，其余为自定义项目
        /// </summary>
        private static readonly Type[] ItemKinds = { typeof(DBAtomItem), typeof(DBConstantItem), typeof(DBFunctionItem), typeof(DBExpressCalcutedItem), typeof(DBCastItem), typeof(DBCaseItem) };

        public ReportDefineDao(IExecuteSql conn) : base(conn)
        {
        }

        #region 共用
        /// <summary>
        /// table is appended as raw text, which is how callers can add an ORDER BY to it.
        /// </summary>
        private long List<T>(out List<T> list, string table)
        {
            list = Query<T>("SELECT * FROM " + table);
            return list.Count;
        }

        private IEnumerable<DBItem> Items(int kind)
        {
            // The non-generic Dapper Query maps each row into the runtime type given; Cast then
            // exposes the rows as DBItem.
            return Db.Query(ItemKinds[kind], "SELECT * FROM RPTITEM WHERE ITEMTYPE = @kind", new { kind }).Cast<DBItem>();
        }

        private Dictionary<string, T> Items<T>() where T : DBItem
        {
            // ToDictionary throws when two rows of the same kind share an ItemID.
            return Items(Array.IndexOf(ItemKinds, typeof(T))).Cast<T>().ToDictionary(i => i.ItemID);
        }
        #endregion

        #region 报表
        public void GetReportInfo(out Dictionary<string, ReportInfo> dicReprotInfo)
        {
            // Atom items come from kind 0 and custom items from kinds 1–5, so this lookup covers
            // every item a report can reference.
            Dictionary<string, DBItem> items = Items(0).Concat(GetAllDBItemInfo().Values).ToDictionary(i => i.ItemID);
            dicReprotInfo = Query<ReportInfo>("SELECT * FROM RPTREPORT").ToDictionary(r => r.ReportID);
            foreach (ReportInfo r in dicReprotInfo.Values)
            {
                object id = new { r.ReportID };
                // ORDER BY ID keeps the saved item order. Item IDs that no longer exist in RPTITEM
                // are silently dropped from the report.
                r.Items = Query<string>("SELECT ITEMID FROM RPTREPORTITEM WHERE REPORTID = @ReportID ORDER BY ID", id).Where(items.ContainsKey).Select(i => items[i]).ToList();
                r.TableJoins = Query<ReportTableJoin>("SELECT * FROM RPTTABLEJOIN WHERE REPORTID = @ReportID ORDER BY ID", id);
                r.Conditions = Query<ReportInfoWhere>("SELECT * FROM RPTWHERE WHERE REPORTID = @ReportID", id);
            }
        }

        public void DeleteReport(string reportID)
        {
            InTx(() =>
            {
                foreach (string table in new[] { "RPTREPORT", "RPTREPORTITEM", "RPTWHERE", "RPTTABLEJOIN" })
                {
                    DeleteByReport(table, reportID);
                }
            });
        }

        private void DeleteByReport(string table, string reportID)
        {
            Execute("DELETE FROM " + table + " WHERE REPORTID = @reportID", new { reportID });
        }

        public void DeleteConditionByReportID(string reportID)
        {
            DeleteByReport("RPTWHERE", reportID);
        }

        public void DeleteTableJoinByReportID(string reportID)
        {
            DeleteByReport("RPTTABLEJOIN", reportID);
        }

        public void SaveCondition(List<ReportInfoWhere> listReportWhere)
        {
            Execute("INSERT INTO RPTWHERE (REPORTID, WHERESTR) VALUES (@ReportID, @WhereStr)", listReportWhere);
        }

        public void SaveTableJoin(List<ReportTableJoin> listReportTableJoin)
        {
            Execute("INSERT INTO RPTTABLEJOIN (REPORTID, JOINTYPE, TABLE1, COLUMN1, TABLE2, COLUMN2) VALUES (@ReportID, @JoinType, @Table1, @Column1, @Table2, @Column2)", listReportTableJoin);
        }

        /// <summary>
        /// 保存（替换）报表及其项目、条件与表连接
        /// </summary>
        public void SaveReport(ReportInfo reportInfo)
        {
            string reportID = reportInfo.ReportID;
            reportInfo.Conditions.ForEach(w => w.ReportID = reportID);
            reportInfo.TableJoins.ForEach(j => j.ReportID = reportID);
            InTx(() =>
            {
                // Delete-then-insert inside one InTx replaces the old definition, so a failure
                // part-way through does not leave a half-saved report.
                DeleteReport(reportID);
                Execute("INSERT INTO RPTREPORT (REPORTID, REPORTNAME, TABLENAMES) VALUES (@ReportID, @ReportName, @TableNames)", reportInfo);
                // Only ItemID is stored per item; the item's content stays in RPTITEM.
                Execute("INSERT INTO RPTREPORTITEM (REPORTID, ITEMID) VALUES (@ReportID, @ItemID)", reportInfo.Items.Select(i => new { ReportID = reportID, i.ItemID }));
                SaveCondition(reportInfo.Conditions);
                SaveTableJoin(reportInfo.TableJoins);
            });
        }

        /// <summary>
        /// 按报表的项目、主表、表连接与条件取数；列名为项目ID
        /// </summary>
        public DataTable GetDtByStr(ReportInfo reportInfo)
        {
            // Each item expression is aliased C0, C1 and so on, because an expression is not a
            // valid column name; the loop below renames the columns to ItemIDs by position. Only
            // the first name in TableNames goes in FROM, and every other table must come in
            // through TableJoins.
            string sql = "SELECT " + string.Join(", ", reportInfo.Items.Select((i, n) => i.ItemExpress + " AS C" + n))
                + " FROM " + reportInfo.TableNames.Split(',')[0]
                + string.Concat(reportInfo.TableJoins.Select(j => string.Format(" {0} {1} ON {2}.{3} = {1}.{4}", j.JoinType, j.Table2, j.Table1, j.Column1, j.Column2)))
                + (reportInfo.Conditions.Count == 0 ? "" : " WHERE " + string.Join(" AND ", reportInfo.Conditions.Select(w => "(" + w.WhereStr + ")")));
            DataTable dt = new DataTable("Report");
            using (IDataReader reader = Db.ExecuteReader(sql))
            {
                dt.Load(reader);
            }
            for (int n = 0; n < reportInfo.Items.Count; n++)
            {
                dt.Columns[n].ColumnName = reportInfo.Items[n].ItemID;
            }
            return dt;
        }

        /// <summary>
        /// SQL 能否执行（只编译，不执行）
        /// </summary>
        public bool valiDateReport(string strSql)
        {
            try
            {
                using (IDbCommand cmd = Db.CreateCommand())
                {
                    cmd.CommandText = strSql;
                    // Prepare sends the statement to the server for compiling without running it;
                    // any exception, syntax or otherwise, yields false.
                    cmd.Prepare();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 由选中的项目得出取数的表（第一个为主表），并按表关系逐个连接其余的表
        /// </summary>
        public ReportInfo CreateDataTable(ReportInfo sourceReportInfo)
        {
            List<DBTableRelations> relations;
            GetTableRelations(out relations);
            // Each relation is also added reversed, so the search can follow a relation from
            // either table.
            relations.AddRange(relations.Select(x => new DBTableRelations { Table1 = x.Table2, Column1 = x.Column2, Table2 = x.Table1, Column2 = x.Column1 }).ToList());
            // Tables keep the order in which the items name them, and the first becomes the main
            // table; with no tables nothing is joined and TableNames ends up empty.
            List<string> tables = sourceReportInfo.Items.Where(i => !string.IsNullOrEmpty(i.TableNames)).SelectMany(i => i.TableNames.Split(',')).Distinct().ToList();
            List<string> joined = tables.Take(1).ToList();
            sourceReportInfo.TableJoins = new List<ReportTableJoin>();
            List<DBTableRelations> path;
            while ((path = Path(relations, joined, tables)) != null)
            {
                foreach (DBTableRelations rel in path)
                {
                    sourceReportInfo.TableJoins.Add(new ReportTableJoin { JoinType = "LEFT JOIN", Table1 = rel.Table1, Column1 = rel.Column1, Table2 = rel.Table2, Column2 = rel.Column2 });
                    // Intermediate tables along the path are marked as joined as well, so later
                    // paths can start from them.
                    joined.Add(rel.Table2);
                }
            }
            // Selected tables that no relation chain reaches are left out of TableNames.
            sourceReportInfo.TableNames = string.Join(",", joined);
            return sourceReportInfo;
        }

        /// <summary>
        /// 由已连接的表到最近的未连接的选中表所经的表关系（广度优先）；没有则为 null
        /// </summary>
        private static List<DBTableRelations> Path(List<DBTableRelations> relations, List<string> joined, List<string> tables)
        {
            // Every joined table starts with an empty path; a key in paths also marks that table
            // as visited.
            var paths = joined.ToDictionary(t => t, t => new List<DBTableRelations>());
            for (Queue<string> next = new Queue<string>(joined); next.Count > 0;)
            {
                string t = next.Dequeue();
                // Example: joined [A], selected [A, C], relations A–B and B–C. B is reached first
                // but is not selected, so the search goes on to C and returns [A→B, B→C].
                if (!joined.Contains(t) && tables.Contains(t))
                    return paths[t];
                foreach (DBTableRelations rel in relations.Where(x => x.Table1 == t && !paths.ContainsKey(x.Table2)))
                {
                    paths[rel.Table2] = paths[t].Concat(new[] { rel }).ToList();
                    next.Enqueue(rel.Table2);
                }
            }
            return null;
        }
        #endregion

        #region 元数据
        public long GetDBTableInfo(out List<DBTable> DBTableInfo)
        {
            return List(out DBTableInfo, "RPTTABLE");
        }

        public long GetDBItemInfo(out List<DBAtomItem> DBItemInfo)
        {
            DBItemInfo = GetAllAtomItem().Values.ToList();
            return DBItemInfo.Count;
        }

        public long GetDBFunctionInfo(out List<DBFunction> DBFuctionInfo)
        {
            return List(out DBFuctionInfo, "RPTFUNCTION");
        }

        public long GetReportBackgroundColor(out List<ReportBackgroundColor> ReportBackgroundColorInfo)
        {
            return List(out ReportBackgroundColorInfo, "RPTCOLOR ORDER BY COLORID");
        }

        public long GetTableRelations(out List<DBTableRelations> DBTableRelationsInfo)
        {
            return List(out DBTableRelationsInfo, "RPTRELATION");
        }

        public long GetDBExpressCalcutedInfo(out List<DBExpressCalcuted> DBExpressCalcutedInfo)
        {
            return List(out DBExpressCalcutedInfo, "RPTEXPRESS");
        }

        public long GetDBCalInfo(out List<DBCal> DBCalInfo)
        {
            return List(out DBCalInfo, "RPTCAL");
        }

        public long GetDBJoinInfo(out List<DBJoin> DBJoinInfo)
        {
            return List(out DBJoinInfo, "RPTJOIN");
        }

        public long GetDBSameTableInfo(out List<DBSameTableInfo> DBSameTableInfo)
        {
            return List(out DBSameTableInfo, "RPTSAMETABLE");
        }
        #endregion

        #region 项目
        /// <summary>
        /// 删除自定义项目；isModify 为修改前的删除，报表仍引用之，否则一并从报表中去掉
        /// </summary>
        public void RemoveDbItem(DBItem dbItem, bool isModify)
        {
            object id = new { dbItem.ItemID };
            InTx(() =>
            {
                // ITEMTYPE > 0 keeps atom items (kind 0) from ever being deleted here.
                Execute("DELETE FROM RPTITEM WHERE ITEMID = @ItemID AND ITEMTYPE > 0", id);
                Execute("DELETE FROM RPTCASEWHEN WHERE ITEMID = @ItemID", id);
                if (!isModify)
                {
                    Execute("DELETE FROM RPTREPORTITEM WHERE ITEMID = @ItemID", id);
                }
            });
        }

        /// <summary>
        /// 保存（替换）自定义项目，Case 项目连同其 When → Then
        /// </summary>
        public void SaveDbItem(DBItem dbItem)
        {
            DBCaseItem caseItem = dbItem as DBCaseItem;
            InTx(() =>
            {
                // A modify-style delete keeps the RPTREPORTITEM rows, so reports still reference
                // the item after it is saved again under the same ItemID.
                RemoveDbItem(dbItem, true);
                Execute("INSERT INTO RPTITEM (ITEMID, ITEMTYPE, ITEMNAME, ITEMEXPRESS, TABLENAMES, DATATYPE) VALUES (@ItemID, @kind, @ItemName, @ItemExpress, @TableNames, @DataType)",
                    new { dbItem.ItemID, kind = Array.IndexOf(ItemKinds, dbItem.GetType()), dbItem.ItemName, dbItem.ItemExpress, dbItem.TableNames, dbItem.DataType });
                if (caseItem != null)
                {
                    // Each WhenThen pair becomes one row, with the key in WHENSTR and the value in
                    // THENSTR.
                    Execute("INSERT INTO RPTCASEWHEN (ITEMID, WHENSTR, THENSTR) VALUES (@ItemID, @Key, @Value)", caseItem.WhenThen.Select(p => new { caseItem.ItemID, p.Key, p.Value }));
                }
            });
        }

        public Dictionary<string, DBItem> GetAllDBItemInfo()
        {
            // Range(1, Length - 1) covers kinds 1 to 5, the custom items only; the same ItemID in
            // two kinds throws.
            return Enumerable.Range(1, ItemKinds.Length - 1).SelectMany(Items).ToDictionary(i => i.ItemID);
        }

        public Dictionary<string, DBAtomItem> GetAllAtomItem()
        {
            return Items<DBAtomItem>();
        }

        public Dictionary<string, DBConstantItem> GetAllConstantItem()
        {
            return Items<DBConstantItem>();
        }

        public Dictionary<string, DBFunctionItem> GetAllFunctionItemInfo()
        {
            return Items<DBFunctionItem>();
        }

        public Dictionary<string, DBExpressCalcutedItem> GetAllExpressItemInfo()
        {
            return Items<DBExpressCalcutedItem>();
        }

        public Dictionary<string, DBCastItem> GetAllCastInfo()
        {
            return Items<DBCastItem>();
        }

        public Dictionary<string, DBCaseItem> GetAllCaseInfo()
        {
            return Items<DBCaseItem>();
        }

        /// <summary>
        /// Case 项目ID → (When → Then)
        /// </summary>
        public void GetAllCaseWhenInfo(out Dictionary<string, Dictionary<string, string>> caseThenWhen)
        {
            // Rows are grouped by item, and a repeated WhenStr within one item makes the inner
            // ToDictionary throw.
            caseThenWhen = Query<(string ItemID, string WhenStr, string ThenStr)>("SELECT ITEMID, WHENSTR, THENSTR FROM RPTCASEWHEN").GroupBy(r => r.ItemID)
                .ToDictionary(g => g.Key, g => g.ToDictionary(r => r.WhenStr, r => r.ThenStr));
        }
        #endregion
    }
}

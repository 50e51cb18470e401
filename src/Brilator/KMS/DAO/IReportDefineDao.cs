/*
 * Covers user-defined reports and the catalog of database items they are built from. A ReportInfo
 * is saved or deleted separately from its conditions and table joins, so a full save or delete
 * takes several calls. The Get...Info members fill out lists and return a long, while the
 * GetAll... members return string-keyed dictionaries directly.
 */
using System.Collections.Generic;
using System.Data;
using Brilator.KMS.Common.ReportDefine;
using Brilator.KMS.Common.Item;
using Brilator.KMS.Common.Report;
using Brilator.RCS.DBCommon;

namespace Brilator.KMS.DAO
{
    public interface IReportDefineDao
    {
        void GetReportInfo(out Dictionary<string, ReportInfo> dicReprotInfo);
        void DeleteReport(string reportID);
        void DeleteConditionByReportID(string reportID);
        void DeleteTableJoinByReportID(string reportID);
        void SaveCondition(List<ReportInfoWhere> listReportWhere);
        void SaveTableJoin(List<ReportTableJoin> listReportTableJoin);
        void SaveReport(ReportInfo reportInfo);
        DataTable GetDtByStr(ReportInfo reportInfo);
        bool valiDateReport(string strSql);
        long GetDBTableInfo(out List<DBTable> DBTableInfo);
        long GetDBItemInfo(out List<DBAtomItem> DBItemInfo);
        long GetDBFunctionInfo(out List<DBFunction> DBFuctionInfo);
        long GetReportBackgroundColor(out List<ReportBackgroundColor> ReportBackgroundColorInfo);
        long GetTableRelations(out List<DBTableRelations> DBTableRelationsInfo);
        long GetDBExpressCalcutedInfo(out List<DBExpressCalcuted> DBExpressCalcutedInfo);
        long GetDBCalInfo(out List<DBCal> DBCalInfo);
        long GetDBJoinInfo(out List<DBJoin> DBJoinInfo);
        long GetDBSameTableInfo(out List<DBSameTableInfo> DBSameTableInfo);
        void RemoveDbItem(DBItem dbItem, bool isModify);
        void SaveDbItem(DBItem dbItem);
        Dictionary<string, DBItem> GetAllDBItemInfo();
        Dictionary<string, DBAtomItem> GetAllAtomItem();
        Dictionary<string, DBConstantItem> GetAllConstantItem();
        Dictionary<string, DBFunctionItem> GetAllFunctionItemInfo();
        Dictionary<string, DBExpressCalcutedItem> GetAllExpressItemInfo();
        Dictionary<string, DBCastItem> GetAllCastInfo();
        Dictionary<string, DBCaseItem> GetAllCaseInfo();
        /// <summary>
        /// caseThenWhen is a two-level dictionary: each string key maps to an inner
        /// string-to-string map.
        /// </summary>
        void GetAllCaseWhenInfo(out Dictionary<string, Dictionary<string, string>> caseThenWhen);
        /// <summary>
        /// Takes a source ReportInfo and returns a ReportInfo, rather than changing one through
        /// ref.
        /// </summary>
        ReportInfo CreateDataTable(ReportInfo sourceReportInfo);
    }
}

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
    public class ReportDefineDao : DaoBase, IReportDefineDao
    {
        public ReportDefineDao(IExecuteSql conn) : base(conn)
        {
        }

        public void GetReportInfo(out Dictionary<string, ReportInfo> dicReprotInfo)
        {
            throw new NotImplementedException();
        }

        public void DeleteReport(string reportID)
        {
            throw new NotImplementedException();
        }

        public void DeleteConditionByReportID(string reportID)
        {
            throw new NotImplementedException();
        }

        public void DeleteTableJoinByReportID(string reportID)
        {
            throw new NotImplementedException();
        }

        public void SaveCondition(List<ReportInfoWhere> listReportWhere)
        {
            throw new NotImplementedException();
        }

        public void SaveTableJoin(List<ReportTableJoin> listReportTableJoin)
        {
            throw new NotImplementedException();
        }

        public void SaveReport(ReportInfo reportInfo)
        {
            throw new NotImplementedException();
        }

        public DataTable GetDtByStr(ReportInfo reportInfo)
        {
            throw new NotImplementedException();
        }

        public bool valiDateReport(string strSql)
        {
            throw new NotImplementedException();
        }

        public long GetDBTableInfo(out List<DBTable> DBTableInfo)
        {
            throw new NotImplementedException();
        }

        public long GetDBItemInfo(out List<DBAtomItem> DBItemInfo)
        {
            throw new NotImplementedException();
        }

        public long GetDBFunctionInfo(out List<DBFunction> DBFuctionInfo)
        {
            throw new NotImplementedException();
        }

        public long GetReportBackgroundColor(out List<ReportBackgroundColor> ReportBackgroundColorInfo)
        {
            throw new NotImplementedException();
        }

        public long GetTableRelations(out List<DBTableRelations> DBTableRelationsInfo)
        {
            throw new NotImplementedException();
        }

        public long GetDBExpressCalcutedInfo(out List<DBExpressCalcuted> DBExpressCalcutedInfo)
        {
            throw new NotImplementedException();
        }

        public long GetDBCalInfo(out List<DBCal> DBCalInfo)
        {
            throw new NotImplementedException();
        }

        public long GetDBJoinInfo(out List<DBJoin> DBJoinInfo)
        {
            throw new NotImplementedException();
        }

        public long GetDBSameTableInfo(out List<DBSameTableInfo> DBSameTableInfo)
        {
            throw new NotImplementedException();
        }

        public void RemoveDbItem(DBItem dbItem, bool isModify)
        {
            throw new NotImplementedException();
        }

        public void SaveDbItem(DBItem dbItem)
        {
            throw new NotImplementedException();
        }

        public Dictionary<string, DBItem> GetAllDBItemInfo()
        {
            throw new NotImplementedException();
        }

        public Dictionary<string, DBAtomItem> GetAllAtomItem()
        {
            throw new NotImplementedException();
        }

        public Dictionary<string, DBConstantItem> GetAllConstantItem()
        {
            throw new NotImplementedException();
        }

        public Dictionary<string, DBFunctionItem> GetAllFunctionItemInfo()
        {
            throw new NotImplementedException();
        }

        public Dictionary<string, DBExpressCalcutedItem> GetAllExpressItemInfo()
        {
            throw new NotImplementedException();
        }

        public Dictionary<string, DBCastItem> GetAllCastInfo()
        {
            throw new NotImplementedException();
        }

        public Dictionary<string, DBCaseItem> GetAllCaseInfo()
        {
            throw new NotImplementedException();
        }

        public void GetAllCaseWhenInfo(out Dictionary<string, Dictionary<string, string>> caseThenWhen)
        {
            throw new NotImplementedException();
        }

        public ReportInfo CreateDataTable(ReportInfo sourceReportInfo)
        {
            throw new NotImplementedException();
        }
    }
}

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

namespace Brilator.KMS.DAO
{
    public interface IReportDefineDao
    {
        /// <summary>
        /// 获得报表信息
        /// </summary>
        void GetReportInfo(out Dictionary<string, ReportInfo> dicReprotInfo);
        /// <summary>
        /// 删除报表
        /// </summary>
        void DeleteReport(string reportID);
        /// <summary>
        /// 根据报表ID删除Where字段
        /// </summary>
        void DeleteConditionByReportID(string reportID);
        /// <summary>
        /// 根据报表ID删除表关系表的信息
        /// </summary>
        void DeleteTableJoinByReportID(string reportID);
        /// <summary>
        /// 保存Where字段信息
        /// </summary>
        void SaveCondition(List<ReportInfoWhere> listReportWhere);
        /// <summary>
        /// 保存表关系
        /// </summary>
        void SaveTableJoin(List<ReportTableJoin> listReportTableJoin);
        /// <summary>
        /// 保存报表信息至数据库
        /// </summary>
        void SaveReport(ReportInfo reportInfo);
        /// <summary>
        /// 根据数据取数
        /// </summary>
        DataTable GetDtByStr(ReportInfo reportInfo);
        /// <summary>
        /// 验证报表
        /// </summary>
        bool valiDateReport(string strSql);
        /// <summary>
        /// 获得数据库表信息
        /// </summary>
        long GetDBTableInfo(out List<DBTable> DBTableInfo);
        /// <summary>
        /// 获得数据库原子属性信息
        /// </summary>
        long GetDBItemInfo(out List<DBAtomItem> DBItemInfo);
        /// <summary>
        /// 获得数据库计算公式信息
        /// </summary>
        long GetDBFunctionInfo(out List<DBFunction> DBFuctionInfo);
        /// <summary>
        /// 获得报表背景色信息
        /// </summary>
        long GetReportBackgroundColor(out List<ReportBackgroundColor> ReportBackgroundColorInfo);
        /// <summary>
        /// 获得表关系
        /// </summary>
        long GetTableRelations(out List<DBTableRelations> DBTableRelationsInfo);
        /// <summary>
        /// 获得原子属性是可表达式时该属性列表
        /// </summary>
        long GetDBExpressCalcutedInfo(out List<DBExpressCalcuted> DBExpressCalcutedInfo);
        /// <summary>
        /// 获得时间加减信息
        /// </summary>
        long GetDBCalInfo(out List<DBCal> DBCalInfo);
        /// <summary>
        /// 获得数据连接方式信息
        /// </summary>
        long GetDBJoinInfo(out List<DBJoin> DBJoinInfo);
        /// <summary>
        /// 获得可以连接的表集合，字符串以','分隔
        /// </summary>
        long GetDBSameTableInfo(out List<DBSameTableInfo> DBSameTableInfo);
        /// <summary>
        /// 删除数据库自定义属性
        /// </summary>
        void RemoveDbItem(DBItem dbItem, bool isModify);
        /// <summary>
        /// 保存数据库自定义属性
        /// </summary>
        void SaveDbItem(DBItem dbItem);
        /// <summary>
        /// 读取数据库中所有自定义属性
        /// </summary>
        Dictionary<string, DBItem> GetAllDBItemInfo();
        /// <summary>
        /// 获取数据库原子属性
        /// </summary>
        Dictionary<string, DBAtomItem> GetAllAtomItem();
        /// <summary>
        /// 获取数据库常量属性
        /// </summary>
        Dictionary<string, DBConstantItem> GetAllConstantItem();
        /// <summary>
        /// 获取数据库函数属性
        /// </summary>
        Dictionary<string, DBFunctionItem> GetAllFunctionItemInfo();
        /// <summary>
        /// 获取数据库表达式属性
        /// </summary>
        Dictionary<string, DBExpressCalcutedItem> GetAllExpressItemInfo();
        /// <summary>
        /// 获取数据库Cast属性
        /// </summary>
        Dictionary<string, DBCastItem> GetAllCastInfo();
        /// <summary>
        /// 获取数据库Case属性
        /// </summary>
        Dictionary<string, DBCaseItem> GetAllCaseInfo();
        /// <summary>
        /// 获取数据库Case具体信息
        /// </summary>
        void GetAllCaseWhenInfo(out Dictionary<string, Dictionary<string, string>> caseThenWhen);
        /// <summary>
        /// 组织选中的属性列，需要从哪些表取数及表的连接关系
        /// </summary>
        ReportInfo CreateDataTable(ReportInfo sourceReportInfo);
    }
}

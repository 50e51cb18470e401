/*
 * Serializable report definition holding its items, the tables to read with their joins, and its
 * where conditions. The three lists start empty rather than null.
 */
using System;
using System.Collections.Generic;
using Brilator.KMS.Common.Item;

namespace Brilator.KMS.Common.ReportDefine
{
    [Serializable]
    public class ReportInfo
    {
        public string ReportID { get; set; }
        public string ReportName { get; set; }
        public List<DBItem> Items { get; set; } = new List<DBItem>();
        /// <summary>
        /// 取数的表，以','分隔，第一个为主表（CreateDataTable 填写）
        /// </summary>
        public string TableNames { get; set; }
        public List<ReportTableJoin> TableJoins { get; set; } = new List<ReportTableJoin>();
        public List<ReportInfoWhere> Conditions { get; set; } = new List<ReportInfoWhere>();
    }
}

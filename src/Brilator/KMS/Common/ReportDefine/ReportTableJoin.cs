/*
 * Serializable join between report tables. It adds the owning report id and the join keyword to
 * DBTableRelations.
 */
using System;
using Brilator.RCS.DBCommon;

namespace Brilator.KMS.Common.ReportDefine
{
    [Serializable]
    public class ReportTableJoin : DBTableRelations
    {
        public string ReportID { get; set; }
        /// <summary>
        /// 如 LEFT JOIN；Table2 为加入的表
        /// </summary>
        public string JoinType { get; set; }
    }
}

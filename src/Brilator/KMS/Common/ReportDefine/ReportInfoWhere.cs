using System;

namespace Brilator.KMS.Common.ReportDefine
{
    [Serializable]
    public class ReportInfoWhere
    {
        public string ReportID { get; set; }
        /// <summary>
        /// 客户端组织的 SQL 条件，各条以 AND 连接
        /// </summary>
        public string WhereStr { get; set; }
    }
}

using System;

namespace Brilator.KMS.Common.Item
{
    [Serializable]
    public class DBItem
    {
        public string ItemID { get; set; }
        public string ItemName { get; set; }
        /// <summary>
        /// SQL 表达式，如 EMPLOYEE.EMPLOYEECODE
        /// </summary>
        public string ItemExpress { get; set; }
        /// <summary>
        /// 该项取数的表，以','分隔
        /// </summary>
        public string TableNames { get; set; }
        /// <summary>
        /// Firebird 的类型编号
        /// </summary>
        public int DataType { get; set; }
    }
}

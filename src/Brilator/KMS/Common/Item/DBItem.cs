using System;

namespace Brilator.KMS.Common.Item
{
    [Serializable]
    public class DBItem
    {
        /// <summary>
        /// 项目的种类由其类决定（原子、常量、函数、表达式、Cast、Case）
        /// </summary>
        public string ItemID { get; set; }
        public string ItemName { get; set; }
        /// <summary>
        /// 该项的 SQL 表达式，如 EMPLOYEE.EMPLOYEECODE
        /// </summary>
        public string ItemExpress { get; set; }
        /// <summary>
        /// 该项取数的表，以','分隔
        /// </summary>
        public string TableNames { get; set; }
        /// <summary>
        /// Firebird 的数据类型编号（见 GetAllDbDataType）
        /// </summary>
        public int DataType { get; set; }
    }
}

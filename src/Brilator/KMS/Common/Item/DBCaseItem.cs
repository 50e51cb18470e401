using System;
using System.Collections.Generic;

namespace Brilator.KMS.Common.Item
{
    [Serializable]
    public class DBCaseItem : DBItem
    {
        /// <summary>
        /// 保存时的 When → Then（读取见 GetAllCaseWhenInfo）
        /// </summary>
        public Dictionary<string, string> WhenThen { get; set; }
    }
}

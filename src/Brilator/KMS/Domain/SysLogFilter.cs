/*
 * Serializable log query filter. Every field is nullable, so a query can leave any of them unset.
 */
using System;

namespace Brilator.KMS.Domain
{
    [Serializable]
    public class SysLogFilter
    {
        public DateTime? BeginTime { get; set; }
        public DateTime? EndTime { get; set; }
        public int? AdminID { get; set; }
        public int? LogType { get; set; }
    }
}

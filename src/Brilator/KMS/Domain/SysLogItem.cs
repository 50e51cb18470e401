/*
 * Serializable log entry. AdminID is nullable, and LogType is an int, matching
 * SysLogFilter.LogType.
 */
using System;

namespace Brilator.KMS.Domain
{
    [Serializable]
    public class SysLogItem
    {
        public long LogID { get; set; }
        public DateTime LogTime { get; set; }
        public int? AdminID { get; set; }
        public string AdminName { get; set; }
        public int LogType { get; set; }
        public string LogContent { get; set; }
    }
}

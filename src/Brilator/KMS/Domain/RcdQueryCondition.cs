/*
 * Serializable filter for Rcd_GetByCondition. DevID is nullable, so a query can leave the device
 * unset.
 */
using System;

namespace Brilator.KMS.Domain
{
    [Serializable]
    public class RcdQueryCondition
    {
        public long BrchID { get; set; }
        public bool WithSubBrch { get; set; }
        public string EmployeeCodeOrName { get; set; }
        public DateTime BeginTime { get; set; }
        public DateTime EndTime { get; set; }
        public long? DevID { get; set; }
    }
}

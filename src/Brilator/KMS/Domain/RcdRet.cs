/*
 * Serializable slim punch record kept in dictionaries keyed by long. It holds only the ID, the
 * employee, the time and the validity.
 */
using System;
using Brilator.KMS.Types;

namespace Brilator.KMS.Domain
{
    [Serializable]
    public class RcdRet
    {
        public long RcdID { get; set; }
        public long EmployeeID { get; set; }
        public DateTime RcdTime { get; set; }
        public RCD_ISVALIDATE IsValidate { get; set; }
    }
}

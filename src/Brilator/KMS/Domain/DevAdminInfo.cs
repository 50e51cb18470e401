/*
 * Serializable link from a device to an employee, with an int AdminLevel.
 */
using System;

namespace Brilator.KMS.Domain
{
    [Serializable]
    public class DevAdminInfo
    {
        public long DevAdminID { get; set; }
        public long DevID { get; set; }
        public long EmployeeID { get; set; }
        public int AdminLevel { get; set; }
    }
}

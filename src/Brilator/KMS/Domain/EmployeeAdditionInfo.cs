/*
 * Serializable value of one extra field for one employee, repeating AddDefName alongside AddDefID.
 */
using System;

namespace Brilator.KMS.Domain
{
    [Serializable]
    public class EmployeeAdditionInfo
    {
        public long EmployeeID { get; set; }
        public long AddDefID { get; set; }
        public string AddDefName { get; set; }
        public string AddValue { get; set; }
    }
}

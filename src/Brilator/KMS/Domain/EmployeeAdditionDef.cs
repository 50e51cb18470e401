/*
 * Serializable definition of one extra employee field: an ID and a name.
 */
using System;

namespace Brilator.KMS.Domain
{
    [Serializable]
    public class EmployeeAdditionDef
    {
        public long AddDefID { get; set; }
        public string AddDefName { get; set; }
    }
}

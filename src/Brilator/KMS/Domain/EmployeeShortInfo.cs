/*
 * Serializable subset of EmployeeInfo without card, image or extra-field data, returned by the
 * short-info members.
 */
using System;

namespace Brilator.KMS.Domain
{
    [Serializable]
    public class EmployeeShortInfo
    {
        public long EmployeeID { get; set; }
        public string EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public long BrchID { get; set; }
    }
}

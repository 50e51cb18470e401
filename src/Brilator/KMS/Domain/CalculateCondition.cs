/*
 * Serializable filter handed to attendance, record and report members. It names a branch with or
 * without its sub-branches, employees, a date range and a nullable admin ID.
 */
using System;
using System.Collections.Generic;

namespace Brilator.KMS.Domain
{
    [Serializable]
    public class CalculateCondition
    {
        public long BrchID { get; set; }
        public bool WithSubBrch { get; set; }
        public List<long> EmployeeIDList { get; set; }
        public string EmployeeNameOrCode { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        public int? OnlineAdminID { get; set; }
    }
}

/*
 * Serializable employee record. Hdcp and Photo are raw byte arrays, and the employee queries take
 * containHdcp and containPhoto flags alongside them. AdditionInfoList carries the employee's extra
 * field values.
 */
using System;
using System.Collections.Generic;

namespace Brilator.KMS.Domain
{
    [Serializable]
    public class EmployeeInfo
    {
        public long EmployeeID { get; set; }
        public string EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public long BrchID { get; set; }
        public string BrchName { get; set; }
        public string CardNo { get; set; }
        public byte[] Hdcp { get; set; }
        public byte[] Photo { get; set; }
        public List<EmployeeAdditionInfo> AdditionInfoList { get; set; }
    }
}

/*
 * Serializable administrator record. BrchIDList holds branch IDs as long, the same type
 * BranchInfo.BrchID uses.
 */
using System;
using System.Collections.Generic;

namespace Brilator.KMS.Domain
{
    [Serializable]
    public class AdminInfo
    {
        public int AdminID { get; set; }
        public string AdminName { get; set; }
        public string Password { get; set; }
        public List<long> BrchIDList { get; set; }
    }
}

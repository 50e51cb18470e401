/*
 * Serializable branch record. Brch_ModifyBrchPID changes BrchPID and the short BrchOrder together.
 */
using System;

namespace Brilator.KMS.Domain
{
    [Serializable]
    public class BranchInfo
    {
        public long BrchID { get; set; }
        public long BrchPID { get; set; }
        public string BrchName { get; set; }
        public short BrchOrder { get; set; }
    }
}

/*
 * Groups a department ID with the shifts assigned to it, as returned by department shift lookups.
 */
using System;
using System.Collections.Generic;

namespace Brilator.KMS.Types.Arrange
{
    /// <summary>
    /// 部门及其班次
    /// </summary>
    [Serializable]
    public class ArrangeBrchShift
    {
        public long BrchID { get; set; }
        public List<ShiftInfoBase> ShiftList { get; set; }
    }
}

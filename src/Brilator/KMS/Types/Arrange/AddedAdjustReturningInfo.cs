/*
 * Result of adding adjustments: the periods that were stored, and those held back because they
 * overlap another period.
 */
using System;
using System.Collections.Generic;

namespace Brilator.KMS.Types.Arrange
{
    [Serializable]
    public class AddedAdjustReturningInfo
    {
        public List<PeriodBase> AddedList { get; set; }
        public List<PeriodBase> OverlapList { get; set; }
    }
}

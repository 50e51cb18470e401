/*
 * A normal shift: lists of periods for each day of a cycle CycleDays long, keyed by day index from
 * 0.
 */
using System;
using System.Collections.Generic;

namespace Brilator.KMS.Types
{
    [Serializable]
    public class ShiftInfo : ShiftInfoBase
    {
        public int CycleDays { get; set; }
        public Dictionary<int, List<PeriodNormal>> DayPrdList { get; set; }
    }
}

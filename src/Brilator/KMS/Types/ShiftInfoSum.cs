/*
 * Sum shift: SumMinutes is the number of minutes due each day.
 */
using System;

namespace Brilator.KMS.Types
{
    [Serializable]
    public class ShiftInfoSum : ShiftInfoBase
    {
        public int SumMinutes { get; set; }
    }
}

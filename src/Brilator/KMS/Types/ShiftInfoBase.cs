/*
 * Fields every shift kind shares; the subclasses add what each kind needs.
 */
using System;

namespace Brilator.KMS.Types
{
    [Serializable]
    public class ShiftInfoBase
    {
        public long ShiftID { get; set; }
        public string ShiftName { get; set; }
        public SHIFT_TYPE ShiftType { get; set; }
    }
}

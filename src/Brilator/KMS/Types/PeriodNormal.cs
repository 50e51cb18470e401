/*
 * One working period of a shift, in minutes after midnight: OnTime and OffTime, with OnBegin–OnEnd
 * and OffBegin–OffEnd as the windows for on- and off-punches.
 */
using System;

namespace Brilator.KMS.Types
{
    [Serializable]
    public class PeriodNormal
    {
        public long PrdID { get; set; }
        public string PrdName { get; set; }
        public int OnTime { get; set; }
        public int OffTime { get; set; }
        public int OnBegin { get; set; }
        public int OnEnd { get; set; }
        public int OffBegin { get; set; }
        public int OffEnd { get; set; }
    }
}

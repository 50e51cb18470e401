using System;

namespace Brilator.RCS.DBCommon
{
    [Serializable]
    public class DBCal
    {
        public string CalName { get; set; }
        /// <summary>
        /// DATEADD 的单位，如 DAY
        /// </summary>
        public string CalUnit { get; set; }
    }
}

/*
 * Serializable report background colour: an id, a display name and a colour value string.
 */
using System;

namespace Brilator.KMS.Common.Report
{
    [Serializable]
    public class ReportBackgroundColor
    {
        public int ColorID { get; set; }
        public string ColorName { get; set; }
        /// <summary>
        /// 如 #FFFFE0
        /// </summary>
        public string ColorValue { get; set; }
    }
}

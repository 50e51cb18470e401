/*
 * A named function whose FunctionExpress is a format string, with {0} taking the argument.
 */
using System;

namespace Brilator.RCS.DBCommon
{
    [Serializable]
    public class DBFunction
    {
        public string FunctionName { get; set; }
        /// <summary>
        /// 如 SUM({0})
        /// </summary>
        public string FunctionExpress { get; set; }
    }
}

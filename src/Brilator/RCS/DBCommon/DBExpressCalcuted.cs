/*
 * Maps a DataType code to the operators usable with that type in expressions.
 */
using System;

namespace Brilator.RCS.DBCommon
{
    [Serializable]
    public class DBExpressCalcuted
    {
        public int DataType { get; set; }
        /// <summary>
        /// 该类型可用的运算符，以','分隔
        /// </summary>
        public string Operators { get; set; }
    }
}

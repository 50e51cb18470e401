/*
 * A table's name together with its description.
 */
using System;

namespace Brilator.RCS.DBCommon
{
    [Serializable]
    public class DBTable
    {
        public string TableName { get; set; }
        public string TableDesc { get; set; }
    }
}

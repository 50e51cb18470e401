/*
 * Holds a set of table names in one string.
 */
using System;

namespace Brilator.RCS.DBCommon
{
    [Serializable]
    public class DBSameTableInfo
    {
        public string TableNames { get; set; }
    }
}

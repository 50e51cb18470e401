/*
 * A relation that pairs Column1 of Table1 with Column2 of Table2.
 */
using System;

namespace Brilator.RCS.DBCommon
{
    [Serializable]
    public class DBTableRelations
    {
        public string Table1 { get; set; }
        public string Column1 { get; set; }
        public string Table2 { get; set; }
        public string Column2 { get; set; }
    }
}

/*
 * A join option: its display name and the join type text.
 */
using System;

namespace Brilator.RCS.DBCommon
{
    [Serializable]
    public class DBJoin
    {
        public string JoinName { get; set; }
        public string JoinType { get; set; }
    }
}

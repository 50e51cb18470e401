using System;

namespace Brilator.RCS.DBCommon
{
    [Serializable]
    public class DBTableRelations
    {
    }
}

using System;

namespace Brilator.KMS.Common.ReportDefine
{
    [Serializable]
    public class ReportTableJoin
    {
    }
}

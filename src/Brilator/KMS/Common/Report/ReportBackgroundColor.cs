using System;

namespace Brilator.KMS.Common.Report
{
    [Serializable]
    public class ReportBackgroundColor
    {
    }
}

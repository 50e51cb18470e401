using System.Collections.Generic;
using System.Data;
using Brilator.KMS.Domain;
using Brilator.KMS.Types.Arrange;
using Brilator.KMS.Types.Rules;
using Brilator.KMS.Remoting;
using Brilator.KMS.Common.ReportDefine;
using Brilator.KMS.Common.Item;
using Brilator.KMS.Common.Report;
using Brilator.RCS.DBCommon;

namespace Brilator.KMS.DAO
{
    public interface IReportDao
    {
        void GetAbnormal(CalculateCondition calculateCondition, out DataTable dt);
        void GetReportData(CalculateCondition calculateCondition, out DataTable dataTable);
    }
}

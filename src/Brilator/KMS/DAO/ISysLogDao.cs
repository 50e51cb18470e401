using System.Collections.Generic;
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
    public interface ISysLogDao
    {
        long Log_Add(SysLogItem logObj);
        long Log_Query(SysLogFilter logFilter, out List<SysLogItem> listLog);
        long Log_Clear();
    }
}

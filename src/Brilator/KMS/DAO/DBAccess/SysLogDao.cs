using System;
using System.Collections.Generic;
using System.Data;
using Brilator.KMS.Domain;
using Brilator.KMS.Types;
using Brilator.KMS.Types.Arrange;
using Brilator.KMS.Types.Rules;
using Brilator.KMS.Remoting;
using Brilator.KMS.Common.ReportDefine;
using Brilator.KMS.Common.Item;
using Brilator.KMS.Common.Report;
using Brilator.RCS.DBCommon;

namespace Brilator.KMS.DAO.DBAccess
{
    public class SysLogDao : DaoBase, ISysLogDao
    {
        public SysLogDao(IExecuteSql conn) : base(conn)
        {
        }

        public long Log_Add(SysLogItem logObj)
        {
            throw new NotImplementedException();
        }

        public long Log_Query(SysLogFilter logFilter, out List<SysLogItem> listLog)
        {
            throw new NotImplementedException();
        }

        public long Log_Clear()
        {
            throw new NotImplementedException();
        }
    }
}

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
    public class CalculatedDao : DaoBase, ICalculatedDao
    {
        public CalculatedDao(IExecuteSql conn) : base(conn)
        {
        }

        public long Cal_GetAllEmployeeIDList(out List<long> employeeIDList)
        {
            throw new NotImplementedException();
        }

        public long Cal_GetAllEmployeeIDList(out string employeeIDList)
        {
            throw new NotImplementedException();
        }

        public long Cal_GetEmployeeIDListByPrdID(List<long> prdIDList, out string employeeIDList)
        {
            throw new NotImplementedException();
        }

        public long Cal_GetEmployeeIDListByShift(List<long> shiftIDList, SHIFT_TYPE shiftType, out string employeeIDList)
        {
            throw new NotImplementedException();
        }

        public long Cal_GetCalculateNeedInfo(long brchID, string employeeNameOrCode, DateTime beginDate, DateTime endDate, out CalculateNeedInfo calculateNeedInfo, int? onlineUserAdminID)
        {
            throw new NotImplementedException();
        }
    }
}

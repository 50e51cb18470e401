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
    public class AttDao : DaoBase, IAttDao
    {
        public AttDao(IExecuteSql conn) : base(conn)
        {
        }

        public long Att_GetByID(CalculateCondition calculatedCondition, out List<AttendInfo> attInfoList)
        {
            throw new NotImplementedException();
        }

        public long Att_GetByBrchID(CalculateCondition calculatedCondition, out List<AttendInfo> listAtt)
        {
            throw new NotImplementedException();
        }

        public long Att_UpdateShiftResult(List<ShiftResult> shiftResult)
        {
            throw new NotImplementedException();
        }

        public long Att_IfCalculate(long employeeid, DateTime calculateDate, out long ifCalculate)
        {
            throw new NotImplementedException();
        }
    }
}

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
    public class RcdDao : DaoBase, IRcdDao
    {
        public RcdDao(IExecuteSql conn) : base(conn)
        {
        }

        public long Rcd_Add(RcdInfo rcdObj, bool isManual, AdminInfo admInfo, out bool isNewRcd)
        {
            throw new NotImplementedException();
        }

        public long Rcd_AddList(ref List<RcdInfo> rcdList)
        {
            throw new NotImplementedException();
        }

        public long Rcd_Add_EmpToShift(RcdInfo rcdObj, bool isManual, AdminInfo admInfo, out bool isNewRcd)
        {
            throw new NotImplementedException();
        }

        public long Rcd_AddList_EmpToShift(ref List<RcdInfo> listRcd)
        {
            throw new NotImplementedException();
        }

        public long Rcd_RemoveByID(long rcdID)
        {
            throw new NotImplementedException();
        }

        public long Rcd_RemoveByDate(DateTime beginDate, DateTime endDate, AdminInfo admInfo)
        {
            throw new NotImplementedException();
        }

        public long Rcd_RemoveAll()
        {
            throw new NotImplementedException();
        }

        public long Rcd_ModifyImgStatus(List<long> rcdIDList, IMG_STATUS imgStatus)
        {
            throw new NotImplementedException();
        }

        public long Rcd_GetByID(long RcdID, bool withImg, out RcdInfo rcdObj)
        {
            throw new NotImplementedException();
        }

        public long Rcd_GetByCondition(RcdQueryCondition rcdCondition, out List<RcdInfo> listRcd, bool isAllEMp,int? onlineUserAdminID)
        {
            throw new NotImplementedException();
        }

        public long Rcd_GetByEmpIdAndTime(CalculateCondition calculatedCondition, RCD_ISVALIDATE isValidate, out Dictionary<long, List<RcdRet>> dicListRcd)
        {
            throw new NotImplementedException();
        }

        public int CancelCardOP(long OPID, AdminInfo admInfo)
        {
            throw new NotImplementedException();
        }
    }
}

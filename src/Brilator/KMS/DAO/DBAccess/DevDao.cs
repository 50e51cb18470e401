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
    public class DevDao : DaoBase, IDevDao
    {
        public DevDao(IExecuteSql conn) : base(conn)
        {
        }

        public long Dev_Add(DevInfo DevObj, int? onlineUserAdminID)
        {
            throw new NotImplementedException();
        }

        public long Dev_RemoveByID(long DevID)
        {
            throw new NotImplementedException();
        }

        public long Dev_RemoveAll()
        {
            throw new NotImplementedException();
        }

        public long Dev_Modify(DevInfo DevObj)
        {
            throw new NotImplementedException();
        }

        public long Dev_GetByID(long DevID, out DevInfo DevObj)
        {
            throw new NotImplementedException();
        }

        public long Dev_GetAll(out List<DevInfo> DevList, int? onlineUserAdminID)
        {
            throw new NotImplementedException();
        }

        public long DevAdmin_Add(DevAdminInfo devAdmin)
        {
            throw new NotImplementedException();
        }

        public long DevAdmin_RemoveByID(long devAdminID)
        {
            throw new NotImplementedException();
        }

        public long DevAdmin_Modify(DevAdminInfo devAdmin)
        {
            throw new NotImplementedException();
        }

        public long DevAdmin_GetByID(long devAdminID, out DevAdminInfo devAdmin)
        {
            throw new NotImplementedException();
        }

        public long DevAdmin_GetByCondition(string condition, out List<DevAdminInfo> devAdmin)
        {
            throw new NotImplementedException();
        }

        public long DevAdmin_GetAll(out List<DevAdminInfo> devAdminList)
        {
            throw new NotImplementedException();
        }
    }
}

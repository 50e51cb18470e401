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
    public class VersionDao : DaoBase, IversionDao
    {
        public VersionDao(IExecuteSql conn) : base(conn)
        {
        }

        public long Admin_hasVersionTable(out bool hasVersion)
        {
            throw new NotImplementedException();
        }

        public long ExcuteSqlScript(string[] strSql)
        {
            throw new NotImplementedException();
        }

        public long GetDbVersion(out long dbVersion)
        {
            throw new NotImplementedException();
        }

        public long Update_LockStatus(int status)
        {
            throw new NotImplementedException();
        }

        public void Get_LockStatus()
        {
            throw new NotImplementedException();
        }

        public long CreateDataBase(string dbName, string mdfPath)
        {
            throw new NotImplementedException();
        }
    }
}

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

namespace Brilator.KMS.DAO
{
    public interface IversionDao
    {
        long Admin_hasVersionTable(out bool hasVersion);
        long ExcuteSqlScript(string[] strSql);
        long GetDbVersion(out long dbVersion);
        long Update_LockStatus(int status);
        void Get_LockStatus();
        long CreateDataBase(string dbName, string mdfPath);
    }
}

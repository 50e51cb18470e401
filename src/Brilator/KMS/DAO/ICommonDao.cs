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
    public interface ICommonDao
    {
        void InitializeDB();
        long GetDbType(out DB_TYPE dbType);
        long DataTable_GetBySql(string sql, out DataTable dt);
        bool JudgeVersion(bool isJudge);
        string GetSystemParam();
        string GetGuidID();
    }
}

/*
 * Covers database setup, the DB_TYPE in use, a DataTable for SQL text, system parameters and GUID
 * strings.
 */
using System.Data;
using Brilator.KMS.Domain;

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


/*
 * Covers the version table, lock status, running arrays of SQL script, and creating a database
 * from a name and a file path.
 */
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

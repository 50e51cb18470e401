/*
 * Database kinds that GetDbType reports. The explicit values keep each name's number fixed.
 */
namespace Brilator.KMS.Domain
{
    public enum DB_TYPE
    {
        FIREBIRD = 0,
        MSSQL = 1,
        MYSQL = 2
    }
}

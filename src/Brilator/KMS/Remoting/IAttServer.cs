/*
 * Remote server contract that combines every DAO interface, the remote file interface and the
 * report-definition interface into one type. It adds backup and restore, a connection test, branch
 * processing with progress and cancel members, and database data-type helpers. ProcBrch,
 * GetProgressMessage and Cancel_ProcBrch all take a macString parameter, and ProcBrch also takes
 * an OperationProgress2Message.
 */
using System;
using System.Collections.Generic;
using Brilator.KMS.Domain;
using Brilator.KMS.DAO;

namespace Brilator.KMS.Remoting
{
    public interface IAttServer : IArrangeDao, IAttDao, ICalculatedDao, ICommonDao, IDevDao, IEmployeeDao, IRcdDao, IShiftDao, ISysLogDao, IRuleDao, IversionDao, IReportDao, IRemoteInterface.IRemoteFile, IReportDefineDao
    {
        long BackupDB(string BackupFileName, OperationProgress2Message HandleProgress);
        void RestoreDB(string BackupFileName, OperationProgress2Message HandleProgress);
        bool HelloWorld_TestConn();
        int ProcBrch(long brchID, bool withSubBrch, string employeeIDorName, DateTime beginDate, DateTime endDate, out Dictionary<long, List<RcdRet>> dicEmployeeRcdList, int? onlineAdminID, OperationProgress2Message funcProgress, string macString);
        object[] GetProgressMessage(string macString, Remote_Operator remote_Operator);
        void Cancel_ProcBrch(string macString);
        object GetDbDataTypeByNumber(int dataType);
        Dictionary<string, int> GetAllDbDataType();
        string GetCastStr(string columnName, int dbType, int len);
        int GetIDByName(string strType);
    }
}

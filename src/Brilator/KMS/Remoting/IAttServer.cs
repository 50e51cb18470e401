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
using Brilator.KMS.DAO;

namespace Brilator.KMS.Remoting
{
    /// <summary>
    /// 客户端通过 tcp://<host>:9010/AttServer/Att_RemoteServer 取得的远程接口
    /// </summary>
    public interface IAttServer : IArrangeDao, IAttDao, ICalculatedDao, ICommonDao, IDevDao, IEmployeeDao, IRcdDao, IShiftDao, ISysLogDao, IRuleDao, IversionDao, IReportDao, IRemoteInterface.IRemoteFile, IReportDefineDao
    {
        long BackupDB(string BackupFileName, OperationProgress2Message HandleProgress);
        void RestoreDB(string BackupFileName, OperationProgress2Message HandleProgress);
        bool HelloWorld_TestConn();
        int ProcBrch(long brchID, bool withSubBrch, string employeeIDorName, DateTime beginDate, DateTime endDate, out Dictionary<long, List<RcdRet>> dicEmployeeRcdList, int? onlineAdminID, OperationProgress2Message funcProgress, string macString);
        object[] GetProgressMessage(string macString, Remote_Operator remote_Operator);
        void Cancel_ProcBrch(string macString);
        //根据数据源类型和数据类型获得Double类型
        object GetDbDataTypeByNumber(int dataType);
        //获取数据源类型和数据类型所有组合所对应的Double类型
        Dictionary<string, int> GetAllDbDataType();
        string GetCastStr(string columnName, int dbType, int len);
        int GetIDByName(string strType);
    }
}

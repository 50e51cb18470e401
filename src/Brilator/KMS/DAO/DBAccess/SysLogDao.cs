/*
 * Writes, filters and clears SYSLOG rows, with one statement per method.
 */
using System.Collections.Generic;
using Brilator.KMS.Domain;

namespace Brilator.KMS.DAO.DBAccess
{
    public class SysLogDao : DaoBase, ISysLogDao
    {
        public SysLogDao(IExecuteSql conn) : base(conn)
        {
        }

        public long Log_Add(SysLogItem logObj)
        {
            // The generated LOGID is written back onto logObj as well as returned.
            logObj.LogID = Scalar<long>("insert into SYSLOG (LOGTIME, ADMINID, ADMINNAME, LOGTYPE, LOGCONTENT) values (@LogTime, @AdminID, @AdminName, @LogType, @LogContent) returning LOGID", logObj);
            return logObj.LogID;
        }

        /// <summary>
        /// 按日期、管理员、日志类型查询；条件为空的不过滤
        /// </summary>
        public long Log_Query(SysLogFilter logFilter, out List<SysLogItem> listLog)
        {
            // The casts give Firebird a type for each parameter, so a null filter field turns its
            // condition off. For example, with only AdminID set, all of that admin's entries of
            // every type and time are returned, oldest first.
            listLog = Query<SysLogItem>("select * from SYSLOG where (cast(@BeginTime as timestamp) is null or LOGTIME >= @BeginTime) and (cast(@EndTime as timestamp) is null or LOGTIME <= @EndTime)"
                + " and (cast(@AdminID as integer) is null or ADMINID = @AdminID) and (cast(@LogType as integer) is null or LOGTYPE = @LogType) order by LOGTIME, LOGID", logFilter);
            return listLog.Count;
        }

        public long Log_Clear()
        {
            return Execute("delete from SYSLOG");
        }
    }
}

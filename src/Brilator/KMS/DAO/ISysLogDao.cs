/*
 * Adds a SysLogItem, queries items matching a SysLogFilter into an out list, and clears the log.
 */
using System.Collections.Generic;
using Brilator.KMS.Domain;

namespace Brilator.KMS.DAO
{
    public interface ISysLogDao
    {
        long Log_Add(SysLogItem logObj);
        long Log_Query(SysLogFilter logFilter, out List<SysLogItem> listLog);
        long Log_Clear();
    }
}

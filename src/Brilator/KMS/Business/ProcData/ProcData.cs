using System;
using System.Collections.Generic;
using Brilator.KMS.Domain;
using Brilator.KMS.Remoting;
using Brilator.KMS.Types.Rules;

namespace Brilator.KMS.Business.ProcData
{
    /// <summary>
    /// 考勤计算
    /// </summary>
    public static class ProcData
    {
        /// <summary>
        /// 计算所用的考勤规则；为空时用默认规则
        /// </summary>
        public static AttRuleInfo ruleInfo;

        public static int ProcBrch(long brchID, bool withSubBrch, string employeeIDorName, DateTime beginDate, DateTime endDate, out Dictionary<long, List<RcdRet>> dicEmployeeRcdList, int? onlineAdminID, OperationProgress2Message funcProgress, string macString)
        {
            throw new NotImplementedException();
        }

        public static object[] GetProgressMessage(string macString, Remote_Operator remote_Operator)
        {
            throw new NotImplementedException();
        }

        public static void Cancel_ProcBrch(string macString)
        {
            throw new NotImplementedException();
        }
    }
}

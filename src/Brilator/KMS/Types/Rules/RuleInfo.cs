/*
 * ID and name of a rule, without its item lists.
 */
using System;

namespace Brilator.KMS.Types.Rules
{
    [Serializable]
    public class RuleInfo
    {
        public long RuleID { get; set; }
        public string RuleName { get; set; }
    }
}

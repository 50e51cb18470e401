/*
 * Identifies a remote operation when asking for its progress; ProcBrch is the only one.
 */
namespace Brilator.KMS.Remoting
{
    public enum Remote_Operator
    {
        ProcBrch = 0
    }
}

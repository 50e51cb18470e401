/*
 * Approval state of an overtime adjustment, changed through the approval call.
 */
namespace Brilator.KMS.Types
{
    public enum OVERTIMESTATUS
    {
        UNCHECKED = 0,
        APPROVED = 1,
        REJECTED = 2
    }
}

/*
 * Kind of shift: fixed periods (NORMAL), sign-in, or a daily minute total (SUM).
 */
namespace Brilator.KMS.Types
{
    public enum SHIFT_TYPE
    {
        NORMAL = 0,
        SIGNIN = 1,
        SUM = 2
    }
}

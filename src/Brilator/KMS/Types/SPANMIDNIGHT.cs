/*
 * Server-side switch for whether an adjustment may cross midnight unsplit.
 */
namespace Brilator.KMS.Types
{
    public enum SPANMIDNIGHT
    {
        DISABLE = 0,
        ENABLE = 1
    }
}

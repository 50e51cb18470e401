/*
 * Validity of a punch record; ALL selects both kinds in queries.
 */
namespace Brilator.KMS.Types
{
    public enum RCD_ISVALIDATE
    {
        INVALID = 0,
        VALID = 1,
        ALL = 2
    }
}

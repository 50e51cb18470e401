/*
 * Records whether an adjustment came from the client or the web; ALL is value 0.
 */
namespace Brilator.KMS.Types
{
    public enum ADJUSTSOURCE
    {
        ALL = 0,
        CLIENT = 1,
        WEB = 2
    }
}

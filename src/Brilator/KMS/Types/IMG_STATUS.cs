/*
 * Whether a punch record has an image and, if so, whether it was read.
 */
namespace Brilator.KMS.Types
{
    public enum IMG_STATUS
    {
        NOIMG = 0,
        UNREAD = 1,
        READ = 2
    }
}

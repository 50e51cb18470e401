/*
 * Sign-in shift, which needs nothing beyond the shared fields.
 */
using System;

namespace Brilator.KMS.Types
{
    [Serializable]
    public class ShiftInfoSignin : ShiftInfoBase
    {
    }
}

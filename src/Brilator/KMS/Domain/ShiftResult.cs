using System;

namespace Brilator.KMS.Domain
{
    [Serializable]
    public class ShiftResult
    {
    }
}

using System;

namespace Brilator.KMS.Types.Arrange
{
    [Serializable]
    public class ArrangeBrchShift
    {
    }
}

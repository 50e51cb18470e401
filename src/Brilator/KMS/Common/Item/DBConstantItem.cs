/*
 * A serializable subclass of DBItem that declares no members of its own.
 */
using System;

namespace Brilator.KMS.Common.Item
{
    [Serializable]
    public class DBConstantItem : DBItem
    {
    }
}

/*
 * Declares a serializable exception that carries only a message, plus the protected constructor
 * the runtime uses to rebuild it after serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Brilator.KMS.DAO.ExceptionTypes
{
    /// <summary>
    /// 数据库处于锁定状态
    /// </summary>
    [Serializable]
    public class DbLockedException : Exception
    {
        public DbLockedException(string message) : base(message)
        {
        }

        protected DbLockedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}

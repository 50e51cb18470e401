/*
 * Detects a second running copy by locking the first byte of a lock file named after the
 * executable and kept beside it.
 */
using System.IO;
using System.Windows.Forms;

namespace Brilator.KMS.Common
{
    /// <summary>
    /// 防止启动多个实例：第一个实例锁住 exe 旁的锁文件，直到进程结束
    /// </summary>
    public static class SingleInstance
    {
        private static FileStream lockStream;

        /// <summary>
        /// 已有实例在运行时返回 true
        /// </summary>
        public static bool HandleRunningInstance()
        {
            string lockFile = Path.Combine(Application.StartupPath, Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".lock");
            // The file is opened with full sharing, so a second instance can open it, but Lock
            // throws IOException while the first instance holds the byte.
            FileStream stream = new FileStream(lockFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try
            {
                stream.Lock(0, 1);
            }
            catch (IOException)
            {
                stream.Dispose();
                return true;
            }
            // Kept in a static field so the stream, and with it the lock, live until the process
            // ends.
            lockStream = stream;
            return false;
        }
    }
}

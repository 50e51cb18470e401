using System;
using System.Collections.Generic;

namespace Brilator.KMS.Remoting
{
    public class IRemoteInterface
    {
        /// <summary>
        /// 服务器端文件夹与升级文件
        /// </summary>
        public interface IRemoteFile
        {
            List<string> GetDisk_Path(string parentName);
            void Remoting_CreateDirectory(string path);
            List<string> GetFile_Path(string parentName, string searchPattern);
            void AppendChunk(string FileName, byte[] buffer, long Offset);
            byte[] DownloadChunk(string clientID, string FileName, long Offset, int BufferSize);
            /// <summary>
            /// 得到文件大小
            /// </summary>
            long GetFileSize(string FileName);
            /// <summary>
            /// 得到服务实列升级文件夹里的文件
            /// </summary>
            string[] GetFilesList();
            /// <summary>
            /// 获取客户端最大交互长度
            /// </summary>
            long GetMaxRequestLength();
            /// <summary>
            /// 返回服务器端要升级的版本号
            /// </summary>
            /// <returns>返回一个版本号string</returns>
            string GetLatestVersion();
            /// <summary>
            /// 读取要升级的事项
            /// </summary>
            string GetUpdateDescription();
            /// <summary>
            /// 文件是否存在
            /// </summary>
            bool UpdateFileIsExist();
        }
    }
}

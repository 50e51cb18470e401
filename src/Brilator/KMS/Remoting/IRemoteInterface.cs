/*
 * Declares, nested inside a class, the remote file contract: listing disk paths and files,
 * creating directories, moving file contents in chunks addressed by byte offset (AppendChunk
 * writes a buffer at Offset, DownloadChunk reads BufferSize bytes from Offset), and reading file
 * sizes and update information.
 */
using System.Collections.Generic;

namespace Brilator.KMS.Remoting
{
    public class IRemoteInterface
    {
        public interface IRemoteFile
        {
            List<string> GetDisk_Path(string parentName);
            void Remoting_CreateDirectory(string path);
            List<string> GetFile_Path(string parentName, string searchPattern);
            void AppendChunk(string FileName, byte[] buffer, long Offset);
            byte[] DownloadChunk(string clientID, string FileName, long Offset, int BufferSize);
            long GetFileSize(string FileName);
            string[] GetFilesList();
            long GetMaxRequestLength();
            string GetLatestVersion();
            string GetUpdateDescription();
            bool UpdateFileIsExist();
        }
    }
}

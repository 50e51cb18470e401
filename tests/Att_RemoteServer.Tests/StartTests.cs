/*
 * Checks the server process itself. The database is created on first connection, a second instance
 * is refused, and folders and files on the server machine can be listed. Update files can be
 * uploaded and downloaded in chunks. Files are made only inside the fixture's temp copy.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Att_RemoteServer.Tests
{
    [Collection("Server")]
    public class StartTests
    {
        private readonly ServerFixture fixture;

        public StartTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void HelloWorld_TestConn_CreatesTheDatabase()
        {
            Assert.True(fixture.Server.HelloWorld_TestConn());
            // The database file appears under DB in the copied server folder.
            Assert.True(File.Exists(Path.Combine(fixture.Dir, "DB", "HWATT.GDB")));
        }

        [Fact]
        public void SecondStart_EndsAtOnce_WhileTheFirstServes()
        {
            // A second process on the same folder must exit within 20 seconds, while the first
            // keeps answering calls.
            var second = ServerFixture.Start(fixture.Dir);
            Assert.True(second.WaitForExit(20000));
            Assert.True(fixture.Server.HelloWorld_TestConn());
        }

        [Fact]
        public void ServerFolders_ListDrivesFoldersAndFiles()
        {
            // The "mycomputer\\0" path lists the drives seen by the server.
            Assert.NotEmpty(fixture.Server.GetDisk_Path("mycomputer\\0"));
            string parent = fixture.Dir.ToLower();
            string made = Path.Combine(parent, "made" + Guid.NewGuid().ToString("N"));
            fixture.Server.Remoting_CreateDirectory(made);
            Assert.True(Directory.Exists(made));
            // The new folder shows up when the parent is listed, and the filter "*.exe" finds the
            // server's own executable.
            Assert.Contains(fixture.Server.GetDisk_Path(parent), p => p.EndsWith(Path.GetFileName(made)));
            Assert.Contains(fixture.Server.GetFile_Path(parent, "*.exe"), p => p.EndsWith("Att_RemoteServer.exe"));
        }

        [Fact]
        public void UpdateFile_UploadsDownloadsAndLists()
        {
            byte[] data = Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray();
            // Chunks written at offsets 0 and 1000 make a 3000-byte file. Reading it back in
            // 2000-byte chunks gives a second chunk of only the remaining 1000 bytes.
            fixture.Server.AppendChunk("part.bin", data.Take(1000).ToArray(), 0);
            fixture.Server.AppendChunk("part.bin", data.Skip(1000).ToArray(), 1000);
            Assert.Equal(3000, fixture.Server.GetFileSize("part.bin"));
            byte[] back = fixture.Server.DownloadChunk("client", "part.bin", 0, 2000).Concat(fixture.Server.DownloadChunk("client", "part.bin", 2000, 2000)).ToArray();
            Assert.Equal(data, back);
            Assert.Contains("part.bin", fixture.Server.GetFilesList());
            Assert.False(fixture.Server.UpdateFileIsExist());
        }

        [Theory]
        [InlineData("../x")]
        [InlineData("..\\x")]
        public void UpdateFile_NameLeavingTheFolder_IsRefused(string name)
        {
            // Names that climb out with either separator throw, and no file x appears in the
            // server folder.
            Assert.Throws<UnauthorizedAccessException>(() => fixture.Server.AppendChunk(name, new byte[] { 1 }, 0));
            Assert.False(File.Exists(Path.Combine(fixture.Dir, "x")));
        }
    }
}

using System.IO;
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
            Assert.True(File.Exists(Path.Combine(fixture.Dir, "DB", "HWATT.GDB")));
        }
    }
}

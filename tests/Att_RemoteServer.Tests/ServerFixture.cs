/*
 * Gives every test in the "Server" collection one shared server process. The constructor copies
 * the build output, starts it under mono in that copy, waits for port 9010 to accept connections
 * and then makes a remoting proxy at Url. Dispose and Restart stop the process and wait for the
 * port to close, so a new start never meets the old listener.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using Brilator.KMS.Remoting;
using Xunit;

namespace Att_RemoteServer.Tests
{
    /// <summary>
    /// Starts the built server from a fresh copy of its output folder (so a fresh database)
    /// and reaches it over TCP as a client does.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public const string Url = "tcp://localhost:9010/AttServer/Att_RemoteServer";
        public string Dir { get; private set; }
        public Process Process { get; private set; }
        public IAttServer Server { get; private set; }

        static ServerFixture()
        {
            // Registered once in the static constructor, because registering the same channel
            // again throws.
            ChannelServices.RegisterChannel(new TcpClientChannel(), false);
        }

        public ServerFixture()
        {
            Dir = CopyServer();
            Process = Start(Dir);
            WaitForPort(true);
            // GetObject only builds a proxy. Nothing connects until the first call on it.
            Server = (IAttServer)Activator.GetObject(typeof(IAttServer), Url);
        }

        public static string CopyServer()
        {
            // The server folder comes from the ServerDir assembly metadata. Backslashes become
            // slashes, so cutting each file path by source length and trimming a leading '/'
            // leaves the relative part.
            string source = typeof(ServerFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "ServerDir").Value.Replace('\\', '/');
            string dir = Path.Combine(Path.GetTempPath(), "attsrv-" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(dir, file.Substring(source.Length).TrimStart('/'));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            return dir;
        }

        public static Process Start(string dir)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "Att_RemoteServer.exe") { WorkingDirectory = dir, UseShellExecute = false };
            // MONO_IOMAP=all makes Mono tolerate case and backslash differences in the paths the
            // server uses.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(info);
        }

        public static bool PortOpen()
        {
            try
            {
                // A successful connect shows the server is listening, and the client is closed
                // straight away.
                using (TcpClient client = new TcpClient("127.0.0.1", 9010)) return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public static void WaitForPort(bool open)
        {
            // Polls every 100 ms, at most 300 times, which is about 30 seconds. The assertion
            // after the loop turns a timeout into a test failure.
            for (int i = 0; i < 300 && PortOpen() != open; i++) Thread.Sleep(100);
            Assert.Equal(open, PortOpen());
        }

        /// <summary>
        /// A fresh server process on the same folder and database.
        /// </summary>
        public void Restart()
        {
            Dispose();
            Process = Start(Dir);
            WaitForPort(true);
        }

        public void Dispose()
        {
            // The process is killed only if it is still running, and WaitForExit covers both
            // cases.
            if (!Process.HasExited) Process.Kill();
            Process.WaitForExit();
            WaitForPort(false);
        }
    }

    [CollectionDefinition("Server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}

/*
 * Reads and writes the six database settings in a ServerConfig.ini beside the assembly, always as
 * string arrays in Keys order. DB_Config and GetDB_ServerName depend on that order.
 */
using System.IO;
using System.Linq;
using Brilator.KMS.Domain;

namespace Att_RemoteServer
{
    /// <summary>
    /// exe 旁 ini 文件中的数据库设置
    /// </summary>
    public static class ServerConfigOperate
    {
        private const string Section = "DataBase";

        /// <summary>
        /// ini 中的键；Read/Save 的值按此顺序
        /// </summary>
        public static readonly string[] Keys = { "DB_TYPE", "Server", "Port", "User", "Password", "Database" };

        private static string IniPath
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(ServerConfigOperate).Assembly.Location), "ServerConfig.ini"); }
        }

        public static string[] Read()
        {
            IniFile ini = new IniFile(IniPath);
            // Missing keys read as empty strings, so the array always has Keys.Length entries.
            return Keys.Select(key => ini.Read(Section, key, "")).ToArray();
        }

        public static void Save(string[] values)
        {
            IniFile ini = new IniFile(IniPath);
            // values must hold at least Keys.Length entries. All keys are written before a single
            // UpdateFile call.
            for (int i = 0; i < Keys.Length; i++) ini.Write(Section, Keys[i], values[i]);
            ini.UpdateFile();
        }

        /// <summary>
        /// 保存的数据库服务器；Firebird 时为 HWATT.GDB 所在的文件夹
        /// </summary>
        public static string GetDB_ServerName()
        {
            string[] values = Read();
            // The type is compared by enum name, which is the form DB_Config saves.
            return values[0] == DB_TYPE.FIREBIRD.ToString() ? values[5] : values[1];
        }
    }
}

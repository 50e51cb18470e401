using System;

namespace Att_RemoteServer
{
    /// <summary>
    /// exe 旁 ini 文件中的数据库设置
    /// </summary>
    public static class ServerConfigOperate
    {
        public static string GetDB_ServerName()
        {
            throw new NotImplementedException();
        }
    }
}

using System;
using Brilator.KMS.Utils;

namespace Att_RemoteServer
{
    /// <summary>
    /// 数据库设置对话框
    /// </summary>
    public class DB_Config : Hangul_Form
    {
    }
}

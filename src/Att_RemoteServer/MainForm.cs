/*
 * Runs the server as a hidden window with a tray icon, and serves remote calls over a .NET
 * Remoting TCP channel backed by an embedded Firebird database. The constructor points the DAO
 * layer at the database file, and Load then runs a one-time database initialisation, creates the
 * connection kept on the main thread, and opens the channel. That order means remote calls can
 * arrive only after the database has been set up. The tray menu and a left double-click open the
 * settings dialog, which is held in a static field so only one can be open at a time. Closing
 * unregisters the channel.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Security.Cryptography;
using System.IO;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Net.Sockets;
using System.Windows.Forms.PropertyGridInternal;

using Microsoft.Win32;


using Brilator.KMS.Domain;
using Brilator.KMS.DAO.ExceptionTypes;
using Brilator.KMS.DAO.ConnCreatorImpl;
using Brilator.KMS.DAO.DBAccess;
using Brilator.KMS.Utils;
using Brilator.KMS.Remoting;
using Brilator.KMS.DAO;

namespace Att_RemoteServer
{
    public partial class MainForm : Brilator.KMS.Utils.Hangul_Form
    {
        public MainForm()
        {
            // 只有托盘窗体（第一个）建组件
            if (Application.OpenForms.Count == 0)
                InitializeComponent();
            // Setting this flag before Load makes Init_FirstTime run InitializeDB once for this
            // form.
            firstUser = true;
            // The connection creator must be set before Load, because Init_FirstTime and the
            // keepDb setup both go through DaoManager.
            RegisterDataBase();
        }

        /// <summary>
        /// 注册DAO层的数据库连接
        /// </summary>
        private void RegisterDataBase()
        {
            // The connection always targets dbFile under the startup folder, with the UTF-8
            // charset and no connection timeout or lifetime limit.
            DaoManager.connCreator = new FirebirdConnCreator(string.Format("Database={0};User={1};Password={2};Dialect=3;server type=1;CharSet=utf8;connection timeout=0;connection lifetime=0", dbFile, "SYSDBA", "masterkey"));
        }

        public const string STR_FIREBIRDSOURCE = "data source={0};user id={1};password={2};initial catalog={3}\\HWATT.GDB;character set=UTF8;pooling=False;server type=Default;dialect=3;connection timeout=0;connection lifetime=0";
        public const string STR_MSSQLSOURCE = "Password={0};Persist Security Info=True;User ID={1};Initial Catalog={2};Data Source={3};connection Timeout=10;";
        public const string STR_MYSQLSOURCE = "server={0};Port={1};user id={2};password={3};database={4};CharSet=utf8;";

        /// <summary>
        /// Only MSSQL sources change: "srv" with port "1500" becomes "srv,1500", while a named
        /// instance such as "srv\inst" or an empty port leaves the source as it is.
        /// </summary>
        public static string SetSQLServer_DataSouce(string dataSource, string dbserverPort, Brilator.KMS.Domain.DB_TYPE db_type)
        {
            if (db_type == DB_TYPE.MSSQL)
            {
                // SQLServer 端口不为1433情况
                if (!dataSource.Contains("\\") && dbserverPort != string.Empty)   //不是默认实例命名
                {
                    dataSource = string.Format("{0},{1}", dataSource, dbserverPort);
                }
            }
            return dataSource;
        }

        public static string dbFile = Path.Combine(Application.StartupPath, "DB", "HWATT.GDB");
        public static string tempFile = Path.Combine(Application.StartupPath, "DB", "tempBack.bak");

        private static void CopyConfigFile_ToSpecialPath()
        {

            // The database file is kept in the folder returned by the server configuration, not in
            // the startup folder.
            string destDirectory = ServerConfigOperate.GetDB_ServerName();
            string sourceSQLFile = string.Format("{0}\\HWATT.GDB", Application.StartupPath);

            // A first run seeds that folder with the GDB shipped in the startup folder;
            // CreateDirectory does nothing if the folder already exists.
            if (!File.Exists(string.Format("{0}\\HWATT.GDB", destDirectory)))
            {
                Directory.CreateDirectory(destDirectory);
                File.Copy(sourceSQLFile, string.Format("{0}\\HWATT.GDB", destDirectory));
            }
            // A file in RestoreDB replaces the live database, and moving it consumes it, so the
            // restore happens only once.
            if (File.Exists(string.Format("{0}\\RestoreDB\\HWATT.GDB", destDirectory)))
            {
                if (File.Exists(string.Format("{0}\\HWATT.GDB", destDirectory)))
                {
                    if (!Directory.Exists(string.Format("{0}\\BackupDB", destDirectory)))
                    {
                        Directory.CreateDirectory(string.Format("{0}\\BackupDB", destDirectory));
                    }
                    if (File.Exists(string.Format("{0}\\BackupDB\\HWATT_Backup.GDB", destDirectory)))
                    {
                        // File.Move fails when the target exists, so the previous backup is
                        // deleted first and only one backup is kept.
                        File.Delete(string.Format("{0}\\BackupDB\\HWATT_Backup.GDB", destDirectory));
                    }
                    File.Move(string.Format("{0}\\HWATT.GDB", destDirectory), string.Format("{0}\\BackupDB\\HWATT_Backup.GDB", destDirectory));
                }
                File.Move(string.Format("{0}\\RestoreDB\\HWATT.GDB", destDirectory), string.Format("{0}\\HWATT.GDB", destDirectory));
            }
        }

        /// <summary>
        /// 注册服务
        /// </summary>
        private void RegisterService()
        {
            BinaryServerFormatterSinkProvider serverSinkProvider = new BinaryServerFormatterSinkProvider();
            serverSinkProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;
            // Listens on TCP port 9010 under the channel name "AttServer", using the binary
            // formatter with TypeFilterLevel.Low.
            channel = new TcpServerChannel("AttServer", 9010, serverSinkProvider);
            ChannelServices.RegisterChannel(channel, false);

            // SingleCall creates a new Att_ServerImpl for every remote call, so no state is held
            // between calls on the server object.
            WellKnownServiceTypeEntry wkste = new WellKnownServiceTypeEntry(typeof(Att_ServerImpl), "AttServer/Att_RemoteServer", WellKnownObjectMode.SingleCall);
            RemotingConfiguration.RegisterWellKnownServiceType(wkste);
            // Turning custom errors off sends full exception details back to remote callers.
            RemotingConfiguration.CustomErrorsMode = CustomErrorsModes.Off;
            RemotingConfiguration.CustomErrorsEnabled(false);
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            Initialize_DaoDriver_DB();
            // Appending pooling=false gives this connection its own physical connection; it is
            // only created here, and KeepDB opens and closes it.
            keepDb = new FirebirdExecuteSql(DaoManager.connCreator.ConnString + ";pooling=false").Connection;
            RegisterService();
            // Opacity 0 keeps the window invisible while the tray icon stays usable.
            this.Opacity = 0;
            notifyIcon1.Visible = true;
        }

        /// <summary>
        /// 主线程上一直打开的连接：Mono 下嵌入式 Firebird 在别的线程上关闭数据库时会空转
        /// </summary>
        private static System.Data.IDbConnection keepDb;

        /// <summary>
        /// 在主线程上打开或关闭 keepDb
        /// </summary>
        public static void KeepDB(bool open)
        {
            // Invoke blocks until keepDb is opened or closed on the thread that owns the first
            // open form, so it needs that form to exist and to still be running its message loop.
            Application.OpenForms[0].Invoke(open ? (MethodInvoker)keepDb.Open : keepDb.Close);
        }

        public static void Initialize_DaoDriver_DB()
        {
            Init_FirstTime();
        }
        public static bool firstUser;

        private static void Init_FirstTime()
        {
            if (firstUser)
            {            
                ICommonDao commonDao;
                IExecuteSql conn = DaoManager.GetCommonDao(out commonDao);
                commonDao.InitializeDB();
                // The connection is handed back through DaoManager once InitializeDB has finished.
                DaoManager.Release_DbConnection(conn);

                // Clearing the flag stops later calls from re-running InitializeDB until the
                // constructor sets it again.
                firstUser = false;
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Unregistering releases port 9010 so remote clients stop reaching this process.
            ChannelServices.UnregisterChannel(channel);
            notifyIcon1.Visible = false;
        }

        #region 关闭程序
        private void ToolStripMenuItemClose_Click(object sender, EventArgs e)
        {
            this.Close();

            //直接关闭进程
            System.Environment.Exit(-1);
        }
        #endregion

        #region 修改设置
        private void ToolStripMenuItemSet_Click(object sender, EventArgs e)
        {
            // While a settings dialog is open, db_config is non-null, so a repeated click or
            // double-click is ignored.
            if (db_config != null) { return; }
            // An Abort result from the dialog closes the server form; any other result only
            // disposes the dialog.
            if (ShowDB_Config() == System.Windows.Forms.DialogResult.Abort)
            {
                this.Close();
                return;
            }
            else Dispose_DB_Config();

        }
        private static DB_Config db_config;
        private static System.Windows.Forms.DialogResult ShowDB_Config()
        {
            db_config = new DB_Config();
            return db_config.ShowDialog();
        }
        private static void Dispose_DB_Config()
        {
            db_config.Close();
            // Clearing the field lets the next click open a new dialog.
            db_config = null;
        }
        #endregion

        #region 定义通道
        private System.Runtime.Remoting.Channels.Tcp.TcpServerChannel channel;
        #endregion

        #region 检查更新
        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PublicStaticMethod.GetPath_AndExecute();
        }
        #endregion

        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only a left double-click on the tray icon opens the settings dialog, the same as the
            // menu item.
            if (e.Button == MouseButtons.Left)
            {
                this.ToolStripMenuItemSet_Click(null, null);
            }
        }
    }
}

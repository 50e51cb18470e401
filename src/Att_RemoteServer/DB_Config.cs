/*
 * Dialog that edits the database settings kept by ServerConfigOperate. It shows the saved type and
 * connection fields. On OK it builds a connection of the chosen type, opens it once as a test, and
 * saves the fields only if that open succeeds. The controls in inputs follow
 * ServerConfigOperate.Keys, so index i means the same setting in the form, in Read and in Save.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brilator.KMS;
using Brilator.KMS.Domain;
using Brilator.KMS.Utils;
using FirebirdSql.Data.FirebirdClient;
using MySqlConnector;

namespace Att_RemoteServer
{
    /// <summary>
    /// 数据库设置对话框
    /// </summary>
    public class DB_Config : Hangul_Form
    {
        /// <summary>
        /// 类型下拉框和各文本框，顺序同 ServerConfigOperate.Keys
        /// </summary>
        private readonly Control[] inputs;

        public DB_Config()
        {
            Text = ResPub.DB_Config_Title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 230);

            string[] values = ServerConfigOperate.Read();
            ComboBox cmbType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            cmbType.Items.AddRange(Enum.GetNames(typeof(DB_TYPE)));
            // An unknown or empty saved type gives IndexOf -1, so the list falls back to its first
            // entry.
            cmbType.SelectedIndex = Math.Max(0, cmbType.Items.IndexOf(values[0]));
            // i counts from the values after the type, so i == 3 is values[4], the Password key,
            // and only that box is masked.
            inputs = new Control[] { cmbType }.Concat(values.Skip(1).Select((value, i) => new TextBox { Text = value, UseSystemPasswordChar = i == 3 })).ToArray();

            // The resource must hold at least one comma-separated label per input (six), or
            // labels[i] throws.
            string[] labels = ResPub.DB_Config_Labels.Split(',');
            for (int i = 0; i < inputs.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], Location = new Point(12, 15 + i * 30), AutoSize = true });
                // Each row sits 30 pixels below the previous one, and the label is 3 pixels lower
                // than its box so the text lines up.
                inputs[i].SetBounds(100, 12 + i * 30, 185, 20);
                Controls.Add(inputs[i]);
            }

            Button btnOK = new Button { Text = ResPub.DB_Config_OK, Location = new Point(120, 195) };
            // Only Cancel has a fixed DialogResult. OK sets its own after the test connection
            // succeeds, so a failed test keeps the dialog open.
            btnOK.Click += btnOK_Click;
            Button btnCancel = new Button { Text = ResPub.DB_Config_Cancel, Location = new Point(210, 195), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// 连接成功则保存设置并关闭，否则显示数据库的错误信息
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The combo box's Text is the selected enum name, so values[0] is saved in the same
            // form that Read and GetDB_ServerName compare against.
            string[] values = inputs.Select(input => input.Text).ToArray();
            try
            {
                // The selected index is used directly as the DB_TYPE value. This holds while the
                // enum's values run 0, 1, 2 in the order Enum.GetNames lists them.
                using (DbConnection conn = CreateConnection((DB_TYPE)((ComboBox)inputs[0]).SelectedIndex, values))
                {
                    // The connection is opened only to test the settings, and the using block
                    // closes it at once.
                    conn.Open();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, ResPub.Hint, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // This is reached only after a successful open, so settings that fail to connect are
            // never written.
            ServerConfigOperate.Save(values);
            DialogResult = DialogResult.OK;
        }

        private static DbConnection CreateConnection(DB_TYPE dbType, string[] v)
        {
            switch (dbType)
            {
                case DB_TYPE.MSSQL:
                    // v is in Keys order: 1 Server, 2 Port, 3 User, 4 Password, 5 Database. For
                    // SQL Server, server and port are combined by SetSQLServer_DataSouce.
                    return new SqlConnection(string.Format(MainForm.STR_MSSQLSOURCE, v[4], v[3], v[5], MainForm.SetSQLServer_DataSouce(v[1], v[2], dbType)));
                case DB_TYPE.MYSQL:
                    return new MySqlConnection(string.Format(MainForm.STR_MYSQLSOURCE, v[1], v[2], v[3], v[4], v[5]));
                default:
                    // Firebird, and any type not matched above, gets server, user, password and
                    // database but no port.
                    return new FbConnection(string.Format(MainForm.STR_FIREBIRDSOURCE, v[1], v[3], v[4], v[5]));
            }
        }
    }
}

/*
 * Helpers for a Windows Forms client. SetLanguage chooses the UI culture from a language name
 * saved per user in the registry, applies it to the calling thread only, and returns it;
 * GetPath_AndExecute launches the updater that sits beside this assembly, or tells the user it is
 * missing.
 */
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Brilator.KMS.Utils
{
    public static class PublicStaticMethod
    {
        /// <summary>
        /// 按注册表中保存的语言设置界面语言；没有保存时用本机的语言
        /// </summary>
        /// <param name="registryKey">HKEY_CURRENT_USER 下的键</param>
        public static CultureInfo SetLanguage(string registryKey)
        {
            // The current UI culture is kept when the key is absent or its Language value is
            // missing, not a string, or empty; an unknown culture name makes the CultureInfo
            // constructor throw.
            CultureInfo culture = CultureInfo.CurrentUICulture;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(registryKey))
            {
                string language = key == null ? null : key.GetValue("Language") as string;
                if (!string.IsNullOrEmpty(language))
                {
                    culture = new CultureInfo(language);
                }
            }
            Thread.CurrentThread.CurrentUICulture = culture;
            return culture;
        }

        /// <summary>
        /// 找到 exe 旁的升级程序并启动；没有时提示
        /// </summary>
        public static void GetPath_AndExecute()
        {
            // Resolves the path next to this assembly's file, not the working directory, so the
            // updater is found however the program was started.
            string path = Path.Combine(Path.GetDirectoryName(typeof(PublicStaticMethod).Assembly.Location), "AutoUpdate.exe");
            if (File.Exists(path))
            {
                Process.Start(new ProcessStartInfo(path) { UseShellExecute = false });
            }
            else
            {
                MessageBox.Show(string.Format(ResPub.UpdateProgramNotFound, path), ResPub.Hint, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }
}

using System.Windows.Forms;

namespace Brilator.KMS.Utils
{
    /// <summary>
    /// 程序各窗体的基类
    /// </summary>
    public class Hangul_Form : Form
    {
    }
}

using System.Windows.Forms;

namespace windowbase
{
    /// <summary>
    /// 对话框基类
    /// </summary>
    public class FormBase : Form
    {
    }
}

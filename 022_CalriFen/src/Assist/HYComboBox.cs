using System.Windows.Forms;

namespace Assist
{
    /// <summary>
    /// 组合框：the forms' drop-down list (a plain ComboBox under the suite's name).
    /// </summary>
    public class HYComboBox : ComboBox
    {
    }
}

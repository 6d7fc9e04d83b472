namespace CydaRio.Assist
{
    /// <summary>
    /// 组合框: the drop-down list of the architecture dialogs.
    /// </summary>
    public class HYComboBox : System.Windows.Forms.ComboBox
    {
    }
}

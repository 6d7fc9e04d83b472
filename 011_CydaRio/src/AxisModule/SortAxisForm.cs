using Autodesk.Revit.UI;

namespace CydaRio.AxisModule
{
    /// <summary>
    /// 多轴线重命名对话框: the label the first picked grid takes; the next grids follow it.
    /// </summary>
    public class SortAxisForm : RenameAxisForm
    {
        public SortAxisForm(ExternalCommandData cmdData) : base("多轴线重命名")
        {
            textName.Text = "1";
        }
    }
}

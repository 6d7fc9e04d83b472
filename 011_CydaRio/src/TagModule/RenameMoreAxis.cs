using Autodesk.Revit.UI;
using CydaRio.AxisModule;

namespace CydaRio.TagModule
{
    /// <summary>
    /// 多轴线重命名: renumbers the grids from a picked start grid to a picked end grid, from the
    /// label the user enters (SortAxisBy2Pt does the work).
    /// </summary>
    public class RenameMoreAxis
    {
        protected ExternalCommandData m_Revit;

        public RenameMoreAxis(ExternalCommandData cmdData)
        {
            m_Revit = cmdData;
        }

        public Result Rename(ref string message)
        {
            SortAxisBy2Pt sort = new SortAxisBy2Pt(m_Revit);
            return sort.Sort(ref message, m_Revit);
        }
    }
}

using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace CydaRio.DimensionModule
{
    /// <summary>
    /// creator 
    /// </summary>
    public class UtilClass
    {
        /// <summary>
        /// 是否是左右支线状态
        /// </summary>
        public static bool isBendingLine = false;
        /// <summary>
        /// 偏移值
        /// </summary>
        public static double offset = 0;
    }
}

using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace CydaRio.Assist
{
    /// <summary>
    /// 点集扩展方法
    /// </summary>
    public static class PointListExtension
    {
        /// <summary>
        /// Removes the points that coincide with an earlier one.
        /// </summary>
        public static void CompressArray(this List<XYZ> arPts)
        {
            global::Assist.AssistFunc.CompressArray(arPts);
        }
    }
}

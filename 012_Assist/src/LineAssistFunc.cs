using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Assist
{
    /// <summary>
    /// 直线辅助函数
    /// </summary>
    public class LineAssistFunc
    {
        /// <summary>
        /// 直线方向 (unit vector from start to end).
        /// </summary>
        public static XYZ GetVector(Line line)
        {
            return (line.get_EndPoint(1) - line.get_EndPoint(0)).Normalize();
        }

        /// <summary>
        /// 两直线的重叠关系: OT_Independent unless they are collinear and share more than a point;
        /// OT_Contain when the second holds the first; OT_Intercross otherwise.
        /// </summary>
        public static OverlapType GetOverlapType(UIApplication uiApp, Line line1, Line line2)
        {
            XYZ start = line2.get_EndPoint(0);
            XYZ dir = GetVector(line2);
            XYZ start1 = line1.get_EndPoint(0);
            XYZ end1 = line1.get_EndPoint(1);
            if (!GeoUtil.IsParallel(dir, end1 - start1) || (start1 - start).CrossProduct(dir).GetLength() > 1e-6)
            {
                return OverlapType.OT_Independent;
            }
            double[] t1 = { (start1 - start).DotProduct(dir), (end1 - start).DotProduct(dir) };
            double length2 = line2.Length;
            if (t1.Min() >= length2 - 1e-6 || t1.Max() <= 1e-6)
            {
                return OverlapType.OT_Independent;
            }
            if (t1.Min() >= -1e-6 && t1.Max() <= length2 + 1e-6)
            {
                return OverlapType.OT_Contain;
            }
            return OverlapType.OT_Intercross;
        }
    }
}

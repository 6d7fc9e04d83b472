using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace CydaRio.ImportStructureProject
{
    public partial class Common
    {
        /// <summary>
        /// 去重并排序交点: the points, each once, in their order along the curve.
        /// </summary>
        public static List<XYZ> UniqueAndSortIntersectPoints(Curve curve, List<XYZ> points)
        {
            List<XYZ> unique = new List<XYZ>();
            foreach (XYZ point in points)
            {
                if (!unique.Any(p => p.IsAlmostEqualTo(point)))
                    unique.Add(point);
            }
            return unique.OrderBy(p => curve.Project(p).Parameter).ToList();
        }
    }
}

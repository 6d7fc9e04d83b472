using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Assist
{
    public partial class AssistFunc
    {
        /// <summary>
        /// 文档中该类别的全部族实例
        /// </summary>
        public static ICollection<ElementId> GetAllFamilyInstance(Document doc, BuiltInCategory category)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).OfCategory(category).ToElementIds();
        }

        /// <summary>
        /// 差集: the ids of the first collection that the second lacks.
        /// </summary>
        public static ICollection<ElementId> SubCollection(ICollection<ElementId> all, ICollection<ElementId> part)
        {
            HashSet<int> values = new HashSet<int>(part.Select(id => id.IntegerValue));
            return all.Where(id => !values.Contains(id.IntegerValue)).ToList();
        }

        /// <summary>
        /// 文档中的全部标高, from the lowest
        /// </summary>
        public static List<Level> GetAllLevel(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(level => level.Elevation).ToList();
        }
    }

    public partial class CurveAssistFunc
    {
        /// <summary>
        /// 曲线在点处的单位切向量 (at the point's foot on the curve)
        /// </summary>
        public static XYZ GetCurveTangentVector(Curve curve, XYZ point)
        {
            double parameter = curve.Project(point).Parameter;
            const double step = 1e-4;
            return (curve.Evaluate(parameter + step, false) - curve.Evaluate(parameter - step, false)).Normalize();
        }
    }
}

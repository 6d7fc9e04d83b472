using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Assist
{
    public partial class AssistFunc
    {
        /// <summary>
        /// 获取标高在最低与最高之间（含两端）的所有楼层，按标高从低到高
        /// </summary>
        public static List<Level> GetAllLevel(Document doc, double minElevation, double maxElevation)
        {
            // Both bounds are inclusive and in the same units as Level.Elevation; min above max
            // gives an empty list.
            return new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>()
                .Where(level => level.Elevation >= minElevation && level.Elevation <= maxElevation)
                .OrderBy(level => level.Elevation).ToList();
        }
    }
}

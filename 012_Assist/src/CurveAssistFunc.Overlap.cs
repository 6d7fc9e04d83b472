using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Assist
{
    public partial class CurveAssistFunc
    {
        /// <summary>
        /// 两曲线的重叠关系: two lines as LineAssistFunc finds it; any other pair is independent.
        /// </summary>
        public static OverlapType GetOverlapType(UIApplication uiApp, Curve curve1, Curve curve2)
        {
            Line line1 = curve1 as Line, line2 = curve2 as Line;
            if (line1 == null || line2 == null)
            {
                return OverlapType.OT_Independent;
            }
            return LineAssistFunc.GetOverlapType(uiApp, line1, line2);
        }
    }
}

using Autodesk.Revit.DB;

namespace Assist
{
    public partial class RevitVersionFuncs
    {
        /// <summary>
        /// 单位: the units the document shows values of the unit type in.
        /// </summary>
        public static DisplayUnitType GetDisplayUnitType(Document doc, UnitType unitType)
        {
            return doc.GetUnits().GetFormatOptions(unitType).DisplayUnits;
        }

        /// <summary>
        /// 新建平面视图: a plan view of the level, under the name.
        /// </summary>
        public static ViewPlan NewViewPlan(Document doc, string viewName, Level level, ViewPlanType viewType)
        {
            return doc.Create.NewViewPlan(viewName, level, viewType);
        }
    }
}

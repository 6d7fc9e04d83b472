// Stand-in for the CAD program's API: creation of levels (of the document's first level type)
// and of their plan views.
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        public Level NewLevel(double elevation)
        {
            Level level = new Level
            {
                Elevation = elevation,
                Category = Doc.Settings.Categories.get_Item(BuiltInCategory.OST_Levels),
                TypeId = Doc.Elements.OfType<LevelType>().Select(t => t.Id).FirstOrDefault() ?? ElementId.InvalidElementId
            };
            int number = 1;
            while (Doc.Elements.OfType<Level>().Any(l => l.Name == "标高 " + number)) number++;
            level.Name = "标高 " + number;
            return Doc.Add(level);
        }

        public ViewPlan NewViewPlan(string pViewName, Level pLevel, ViewPlanType viewType)
        {
            ViewPlan view = new ViewPlan
            {
                ViewType = viewType == ViewPlanType.CeilingPlan ? ViewType.CeilingPlan : ViewType.FloorPlan,
                GenLevel = pLevel,
                LevelId = pLevel.Id
            };
            view.Name = pViewName;
            return Doc.Add(view);
        }
    }
}

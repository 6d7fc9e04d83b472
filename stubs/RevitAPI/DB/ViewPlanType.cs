// Stand-in for the CAD program's API: the kinds of plan view.
namespace Autodesk.Revit.DB
{
    public enum ViewPlanType { FloorPlan = 1, CeilingPlan = 2 }
}

// Stand-in for the CAD program's API: the creation call that tags a space in a view.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        public SpaceTag NewSpaceTag(Space space, UV point, View view)
        {
            return Doc.Add(new SpaceTag
            {
                TaggedSpaceId = space.Id,
                TagHeadPosition = point,
                OwnerViewId = view.Id,
                // The program's space tag category, which the project names through its own enum (BuiltInCategorySet).
                Category = Doc.Settings.Categories.get_Item((BuiltInCategory)(-2008044))
            });
        }
    }
}

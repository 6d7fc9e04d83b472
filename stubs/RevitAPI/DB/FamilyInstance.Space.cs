// Stand-in for the CAD program's API: the MEP space a family instance stands in.
using Autodesk.Revit.DB.Mechanical;

namespace Autodesk.Revit.DB
{
    public partial class FamilyInstance
    {
        /// <summary>Stand-in only: the id of the space the instance stands in (the model file gives it).</summary>
        public ElementId SpaceId { get; set; } = ElementId.InvalidElementId;
        public Space Space { get { return Document?.GetElement(SpaceId) as Space; } }
    }
}

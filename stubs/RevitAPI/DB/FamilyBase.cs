// Stand-in for the CAD program's API: what a family is for (its category).
namespace Autodesk.Revit.DB
{
    public class FamilyBase : Element
    {
        public Category FamilyCategory { get; set; }
    }
}

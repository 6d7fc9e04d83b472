// Stand-in for the CAD program's API: a family document's creation calls.
namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        public Autodesk.Revit.Creation.FamilyItemFactory FamilyCreate
        {
            get { return new Autodesk.Revit.Creation.FamilyItemFactory(this); }
        }
    }
}

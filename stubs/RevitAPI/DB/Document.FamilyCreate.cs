// Stand-in for the CAD program's API: a family document's creation calls, the combination of its
// forms.
namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        public Autodesk.Revit.Creation.FamilyItemFactory FamilyCreate
        {
            get { return IsFamilyDocument ? new Autodesk.Revit.Creation.FamilyItemFactory(this) : null; }
        }

        public GeomCombination CombineElements(CombinableElementArray members)
        {
            CheckModifiable();
            GeomCombination combination = new GeomCombination();
            foreach (CombinableElement member in members)
            {
                combination.CombinedIds.Add(member.Id);
            }
            return Add(combination);
        }
    }
}

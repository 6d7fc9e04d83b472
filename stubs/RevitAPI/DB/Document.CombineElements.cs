// Stand-in for the CAD program's API: the combination of forms of a family document.
namespace Autodesk.Revit.DB
{
    public partial class Document
    {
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

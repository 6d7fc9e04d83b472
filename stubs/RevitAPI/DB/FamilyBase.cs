// Stand-in for the CAD program's API: what a family is for (its category; unless set, the family's
// own category, as a family file gives it).
namespace Autodesk.Revit.DB
{
    public class FamilyBase : Element
    {
        private Category m_familyCategory;
        public Category FamilyCategory { get { return m_familyCategory ?? Category; } set { m_familyCategory = value; } }
    }
}

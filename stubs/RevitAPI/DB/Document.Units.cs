// Stand-in for the CAD program's API: the document's units; setting them is a model change.
namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        private Units m_units = new Units();

        public Units GetUnits() { return m_units.Copy(); }

        public void SetUnits(Units units)
        {
            CheckModifiable();
            m_units = units.Copy();
        }
    }
}

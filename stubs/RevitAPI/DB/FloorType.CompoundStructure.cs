// Stand-in for the CAD program's API: the layers of a floor type, as a wall type's (CompoundStructure.cs).
namespace Autodesk.Revit.DB
{
    public partial class FloorType
    {
        private CompoundStructure m_structure = new CompoundStructure();

        /// <summary>A copy of the type's layers, top down; a type never given any has none.</summary>
        public CompoundStructure GetCompoundStructure()
        {
            return m_structure.Copy();
        }

        public void SetCompoundStructure(CompoundStructure structure)
        {
            Document?.CheckModifiable();
            m_structure = structure.Copy();
        }
    }
}

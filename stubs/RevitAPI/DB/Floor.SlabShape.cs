// Stand-in for the CAD program's API: a floor's shape editor.
namespace Autodesk.Revit.DB
{
    public partial class Floor
    {
        private SlabShapeEditor m_slabShapeEditor;

        public SlabShapeEditor SlabShapeEditor
        {
            get { return m_slabShapeEditor ?? (m_slabShapeEditor = new SlabShapeEditor()); }
        }
    }
}

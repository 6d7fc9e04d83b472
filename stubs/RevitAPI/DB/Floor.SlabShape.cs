// Stand-in for the CAD program's API: a floor's shape editor, and the points drawn with it.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Floor
    {
        private SlabShapeEditor m_slabShapeEditor;

        public SlabShapeEditor SlabShapeEditor
        {
            get { return m_slabShapeEditor ?? (m_slabShapeEditor = new SlabShapeEditor()); }
        }

        /// <summary>Stand-in only: the points drawn on its shape (none: null), as a model file gives them.</summary>
        public IList<XYZ> ShapePoints
        {
            get { return m_slabShapeEditor?.Vertices.Count > 0 ? m_slabShapeEditor.Vertices.Select(v => v.Position).ToList() : null; }
            set { foreach (XYZ p in value) SlabShapeEditor.DrawPoint(p); }
        }
    }
}

// Stand-in for the CAD program's API: a 3D view's section box. Until one is set the box is the
// model's extent (the boxes of the elements that have one), as the program gives a new view.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class View3D
    {
        private BoundingBoxXYZ m_sectionBox;
        private bool m_isSectionBoxActive;

        public bool IsSectionBoxActive
        {
            get { return m_isSectionBoxActive; }
            set { Document?.CheckModifiable(); m_isSectionBoxActive = value; }
        }

        public void SetSectionBox(BoundingBoxXYZ boundingBoxXYZ)
        {
            Document?.CheckModifiable();
            m_sectionBox = new BoundingBoxXYZ { Min = boundingBoxXYZ.Min, Max = boundingBoxXYZ.Max };
        }

        public BoundingBoxXYZ GetSectionBox()
        {
            if (m_sectionBox != null) return new BoundingBoxXYZ { Min = m_sectionBox.Min, Max = m_sectionBox.Max };
            BoundingBoxXYZ[] boxes = Document.Elements.Where(e => !(e is View)).Select(e => e.get_BoundingBox(null)).Where(b => b != null).ToArray();
            if (boxes.Length == 0) return new BoundingBoxXYZ();
            return new BoundingBoxXYZ
            {
                Min = new XYZ(boxes.Min(b => b.Min.X), boxes.Min(b => b.Min.Y), boxes.Min(b => b.Min.Z)),
                Max = new XYZ(boxes.Max(b => b.Max.X), boxes.Max(b => b.Max.Y), boxes.Max(b => b.Max.Z))
            };
        }
    }
}

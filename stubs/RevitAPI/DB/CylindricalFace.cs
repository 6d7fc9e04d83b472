// Stand-in for the CAD program's API: a cylinder's face (an arc wall's side), by its axis' origin
// and its radius vectors.
namespace Autodesk.Revit.DB
{
    public class CylindricalFace : Face
    {
        private readonly XYZ[] m_radius;

        /// <summary>Stand-in only: the face's origin and its two radius vectors.</summary>
        public CylindricalFace(XYZ origin, XYZ radius0, XYZ radius1)
        {
            Origin = origin;
            m_radius = new[] { radius0, radius1 };
        }

        public XYZ Origin { get; }
        public XYZ get_Radius(int index) { return m_radius[index]; }
    }
}

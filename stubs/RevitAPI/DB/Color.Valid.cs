// Stand-in for the CAD program's API: a colour may hold no value (a system type with no line colour set).
namespace Autodesk.Revit.DB
{
    public partial class Color
    {
        private bool m_invalid;

        /// <summary>Stand-in only: the colour of what has none set.</summary>
        internal static Color Invalid { get { return new Color(0, 0, 0) { m_invalid = true }; } }

        public bool IsValid { get { return !m_invalid; } }
    }
}

// Stand-in for the CAD program's API: a parameter that the program gives under more than one name
// is one parameter: a window's width and height are its door width and height, an instance's height
// above its level is its elevation, its offset and (a door's or window's) its sill height.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        private static readonly BuiltInParameter[][] Synonyms =
        {
            new[] { BuiltInParameter.DOOR_WIDTH, BuiltInParameter.WINDOW_WIDTH },
            new[] { BuiltInParameter.DOOR_HEIGHT, BuiltInParameter.WINDOW_HEIGHT },
            new[] { BuiltInParameter.INSTANCE_ELEVATION_PARAM, BuiltInParameter.INSTANCE_FREE_HOST_OFFSET_PARAM, BuiltInParameter.INSTANCE_SILL_HEIGHT_PARAM }
        };

        /// <summary>The element's parameter under another name of the same one, if it has it.</summary>
        private Parameter Synonym(BuiltInParameter parameterId)
        {
            Parameter p = null;
            BuiltInParameter[] names = Synonyms.FirstOrDefault(s => s.Contains(parameterId));
            return names != null && names.Any(n => m_builtIn.TryGetValue(n, out p)) ? p : null;
        }
    }
}

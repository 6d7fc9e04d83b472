// Stand-in for the CAD program's API: the cities the program knows (none until the host gives them).
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        public CitySet Cities { get; } = new CitySet();
    }
}

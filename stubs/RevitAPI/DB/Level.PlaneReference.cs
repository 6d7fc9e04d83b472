// Stand-in for the CAD program's API: a reference to a level's plane.
namespace Autodesk.Revit.DB
{
    public partial class Level
    {
        public Reference PlaneReference
        {
            get { return new Reference(this); }
        }
    }
}

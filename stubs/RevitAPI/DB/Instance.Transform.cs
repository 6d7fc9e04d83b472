// Stand-in for the CAD program's API: an instance's transform including its nesting (the
// stand-in's instances are not nested, so it is the instance's own).
namespace Autodesk.Revit.DB
{
    public partial class Instance
    {
        public Transform GetTotalTransform()
        {
            return GetTransform();
        }
    }
}

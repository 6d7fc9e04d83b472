// Stand-in for the CAD program's API: a roof and its type.
namespace Autodesk.Revit.DB
{
    public class RoofBase : HostObject
    {
        public RoofType RoofType { get { return Document?.GetElement(TypeId) as RoofType; } }
    }

    public class RoofType : HostObjAttributes
    {
    }
}

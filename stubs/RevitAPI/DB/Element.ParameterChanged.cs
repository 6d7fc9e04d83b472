// Stand-in for the CAD program's API: what setting a parameter changes of the element besides the
// value (an MEP curve's offset moves it: MEPCurve.Offset.cs).
namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        internal virtual void ParameterChanged(Parameter parameter) { }
    }
}

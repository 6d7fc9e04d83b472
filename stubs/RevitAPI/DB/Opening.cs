// Stand-in for the CAD program's API: an opening cut through a host (wall or floor).
namespace Autodesk.Revit.DB
{
    public class Opening : Element
    {
        /// <summary>Stand-in only: the id of the host cut.</summary>
        public ElementId HostId { get; set; } = ElementId.InvalidElementId;
        public Element Host { get { return Document?.GetElement(HostId); } }
        public System.Collections.Generic.IList<XYZ> BoundaryRect { get; internal set; }
        public CurveArray BoundaryCurves { get; internal set; }
    }
}

// Stand-in for the CAD program's API: a conduit type, with its default elbow parameter.
namespace Autodesk.Revit.DB.Electrical
{
    public class ConduitType : MEPCurveType
    {
        /// <summary>A conduit type has its default elbow (none until set).</summary>
        public ConduitType()
        {
            AddParameter("Elbow", StorageType.ElementId, ElementId.InvalidElementId, BuiltInParameter.RBS_CURVETYPE_DEFAULT_ELBOW_PARAM);
        }
    }
}

// Stand-in for the CAD program's API: the settings of a DWG export (Document.Export).
namespace Autodesk.Revit.DB
{
    public class DWGExportOptions
    {
        public string LayerMapping { get; set; } = "";
        public LineScaling LineScaling { get; set; } = LineScaling.ModelSpace;
        public PropOverrideMode PropOverrides { get; set; } = PropOverrideMode.ByEntity;
        public ACADVersion FileVersion { get; set; } = ACADVersion.Default;
    }
}

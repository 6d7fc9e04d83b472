// Stand-in for the CAD program's API: a document's unit system, and the document's.
namespace Autodesk.Revit.DB
{
    public enum DisplayUnit
    {
        IMPERIAL = 1,
        METRIC = 2
    }

    public partial class Document
    {
        public DisplayUnit DisplayUnitSystem { get; set; } = DisplayUnit.METRIC;
    }
}

// Stand-in for the CAD program's API: the central model a workshared document was saved from
// (2012 form, Document.WorksharingCentralFilename); empty for a document that is not workshared.
namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        public string WorksharingCentralFilename { get; set; } = "";
    }
}

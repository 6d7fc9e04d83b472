// Stand-in for the CAD program's API: a linked model's type; in the model file its PathName names
// the linked model file.
namespace Autodesk.Revit.DB
{
    public class RevitLinkType : ElementType
    {
        /// <summary>Stand-in only: the linked model's file.</summary>
        public string PathName { get; set; } = "";
    }
}

// Stand-in for the CAD program's API: creating a drafting view.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        public ViewDrafting NewViewDrafting()
        {
            return Doc.Add(new ViewDrafting { ViewType = ViewType.DraftingView, Name = "Drafting 1", Scale = 1 });
        }
    }
}

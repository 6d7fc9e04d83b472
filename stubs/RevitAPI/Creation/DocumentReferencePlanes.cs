// Stand-in for the CAD program's API: the creation call that adds a reference plane in a view.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        public ReferencePlane NewReferencePlane2(XYZ bubbleEnd, XYZ freeEnd, XYZ thirdPnt, View pView)
        {
            return Doc.Add(new ReferencePlane
            {
                BubbleEnd = bubbleEnd,
                FreeEnd = freeEnd,
                ThirdPoint = thirdPnt,
                Category = new Category(BuiltInCategory.OST_CLines)
            });
        }
    }
}

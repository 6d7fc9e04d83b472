// Stand-in for the CAD program's API: the creation call that tags an element in a view.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        public IndependentTag NewTag(View dbview, Element elemToTag, bool addLeader, TagMode tagMode, TagOrientation headOrientation, XYZ pnt)
        {
            IndependentTag tag = Doc.Add(new IndependentTag
            {
                TaggedLocalElementId = elemToTag.Id,
                HasLeader = addLeader,
                TagOrientation = headOrientation,
                OwnerViewId = dbview.Id
            });
            tag.TagHeadPosition = pnt;
            return tag;
        }
    }
}

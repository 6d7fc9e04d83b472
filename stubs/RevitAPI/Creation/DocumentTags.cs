// Stand-in for the CAD program's API: the creation call that tags an element in a view.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        /// <summary>As in the program, an element no longer in the document (deleted) can't be tagged.</summary>
        public IndependentTag NewTag(View dbview, Element elemToTag, bool addLeader, TagMode tagMode, TagOrientation headOrientation, XYZ pnt)
        {
            if (!elemToTag.IsValidObject) throw new Autodesk.Revit.Exceptions.ArgumentException("The element is not in the document.");
            IndependentTag tag = Doc.Add(new IndependentTag
            {
                TaggedLocalElementId = elemToTag.Id,
                HasLeader = addLeader,
                TagOrientation = headOrientation,
                OwnerViewId = dbview.Id,
                Category = TagCategory(elemToTag)
            });
            tag.TagHeadPosition = pnt;
            return tag;
        }

        /// <summary>A tag added by category is of the tag category of the element's category (OST_X: OST_XTags, or OST_XsTags: OST_XTags).</summary>
        private Category TagCategory(Element elemToTag)
        {
            BuiltInCategory tagCategory;
            if (elemToTag.Category == null)
            {
                return null;
            }
            // A plural category's tags are of its singular (OST_Floors: OST_FloorTags, OST_Doors: OST_DoorTags).
            string category = ((BuiltInCategory)elemToTag.Category.Id.IntegerValue).ToString();
            if (!System.Enum.TryParse(category + "Tags", out tagCategory)
                && !(category.EndsWith("s") && System.Enum.TryParse(category.Substring(0, category.Length - 1) + "Tags", out tagCategory)))
            {
                return null;
            }
            return Doc.Settings.Categories.get_Item(tagCategory);
        }
    }
}

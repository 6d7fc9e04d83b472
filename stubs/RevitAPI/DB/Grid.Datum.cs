// Stand-in for the CAD program's API: a grid's name (its datum text, unique among the document's
// grids but the segments of multi-segment grids), its type and its extent.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Grid
    {
        public override string Name
        {
            get { return get_Parameter(BuiltInParameter.DATUM_TEXT)?.AsString() ?? base.Name; }
            set
            {
                if (!IsSegment && Document != null && Document.Elements.OfType<Grid>().Any(g => g != this && !g.IsSegment && g.Name == value))
                    throw new Autodesk.Revit.Exceptions.ArgumentException("Name must be unique.");
                base.Name = value;
                Parameter text = get_Parameter(BuiltInParameter.DATUM_TEXT);
                if (text == null) AddParameter("Name", StorageType.String, value, BuiltInParameter.DATUM_TEXT);
                else text.Set(value);
            }
        }

        /// <summary>Stand-in only: a segment of a multi-segment grid, named as the whole (not one of the document's grid names).</summary>
        internal bool IsSegment { get; set; }

        public GridType GridType
        {
            get { return Document?.GetElement(TypeId) as GridType; }
            set { Document?.CheckModifiable(); TypeId = value.Id; }
        }

        /// <summary>The stand-in's grids span every level already: nothing to change.</summary>
        public void ExtendToAllLevels() { Document?.CheckModifiable(); }
    }
}

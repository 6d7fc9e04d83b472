// Stand-in for the CAD program's API: a named reference plane through its bubble end and free end,
// with the third point giving its cut direction; families can be placed on it by its Reference.
namespace Autodesk.Revit.DB
{
    public class ReferencePlane : Element
    {
        public XYZ BubbleEnd { get; set; }
        public XYZ FreeEnd { get; set; }
        /// <summary>Stand-in only: the third point the plane was made through.</summary>
        public XYZ ThirdPoint { get; set; }

        public Reference Reference { get { return new Reference(this); } }

        public XYZ Normal
        {
            get { return (FreeEnd - BubbleEnd).CrossProduct(ThirdPoint - BubbleEnd).Normalize(); }
        }

        public Plane Plane
        {
            get { return new Plane(Normal, BubbleEnd); }
        }
    }
}

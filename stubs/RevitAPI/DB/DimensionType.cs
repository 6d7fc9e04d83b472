// Stand-in for the CAD program's API: a dimension type and its style (the model's "StyleType"
// parameter, linear when not given).
namespace Autodesk.Revit.DB
{
    public class DimensionType : ElementType
    {
        public DimensionStyleType StyleType
        {
            get
            {
                DimensionStyleType style;
                string name = get_Parameter("StyleType")?.AsString();
                return name != null && System.Enum.TryParse(name, out style) ? style : DimensionStyleType.Linear;
            }
        }
    }
}

// Stand-in for the CAD program's API: a read-only parameter that the program derives from the
// element (a curve element's length), typed by what its value means.
namespace Autodesk.Revit.DB
{
    public partial class Parameter
    {
        internal Parameter(Element element, BuiltInParameter builtIn, ParameterType type, double value)
        {
            Element = element;
            StorageType = StorageType.Double;
            Definition = new InternalDefinition(builtIn.ToString(), type, builtIn);
            Init(value);
            IsReadOnly = true;
        }
    }
}

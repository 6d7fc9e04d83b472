// Stand-in for the CAD program's API: the unit a parameter is shown in and the group it is shown under.
namespace Autodesk.Revit.DB
{
    public partial class Parameter
    {
        /// <summary>Lengths are shown in millimetres (as AsValueString does); other values have no unit.</summary>
        public DisplayUnitType DisplayUnitType
        {
            get { return Definition.ParameterType == ParameterType.Length ? DisplayUnitType.DUT_MILLIMETERS : DisplayUnitType.DUT_UNDEFINED; }
        }
    }

    public partial class Definition
    {
        public BuiltInParameterGroup ParameterGroup { get; set; } = BuiltInParameterGroup.INVALID;
    }
}

// Stand-in for the CAD program's API: the unit symbol shown after a value.
namespace Autodesk.Revit.DB
{
    public enum UnitSymbolType { UST_NONE = -1, UST_M = 101, UST_MM = 102, UST_M_SUP_2 = 112, UST_M_SUP_3 = 118, UST_LPS = 142, UST_PASCAL = 153 }
}

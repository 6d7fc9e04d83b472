/*
 * Holds a placement as a point and an angle; the parameterless constructor gives a new XYZ and
 * zero angle.
 */
using Autodesk.Revit.DB;

namespace CalriFen.EquipmentPlace
{
    class EquipmentLocation
    {
        public XYZ pt;
        public double angle;

        public EquipmentLocation()
        {
            pt = new XYZ();
            angle = 0;
        }

        public EquipmentLocation(XYZ p, double a)
        {
            pt = p;
            angle = a;
        }
    }
}

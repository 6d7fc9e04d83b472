using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace WelviVio.Revit
{
    /// <summary>
    /// 布置辅助：在点上布置族实例，放在参照平面上或标高上
    /// </summary>
    public partial class ConnectHelper
    {
        /// <summary>
        /// One instance of the type on the plane of the reference, at the point.
        /// </summary>
        public ElementSet LayFamilyInstance(XYZ point, Reference planeReference, FamilySymbol familySymbol, Document doc)
        {
            return LayFamilyInstance(new List<XYZ> { point }, planeReference, familySymbol, doc);
        }

        /// <summary>
        /// One instance of the type on the plane of the reference at each point.
        /// </summary>
        public ElementSet LayFamilyInstance(List<XYZ> points, Reference planeReference, FamilySymbol familySymbol, Document doc)
        {
            ElementSet elementSet = new ElementSet();
            foreach (XYZ point in points)
            {
                elementSet.Insert(doc.Create.NewFamilyInstance(planeReference, point, XYZ.BasisX, familySymbol));
            }
            return elementSet;
        }

        /// <summary>
        /// One instance of the type on the level at each point.
        /// </summary>
        public ElementSet LayFamilyInstance(List<XYZ> points, FamilySymbol familySymbol, Level level, StructuralType structuralType, Document doc)
        {
            ElementSet elementSet = new ElementSet();
            foreach (XYZ point in points)
            {
                elementSet.Insert(doc.Create.NewFamilyInstance(point, familySymbol, level, structuralType));
            }
            return elementSet;
        }
    }
}

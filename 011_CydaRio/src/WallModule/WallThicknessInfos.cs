/*
 * Pairs a MaterialFunctionAssignment with a name and a width as three public fields, all set by
 * the constructor and writable afterward.
 */
using Autodesk.Revit.DB;


namespace CydaRio.WallModule
{
    public class WallThicknessInfos
    {
        public MaterialFunctionAssignment m_Funtion;
        public string m_Name;
        public double m_Width;

        public WallThicknessInfos(MaterialFunctionAssignment funtion, string name, double width)
        {
            m_Funtion = funtion;
            m_Name = name;
            m_Width = width;
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace CalriFen.Calculate
{
    partial class CalUtility
    {
        /// <summary>
        /// 布灯行列数计算多边形：the polygon's plan extent, taken as the rectangle of its corners,
        /// is laid out as a rectangular room.
        /// </summary>
        private void CalPolyLayRowAndCol(ref List<XYZ> ptAry, int nSum, double dBDis, double dInstallH, ref int nRow, ref int nCol, ref double aa, ref double bb)
        {
            if (ptAry.Count < 3)
            {
                return;
            }
            double minX = ptAry.Min(pt => pt.X), maxX = ptAry.Max(pt => pt.X);
            double minY = ptAry.Min(pt => pt.Y), maxY = ptAry.Max(pt => pt.Y);
            List<XYZ> rect = new List<XYZ> { new XYZ(minX, minY, 0), new XYZ(maxX, minY, 0), new XYZ(maxX, maxY, 0), new XYZ(minX, maxY, 0) };
            CalRecLayRowAndCol(ref rect, nSum, dBDis, dInstallH, ref nRow, ref nCol, ref aa, ref bb);
        }
    }
}

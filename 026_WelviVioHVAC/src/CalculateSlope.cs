/*
 * Lets the user pick one pipe and re-slopes it by setting the Z of either its start or its end
 * point to a given elevation in millimetres, while the other endpoint and both X and Y stay as
 * they were. The constructor stores the elevation and which end to change. MovePipe then picks
 * through PipeSelectionFilter, rebuilds the pipe's location line and nudges the element back and
 * forth. Revit accepts model changes only inside an open transaction, so MovePipe must be called
 * within one.
 */
using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.ExtensibleStorage;
using WelviVio.HVAC;

namespace WelviVio.HVAC
{
    public class CalculateSlope
    {
        /// <summary>
        /// Target elevation in millimetres; it is converted to feet only when applied.
        /// </summary>
        private double elevation;
        /// <summary>
        /// 0 selects the start point; any other value selects the end point.
        /// </summary>
        private int iStartorEnd;

        /// <summary>
        /// Original line and endpoints of the picked pipe, filled by MovePipe before the line is
        /// rebuilt.
        /// </summary>
        private Line line;
        private XYZ ptStart;
        private XYZ ptEnd;

        public CalculateSlope(double elevation, int iStartorEnd)
        {
            this.elevation = elevation;
            this.iStartorEnd = iStartorEnd;
        }

        public void MovePipe(Autodesk.Revit.UI.UIDocument uiDoc)
        {
            try
            {
                Document doc = uiDoc.Document;

                Autodesk.Revit.DB.LocationCurve destLocationCurve = null;
                Reference duct = uiDoc.Selection.PickObject
                                                   (
                                                    ObjectType.Element,
                                                    new PipeSelectionFilter(),
                                                    "选取一个管道"
                                                   );
                Element el = doc.GetElement(duct);
                Pipe pipe = el as Pipe;

                destLocationCurve = pipe.Location as LocationCurve;
                this.line = destLocationCurve.Curve as Line;
                this.ptStart = this.line.get_EndPoint(0);
                this.ptEnd = this.line.get_EndPoint(1);
                //重建坡度直线 
                if (this.iStartorEnd == 0)  //传值为起点
                {
                    // Dividing by 304.8 turns millimetres into Revit's internal feet, so 3048
                    // becomes 10.0. Only Z changes, so the pipe keeps its plan position and gains
                    // a slope.
                    XYZ newPtStart = new XYZ(ptStart.X, ptStart.Y, elevation / 304.8);

                    Line newLine = Line.get_Bound(newPtStart, ptEnd);
                    destLocationCurve.Curve = newLine;
                }
                else    //终点
                {
                    XYZ newPtEnd = new XYZ(ptEnd.X, ptEnd.Y, elevation / 304.8);

                    Line newLine = Line.get_Bound(ptStart, newPtEnd);
                    destLocationCurve.Curve = newLine;
                }
                //跟新元素位置
                ElementTransformUtils.MoveElement
                                               (
                                                 doc,
                                                 el.Id,
                                                 new XYZ(0.00001, 0.00001, 0.00001)
                                               );
                // Moves back by the same vector, so the net displacement is zero and the pipe
                // keeps the rebuilt line.
                ElementTransformUtils.MoveElement
                                               (
                                                 doc,
                                                 el.Id,
                                                 -1 * new XYZ(0.00001, 0.00001, 0.00001)
                                               );
            }
            catch (Exception ex)
            {
            }
        }




    }

    class PipeSelectionFilter : ISelectionFilter
    {
        /// <summary>   
        /// 允许选择指定的元素对象   
        /// </summary>   
        /// <param name="e">被判断的元素</param>   
        /// <returns>是则返回true，否则放回false</returns>   
        public bool AllowElement(Element e)
        {
            // Only Pipe elements may be picked, which is what MovePipe relies on when it casts the
            // picked element to Pipe.
            if (e is Pipe)
                return true;
            else
                return false;
        }

        /// <summary>   
        /// 对选择的图元进一步过滤，为真则允许选择，为假则拒绝选择   
        /// </summary>   
        /// <returns>是则返回true，否则放回false</returns>   
        public bool AllowReference(Reference r, XYZ p)
        {
            // Every reference on an allowed element is accepted.
            return true;
        }
    }
}

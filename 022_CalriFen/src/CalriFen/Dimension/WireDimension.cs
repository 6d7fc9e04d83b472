/*
 * Helpers for annotating wires in the active view. They delete a wire's circuit tag that carries a
 * given tag category, and delete detail groups whose id is stored as text in a parameter. They
 * also draw a leader line from detail curves grouped into one element, with an optional tick mark
 * built by CreateLeadHead. Every method changes the document, so callers must have a transaction
 * open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI.Selection;
using WelviVio.Revit;
using Autodesk.Revit.Attributes;

namespace CalriFen.Dimension
{
    public class WireDimension
    {
        // 删除该元素上的标记,标记类型为param
        public static void DeleteTagOfElement(Document doc, Wire wire, string param)
        {
            // Only tags in the active view are collected, so the wire's tags in other views are
            // left alone.
            FilteredElementCollector collector = new FilteredElementCollector(doc, doc.ActiveView.Id);
            IList<Element> elements = collector.OfClass(typeof(IndependentTag)).OfCategory(BuiltInCategory.OST_ElectricalCircuitTags).ToElements();
            foreach (Element ele in elements)
            {
                IndependentTag tag = ele as IndependentTag;
                // A tag is tied to the wire by its tagged local element id.
                if (tag.TaggedLocalElementId == wire.Id)
                {
                    Element elem = doc.GetElementById(tag.GetTypeId()) as FamilySymbol;
                    // The tag category is read from the tag's type (a family symbol), not from the
                    // tag itself.
                    if (elem.get_Parameter("标记类别").AsString() == param)
                    {
                        doc.Delete(tag.Id);
                        doc.Regenerate();
                        // The loop stops at the first match, so each call removes at most one tag,
                        // and the model is regenerated before returning.
                        break;
                    }
                }
            }
        }

        // 线缆多个回路时，删除引线组
        public static void DeleteLeadLineGroups(Document doc, Element ele, string paraName)
        {
            // The parameter holds a group's element id as text, and an empty value leaves the
            // document unchanged.
            string leadGroup = ele.get_Parameter(paraName).AsString();
            if (!string.IsNullOrEmpty(leadGroup))
            {
                List<Element> group = new List<Element>();
                FilteredElementCollector collector = new FilteredElementCollector(doc);
                // Every detail group in the whole document is scanned, not only those in the
                // active view.
                group = collector.OfCategory(BuiltInCategory.OST_IOSDetailGroups).ToElements().ToList();
                foreach (Element e in group)
                {
                    // The stored text must equal the id's ToString() form exactly, and every group
                    // that matches is deleted.
                    if (e.Id.ToString() == leadGroup)
                    {
                        doc.Delete(e);
                    }
                }
            }
        }

        // 创建引线
        public static ElementId CreatLeadLine(UIDocument uiDoc, Element elem, XYZ sPoint, XYZ pickPoint,
            XYZ hVector, double tagLength, bool isAddLeadHead)
        {
            // The arrow, the sloped leader and the horizontal shoulder all go into one element set
            // and become one group, so they move and delete as a unit. The returned group id is
            // what a parameter would later hold for DeleteLeadLineGroups.
            Document doc = uiDoc.Document;
            View view = doc.ActiveView;
            ElementSet elementset = new ElementSet();
            // 添加引线箭头
            if (isAddLeadHead)
            {
                DetailLine temp = CreateLeadHead(doc, view, elem, sPoint, pickPoint);
                elementset.Insert(temp);
            }

            // 添加引线
            Curve curve = doc.Application.Create.NewLine(sPoint, pickPoint, true);
            DetailLine tempLine = doc.Create.NewDetailCurve(view, curve) as DetailLine;
            elementset.Insert(tempLine);
            // 添加引线水平部分
            XYZ p = pickPoint + tagLength * hVector;
            curve = doc.Application.Create.NewLine(pickPoint, p, true);
            tempLine = doc.Create.NewDetailCurve(view, curve) as DetailLine;
            elementset.Insert(tempLine);

            // 返回引线组
            Group grp = null;
            grp = doc.CreatHYGroup(elementset);
            return grp.Id;
        }

        // 创建引线箭头
        public static DetailLine CreateLeadHead(Document doc, View view, Element element,
            XYZ sPoint, XYZ pickPoint)
        {
            double len = 0.50;
            XYZ zero = new XYZ(1, 0, 0);
            LocationCurve grd = element.Location as LocationCurve;
            XYZ start = grd.Curve.GetEndPoint(0);
            XYZ end = grd.Curve.GetEndPoint(1);
            XYZ middle = (start + end) / 2;
            XYZ vector;
            // This is the wire direction in plan at the leader's height, always pointing toward
            // larger X. For example, start (4,0) and end (0,3) give (4,-3).
            if (end.X > start.X)
            {
                vector = new XYZ(end.X, end.Y, sPoint.Z) - new XYZ(start.X, start.Y, sPoint.Z);
            }
            else
            {
                vector = new XYZ(start.X, start.Y, sPoint.Z) - new XYZ(end.X, end.Y, sPoint.Z);
            }
            // AngleTo returns an unsigned angle from 0 to π, so (4,-3) and (4,3) both give about
            // 0.6435 rad.
            double angle = zero.AngleTo(vector);
            // 创建引线相关图元
            Curve curve = doc.Application.Create.NewLine(sPoint, pickPoint, true);
            DetailLine tempLine = doc.Create.NewDetailCurve(view, curve) as DetailLine;
            curve = doc.Application.Create.NewLineBound(new XYZ(start.X, start.Y, sPoint.Z), new XYZ(end.X, end.Y, sPoint.Z));
            DetailLine tempLine2 = doc.Create.NewDetailCurve(view, curve) as DetailLine;
            // A vertical axis through the wire midpoint. The temporary leader and the wire copy
            // are rotated about it, the tick is built in that frame, and the tick is turned back
            // by -angle below.
            Line line = doc.Application.Create.NewLineBound(new XYZ(middle.X, middle.Y, sPoint.Z), new XYZ(middle.X, middle.Y, 10));
            ElementTransformUtils.RotateElement(doc, tempLine.Id, line, angle);
            ElementTransformUtils.RotateElement(doc, tempLine2.Id, line, angle);
            // 创建箭头相关图元
            XYZ temp = (tempLine.Location as LocationCurve).Curve.GetEndPoint(0);
            XYZ temp2 = (tempLine.Location as LocationCurve).Curve.GetEndPoint(1);
            Curve curveTmp = (tempLine2.Location as LocationCurve).Curve;
            XYZ wireVector = null;
            // This is a unit wire direction pointing toward decreasing X in the rotated frame.
            if (curveTmp.GetEndPoint(1).X > curveTmp.GetEndPoint(0).X)
            {
                wireVector = (curveTmp.GetEndPoint(0) - curveTmp.GetEndPoint(1)).Normalize();
            }
            else
            {
                wireVector = (curveTmp.GetEndPoint(1) - curveTmp.GetEndPoint(0)).Normalize();
            }

            XYZ vectorOne = null;
            // The side of the perpendicular depends on whether the leader rises or falls in X and
            // Y together. Z crossed with a horizontal unit vector gives a horizontal unit
            // perpendicular.
            if ((temp2.X > temp.X && temp2.Y > temp.Y) || (temp2.X < temp.X && temp2.Y < temp.Y))
            {
                XYZ vectorX = new XYZ(0, 0, 1);
                vectorOne = vectorX.CrossProduct(wireVector);
            }
            else
            {
                XYZ vectorY = new XYZ(0, 0, -1);
                vectorOne = vectorY.CrossProduct(wireVector);
            }
            // The two offsets are opposite, so the tick is one segment 2·len = 1.0 long, centred
            // on the leader's start and at 45° to the wire.
            XYZ vectorZero = temp - (wireVector - vectorOne).Normalize() * len;
            XYZ vectorTwo = temp - (vectorOne - wireVector).Normalize() * len;

            curve = doc.Application.Create.NewLine(new XYZ(vectorZero.X, vectorZero.Y, sPoint.Z), new XYZ(vectorTwo.X, vectorTwo.Y, sPoint.Z), true);
            DetailLine leadLine = doc.Create.NewDetailCurve(view, curve) as DetailLine;
            ElementTransformUtils.RotateElement(doc, leadLine.Id, line, -angle);

            // 删除临时创建的辅助线
            ElementSet leadSet = new ElementSet();
            // Only the tick survives, and both helper lines are removed before it is returned.
            leadSet.Insert(tempLine); leadSet.Insert(tempLine2);
            foreach (Element leadElem in leadSet)
            {
                doc.DeleteElement(leadElem);
            }
            return leadLine;
        }
    }
}

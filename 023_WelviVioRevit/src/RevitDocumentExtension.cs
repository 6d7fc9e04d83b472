/*
 * Extension methods that wrap Revit API calls for documents, curves, points and views. They cover
 * element lookup, grouping, deletion, creation of arcs, lines, walls, electrical systems and
 * isometric 3D views, and per-element colour overrides. GetElementById, GetHYEndPoint and
 * HYGetBound are what the pipe helper uses to read a pipe's endpoints and rebuild its location
 * line. Methods that add, delete or override elements change the document, so they need an open
 * transaction, such as the one HYExternalCommand starts.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelviVio.Revit
{
    public static class RevitDocumentExtension
    {
        #region 静态类成员方法
        /// <summary>
        /// 根据ElementId得到Element
        /// </summary>
        /// <param name="revitDocunment">需要查找的文档对象</param>
        /// <param name="elementId">查找的elementId</param>
        /// <returns></returns>
        public static Element GetElementById(this Document revitDocument, ElementId elementId)
        {
            Element element = null;
            // Returns null when the id matches no element in this document.
            element = revitDocument.GetElement(elementId);
            return element;
        }

        /// <summary>
        /// 创建组
        /// </summary>
        /// <param name="revitDocument"></param>
        /// <param name="elemSet"></param>
        /// <returns></returns>
        public static Group CreatHYGroup(this Document revitDocument, ElementSet elemSet)
        {
            Group group = null;
            ICollection<ElementId> idCol = new List<ElementId>();
            foreach (Element elem in elemSet)
            {
                idCol.Add(elem.Id);
            }
            group = revitDocument.Create.NewGroup(idCol);
            return group;
        }

        /// <summary>
        ///  创建圆弧（尚存另外的创建方法以及重载）
        /// </summary>
        /// <param name="revitDocument"></param>
        /// <param name="startPnt"></param>
        /// <param name="endPnt"></param>
        /// <param name="radianPnt"></param>
        /// <returns></returns>
        public static Arc CreatHYArc(this Document revitDocument, XYZ startPnt, XYZ endPnt, XYZ radianPnt)
        {
            Arc arc = null;
            // The third point must lie on the arc between the two ends, and the arc passes through
            // all three points.
            arc = Arc.Create(startPnt, endPnt, radianPnt);
            return arc;
        }

        /// <summary>
        ///  删除不被约束的元素
        /// </summary>
        /// <param name="elem"></param>
        /// <returns></returns>
        public static ICollection<ElementId> DeleteElement(this Document revitDocument, Element elem)
        {
            ICollection<ElementId> idCol = new List<ElementId>();
            // Document.Delete returns the ids of everything it removed, which can include elements
            // that depended on elem, so the list may hold several ids. The empty list created
            // above is replaced by this result.
            idCol = revitDocument.Delete(elem.Id);
            return idCol;
        }

        /// <summary>
        ///  删除一组元素
        /// </summary>
        public static void DeleteElement(this Document revitDocument, ElementSet elemSet)
        {
            foreach (Element elem in elemSet)
            {
                // Each element is deleted separately, and the ids Delete returns are not kept.
                revitDocument.Delete(elem.Id);
            }
        }

        /// <summary>
        ///  创建电气系统
        /// </summary>
        public static Autodesk.Revit.DB.Electrical.ElectricalSystem CreateHyElectricalSystem(this Document revitDocument, ElementSet elemSet, Autodesk.Revit.DB.Electrical.ElectricalSystemType systemType)
        {
            return revitDocument.Create.NewElectricalSystem(elemSet, systemType);
        }
        /// <summary>
        ///  创建墙
        /// </summary>
        /// <param name="revitDocument"></param>
        /// <param name="height"></param>
        /// <param name="level1"></param>
        /// <param name="wallType"></param>
        /// <returns></returns>
        public static Wall CreatHYWall(this Document revitDocument, Curve curve, WallType wallType, Level level,double height,double offset,bool flip,bool structural)
        {
            Wall wall = null;
            // Height and offset are in Revit internal units (feet). flip and structural pass
            // straight through to Wall.Create.
            wall = Wall.Create(revitDocument, curve, wallType.Id, level.Id, height, offset, flip, structural);
            return wall;
        }

        /// <summary>
        /// 创建三维视图
        /// </summary>
        /// <param name="doc"></param>
        public static View3D CreatBraleZa3D(this Document doc, XYZ viewDirection)
        {
            View3D view3d = doc.ActiveView as View3D; // 获取活动视图

            FilteredElementCollector fec = new FilteredElementCollector(doc);
            fec.OfClass(typeof(ViewFamilyType));
            var vfts = from elem in fec
                       let type = elem as ViewFamilyType
                       where type.ViewFamily == ViewFamily.ThreeDimensional
                       select type;
            ElementId viewFamilyTypeID = null;
            // With no 3D view family type, the id stays null and CreateIsometric will fail.
            // viewDirection sets the direction the new view looks in.
            if (vfts.Count() > 0)
            {
                viewFamilyTypeID = vfts.First().Id;
            }
            view3d = View3D.CreateIsometric(doc, viewFamilyTypeID);
            // forward is the normalized view direction, right is forward × Z, and up is right ×
            // forward, so up never has a negative Z part. For example, (1,1,-1) gives forward
            // (0.577,0.577,-0.577), right (0.577,-0.577,0) and up normalized to
            // (0.408,0.408,0.816).
            XYZ forward = viewDirection.Normalize();
            XYZ right = forward.CrossProduct(XYZ.BasisZ);
            // A view direction straight up or down is parallel to Z, so the cross product is zero
            // and X is used as the right direction instead.
            if (right.IsZeroLength()) right = XYZ.BasisX;
            XYZ up = right.CrossProduct(forward).Normalize();
            // The new isometric view keeps its eye position; only its direction vectors change.
            view3d.SetOrientation(new ViewOrientation3D(view3d.GetOrientation().EyePosition, up, forward));
            return view3d;
        }

        /// <summary>
        /// 创建直线（无界或者有界）
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="startPoint"></param>
        /// <param name="endOrDirection"></param>
        /// <param name="bound"></param>
        public static Line CreatHYLine(this Document doc, XYZ point, XYZ endOrDirection, bool bound)
        {
            Line line = null;
            // When bound is true, endOrDirection is the end point. When it is false,
            // endOrDirection is a direction and the line extends without end both ways.
            if (bound) //创建有界线
            {
                line = Line.CreateBound(point, endOrDirection);
            }
            else  //创建无界线
            {
                line = Line.CreateUnbound(point, endOrDirection);
            }
            return line;
        }

        /// <summary>
        ///  获取坐标点（文字坐标点，房间坐标点，组坐标点，墙坐标点）
        /// </summary>
        /// <param name="curve"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static XYZ GetHYEndPoint(this Curve curve, int index)
        {
            XYZ xyz = new XYZ(0, 0, 0);
            // Index 0 is the start point and 1 the end point; Revit accepts only these two.
            xyz = curve.GetEndPoint(index);
            return xyz;
        }

        /// <summary>
        ///  从起点到终点创建有界直线
        /// </summary>
        public static Line HYGetBound(this XYZ start, XYZ end)
        {
            // Revit rejects two points that are closer than its short-curve tolerance.
            return Line.CreateBound(start, end);
        }

        #endregion


        #region 实例类成员方法
        /// <summary>
        /// 设置视图（平面图）的颜色
        /// </summary>
        /// <param name="view"></param>
        /// <param name="ids">一组Revit元素</param>
        /// <param name="color">需要的颜色</param>
        public static void SetHYProjColorOverrideByElement(this View view, ICollection<ElementId> ids, Color color)
        {
            //创建图形覆盖设置
            OverrideGraphicSettings ogs = new OverrideGraphicSettings();
            // One settings object, holding only the projection fill and line colour, is applied to
            // each id. It replaces any overrides those elements already had in this view.
            ogs.SetProjectionFillColor(color);   //设置投影填充颜色
            ogs.SetProjectionLineColor(color);   //设置投影线颜色

            foreach (ElementId id in ids)
            {
                view.SetElementOverrides(id, ogs);
            }
        }
        #endregion

    }
}

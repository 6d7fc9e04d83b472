/*
 * Moves a wall sideways by replacing it with a new wall built on an offset curve, and carries its
 * hosted family instances along. OffsetCurve computes the offset curve alone. A straight wall is
 * shifted by the offset vector, while an arc wall is moved radially, outward or inward depending
 * on which way the vector points. Offset creates the replacement at a temporary displacement and
 * copies wall parameters. It re-creates each hosted instance on the new wall and then deletes the
 * original and shifts the replacement back. TransformParasiticElement chooses between
 * host-and-level placement and face-based placement from the family's placement parameter.
 * GetReferenceFaceOfHost supplies the face for the face-based case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Collections;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Assist;
using CydaRio.WallModule.Utils;
namespace CydaRio.WallModule.EditOutWall
{
    public class OutWallEditor
    {
        /// <summary>
        /// Command data giving access to the active document, its active view and the application's
        /// creation methods.
        /// </summary>
        private Autodesk.Revit.UI.ExternalCommandData m_Revit;

        /// <summary>
        /// Geometry options created once in the constructor and reused whenever a host's geometry
        /// is read for face lookup.
        /// </summary>
        private Autodesk.Revit.DB.Options m_Options;

        public OutWallEditor(Autodesk.Revit.UI.ExternalCommandData cmdData)
        {
            m_Revit = cmdData;
            m_Options = m_Revit.Application.Application.Create.NewGeometryOptions();
        }

        /// <summary>
        /// 获取墙外侧曲线
        /// </summary>
        /// <param name="wall"></param>
        /// <param name="offsetDirection">由内指向外</param>
        /// <param name="offsetedCurve"></param>
        /// <returns></returns>
        public bool OffsetCurve(Autodesk.Revit.DB.Wall wall, XYZ offsetDirection, ref Autodesk.Revit.DB.Curve offsetedCurve)
        {
            Autodesk.Revit.DB.Document doc = m_Revit.Application.ActiveUIDocument.Document;

            // Only line and arc location curves are handled; any other curve type returns false
            // and leaves offsetedCurve unchanged.
            LocationCurve lc = wall.Location as LocationCurve;
            Curve c = lc.Curve;

            if (c.GetType() == typeof(Line))
            {
                Line line = c as Line;
                XYZ ep1 = line.get_EndPoint(0);
                XYZ ep2 = line.get_EndPoint(1);

                //根据方向向量计算对应的位置
                ep1 = ep1 + offsetDirection;
                ep2 = ep2 + offsetDirection;

                offsetedCurve = Line.get_Bound(ep1, ep2);
            }
            else if (c.GetType() == typeof(Arc))
            {
                Arc arc = c as Arc;
                XYZ ep1 = arc.get_EndPoint(0);
                XYZ ep2 = arc.get_EndPoint(1);

                XYZ center = arc.Center;
                XYZ midPt = CydaRio.WallModule.Utils.Geometry.CalculatMidPoint(ep1, ep2, center, arc.Normal);

                // Unit radial direction at the arc's middle, pointing from the centre outward.
                XYZ oldOffsetDirection = ((midPt - center).Normalize());

                // Only the length of offsetDirection sets the distance; its direction only decides
                // whether the move is outward or inward.
                double d = offsetDirection.GetLength();

                double angle1 = Utils.Geometry.getAngle(XYZ.Zero, oldOffsetDirection);
                double angle2 = Utils.Geometry.getAngle(XYZ.Zero, offsetDirection);
                double angle = CydaRio.WallModule.Utils.Geometry.IntersectionAngle(angle1, angle2);
                // If the offset direction is more than 90 degrees from the outward radial, d is
                // negated so the arc shrinks. With radius 10 and an offset of length 0.5, the
                // result has radius 10.5 outward or 9.5 inward.
                if (Utils.Geometry.GreaterThan(angle, Math.PI / 2))
                {
                    d = 0f - d;
                }

                // Start, middle and end points are each pushed along their own radial direction by
                // d, which keeps the new arc concentric with the old one.
                XYZ newOffsetDirection = oldOffsetDirection * d;
                midPt = midPt + newOffsetDirection;

                newOffsetDirection = ((ep1 - center).Normalize()) * d;
                ep1 = ep1 + newOffsetDirection;

                newOffsetDirection = ((ep2 - center).Normalize()) * d;
                ep2 = ep2 + newOffsetDirection;

                // The arc is rebuilt through the three moved points: the two ends and the middle.
                offsetedCurve = m_Revit.Application.Application.Create.NewArc(ep1, ep2, midPt);
            }
            else
            {
                return false;
            }
            return true;
        }

        public bool Offset(Autodesk.Revit.DB.Wall wall, Autodesk.Revit.DB.XYZ offsetDirection, Autodesk.Revit.DB.XYZ newStartPoint, Autodesk.Revit.DB.XYZ newEndPoint)
        {
            Autodesk.Revit.DB.Document doc = m_Revit.Application.ActiveUIDocument.Document;

            // The replacement wall and its hosted instances are placed displaced by this vector.
            // Only after the original is deleted is the wall moved back by its negative.
            XYZ move = new XYZ(10000, 10000, 0);

            // Hosted instances are gathered before anything changes, while they still reference
            // the original wall as host.
            List<Element> subElements = GetSubElements(m_Revit, wall);
            List<ParasiticElementData> newParasiticElements = new List<ParasiticElementData>();

            LocationCurve lc = (wall.Location as LocationCurve);
            Curve c = lc.Curve;
            Curve newcurve = null;

            if (c.GetType() == typeof(Line))
            {
                // For a straight wall, the caller's new end points define the curve, and every
                // hosted instance is shifted by the same offset vector.
                newcurve = Line.get_Bound(newStartPoint + move, newEndPoint + move);

                foreach (Element fi in subElements)
                {
                    newParasiticElements.Add(new ParasiticElementData(fi, move + offsetDirection));
                }
            }
            else if (c.GetType() == typeof(Arc))
            {
                Arc arc = c as Arc;
                XYZ ep1 = arc.get_EndPoint(0);
                XYZ ep2 = arc.get_EndPoint(1);

                XYZ center = arc.Center;
                XYZ midPt = CydaRio.WallModule.Utils.Geometry.CalculatMidPoint(ep1, ep2, center, arc.Normal);

                XYZ oldOffsetDirection = (midPt - center).Normalize();

                // Same sign rule as in OffsetCurve: d becomes negative when the offset points
                // toward the arc's inside.
                double d = offsetDirection.GetLength();

                double angle1 = Utils.Geometry.getAngle(XYZ.Zero, oldOffsetDirection);
                double angle2 = Utils.Geometry.getAngle(XYZ.Zero, offsetDirection);
                double angle = Utils.Geometry.IntersectionAngle(angle1, angle2);
                if (Utils.Geometry.GreaterThan(angle, Math.PI / 2))//direction is along to inner
                {
                    d = 0f - d;
                }

                XYZ newOffsetDirection = oldOffsetDirection * d;
                // Only the middle point is derived here; the ends come from the caller's new start
                // and end points.
                midPt = midPt + move + newOffsetDirection;

                newcurve = m_Revit.Application.Application.Create.NewArc(newStartPoint + move, newEndPoint + move, midPt);

                foreach (Element fi in subElements)
                {
                    FamilyInstance ifi = fi as FamilyInstance;
                    LocationPoint lp = ifi.Location as LocationPoint;
                    XYZ opt = lp.Point;
                    // Each hosted instance moves radially from its own location point, so
                    // instances along an arc keep their relative positions on the offset arc.
                    newOffsetDirection = ((opt - center).Normalize()) * d;

                    newParasiticElements.Add(new ParasiticElementData(fi, move + newOffsetDirection));
                }
                
            }
            else
            {
                return false;
            }

            //create new wall
            WallType wallType = wall.WallType;
            Level level = wall.Level;

            // The replacement is created 4000 mm high with zero base offset, on the original's
            // type and level; CopyParametersOfWall runs right after.
            double h = AssistFunc.mmToFeet(4000);
            double offsetFromLevel = 0.0;

            Wall newWall = Wall.Create(doc, newcurve, wallType.Id, level.Id, h, offsetFromLevel, false, false);
            // Matching the flip keeps the new wall's interior and exterior sides the same as the
            // original's.
            if (wall.Flipped)
            {
                newWall.Flip();
            }

            // Writable wall parameters are copied before hosted instances are placed on the new
            // wall.
            CopyParametersOfWall(wall, ref newWall);

            // Instances are re-created while the original still exists, because their symbol,
            // level, flips and parameters are read from the old instances. An instance that
            // fails removes the replacement and leaves the original in place.
            foreach (ParasiticElementData per in newParasiticElements)
            {
                Element fi = per.TheElement;
                List<ElementId> newFiIdList = new List<ElementId>();
                if (!TransformParasiticElement(fi, newWall, per.Offset, ref newFiIdList))
                {
                    doc.Delete(newWall);
                    return false;
                }
            }

            // The original is deleted only after every hosted instance has been re-created.
            doc.Delete(wall);
            // Moving the wall by the negative displacement returns it to the intended position.
            ElementTransformUtils.MoveElement(doc, newWall.Id, -move);

            return true; 
        }

        /// <summary>
        /// Copies each writable parameter that has a value, matched by definition. Any exception,
        /// for example from a definition the new wall does not carry, is swallowed so the remaining
        /// parameters are still copied.
        /// </summary>
        private void CopyParametersOfWall(Autodesk.Revit.DB.Wall wall, ref Autodesk.Revit.DB.Wall newWall)
        {
            foreach (Parameter p in wall.Parameters)
            {
                if (p.IsReadOnly) continue;

                if (p.HasValue)
                {
                    try
                    {
                        switch (p.StorageType)
                        {
                            case StorageType.Integer:
                                newWall.get_Parameter(p.Definition).Set(p.AsInteger());
                                break;
                            case StorageType.Double:
                                newWall.get_Parameter(p.Definition).Set(p.AsDouble());
                                break;
                            case StorageType.String:
                                newWall.get_Parameter(p.Definition).Set(p.AsString());
                                break;
                            case StorageType.ElementId:
                                newWall.get_Parameter(p.Definition).Set(p.AsElementId());
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        string msg = ex.Message;
                    }
                }
            }
        }

        //获取嵌套的element
        private List<Autodesk.Revit.DB.Element> GetSubElements(Autodesk.Revit.UI.ExternalCommandData cmdData, Element hostObject)
        {
            // Returns family instances whose Host id equals the given element's id. Only elements
            // collected from the active view are examined, so hosted instances not found in that
            // view are not returned.
            Document doc = cmdData.Application.ActiveUIDocument.Document;
            List<Element> subEleList = new List<Element>();

            FilteredElementCollector fec = new FilteredElementCollector(cmdData.Application.ActiveUIDocument.Document, cmdData.Application.ActiveUIDocument.ActiveView.Id);
            ICollection<ElementId> eleIdCol = fec.ToElementIds();
            foreach (ElementId eleId in eleIdCol)
            {
                Element ele = doc.GetElement(eleId);
                FamilyInstance fi = ele as Autodesk.Revit.DB.FamilyInstance;
                if (fi != null && fi.Host != null)
                {
                    if (fi.Host.Id.IntegerValue.Equals(hostObject.Id.IntegerValue))
                    {
                        subEleList.Add(ele);
                    }
                }
            }

            return subEleList;
        }
        
        //Transform parasitic element on wall such as doors , windows and families
        private bool TransformParasiticElement(Element element, Element newHostObj, XYZ move, ref List<ElementId> newElementsId)
        {
            // Re-creates one hosted instance on the new host at its old location point plus the
            // given move. It fails if the element has no location point, is not exactly a
            // FamilyInstance, has no symbol or placement parameter, or if creation throws.
            XYZ newInsert = null;// insert point of parasitic element

            FamilyInstance faim = element as FamilyInstance;

            LocationPoint lp = element.Location as LocationPoint;

            if (null == lp)
            {
                return false;
            }

            newInsert = lp.Point + move;

            Type Ty = element.GetType();
            if (Ty == typeof(FamilyInstance))
            {
                FamilySymbol famSymbol = faim.Symbol;
                if (null == famSymbol)
                {
                    return false;
                }

                FamilyInstance normalFi = null;

                try
                {
                    // The family's curve-based placement type parameter selects how the instance
                    // is re-created.
                    Parameter placementPara = faim.Symbol.Family.get_Parameter(BuiltInParameter.FAMILY_CURVE_BASED_PLACEMENT_TYPE_PARAM);
                    if (null == placementPara)
                    {
                        return false;
                    }

                    int placementPara_value = placementPara.AsInteger();

                    // Any value other than 5 uses the overload taking a host element and the level
                    // read from the old instance's level parameter. Facing and hand flips are then
                    // matched to the old instance.
                    if (placementPara_value != 5)
                    {
                        ElementId hostLevelId = faim.get_Parameter(BuiltInParameter.FAMILY_LEVEL_PARAM).AsElementId();
                        Level level = m_Revit.Application.ActiveUIDocument.Document.GetElement(hostLevelId) as Level;

                        normalFi = m_Revit.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(newInsert, famSymbol, newHostObj, level, faim.StructuralType);
                        SetInsertDirection(faim, ref normalFi);
                    }
                    else
                    {
                        // For placement type 5, the cross product of hand and facing orientation
                        // gives the normal of the host face to attach to. The hand orientation
                        // becomes the instance's reference direction on that face.
                        XYZ face = faim.HandOrientation.CrossProduct(faim.FacingOrientation);//in surface face //outside face
                        Reference faceRef = GetReferenceFaceOfHost(newHostObj, newInsert, face);

                        XYZ normal = faim.HandOrientation;

                        normalFi = m_Revit.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(faceRef, newInsert, normal, famSymbol);
                    }
                }
                catch (Exception ex)
                {
                    string meg = ex.Message;
                    return false;
                }

                if (null == normalFi)
                {
                    return false;
                }

                // Parameters are copied only after creation succeeds. The new id is recorded in
                // the caller's list.
                CopyParameters(faim, ref normalFi);

                newElementsId.Add(normalFi.Id);
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Flips the new instance's facing and hand only where they differ from the original, so
        /// each ends up as in the source instance.
        /// </summary>
        private void SetInsertDirection(FamilyInstance instance, ref FamilyInstance newInstance)
        {
            if (instance.FacingFlipped != newInstance.FacingFlipped)
            {
                newInstance.flipFacing();
            }
            if (instance.HandFlipped != newInstance.HandFlipped)
            {
                newInstance.flipHand();
            }
        }

        /// <summary>
        /// Copies writable integer, double and string parameters that have values. ElementId
        /// parameters have no case in the switch and keep the values the new instance was created
        /// with.
        /// </summary>
        private void CopyParameters(FamilyInstance element, ref FamilyInstance newElement)
        {
            foreach (Parameter p in element.Parameters)
            {
                if (p.IsReadOnly) continue;

                if (p.HasValue)
                {
                    try
                    {
                        switch (p.StorageType)
                        {
                            case StorageType.Integer:

                                newElement.get_Parameter(p.Definition).Set(p.AsInteger());
                                break;
                            case StorageType.Double:

                                newElement.get_Parameter(p.Definition).Set(p.AsDouble());
                                break;
                            case StorageType.String:

                                newElement.get_Parameter(p.Definition).Set(p.AsString());
                                break;
                        }
                    }
                    catch (Exception)
                    { }
                }
            }
        }

        /// <summary>
        /// Returns the planar face of the host whose normal is parallel to dir, in either sense,
        /// and onto which pos projects most closely. It returns null when no face qualifies.
        /// </summary>
        private Reference GetReferenceFaceOfHost(Autodesk.Revit.DB.Element host, Autodesk.Revit.DB.XYZ pos, Autodesk.Revit.DB.XYZ dir)
        {
            // Geometry objects are copied into an array first, then each solid's faces are
            // scanned.
            GeometryElement gele = host.get_Geometry(this.m_Options);

            IEnumerator<GeometryObject> iter = gele.GetEnumerator();

            GeometryObjectArray geoms = new GeometryObjectArray();

            while (iter.MoveNext())
            {
                geoms.Append(iter.Current);
            }

            double min_dis = double.MaxValue;
            Reference res = null;

            foreach (GeometryObject current in geoms)
            {
                if (current is Solid)
                {
                    FaceArray facesArray = (current as Solid).Faces;
                    foreach (Face face in facesArray)
                    {
                        if (!(face.GetType() == typeof(Autodesk.Revit.DB.PlanarFace)))
                        {
                            continue;
                        }
                        PlanarFace pface = face as PlanarFace;
                        // Faces onto which pos does not project are skipped.
                        IntersectionResult iresult = pface.Project(pos);
                        if (null == iresult)
                        {
                            continue;
                        }
                        if (pface.Normal.IsAlmostEqualTo(dir) || pface.Normal.IsAlmostEqualTo(-dir))
                        {
                            // A face containing the point is returned at once. Otherwise the
                            // nearest one so far is kept, and ties go to the later face because
                            // the comparison is less-or-equal.
                            if (Utils.Geometry.IsEqual(iresult.Distance, 0.0))
                            {
                                return pface.Reference;
                            }
                            if (Utils.Geometry.Lessthan_Or_Equal(iresult.Distance, min_dis))
                            {
                                min_dis = iresult.Distance;
                                res = pface.Reference;
                            }
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Regenerates the document and refreshes the active view, joining elements automatically
        /// only when autoJoin is true.
        /// </summary>
        private void UpdateModel(UIDocument uiDoc, bool autoJoin)
        {
            uiDoc.Document.Regenerate();
            if (autoJoin)
            {
                uiDoc.Document.AutoJoinElements();
            }
            uiDoc.RefreshActiveView();

        }

    }
}

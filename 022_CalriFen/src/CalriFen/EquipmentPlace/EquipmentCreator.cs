/*
 * Places family instances such as fixtures and panels in the active Revit model from interactive
 * picks. Several layouts are offered: an offset along a wall (in the host or a linked model),
 * Revit's own placement prompt, a numbered panel run, points along a picked segment, a rectangular
 * grid with optional stagger, and a polar grid between two concentric arcs. The constructor caches
 * the UI application, the document, the creation objects and the shared EquipmentDatum, whose
 * symbol, level, elevation and lightType the placement paths read. Layout methods turn picks into
 * a list of EquipmentLocation points. InsertLights passes each point to InsertEquipment and can
 * chain neighbours with wires, and the rectangle layouts then rotate each batch about a vertical
 * axis through the first corner. Each public entry method runs its own transactions, and the
 * pick-only overloads commit a short transaction before calling the overload that does the
 * placing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using System.Windows.Forms;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Exceptions;
using WelviVio.Revit;
using CydaRio.Assist;
using CydaRio.WallModule;
using Assist;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;

namespace CalriFen.EquipmentPlace
{
    /// <summary>
    /// Each public entry method starts its own Transaction on m_document, so none of them may be
    /// called while another transaction on that document is still open.
    /// </summary>
    class EquipmentCreator
    {
        const double precision = 1e-7;
        /// <summary>
        /// These handles are captured once from the active UI document in the constructor, and
        /// every later call works on that same document.
        /// </summary>
        protected UIApplication m_uiApplication;
        protected UIDocument m_uiDocument;
        protected Autodesk.Revit.ApplicationServices.Application m_application;
        protected Document m_document;
        protected Autodesk.Revit.Creation.Application m_appCreator;
        protected Autodesk.Revit.Creation.Document m_docCreator;
        /// <summary>
        /// Supplies the settings the placement paths read: the family symbol colSym, the host
        /// level, the elevation in millimetres, lightType (0 selects ceiling hosting), equipType,
        /// and the wall offset dYMJL with its bYMJL switch.
        /// </summary>
        private EquipmentDatum m_data;
        private CeilingAndFloor m_host;

        /// <summary>
        /// Requires an active UI document, because ActiveUIDocument is dereferenced at once to
        /// reach the document and its creation object.
        /// </summary>
        public EquipmentCreator(UIApplication application, EquipmentDatum data)
        {
            m_uiApplication = application;
            m_uiDocument = application.ActiveUIDocument;
            m_application = application.Application;
            m_document = m_uiDocument.Document;
            m_appCreator = application.Application.Create;
            m_docCreator = application.ActiveUIDocument.Document.Create;
            m_data = data;
        }

        /// <summary>
        /// Places one wall-hosted instance at a fixed distance from the door edge or wall end
        /// nearest the pick. The candidate points are the wall's two endpoints plus two points per
        /// door on the current level. The candidate closest to ptPick becomes the base, and the
        /// instance goes dButtWidth millimetres from that base toward the pick. Returns null
        /// without placing anything when the active view has no level.
        /// </summary>
        private Autodesk.Revit.DB.Element DoInsert(double dButtWidth, FamilySymbol fs, Wall host, XYZ ptPick)
        {
            Level level = AssistFunc.GetCurrentViewLevel(m_document);
            if (level == null)
            {
                return null;
            }

            // Doors are looked up on the active view's level. A null list stops the insert with a
            // message box, while an empty list still allows placement using the wall ends alone.
            IList<FamilyInstance> Doors = WallAssistFunc.GetWallAssoDoorWins(m_document, host, BuiltInCategory.OST_Doors, level);

            if (Doors == null)
            {
                MessageBox.Show("所选墙体没有门对象，请确认！", "鸿业提示！");
                return null;
            }

            XYZ retAutoPt = null;
            XYZ retPickPt = null;
            // The width arrives in millimetres, but the geometry below works in Revit internal
            // feet: 300 mm becomes about 0.984 ft.
            double dButtOffset = AssistFunc.mmToFeet(dButtWidth);

            //取墙段与门的边界点
            XYZ ptS = host.GetStartPt();
            XYZ ptE = host.GetEndPt();
            IList<XYZ> wallLinePts = new List<XYZ>();
            wallLinePts.Add(ptS);
            wallLinePts.Add(ptE);
            if (Doors != null)
            {
                for (int i = 0; i < Doors.Count; i++)
                {
                    FamilyInstance fm = Doors.ElementAt<FamilyInstance>(i);
                    // GetBoundPt is called with index 0 and 1, so each door adds two candidate
                    // base points.
                    wallLinePts.Add(fm.GetBoundPt(host, 0));
                    wallLinePts.Add(fm.GetBoundPt(host, 1));
                }
            }

            //find the point closest the pick point
            double dClosestDist = 1e7;
            double curDist = 0;
            // The 1e7 ft starting value exceeds any realistic distance, so the first candidate
            // replaces it. Because the test is strict less-than, the earliest of several equally
            // near candidates wins.
            foreach (XYZ ptCur in wallLinePts)
            {
                curDist = (ptPick - ptCur).GetLength();
                if (curDist < dClosestDist)
                {
                    dClosestDist = curDist;
                    retPickPt = ptCur;//定义一个边界门偏离的基点
                }
            }

            if (host.GetWallCurveType() == WallCurveType.eLineWall)
            {
                // The pick is first projected onto the wall curve, so the direction test below
                // measures along the wall rather than across it.
                ptPick = CurveAssistFunc.GetClosestPointTo(m_uiApplication, host.GetWallCurve(), ptPick, false);
                XYZ ptTest = (ptPick - retPickPt).Normalize();
                XYZ ptWall = (host.GetEndPt() - host.GetStartPt()).Normalize();
                XYZ testDir = new XYZ();
                // The direction from the base to the projected pick is compared with the wall's
                // start-to-end direction. Within 45 degrees the offset follows the wall direction;
                // otherwise it is reversed. Example: wall from (0,0) to (20,0), base at (10,0),
                // projected pick at (12,0) gives angle 0, so the offset goes along +X and 300 mm
                // lands at about (10.984,0).
                if (Math.Abs(ptTest.AngleTo(ptWall)) < (Math.PI * 0.25))
                {
                    testDir = ptWall;
                }
                else
                {
                    testDir = ptWall.Negate();
                }
                retAutoPt = retPickPt + testDir * dButtOffset;
            }
            else if (host.GetWallCurveType() == WallCurveType.eArcWall)
            {
                Arc arc = host.GetWallCurve() as Arc;
                ptPick = CurveAssistFunc.GetClosestPointTo(m_uiApplication, arc, ptPick, false);
                double dAngle = (retPickPt - arc.Center).AngleOnPlaneTo(ptPick - arc.Center, arc.Normal);//判断点在左还是在右
                // On an arc wall the offset is an arc length, so it becomes a rotation angle about
                // the centre: 0.5 ft on a 10 ft radius gives 0.05 rad. dAngle runs from the base
                // to the projected pick around the arc normal. Below a quarter turn the base is
                // rotated by a positive angle, otherwise by a negative one.
                double dTheta = dButtOffset / arc.Radius;
                dTheta = dAngle < Math.PI / 2 ? dTheta : -dTheta;//确认角度正负
                // Rotating the base about the arc centre keeps the result on the wall's circle, so
                // the placed point stays on the wall line.
                Transform trans = Transform.get_Rotation(arc.Center, arc.Normal, dTheta);
                retAutoPt = trans.OfPoint(retPickPt);
            }

            {
                //以天花板为放置体，以墙体为宿主，放置图元
                XYZ ptPlace = new XYZ(retAutoPt.X, retAutoPt.Y, AssistFunc.GetCurrentViewLevel(m_document).Elevation + AssistFunc.mmToFeet(m_data.elevation));
                // Only X and Y of the computed point are kept. The height is the view level's
                // elevation plus m_data.elevation in millimetres, and the wall is passed as host
                // for a non-structural instance.
                return m_document.Create.NewFamilyInstance(ptPlace, fs, host, StructuralType.NonStructural);
            }

        }
        /// <summary>
        /// Repeats wall picks until the user presses Esc. Each round opens a transaction, picks a
        /// wall through WallFilter, inserts via DoInsert and commits, so every finished insertion
        /// survives a later cancel. Esc rolls back only the current, still unchanged round and
        /// reports Succeeded. Any other exception rolls back that round and reports Failed, and
        /// these returns are the only way out of the loop.
        /// </summary>
        public Result ButtressInsert(FamilySymbol type)
        {
            double dButtWidth = m_data.dYMJL;

            Transaction trans;
            while (true)
            {
                trans = new Transaction(m_document, "temp");
                trans.Start();

                try
                {
                    WallFilter f = new WallFilter();

                    Reference refer = m_uiDocument.Selection.PickObject(ObjectType.Element, f, "请点选要插入开关的墙体：");

                    if (refer == null)
                    {
                        return Result.Failed;
                    }

                    Wall host = m_document.GetElement(refer) as Wall;

                    // The pick is flattened to z = 0 because only plan distance matters when
                    // choosing the base point; the final height comes from the level and the
                    // elevation setting.
                    XYZ ptPick = new XYZ(refer.GlobalPoint.X, refer.GlobalPoint.Y, 0);

                    // The returned element is not inspected here, so a null result still ends in a
                    // commit of an unchanged round.
                    DoInsert(dButtWidth, type, host, ptPick);
                    trans.Commit();
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    trans.RollBack();
                    return Result.Succeeded;
                }
                catch (Exception)
                {
                    trans.RollBack();
                    return Result.Failed;
                }

            }
        }

        /// <summary>
        /// Returns the first path that contains strKey as an ordinal, case-sensitive substring, or
        /// an empty string when none does. Because matching is by substring, the key "A" would also
        /// match a path ending in "AB.rvt", so list order decides between overlapping names.
        /// </summary>
        public static string GetLinkPath(List<string> listPath, string strKey)
        {
            foreach (string str in listPath)
            {
                if (str.Contains(strKey))
                {
                    return str;
                }
            }
            return "";
        }
        /// <summary>
        /// Collects the user-visible paths of every Revit link that doc references. Each id from
        /// GetAllExternalFileReferences is checked, other reference types are skipped, and the
        /// absolute model path is converted to the display string that GetLinkPath matches against.
        /// </summary>
        public static List<string> GetLinkFilePaths(Document doc)
        {
            List<string> retPaths = new List<string>();
            ICollection<ElementId> col = ExternalFileUtils.GetAllExternalFileReferences(doc);
            foreach (ElementId elemId in col)
            {
                if (doc.GetElementById(elemId).IsExternalFileReference())
                {
                    ExternalFileReference reference = doc.GetElementById(elemId).GetExternalFileReference();//这段代码不能删除
                    if (ExternalFileReferenceType.RevitLink == reference.ExternalFileReferenceType)
                    {
                        retPaths.Add(ModelPathUtils.ConvertModelPathToUserVisiblePath(reference.GetAbsolutePath()));
                    }
                }
            }

            return retPaths;
        }


        /// <summary>
        /// Variant of DoInsert for a wall that lives in a linked document. Doors are searched in
        /// doc, and ptPick must already be in the link's coordinates. A null door list is not
        /// reported; the wall ends are then the only candidates. The straight-wall projection
        /// passes true as its last flag where DoInsert passes false, and the height uses the level
        /// fetched at the start. The instance is created in m_document at link coordinates, so the
        /// caller transforms it afterwards.
        /// </summary>
        private Autodesk.Revit.DB.Element DoInsertByLink(Autodesk.Revit.DB.Document doc, double dButtWidth, FamilySymbol fs, Wall host, XYZ ptPick)
        {
            Level level = AssistFunc.GetCurrentViewLevel(m_document);
            if (level == null)
            {
                return null;
            }

            IList<FamilyInstance> Doors = WallAssistFunc.GetWallAssoDoorWins(doc, host, BuiltInCategory.OST_Doors, level);

            XYZ retAutoPt = null;
            XYZ retPickPt = null;
            double dButtOffset = AssistFunc.mmToFeet(dButtWidth);

            //取墙段与门的边界点
            XYZ ptS = host.GetStartPt();
            XYZ ptE = host.GetEndPt();
            IList<XYZ> wallLinePts = new List<XYZ>();
            wallLinePts.Add(ptS);
            wallLinePts.Add(ptE);
            if (Doors != null)
            {
                for (int i = 0; i < Doors.Count; i++)
                {
                    FamilyInstance fm = Doors.ElementAt<FamilyInstance>(i);
                    wallLinePts.Add(fm.GetBoundPt(host, 0));
                    wallLinePts.Add(fm.GetBoundPt(host, 1));
                }
            }

            //find the point closest the pick point
            double dClosestDist = 1e7;
            double curDist = 0;
            foreach (XYZ ptCur in wallLinePts)
            {
                curDist = (ptPick - ptCur).GetLength();
                if (curDist < dClosestDist)
                {
                    dClosestDist = curDist;
                    retPickPt = ptCur;//定义一个边界门偏离的基点
                }
            }

            if (host.GetWallCurveType() == WallCurveType.eLineWall)
            {
                ptPick = CurveAssistFunc.GetClosestPointTo(m_uiApplication, host.GetWallCurve(), ptPick, true);
                XYZ ptTest = (ptPick - retPickPt).Normalize();
                XYZ ptWall = (host.GetEndPt() - host.GetStartPt()).Normalize();
                XYZ testDir = new XYZ();
                if (Math.Abs(ptTest.AngleTo(ptWall)) < (Math.PI * 0.25))
                {
                    testDir = ptWall;
                }
                else
                {
                    testDir = ptWall.Negate();
                }
                // Same 45-degree rule as in DoInsert: a projected pick lying 120 degrees away from
                // the wall direction flips the offset toward the wall's start side.
                retAutoPt = retPickPt + testDir * dButtOffset;
            }
            else if (host.GetWallCurveType() == WallCurveType.eArcWall)
            {
                Arc arc = host.GetWallCurve() as Arc;
                ptPick = CurveAssistFunc.GetClosestPointTo(m_uiApplication, arc, ptPick, false);
                double dAngle = (retPickPt - arc.Center).AngleOnPlaneTo(ptPick - arc.Center, arc.Normal);//判断点在左还是在右
                // Arc length is turned into an angle as in DoInsert: 0.3 ft on a 6 ft radius gives
                // 0.05 rad, with the sign chosen on the next line.
                double dTheta = dButtOffset / arc.Radius;
                dTheta = dAngle < Math.PI / 2 ? dTheta : -dTheta;//确认角度正负
                Transform trans = Transform.get_Rotation(arc.Center, arc.Normal, dTheta);
                retAutoPt = trans.OfPoint(retPickPt);
            }

            {
                //以天花板为放置体，以墙体为宿主，放置图元
                XYZ ptPlace = new XYZ(retAutoPt.X, retAutoPt.Y, level.Elevation + AssistFunc.mmToFeet(m_data.elevation));
                // The host passed here is the linked wall chosen by the caller.
                return m_document.Create.NewFamilyInstance(ptPlace, fs, host, StructuralType.NonStructural);
            }

        }
        /// <summary>
        /// Each round asks for one point per Revit link instance, finds the nearest wall in that
        /// linked model, places an offset instance with DoInsertByLink, and maps it back from link
        /// coordinates into the host model. Rounds repeat until Esc, which rolls back the current
        /// round and returns Succeeded. Other exceptions roll back the round and return Failed.
        /// </summary>
        public Result ButtressInsertByLinkFile(FamilySymbol type)
        {
            double dButtWidth = m_data.dYMJL;

            Transaction trans;
            while (true)
            {
                trans = new Transaction(m_document, "temp");
                trans.Start();

                try
                {
                    FilteredElementCollector links = new FilteredElementCollector(m_document);
                    // Only link instances (class Instance, category Revit links) are visited. Each
                    // one asks for its own pick, so a model with two link instances asks for two
                    // points per round.
                    links.OfClass(typeof(Autodesk.Revit.DB.Instance)).OfCategory(BuiltInCategory.OST_RvtLinks);
                    //获取link file path
                    List<string> files = GetLinkFilePaths(m_document);
                    foreach (Element el in links)
                    {
                        Autodesk.Revit.DB.Instance inst = el as Autodesk.Revit.DB.Instance;
                        if (inst != null)
                        {
                            // Maps link coordinates to host coordinates; its inverse brings the
                            // user's pick into the link's space.
                            Transform t = inst.GetTransform();
                            // The element name must contain ".rvt", and the text before it becomes
                            // the search key for GetLinkPath. Without it IndexOf gives -1,
                            // Substring throws, and the catch below rolls back and returns Failed.
                            string linkName = el.Name.Substring(0, el.Name.IndexOf(".rvt"));
                            string linkPath = GetLinkPath(files, linkName);
                            // Opens the linked model by path so its walls and doors can be
                            // queried; the path returned by GetLinkPath is used as it is.
                            Autodesk.Revit.DB.Document doc = m_uiApplication.Application.OpenDocumentFile(linkPath);
                            XYZ ptPick = t.Inverse.OfPoint(m_uiDocument.Selection.PickPoint("点取点"));
                            Wall finalWall = null;
                            // Nearest-wall search: the link-space pick is projected onto each
                            // wall's location curve and the smallest distance wins, starting from
                            // a 1e6 ft sentinel.
                            double dDist = 1000000;
                            IList<Element> walls = ElementFiltering.FindSpecialElements(doc, typeof(Wall), BuiltInCategory.OST_Walls);
                            foreach (Element wall in walls)
                            {
                                Wall wa = wall as Wall;
                                if (null != wa)
                                {
                                    LocationCurve crv = (wall.Location as LocationCurve);
                                    Curve cu = crv.Curve;
                                    XYZ res = CurveAssistFunc.GetClosestPointTo(m_uiApplication, cu, ptPick, true);
                                    if (null != res)
                                    {
                                        double dDistC = res.DistanceTo(ptPick);
                                        if (dDistC < dDist)
                                        {
                                            dDist = dDistC;
                                            finalWall = wa;
                                        }
                                    }
                                }

                            }
                            Element placed = DoInsertByLink(doc, dButtWidth, type, finalWall, ptPick);
                            // Nothing is turned or moved when the link transform is the identity,
                            // because link and host coordinates then coincide.
                            if (placed != null && !t.IsIdentity)
                            {
                                XYZ ptLoc = (placed.Location as LocationPoint).Point;
                                Line rotAxis = m_application.Create.NewLineUnbound(ptLoc, XYZ.BasisZ);
                                // The instance is first turned about a vertical axis through its
                                // current point by the angle from world X to the link's X axis,
                                // then moved by the offset the transform applies to that point.
                                // Example: a link rotated 90 degrees with no shift has BasisX
                                // (0,1,0), so the angle is pi/2, and a point at (1,0,0) moves by
                                // (-1,1,0) to end at (0,1,0).
                                ElementTransformUtils.RotateElement(m_document, placed.Id, rotAxis, XYZ.BasisX.AngleOnPlaneTo(t.BasisX, XYZ.BasisZ));
                                ElementTransformUtils.MoveElement(m_document, placed.Id, t.OfPoint(ptLoc) - ptLoc);
                            }
                        }
                    }

                    trans.Commit();
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    trans.RollBack();
                    return Result.Succeeded;
                }
                catch (Exception)
                {
                    trans.RollBack();
                    return Result.Failed;
                }

            }
        }
        /// <summary>
        /// Maps a fixture category to the tag category that GetAllTag searches. Lighting fixtures,
        /// electrical fixtures and electrical equipment are named. Three further categories, given
        /// only as raw integer values, map to other raw integer values. Any unlisted category
        /// returns the same raw value as the last case.
        /// </summary>
        private BuiltInCategory GetEquipmentTag(BuiltInCategory m_eCategory)
        {
            BuiltInCategory retCategory = BuiltInCategory.OST_ElectricalEquipmentTags;
            switch (m_eCategory)
            {
                case BuiltInCategory.OST_LightingFixtures://照明设备
                    retCategory = (BuiltInCategory)Enum.ToObject(typeof(BuiltInCategory), -2005008);
                    break;
                case BuiltInCategory.OST_ElectricalFixtures:
                    retCategory = BuiltInCategory.OST_ElectricalFixtureTags;
                    break;
                case BuiltInCategory.OST_ElectricalEquipment:
                    retCategory = BuiltInCategory.OST_ElectricalEquipmentTags;
                    break;
                case (BuiltInCategory)(-2008087):
                    retCategory = (BuiltInCategory)Enum.ToObject(typeof(BuiltInCategory), -2008088);
                    break;
                case (BuiltInCategory)(-2008039):
                    retCategory = (BuiltInCategory)Enum.ToObject(typeof(BuiltInCategory), -2008057);
                    break;
                case (BuiltInCategory)(-2008130):
                    retCategory = (BuiltInCategory)Enum.ToObject(typeof(BuiltInCategory), -2008131);
                    break;
                default:
                    return (BuiltInCategory)Enum.ToObject(typeof(BuiltInCategory), -2008131);
            }
            return retCategory;
        }
        /// <summary>
        /// Returns the ids of every FamilyInstance of the category in the whole document, because
        /// the collector is built on doc alone. PointInsertEquipment compares two such snapshots to
        /// find the instances a placement prompt added.
        /// </summary>
        public ICollection<ElementId> GetAllFamilyInstance(Document doc, BuiltInCategory builtInCategory)
        {
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            ElementOwnerViewFilter filter = new ElementOwnerViewFilter(doc.ActiveView.Id);
            ICollection<ElementId> result =
                collector.OfCategory(builtInCategory).OfClass(typeof(FamilyInstance)).ToElementIds();
            return result;
        }
        /// <summary>
        /// Returns the IndependentTag elements in the active view of m_document whose category is
        /// the tag category that GetEquipmentTag maps builtInCategory to.
        /// </summary>
        public IList<Autodesk.Revit.DB.Element> GetAllTag(Document doc,BuiltInCategory builtInCategory)
        {
            FilteredElementCollector collector = new FilteredElementCollector(m_document, m_document.ActiveView.Id);
            IList<Element> result = 
                collector.OfClass(typeof(IndependentTag)).OfCategory(GetEquipmentTag(builtInCategory)).ToElements();
            return result;
        }

        // Methods
        public Result PointInsertEquipment(FamilySymbol colSym)
        {
            // Point placement through Revit's own prompt; when equipType is 1 and bYMJL is set,
            // the wall offset mode runs instead. Otherwise the ids of all instances of the
            // symbol's category are taken before and after the prompt, and each id found only in
            // the second snapshot is a newly placed instance. Tags in the active view that point
            // at a new instance are then deleted in one transaction.
            if (m_data.equipType == 1 && m_data.bYMJL)
            {
                return ButtressInsert(colSym);
            }
            ICollection<ElementId> originalSelection = GetAllFamilyInstance(m_document, (BuiltInCategory)colSym.Category.Id.IntegerValue);

            try
            {
                // The prompt lets the user place instances until Esc. Revit reports Esc as
                // OperationCanceledException, which is swallowed so that the instances placed so
                // far are still processed below.
                m_uiDocument.PromptForFamilyInstancePlacement(colSym);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
            }

            ICollection<ElementId> afterPlaceSelection = GetAllFamilyInstance(m_document, (BuiltInCategory)colSym.Category.Id.IntegerValue);
            IList<Element> equiptagSelection = GetAllTag(m_document, (BuiltInCategory)colSym.Category.Id.IntegerValue);

            Transaction trans1 = new Transaction(m_document, "设置实例参数");
            trans1.Start();

            Element instanceElement = null;
            Element tagElement = null;
            // Diff by nested loops: an id counts as new only if no id in the earlier snapshot
            // equals it. Example: before {5,7} and after {5,7,9,10} leaves 9 and 10.
            foreach (ElementId id in afterPlaceSelection)
            {
                bool bExist = false;
                foreach (ElementId id1 in originalSelection)
                {
                    if (id == id1)
                    {
                        bExist = true;
                        break;
                    }
                }
                if (!bExist)
                {
                    instanceElement = m_document.GetElementById(id);
                    foreach (Element tag in equiptagSelection)
                    {
                        // TaggedLocalElementId names the element a tag annotates, so only tags
                        // placed on this new instance match.
                        if ((tag as IndependentTag).TaggedLocalElementId.IntegerValue == id.IntegerValue)
                        {
                            // The rotation sits inside the tag match, so an instance is turned
                            // only when a tag on it was found. The instance turns by TRAngle about
                            // a vertical line through its location point.
                            if (m_data.equipType == 6)//插入消火栓时放置方式选择“水平”时应旋转角度90度垂直于墙线
                            {
                                Line line = m_application.Create.NewLineUnbound(((instanceElement.Location as LocationPoint).Point), XYZ.BasisZ);
                                ElementTransformUtils.RotateElement(m_document, instanceElement.Id, line, m_data.TRAngle);
                            }
                            tagElement = tag;
                            // The tag is removed from the list so later instances cannot match it
                            // again. The break follows at once because continuing a foreach over a
                            // list that was just changed would throw.
                            equiptagSelection.Remove(tag);
                            break;
                        }
                    }
                    if (tagElement != null)
                    {
                        m_document.Delete(tagElement);
                    }
                }
            }
            trans1.Commit();
            return Result.Succeeded;
        }

        /// <summary>
        /// Lets the user pick one element through CeilingFilter and returns it as CeilingAndFloor.
        /// The result is null when the user presses Esc or when the picked element is not a
        /// CeilingAndFloor.
        /// </summary>
        private CeilingAndFloor SelectCeiling()
        {
            CeilingAndFloor retCeiling = null;

            try
            {
                CeilingFilter filter = new CeilingFilter();

                Reference refer = m_uiDocument.Selection.PickObject(ObjectType.Element, filter, "请选择天花板对象");

                if (refer != null)
                {
                    retCeiling = m_document.GetElement(refer) as CeilingAndFloor;
                }

            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return null;
            }
            return retCeiling;
        }

        /// <summary>
        /// Collects the start point for a panel run inside a short "selectpt" transaction, then
        /// hands it to the overload that places the run. Esc commits the unchanged transaction and
        /// returns Succeeded without placing anything. Any other error is shown in a message box,
        /// rolled back and reported as Failed.
        /// </summary>
        public Result VolumeInsertEquipment(VolumePlaceDatum data)
        {
            XYZ pt1 = null;
            Transaction trans = new Transaction(m_document, "selectpt");
            trans.Start();

            try
            {
                pt1 = m_uiApplication.ActiveUIDocument.Selection.PickPoint("请点取第一个点");
                trans.Commit();
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                trans.Commit();
                return Result.Succeeded;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "鸿业提示");
                trans.RollBack();
                return Result.Failed;
            }

            return VolumeInsertEquipment(data, pt1);
        }

        /// <summary>
        /// Places data.equipNum instances in a straight run from pt1 and gives each one a panel
        /// name. With lightType 0 the active view must be a ceiling plan and the user must pick a
        /// ceiling to host them; otherwise they go on m_data.level. The spacing comes from two
        /// length parameters of the symbol.
        /// </summary>
        public Result VolumeInsertEquipment(VolumePlaceDatum data, XYZ pt1)
        {
            CeilingAndFloor ceiling = null;
            if (m_data.lightType == 0)//有吊顶
            {
                if (AssistFunc.GetCurrentViewType(m_document) != ViewType.CeilingPlan)
                {
                    MessageBox.Show("选择的是有吊顶的灯具，需在天花板平面视图中进行操作！", "鸿业提示！");
                    return Result.Failed;
                }

                ceiling = SelectCeiling();
                if (null == ceiling)
                {
                    MessageBox.Show("未能得到选择的吊顶对象！", "鸿业提示！");
                    return Result.Failed;
                }
            }
            Transaction trans = new Transaction(m_document, "temp");
            trans.Start();

            List<EquipmentLocation> arLocation = new List<EquipmentLocation>();

            double width = 0;
            double heigth = 0;
            try
            {
                // The two parameters are lengths, and AsDouble returns them in internal feet, so
                // no millimetre conversion is applied. If the symbol lacks either parameter,
                // get_Parameter returns null and the dereference throws into the catch below.
                width = m_data.colSym.get_Parameter("配电柜宽度").AsDouble();
                heigth = m_data.colSym.get_Parameter("配电柜厚度").AsDouble();

            }
            catch (Exception)
            {
                TaskDialog.Show("鸿业提示", "获取不到族的属性");
                if (trans.GetStatus() == TransactionStatus.Started)
                {
                    return Result.Cancelled;
                }
            }

            double dSpace = 0;
            EquipmentLocation loc = null;
            // The running number starts at startNum and rises by one per instance: HeadNum "AL"
            // with startNum 1 gives AL1, AL2, AL3.
            int num = data.startNum;
            for (int i = 0; i < data.equipNum; i++)
            {
                // The direction text is compared with a fixed string. A match runs the row along
                // +X, stepping by width; anything else runs it along -Y, stepping by thickness.
                if (data.direction == "水平")
                {
                    // Each point uses the running offset before it grows, so instance i sits at
                    // pt1.X + i*width. A rotation of 0 keeps the family in its default
                    // orientation.
                    loc = new EquipmentLocation(new XYZ(pt1.X + dSpace, pt1.Y, pt1.Z), 0);
                    arLocation.Add(loc);
                    dSpace = dSpace + width;
                    FamilyInstance equipment = InsertEquipment(loc, 0, ceiling);
                    equipment.get_Parameter(BuiltInParameter.RBS_ELEC_PANEL_NAME).Set(data.HeadNum + num.ToString());
                    if (data.checkNum)
                    {
                        try
                        {
                            // dSpace has already grown by one width, so the tag lands at the
                            // centre of the instance just placed: with width 2 ft, the second
                            // instance is at pt1.X+2 and its tag at pt1.X+3. Tagging failures are
                            // swallowed so one bad tag does not stop the run.
                            m_document.Create.NewTag(m_document.ActiveView, equipment, false, TagMode.TM_ADDBY_CATEGORY,
                                                     TagOrientation.Horizontal,
                                                     new XYZ(pt1.X + dSpace - width / 2.0, pt1.Y, pt1.Z));
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    loc = new EquipmentLocation(new XYZ(pt1.X, pt1.Y - dSpace, pt1.Z), 0);
                    arLocation.Add(loc);
                    dSpace = dSpace + heigth;
                    FamilyInstance equipment = InsertEquipment(loc, 0, ceiling);
                    equipment.get_Parameter(BuiltInParameter.RBS_ELEC_PANEL_NAME).Set(data.HeadNum + num.ToString());
                    if (data.checkNum)
                    {
                        try
                        {
                            // After the step, pt1.Y - dSpace + heigth equals the instance's own Y,
                            // so the tag sits level with the instance and half a width to its
                            // right.
                            m_document.Create.NewTag(m_document.ActiveView, equipment, false,
                                                     TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal,
                                                     new XYZ(pt1.X + width / 2.0, pt1.Y - dSpace + heigth, pt1.Z));
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                num = num + 1;
            }
            trans.Commit();

            return Result.Succeeded;
        }

        /// <summary>
        /// Two picks inside a "selectpt" transaction. Esc ends the command as Succeeded; other
        /// errors are shown, rolled back and reported as Failed.
        /// </summary>
        public Result LineInsertEquipment(LinePlaceDatum data)
        {
            XYZ pt1 = null;
            XYZ pt2 = null;

            Transaction trans = new Transaction(m_document, "selectpt");
            trans.Start();

            try
            {
                pt1 = m_uiApplication.ActiveUIDocument.Selection.PickPoint("请点取第一个点");
                pt2 = m_uiApplication.ActiveUIDocument.Selection.PickPoint("请点取第二个点");
                trans.Commit();
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                trans.Commit();
                return Result.Succeeded;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "鸿业提示！");
                trans.RollBack();
                return Result.Failed;
            }

            return LineInsertEquipment(data, pt1, pt2);
        }

        /// <summary>
        /// Builds evenly spaced points on the segment from pt1 to pt2 by one of three rules, then
        /// places them in one transaction, optionally wired in order. The points are interpolated
        /// between the two picks. With lightType 0 a ceiling plan view and a picked ceiling are
        /// required first.
        /// </summary>
        public Result LineInsertEquipment(LinePlaceDatum data,XYZ pt1, XYZ pt2)
        {
            CeilingAndFloor ceiling = null;
            if (m_data.lightType == 0)//有吊顶
            {
                if (AssistFunc.GetCurrentViewType(m_document) != ViewType.CeilingPlan)
                {
                    MessageBox.Show("选择的是有吊顶的灯具，需在天花板平面视图中进行操作！", "鸿业提示！");
                    return Result.Failed;
                }

                ceiling = SelectCeiling();
                if (null == ceiling)
                {
                    MessageBox.Show("未能得到选择的吊顶对象！", "鸿业提示！");
                    return Result.Failed;
                }
            }
           
            Transaction trans = new Transaction(m_document, "temp");
            trans.Start();

            List<EquipmentLocation> arLocation = new List<EquipmentLocation>();

            if (data.arrangementWay)
            {
                //设备布置
                XYZ PP = pt2 - pt1;
                double dLength = PP.GetLength();
                // Equal-division rule: the segment holds nudNum - 1 full gaps plus
                // nudDistinceRatio gaps of margin at each end. Example: length 10, nudNum 3 and
                // ratio 0.5 give 3 gaps of 3.333, with points at 1.667, 5 and 8.333. A
                // non-positive divisor is forced to 1 so the division stays finite.
                double dNum = data.nudNum - 1 + data.nudDistinceRatio * 2;
                if (dNum <= 0)
                {
                    dNum = 1;
                }
                double dAveLength = dLength / dNum;
                double dSpace = 0;

                dSpace = dSpace + dAveLength * data.nudDistinceRatio;

                for (int i = 0; i < data.nudNum; i++)
                {
                    EquipmentLocation loc = new EquipmentLocation();
                    loc.pt = pt1 + PP.Normalize() * dSpace;

                    arLocation.Add(loc);
                    dSpace = dSpace + dAveLength;
                }
            }
            else if(data.alignWay)
            {
                //对齐布置
                XYZ PP = pt2 - pt1;
                double dLength = PP.GetLength();
                // Alignment rule: start nudLeftEv mm from pt1 and step every nudDistince mm. The
                // loop bound is a fractional count, so the loop runs ceil((length - left) / step)
                // times and every point stays short of pt2. Example: length 10, left 1 and step 3
                // give points at 1, 4 and 7.
                double dLeftLength = AssistFunc.mmToFeet(data.nudLeftEv);
                double dDistince = AssistFunc.mmToFeet(data.nudDistince);
                double dSpace = 0;
                if (dLength > dDistince)
                {
                    dSpace = dLeftLength;
                    double dEquipmentNum = (dLength - dLeftLength)/dDistince;
                    for (int i = 0; i < dEquipmentNum; i++)
                    {
                        EquipmentLocation loc = new EquipmentLocation();
                        loc.pt = pt1 + PP.Normalize() * dSpace;

                        arLocation.Add(loc);
                        dSpace = dSpace + dDistince;
                    }
                }
                else
                {
                    // A segment no longer than one step yields no points, and the method returns
                    // Succeeded without placing anything.
                    return Result.Succeeded;
                }
            }
            else
            {
                //水平分布
                XYZ PP = pt2 - pt1;
                double dLength = PP.GetLength();
                double dDistince = AssistFunc.mmToFeet(data.nudDistince);
                double dSpace = 0;
                if (dLength > dDistince)
                {
                    // Centred rule: as many points as whole steps fit, with the leftover split
                    // equally at both ends. Example: length 10 and step 3 give 3 points and a
                    // leftover of (10 - 2*3)/2 = 2 at each end, so the points sit at 2, 5 and 8. A
                    // segment no longer than one step leaves the list empty.
                    int dEquipmentNum = (int)(dLength / dDistince);
                    int dEquCount = dEquipmentNum - 1;
                    double dLeft = (dLength - dEquCount * dDistince) / 2;
                    dSpace = dLeft;
                    for (int i = 0; i < dEquipmentNum; i++)
                    {
                        EquipmentLocation loc = new EquipmentLocation();
                        loc.pt = pt1 + PP.Normalize() * dSpace;

                        arLocation.Add(loc);
                        dSpace = dSpace + dDistince;
                    }
                }
            }

            // Wiring follows list order, so the wires chain the points from pt1 toward pt2.
            // sLineName selects the wire type by name, and nudAngle turns every instance about its
            // vertical axis.
            if (data.checkLine)
            {
                //自动连线
                InsertLights(arLocation, true, data.sLineName, data.nudAngle, ceiling);
            }
            else
            {
                InsertLights(arLocation, false, null, data.nudAngle, ceiling);
            }
            trans.Commit();

            return Result.Succeeded;
        }

        /// <summary>
        /// Picks the two rectangle corners the same way as the line variant, then passes them on.
        /// </summary>
        public Result RectInsertEquipment(RectPlaceDatum data)
        {
            XYZ pt1 = null;
            XYZ pt2 = null;

            Transaction trans = new Transaction(m_document, "selectpt");
            trans.Start();

            try
            {
                pt1 = m_uiApplication.ActiveUIDocument.Selection.PickPoint("请点取第一个角点");
                pt2 = m_uiApplication.ActiveUIDocument.Selection.PickPoint("请点取第二个角点");
                trans.Commit();
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                trans.Commit();
                return Result.Succeeded;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "鸿业提示！");
                trans.RollBack();
                return Result.Failed;
            }

            return RectInsertEquipment(data, pt1, pt2);
        }

        /// <summary>
        /// Places a rectangular array between the corners in one transaction. nMissType selects the
        /// layout: 0 a full grid, 1 odd rows shifted half a column, 2 odd columns shifted half a
        /// row. The transaction commits only when the chosen layout reports at least one placed
        /// element. Otherwise, including any other nMissType value, it is rolled back while
        /// Succeeded is still returned.
        /// </summary>
        public Result RectInsertEquipment(RectPlaceDatum data, XYZ pt1, XYZ pt2)
        {

            CeilingAndFloor ceiling = null;
            if (m_data.lightType == 0)//有吊顶
            {
                if (AssistFunc.GetCurrentViewType(m_document) != ViewType.CeilingPlan)
                {
                    MessageBox.Show("选择的是有吊顶的灯具，需在天花板平面视图中进行操作！", "鸿业提示！");
                    return Result.Failed;
                }

                ceiling = SelectCeiling();
                if (null == ceiling)
                {
                    MessageBox.Show("未能得到选择的吊顶对象！", "鸿业提示！");
                    return Result.Failed;
                }
            }
           
            Transaction trans = new Transaction(m_document, "temp");
            trans.Start();

            try
            {
                bool bRet = false;
                if (data.nMissType == 0)
                {
                    bRet = InsertEquipmentByNoMiss(data, pt1, pt2,ceiling);
                }
                else if (data.nMissType == 1)
                {
                    bRet = InsertEquipmentByRowMiss(data, pt1, pt2,ceiling);
                }
                else if (data.nMissType == 2)
                {
                    bRet = InsertEquipmentByColMiss(data, pt1, pt2,ceiling);
                }

                if (bRet)
                {
                    trans.Commit();
                }
                else
                {
                    trans.RollBack();
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                trans.Commit();
                return Result.Succeeded;
            }
            catch (Exception)
            {
                trans.RollBack();
                return Result.Failed;
            }

            return Result.Succeeded;

        }

        /// <summary>
        /// 绕化中心线旋转向量点
        /// </summary>
        /// <param name="vect"></param>
        /// <param name="axis"></param>
        /// <param name="angle"></param>
        /// <returns></returns>
        public XYZ Rotate(XYZ vect, XYZ axis, double angle)
        {
            //对称轴xyz
            double axisx = axis.X;
            double axisy = axis.Y;
            double axisz = axis.Z;

            // Builds the Rodrigues rotation matrix a·aᵀ + cos(angle)(I - a·aᵀ) + sin(angle)[a]×
            // for an axis a through the origin. matrixA holds a·aᵀ, matrixB the cross-product
            // matrix of a, and matrixC holds I - a·aᵀ. The axis must have unit length for the
            // result to keep vect's length.
            double[,] matrixA = new double[3, 3];
            matrixA[0, 0] = axisx * axisx;
            matrixA[0, 1] = axisx * axisy;
            matrixA[0, 2] = axisx * axisz;
            matrixA[1, 0] = axisy * axisx;
            matrixA[1, 1] = axisy * axisy;
            matrixA[1, 2] = axisy * axisz;
            matrixA[2, 0] = axisz * axisx;
            matrixA[2, 1] = axisz * axisy;
            matrixA[2, 2] = axisz * axisz;

            // Only the off-diagonal entries are set. A new double array starts at zero, so the
            // cross-product matrix gets the zero diagonal it needs.
            double[,] matrixB = new double[3, 3];
            matrixB[0, 1] = -axisz;
            matrixB[0, 2] = axisy;
            matrixB[1, 0] = axisz;
            matrixB[1, 2] = -axisx;
            matrixB[2, 0] = -axisy;
            matrixB[2, 1] = axisx;

            double[,] matrixC = new double[3, 3];
            matrixC[0, 0] = 1 - matrixA[0, 0];
            matrixC[0, 1] = -(matrixA[0, 1]);
            matrixC[0, 2] = -(matrixA[0, 2]);
            matrixC[1, 0] = -(matrixA[1, 0]);
            matrixC[1, 1] = 1 - matrixA[1, 1];
            matrixC[1, 2] = -(matrixA[1, 2]);
            matrixC[2, 0] = -(matrixA[2, 0]);
            matrixC[2, 1] = -(matrixA[2, 1]);
            matrixC[2, 2] = 1 - matrixA[2, 2];

            // Example: axis (0,0,1) with angle pi/2 gives the rows (0,-1,0), (1,0,0) and (0,0,1),
            // which turn (1,0,0) into (0,1,0). Positive angles are therefore counterclockwise when
            // seen from the tip of the axis.
            double[,] matrixRotAxis = new double[3, 3];
            matrixRotAxis[0, 0] = matrixA[0, 0] + Math.Cos(angle) * matrixC[0, 0] + Math.Sin(angle) * matrixB[0, 0];
            matrixRotAxis[0, 1] = matrixA[0, 1] + Math.Cos(angle) * matrixC[0, 1] + Math.Sin(angle) * matrixB[0, 1];
            matrixRotAxis[0, 2] = matrixA[0, 2] + Math.Cos(angle) * matrixC[0, 2] + Math.Sin(angle) * matrixB[0, 2];
            matrixRotAxis[1, 0] = matrixA[1, 0] + Math.Cos(angle) * matrixC[1, 0] + Math.Sin(angle) * matrixB[1, 0];
            matrixRotAxis[1, 1] = matrixA[1, 1] + Math.Cos(angle) * matrixC[1, 1] + Math.Sin(angle) * matrixB[1, 1];
            matrixRotAxis[1, 2] = matrixA[1, 2] + Math.Cos(angle) * matrixC[1, 2] + Math.Sin(angle) * matrixB[1, 2];
            matrixRotAxis[2, 0] = matrixA[2, 0] + Math.Cos(angle) * matrixC[2, 0] + Math.Sin(angle) * matrixB[2, 0];
            matrixRotAxis[2, 1] = matrixA[2, 1] + Math.Cos(angle) * matrixC[2, 1] + Math.Sin(angle) * matrixB[2, 1];
            matrixRotAxis[2, 2] = matrixA[2, 2] + Math.Cos(angle) * matrixC[2, 2] + Math.Sin(angle) * matrixB[2, 2];

            double[,] matrixRotAxis2 = matrixRotAxis;
            return new XYZ(
matrixRotAxis2[0, 0] * vect.X + matrixRotAxis2[0, 1] * vect.Y + matrixRotAxis2[0, 2] * vect.Z,
matrixRotAxis2[1, 0] * vect.X + matrixRotAxis2[1, 1] * vect.Y + matrixRotAxis2[1, 2] * vect.Z,
matrixRotAxis2[2, 0] * vect.X + matrixRotAxis2[2, 1] * vect.Y + matrixRotAxis2[2, 2] * vect.Z);
        }

        /// <summary>
        /// Full rectangular grid. The picked diagonal is first turned by -dDrawAngle about pt1 so
        /// the grid can be laid out along X and Y. After insertion, each batch is turned back by
        /// +dDrawAngle about a vertical axis through pt1, which aligns the grid with the drawing
        /// angle. Returns true when at least one element, instance or wire, was placed and rotated.
        /// </summary>
        private bool InsertEquipmentByNoMiss(RectPlaceDatum data, XYZ pt1, XYZ pt2, CeilingAndFloor ceiling)
        {
            XYZ PP = pt2.Subtract(pt1);
            double dLen = PP.GetLength();

            XYZ P11 = Rotate(PP.Divide(dLen), new XYZ(0, 0, 1), 0 - data.dDrawAngle);

            // pt2 becomes the de-rotated corner; its X and Y distances from pt1 are the grid's
            // width and height in the unrotated frame.
            pt2 = pt1.Add(P11.Multiply(dLen));

            double dSpanL = Math.Abs(pt1.X - pt2.X);
            double dSpanH = Math.Abs(pt1.Y - pt2.Y);


            // Each axis holds count - 1 gaps plus dMarginRate gaps on each side. Example: height 6
            // ft, 2 rows and margin 0.5 give a step of 6 / (1 + 1) = 3, so the rows sit 1.5 and
            // 4.5 ft above the lower edge.
            double dRowStep = dSpanH / (data.nRowNum - 1 + data.dMarginRate * 2);
            double dColStep = dSpanL / (data.nColNum - 1 + data.dMarginRate * 2);

            double dOriPtX = Math.Min(pt1.X, pt2.X) + dColStep * data.dMarginRate;
            double dOriPtY = Math.Min(pt1.Y, pt2.Y) + dRowStep * data.dMarginRate;
            double dPtZ = pt1.Z;

            int ret = 0;

            List<EquipmentLocation> arLocation = new List<EquipmentLocation>();
            // nLineType selects the wiring: 0 places the whole grid as one unwired batch, 1 wires
            // each row as its own chain, and 2 wires each column as its own chain.
            if (data.nLineType == 0)
            {
                for (int i = 0; i < data.nRowNum; i++)
                {
                    for (int j = 0; j < data.nColNum; j++)
                    {
                        double dPtY = dOriPtY + dRowStep * i;
                        double dPtX = dOriPtX + dColStep * j;
                        EquipmentLocation loc = new EquipmentLocation(new XYZ(dPtX, dPtY, dPtZ), 0);
                        arLocation.Add(loc);
                    }
                }
                // A bound line from pt1 one foot straight up serves as the vertical rotation axis
                // for RotateElements.
                Line line = m_uiApplication.Application.Create.NewLineBound(pt1,
                                                                new XYZ(pt1.X, pt1.Y, pt1.Z + 1));
                // Each batch is inserted and rotated inside a SubTransaction of the caller's
                // transaction, so whether it is kept is settled when the outer transaction commits
                // or rolls back.
                SubTransaction trans4 = new SubTransaction(m_uiDocument.Document);
                trans4.Start();
                ret += TransformLights(InsertLights(arLocation, false, null, data.dEquipAngle,ceiling), line, data.dDrawAngle);
                trans4.Commit();

            }
            else if (data.nLineType == 1)
            {
                for (int i = 0; i < data.nRowNum; i++)
                {
                    // The list is cleared for every row, so each InsertLights call, and with it
                    // each wire chain, covers one row only.
                    arLocation.Clear();
                    for (int j = 0; j < data.nColNum; j++)
                    {
                        double dPtY = dOriPtY + dRowStep * i;
                        double dPtX = dOriPtX + dColStep * j;
                        EquipmentLocation loc = new EquipmentLocation(new XYZ(dPtX, dPtY, dPtZ), 0);
                        arLocation.Add(loc);
                    }

                    Line line = m_uiApplication.Application.Create.NewLineBound(pt1,
                                                                new XYZ(pt1.X, pt1.Y, pt1.Z + 1));
                    SubTransaction trans4 = new SubTransaction(m_uiDocument.Document);
                    trans4.Start();
                    ret += TransformLights(InsertLights(arLocation, true, data.sLineName, data.dEquipAngle, ceiling), line, data.dDrawAngle);
                    trans4.Commit();
                }
            }
            else if (data.nLineType == 2)
            {
                for (int j = 0; j < data.nColNum; j++)
                {
                    arLocation.Clear();
                    for (int i = 0; i < data.nRowNum; i++)
                    {
                        double dPtY = dOriPtY + dRowStep * i;
                        double dPtX = dOriPtX + dColStep * j;

                        EquipmentLocation loc = new EquipmentLocation(new XYZ(dPtX, dPtY, dPtZ), 0);
                        arLocation.Add(loc);
                    }
                    Line line = m_uiApplication.Application.Create.NewLineBound(pt1,
                                                                new XYZ(pt1.X, pt1.Y, pt1.Z + 1));
                    SubTransaction trans4 = new SubTransaction(m_uiDocument.Document);
                    trans4.Start();
                    ret += TransformLights(InsertLights(arLocation, true, data.sLineName, data.dEquipAngle,ceiling), line, data.dDrawAngle);
                    trans4.Commit();
                }
            }

            return ret > 0 ? true : false;
        }

        /// <summary>
        /// Rotates all the given ids, instances and wires alike, about axis by angle and returns
        /// how many there were. A null or empty list rotates nothing and returns 0; the callers sum
        /// these counts to decide success.
        /// </summary>
        private int TransformLights(List<ElementId> lightsId, Line axis, double angle)
        {
            if (lightsId == null)
            {
                return 0;
            }
            if (lightsId.Count == 0)
            {
                return 0;
            }
            ElementTransformUtils.RotateElements(m_uiDocument.Document, lightsId, axis, angle);
            return lightsId.Count;
        }

        /// <summary>
        /// Grid with staggered odd rows. Even rows (0, 2, ...) keep every column. Odd rows shift
        /// right by half a column step and drop their last point, so they hold nColNum - 1 points
        /// that fall between the columns of the neighbouring rows. Example with 3 columns: even
        /// rows use columns 0, 1 and 2, odd rows use 0.5 and 1.5. The frame, margins and rotation
        /// about pt1 match the full grid.
        /// </summary>
        private bool InsertEquipmentByRowMiss(RectPlaceDatum data, XYZ pt1, XYZ pt2,CeilingAndFloor ceiling)
        {
            XYZ pp = pt2.Subtract(pt1);
            double dLen = pp.GetLength();

            XYZ P11 = Rotate(pp.Divide(dLen), new XYZ(0, 0, 1), 0 - data.dDrawAngle);

            pt2 = pt1.Add(P11.Multiply(dLen));

            double dSpanL = Math.Abs(pt1.X - pt2.X);
            double dSpanH = Math.Abs(pt1.Y - pt2.Y);


            double dRowStep = dSpanH / (data.nRowNum - 1 + data.dMarginRate * 2);
            double dColStep = dSpanL / (data.nColNum - 1 + data.dMarginRate * 2);

            double dOriPtX = Math.Min(pt1.X, pt2.X) + dColStep * data.dMarginRate;
            double dOriPtY = Math.Min(pt1.Y, pt2.Y) + dRowStep * data.dMarginRate;
            double dPtZ = pt1.Z;

            int iCount = 0;

            List<EquipmentLocation> arLocation = new List<EquipmentLocation>();
            if (data.nLineType == 0)
            {
                for (int i = 0; i < data.nRowNum; i++)
                {
                    for (int j = 0; j < data.nColNum; j++)
                    {
                        if (!AssistFunc.IsOdd(i))
                        {
                            double dPtY = dOriPtY + dRowStep * i;
                            double dPtX = dOriPtX + dColStep * j;
                            EquipmentLocation loc = new EquipmentLocation(new XYZ(dPtX, dPtY, dPtZ), 0);
                            arLocation.Add(loc);
                        }
                        else
                        {
                            double dPtY = dOriPtY + dRowStep * i;
                            double dPtX = dOriPtX + dColStep * (j + 0.5);
                            EquipmentLocation loc = new EquipmentLocation(new XYZ(dPtX, dPtY, dPtZ), 0);
                            // The shifted point for the last column would land half a step past
                            // the grid's final column, so it is left out.
                            if (j != data.nColNum - 1)
                            {
                                arLocation.Add(loc);
                            }
                        }
                    }
                }
                Line line = m_uiApplication.Application.Create.NewLineBound(pt1,
                                                                new XYZ(pt1.X, pt1.Y, pt1.Z + 1));
                SubTransaction trans4 = new SubTransaction(m_uiDocument.Document);
                trans4.Start();
                iCount += TransformLights(InsertLights(arLocation, false, null, data.dEquipAngle,ceiling), line, data.dDrawAngle);
                trans4.Commit();
            }
            else if (data.nLineType == 1)
            {
                for (int i = 0; i < data.nRowNum; i++)
                {
                    arLocation.Clear();
                    for (int j = 0; j < data.nColNum; j++)
                    {
                        if (!AssistFunc.IsOdd(i))
                        {
                            double dPtY = dOriPtY + dRowStep * i;
                            double dPtX = dOriPtX + dColStep * j;
                            EquipmentLocation loc = new EquipmentLocation(new XYZ(dPtX, dPtY, dPtZ), 0);
                            arLocation.Add(loc);
                        }
                        else
                        {
                            double dPtY = dOriPtY + dRowStep * i;
                            double dPtX = dOriPtX + dColStep * (j + 0.5);
                            EquipmentLocation loc = new EquipmentLocation(new XYZ(dPtX, dPtY, dPtZ), 0);
                            if (j != data.nColNum - 1)
                            {
                                arLocation.Add(loc);
                            }
                        }
                    }

                    Line line = m_uiApplication.Application.Create.NewLineBound(pt1,
                                                                new XYZ(pt1.X, pt1.Y, pt1.Z + 1));
                    SubTransaction trans4 = new SubTransaction(m_uiDocument.Document);
                    trans4.Start();
                    iCount += TransformLights(InsertLights(arLocation, true, data.sLineName, data.dEquipAngle,ceiling), line, data.dDrawAngle);
                    trans4.Commit();
                }
            }
            else if (data.nLineType == 2)
            {
                // For column wiring, the unshifted and shifted points with the same column index
                // go into separate lists and are wired as two chains, because the shifted points
                // sit half a step to the right.
                List<EquipmentLocation> arLocation1 = new List<EquipmentLocation>();
                for (int j = 0; j < data.nColNum; j++)
                {
                    arLocation.Clear();
                    arLocation1.Clear();
                    for (int i = 0; i < data.nRowNum; i++)
                    {
                        if (!AssistFunc.IsOdd(i))
                        {
                            double dPtX = dOriPtX + dColStep * j;
                            double dPtY = dOriPtY + dRowStep * i;
                            EquipmentLocation loc = new EquipmentLocation(new XYZ(dPtX, dPtY, dPtZ), 0);
                            arLocation.Add(loc);
                        }
                        else
                        {
                            double dPtX = dOriPtX + dColStep * (j + 0.5);
                            double dPtY = dOriPtY + dRowStep * i;
                            EquipmentLocation loc = new EquipmentLocation(new XYZ(dPtX, dPtY, dPtZ), 0);
                            if (j != data.nColNum - 1)
                            {
                                arLocation1.Add(loc);
                            }
                        }
                    }
                    Line line = m_uiApplication.Application.Create.NewLineBound(pt1,
                                                                new XYZ(pt1.X, pt1.Y, pt1.Z + 1));
                    SubTransaction trans4 = new SubTransaction(m_uiDocument.Document);
                    trans4.Start();
                    iCount += TransformLights(InsertLights(arLocation, true, data.sLineName, data.dEquipAngle,ceiling), line, data.dDrawAngle);
                    iCount += TransformLights(InsertLights(arLocation1, true, data.sLineName, data.dEquipAngle,ceiling), line, data.dDrawAngle);
                    trans4.Commit();
                }
            }

            return iCount > 0 ? true : false;
        }

        /// <summary>
        /// Grid with staggered odd columns. Even columns keep every row, while odd columns move up
        /// by half a row step and drop their last point. Example with 3 rows: even columns use rows
        /// 0, 1 and 2, odd columns use 0.5 and 1.5. The frame, margins and rotation about pt1 match
        /// the full grid.
        /// </summary>
        private bool InsertEquipmentByColMiss(RectPlaceDatum data, XYZ pt1, XYZ pt2, CeilingAndFloor ceiling)
        {
            XYZ pp = pt2.Subtract(pt1);
            double dLen = pp.GetLength();

            XYZ P11 = Rotate(pp.Divide(dLen), new XYZ(0, 0, 1), 0 - data.dDrawAngle);

            pt2 = pt1.Add(P11.Multiply(dLen));

            double dSpanL = Math.Abs(pt1.X - pt2.X);
            double dSpanH = Math.Abs(pt1.Y - pt2.Y);


            double dRowStep = dSpanH / (data.nRowNum - 1 + data.dMarginRate * 2);
            double dColStep = dSpanL / (data.nColNum - 1 + data.dMarginRate * 2);

            double dOriPtX = Math.Min(pt1.X, pt2.X) + dColStep * data.dMarginRate;
            double dOriPtY = Math.Min(pt1.Y, pt2.Y) + dRowStep * data.dMarginRate;
            double dPtZ = pt1.Z;

            int iCount = 0;

            List<EquipmentLocation> arLocation = new List<EquipmentLocation>();
            if (data.nLineType == 0)
            {
                for (int i = 0; i < data.nRowNum; i++)
                {
                    for (int j = 0; j < data.nColNum; j++)
                    {
                        if (!AssistFunc.IsOdd(j))
                        {
                            double dPtY = dOriPtY + dRowStep * i;
                            double dPtX = dOriPtX + dColStep * j;
                            EquipmentLocation loc = new EquipmentLocation(new XYZ(dPtX, dPtY, dPtZ), 0);
                            arLocation.Add(loc);
                        }
                        else
                        {
                            double dPtY = dOriPtY + dRowStep * (i + 0.5);
                            double dPtX = dOriPtX + dColStep * j;
                            EquipmentLocation loc = new EquipmentLocation(new XYZ(dPtX, dPtY, dPtZ), 0);
                            if (i != data.nRowNum - 1)
                            {
                                arLocation.Add(loc);
                            }
                        }
                    }
                }
                Line line = m_uiApplication.Application.Create.NewLineBound(pt1,
                                                                new XYZ(pt1.X, pt1.Y, pt1.Z + 1));
                SubTransaction trans4 = new SubTransaction(m_uiDocument.Document);
                trans4.Start();
                iCount += TransformLights(InsertLights(arLocation, false, null, data.dEquipAngle, ceiling), line, data.dDrawAngle);
                trans4.Commit();
            }
            else if (data.nLineType == 1)
            {
                // Row wiring splits each row into its unshifted and shifted points and wires them
                // as two chains, since the two sets lie half a row step apart.
                List<EquipmentLocation> arLocation1 = new List<EquipmentLocation>();
                for (int i = 0; i < data.nRowNum; i++)
                {
                    arLocation.Clear();
                    arLocation1.Clear();
                    for (int j = 0; j < data.nColNum; j++)
                    {
                        if (!AssistFunc.IsOdd(j))
                        {
                            double dPtY = dOriPtY + dRowStep * i;
                            double dPtX = dOriPtX + dColStep * j;
                            EquipmentLocation loc = new EquipmentLocation(new XYZ(dPtX, dPtY, dPtZ), 0);
                            arLocation.Add(loc);
                        }
                        else
                        {
                            double dPtY = dOriPtY + dRowStep * (i + 0.5);
                            double dPtX = dOriPtX + dColStep * j;
                            EquipmentLocation loc = new EquipmentLocation(new XYZ(dPtX, dPtY, dPtZ), 0);
                            if (i != data.nRowNum - 1)
                            {
                                arLocation1.Add(loc);
                            }
                        }
                    }

                    Line line = m_uiApplication.Application.Create.NewLineBound(pt1,
                                                                new XYZ(pt1.X, pt1.Y, pt1.Z + 1));
                    SubTransaction trans4 = new SubTransaction(m_uiDocument.Document);
                    trans4.Start();
                    iCount += TransformLights(InsertLights(arLocation, true, data.sLineName, data.dEquipAngle, ceiling), line, data.dDrawAngle);
                    iCount += TransformLights(InsertLights(arLocation1, true, data.sLineName, data.dEquipAngle, ceiling), line, data.dDrawAngle);
                    trans4.Commit();
                }
            }
            else if (data.nLineType == 2)
            {
                // Column wiring keeps one list per column, because every point of a column,
                // shifted or not, shares the same X.
                for (int j = 0; j < data.nColNum; j++)
                {
                    arLocation.Clear();
                    for (int i = 0; i < data.nRowNum; i++)
                    {
                        if (!AssistFunc.IsOdd(j))
                        {
                            double dPtX = dOriPtX + dColStep * j;
                            double dPtY = dOriPtY + dRowStep * i;
                            EquipmentLocation loc = new EquipmentLocation(new XYZ(dPtX, dPtY, dPtZ), 0);
                            arLocation.Add(loc);
                        }
                        else
                        {
                            double dPtX = dOriPtX + dColStep * j;
                            double dPtY = dOriPtY + dRowStep * (i + 0.5);
                            EquipmentLocation loc = new EquipmentLocation(new XYZ(dPtX, dPtY, dPtZ), 0);
                            if (i != data.nRowNum - 1)
                            {
                                arLocation.Add(loc);
                            }
                        }
                    }
                    Line line = m_uiApplication.Application.Create.NewLineBound(pt1,
                                                                new XYZ(pt1.X, pt1.Y, pt1.Z + 1));
                    SubTransaction trans4 = new SubTransaction(m_uiDocument.Document);
                    trans4.Start();
                    iCount += TransformLights(InsertLights(arLocation, true, data.sLineName, data.dEquipAngle, ceiling), line, data.dDrawAngle);
                    trans4.Commit();
                }
            }

            return iCount > 0 ? true : false;
        }

        /// <summary>
        /// Polar array between two concentric arcs, placed in one transaction. GetArcInsertCurves
        /// makes the picks inside that transaction, so Esc during picking commits an unchanged
        /// model and returns Succeeded. nMissType selects the layout: 0 every arc meets every
        /// radial line, 1 staggered radial lines, 2 staggered arcs. The transaction commits only
        /// when the layout reports success. Other exceptions are shown, rolled back and reported as
        /// Failed.
        /// </summary>
        public Result ArcInsertEquipment(ArcPlaceDatum data)
        {
            CeilingAndFloor ceiling = null;
            if (m_data.lightType == 0)//有吊顶
            {
                if (AssistFunc.GetCurrentViewType(m_document) != ViewType.CeilingPlan)
                {
                    MessageBox.Show("选择的是有吊顶的灯具，需在天花板平面视图中进行操作！", "鸿业提示！");
                    return Result.Failed;
                }

                ceiling = SelectCeiling();
                if (null == ceiling)
                {
                    MessageBox.Show("未能得到选择的吊顶对象！", "鸿业提示！");
                    return Result.Failed;
                }
            }
            Transaction trans = new Transaction(m_document, "temp");
            trans.Start();

            try
            {
                bool bRet = false;
                if (data.nMissType == 0)
                {
                    bRet = ArcInsertByNoMiss(data, ceiling);
                }
                else if (data.nMissType == 1)
                {
                    bRet = ArcInsertByRMiss(data, ceiling);
                }
                else if (data.nMissType == 2)
                {
                    bRet = ArcInsertByAMiss(data, ceiling);
                }

                if (bRet)
                {
                    trans.Commit();
                }
                else
                {
                    trans.RollBack();
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                trans.Commit();
                return Result.Succeeded;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "鸿业提示！");
                trans.RollBack();
                return Result.Failed;
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// Places a fixture wherever one of the arcs crosses one of the radial lines, each oriented
        /// along its radial line by GetLineAngle. nLineType 0 gives one unwired batch. Type 1 gives
        /// a wired chain per radial line running outward across the arcs, and type 2 a wired chain
        /// per arc running across the radial lines. The result is true whenever one of these three
        /// branches ran, since InsertLights returns a list even when it is empty.
        /// </summary>
        private bool ArcInsertByNoMiss(ArcPlaceDatum data,CeilingAndFloor ceiling)
        {
            List<Arc> arArcMiss = new List<Arc>();
            List<Line> arLineMiss = new List<Line>();
            List<Arc> arArc = new List<Arc>();
            List<Line> arLine = new List<Line>();
            GetArcInsertCurves(data, out arArc, out arLine, out arArcMiss, out arLineMiss);

            List<ElementId> retElems = null; //新建设备

            List<EquipmentLocation> arLocation = new List<EquipmentLocation>();
            if (data.nLineType == 0)
            {
                for (int i = 0; i < arArc.Count; i++)
                {
                    for (int j = 0; j < arLine.Count; j++)
                    {
                        IntersectionResultArray arResult = new IntersectionResultArray();
                        arArc.ElementAt(i).Intersect(arLine.ElementAt(j), out arResult);
                        // Only a single crossing counts, so a pairing that yields no crossing or
                        // more than one adds no point.
                        if (arResult.Size == 1)
                        {
                            EquipmentLocation location = new EquipmentLocation();
                            location.pt = arResult[0].XYZPoint;
                            location.angle = GetLineAngle(arLine.ElementAt(j));
                            arLocation.Add(location);
                        }
                    }
                }
                retElems = InsertLights(arLocation, false, null, data.dEquipAngle,ceiling);
            }
            else if (data.nLineType == 1)
            {
                for (int j = 0; j < arLine.Count; j++)
                {
                    arLocation.Clear();
                    for (int i = 0; i < arArc.Count; i++)
                    {
                        IntersectionResultArray arResult = new IntersectionResultArray();
                        arArc.ElementAt(i).Intersect(arLine.ElementAt(j), out arResult);
                        if (arResult.Size == 1)
                        {
                            EquipmentLocation location = new EquipmentLocation();
                            location.pt = arResult[0].XYZPoint;
                            location.angle = GetLineAngle(arLine.ElementAt(j));
                            arLocation.Add(location);
                        }
                    }
                    retElems = InsertLights(arLocation, true, data.sLineName, data.dEquipAngle,ceiling);
                }

            }
            else if (data.nLineType == 2)
            {
                for (int i = 0; i < arArc.Count; i++)
                {
                    arLocation.Clear();
                    for (int j = 0; j < arLine.Count; j++)
                    {
                        IntersectionResultArray arResult = new IntersectionResultArray();
                        arArc.ElementAt(i).Intersect(arLine.ElementAt(j), out arResult);
                        if (arResult.Size == 1)
                        {
                            EquipmentLocation location = new EquipmentLocation();
                            location.pt = arResult[0].XYZPoint;
                            location.angle = GetLineAngle(arLine.ElementAt(j));
                            arLocation.Add(location);
                        }
                    }
                    retElems = InsertLights(arLocation, true, data.sLineName, data.dEquipAngle, ceiling);
                }
            }

            return retElems != null;
        }

        /// <summary>
        /// Staggered radial lines. Odd-indexed lines carry fixtures where they cross the regular
        /// arcs, and even-indexed lines where they cross the in-between arcs, so neighbouring lines
        /// alternate between the two sets of radii. nLineType 0 places everything unwired, and 1
        /// wires each radial line as a chain. Type 2 wires each regular arc through its odd-line
        /// points, then each in-between arc through its even-line points.
        /// </summary>
        private bool ArcInsertByRMiss(ArcPlaceDatum data, CeilingAndFloor ceiling)
        {
            List<Arc> arArcMiss = new List<Arc>();
            List<Line> arLineMiss = new List<Line>();
            List<Arc> arArc = new List<Arc>();
            List<Line> arLine = new List<Line>();
            GetArcInsertCurves(data, out arArc, out arLine, out arArcMiss, out arLineMiss);

            List<ElementId> retElems = null; //新建设备

            List<EquipmentLocation> arLocation = new List<EquipmentLocation>();

            if (data.nLineType == 0)
            {
                for (int j = 0; j < arLine.Count; j++)
                {
                    if (AssistFunc.IsOdd(j))
                    {
                        for (int i = 0; i < arArc.Count; i++)
                        {
                            IntersectionResultArray arResult = new IntersectionResultArray();
                            arLine.ElementAt(j).Intersect(arArc.ElementAt(i), out arResult);
                            if (arResult.Size == 1)
                            {
                                EquipmentLocation location = new EquipmentLocation();
                                location.pt = arResult[0].XYZPoint;
                                location.angle = GetLineAngle(arLine.ElementAt(j));
                                arLocation.Add(location);
                            }
                        }
                    }
                    else
                    {
                        // The in-between arcs sit half a radial step outside each regular arc and
                        // number one fewer, so the points on even lines fall between the radii
                        // used on odd lines.
                        for (int k = 0; k < arArcMiss.Count; k++)
                        {
                            IntersectionResultArray arResult1 = new IntersectionResultArray();
                            arLine.ElementAt(j).Intersect(arArcMiss.ElementAt(k), out arResult1);
                            if (arResult1.Size == 1)
                            {
                                EquipmentLocation location = new EquipmentLocation();
                                location.pt = arResult1[0].XYZPoint;
                                location.angle = GetLineAngle(arLine.ElementAt(j));
                                arLocation.Add(location);
                            }
                        }
                    }
                }
                retElems = InsertLights(arLocation, false, null, data.dEquipAngle,ceiling);
            }
            else if (data.nLineType == 1)
            {
                for (int j = 0; j < arLine.Count; j++)
                {
                    arLocation.Clear();
                    if (AssistFunc.IsOdd(j))
                    {
                        for (int i = 0; i < arArc.Count; i++)
                        {
                            IntersectionResultArray arResult = new IntersectionResultArray();
                            arLine.ElementAt(j).Intersect(arArc.ElementAt(i), out arResult);
                            if (arResult.Size == 1)
                            {
                                EquipmentLocation location = new EquipmentLocation();
                                location.pt = arResult[0].XYZPoint;
                                location.angle = GetLineAngle(arLine.ElementAt(j));
                                arLocation.Add(location);
                            }
                        }
                    }
                    else
                    {
                        for (int k = 0; k < arArcMiss.Count; k++)
                        {
                            IntersectionResultArray arResult1 = new IntersectionResultArray();
                            arLine.ElementAt(j).Intersect(arArcMiss.ElementAt(k), out arResult1);
                            if (arResult1.Size == 1)
                            {
                                EquipmentLocation location = new EquipmentLocation();
                                location.pt = arResult1[0].XYZPoint;
                                location.angle = GetLineAngle(arLine.ElementAt(j));
                                arLocation.Add(location);
                            }
                        }
                    }
                    retElems = InsertLights(arLocation, true, data.sLineName, data.dEquipAngle, ceiling);
                }

            }
            else if (data.nLineType == 2)
            {
                for (int i = 0; i < arArc.Count; i++)
                {
                    arLocation.Clear();
                    for (int j = 0; j < arLine.Count; j++)
                    {
                        if (AssistFunc.IsOdd(j))
                        {
                            IntersectionResultArray arResult = new IntersectionResultArray();
                            arLine.ElementAt(j).Intersect(arArc.ElementAt(i), out arResult);
                            if (arResult.Size == 1)
                            {
                                EquipmentLocation location = new EquipmentLocation();
                                location.pt = arResult[0].XYZPoint;
                                location.angle = GetLineAngle(arLine.ElementAt(j));
                                arLocation.Add(location);
                            }
                        }
                    }
                    retElems = InsertLights(arLocation, true, data.sLineName, data.dEquipAngle, ceiling);
                }
                for (int k = 0; k < arArcMiss.Count; k++)
                {
                    arLocation.Clear();
                    for (int j = 0; j < arLine.Count; j++)
                    {
                        if (!AssistFunc.IsOdd(j))
                        {
                            IntersectionResultArray arResult1 = new IntersectionResultArray();
                            arLine.ElementAt(j).Intersect(arArcMiss.ElementAt(k), out arResult1);
                            if (arResult1.Size == 1)
                            {
                                EquipmentLocation location = new EquipmentLocation();
                                location.pt = arResult1[0].XYZPoint;
                                location.angle = GetLineAngle(arLine.ElementAt(j));
                                arLocation.Add(location);
                            }
                        }
                    }
                    retElems = InsertLights(arLocation, true, data.sLineName, data.dEquipAngle, ceiling);
                }
            }

            return retElems != null;
        }

        /// <summary>
        /// Staggered arcs. With nLineType 0, even arcs take points on the regular radial lines and
        /// odd arcs take points on the in-between lines, which lie half an angular step further on.
        /// Type 1 wires each regular line through the odd arcs, then each in-between line through
        /// the even arcs. Type 2 wires each arc, taking the regular lines on odd arcs and the
        /// in-between lines on even arcs.
        /// </summary>
        private bool ArcInsertByAMiss(ArcPlaceDatum data, CeilingAndFloor ceiling)
        {
            List<Arc> arArcMiss = new List<Arc>();
            List<Line> arLineMiss = new List<Line>();
            List<Arc> arArc = new List<Arc>();
            List<Line> arLine = new List<Line>();
            GetArcInsertCurves(data, out arArc, out arLine, out arArcMiss, out arLineMiss);

            List<ElementId> retElems = null; //新建设备

            List<EquipmentLocation> arLocation = new List<EquipmentLocation>();

            if (data.nLineType == 0)
            {
                for (int i = 0; i < arArc.Count; i++)
                {
                    if (!AssistFunc.IsOdd(i))
                    {
                        for (int j = 0; j < arLine.Count; j++)
                        {
                            IntersectionResultArray arResult = new IntersectionResultArray();
                            arArc.ElementAt(i).Intersect(arLine.ElementAt(j), out arResult);
                            if (arResult.Size == 1)
                            {
                                EquipmentLocation location = new EquipmentLocation();
                                location.pt = arResult[0].XYZPoint;
                                location.angle = GetLineAngle(arLine.ElementAt(j));
                                arLocation.Add(location);
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < arLineMiss.Count; j++)
                        {
                            IntersectionResultArray arResult1 = new IntersectionResultArray();
                            arArc.ElementAt(i).Intersect(arLineMiss.ElementAt(j), out arResult1);
                            if (arResult1.Size == 1)
                            {
                                EquipmentLocation location = new EquipmentLocation();
                                location.pt = arResult1[0].XYZPoint;
                                // The orientation follows the in-between line itself, so these
                                // fixtures face along their own radial direction.
                                location.angle = GetLineAngle(arLineMiss.ElementAt(j));
                                arLocation.Add(location);
                            }
                        }
                    }

                }
                retElems = InsertLights(arLocation, false, null, data.dEquipAngle,ceiling);
            }
            else if (data.nLineType == 1)
            {
                for (int j = 0; j < arLine.Count; j++)
                {
                    arLocation.Clear();
                    for (int i = 0; i < arArc.Count; i++)
                    {
                        if (AssistFunc.IsOdd(i))
                        {
                            IntersectionResultArray arResult = new IntersectionResultArray();
                            arArc.ElementAt(i).Intersect(arLine.ElementAt(j), out arResult);
                            if (arResult.Size == 1)
                            {
                                EquipmentLocation location = new EquipmentLocation();
                                location.pt = arResult[0].XYZPoint;
                                location.angle = GetLineAngle(arLine.ElementAt(j));
                                arLocation.Add(location);
                            }
                        }
                    }
                    retElems = InsertLights(arLocation, true, data.sLineName, data.dEquipAngle, ceiling);
                }
                for (int k = 0; k < arLineMiss.Count; k++)
                {
                    arLocation.Clear();
                    for (int i = 0; i < arArc.Count; i++)
                    {
                        if (!AssistFunc.IsOdd(i))
                        {
                            IntersectionResultArray arResult1 = new IntersectionResultArray();
                            arArc.ElementAt(i).Intersect(arLineMiss.ElementAt(k), out arResult1);
                            if (arResult1.Size == 1)
                            {
                                EquipmentLocation location = new EquipmentLocation();
                                location.pt = arResult1[0].XYZPoint;
                                location.angle = GetLineAngle(arLineMiss.ElementAt(k));
                                arLocation.Add(location);
                            }
                        }
                    }
                    retElems = InsertLights(arLocation, true, data.sLineName, data.dEquipAngle, ceiling);
                }

            }
            else if (data.nLineType == 2)
            {
                for (int i = 0; i < arArc.Count; i++)
                {
                    arLocation.Clear();
                    if (AssistFunc.IsOdd(i))
                    {
                        for (int j = 0; j < arLine.Count; j++)
                        {
                            IntersectionResultArray arResult1 = new IntersectionResultArray();
                            arArc.ElementAt(i).Intersect(arLine.ElementAt(j), out arResult1);
                            if (arResult1.Size == 1)
                            {
                                EquipmentLocation location = new EquipmentLocation();
                                location.pt = arResult1[0].XYZPoint;
                                location.angle = GetLineAngle(arLine.ElementAt(j));
                                arLocation.Add(location);
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < arLineMiss.Count; j++)
                        {
                            IntersectionResultArray arResult1 = new IntersectionResultArray();
                            arArc.ElementAt(i).Intersect(arLineMiss.ElementAt(j), out arResult1);
                            if (arResult1.Size == 1)
                            {
                                EquipmentLocation location = new EquipmentLocation();
                                location.pt = arResult1[0].XYZPoint;
                                location.angle = GetLineAngle(arLineMiss.ElementAt(j));
                                arLocation.Add(location);
                            }
                        }
                    }
                    retElems = InsertLights(arLocation, true, data.sLineName, data.dEquipAngle, ceiling);
                }
            }

            return retElems != null;
        }

        /// <summary>
        /// Builds the polar construction from four picks: the start, the end and any point of the
        /// first arc, then any point of the second arc. It returns nArcNum regular arcs and nArcNum
        /// - 1 in-between arcs spread radially between the two radii. It also returns nDiaNum
        /// regular and nDiaNum - 1 in-between radial lines spread over the first arc's sweep, all
        /// sharing its centre. Esc on any pick throws OperationCanceledException to the caller.
        /// </summary>
        private void GetArcInsertCurves(ArcPlaceDatum data, out List<Arc> arArc, out List<Line> arLine, out List<Arc> arArcMiss, out List<Line> arLineMiss)
        {
            XYZ pick1 = m_uiApplication.ActiveUIDocument.Selection.PickPoint("请点取圆弧起点：");
            XYZ pick2 = m_uiApplication.ActiveUIDocument.Selection.PickPoint("请点取圆弧终点：");
            XYZ pick3 = m_uiApplication.ActiveUIDocument.Selection.PickPoint("请点取圆弧上任意点：");

            Arc a1 = m_appCreator.NewArc(pick1, pick2, pick3);
            // The absolute parameter span of the first arc serves as its sweep angle when the
            // radial lines are spaced.
            double arc = Math.Abs(a1.get_EndParameter(1) - a1.get_EndParameter(0));//取绝对值

            XYZ ce = a1.Center;
            XYZ v0 = pick1 - ce;
            XYZ v1 = pick2 - ce;
            XYZ v2 = pick3 - ce;

            double angle0 = v0.AngleOnPlaneTo(v2, XYZ.BasisZ);
            double angle1 = v1.AngleOnPlaneTo(v2, XYZ.BasisZ);

            XYZ v;
            // The two ends are ordered by their counterclockwise angle to the third pick, so that
            // sweeping clockwise from v1 crosses the picked arc. Example: ends at 90 and 0 degrees
            // with the third pick at 45. The angle from 90 is 315 and from 0 it is 45, so the ends
            // are swapped and v1 becomes the 90-degree end.
            if (angle1 < angle0)
            {
                v = v0;
                v0 = v1;
                v1 = v;
            }

            XYZ pick4 = m_uiApplication.ActiveUIDocument.Selection.PickPoint("请点取第二个圆弧上任意一点：");

            // This is the second arc's radius, and the ends are projected onto it along their own
            // directions.
            double len = ce.DistanceTo(pick4);

            XYZ ps0 = ce + v0.Normalize() * len;
            XYZ ps1 = ce + v1.Normalize() * len;

            Arc a5 = m_appCreator.NewArc(ps0, ps1, pick4);

            //线段
            XYZ y0 = ps0 - ce;
            XYZ y5 = ps1 - ce;
            // Each end vector keeps whichever of its two lengths is larger. The direction is
            // unchanged, and the larger length later sets how far the radial lines reach.
            v0 = v0.GetLength() > y0.GetLength() ? v0 : y0;
            v1 = v1.GetLength() > y5.GetLength() ? v1 : y5;

            double dLen2 = ce.DistanceTo(pick3);
            // len becomes the smaller of the two radii and is the base from which the arcs are
            // stacked outward.
            len = len < dLen2 ? len : dLen2;

            List<Arc> arcs = new List<Arc>();

            double arc1 = Math.Abs(pick3.DistanceTo(ce) - pick4.DistanceTo(ce));

            // Radial spacing uses the same gaps-plus-margins rule as the grids. Example: radii 10
            // and 4 ft, 3 arcs and margin 0.5 give a gap of 6 and a step of 6 / 3 = 2, so the arcs
            // sit at radii 5, 7 and 9 and the in-between arcs at 6 and 8.
            double arcStep = arc1 / (data.nArcNum - 1 + data.dMarginRate * 2);
            for (int i = 0; i < data.nArcNum; i++)
            {
                double dLen1 = len + arcStep * (i + data.dMarginRate);
                ps0 = ce + v0.Normalize() * dLen1;
                ps1 = ce + v1.Normalize() * dLen1;
                pick4 = ce + v2.Normalize() * dLen1;
                // Each arc passes through the two end directions and the third pick's direction at
                // radius dLen1, so every arc spans the same angle as the first one.
                Arc a6 = m_appCreator.NewArc(ps0, ps1, pick4);
                arcs.Add(a6);
            }


            List<Line> lines = new List<Line>();
            // Angular spacing follows the same rule. Example: sweep pi/2, 2 lines and margin 0.5
            // give a step of pi/4, so the lines sit at pi/8 and 3pi/8 clockwise from v1, with one
            // in-between line at pi/4.
            double lan = arc / (data.nDiaNum - 1 + data.dMarginRate * 2);
            for (int i = 0; i < data.nDiaNum; i++)
            {
                double an = lan * (i + data.dMarginRate);
                // Rotating about -Z turns v1 clockwise as seen from above. Since v1 carries the
                // outer radius, each line runs from the centre out to that radius and so crosses
                // every arc.
                Transform rotation = Transform.get_Rotation(ce, -XYZ.BasisZ, an);
                XYZ pt = ce.Add(rotation.OfVector(v1));
                Line l1 = m_appCreator.NewLineBound(ce, pt);
                lines.Add(l1);
            }

            arArc = arcs;
            arLine = lines;

            List<Arc> arcsMiss = new List<Arc>();
            for (int i = 0; i < data.nArcNum - 1; i++)
            {
                double dLen1 = len + arcStep * (i + 0.5 + data.dMarginRate);
                ps0 = ce + v0.Normalize() * dLen1;
                ps1 = ce + v1.Normalize() * dLen1;
                pick4 = ce + v2.Normalize() * dLen1;
                Arc a6 = m_appCreator.NewArc(ps0, ps1, pick4);
                arcsMiss.Add(a6);
            }

            List<Line> linesMiss = new List<Line>();
            for (int i = 0; i < data.nDiaNum - 1; i++)
            {
                double an = lan * (i + 0.5 + data.dMarginRate);
                Transform rotation = Transform.get_Rotation(ce, -XYZ.BasisZ, an);
                XYZ pt = ce.Add(rotation.OfVector(v1));
                Line l1 = m_appCreator.NewLineBound(ce, pt);
                linesMiss.Add(l1);
            }

            arArcMiss = arcsMiss;
            arLineMiss = linesMiss;
        }

        /// <summary>
        /// Returns the counterclockwise angle, seen from above, from +Y to the line's direction, in
        /// the range 0 to 2pi; a line along +X gives 3pi/2. Used as a rotation, it turns a
        /// direction along +Y to point along the line.
        /// </summary>
        private double GetLineAngle(Line l)
        {
            double retAngle = 0;
            XYZ vec = l.get_EndPoint(1) - l.get_EndPoint(0);
            retAngle = vec.AngleOnPlaneTo(XYZ.BasisY, -XYZ.BasisZ);
            return retAngle;
        }

        /// <summary>
        /// Places one instance per location and, when wire is true, joins consecutive instances
        /// with wires in list order. Returns the ids of the placed instances followed by the wire
        /// ids, so callers that rotate the result turn the wires together with the fixtures. A
        /// location whose insertion yields null is skipped, and the wiring then joins the remaining
        /// neighbours.
        /// </summary>
        private List<ElementId> InsertLights(List<EquipmentLocation> arLocation, bool wire, string wireName, double rotAngle,CeilingAndFloor ceiling)
        {
            List<FamilyInstance> arEquipment = new List<FamilyInstance>();
            List<ElementId> arElementId = new List<ElementId>();
            foreach (EquipmentLocation loc in arLocation)
            {
                FamilyInstance fi = InsertEquipment(loc, rotAngle,ceiling);

                if (fi != null)
                {
                    arEquipment.Add(fi);
                    arElementId.Add(fi.Id);
                }
            }
            if (wire)
            {
                Connector referCon = null;
                Connector connectorStart = null;
                Connector connectorEnd = null;
                // With n placed instances, n - 1 wires are created. referCon carries the connector
                // the previous wire ended on, so the next wire leaves the shared fixture from a
                // different connector when the fixture has more than one.
                for (int i = 0; i < arEquipment.Count - 1; i++)
                {
                    FamilyInstance fiStart = arEquipment.ElementAt(i);
                    FamilyInstance fiEnd = arEquipment.ElementAt(i + 1);

                    GetTwoEquipmentNearConnectors(fiStart, fiEnd, referCon, out connectorStart, out connectorEnd);
                    referCon = connectorEnd;

                    Autodesk.Revit.DB.View view = m_uiDocument.ActiveView;
                    Line line = Line.get_Bound(connectorStart.Origin, connectorEnd.Origin);
                    WireType wiretype = null;
                    // The wire type is the first one whose name equals wireName exactly; if none
                    // matches, wiretype stays null when passed to NewWire.
                    foreach (WireType wt in m_document.Settings.ElectricalSetting.WireTypes)
                    {
                        if (wt.Name.Equals(wireName))
                        {
                            wiretype = wt;
                            break;
                        }
                    }

                    // Each wire is created in the active view between the two connector origins,
                    // with the Arc wiring type.
                    Wire wireCreated = m_document.Create.NewWire(line, view, connectorStart, connectorEnd, wiretype,
                                                                 WiringType.Arc);
                    arElementId.Add(wireCreated.Id);
                }
            }
            return arElementId;
        }


        /// <summary>
        /// Picks the closest pair of End connectors between f1 and f2. A connector of f1 within 0.1
        /// ft of refCon is skipped unless refCon is null or f1 has at most one End connector, which
        /// keeps a fixture from reusing the connector a previous wire arrived at. Example: f1 has
        /// connectors A (refCon) and B, so A is skipped and B pairs with the nearest connector of
        /// f2. The return value is always true, and when no pair qualifies both outputs are null.
        /// </summary>
        private bool GetTwoEquipmentNearConnectors(FamilyInstance f1, FamilyInstance f2, Connector refCon, out Connector con1, out Connector con2)
        {

            Connector conn1ret = null;
            Connector conn2ret = null;
            ConnectorSetIterator conItor1 = f1.MEPModel.ConnectorManager.Connectors.ForwardIterator();
            List<Connector> con1s = new List<Connector>();
            while (conItor1.MoveNext())
            {
                Connector conn = conItor1.Current as Connector;
                if (conn.ConnectorType == ConnectorType.End)
                {
                    con1s.Add(conn);
                }
            }
            ConnectorSetIterator conItor2 = f2.MEPModel.ConnectorManager.Connectors.ForwardIterator();
            List<Connector> con2s = new List<Connector>();
            while (conItor2.MoveNext())
            {
                Connector conn = conItor2.Current as Connector;
                if (conn.ConnectorType == ConnectorType.End)
                {
                    con2s.Add(conn);
                }
            }
            // 1e6 ft is a starting value that any realistic pair beats; ties keep the first pair
            // found.
            double minLet = 1e6;
            foreach (Connector c1 in con1s)
            {
                if (refCon == null || con1s.Count <= 1 || c1.Origin.DistanceTo(refCon.Origin) >= 0.1)
                {
                    foreach (Connector c2 in con2s)
                    {
                        double dLegth = c1.Origin.DistanceTo(c2.Origin);
                        if (dLegth < minLet)
                        {
                            minLet = dLegth;
                            conn1ret = c1;
                            conn2ret = c2;
                        }

                    }
                }
            }
            con1 = conn1ret;
            con2 = conn2ret;
            return true;
        }

        /// <summary>
        /// Returns the first End-type connector met while iterating the instance's connector
        /// manager, or null when it has none.
        /// </summary>
        private Connector GetEquipmentConnector(FamilyInstance equipment)
        {
            ConnectorSetIterator conItor = equipment.MEPModel.ConnectorManager.Connectors.ForwardIterator();
            Connector retCon = null;
            while (conItor.MoveNext())
            {
                Connector conn = conItor.Current as Connector;
                if (conn.ConnectorType == ConnectorType.End)
                {
                    retCon = conn;
                    break;
                }
            }
            return retCon;
        }

        /// <summary>
        /// 插入设备时根据起始高度插入，（如果没有起始高度，则已天花板高度为准插入）
        /// </summary>
        /// <param name="loc">插入点+角度</param>
        /// <param name="rotAngle">添加旋转角度</param>
        /// <param name="ceiling">天花板或面层对象</param>
        /// <returns></returns>
        private FamilyInstance InsertEquipment(EquipmentLocation loc, double rotAngle, CeilingAndFloor ceiling)
        {
            // With lightType 0 the instance is hosted on the given ceiling at pt. Otherwise it is
            // placed on m_data.level and its elevation parameter is set from m_data.elevation in
            // millimetres, so 2500 mm becomes about 8.2 ft. In both cases the instance is then
            // turned about a vertical line through pt by rotAngle plus the location's own angle.
            XYZ pt = loc.pt;

            FamilyInstance newMecEquip = null;
            if (m_data.lightType == 0)//有吊顶
            {
                // Ceiling hosting needs a non-null ceiling, which the calling placement methods
                // obtain through SelectCeiling whenever lightType is 0 before placing anything.
                newMecEquip = m_docCreator.NewFamilyInstance(pt, m_data.colSym, ceiling, StructuralType.NonStructural);    
            }
            else
            {
                newMecEquip = m_document.Create.NewFamilyInstance(pt, m_data.colSym, m_data.level, StructuralType.NonStructural);

                Parameter elevation =
                    newMecEquip.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM);
                elevation.Set(AssistFunc.mmToFeet(m_data.elevation));
            }


            Line axis = m_application.Create.NewLineUnbound(pt, XYZ.BasisZ);
            // Example: a radial fixture with loc.angle pi/2 and rotAngle 0.1 turns 1.6708 rad
            // counterclockwise as seen from above.
            newMecEquip.Location.Rotate(axis, rotAngle + loc.angle);

            return newMecEquip;
        }


    }
}

/*
 * Places door, window and column family instances into walls of the active Revit document in
 * several ways: by a native placement prompt, spread evenly along a wall or between two grids, or
 * offset from the nearest obstacle on a wall. The wall-based entry points start with
 * SelectWallSideline to get the wall, the clicked point and the side the user clicked, then
 * compute points, create instances through the DoInsert overloads, and compare each instance's
 * FacingOrientation and HandOrientation with the wanted directions. Instances that point the wrong
 * way are mirrored through MirrorOperater. Marking and tagging through DoInsertTag run only after
 * the creating transaction has committed, and only when AddTag is true; the tag strings and
 * TagFamilysymbol must be set before that. All methods share the UI and document references
 * captured in the constructor and the DoorWinDatum that supplies the equal count and the buttress
 * offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System.Collections;
using Autodesk.Revit.Exceptions;
using CydaRio.Assist;
using Assist;

namespace CydaRio.DoorWinModule
{
    /// <summary>
    /// Holds one active document and one settings object, and runs one insertion mode per public
    /// call; the tag properties act as options read by DoInsertTag.
    /// </summary>
    class ImpDoorWinInsert
    {
        /// <summary>
        /// These four references are set once in the constructor from the UIApplication, and every
        /// method reads the model through them.
        /// </summary>
        public  UIApplication m_uiApp;
        public UIDocument m_uiDoc;
        public Autodesk.Revit.ApplicationServices.Application m_app;
        public Document m_doc;

        /// <summary>
        /// Supplies m_nEqualNum, the number of pieces for the equal modes, and m_dButtressWidth,
        /// the buttress offset in millimetres.
        /// </summary>
        DoorWinDatum m_datum;
        /// <summary>
        /// When false, DoInsertTag returns at once, so no mark is written and no tag is placed.
        /// </summary>
        bool m_AddTag = false;

        public bool AddTag
        {
            get { return m_AddTag; }
            set { m_AddTag = value; }
        }

        /// <summary>
        /// Its Id is passed to ImpDoorWinTagInsert.Do for every tag. If it is null while AddTag is
        /// true, the mark is still written, but the tag step throws inside DoInsertTag's silent
        /// catch.
        /// </summary>
        FamilySymbol m_TagFamilysymbol;
        public FamilySymbol TagFamilysymbol
        {
            get { return m_TagFamilysymbol; }
            set { m_TagFamilysymbol = value; }
        }

        /// <summary>
        /// Prefix of every mark that DoInsertTag writes.
        /// </summary>
        string m_FirstTagString = "";
        public string FirstTagString
        {
            get { return m_FirstTagString; }
            set { m_FirstTagString = value; }
        }

        /// <summary>
        /// The literal "&lt;默认编号&gt;" makes DoInsertTag build a size code from the type. An empty
        /// string skips marking. Any other value is appended to FirstTagString as written.
        /// </summary>
        string m_SecondTagString = "";
        public string SecondTagString
        {
            get { return m_SecondTagString; }
            set { m_SecondTagString = value; }
        }

        /// <summary>
        /// Captures the document that is active at construction; the object keeps working on that
        /// document afterwards.
        /// </summary>
        public ImpDoorWinInsert(UIApplication uiApp, DoorWinDatum datum)
        {
            m_uiApp = uiApp;
            m_uiDoc = uiApp.ActiveUIDocument;
            m_app = uiApp.Application;
            m_doc = m_uiDoc.Document;
            m_datum = datum;
        }

        /// <summary>
        /// 获取相当墙的边线的引用
        /// 点选插入一个构件实例(任何类型)
        /// 与墙反向
        /// </summary>
        /// <param name="bc"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public Result PickPtInsert(Autodesk.Revit.DB.BuiltInCategory bc, Autodesk.Revit.DB.FamilySymbol type,string height)
        {
            // PromptForFamilyInstancePlacement reports nothing about what it created. The ids of
            // all instances of the category are therefore taken before and after the prompt, and
            // the difference is treated as the newly placed instances.
            List<ElementId> eids_ori = global::Assist.AssistFunc.GetAllFamilyInstance(m_doc, bc).ToList(); 
            try
            {
                // The user ends the native placement by cancelling, which throws. The exception is
                // swallowed so that instances placed before the cancel are still processed.
                m_uiDoc.PromptForFamilyInstancePlacement(type);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
            }
            List<ElementId> eids_now = global::Assist.AssistFunc.GetAllFamilyInstance(m_doc, bc).ToList(); 
            List<ElementId> ins_new = global::Assist.AssistFunc.SubCollection(eids_now, eids_ori).ToList();
            foreach (ElementId eid in ins_new)
            {
                // Each new instance is edited and checked in its own transaction, which keeps the
                // transaction closed before DoInsertTag opens its own.
                using (Transaction trans = new Transaction(m_doc, "SET"))
                {
                    try
                    {
                        trans.Start();
                        Autodesk.Revit.DB.Element elem = RevitVersionFuncs.GetElement(m_doc, eid);
                        Parameter para = elem.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM);
                        // SetValueString parses the text in the document's display units, so "900"
                        // means 900 of whatever length unit the project shows.
                        para.SetValueString(height);
                        // Collects the elements whose geometry intersects the new instance. The
                        // instance itself is excluded because it would always match its own
                        // filter.
                        FilteredElementCollector collector = new FilteredElementCollector(m_doc);
                        ElementIntersectsElementFilter flt = new ElementIntersectsElementFilter(elem);
                        collector.WherePasses(flt);
                        List<ElementId> eids = new List<ElementId>();
                        eids.Add(elem.Id);
                        collector.Excluding(eids);
                        try
                        {
                            foreach (var ee in collector)
                            {
                                // An overlap with a column, door or window deletes the new
                                // instance and tells the user. Overlaps with other categories,
                                // such as the host wall, are allowed.
                                if (ee.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Columns
                                    || ee.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Doors
                                    || ee.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Windows)
                                {
                                    m_doc.Delete(elem);
                                    TaskDialog.Show("插入异常", "与已有对象重叠,无法布置！");
                                }
                            }
                        }
                        catch { }
                        // Commits before tagging, because DoInsertTag starts transactions of its
                        // own and Revit does not allow them to nest.
                        trans.Commit();
                        DoInsertTag(elem as FamilyInstance);
                    }
                    catch (Exception ex)
                    {
                        // On an error the edits already made are still committed, and the
                        // exception is then passed on to the caller.
                        trans.Commit();
                        throw ex;
                    }
                }
            }
            return Result.Succeeded;
        }
        /// <summary>
        /// 给定数量，等分插入
        /// </summary>
        /// <param name="bc"></param>
        /// <param name="type"></param>
        /// <param name="height"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public Result EqualInsert(Autodesk.Revit.DB.BuiltInCategory bc, Autodesk.Revit.DB.FamilySymbol type, double height, ref string message)
        {
            try
            {
                Wall wall = null;
                XYZ pickPoint = null;
                bool isSelPositiveSideline = false;
                // Returns the wall, the clicked point and whether the clicked face lies on the
                // positive side of the wall axis. Any result other than success, including a
                // cancelled pick, ends the method with Failed.
                if (SelectWallSideline(ref wall, ref pickPoint, ref isSelPositiveSideline, ref message) != Result.Succeeded)
                {
                    return Result.Failed;
                }
                XYZ wallAxisStart = WallAssistFunc.GetStartPt(wall);
                XYZ wallAxisEnd = WallAssistFunc.GetEndPt(wall);
                // The click point is moved to the height of the wall axis start, so that distances
                // to the obstacle points below are measured in the axis plane.
                XYZ ptInstanceStd = new XYZ(pickPoint.X, pickPoint.Y, wallAxisStart.Z);

                //是否靠近起点
                bool nearByStart = true;

                // 获取当前墙体的基线
                Curve wallAxis = (wall.Location as LocationCurve).Curve;
                XYZ wallAxisStartNew = wallAxis.get_EndPoint(0);
                XYZ wallAxisEndNew = wallAxis.get_EndPoint(1);

                Result res;
                // Only doors ask the user for an opening direction with the arrow prompt; other
                // categories keep nearByStart = true.
                if (bc == BuiltInCategory.OST_Doors)
                {
                    res = IsNearbyWallStartByUser(wallAxis, wall.Width, isSelPositiveSideline, ref nearByStart);
                    if (res != Result.Succeeded)
                    {
                        return res;
                    }
                }
                int count = m_datum.m_nEqualNum;
                // The width is read from the type's DOOR_WIDTH built-in parameter in internal
                // feet. If the type has no such parameter, AsDouble throws and the outer catch
                // returns Failed with the message.
                double width = type.get_Parameter(BuiltInParameter.DOOR_WIDTH).AsDouble();
                // A view without an associated level, such as a 3D view, ends the method here with
                // Failed and no message.
                Level levelWallSite = AssistFunc.GetCurrentViewLevel(m_doc);
                if (levelWallSite == null)
                {
                    return Result.Failed;
                }
                ElementId idHostLevel = levelWallSite.get_Parameter(BuiltInParameter.SCHEDULE_BASE_LEVEL_PARAM).AsElementId();
                Location wallLocation = wall.Location;
                // Builds a list of obstacle points on this wall: both axis ends, both bound points
                // of each door and window hosted on it at this level, and every intersection point
                // with another wall or with a column instance.
                IList<FamilyInstance> wall_insts = WallAssistFunc.GetWallAssoDoorWins(m_doc, wall, BuiltInCategory.OST_Doors, levelWallSite);
                XYZ ptInsertStd = null;
                IList<XYZ> blackList = new List<XYZ>();
                blackList.Add(wallAxisStart);
                blackList.Add(wallAxisEnd);
                if (wall_insts != null)
                {
                    for (int i = 0; i < wall_insts.Count; i++)
                    {
                        FamilyInstance instance = wall_insts.ElementAt(i);
                        blackList.Add(DoorWinAssistFunc.GetBoundPt(instance, wall, 0));
                        blackList.Add(DoorWinAssistFunc.GetBoundPt(instance, wall, 1));
                    }
                }
                IList<FamilyInstance> wall_door_insts = WallAssistFunc.GetWallAssoDoorWins(m_doc, wall, BuiltInCategory.OST_Windows, levelWallSite);
                if (wall_door_insts != null)
                {
                    for (int i = 0; i < wall_door_insts.Count; i++)
                    {
                        FamilyInstance instance = wall_door_insts.ElementAt(i);
                        blackList.Add(DoorWinAssistFunc.GetBoundPt(instance, wall, 0));
                        blackList.Add(DoorWinAssistFunc.GetBoundPt(instance, wall, 1));
                    }
                }
                BuiltInCategory cate = BuiltInCategory.OST_Walls;
                ElementCategoryFilter filter = new ElementCategoryFilter(cate);
                FilteredElementCollector collector = new FilteredElementCollector(m_doc);
                IList<Element> walls = collector.WherePasses(filter).WhereElementIsNotElementType().ToElements();
                foreach (Element ele in walls)
                {
                    if (ele.Id != wall.Id)
                    {
                        Wall otherWall = RevitVersionFuncs.GetElement(m_doc, ele.Id) as Wall;
                        if (otherWall != null)
                        {
                            IList<XYZ> pts = ElementAssistFunc.Intersect(otherWall, wall);
                            foreach (XYZ pt in pts)
                            {
                                blackList.Add(pt);
                            }
                        }
                    }
                }
                cate = BuiltInCategory.OST_Columns;
                filter = new ElementCategoryFilter(cate);
                collector = new FilteredElementCollector(m_doc);
                IList<Element> masses = collector.OfClass(typeof(FamilyInstance)).WherePasses(filter).ToElements();
                foreach (Element ele in masses)
                {
                    IList<XYZ> pts = ElementAssistFunc.Intersect(wall, ele);
                    foreach (XYZ pt in pts)
                    {
                        blackList.Add(pt);
                    }
                }
                // Finds the obstacle point nearest the projected click, starting from a bound of
                // 10000000 feet. That point is then removed and the distance to the next nearest
                // point is measured.
                double min = 10000000;
                foreach (XYZ pt in blackList)
                {
                    double dist = (ptInstanceStd - pt).GetLength();
                    if (dist < min)
                    {
                        min = dist;
                        ptInsertStd = pt;
                    }
                }
                blackList.Remove(ptInsertStd);
                min = 10000000;
                foreach (XYZ pt in blackList)
                {
                    double dist = (ptInstanceStd - pt).GetLength();
                    if (dist < min)
                    {
                        min = dist;
                    }
                }

                //等分的候选插入位置
                List<XYZ> arPts = GetWallEqualPoints(wall, width, count, height, wallAxisStart, wallAxisEnd);

                //等分插入
                List<Element> elems = DoInsert(arPts, type, wall, height, ref message);

                // The evenly spaced points run between the wall axis ends. DoInsert commits each
                // instance separately, and orientation is corrected in one later transaction, so a
                // failure there leaves the instances in place unmirrored.
                return SetInsertDirection(elems, bc, wallAxis, isSelPositiveSideline, nearByStart);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Cancelled;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }

        }
        /// <summary>
        /// 调整门窗朝向
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="bc"></param>
        /// <param name="wallAxis"></param>
        /// <param name="isSelPositiveSideline"></param>
        /// <param name="nearByStart"></param>
        /// <returns></returns>
        private Result SetInsertDirection(List<Element> elems,BuiltInCategory bc ,Curve wallAxis,bool isSelPositiveSideline ,bool nearByStart)
        {
            // Used for both equal modes. It collects the final instances here so they can be
            // tagged after the commit.
            List<FamilyInstance> fis = new List<FamilyInstance>();
            //启动更改数据库事务
            Transaction trans = new Transaction(m_doc, "temp");
            // One transaction covers all the mirroring. Any exception rolls back every mirror made
            // so far, but the instances themselves were already committed by DoInsert.
            trans.Start();
            try
            {

                //是否水平镜像
                List<bool> isSelPositiveSideline_IsReversal = new List<bool>();

                //为垂直镜像准备
                List<bool> nearByStart_IsReversal = new List<bool>();

                //wallAxis是否是圆弧
                bool axisIsArc = wallAxis.GetType() == typeof(Arc);

                // All flip decisions are computed first, from each instance's current facing and
                // hand and the shared wall axis. The mirroring follows in a second pass.
                foreach (var elem in elems)
                {
                    //计算是否需要水平镜像
                    bool isSelPositiveSideline_IsReversalHeir = HorizontalMirror(elem as FamilyInstance, isSelPositiveSideline, wallAxis);

                    isSelPositiveSideline_IsReversal.Add(isSelPositiveSideline_IsReversalHeir);
                    
                    //垂直镜像
                    //计算是否需要垂直镜像
                    bool nearByStart_IsReversalHeir = VerticalMirror(elem as FamilyInstance, nearByStart, wallAxis);

                    nearByStart_IsReversal.Add(nearByStart_IsReversalHeir);
                    

                }

                //根据判断，进行镜像
                 for(int i =0; i< elems.Count; i++)
                 {
                     FamilyInstance instance = elems[i] as FamilyInstance;
                     // Facing is flipped when the instance does not already face the clicked side.
                     // Hand is flipped only for doors, when the hand differs from the direction
                     // the user chose.
                     if (isSelPositiveSideline_IsReversal[i])
                     {
                         // The instance returned by the mirror helper replaces the original for
                         // the hand flip and the tagging that follow.
                         instance = SetFacingOrientation(instance, axisIsArc);
                     }
                     if (bc == BuiltInCategory.OST_Doors
                     && nearByStart_IsReversal[i])
                     {
                         instance = SetHandOrientation(instance, axisIsArc);
                     }
                     fis.Add(instance);
                 }

                
            }
            catch (System.Exception)
            {
                trans.RollBack();
                return Result.Failed;
            }

            // Tags are placed only after commit, and on the instances returned by the mirroring,
            // so each mark lands on the final element.
            trans.Commit();

            //确定镜像后地方才插入标注文字
            foreach (FamilyInstance fi in fis)
            {
                DoInsertTag(fi);
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// 选择一个轴线，按照给的长度算出段数，再根据段数等分插入
        /// </summary>
        /// <param name="bc"></param>
        /// <param name="type"></param>
        /// <param name="height"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public Result GridLineEqualInsert(Autodesk.Revit.DB.BuiltInCategory bc, Autodesk.Revit.DB.FamilySymbol type, double height, ref string message)
        {
            try
            {
                Wall wall = null;
                XYZ pickPoint = null;
                bool isSelPositiveSideline = false;
                if (SelectWallSideline(ref wall, ref pickPoint, ref isSelPositiveSideline, ref message) != Result.Succeeded)
                {
                    return Result.Failed;
                }

                //选择轴线1
                GridFilter gf1= new GridFilter();
                // GridFilter limits the picks to grids. Cancelling either pick throws
                // OperationCanceledException, which the catch below turns into Cancelled.
                Reference ref1 = m_uiDoc.Selection.PickObject(ObjectType.Element, gf1, "选择等分段轴线1:");
                Grid grid1 = m_doc.GetElement(ref1) as Grid;
                //选择轴线2
                Reference ref2 = m_uiDoc.Selection.PickObject(ObjectType.Element, gf1, "选择等分段轴线2:");
                Grid grid2 = m_doc.GetElement(ref2) as Grid;

                //计算相交
                IntersectionResultArray ira1 = new IntersectionResultArray();
                IntersectionResultArray ira2 = new IntersectionResultArray();
                //轴线1与壁相交部分
                Curve curveHost = (wall.Location as LocationCurve).Curve;
                // Each grid is flattened to the Z of the wall axis start so it can meet the axis
                // in plan. The grid's own endpoints bound the line, so a grid that stops short of
                // the wall yields no intersection.
                Line line1 = Line.get_Bound(new XYZ(grid1.Curve.get_EndPoint(0).X, grid1.Curve.get_EndPoint(0).Y, curveHost.get_EndPoint(0).Z), new XYZ(grid1.Curve.get_EndPoint(1).X, grid1.Curve.get_EndPoint(1).Y, curveHost.get_EndPoint(0).Z));
                line1.Intersect(curveHost, out ira1);
                //轴线2与壁相交部分
                Line line2 = Line.get_Bound(new XYZ(grid2.Curve.get_EndPoint(0).X, grid2.Curve.get_EndPoint(0).Y, curveHost.get_EndPoint(0).Z), new XYZ(grid2.Curve.get_EndPoint(1).X, grid2.Curve.get_EndPoint(1).Y, curveHost.get_EndPoint(0).Z));
                line2.Intersect(curveHost, out ira2);
                XYZ wallAxisStart = new XYZ();
                XYZ wallAxisEnd = new XYZ();
                // Only when both grids cross the wall axis are their first intersection points
                // used as the span ends. Otherwise both ends stay at new XYZ().
                if (!ira1.IsEmpty && !ira2.IsEmpty)
                {
                    wallAxisStart = ira1[0].XYZPoint;
                    wallAxisEnd = ira2[0].XYZPoint;
                }

                //是否靠近起点
                bool nearByStart = true;

                // 获取当前墙体的基线
                Curve wallAxis = (wall.Location as LocationCurve).Curve;
                XYZ wallAxisStartNew = wallAxis.get_EndPoint(0);
                XYZ wallAxisEndNew = wallAxis.get_EndPoint(1);

                Result res;
                if (bc == BuiltInCategory.OST_Doors)
                {
                    res = IsNearbyWallStartByUser(wallAxis, wall.Width, isSelPositiveSideline, ref nearByStart);
                    if (res != Result.Succeeded)
                    {
                        return res;
                    }
                }
                // The count comes from the shared settings, the same as in EqualInsert, and the
                // span is only the part of the wall between the two grids.
                int count = m_datum.m_nEqualNum;
                double width = type.get_Parameter(BuiltInParameter.DOOR_WIDTH).AsDouble();

                //等分的候选插入位置
                List<XYZ> arPts = GetWallEqualPoints(wall, width, count, height, wallAxisStart, wallAxisEnd);

                //等分插入
                List<Element> elems = DoInsert(arPts, type, wall, height, ref message);

                // The orientation checks still use the whole wall axis rather than the grid span.
                return SetInsertDirection(elems, bc, wallAxis, isSelPositiveSideline, nearByStart);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Cancelled;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }

        }

        /// <summary>
        /// 单个插入扶壁柱
        /// </summary>
        /// <param name="bc"></param>
        /// <param name="type"></param>
        /// <param name="height"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public Result ButtressInsert(Autodesk.Revit.DB.BuiltInCategory bc, Autodesk.Revit.DB.FamilySymbol type, double height, ref string message)
        {
            // Distance in millimetres from the nearest obstacle point to the near edge of the
            // inserted element.
            double buttwidth = m_datum.m_dButtressWidth;

            // Each round picks a wall face, inserts one element, orients it, commits and tags it.
            // A round whose face pick does not succeed is rolled back and ends the method with
            // Failed.
            while (true)
            {
                Transaction trans = new Transaction(m_doc, "AddDoorWin");
                try
                {

                    trans.Start();

                    Wall wall = null;
                    XYZ pickPoint = null;
                    bool isSelPositiveSideline = false;
                    if (SelectWallSideline(ref wall, ref pickPoint, ref isSelPositiveSideline, ref message) != Result.Succeeded)
                    {
                        trans.RollBack();
                        return Result.Failed;
                    }
                    // The click is flattened to Z = 0. The final height is applied inside DoInsert
                    // from the view level's elevation.
                    XYZ ptInsert = new XYZ(pickPoint.X, pickPoint.Y, 0);
                    
                    // This overload creates the element inside this round's open transaction,
                    // unlike the point-list overload, which commits each instance by itself.
                    Element elem = DoInsert(buttwidth,type, wall, ptInsert, height,bc);

                    // 获取当前墙体的基线
                    Curve wallAxis = (wall.Location as LocationCurve).Curve;
                    XYZ wallAxisStart = wallAxis.get_EndPoint(0);
                    XYZ wallAxisEnd = wallAxis.get_EndPoint(1);

                    //是否水平镜像
                    bool isSelPositiveSideline_IsReversal = HorizontalMirror(elem as FamilyInstance, isSelPositiveSideline, wallAxis);

                    //确定用户选取位置是靠近哪个边线端点
                    bool nearByStart = NearByWallStart(ptInsert, wallAxisStart, wallAxisEnd);

                    //垂直镜像
                    //计算是否需要垂直镜像
                    bool nearByStart_IsReversal = VerticalMirror(elem as FamilyInstance, nearByStart, wallAxis);

                    //wallAxis是否是圆弧
                    bool axisIsArc = wallAxis.GetType() == typeof(Arc);
                    FamilyInstance fi = elem as FamilyInstance;
                    // Here the hand direction comes from which axis end the inserted point is
                    // closer to, instead of from the arrow prompt used by the equal modes.
                    if (isSelPositiveSideline_IsReversal)
                    {
                        fi = SetFacingOrientation(fi, axisIsArc);
                    }
                    if (bc == BuiltInCategory.OST_Doors)
                    {
                        if (nearByStart_IsReversal)
                        {
                            fi = SetHandOrientation(fi, axisIsArc);
                        }
                    }


                    // The commit comes before tagging because DoInsertTag opens its own
                    // transactions.
                    trans.Commit();
                    DoInsertTag(fi);
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    // A cancellation from any later step rolls back only the current round and
                    // returns Succeeded, so earlier rounds are kept.
                    trans.RollBack();
                    break;
                }
                catch (Exception ex)
                {
                    // Any other error rolls back the current round, stores the text in message and
                    // ends the loop with Failed.
                    trans.RollBack();
                    message = ex.Message;
                    return Result.Failed;
                }

            }
            return Result.Succeeded;
        }

        /// <summary>
        /// 连续插入扶壁柱
        /// </summary>
        /// <param name="bc"></param>
        /// <param name="type"></param>
        /// <param name="height"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public Result OrderInsert(Autodesk.Revit.DB.BuiltInCategory bc, Autodesk.Revit.DB.FamilySymbol type, double height, ref string message)
        {
            try
            {
            //连续添加，按ESC推出
            while (true)
            {
                // ButtressInsert places columns until the user stops, and its result is returned.
                return this.ButtressInsert(bc, type, height, ref message);
            }
            }
            catch (Exception ex)
            {
                // Exceptions that escape ButtressInsert are reported through message.
                message = ex.Message;
                return Result.Failed;
            }
        }

        //已有的墙生成门窗洞时用到
        public Result FullWallInsert(ref string message) 
        {
            return Result.Failed;
        }

        //获取当前楼层ID
        public ElementId GetCurrentLevelId(ref string message)
        {
            // Returns null and sets message when the active view has no associated level.
            // Otherwise it returns the element id stored in that level's SCHEDULE_BASE_LEVEL_PARAM
            // parameter.
            Level levelWindowSite = AssistFunc.GetCurrentViewLevel(m_doc);
            if (levelWindowSite == null)
            {
                message = "当前激活的View不是平面的View！";
                return null;
            }
            return levelWindowSite.get_Parameter(BuiltInParameter.SCHEDULE_BASE_LEVEL_PARAM).AsElementId();
        }

        //计算墙上的等分点
        private List<XYZ> GetWallEqualPoints(Wall wall, double dDoorWidth, int count, double height, XYZ pt1, XYZ pt2)

        {
            // Stays null when the wall's location curve is neither a Line nor an Arc, and the
            // caller then passes that null on to DoInsert.
            List<XYZ> arPts = null;

            LocationCurve locCurve = wall.Location as LocationCurve;
            Line straightLine = locCurve.Curve as Line;
            if (straightLine != null)
            {
                XYZ ptStart = pt1;
                XYZ ptEnd = pt2;
                // On straight walls the span is lengthened by one door width and cut into count+1
                // steps, and each centre sits half a width before its step mark. Example: a 10 ft
                // span, a 2 ft width and count 2 give length 12 and step 4, so the centres are at
                // 3 ft and 7 ft. The doors then cover 2 to 4 ft and 6 to 8 ft, with equal 2 ft
                // gaps around them.
                double length = ptStart.DistanceTo(ptEnd) + dDoorWidth;
                XYZ ptStep = (ptEnd - ptStart).Normalize();
                double dStep = length / (count + 1);
                arPts = new List<XYZ>();
                for (int j = 1; j <= count; ++j)
                {
                    XYZ ptInsertTemp = ptStart + ptStep * (dStep * j - dDoorWidth / 2);
                    // Height is in millimetres and is converted to feet. Only the X and Y of the
                    // span are kept, so the Z of pt1 and pt2 is dropped.
                    XYZ ptInsert = new XYZ(ptInsertTemp.X, ptInsertTemp.Y, AssistFunc.mmToFeet(height));
                    arPts.Add(ptInsert);
                }
            }

            Arc arc = locCurve.Curve as Arc;
            if (arc != null)
            {
                XYZ pStart = pt1;
                XYZ pCenter = arc.Center;

                double start = arc.get_EndParameter(0);
                double end = arc.get_EndParameter(1);
                // This is the arc form of the straight-wall split, worked in angles: the sweep
                // from pt1 to pt2 plus the door width as an angle (width / radius), cut into
                // count+1 steps. For a sweep of 1 rad, width/radius 0.2 and count 2: angle 0.4,
                // with centres at 0.3 and 0.7 rad from pt1.
                double dStep = (pt1 - pCenter).AngleOnPlaneTo(pt2 - pCenter, arc.Normal);
                double angleStep = dDoorWidth / arc.Radius;
                double angle = (dStep + angleStep) / (count + 1);

                XYZ ptNormal = arc.Normal;
                // tf steps one angle at a time about the arc normal through the centre. tfMiddle
                // first turns pt1 by angle minus half the door angle, which puts it at the first
                // door centre.
                Transform tf = Transform.get_Rotation(pCenter, ptNormal, angle);
                arPts = new List<XYZ>();
                //旋转到墙的中间
                Transform tfMiddle = Transform.get_Rotation(pCenter, ptNormal, angle - angleStep / 2);
                pStart = tfMiddle.OfPoint(pStart);
                arPts.Add(pStart);

                // The first point plus count-1 rotations give count points. With count 0 the arc
                // branch still returns one point, while the straight branch returns none.
                for (int i = 1; i < count; ++i)
                {
                    pStart = tf.OfPoint(pStart);
                    XYZ ptTemp = new XYZ(pStart.X, pStart.Y, AssistFunc.mmToFeet(height));
                    arPts.Add(ptTemp);
                }

            }

            return arPts;
        }
        //在指定的墙上插入门窗族实例
        //pt:用户点选的点，即门窗洞的位置
        //host:New...支持墙     
        //height:门窗洞离地高度 /mm"
        private Element DoInsert(XYZ pt, FamilySymbol type, Wall host, double height, ref string message)
        {
            // Creates one hosted instance in its own transaction. A failed creation is rolled back
            // and returns null, so callers must skip nulls.
            FamilyInstance retValue = null;
            // 当前视图的标高
            ElementId idHostLevel = GetCurrentLevelId(ref message);
            if (idHostLevel == null)
            {
                return null;
            }

            Transaction trans = new Transaction(m_doc, "temp");
            //启动更改数据库事务
            trans.Start();
            // The Z of pt is ignored. The instance sits at the view level's elevation plus height
            // converted from millimetres, e.g. level 0 and height 900 mm give about 2.95 ft.
            XYZ ptInsert = new XYZ(pt.X, pt.Y, AssistFunc.GetCurrentViewLevel(m_uiDoc.Document).Elevation + AssistFunc.mmToFeet(height));
            try
            {
                retValue = m_doc.Create.NewFamilyInstance(ptInsert, type, host, AssistFunc.GetCurrentViewLevel(m_uiDoc.Document), StructuralType.NonStructural);

                trans.Commit();
            }
            catch
            {
                trans.RollBack();
            }
            return retValue;
        }
        //等分插入
        private List<Element> DoInsert(List<XYZ> arPts, FamilySymbol doorType, Wall host, double height, ref string message)
        {
            // Null results from failed creations are left out, so the returned list can be shorter
            // than arPts.
            List<Element> instances = new List<Element>();
            foreach (XYZ pt in arPts)
            {
                Element instance = DoInsert(pt, doorType, host, height, ref message);
                if (instance != null)
                {
                    instances.Add(instance);
                }
            }
            return instances;

        }

        //插入单个扶壁柱
        private Element DoInsert(double dButtWidth, FamilySymbol doorType, Wall host, XYZ ptPick, double height, BuiltInCategory cate)
        {
            // 当前视图的标高
            Level levelWallSite = AssistFunc.GetCurrentViewLevel(m_doc);
            // Runs inside the caller's open transaction and returns null when the active view has
            // no level.
            if (levelWallSite == null)
            {
                return null;
            }
            ElementId idHostLevel = levelWallSite.get_Parameter(BuiltInParameter.SCHEDULE_BASE_LEVEL_PARAM).AsElementId();

            //获取族的实例的宽度
            double inswidth = AssistFunc.feetToMM(doorType.get_Parameter(BuiltInParameter.DOOR_WIDTH).AsDouble());


            // Builds the same kind of obstacle list as EqualInsert: axis ends, the bounds of
            // hosted doors and windows, crossings with other walls, and crossings with columns.
            IList<FamilyInstance> wall_insts = WallAssistFunc.GetWallAssoDoorWins(m_doc, host, BuiltInCategory.OST_Doors, levelWallSite);
            //获取插入点
            XYZ pt = null;
            XYZ ptInsert = null;

            XYZ wallAxisStart = WallAssistFunc.GetStartPt(host);
            XYZ wallAxisEnd = WallAssistFunc.GetEndPt(host);
            IList<XYZ> blackList = new List<XYZ>();
            blackList.Add(wallAxisStart);
            blackList.Add(wallAxisEnd);
            if (wall_insts != null)
            {
                for (int i = 0; i < wall_insts.Count; i++)
                {
                    FamilyInstance instance = wall_insts.ElementAt(i);
                    blackList.Add(DoorWinAssistFunc.GetBoundPt(instance, host, 0));
                    blackList.Add(DoorWinAssistFunc.GetBoundPt(instance, host, 1));

                }
            }
            IList<FamilyInstance> wall_door_insts = WallAssistFunc.GetWallAssoDoorWins(m_doc, host, BuiltInCategory.OST_Windows, levelWallSite);
            if (wall_door_insts != null)
            {
                for (int i = 0; i < wall_door_insts.Count; i++)
                {
                    FamilyInstance instance = wall_door_insts.ElementAt(i);
                    blackList.Add(DoorWinAssistFunc.GetBoundPt(instance, host, 0));
                    blackList.Add(DoorWinAssistFunc.GetBoundPt(instance, host, 1));
                }
            }
            BuiltInCategory cateF = BuiltInCategory.OST_Walls;
            ElementCategoryFilter filter = new ElementCategoryFilter(cateF);
            FilteredElementCollector collector = new FilteredElementCollector(m_doc);
            IList<Element> walls = collector.WherePasses(filter).WhereElementIsNotElementType().ToElements();
            foreach (Element ele in walls)
            {
                if (ele.Id != host.Id)
                {
                    Wall otherWall = RevitVersionFuncs.GetElement(m_doc, ele.Id) as Wall;
                    if (otherWall != null)
                    {
                        IList<XYZ> pts = ElementAssistFunc.Intersect(otherWall, host);
                        foreach (XYZ pti in pts)
                        {
                            blackList.Add(pti);
                        }
                    }
                }
            }
            cateF = BuiltInCategory.OST_Columns;
            filter = new ElementCategoryFilter(cateF);
            collector = new FilteredElementCollector(m_doc);
            IList<Element> masses = collector.OfClass(typeof(FamilyInstance)).WherePasses(filter).ToElements();
            foreach (Element ele in masses)
            {
                IList<XYZ> pts = ElementAssistFunc.Intersect(host, ele);
                foreach (XYZ pti in pts)
                {
                    blackList.Add(pti);
                }
            }
            // pt ends as the obstacle point nearest the click and serves as the anchor the offset
            // is measured from. The list always holds at least the two axis ends, so an anchor is
            // always found.
            double min = 10000000;
            foreach (XYZ pti in blackList)
            {
                double dist = (ptPick - pti).GetLength();
                if (dist < min)
                {
                    min = dist;
                    pt = pti;
                }
            }

            if ((WallAssistFunc.GetWallCurveType(host) == WallCurveType.eLineWall))//墙为直线
            {
                ptPick = CurveAssistFunc.GetClosestPointTo(m_uiApp, WallAssistFunc.GetWallCurve(host), ptPick, false);
                // The click is projected onto the wall curve. If the direction from the anchor to
                // the click lies within 45 degrees of start-to-end, the offset runs toward the
                // end, otherwise toward the start. Example: dButtWidth 100 mm and a 900 mm wide
                // type put the centre 100 + 450 = 550 mm from the anchor, so the near edge sits
                // 100 mm away.
                XYZ pt_start = (ptPick - pt).Normalize();
                XYZ wallnormal = (WallAssistFunc.GetEndPt(host) - WallAssistFunc.GetStartPt(host)).Normalize();
                XYZ ptOffset = new XYZ();
                if (Math.Abs(pt_start.AngleTo(wallnormal)) < (Math.PI / 4))
                {
                    ptOffset = wallnormal;
                }
                else
                {
                    ptOffset = wallnormal.Negate();
                }
                //添加的符合偏移的点位

                ptInsert = pt + ptOffset * AssistFunc.mmToFeet(dButtWidth + inswidth / 2);
            }
            else if (WallAssistFunc.GetWallCurveType(host) == WallCurveType.eArcWall)
            {
                Arc arc = WallAssistFunc.GetWallCurve(host) as Arc;
                ptPick = CurveAssistFunc.GetClosestPointTo(m_uiApp, arc, ptPick, false);
                // On arc walls the angle from the anchor to the click about the arc normal chooses
                // the direction. Below 90 degrees the anchor is rotated forward by offset/radius,
                // otherwise backward. Example: 550 mm is about 1.804 ft, so a 10 ft radius gives
                // about 0.18 rad.
                double angle = (pt - arc.Center).AngleOnPlaneTo(ptPick - arc.Center, arc.Normal);
                double rad = AssistFunc.mmToFeet(dButtWidth + inswidth / 2) / (arc.Radius);
                rad = angle < (Math.PI / 2) ? rad : -rad;
                Transform tf = Transform.get_Rotation(arc.Center, arc.Normal, rad);
                ptInsert = tf.OfPoint(pt);
            }

            XYZ ptInsert1 = new XYZ(ptInsert.X, ptInsert.Y, AssistFunc.GetCurrentViewLevel(m_uiDoc.Document).Elevation + AssistFunc.mmToFeet(height));
            // Returns the new instance without committing; the caller owns the transaction.
            return m_doc.Create.NewFamilyInstance(ptInsert1, doorType, host, AssistFunc.GetCurrentViewLevel(m_uiDoc.Document), StructuralType.NonStructural);
        }

        /// <summary>
        /// 根据用户选择墙边线获取墙和点选位置
        /// </summary>
        /// <param name="host"></param>
        /// <param name="pickPoint"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        private Result SelectWallSideline(ref Wall wall, ref XYZ pickPoint, ref bool isSelPositiveSideline, ref string message)
        {
            Reference r = null;
            Selection sel = m_uiDoc.Selection;
            try
            {
                // Any exception from the face pick, including a cancel, is reported as Cancelled
                // and leaves the ref values unchanged.
                r = sel.PickObject(ObjectType.Face, "请选择要对齐的墙边");
            }
            catch (Exception)
            {
                return Result.Cancelled;
            }
            if (r == null)
            {
                message = "无法得到墙体边线！";
                return Result.Failed;
            }
            // GlobalPoint is the point on the face where the user clicked, and it becomes the
            // pickPoint returned to the caller.
            pickPoint = r.GlobalPoint;
            Element elem = m_doc.GetElement(r);
            Face face = elem.GetGeometryObjectFromReference(r) as Face;
            wall = elem as Wall;

            if (face == null || wall == null)
            {
                message = "无法得到墙体边线！";
                return Result.Failed;
            }

            // 获取当前墙体的基线
            LocationCurve wallLocation = wall.Location as LocationCurve;
            Curve wallAxis = wallLocation.Curve;
            //直线
            if (wallAxis.GetType() == typeof(Line))
            {
                Line line = wallAxis as Line;

                // On straight walls the side is found from the planar face's origin flattened to Z
                // = 0. A face origin left of start-to-end gives false, so the positive side is the
                // right-hand side of the axis.
                PlanarFace pface = face as PlanarFace;
                XYZ ptOrigin = pface.Origin;
                XYZ ptBase = new XYZ(ptOrigin.X, ptOrigin.Y, 0);
                if (PointAtLineLeft(ptBase, line.get_EndPoint(0), line.get_EndPoint(1)))
                {
                    isSelPositiveSideline = false;
                }
                else
                {
                    isSelPositiveSideline = true;
                }

            }
            else if (wallAxis.GetType() == typeof(Arc))
            {
                Arc arc = wallAxis as Arc;

                double rArc = arc.Radius;

                // On arc walls the radius of the clicked cylindrical face is compared with the
                // axis radius. A larger face radius means the outer face was clicked.
                CylindricalFace cface = face as CylindricalFace;
                XYZ rFace = cface.get_Radius(0);
                double rFaceLength = rFace.GetLength();

                //圆弧方向法线朝上
                if (arc.Normal.IsAlmostEqualTo(XYZ.BasisZ))
                {
                    // With the normal up, the arc runs counter-clockwise and the outer face counts
                    // as positive. With the normal down the result is reversed, so positive always
                    // means the right-hand side of travel, as on straight walls.
                    if (LessThan(rArc, rFaceLength))
                    {
                        isSelPositiveSideline = true;
                    }
                    else
                    {
                        isSelPositiveSideline = false;
                    }
                }
                //法线朝下
                else
                {
                    if (LessThan(rArc, rFaceLength))
                    {
                        isSelPositiveSideline = false;
                    }
                    else
                    {
                        isSelPositiveSideline = true;
                    }
                }

            }
            else
            {
                message = "无法处理的墙类型！";
                return Result.Failed;
            }

            return Result.Succeeded;
        }

        //浮点数比较
        private bool LessThan(double val1, double val2)
        {
            // A strict less-than with a tolerance of 1e-9: values that differ by less than that do
            // not count as less, so equal inputs return false.
            return val1 - val2 < -0.000000001;
        }

        //判断点在线的左侧
        private bool PointAtLineLeft(XYZ pt, XYZ ptStart, XYZ ptEnd)
        {
            // 根据端点ptStart、ptEnd的坐标计算：直线方程为：ln: a*x+b*y+c=0
            double a = ptEnd.Y - ptStart.Y;
            double b = ptStart.X - ptEnd.X;

            double c = ptEnd.X * ptStart.Y - ptStart.X * ptEnd.Y;

            // 使用求出的直线方程，计算出被测试的点为求出的直线的左侧还是右侧
            double b_Exp = a * pt.X + b * pt.Y + c;
            if (b_Exp < 0)
            {
                return true;
            }
            return false;
        }

        //确定用户选取位置是靠近wallAxis的哪个端点
        private bool NearByWallStart(XYZ ptPick, XYZ wallAxisStart, XYZ wallAxisEnd)
        {
            // Equal or nearly equal distances return false, so a click at the middle counts as
            // nearer the end.
            double distS = ptPick.DistanceTo(wallAxisStart);
            double distE = ptPick.DistanceTo(wallAxisEnd);
            if (LessThan(distS, distE))
            {
                return true;
            }
            return false;
        }

        //垂直镜像
        private bool VerticalMirror(FamilyInstance instance, bool nearByStart, Curve wallAxis)
        {
            // Returns true when the instance's HandOrientation differs from the wanted hand
            // direction, meaning a hand flip is needed. A null instance or a wall curve of any
            // other type returns false.
            if (instance == null)
            {
                return false;
            }

            // 强迫生成 instance 的几何信息
            UpdateModel(m_uiDoc, false);

            //instance的当前朝外方向
            XYZ curValue = null;

            if (wallAxis.GetType() == typeof(Line))
            {
                if (nearByStart)
                {
                    // On straight walls the wanted hand runs along the axis toward the end when
                    // nearByStart is true, and toward the start otherwise.
                    curValue = (wallAxis.get_EndPoint(1) - wallAxis.get_EndPoint(0)).Normalize();
                }
                else
                {
                    curValue = (wallAxis.get_EndPoint(0) - wallAxis.get_EndPoint(1)).Normalize();
                }
            }
            else if (wallAxis.GetType() == typeof(Arc))
            {
                Arc arc = wallAxis as Arc;

                // On arc walls the wanted hand is the tangent at the instance: the radial
                // direction turned a quarter turn, with the sign chosen by nearByStart and by the
                // arc normal.
                XYZ ptLocation = ((instance.Location as LocationPoint).Point);
                XYZ center = arc.Center;
                XYZ ptVecNoraml = (ptLocation - center).Normalize();
                //圆弧的方向法线朝上（根据右手螺旋原则即可判断）
                if (arc.Normal.IsAlmostEqualTo(XYZ.BasisZ))
                {
                    if (nearByStart)
                    {
                        curValue = this.RotateTo(ptVecNoraml, Math.PI / 2, XYZ.BasisZ);
                    }
                    else
                    {
                        curValue = this.RotateTo(ptVecNoraml, -Math.PI / 2, XYZ.BasisZ);
                    }

                }
                else
                {
                    if (nearByStart)
                    {
                        curValue = this.RotateTo(ptVecNoraml, -Math.PI / 2, XYZ.BasisZ);
                    }
                    else
                    {
                        curValue = this.RotateTo(ptVecNoraml, Math.PI / 2, XYZ.BasisZ);
                    }
                }
            }
            else
            {
                return false;
            }

            //现状方向和需要转向方向比较
            if (curValue.IsAlmostEqualTo(instance.HandOrientation))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        //水平镜像
        private bool HorizontalMirror(FamilyInstance instance, bool isSelPositiveSideline, Curve wallAxis)
        {
            // Returns true when FacingOrientation differs from the wanted facing. The wanted
            // facing always points toward the side the user clicked, following
            // SelectWallSideline's side rule.
            if (instance == null)
            {
                return false;
            }

            // 强迫生成 instance 的几何信息
            UpdateModel(m_uiDoc, false);


            XYZ curValue = null;
            if (wallAxis.GetType() == typeof(Line))
            {
                XYZ vecNoraml = (wallAxis.get_EndPoint(1) - wallAxis.get_EndPoint(0)).Normalize();
                if (isSelPositiveSideline)
                {
                    // The positive side is the right of the axis, which is the axis direction
                    // turned -90 degrees about Z. The negative side uses +90 degrees.
                    curValue = this.RotateTo(vecNoraml, -Math.PI / 2, XYZ.BasisZ);
                }
                else
                {
                    curValue = this.RotateTo(vecNoraml, Math.PI / 2, XYZ.BasisZ);
                }
            }
            else if (wallAxis.GetType() == typeof(Arc))
            {
                Arc arc = wallAxis as Arc;

                XYZ ptLocation = ((instance.Location as LocationPoint).Point);
                XYZ center = arc.Center;
                XYZ ptVecNoraml = (ptLocation - center).Normalize();

                //圆弧的方向法线朝上（根据右手螺旋原则即可判断）
                if (arc.Normal.IsAlmostEqualTo(XYZ.BasisZ))
                {
                    //用户选择正面时，直接使用垂线
                    if (isSelPositiveSideline)
                    {
                        // On arcs the wanted facing is radial: outward for the outer face of an
                        // upward-normal arc, and reversed when the normal points down.
                        curValue = ptVecNoraml;
                    }
                    else
                    {
                        curValue = -ptVecNoraml;
                    }
                }
                else
                {
                    if (isSelPositiveSideline)
                    {
                        curValue = -ptVecNoraml;
                    }
                    else
                    {
                        curValue = ptVecNoraml;
                    }
                }
            }
            else
            {
                return false;
            }

            //现状方向和需要转向方向比较
            if (curValue.IsAlmostEqualTo(instance.FacingOrientation))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        //设置门窗旋转180度
        private FamilyInstance SetHandOrientation(FamilyInstance instance, bool axisIsArc)
        {
            // Flips the hand sides by mirroring across a plane through the instance's location
            // point. The returned instance should replace the input from then on.
            if (instance == null)
            {
                return null;
            }

            // 强迫生成 instance 的几何信息
            UpdateModel(m_uiDoc, false);

            Plane plane = null;
            // For arc walls the plane's normal is the current hand direction. For straight walls
            // it is the facing turned a quarter turn about Z, which is the hand direction up to
            // sign.
            if (axisIsArc)
            {
                XYZ ptTemp = (instance.Location as LocationPoint).Point;
                plane = new Plane(instance.HandOrientation, ptTemp);
            }
            else
            {
                plane = GetReferencePlaneWithInstance(instance, Math.PI / 2);
            }

            return MirrorOperater.MirrorParasiticElement(m_doc, instance, plane, false);
        }

        /// <summary>
        /// Mirrors across a plane through the location point whose normal is the facing direction,
        /// which reverses the facing and keeps the hand.
        /// </summary>
        private FamilyInstance SetFacingOrientation(FamilyInstance instance, bool axisIsArc)
        {
            if (instance == null)
            {
                return null;
            }

            // 强迫生成 instance 的几何信息
            UpdateModel(m_uiDoc, false);


            //获取平移变换镜像平面
            Plane plane = null;
            if (axisIsArc)
            {
                XYZ ptTemp = (instance.Location as LocationPoint).Point;
                plane = new Plane(instance.FacingOrientation, ptTemp);
            }
            else
            {
                plane = GetReferencePlaneWithInstance(instance, 0);
            }

            return MirrorOperater.MirrorParasiticElement(m_doc, instance, plane, false);
        }

        //获取变换镜像平面
        private Plane GetReferencePlaneWithInstance(FamilyInstance instance, double rotateAngle)
        {
            // Returns null when the instance has no facing or is not placed by a point. Otherwise
            // the plane passes through the location point, with a normal equal to the facing
            // turned rotateAngle about Z.
            Plane plane = null;
            XYZ orientation = instance.FacingOrientation;
            if (orientation == null)
            {
                return plane;
            }

            //instance点定位的
            LocationPoint locPt = instance.Location as LocationPoint;
            if (locPt == null)
            {
                return plane;
            }

            //instance定位点
            XYZ pt = locPt.Point;

            //instance朝外方向
            XYZ normalFacing = RotateTo(orientation, rotateAngle, XYZ.BasisZ);

            //获取平面
            plane = new Plane(normalFacing, pt);

            return plane;
        }
        //旋转
        private XYZ RotateTo(XYZ vector, double angle, XYZ axis)
        {
            // The rotation axis passes through the origin, so the result is the same whether the
            // input is read as a point or as a vector. Example: (1,0,0) turned by PI/2 about Z
            // gives (0,1,0).
            Transform transform = Transform.get_Rotation(new XYZ(), axis, angle);
            return TransformPoint(vector, transform);
        }
        private XYZ TransformPoint(XYZ point, Transform transform)
        {
            // Does what Transform.OfPoint does, written out: each basis vector is scaled by its
            // coordinate, and the origin is added.
            double x = point.X;
            double y = point.Y;
            double z = point.Z;
            XYZ basisX = transform.get_Basis(0);
            XYZ basisY = transform.get_Basis(1);
            XYZ basisZ = transform.get_Basis(2);
            XYZ origin = transform.Origin;
            double x_new = x * basisX.X + y * basisY.X + z * basisZ.X + origin.X;
            double y_new = x * basisX.Y + y * basisY.Y + z * basisZ.Y + origin.Y;
            double z_new = x * basisX.Z + y * basisY.Z + z * basisZ.Z + origin.Z;
            return new XYZ(x_new, y_new, z_new);
        }

        //强迫生成活动视图的几何内容
        private void UpdateModel(UIDocument uiDoc, bool autoJoin)
        {
            // 强迫生成活动视图的几何内容
            uiDoc.Document.Regenerate();
            if (autoJoin)
            {
                // 将生成的构件合并到建筑模型中
                uiDoc.Document.AutoJoinElements();
            }
            // 刷新界面
            uiDoc.RefreshActiveView();
        }

        //用户判断是否靠近轴线的起点
        private Result IsNearbyWallStartByUser(Curve wallAxis, double wallThickness, bool isSelPositiveSideline, ref bool nearbyStart)
        {
            // Draws two temporary arrows as detail curves in the active view, beside the wall
            // middle on the clicked side, and asks the user to pick one. One arrow points toward
            // the axis start and the other toward the axis end.
            XYZ wAcenter = null;
            XYZ wAcenter2 = null;
            XYZ normal = null;
            // Arrows sit 500 mm beyond the wall face. Each shaft runs from 500 mm to 1500 mm out
            // from the centre point, and each head stroke is 500 mm long.
            double offsetVal = AssistFunc.mmToFeet(500);
            double grapVal = AssistFunc.mmToFeet(1500);
            XYZ ptStart = wallAxis.get_EndPoint(0);
            XYZ ptEnd = wallAxis.get_EndPoint(1);
            if (wallAxis.GetType() == typeof(Line))
            {
                XYZ vecTemp = ptEnd - ptStart;
                wAcenter = ptStart + vecTemp / 2;
                vecTemp = vecTemp.Normalize();
                // On straight walls wAcenter2 points toward the start and normal points toward the
                // end, and the centre is moved sideways to the clicked side.
                wAcenter2 = -vecTemp;
                normal = vecTemp;

                XYZ ptTempAdjust = null;
                if (isSelPositiveSideline)
                {
                    ptTempAdjust = RotateTo(vecTemp, -Math.PI / 2, XYZ.BasisZ) * (wallThickness / 2 + offsetVal);
                }
                else
                {
                    ptTempAdjust = RotateTo(vecTemp, Math.PI / 2, XYZ.BasisZ) * (wallThickness / 2 + offsetVal);
                }
                wAcenter += ptTempAdjust;
            }
            else if (wallAxis.GetType() == typeof(Arc))
            {
                Arc arc = wallAxis as Arc;
                //圆心
                XYZ ptArcCenter = arc.Center;

                //线弧中点
                wAcenter = CalculatMidPoint(ptStart, ptEnd, ptArcCenter, arc.Normal);

                // The arrows sit at the arc's midpoint, moved out from the centre by half the
                // thickness plus 500 mm for the positive side, or in by the same amount for the
                // other side.
                XYZ vecTemp = (wAcenter - ptArcCenter).Normalize();

                if (isSelPositiveSideline)
                {
                    wAcenter = ptArcCenter + vecTemp * (arc.Radius + wallThickness / 2 + offsetVal);
                }
                else
                {
                    wAcenter = ptArcCenter + vecTemp * (arc.Radius - wallThickness / 2 - offsetVal);
                }

                //法线朝上
                if (arc.Normal.IsAlmostEqualTo(XYZ.BasisZ))
                {
                    // With the normal up, turning the radial vector by -90 degrees gives the
                    // tangent pointing back toward the start, so the arrows keep the same meaning
                    // as on straight walls.
                    wAcenter2 = RotateTo(vecTemp, -Math.PI / 2, XYZ.BasisZ);
                    normal = -wAcenter2;
                }
                else
                {
                    wAcenter2 = RotateTo(vecTemp, Math.PI / 2, XYZ.BasisZ);
                    normal = -wAcenter2;
                }
            }
            else
            {
                return Result.Failed;
            }


            //启动更改数据库事务
            Transaction trans = new Transaction(m_doc, "temp");
            // The arrows are created, picked and deleted in one transaction. On a cancel or a
            // foreign pick it is rolled back, so the arrows never remain in the model.
            trans.Start();
            List<Element> eles = new List<Element>();
            #region 绘制模型           

            XYZ start1 = wAcenter + wAcenter2 * offsetVal;
            XYZ end1 = wAcenter + wAcenter2 * grapVal;
            Line lineTemp = Line.get_Bound(start1, end1);
            DetailCurve curve1 = m_doc.Create.NewDetailCurve(m_doc.ActiveView, lineTemp);
            eles.Add(curve1);
            XYZ vecTemp1 = RotateTo(wAcenter2, 2.617993877991494, XYZ.BasisZ);

            Line lineTemp2 = Line.get_Bound(end1, (end1) + vecTemp1 * offsetVal);
            DetailCurve curve2 = m_doc.Create.NewDetailCurve(m_doc.ActiveView, lineTemp2);
            eles.Add(curve2);

            XYZ vecTemp2 = RotateTo(wAcenter2, -2.617993877991494, XYZ.BasisZ);
            Line line2 = Line.get_Bound(end1, (end1) + vecTemp2 * offsetVal);
            DetailCurve curve3 = m_doc.Create.NewDetailCurve(m_doc.ActiveView, line2);
            eles.Add(curve3);

            XYZ start2 = wAcenter + normal * offsetVal;
            XYZ end2 = wAcenter + normal * grapVal;
            Line lineTemp3 = Line.get_Bound(start2, end2);
            DetailCurve curve4 = m_doc.Create.NewDetailCurve(m_doc.ActiveView, lineTemp3);
            eles.Add(curve4);
            XYZ vecTemp3 = RotateTo(normal, 2.617993877991494, XYZ.BasisZ);

            Line lineTemp4 = Line.get_Bound(end2, end2 + vecTemp3 * offsetVal);
            DetailCurve curve5 = m_doc.Create.NewDetailCurve(m_doc.ActiveView, lineTemp4);
            eles.Add(curve5);

            XYZ vecTemp4 = RotateTo(normal, -2.617993877991494, XYZ.BasisZ);
            Line lineTemp5 = Line.get_Bound(end2, end2 + vecTemp4 * offsetVal);
            DetailCurve curve6 = m_doc.Create.NewDetailCurve(m_doc.ActiveView, lineTemp5);
            eles.Add(curve6);
            #endregion
            Reference r = null;
            try
            {
                // DetailCurveFilter limits the pick to detail curves. A cancel or any other pick
                // error returns Cancelled.
                r = m_uiDoc.Selection.PickObject(ObjectType.Element, new DetailCurveFilter(), "选择开门方向提示箭头");
            }
            catch (Exception)
            {
                trans.RollBack();
                return Result.Cancelled;
            }

            Element ele = m_doc.GetElement(r);

            // Any of the three curves of the start-pointing arrow sets nearbyStart to true, and
            // any of the end-pointing arrow sets it to false. Any other detail curve gives Failed.
            if (ele.Id.IntegerValue == curve1.Id.IntegerValue
                || ele.Id.IntegerValue == curve2.Id.IntegerValue
                || ele.Id.IntegerValue == curve3.Id.IntegerValue)
            {
                nearbyStart = true;
            }
            else if (ele.Id.IntegerValue == curve4.Id.IntegerValue
                 || ele.Id.IntegerValue == curve5.Id.IntegerValue
                 || ele.Id.IntegerValue == curve6.Id.IntegerValue)
            {
                nearbyStart = false;
            }
            else
            {
                trans.RollBack();
                return Result.Failed;
            }

            //删除临时创建的模型线
            m_doc.Delete(curve1);
            m_doc.Delete(curve4);
            m_doc.Delete(curve2);
            m_doc.Delete(curve3);
            m_doc.Delete(curve5);
            m_doc.Delete(curve6);


            trans.Commit();
            return Result.Succeeded;
        }
        private TextNote DrawText(XYZ position, string textString)
        {
            // Adds a text note in the active view, centred and bottom-aligned on the position,
            // reading along X. It needs an open transaction.
            return m_doc.Create.NewTextNote(m_doc.ActiveView, position, XYZ.BasisX, XYZ.BasisZ, 1, TextAlignFlags.TEF_ALIGN_CENTER | TextAlignFlags.TEF_ALIGN_BOTTOM, textString);

        }

        /// <summary>
        /// With a downward normal the ends are swapped, so the sweep is always measured
        /// counter-clockwise in XY from the start to the end.
        /// </summary>
        private XYZ CalculatMidPoint(XYZ ptStart, XYZ ptEnd, XYZ ptCenter, XYZ normal)
        {
            //place the start point closer to XAxis on the XY Plane
            if (normal.Z < 0)
            {
                XYZ ptTemp = ptStart;
                ptStart = ptEnd;
                ptEnd = ptTemp;
            }

            XYZ startvec = ptStart - ptCenter;
            double radius = startvec.GetLength();
            startvec = startvec.Normalize();

            // Angles are taken from the X axis. If the start angle exceeds the end angle, the
            // start is moved back one full turn. Example: start 350° and end 10° make the start
            // -10°, half sweep 10°, and the midpoint at 0°.
            double start = XYZ.BasisX.AngleOnPlaneTo(ptStart - ptCenter, XYZ.BasisZ);
            double end = XYZ.BasisX.AngleOnPlaneTo(ptEnd - ptCenter, XYZ.BasisZ);
            if (start > end)
            {
                start -= 2 * Math.PI;
            }
            double angle = (end - start) / 2;
            XYZ vec = RotateTo(startvec, angle, XYZ.BasisZ).Normalize();
            return ptCenter + vec * radius;
        }


        internal void DoInsertTag(FamilyInstance familyInstance)
        {
            // Marks and tags only doors and windows. Any other category, a null instance, or an
            // empty SecondTagString leaves the element untouched.
            if (!AddTag)
            {
                return;
            }
            // Any failure is swallowed here. A mark already committed stays on the element even
            // when the tag step fails.
            try
            {
                if (familyInstance != null)
                {
                    if (familyInstance.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Doors)
                    {
                        // Default numbering takes the type's DOOR_HEIGHT and DOOR_WIDTH in
                        // millimetres, divides by 100, rounds, pads each to two digits, and
                        // appends width then height. Example: width 900 and height 2100 give
                        // FirstTagString + "0921". Math.Round rounds halves to even, so 850 gives
                        // 8.
                        if (m_SecondTagString == "<默认编号>")
                        {

                            //获取序号
                            Transaction TransactionMarkDoor = new Transaction(m_doc, "TAG");
                            // Opens its own transaction, so this method must only be called while
                            // no other transaction is open.
                            TransactionMarkDoor.Start();
                            FamilySymbol fs = familyInstance.Symbol;
                            double wide = Math.Round(AssistFunc.feetToMM(fs.get_Parameter(BuiltInParameter.DOOR_HEIGHT).AsDouble()) / 100, 0);
                            double high = Math.Round(AssistFunc.feetToMM(fs.get_Parameter(BuiltInParameter.DOOR_WIDTH).AsDouble()) / 100, 0);
                            Parameter para = familyInstance.get_Parameter(BuiltInParameter.ALL_MODEL_MARK);
                            string wstr = wide.ToString();
                            if (wstr.Length < 2)
                            {
                                wstr = "0" + wstr;
                            }
                            string hstr = high.ToString();
                            if (hstr.Length < 2)
                            {
                                hstr = "0" + hstr;
                            }
                            para.Set(m_FirstTagString + hstr.ToString() + wstr.ToString());
                            TransactionMarkDoor.Commit();
                            // The tag is placed after the mark is committed, so it can show the
                            // new mark.
                            ImpDoorWinTagInsert.Do(m_uiDoc, familyInstance, m_TagFamilysymbol.Id);
                        }
                        else if (m_SecondTagString != "")
                        {
                            Transaction TransactionMarkDoor = new Transaction(m_doc, "TAG");
                            TransactionMarkDoor.Start();
                            Parameter para = familyInstance.get_Parameter(BuiltInParameter.ALL_MODEL_MARK);
                            // The fixed mark is the plain concatenation of the two strings, with
                            // no separator added.
                            para.Set(m_FirstTagString + m_SecondTagString);
                            TransactionMarkDoor.Commit();
                            ImpDoorWinTagInsert.Do(m_uiDoc, familyInstance, m_TagFamilysymbol.Id);
                        }
                    }
                    else if (familyInstance.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Windows)
                    {
                        // Windows use the same size code, read from the DOOR_HEIGHT and DOOR_WIDTH
                        // built-in parameters of the window type.
                        if (m_SecondTagString == "<默认编号>")
                        {

                            Transaction TransactionMarkWin = new Transaction(m_doc, "TAG");
                            TransactionMarkWin.Start();
                            FamilySymbol fs = familyInstance.Symbol;
                            double wide = Math.Round(AssistFunc.feetToMM(fs.get_Parameter(BuiltInParameter.DOOR_HEIGHT).AsDouble()) / 100, 0);
                            double high = Math.Round(AssistFunc.feetToMM(fs.get_Parameter(BuiltInParameter.DOOR_WIDTH).AsDouble()) / 100, 0);
                            Parameter para = familyInstance.get_Parameter(BuiltInParameter.ALL_MODEL_MARK);
                            string wstr = wide.ToString();
                            if (wstr.Length < 2)
                            {
                                wstr = "0" + wstr;
                            }
                            string hstr = high.ToString();
                            if (hstr.Length < 2)
                            {
                                hstr = "0" + hstr;
                            }
                            para.Set(m_FirstTagString + hstr.ToString() + wstr.ToString());
                            TransactionMarkWin.Commit();
                            ImpDoorWinTagInsert.Do(m_uiDoc, familyInstance, m_TagFamilysymbol.Id);
                        }
                        else if (m_SecondTagString != "")
                        {
                            Transaction TransactionMarkWin = new Transaction(m_doc, "TAG");
                            TransactionMarkWin.Start();
                            Parameter para = familyInstance.get_Parameter(BuiltInParameter.ALL_MODEL_MARK);
                            // The same fixed mark as for doors. Several instances inserted in one
                            // run all receive the identical mark.
                            para.Set(m_FirstTagString + m_SecondTagString);
                            TransactionMarkWin.Commit();
                            ImpDoorWinTagInsert.Do(m_uiDoc, familyInstance, m_TagFamilysymbol.Id);
                        }
                    }
                }
            }
            catch { }
        }
    }
}

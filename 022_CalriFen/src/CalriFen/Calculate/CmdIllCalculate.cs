/*
 * Runs a Revit command that gathers MEP spaces into a lighting-calculation dialog, one table row
 * per space. A modal dialog is shown repeatedly; each time it closes with OK, its result type
 * picks a selection mode: one picked space, several picked spaces, or every bounded space in the
 * model. Each chosen space is then read for workplane height, reflectances, room height, area,
 * number, name, perimeters and window area. These values are written into the dialog's active row.
 * Picking happens while the dialog is closed, and the same dialog instance is reopened so rows
 * already added stay in place.
 */
namespace CalriFen.Calculate
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.UI.Selection;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB.Architecture;
    using Autodesk.Revit.DB.Mechanical;
    using global::Assist;
    using SpaceFilter = global::Assist.SpaceFilter;
    using CalriFen.Task;
    using WelviVio.Revit.Electric;

    /// <summary>
    /// 自动照明计算类
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdIllCalculate : HYCommandManual
    {        
        /// <summary>
        /// Always reports success, because ShowMainDlg catches its own exceptions and shows them in
        /// a message box instead of letting them reach Revit.
        /// </summary>
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            ShowMainDlg();
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// Created on first display and kept for the life of this command object, so the row data
        /// collected in earlier rounds survives each close-and-reopen cycle.
        /// </summary>
        private DlgIllCalMain m_dlgIllCal = null;

        private void ShowMainDlg()
        {
            try
            {
                if (m_dlgIllCal == null)
                {
                    m_dlgIllCal = new DlgIllCalMain(m_uiApp);
                }

                // Closing the modal dialog is what frees the view for picking; the dialog records
                // in m_nDlgRstType which kind of selection the user asked for.
                System.Windows.Forms.DialogResult dresult = m_dlgIllCal.ShowDialog();
                if (dresult == System.Windows.Forms.DialogResult.OK)
                {
                    // Only result types 0, 2 and 3 start a selection; any other value with OK
                    // simply reopens the dialog.
                    if (m_dlgIllCal.m_nDlgRstType == 0)
                    {
                        //选取空间
                        Space curNewSpace = SelectRoom();
                        if (curNewSpace != null)
                        {
                            AddSpaceToDlg(curNewSpace);
                        }
                    }
                    else if (m_dlgIllCal.m_nDlgRstType == 2)
                    {
                        //批量选取
                        List<Space> spaceArray = SelectSpaces();

                        if (spaceArray != null)
                        {
                            foreach (Space space in spaceArray)
                            {
                                AddSpaceToDlg(space);
                            }
                        }
                    }
                    else if (m_dlgIllCal.m_nDlgRstType == 3)
                    {
                        //批量选取
                        List<Space> spaceArray = SelectAllSpaces();

                        foreach (Space space in spaceArray)
                        {
                            AddSpaceToDlg(space);
                        }
                    }
                }
                else
                {
                    // Any result other than OK ends the loop, and this is the only normal way out
                    // of the command.
                    return;
                }
                // Reopens the dialog by calling itself after each round, so every round of picking
                // adds another call to the stack until the user closes with a non-OK result.
                ShowMainDlg();
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }

        #region 选取空间

        /// <summary>
        /// 选取空间
        /// </summary>
        private Space SelectRoom()
        {
            Space curSpace = null;
            try
            {
                // Pressing Esc throws OperationCanceledException, which is turned into a null
                // result that the caller skips.
                Reference curRefer = m_uiDoc.Selection.PickObject(ObjectType.Element, new SpaceFilter(), "请选择一个空间");
                if (curRefer != null)
                {
                    curSpace = m_doc.GetElement(curRefer) as Space;
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return null;
            }
            return curSpace;
        }

        /// <summary>
        /// 选取多空间
        /// </summary>
        private List<Space> SelectSpaces()
        {
            List<Space> spaceArray = new List<Space>();
            try
            {
                SpaceFilter spaceFilter = new SpaceFilter();
                // Cancelling the multi-pick discards the whole selection and returns null, not an
                // empty list.
                IList<Reference> curPickObjs = m_uiDoc.Selection.PickObjects(ObjectType.Element, spaceFilter, "请选择空间：");
                foreach (Reference curRefer in curPickObjs)
                {
                    Space curSpace = m_doc.GetElement(curRefer) as Space;
                    spaceArray.Add(curSpace);
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return null;
            }
            return spaceArray;
        }

        // 选取所有空间
        private List<Space> SelectAllSpaces()
        {
            List<Space> spaceArray = new List<Space>();
            try
            {
                // The category filter narrows the SpatialElement class query to MEP spaces,
                // excluding rooms and areas that share that class.
                ElementCategoryFilter filter = new ElementCategoryFilter(BuiltInCategory.OST_MEPSpaces);
                FilteredElementCollector collector = new FilteredElementCollector(m_doc);
                IList<Element> spaceElements = collector.OfClass(typeof(SpatialElement)).WherePasses(filter).ToElements();

                foreach (Element elem in spaceElements)
                {
                    Space space = elem as Space;
                    // Spaces for which IsHasBoundary is false are skipped, so unplaced or
                    // unenclosed spaces never reach the dialog.
                    if (space != null && space.IsHasBoundary())
                    {
                        spaceArray.Add(space);
                    }
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return null;
            }
            return spaceArray;
        }

        #endregion

        #region 空间数据

        /// <summary>
        /// 添加空间数据到dlg上
        /// </summary>
        /// <param name="space"></param>
        private void AddSpaceToDlg(Space space)
        {
            bool isExists = false;  //是否已经存在
            // A space counts as a duplicate when its element Id matches the room of an existing
            // row; rows with no room yet are ignored in the check.
            for (int i = 0; i < m_dlgIllCal.m_illCalData.arDGVData.Count; i++)
            {
                if (m_dlgIllCal.m_illCalData.arDGVData.ElementAt(i).room != null &&
                    space.Id.IntegerValue == m_dlgIllCal.m_illCalData.arDGVData.ElementAt(i).room.Id.IntegerValue)
                {
                    isExists = true;
                    break;
                }
            }

            if (!isExists)
            {
                //不存在。添加
                m_dlgIllCal.InsertNewRow();
                // Workplane height goes from feet to metres, rounded to two decimals; for example
                // 2.5 ft is 762 mm, which becomes 0.76.
                m_dlgIllCal.m_illCalData.activeDGVRowData.dGZMGD = Math.Round(space.get_Parameter(BuiltInParameter.ROOM_LIGHTING_CALC_WORKPLANE).AsDouble().feetToMM() / 1000, 2);
                try
                {
                    // Any exception here, for example when the space has no parameter with this
                    // name and get_Parameter returns null, is swallowed, and the field keeps the
                    // value the new row started with.
                    m_dlgIllCal.m_illCalData.activeDGVRowData.dYQGLMD = space.get_Parameter("照明标准").AsInteger();
                }
                catch (System.Exception)
                {
                }

                try
                {
                    m_dlgIllCal.m_illCalData.activeDGVRowData.dPJZD = space.get_Parameter("照度").AsDouble();
                }
                catch (System.Exception)
                {
                }

                FSXSData dataSB = new FSXSData();
                // Reflectance is stored as a fraction and converted to a percentage, so 0.5
                // becomes 50.
                dataSB.dValue = space.get_Parameter(BuiltInParameter.ROOM_LIGHT_WALL_OUTLET_REFLECTANCE).AsDouble() * 100;
                m_dlgIllCal.m_illCalData.activeDGVRowData.dSBFSXS = dataSB;

                FSXSData dataXB = new FSXSData();
                dataXB.dValue = space.get_Parameter(BuiltInParameter.ROOM_LIGHT_WALL_OUTLET_REFLECTANCE).AsDouble() * 100;
                m_dlgIllCal.m_illCalData.activeDGVRowData.dXBFSXS = dataXB;

                FSXSData dataDP = new FSXSData();
                dataDP.dValue = space.get_Parameter(BuiltInParameter.ROOM_LIGHT_CEILING_REFLECTANCE).AsDouble() * 100;
                m_dlgIllCal.m_illCalData.activeDGVRowData.dDPFSXS = dataDP;

                FSXSData dataDM = new FSXSData();
                dataDM.dValue = space.get_Parameter(BuiltInParameter.ROOM_LIGHT_FLOOR_REFLECTANCE).AsDouble() * 100;
                m_dlgIllCal.m_illCalData.activeDGVRowData.dDMFSXS = dataDM;

                // Room height is the space's unbounded height, from its base to its upper limit
                // level plus the limit offset, in metres. For example, 9.8425 ft becomes 3000 mm,
                // which is 3.0.
                double fjgd = space.UnboundedHeight.feetToMM() / 1000; //房间高度

                m_dlgIllCal.m_illCalData.activeDGVRowData.dFJGD = fjgd;

                // Mounting height may not exceed the room height; a preset 3.5 with a 3.0 m room
                // is lowered to 3.0.
                if (m_dlgIllCal.m_illCalData.activeDGVRowData.dAZGD > fjgd)
                {
                    m_dlgIllCal.m_illCalData.activeDGVRowData.dAZGD = fjgd;
                }

                // Square feet become square metres, and the value is rounded by formatting to two
                // decimals and parsing it back; about 107.64 ft² gives 10.00.
                string mianji = space.Area.feet2ToM2().ToString("0.00");
                m_dlgIllCal.m_illCalData.activeDGVRowData.dFJMJ = System.Convert.ToDouble(mianji);

                int nFJBH;
                // A room number that is not a plain integer, such as one with letters or an empty
                // value, leaves nFJBH at 0.
                int.TryParse(space.get_Parameter(BuiltInParameter.ROOM_NUMBER).AsString(), out nFJBH);
                m_dlgIllCal.m_illCalData.activeDGVRowData.nFJBH = nFJBH;

                m_dlgIllCal.m_illCalData.activeDGVRowData.sFJMC = space.get_Parameter(BuiltInParameter.ROOM_NAME).AsString();

                // Perimeter is converted from feet to metres and is not rounded.
                m_dlgIllCal.m_illCalData.activeDGVRowData.dPerimeter = space.Perimeter.feetToMM()/1000;

                m_dlgIllCal.m_illCalData.activeDGVRowData.dWallPerimeter = GetWallPerimeter(space).feetToMM() / 1000;

                // Passed by ref so the dCMJ assignment reaches the stored row data even if
                // DGVRowData is a value type.
                GetRoomOpeningData(space, ref m_dlgIllCal.m_illCalData.activeDGVRowData);

                // The room is set last, and it is this reference that later calls compare against
                // when they check for duplicates.
                m_dlgIllCal.m_illCalData.activeDGVRowData.room = space;
            }
            else
            {
                //已存在
                string msg = "空间" + space.Name + "已存在，不能重复添加！";
                System.Windows.Forms.MessageBox.Show(msg);
                return;
            }
        }
        /// <summary>
        /// 获取选中的空间的周长
        /// </summary>
        /// <param name="space"></param>
        private double GetWallPerimeter(Space space)
        {
            // The result is in feet; callers convert it to metres. A space without a boundary
            // returns 0.
            double perimeter = 0;
            List<ElementId> wallIdArray = new List<ElementId>();
            if (!space.IsHasBoundary())
            {
                return perimeter;
            }

            IList<IList<BoundarySegment>> arBoundSegs = GetRoomBoundarys(space);
            foreach (IList<BoundarySegment> segments in arBoundSegs)
            {
                foreach (BoundarySegment seg in segments)
                {
                    // Segments bounded by anything other than a wall, such as separation lines or
                    // columns, add nothing to this total.
                    Wall wall = seg.Element as Wall;
                    // Every segment that a wall bounds adds its length, so a wall broken into
                    // several segments (e.g. by a column) counts in full.
                    if (wall != null)
                    {
                        wallIdArray.Add(wall.Id);
                        perimeter += seg.Curve.Length;
                    }
                }
            }
            return perimeter;
        }

        private void GetRoomOpeningData(Space room, ref DGVRowData rowData)
        {
            Level hostLevel = room.Level;

            double mjSum = 0; //门窗面积之和

            List<ElementId> wallIdArray = new List<ElementId>();

            // With no boundary the method returns early and leaves dCMJ at its existing value
            // instead of setting it to 0.
            if (!room.IsHasBoundary())
            {
                return;
            }

            IList<IList<BoundarySegment>> autoBoundSegs = GetRoomBoundarys(room);

            foreach (IList<BoundarySegment> segments in autoBoundSegs)
            {
                foreach (BoundarySegment seg in segments)
                {
                    Wall wall = seg.Element as Wall;
                    // Each wall is processed once even when it bounds several segments, so its
                    // windows are not counted twice.
                    if (wall != null && !wallIdArray.Contains(wall.Id))
                    {
                        wallIdArray.Add(wall.Id);
                        if (wall != null)
                        {
                            // Only elements in the window category on the space's level are
                            // collected from each wall.
                            IList<FamilyInstance> arDoorWinOnWall = WallAssistFunc.GetWallAssoDoorWins(m_doc, wall, BuiltInCategory.OST_Windows, hostLevel);
                            if (arDoorWinOnWall != null)
                            {
                                foreach (FamilyInstance instance in arDoorWinOnWall)
                                {
                                    LocationPoint locPoint = instance.Location as LocationPoint;
                                    XYZ positivePos = GetOffsetDoorWinPosition(wall, locPoint.Point, 1);
                                    XYZ negitPos = GetOffsetDoorWinPosition(wall, locPoint.Point, -1);
                                    // A window on a wall between two spaces is counted for this
                                    // space only when a test point on one side of the wall falls
                                    // inside it.
                                    if (room.IsPointInSpace(positivePos) || room.IsPointInSpace(negitPos))
                                    {
                                        FamilySymbol curSymbol = instance.Symbol;
                                        if (curSymbol != null)
                                        {
                                            // Width and height come from the window type, not the
                                            // instance, and are converted to metres; a 1.5 m by
                                            // 1.2 m window adds 1.8 to the sum.
                                            double length = curSymbol.get_Parameter(BuiltInParameter.WINDOW_WIDTH).AsDouble().feetToMM() / 1000;
                                            double height = curSymbol.get_Parameter(BuiltInParameter.WINDOW_HEIGHT).AsDouble().feetToMM() / 1000;

                                            double mjTemp = length * height;

                                            mjSum += mjTemp;
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The total window area is rounded to two decimals; for example 3.456 becomes 3.46.
            rowData.dCMJ = Math.Round(mjSum, 2);
        }

        #endregion

        #region 空间辅助函数

        private IList<IList<BoundarySegment>> GetRoomBoundarys(Space room)
        {
            if (room == null)
            {
                return null;
            }
            // Default boundary options are used, and a null space yields null instead of an
            // exception.
            SpatialElementBoundaryOptions curOp = new SpatialElementBoundaryOptions();
            return room.GetBoundarySegments(curOp);
        }

        /// <summary>
        /// Returns a point moved off the wall's centre line to the side chosen by dir, which is 1
        /// or -1, by 1.5 times the wall thickness. For any wall curve type other than straight or
        /// arc, the origin is returned.
        /// </summary>
        private XYZ GetOffsetDoorWinPosition(Wall wall, XYZ OriPos, int dir)
        {
            XYZ offsetPostion = new XYZ();
            if (wall.GetWallCurveType() == WallCurveType.eLineWall)
            {
                XYZ wallStartPt = wall.GetStartPt();
                XYZ wallEndPt = wall.GetEndPt();
                //构件方向
                XYZ compVec = (wallEndPt - wallStartPt).Normalize();
                // Rotating the wall's start-to-end direction by 90 degrees about Z gives the
                // horizontal wall normal.
                Transform RZ90Trans = Autodesk.Revit.DB.Transform.get_Rotation(XYZ.Zero, XYZ.BasisZ, Math.PI / 2);
                compVec = RZ90Trans.OfVector(compVec);
                // The thickness is in millimetres and is converted to feet; a 200 mm wall gives a
                // 300 mm offset, which is 200 mm beyond each wall face.
                offsetPostion = OriPos + compVec * dir * (m_doc.GetWallThick(wall) * 1.5).mmToFeet();
            }
            else if (global::Assist.WallAssistFunc.GetWallCurveType(wall) == WallCurveType.eArcWall)
            {
                LocationCurve curLocCur = wall.Location as LocationCurve;
                Arc arc = curLocCur.Curve as Arc;
                if (arc == null)
                {
                    return null;
                }
                XYZ CenterPt = arc.Center;
                //构件方向
                XYZ compVec = (OriPos - CenterPt).Normalize();
                offsetPostion = OriPos + compVec * dir * (m_doc.GetWallThick(wall) * 1.5).mmToFeet();
            }
            return offsetPostion;
        }

        #endregion
    }

}

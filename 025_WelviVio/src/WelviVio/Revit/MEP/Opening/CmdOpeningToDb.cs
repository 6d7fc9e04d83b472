/*
 * Finds where MEP runs (rectangular and round ducts, pipes and cable trays) cross walls and floors
 * in the active model and its linked models, and collects one opening record per crossing. A
 * settings dialog first chooses between a standalone data file and a collaborative project, which
 * decides whether records carry a project id or are written against a chosen file. Linked models
 * are handled by shifting each run's centreline into the link's frame, intersecting it with the
 * host face, then shifting the hit point back. The collected list is finally passed to the
 * opening-detection dialog, which takes over from there.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Electrical;

using DBService;

using WelviVio.Revit.MEP.Opening.Common;


namespace WelviVio.Revit.MEP.Opening
{
    /// <summary>
    /// Manual transaction mode means Revit opens no transaction for this command, so any model
    /// change made further down must start its own.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
	[Regeneration(RegenerationOption.Manual)]
    public class CmdOpeningToDb:IExternalCommand
    {
        #region
        /// <summary>
        /// Win32 SendMessageA (the ANSI form) from user32.dll, declared for sending window messages
        /// by handle.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Static window-handle holder, shared by every instance of the command.
        /// </summary>
        public static HYTools.WindowHandle _hWndRevit;
        #endregion

        /// <summary>
        /// Returns Cancelled when the settings dialog is dismissed, the model is unsaved or no
        /// collaborative project matches it; Failed when the outer try catches an exception;
        /// Succeeded otherwise, including when the inner try catches one. Work runs in a fixed
        /// order: dialog, save check, tag clearing, MEP collection, link offsets, mode setup, the
        /// four crossing scans, then the result dialog.
        /// </summary>
        public  Result Execute(ExternalCommandData cmdData, ref string messages, ElementSet elements)
        {
            // Stays false unless the dialog returns the collaborative choice; any other
            // SynergyType value leaves the standalone path.
            bool isCentral = false;  //协同或非协同
            // Set true when the saved model lists any external link, whatever its type.
            bool isLinkedFile = false;

            // The dialog starts with the standalone choice, then ReadDlgData can replace it with
            // the settings last saved under the same key.
            Assist.DlgSynergyType dlg = new Assist.DlgSynergyType((int)Assist.DlgSynergyType.EnumSynergyType.eNoSynergy);
            dlg.ReadDlgData("OpeningDetect");
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Settings are saved only on OK, so a cancelled dialog never changes what the next
                // run restores.
                dlg.SaveDlgData("OpeningDetect");
                if (dlg.SynergyType == (int)Assist.DlgSynergyType.EnumSynergyType.eNoSynergy) isCentral = false;//非协同 否则协同
                else if (dlg.SynergyType == (int)Assist.DlgSynergyType.EnumSynergyType.eSynergy) isCentral = true;
            }
            else
            {
                // Leaving here happens before any model data is read or cleared.
                return Result.Cancelled;
            }

            try
            {
                UIApplication uiApp = cmdData.Application;
                Document db = uiApp.ActiveUIDocument.Document;
                // An empty path means the model has never been saved; the path is needed later
                // both to read its link list and as the host's key in transformOrigins.
                if (cmdData.Application.ActiveUIDocument.Document.PathName == "")
                {
                    MessageBox.Show("请先保存项目。");
                    return Result.Cancelled;
                }
             
                // Tags are cleared before the mode check, so a later cancel for a missing
                // collaborative project still leaves them cleared.
                DbOpeningBase.ClearTag(db);

                //获取所有管线
                List<Duct> ductRectList = CmdTools.FindRectDuct(db);
                // Rectangular and round ducts are collected separately because their opening sizes
                // are built differently: height and width for rectangles, one radius for circles.
                List<Duct> ductRoundList = CmdTools.FindRoundDuct(db);
                List<Pipe> pipeList = CmdTools.FindAllPipe(db);
                List<CableTray> cableTrayList = CmdTools.FindAllCableTray(db);

                //查找链接
                ModelPath modelPath = ModelPathUtils.ConvertUserVisiblePathToModelPath(db.PathName);
                // Link entries come from the saved model's path, so links added since the last
                // save may not be listed.
                List<LinkFile> linkFileList = LinkFile.GetLinkFiles(modelPath);
                // Each model's offset from the host origin, by its file: none for the host and for a
                // link that is not placed, else where its link instance is placed.
                Dictionary<string, XYZ> transformOrigins = new Dictionary<string, XYZ> { { db.PathName, new XYZ() } };
                foreach (LinkFile link in linkFileList) transformOrigins[link.FileName] = new XYZ();
                // Each placed link instance replaces the zero entry for its file with the origin
                // of its total transform; only that translation is kept. When one file is placed
                // more than once, the instance visited last sets the entry.
                foreach (Instance linkInstance in new FilteredElementCollector(db).OfClass(typeof(Instance)).OfCategory(BuiltInCategory.OST_RvtLinks))
                {
                    // The key is the link type's external file path in user-visible form, so it
                    // has to match the PathName of the document later opened for that link; a
                    // lookup that misses throws and is caught by the inner catch.
                    transformOrigins[ModelPathUtils.ConvertModelPathToUserVisiblePath(db.GetElement(linkInstance.GetTypeId()).GetExternalFileReference().GetAbsolutePath())] = linkInstance.GetTotalTransform().Origin;
                }
                // Stays empty in collaborative mode and is passed on as is to the result dialog.
                string fileName = "";
                if(linkFileList.Count > 0)
                {
                    isLinkedFile = true;
                }

                List<DbOpeningBase> dbOpeningList = new List<DbOpeningBase>();  //存放数据库基类孔洞的list
                // Stays 0 in standalone mode; every record built below carries this value.
                int proId = 0;
                if (!isCentral)//非协同
                {
                    // The data file named in the dialog is created before any scan runs, so it
                    // exists even if a scan later fails.
                    fileName = dlg.FileName;
                    XmlUtils.CreateDataFile(fileName);
                    
                }
                else//协同
                {
                    //取当前所在项目id
                    DbProject dbProject = DbProject.GetProjectByCurrentDoc(db);//根据revit里的文件名来取

                    //当前中心文件不存在对应项目,则提出警告.
                    if (dbProject == null)
                    {
                        string strPath = "";
                        // The central file path is preferred when the model is workshared;
                        // otherwise the local path is offered as the project path.
                        if (Assist.RevitVersionFuncs.GetWorksharingCentralFilename(db) != "")
                        {
                            strPath = Assist.RevitVersionFuncs.GetWorksharingCentralFilename(db);
                        }
                        else
                        {
                            strPath = db.PathName;
                        }
                        MessageBox.Show("此模型未加入任何项目。\n请以当前文件(中心文件)路径：" + strPath + "为项目路径在协同项目管理器中新建一个项目。\n(路径已复制到剪切板)");
                        // Copied to the clipboard so the user can paste it when creating the
                        // project.
                        Clipboard.SetDataObject(strPath);
                        return Result.Cancelled;
                    }

                    // From here every record is tied to this project id.
                    proId = dbProject.Id;
                }

                // An exception from here on shows its message and returns Succeeded without
                // opening the result dialog, so records collected so far are discarded.
                try
                {
                    //当前项目的每个方风管
                    #region 每个方风管开洞
                    foreach (Duct duct in ductRectList)
                    {
                        // Host walls are searched with the host's zero offset; walls from each
                        // link are then appended, so one list can hold walls from several
                        // documents.
                        List<Wall> wallLinkList = CmdTools.FindDuctWallLink(duct, db, transformOrigins[db.PathName]);
                        foreach (LinkFile link in linkFileList)
                        {
                            // Every listed link is opened for every rectangular duct, whatever its
                            // FlieType, and again for the floor search below.
                            Document examDoc = uiApp.Application.OpenDocumentFile(link.FileName);
                            wallLinkList.AddRange(CmdTools.FindDuctWallLink(duct, examDoc, transformOrigins[examDoc.PathName]));
                        }
                        foreach (Wall wall in wallLinkList)
                        {
                            // The offset comes from the document that owns the wall, so host walls
                            // get zero and linked walls get their link's placement.
                            XYZ transformOrigin = transformOrigins[wall.Document.PathName];
                            // Curtain and stacked walls are skipped and never produce a record.
                            if ((wall.WallType.Kind != WallKind.Curtain) && (wall.WallType.Kind != WallKind.Stacked))
                            {
                                Face wallFace = CmdTools.GetWallFace(wall);
                                Line rectductLine = CmdTools.GetDuctLine(duct);
                                // Example: a duct from (10,0,3) to (20,0,3) checked against a link
                                // placed at (5,0,0) becomes (5,0,3)-(15,0,3) in the link's frame;
                                // a hit at (8,0,3) there is stored as (13,0,3).
                                Line rectductLine2 = Line.get_Bound(rectductLine.get_EndPoint(0) - transformOrigin, rectductLine.get_EndPoint(1) - transformOrigin);
                                // A null result means the centreline does not reach this wall
                                // face, so no record is made.
                                XYZ ductInterWallPt = CmdTools.LineIntersectFace(wallFace, rectductLine2);
                                if (ductInterWallPt != null)
                                {
                                    ductInterWallPt = ductInterWallPt + transformOrigin;
                                    double ductWidth = CmdTools.GetDuctWidth(duct);
                                    double ductHeight = CmdTools.GetDuctHeight(duct);
                                    // Height is passed first and width second.
                                    SectionParameter sec = new SectionParameter(ductHeight, ductWidth);
                                    // The margins are read for an architectural wall before the
                                    // wall's own type is decided, so structural walls get the same
                                    // margins here.
                                    RectOutSize rectAdd = XmlUtils.GetRectOutSize(CutType.eDuct, HostType.eArchWall);
                                    BoxParameter boxAdd = new BoxParameter(rectAdd.Top, rectAdd.Bottom, rectAdd.Left, rectAdd.Right);

                                    DbWallToBeOpened wallToBeOpenedDb = null;
                                    HostType hostType;
                                    // Any nonzero value of the structural flag gives a structural
                                    // host.
                                    if (wall.get_Parameter(BuiltInParameter.WALL_STRUCTURAL_SIGNIFICANT).AsInteger() == 0)  //0为建筑墙，否则为结构墙
                                    {
                                        hostType = HostType.eArchWall;
                                    }
                                    else
                                    {
                                        hostType = HostType.eStruWall;
                                    }
                                    // The stored wall id is the id inside the wall's own document,
                                    // so for a linked wall it refers to the link model, not the
                                    // host.
                                    wallToBeOpenedDb = new DbWallToBeOpened(
                                        proId,
                                        ductInterWallPt,
                                        wall.Id.IntegerValue,
                                        sec,
                                        boxAdd,
                                        CutType.eDuct,
                                        hostType,
                                        wall.Level.Name
                                    );
                                    // One record is added for each wall crossing; nothing here
                                    // checks for duplicates.
                                    dbOpeningList.Add(wallToBeOpenedDb);
                                }
                            }
                        }

                        //查找水平底面
                        List<Floor> floorLinkList = CmdTools.FindDuctFloorLink(duct, db, transformOrigins[db.PathName]);
                        // Floor links are opened without any FlieType filter, just as in the wall
                        // search above.
                        foreach (LinkFile link in linkFileList)
                        {
                            Document examDoc = uiApp.Application.OpenDocumentFile(link.FileName);
                            floorLinkList.AddRange(CmdTools.FindDuctFloorLink(duct, examDoc, transformOrigins[examDoc.PathName]));
                        }
                        foreach (Floor floor in floorLinkList)
                        {
                            XYZ transformOrigin = transformOrigins[floor.Document.PathName];
                            // The face comes from the floor in its own document's frame, which is
                            // why the line is shifted before the test.
                            Face floorFace = CmdTools.FindFloorFace(floor);
                            Line ductLine = CmdTools.GetDuctLine(duct);
                            // Each floor check uses the duct centreline shifted by transformOrigin
                            // into the frame of the model the floor comes from. The hit point is
                            // shifted back before it is stored, so stored points stay in the
                            // active model's coordinates.
                            Line ductLine2 = Line.get_Bound(ductLine.get_EndPoint(0) - transformOrigin, ductLine.get_EndPoint(1) - transformOrigin);
                            XYZ ductInterFloorPt = CmdTools.LineIntersectFace(floorFace, ductLine2);
                            if (ductInterFloorPt != null)
                            {
                                ductInterFloorPt = ductInterFloorPt + transformOrigin;
                                double ductWidth = CmdTools.GetDuctWidth(duct);
                                double ductHeight = CmdTools.GetDuctHeight(duct);
                                // The floor opening keeps the duct's height-then-width order, the
                                // same as the wall opening.
                                SectionParameter floorSec = new SectionParameter(ductHeight, ductWidth);
                                // Floor margins are read separately from wall margins, so the two
                                // hosts can have different clearances.
                                RectOutSize rectAdd = XmlUtils.GetRectOutSize(CutType.eDuct, HostType.eFloor);
                                BoxParameter boxAdd = new BoxParameter(rectAdd.Top, rectAdd.Bottom, rectAdd.Left, rectAdd.Right);

                                DbFloorToBeOpened floorToBeOpenedDb = new DbFloorToBeOpened(
                                proId,
                                ductInterFloorPt,
                                floor.Id.IntegerValue,
                                floorSec,
                                boxAdd,
                                CutType.eDuct,
                                HostType.eFloor,
                                floor.Level.Name                        );
                                // The level name is taken from the floor's own level in its
                                // document.
                                dbOpeningList.Add(floorToBeOpenedDb);
                            }
                        }
                    }
                    #endregion

                    //当前项目每个圆风管
                    #region 每个圆风管开洞
                    foreach (Duct duct in ductRoundList)
                    {
                        // For round ducts, only links whose FlieType is RevitLink are opened for
                        // the wall search.
                        List<Wall> wallLinkList = CmdTools.FindDuctWallLink(duct, db, transformOrigins[db.PathName]);
                        foreach (LinkFile link in linkFileList)
                        {
                            if (link.FlieType == ExternalFileReferenceType.RevitLink)
                            {
                                Document examDoc = uiApp.Application.OpenDocumentFile(link.FileName);
                                wallLinkList.AddRange(CmdTools.FindDuctWallLink(duct, examDoc, transformOrigins[examDoc.PathName]));
                            }
                        }
                        foreach (Wall wall in wallLinkList)
                        {
                            XYZ transformOrigin = transformOrigins[wall.Document.PathName];
                            if ((wall.WallType.Kind != WallKind.Curtain) && (wall.WallType.Kind != WallKind.Stacked))
                            {
                                Face wallFace = CmdTools.GetWallFace(wall);
                                Line ductLine = CmdTools.GetDuctLine(duct);
                                // The shift works as in the rectangular case: subtract the link
                                // origin, intersect, then add it back.
                                Line ductLine2 = Line.get_Bound(ductLine.get_EndPoint(0) - transformOrigin, ductLine.get_EndPoint(1) - transformOrigin);
                                XYZ ductInterWallPt = CmdTools.LineIntersectFace(wallFace, ductLine2);
                                if (ductInterWallPt != null)
                                {
                                    ductInterWallPt = ductInterWallPt + transformOrigin;
                                    double ductSpec = CmdTools.GetDuctSpec(duct);
                                    // The one-argument section takes half of the duct size; for
                                    // example a size of 0.5 gives 0.25.
                                    SectionParameter wallSec = new SectionParameter(ductSpec / 2);
                                    // One circular margin is read for an architectural wall and
                                    // used for every wall type.
                                    double roundAdd = XmlUtils.GetCircleOutSize(CutType.eDuct, HostType.eArchWall);
                                    // The one-argument box applies a single margin around the
                                    // circle, unlike the four-sided box used for rectangles.
                                    BoxParameter circleAdd = new BoxParameter(roundAdd);

                                    DbWallToBeOpened wallToBeOpenedDb = null;
                                    HostType hostType;
                                    if (wall.get_Parameter(BuiltInParameter.WALL_STRUCTURAL_SIGNIFICANT).AsInteger() == 0)  //0为建筑墙，否则为结构墙
                                    {
                                        hostType = HostType.eArchWall;
                                    }
                                    else
                                    {
                                        hostType = HostType.eStruWall;
                                    }
                                    wallToBeOpenedDb = new DbWallToBeOpened(
                                        proId,
                                        ductInterWallPt,
                                        wall.Id.IntegerValue,
                                        wallSec,
                                        circleAdd,
                                        CutType.eDuct,
                                        hostType,
                                        wall.Level.Name
                                    );
                                    dbOpeningList.Add(wallToBeOpenedDb);

                                }
                            }
                        }

                        //查找水平底面
                        List<Floor> floorLinkList = CmdTools.FindDuctFloorLink(duct, db, transformOrigins[db.PathName]);
                        // For round-duct floors, every listed link is opened with no FlieType
                        // filter.
                        foreach (LinkFile link in linkFileList)
                        {
                            Document examDoc = uiApp.Application.OpenDocumentFile(link.FileName);
                            floorLinkList.AddRange(CmdTools.FindDuctFloorLink(duct, examDoc, transformOrigins[examDoc.PathName]));
                        }
                        foreach (Floor floor in floorLinkList)
                        {
                            XYZ transformOrigin = transformOrigins[floor.Document.PathName];
                            {
                                Face floorFace = CmdTools.FindFloorFace(floor);
                                Line ductLine = CmdTools.GetDuctLine(duct);
                                Line ductLine2 = Line.get_Bound(ductLine.get_EndPoint(0) - transformOrigin, ductLine.get_EndPoint(1) - transformOrigin);
                                XYZ ductInterFloorPt = CmdTools.LineIntersectFace(floorFace, ductLine2);
                                if (ductInterFloorPt != null)
                                {
                                    ductInterFloorPt = ductInterFloorPt + transformOrigin;
                                    double ductSpec = CmdTools.GetDuctSpec(duct);
                                    // The floor section again uses half the duct size as its one
                                    // argument.
                                    SectionParameter floorSec = new SectionParameter(ductSpec / 2);
                                    double roundAdd = XmlUtils.GetCircleOutSize(CutType.eDuct, HostType.eFloor);
                                    BoxParameter circleAdd = new BoxParameter(roundAdd);
                                    DbFloorToBeOpened floorToBeOpenedDb = new DbFloorToBeOpened(
                                    proId,
                                    ductInterFloorPt,
                                    floor.Id.IntegerValue,
                                    floorSec,
                                    circleAdd,
                                    CutType.eDuct,
                                    HostType.eFloor,
                                    floor.Level.Name                        );
                                    dbOpeningList.Add(floorToBeOpenedDb);
                                }
                            }
                        }
                    }
                    #endregion

                    //当前项目的每根水管
                    #region 每根水管开洞
                    foreach (Pipe pipe in pipeList)
                    {
                        // The pipe searches take the document first and the pipe second, the
                        // opposite order from the duct searches.
                        List<Wall> wallList = CmdTools.FindPipeWallLink(db, pipe, transformOrigins[db.PathName]);
                        foreach (LinkFile link in linkFileList)
                        {
                            // Every listed link is opened for every pipe, with no FlieType filter.
                            Document examDoc = uiApp.Application.OpenDocumentFile(link.FileName);
                            wallList.AddRange(CmdTools.FindPipeWallLink(examDoc, pipe, transformOrigins[examDoc.PathName]));
                        }
                        foreach (Wall wall in wallList)
                        {
                            XYZ transformOrigin = transformOrigins[wall.Document.PathName];
                            if ((wall.WallType.Kind != WallKind.Curtain) && (wall.WallType.Kind != WallKind.Stacked))
                            {
                                Face wallFace = CmdTools.GetWallFace(wall);
                                // The pipe centreline comes from FindPipeLine and is shifted per
                                // wall into the owning document's frame.
                                Line pipeLine = CmdTools.FindPipeLine(pipe);
                                Line pipeLine2 = Line.get_Bound(pipeLine.get_EndPoint(0) - transformOrigin, pipeLine.get_EndPoint(1) - transformOrigin);
                                XYZ pipeInterWallPt = CmdTools.LineIntersectFace(wallFace, pipeLine2);
                                if (pipeInterWallPt != null)
                                {
                                    pipeInterWallPt = pipeInterWallPt + transformOrigin;
                                    double pipeSpec = CmdTools.GetPipeSpec(pipe);
                                    // As with round ducts, the section is half of the pipe size,
                                    // for example 0.1 gives 0.05.
                                    SectionParameter wallSec = new SectionParameter(pipeSpec / 2);
                                    // Pipe wall clearances are read with CutType.ePipe, separate
                                    // from the duct values, and for an architectural wall.
                                    double roundAdd = XmlUtils.GetCircleOutSize(CutType.ePipe, HostType.eArchWall);
                                    BoxParameter circleAdd = new BoxParameter(roundAdd);
                                    DbWallToBeOpened wallToBeOpenedDb = null;
                                    HostType hostType;
                                    if (wall.get_Parameter(BuiltInParameter.WALL_STRUCTURAL_SIGNIFICANT).AsInteger() == 0)  //0为建筑墙，否则为结构墙
                                    {
                                        hostType = HostType.eArchWall;
                                    }
                                    else
                                    {
                                        hostType = HostType.eStruWall;
                                    }
                                    wallToBeOpenedDb = new DbWallToBeOpened(
                                        proId,
                                        pipeInterWallPt,
                                        wall.Id.IntegerValue,
                                        wallSec,
                                        circleAdd,
                                        CutType.ePipe,
                                        hostType,
                                        wall.Level.Name
                                    );
                                    dbOpeningList.Add(wallToBeOpenedDb);
                                }
                            }
                        }

                        //查找水平底面
                        List<Floor> floorList = CmdTools.FindPipeFloorLink(db, pipe, transformOrigins[db.PathName]);
                        foreach (LinkFile link in linkFileList)
                        {
                            Document examDoc = uiApp.Application.OpenDocumentFile(link.FileName);
                            floorList.AddRange(CmdTools.FindPipeFloorLink(examDoc, pipe, transformOrigins[examDoc.PathName]));
                        }
                        // Floor crossings for pipes follow the same shift, test and shift-back
                        // steps as the wall crossings.
                        foreach (Floor floor in floorList)
                        {
                            XYZ transformOrigin = transformOrigins[floor.Document.PathName];
                            Face floorFace = CmdTools.FindFloorFace(floor);
                            Line pipeLine = CmdTools.FindPipeLine(pipe);
                            Line pipeLine2 = Line.get_Bound(pipeLine.get_EndPoint(0) - transformOrigin, pipeLine.get_EndPoint(1) - transformOrigin);
                            XYZ pipeInterFloorPt = CmdTools.LineIntersectFace(floorFace, pipeLine2);
                            if (pipeInterFloorPt != null)
                            {
                                pipeInterFloorPt = pipeInterFloorPt + transformOrigin;
                                double pipeSpec = CmdTools.GetPipeSpec(pipe);
                                SectionParameter floorSec = new SectionParameter(pipeSpec / 2);
                                // The pipe clearance is looked up for a floor, matching the
                                // floor opening record.
                                double roundAdd = XmlUtils.GetCircleOutSize(CutType.ePipe, HostType.eFloor);
                                BoxParameter circleAdd = new BoxParameter(roundAdd);
                                DbFloorToBeOpened floorToBeOpenedDb = new DbFloorToBeOpened(
                                proId,
                                pipeInterFloorPt,
                                floor.Id.IntegerValue,
                                floorSec,
                                circleAdd,
                                CutType.ePipe,
                                HostType.eFloor,
                                floor.Level.Name                        );
                                dbOpeningList.Add(floorToBeOpenedDb);
                            }
                        }
                    }
                    #endregion

                    //当前项目的每个桥架
                    #region 桥架开洞
                    foreach (CableTray cableTray in cableTrayList)
                    {
                        // Cable trays first get host walls, then walls from every listed link,
                        // with no filter or duplicate check.
                        List<Wall> wallList = CmdTools.FindCableTrayWallLink(db, cableTray, transformOrigins[db.PathName]);
                        foreach (LinkFile link in linkFileList)
                        {
                            Document examDoc = uiApp.Application.OpenDocumentFile(link.FileName);
                            wallList.AddRange(CmdTools.FindCableTrayWallLink(examDoc, cableTray, transformOrigins[examDoc.PathName]));
                        }

                        foreach (LinkFile link in linkFileList)
                        {
                            // The list is scanned a second time here, opening only RevitLink
                            // entries. Walls already in the list are not added again, so each
                            // crossing gives one opening.
                            if (link.FlieType == ExternalFileReferenceType.RevitLink)
                            {
                                Document examDoc = uiApp.Application.OpenDocumentFile(link.FileName);
                                foreach (Wall linkWall in CmdTools.FindCableTrayWallLink(examDoc, cableTray, transformOrigins[examDoc.PathName]))
                                {
                                    // A wall counts as already listed when both its integer id and
                                    // its document path match an entry.
                                    if (!wallList.Exists(w => w.Id.IntegerValue == linkWall.Id.IntegerValue && w.Document.PathName == linkWall.Document.PathName)) wallList.Add(linkWall);
                                }
                            }
                        }

                        foreach (Wall wall in wallList)
                        {
                            XYZ transformOrigin = transformOrigins[wall.Document.PathName];
                            // Cable trays skip curtain and stacked walls too, so those never
                            // produce a record for any run type.
                            if ((wall.WallType.Kind != WallKind.Curtain) && (wall.WallType.Kind != WallKind.Stacked))
                            {
                                Face wallFace = CmdTools.GetWallFace(wall);
                                // The tray centreline is read again for each wall before it is
                                // shifted.
                                Line cableTrayLine = CmdTools.FindCableTrayLine(cableTray);
                                Line cableTrayLine2 = Line.get_Bound(cableTrayLine.get_EndPoint(0) - transformOrigin, cableTrayLine.get_EndPoint(1) - transformOrigin);
                                XYZ cableTrayInterWallPt = CmdTools.LineIntersectFace(wallFace, cableTrayLine2);
                                if (cableTrayInterWallPt != null)
                                {
                                    cableTrayInterWallPt = cableTrayInterWallPt + transformOrigin;
                                    double cableTrayWidth = CmdTools.GetCableTrayWidth(cableTray);
                                    double cableTrayHeight = CmdTools.GetCableTrayHeight(cableTray);
                                    // Tray openings are rectangular, built from height then width
                                    // like rectangular ducts.
                                    SectionParameter wallSec = new SectionParameter(cableTrayHeight, cableTrayWidth);
                                    // Cable trays use CutType.eBridge both for the margin lookup
                                    // and for the stored record.
                                    RectOutSize rectAdd = XmlUtils.GetRectOutSize(CutType.eBridge, HostType.eArchWall);
                                    BoxParameter boxAdd = new BoxParameter(rectAdd.Top, rectAdd.Bottom, rectAdd.Left, rectAdd.Right);
                                    DbWallToBeOpened wallToBeOpenedDb = null;
                                    HostType hostType;
                                    if (wall.get_Parameter(BuiltInParameter.WALL_STRUCTURAL_SIGNIFICANT).AsInteger() == 0)  //0为建筑墙，否则为结构墙
                                    {
                                        hostType = HostType.eArchWall;
                                    }
                                    else
                                    {
                                        hostType = HostType.eStruWall;
                                    }
                                    wallToBeOpenedDb = new DbWallToBeOpened(
                                        proId,
                                        cableTrayInterWallPt,
                                        wall.Id.IntegerValue,
                                        wallSec,
                                        boxAdd,
                                        CutType.eBridge,
                                        hostType,
                                        wall.Level.Name
                                    );
                                    dbOpeningList.Add(wallToBeOpenedDb);
                                }
                            }
                        }

                        //查找水平底面
                        List<Floor> floorList = CmdTools.FindCableTrayFloorLink(db, cableTray, transformOrigins[db.PathName]);
                        // For tray floors, only RevitLink entries are opened, unlike the tray wall
                        // search above.
                        foreach (LinkFile link in linkFileList)
                        {
                            if (link.FlieType == ExternalFileReferenceType.RevitLink)
                            {
                                Document examDoc = uiApp.Application.OpenDocumentFile(link.FileName);
                                floorList.AddRange(CmdTools.FindCableTrayFloorLink(examDoc, cableTray, transformOrigins[examDoc.PathName]));
                            }
                        }
                        foreach (Floor floor in floorList)
                        {
                            XYZ transformOrigin = transformOrigins[floor.Document.PathName];
                            Face floorFace = CmdTools.FindFloorFace(floor);
                            Line cableTrayLine = CmdTools.FindCableTrayLine(cableTray);
                            Line cableTrayLine2 = Line.get_Bound(cableTrayLine.get_EndPoint(0) - transformOrigin, cableTrayLine.get_EndPoint(1) - transformOrigin);
                            XYZ cableTrayInterFloorPt = CmdTools.LineIntersectFace(floorFace, cableTrayLine2);
                            if (cableTrayInterFloorPt != null)
                            {
                                cableTrayInterFloorPt = cableTrayInterFloorPt + transformOrigin;
                                double cableTrayWidth = CmdTools.GetCableTrayWidth(cableTray);
                                double cableTrayHeight = CmdTools.GetCableTrayHeight(cableTray);
                                SectionParameter floorSec = new SectionParameter(cableTrayHeight, cableTrayWidth);
                                // Floor margins for trays are read for the floor host type, which
                                // matches the stored record.
                                RectOutSize rectAdd = XmlUtils.GetRectOutSize(CutType.eBridge, HostType.eFloor);
                                BoxParameter boxAdd = new BoxParameter(rectAdd.Top, rectAdd.Bottom, rectAdd.Left, rectAdd.Right);
                                DbFloorToBeOpened floorToBeOpenedDb = new DbFloorToBeOpened(
                                proId,
                                cableTrayInterFloorPt,
                                floor.Id.IntegerValue,
                                floorSec,
                                boxAdd,
                                CutType.eBridge,
                                HostType.eFloor,
                                floor.Level.Name                        );
                                // Each tray-floor crossing adds one record; the list now holds
                                // every wall and floor crossing from all four run types.
                                dbOpeningList.Add(floorToBeOpenedDb);
                            }
                        }
                    }
                    #endregion

                    // The whole list goes to the detection dialog with the mode flags and the data
                    // file name, which is empty in collaborative mode; the command returns as soon
                    // as this call does.
                    SolsaTo.ShowDlgApp.ThisApp.ShowDlgOpeningDetect(dbOpeningList, uiApp, isCentral, isLinkedFile, fileName);
                    return Result.Succeeded;
                    
                }
                catch (Exception e)
                {
                    // The message is shown but the command still reports success, so Revit does
                    // not treat the run as failed.
                    MessageBox.Show(e.Message);
                    return Result.Succeeded;
                }
            }
            catch (Exception ex)
            {
                // Errors before the scans, such as reading links or setting up the data file, end
                // the command with Failed.
                MessageBox.Show(ex.Message);
                return Result.Failed;
            }

        }
    }
}

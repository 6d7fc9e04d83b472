/*
 * Runs one structure import for the active Revit document. Upload looks up the project and has
 * ReadStructureXMLFile fill the eight instance lists through ref arguments from a file the user
 * picks. It then clears the project's beam, column, wall, slab and removal tables and writes the
 * new rows. UploadStructureInfo sizes a progress bar from the four member counts and uploads
 * beams, columns, walls and floors in that order. Each loop returns early when its step is refused
 * and the bar reports stopped, but the later steps still run, and the old element ids are recorded
 * as removal entries last.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DBService;
using CydaRio.ImportStructureProject.ImportObjects;
using ElementType = DBService.ElementType;

namespace CydaRio.ImportStructureProject
{
    /// <summary>
    /// Reads members from a user-chosen XML file, clears the current project's structure tables,
    /// and writes beams, columns, walls, floors and removal records to the database.
    /// </summary>
    class TestUploadStructureData
    {

        /// <summary>
        /// The command data, kept only to reach the active document when Upload runs.
        /// </summary>
        private ExternalCommandData m_Revit = null;
        /// <summary>
        /// Assigned in Upload; every AddToDb call in the upload methods writes through it, so they
        /// must not run before Upload sets it.
        /// </summary>
        private SqlServerDb m_Db = null;
        /// <summary>
        /// Copied from the current document's project in Upload and stamped on every record
        /// written.
        /// </summary>
        private int m_ProjectId;
        /// <summary>
        /// The four old-id lists are filled by the XML reader and later turned into removal
        /// records, one per id, tagged with the matching category.
        /// </summary>
        private List<ElementId> m_OldColumnsId = new List<ElementId>();
        private List<ElementId> m_OldBeamsId = new List<ElementId>();
        private List<ElementId> m_OldWallsId = new List<ElementId>();
        private List<ElementId> m_OldFloorsId = new List<ElementId>();
        /// <summary>
        /// The four member lists are filled by the XML reader and consumed by the matching Upload*
        /// method.
        /// </summary>
        private List<BeamInfos> m_BeamStructureData = new List<BeamInfos>();
        private List<ColumnInfos> m_ColumnStructureData = new List<ColumnInfos>();
        private List<WallInfos> m_WallStructureData = new List<WallInfos>();
        private List<FloorInfos> m_FloorStructureData = new List<FloorInfos>(); 

        /// <summary>
        /// Only stores the command data; no database, document or file access happens until Upload.
        /// </summary>
        public TestUploadStructureData(ExternalCommandData commandData)
        {
            m_Revit = commandData;
        }

        /// <summary>
        /// Returns false with errMessage set when reading or clearing fails. The file is read
        /// before old data is cleared, so cancelling the file dialog or a failed read leaves the
        /// project's tables as they were; errMessage is left unchanged on cancel. Errors from
        /// looking up the project or from the upload itself are not caught here.
        /// </summary>
        public bool Upload(ref string errMessage)
        {
            // Captures the default database once so every record of this import goes through the
            // same object.
            m_Db = SqlServerDb.Default;

            // Resolved before the file is read, so a project lookup failure happens before any
            // dialog appears.
            DbProject curProject = DbProject.GetProjectByCurrentDoc(m_Revit.Application.ActiveUIDocument.Document);
            m_ProjectId = curProject.Id;

            // Reading comes before clearing so that a cancelled dialog or a failed read returns
            // without touching stored data.
            if (!ReadStructureInfo(ref errMessage))
            {
                return false;
            }

            try
            {
                // Any exception from any of the five clears is reported with the same message.
                // Tables cleared before the failing one stay cleared.
                ClearOldStructureInfo(curProject);
            }
            catch (Exception)
            {
                errMessage = "清空数据库旧数据出错。";
                return false;
            }

            // Runs only after a successful read and clear. Its exceptions propagate to the caller
            // of Upload.
            UploadStructureInfo();

            return true;
        }

        /// <summary>
        /// Empties the project's beam, column, wall, slab and removal tables, so this import
        /// replaces rather than adds to earlier data.
        /// </summary>
        private void ClearOldStructureInfo(DbProject curProject)
        {
            DbBeam.Clear(curProject);
            DbColumn.Clear(curProject);
            DbWall.Clear(curProject);
            DbSlab.Clear(curProject);
            DbElementForRemove.Clear(curProject);
        }

        private bool ReadStructureInfo(ref string errMessage)
        {
            // The filter limits the dialog to .xml files. Any result other than OK returns false
            // without touching errMessage.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "输人XML文件(*.xml)|*.xml";
            if (DialogResult.OK != openFileDialog.ShowDialog())
                return false;
            string inputFile = openFileDialog.FileName.ToString();

            // The lists go in by ref so the reader fills this object's own fields, which the
            // upload methods then read.
            ReadStructureXMLFile rxmlf = new ReadStructureXMLFile(ref m_OldColumnsId, ref m_OldBeamsId, ref m_OldWallsId,
                ref m_OldFloorsId, ref m_BeamStructureData, ref m_ColumnStructureData, ref m_WallStructureData, ref m_FloorStructureData);
            // The return value and any error text both come from the reader.
            return rxmlf.ReadStructureInfo(inputFile, ref errMessage);
        }

        private void UploadStructureInfo()
        {
            // Each pair is an item count and a label, one per member kind, in the same order the
            // Upload* methods run. For example, 3 beams, 2 columns, 0 walls and 1 floor give pairs
            // (3, 2, 0, 1), with sumStep reaching 6.
            List<KeyValuePair<int, string>> progressSteps = new List<KeyValuePair<int, string>>();
            int sumStep = 0;
            KeyValuePair<int, string> step = new KeyValuePair<int, string>(m_BeamStructureData.Count, "梁");
            progressSteps.Add(step);
            sumStep += step.Key;
            step = new KeyValuePair<int, string>(m_ColumnStructureData.Count, "柱");
            progressSteps.Add(step);
            sumStep += step.Key;
            step = new KeyValuePair<int, string>(m_WallStructureData.Count, "墙");
            progressSteps.Add(step);
            sumStep += step.Key;
            step = new KeyValuePair<int, string>(m_FloorStructureData.Count, "楼板");
            progressSteps.Add(step);
            sumStep += step.Key;
            MyProgressBar myProgress = new MyProgressBar(progressSteps, "上传结构数据", true);

            // Each Upload* method advances the bar by one per member it writes.
            UploadBeam(ref myProgress);
            UploadColumn(ref myProgress);
            UploadWall(ref myProgress);
            UploadFloor(ref myProgress);
            // Removal records are written after all members and do not advance the progress bar.
            UploadRemoveElements();

            // Disposed only on normal completion. An exception thrown by an upload skips this
            // line.
            myProgress.Dispose();
        }

        /// <summary>
        /// Writes one DbBeam per parsed beam. A rectangular section passes width and height; any
        /// other style passes width alone.
        /// </summary>
        private void UploadBeam(ref MyProgressBar myProgress)
        {
            foreach (var beamInfo in m_BeamStructureData)
            {
                SectionParameter sp = null;
                if (beamInfo.SectionStyle == PoleSectionStyle.CSS_RECTANG)
                {
                    sp = new SectionParameter(beamInfo.Width, beamInfo.Height);
                }
                else
                {
                    sp = new SectionParameter(beamInfo.Width);
                }

                // oldId stays 0 when the beam has no old Revit element; revitDocId is always 0
                // here.
                int oldId = 0;
                int revitDocId = 0;
                if (null != beamInfo.OldElementId)
                {
                    oldId = beamInfo.OldElementId.IntegerValue;
                }
                DbBeam dbBeam = new DbBeam(m_ProjectId, oldId, revitDocId, beamInfo.StartPoint, beamInfo.EndPoint, beamInfo.Bulge, sp);
                dbBeam.AddToDb(m_Db);

                // Both conditions must hold to leave early: ProgressStep returns false and
                // IsStoped is set. Beams already written stay in the database.
                if (!myProgress.ProgressStep(1) && myProgress.IsStoped)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Writes one DbColumn per parsed column. A rectangular section passes H then B; any other
        /// style passes H alone.
        /// </summary>
        private void UploadColumn(ref MyProgressBar myProgress)
        {
            foreach (var columnInfo in m_ColumnStructureData)
            {
                SectionParameter sp = null;
                if (columnInfo.SectionStyle == PoleSectionStyle.CSS_RECTANG)
                {
                    sp = new SectionParameter(columnInfo.H, columnInfo.B);
                }
                else
                {
                    sp = new SectionParameter(columnInfo.H);
                }

                int oldId = 0;
                int revitDocId = 0;
                if (null != columnInfo.OldElementId)
                {
                    oldId = columnInfo.OldElementId.IntegerValue;
                }
                // A column is stored by its location point, height and rotation, not by two
                // endpoints as beams are.
                DbColumn dbColumn = new DbColumn(m_ProjectId, oldId, revitDocId, columnInfo.LocationPoint, columnInfo.Height, columnInfo.Rotation, sp);
                dbColumn.AddToDb(m_Db);

                if (!myProgress.ProgressStep(1) && myProgress.IsStoped)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Writes one DbWall per parsed wall, with its holes turned into openings. Each hole
        /// becomes a one-edge loop from Point1 to Point2.
        /// </summary>
        private void UploadWall(ref MyProgressBar myProgress)
        {
            foreach (var wallInfo in m_WallStructureData)
            {
                List<DbOpening> dbOpenings = new List<DbOpening>();
                foreach (var holeInfo in wallInfo.Holes)
                {
                    List<DbEdge> dbEdges = new List<DbEdge>();
                    // Wall hole edges always get a bulge of 0.0, while floor edges carry the bulge
                    // read from the file.
                    DbEdge dbEdge = new DbEdge(holeInfo.Point1, holeInfo.Point2, 0.0);
                    dbEdges.Add(dbEdge);
                    DbEdgeLoop dbEdgeLoop = new DbEdgeLoop(dbEdges);
                    int oldId = 0;
                    int revitDocId = 0;
                    if (null != holeInfo.OldElementId)
                    {
                        oldId = holeInfo.OldElementId.IntegerValue;
                    }
                    // Every opening, on walls and floors alike, is created with type OT_FIX.
                    DbOpening dbOpening = new DbOpening(m_ProjectId, dbEdgeLoop, oldId, revitDocId, OpeningType.OT_FIX);
                    dbOpenings.Add(dbOpening);
                }
                // revitD carries the wall's old element id (0 when none) and dbD stays 0. They sit
                // in the same argument positions as oldId and revitDocId for beams.
                int revitD = 0;
                int dbD = 0;
                if (null != wallInfo.OldElementId)
                {
                    revitD = wallInfo.OldElementId.IntegerValue;
                }
                DbWall dbWall = new DbWall(m_ProjectId, revitD, dbD, wallInfo.StartPoint,
                    wallInfo.EndPoint, wallInfo.Bulge, wallInfo.Thickness, wallInfo.Height, dbOpenings);
                dbWall.AddToDb(m_Db);

                if (!myProgress.ProgressStep(1) && myProgress.IsStoped)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Writes one DbSlab per parsed floor. Each hole's LoopEdges become an opening loop, and
        /// the floor's own LoopEdges become the outer boundary, with edges kept in file order and
        /// their bulges intact.
        /// </summary>
        private void UploadFloor(ref MyProgressBar myProgress)
        {
            foreach (var floorInfo in m_FloorStructureData)
            {
                List<DbOpening> dbOpenings = new List<DbOpening>();
                foreach (var holeInfo in floorInfo.Holes)
                {
                    List<DbEdge> loopDbEdge = new List<DbEdge>();
                    foreach (var loopEdgeInfo in holeInfo.LoopEdges)
                    {
                        DbEdge dbEdge = new DbEdge(loopEdgeInfo.StartPoint, loopEdgeInfo.EndPoint, loopEdgeInfo.Bulge);
                        loopDbEdge.Add(dbEdge);
                    }
                    DbEdgeLoop dbEdgeLoop = new DbEdgeLoop(loopDbEdge);
                    int oldId = 0;
                    int revitDocId = 0;
                    if (null != holeInfo.OldElementId)
                    {
                        oldId = holeInfo.OldElementId.IntegerValue;
                    }
                    DbOpening dbOpening = new DbOpening(m_ProjectId, dbEdgeLoop, oldId, revitDocId, OpeningType.OT_FIX);
                    dbOpenings.Add(dbOpening);
                }

                List<DbEdge> loopDbEdges = new List<DbEdge>();
                foreach (var loopEdge in floorInfo.LoopEdges)
                {
                    DbEdge dbEdge = new DbEdge(loopEdge.StartPoint, loopEdge.EndPoint, loopEdge.Bulge);
                    loopDbEdges.Add(dbEdge);
                }

                DbEdgeLoop edgeLoop = new DbEdgeLoop(loopDbEdges);
                int rOldId = 0;
                int rDocId = 0;
                if (null != floorInfo.OldElementId)
                {
                    rOldId = floorInfo.OldElementId.IntegerValue;
                }
                // The slab takes thickness, the outer loop and the openings. No height or level
                // value is passed here.
                DbSlab dbSlab = new DbSlab(m_ProjectId, rOldId, rDocId, floorInfo.Thickness, edgeLoop, dbOpenings);
                dbSlab.AddToDb(m_Db);

                if (!myProgress.ProgressStep(1) && myProgress.IsStoped)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Writes one OLD_ELEMENT removal record per old id, in the order beams, columns, walls,
        /// floors, each tagged with its category. Empty lists write nothing, and no progress is
        /// reported.
        /// </summary>
        private void UploadRemoveElements()
        {
            foreach (var oldElementId in m_OldBeamsId)
            {
                DbElementForRemove efr = new DbElementForRemove(m_ProjectId, oldElementId.IntegerValue, ElementType.OLD_ELEMENT, ElementCategory.ElementCategory_Beam);
                efr.AddToDb(m_Db);
            }

            foreach (var oldElementId in m_OldColumnsId)
            {
                DbElementForRemove efr = new DbElementForRemove(m_ProjectId, oldElementId.IntegerValue, ElementType.OLD_ELEMENT, ElementCategory.ElementCategory_Column);
                efr.AddToDb(m_Db);
            }

            foreach (var oldElementId in m_OldWallsId)
            {
                DbElementForRemove efr = new DbElementForRemove(m_ProjectId, oldElementId.IntegerValue, ElementType.OLD_ELEMENT, ElementCategory.ElementCategory_Wall);
                efr.AddToDb(m_Db);
            }

            foreach (var oldElementId in m_OldFloorsId)
            {
                DbElementForRemove efr = new DbElementForRemove(m_ProjectId, oldElementId.IntegerValue, ElementType.OLD_ELEMENT, ElementCategory.ElementCategory_Slab);
                efr.AddToDb(m_Db);
            }
        }  
    }
}

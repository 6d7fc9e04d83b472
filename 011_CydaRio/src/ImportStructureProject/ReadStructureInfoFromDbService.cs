/*
 * Converts the beam, column, wall and slab records of a DBService.DbProject into Revit-side info
 * objects and collects the ids of elements marked for removal. The constructor keeps references to
 * lists the caller owns, and ReadStructureInfo fills them in a fixed order: beams, columns, walls,
 * floors, then removal ids. Results reach the caller only through those shared lists, because the
 * service has no return data of its own.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using CydaRio.ImportStructureProject.ImportObjects;

namespace CydaRio.ImportStructureProject
{
    class ReadStructureInfoFromDbService
    {
        /// <summary>
        /// Source of every record read here; each Read method queries it once per call.
        /// </summary>
        DBService.DbProject m_Project;
        /// <summary>
        /// These four removal-id lists are the caller's own list objects, so each Add in
        /// ReadRemoveInfo is visible to the caller after the run.
        /// </summary>
        List<Autodesk.Revit.DB.ElementId> m_OldColumnsId;
        List<Autodesk.Revit.DB.ElementId> m_OldBeamsId;
        List<Autodesk.Revit.DB.ElementId> m_OldWallsId;
        List<Autodesk.Revit.DB.ElementId> m_OldFloorsId;

        /// <summary>
        /// These output lists are also shared with the caller; the Read methods append to them and
        /// never clear them.
        /// </summary>
        List<BeamInfos> m_BeamStructureData;
        List<ColumnInfos> m_ColumnStructureData;
        List<WallInfos> m_WallStructureData;
        List<FloorInfos> m_FloorStructureData;
        /// <summary>
        /// The ref modifiers only pass in the caller's lists; storing them in fields copies the
        /// references, so reassigning a caller variable later does not redirect this service.
        /// </summary>
        public ReadStructureInfoFromDbService(DBService.DbProject project,
                                    ref List<Autodesk.Revit.DB.ElementId> oldColumnsId,
                                    ref List<Autodesk.Revit.DB.ElementId> oldBeamsId,
                                    ref List<Autodesk.Revit.DB.ElementId> oldWallsId,
                                    ref List<Autodesk.Revit.DB.ElementId> oldFloorsId,
                                    ref List<BeamInfos> beamStructureData,
                                    ref List<ColumnInfos> columnStructureData,
                                    ref List<WallInfos> wallStructureData,
                                    ref List<FloorInfos> floorStructureData
                                    )
        {
            this.m_Project = project;
            this.m_OldColumnsId = oldColumnsId;
            this.m_OldBeamsId = oldBeamsId;
            this.m_OldWallsId = oldWallsId;
            this.m_OldFloorsId = oldFloorsId;

            this.m_BeamStructureData = beamStructureData;
            this.m_ColumnStructureData = columnStructureData;
            this.m_WallStructureData = wallStructureData;
            this.m_FloorStructureData = floorStructureData;
        }

        /// <summary>
        /// Returns true in every path and leaves errMessage unchanged. Calling it twice appends
        /// every record and removal id a second time.
        /// </summary>
        public bool ReadStructureInfo(ref string errMessage)
        {
            this.ReadBeamInfo();
            this.ReadColumnInfo();
            this.ReadWallInfo();
            this.ReadFloorInfo();
            this.ReadRemoveInfo();
            return true;
        }

        /// <summary>
        /// Capacity is set to the record count plus one (3 beams give 4); List throws if Capacity
        /// is set below its current Count, so each target list must hold no more items than that
        /// when this runs.
        /// </summary>
        void ReadBeamInfo()
        {
            List<DBService.DbBeam> beamToModify = this.m_Project.BeamToModify();
            this.m_BeamStructureData.Capacity = beamToModify.Count + 1;
            foreach (DBService.DbBeam dbBeam in beamToModify)
            {
                // Circle is the default, so any section type other than SectionType_Rectang maps
                // to CSS_RECTANG only in that one case and to CSS_CIRCLE otherwise.
                PoleSectionStyle sectionType = PoleSectionStyle.CSS_CIRCLE;
                if (dbBeam.SectionParameter.SectionType == DBService.SectionType.SectionType_Rectang)
                {
                    sectionType = PoleSectionStyle.CSS_RECTANG;
                }
                // RacId becomes the Revit element id of the info object.
                ElementId racId = new ElementId(dbBeam.RacId);
                BeamInfos beamDesc = new BeamInfos(racId, dbBeam.StartPt,
                                                    dbBeam.EndPt, dbBeam.Bulge,
                                                    sectionType,
                                                    dbBeam.SectionParameter.Parameter1,
                                                    dbBeam.SectionParameter.Parameter2);
                this.m_BeamStructureData.Add(beamDesc);
            }
        }

        /// <summary>
        /// Follows the same steps as ReadBeamInfo, but with a location, angle and height in place
        /// of start and end points.
        /// </summary>
        void ReadColumnInfo()
        {
            List<DBService.DbColumn> columnToModify = this.m_Project.ColumnToModify();
            this.m_ColumnStructureData.Capacity = columnToModify.Count + 1;
            foreach (DBService.DbColumn dbColumn in columnToModify)
            {
                PoleSectionStyle sectionType = PoleSectionStyle.CSS_CIRCLE;
                if (dbColumn.SectionParameter.SectionType == DBService.SectionType.SectionType_Rectang)
                {
                    sectionType = PoleSectionStyle.CSS_RECTANG;
                }
                ElementId racId = new ElementId(dbColumn.RacId);
                ColumnInfos beamDesc = new ColumnInfos(
                    racId,
                    dbColumn.Location,
                    dbColumn.Angle,
                    dbColumn.Height,
                    sectionType,
                    dbColumn.SectionParameter.Parameter1,
                    dbColumn.SectionParameter.Parameter2);
                this.m_ColumnStructureData.Add(beamDesc);
            }
        }

        void ReadWallInfo()
        {
            List<DBService.DbWall> wallToModify = this.m_Project.WallToModify();
            this.m_WallStructureData.Capacity = wallToModify.Count + 1;
            foreach (DBService.DbWall dbWall in wallToModify)
            {
                // A wall hole keeps only the first edge of its opening loop, as a start and end
                // point. Openings whose loop is empty produce no hole at all.
                List<DBService.DbOpening> dbOpeningList = dbWall.OpeningList;
                List<WallHoleInfos> wallHole = new List<WallHoleInfos>();
                foreach (DBService.DbOpening dbOpening in dbOpeningList)
                {
                    if (dbOpening.EdgeLoop.Count > 0)
                    {
                        // Holes are given element id 0, not an id taken from the database.
                        ElementId id = new ElementId(0);
                        WallHoleInfos hole = new WallHoleInfos(id, dbOpening.EdgeLoop[0].StartPt,
                                                                   dbOpening.EdgeLoop[0].EndPt);
                        wallHole.Add(hole);
                    }
                }
                ElementId racId = new ElementId(dbWall.RacId);
                WallInfos wallDesc = new WallInfos(racId,
                    dbWall.StartPt, dbWall.EndPt,
                    dbWall.Bulge, dbWall.Height, dbWall.Thick, wallHole);
                this.m_WallStructureData.Add(wallDesc);
            }
        }

        void ReadFloorInfo()
        {
            // Unlike wall openings, every edge of each slab opening is kept with its bulge, and an
            // opening with an empty loop still yields a hole with no edges.
            List<DBService.DbSlab> slabToModify = this.m_Project.SlabToModify();
            this.m_FloorStructureData.Capacity = slabToModify.Count + 1;
            foreach (DBService.DbSlab dbSlab in slabToModify)
            {
                List<DBService.DbOpening> dbOpeningList = dbSlab.OpeningList;
                List<FloorHoleInfos> floorHole = new List<FloorHoleInfos>();
                foreach (DBService.DbOpening dbOpening in dbOpeningList)
                {
                    ElementId id = new ElementId(0);

                    List<EdgeInfos> holeEdges = new List<EdgeInfos>();
                    foreach (DBService.DbEdge edge in dbOpening.EdgeLoop)
                    {
                        EdgeInfos edge1 = new EdgeInfos(edge.StartPt, edge.EndPt, edge.Bulge);
                        holeEdges.Add(edge1);
                    }
                    FloorHoleInfos hole = new FloorHoleInfos(id, holeEdges);
                    floorHole.Add(hole);
                }
                // The slab outline is copied edge by edge in loop order, keeping the bulge of each
                // edge.
                DBService.DbEdgeLoop rings = dbSlab.EdgeLoop;
                List<EdgeInfos> edges = new List<EdgeInfos>();
                foreach (DBService.DbEdge edge in rings)
                {
                    EdgeInfos edge1 = new EdgeInfos(edge.StartPt, edge.EndPt, edge.Bulge);
                    edges.Add(edge1);
                }
                ElementId racId = new ElementId(dbSlab.RacId);
                FloorInfos floor = new FloorInfos(racId, edges, floorHole, dbSlab.Thick);
                this.m_FloorStructureData.Add(floor);
            }
        }

        /// <summary>
        /// Sorts each removal record by category into one of the four old-id lists. Records of any
        /// other category are skipped without notice, and ids are appended without checking for
        /// duplicates.
        /// </summary>
        void ReadRemoveInfo()
        {
            List<DBService.DbElementForRemove> elementForRemove = this.m_Project.ElementForRemove();
            foreach (DBService.DbElementForRemove dbElement in elementForRemove)
            {
                ElementId eleId = new ElementId(dbElement.ElementId);
                switch(dbElement.Category)
                {
                case DBService.ElementCategory.ElementCategory_Beam:
                    this.m_OldBeamsId.Add(eleId);
                    break;
                case DBService.ElementCategory.ElementCategory_Column:
                    this.m_OldColumnsId.Add(eleId);
                    break;
                case DBService.ElementCategory.ElementCategory_Wall:
                    this.m_OldWallsId.Add(eleId);
                    break;
                case DBService.ElementCategory.ElementCategory_Slab:               
                    this.m_OldFloorsId.Add(eleId);
                    break;
                }
            }
        }
    }
}

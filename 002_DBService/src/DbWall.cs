/*
 * Stores a wall in one tbStruWall row as a start point, end point, bulge, height and thickness,
 * with each point split into three coordinate columns. GetByProject reads a project's rows, and
 * AddToDb inserts a row and also adds the openings passed to the constructor. OpeningList reads
 * openings back by project and host element Id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Autodesk.Revit.DB;
using SolneRio.DataManager;

namespace DBService
{
    /// <summary>
    /// 墙: a structural wall to build or change in the architectural model, one row of tbStruWall per project.
    /// </summary>
    public class DbWall : DbObject
    {
        private int mProjectId;

        /// <summary>建筑模型中原构件的Id</summary>
        public int RacId { get; private set; }
        /// <summary>
        /// Revit XYZ points, rebuilt on read from the StartX to EndZ columns.
        /// </summary>
        public XYZ StartPt { get; private set; }
        public XYZ EndPt { get; private set; }
        public double Bulge { get; private set; }
        public double Height { get; private set; }
        public double Thick { get; private set; }

        /// <summary>
        /// 墙上的洞口: the project's openings cut in this wall's element of the architectural model.
        /// </summary>
        public List<DbOpening> OpeningList
        {
            // A query runs on every access; it needs a database, which GetByProject or AddToDb
            // sets.
            get { return DbOpening.GetByHost(mDatabase, mProjectId, RacId); }
        }

        private int mModelId;
        private List<DbOpening> mOpenings = new List<DbOpening>();

        private DbWall()
        {
        }

        /// <summary>
        /// Thick is taken before height here, whereas the table's columns and the insert list
        /// Height before Thick, so callers must follow this order.
        /// </summary>
        public DbWall(int projectId, int racId, int modelId, XYZ startPt, XYZ endPt, double bulge, double thick, double height, List<DbOpening> openings)
        {
            mProjectId = projectId;
            RacId = racId;
            mModelId = modelId;
            StartPt = startPt;
            EndPt = endPt;
            Bulge = bulge;
            Thick = thick;
            Height = height;
            mOpenings = openings;
        }

        /// <summary>
        /// Removes the project's rows.
        /// </summary>
        public static void Clear(DbProject project)
        {
            ((SqlServerDb)project.Database).ExecuteCommand("DELETE FROM tbStruWall WHERE ProjectId=@p0", project.Id);
        }

        /// <summary>
        /// ModelId is not selected, so loaded walls have ModelId zero and an empty opening list of
        /// their own.
        /// </summary>
        public static List<DbWall> GetByProject(DbProject project)
        {
            List<DbWall> list = new List<DbWall>();
            DataTable table = ((SqlServerDb)project.Database).ExecQuery("SELECT Id,RacId,StartX,StartY,StartZ,EndX,EndY,EndZ,Bulge,Height,Thick FROM tbStruWall WHERE ProjectId=@p0", project.Id);
            foreach (DataRow row in table.Rows)
            {
                DbWall item = new DbWall();
                item.mId = Convert.ToInt32(row["Id"]);
                item.mDatabase = project.Database;
                item.mProjectId = project.Id;
                item.RacId = Convert.ToInt32(row["RacId"]);
                item.StartPt = new XYZ(Convert.ToDouble(row["StartX"]), Convert.ToDouble(row["StartY"]), Convert.ToDouble(row["StartZ"]));
                item.EndPt = new XYZ(Convert.ToDouble(row["EndX"]), Convert.ToDouble(row["EndY"]), Convert.ToDouble(row["EndZ"]));
                item.Bulge = Convert.ToDouble(row["Bulge"]);
                item.Height = Convert.ToDouble(row["Height"]);
                item.Thick = Convert.ToDouble(row["Thick"]);
                list.Add(item);
            }
            return list;
        }

        public override void AddToDb(IDatabase db)
        {
            SqlServerDb server = (SqlServerDb)db;
            // Parameters @p0 to @p11 follow the column list in order, e.g. @p3 to @p5 are
            // StartPt's X, Y and Z.
            server.ExecuteCommand("INSERT INTO tbStruWall (ProjectId,RacId,ModelId,StartX,StartY,StartZ,EndX,EndY,EndZ,Bulge,Height,Thick) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11)",
                mProjectId, RacId, mModelId, StartPt.X, StartPt.Y, StartPt.Z, EndPt.X, EndPt.Y, EndPt.Z, Bulge, Height, Thick);
            // The new Id is the largest Id in tbStruWall after the insert.
            mId = Convert.ToInt32(server.ExecQuery("SELECT MAX(Id) FROM tbStruWall").Rows[0][0]);
            mDatabase = db;
            // Openings go in after the wall row, each through its own AddToDb, so the list passed
            // to the constructor must not be null.
            foreach (DbOpening opening in mOpenings)
            {
                opening.AddToDb(db);
            }
        }

        public override void UpdateToDb()
        {
        }

        public override void RemoveFromDb()
        {
            ((SqlServerDb)mDatabase).ExecuteCommand("DELETE FROM tbStruWall WHERE Id=@p0", mId);
        }
    }
}

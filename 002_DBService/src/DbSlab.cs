/*
 * Stores a slab's host element Id, thickness and boundary loop in tbSlab. The boundary is saved
 * first as a DbEdgeLoop, and the slab row refers to it by Id. Openings given to the constructor
 * are saved after the slab row, while OpeningList reads openings back from the database by project
 * and host element Id rather than from the slab's own row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SolneRio.DataManager;

namespace DBService
{
    /// <summary>
    /// 楼板: a slab to build or change in the architectural model, one row of tbSlab per project.
    /// </summary>
    public class DbSlab : DbObject
    {
        private DbEdgeLoop mEdgeLoop;

        private int mProjectId;

        /// <summary>建筑模型中原构件的Id</summary>
        public int RacId { get; private set; }
        public double Thick { get; private set; }
        /// <summary>楼板边界</summary>
        public DbEdgeLoop EdgeLoop { get { return mEdgeLoop; } }

        /// <summary>
        /// 楼板上的洞口: the project's openings cut in this slab's element of the architectural model.
        /// </summary>
        public List<DbOpening> OpeningList
        {
            // Runs a query on each access and needs a database, which only slabs read by
            // GetByProject or already added carry.
            get { return DbOpening.GetByHost(mDatabase, mProjectId, RacId); }
        }

        private int mModelId;
        /// <summary>
        /// Only used by AddToDb; objects from GetByProject keep this empty list.
        /// </summary>
        private List<DbOpening> mOpenings = new List<DbOpening>();

        private DbSlab()
        {
        }

        public DbSlab(int projectId, int racId, int modelId, double thick, DbEdgeLoop edgeLoop, List<DbOpening> openings)
        {
            mProjectId = projectId;
            RacId = racId;
            mModelId = modelId;
            Thick = thick;
            mEdgeLoop = edgeLoop;
            mOpenings = openings;
        }

        /// <summary>
        /// Removes the project's rows.
        /// </summary>
        public static void Clear(DbProject project)
        {
            ((SqlServerDb)project.Database).ExecuteCommand("DELETE FROM tbSlab WHERE ProjectId=@p0", project.Id);
        }

        /// <summary>
        /// ModelId is not read back, so loaded slabs keep it at zero; their openings come through
        /// OpeningList.
        /// </summary>
        public static List<DbSlab> GetByProject(DbProject project)
        {
            List<DbSlab> list = new List<DbSlab>();
            DataTable table = ((SqlServerDb)project.Database).ExecQuery("SELECT Id,RacId,EdgeLoopId,Thick FROM tbSlab WHERE ProjectId=@p0", project.Id);
            foreach (DataRow row in table.Rows)
            {
                DbSlab item = new DbSlab();
                item.mId = Convert.ToInt32(row["Id"]);
                item.mDatabase = project.Database;
                item.mProjectId = project.Id;
                item.RacId = Convert.ToInt32(row["RacId"]);
                item.Thick = Convert.ToDouble(row["Thick"]);
                // Each slab issues a further read for its boundary loop.
                item.mEdgeLoop = DbEdgeLoop.GetFromDB(Convert.ToInt32(row["EdgeLoopId"]), project.Database);
                list.Add(item);
            }
            return list;
        }

        public override void AddToDb(IDatabase db)
        {
            SqlServerDb server = (SqlServerDb)db;
            // The loop is added first so that its Id is available for the slab row's EdgeLoopId.
            mEdgeLoop.AddToDb(db);
            server.ExecuteCommand("INSERT INTO tbSlab (ProjectId,RacId,ModelId,EdgeLoopId,Thick) VALUES (@p0,@p1,@p2,@p3,@p4)", mProjectId, RacId, mModelId, mEdgeLoop.Id, Thick);
            mId = Convert.ToInt32(server.ExecQuery("SELECT MAX(Id) FROM tbSlab").Rows[0][0]);
            mDatabase = db;
            // Openings are added after the slab row, each through its own AddToDb.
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
            ((SqlServerDb)mDatabase).ExecuteCommand("DELETE FROM tbSlab WHERE Id=@p0", mId);
        }
    }
}

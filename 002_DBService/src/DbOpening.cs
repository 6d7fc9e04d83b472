/*
 * Stores and loads architectural openings in the tbopening table, each row tying a project, a host
 * element id, a model id, an edge loop and an opening type. AddToDb saves the edge loop first so
 * its Id can go into the row, inserts the row, then reads the table's largest Id back as the
 * object's own Id. GetFromDB, GetByProject and GetByHost rebuild objects from rows, loading each
 * edge loop by its stored id. UpdateToDb and RemoveFromDb act on the row by Id, so they expect an
 * object that was added or loaded first. ArchPath and ModelPath look up the owning project on
 * every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolneRio.DataManager;
using System.Data;
using System.ComponentModel;
using System.Drawing.Design;

namespace DBService
{
    /// <summary>
    /// 数据库洞口模型对象
    /// </summary>
    public class DbOpening : DbObject
    {
        /// <summary>
        /// Not exposed as a property; it is written to the ProjectId column and used to fetch the
        /// project for ArchPath and ModelPath.
        /// </summary>
        private int mProjectId;
        private int mRacId;
        private int mModleId;
        /// <summary>
        /// Set only by the constructor in this class; it picks which project file path ModelPath
        /// returns and is stored as its integer value.
        /// </summary>
        public OpeningType mOpeningType;
        [ReadOnly(true), Category("属性"), Description("建筑模型Id"), DisplayName("建筑模型Id")]
        public int RacId
        {
            get { return mRacId; }
            set { mRacId = value; }
        }

        [ReadOnly(true), Category("属性"), Description("模型Id"), DisplayName("模型Id")]
        public int ModleId
        {
            get { return mModleId; }
            set { mModleId = value; }
        }

        /// <summary>
        /// This empty loop is replaced by whatever the constructor receives, so EdgeLoop returns
        /// the caller's loop.
        /// </summary>
        DbEdgeLoop mEdgeLoop = new DbEdgeLoop();
        [ReadOnly(true), Category("属性"), Description("洞口边界路径"), DisplayName("洞口边界路径")]
        public DbEdgeLoop EdgeLoop
        {
            get { return mEdgeLoop; }
        }

        [ReadOnly(true), Category("属性"), Description("洞口类型"), DisplayName("洞口类型")]
        public OpeningType OpeningType
        {
            get { return mOpeningType; }
        }

        [ReadOnly(true), Category("属性"), Description("建筑模型路径"), DisplayName("建筑模型路径")]
        public string ArchPath
        {
            get
            {
                // The project is queried again on each read; nothing is cached.
                DbProject project = DbProject.GetFromDB(mProjectId, mDatabase);
                return project.RacFilePath;
            }
        }

        [ReadOnly(true), Category("属性"), Description("模型路径"), DisplayName("模型路径")]
        public string ModelPath
        {
            get
            {
                DbProject project = DbProject.GetFromDB(mProjectId, mDatabase);
                string path = "";
                // For example, Rst yields the project's RstFilePath and Rme its RmeFilePath; any
                // other type leaves the empty string.
                switch (mOpeningType)
                {
                    case OpeningType.Rst:
                        path = project.RstFilePath;
                        break;
                    case OpeningType.Rme:
                        path = project.RmeFilePath;
                        break;
                    default:
                        break;
                }
                return path;
            }
        }

        /// <summary>
        /// The constructor does not touch the database; mId and mDatabase stay unset until AddToDb
        /// or a loader assigns them.
        /// </summary>
        public DbOpening(int projectId, 
            DbEdgeLoop del, 
            int racId, 
            int modleId,
            OpeningType openingType)
        {
            mProjectId = projectId;
            mRacId = racId;
            mModleId = modleId;
            mOpeningType = openingType;
            mEdgeLoop = del;
        }

        public override void AddToDb(IDatabase db)
        {
            try
            {
                //给dbEdgeLoop添加Id
                mEdgeLoop.AddToDb(db);

                string cmd = string.Format(@"INSERT INTO tbopening (ProjectId,RacId, ModelId,EdgeLoopId,OpeningType) VALUES ({0},{1},{2},{3},{4})", mProjectId, mRacId, mModleId, mEdgeLoop.Id, (int)mOpeningType);
                db.ExecuteCommand(cmd);
                //get max Id
                string strCommandId = string.Format(@"select max(Id) from tbopening");
                DataTable dt = db.ExecQuery(strCommandId);
                mId = Convert.ToInt32(dt.Rows[0][0]);
                // Keeping the database lets later property reads and calls reach the same store.
                mDatabase = db;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 构件上的洞口: the project's openings cut in the element of the architectural model.
        /// </summary>
        public static List<DbOpening> GetByHost(IDatabase db, int projectId, int racId)
        {
            List<DbOpening> ls = new List<DbOpening>();
            // The cast means this works only with a SqlServerDb; any other IDatabase throws
            // InvalidCastException. Values go in as parameters @p0 and @p1.
            DataTable dt = ((SqlServerDb)db).ExecQuery("SELECT Id FROM tbopening WHERE ProjectId=@p0 AND RacId=@p1", projectId, racId);
            foreach (DataRow row in dt.Rows)
            {
                // Each matching Id is loaded through GetFromDB, so every opening costs its own row
                // query plus an edge-loop query.
                ls.Add(GetFromDB(Convert.ToInt32(row["Id"]), db));
            }
            return ls;
        }

        public static DbOpening GetFromDB(int id, IDatabase db)
        {
            try
            {
                //搜索语句
                string cmd = string.Format(@"SELECT ProjectId,RacId, ModelId,EdgeLoopId,OpeningType FROM tbopening WHERE ID={0}", id);
                DataTable dt = db.ExecQuery(cmd);
                // A null table gives null; otherwise the first row is read, so the id is expected
                // to exist.
                if (dt == null)
                    return null;
                int projectId = Convert.ToInt32(dt.Rows[0]["ProjectId"]);
                int racId = Convert.ToInt32(dt.Rows[0]["RacId"]);
                int modelId = Convert.ToInt32(dt.Rows[0]["ModelId"]);
                
                int edgeLoopId = Convert.ToInt32(dt.Rows[0]["EdgeLoopId"]);
                DbEdgeLoop dbEdgeLoop = DbEdgeLoop.GetFromDB(edgeLoopId, db);
                OpeningType openingType = (OpeningType)Convert.ToInt32(dt.Rows[0]["OpeningType"]);
                DbOpening dbOpening = new DbOpening(projectId, dbEdgeLoop, racId, modelId, openingType);
                // Id and database are set after construction because the constructor takes
                // neither.
                dbOpening.mId = id;
                dbOpening.mDatabase = db;
                return dbOpening;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public static List<DbOpening> GetByProject(DbProject project)
        {
            try
            {
                List<DbOpening> ls = new List<DbOpening>();
                //搜索语句
                string cmd = string.Format(@"SELECT Id,ProjectId,RacId, ModelId,EdgeLoopId,OpeningType FROM tbopening WHERE ProjectId={0}",  project.Id);
                DataTable dt = project.Database.ExecQuery(cmd);
                // A null table returns null, while a table with no rows returns an empty list.
                if (dt == null)
                    return null;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    int projectId = Convert.ToInt32(dt.Rows[i]["ProjectId"]);
                    int racId = Convert.ToInt32(dt.Rows[i]["RacId"]);
                    int modelId = Convert.ToInt32(dt.Rows[i]["ModelId"]);

                    int edgeLoopId = Convert.ToInt32(dt.Rows[i]["EdgeLoopId"]);
                    DbEdgeLoop dbEdgeLoop = DbEdgeLoop.GetFromDB(edgeLoopId, project.Database);
                    OpeningType openingType = (OpeningType)Convert.ToInt32(dt.Rows[i]["OpeningType"]);
                    DbOpening dbOpening = new DbOpening(projectId, dbEdgeLoop, racId, modelId, openingType);
                    dbOpening.mId = Convert.ToInt32(dt.Rows[i]["Id"]);
                    dbOpening.mDatabase = project.Database;
                    ls.Add(dbOpening);
                }
                return ls;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }


        public override void UpdateToDb()
        {
            try
            {
                // All columns are rewritten from the current fields, including EdgeLoopId from the
                // current loop; the loop's own row is not updated here.
                string cmd = string.Format(@"UPDATE tbopening SET ProjectId={0},RacId = {1},ModelId={2},EdgeLoopId={3},OpeningType={4} WHERE Id ={5}",
                       mProjectId, mRacId, mModleId, mEdgeLoop.Id, (int)mOpeningType, Id);
                Database.ExecuteCommand(cmd);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

        }

        public override void RemoveFromDb()
        {
            try
            {
                string cmd = string.Format(@"DELETE FROM tbopening WHERE Id = {0}",Id);
                // The edge loop's row is removed before the opening row that refers to it.
                mEdgeLoop.RemoveFromDb();
                Database.ExecuteCommand(cmd);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }



    }
}

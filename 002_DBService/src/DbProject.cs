/*
 * Maps rows of the tbproject table to objects that hold a name, an information text and three
 * model file paths, and links a project to users through tbProjectUserRelation. Static loaders
 * build instances from query results and give each one the Id and IDatabase it came from, while
 * AddToDb fills those in for a new instance. UpdateToDb and RemoveFromDb then act on that Id.
 * Paths are normalized by WritePathString and quote-escaped by EscapeSql before being written or
 * compared, so path lookups match the stored form. GetProjectByCurrentDoc ties an open Revit
 * document to its project by trying the document's path against each of the three path columns.
 */
using SolneRio.DataManager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace DBService
{
    public class DbProject : DbObject
    {
        /// <summary>
        /// Defaults to null, unlike the path fields, so ToString on an unnamed project returns
        /// null.
        /// </summary>
        private string mName;
        private string mInfomation;

        /// <summary>
        /// Path fields start empty, so a project built without paths writes empty strings. A null
        /// passed later through the constructor or setters becomes an empty string only when
        /// AddToDb or UpdateToDb writes it.
        /// </summary>
        private string mRacFilePath = "";
        private string mRstFilePath = "";
        private string mRmeFilePath = "";

        /// <summary>
        /// FileNameEditor gives the property grid a button that opens a file dialog. The picked
        /// path is stored as it is; normalization happens only in the database calls.
        /// </summary>
        [Editor(typeof(FileNameEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Category("属性"),
        Description("建筑模型"),
        DisplayName("建筑模型")]
        public string RacFilePath
        {
            get
            {
                return mRacFilePath;
            }
            set
            {
                mRacFilePath = value;
            }
        }


        /// <summary>
        /// Same editor as RacFilePath; this property is written to and read from the RstPath
        /// column.
        /// </summary>
        [Editor(typeof(FileNameEditor), typeof(System.Drawing.Design.UITypeEditor)),
       Category("属性"),
       DisplayName("结构模型"),
       Description("结构模型")]
        public string RstFilePath
        {
            get
            {
                return mRstFilePath;
            }
            set
            {
                mRstFilePath = value;
            }
        }

        /// <summary>
        /// Same editor as the other paths; this property is written to and read from the RmePath
        /// column.
        /// </summary>
        [Category("属性"),
        Editor(typeof(FileNameEditor), typeof(System.Drawing.Design.UITypeEditor)),
        DisplayName("水暖电模型"),
        Description("水暖电模型")]
        public string RmeFilePath
        {
            get
            {
                return mRmeFilePath;
            }
            set
            {
                mRmeFilePath = value;
            }
        }

        /// <summary>
        /// AddToDb uses this value to find the Id of the row it has just inserted.
        /// </summary>
        [DisplayName("名称"),
          Category("属性"),
          Description("项目名称")]
        public string Name
        {
            get
            {
                return mName;
            }
            set
            {
                mName = value;
            }
        }

        [DisplayName("信息"),
        Category("属性"),
        Description("项目信息")]
        public string Infomation
        {
            get
            {
                return mInfomation;
            }
            set
            {
                mInfomation = value;
            }
        }



        /// <summary>
        /// Builds an unsaved instance. Id and the database stay unset until AddToDb or one of the
        /// static loaders assigns them, and the instance queries depend on both.
        /// </summary>
        public DbProject(string name, string infomation, string racPath, string rstPath, string rmePath)
        {
            mName = name;
            mInfomation = infomation;
            mRacFilePath = racPath;
            mRstFilePath = rstPath;
            mRmeFilePath = rmePath;
        }

        /// <summary>
        /// Reads the user Ids linked to this project through this instance's Database, then loads
        /// each user separately from SqlServerDb.Default, one query per user. Returns null when the
        /// query yields no table and an empty list when there are no rows. Exceptions are rethrown
        /// to the caller.
        /// </summary>
        public List<DbUser> GetAllUser()
        {
            List<DbUser> users = new List<DbUser>();
            try
            {
                string sqlQuery = string.Format("SELECT UserId FROM tbProjectUserRelation WHERE ProjectId={0}", Id);
                DataTable table = Database.ExecQuery(sqlQuery);
                if (table == null)
                {
                    return null;
                }
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    int userId = Convert.ToInt32(table.Rows[i]["UserId"]);
                    users.Add(DbUser.GetFromDB(userId,SqlServerDb.Default));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return users;
        }

        /// <summary>
        /// Same as GetAllUser, but also filters on UserType, whose enum value is cast to int to
        /// match the column. The null and empty cases behave the same way.
        /// </summary>
        public List<DbUser> GetAllArchEngineer()
        {
            List<DbUser> users = new List<DbUser>();
            try
            {
                string sqlQuery = string.Format("SELECT UserId FROM tbProjectUserRelation WHERE ProjectId={0} AND UserType={1}", Id, (int)UserType.建筑工程师);
                DataTable table = Database.ExecQuery(sqlQuery);
                if (table == null)
                {
                    return null;
                }
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    int userId = Convert.ToInt32(table.Rows[i]["UserId"]);
                    users.Add(DbUser.GetFromDB(userId, SqlServerDb.Default));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return users;
        }

        /// <summary>
        /// Same pattern as GetAllArchEngineer, filtering on a different UserType member.
        /// </summary>
        public List<DbUser> GetAllMEPEngineer()
        {
            List<DbUser> users = new List<DbUser>();
            try
            {
                string sqlQuery = string.Format("SELECT UserId FROM tbProjectUserRelation WHERE ProjectId={0} AND UserType={1}", Id, (int)UserType.水暖电工程师);
                DataTable table = Database.ExecQuery(sqlQuery);
                if (table == null)
                {
                    return null;
                }
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    int userId = Convert.ToInt32(table.Rows[i]["UserId"]);
                    users.Add(DbUser.GetFromDB(userId, SqlServerDb.Default));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return users;
        }

        /// <summary>
        /// Same pattern again, filtering on a third UserType member.
        /// </summary>
        public List<DbUser> GetAllStructureEngineer()
        {
            List<DbUser> users = new List<DbUser>();
            try
            {
                string sqlQuery = string.Format("SELECT UserId FROM tbProjectUserRelation WHERE ProjectId={0} AND UserType={1}", Id, (int)UserType.结构工程师);
                DataTable table = Database.ExecQuery(sqlQuery);
                if (table == null)
                {
                    return null;
                }
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    int userId = Convert.ToInt32(table.Rows[i]["UserId"]);
                    users.Add(DbUser.GetFromDB(userId, SqlServerDb.Default));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return users;
        }

        /// <summary>
        /// Finds the project for an open Revit document. A document with a central file name is
        /// matched by that name and any other by its own PathName; an empty path yields null
        /// without querying. Columns are tried in the order RacPath, RmePath, RstPath and the first
        /// hit wins, so a path stored in different columns of two rows resolves to the RacPath row.
        /// Any exception is swallowed and gives null.
        /// </summary>
        public static DbProject GetProjectByCurrentDoc(Autodesk.Revit.DB.Document doc)
        {
            DbProject project = null;

            try
            {
                string path = "";

                // When the central file name is an empty string, the document's own path is used
                // instead.
                if (Assist.RevitVersionFuncs.GetWorksharingCentralFilename(doc) != "")
                {
                    path = Assist.RevitVersionFuncs.GetWorksharingCentralFilename(doc);
                }
                else
                {
                    path = doc.PathName;
                }

                if (path != "")
                {
                    SqlServerDb db = SqlServerDb.Default;

                    project = DbProject.GetFromDbByRacPath(path, db);

                    if (project == null)
                    {
                        project = DbProject.GetFromDbByRmePath(path, db);
                    }

                    if (project == null)
                    {
                        project = DbProject.GetFromDbByRstPath(path, db);
                    }
                }
            }
            catch { }
            return project;
        }

        /// <summary>
        /// Each of these accessors runs a fresh query through the element type's GetByProject on
        /// every call and caches nothing. RemoveFromDb relies on them to find the dependent rows.
        /// </summary>
        public List<DbElementForRemove> ElementForRemove()
        {
            return DbElementForRemove.GetByProject(this);
        }

        public List<DbSlab> SlabToModify()
        {
            return DbSlab.GetByProject(this);
        }

        public List<DbBeam> BeamToModify()
        {
            return DbBeam.GetByProject(this);
        }

        public List<DbColumn> ColumnToModify()
        {
            return DbColumn.GetByProject(this);
        }

        public List<DbDitch> DitchToModify()
        {
            return DbDitch.GetByProject(this);
        }

        public List<DbOpening> OpeningToModify()
        {
            return DbOpening.GetByProject(this);
        }

        public List<DbWall> WallToModify()
        {
            return DbWall.GetByProject(this);
        }

        /// <summary>
        /// Loads one project by primary key and returns null when the query yields no table or no
        /// rows. Convert.ToString turns a database NULL into an empty string, so missing paths come
        /// back as "".
        /// </summary>
        public static DbProject GetFromDB(int id, IDatabase db)
        {
            try
            {
                string sqlQuery = string.Format("SELECT Name,Infomation, RacPath,RstPath,RmePath FROM tbproject WHERE Id={0}", id);
                DataTable table = db.ExecQuery(sqlQuery);
                if (table == null || table.Rows.Count <= 0)
                {
                    return null;
                }
                string name = Convert.ToString(table.Rows[0]["Name"]);
                string infomation = Convert.ToString(table.Rows[0]["Infomation"]);
                string racPath = Convert.ToString(table.Rows[0]["RacPath"]);
                string rstPath = Convert.ToString(table.Rows[0]["RstPath"]);
                string rmePath = Convert.ToString(table.Rows[0]["RmePath"]);
                DbProject project = new DbProject(name, infomation, racPath, rstPath, rmePath);
                project.mId = id;
                project.mDatabase = db;
                return project;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Looks up a project by its RacPath column. The argument is normalized and quote-escaped
        /// the same way AddToDb writes it, so D:\\work\\a.rvt with doubled separators matches a row
        /// stored as D:\work\a.rvt. When several rows match, only the first is used.
        /// </summary>
        public static DbProject GetFromDbByRacPath(string racPath, IDatabase db)
        {
            try
            {
                string sqlQuery = string.Format("SELECT Id,Name,Infomation, RacPath,RstPath,RmePath FROM tbproject WHERE RacPath='{0}'", EscapeSql(WritePathString(racPath)));
                DataTable table = db.ExecQuery(sqlQuery);
                if (table == null || table.Rows.Count <= 0)
                {
                    return null;
                }
                int id = Convert.ToInt32(table.Rows[0]["Id"]);
                string name = Convert.ToString(table.Rows[0]["Name"]);
                string infomation = Convert.ToString(table.Rows[0]["Infomation"]);
                string rstPath = Convert.ToString(table.Rows[0]["RstPath"]);
                string rmePath = Convert.ToString(table.Rows[0]["RmePath"]);
                // The project keeps racPath exactly as the caller passed it, not the stored column
                // value, so any doubled backslashes survive in RacFilePath.
                DbProject project = new DbProject(name, infomation, racPath, rstPath, rmePath);
                project.mId = id;
                project.mDatabase = db;
                return project;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Mirrors GetFromDbByRacPath for the RstPath column; here RstFilePath keeps the argument
        /// exactly as passed.
        /// </summary>
        public static DbProject GetFromDbByRstPath(string rstPath, IDatabase db)
        {
            try
            {
                string sqlQuery = string.Format("SELECT Id,Name,Infomation, RacPath,RstPath,RmePath FROM tbproject WHERE RstPath='{0}'", EscapeSql(WritePathString(rstPath)));
                DataTable table = db.ExecQuery(sqlQuery);
                if (table == null || table.Rows.Count <= 0)
                {
                    return null;
                }
                int id = Convert.ToInt32(table.Rows[0]["Id"]);
                string name = Convert.ToString(table.Rows[0]["Name"]);
                string infomation = Convert.ToString(table.Rows[0]["Infomation"]);
                string racPath = Convert.ToString(table.Rows[0]["RacPath"]);
                string rmePath = Convert.ToString(table.Rows[0]["RmePath"]);
                DbProject project = new DbProject(name, infomation, racPath, rstPath, rmePath);
                project.mId = id;
                project.mDatabase = db;
                return project;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Mirrors GetFromDbByRacPath for the RmePath column; here RmeFilePath keeps the argument
        /// exactly as passed.
        /// </summary>
        public static DbProject GetFromDbByRmePath(string rmePath, IDatabase db)
        {
            try
            {
                string sqlQuery = string.Format("SELECT Id,Name,Infomation, RacPath,RstPath,RmePath FROM tbproject WHERE RmePath='{0}'", EscapeSql(WritePathString(rmePath)));
                DataTable table = db.ExecQuery(sqlQuery);
                if (table == null || table.Rows.Count <=0)
                {
                    return null;
                }
                int id = Convert.ToInt32(table.Rows[0]["Id"]);
                string name = Convert.ToString(table.Rows[0]["Name"]);
                string infomation = Convert.ToString(table.Rows[0]["Infomation"]);
                string racPath = Convert.ToString(table.Rows[0]["RacPath"]);
                string rstPath = Convert.ToString(table.Rows[0]["RstPath"]);
                DbProject project = new DbProject(name, infomation, racPath, rstPath, rmePath);
                project.mId = id;
                project.mDatabase = db;
                return project;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads every project row in the order the query returns them. Returns null if no table
        /// comes back and an empty list if the table has no rows.
        /// </summary>
        public static List<DbProject> GetFromDB(IDatabase db)
        {
            try
            {
                List<DbProject> projectList = new List<DbProject>();
                string sqlQuery = string.Format("SELECT Id,Name,Infomation, RacPath,RstPath,RmePath FROM tbproject");
                DataTable table = db.ExecQuery(sqlQuery);
                if (table == null)
                {
                    return null;
                }
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    int id = Convert.ToInt32(table.Rows[i]["Id"]);
                    string name = Convert.ToString(table.Rows[i]["Name"]);
                    string infomation = Convert.ToString(table.Rows[i]["Infomation"]);
                    string racPath = Convert.ToString(table.Rows[i]["RacPath"]);
                    string rstPath = Convert.ToString(table.Rows[i]["RstPath"]);
                    string rmePath = Convert.ToString(table.Rows[i]["RmePath"]);

                    DbProject project = new DbProject(name, infomation, racPath, rstPath, rmePath);
                    project.mId = id;
                    project.mDatabase = db;
                    projectList.Add(project);
                }

                return projectList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Collapses each pair of backslashes into one, scanning left to right: a doubled separator
        /// becomes single, and three in a row become two. Throws on null, so AddToDb and UpdateToDb
        /// check for null before calling it.
        /// </summary>
        public static string WritePathString(string path)
        {
            return path.Replace(@"\\", @"\");
        }

        /// <summary>
        /// Doubles each single quote so that a value such as it's becomes it''s inside a quoted SQL
        /// literal. Null becomes an empty string, so a null name or information text is stored as
        /// empty.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        public override void AddToDb(IDatabase db)
        {
            try
            {
                string racSqlPath = "";
                string rstSqlPath = "";
                string rmeSqlPath = "";

                if (RacFilePath != null)
                {
                    racSqlPath = WritePathString(RacFilePath);
                }
                if (RstFilePath != null)
                {
                    rstSqlPath = WritePathString(RstFilePath);
                }
                if (RmeFilePath != null)
                {
                    rmeSqlPath = WritePathString(RmeFilePath);
                }

                string sqlString = "INSERT INTO tbproject (Name,Infomation, RacPath,RstPath,RmePath) VALUES ('{0}','{1}','{2}','{3}','{4}')";
                sqlString = string.Format(sqlString, EscapeSql(mName), EscapeSql(mInfomation), EscapeSql(racSqlPath), EscapeSql(rstSqlPath), EscapeSql(rmeSqlPath));
                db.ExecuteCommand(sqlString);
                string sqlMaxId = string.Format("select max(Id) from tbproject where Name=@p0");

                DataTable table = ((SqlServerDb)db).ExecQuery(sqlMaxId, mName);

                // If the read-back returns no rows, Rows[0] throws, the instance keeps no Id, and
                // the exception goes to the caller.
                mId = Convert.ToInt32(table.Rows[0][0]);
                mDatabase = db;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes all five columns from the current property values, with the same normalization
        /// and escaping as AddToDb, so path lookups keep matching after an edit. Null paths are
        /// written as empty strings.
        /// </summary>
        public override void UpdateToDb()
        {
            try
            {
                string racSqlPath = "";
                string rstSqlPath = "";
                string rmeSqlPath = "";

                if (RacFilePath != null)
                {
                    racSqlPath = WritePathString(RacFilePath);
                }
                if (RstFilePath != null)
                {
                    rstSqlPath = WritePathString(RstFilePath);
                }
                if (RmeFilePath != null)
                {
                    rmeSqlPath = WritePathString(RmeFilePath);
                }

                string sqlString = "UPDATE tbproject SET Name = '{0}',Infomation='{1}',RacPath='{2}',RstPath='{3}',RmePath='{4}' WHERE Id ='{5}'";
                sqlString = string.Format(sqlString, EscapeSql(mName), EscapeSql(mInfomation), EscapeSql(racSqlPath), EscapeSql(rstSqlPath), EscapeSql(rmeSqlPath), Id);
                Database.ExecuteCommand(sqlString);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes the project row first, then removes the dependent records of each element type
        /// in a fixed order: removal records, slabs, beams, columns, ditches, openings, walls. Each
        /// list is loaded just before its loop. If any step throws, the exception is rethrown and
        /// the types after it are not removed.
        /// </summary>
        public override void RemoveFromDb()
        {
            try
            {
                string sqlString = string.Format("DELETE FROM tbproject WHERE Id = {0}", Id);
                Database.ExecuteCommand(sqlString);

                foreach (DbElementForRemove ele in ElementForRemove())
                {
                    ele.RemoveFromDb();
                }
                foreach (DbSlab ele in SlabToModify())
                {
                    ele.RemoveFromDb();
                }
                foreach (DbBeam ele in BeamToModify())
                {
                    ele.RemoveFromDb();
                }
                foreach (DbColumn ele in ColumnToModify())
                {
                    ele.RemoveFromDb();
                }
                foreach (DbDitch ele in DitchToModify())
                {
                    ele.RemoveFromDb();
                }
                foreach (DbOpening ele in OpeningToModify())
                {
                    ele.RemoveFromDb();
                }
                foreach (DbWall ele in WallToModify())
                {
                    ele.RemoveFromDb();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// List controls such as ListBox and ComboBox display items through ToString, so a project
        /// shows up as its name.
        /// </summary>
        public override string ToString()
        {
            return mName;
        }
    }
}

/*
 * Stores and reads family records in a SQL Server table named FamilyTable. Each row holds a name,
 * a JPEG preview image, the parent category GUID, a limit flag, a version, a description, a date,
 * a key name, two integer extra fields and two text extra fields. Writes use parameterized
 * SqlCommand objects built on the FamilyLibDatabase's shared connection, while reads go through
 * its ExecQuery helper and rebuild one DbFamily per row, attaching the same database to each.
 * Paged variants fetch the whole matching result and keep only the rows from start up to end. The
 * search and count-by-search methods swallow exceptions and return an empty list or zero, Remove
 * turns a failure into false, and the other methods let exceptions propagate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing.Imaging;
using System.Data;
using System.Data.SqlClient;
using System.Data.Sql;

namespace SolneRio.DataManager
{
    /// <summary>
    /// 族表
    /// </summary>
    public class SqlServerFamilyTable : IFamilyTable
    {
        /// <summary>
        /// Shared database object. It supplies the dbCon connection for the command-building
        /// methods, the ExecQuery and ExecuteCommand helpers, the transaction used by Remove, and
        /// the sibling tables Remove calls into.
        /// </summary>
        FamilyLibDatabase mDatabase;
        /// <summary>
        /// The table keeps no state beyond this reference, so every call reads or writes the
        /// database directly.
        /// </summary>
        public SqlServerFamilyTable(FamilyLibDatabase db)
        {
            mDatabase = db;
        }

        /// <summary>
        /// 转义SQL文本中的单引号
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static string EscapeText(string text)
        {
            // Doubles each single quote so the text can sit inside a quoted SQL literal; for
            // example it's becomes it''s. Null stays null, and concatenating null adds nothing, so
            // a null name compares against an empty literal.
            return text == null ? null : text.Replace("'", "''");
        }

        /// <summary>
        /// 添加一个族元素
        /// </summary>
        /// <param name="category"></param>
        /// <param name="family"></param>
        /// <returns></returns>
        public bool Add(DbCategory category, DbFamily family, System.Data.Common.DbTransaction tr)
        {
            // ret becomes true only after the insert runs. Any exception is rethrown, so a call
            // either returns true or throws.
            bool ret = false;
            // Stays null when the family has no image, which later sends DBNull to the FamilyImg
            // column.
            byte[] bFamilyImgs = null;
            //添加图片信息
            if (null != family.Image)
            {
                // The preview is encoded to JPEG bytes in memory before any database work starts.
                MemoryStream ms = new MemoryStream();
                family.Image.Save(ms, ImageFormat.Jpeg);
                bFamilyImgs = ms.ToArray();
            }
            try
            {
                // Works on the database's existing connection and neither opens nor closes it. The
                // as-cast yields null if dbCon is not a SqlConnection.
                SqlConnection conn = mDatabase.dbCon as SqlConnection;
                using (SqlCommand oleDbCommand = conn.CreateCommand())
                {
                    // Enlists the insert in the caller's transaction so it commits or rolls back
                    // with the caller's other work; committing is left to the caller.
                    oleDbCommand.Transaction = tr as SqlTransaction;
                    // The flag is stored as the text 1 or 0; for example, Limit true sends "1".
                    int limit = 0;
                    if (family.Limit)
                    {
                        limit = 1;
                    }
                    else
                    {
                        limit = 0;
                    }

                    oleDbCommand.CommandText = "insert into [FamilyTable]([FamilyName],[FamilyImg],[ParentId],[Limit],[Version],[Description],[GUID],[Date],[KeyName],[eID1],[eID2],[tag1],[tag2]) values (@name,@img,@parentId,@limit,@version,@description,@guid,@date,@keyName,@eid1,@eid2,@tag1,@tag2)";
                    oleDbCommand.Parameters.AddWithValue("@name", family.Name ?? string.Empty);
                    // The parent column comes from the category argument, not from the family, so
                    // the new row belongs to the category passed in.
                    oleDbCommand.Parameters.AddWithValue("@parentId", category.Guid.ToString());
                    oleDbCommand.Parameters.AddWithValue("@limit", limit.ToString());
                    oleDbCommand.Parameters.AddWithValue("@version", family.Version ?? string.Empty);
                    oleDbCommand.Parameters.AddWithValue("@description", family.Description ?? string.Empty);
                    oleDbCommand.Parameters.AddWithValue("@guid", family.Guid.ToString());
                    // The date is written through DateTime.ToString(), so its text follows the
                    // current culture, not the fixed format ReDateByNow uses.
                    oleDbCommand.Parameters.AddWithValue("@date", family.Date.ToString());
                    // KeyName also comes from the category and is copied onto the family after the
                    // insert.
                    oleDbCommand.Parameters.AddWithValue("@keyName", category.KeyName ?? string.Empty);
                    oleDbCommand.Parameters.AddWithValue("@eid1", family.ExData.Eid1);
                    oleDbCommand.Parameters.AddWithValue("@eid2", family.ExData.Eid2);
                    oleDbCommand.Parameters.AddWithValue("@tag1", family.ExData.Tag1 ?? string.Empty);
                    oleDbCommand.Parameters.AddWithValue("@tag2", family.ExData.Tag2 ?? string.Empty);
                    // Declaring the parameter as binary gives it a type even when its value is
                    // DBNull, where AddWithValue would infer the type from the value.
                    SqlParameter param = new SqlParameter("@img", DbType.Binary);
                    param.DbType = DbType.Binary;
                    // The object cast lets ?? choose between the byte array and DBNull.Value.
                    param.Value = (object)bFamilyImgs ?? DBNull.Value;
                    oleDbCommand.Parameters.Add(param);
                    oleDbCommand.ExecuteNonQuery();
                    //设置数据库
                    family.KeyName = category.KeyName;
                    family.SetDatabase(mDatabase);
                }
                ret = true;

            }
            catch (Exception error)
            {
                // The failure goes back to the caller, who owns tr and decides whether to roll
                // back.
                throw error;
            }
            return ret;
        }
        /// <summary>
        /// 获得一个类别下的族文件数量
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        public int Count(Parent parent)
        {
            // Loads only the GUIDs of rows whose ParentId equals the parent's GUID and counts them
            // on the client. A parent with no families gives 0.
            DataTable dt = mDatabase.ExecQuery(string.Format("select [GUID] from [FamilyTable] where [ParentId]='{0}'", parent.Guid.ToString()));
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获得族文件总数量
        /// </summary>
        /// <returns></returns>
        public int Count()
        {
            // Counts every row in the table by loading all of their GUIDs.
            DataTable dt = mDatabase.ExecQuery(string.Format("select [GUID] from [FamilyTable]"));
            return dt.Rows.Count;
        }
        /// <summary>
        /// 更新信息
        /// </summary>
        /// <param name="family"></param>
        /// <returns></returns>
        public bool Update(DbFamily family)
        {
            // Same 1/0 text encoding as in Add.
            int limit = 0;
            if (family.Limit)
            {
                limit = 1;
            }
            SqlConnection conn = mDatabase.dbCon as SqlConnection; 
            using(SqlCommand oleDbCommand=conn.CreateCommand()){
                // Overwrites every column except GUID and Date, matching the row by GUID. The
                // stored date stays as it is; ReDateByNow changes it separately.
                oleDbCommand.CommandText = "update [FamilyTable] set [FamilyName]=@name,[ParentId]=@parentId,[Limit]=@limit,[Version]=@version,[Description]=@description,[FamilyImg]=@img,[KeyName]=@keyName,[eID1]=@eid1,[eID2]=@eid2,[tag1]=@tag1,[tag2]=@tag2 where [GUID]=@guid";
                oleDbCommand.Parameters.AddWithValue("@name", family.Name ?? string.Empty);
                // Unlike Add, the parent and key name come from the family itself, so a new
                // ParentId on the object moves the row to that category.
                oleDbCommand.Parameters.AddWithValue("@parentId", family.ParentId.ToString());
                oleDbCommand.Parameters.AddWithValue("@limit", limit.ToString());
                oleDbCommand.Parameters.AddWithValue("@version", family.Version ?? string.Empty);
                oleDbCommand.Parameters.AddWithValue("@description", family.Description ?? string.Empty);
                oleDbCommand.Parameters.AddWithValue("@keyName", family.KeyName ?? string.Empty);
                oleDbCommand.Parameters.AddWithValue("@eid1", family.ExData.Eid1);
                oleDbCommand.Parameters.AddWithValue("@eid2", family.ExData.Eid2);
                oleDbCommand.Parameters.AddWithValue("@tag1", family.ExData.Tag1 ?? string.Empty);
                oleDbCommand.Parameters.AddWithValue("@tag2", family.ExData.Tag2 ?? string.Empty);
                // No transaction is set here, so the update commits on its own.
                oleDbCommand.Parameters.AddWithValue("@guid", family.Guid.ToString());
                //添加图片信息 
                SqlParameter param = new SqlParameter("@img", DbType.Binary);
                byte[] bFamilyImgs = null;
                // A null image writes DBNull and clears the stored preview, so the family must
                // still carry its image to keep it.
                if (null != family.Image)
                {
                    MemoryStream ms = new MemoryStream();
                    family.Image.Save(ms, ImageFormat.Jpeg);
                    bFamilyImgs = ms.ToArray();
                }
                param.DbType = DbType.Binary;
                param.Value = (object)bFamilyImgs ?? DBNull.Value;
                oleDbCommand.Parameters.Add(param);
                // For an UPDATE, ExecuteNonQuery returns the number of rows changed. A GUID that
                // matches no row gives 0, so the method still returns true.
                return oleDbCommand.ExecuteNonQuery() != -1;
            }
        }
       
        /// <summary>
        /// 根据为当前日期
        /// </summary>
        /// <param name="family"></param>
        public void ReDateByNow(DbFamily family)
        {
            // Local machine time, formatted to the second.
            string date = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            SqlConnection conn = mDatabase.dbCon as SqlConnection;
            using (SqlCommand oleDbCommand = conn.CreateCommand())
            {
                // Only the Date column of the row with this GUID changes; the DbFamily object's
                // own date is not touched.
                oleDbCommand.CommandText = string.Format("update [FamilyTable] set [Date]='{0}' where [GUID]='{1}'", date, family.Guid.ToString());
                oleDbCommand.ExecuteNonQuery();
            }
            
        }
        /// <summary>
        /// 提取族文件
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DbFamily this[Guid id]
        {
            get
            {
                // Looks up the row by GUID and builds a DbFamily from the first row returned. No
                // match returns null.
                DataTable dt = mDatabase.ExecQuery("select [FamilyImg],[Limit],[FamilyName],[ParentId],[Version],[Date],[Description],[GUID],[KeyName],[eID1],[eID2],[tag1],[tag2] from [FamilyTable] where [GUID]='" + id.ToString() + "'");
                if (null != dt && dt.Rows.Count > 0)
                {
                    // The stored bytes are decoded into a Bitmap, so the column must hold image
                    // data that System.Drawing can read.
                    byte[] imgs = (byte[])dt.Rows[0]["FamilyImg"];
                    System.Drawing.Image img = new System.Drawing.Bitmap(new MemoryStream(imgs));
                    // Name, preview and GUID go to the constructor and the other fields are set
                    // afterwards. Name, version and description are trimmed.
                    DbFamily fam = new DbFamily(dt.Rows[0]["FamilyName"].ToString().Trim(), img, new Guid(dt.Rows[0]["GUID"].ToString()));
                    // Limit is parsed from the column's text by Convert.ToBoolean.
                    fam.Limit = Convert.ToBoolean(dt.Rows[0]["Limit"].ToString());
                    fam.Version = dt.Rows[0]["Version"].ToString().Trim();
                    fam.SetDate(Convert.ToDateTime(dt.Rows[0]["Date"].ToString()));
                    fam.Description = dt.Rows[0]["Description"].ToString().Trim();
                    fam.SetParentId(new Guid(dt.Rows[0]["ParentId"].ToString()));
                    fam.KeyName = dt.Rows[0]["KeyName"].ToString();
                    // Attaches this database to the family, as Add does after inserting.
                    fam.SetDatabase(mDatabase);
                    // Empty text, which is what a DBNull column gives, skips the assignment and
                    // leaves the ExData value unchanged.
                    if (dt.Rows[0]["eID1"].ToString() != "")
                    {
                        fam.ExData.Eid1 = Convert.ToInt32(dt.Rows[0]["eID1"].ToString());
                    }
                    // Same empty-text rule for eID2.
                    if (dt.Rows[0]["eID2"].ToString() != "")
                    {
                        fam.ExData.Eid2 = Convert.ToInt32(dt.Rows[0]["eID2"].ToString());
                    }
                    fam.ExData.Tag1 = dt.Rows[0]["tag1"].ToString();
                    fam.ExData.Tag2 = dt.Rows[0]["tag2"].ToString();
                    return fam;
                }
                return null;
            }
        }
        /// <summary>
        /// 提取族文件
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public DbFamily this[string name]
        {
            get 
            {
                // Exact name match after quote escaping. If several rows share the name, only the
                // first one returned is used.
                DataTable dt = mDatabase.ExecQuery("select [FamilyImg],[Limit],[FamilyName],[ParentId],[Version],[Date],[Description],[GUID],[KeyName],[eID1],[eID2],[tag1],[tag2] from [FamilyTable] where [FamilyName]='" + EscapeText(name) + "'");
                if (null != dt && dt.Rows.Count > 0)
                {
                    // The row becomes a DbFamily in the same way as in the GUID indexer.
                    byte[] imgs = (byte[])dt.Rows[0]["FamilyImg"];
                    System.Drawing.Image img = new System.Drawing.Bitmap(new MemoryStream(imgs));
                    DbFamily fam = new DbFamily(dt.Rows[0]["FamilyName"].ToString().Trim(), img, new Guid(dt.Rows[0]["GUID"].ToString()));
                    fam.Limit = Convert.ToBoolean(dt.Rows[0]["Limit"].ToString());
                    fam.Version = dt.Rows[0]["Version"].ToString().Trim();
                    fam.SetDate(Convert.ToDateTime(dt.Rows[0]["Date"].ToString()));
                    fam.Description = dt.Rows[0]["Description"].ToString().Trim();
                    fam.SetParentId(new Guid(dt.Rows[0]["ParentId"].ToString()));
                    fam.KeyName = dt.Rows[0]["KeyName"].ToString();
                    fam.SetDatabase(mDatabase);
                    if (dt.Rows[0]["eID1"].ToString() != "")
                    {
                        fam.ExData.Eid1 = Convert.ToInt32(dt.Rows[0]["eID1"].ToString());
                    }
                    if (dt.Rows[0]["eID2"].ToString() != "")
                    {
                        fam.ExData.Eid2 = Convert.ToInt32(dt.Rows[0]["eID2"].ToString());
                    }
                    fam.ExData.Tag1 = dt.Rows[0]["tag1"].ToString();
                    fam.ExData.Tag2 = dt.Rows[0]["tag2"].ToString();
                    return fam;
                }
                return null;
            }
        }
        /// <summary>
        /// 提取族文件
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        public List<DbFamily> this[Parent parent]
        {
            get 
            {
                // Builds one DbFamily per row whose ParentId matches. No match gives an empty
                // list, and the result is never null.
                List<DbFamily> fams = new List<DbFamily>();
                DataTable dt = mDatabase.ExecQuery("select [FamilyImg],[Limit],[FamilyName],[ParentId],[Version],[Date],[Description],[GUID],[KeyName],[eID1],[eID2],[tag1],[tag2] from [FamilyTable] where [ParentId]='" + parent.Guid.ToString() + "'");
                if (null != dt)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        byte[] imgs = (byte[])dt.Rows[i]["FamilyImg"];
                        System.Drawing.Image img = new System.Drawing.Bitmap(new MemoryStream(imgs));
                        DbFamily fam = new DbFamily(dt.Rows[i]["FamilyName"].ToString().Trim(), img, new Guid(dt.Rows[i]["GUID"].ToString()));
                        fam.Limit = Convert.ToBoolean(dt.Rows[i]["Limit"].ToString());
                        fam.Version = dt.Rows[i]["Version"].ToString().Trim();
                        fam.SetDate(Convert.ToDateTime(dt.Rows[i]["Date"].ToString()));
                        fam.Description = dt.Rows[i]["Description"].ToString().Trim();
                        fam.SetParentId(new Guid(dt.Rows[i]["ParentId"].ToString()));
                        fam.SetDatabase(mDatabase);
                        fam.KeyName = dt.Rows[i]["KeyName"].ToString();
                        if (dt.Rows[i]["eID1"].ToString() != "")
                        {
                            fam.ExData.Eid1 = Convert.ToInt32(dt.Rows[i]["eID1"].ToString());
                        }
                        if (dt.Rows[i]["eID2"].ToString() != "")
                        {
                            fam.ExData.Eid2 = Convert.ToInt32(dt.Rows[i]["eID2"].ToString());
                        }
                        fam.ExData.Tag1 = dt.Rows[i]["tag1"].ToString();
                        fam.ExData.Tag2 = dt.Rows[i]["tag2"].ToString();
                        fams.Add(fam);
                    }
                }
                // The list follows the row order of the query result.
                return fams;
            }
        }
        /// <summary>
        /// 获得所有族文件
        /// </summary>
        /// <returns></returns>
        public List<DbFamily> GetAll()
        {
            // Loads every row with its image bytes, so the result holds one decoded Bitmap per
            // family in the table.
            List<DbFamily> fams = new List<DbFamily>();
            DataTable dt = mDatabase.ExecQuery("select [FamilyImg],[Limit],[FamilyName],[ParentId],[Version],[Date],[Description],[GUID],[KeyName],[eID1],[eID2],[tag1],[tag2] from [FamilyTable]");
            if (null != dt)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    byte[] imgs = (byte[])dt.Rows[i]["FamilyImg"];
                    System.Drawing.Image img = new System.Drawing.Bitmap(new MemoryStream(imgs));
                    DbFamily fam = new DbFamily(dt.Rows[i]["FamilyName"].ToString().Trim(), img, new Guid(dt.Rows[i]["GUID"].ToString()));
                    fam.Limit = Convert.ToBoolean(dt.Rows[i]["Limit"].ToString());
                    fam.Version = dt.Rows[i]["Version"].ToString().Trim();
                    fam.SetDate(Convert.ToDateTime(dt.Rows[i]["Date"].ToString()));
                    fam.Description = dt.Rows[i]["Description"].ToString().Trim();
                    fam.SetParentId(new Guid(dt.Rows[i]["ParentId"].ToString()));
                    fam.SetDatabase(mDatabase);
                    fam.KeyName = dt.Rows[i]["KeyName"].ToString();
                    if (dt.Rows[i]["eID1"].ToString() != "")
                    {
                        fam.ExData.Eid1 = Convert.ToInt32(dt.Rows[i]["eID1"].ToString());
                    }
                    if (dt.Rows[i]["eID2"].ToString() != "")
                    {
                        fam.ExData.Eid2 = Convert.ToInt32(dt.Rows[i]["eID2"].ToString());
                    }
                    fam.ExData.Tag1 = dt.Rows[i]["tag1"].ToString();
                    fam.ExData.Tag2 = dt.Rows[i]["tag2"].ToString();
                    fams.Add(fam);
                }
            }
            return fams;
        }
        /// <summary>
        /// 删除族文件
        /// </summary>
        /// <param name="family"></param>
        /// <returns></returns>
        public bool Remove(DbFamily family)
        {
            // All four deletions share one transaction and only reach Commit if none of them
            // throws. On failure the method returns false, and disposing the uncommitted
            // transaction rolls it back.
            var tr = mDatabase.StartTransaction();
            try
            {
                //删除族文件表
                mDatabase.ExecuteCommand("delete from [FamilyTable] where [GUID]='" + family.Guid.ToString() + "'",tr);
                //删除族文件
                mDatabase.FamilyFileTable.Remove(family,tr);
                //删除族参数
                mDatabase.FamilyParamTable.Remove(family,tr);
                //删除参数
                mDatabase.TypeTable.Drop(family,tr);
                tr.Commit();
                return true;
            }
            catch { return false; }
            finally { tr.Dispose(); }
        }
        /// <summary>
        /// 获得族文件
        /// </summary>
        /// <param name="family"></param>
        /// <returns></returns>
        public FileInfo GetFamilyFile(DbFamily family)
        {
            // The .rfa file goes next to the executing assembly. The path is cut after the last
            // directory separator to keep only the folder; for example, C:\App\Lib.dll gives
            // C:\App\.
            string filePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            var index = filePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            filePath = filePath.Substring(0, index + 1);
            byte[] buffer = null;
            FileInfo fileInfo = null;
            // Column 0 of the result is the family name and column 1 is the stored file bytes.
            DataTable dt = mDatabase.ExecQuery("select [FamilyName],[FamilyFile] from [FamilyTable] where [GUID]='" + family.Guid.ToString() + "'");
            if (null != dt)
            {
                // Only the first returned row is used.
                buffer = (byte[])dt.Rows[0][1];
                // The name is HY_ plus the family name plus .rfa; a family named Door is written
                // as HY_Door.rfa in that folder.
                string fn = filePath + "\\" + "HY_" + dt.Rows[0][0].ToString() + ".rfa";
                // The bytes are written to disk before a FileInfo is created for the same path.
                Assist.FileUtil.WriteFile(buffer, fn);  
                fileInfo=new FileInfo(fn);
            }
            // Null is returned only when the query result is null.
            return fileInfo;
        }
        /// <summary>
        /// 获得类别下的族文件
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="start">开始的行号</param>
        /// <param name="end">结束的行号</param>
        /// <returns></returns>
        public List<DbFamily> this[Parent parent, int start, int end]
        {
            get 
            {
                List<DbFamily> fams = new List<DbFamily>();
                // Fetches every family of the parent and slices afterwards, so the cost grows with
                // the whole category, not with the page size.
                DataTable dt = mDatabase.ExecQuery("select [FamilyImg],[Limit],[FamilyName],[ParentId],[Version],[Date],[Description],[GUID],[KeyName],[eID1],[eID2],[tag1],[tag2] from [FamilyTable] where [ParentId]='" + parent.Guid.ToString() + "'");
                if (null != dt)
                {
                    // Runs from start up to, but not including, the smaller of end and the row
                    // count. For example, start 10 and end 20 with 15 rows gives rows 10 to 14,
                    // five families. A start at or beyond the count gives an empty list, and start
                    // must not be negative because Rows[-1] throws.
                    for (int i = start; i < (dt.Rows.Count > end ? end : dt.Rows.Count); i++)
                    {
                        byte[] imgs = (byte[])dt.Rows[i]["FamilyImg"];
                        System.Drawing.Image img = new System.Drawing.Bitmap(new MemoryStream(imgs));
                        DbFamily fam = new DbFamily(dt.Rows[i]["FamilyName"].ToString().Trim(), img, new Guid(dt.Rows[i]["GUID"].ToString()));
                        fam.Limit = Convert.ToBoolean(dt.Rows[i]["Limit"].ToString());
                        fam.Version = dt.Rows[i]["Version"].ToString().Trim();
                        // Here the date, parent and key-name text is trimmed before parsing,
                        // unlike in the unpaged indexer.
                        fam.SetDate(Convert.ToDateTime(dt.Rows[i]["Date"].ToString().Trim()));
                        fam.Description = dt.Rows[i]["Description"].ToString().Trim();
                        fam.SetParentId(new Guid(dt.Rows[i]["ParentId"].ToString().Trim()));
                        fam.SetDatabase(mDatabase);
                        fam.KeyName = dt.Rows[i]["KeyName"].ToString().Trim();
                        if (dt.Rows[i]["eID1"].ToString() != "")
                        {
                            fam.ExData.Eid1 = Convert.ToInt32(dt.Rows[i]["eID1"].ToString());
                        }
                        if (dt.Rows[i]["eID2"].ToString() != "")
                        {
                            fam.ExData.Eid2 = Convert.ToInt32(dt.Rows[i]["eID2"].ToString());
                        }
                        fam.ExData.Tag1 = dt.Rows[i]["tag1"].ToString();
                        fam.ExData.Tag2 = dt.Rows[i]["tag2"].ToString();
                        fams.Add(fam);
                    }
                    
                }
                return fams;
            }
        }

        /// <summary>
        /// 根据族文件名称查询
        /// </summary>
        /// <param name="familyName"></param>
        /// <param name="start">开始行</param>
        /// <param name="end">终止行</param>
        /// <returns></returns>
        public List<DbFamily> SearchFamily(string familyName, int start, int end)
        {
            List<DbFamily> fams = new List<DbFamily>();
            try
            {
                // Matches any name containing the term, because the escaped text sits between %
                // wildcards. A null or empty term becomes '%%'. Any % or _ inside the term still
                // acts as a wildcard.
                DataTable dt = mDatabase.ExecQuery("select [FamilyImg],[Limit],[FamilyName],[ParentId],[Version],[Date],[Description],[GUID],[KeyName],[eID1],[eID2],[tag1],[tag2] from [FamilyTable] where [FamilyName] like'%" + EscapeText(familyName) + "%'");
                if (null != dt)
                {
                    // Same start/end slicing as the paged parent indexer.
                    for (int i = start; i < (dt.Rows.Count > end ? end : dt.Rows.Count); i++)
                    {
                        byte[] imgs = (byte[])dt.Rows[i]["FamilyImg"];
                        System.Drawing.Image img = new System.Drawing.Bitmap(new MemoryStream(imgs));
                        DbFamily fam = new DbFamily(dt.Rows[i]["FamilyName"].ToString().Trim(), img, new Guid(dt.Rows[i]["GUID"].ToString()));
                        fam.Limit = Convert.ToBoolean(dt.Rows[i]["Limit"].ToString());
                        fam.Version = dt.Rows[i]["Version"].ToString().Trim();
                        fam.SetDate(Convert.ToDateTime(dt.Rows[i]["Date"].ToString().Trim()));
                        fam.Description = dt.Rows[i]["Description"].ToString().Trim();
                        fam.SetParentId(new Guid(dt.Rows[i]["ParentId"].ToString().Trim()));
                        fam.SetDatabase(mDatabase);
                        fam.KeyName = dt.Rows[i]["KeyName"].ToString().Trim();
                        if (dt.Rows[i]["eID1"].ToString() != "")
                        {
                            fam.ExData.Eid1 = Convert.ToInt32(dt.Rows[i]["eID1"].ToString());
                        }
                        if (dt.Rows[i]["eID2"].ToString() != "")
                        {
                            fam.ExData.Eid2 = Convert.ToInt32(dt.Rows[i]["eID2"].ToString());
                        }
                        fam.ExData.Tag1 = dt.Rows[i]["tag1"].ToString();
                        fam.ExData.Tag2 = dt.Rows[i]["tag2"].ToString();
                        fams.Add(fam);
                    }
                }
            }
            catch { }
            // Any failure, including an unreadable row or a negative start, is swallowed, and the
            // families built before it are returned.
            return fams;
        }
        /// <summary>
        /// 搜索族文件
        /// </summary>
        /// <param name="familyName"></param>
        /// <returns></returns>
        public List<DbFamily> SearchFamily(string familyName)
        {
            List<DbFamily> fams = new List<DbFamily>();
            try
            {
                // Same contains-match as the paged overload, returning every matching row.
                DataTable dt = mDatabase.ExecQuery("select [FamilyImg],[Limit],[FamilyName],[ParentId],[Version],[Date],[Description],[GUID],[KeyName],[eID1],[eID2],[tag1],[tag2] from [FamilyTable] where [FamilyName] like'%" + EscapeText(familyName) + "%'");
                if (null != dt)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        byte[] imgs = (byte[])dt.Rows[i]["FamilyImg"];
                        System.Drawing.Image img = new System.Drawing.Bitmap(new MemoryStream(imgs));
                        DbFamily fam = new DbFamily(dt.Rows[i]["FamilyName"].ToString().Trim(), img, new Guid(dt.Rows[i]["GUID"].ToString().Trim()));
                        fam.Limit = Convert.ToBoolean(dt.Rows[i]["Limit"].ToString());
                        fam.Version = dt.Rows[i]["Version"].ToString().Trim();
                        fam.SetDate(Convert.ToDateTime(dt.Rows[i]["Date"].ToString()));
                        fam.Description = dt.Rows[i]["Description"].ToString().Trim();
                        fam.SetParentId(new Guid(dt.Rows[i]["ParentId"].ToString().Trim()));
                        fam.SetDatabase(mDatabase);
                        fam.KeyName = dt.Rows[i]["KeyName"].ToString().Trim();
                        if (dt.Rows[i]["eID1"].ToString() != "")
                        {
                            fam.ExData.Eid1 = Convert.ToInt32(dt.Rows[i]["eID1"].ToString());
                        }
                        if (dt.Rows[i]["eID2"].ToString() != "")
                        {
                            fam.ExData.Eid2 = Convert.ToInt32(dt.Rows[i]["eID2"].ToString());
                        }
                        fam.ExData.Tag1 = dt.Rows[i]["tag1"].ToString();
                        fam.ExData.Tag2 = dt.Rows[i]["tag2"].ToString();
                        fams.Add(fam);
                    }
                }
            }
            catch { }
            // On failure, the list built so far is returned.
            return fams;
        }

        /// <summary>
        /// 根据族文件名称查询
        /// </summary>
        /// <param name="familyName"></param>
        /// <returns>符合条件的族文件个数</returns>
        public int SearchFamilyCount(string familyName)
        {
            int count = 0;
            try
            {
                // Selects every column, image bytes included, only to count the rows. Any failure
                // gives 0.
                DataTable dt = mDatabase.ExecQuery("select [FamilyImg],[Limit],[FamilyName],[ParentId],[Version],[Date],[Description],[GUID],[KeyName],[eID1],[eID2],[tag1],[tag2] from [FamilyTable] where [FamilyName] like'%" + EscapeText(familyName) + "%'");

                if (null != dt)
                {
                    count = dt.Rows.Count;
                }
            }
            catch { }
            return count;
        }

        /// <summary>
        /// 根据时间查询族文件
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="start">开始的行号</param>
        /// <param name="end">结束的行号</param>
        /// <returns></returns>
        public List<DbFamily> SearchFamily(DateTime startTime, DateTime endTime, int start, int end)
        {
            List<DbFamily> fams = new List<DbFamily>();
            try
            {
                // Both bounds are cut to yyyy-MM-dd, so any time of day in startTime and endTime
                // is ignored. BETWEEN includes both bounds.
                DataTable dt = mDatabase.ExecQuery(string.Format("select [FamilyImg],[Limit],[FamilyName],[ParentId],[Version],[Date],[Description],[GUID],[KeyName],[eID1],[eID2],[tag1],[tag2] from [FamilyTable] where [Date] BETWEEN '{0}' AND '{1}'", startTime.ToString("yyyy-MM-dd"), endTime.ToString("yyyy-MM-dd")));
                if (null != dt)
                {
                    // Same start/end slicing as the other paged methods.
                    for (int i = start; i < (dt.Rows.Count > end ? end : dt.Rows.Count); i++)
                    {
                        byte[] imgs = (byte[])dt.Rows[i]["FamilyImg"];
                        System.Drawing.Image img = new System.Drawing.Bitmap(new MemoryStream(imgs));
                        DbFamily fam = new DbFamily(dt.Rows[i]["FamilyName"].ToString().Trim(), img, new Guid(dt.Rows[i]["GUID"].ToString()));
                        fam.Limit = Convert.ToBoolean(dt.Rows[i]["Limit"].ToString());
                        fam.Version = dt.Rows[i]["Version"].ToString().Trim();
                        fam.SetDate(Convert.ToDateTime(dt.Rows[i]["Date"].ToString().Trim()));
                        fam.Description = dt.Rows[i]["Description"].ToString().Trim();
                        fam.SetParentId(new Guid(dt.Rows[i]["ParentId"].ToString().Trim()));
                        fam.SetDatabase(mDatabase);
                        fam.KeyName = dt.Rows[i]["KeyName"].ToString().Trim();
                        if (dt.Rows[i]["eID1"].ToString() != "")
                        {
                            fam.ExData.Eid1 = Convert.ToInt32(dt.Rows[i]["eID1"].ToString());
                        }
                        if (dt.Rows[i]["eID2"].ToString() != "")
                        {
                            fam.ExData.Eid2 = Convert.ToInt32(dt.Rows[i]["eID2"].ToString());
                        }
                        fam.ExData.Tag1 = dt.Rows[i]["tag1"].ToString();
                        fam.ExData.Tag2 = dt.Rows[i]["tag2"].ToString();
                        fams.Add(fam);
                    }
                }

            }
            catch { }
            return fams;
        }
        /// <summary>
        /// 根据时间查询族文件
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        public List<DbFamily> SearchFamily(DateTime startTime, DateTime endTime)
        {
            List<DbFamily> fams = new List<DbFamily>();
            try
            {
                // Same date filter as the paged overload, without slicing.
                DataTable dt = mDatabase.ExecQuery(string.Format("select [FamilyImg],[Limit],[FamilyName],[ParentId],[Version],[Date],[Description],[GUID],[KeyName],[eID1],[eID2],[tag1],[tag2] from [FamilyTable] where [Date] BETWEEN '{0}' AND '{1}'", startTime.ToString("yyyy-MM-dd"), endTime.ToString("yyyy-MM-dd")));
                if (null != dt)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        byte[] imgs = (byte[])dt.Rows[i]["FamilyImg"];
                        System.Drawing.Image img = new System.Drawing.Bitmap(new MemoryStream(imgs));
                        DbFamily fam = new DbFamily(dt.Rows[i]["FamilyName"].ToString().Trim(), img, new Guid(dt.Rows[i]["GUID"].ToString().Trim()));
                        fam.Limit = Convert.ToBoolean(dt.Rows[i]["Limit"].ToString());
                        fam.Version = dt.Rows[i]["Version"].ToString().Trim();
                        fam.SetDate(Convert.ToDateTime(dt.Rows[i]["Date"].ToString()));
                        fam.Description = dt.Rows[i]["Description"].ToString().Trim();
                        fam.SetParentId(new Guid(dt.Rows[i]["ParentId"].ToString().Trim()));
                        fam.SetDatabase(mDatabase);
                        fam.KeyName = dt.Rows[i]["KeyName"].ToString().Trim();
                        if (dt.Rows[i]["eID1"].ToString() != "")
                        {
                            fam.ExData.Eid1 = Convert.ToInt32(dt.Rows[i]["eID1"].ToString());
                        }
                        if (dt.Rows[i]["eID2"].ToString() != "")
                        {
                            fam.ExData.Eid2 = Convert.ToInt32(dt.Rows[i]["eID2"].ToString());
                        }
                        fam.ExData.Tag1 = dt.Rows[i]["tag1"].ToString();
                        fam.ExData.Tag2 = dt.Rows[i]["tag2"].ToString();
                        fams.Add(fam);
                    }
                }
            }
            catch { }
            return fams;
        }

        /// <summary>
        /// 根据时间查询族文件
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns>符合条件的族文件个数</returns>
        public int SearchFamilyCount(DateTime startTime, DateTime endTime)
        {
            int count = 0;
            try
            {
                // Uses the same date filter as the two date searches, so it counts what the
                // unpaged overload returns. Any failure gives 0.
                DataTable dt = mDatabase.ExecQuery(string.Format("select [FamilyImg],[Limit],[FamilyName],[ParentId],[Version],[Date],[Description],[GUID],[KeyName],[eID1],[eID2],[tag1],[tag2] from [FamilyTable] where [Date] BETWEEN '{0}' AND '{1}'", startTime.ToString("yyyy-MM-dd"), endTime.ToString("yyyy-MM-dd")));

            
                if (null != dt)
                {
                    count = dt.Rows.Count;
                }
            }
            catch { }
            return count;
        }
    }
}

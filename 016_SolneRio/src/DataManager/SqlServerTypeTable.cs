/*
 * Keeps a family library in a database. DbCategory is one node in a category tree: it finds its
 * parents by looking up ParentId in its Database's CategoryTable, and it edits itself through that
 * database's category, family and parameter tables. SqlServerTypeTable stores each family's types
 * as rows in a table of their own, named after the family's Guid. A family's table comes from
 * Create, and AddColumns extends it later. Its rows are written by Add and Update, and read back
 * by DataTable, the indexers and the symbol-building methods. It builds each SQL statement as
 * text, with bracketed column names and single-quoted values whose quotes are doubled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using System.Data.Common;

namespace SolneRio.DataManager
{
    #region Category
    /// <summary>
    /// 族库分类
    /// </summary>
    /// 
    [System.ComponentModel.DefaultProperty("Category")]
    public class DbCategory : Parent
    {
        /// <summary>
        /// Sets both the name and KeyName from cName, records the parent Guid, and creates a new
        /// Guid. A loader can replace that Guid later through SetId.
        /// </summary>
        public DbCategory(string cName, System.Guid pId)
        {
            mName = cName;
            mParentId = pId;
            mGuid = Guid.NewGuid();
            mKeyName = cName;
        }
        /// <summary>
        /// Leaves mParentId at Guid.Empty until SetParentId or the other constructor supplies a
        /// parent.
        /// </summary>
        public DbCategory(string cName)
        {
            mName = cName;
            mGuid = Guid.NewGuid();
            mKeyName = cName;
        }
        private System.Drawing.Image mImage;
        [System.ComponentModel.Description("图片")]
        [System.ComponentModel.Category("属性")]
        [System.ComponentModel.DisplayName("图片")]
        public System.Drawing.Image Image
        {
            get { return mImage; }
            set { mImage = value; }
        }   
        /// <summary>
        /// Holds the Guid of the parent category. For a top-level category, GetParent expects it to
        /// equal the Guid of the first subject in SubjectTable.
        /// </summary>
        private System.Guid mParentId;
        [System.ComponentModel.Browsable(false)]
        public System.Guid ParentId
        {
            get { return mParentId; }
        }
        /// <summary>
        /// 设置Id
        /// </summary>
        /// <param name="id"></param>
        public void SetId(Guid id)
        {
            // Changes only the in-memory id. No table is written here.
            mGuid = id;
        }
        /// <summary>
        /// 设置父节点ID
        /// </summary>
        /// <param name="pId"></param>
        public void SetParentId(Guid pId)
        {
            // Changes only the in-memory link. ReParent is what saves it, through
            // CategoryTable.Update.
            mParentId = pId;
        }
        //图例名
        private string mKeyName;
        /// <summary>
        /// Starts out equal to the constructor's name but is stored apart from it, so ReName
        /// changes Name and leaves KeyName as it was.
        /// </summary>
        [System.ComponentModel.DisplayName("图例名")]
        [System.ComponentModel.Description("图例名")]
        [System.ComponentModel.Category("属性")]
        public string KeyName
        {
            get
            {
                return mKeyName;
            }
            set
            {
                mKeyName = value;
            }
        }
        /// <summary>
        /// 参数集合
        /// </summary>
        public List<DbParamDefinition> ParamDefinitionList = new List<DbParamDefinition>();
        /// <summary>
        /// 获取包含的参数集合
        /// </summary>
        /// <returns></returns>
        public List<DbParamDefinition> GetParamDefinitionList()
        {
            //我的
            List<DbParamDefinition> dpdCol = Database.CategoryParamTable[this];
            //父
            List<DbCategory> parents = GetAllParents();
            // The result starts with this category's own definitions from CategoryParamTable. It
            // then adds every ancestor's definitions, taking ancestors in GetAllParents order, so
            // the nearest parent's come first.
            foreach (DbCategory pDc in parents)
            {
                List<DbParamDefinition> tempDpd = pDc.Database.CategoryParamTable[pDc];
                foreach (DbParamDefinition temp in tempDpd)
                {
                    // Limit is set on each inherited definition to mark that it comes from an
                    // ancestor and not from this category.
                    temp.Limit = true;
                    dpdCol.Add(temp);
                }
            }
            return dpdCol;
        }
        /// <summary>
        /// 删除分类
        /// </summary>
        /// <returns></returns>
        public bool Remove()
        {
            // Only an empty, non-system category can be removed: it throws if Limit is set, if any
            // family belongs to it, or if any child category sits under it.
            if (Limit == true)
            {
                throw new Exception("无法删除系统分类");
            }
            //判断是否含在该类里的族
            if (Database.FamilyTable[this].Count > 0)
            {
                throw new Exception("该分类下包含族，请先清除此分类包含内容后重新删除");
            }
            if (Database.CategoryTable[this].Count > 0)
            {
                throw new Exception("该分类下包含分类，请先清除此分类包含内容后重新删除");
            }

            //删除分类
            Database.CategoryParamTable.Remove(this);
            // The parameter entry is removed first. The return value then reflects only whether
            // the category row was removed.
            if (Database.CategoryTable.Remove(this))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 重命名分类名称
        /// </summary>
        /// <param name="newName">新名称</param>
        /// <returns></returns>
        public bool ReName(string newName)
        {
            // System categories (Limit set) cannot be renamed. The new name is assigned before
            // Update runs, so the in-memory Name holds it whatever Update returns.
            if (Limit == true)
            {
                throw new Exception("系统分类无法改名");
            }
            mName = newName;
            if (Database.CategoryTable.Update(this))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 移动分类位置
        /// </summary>
        /// <param name="newParent">新位置</param>
        /// <returns></returns>
        public bool ReParent(Parent newParent)
        {
            // The old parent id is kept in pid so that the in-memory link can be put back if
            // Update throws. Update's boolean result is not checked, so only an exception counts
            // as failure.
            if (Limit == true)
            {
                throw new Exception("系统分类无法移动");
            }
            Guid pid = ParentId;
            SetParentId(newParent.Guid);
            try
            {
                Database.CategoryTable.Update(this);
                return true;
            }
            catch
            {
                // Restores the previous parent after a failed Update, so the object still matches
                // the stored row.
                this.SetParentId(pid);
                return false;
            }
        }
        /// <summary>
        /// 获得所有父分类
        /// </summary>
        /// <returns></returns>
        public List<DbCategory> GetAllParents()
        {
            // The loop body is empty because GetParent walks the whole chain in one recursive call
            // and always ends by returning false. Example: if A is under B, B is under C, and C's
            // parent is the subject, A.GetAllParents() returns [B, C].
            List<DbCategory> cl = new List<DbCategory>();
            while (GetParent(this, ref cl))
            {
                ;
            }
            return cl;
        }

        private bool GetParent(DbCategory category, ref List<DbCategory> cl)
        {
            if (category != null)
            {
                // The walk stops when the parent is the first subject's Guid. That top-level
                // category's subject parent is not added to the list.
                if (category.ParentId != Database.SubjectTable.AllSubject()[0].Guid)
                {
                    // The parent is looked up through this category's own database, even while the
                    // walk is visiting an ancestor.
                    DbCategory pCate = mDatabase.CategoryTable[category.ParentId];
                    cl.Add(pCate);
                    return GetParent(pCate, ref cl);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 在分类中添加族
        /// </summary> 
        /// <param name="family">族名</param>
        /// <param name="fi">族路径</param>
        /// <returns></returns>
        public bool AddFamily(DbFamily family, System.IO.FileInfo fi)
        {
            // All four table writes share transaction tr, so if any one throws, the rollback
            // undoes them all. Whatever the cause, the catch replaces the original exception with
            // a duplicate-name message.
            using (DbTransaction tr = mDatabase.StartTransaction())
            {
                try
                {

                    //在家族表中添加族
                    Database.FamilyTable.Add(this, family, tr);

                    //在族文件表中添加文件
                    Database.FamilyFileTable.Add(family, fi, tr);

                    //在族定义表中创建族
                    Database.TypeTable.Create(family, tr);

                    // Stores the same parameter list that TypeTable.Create has just used to choose
                    // the new table's columns.
                    Database.FamilyParamTable.Add(family, family.ParamDefinitionList, tr);

                    //设置族数据库为当前族库
                    family.SetDatabase(mDatabase);

                    //设置族父分类为当前分类
                    family.SetParentId(Guid);
                    // SetDatabase and SetParentId change only the in-memory family, and they run
                    // before the commit.
                    tr.Commit();
                    return true;
                }
                catch
                {
                    tr.Rollback();
                    throw new Exception("添加失败，请检查该分类下是否包含重名族");
                }
            }
        }
        /// <summary>
        /// 获取子分类
        /// </summary>
        /// <param name="cName"></param>
        /// <returns></returns>
        public DbCategory this[string cName]
        {
            // Returns the first category in GetAllChildren(true) whose Name equals cName, using
            // case-sensitive ordinal string.Equals. Returns null if nothing matches.
            get
            {
                DbCategory cate = null;
                List<DbCategory> children = GetAllChildren(true);
                foreach (DbCategory temp in children)
                {
                    if (temp.Name.Equals(cName))
                    {
                        cate = temp;
                        break;
                    }
                }
                return cate;
            }
        }
        /// <summary>
        /// 获取子分类
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public DbCategory this[Guid guid]
        {
            // Works like the name indexer but matches on Guid. Any exception while listing the
            // children is swallowed, so the result is then null.
            get
            {
                DbCategory cate = null;
                try
                {
                    List<DbCategory> children = GetAllChildren(true);
                    foreach (DbCategory temp in children)
                    {
                        if (temp.Guid.Equals(guid))
                        {
                            cate = temp;
                            break;
                        }
                    }
                }
                catch
                {
                }
                return cate;
            }
        }
        /// <summary>
        /// 获取分类所属的项目
        /// </summary>
        /// <returns></returns>
        public SubjectType GetSubjectType()
        {
            // Throws when the category has not been given a database. Otherwise it reports the
            // subject type of that database's SubjectTable.
            if (Database != null)
            {
                return Database.SubjectTable.SubjectType;
            }
            else
            {
                throw new Exception("未加入数据库。");
            }
        }
        /// <summary>
        /// 获取该分类的主分类
        /// </summary>
        /// <returns></returns>
        public DbCategory MainCategory()
        {
            // Climbs one parent at a time until the CategoryTable lookup of the parent id returns
            // null. It returns the top-level category, or this category if it is already
            // top-level.
            DbCategory tempCategory = this;
            bool hasParent = HasParentCategory(tempCategory);
            while (hasParent)
            {
                tempCategory = tempCategory.Database.CategoryTable[tempCategory.mParentId];
                hasParent = HasParentCategory(tempCategory);
            }
            return tempCategory;
        }
        /// <summary>
        /// 测试是否为系统大分类
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        static private bool HasParentCategory(DbCategory category)
        {
            //如果不是顶级分类
            if (category.Database.CategoryTable[category.mParentId] != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the display name, so lists and combo boxes show categories by Name.
        /// </summary>
        public override string ToString()
        {
            return mName;
        }
    }
    #endregion

    /// <summary>
    /// Sql Sever类型表
    /// </summary>
    class SqlServerTypeTable : ITypeTable
    {
        /// <summary>
        /// The database that runs every command this table builds.
        /// </summary>
        private FamilyLibDatabase mDatabase;
        public SqlServerTypeTable(FamilyLibDatabase db)
        {
            mDatabase = db;
        }
        /// <summary>
        /// 在族中定义类型
        /// </summary>
        /// <param name="typeTable">添加的数据</param>
        /// <param name="family"></param>
        /// <param name="tr">事物处理</param>
        /// <returns></returns>
        public bool Add(DataTable typeTable, DbFamily family, DbTransaction tr)
        {
            // TypeId is dropped because Create defines it as an identity column that the database
            // fills in. Note that this changes the caller's DataTable.
            if (typeTable.Columns.Contains("TypeId"))
            {
                typeTable.Columns.Remove("TypeId");
            }
            // Builds the column list once, with the family's Guid as the table name. Example: with
            // columns 规格名 and Width, it gives insert into [guid]([规格名],[Width]) values (.
            string insertCommand = "insert into [" + family.Guid.ToString() + "](" + "[" + typeTable.Columns[0].ColumnName + "]";
            for (int i = 1; i < typeTable.Columns.Count; i++)
            {
                insertCommand += ",[" + typeTable.Columns[i].ColumnName + "]";
            }
            insertCommand += ") " + "values (";
            // Each row must have a 规格名 column; rows where it is blank are skipped with a message.
            // Every value, whatever its column type, is written as a quoted literal with single
            // quotes doubled, so O'Neil becomes 'O''Neil'.
            for (int j = 0; j < typeTable.Rows.Count; j++)
            {
                //规格名为空的情况
                if (typeTable.Rows[j]["规格名"].ToString().Trim() == "")
                {
                    MessageBox.Show(family.Name + "族，第" + (j + 1).ToString() + "条记录规格名为空,添加失败。", "族库管理");
                    continue;
                }
                string tempCommand = insertCommand;
                tempCommand += "'" + typeTable.Rows[j][0].ToString().Replace("'", "''") + "'";
                for (int k = 1; k < typeTable.Columns.Count; k++)
                {
                    tempCommand += ",'" + typeTable.Rows[j][k].ToString().Replace("'", "''") + "'";
                }
                tempCommand += ")";
                // A row that fails, such as one breaking the unique 规格名 constraint, is reported
                // and skipped. The exception does not reach the caller, so the remaining rows are
                // still attempted.
                try
                {
                    //添加值类型
                    mDatabase.ExecuteCommand(tempCommand, tr);
                }
                catch
                {
                    MessageBox.Show(family.Name + "族，第" + (j + 1).ToString() + "条记录添加失败,请确认是否与已有规格重名。", "族库管理");
                    continue;
                }
            }
            // Clears the caller's rows after all the attempts, failed ones included. The method
            // returns true in every case.
            typeTable.Rows.Clear();
            return true;
        }
        /// <summary>
        /// 修改类型表的值
        /// </summary>
        /// <param name="typeTable"></param>
        /// <param name="family"></param>
        public void Update(DataTable typeTable, DbFamily family)
        {
            // Expects the layout that DataTable(family) returns: column 0 is TypeId, used only in
            // WHERE, and column 1 onward is assigned. This means 规格名 itself can be changed. It
            // runs outside any transaction.
            for (int i = 0; i < typeTable.Rows.Count; i++)
            {
                //规格名为空的情况
                if (typeTable.Rows[i]["规格名"].ToString().Trim() == "")
                {
                    MessageBox.Show("第" + (i + 1).ToString() + "条记录规格名为空,更新失败。", "族库管理");
                    continue;
                }
                string tempCommand = string.Format("UPDATE [{0}] SET [{1}]='{2}'", family.Guid.ToString(),
                         typeTable.Columns[1].ColumnName, typeTable.Rows[i][1].ToString().Replace("'", "''"));
                for (int j = 2; j < typeTable.Columns.Count; j++)
                {
                    tempCommand += string.Format(",[{0}]='{1}'", typeTable.Columns[j].ColumnName,
                         typeTable.Rows[i][j].ToString().Replace("'", "''"));
                }
                tempCommand += string.Format(" WHERE [TypeId]='{0}'", typeTable.Rows[i]["TypeId"].ToString().Replace("'", "''"));
                // A negative result from ExecuteCommand is treated as failure for that row. The
                // loop then carries on with the next row.
                if (mDatabase.ExecuteCommand(tempCommand) < 0)
                {
                    MessageBox.Show("第" + (i + 1).ToString() + "条记录修改失败");
                    continue;
                }
            }
        }
        /// <summary>
        /// 获取族类型对象
        /// </summary>
        /// <param name="family">族</param>
        /// <param name="name">规格</param>
        /// <returns></returns>
        public DbFamilySymbol this[DbFamily family, string name]
        {
            get
            {
                // Always returns a symbol tied to this database, even when no row matches. In that
                // case its Params collection stays empty. The lookup uses the trimmed name.
                DbFamilySymbol fs = new DbFamilySymbol(family, name);

                fs.SetDatabase(mDatabase);
                //写入sql语句
                string queryCommand = string.Format("select * from [{0}] where [规格名]='{1}'", family.Guid.ToString(), name.Trim().Replace("'", "''"));

                //返回值存入dataTable
                DataTable dt = mDatabase.ExecQuery(queryCommand);

                //返回值行数大于0
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Removing the two key columns leaves only parameter columns, so index i
                    // points both to the column name and to the value in dt.Rows[0][i]. Only the
                    // first row is read, because 规格名 is unique.
                    dt.Columns.Remove("规格名");
                    dt.Columns.Remove("TypeId");
                    //实例化族参数表
                    IFamilyParamTable ft = new SqliteFamilyParamTable(mDatabase);

                    //遍历参数定义
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        string paraName = dt.Columns[i].ColumnName;
                        DbParamDefinition ftPdf = ft[family, paraName];
                        // Columns with no parameter definition for the family, and definitions for
                        // instance parameters, are skipped.
                        if (ftPdf != null && ftPdf.ParamDefinitionType != ParamDefinitionType.InstanceParam)
                        {
                            //实例化族参数
                            DbParameter ftPara = new DbParameter(ftPdf, dt.Rows[0][i]);

                            //添加族参数到规格的参数集合
                            fs.Params.Add(ftPara);
                        }
                    }
                }
                return fs;
            }
        }

        /// <summary>
        /// 由SQL查询语句查询类型表
        /// </summary>
        public DataTable SelectTypes(string SQL)
        {
            // Runs the given SQL text exactly as it is passed in.
            return mDatabase.ExecQuery(SQL);
        }

        /// <summary>
        /// 在文档中创建族类型
        /// </summary>
        public FamilySymbol CreateFamilySymbol(DbFamily family, string name, Document doc)
        {
            // Builds the symbol through the family/name indexer, then has it create the type in
            // doc.
            return this[family, name].Create(doc);
        }

        /// <summary>
        /// 在文档中创建族类型，host 为族的主体方式（5 为基于面）
        /// </summary>
        public FamilySymbol CreateFamilySymbol(DbFamily family, string name, Document doc, ref int host)
        {
            // Same as the overload above, but passes host by reference to the symbol's Create.
            return this[family, name].Create(doc, ref host);
        }

        /// <summary>
        /// 在族中添加列
        /// </summary>
        /// <param name="family"></param>
        /// <param name="paramDefs"></param>
        /// <param name="tr"></param>
        public void AddColumns(DbFamily family, List<DbParamDefinition> paramDefs, DbTransaction tr)
        {
            // Every column added here is varchar(50) whatever its StorageType, unlike the typed
            // columns made by Create. A failure on one column, such as a name that already exists,
            // is ignored and the loop goes on.
            for (int i = 0; i < paramDefs.Count; i++)
            {
                try
                {
                    //增加值类型列
                    mDatabase.ExecuteCommand("alter table [" + family.Guid.ToString() + "] add [" + paramDefs[i].Name + "] varchar(50)", tr);
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// 创建族表
        /// </summary>
        /// <param name="family">族</param>
        /// <param name="tr">事物处理</param>
        /// <returns></returns>
        public bool Create(DbFamily family, DbTransaction tr)
        {
            // Example: for Width (Double, TypeParam) and Mark (String, InstanceParam), it gives
            // create table [guid] ([TypeId] integer PRIMARY KEY identity,[规格名] varchar(50) NOT
            // NULL unique,[Width] real);. Mark gets no column because only CustomParam and
            // TypeParam definitions become columns.
            try
            {
                //创建sql语句
                string createCommand = string.Format("create table [{0}] ([TypeId] integer PRIMARY KEY identity," +
                    "[规格名] varchar(50) NOT NULL unique", family.Guid.ToString());
                //添加类型参数列
                for (int i = 0; i < family.ParamDefinitionList.Count; i++)
                {
                    string paraType = getTypeStringFromStorageType(family.ParamDefinitionList[i].StorageType);
                    if (family.ParamDefinitionList[i].ParamDefinitionType == ParamDefinitionType.CustomParam || family.ParamDefinitionList[i].ParamDefinitionType == ParamDefinitionType.TypeParam)
                    {
                        createCommand += string.Format(",[{0}] {1}", family.ParamDefinitionList[i].Name.Trim(),
                             paraType);
                    }
                }
                createCommand += ");";

                //创建表
                if (mDatabase.ExecuteCommand(createCommand, tr) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Passes any failure on to the caller, so that AddFamily can roll back its
                // transaction.
                throw ex;
            }
        }
        /// <summary>
        /// 获取Sql数据类型
        /// </summary>
        /// <param name="storageType">revit数据类型</param>
        /// <returns></returns>
        private string getTypeStringFromStorageType(StorageType storageType)
        {
            // Integer maps to integer and Double to real. None, String, ElementId and any other
            // StorageType map to varchar(100).
            string type = "varchar(100)";
            if (storageType == StorageType.None || storageType == StorageType.String || storageType == StorageType.ElementId)
            {
                type = "varchar(100)";
            }
            else if (storageType == StorageType.Integer)
            {
                type = "integer";
            }
            else if (storageType == StorageType.Double)
            {
                type = "real";
            }
            return type;
        }
        /// <summary>
        /// 删除族定义表
        /// </summary>
        /// <param name="family"></param>
        /// <param name="tr"></param>
        /// <returns></returns>
        public bool Drop(DbFamily family, DbTransaction tr)
        {
            try
            {
                // Drops the family's type table inside tr. The result depends on the count that
                // ExecuteCommand returns.
                if (mDatabase.ExecuteCommand("drop table [" + family.Guid.ToString() + "]", tr) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 获取族定义表
        /// </summary>
        /// <param name="family"></param>
        /// <returns></returns>
        public DataTable DataTable(DbFamily family)
        {
            //族参数表
            SqliteFamilyParamTable ft = new SqliteFamilyParamTable(mDatabase);
            //取族定义列集合
            List<DbParamDefinition> defs = ft[family];
            //对列集合排序
            defs.Sort(new ParamDefinitionComp());
            //记录查询列
            string searchString = "[TypeId],[规格名]";
            //迭代列集合
            for (int i = 0; i < defs.Count; i++)
            {
                // Puts TypeId and 规格名 first and then the non-instance parameters in
                // ParamDefinitionComp order. Update relies on this order.
                DbParamDefinition def = defs[i];
                if (def.ParamDefinitionType != ParamDefinitionType.InstanceParam)
                {
                    searchString += ",[" + def.Name + "]";
                }
            }
            // Reads every type row of the family's table, returning only the selected columns.
            return mDatabase.ExecQuery("select " + searchString + " from [" + family.Guid.ToString() + "]");
        }
        /// <summary>
        /// 族规格集合
        /// </summary>
        /// <param name="family"></param>
        /// <returns></returns>
        public List<string> this[DbFamily family]
        {
            get
            {
                // Gives the family's 规格名 values in the order the query returns its rows. It is
                // empty when the family has no types.
                List<string> typenameList = new List<string>();
                DataTable dt = DataTable(family);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    typenameList.Add(dt.Rows[i]["规格名"].ToString());
                }
                return typenameList;
            }
        }
        /// <summary>
        /// 删除族类型
        /// </summary>
        /// <param name="typeId">族id</param>
        /// <param name="family">族</param>
        /// <returns></returns>
        public bool Remove(int typeId, DbFamily family)
        {
            // typeId is written as a quoted literal against the integer TypeId column. Any result
            // other than -1 counts as success.
            string deleteCommand = "delete from [" + family.Guid.ToString() + "] where [TypeId]='" + typeId + "'";
            if (mDatabase.ExecuteCommand(deleteCommand) != -1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 创建族表
        /// </summary>
        /// <param name="family">族库族</param>
        /// <param name="dt">创建数据</param>
        /// <param name="tr">事物处理</param>
        /// <returns></returns>
        public bool Create(DbFamily family, DataTable dt, DbTransaction tr)
        {
            // The first column of dt, whatever its name, becomes the identity primary key. Each
            // remaining column is typed from its DataType. Unlike the other Create, this one adds
            // no unique 规格名 constraint.
            try
            {
                //创建sql语句
                string createCommand = string.Format("create table [{0}] ([{1}] integer PRIMARY KEY identity", family.Guid.ToString(), dt.Columns[0].ColumnName.Trim());
                //添加类型参数列
                for (int i = 1; i < dt.Columns.Count; i++)
                {
                    string paraType = getTypeStringFromType(dt.Columns[i].DataType);
                    createCommand += string.Format(",[{0}] {1}", dt.Columns[i].ColumnName.Trim(),
                         paraType);
                }
                createCommand += ");";
                //创建表
                if (mDatabase.ExecuteCommand(createCommand, tr) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 获取Sql数据类型
        /// </summary>
        /// <param name="type">类型</param>
        /// <returns></returns>
        private string getTypeStringFromType(System.Type type)
        {
            // string maps to varchar(50), int and long to int, double to real, and null to the
            // text DBNull. Any other type, such as DateTime, falls back to varchar(50).
            string typeString = "varchar(50)";
            if (type == typeof(string))
            {
                typeString = "varchar(50)";
            }
            else if (type == typeof(int) || type == typeof(long))
            {
                typeString = "int";
            }
            else if (type == typeof(double))
            {
                typeString = "real";
            }
            else if (type == null)
            {
                typeString = "DBNull";
            }
            return typeString;
        }
    }
}

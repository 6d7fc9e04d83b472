/*
 * Connects to a SQL Server family-library database as soon as it is constructed. The connection
 * string is built from a ConnectData and the database name. Each table property returns a new
 * accessor object that wraps this database. Download copies the library to a local SQLite file: it
 * writes an embedded template chosen by subject type, then imports the server categories the
 * template lacks, together with their families. A static method only checks whether a given
 * server, database and login can be opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using Assist;

namespace SolneRio.DataManager
{
    /// <summary>
    /// SQL Server数据库管理类。核心功能：
    /// 1. 链接SQL Server数据库。
    /// 2. 得到SQL Server数据库中的相应表。
    /// 3. 得到SQL Server数据库连接字符创。
    /// </summary>
    public class SqlServerDatabase : FamilyLibDatabase
    {
        #region Private Field

        /// <summary>
        /// 连接数据链接参数
        /// </summary>
        private ConnectData mConnectData;

        #endregion

        #region Public Property

        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public ConnectData ConnectData
        {
            get
            {
                return this.mConnectData;
            }
        }

        public override string ConnStr
        {
            get
            {
                // Uses SQL Server authentication with the ConnectData user and password instead of
                // Windows authentication, and limits the pool to 10 connections. For example, an
                // IP of "srv" and a name of "Lib" give "Data Source=srv;Initial Catalog=Lib;…;Max
                // Pool Size=10".
                return "Data Source=" + this.mConnectData.IP
                + ";Initial Catalog=" + this.mName
                + ";Integrated Security=False"
                + ";User ID=" + this.mConnectData.UserName
                + ";Password=" + this.mConnectData.Password
                + ";Max Pool Size=10";
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// 构造函数，连接确定库名的构件库
        /// </summary>
        /// <param name="name"></param>
        public SqlServerDatabase(string name, ConnectData cd)
        {
            // ConnStr reads both mConnectData and mName, so both must be assigned before the
            // connection below is built from it.
            this.mConnectData = cd;

            this.mName = name;

            dbCon = new SqlConnection(this.ConnStr);

            // The connection opens inside the constructor, so a connection failure throws out of
            // it. Once open, dbCon stays open for the table accessors.
            dbCon.Open();
        }

        #endregion

        #region Table

        /// <summary>
        /// 专业表访问类
        /// </summary>
        public override ISubjectTable SubjectTable
        {
            get
            {
                // Every read builds a new accessor that holds only a reference to this database,
                // so callers can discard it freely.
                return new SqlServerSubjectTable(this);
            }
        }

        /// <summary>
        /// 族库分类表访问类
        /// </summary>
        public override ICategoryTable CategoryTable
        {
            get
            {
                return new SqlServerCategoryTable(this);
            }
        }

        /// <summary>
        /// 分类参数表访问类
        /// </summary>
        public override ICategoryParamTable CategoryParamTable
        {
            get
            {
                return new SqlServerCategoryParamTable(this);
            }
        }

        /// <summary>
        /// 族访问类
        /// </summary>
        public override IFamilyTable FamilyTable
        {
            get
            {
                return new SqlServerFamilyTable(this);
            }
        }

        /// <summary>
        /// 族参数表访问类
        /// </summary>
        public override IFamilyParamTable FamilyParamTable
        {
            get
            {
                return new SqlServerFamilyParamTable(this);
            }
        }

        /// <summary>
        /// 族类型访问类
        /// </summary>
        public override ITypeTable TypeTable
        {
            get
            {
                return new SqlServerTypeTable(this);
            }
        }

        public override IFamilyFileTable FamilyFileTable
        {
            get
            {
                return new SqlServerFamilyFileTable(this);
            }
        }

        #endregion

        #region Other Method

        /// <summary>
        /// 将当前专业体系嵌入族库下载至客户端
        /// </summary>
        /// <param name="fileName">下载SQLite数据库名</param>
        /// <returns>true：下载成功；false：下载失败</returns>
        public bool Download(string fileName)
        {
            try
            {

                byte[] bytes = null;

                // The subject type comes from the GUID in the first row of SubjectTable on the
                // server.
                SubjectType sType = this.SubjectTable.SubjectType;

                // Each subject loads the embedded resource named by its matching DbFileName member
                // and casts it to a byte array. A resource that is not a byte array gives null,
                // and a subject type not listed leaves bytes as null.
                switch (sType)
                {
                    case SubjectType.Architecture: bytes = Resource1.ResourceManager.GetObject(ArchDbFileName) as byte[];
                        break;
                    case SubjectType.Electric: bytes = Resource1.ResourceManager.GetObject(ElectricDbFileName) as byte[];
                        break;
                    case SubjectType.Plumbing: bytes = Resource1.ResourceManager.GetObject(PlumbingDbFileName) as byte[];
                        break;
                    case SubjectType.HVAC: bytes = Resource1.ResourceManager.GetObject(HvacDbFileName) as byte[];
                        break;
                    case SubjectType.System: bytes = Resource1.ResourceManager.GetObject(SystemDbFileName) as byte[];
                        break;
                    default:
                        break;
                }

                // The template file must be written first, because the SQLite database below is
                // opened from the same path.
                Assist.FileUtil.WriteFile(bytes, fileName);

                SqliteDatabase db = new SqliteDatabase(fileName);

                List<CategoryForAdd> dbCategories = new List<CategoryForAdd>();

                List<DbCategory> allCategoryDelta = this.CategoryTable.GetAll();

                List<DbCategory> allCategoryInFile = db.CategoryTable.GetAll();

                // Except drops the categories the template file already has, comparing them by
                // DbCategory equality. Only server categories missing from the file go on to be
                // imported.
                allCategoryDelta = allCategoryDelta.Except(allCategoryInFile).ToList<DbCategory>();

                foreach (DbCategory dbCategory in allCategoryDelta)
                {
                    CategoryForAdd dcfa = new CategoryForAdd(dbCategory);

                    dcfa.FamilyList = dbCategory.GetAllFamilies(false);

                    dbCategories.Add(dcfa);
                }

                // Returns Import's result. Any exception thrown anywhere above, including a failed
                // resource lookup or file write, makes the method return false.
                return db.Import(this, dbCategories);

            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// 测试数据库链接能否成功
        /// </summary>
        /// <param name="server">主机地址</param>
        /// <param name="dbName">数据库名</param>
        /// <param name="uId">用户名</param>
        /// <param name="pwd">密码</param>
        /// <returns></returns>
        public static bool TestConnect(string server, string dbName, string uId, string pwd)
        {
            try
            {
                // Builds a separate connection string with the Server, Database, Uid and Pwd
                // keywords and no pool setting, independent of any instance.
                string sqlStr = "Server ={0};Database ={1}; Uid ={2}; Pwd ={3};";
                string connStr = string.Format(sqlStr, server, dbName, uId, pwd);

                tConn.ConnectionString = connStr;
                // Opening and then closing the connection is only a probe. Any exception,
                // including a malformed connection string, returns false.
                tConn.Open();

                tConn.Close();
                tConn.Dispose();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 数据库链接
        /// </summary>
        static SqlConnection tConn = new SqlConnection();

        #endregion
    }

    /// <summary>
    /// 需要添加到族库下载至客户端的分类对象数据结构
    /// </summary>
    public class CategoryForAdd
    {
        #region Property
        /// <summary>
        /// 下一级所有族
        /// </summary>
        public List<DbFamily> FamilyList { get; set; }

        /// <summary>
        /// 父分类
        /// </summary>
        public DbCategory Parent { get; set; }

        /// <summary>
        /// 分类
        /// </summary>
        public DbCategory Category { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="category">转载的分类</param>
        public CategoryForAdd(DbCategory category)
        {
            // Parent and FamilyList start unset; Download fills only FamilyList.
            this.Category = category;
        }

        public override string ToString()
        {
            // Reads Category.Name, so Category must be non-null.
            return this.Category.Name;
        }
        #endregion
    }
}

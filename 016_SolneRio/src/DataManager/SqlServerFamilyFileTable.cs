/*
 * Stores and fetches family files as binary blobs in FamilyFileTable, keyed by the family GUID as
 * a string. Add and Remove run in the caller's transaction. The indexer writes the stored blob out
 * to an .rfa file beside the assembly and returns that file.
 */
using System.Data;
using System.Data.Common;
using System.IO;

namespace SolneRio.DataManager
{
    /// <summary>
    /// SQL Server 族文件表(FamilyFile)访问类。
    /// </summary>
    public class SqlServerFamilyFileTable : IFamilyFileTable
    {
        private FamilyLibDatabase mDatabase;

        public SqlServerFamilyFileTable(FamilyLibDatabase db)
        {
            this.mDatabase = db;
        }

        /// <summary>
        /// 在调用者的事务中保存族文件
        /// </summary>
        public bool Add(DbFamily family, FileInfo fi, DbTransaction tr)
        {
            byte[] bytes = Assist.FileUtil.ReadFile(fi.FullName);
            // Add reports true whenever no exception occurs; the row count is not checked.
            mDatabase.ExecuteCommand("insert into [FamilyFileTable] ([FamilyGUID],[FamilyFile]) values (@p0,@p1)", tr, family.Guid.ToString(), bytes);
            return true;
        }

        public bool Remove(DbFamily family, DbTransaction tr)
        {
            mDatabase.ExecuteCommand("delete from [FamilyFileTable] where [FamilyGUID]=@p0", tr, family.Guid.ToString());
            return true;
        }

        /// <summary>
        /// 把族文件写到程序集目录下的 HY_族名.rfa 并返回；没有该族时为 null
        /// </summary>
        public FileInfo this[DbFamily family]
        {
            get
            {
                DataTable dt = mDatabase.ExecQuery("select [FamilyFile] from [FamilyFileTable] where [FamilyGUID]=@p0", family.Guid.ToString());
                if (dt.Rows.Count == 0)
                {
                    return null;
                }
                string dir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                // The file name comes from the family name, so families with the same name share
                // one path.
                string filepath = Path.Combine(dir, "HY_" + family.Name + ".rfa");
                Assist.FileUtil.WriteFile((byte[])dt.Rows[0][0], filepath);
                return new FileInfo(filepath);
            }
        }

        public bool Replace(DbFamily family, FileInfo fi)
        {
            byte[] bytes = Assist.FileUtil.ReadFile(fi.FullName);
            // Replace uses no transaction and returns false when no row has that GUID.
            return mDatabase.ExecuteCommand("update [FamilyFileTable] set [FamilyFile]=@p0 where [FamilyGUID]=@p1", null, bytes, family.Guid.ToString()) > 0;
        }
    }
}

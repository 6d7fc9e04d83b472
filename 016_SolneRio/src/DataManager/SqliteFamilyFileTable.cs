/*
 * Stores, removes, extracts and replaces the family file bytes in a SQLite FamilyFileTable, keyed
 * by family GUID. Add and Remove run inside a transaction the caller passes in. Replace opens and
 * commits its own. The indexer writes the stored bytes to an .rfa file in the directory of the
 * executing assembly and returns that file's FileInfo.
 */
using System;

using System.Data.Common;
using System.Data.SQLite;

namespace SolneRio.DataManager
{
    /// <summary>
    /// Sqlite族文件表(FamilyFile)访问类。
    /// </summary>
    public class SqliteFamilyFileTable : IFamilyFileTable
    {
        public SqliteFamilyFileTable(SqliteDatabase db)
        {
            this.mDatabase = db;
        }

        #region Private Field
        private SqliteDatabase mDatabase;
        #endregion

        #region IFamilyFileTable 成员

        /// <summary>
        /// 增加族文件表项
        /// </summary>
        /// <param name="family">关联族</param>
        /// <param name="fi">族文件信息</param>
        public bool Add(DbFamily family, System.IO.FileInfo fi, DbTransaction tr)
        {
            // The file is read before the try block, so read errors reach the caller directly.
            byte[] ReadFile = Assist.FileUtil.ReadFile(fi.FullName);

            try
            {
                // The casts require dbCon to be a SQLiteConnection and tr to be a
                // SQLiteTransaction, or an InvalidCastException is thrown.
                SQLiteConnection conn = (SQLiteConnection)this.mDatabase.dbCon;

                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    cmd.Transaction = (SQLiteTransaction)tr;
                    // The GUID is written into the SQL text, while the file bytes go through the
                    // @file binary parameter instead of being formatted into the statement.
                    cmd.CommandText
                        = string.Format("insert into [FamilyFileTable] ([FamilyGUID],[FamilyFile]) values ('{0}',{1})"
                        , family.Guid.ToString()
                        , "@file");

                    SQLiteParameter param = new SQLiteParameter("@file", System.Data.DbType.Binary);

                    param.Value = ReadFile;

                    cmd.Parameters.Add(param);

                    cmd.ExecuteNonQuery();
                }

                // Reaches only true; every failure is rethrown from the catch below.
                return true;

            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// 移除族
        /// </summary>
        /// <param name="family"></param>
        /// <returns></returns>
        public bool Remove(DbFamily family, DbTransaction tr)
        {
            try
            {
                // Unlike Add, a failure here returns false instead of throwing, and the caller's
                // transaction is left for the caller to handle.
                this.mDatabase.ExecuteCommand("delete from [FamilyFileTable] where [FamilyGUID]='" + family.Guid.ToString() + "'", tr);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 根据族得到该族族文件信息
        /// </summary>
        /// <param name="family"></param>
        /// <returns></returns>
        public System.IO.FileInfo this[DbFamily family]
        {
            get
            {
                // Location is the full path of the assembly file. Cutting it after the last
                // separator keeps the directory and its trailing separator, so "dir/X.dll" becomes
                // "dir/".
                string currentdir = System.Reflection.Assembly.GetExecutingAssembly().Location;

                int index = currentdir.LastIndexOf(System.IO.Path.DirectorySeparatorChar);

                currentdir = currentdir.Substring(0, index + 1);

                byte[] ReadFile = null;

                System.IO.FileInfo returnFi = null;

                System.Data.DataTable table1 = this.mDatabase.ExecQuery("select [FamilyFile] from [FamilyFileTable] where [FamilyGUID]='" + family.Guid.ToString() + "'");

                System.Data.DataTable table2 = this.mDatabase.ExecQuery("select [FamilyName] from [FamilyTable] where [GUID]='" + family.Guid.ToString() + "'");

                // Only null results are rejected. A family with no rows in either table makes
                // Rows[0] throw.
                if (table1 != null && table2 != null)
                {
                    // The FamilyFile column must come back as a byte array for this cast to
                    // succeed.
                    ReadFile = (byte[])table1.Rows[0][0];

                    // The file name is the fixed prefix, the family name and ".rfa", so each read
                    // overwrites the file for that family name.
                    string filepath = currentdir + "HY_" + table2.Rows[0][0].ToString() + ".rfa";

                    Assist.FileUtil.WriteFile(ReadFile, filepath);

                    returnFi = new System.IO.FileInfo(filepath);
                }

                return returnFi;
            }
        }

        /// <summary>
        /// 根据族文件信息替换族库中的该族文件
        /// </summary>
        /// <param name="family"></param>
        /// <param name="fi"></param>
        /// <returns></returns>
        public bool Replace(DbFamily family, System.IO.FileInfo fi)
        {
            // Unlike Add, this method opens and commits its own transaction. The catch rolls that
            // transaction back before rethrowing.
            byte[] ReadFile = Assist.FileUtil.ReadFile(fi.FullName);

            DbTransaction tr = this.mDatabase.StartTransaction();

            try
            {
                SQLiteConnection conn = (SQLiteConnection)this.mDatabase.dbCon;

                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    cmd.Transaction = (SQLiteTransaction)tr;
                    cmd.CommandText
                        = string.Format("update [FamilyFileTable] set [FamilyFile]={0} where [FamilyGUID]='{1}'"
                        , "@file"
                        , family.Guid.ToString());

                    SQLiteParameter param = new SQLiteParameter("@file", System.Data.DbType.Binary);

                    param.Value = ReadFile;

                    cmd.Parameters.Add(param);

                    // A family GUID with no row updates nothing and raises no error, so the method
                    // still commits and returns true.
                    cmd.ExecuteNonQuery();
                }

                tr.Commit();

                return true;
            }
            catch (Exception e)
            {
                tr.Rollback();
                throw e;
            }
            finally
            {
                // Runs after either the commit or the rollback, so the transaction is released on
                // both paths.
                tr.Dispose();
            }
        }
        #endregion
    }
}

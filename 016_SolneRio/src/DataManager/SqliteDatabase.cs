/*
 * Opens a SQLite family library file on construction and keeps that connection for the object's
 * lifetime; each table accessor is a new object over this database. Import copies categories and
 * their families from another library. Category rows and parameter definitions are written outside
 * the per-family transactions, while each family's row, file, type table, type rows and parameters
 * are written in one transaction per family.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;

namespace SolneRio.DataManager
{
    /// <summary>
    /// SQLite 本地族库：一个文件一个专业。
    /// </summary>
    public class SqliteDatabase : FamilyLibDatabase
    {
        /// <summary>
        /// 打开族库文件
        /// </summary>
        /// <param name="fileName">族库文件全名</param>
        public SqliteDatabase(string fileName)
        {
            this.mName = fileName;
            // This one connection, opened here, is the one that every command and transaction of
            // the library uses.
            dbCon = new SQLiteConnection(this.ConnStr);
            dbCon.Open();
        }

        public override string ConnStr
        {
            get { return "Data Source=" + this.mName; }
        }

        public override ISubjectTable SubjectTable
        {
            get { return new SqliteSubjectTable(this); }
        }

        public override ICategoryTable CategoryTable
        {
            get { return new SqliteCategoryTable(this); }
        }

        public override ICategoryParamTable CategoryParamTable
        {
            get { return new SqliteCategoryParamTable(this); }
        }

        public override IFamilyTable FamilyTable
        {
            get { return new SqliteFamilyTable(this); }
        }

        public override IFamilyParamTable FamilyParamTable
        {
            get { return new SqliteFamilyParamTable(this); }
        }

        public override ITypeTable TypeTable
        {
            get { return new SqliteTypeTable(this); }
        }

        public override IFamilyFileTable FamilyFileTable
        {
            get { return new SqliteFamilyFileTable(this); }
        }

        /// <summary>
        /// 把另一个族库中的分类连同其参数、族、族文件、类型导入本库；任一族失败则该族回滚并返回 false
        /// </summary>
        public bool Import(FamilyLibDatabase source, List<CategoryForAdd> categories)
        {
            bool ok = true;
            foreach (CategoryForAdd item in categories)
            {
                DbCategory category = item.Category;
                Parent parent = item.Parent;
                if (parent == null)
                {
                    // The parent falls back first to the category's stored parent in this library
                    // and then to the first subject. A category whose parent is missing here is
                    // therefore placed under the first subject.
                    parent = CategoryTable[category.ParentId];
                }
                if (parent == null)
                {
                    parent = SubjectTable.AllSubject()[0];
                }
                CategoryTable.Add(parent, category);
                CategoryParamTable.Add(category, source.CategoryParamTable[category]);
                foreach (DbFamily family in item.FamilyList)
                {
                    // The source's family file is written to disk before the transaction starts.
                    // It is deleted in finally, whether the import of that family succeeds or
                    // fails.
                    FileInfo fi = source.FamilyFileTable[family];
                    DataTable types = source.TypeTable.DataTable(family);
                    using (DbTransaction tr = StartTransaction())
                    {
                        try
                        {
                            FamilyTable.Add(category, family, tr);
                            FamilyFileTable.Add(family, fi, tr);
                            TypeTable.Create(family, types, tr);
                            TypeTable.Add(types, family, tr);
                            FamilyParamTable.Add(family, source.FamilyParamTable[family], tr);
                            tr.Commit();
                        }
                        catch
                        {
                            // A failure rolls back only this family. Families already committed
                            // and the category rows stay, and the loop goes on with the next
                            // family.
                            tr.Rollback();
                            ok = false;
                        }
                        finally
                        {
                            fi.Delete();
                        }
                    }
                }
            }
            return ok;
        }
    }
}

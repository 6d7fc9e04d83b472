/*
 * Keeps the parameter definitions of each category in a SQLite table named CategoryParamTable,
 * keyed by the category's GUID. Add inserts one row per definition, the indexer reads them back as
 * category-parameter DbParamDefinition objects, and Remove deletes every row of a category. All
 * three go through the shared SqliteDatabase's ExecuteCommand and ExecQuery helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Autodesk.Revit.DB;

namespace SolneRio.DataManager
{
    public class SqliteCategoryParamTable : ICategoryParamTable
    {
        /// <summary>
        /// Shared database whose helpers run every statement of this table.
        /// </summary>
        private SqliteDatabase mDatabase;
        public SqliteCategoryParamTable(SqliteDatabase db)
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
            // Doubles single quotes so names, units and descriptions fit inside the quoted
            // literals of Add. Null stays null and adds nothing to the text.
            return text == null ? null : text.Replace("'", "''");
        }

        public void Add(DbCategory category, List<DbParamDefinition> cpdl)
        {
            // One insert per definition, each run on its own with no surrounding transaction. An
            // empty list inserts nothing.
            for (int i = 0; i < cpdl.Count; i++)
            {
                mDatabase.ExecuteCommand(string.Format("insert into [CategoryParamTable]([ParamName],[CategoryGUID],[Unit],[Description]) values('{0}','{1}','{2}','{3}')", EscapeText(cpdl[i].Name), category.Guid.ToString(), EscapeText(cpdl[i].Unit), EscapeText(cpdl[i].Description)));
            }
        }
        /// <summary>
        /// 根据类别获得类别参数
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        public List<DbParamDefinition> this[DbCategory category]
        {
            get
            {
                // Returned as is when the query finds nothing, so callers always get a list.
                List<DbParamDefinition> lst = new List<DbParamDefinition>();
                DataTable db = mDatabase.ExecQuery("select [ParamName],[Unit],[Description] from [CategoryParamTable] where [CategoryGUID]='" + category.Guid.ToString() + "'");
                if (null != db)
                {
                    for (int i = 0; i < db.Rows.Count; i++)
                    {
                        // Columns 0, 1 and 2 are name, unit and description, in select order. No
                        // type is stored, so each definition comes back as ParameterType.Invalid
                        // with the category-parameter kind.
                        DbParamDefinition dpf = new DbParamDefinition(db.Rows[i][0].ToString().Trim(), ParameterType.Invalid, ParamDefinitionType.CaregoryParam);
                        dpf.Unit = db.Rows[i][1].ToString().Trim();
                        dpf.Description = db.Rows[i][2].ToString().Trim();
                        lst.Add(dpf);
                    }
                }
                return lst;
            }
        }
        /// <summary>
        /// 删除类参
        /// </summary>
        /// <param name="category"></param>
        public void Remove(DbCategory category)
        {
            // Deletes every parameter row of the category at once. A category with no rows is left
            // unchanged.
            mDatabase.ExecuteCommand("delete from [CategoryParamTable] where [CategoryGUID]='" + category.Guid.ToString() + "'");
        }
    }
}

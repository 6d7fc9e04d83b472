/*
 * Stores and reads the parameter definitions that belong to a category in the CategoryParamTable
 * SQL table, with rows keyed by the category's GUID string. Add inserts one row per definition.
 * The indexer reads those rows back as DbParamDefinition objects. Remove deletes every row for a
 * category. All three go through the shared FamilyLibDatabase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace SolneRio.DataManager
{
    public class SqlServerCategoryParamTable : ICategoryParamTable
    {
        private FamilyLibDatabase mDatabase;

        public SqlServerCategoryParamTable(FamilyLibDatabase db)
        {
            mDatabase = db;
        }

        #region IAssociation 成员

        /// <summary>
        /// Each definition gets its own insert command. An empty list writes nothing, and calling
        /// Add twice with the same list adds the rows twice.
        /// </summary>
        public void Add(DbCategory category, List<DbParamDefinition> cpdl)
        {
            for (int i = 0;i<cpdl.Count;i++)
            mDatabase.ExecuteCommand(string.Format("insert into [CategoryParamTable]([ParamName],[CategoryGUID],[Unit],[Description]) values('{0}','{1}','{2}','{3}')", 
                SqlText(cpdl[i].Name), category.Guid.ToString(), SqlText(cpdl[i].Unit), SqlText(cpdl[i].Description)));
        }

        /// <summary>
        /// Doubling quotes keeps the text inside the SQL literal, so ft'in is written as ft''in. A
        /// null value stays null, and string.Format puts empty text between the quotes.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public List<DbParamDefinition> this[DbCategory category]
        {
            get 
            {
                List<DbParamDefinition> result = new List<DbParamDefinition>();
                DataTable dt = mDatabase.ExecQuery("select [ParamName],[Unit],[Description] from [CategoryParamTable] where [CategoryGUID]='"+category.Guid.ToString()+"'");
                if (dt != null)
                { 
                    for(int i = 0;i<dt.Rows.Count;i++)
                    {
                        // The table stores no parameter type, so each definition comes back as
                        // ParameterType.Invalid with kind ParamDefinitionType.CaregoryParam. Text
                        // read from the table is trimmed.
                        DbParamDefinition pd = new DbParamDefinition(dt.Rows[i][0].ToString().Trim(), Autodesk.Revit.DB.ParameterType.Invalid, ParamDefinitionType.CaregoryParam);
                        pd.Unit=dt.Rows[i][1].ToString().Trim();
                        pd.Description = dt.Rows[i][2].ToString().Trim();

                        result.Add(pd);
                    }
                }
                return result; 
            }
        }

        public void Remove(DbCategory category)
        {
            mDatabase.ExecuteCommand("delete from [CategoryParamTable] where [CategoryGUID]='" + category.Guid.ToString() + "'");
        }

        #endregion
    }
}

/*
 * Stores each parameter definition of a family as one row of FamilyParamTable, keyed by the
 * family's GUID and the parameter name, and rebuilds DbParamDefinition objects from those rows.
 * Add and the family-wide Remove run inside a transaction owned by the caller, who commits or
 * rolls it back; the single-parameter Remove runs on its own. On write, each definition's kind
 * becomes a numeric ParamId, and the Revit enums are stored as their ToString names. On read,
 * ParamId is cast back to ParamDefinitionType and the enum columns are restored with Enum.Parse.
 * Text values pass through EscapeSql before being formatted into the statements.
 */
using System.Data.Common;
using System.Data;
using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;

namespace SolneRio.DataManager
{
    public class SqliteFamilyParamTable : IFamilyParamTable
    {
        private FamilyLibDatabase mDatabase;

        public SqliteFamilyParamTable(FamilyLibDatabase db)
        {
            this.mDatabase = db;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted SQL literal, for example
        /// it's becomes it''s. A null passes through unchanged; string.Format then writes it as an
        /// empty string, so the column receives ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region IFamilyParamTable 成员


        /// <summary>
        /// Writes one row per definition, in list order, on the caller's transaction. A failing
        /// insert stops the loop and is rethrown, leaving earlier inserts for the caller to roll
        /// back. Returns true once every definition has been handled; an empty list writes nothing.
        /// </summary>
        public bool Add(DbFamily family, List<DbParamDefinition> pdList, DbTransaction tr)
        {
            try
            {
                foreach (DbParamDefinition pd in pdList)
                {
                    int limit = 0;
                    if (pd.Limit)
                    {
                        limit = 1;
                    }
                    // default(ParamDefinitionType) is numeric 0, so the ParamId 0 written here
                    // reads back as the default kind. A definition whose kind matches none of the
                    // three branches writes no row and raises no error.
                    if (pd.ParamDefinitionType == default(ParamDefinitionType))
                    {
                        // Limit is written unquoted as 0 or 1. ParameterType,
                        // BuiltInParameterGroup and DisplayUnitType are written as their member
                        // names, which the readers parse back.
                        mDatabase.ExecuteCommand(string.Format("insert into [FamilyParamTable]([FamilyGUID],[ParamName],[ParamId],[CustomName],[ParamOrder],[Unit],[Limit],[ParamType],[BuiltInParameterGroup],[DisplayUnitType],[Description]) values ('{0}','{1}','{2}','{3}','{4}','{5}',{6},'{7}','{8}','{9}','{10}')",
                                                  family.Guid.ToString(), EscapeSql(pd.Name), "0", EscapeSql(pd.CustomName), pd.Order, EscapeSql(pd.Unit), limit, pd.ParameterType, pd.BuiltInParameterGroup, pd.DisplayUnitType, EscapeSql(pd.Description)), tr);
                    }
                    else if (pd.ParamDefinitionType == ParamDefinitionType.TypeParam)
                    {
                        mDatabase.ExecuteCommand(string.Format("insert into [FamilyParamTable]([FamilyGUID],[ParamName],[ParamId],[CustomName],[ParamOrder],[Unit],[Limit],[ParamType],[BuiltInParameterGroup],[DisplayUnitType],[Description]) values ('{0}','{1}','{2}','{3}','{4}','{5}',{6},'{7}','{8}','{9}','{10}')",
                                                  family.Guid.ToString(), EscapeSql(pd.Name), "1", EscapeSql(pd.CustomName), pd.Order, EscapeSql(pd.Unit), limit, pd.ParameterType, pd.BuiltInParameterGroup, pd.DisplayUnitType, EscapeSql(pd.Description)), tr);
                    }
                    else if (pd.ParamDefinitionType == ParamDefinitionType.InstanceParam)
                    {
                        // Instance parameters get a fixed ParamOrder of 1000 in place of pd.Order,
                        // so every instance parameter reads back with order 1000. This insert also
                        // leaves out the DisplayUnitType column.
                        mDatabase.ExecuteCommand(string.Format("insert into [FamilyParamTable]([FamilyGUID],[ParamName],[ParamId],[CustomName],[ParamOrder],[Unit],[Limit],[ParamType],[BuiltInParameterGroup],[Description]) values ('{0}','{1}','{2}','{3}','{4}','{5}',{6},'{7}','{8}','{9}')",
                                                  family.Guid.ToString(), EscapeSql(pd.Name), "2", EscapeSql(pd.CustomName), 1000, EscapeSql(pd.Unit), limit, pd.ParameterType, pd.BuiltInParameterGroup, EscapeSql(pd.Description)), tr);
                    }

                }
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;

            }
        }

        /// <summary>
        /// Deletes the rows for one parameter name of one family, outside any transaction, and
        /// returns the row count that ExecuteCommand reports. Every row of that family with that
        /// name is removed.
        /// </summary>
        public int Remove(DbParamDefinition paramDef, DbFamily family)
        {
            int count = 0;
            try
            {
                count = mDatabase.ExecuteCommand("delete from [FamilyParamTable] where [FamilyGUID]='" + family.Guid.ToString() + "' and [ParamName]='" + EscapeSql(paramDef.Name) + "'");
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return count;
        }

        /// <summary>
        /// Deletes every parameter row of the family on the caller's transaction, so these deletes
        /// can be rolled back together with other changes to the same family.
        /// </summary>
        public void Remove(DbFamily family, DbTransaction tr)
        {
            try
            {
                mDatabase.ExecuteCommand("delete from [FamilyParamTable] where [FamilyGUID]='" + family.Guid.ToString() + "'", tr);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the first row that matches both family and name, or null when there is none. Any
        /// error while reading or parsing that row also yields null, so callers cannot tell a
        /// missing parameter from an unreadable one.
        /// </summary>
        public DbParamDefinition this[DbFamily family, string pName]
        {
            get
            {
                DbParamDefinition paramDef = null;
                try
                {
                    DataTable dt = mDatabase.ExecQuery(string.Format("select [ParamName],[ParamType],[ParamId],[ParamOrder],[Limit],[Description],[CustomName],[Unit],[BuiltInParameterGroup],[DisplayUnitType] from [FamilyParamTable] where [ParamName]='{0}' and [FamilyGUID]='{1}'", EscapeSql(pName), family.Guid.ToString()));
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // Columns are read by name, so their order in the select list does not
                        // matter.
                        string _name = dt.Rows[0]["ParamName"].ToString().Trim();
                        // ParamId holds the number Add wrote for the kind and is cast straight
                        // back to the enum.
                        ParamDefinitionType _id = (ParamDefinitionType)Convert.ToInt32(dt.Rows[0]["ParamId"]);
                        string _customname = dt.Rows[0]["CustomName"].ToString().Trim();
                        int _order = Convert.ToInt32(dt.Rows[0]["ParamOrder"]);
                        string _unit = dt.Rows[0]["Unit"].ToString().Trim();
                        bool _limit = Convert.ToBoolean(dt.Rows[0]["Limit"]);
                        // Enum.Parse accepts the member name Add stored; an unknown name throws,
                        // which this getter turns into a null result.
                        ParameterType paramType = (ParameterType)Enum.Parse(typeof(ParameterType), dt.Rows[0]["ParamType"].ToString());
                        BuiltInParameterGroup paramGroup = (BuiltInParameterGroup)Enum.Parse(typeof(BuiltInParameterGroup), dt.Rows[0]["BuiltInParameterGroup"].ToString());
                        // Rows written as instance parameters have no DisplayUnitType; that empty
                        // value is not parsed and the definition keeps its own default.
                        string _dut = dt.Rows[0]["DisplayUnitType"].ToString();
                        string _des = dt.Rows[0]["Description"].ToString().Trim();
                        paramDef = new DbParamDefinition(_name, paramType, _id);
                        paramDef.CustomName = _customname;
                        paramDef.SetOrder(_order);
                        paramDef.Unit = _unit;
                        paramDef.Limit = _limit;
                        if (_dut.Length > 0)
                            paramDef.DisplayUnitType = (DisplayUnitType)Enum.Parse(typeof(DisplayUnitType), _dut);
                        paramDef.BuiltInParameterGroup = paramGroup;
                        paramDef.Description = _des;
                    }
                }
                catch (Exception)
                {
                    paramDef = null;
                }
                return paramDef;

            }
        }
        /// <summary>
        /// Returns one definition per stored row of the family, in the order the query yields them,
        /// or an empty list when the family has none. Unlike the single-name indexer, nothing is
        /// caught here: one unparsable row throws, and no list is returned.
        /// </summary>
        public List<DbParamDefinition> this[DbFamily family]
        {
            get
            {
                List<DbParamDefinition> paramDefList = new List<DbParamDefinition>();
                DataTable dt = mDatabase.ExecQuery(string.Format("select [ParamName],[ParamType],[ParamId],[CustomName],[ParamOrder],[Unit],[Limit],[BuiltInParameterGroup],[DisplayUnitType],[Description] from [FamilyParamTable] where [FamilyGUID]='{0}'", family.Guid.ToString()));
                if (dt != null)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string _name = dt.Rows[i]["ParamName"].ToString().Trim();
                        ParamDefinitionType _id = (ParamDefinitionType)Convert.ToInt32(dt.Rows[i]["ParamId"]);
                        string _customname = dt.Rows[i]["CustomName"].ToString().Trim();
                        int _order = Convert.ToInt32(dt.Rows[i]["ParamOrder"]);
                        string _unit = dt.Rows[i]["Unit"].ToString().Trim();
                        bool _limit = Convert.ToBoolean(dt.Rows[i]["Limit"]);
                        ParameterType paramType = (ParameterType)Enum.Parse(typeof(ParameterType), dt.Rows[i]["ParamType"].ToString());
                        BuiltInParameterGroup paramGroup = (BuiltInParameterGroup)Enum.Parse(typeof(BuiltInParameterGroup), dt.Rows[i]["BuiltInParameterGroup"].ToString());
                        string _dut = dt.Rows[i]["DisplayUnitType"].ToString();
                        string _des = dt.Rows[i]["Description"].ToString().Trim();
                        DbParamDefinition paramDef = new DbParamDefinition(_name, paramType, _id);
                        paramDef.CustomName = _customname;
                        paramDef.SetOrder(_order);
                        paramDef.Unit = _unit;
                        paramDef.Limit = _limit;
                        if (_dut.Length > 0)
                            paramDef.DisplayUnitType = (DisplayUnitType)Enum.Parse(typeof(DisplayUnitType), _dut);
                        paramDef.BuiltInParameterGroup = paramGroup;
                        paramDef.Description = _des;
                        // The kind is assigned again after construction, from the same ParamId
                        // value.
                        paramDef.ParamDefinitionType = _id;
                        paramDefList.Add(paramDef);
                    }
                }
                return paramDefList;

            }
        }



        #endregion
    }
}

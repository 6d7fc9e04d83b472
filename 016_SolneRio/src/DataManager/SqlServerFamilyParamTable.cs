/*
 * Stores and reads a family's parameter definitions in the SQL Server table FamilyParamTable, with
 * each row tagged by the family guid. Add and the family-wide Remove take the caller's
 * transaction, so they can be combined with other steps in one unit of work. The single-name
 * Remove and both readers run without a transaction. Values are built into SQL text with single
 * quotes doubled by Escape. The readers rebuild DbParamDefinition objects by converting the stored
 * codes and enum names back.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using Autodesk.Revit.DB;

namespace SolneRio.DataManager
{
    public class SqlServerFamilyParamTable:IFamilyParamTable
    {
        /// <summary>
        /// The only state this class has: every query and command goes through it.
        /// </summary>
        FamilyLibDatabase mDatabase;
        public SqlServerFamilyParamTable(FamilyLibDatabase db)
        {
            mDatabase = db;
        }
        private static string Escape(string value)
        {
            // Doubles single quotes so a value fits inside a quoted SQL literal; for example, it's
            // becomes it''s. A null passes through, and string.Format then writes it as an empty
            // string.
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// 增加参数
        /// </summary>
        /// <param name="family">族</param>
        /// <param name="pdList">参数列表</param>
        /// <param name="tr">数据库事务</param>
        /// <returns></returns>
        public bool Add(DbFamily family,List<DbParamDefinition> pdList,DbTransaction tr)
        {
            // Writes one row per definition inside the caller's transaction, so nothing is
            // committed here. The three branches differ only in the ParamId code and the order
            // value.
            try
            {
                // Written unquoted as 1 or 0; the readers turn it back into a bool.
                int limit = 0;
                foreach(DbParamDefinition paramDef in pdList)
                {
                    if (paramDef.Limit)
                        limit = 1;
                    else
                        limit = 0;
                    // ParamId stores the definition kind: 0 for custom, 1 for type, 2 for
                    // instance. The readers cast it straight back to ParamDefinitionType, so these
                    // codes must match that enum. Definitions of any other kind get no row.
                    if(paramDef.ParamDefinitionType==ParamDefinitionType.CustomParam)
                    {
                        mDatabase.ExecuteCommand(
                         string.Format("insert into [FamilyParamTable]([FamilyGUID],[ParamName],[ParamId],[CustomName],[ParamOrder],[Unit],[Limit],[ParamType],[BuiltInParameterGroup],[DisplayUnitType],[Description]) values ('{0}','{1}','{2}','{3}','{4}','{5}',{6},'{7}','{8}','{9}','{10}')"
                         , family.Guid.ToString()
                         , Escape(paramDef.Name)
                         , "0"
                         , Escape(paramDef.CustomName)
                         , paramDef.Order
                         , Escape(paramDef.Unit)
                         , limit
                         , paramDef.ParameterType
                         , paramDef.BuiltInParameterGroup
                         , paramDef.DisplayUnitType
                         , Escape(paramDef.Description)
                         ),tr)
                         ;
                    }
                    else if(paramDef.ParamDefinitionType==ParamDefinitionType.TypeParam)
                    {
						mDatabase.ExecuteCommand(
                         string.Format("insert into [FamilyParamTable]([FamilyGUID],[ParamName],[ParamId],[CustomName],[ParamOrder],[Unit],[Limit],[ParamType],[BuiltInParameterGroup],[DisplayUnitType],[Description]) values ('{0}','{1}','{2}','{3}','{4}','{5}',{6},'{7}','{8}','{9}','{10}')"
                         , family.Guid.ToString()
                         , Escape(paramDef.Name)
                         , "1"
                         , Escape(paramDef.CustomName)
                         , paramDef.Order
                         , Escape(paramDef.Unit)
                         , limit
						 , paramDef.ParameterType
						 , paramDef.BuiltInParameterGroup
						 , paramDef.DisplayUnitType
						 , Escape(paramDef.Description)
                         ),tr)
                         ;
                    }
                    else if(paramDef.ParamDefinitionType==ParamDefinitionType.InstanceParam)
                    {
						mDatabase.ExecuteCommand(
                         string.Format("insert into [FamilyParamTable]([FamilyGUID],[ParamName],[ParamId],[CustomName],[ParamOrder],[Unit],[Limit],[ParamType],[BuiltInParameterGroup],[DisplayUnitType],[Description]) values ('{0}','{1}','{2}','{3}','{4}','{5}',{6},'{7}','{8}','{9}','{10}')"
                         , family.Guid.ToString()
                         , Escape(paramDef.Name)
                         , "2"
                         ,Escape(paramDef.CustomName)
						 ,1000
                         , Escape(paramDef.Unit)
                         , limit
						 , paramDef.ParameterType
						 , paramDef.BuiltInParameterGroup
						 , paramDef.DisplayUnitType
						 , Escape(paramDef.Description)
                         ),tr)
                         ;
                    }
                }
                // Returns true once every insert has run. A failing insert propagates to the
                // caller, which decides whether to roll back.
                return true;
            }
            catch(Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// 删除数据库中的领定义
        /// </summary>
        /// <param name="paramDef">参数定义</param>
        /// <param name="family">族</param>
        /// <returns></returns>
        public int Remove(DbParamDefinition paramDef, DbFamily family)
        {
            try
            {
                // Runs outside any transaction and returns the number of rows deleted, which is 0
                // when nothing matches.
                return mDatabase.ExecuteCommand("delete from [FamilyParamTable] where [FamilyGUID]='" + family.Guid.ToString() + "' and [ParamName]='" + Escape(paramDef.Name) + "'");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //删除族中的所有参数
        public void Remove(DbFamily family,DbTransaction tr)
        {
            try
            {
                // Deletes every definition of the family within tr; UpdateTypeTableColumn pairs
                // this with Add in the same transaction.
                mDatabase.ExecuteCommand("delete from [FamilyParamTable] where [FamilyGUID]='" + family.Guid.ToString() + "'",tr);
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }
        //根据参数名和族返回参数定义
        public DbParamDefinition this[DbFamily family, string pName]
        {
            get
            {
                try
                {
                    // Only the first matching row is used. No match, a null result, or any
                    // conversion or parse failure gives null.
                    DbParamDefinition dpd = null;
                    DataTable familyTB = mDatabase.ExecQuery(string.Format("select [ParamName],[ParamType],[ParamId],[ParamOrder],[Limit],[Description],[CustomName],[Unit],[BuiltInParameterGroup],[DisplayUnitType] from [FamilyParamTable] where [ParamName]='{0}' and [FamilyGUID]='{1}'", Escape(pName), family.Guid.ToString()));
                    if (familyTB != null)
                    {
                        if (familyTB.Rows.Count > 0)
                        {
                            // Stored text is trimmed of surrounding whitespace before use.
                            string name = familyTB.Rows[0]["ParamName"].ToString().Trim();
                            // Reverses the 0/1/2 code written by Add into the definition kind.
                            ParamDefinitionType type = (ParamDefinitionType)Convert.ToInt32(familyTB.Rows[0]["ParamId"]);
                            string customName = familyTB.Rows[0]["CustomName"].ToString().Trim();
                            int order = Convert.ToInt32(familyTB.Rows[0]["ParamOrder"]);
                            string unitType = familyTB.Rows[0]["Unit"].ToString().Trim();
                            // The 0 or 1 written by Add converts back to false or true.
                            bool limit = Convert.ToBoolean(familyTB.Rows[0]["Limit"]);
                            Autodesk.Revit.DB.ParameterType paramType = (Autodesk.Revit.DB.ParameterType)Enum.Parse(typeof(Autodesk.Revit.DB.ParameterType), familyTB.Rows[0]["ParamType"].ToString().Trim());
                            Autodesk.Revit.DB.BuiltInParameterGroup paramGroup = (Autodesk.Revit.DB.BuiltInParameterGroup)Enum.Parse(typeof(Autodesk.Revit.DB.BuiltInParameterGroup), familyTB.Rows[0]["BuiltInParameterGroup"].ToString().Trim());
                            Autodesk.Revit.DB.DisplayUnitType displayUnitType = (Autodesk.Revit.DB.DisplayUnitType)Enum.Parse(typeof(Autodesk.Revit.DB.DisplayUnitType), familyTB.Rows[0]["DisplayUnitType"].ToString().Trim());
                            string description = familyTB.Rows[0]["Description"].ToString().Trim();

                            // The kind is passed to the constructor, so it is set when the
                            // definition is created.
                            dpd = new DbParamDefinition(name, paramType, type);
                            dpd.CustomName = customName;
                            dpd.SetOrder(order);
                            dpd.Unit = unitType;
                            dpd.Limit = limit;
                            dpd.DisplayUnitType = displayUnitType;
                            dpd.BuiltInParameterGroup = paramGroup;
                            dpd.Description = description;
                        }
                    }
                    return dpd;
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }
        //根据族返回参数表
        public List<DbParamDefinition> this[DbFamily family]
        {
            get
            {
                List<DbParamDefinition> lst = new List<DbParamDefinition>();
                // Returns every definition of the family in query order. A null result or no rows
                // gives an empty list. Unlike the single-name lookup, a parse failure here is
                // thrown to the caller.
                DataTable familyTB = mDatabase.ExecQuery(string.Format("select [ParamName],[ParamType],[ParamId],[CustomName],[ParamOrder],[Unit],[Limit],[BuiltInParameterGroup],[DisplayUnitType],[Description] from [FamilyParamTable] where [FamilyGUID]='{0}'", family.Guid.ToString()));
                if (familyTB != null)
                {
                    for (int i = 0; i < familyTB.Rows.Count; i++)
                    {
                        string name = familyTB.Rows[i]["ParamName"].ToString().Trim();
                        ParamDefinitionType type = (ParamDefinitionType)Convert.ToInt32(familyTB.Rows[i]["ParamId"]);
                        string customName = familyTB.Rows[i]["CustomName"].ToString().Trim();
                        int order = Convert.ToInt32(familyTB.Rows[i]["ParamOrder"]);
                        string unitType = familyTB.Rows[i]["Unit"].ToString().Trim();
                        bool limit = Convert.ToBoolean(familyTB.Rows[i]["Limit"]);
                        Autodesk.Revit.DB.ParameterType paramType = (Autodesk.Revit.DB.ParameterType)Enum.Parse(typeof(Autodesk.Revit.DB.ParameterType), familyTB.Rows[i]["ParamType"].ToString().Trim());
                        Autodesk.Revit.DB.BuiltInParameterGroup paramGroup = (Autodesk.Revit.DB.BuiltInParameterGroup)Enum.Parse(typeof(Autodesk.Revit.DB.BuiltInParameterGroup), familyTB.Rows[i]["BuiltInParameterGroup"].ToString().Trim());
                        Autodesk.Revit.DB.DisplayUnitType displayUnitType = (Autodesk.Revit.DB.DisplayUnitType)Enum.Parse(typeof(Autodesk.Revit.DB.DisplayUnitType), familyTB.Rows[i]["DisplayUnitType"].ToString().Trim());
                        string description = familyTB.Rows[i]["Description"].ToString().Trim();
                        DbParamDefinition dpd = new DbParamDefinition(name, paramType, type);
                        dpd.CustomName = customName;
                        dpd.SetOrder(order);
                        dpd.Unit = unitType;
                        dpd.Limit = limit;
                        dpd.DisplayUnitType = displayUnitType;
                        dpd.BuiltInParameterGroup = paramGroup;
                        dpd.Description = description;
                        // Sets the kind again to the same value already passed to the constructor.
                        dpd.ParamDefinitionType = type;
                        lst.Add(dpd);
                    }
                }
                return lst;
            }
        }


    }
}

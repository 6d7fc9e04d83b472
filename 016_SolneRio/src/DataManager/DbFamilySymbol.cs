/*
 * Turns one row of a family library's type table into a FamilySymbol in a Revit document. Both
 * creation paths load the family through DbFamily.Load and return null if that fails. Create picks
 * the type named mName, or duplicates the first type under that name, and then writes each entry
 * of Params through SetValue inside its own transaction. CreateQuickly returns an existing
 * same-named type as it is and otherwise falls back to Create.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace SolneRio.DataManager
{
    /// <summary>
    /// 族库中族的一个类型（规格）：类型表中的一行及其参数值，可在文档中创建为族类型。
    /// </summary>
    public class DbFamilySymbol
    {
        private DbFamily mFamily;
        private string mName;
        private FamilyLibDatabase mDatabase;
        /// <summary>
        /// Exposed as-is through Params, so callers fill it directly before calling Create.
        /// </summary>
        private List<DbParameter> mParams = new List<DbParameter>();

        public DbFamilySymbol(DbFamily family, string name)
        {
            mFamily = family;
            mName = name;
        }

        /// <summary>
        /// 类型参数值（类型表中该行的各列）
        /// </summary>
        public List<DbParameter> Params
        {
            get { return mParams; }
        }

        public void SetDatabase(FamilyLibDatabase db)
        {
            mDatabase = db;
        }

        /// <summary>
        /// 在文档中创建该族类型
        /// </summary>
        public FamilySymbol Create(Document doc)
        {
            int host = 0;
            // Discards the Host value; use the ref overload to receive it.
            return Create(doc, ref host);
        }

        /// <summary>
        /// 快速创建：载入族，已有同名类型时直接取用（不重写参数），否则同 Create。族载入失败时返回 null。
        /// </summary>
        public FamilySymbol CreateQuickly(Document doc)
        {
            Family family = mFamily.Load(doc);
            if (family == null)
            {
                return null;
            }
            foreach (FamilySymbol s in family.Symbols)
            {
                if (s.Name == mName)
                {
                    return s;
                }
            }
            return Create(doc);
        }

        /// <summary>
        /// 载入族，取同名类型（没有则复制第一个类型并改名），把类型表中的参数值写入；
        /// host 为族的主体方式（族参数“Host”，5 为基于面）。族载入失败时返回 null。
        /// </summary>
        public FamilySymbol Create(Document doc, ref int host)
        {
            Family family = mFamily.Load(doc);
            if (family == null)
            {
                return null;
            }
            FamilySymbol symbol = null;
            // Holds the family's first type, which is the template duplicated when no type matches
            // mName.
            FamilySymbol first = null;
            foreach (FamilySymbol s in family.Symbols)
            {
                if (first == null)
                {
                    first = s;
                }
                if (s.Name == mName)
                {
                    symbol = s;
                    break;
                }
            }
            // Duplicate and Parameter.Set modify the document, and Revit allows that only inside a
            // started transaction.
            using (Transaction tr = new Transaction(doc, "CreateFamilySymbol"))
            {
                tr.Start();
                if (symbol == null)
                {
                    symbol = first.Duplicate(mName) as FamilySymbol;
                }
                foreach (DbParameter p in mParams)
                {
                    SetValue(symbol.get_Parameter(p.ParamDefinition.Name), p);
                }
                tr.Commit();
            }
            // host keeps its incoming value when the family has no Host parameter.
            Parameter hostParam = family.get_Parameter("Host");
            if (hostParam != null)
            {
                host = hostParam.AsInteger();
            }
            return symbol;
        }

        /// <summary>
        /// 类型表中的数值按参数的显示单位存放，写回时换算为内部单位；空值和只读参数不写
        /// </summary>
        private static void SetValue(Parameter param, DbParameter p)
        {
            string text = Convert.ToString(p.Value);
            // Null and blank values skip the write, because Convert.ToString of null or DBNull
            // yields an empty string.
            if (param == null || param.IsReadOnly || text.Trim() == "")
            {
                return;
            }
            // ElementId and other storage types fall outside the switch and are not written.
            switch (param.StorageType)
            {
                case StorageType.Double:
                    // Text that is not a number throws here and leaves Create before Commit; the
                    // uncommitted transaction is then rolled back when it is disposed.
                    param.Set(Convert.ToDouble(text) / UnitConvertC.ImperialDutRatio(p.ParamDefinition.DisplayUnitType));
                    break;
                case StorageType.Integer:
                    param.Set(Convert.ToInt32(text));
                    break;
                case StorageType.String:
                    param.Set(text);
                    break;
            }
        }
    }
}

using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using SolneRio.DataManager;
using WelviVio.LIB;

namespace WelviVio.DataModel
{
    /// <summary>
    /// 暖通族库读取: the families of the HVAC family library (the local library of the document's
    /// program version), by category name, as trees and lists for the layout windows, with their
    /// types, type parameters and loading into the document.
    /// </summary>
    public class HVACDataReader
    {
        protected FamilyLibDatabase db;

        public HVACDataReader(Document doc)
            : this(doc, SubjectType.HVAC)
        {
        }

        protected HVACDataReader(Document doc, SubjectType type)
        {
            db = FamilyLibDatabase.GetSqliteDB(type, doc.Application.VersionNumber);
        }

        /// <summary>
        /// The category as a tree: one node per category (its sub-categories below it), one leaf per
        /// family, the family in the leaf's Tag. Empty when the library or the category is missing.
        /// </summary>
        public TreeView GetFamilyAllInfoTree(string categoryName)
        {
            TreeView tv = new TreeView();
            DbCategory category = GetCategory(categoryName);
            if (category != null)
            {
                tv.Nodes.Add(GetCategoryNode(category));
            }
            return tv;
        }

        /// <summary>
        /// Every family under the category and its sub-categories.
        /// </summary>
        public List<DbFamily> GetFamilyAllInfoList(string categoryName)
        {
            DbCategory category = GetCategory(categoryName);
            return category == null ? new List<DbFamily>() : category.GetAllFamilies(true);
        }

        /// <summary>
        /// The names of the category's sub-categories (the sorts a window offers).
        /// </summary>
        public List<string> GetFamilySort(string categoryName)
        {
            List<string> sorts = new List<string>();
            DbCategory category = GetCategory(categoryName);
            if (category != null)
            {
                foreach (DbCategory child in category.GetAllChildren(false))
                {
                    sorts.Add(child.Name);
                }
            }
            return sorts;
        }

        /// <summary>
        /// The families of the category as list items (name, family).
        /// </summary>
        public object[] GetFamilyArray(string categoryName)
        {
            List<object> items = new List<object>();
            foreach (DbFamily family in GetFamilyAllInfoList(categoryName))
            {
                items.Add(new DBFamilyListItem(family.Name, family.Guid.ToString(), family));
            }
            return items.ToArray();
        }

        public DbFamilySymbol GetFamilySymbol(DbFamily family, string symbolName)
        {
            return family.Database.TypeTable[family, symbolName];
        }

        public DbFamilySymbol GetFirstFamilySymbol(DbFamily family)
        {
            List<string> symbols = family.Symbols;
            return symbols.Count == 0 ? null : GetFamilySymbol(family, symbols[0]);
        }

        /// <summary>
        /// The type's parameter values; empty when the family has no such type.
        /// </summary>
        public List<DbParameter> GetSymbolParameter(DbFamily family, string symbolName)
        {
            DbFamilySymbol symbol = GetFamilySymbol(family, symbolName);
            return symbol == null ? new List<DbParameter>() : symbol.Params;
        }

        /// <summary>
        /// The family's type table: one row per type, one column per parameter.
        /// </summary>
        public DataTable GetFamilyParams(DbFamily family)
        {
            return family.Database.TypeTable.DataTable(family);
        }

        /// <summary>
        /// Loads the family and makes the named type in the document.
        /// </summary>
        public FamilySymbol FamilyLoad(DbFamily family, string symbolName, Document doc)
        {
            return family.Database.TypeTable.CreateFamilySymbol(family, symbolName, doc);
        }

        /// <summary>
        /// Loads the family into the document.
        /// </summary>
        public Family FamilyLoad(DbFamily family, Document doc)
        {
            return family.Load(doc);
        }

        protected DbCategory GetCategory(string categoryName)
        {
            return db == null ? null : db.CategoryTable[categoryName];
        }

        protected TreeNode GetCategoryNode(DbCategory category)
        {
            TreeNode node = new TreeNode(category.Name);
            node.Tag = category;
            foreach (DbCategory child in category.GetAllChildren(false))
            {
                node.Nodes.Add(GetCategoryNode(child));
            }
            foreach (DbFamily family in category.GetAllFamilies(false))
            {
                TreeNode familyNode = new TreeNode(family.Name);
                familyNode.Tag = family;
                node.Nodes.Add(familyNode);
            }
            return node;
        }
    }
}

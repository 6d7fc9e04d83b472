/*
 * Abstract base for nodes in a family-library tree that hold categories and families, identified
 * and compared by GUID. Each instance must be given a FamilyLibDatabase through SetDatabase before
 * any query runs. The category and family methods then read that database's CategoryTable and
 * FamilyTable, keyed by this node or by a child category. GetAllChildren walks the category tree,
 * and GetAllFamilies and GetFamilyCount reuse it to reach families under every descendant. The
 * attributes control how a property browser shows the node: GUID, name and database are hidden,
 * while limit, version and description are editable.
 */
using System;
using System.Collections.Generic;

using SolneRio;

using System.ComponentModel;

namespace SolneRio.DataManager
{
    /// <summary>
    /// [DefaultProperty能设置这个类的默认属性]
    /// </summary>
    [DefaultProperty( "Parent" )]
    public abstract class Parent
    {
        #region Property
        /// <summary>
        /// Only subclasses assign the GUID, since the public property has no setter. Equals and
        /// GetHashCode both depend on it, so changing it after the node is placed in a hash-based
        /// collection makes the node unfindable there.
        /// </summary>
        protected Guid mGuid;
        protected string mName;
        protected bool mLimit;

        protected string mVersion;
        /// <summary>
        /// Starts as an empty string, while name and version stay null until they are set.
        /// </summary>
        private string mDescription = "";

        protected FamilyLibDatabase mDatabase;

        [Browsable( false )]
        public Guid Guid
        {
            get { return mGuid; }
        }
        [Browsable( false )]
        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        [Description( "是否受限" )]
        [DisplayName( "受限" )]
        [Category( "属性" )]
        public bool Limit
        {
            get
            {
                return mLimit;
            }
            set
            {
                mLimit = value;
            }
        }
        [Category( "属性" )]
        [DisplayName( "版本" )]
        [Description( "版本" )]
        public string Version
        {
            get
            {
                return mVersion;
            }
            set
            {
                mVersion = value;
            }
        }
        [Description( "描述" )]
        [Category( "属性" )]
        [DisplayName( "描述" )]
        public string Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }
        [Browsable( false )]
        public FamilyLibDatabase Database { get { return mDatabase; } }

        public void SetDatabase( FamilyLibDatabase db )
        {
            mDatabase = db;
        }
        #endregion

        /// <summary>
        /// Returns the direct child categories first. With isAll set, it then appends each child's
        /// whole subtree, depth first. Example: children A and B, where A has A1 and A1 has A2,
        /// gives [A, B, A1, A2]; with isAll false it gives [A, B]. mDatabase must already be set.
        /// </summary>
        public List<DbCategory> GetAllChildren( bool isAll )
        {
            List<DbCategory> cateList = new List<DbCategory>();
            List<DbCategory> cateListSub = mDatabase.CategoryTable[this];
            cateList.AddRange( cateListSub );
            if( isAll )
            {
                foreach( DbCategory item in cateListSub )
                {
                    cateList.AddRange( GetSubCategories( item, isAll ) );
                }
            }
            return cateList;
        }
        /// <summary>
        /// Called only when isAll is true, so the flag passed down is always true here. The
        /// recursion covers the full subtree and ends at categories that have no children.
        /// </summary>
        private List<DbCategory> GetSubCategories( DbCategory category, bool isAll )
        {
            List<DbCategory> ctgList = new List<DbCategory>();
            ICategoryTable cateTable = mDatabase.CategoryTable;
            List<DbCategory> ctgs = cateTable[category];
            ctgList.AddRange( ctgs );
            if( isAll )
            {
                foreach( var item in ctgs )
                {
                    ctgList.AddRange( GetSubCategories( item, isAll ) );
                }
            }
            return ctgList;
        }

        /// <summary>
        /// Gathers the families stored directly under this node, then, with isAll, those under
        /// every descendant category. Any exception stops the gathering and returns whatever was
        /// collected up to that point, so a short or empty list can also mean a failed read.
        /// </summary>
        public List<DbFamily> GetAllFamilies( bool isAll )
        {
            List<DbFamily> famList = new List<DbFamily>();
            try
            {

                IFamilyTable famTable = mDatabase.FamilyTable;
                famList.AddRange( famTable[this] );
                if( isAll )
                {
                    List<DbCategory> catList = GetAllChildren( isAll );
                    foreach( DbCategory item in catList )
                    {
                        famList.AddRange( famTable[item] );
                    }
                }
            }
            catch( Exception )
            {
            }
            return famList;
        }
        
        /// <summary>
        /// Uses the same walk as GetAllFamilies but sums FamilyTable.Count for each node instead of
        /// building a list. Here exceptions are not caught and reach the caller.
        /// </summary>
        public int GetFamilyCount(bool isAll)
        {
            int nCount = 0;
            IFamilyTable famTable = mDatabase.FamilyTable;
            nCount = famTable.Count(this);
            if (isAll)
            {
                List<DbCategory> catList = GetAllChildren(isAll);
                foreach (DbCategory item in catList)
                {
                    nCount += famTable.Count(item);
                }
            }
            return nCount;
        }

        /// <summary>
        /// Reads a range of families directly under this node only, without descendants. start and
        /// end are passed unchanged to the family table's indexer.
        /// </summary>
        public List<DbFamily> GetFamilies( int start, int end )
        {
            List<DbFamily> famList = new List<DbFamily>();
            IFamilyTable famTable = mDatabase.FamilyTable;
            famList.AddRange( famTable[this, start, end] );
            return famList;
        }

        /// <summary>
        /// Any failure from the table is replaced by a new Exception whose message points to a
        /// category with a duplicate name. The original exception and its details are not passed
        /// on.
        /// </summary>
        public bool AddCategory( DbCategory category )
        {
            try
            {
                return Database.CategoryTable.Add( this, category );
            }
            catch
            {
                throw new Exception("添加失败，请检查该分类下是否包含重名分类");
            }
        }

        /// <summary>
        /// Returns null until Name has been set.
        /// </summary>
        public override string ToString()
        {
            return mName;
        }

        /// <summary>
        /// Equality is by GUID only, and the hash uses the GUID as well.
        /// </summary>
        public override bool Equals( object obj )
        {
            var p = obj as Parent;
            if( p != null )
            {
                if( this.mGuid == p.Guid )
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Hashes the GUID, matching Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return mGuid.GetHashCode();
        }
    }
}

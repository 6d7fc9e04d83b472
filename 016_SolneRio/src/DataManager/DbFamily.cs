/*
 * Represents one family record of a family library database and the operations on it, with its
 * editable fields shown in a property grid through ComponentModel attributes. Identity (guid,
 * parent id, date) and display data are held in memory. Parameter definitions, types and the
 * family file live in tables reached through the database given to SetDatabase, which must be
 * called before any of those members are used. Load and Update move the stored .rfa file between
 * the database and Revit. RecordTypes reads each family type back into a type-table row and saves
 * the rows with AddType. Remove, Rename and ChangeParent refuse to act on limited families.
 */
using System;
using System.ComponentModel;

using doc = Autodesk.Revit.DB.Document;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;

using Element = Autodesk.Revit.DB.Element;
using FamilySymbol = Autodesk.Revit.DB.FamilySymbol;
using System.IO;
using Assist;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;

namespace SolneRio.DataManager
{
    [DefaultPropertyAttribute("Family")]
    public class DbFamily
    {
        string mName;
        /// <summary>
        /// Starts as null; GetKeyFamily passes it to choose the system database, so a family with
        /// no version does its lookup with null.
        /// </summary>
        string mVersion = null;
        string mDescription="";
        /// <summary>
        /// Stays at DateTime.MinValue until SetDate runs; Equals also compares it, so two copies of
        /// one record that carry different dates are unequal.
        /// </summary>
        DateTime mDdate;
        /// <summary>
        /// The record's identity: a fresh guid from the first two constructors or a stored one from
        /// the third. GetHashCode and the parameter-table queries key on it.
        /// </summary>
        Guid mGuid;
        Guid mParentId;
        Image mImage;
        /// <summary>
        /// When true, Remove, Rename and ChangeParent throw before touching the database.
        /// </summary>
        bool mLimit;
        /// <summary>
        /// No constructor sets this, so every member that reads a table throws a
        /// NullReferenceException until SetDatabase has run.
        /// </summary>
        protected FamilyLibDatabase mDatabase;
        /// <summary>
        /// The family name that GetKeyFamily looks up in the system-subject family table.
        /// </summary>
        string mKeyName;

        /// <summary>
        /// ParamDefinitionList returns this same list instance, so a caller that changes the
        /// returned list changes this object's list.
        /// </summary>
        private List<DbParamDefinition> paramDefinitionList = new List<DbParamDefinition>();
        [System.ComponentModel.Browsable(false)]//属性框
        public DbExData ExData { get; set; }

        [System.ComponentModel.Browsable(false)]//属性框
        public List<DbParamDefinition> ParamDefinitionList {
            get {
                return paramDefinitionList;
            }
        }
        public List<DbParamDefinition> GetInstanceParamDefinitionList()
        {
            List<DbParamDefinition> list = new List<DbParamDefinition>();
            List<DbParamDefinition> tmpList = new List<DbParamDefinition>();
            // Queries the parameter table on every call and keeps only the instance definitions,
            // in whatever order the table returns them.
            tmpList = mDatabase.FamilyParamTable[this];
            foreach(DbParamDefinition param in tmpList)
            {
                if(param.ParamDefinitionType== ParamDefinitionType.InstanceParam)
                {
                    list.Add(param);
                }
            }
            return list;
        }
        [System.ComponentModel.Browsable(false)]
        public List<string> Symbols {
			get { 
				// Read from the type table on every access; nothing is cached on the object.
				return mDatabase.TypeTable[this];
			}
		}

        [System.ComponentModel.Browsable(false)]//属性框
        [System.ComponentModel.Description("族名称")]
        [System.ComponentModel.DisplayName("名称")]
        [System.ComponentModel.Category("属性")]
        public string Name {
            get {
                return mName;
            }
            set {
                mName = value;
            }
        }


        [System.ComponentModel.DisplayName("版本")]
        [System.ComponentModel.Description("族版本")]
        [System.ComponentModel.Category("属性")]
        public string Version {
            get {
                return mVersion;
            }
            set {
                mVersion = value;
            }
        }

        [System.ComponentModel.Category("属性")]//分类
        [System.ComponentModel.Description("日期")]//属性介绍
        [System.ComponentModel.DisplayName("日期")]//属性显示名称
        public DateTime Date {
            // Read-only in the grid; the value can only change through SetDate.
            get {
                return mDdate;
            }
        }
		
		public void SetDate(DateTime date) {
			mDdate = date;
		}

        [System.ComponentModel.Category("属性")]//分类
        [System.ComponentModel.Description("描述")]//属性介绍
        [System.ComponentModel.DisplayName("描述")]//属性显示名称
        public string Description {
            get {
                return mDescription;
            }
            set {
                mDescription = value;
            }
        }

        [System.ComponentModel.Browsable(false)]//属性框
        public Guid Guid {
            get {
                return mGuid;
            }
        }
        [System.ComponentModel.Browsable(false)]//属性框
        public Guid ParentId {
            get {
                return mParentId;
            }
        }
        [System.ComponentModel.DisplayName("图片")]//属性显示名称
        [System.ComponentModel.Description("族图片")]
        [System.ComponentModel.Category("属性")]//分类
        public Image Image {
            get {
                return mImage;
            }
            set {
                mImage = value;
            }
        }
        [System.ComponentModel.Description("是否能编辑")]
        [System.ComponentModel.DisplayName("受限")]//属性显示名称
        [System.ComponentModel.Category("属性")]//分类
        public bool Limit {
            get {
                return mLimit;
            }
            set {
                mLimit = value;
            }
        }
        [System.ComponentModel.Browsable(false)]//属性框
        public FamilyLibDatabase Database {
            get {
                return mDatabase;
            }
        }
        [System.ComponentModel.Description("图例名")]
        [System.ComponentModel.DisplayName("图例名")]//属性显示名称
        [System.ComponentModel.Category("属性")]//分类
        public string KeyName {
            get {
                return mKeyName;
            }
            set {
                mKeyName = value;
            }
        }


        public void SetDatabase(FamilyLibDatabase db) {
            mDatabase = db;
        }

        /// <summary>
        /// Creates a new record under the given parent with a fresh guid; the database link is left
        /// unset.
        /// </summary>
        public DbFamily(string name, Guid parentId, Image img) {
            mName = name;
            mParentId = parentId;
            mImage = img;
            mGuid = Guid.NewGuid();
            ExData = new DbExData();
        }
        /// <summary>
        /// ParentId stays Guid.Empty until SetParentId or ChangeParent sets it.
        /// </summary>
        public DbFamily(string name, Image img) {
            ExData = new DbExData();
            mName = name;
            mImage = img;
            mGuid = Guid.NewGuid();
        }

        /// <summary>
        /// Rebuilds an existing record with its stored guid, so Equals, GetHashCode and the
        /// guid-keyed queries match the stored row.
        /// </summary>
        public DbFamily(string name, Image img, Guid guid) {
            mName = name;
            mImage = img;
            mGuid = guid;
            ExData = new DbExData();
        }

        /// <summary>
        /// Fetches the family file from the database. It reuses a family of the same name already
        /// in the document, or loads the file inside its own transaction. An error is shown in a
        /// message box and gives null, and the fetched file is deleted whether or not the load
        /// succeeded.
        /// </summary>
        public Family Load(Document doc) {
            FileInfo familyFile = FamilyFile;
            Family f = null;
            try {
                // The name is the file name without its extension. For example, C:\tmp\Door.rfa
                // gives Door, and this must match the family's name in the document for the
                // existing family to be reused.
                string familyName = getFamilyName(familyFile.FullName);
                f = ElementFiltering.FindFamily(doc, familyName);
                if (f == null) {
                    Family fm; 
                    // Revit only allows document changes inside a started transaction, so the load
                    // is wrapped in one.
                    Transaction tr = new Transaction(doc, "LoadFamily");
                    tr.Start();
                    doc.LoadFamily(familyFile.FullName, out fm);
                    tr.Commit();
                    f = fm;
                }
            } 
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }

            finally {
                // The fetched file is gone after Load returns, so callers cannot reuse it.
                familyFile.Delete();
            }

            return f;
        }
		
        /// <summary>
        /// Round-trips the stored family through Revit. It opens the file, saves a copy to a
        /// uniquely named temp .rfa, closes the document, and stores the copy in place of the old
        /// file. Exceptions from the replace are swallowed, and both files are deleted afterwards.
        /// </summary>
        public void  Update(Autodesk.Revit.ApplicationServices.Application app) {
            FileInfo familyFile = FamilyFile;
            Document doc = app.OpenDocumentFile(familyFile.FullName);
            string tempFile = Path.GetTempPath() + Guid.NewGuid() + ".rfa";
            RevitVersionFuncs.SaveAs(doc, tempFile);
            doc.Close(true);
            FileInfo fileinfo = new FileInfo(tempFile);
            try {
                mDatabase.FamilyFileTable.Replace(this, fileinfo);
            } 
            catch (Exception) {
            }

            finally {
                fileinfo.Delete();
                familyFile.Delete();
            }
        }
        /// <summary>
        /// Looks up the family named by KeyName in the System-subject database of the same version
        /// and backend kind as this family's database. Any other database type gives null.
        /// </summary>
        public DbFamily GetKeyFamily() {
            DbCategory category = Database.CategoryTable[ParentId];
            DbFamily dbf=null;
            if (Database is SqliteDatabase)
            {
               dbf= FamilyLibDatabase.GetSqliteDB(SubjectType.System, this.Version).FamilyTable[this.KeyName];
            }
            else if(Database is SqlServerDatabase)
            {
                dbf=FamilyLibDatabase.GetSqlServerDB(SubjectType.System, this.Version, ((SqlServerDatabase)Database).ConnectData).FamilyTable[this.KeyName];
            }
            return dbf;
        }

        /// <summary>
        /// Returns the text between the last directory separator and the last dot. With no
        /// separator, index1 is -1, so the name starts at index 0.
        /// </summary>
        private string getFamilyName(string fullName) {
            int index1 = fullName.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            int index2 = fullName.LastIndexOf(".");
            return fullName.Substring(index1 + 1, index2 - index1 - 1);
        }
        /// <summary>
        /// Each read asks the file table again, so Load and Update each work on their own FileInfo.
        /// </summary>
        FileInfo FamilyFile {
            get {
                return mDatabase.FamilyFileTable[this];
            }
        }

        public void SetParentId(Guid id) {
            mParentId = id;
        }
        public bool Remove() {
            // Limited families throw; otherwise the result is whatever the family table reports
            // for the delete.
            if (Limit) {
                throw new Exception("无法删除系统族");
            }
            return Database.FamilyTable.Remove(this);
        }
        public bool Rename(string newName) {
            if (Limit) {
                throw new Exception("系统族无法改名");
            }
            // The name changes in memory before the update runs, so it stays changed even when
            // Update returns false.
            mName = newName;
            return mDatabase.FamilyTable.Update(this);
        }

        public bool ChangeParent(Parent newParent) {
            if (Limit) {
                throw new Exception("系统族无法移动");
            }
            // The parent id is set in memory before the update runs, so it stays set even when
            // Update returns false.
            SetParentId(newParent.Guid);
            return Database.FamilyTable.Update(this);
        }

        /// <summary>
        /// Commits when the add completes; an exception rolls back any rows already written and
        /// returns false.
        /// </summary>
        public bool AddType(DataTable typeTable) {
            DbTransaction tr = mDatabase.StartTransaction();
            try {
                // The result of Add is passed through after the commit, so a false from Add still
                // commits any rows it wrote.
                bool added = mDatabase.TypeTable.Add(typeTable, this, tr);
                tr.Commit();
                return added;
            } 
            catch {
                tr.Rollback();
                return false;
            }
        }

        /// <summary>
        /// Replaces every stored parameter definition with pdList and adds the matching type-table
        /// columns in one transaction. Any failure rolls back all three steps and rethrows the
        /// exception.
        /// </summary>
        public bool UpdateTypeTableColumn(List<DbParamDefinition> pdList) {
            using (DbTransaction tr = mDatabase.StartTransaction()) {
                try {
                    // Because the old definitions are removed first, pdList must hold the full set
                    // of definitions, not only the new ones.
                    Database.FamilyParamTable.Remove(this, tr);
                    Database.FamilyParamTable.Add(this, pdList, tr);
                    Database.TypeTable.AddColumns(this, pdList, tr);
                    tr.Commit();
                    return true;
                } 
                catch (Exception ex) {
                    tr.Rollback();
                    throw ex;
                }
            }

        }
        /// <summary>
        /// Loads the family into doc, which also fetches and deletes its file. Each type becomes a
        /// row of the type table's DataTable, and the rows are written with AddType. The table's
        /// columns come from db, while AddType writes through this family's own database.
        /// </summary>
        public void RecordTypes(Document doc, FamilyLibDatabase db, string fileName) {
            DataTable tb= db.TypeTable.DataTable(this);
            foreach (FamilySymbol s in Load(doc).Symbols)
            {
                DataRow row = tb.NewRow();
                // The type-name column is filled from the type's built-in type-name parameter.
                row["规格名"] =s.get_Parameter(BuiltInParameter.ALL_MODEL_TYPE_NAME).AsString();
                foreach(DataColumn col in tb.Columns)
                {
                    Parameter spa =  s.get_Parameter(col.ColumnName);
                    // Cells for missing or read-only parameters keep their default value.
                    if(spa!=null&&!spa.IsReadOnly)
                    {

                        row[col] = getParamValue(doc,spa);
                    }
                }
                tb.Rows.Add(row);
            }
            AddType(tb);
        }
        /// <summary>
        /// Formats a parameter as text for a type-table cell. A failed numeric read leaves "0"; a
        /// failed string read and an unhandled storage type leave an empty string.
        /// </summary>
        private string getParamValue(Document doc, Autodesk.Revit.DB.Parameter param)
        {
            string val = "";
            switch (param.StorageType)
            {
                case StorageType.Double:
                    val = 0.ToString();
                    try
                    {
                        if (param.DisplayUnitType != Autodesk.Revit.DB.DisplayUnitType.DUT_UNDEFINED)
                        {
                            // With a display unit, the internal value is scaled by the unit ratio
                            // and rounded to one decimal. For example, with a ratio of 10, a
                            // stored 0.123 becomes 1.23 and rounds to 1.2.
                            double d = Math.Round((param.AsDouble() * Convert.ToDouble(UnitConvertC.ImperialDutRatio(param.DisplayUnitType))), 1); val = d.ToString();
                        }
                        else
                        {
                            double d = Math.Round(param.AsDouble(), 1); val = d.ToString();
                        }
                    }
                    catch(Exception ex)
                    {
                    }
                    break;
                case StorageType.ElementId:
                    Autodesk.Revit.DB.ElementId id = param.AsElementId();
                    // The element's name is stored rather than its id; an id that resolves to no
                    // element leaves an empty string.
                    Element et = RevitVersionFuncs.GetElement(doc, id);
                    if(et!=null)
                        val = et.Name;
                    break;
                case StorageType.Integer:
                    val = 0.ToString();
                    try{
                        val = param.AsInteger().ToString();
                        if (param.DisplayUnitType != Autodesk.Revit.DB.DisplayUnitType.DUT_UNDEFINED)
                        {
                            // Integers with a display unit are scaled by the same ratio but are
                            // not rounded.
                            val = (param.AsInteger() * Convert.ToDouble(UnitConvertC.ImperialDutRatio(param.DisplayUnitType))).ToString();
                        }
                    }
                    catch(Exception ex)
                    {
                    }
                    break;
                case StorageType.String:
                    try{
                        val=param.AsString();
                    }
                    catch(Exception ex)
                    {
                    }
                    break;
                default:
                    break;
            }
            return val;
        }
        public SubjectType GetSubjectType()
        {
            // Throws when the family has not been added to a database.
            if (Database != null)
            {
                return Database.SubjectTable.SubjectType;
            }
            throw new Exception("未加入数据库。");
        }

        public override string ToString() {
            // A family turns into text as its name, or null when no name is set.
            return Name;
        }

        /// <summary>
        /// Equal only when both guid and date match; the hash uses the guid alone, so renaming a
        /// family does not change its hash.
        /// </summary>
        public override bool Equals(object obj) {
            // A null argument, or one that is not a DbFamily, is never equal.
            DbFamily family = obj as DbFamily;
            if (family != null) {
                if (mGuid.Equals(family.mGuid) )
                {
                    if (Date.Equals(family.Date))
                    {
                        return true;
                    }
                }
                return false;
            }
            return false;
        }

        public override int GetHashCode() {
            // This stays consistent with Equals, because equality requires equal guids.
            return mGuid.GetHashCode();
        }
    }
}

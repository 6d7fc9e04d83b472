using System;
using System.Collections.Generic;
using System.Data;
using SolneRio.DataManager;

namespace DBService
{
    /// <summary>
    /// 柱: a column of the structure model to build or change in the architectural model, one row of tbColumn per project.
    /// </summary>
    public class DbColumn : DbObject
    {
        public static List<DbColumn> GetByProject(DbProject project)
        {
            List<DbColumn> list = new List<DbColumn>();
            DataTable table = ((SqlServerDb)project.Database).ExecQuery("SELECT Id FROM tbColumn WHERE ProjectId=@p0", project.Id);
            foreach (DataRow row in table.Rows)
            {
                DbColumn item = new DbColumn();
                item.mId = Convert.ToInt32(row["Id"]);
                item.mDatabase = project.Database;
                list.Add(item);
            }
            return list;
        }

        public override void AddToDb(IDatabase db)
        {
            // Rows are read and removed through the project here; they are not added through this class.
            throw new NotSupportedException();
        }

        public override void UpdateToDb()
        {
        }

        public override void RemoveFromDb()
        {
            ((SqlServerDb)mDatabase).ExecuteCommand("DELETE FROM tbColumn WHERE Id=@p0", mId);
        }
    }
}

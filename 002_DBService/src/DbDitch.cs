using System;
using System.Collections.Generic;
using System.Data;
using SolneRio.DataManager;

namespace DBService
{
    /// <summary>
    /// 沟槽: a ditch to build or change in the architectural model, one row of tbDitch per project.
    /// </summary>
    public class DbDitch : DbObject
    {
        public static List<DbDitch> GetByProject(DbProject project)
        {
            List<DbDitch> list = new List<DbDitch>();
            DataTable table = ((SqlServerDb)project.Database).ExecQuery("SELECT Id FROM tbDitch WHERE ProjectId=@p0", project.Id);
            foreach (DataRow row in table.Rows)
            {
                DbDitch item = new DbDitch();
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
            ((SqlServerDb)mDatabase).ExecuteCommand("DELETE FROM tbDitch WHERE Id=@p0", mId);
        }
    }
}

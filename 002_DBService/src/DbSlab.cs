using System;
using System.Collections.Generic;
using System.Data;
using SolneRio.DataManager;

namespace DBService
{
    /// <summary>
    /// 楼板: a slab to build or change in the architectural model, one row of tbSlab per project.
    /// </summary>
    public class DbSlab : DbObject
    {
        public static List<DbSlab> GetByProject(DbProject project)
        {
            List<DbSlab> list = new List<DbSlab>();
            DataTable table = ((SqlServerDb)project.Database).ExecQuery("SELECT Id FROM tbSlab WHERE ProjectId=@p0", project.Id);
            foreach (DataRow row in table.Rows)
            {
                DbSlab item = new DbSlab();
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
            ((SqlServerDb)mDatabase).ExecuteCommand("DELETE FROM tbSlab WHERE Id=@p0", mId);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using SolneRio.DataManager;

namespace DBService
{
    /// <summary>
    /// 墙: a structural wall to build or change in the architectural model, one row of tbStruWall per project.
    /// </summary>
    public class DbWall : DbObject
    {
        public static List<DbWall> GetByProject(DbProject project)
        {
            List<DbWall> list = new List<DbWall>();
            DataTable table = ((SqlServerDb)project.Database).ExecQuery("SELECT Id FROM tbStruWall WHERE ProjectId=@p0", project.Id);
            foreach (DataRow row in table.Rows)
            {
                DbWall item = new DbWall();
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
            ((SqlServerDb)mDatabase).ExecuteCommand("DELETE FROM tbStruWall WHERE Id=@p0", mId);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using SolneRio.DataManager;

namespace DBService
{
    /// <summary>
    /// 梁: a beam of the structure model to build or change in the architectural model, one row of tbBeam per project.
    /// </summary>
    public class DbBeam : DbObject
    {
        public static List<DbBeam> GetByProject(DbProject project)
        {
            List<DbBeam> list = new List<DbBeam>();
            DataTable table = ((SqlServerDb)project.Database).ExecQuery("SELECT Id FROM tbBeam WHERE ProjectId=@p0", project.Id);
            foreach (DataRow row in table.Rows)
            {
                DbBeam item = new DbBeam();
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
            ((SqlServerDb)mDatabase).ExecuteCommand("DELETE FROM tbBeam WHERE Id=@p0", mId);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using Autodesk.Revit.DB;
using SolneRio.DataManager;

namespace DBService
{
    /// <summary>
    /// 柱: a column of the structure model to build or change in the architectural model, one row of tbColumn per project.
    /// </summary>
    public class DbColumn : DbObject
    {
        private SectionParameter mSectionParameter;

        /// <summary>建筑模型中原构件的Id</summary>
        public int RacId { get; private set; }
        public XYZ Location { get; private set; }
        public double Angle { get; private set; }
        public double Height { get; private set; }
        public SectionParameter SectionParameter { get { return mSectionParameter; } }

        public static List<DbColumn> GetByProject(DbProject project)
        {
            List<DbColumn> list = new List<DbColumn>();
            DataTable table = ((SqlServerDb)project.Database).ExecQuery("SELECT Id,RacId,LocationX,LocationY,LocationZ,Angle,Height,SectionType,Parameter1,Parameter2 FROM tbColumn WHERE ProjectId=@p0", project.Id);
            foreach (DataRow row in table.Rows)
            {
                DbColumn item = new DbColumn();
                item.mId = Convert.ToInt32(row["Id"]);
                item.mDatabase = project.Database;
                item.RacId = Convert.ToInt32(row["RacId"]);
                item.Location = new XYZ(Convert.ToDouble(row["LocationX"]), Convert.ToDouble(row["LocationY"]), Convert.ToDouble(row["LocationZ"]));
                item.Angle = Convert.ToDouble(row["Angle"]);
                item.Height = Convert.ToDouble(row["Height"]);
                item.mSectionParameter = Convert.ToInt32(row["SectionType"]) == (int)SectionType.SectionType_Rectang ? new SectionParameter(Convert.ToDouble(row["Parameter1"]), Convert.ToDouble(row["Parameter2"])) : new SectionParameter(Convert.ToDouble(row["Parameter1"]));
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

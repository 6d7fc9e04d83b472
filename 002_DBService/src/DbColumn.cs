/*
 * Carries a column between the Revit model and the project database as one tbColumn row: a
 * location point, an angle, a height and a section. New columns come from the public constructor
 * and are stored by AddToDb, which also learns the row Id. GetByProject rebuilds all of a
 * project's columns from their rows, and RemoveFromDb and Clear delete one row or all of a
 * project's rows. RemoveFromDb works only on an object that AddToDb or GetByProject has bound to
 * its row.
 */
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

        private int mProjectId;
        private int mModelId;

        /// <summary>
        /// Lets GetByProject create an empty column and then fill every field from a row.
        /// </summary>
        private DbColumn()
        {
        }

        /// <summary>
        /// Height comes before angle in the arguments, though the table and the properties list
        /// angle first.
        /// </summary>
        public DbColumn(int projectId, int racId, int modelId, XYZ location, double height, double angle, SectionParameter sectionParameter)
        {
            mProjectId = projectId;
            RacId = racId;
            mModelId = modelId;
            Location = location;
            Height = height;
            Angle = angle;
            mSectionParameter = sectionParameter;
        }

        /// <summary>
        /// Removes the project's rows.
        /// </summary>
        public static void Clear(DbProject project)
        {
            ((SqlServerDb)project.Database).ExecuteCommand("DELETE FROM tbColumn WHERE ProjectId=@p0", project.Id);
        }

        public static List<DbColumn> GetByProject(DbProject project)
        {
            List<DbColumn> list = new List<DbColumn>();
            DataTable table = ((SqlServerDb)project.Database).ExecQuery("SELECT Id,RacId,LocationX,LocationY,LocationZ,Angle,Height,SectionType,Parameter1,Parameter2 FROM tbColumn WHERE ProjectId=@p0", project.Id);
            foreach (DataRow row in table.Rows)
            {
                DbColumn item = new DbColumn();
                item.mProjectId = project.Id;
                item.mId = Convert.ToInt32(row["Id"]);
                item.mDatabase = project.Database;
                item.RacId = Convert.ToInt32(row["RacId"]);
                item.Location = new XYZ(Convert.ToDouble(row["LocationX"]), Convert.ToDouble(row["LocationY"]), Convert.ToDouble(row["LocationZ"]));
                item.Angle = Convert.ToDouble(row["Angle"]);
                item.Height = Convert.ToDouble(row["Height"]);
                // SectionType picks the constructor. The rectangle type uses Parameter1 and
                // Parameter2, and any other type only Parameter1, so a stored Parameter2 is not
                // read for it.
                item.mSectionParameter = Convert.ToInt32(row["SectionType"]) == (int)SectionType.SectionType_Rectang ? new SectionParameter(Convert.ToDouble(row["Parameter1"]), Convert.ToDouble(row["Parameter2"])) : new SectionParameter(Convert.ToDouble(row["Parameter1"]));
                list.Add(item);
            }
            return list;
        }

        public override void AddToDb(IDatabase db)
        {
            SqlServerDb server = (SqlServerDb)db;
            // Parameter2 is written for every section type; only GetByProject decides whether it
            // is read back.
            server.ExecuteCommand("INSERT INTO tbColumn (ProjectId,RacId,ModelId,LocationX,LocationY,LocationZ,Angle,Height,SectionType,Parameter1,Parameter2) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10)",
                mProjectId, RacId, mModelId, Location.X, Location.Y, Location.Z, Angle, Height, (int)mSectionParameter.SectionType, mSectionParameter.Parameter1, mSectionParameter.Parameter2);
            // Takes the largest tbColumn Id after the insert as this row's Id.
            mId = Convert.ToInt32(server.ExecQuery("SELECT MAX(Id) FROM tbColumn").Rows[0][0]);
            // Kept for RemoveFromDb.
            mDatabase = db;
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

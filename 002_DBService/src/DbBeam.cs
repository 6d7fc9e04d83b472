/*
 * Carries a beam between the Revit model and the project database. The public constructor builds a
 * beam from model data, and AddToDb writes it as a tbBeam row and takes the new row's Id.
 * GetByProject rebuilds all of a project's rows, and RemoveFromDb or Clear deletes rows. A beam
 * knows its row only after AddToDb or GetByProject has set its Id and database, and RemoveFromDb
 * needs both.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Autodesk.Revit.DB;
using SolneRio.DataManager;

namespace DBService
{
    /// <summary>
    /// 梁: a beam of the structure model to build or change in the architectural model, one row of tbBeam per project.
    /// </summary>
    public class DbBeam : DbObject
    {
        private SectionParameter mSectionParameter;

        /// <summary>建筑模型中原构件的Id</summary>
        public int RacId { get; private set; }
        public XYZ StartPt { get; private set; }
        public XYZ EndPt { get; private set; }
        public double Bulge { get; private set; }
        public SectionParameter SectionParameter { get { return mSectionParameter; } }

        private int mProjectId;
        private int mModelId;

        /// <summary>
        /// Used only by GetByProject, which fills each field straight from a row.
        /// </summary>
        private DbBeam()
        {
        }

        /// <summary>
        /// Builds a beam that is not yet stored; it has no row Id or database until AddToDb runs.
        /// </summary>
        public DbBeam(int projectId, int racId, int modelId, XYZ startPt, XYZ endPt, double bulge, SectionParameter sectionParameter)
        {
            mProjectId = projectId;
            RacId = racId;
            mModelId = modelId;
            StartPt = startPt;
            EndPt = endPt;
            Bulge = bulge;
            mSectionParameter = sectionParameter;
        }

        /// <summary>
        /// Removes the project's rows.
        /// </summary>
        public static void Clear(DbProject project)
        {
            ((SqlServerDb)project.Database).ExecuteCommand("DELETE FROM tbBeam WHERE ProjectId=@p0", project.Id);
        }

        public static List<DbBeam> GetByProject(DbProject project)
        {
            List<DbBeam> list = new List<DbBeam>();
            // Rows come back in whatever order the query returns, since it has no ORDER BY.
            DataTable table = ((SqlServerDb)project.Database).ExecQuery("SELECT Id,RacId,StartX,StartY,StartZ,EndX,EndY,EndZ,Bulge,SectionType,Parameter1,Parameter2 FROM tbBeam WHERE ProjectId=@p0", project.Id);
            foreach (DataRow row in table.Rows)
            {
                DbBeam item = new DbBeam();
                item.mProjectId = project.Id;
                item.mId = Convert.ToInt32(row["Id"]);
                item.mDatabase = project.Database;
                item.RacId = Convert.ToInt32(row["RacId"]);
                item.StartPt = new XYZ(Convert.ToDouble(row["StartX"]), Convert.ToDouble(row["StartY"]), Convert.ToDouble(row["StartZ"]));
                item.EndPt = new XYZ(Convert.ToDouble(row["EndX"]), Convert.ToDouble(row["EndY"]), Convert.ToDouble(row["EndZ"]));
                item.Bulge = Convert.ToDouble(row["Bulge"]);
                // A rectangular section is rebuilt from both stored parameters, and any other type
                // from Parameter1 alone. For example, a row with the rectangle type, 0.3 and 0.6
                // gives SectionParameter(0.3, 0.6), while another type with 0.5 gives
                // SectionParameter(0.5).
                item.mSectionParameter = Convert.ToInt32(row["SectionType"]) == (int)SectionType.SectionType_Rectang ? new SectionParameter(Convert.ToDouble(row["Parameter1"]), Convert.ToDouble(row["Parameter2"])) : new SectionParameter(Convert.ToDouble(row["Parameter1"]));
                list.Add(item);
            }
            return list;
        }

        public override void AddToDb(IDatabase db)
        {
            SqlServerDb server = (SqlServerDb)db;
            server.ExecuteCommand("INSERT INTO tbBeam (ProjectId,RacId,ModelId,StartX,StartY,StartZ,EndX,EndY,EndZ,Bulge,SectionType,Parameter1,Parameter2) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12)",
                mProjectId, RacId, mModelId, StartPt.X, StartPt.Y, StartPt.Z, EndPt.X, EndPt.Y, EndPt.Z, Bulge, (int)mSectionParameter.SectionType, mSectionParameter.Parameter1, mSectionParameter.Parameter2);
            // The new row's Id is taken as the largest Id in tbBeam right after the insert;
            // RemoveFromDb deletes by this Id.
            mId = Convert.ToInt32(server.ExecQuery("SELECT MAX(Id) FROM tbBeam").Rows[0][0]);
            // Remembered so that RemoveFromDb reaches the same database.
            mDatabase = db;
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

/*
 * Base of wall and floor openings: it holds the data of one opening, stores it in a database table
 * (the subclasses handle the XML file), and carries out the work in the model. Create cuts the
 * host in its own transaction and marks the opening Opened in memory. AddOpeningTag places a tag
 * whose Mark holds the Guid, which is how RemoveOpeningTag and UpdateTag find it again. Subclasses
 * supply the tag type name and the cut profile, and FromRow chooses the subclass from the stored
 * HostType.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using DBService;
using SolneRio.DataManager;

namespace WelviVio.Revit.MEP.Opening
{
    /// <summary>
    /// 待开洞信息: an opening to be cut where a duct, pipe or cable tray crosses a host (wall or
    /// floor): where (Location, in feet), in which host, the section crossing it and the clearance
    /// around it (millimetres). It is kept in the database (tbOpeningToBeOpened) or in the local XML
    /// data file, and marked in the model by a tag instance whose Mark holds its Guid.
    /// </summary>
    public abstract class DbOpeningBase : IDbOpeningBase
    {
        /// <summary>The tag types of wall and floor openings, as the create command picks them.</summary>
        public const string WallTagName = "墙洞标记";
        /// <summary>
        /// Tags are told apart from other family instances only by these type names, so tags of a
        /// differently named type are never found by DeleteTags.
        /// </summary>
        public const string FloorTagName = "板洞标记";

        /// <summary>
        /// The id of the host element, kept as an integer and turned back into an ElementId
        /// wherever the host is needed.
        /// </summary>
        protected int mHostId;
        /// <summary>
        /// Set by AddToDb or FromRow. UpdateToDb writes through it, so an opening must come through
        /// one of those two first.
        /// </summary>
        protected IDatabase mDatabase;

        protected DbOpeningBase(int projectId, XYZ location, int hostId, SectionParameter sectionParameter,
            BoxParameter boxParameter, CutType cutType, HostType hostType, string level)
        {
            ProjectId = projectId;
            Location = location;
            mHostId = hostId;
            SectionParameter = sectionParameter;
            BoxParameter = boxParameter;
            CutType = cutType;
            HostType = hostType;
            Level = level;
            Remark = "";
            // A new opening starts Unopen with a fresh Guid; FromRow then overwrites both with the
            // stored values.
            Status = OpeningStatus.Unopen;
            Guid = Guid.NewGuid();
        }

        public int ProjectId { get; private set; }
        public XYZ Location { get; private set; }
        public SectionParameter SectionParameter { get; private set; }
        public BoxParameter BoxParameter { get; private set; }
        public CutType CutType { get; private set; }
        public HostType HostType { get; private set; }
        public string Level { get; private set; }
        public string Remark { get; set; }
        public OpeningStatus Status { get; set; }
        public Guid Guid { get; set; }

        /// <summary>The tag type that marks this kind of opening.</summary>
        protected abstract string TagName { get; }

        /// <summary>Cuts the opening in its host: the section with its clearance, in feet.</summary>
        protected abstract void CutHost(Document doc, Element host);

        public abstract void WirteToXML(string fileName);
        public abstract void UpdateToXML(string fileName);

        /// <summary>尺寸 (mm): across (width with left and right clearance) and up (height with top and bottom), or twice the radius with its clearance.</summary>
        public double SizeAcross
        {
            get
            {
                // For a round section, Parameter1 is the radius, so radius 50 with clearance 25
                // gives 150. For a rectangle, width 400 plus 50 left and 30 right gives 480.
                return SectionParameter.SectionType == SectionType.Round
                    ? 2 * (SectionParameter.Parameter1 + BoxParameter.Parameter1)
                    : SectionParameter.Parameter2 + BoxParameter.Parameter3 + BoxParameter.Parameter4;
            }
        }

        public double SizeUp
        {
            get
            {
                // Adds height and the top and bottom clearances, for example 200 + 50 + 50 = 300.
                // A round section repeats its diameter.
                return SectionParameter.SectionType == SectionType.Round
                    ? SizeAcross
                    : SectionParameter.Parameter1 + BoxParameter.Parameter1 + BoxParameter.Parameter2;
            }
        }

        public override string ToString()
        {
            // Gives text such as Φ150 or 480x300, rounded to whole millimetres. AddOpeningTag
            // writes this text into the tag's comments.
            return SectionParameter.SectionType == SectionType.Round
                ? string.Format("Φ{0:0}", SizeAcross)
                : string.Format("{0:0}x{1:0}", SizeAcross, SizeUp);
        }

        public bool Create(Document doc)
        {
            // When the host is no longer in the document, the method returns false before any
            // transaction starts, and Status is left unchanged.
            Element host = doc.GetElement(new ElementId(mHostId));
            if (host == null)
            {
                return false;
            }
            Transaction transaction = new Transaction(doc, "CreateOpening");
            transaction.Start();
            CutHost(doc, host);
            transaction.Commit();
            // Status changes only in memory here; UpdateToDb or UpdateToXML must be called to
            // store it.
            Status = OpeningStatus.Opened;
            return true;
        }

        public void AddOpeningTag(Document doc, TagStyle ts)
        {
            // First throws InvalidOperationException when no family type named TagName is loaded,
            // and it does so before the transaction starts.
            FamilySymbol symbol = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .First(s => s.Name == TagName);
            Transaction transaction = new Transaction(doc, "AddOpeningTag");
            transaction.Start();
            // The tag is placed at Location on the host. Writing the Guid into its Mark ties the
            // tag to this opening.
            FamilyInstance tag = doc.Create.NewFamilyInstance(Location, symbol, doc.GetElement(new ElementId(mHostId)), StructuralType.NonStructural);
            tag.get_Parameter(BuiltInParameter.ALL_MODEL_MARK).Set(Guid.ToString());
            // The comments hold the size text only for the PositionAndSize style; any other style
            // leaves them empty.
            tag.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS).Set(ts == TagStyle.PositionAndSize ? ToString() : "");
            transaction.Commit();
        }

        public void RemoveOpeningTag(Document doc)
        {
            // Deletes every tag of either tag type whose Mark equals this Guid. When none match,
            // an empty transaction is still committed.
            DeleteTags(doc, "RemoveOpeningTag", tag => tag.get_Parameter(BuiltInParameter.ALL_MODEL_MARK).AsString() == Guid.ToString());
        }

        public void UpdateTag(Document doc, TagStyle ts)
        {
            // Removing before adding leaves the opening with exactly one tag, even if several
            // carried its Guid before.
            RemoveOpeningTag(doc);
            AddOpeningTag(doc, ts);
        }

        /// <summary>Deletes every opening tag of the document.</summary>
        public static void ClearTag(Document doc)
        {
            DeleteTags(doc, "ClearTag", tag => true);
        }

        private static void DeleteTags(Document doc, string name, Func<FamilyInstance, bool> which)
        {
            // ToList fixes the set of matching tags before any of them is deleted.
            List<FamilyInstance> tags = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Where(f => (f.Symbol.Name == WallTagName || f.Symbol.Name == FloorTagName) && which(f)).ToList();
            Transaction transaction = new Transaction(doc, name);
            transaction.Start();
            foreach (FamilyInstance tag in tags)
            {
                doc.Delete(tag.Id);
            }
            transaction.Commit();
        }

        #region 数据库
        public void AddToDb(IDatabase db)
        {
            ((SqlServerDb)db).ExecuteCommand("INSERT INTO tbOpeningToBeOpened (Guid,ProjectId,HostId,PtX,PtY,PtZ,SectionType,Parameter1,Parameter2,BoxSectionType,BoxParameter1,BoxParameter2,BoxParameter3,BoxParameter4,CutType,HostType,Level,Status,Remark) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18)",
                Guid.ToString(), ProjectId, mHostId, Location.X, Location.Y, Location.Z,
                (int)SectionParameter.SectionType, SectionParameter.Parameter1, SectionParameter.Parameter2,
                (int)BoxParameter.SectionType, BoxParameter.Parameter1, BoxParameter.Parameter2, BoxParameter.Parameter3, BoxParameter.Parameter4,
                (int)CutType, (int)HostType, Level, (int)Status, Remark);
            // The database is kept so that later UpdateToDb calls write to the same place. The
            // values above fill @p0 to @p18 in column order, with the point in internal units and
            // enums as integers.
            mDatabase = db;
        }

        public void UpdateToDb()
        {
            ((SqlServerDb)mDatabase).ExecuteCommand("UPDATE tbOpeningToBeOpened SET Status=@p0, Remark=@p1 WHERE Guid=@p2",
                (int)Status, Remark, Guid.ToString());
        }

        /// <summary>The openings of a project, walls' and floors'.</summary>
        public static List<DbOpeningBase> GetByProject(int projectId, IDatabase db)
        {
            DataTable table = ((SqlServerDb)db).ExecQuery("SELECT * FROM tbOpeningToBeOpened WHERE ProjectId=@p0", projectId);
            // Each row becomes a wall or floor opening according to its HostType. The cast
            // requires db to be a SqlServerDb.
            return table.Rows.Cast<DataRow>().Select(row => FromRow(row, db)).ToList();
        }

        /// <summary>The opening stored under the Guid, or null.</summary>
        protected static DbOpeningBase GetFromDB(Guid guid, IDatabase db, HostType hostType)
        {
            DataTable table = ((SqlServerDb)db).ExecQuery("SELECT * FROM tbOpeningToBeOpened WHERE Guid=@p0", guid.ToString());
            DbOpeningBase opening = table.Rows.Count == 0 ? null : FromRow(table.Rows[0], db);
            // Floor is compared with not-floor, so asking for any type other than eFloor accepts
            // every non-floor row. A mismatch gives null.
            return opening != null && (opening.HostType == HostType.eFloor) == (hostType == HostType.eFloor) ? opening : null;
        }

        private static DbOpeningBase FromRow(DataRow row, IDatabase db)
        {
            XYZ location = new XYZ(Convert.ToDouble(row["PtX"]), Convert.ToDouble(row["PtY"]), Convert.ToDouble(row["PtZ"]));
            // A round section reads only Parameter1, a rectangle reads Parameter1 and Parameter2,
            // and the box reads one or four clearances according to its own section type.
            SectionParameter section = (SectionType)Convert.ToInt32(row["SectionType"]) == SectionType.Round
                ? new SectionParameter(Convert.ToDouble(row["Parameter1"]))
                : new SectionParameter(Convert.ToDouble(row["Parameter1"]), Convert.ToDouble(row["Parameter2"]));
            BoxParameter box = (SectionType)Convert.ToInt32(row["BoxSectionType"]) == SectionType.Round
                ? new BoxParameter(Convert.ToDouble(row["BoxParameter1"]))
                : new BoxParameter(Convert.ToDouble(row["BoxParameter1"]), Convert.ToDouble(row["BoxParameter2"]), Convert.ToDouble(row["BoxParameter3"]), Convert.ToDouble(row["BoxParameter4"]));
            HostType hostType = (HostType)Convert.ToInt32(row["HostType"]);
            int projectId = Convert.ToInt32(row["ProjectId"]), hostId = Convert.ToInt32(row["HostId"]);
            CutType cutType = (CutType)Convert.ToInt32(row["CutType"]);
            string level = Convert.ToString(row["Level"]);
            // Any HostType other than eFloor is rebuilt as a wall opening.
            DbOpeningBase opening = hostType == HostType.eFloor
                ? new DbFloorToBeOpened(projectId, location, hostId, section, box, cutType, hostType, level)
                : new DbWallToBeOpened(projectId, location, hostId, section, box, cutType, hostType, level);
            // The stored Guid, Status and Remark replace the fresh values set by the constructor,
            // so the object matches its row and its tags.
            opening.Guid = Guid.Parse(Convert.ToString(row["Guid"]));
            opening.Status = (OpeningStatus)Convert.ToInt32(row["Status"]);
            opening.Remark = Convert.ToString(row["Remark"]);
            opening.mDatabase = db;
            return opening;
        }
        #endregion
    }
}

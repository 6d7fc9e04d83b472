/*
 * Handles openings in floors: it names the floor tag type, reads and writes floor entries of the
 * XML file, and builds the cut profile in the horizontal plane through Location. The section and
 * clearances are in millimetres and are converted to feet before use.
 */
using System;
using Autodesk.Revit.DB;
using Assist;
using DBService;
using SolneRio.DataManager;

namespace WelviVio.Revit.MEP.Opening
{
    /// <summary>
    /// 板待开洞信息: an opening to be cut through a floor around the crossing point: a rectangle
    /// (width along X, height along Y, with the clearance on each side) or a circle.
    /// </summary>
    public class DbFloorToBeOpened : DbOpeningBase
    {
        public DbFloorToBeOpened(int projectId, XYZ location, int floorId, SectionParameter sectionParameter,
            BoxParameter boxParameter, CutType cutType, HostType hostType, string level)
            : base(projectId, location, floorId, sectionParameter, boxParameter, cutType, hostType, level)
        {
        }

        /// <summary>
        /// Returns the host id kept by the base class, read as the id of the floor.
        /// </summary>
        public int FloorId
        {
            get { return mHostId; }
        }

        protected override string TagName
        {
            get { return FloorTagName; }
        }

        protected override void CutHost(Document doc, Element host)
        {
            CurveArray profile = new CurveArray();
            if (SectionParameter.SectionType == SectionType.Round)
            {
                // SizeAcross already equals twice the sum of radius and clearance, so half of it
                // is the cut radius; radius 50 with clearance 25 gives 75 mm. Two half arcs close
                // the circle.
                double radius = AssistFunc.mmToFeet(SizeAcross / 2);
                profile.Append(Arc.Create(Location, radius, 0, Math.PI, XYZ.BasisX, XYZ.BasisY));
                profile.Append(Arc.Create(Location, radius, Math.PI, 2 * Math.PI, XYZ.BasisX, XYZ.BasisY));
            }
            else
            {
                // Parameter2 is the width along X and Parameter1 the height along Y, each halved
                // about Location. Box Parameter3 and 4 are added to left and right, and Parameter2
                // and 1 to down and up. Width 400 with 50 of clearance on each side reaches 250 mm
                // each way.
                double left = AssistFunc.mmToFeet(SectionParameter.Parameter2 / 2 + BoxParameter.Parameter3);
                double right = AssistFunc.mmToFeet(SectionParameter.Parameter2 / 2 + BoxParameter.Parameter4);
                double down = AssistFunc.mmToFeet(SectionParameter.Parameter1 / 2 + BoxParameter.Parameter2);
                double up = AssistFunc.mmToFeet(SectionParameter.Parameter1 / 2 + BoxParameter.Parameter1);
                XYZ[] corners =
                {
                    Location + new XYZ(-left, -down, 0), Location + new XYZ(right, -down, 0),
                    Location + new XYZ(right, up, 0), Location + new XYZ(-left, up, 0)
                };
                for (int i = 0; i < corners.Length; i++)
                {
                    // The modulo joins the last corner back to the first, closing the rectangle.
                    profile.Append(Line.get_Bound(corners[i], corners[(i + 1) % corners.Length]));
                }
            }
            doc.Create.NewOpening(host, profile, true);
        }

        public static DbFloorToBeOpened GetFromDB(Guid guid, IDatabase db)
        {
            // The base lookup returns null for a row that holds a wall opening, and casting null
            // gives null rather than throwing.
            return (DbFloorToBeOpened)GetFromDB(guid, db, HostType.eFloor);
        }

        public static DbFloorToBeOpened ReadFromXML(Guid guid, string fileName)
        {
            return XmlUtils.ReadFloorOpening(guid, fileName);
        }

        public override void WirteToXML(string fileName)
        {
            XmlUtils.AddFloorOpening(fileName, this);
        }

        public override void UpdateToXML(string fileName)
        {
            XmlUtils.UpdateFloorOpeningToXML(fileName, this);
        }
    }
}

/*
 * Describes one wall opening and cuts it into its wall. CutHost builds a rectangle in the wall's
 * plane around Location, using the wall's direction for width and the Z axis for height, and hands
 * the two corners to Revit's NewOpening. The static and override members below read the opening
 * from the database or an XML file, or write it to XML, as DbWallToBeOpened.
 */
using System;
using Autodesk.Revit.DB;
using Assist;
using DBService;
using SolneRio.DataManager;

namespace WelviVio.Revit.MEP.Opening
{
    /// <summary>
    /// 墙待开洞信息: an opening to be cut through a wall, centred on the crossing point; a round
    /// section gets a square opening of its diameter.
    /// </summary>
    public class DbWallToBeOpened : DbOpeningBase
    {
        public DbWallToBeOpened(int projectId, XYZ location, int wallId, SectionParameter sectionParameter,
            BoxParameter boxParameter, CutType cutType, HostType hostType, string level)
            : base(projectId, location, wallId, sectionParameter, boxParameter, cutType, hostType, level)
        {
        }

        /// <summary>
        /// The wall's element id is the host id held by the base class.
        /// </summary>
        public int WallId
        {
            get { return mHostId; }
        }

        protected override string TagName
        {
            get { return WallTagName; }
        }

        protected override void CutHost(Document doc, Element host)
        {
            // The wall direction comes from the location curve's end points, so for an arc wall it
            // is the chord direction.
            Curve wallLine = ((LocationCurve)host.Location).Curve;
            XYZ along = wallLine.get_EndPoint(1) - wallLine.get_EndPoint(0);
            // Z is dropped so the width offsets stay horizontal and the height offsets come only
            // from BasisZ.
            along = new XYZ(along.X, along.Y, 0).Normalize();
            double left, right, down, up;
            if (SectionParameter.SectionType == SectionType.Round)
            {
                // Example: SizeAcross 200 mm gives 100 mm on every side, a 200 × 200 square.
                left = right = down = up = SizeAcross / 2;
            }
            else
            {
                // Example: a Parameter2 width of 400 mm with a box Parameter3 of 50 mm gives left
                // = 250 mm.
                left = SectionParameter.Parameter2 / 2 + BoxParameter.Parameter3;
                right = SectionParameter.Parameter2 / 2 + BoxParameter.Parameter4;
                down = SectionParameter.Parameter1 / 2 + BoxParameter.Parameter2;
                up = SectionParameter.Parameter1 / 2 + BoxParameter.Parameter1;
            }
            // start is the lower corner back along the wall and end is the upper corner forward
            // along it, so Location lies between them.
            XYZ start = Location - along * AssistFunc.mmToFeet(left) - XYZ.BasisZ * AssistFunc.mmToFeet(down);
            XYZ end = Location + along * AssistFunc.mmToFeet(right) + XYZ.BasisZ * AssistFunc.mmToFeet(up);
            doc.Create.NewOpening((Wall)host, start, end);
        }

        /// <summary>
        /// The base lookup is limited to architectural walls, and its result is cast to this type.
        /// </summary>
        public static DbWallToBeOpened GetFromDB(Guid guid, IDatabase db)
        {
            return (DbWallToBeOpened)GetFromDB(guid, db, HostType.eArchWall);
        }

        public static DbWallToBeOpened ReadFromXML(Guid guid, string fileName)
        {
            return XmlUtils.ReadWallOpening(guid, fileName);
        }

        public override void WirteToXML(string fileName)
        {
            XmlUtils.AddWallOpening(fileName, this);
        }

        public override void UpdateToXML(string fileName)
        {
            XmlUtils.UpdateWallOpeningToXML(fileName, this);
        }
    }
}

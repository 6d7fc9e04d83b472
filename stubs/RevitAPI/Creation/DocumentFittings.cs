// Stand-in for the CAD program's API: creating MEP fittings. A fitting is a family instance of the
// fitting category of the connectors' domain, standing where the connectors' lines meet; the ends
// of the curves are brought to that point, and the fitting holds one connector joined to each
// connector given (in place of their joins to one another). Connectors that cannot be joined so
// make the call throw, as in the program.
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        public FamilyInstance NewElbowFitting(Connector connector1, Connector connector2)
        {
            return NewFitting(MeetPoint(connector1, connector2), connector1, connector2);
        }

        /// <summary>The first two connectors are the main run, the third the branch.</summary>
        public FamilyInstance NewTeeFitting(Connector connector1, Connector connector2, Connector connector3)
        {
            return NewFitting(MeetPoint(connector1, connector3), connector1, connector2, connector3);
        }

        /// <summary>The first two connectors are one run, the last two the other.</summary>
        public FamilyInstance NewCrossFitting(Connector connector1, Connector connector2, Connector connector3, Connector connector4)
        {
            return NewFitting(MeetPoint(connector1, connector3), connector1, connector2, connector3, connector4);
        }

        /// <summary>Between two connectors facing each other on one line; the fitting stands midway.</summary>
        public FamilyInstance NewTransitionFitting(Connector connector1, Connector connector2)
        {
            XYZ direction = Direction(connector1);
            if (!Direction(connector2).IsAlmostEqualTo(direction.Negate(), 1e-6)
                || (connector2.Origin - connector1.Origin).CrossProduct(direction).GetLength() > 1e-6)
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The connectors do not face each other on one line.");
            return NewFitting(null, connector1, connector2);
        }

        /// <summary>The branch connector's line meets the curve between its ends: the branch end is brought
        /// there, and the curve gets a side connector (of type Curve) joined to the fitting.</summary>
        public FamilyInstance NewTakeoffFitting(Connector connector, MEPCurve curve)
        {
            Doc.CheckModifiable();
            IntersectionResultArray results;
            Curve axis = ((LocationCurve)curve.Location).Curve;
            if (Line.CreateUnbound(connector.Origin, Direction(connector)).Intersect(axis, out results) != SetComparisonResult.Overlap || results.IsEmpty)
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The connector's line does not meet the curve.");
            XYZ point = results.get_Item(0).XYZPoint;
            Connector side = curve.ConnectorManager.Add(new Connector(curve, curve.ConnectorManager.Connectors.Size, point, Direction(connector).Negate(), connector.Domain) { ConnectorType = ConnectorType.Curve });
            return NewFitting(point, connector, side);
        }

        private static XYZ Direction(Connector connector) { return connector.CoordinateSystem.BasisZ; }

        private static XYZ MeetPoint(Connector connector1, Connector connector2)
        {
            IntersectionResultArray results;
            Line line1 = Line.CreateUnbound(connector1.Origin, Direction(connector1));
            Line line2 = Line.CreateUnbound(connector2.Origin, Direction(connector2));
            if (line1.Intersect(line2, out results) != SetComparisonResult.Overlap || results.IsEmpty)
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The connectors' lines do not meet.");
            return results.get_Item(0).XYZPoint;
        }

        /// <summary>The fitting at the point (midway between the first two connectors when null).</summary>
        private FamilyInstance NewFitting(XYZ point, params Connector[] connectors)
        {
            Doc.CheckModifiable();
            // Connectors joined to one another are joined through the fitting instead.
            if (connectors.Any(c => c == null || c.m_refs.Except(connectors).Any()))
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("A connector is missing or already connected.");
            foreach (Connector c in connectors) c.m_refs.Clear();
            if (point != null)
                foreach (Connector c in connectors.Where(c => c.Curve != null)) c.Origin = point;
            Domain domain = connectors[0].Domain;
            FamilyInstance fitting = new FamilyInstance
            {
                Category = Doc.Settings.Categories.get_Item(domain == Domain.DomainPiping ? BuiltInCategory.OST_PipeFitting
                    : domain == Domain.DomainCableTrayConduit ? BuiltInCategory.OST_CableTrayFitting : BuiltInCategory.OST_DuctFitting),
                Location = new LocationPoint(point ?? (connectors[0].Origin + connectors[1].Origin) / 2)
            };
            fitting.MEPModel = new MEPModel(fitting);
            Doc.Add(fitting);
            for (int i = 0; i < connectors.Length; i++)
            {
                Connector c = connectors[i];
                fitting.MEPModel.ConnectorManager.Add(new Connector(fitting, i, c.Origin, Direction(c).Negate(), domain)
                    { Shape = c.Shape, Width = c.Width, Height = c.Height, Radius = c.Radius }).ConnectTo(c);
            }
            return fitting;
        }
    }
}

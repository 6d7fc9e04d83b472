// Stand-in for the CAD program's API: the creation calls, which add elements to the document.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public partial class Application
    {
        public Line NewLineBound(XYZ start, XYZ end) { return Line.CreateBound(start, end); }
        public Line NewLineUnbound(XYZ origin, XYZ direction) { return Line.CreateUnbound(origin, direction); }
        public Line NewLine(XYZ startOrOrigin, XYZ endOrDirection, bool bound) { return bound ? Line.CreateBound(startOrOrigin, endOrDirection) : Line.CreateUnbound(startOrOrigin, endOrDirection); }
        public Arc NewArc(XYZ end0, XYZ end1, XYZ pointOnArc) { return Arc.Create(end0, end1, pointOnArc); }
        public Arc NewArc(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis) { return Arc.Create(center, radius, startAngle, endAngle, xAxis, yAxis); }
        public Arc NewArc(Plane plane, double radius, double startAngle, double endAngle) { return Arc.Create(plane, radius, startAngle, endAngle); }
        public Plane NewPlane(XYZ normal, XYZ origin) { return new Plane(normal, origin); }
        public Plane NewPlane(XYZ xVec, XYZ yVec, XYZ origin) { return new Plane(xVec, yVec, origin); }
        public CurveArray NewCurveArray() { return new CurveArray(); }
        public CurveArrArray NewCurveArrArray() { return new CurveArrArray(); }
        public ElementSet NewElementSet() { return new ElementSet(); }
        public XYZ NewXYZ(double x, double y, double z) { return new XYZ(x, y, z); }
        public Options NewGeometryOptions() { return new Options(); }
    }

    public partial class Document
    {
        private readonly Autodesk.Revit.DB.Document m_doc;
        /// <summary>
        /// The program hands out this object only through a document's Create property, while this
        /// stub lets any code build one over any document.
        /// </summary>
        public Document(Autodesk.Revit.DB.Document document) { m_doc = document; }
        protected Autodesk.Revit.DB.Document Doc { get { return m_doc; } }
    }
}

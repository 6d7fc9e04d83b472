// Stand-in for the CAD program's API: the stand-in's own model file, plain XML with one element a
// line. Attributes: Id, Class (a class of this assembly), Name, Category (a BuiltInCategory),
// Type, Level, Host (ids), Point (x,y,z), Rotation, Curve (two points for a line, three for an arc
// through its middle point), and any other settable property of the class (an element by its id, a
// set of elements by their ids joined by '+', each given on an earlier line; a space's or room's
// Boundary and a floor's Profile: its corners, x,y,z;x,y,z;...; a floor's ShapePoints: the points
// drawn on its shape); child <P> elements are parameters: Name, BuiltIn (a BuiltInParameter), Guid (a shared
// parameter's), Type (a StorageType), Value and ParameterType (what the value means, e.g. Length: shown in the
// document's length units); child <E> elements are extensible storage entities: Schema (its GUID),
// Name (the schema's) and child <F> array fields of numbers: Name, UnitType and Value (in feet for
// a length, joined by ';'); child <C> elements are MEP connectors (a family
// instance's make its MEP model, of the kind its category has; a family's are in the family's
// coordinates, for its instances): Id, Domain, Origin, BasisZ (where it faces), any other settable
// property of the connector, and Connected (the connectors it is joined to, each element
// id:connector id, joined by '+'); a family's child <Element> lines are what it draws (its lines,
// as its family file holds them, each a line of its own: Class and Curve in the family's coordinates).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
    public static class ModelFile
    {
        private static readonly string[] Core = { "Id", "Class", "Name", "Category", "Type", "Level", "Host", "Point", "Rotation", "Curve" };

        public static Document Load(string fileName)
        {
            Document doc = Load(XElement.Load(fileName));
            doc.PathName = fileName;
            doc.Title = Path.GetFileNameWithoutExtension(fileName);
            return doc;
        }

        /// <summary>The elements of a model, or of a family's drawing (its line's child lines).</summary>
        private static Document Load(XElement root)
        {
            Document doc = new Document();
            Dictionary<XElement, Element> loaded = new Dictionary<XElement, Element>();
            foreach (XElement line in root.Elements("Element"))
            {
                string className = (string)line.Attribute("Class");
                Type type = typeof(Element).Assembly.GetTypes().FirstOrDefault(t => t.Name == className && typeof(Element).IsAssignableFrom(t));
                if (type == null) throw new InvalidDataException("Unknown element class: " + className);
                Element e = (Element)Activator.CreateInstance(type);
                if (line.Attribute("Name") != null) e.Name = (string)line.Attribute("Name");
                if (line.Attribute("Category") != null)
                    e.Category = doc.Settings.Categories.get_Item((BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), (string)line.Attribute("Category")));
                if (line.Attribute("Type") != null) e.TypeId = new ElementId((int)line.Attribute("Type"));
                if (line.Attribute("Level") != null) e.LevelId = new ElementId((int)line.Attribute("Level"));
                if (line.Attribute("Host") != null && e is FamilyInstance fi) fi.HostId = new ElementId((int)line.Attribute("Host"));
                if (e is Family family) family.Drawing.AddRange(Load(line).Elements.OfType<CurveElement>());
                if (line.Attribute("Point") != null)
                    e.Location = new LocationPoint(ParsePoint((string)line.Attribute("Point")), (double?)line.Attribute("Rotation") ?? 0);
                if (line.Attribute("Curve") != null)
                {
                    XYZ[] p = ((string)line.Attribute("Curve")).Split(';').Select(ParsePoint).ToArray();
                    e.Location = new LocationCurve(p.Length == 2 ? Autodesk.Revit.DB.Line.CreateBound(p[0], p[1]) : Arc.Create(p[0], p[2], p[1]));
                }
                foreach (XAttribute a in line.Attributes().Where(a => !Core.Contains(a.Name.LocalName)))
                {
                    PropertyInfo prop = type.GetProperties().FirstOrDefault(p => p.Name == a.Name.LocalName && (p.CanWrite || p.PropertyType == typeof(ElementSet)));
                    if (prop == null) throw new InvalidDataException(className + " has no settable " + a.Name);
                    if (!prop.CanWrite)
                        foreach (string id in a.Value.Split('+')) ((ElementSet)prop.GetValue(e)).Insert(doc.GetElement(new ElementId(int.Parse(id))));
                    else prop.SetValue(e, Convert(a.Value, prop.PropertyType, doc));
                }
                foreach (XElement p in line.Elements("P"))
                {
                    StorageType st = (StorageType)Enum.Parse(typeof(StorageType), (string)p.Attribute("Type"));
                    BuiltInParameter bip = p.Attribute("BuiltIn") != null
                        ? (BuiltInParameter)Enum.Parse(typeof(BuiltInParameter), (string)p.Attribute("BuiltIn")) : BuiltInParameter.INVALID;
                    object value = Convert((string)p.Attribute("Value"), st);
                    Parameter added = p.Attribute("Guid") == null ? e.AddParameter((string)p.Attribute("Name") ?? bip.ToString(), st, value, bip)
                        : e.AddSharedParameter(new ExternalDefinition((string)p.Attribute("Name"), Parameter.TypeOf(st), new Guid((string)p.Attribute("Guid")), null, true), st);
                    added.Init(value);
                    if (p.Attribute("ParameterType") != null)
                        added.Definition.ParameterType = (ParameterType)Enum.Parse(typeof(ParameterType), (string)p.Attribute("ParameterType"));
                }
                foreach (XElement entityLine in line.Elements("E"))
                {
                    SchemaBuilder builder = new SchemaBuilder(new Guid((string)entityLine.Attribute("Schema"))).SetSchemaName((string)entityLine.Attribute("Name"));
                    foreach (XElement f in entityLine.Elements("F"))
                        builder.AddArrayField((string)f.Attribute("Name"), typeof(double)).SetUnitType((UnitType)Enum.Parse(typeof(UnitType), (string)f.Attribute("UnitType")));
                    Entity entity = new Entity(builder.Finish());
                    foreach (XElement f in entityLine.Elements("F"))
                        entity.m_values[(string)f.Attribute("Name")] = ((string)f.Attribute("Value")).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToList();
                    e.SetEntity(entity);
                }
                // Added last: what the file gives is the element's state, not a change to the model.
                loaded[line] = doc.AddElement(e, (int?)line.Attribute("Id") ?? 0);
            }
            // Connectors last: they may name systems and connectors of any line.
            foreach (KeyValuePair<XElement, Element> line in loaded)
                foreach (XElement c in line.Key.Elements("C")) LoadConnector(line.Value, c, doc);
            // The model opens on its first view, as the program opens on the view last shown.
            doc.ActiveView = doc.Elements.OfType<View>().FirstOrDefault();
            return doc;
        }

        private static readonly string[] ConnectorCore = { "Id", "Domain", "Origin", "BasisZ", "Connected" };
        private static readonly string[] CurveSize = { "Radius", "Width", "Height" };

        private static void LoadConnector(Element e, XElement line, Document doc)
        {
            int id = (int)line.Attribute("Id");
            Connector c = Connectors(e)?.Lookup(id);
            if (c == null)
            {
                Connector made = new Connector(e, id, ParsePoint((string)line.Attribute("Origin")), ParsePoint((string)line.Attribute("BasisZ")),
                    (Domain)Enum.Parse(typeof(Domain), (string)line.Attribute("Domain")));
                if (e is Family family) { family.Connectors.Add(made); c = made; }
                else if (e is FamilyInstance fi)
                {
                    if (fi.MEPModel == null) fi.MEPModel = MEPModel.For(fi);
                    c = fi.MEPModel.ConnectorManager.Add(made);
                    made.Follow(fi);
                }
                else c = ((MEPCurve)e).ConnectorManager.Add(made);
            }
            foreach (XAttribute a in line.Attributes().Where(a => !ConnectorCore.Contains(a.Name.LocalName)))
            {
                PropertyInfo prop = typeof(Connector).GetProperty(a.Name.LocalName);
                if (prop == null || prop.GetSetMethod() == null) throw new InvalidDataException("A connector has no settable " + a.Name);
                prop.SetValue(c, Convert(a.Value, prop.PropertyType, doc));
            }
            foreach (string joined in ((string)line.Attribute("Connected") ?? "").Split(new[] { '+' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] ids = joined.Split(':');
                Connector other = Connectors(doc.GetElement(new ElementId(int.Parse(ids[0])))).Lookup(int.Parse(ids[1]));
                if (!c.m_refs.Contains(other)) c.m_refs.Add(other);
                if (!other.m_refs.Contains(c)) other.m_refs.Add(c);
            }
        }

        private static ConnectorManager Connectors(Element e)
        {
            return (e as MEPCurve)?.ConnectorManager ?? (e as FamilyInstance)?.MEPModel?.ConnectorManager;
        }

        private static object Convert(string text, StorageType type)
        {
            switch (type)
            {
                case StorageType.Double: return double.Parse(text, CultureInfo.InvariantCulture);
                case StorageType.Integer: return int.Parse(text, CultureInfo.InvariantCulture);
                case StorageType.ElementId: return new ElementId(int.Parse(text, CultureInfo.InvariantCulture));
                default: return text;
            }
        }

        private static object Convert(string text, Type type, Document doc)
        {
            if (type == typeof(XYZ)) return ParsePoint(text);
            if (type == typeof(IList<XYZ>)) return text.Split(';').Select(ParsePoint).ToList();
            if (type == typeof(CurveArray))
            {
                XYZ[] corners = text.Split(';').Select(ParsePoint).ToArray();
                CurveArray profile = new CurveArray();
                for (int i = 0; i < corners.Length; i++) profile.Append(Autodesk.Revit.DB.Line.CreateBound(corners[i], corners[(i + 1) % corners.Length]));
                return profile;
            }
            if (type.IsEnum) return Enum.Parse(type, text);
            if (typeof(Element).IsAssignableFrom(type)) return doc.GetElement(new ElementId(int.Parse(text)));
            if (type == typeof(ElementId)) return new ElementId(int.Parse(text));
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        private static XYZ ParsePoint(string text)
        {
            double[] v = text.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return new XYZ(v[0], v[1], v[2]);
        }

        private static string Format(XYZ p)
        {
            return string.Join(",", new[] { p.X, p.Y, p.Z }.Select(v => Math.Round(v, 6).ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>A settable property's value as Load reads it; null for a kind that Load does not read.</summary>
        private static string Text(object value)
        {
            if (value is XYZ p) return Format(p);
            if (value is IList<XYZ> points) return string.Join(";", points.Select(Format));
            if (value is CurveArray profile) return string.Join(";", profile.Cast<Curve>().Select(c => Format(c.get_EndPoint(0))));
            if (value is Element e) return e.Id.IntegerValue.ToString();
            if (value is ElementId id) return id.IntegerValue.ToString();
            if (value is double d) return d.ToString("R", CultureInfo.InvariantCulture);
            return value is IConvertible c ? c.ToString(CultureInfo.InvariantCulture) : null;
        }

        /// <summary>One element as its line in the file: what the host compares before and after a command.</summary>
        public static string Line(Element e)
        {
            XElement x = new XElement("Element", new XAttribute("Id", e.Id.IntegerValue), new XAttribute("Class", e.GetType().Name));
            if (!string.IsNullOrEmpty(e.Name)) x.Add(new XAttribute("Name", e.Name));
            if (e.Category != null) x.Add(new XAttribute("Category", ((BuiltInCategory)e.Category.Id.IntegerValue).ToString()));
            if (e.TypeId != ElementId.InvalidElementId) x.Add(new XAttribute("Type", e.TypeId.IntegerValue));
            if (e.LevelId != ElementId.InvalidElementId) x.Add(new XAttribute("Level", e.LevelId.IntegerValue));
            if (e is FamilyInstance fi && fi.HostId != ElementId.InvalidElementId) x.Add(new XAttribute("Host", fi.HostId.IntegerValue));
            if (e.Location is LocationPoint lp && lp.Point != null)
            {
                x.Add(new XAttribute("Point", Format(lp.Point)));
                if (lp.Rotation != 0) x.Add(new XAttribute("Rotation", Math.Round(lp.Rotation, 6)));
            }
            if (e.Location is LocationCurve lc)
                x.Add(new XAttribute("Curve", string.Join(";", (lc.Curve is Arc
                    ? new[] { lc.Curve.Evaluate(0, true), lc.Curve.Evaluate(0.5, true), lc.Curve.Evaluate(1, true) }
                    : new[] { lc.Curve.get_EndPoint(0), lc.Curve.get_EndPoint(1) }).Select(Format))));
            // Every other settable property, where it differs from what the line's type, level, host and parameters give.
            Element given = (Element)Activator.CreateInstance(e.GetType());
            given.TypeId = e.TypeId;
            given.LevelId = e.LevelId;
            if (given is FamilyInstance gi) gi.HostId = ((FamilyInstance)e).HostId;
            foreach (Parameter p in e.Parameters) given.AddParameter(p.Definition.Name, p.StorageType, p.Value, (p.Definition as InternalDefinition)?.BuiltInParameter ?? BuiltInParameter.INVALID);
            given.Document = e.Document;
            foreach (PropertyInfo prop in e.GetType().GetProperties().Where(q => q.CanWrite && q.GetIndexParameters().Length == 0 && !Core.Contains(q.Name)))
            {
                string value = Text(prop.GetValue(e));
                if (value != null && value != Text(prop.GetValue(given))) x.Add(new XAttribute(prop.Name, value));
            }
            foreach (Parameter p in e.Parameters.Cast<Parameter>().OrderBy(p => p.Definition.Name))
            {
                BuiltInParameter bip = (p.Definition as InternalDefinition)?.BuiltInParameter ?? BuiltInParameter.INVALID;
                XElement px = new XElement("P", new XAttribute("Name", p.Definition.Name));
                if (bip != BuiltInParameter.INVALID) px.Add(new XAttribute("BuiltIn", bip.ToString()));
                if (p.IsShared) px.Add(new XAttribute("Guid", p.GUID));
                px.Add(new XAttribute("Type", p.StorageType.ToString()));
                if (p.Definition.ParameterType != Parameter.TypeOf(p.StorageType)) px.Add(new XAttribute("ParameterType", p.Definition.ParameterType.ToString()));
                string value = p.StorageType == StorageType.Double ? p.AsDouble().ToString("R", CultureInfo.InvariantCulture)
                    : p.StorageType == StorageType.Integer ? p.AsInteger().ToString(CultureInfo.InvariantCulture)
                    : p.StorageType == StorageType.ElementId ? p.AsElementId().IntegerValue.ToString() : p.AsString();
                if (value != null) px.Add(new XAttribute("Value", value));
                x.Add(px);
            }
            foreach (Entity entity in e.m_entities?.Values ?? Enumerable.Empty<Entity>())
                x.Add(new XElement("E", new XAttribute("Schema", entity.Schema.GUID), new XAttribute("Name", entity.Schema.SchemaName), entity.m_values.Select(f => new XElement("F",
                    new XAttribute("Name", f.Key), new XAttribute("UnitType", entity.Schema.GetField(f.Key).UnitType),
                    new XAttribute("Value", string.Join(";", ((List<double>)f.Value).Select(v => v.ToString("R", CultureInfo.InvariantCulture))))))));
            // A system's panel is a settable property, written above; its members are not.
            if (e is MEPSystem system && !system.Elements.IsEmpty)
                x.Add(new XAttribute("Elements", string.Join("+", system.Elements.Cast<Element>().Select(m => m.Id.IntegerValue))));
            foreach (Connector c in (e as Family)?.Connectors ?? Connectors(e)?.Connectors.Cast<Connector>() ?? Enumerable.Empty<Connector>())
            {
                XElement cx = new XElement("C", new XAttribute("Id", c.Id));
                // A curve's end connectors stand at its ends, facing out, of its size: the curve says where and how large.
                if (c.Curve == null)
                    cx.Add(new XAttribute("Domain", c.Domain), new XAttribute("Origin", Format(c.Origin)), new XAttribute("BasisZ", Format(c.CoordinateSystem.BasisZ)));
                Connector plain = new Connector(null, 0, null, null, Domain.Undefined);
                foreach (PropertyInfo prop in typeof(Connector).GetProperties().Where(p => p.GetSetMethod() != null && !ConnectorCore.Contains(p.Name)).OrderBy(p => p.Name))
                {
                    object value = prop.GetValue(c);
                    if (Equals(value, prop.GetValue(plain)) || c.Curve != null && CurveSize.Contains(prop.Name)) continue;
                    cx.Add(new XAttribute(prop.Name, value is Element element ? element.Id.IntegerValue.ToString()
                        : value is double d ? d.ToString("R", CultureInfo.InvariantCulture) : value.ToString()));
                }
                if (c.IsConnected) cx.Add(new XAttribute("Connected", string.Join("+", c.m_refs.Select(r => r.Owner.Id.IntegerValue + ":" + r.Id))));
                if (cx.Attributes().Count() > 1) x.Add(cx);
            }
            foreach (Element drawn in (e as Family)?.Drawing ?? Enumerable.Empty<Element>()) x.Add(XElement.Parse(Line(drawn)));
            return x.ToString(SaveOptions.DisableFormatting);
        }

        public static void Save(Document doc, string fileName)
        {
            File.WriteAllLines(fileName, new[] { "<Model>" }.Concat(doc.Elements.Select(e => "  " + Line(e))).Concat(new[] { "</Model>" }));
        }
    }
}

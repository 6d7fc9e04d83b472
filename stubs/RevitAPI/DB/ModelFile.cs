// Stand-in for the CAD program's API: the stand-in's own model file, plain XML with one element a
// line. Attributes: Id, Class (a class of this assembly), Name, Category (a BuiltInCategory),
// Type, Level, Host (ids), Point (x,y,z), Rotation, Curve (two points for a line, three for an arc
// through its middle point), and any other settable property of the class; child <P> elements are
// parameters: Name, BuiltIn (a BuiltInParameter), Type (a StorageType) and Value.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public static class ModelFile
    {
        private static readonly string[] Core = { "Id", "Class", "Name", "Category", "Type", "Level", "Host", "Point", "Rotation", "Curve" };

        public static Document Load(string fileName)
        {
            XElement root = XElement.Load(fileName);
            Document doc = new Document { PathName = fileName, Title = Path.GetFileNameWithoutExtension(fileName) };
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
                if (line.Attribute("Point") != null)
                    e.Location = new LocationPoint(ParsePoint((string)line.Attribute("Point")), (double?)line.Attribute("Rotation") ?? 0);
                if (line.Attribute("Curve") != null)
                {
                    XYZ[] p = ((string)line.Attribute("Curve")).Split(';').Select(ParsePoint).ToArray();
                    e.Location = new LocationCurve(p.Length == 2 ? (Curve)Autodesk.Revit.DB.Line.CreateBound(p[0], p[1]) : Arc.Create(p[0], p[2], p[1]));
                }
                foreach (XAttribute a in line.Attributes().Where(a => !Core.Contains(a.Name.LocalName)))
                {
                    PropertyInfo prop = type.GetProperty(a.Name.LocalName);
                    if (prop == null || !prop.CanWrite) throw new InvalidDataException(className + " has no settable " + a.Name);
                    prop.SetValue(e, Convert(a.Value, prop.PropertyType, doc));
                }
                foreach (XElement p in line.Elements("P"))
                {
                    StorageType st = (StorageType)Enum.Parse(typeof(StorageType), (string)p.Attribute("Type"));
                    BuiltInParameter bip = p.Attribute("BuiltIn") != null
                        ? (BuiltInParameter)Enum.Parse(typeof(BuiltInParameter), (string)p.Attribute("BuiltIn")) : BuiltInParameter.INVALID;
                    e.AddParameter((string)p.Attribute("Name") ?? bip.ToString(), st, Convert((string)p.Attribute("Value"), st), bip);
                }
                // Added last: what the file gives is the element's state, not a change to the model.
                doc.AddElement(e, (int?)line.Attribute("Id") ?? 0);
            }
            // The model opens on its first view, as the program opens on the view last shown.
            doc.ActiveView = doc.Elements.OfType<View>().FirstOrDefault();
            return doc;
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
            foreach (Parameter p in e.Parameters.Cast<Parameter>().OrderBy(p => p.Definition.Name))
            {
                BuiltInParameter bip = ((InternalDefinition)p.Definition).BuiltInParameter;
                XElement px = new XElement("P", new XAttribute("Name", p.Definition.Name));
                if (bip != BuiltInParameter.INVALID) px.Add(new XAttribute("BuiltIn", bip.ToString()));
                px.Add(new XAttribute("Type", p.StorageType.ToString()));
                string value = p.StorageType == StorageType.Double ? p.AsDouble().ToString("R", CultureInfo.InvariantCulture)
                    : p.StorageType == StorageType.Integer ? p.AsInteger().ToString(CultureInfo.InvariantCulture)
                    : p.StorageType == StorageType.ElementId ? p.AsElementId().IntegerValue.ToString() : p.AsString();
                if (value != null) px.Add(new XAttribute("Value", value));
                x.Add(px);
            }
            return x.ToString(SaveOptions.DisableFormatting);
        }

        public static void Save(Document doc, string fileName)
        {
            File.WriteAllLines(fileName, new[] { "<Model>" }.Concat(doc.Elements.Select(e => "  " + Line(e))).Concat(new[] { "</Model>" }));
        }
    }
}

// Stand-in for the CAD program's API: a system type's line graphics (colour, pattern, weight), and the
// creation of system types, which names the classifications each domain accepts.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class MEPSystemType
    {
        private Color m_lineColor = Color.Invalid;
        private ElementId m_linePatternId = ElementId.InvalidElementId;
        private int m_lineWeight = -1;

        public Color LineColor
        {
            get { return m_lineColor; }
            set { Document?.CheckModifiable(); m_lineColor = value; }
        }

        public ElementId LinePatternId
        {
            get { return m_linePatternId; }
            set { Document?.CheckModifiable(); m_linePatternId = value; }
        }

        public int LineWeight
        {
            get { return m_lineWeight; }
            set { Document?.CheckModifiable(); m_lineWeight = value; }
        }

        /// <summary>Adds a new system type of the given class, with an empty abbreviation, as the program's Create calls do.</summary>
        internal static T Create<T>(Document document, MEPSystemClassification classification, string name, MEPSystemClassification[] accepted) where T : MEPSystemType, new()
        {
            if (!accepted.Contains(classification))
                throw new Autodesk.Revit.Exceptions.ArgumentException("The system classification " + classification + " is not valid for " + typeof(T).Name + ".");
            if (document.Elements.OfType<T>().Any(t => t.Name == name))
                throw new Autodesk.Revit.Exceptions.ArgumentException("The name " + name + " is already in use.");
            T type = document.Add(new T { SystemClassification = classification });
            type.Name = name;
            type.AddParameter("Abbreviation", StorageType.String, "", BuiltInParameter.RBS_SYSTEM_ABBREVIATION_PARAM);
            return type;
        }
    }
}

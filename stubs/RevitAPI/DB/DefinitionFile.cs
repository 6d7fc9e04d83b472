// Stand-in for the CAD program's API: the shared parameter file (the program's own text format:
// tab-separated GROUP and PARAM lines), its groups and their parameter definitions. Creating a
// group or a definition writes it to the file, as in the program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Reads a shared parameter file once, keeping only its tab-separated GROUP and PARAM rows.
    /// Each group or definition created afterwards is appended to the file as a row, so the lists
    /// in memory and the file stay in step. Data type names are matched to ParameterType ignoring
    /// case and underscores, and a name that does not match leaves the enum's default value.
    /// </summary>
    public class DefinitionFile
    {
        internal DefinitionFile(string fileName)
        {
            Filename = fileName;
            Groups = new DefinitionGroups(this);
            foreach (string[] row in File.ReadAllLines(fileName).Select(line => line.Split('\t')))
            {
                if (row[0] == "GROUP") Groups.Add(new DefinitionGroup(this, int.Parse(row[1]), row[2]));
                if (row[0] == "PARAM")
                {
                    ParameterType type;
                    Enum.TryParse(row[3].Replace("_", ""), true, out type);
                    DefinitionGroup group = Groups.Cast<DefinitionGroup>().First(g => g.Id == int.Parse(row[5]));
                    group.Definitions.Add(new ExternalDefinition(row[2], type, new Guid(row[1]), group, row[6] == "1"));
                }
            }
        }

        public string Filename { get; }
        public DefinitionGroups Groups { get; }

        internal void Write(string line) { File.AppendAllText(Filename, line + Environment.NewLine); }
    }

    public class DefinitionGroups : IEnumerable
    {
        private readonly DefinitionFile m_file;
        private readonly List<DefinitionGroup> m_items = new List<DefinitionGroup>();
        internal DefinitionGroups(DefinitionFile file) { m_file = file; }
        internal void Add(DefinitionGroup group) { m_items.Add(group); }

        public DefinitionGroup this[string name] { get { return m_items.FirstOrDefault(g => g.Name == name); } }

        public DefinitionGroup Create(string name)
        {
            DefinitionGroup group = new DefinitionGroup(m_file, m_items.Count == 0 ? 1 : m_items.Max(g => g.Id) + 1, name);
            m_file.Write("GROUP\t" + group.Id + "\t" + name);
            m_items.Add(group);
            return group;
        }

        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public class DefinitionGroup
    {
        internal DefinitionGroup(DefinitionFile file, int id, string name)
        {
            Id = id;
            Name = name;
            Definitions = new Definitions(file, this);
        }

        internal int Id { get; }
        public string Name { get; }
        public Definitions Definitions { get; }
    }

    public class Definitions : IEnumerable
    {
        private readonly DefinitionFile m_file;
        private readonly DefinitionGroup m_group;
        private readonly List<Definition> m_items = new List<Definition>();
        internal Definitions(DefinitionFile file, DefinitionGroup group) { m_file = file; m_group = group; }
        internal void Add(Definition definition) { m_items.Add(definition); }

        public int Size { get { return m_items.Count; } }
        public Definition this[string name] { get { return m_items.FirstOrDefault(d => d.Name == name); } }

        public Definition Create(string name, ParameterType type, bool visible)
        {
            ExternalDefinition definition = new ExternalDefinition(name, type, Guid.NewGuid(), m_group, visible);
            m_file.Write(string.Join("\t", "PARAM", definition.GUID, name, type.ToString().ToUpperInvariant(), "", m_group.Id, visible ? "1" : "0"));
            m_items.Add(definition);
            return definition;
        }

        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public class ExternalDefinition : Definition
    {
        internal ExternalDefinition(string name, ParameterType type, Guid guid, DefinitionGroup group, bool visible) : base(name, type)
        {
            GUID = guid;
            OwnerGroup = group;
            Visible = visible;
        }

        public Guid GUID { get; }
        public DefinitionGroup OwnerGroup { get; }
        public bool Visible { get; }
    }
}

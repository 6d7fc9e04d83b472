/*
 * Describes one column family by its name, its symbols, and a section template, which it asks for
 * the family's profile curves and region type.
 */
using System.Collections.Generic;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;

namespace CydaRio.ColumnModule.DataDefine
{
    public class ColumnFamily
    {
        private readonly string m_Name;
        public string Name
        {
            get { return m_Name; }
        }

        /// <summary>
        /// The constructor replaces this empty initializer with its argument, so Symbols returns
        /// the caller's own list (null if null was passed), and edits made through it change that
        /// list.
        /// </summary>
        private readonly List<ColumnSymbol> m_Symbols = new List<ColumnSymbol>();
        public List<ColumnSymbol> Symbols
        {
            get { return m_Symbols; }
        }

        private readonly SectionTemplate m_SectionTemplate;

        public ColumnFamily(string name,List<ColumnSymbol> symbols, SectionTemplate sectionTemplate)
        {
            m_Name = name;
            m_Symbols = symbols;
            m_SectionTemplate = sectionTemplate;
        }

        public List<CurveArrArray> GetCurvesByEdgeLoops(Autodesk.Revit.ApplicationServices.Application revitApp)
        {
            return m_SectionTemplate.GetCurvesByEdgeLoops(revitApp);
        }

        public SectionLoop.ProfileType GetRegionType()
        {
            return m_SectionTemplate.GetRegionType();
        }
    }
}

/*
 * Two plain holders that pair a family name with its symbols, given either as element ids or as
 * names; both lists start empty.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace CydaRio.ColumnModule
{
    public class FamilyInfos
    {
        public string m_FamilyName;

        public List<ElementId> m_FamilySymbolsId = new List<ElementId>();
    }

    public class FamilyNameInfos
    {
        public string m_FamilyName;

        public List<string> m_FamilySymbolsName = new List<string>();
    }
}

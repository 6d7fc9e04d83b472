// Stand-in for the CAD program's API: the constructions of a space (one per construction type)
// and the one in use.
using System.Collections.Generic;
using Autodesk.Revit.DB.Analysis;

namespace Autodesk.Revit.DB
{
    public class MEPBuildingConstruction
    {
        private readonly Dictionary<ConstructionType, Construction> m_constructions = new Dictionary<ConstructionType, Construction>();

        public Construction CurrentConstruction { get; set; }

        public Construction GetBuildingConstruction(ConstructionType constructionType)
        {
            Construction construction;
            return m_constructions.TryGetValue(constructionType, out construction) ? construction : null;
        }

        public void SetBuildingConstruction(ConstructionType constructionType, Construction construction)
        {
            m_constructions[constructionType] = construction;
        }
    }

    public class Construction
    {
        public Construction(string name) { Name = name; }
        public string Name { get; }
    }
}

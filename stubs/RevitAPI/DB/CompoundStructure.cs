// Stand-in for the CAD program's API: the layers of a wall type (function, width in feet,
// material); a wall type's width is the sum of its layers' widths once they are set.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum MaterialFunctionAssignment { None, Structure, Substrate, Insulation, Finish1, Finish2, Membrane, StructuralDeck }

    public class CompoundStructureLayer
    {
        public CompoundStructureLayer() { }
        public CompoundStructureLayer(double width, MaterialFunctionAssignment function, ElementId materialId)
        {
            Width = width;
            Function = function;
            MaterialId = materialId;
        }

        public double Width { get; set; }
        public MaterialFunctionAssignment Function { get; set; }
        public ElementId MaterialId { get; set; } = ElementId.InvalidElementId;
        internal CompoundStructureLayer Copy() { return new CompoundStructureLayer(Width, Function, MaterialId); }
    }

    public class CompoundStructure
    {
        private List<CompoundStructureLayer> m_layers = new List<CompoundStructureLayer>();

        public IList<CompoundStructureLayer> GetLayers() { return m_layers.Select(l => l.Copy()).ToList(); }
        public void SetLayers(IList<CompoundStructureLayer> layers) { m_layers = layers.Select(l => l.Copy()).ToList(); }
        public int LayerCount { get { return m_layers.Count; } }
        public double GetWidth() { return m_layers.Sum(l => l.Width); }
        internal CompoundStructure Copy() { CompoundStructure c = new CompoundStructure(); c.SetLayers(m_layers); return c; }
    }

    public class Material : Element
    {
        public string MaterialClass { get; set; } = "";
    }

    public partial class WallType
    {
        private CompoundStructure m_structure;

        /// <summary>The type's layers; a type never given any has one structural layer of its width.</summary>
        public CompoundStructure GetCompoundStructure()
        {
            if (m_structure != null) return m_structure.Copy();
            CompoundStructure structure = new CompoundStructure();
            structure.SetLayers(new List<CompoundStructureLayer> { new CompoundStructureLayer(Width, MaterialFunctionAssignment.Structure, ElementId.InvalidElementId) });
            return structure;
        }

        public void SetCompoundStructure(CompoundStructure structure)
        {
            Document?.CheckModifiable();
            m_structure = structure.Copy();
            Width = structure.GetWidth();
        }
    }
}

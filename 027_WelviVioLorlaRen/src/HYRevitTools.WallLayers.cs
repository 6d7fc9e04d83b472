using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    /// <summary>
    /// 墙体保温层: the insulation layer of a wall type (width in millimetres), and the document's
    /// materials.
    /// </summary>
    public partial class HYRevitTools
    {
        /// <summary>The materials of the document.</summary>
        public static IList<Material> GetAllMaterial(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(Material)).Cast<Material>().ToList();
        }

        /// <summary>
        /// Sets every insulation layer of the type to the thickness (mm); a type without one gets
        /// an insulation layer outside, of the first material whose name holds "保温" (none when
        /// there is no such material). Must run inside an open transaction.
        /// </summary>
        public static void SetWallLayerThick(WallType wallType, double layerThick, IList<Material> materials)
        {
            Material insulation = materials.FirstOrDefault(m => m.Name.Contains("保温"));
            CompoundStructure cs = wallType.GetCompoundStructure();
            IList<CompoundStructureLayer> layers = cs.GetLayers();
            bool bFound = false;
            foreach (CompoundStructureLayer layer in layers)
            {
                if (layer.Function == MaterialFunctionAssignment.Insulation)
                {
                    layer.Width = layerThick / 304.8;
                    bFound = true;
                }
            }
            if (!bFound && layerThick > 0)
            {
                layers.Insert(0, new CompoundStructureLayer(layerThick / 304.8, MaterialFunctionAssignment.Insulation,
                    insulation == null ? ElementId.InvalidElementId : insulation.Id));
            }
            cs.SetLayers(layers);
            wallType.SetCompoundStructure(cs);
        }

        /// <summary>
        /// 修改保温层厚: what CmdSetNewThick does to the wall type (thickness in mm), in a
        /// transaction of its own.
        /// </summary>
        public static void ChangeThickness(Document doc, WallType wallType, double newThick)
        {
            Transaction transaction = new Transaction(doc, "修改保温层厚");
            transaction.Start();
            SetWallLayerThick(wallType, newThick, new List<Material>());
            transaction.Commit();
        }
    }

    public partial class HYElementFilter
    {
        /// <summary>The document's elements of a class.</summary>
        public static List<Element> GetElementByClass(System.Type type, Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(type).ToList();
        }
    }
}

/*
 * Turns a wall type's layer list into the offset of each wall location line, measured from the
 * exterior finish face. AnalyzerOffset builds all six offsets in one pass over the layers, and
 * GetOffsetForLocationLine then picks the one for a given WallLocationLine.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace CydaRio.WallModule.EditOutWall
{
    /// <summary>
    /// 复合结构层分析: where each of a wall's location lines lies, as its distance from the
    /// exterior finish face toward the interior; the core is the span of its structural layers
    /// (layers run from the exterior to the interior).
    /// </summary>
    public class CompoundStructureLayerAnalyzer
    {
        public class OffsetForWallLocationLine
        {
            public double WallCenterline;
            public double CoreCenterline;
            public double FinishFaceExterior;
            public double FinishFaceInterior;
            public double CoreExterior;
            public double CoreInterior;
        }

        public static OffsetForWallLocationLine AnalyzerOffset(Wall wall)
        {
            IList<CompoundStructureLayer> layers = wall.WallType.GetCompoundStructure().GetLayers();
            OffsetForWallLocationLine offsets = new OffsetForWallLocationLine();
            // depth is the running sum of layer widths, so before a layer's width is added it
            // marks that layer's exterior side.
            double depth = 0.0;
            bool inCore = false;
            foreach (CompoundStructureLayer layer in layers)
            {
                if (layer.Function == MaterialFunctionAssignment.Structure)
                {
                    if (!inCore)
                    {
                        offsets.CoreExterior = depth;
                        inCore = true;
                    }
                    // This is updated on every structural layer, so the core ends at the last one,
                    // and any non-structural layers between structural ones fall inside it.
                    // Example: widths 20 (finish), 200 (structure) and 10 (membrane) give
                    // CoreExterior 20, CoreInterior 220, FinishFaceInterior 230, WallCenterline
                    // 115 and CoreCenterline 120.
                    offsets.CoreInterior = depth + layer.Width;
                }
                depth += layer.Width;
            }
            offsets.FinishFaceExterior = 0.0;
            offsets.FinishFaceInterior = depth;
            offsets.WallCenterline = depth / 2;
            // Without any structural layer the core is taken as the whole wall thickness.
            if (!inCore)
            {
                offsets.CoreExterior = 0.0;
                offsets.CoreInterior = depth;
            }
            offsets.CoreCenterline = (offsets.CoreExterior + offsets.CoreInterior) / 2;
            return offsets;
        }

        public static double GetOffsetForLocationLine(WallLocationLine locationLine, OffsetForWallLocationLine offsets)
        {
            switch (locationLine)
            {
                case WallLocationLine.CoreCenterline:
                    return offsets.CoreCenterline;
                case WallLocationLine.FinishFaceExterior:
                    return offsets.FinishFaceExterior;
                case WallLocationLine.FinishFaceInterior:
                    return offsets.FinishFaceInterior;
                case WallLocationLine.CoreExterior:
                    return offsets.CoreExterior;
                case WallLocationLine.CoreInterior:
                    return offsets.CoreInterior;
                // WallLocationLine.WallCenterline and any other value land here.
                default:
                    return offsets.WallCenterline;
            }
        }
    }
}

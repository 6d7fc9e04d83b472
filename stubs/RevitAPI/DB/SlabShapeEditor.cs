// Stand-in for the CAD program's API: the shape editing of a floor: points drawn at their heights
// and split lines between two of them (the shape itself is not rebuilt).
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class SlabShapeEditor
    {
        /// <summary>Stand-in only: the points drawn, in order.</summary>
        public List<SlabShapeVertex> Vertices { get; } = new List<SlabShapeVertex>();

        /// <summary>Stand-in only: the split lines drawn, as pairs of points.</summary>
        public List<Tuple<SlabShapeVertex, SlabShapeVertex>> SplitLines { get; } = new List<Tuple<SlabShapeVertex, SlabShapeVertex>>();

        public SlabShapeVertex DrawPoint(XYZ location)
        {
            SlabShapeVertex vertex = new SlabShapeVertex(location);
            Vertices.Add(vertex);
            return vertex;
        }

        public void DrawSplitLine(SlabShapeVertex startVertex, SlabShapeVertex endVertex)
        {
            SplitLines.Add(Tuple.Create(startVertex, endVertex));
        }
    }
}

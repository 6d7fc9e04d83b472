/*
 * Extracts geometry from Revit elements: their faces, their straight horizontal edges, and the
 * points where edges of two elements' solids cross. Each public method reads the element's
 * geometry and flattens it through RevitVersionFuncs.GetGeometryObjectArray. It then walks the
 * result, opening GeometryInstance objects to reach the solids inside. GetElementFaces hands
 * instances to GetFaces, which recurses through any depth of nesting, while GetElementEdges and
 * Intersect open only one level of instances. Objects that are neither solids nor instances, such
 * as curves or points, are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.ApplicationServices;


namespace Assist
{
    public class ElementAssistFunc
    {
        /// <summary>
        /// Returns every face of every solid in the element's geometry, including solids inside
        /// nested instances. The array is empty when no solid is found.
        /// </summary>
        public static FaceArray GetElementFaces(UIApplication uiApp, Document doc, Element e)
        {
            FaceArray arFaces = new FaceArray();

            Autodesk.Revit.Creation.Application creaAPP = uiApp.Application.Create;
            ReferenceArray arRef = new ReferenceArray();
            Options opt = creaAPP.NewGeometryOptions();
            // References are computed and the geometry is taken for the active view, so the solids
            // returned are those the active view yields.
            opt.ComputeReferences = true;
            opt.View = doc.ActiveView;
            GeometryElement geoElem = e.get_Geometry(opt);
            GeometryObjectArray geoObjAr = RevitVersionFuncs.GetGeometryObjectArray(geoElem);
            for (int i = 0; i < geoObjAr.Size; i++)
			{
                GeometryObject geoObj = geoObjAr[i];
                // Instances are passed to GetFaces, which appends to the same array through the
                // ref argument.
                if (geoObj is GeometryInstance)
                {
                    GetFaces(geoObj, ref arFaces);
                }
                else if (geoObj is Solid)
                {
                    Solid so = geoObj as Solid;
                    foreach(Face f in so.Faces)
                    {
                        arFaces.Append(f);
                    }
                }
            }
            return arFaces;
        }
        /// <summary>
        /// geoObject must be a GeometryInstance. When a nested instance is found, its faces are
        /// collected and the objects after it in the array are still visited.
        /// </summary>
        public static bool GetFaces(object geoObject, ref FaceArray arFaces)
        {
            GeometryInstance geoIns = geoObject as GeometryInstance;
            // GetInstanceGeometry gives the geometry placed where the instance stands, so the
            // faces are in its position rather than in the family's own coordinates.
            GeometryObjectArray geoObjAr = RevitVersionFuncs.GetGeometryObjectArray(geoIns.GetInstanceGeometry());
            foreach (var geoObj in geoObjAr)
            {
                if (geoObj is GeometryInstance)
                {
                    GetFaces(geoObj, ref arFaces);
                }
                else if (geoObj is Solid)
                {
                    Solid so = geoObj as Solid;
                    foreach (Face f in so.Faces)
                    {
                        arFaces.Append(f);
                    }
                }
            }
            // True is returned on every path, so callers learn what was found only from the array.
            return true;
        }
        /// <summary>
        /// Collects the straight, horizontal edges of the element's solids as seen in the active
        /// view. Solids nested more than one instance deep are not reached.
        /// </summary>
        public static List<Line> GetElementEdges(UIApplication uiApp, Document doc, Element e)
        {
            List<Line> arEdges = new List<Line>();
            Autodesk.Revit.Creation.Application creaAPP = uiApp.Application.Create;
            ReferenceArray arRef = new ReferenceArray();
            Options opt = creaAPP.NewGeometryOptions();
            opt.ComputeReferences = true;
            opt.View = doc.ActiveView;
            GeometryElement geoElem = e.get_Geometry(opt);
            GeometryObjectArray geoObjAr = RevitVersionFuncs.GetGeometryObjectArray(geoElem);
            for (int i = 0; i < geoObjAr.Size; i++)
			{
                GeometryObject geoObj = geoObjAr[i];
                if (geoObj is GeometryInstance)
                {
                    GeometryInstance insGeo = geoObj as GeometryInstance;
                    GeometryObjectArray geoArr = RevitVersionFuncs.GetGeometryObjectArray(insGeo.GetInstanceGeometry());
                    foreach (var sl in geoArr)
                    {
                        // Objects inside the instance that are not solids become null here and are
                        // ignored by GetLineEdgesInSolid.
                        Solid solid = sl as Solid;
                        GetLineEdgesInSolid(solid, ref arEdges);
                    }
                }
                else if (geoObj is Solid)
                {
                    Solid solid = geoObj as Solid;
                    GetLineEdgesInSolid(solid, ref arEdges);
                }
            }
            return arEdges;
        }
		/// <summary>
		/// Appends to arEdges each edge of the solid that is a Line at a single height. A null
		/// solid adds nothing.
		/// </summary>
		private static void GetLineEdgesInSolid(Solid solid, ref List<Line> arEdges) 
		{
		    if (solid != null)
		    {
                EdgeArray eArr = solid.Edges;
                for (int j = 0; j < eArr.Size; j++)
                {
                    Edge eEdge = eArr[j];
                    IList<XYZ> poly = eEdge.Tessellate();
                    if (poly.Count == 2) //produce an edge with 2 points assuming these are not curves
                    {
                        // Tessellating to exactly two points screens out curved edges first, and
                        // the cast then confirms the curve is a Line.
                        Line curEdge = eEdge.AsCurve() as Line;
                        if (curEdge != null)
                        {
                            // The end heights are compared for exact equality with no tolerance.
                            // For example, (0,0,3)-(5,0,3) is kept and (0,0,0)-(0,0,3) is dropped.
                            if (Object.Equals(curEdge.get_EndPoint(0).Z, curEdge.get_EndPoint(1).Z))
                            {
                                arEdges.Add(curEdge);
                            }
                        }
                    }
                }
		    }
		}
        /// <summary>
        /// Returns points where an edge of a solid in thisElem meets an edge of a solid in
        /// otherElem, testing every edge pair of every solid pair. A point shared by several edge
        /// pairs is added once per pair.
        /// </summary>
        public static IList<XYZ> 
            Intersect(Element thisElem, Element otherElem)
        {
            IList<XYZ> results = new List<XYZ>();
            // Default options are used here, with no view and no references, unlike the face and
            // edge methods.
            GeometryElement thisEle = thisElem.get_Geometry(new Options());
            SolidArray thisArr = new SolidArray();
            GeometryObjectArray thisGeoArr = RevitVersionFuncs.GetGeometryObjectArray(thisEle);
            foreach (var thisObj in thisGeoArr)
            {
                if (thisObj is Solid)
                {
                    Solid solid = thisObj as Solid;
                    thisArr.Append(solid);
                }
                else if (thisObj is GeometryInstance)
                {
                    // Only one level of instance is opened, so solids nested deeper are not
                    // collected.
                    GeometryInstance geoIns = thisObj as GeometryInstance;
                    GeometryElement geoElem = geoIns.GetInstanceGeometry();
                    GeometryObjectArray geoArr = RevitVersionFuncs.GetGeometryObjectArray(geoElem);
                    foreach (var obj in geoArr)
                    {
                        if (obj is Solid)
                        {
                            Solid solid = obj as Solid;
                            thisArr.Append(solid);
                        }
                    }
                }
            }
            // The second element's solids are gathered the same way into otherArr.
            GeometryElement otherEle = otherElem.get_Geometry(new Options());
            SolidArray otherArr = new SolidArray();
            GeometryObjectArray otherGeoArr = RevitVersionFuncs.GetGeometryObjectArray(otherEle);
            foreach (var otherObj in otherGeoArr)
            {
                if (otherObj is Solid)
                {
                    Solid solid = otherObj as Solid;
                    otherArr.Append(solid);
                }
                else if (otherObj is GeometryInstance)
                {
                    GeometryInstance geoIns = otherObj as GeometryInstance;
                    GeometryElement geoElem = geoIns.GetInstanceGeometry();
                    GeometryObjectArray geoArr = RevitVersionFuncs.GetGeometryObjectArray(geoElem);
                    foreach (var obj in geoArr)
                    {
                        if (obj is Solid)
                        {
                            Solid solid = obj as Solid;
                            otherArr.Append(solid);
                        }
                    }
                }
            }
            foreach (Solid thisSolid in thisArr)
            {
                if (null == thisSolid)
                {
                    // A null solid ends the whole outer loop, so later solids of thisElem are not
                    // tested.
                    break;
                }
                EdgeArray thisEdgeArray = thisSolid.Edges;
                foreach (Solid otherSolid in otherArr)
                {
                    if (null != otherSolid)
                    {
                        EdgeArray otherEdgeArray = otherSolid.Edges;
                        // Work grows with the product of edge counts: two solids of 12 edges each
                        // lead to 144 curve intersections.
                        foreach (Edge thisEdge in thisEdgeArray)
                        {
                            Curve thisCurve = thisEdge.AsCurve();
                            foreach (Edge otherEdge in otherEdgeArray)
                            {
                                Curve otherCurve = otherEdge.AsCurve();
                                IntersectionResultArray resultArray = 
                                    new IntersectionResultArray();
                                // The out argument replaces the array created above, so only what
                                // Intersect returns is checked.
                                thisCurve.Intersect(otherCurve, out resultArray);
                                if (null != resultArray)
                                {
                                    // Only the first intersection point of each edge pair is kept,
                                    // even when the curves meet more than once.
                                    IntersectionResult result = resultArray[0];
                                    XYZ resultPoint = result.XYZPoint;
                                    results.Add(resultPoint);
                                }
                            }
                        }
                    }
                }
            }
            return results;
        }
    }
}

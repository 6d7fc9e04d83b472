/*
 * Orders Revit faces for a given view direction and breaks ties by area, smaller first. Each face
 * is reduced to the edge point with the smallest signed coordinate key for that view, and faces
 * are compared on that key. MinPoint supplies the point, and Compare applies the same per-view key
 * to it. Compare takes the view type as a third argument, so a sort must wrap it in a lambda.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Autodesk;
using Autodesk.Revit;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.Attributes;


namespace TableTools.Kits
{
    public class FacePositionComparer
    {
        /// <summary>
        /// Collects the start point of every edge in every loop, sorts the points by a signed key
        /// chosen by vsType, and returns the first, which has the smallest key. For VST_Top the key
        /// is -Z, so points at Z 3 and Z 5 give keys -3 and -5 and the Z 5 point comes first. A
        /// face with no edges throws on pts[0], and a vsType not in the switch leaves both keys at
        /// 0.
        /// </summary>
        static Autodesk.Revit.DB.XYZ MinPoint(Autodesk.Revit.DB.Face face,DrawLegendKit.ViewSectionType vsType)
        {
            Autodesk.Revit.DB.XYZ minPoint = null;

            List<Autodesk.Revit.DB.XYZ> pts = new List<XYZ>();
            XYZ pt = null;
            foreach (EdgeArray loop in face.EdgeLoops)
            {
                foreach (Edge edge in loop)
                {
                    Curve curve = edge.AsCurve();
                    pt = curve.get_EndPoint(0);                    
                    pts.Add(pt);
                }
            }
            
            pts.Sort((Autodesk.Revit.DB.XYZ pt1, Autodesk.Revit.DB.XYZ pt2) =>
            {
                double v1 = 0d;
                double v2 = 0d;

                switch (vsType)
                {
                    case DrawLegendKit.ViewSectionType.VST_Top:
                        v1 = -pt1.Z;
                        v2 = -pt2.Z;
                        break;
                    case DrawLegendKit.ViewSectionType.VST_Bottom:
                        v1 = pt1.Z;
                        v2 = pt2.Z;
                        break;
                    case DrawLegendKit.ViewSectionType.VST_Front:
                        v1 = pt1.Y;
                        v2 = pt2.Y;
                        break;
                    case DrawLegendKit.ViewSectionType.VST_Back:
                        v1 = -pt1.Y;
                        v2 = -pt2.Y;
                        break;
                    case DrawLegendKit.ViewSectionType.VST_Left:
                        v1 = pt1.X;
                        v2 = pt2.X;
                        break;
                    case DrawLegendKit.ViewSectionType.VST_Right:
                        v1 = -pt1.X;
                        v2 = -pt2.X;
                        break;
                }

                return v1.CompareTo(v2);
            });

            minPoint = pts[0];
            return minPoint;
        }


        /// <summary>
        /// A negative result means lhv sorts first. For VST_Front, min Y values of 2 and 5 give -1;
        /// equal keys with areas 4 and 4 give 0, and with areas 6 and 4 give 1.
        /// </summary>
        public static int Compare(Autodesk.Revit.DB.Face lhv, Autodesk.Revit.DB.Face rhv, DrawLegendKit.ViewSectionType vsType)
        {
            XYZ lhvMinPt = MinPoint(lhv, vsType);
            XYZ rhvMinPt = MinPoint(rhv, vsType);

            double v1 = 0d, v2 = 0d;
            switch (vsType)
            {
                case DrawLegendKit.ViewSectionType.VST_Top:
                    v1 = -lhvMinPt.Z;
                    v2 = -rhvMinPt.Z;
                    break;
                case DrawLegendKit.ViewSectionType.VST_Bottom:
                    v1 = lhvMinPt.Z;
                    v2 = rhvMinPt.Z;
                    break;
                case DrawLegendKit.ViewSectionType.VST_Front:
                    v1 = lhvMinPt.Y;
                    v2 = rhvMinPt.Y;
                    break;
                case DrawLegendKit.ViewSectionType.VST_Back:
                    v1 = -lhvMinPt.Y;
                    v2 = -rhvMinPt.Y;
                    break;
                case DrawLegendKit.ViewSectionType.VST_Left:
                    v1 = lhvMinPt.X;
                    v2 = rhvMinPt.X;
                    break;
                case DrawLegendKit.ViewSectionType.VST_Right:
                    v1 = -lhvMinPt.X;
                    v2 = -rhvMinPt.X;
                    break;
            }

            // Keys are compared with the Utilities.Geometry tolerance helpers rather than ==, so
            // nearly equal keys fall through to the area tie-break.
            bool isEq = Utilities.Geometry.IsEqual(v1, v2);
            if (isEq)
            {
                double lhvArea = lhv.Area;
                double rhvArea = rhv.Area;
                isEq = Utilities.Geometry.IsEqual(lhvArea, rhvArea);
                if (isEq)
                {
                    return 0;
                }

                bool lessThan = Utilities.Geometry.LessThan(lhvArea, rhvArea);
                if (lessThan)
                {
                    return -1;
                }
            }
            else
            {
                bool lessThan = Utilities.Geometry.LessThan(v1, v2);
                if (lessThan)
                {
                    return -1;
                }
            }

            // A greater key, or an equal key with a larger area, ends here and returns 1.
            return 1;
        }
    }
}

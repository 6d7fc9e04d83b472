/*
 * Fills the hcXML root from the data manager: the document title, one BuildingStorey per level,
 * one Space per exported space and one Surface per kept face. Surfaces are numbered before any
 * Space is written, because numbering is what hands each space its surface ids for the
 * SpaceBoundary references. Wall faces also give each wall the spaces on its sides, and for each
 * wall surface the wall's family instances whose points fall within that face are written as
 * openings. Lengths and areas go through the document's unit conversion and are written with at
 * most three decimals.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Autodesk.Revit.DB;
using WelviVio.HCLoad.Utils;

namespace WelviVio.HCLoad.Export
{
    /// <summary>
    /// Writes the hcXML root: the levels, the spaces that passed the filter with the ids of their
    /// surfaces, and their surfaces (type, host, and for walls the azimuth, the face's width along
    /// the wall, the wall's height and the doors and windows within the face).
    /// </summary>
    public class HcXmlRoot : HcXmlElement
    {
        private HcDataManager m_dataManager;

        public HcXmlRoot(HcDataManager dataManager)
        {
            m_dataManager = dataManager;
        }

        private static string ToText(double dValue)
        {
            // Up to three decimals with trailing zeros dropped and a dot separator: 2.50 gives
            // "2.5" and 3.0 gives "3".
            return dValue.ToString("0.###", CultureInfo.InvariantCulture);
        }

        /// <summary>How far a point lies along a wall from its start, in feet.</summary>
        private static double Along(Wall wall, XYZ point)
        {
            // Distance is measured along the straight direction between the location curve's two
            // end points; the cast throws for a wall without a location curve.
            Curve curve = ((LocationCurve)wall.Location).Curve;
            XYZ start = curve.get_EndPoint(0);
            return (point - start).DotProduct((curve.get_EndPoint(1) - start).Normalize());
        }

        /// <summary>Where a face of the wall begins and ends along it, and its bottom and top: from its edges' ends.</summary>
        private static double[] Span(PlanarFace face, Wall wall)
        {
            List<XYZ> listEnds = new List<XYZ>();
            // In a closed loop every corner is the start of some edge, so the start points give
            // all the corners of the face's first loop.
            foreach (Edge edge in face.EdgeLoops[0]) listEnds.Add(edge.AsCurve().get_EndPoint(0));
            // Returns {start along, end along, bottom, top} in feet: a face running from 2 to 12
            // ft along the wall and from 0 to 10 ft high gives {2, 12, 0, 10}.
            return new[] { listEnds.Min(p => Along(wall, p)), listEnds.Max(p => Along(wall, p)), listEnds.Min(p => p.Z), listEnds.Max(p => p.Z) };
        }

        public override bool WriteElementData(ref XmlElement xmlRoot)
        {
            // The base check fails only for a null element, and then nothing is written.
            if (!base.WriteElementData(ref xmlRoot))
            {
                return false;
            }

            Document doc = m_dataManager.Document;
            XmlDocument xmlDoc = xmlRoot.OwnerDocument;
            xmlRoot.SetAttribute("version", "1.0");
            AppendTextElement(ref xmlRoot, "Name", doc.Title);

            foreach (Level level in m_dataManager.Levels)
            {
                XmlElement xmlLevel = xmlDoc.CreateElement("BuildingStorey");
                xmlLevel.SetAttribute("id", level.Id.ToString());
                xmlLevel.SetAttribute("elevation", ToText(doc.LengthConverFromAPI(level.Elevation)));
                AppendTextElement(ref xmlLevel, "Name", level.Name);
                xmlRoot.AppendChild(xmlLevel);
            }

            // Surfaces of the spaces exported, numbered in order; a wall collects one space for
            // each side its faces lie on (exported or not), which makes it interior or exterior.
            HashSet<ElementId> setSpaceIds = new HashSet<ElementId>();
            // A key is the wall id plus "+" when the face's normal points the way of the wall's
            // Orientation and "-" otherwise, so a wall adds at most one space per side: the first
            // face met on that side.
            HashSet<string> setWallSides = new HashSet<string>();
            foreach (HcSpaceData hcSpace in m_dataManager.HcSpaces)
            {
                setSpaceIds.Add(hcSpace.Space.Id);
            }

            Dictionary<ElementId, HcWallData> dictWalls = new Dictionary<ElementId, HcWallData>();
            List<KeyValuePair<string, HcSurfaceData>> listSurfaces = new List<KeyValuePair<string, HcSurfaceData>>();
            foreach (HcSurfaceData hcSurface in m_dataManager.HcSurfaces)
            {
                Wall wall = hcSurface.Host as Wall;
                if (wall != null)
                {
                    if (!dictWalls.ContainsKey(wall.Id)) dictWalls.Add(wall.Id, new HcWallData(wall));
                    // This runs before the filter below, so faces of spaces that are not exported
                    // still give their walls an adjacent space.
                    if (setWallSides.Add(wall.Id + (hcSurface.Face.Normal.DotProduct(wall.Orientation) > 0 ? "+" : "-")))
                        dictWalls[wall.Id].AdjacentSpaceIds.Add(hcSurface.Space.Id);
                }

                // Faces of spaces not exported, and faces with no host found, are neither numbered
                // nor written.
                if (!setSpaceIds.Contains(hcSurface.Space.Id) || hcSurface.Host == null)
                {
                    continue;
                }

                // Ids count only kept faces, in the order of HcSurfaces: "Surface-1", "Surface-2",
                // and so on.
                string sSurfaceId = "Surface-" + (listSurfaces.Count + 1);
                listSurfaces.Add(new KeyValuePair<string, HcSurfaceData>(sSurfaceId, hcSurface));
                foreach (HcSpaceData hcSpace in m_dataManager.HcSpaces)
                {
                    if (hcSpace.Space.Id == hcSurface.Space.Id) hcSpace.AddSurfaceIdRef(sSurfaceId);
                }
            }

            foreach (HcSpaceData hcSpace in m_dataManager.HcSpaces)
            {
                XmlElement xmlSpace = xmlDoc.CreateElement("Space");
                xmlSpace.SetAttribute("id", hcSpace.Space.Id.ToString());
                xmlSpace.SetAttribute("buildingStoreyIdRef", hcSpace.Space.LevelId.ToString());
                xmlSpace.SetAttribute("area", ToText(HcUnit.CovertFromAPI(hcSpace.Space.Area, DisplayUnitType.DUT_SQUARE_METERS)));
                AppendTextElement(ref xmlSpace, "Name", hcSpace.Space.Name);
                AppendTextElement(ref xmlSpace, "Number", hcSpace.Space.Number);
                // A space with no kept faces may have no id list, and then it gets no
                // SpaceBoundary.
                if (hcSpace.SurfaceIds != null)
                {
                    foreach (string sSurfaceId in hcSpace.SurfaceIds)
                    {
                        XmlElement xmlBoundary = xmlDoc.CreateElement("SpaceBoundary");
                        xmlBoundary.SetAttribute("surfaceIdRef", sSurfaceId);
                        xmlSpace.AppendChild(xmlBoundary);
                    }
                }
                xmlRoot.AppendChild(xmlSpace);
            }

            foreach (KeyValuePair<string, HcSurfaceData> kv in listSurfaces)
            {
                HcSurfaceData hcSurface = kv.Value;
                XmlElement xmlSurface = xmlDoc.CreateElement("Surface");
                xmlSurface.SetAttribute("id", kv.Key);
                xmlSurface.SetAttribute("spaceIdRef", hcSurface.Space.Id.ToString());
                xmlSurface.SetAttribute("hostIdRef", hcSurface.Host.Id.ToString());
                xmlSurface.SetAttribute("area", ToText(HcUnit.CovertFromAPI(hcSurface.Face.Area, DisplayUnitType.DUT_SQUARE_METERS)));

                HcWallData wallData;
                // Only walls are entered in dictWalls, so any other host is a floor or a roof.
                if (dictWalls.TryGetValue(hcSurface.Host.Id, out wallData))
                {
                    xmlSurface.SetAttribute("surfaceType", wallData.GetSurfaceTypeStr());
                    // The wall's azimuth is held in radians and written in degrees.
                    xmlSurface.SetAttribute("azimuth", ToText(wallData.Azimuth * 180 / System.Math.PI));
                    double[] span = Span(hcSurface.Face, wallData.Wall);
                    xmlSurface.SetAttribute("width", ToText(doc.LengthConverFromAPI(span[1] - span[0])));
                    xmlSurface.SetAttribute("height", ToText(wallData.Height));
                    // Every family instance in the document is scanned for each wall face; an
                    // instance is kept when its host is this wall and its point lies within the
                    // face's span along the wall and between its bottom (inclusive) and top
                    // (exclusive). A door at 5 ft along and 0 ft high falls within {2, 12, 0, 10},
                    // and it appears under the faces on both sides of the wall when both spans
                    // contain it.
                    foreach (Element elem in new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)))
                    {
                        FamilyInstance opening = elem as FamilyInstance;
                        if (opening.HostId != wallData.Id || !(opening.Location is LocationPoint at)) continue;
                        double dAlong = Along(wallData.Wall, at.Point);
                        if (dAlong < span[0] || dAlong > span[1] || at.Point.Z < span[2] || at.Point.Z >= span[3]) continue;
                        XmlElement xmlOpening = xmlDoc.CreateElement("Opening");
                        if (new HcXmlOpening(opening).WriteElementData(ref xmlOpening)) xmlSurface.AppendChild(xmlOpening);
                    }
                }
                else
                {
                    // A space's bottom face points down, so a floor met with a downward normal is
                    // that space's floor, a floor above is its ceiling, and any other host is a
                    // roof.
                    xmlSurface.SetAttribute("surfaceType", hcSurface.Host is Floor && hcSurface.Face.Normal.Z < 0 ? "Floor" : (hcSurface.Host is Floor ? "Ceiling" : "Roof"));
                }
                AppendTextElement(ref xmlSurface, "Name", hcSurface.Host.Name);
                xmlRoot.AppendChild(xmlSurface);
            }

            return true;
        }
    }
}

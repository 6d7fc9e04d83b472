/*
 * Joins the first two cable trays in the list with an elbow fitting: their intersection point
 * selects one connector on each, and the elbow is made only when both connectors exist and are
 * unconnected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using WelviVio.HVAC;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI.Selection;

namespace WelviVio.HVAC
{
    public class HYCableTrayConnect
    {
        public HYCableTrayConnect()
        { }

        /// <summary>
        /// 转弯连接
        /// </summary>
        /// <param name="cableTrays"></param>
        /// <returns></returns>
        public bool NewElbowFitting(IList<CableTray> cableTrays)
        {
            bool state = false;
            try
            {
                // Fewer than two trays throws rather than returning false, and any trays past the
                // second are ignored.
                if (cableTrays.Count < 2)
                {
                    throw new ArgumentNullException("CableTray", "is null");
                }
                Document document = cableTrays[0].Document;
                HYCableTray cableTray1 = new HYCableTray(cableTrays[0]);
                HYCableTray cableTray2 = new HYCableTray(cableTrays[1]);

                XYZ point = cableTray1.IntersectionPoint(cableTray2.CableTray);
                // With no intersection point, state stays false, but the document is still
                // regenerated.
                if (point != null)
                {
                    Connector c1 = cableTray1.GetAppropriateConnector(point);
                    Connector c2 = cableTray2.GetAppropriateConnector(point);
                    // If either connector is missing or already connected, no fitting is created
                    // and the method returns false.
                    if (c1 != null && c2 != null && !c1.IsConnected && !c2.IsConnected)
                    {
                        document.Create.NewElbowFitting(c1, c2);
                        state = true;
                    }
                }
                document.Regenerate();
                return state;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}

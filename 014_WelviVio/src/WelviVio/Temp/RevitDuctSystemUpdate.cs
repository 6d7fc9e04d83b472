/*
 * Writes the sizes from a calculated duct system back into the Revit model. Update looks up each
 * straight, accessory and fitting of the system as a Revit element by its Id. Inside one
 * transaction it resizes the ducts, then the connectors of accessories and fittings. Elements that
 * are not found or are of another kind are skipped, and any exception rolls back every change.
 * Connector sizes are taken from the section of a connected straight, chosen per fitting kind.
 * Width and height are swapped where the duct or connector runs vertically, and sizes are divided
 * by 1000 before they are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using DB = Autodesk.Revit.DB;
using UI = Autodesk.Revit.UI;
using WelviVio.Revit;

namespace WelviVio.Temp
{
    class RevitDuctSystemUpdate
    {
        HYDuctSystemDocument m_Document;

        Autodesk.Revit.DB.Document m_RevitDocument;

        /// <summary>
        /// Refilled on each Update with every Revit duct that was resized.
        /// </summary>
        List<Autodesk.Revit.DB.Mechanical.Duct> m_RevitDucts;

        public string ErrorString { get; set; }

        public RevitDuctSystemUpdate(HYDuctSystemDocument doc, Autodesk.Revit.DB.Document rvtDoc)
        {
            m_Document = doc;
            m_RevitDocument = rvtDoc;
        }

        public bool Update()
        {
            // Straights are ordered by ascending Flow, so ducts are resized from the smallest flow
            // up.
            var fitstraits = m_Document.DuctSystem.Objects.Where(strt => strt is HYDuctStraight).OrderBy(strt => strt.Flow);
            var fits = m_Document.DuctSystem.Objects.Where(ft => ft is HYDuctFitting);
            var accessorys = m_Document.DuctSystem.Objects.Where(acc => acc is HYDuctAccessory);

            m_RevitDucts = new List<DB.Mechanical.Duct>();

            // All changes share this single transaction, so they are committed or rolled back
            // together.
            using (Transaction action = new Transaction(m_RevitDocument, "Fabrikam水力计算结果赋回图面"))
            {
                try
                {
                    action.Start();

                    foreach (HYDuctStraight strait in fitstraits)
                    {

                        // The Id of an object in the calculation model is used directly as the
                        // Revit element id.
                        DB.ElementId id = new ElementId(strait.Id);
                        Autodesk.Revit.DB.Element rvtElement = m_RevitDocument.GetElementById(id);
                        if (rvtElement == null)
                        {
                            continue;
                        }
                        DB.Mechanical.Duct duct = rvtElement as DB.Mechanical.Duct;
                        if (duct == null)
                        {
                            continue;
                        }
                        m_RevitDucts.Add(duct);

                        ToDuct(strait, duct);
                    }

                    // Accessories come after ducts and fittings come last. Their sizes are read
                    // from the calculation model's straights, not from the resized Revit ducts.
                    foreach (HYDuctAccessory acc in accessorys)
                    {
                        DB.ElementId id = new ElementId(acc.Id);
                        Autodesk.Revit.DB.Element rvtElement = m_RevitDocument.GetElementById(id);
                        if (rvtElement == null)
                        {
                            continue;
                        }
                        FamilyInstance fi = rvtElement as FamilyInstance;
                        if (fi == null)
                        {
                            continue;
                        }

                        ToAccessory(acc, fi);
                    }

                    foreach (HYDuctFitting fit in fits)
                    {
                        DB.ElementId id = new ElementId(fit.Id);
                        Autodesk.Revit.DB.Element rvtElement = m_RevitDocument.GetElementById(id);
                        if (rvtElement == null)
                        {
                            continue;
                        }
                        FamilyInstance fi = rvtElement as FamilyInstance;
                        if (fi == null)
                        {
                            continue;
                        }

                        ToFitting(fit, fi);
                    }

                    // Regenerate runs inside the transaction, so an exception it throws also leads
                    // to the rollback below.
                    m_RevitDocument.Regenerate();

                    action.Commit();
                    ErrorString = "更新成功！";
                    return true;
                }
                catch (Exception ex)
                {
                    // The exception message is kept for the caller, and the rollback discards
                    // every change made in this Update.
                    ErrorString = ex.Message;
                    action.RollBack();
                    return false;
                }
            }
        }

        /// <summary>
        /// A round duct gets its diameter. For a rectangular duct, the curve direction decides
        /// whether width and height are swapped. It always returns true.
        /// </summary>
        static bool ToDuct(HYDuctStraight hyStraight, Autodesk.Revit.DB.Mechanical.Duct element)
        {
            if (hyStraight.Shape == HYShapeProfile.Round)
            {
                element.SetDistance(BuiltInParameter.RBS_CURVE_DIAMETER_PARAM, hyStraight.Diameter / 1000d);
            }
            else
            {
                XYZ startPoint = (element.Location as LocationCurve).Curve.get_EndPoint(0);
                XYZ endPoint = (element.Location as LocationCurve).Curve.get_EndPoint(1);

                XYZ direction = endPoint - startPoint;

                // For a vertical duct with Width 800 and Height 400, Revit's width is set to 0.4
                // and its height to 0.8.
                bool isVertical = direction.IsParallel(XYZ.BasisZ);
                if (isVertical)
                {
                    element.SetDistance(BuiltInParameter.RBS_CURVE_WIDTH_PARAM, hyStraight.Height / 1000d);
                    element.SetDistance(BuiltInParameter.RBS_CURVE_HEIGHT_PARAM, hyStraight.Width / 1000d);
                }
                else
                {
                    element.SetDistance(BuiltInParameter.RBS_CURVE_WIDTH_PARAM, hyStraight.Width / 1000d);
                    element.SetDistance(BuiltInParameter.RBS_CURVE_HEIGHT_PARAM, hyStraight.Height / 1000d);
                }
            }
            return true;
        }

        /// <summary>
        /// Sizes one Revit connector from a section. A null connector is ignored. For a round
        /// section the radius is half the diameter divided by 1000, so diameter 400 gives 0.2.
        /// </summary>
        static void ToConnector(HYDuctSpecification ds, Autodesk.Revit.DB.Connector conn)
        {
            if (conn == null)
            {
                return;
            }
            if (ds.Shape == HYShapeProfile.Round)
            {
                conn.Radius = (ds.Diameter / 2000d).DistanceToStd();
                return;
            }

            // A connector that is narrower than it is tall is treated as turned. For example, with
            // Width 0.3 and Height 0.5, the connector's height receives the section width.
            bool isVertical = conn.Width < conn.Height;
            if (isVertical)
            {
                conn.Height = (ds.Width / 1000d).DistanceToStd();
                conn.Width = (ds.Height / 1000d).DistanceToStd();
                return;
            }

            conn.Width = (ds.Width / 1000d).DistanceToStd();
            conn.Height = (ds.Height / 1000d).DistanceToStd();
        }

        /// <summary>
        /// Like ToConnector, but a rectangular section is always swapped, whatever the connector's
        /// current proportions.
        /// </summary>
        static void ToConnectorVertical(HYDuctSpecification ds, Autodesk.Revit.DB.Connector conn)
        {
            if (conn == null)
            {
                return;
            }
            if (ds.Shape == HYShapeProfile.Round)
            {
                conn.Radius = (ds.Diameter / 2000d).DistanceToStd();
                return;
            }

            conn.Height = (ds.Width / 1000d).DistanceToStd();
            conn.Width = (ds.Height / 1000d).DistanceToStd();
        }

        /// <summary>
        /// Every connector of the accessory gets the section of its host straight. If there is no
        /// host straight, it returns false and nothing changes.
        /// </summary>
        static bool ToAccessory(HYDuctAccessory hyAcc, Autodesk.Revit.DB.FamilyInstance rvtFi)
        {
            var pl = hyAcc.GetHostPipeline() as HYDuctStraight;
            if (pl == null)
            {
                return false;
            }
            var section = (HYDuctSpecification)pl.Section;
            var conns = rvtFi.GetElementConnectors();
            foreach (var conn in conns)
            {
                ToConnector(section, conn);
            }

            return true;
        }

        /// <summary>
        /// Dispatches on the Revit fitting's part type. It returns false only when the element is
        /// not a mechanical fitting. Part types not listed are left unchanged but still return
        /// true.
        /// </summary>
        static bool ToFitting(HYDuctFitting hyFitting, Autodesk.Revit.DB.FamilyInstance rvtFi)
        {
            DB.Mechanical.MechanicalFitting fitting = rvtFi.MEPModel as DB.Mechanical.MechanicalFitting;
            if (fitting == null)
            {
                return false;
            }

            switch (fitting.PartType)
            {
                case DB.PartType.Transition://变径
                    ToTrans(hyFitting as HYDuctTransition, rvtFi);
                    break;
                case DB.PartType.Elbow:// 弯头
                    ToElbow(hyFitting as HYDuctElbow, rvtFi);
                    break;
                // Both tap part types are handled by the same taper routine.
                case DB.PartType.TapDrain://斜接
                    ToTaper(hyFitting as HYDuctTaper, rvtFi);
                    break;
                case DB.PartType.TapAdjustable://斜接
                    ToTaper(hyFitting as HYDuctTaper, rvtFi);
                    break;
                case DB.PartType.Tee:// 三通
                    ToTee(hyFitting as HYDuctTee, rvtFi);
                    break;
                case DB.PartType.Cross:// 四通
                    ToCross(hyFitting as HYDuctCross, rvtFi);
                    break;
            }

            return true;
        }

        /// <summary>
        /// The in-port connector takes the previous straight's section, and the out-port connector
        /// takes the host straight's section. The Revit connector is read from each port's Tag. If
        /// the Tag is not a Connector, the cast gives null and ToConnector does nothing.
        /// </summary>
        static bool ToTrans(HYDuctTransition hyTrans, Autodesk.Revit.DB.FamilyInstance rvtFi)
        {
            var inPort = hyTrans.InPort as HYDuctSpecification;
            var inPl = hyTrans.GetPreviousPipeline() as HYDuctStraight;
            if (inPl != null)
            {
                ToConnector((HYDuctSpecification)inPl.Section, inPort.Tag as Connector);
            }

            var outPort = hyTrans.OutPort as HYDuctSpecification;
            var outPl = hyTrans.GetHostPipeline() as HYDuctStraight;
            if (outPl != null)
            {
                ToConnector((HYDuctSpecification)outPl.Section, outPort.Tag as Connector);
            }
            return true;
        }

        static bool ToElbow(HYDuctElbow hyElbow, Autodesk.Revit.DB.FamilyInstance rvtFi)
        {
            var pl = hyElbow.GetHostPipeline() as HYDuctStraight;
            if (pl == null)
            {
                return false;
            }

            var section = (HYDuctSpecification)pl.Section;
            var conns = rvtFi.GetElementConnectors();
            // An elbow that is not horizontal has every connector set with width and height
            // swapped.
            if (hyElbow.IsHorizontal)
            {
                foreach (var conn in conns)
                {
                    ToConnector(section, conn);
                }
            }
            else
            {
                foreach (var conn in conns)
                {
                    ToConnectorVertical(section, conn);
                }
            }

            return true;
        }

        /// <summary>
        /// Sizes the in, out and side connectors from the previous, host and side host straights. A
        /// port whose straight is missing keeps its size.
        /// </summary>
        static bool ToTee(HYDuctTee hyTee, Autodesk.Revit.DB.FamilyInstance rvtFi)
        {
            var inPort = hyTee.InPort as HYDuctSpecification;
            var inPl = hyTee.GetPreviousPipeline() as HYDuctStraight;
            if (inPl != null)
            {
                ToConnector((HYDuctSpecification)inPl.Section, inPort.Tag as Connector);
            }

            var outPort = hyTee.OutPort as HYDuctSpecification;
            var outPl = hyTee.GetHostPipeline() as HYDuctStraight;
            if (outPl != null)
            {
                ToConnector((HYDuctSpecification)outPl.Section, outPort.Tag as Connector);
            }

            var sidePort = hyTee.SidePort;
            var sidePl = hyTee.GetSideHostPipeline() as HYDuctStraight;
            if (sidePl != null)
            {
                ToConnector((HYDuctSpecification)sidePl.Section, sidePort.Tag as Connector);
            }

            return true;
        }

        /// <summary>
        /// The cross is passed to ToTee, which sets its in, out and first side ports. Then its
        /// second side port is sized from the second side host straight.
        /// </summary>
        static bool ToCross(HYDuctCross hyCross, Autodesk.Revit.DB.FamilyInstance rvtFi)
        {
            ToTee(hyCross, rvtFi);

            var side2Port = hyCross.Side2Port;

            var stubPl = hyCross.GetSide2HostPipeline() as HYDuctStraight;
            if (stubPl != null)
            {
                ToConnector((HYDuctSpecification)stubPl.Section, side2Port.Tag as Connector);
            }

            return true;
        }

        static bool ToTaper(HYDuctTaper hyTaper, Autodesk.Revit.DB.FamilyInstance rvtFi)
        {
            return false;
        }
    }
}

/*
 * Writes hydraulic calculation results from a pipe system document back into the Revit model.
 * Update gathers the straights, fittings and accessories and matches each to a Revit element by
 * its integer Id. Inside one transaction it sets pipe diameters, and sets fitting and accessory
 * connector radii from the sizes of the straights they join. Any exception rolls back the
 * transaction and is reported through ErrorString, so either every change is kept or none is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;
using WelviVio.Revit;

namespace WelviVio.Temp
{
    class RevitPipeSystemUpdate
    {
        private HYPipeSystemDocument m_Document;
        private Document m_RevitDocument;
        /// <summary>
        /// Set by Update to a success message or to the message of the caught exception.
        /// </summary>
        public string ErrorString { get; set; }
        /// <summary>
        /// Recreated at the start of each Update and filled with the Revit pipes that matched a
        /// straight.
        /// </summary>
        private List<Autodesk.Revit.DB.Plumbing.Pipe> m_RevitPipes;
        public RevitPipeSystemUpdate(HYPipeSystemDocument doc, Document rvtDoc)
        {
            m_Document = doc;
            m_RevitDocument = rvtDoc;
        }
        public bool Update()
        {
            // These queries are lazy and run only when enumerated inside the transaction.
            // Straights go in ascending order of flow, and all of them are handled before any
            // fitting or accessory.
            var straights = from strt in m_Document.PipeSystem.Objects where (strt is HYPipeStraight) orderby strt.Flow select strt;
            var fittings = from ft in m_Document.PipeSystem.Objects where (ft is HYPipeFitting) select ft;
            var accessories = from acc in m_Document.PipeSystem.Objects where (acc is HYPipeAccessory) select acc;
            m_RevitPipes = new List<Autodesk.Revit.DB.Plumbing.Pipe>();
            using (Transaction tran = new Transaction(m_RevitDocument, "示例水力计算结果赋回图面"))
            {
                try
                {
                    tran.Start();
                    foreach (HYPipeStraight hyStraight in straights)
                    {
                        // Ids with no element, or whose element is of another kind, are skipped
                        // without error.
                        ElementId el = new ElementId(hyStraight.Id);
                        Element rvtElement = m_RevitDocument.GetElementById(el);
                        if (rvtElement == null)
                            continue;
                        var pipeElement = rvtElement as Autodesk.Revit.DB.Plumbing.Pipe;
                        if (pipeElement == null)
                            continue;
                        m_RevitPipes.Add(pipeElement);
                        ToPipe(hyStraight, pipeElement);
                    }
                    foreach (HYPipeFitting hyFitting in fittings)
                    {
                        ElementId el = new ElementId(hyFitting.Id);
                        Element rvtElement = m_RevitDocument.GetElementById(el);
                        if (rvtElement == null)
                            continue;
                        var fittingElement = rvtElement as FamilyInstance;
                        if(fittingElement == null)
                            continue;
                        ToFitting(hyFitting, fittingElement);
                    }
                    foreach (HYPipeAccessory hyFitting in accessories)
                    {
                        ElementId el = new ElementId(hyFitting.Id);
                        Element rvtElement = m_RevitDocument.GetElementById(el);
                        if (rvtElement == null)
                            continue;
                        var fittingElement = rvtElement as FamilyInstance;
                        if(fittingElement == null)
                            continue;
                        ToAccessory(hyFitting, fittingElement);
                    }
                    
                    // Regenerates the model inside the transaction, before Commit, so dependent
                    // geometry reflects the new sizes.
                    m_RevitDocument.Regenerate();

                    tran.Commit();
                    ErrorString = "更新成功！";
                    return true;
                }
                catch (System.Exception ex)
                {
                    ErrorString = ex.Message;
                    // Undoes every parameter and connector change made since Start, so a failure
                    // partway through leaves the model as it was.
                    tran.RollBack();
                    return false;
                }
            }
        }


        private static bool ToPipe(HYPipeStraight hyStraight, Autodesk.Revit.DB.Plumbing.Pipe element)
        {
            // The diameter is divided by 1000 before SetDistance: a Diameter of 100 becomes 0.1.
            RevitUtils.SetDistance(element, BuiltInParameter.RBS_PIPE_DIAMETER_PARAM, hyStraight.Diameter/1000);
            return true;
        }
        private static void ToConnector(HYPipeSpecification ds, Connector conn)
        {
            if (conn == null)
            {
                return;
            }
            // The diameter is divided by 1000 and halved to a radius, so 100 becomes 0.05, and
            // then converted by DistanceToStd.
            conn.Radius = RevitUtils.DistanceToStd(ds.Diameter / 1000d / 2);
        }
        private static bool ToAccessory(HYPipeAccessory hyAcc, FamilyInstance rvtFi)
        {
            // Every connector of an accessory takes the size of the straight it sits on; an
            // accessory without a host straight is left unchanged.
            var strt = hyAcc.GetHostPipeline() as HYPipeStraight;
            if (strt == null)
                return false;
            var ds = strt.Section;
            var sockets = RevitUtils.GetElementConnectors(rvtFi);
            foreach (var item in sockets)
            {
                ToConnector(ds, item);
            }
            return true;
        }
        private static bool ToFitting(HYPipeFitting hyFitting, FamilyInstance rvtFi)
        {
            MechanicalFitting fit = rvtFi.MEPModel as MechanicalFitting;
            if (fit == null)
                return false;
            // Only transitions, elbows, tees and crosses are resized; other part types fall
            // through and still return true. A cast that yields null makes the called method
            // throw, and Update catches that and rolls back everything.
            switch (fit.PartType)
            {
                case PartType.Transition:
                    ToTrans(hyFitting as HYPipeTransition, rvtFi);
                    break;
                case PartType.Elbow:
                    ToElbow(hyFitting as HYPipeElbow, rvtFi);
                    break;
                case PartType.Tee:
                    ToTee(hyFitting as HYPipeTee, rvtFi);
                    break;
                case PartType.Cross:
                    ToCross(hyFitting as HYPipeCross, rvtFi);
                    break;

            }
            return true;
        }

        /// <summary>
        /// Each end gets its own size: the inlet from the previous straight and the outlet from the
        /// host straight. A transition between diameters 100 and 80 therefore gets radii from 0.05
        /// and 0.04.
        /// </summary>
        private static bool ToTrans(HYPipeTransition hyTrans, FamilyInstance rvtFi)
        {
            var inPort = hyTrans.InPort as HYPipeSpecification;
            var inStrt = hyTrans.GetPreviousPipeline() as HYPipeStraight;
            if (inStrt != null)
            {
                // The port's Tag must hold the Revit Connector; with any other Tag, ToConnector
                // receives null and skips that end.
                ToConnector(inStrt.Section, inPort.Tag as Connector);
            }
            var outPort = hyTrans.OutPort as HYPipeSpecification;
            var outStrt = hyTrans.GetHostPipeline() as HYPipeStraight;
            if (outStrt != null)
            {
                ToConnector(outStrt.Section, outPort.Tag as Connector);
            }
            return true;
        }

        private static bool ToElbow(HYPipeElbow hyElbow, FamilyInstance rvtFi)
        {
            // Both ends of an elbow take the host straight's size, and an elbow without a host
            // straight is left unchanged.
            var strt = hyElbow.GetHostPipeline() as HYPipeStraight;
            if (strt == null)
                return false;
            var ds = strt.Section;
            var sockets = RevitUtils.GetElementConnectors(rvtFi);
            foreach (var item in sockets)
            {
                ToConnector(ds, item);
            }
            return true;
        }

        /// <summary>
        /// Sizes the inlet, outlet and side connectors separately, each from the straight attached
        /// on that side; a side with no straight keeps its current size.
        /// </summary>
        private static bool ToTee(HYPipeTee hyTee, FamilyInstance rvtFi)
        {
            var inPort = hyTee.InPort as HYPipeSpecification;
            var inStrt = hyTee.GetPreviousPipeline() as HYPipeStraight;
            if (inStrt != null)
            {
                ToConnector(inStrt.Section, inPort.Tag as Connector);
            }
            var outPort = hyTee.OutPort as HYPipeSpecification;
            var outStrt = hyTee.GetHostPipeline() as HYPipeStraight;
            if (outStrt != null)
            {
                ToConnector(outStrt.Section, outPort.Tag as Connector);
            }
            var sidePort = hyTee.SidePort;
            var stStrt = hyTee.GetSideHostPipeline() as HYPipeStraight;
            if (stStrt != null)
            {
                ToConnector(stStrt.Section, sidePort.Tag as Connector);
            }
            return true;
        }

        private static bool ToCross(HYPipeCross hyCross, FamilyInstance rvtFi)
        {
            // Reuses the tee sizing for the inlet, outlet and first side port, then sizes the
            // second side from its own straight.
            ToTee(hyCross, rvtFi);
            var s2Port = hyCross.Side2Port;
            var s2Strt = hyCross.GetSide2HostPipeline() as HYPipeStraight;
            if (s2Strt != null)
            {
                ToConnector(s2Strt.Section, s2Port.Tag as Connector);
            }
            return true;
        }
    }
}

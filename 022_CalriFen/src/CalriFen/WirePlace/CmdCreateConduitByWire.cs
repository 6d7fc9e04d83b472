/*
 * Draws conduit along electrical wires the user picks one by one, using the type, height, elbow
 * fitting, material and diameter chosen in DlgCreateConduitByWire. For each wire it removes
 * conduits and connected fittings that an earlier run tagged with that wire's id. It then places a
 * level conduit over the wire's plan path at the chosen height and tags it through shared
 * parameters. When both wire ends are connected, transition conduits run from the conduit ends to
 * the equipment's electrical connectors and meet the main conduit in elbows. Picked wires are
 * gathered in wireList and passed to UnHideHYElements once picking ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;

using WelviVio.Revit;

using HYElectricCommon;

using RM = Autodesk.Revit.DB.ReferenceArray;
using Rvt = Autodesk.Revit.DB;


namespace CalriFen.WirePlace
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdCreateConduitByWire : global::Assist.HYCommandAuto
    {
        /// <summary>
        /// Every wire picked during the command, kept so all of them can be passed to
        /// UnHideHYElements once picking stops.
        /// </summary>
        private List<Wire> wireList = new List<Wire>();
        /// <summary>
        /// Wire being processed in the current loop pass; SetConduitSharePara writes its id onto
        /// each conduit, including the transition conduits, so it must be set before those calls.
        /// </summary>
        private Wire currentWire;
        private ConduitType conduitType;
        /// <summary>
        /// Elbow fitting type from the dialog, applied to the transition elbows only when the
        /// dialog's ClickEx equals 1.
        /// </summary>
        private FamilySymbol symbo;
        private string material;
        private string diameter;
        /// <summary>
        /// Absolute elevation for new conduits: the view level's elevation plus the dialog height
        /// converted through mmToFeet.
        /// </summary>
        private double height;
        /// <summary>
        /// Kept as a field because GetDefaultElbow reads its DefaultValue list during the loop.
        /// </summary>
        private DlgCreateConduitByWire dlgcreate;
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            UIDocument uiDoc = cmdData.Application.ActiveUIDocument;
            Document doc = uiDoc.ActiveView.Document;
            Selection sel = uiDoc.Selection;
            Autodesk.Revit.DB.View currentView = uiDoc.ActiveView.Document.ActiveView;
            // GenLevel supplies both the base elevation for height and the level every conduit is
            // created on.
            Level level = currentView.GenLevel;
            using (dlgcreate = new DlgCreateConduitByWire(doc))
            {
                try
                {
                    // The dialog can report failure before being shown, in which case the command
                    // stops without showing it.
                    if (dlgcreate.ResultDlg == Result.Failed)
                    {
                        return Result.Failed;
                    }
                    DialogResult re = dlgcreate.ShowDialog();
                    if (re == DialogResult.Cancel)
                    {
                        return Result.Cancelled;
                    }
                    else if (re == DialogResult.OK)
                    {
                        conduitType = dlgcreate.cbxConduitType.SelectedItem as ConduitType;
                        height = level.Elevation + Assist.AssistFunc.mmToFeet(Convert.ToDouble(dlgcreate.txtHeight.Text));
                        symbo = dlgcreate.cbxElbowFittingType.SelectedItem as FamilySymbol;
                        material = dlgcreate.cbxConduitMaterial.SelectedItem.ToString();
                        diameter = dlgcreate.cbxConduitDiameter.SelectedItem.ToString();

                        Categories categorys = doc.Settings.Categories;
                        Category category = categorys[Rvt.BuiltInCategory.OST_Conduit];
                        doc.ActiveView.setVisibility(category, true);

                        // The loop has no break: picking continues until PickObject or another
                        // call throws, for example when the user cancels the pick, and the empty
                        // outer catch then ends it.
                        while (true)
                        {
                            Reference pickWire = sel.PickObject(ObjectType.Element, new WireFilter(), "请选择要过滤选择的导线");
                            currentWire = doc.GetElement(pickWire) as Wire;
                            // Runs before the new conduit is created, so conduits an earlier run
                            // made for this wire, found through their wire-id parameter, are
                            // replaced rather than duplicated.
                            DeleteExistConduit(doc, currentWire);
                            wireList.Add(currentWire);

                            Rvt.ElementSet elemSetAssit = uiDoc.Application.Application.Create.NewElementSet();  //创建辅助集，放一个不用隐藏的图元
                            elemSetAssit.Insert(currentWire);    //将不需要隐藏的图元放进去给辅助集
                            uiDoc.Document.ActiveView.HideHYElements(elemSetAssit);   //调用自定义扩展方法

                            //创建线管
                            LocationCurve wireLoc = currentWire.Location as LocationCurve;
                            XYZ v1 = wireLoc.Curve.get_EndPoint(0);
                            XYZ v2 = wireLoc.Curve.get_EndPoint(1);
                            // Only X and Y of the wire ends are used and Z is replaced by height,
                            // so a wire from (2,5,0) to (8,5,1) yields a level conduit from
                            // (2,5,height) to (8,5,height).
                            Conduit conduit = Conduit.Create(doc, conduitType.Id, new XYZ(v1.X, v1.Y, height), new XYZ(v2.X, v2.Y, height), level.Id);
                            sel.Elements.Add(conduit);

                            // ctors[0] is the connector at the conduit's start point and ctors[1]
                            // the other one; the elbows below rely on that order.
                            List<Connector> ctors = GetConduitConnectors(conduit);
                            if (ctors == null || ctors.Count != 2)
                            {
                                System.Windows.Forms.MessageBox.Show("导线生成线管失败", "鸿业提示");
                                return Result.Failed;
                            }

                            LocationCurve conduitLoc = conduit.Location as LocationCurve;
                            XYZ pt1 = conduitLoc.Curve.get_EndPoint(0);
                            XYZ pt2 = conduitLoc.Curve.get_EndPoint(1);

                            // Tags the conduit with material, diameter and the current wire's id,
                            // which DeleteExistConduit later matches on.
                            SetConduitSharePara(doc, conduit);
                            GetDefaultElbow(doc, conduit);

                            //连接线程-过渡线管
                            ConnectorSet ctorSetWire = currentWire.ConnectorManager.UnusedConnectors;
                            // Transition conduits are made only when the wire has no unused
                            // connectors, meaning both of its ends are already connected.
                            if (ctorSetWire == null || ctorSetWire.IsEmpty)
                            {
                                List<Connector> connectors = GetEquConnector(currentWire);
                                // Exactly two electrical connectors are required; equipment with
                                // more electrical connectors, or only one, leaves the wire with
                                // just the main conduit.
                                if (connectors != null && connectors.Count > 0 && connectors.Count() == 2)
                                {
                                    Connector ctorOne = null;
                                    Connector ctorTwo = null;
                                    foreach (Connector ctor in connectors)
                                    {
                                        // The connector at the wire's start point v1 pairs with
                                        // the conduit start pt1 and any other connector becomes
                                        // ctorTwo, so with two matches or none one of the pair
                                        // stays null.
                                        if (ctor.Origin.IsAlmostEqualTo(v1))
                                        {
                                            ctorOne = ctor;
                                        }
                                        else
                                        {
                                            ctorTwo = ctor;
                                        }
                                    }

                                    Conduit conduitEx1 = null;
                                    // Each transition is wrapped on its own so a failure, such as
                                    // a null connector or an elbow that cannot be placed, skips
                                    // only that end and leaves the loop running.
                                    try
                                    {
                                        // Runs from the main conduit's start to the equipment
                                        // connector, so its start connector ctorsEx1[0] sits at
                                        // pt1 and meets ctors[0] in the elbow.
                                        conduitEx1 = Conduit.Create(doc, conduitType.Id, pt1, ctorOne.Origin, level.Id);
                                        List<Connector> ctorsEx1 = GetConduitConnectors(conduitEx1);
                                        GetDefaultElbow(doc, conduitEx1);
                                        SetConduitSharePara(doc, conduitEx1);

                                        //连接钢管
                                        FamilyInstance connectorEx1 = m_doc.Create.NewElbowFitting(ctorsEx1[0], ctors[0]);
                                        // Otherwise the elbow keeps the type NewElbowFitting
                                        // chose, which can come from the default GetDefaultElbow
                                        // may have set on the conduit type.
                                        if (dlgcreate.ClickEx == 1)
                                        {
                                            connectorEx1.Symbol = symbo;
                                        }
                                    }
                                    catch (Exception)
                                    { }

                                    Conduit conduitEx2 = null;
                                    try
                                    {
                                        // Mirror of the first transition for the conduit's end
                                        // point pt2, paired with ctors[1].
                                        conduitEx2 = Conduit.Create(doc, conduitType.Id, pt2, ctorTwo.Origin, level.Id);
                                        List<Connector> ctorsEx2 = GetConduitConnectors(conduitEx2);
                                        GetDefaultElbow(doc, conduitEx2);
                                        SetConduitSharePara(doc, conduitEx2);
                                        
                                        //连接钢管
                                        FamilyInstance connectorEx2 = m_doc.Create.NewElbowFitting(ctorsEx2[0], ctors[1]);
                                        if (dlgcreate.ClickEx == 1)
                                        {
                                            connectorEx2.Symbol = symbo;
                                        }
                                    }
                                    catch (Exception)
                                    { }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            // Reached once the pick loop is left through the caught exception; the earlier return
            // statements do not pass here.
            Rvt.ElementSet setTemp = new Autodesk.Revit.DB.ElementSet();
            foreach (Wire wire in wireList)
            {
                bool res = setTemp.Insert(wire);
            }
            if (setTemp.Size > 0)
            {
                cmdData.Application.ActiveUIDocument.Document.ActiveView.UnHideHYElements(setTemp);   //调用自定义扩展方法
            }
            // The command's final result comes from the base class's HYExcute.
            return base.HYExcute(cmdData, ref message, elements);
        }

        /// <summary>
        /// Finds every conduit whose 所含导线 parameter text equals the wire's id, plus every family
        /// instance connected to those conduits, and deletes both groups; a conduit lacking the
        /// parameter throws inside the try and is simply skipped.
        /// </summary>
        private void DeleteExistConduit(Document doc, Wire wire)
        {
            List<Conduit> existConduits = new List<Conduit>();
            List<ElementId> idDeletes = new List<ElementId>();
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            ICollection<Rvt.Element> conduits = collector.OfClass(typeof(Conduit)).ToElements();
            foreach (var elem in conduits)
            {
                Conduit conduit = elem as Conduit;
                try
                {
                    if (conduit.get_Parameter("所含导线").AsString() == wire.Id.ToString() && !idDeletes.Contains(conduit.Id))
                    {
                        existConduits.Add(conduit);
                        idDeletes.Add(conduit.Id);
                    }
                }
                catch (Exception)
                { }
            }

            // Collects each distinct family instance, such as an elbow placed by an earlier run,
            // that any connector of a matched conduit refers to.
            List<ElementId> idFittings = new List<ElementId>();
            foreach (Conduit item in existConduits)
            {
                List<Connector> conductors = new List<Connector>();
                ConnectorSetIterator csi = item.ConnectorManager.Connectors.ForwardIterator();
                while (csi.MoveNext())
                {
                    Connector conductor = csi.Current as Connector;
                    conductors.Add(conductor);
                }

                foreach (Connector conductor in conductors)
                {
                    ConnectorSet conductorSet = conductor.AllRefs;
                    if (conductorSet.Size > 0)
                    {
                        foreach (Connector refConductor in conductorSet)
                        {
                            Rvt.Element elem = refConductor.Owner;
                            if (elem is FamilyInstance && !idFittings.Contains(elem.Id))
                            {
                                idFittings.Add(elem.Id);
                            }
                        }
                    }
                }
            }

            // Conduits are deleted before the fittings; both lists hold no duplicates, and an
            // empty list skips its Delete call.
            if (idDeletes.Count > 0)
            {
                doc.Delete(idDeletes);
            }
            if (idFittings.Count > 0)
            {
                doc.Delete(idFittings);
            }
        }

        /// <summary>
        /// 获取线管的两端连接件
        /// </summary>
        /// <param name="conduit"></param>
        /// <returns></returns>
        private List<Connector> GetConduitConnectors(Conduit conduit)
        {
            // Returns exactly two entries ordered by the curve: the connector at end point 0
            // first, then the last other connector seen; either entry is null when no connector
            // fills its slot.
            List<Connector> conductors = new List<Connector>();
            Connector conductOne = null;
            Connector conductTwo = null;
            LocationCurve conduitLoc = conduit.Location as LocationCurve;
            XYZ pt1 = conduitLoc.Curve.get_EndPoint(0);
            ConnectorSetIterator csi = conduit.ConnectorManager.Connectors.ForwardIterator();
            while (csi.MoveNext())
            {
                Connector conductor = csi.Current as Connector;
                conductors.Add(conductor);
            }
            foreach (Connector conductor in conductors)
            {
                if (conductor.Origin.IsAlmostEqualTo(pt1))
                {
                    conductOne = conductor;
                }
                else
                {
                    conductTwo = conductor;
                }
            }
            conductors.Clear();
            conductors.Add(conductOne);
            conductors.Add(conductTwo);
            return conductors;
        }
        private void SetConduitSharePara(Document doc, Conduit conduit)
        {
            // If any one of the three parameters is missing on this conduit, all three are
            // inserted as shared parameters for the conduit category under the group 电气数据, and the
            // check stops because one insertion covers the whole dictionary.
            Dictionary<string, ParameterType> parameterInfos = new Dictionary<string, ParameterType>();
            parameterInfos.Add("材质", ParameterType.Text);
            parameterInfos.Add("管径", ParameterType.PipeSize);
            parameterInfos.Add("所含导线", ParameterType.Text);
            foreach (KeyValuePair<string, ParameterType> item in parameterInfos)
            {
                Parameter p = conduit.get_Parameter(item.Key);
                if (p == null)
                {
                    Assist.SharedParameter.InsertSharedParameter(doc, BuiltInCategory.OST_Conduit, "电气数据", parameterInfos, true);
                    break;
                }
            }
            // The Set calls assume the parameters now exist; diameter is converted with mmToFeet,
            // and the wire id is stored as text so DeleteExistConduit can compare it with
            // wire.Id.ToString().
            conduit.get_Parameter("材质").Set(material);
            conduit.get_Parameter("管径").Set(Assist.AssistFunc.mmToFeet(Convert.ToDouble(diameter)));
            conduit.get_Parameter("所含导线").Set(currentWire.Id.ToString());
        }


        /// <summary>
        /// 设置线管类型的默认弯头
        /// </summary>
        /// <param name="doc"></param>
        private void GetDefaultElbow(Document doc, Conduit conduit)
        {
            // The setting is made on the conduit's type, so it affects every conduit of that type;
            // "-1" is the string form of an invalid element id, meaning no default elbow is set,
            // and only then is the dialog's first DefaultValue used.
            ConduitType ct = null;
            ct = doc.GetElementById(conduit.GetTypeId()) as ConduitType;
            if (ct.get_Parameter(BuiltInParameter.RBS_CURVETYPE_DEFAULT_ELBOW_PARAM).AsElementId().ToString() == "-1" && dlgcreate.DefaultValue.Count > 0)
            {
                ct.get_Parameter(BuiltInParameter.RBS_CURVETYPE_DEFAULT_ELBOW_PARAM).Set(dlgcreate.DefaultValue[0]);
            }
        }

        private List<Connector> GetEquConnector(Wire wire)
        {
            // Follows each wire connector's AllRefs to the owning elements and keeps each distinct
            // FamilyInstance. It then returns all electrical-domain connectors from their MEP
            // models, so the result can include connectors not tied to this wire.
            List<Connector> equConnectors = new List<Connector>();

            List<Connector> currentConnectors = new List<Connector>();
            ConnectorSetIterator csi = wire.ConnectorManager.Connectors.ForwardIterator();
            while (csi.MoveNext())
            {
                Connector conductor = csi.Current as Connector;
                currentConnectors.Add(conductor);
            }

            List<Rvt.Element> elems = new List<Rvt.Element>();
            foreach (Connector conductor in currentConnectors)
            {
                ConnectorSet conductorSet = conductor.AllRefs;
                if (conductorSet.Size > 0)
                {
                    foreach (Connector refConductor in conductorSet)
                    {
                        Rvt.Element elem = refConductor.Owner;
                        if (elem is FamilyInstance && !elems.Contains(elem))
                        {
                            elems.Add(elem);
                        }
                    }
                }
            }

            foreach (Rvt.Element elem in elems)
            {
                FamilyInstance fi = elem as FamilyInstance;
                ConnectorSetIterator csiOne = fi.MEPModel.ConnectorManager.Connectors.ForwardIterator();
                while (csiOne.MoveNext())
                {
                    Connector ctor = csiOne.Current as Connector;
                    if (ctor.Domain == Rvt.Domain.DomainElectrical)
                    {
                        equConnectors.Add(ctor);
                    }
                }
            }
            return equConnectors;
        }
    }
}

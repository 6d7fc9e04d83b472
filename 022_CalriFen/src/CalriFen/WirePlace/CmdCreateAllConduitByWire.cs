/*
 * Rebuilds conduits along the electrical wires of the project. It first stops if the project has
 * no wires, then deletes every conduit and conduit fitting, then asks the user for conduit type,
 * height, elbow type, material and diameter. For each non-template plan view it takes that view's
 * wires in ascending id order and lays a horizontal conduit at the view level's elevation plus the
 * chosen height over each wire's plan line. Depending on how the wire's connectors are attached,
 * it also adds vertical conduits joined by elbows down to equipment connectors. The helpers read
 * the doc, conduitType, height and dlgcreate fields, so these must be set first.
 */
#pragma warning disable 1591

namespace CalriFen.WirePlace
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Electrical;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.UI.Selection;
    using Assist;
    using System.Collections;
    using System.Linq;
    using WelviVio.Revit;


    /// <summary>
    /// Revit 的外部命令
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdCreateAllConduitByWire : HYCommandAuto
    {
        /// <summary>
        /// Set from the dialog and used by every Conduit.Create call in this class, including the
        /// vertical drops made in CreateBothEndsConduit.
        /// </summary>
        private ConduitType conduitType;
        private double height; //设置管路高度，取平面视图对象轴网层标高，再加上用户设置的高度
        /// <summary>
        /// Tolerance in Revit internal feet. It is used to match an equipment connector's XY to a
        /// wire start point, and to decide that a connector's Z already equals the conduit height.
        /// </summary>
        private double js = 0.01;
        private Selection choices;
        private Document doc;
        /// <summary>
        /// Kept as a field because CreateBothEndsConduit and SetConduitSharePara read ClickEx and
        /// the combo box selections. They are only called inside the using block, before the dialog
        /// is disposed.
        /// </summary>
        private DlgCreateConduitByWire dlgcreate;

        /// <summary>
        /// Shared result list for GetEquipmentConnector. Each call clears it, so a list returned
        /// earlier is emptied by the next call.
        /// </summary>
        private List<Connector> equipmentConnSet = new List<Connector>();

        protected override Autodesk.Revit.UI.Result HYExcute(ExternalCommandData cmdData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        { 
            UIDocument uiDoc = cmdData.Application.ActiveUIDocument;
            doc = uiDoc.ActiveView.Document;
            choices = uiDoc.Selection;

            // This check runs before anything is deleted, so a project without wires is left
            // untouched.
            if (GetWireByProject(doc).Count <= 0)
            {
                System.Windows.Forms.MessageBox.Show("当前项目不具备生成线管的条件，请先进行设备连线。", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Autodesk.Revit.UI.Result.Cancelled;
            }

            // Existing conduits are removed before the dialog opens, so cancelling later does not
            // bring them back within this method.
            this.DeleteExistConduit();

            using(dlgcreate = new DlgCreateConduitByWire(doc))
            {
                // A ResultDlg value of -1 after construction ends the command as Failed without
                // showing the dialog.
                if ((int)dlgcreate.ResultDlg == -1)
                    return Autodesk.Revit.UI.Result.Failed;

                DialogResult dlg = dlgcreate.ShowDialog();
                if (dlg == DialogResult.Cancel)
                    return Autodesk.Revit.UI.Result.Cancelled;
                else if (dlg == DialogResult.OK)
                {
                    this.conduitType = dlgcreate.cbxConduitType.SelectedItem as ConduitType;
                    double userSetHeight = AssistFunc.mmToFeet(Convert.ToDouble(dlgcreate.txtHeight.Text));

                    FamilySymbol seletecType = dlgcreate.cbxElbowFittingType.SelectedItem as FamilySymbol;

                    Categories allcate = doc.Settings.Categories;

                    Category cate = allcate[BuiltInCategory.OST_Conduit];
                    // Turns the conduit category on in the active view so that the new conduits
                    // are displayed there.
                    doc.ActiveView.setVisibility(cate, true);

                    ICollection<Element> viewPlans = this.GetViewPlan(doc);             //获取所有平面视图
                    foreach (Element element in viewPlans)
                    {
                        ViewPlan vp = element as ViewPlan;
                        if (vp.IsTemplate)        //平面视图模板,跳过不读
                            continue;
                        Level level = vp.GenLevel;
                        // Example: a level at 3000 mm (about 9.8425 ft) plus a 2500 mm setting
                        // (about 8.2021 ft) gives a run at about 18.0446 ft. This value is
                        // overwritten for each view.
                        this.height = level.Elevation + userSetHeight; //取值平面视图对象轴网层标高
                        ICollection<Element> wires = this.GetWireByViewPlan(doc, vp);    //根据平面视图获取导线
                        if (wires.Count > 0)
                        {
                            List<ElementId> wireId = new List<ElementId>();
                            foreach (Element el in wires)
                            {
                                wireId.Add(el.Id);
                            }

                            // Bubble sort by ElementId in ascending order, for example 305, 201,
                            // 250 becomes 201, 250, 305, so conduits are created in wire id order.
                            for (int i = 0; i < wireId.Count - 1; i++)//冒泡排序
                            {
                                for (int j = 0; j < wireId.Count - 1 - i; j++)
                                {
                                    if (wireId[j] > wireId[j + 1])
                                    {
                                        ElementId temp = wireId[j];
                                        wireId[j] = wireId[j + 1];
                                        wireId[j + 1] = temp;
                                    }
                                }

                            }

                            foreach (ElementId id in wireId)
                            {
                                Wire w = doc.GetElementById(id) as Wire;
                                LocationCurve lc = w.Location as LocationCurve;
                                XYZ startPoint = lc.Curve.GetEndPoint(0);
                                XYZ endPoint = lc.Curve.GetEndPoint(1);
                                Connector equipmentStartConn = null;
                                Connector equipmentEndConn = null;

                                // Branches on the number of free wire ends. With none free, both
                                // ends get drops. With two free, only the plain run is created.
                                // With one free, only the attached end gets a drop.
                                ConnectorSet unusedWireEndConns = w.ConnectorManager.UnusedConnectors;
                                if (unusedWireEndConns == null || unusedWireEndConns.IsEmpty)
                                {
                                    //设备连接起始点
                                    List<Connector> equipmentConns = this.GetEquipmentConnector(w);
                                    // A wire whose ends attach to no family instance gets no
                                    // conduit at all.
                                    if (equipmentConns == null || equipmentConns.Count() <= 0)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        foreach (Connector c in equipmentConns)
                                        {
                                            if (c.Domain == Domain.DomainElectrical)
                                            {
                                                // Only a connector whose XY lies within js of the
                                                // wire start becomes the start connector. Every
                                                // other electrical connector overwrites the end
                                                // connector, so the last one wins. If nothing
                                                // matches the start, the first drop call below
                                                // throws and the catch rolls back both drops.
                                                if (Math.Abs(c.Origin.X - startPoint.X) < this.js && Math.Abs(c.Origin.Y - startPoint.Y) < this.js)
                                                    equipmentStartConn = c;
                                                else
                                                    equipmentEndConn = c;
                                            }
                                        }
                                        
                                        // The horizontal run is created outside the
                                        // sub-transaction, so it and its parameters stay even when
                                        // the drops are rolled back.
                                        Conduit conduit = Conduit.Create(doc, this.conduitType.Id, new XYZ(startPoint.X, startPoint.Y, this.height), new XYZ(endPoint.X, endPoint.Y, this.height), level.Id);
                                        // The point is the run's start at conduit height, so
                                        // element 0 is the start connector and element 1 is the
                                        // end connector.
                                        List<Connector> conduitConnectors = this.GetConduitConnectors(conduit, new XYZ(startPoint.X, startPoint.Y, this.height));
                                        LocationCurve lcc = conduit.Location as LocationCurve;
                                        XYZ started = lcc.Curve.GetEndPoint(0);
                                        XYZ ended = lcc.Curve.GetEndPoint(1);

                                        SetConduitSharePara(conduit, w);
                                        // Grouping both drops and their elbows means a failure in
                                        // either one undoes both.
                                        SubTransaction st = new SubTransaction(doc);
                                        st.Start();
                                        try
                                        {
                                            this.CreateBothEndsConduit(equipmentStartConn, conduitConnectors[0], started, w, level, seletecType);
                                            this.CreateBothEndsConduit(equipmentEndConn, conduitConnectors[1], ended, w, level, seletecType);
                                            st.Commit();
                                        }
                                        catch (Exception ex)
                                        {
                                            st.RollBack();
                                        }
                                    }

                                }
                                else if (unusedWireEndConns.Size == 2)//两端均有连接状态
                                {
                                    // In this case the conduit gets no shared parameter values and
                                    // no drops.
                                    Conduit.Create(doc, this.conduitType.Id, new XYZ(startPoint.X, startPoint.Y, this.height), new XYZ(endPoint.X, endPoint.Y, this.height), level.Id);
                                } 
                                else if (unusedWireEndConns.Size == 1) //一端与端子连接，另一端未连接
                                {
                                    Conduit conduit = Conduit.Create(doc, this.conduitType.Id, new XYZ(startPoint.X, startPoint.Y, this.height), new XYZ(endPoint.X, endPoint.Y, this.height), level.Id);
                                    List<Connector> conduitConnectors = this.GetConduitConnectors(conduit, new XYZ(startPoint.X, startPoint.Y, this.height));
                                    LocationCurve lcc = conduit.Location as LocationCurve;
                                    XYZ started = lcc.Curve.GetEndPoint(0);
                                    XYZ ended = lcc.Curve.GetEndPoint(1);
                                    SetConduitSharePara(conduit, w);

                                    // Only the first equipment connector is used for the single
                                    // drop.
                                    List<Connector> gqConncetors = GetEquipmentConnector(w);
                                    if (gqConncetors == null || gqConncetors.Count <= 0)
                                    {
                                        continue;
                                    }

                                    XYZ creatConduitPoint = null;
                                    Connector conduitConnector = null;
                                    // The connector's own Z is substituted into the comparison, so
                                    // only XY decides whether the drop goes at the run's start or
                                    // at its end.
                                    if (gqConncetors[0].Origin.IsAlmostEqualTo(new XYZ(started.X, started.Y, gqConncetors[0].Origin.Z)))
                                    {
                                        creatConduitPoint = started;
                                        conduitConnector = conduitConnectors[0];
                                    }
                                    else
                                    {
                                        creatConduitPoint = ended;
                                        conduitConnector = conduitConnectors[1];
                                    }

                                    // When the equipment connector is already at the run's height
                                    // within js, a drop would have no length, so the wire keeps
                                    // only its horizontal run.
                                    if (Math.Abs(gqConncetors[0].Origin.Z - creatConduitPoint.Z) < js)
                                    {
                                        continue;
                                    }

                                    SubTransaction st = new SubTransaction(doc);
                                    st.Start();
                                    try
                                    {
                                        this.CreateBothEndsConduit(gqConncetors[0], conduitConnector, creatConduitPoint, w, level, seletecType);
                                        st.Commit();
                                    }
                                    catch (Exception ex)
                                    {
                                        st.RollBack();
                                    }
                                }
                            }
                        }
                    }
                }     
            }
            System.Windows.Forms.MessageBox.Show("批量生成线管成功！", "鸿业提示");
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        //清楚已生成线管
        private void DeleteExistConduit()
        {
            // Deletes every conduit in the document, not only those made by this command.
            FilteredElementCollector cs = new FilteredElementCollector(this.doc);
            ICollection<Element> eleCs = cs.OfClass(typeof(Autodesk.Revit.DB.Electrical.Conduit)).ToElements();
            foreach (Element element in eleCs)
            {
                doc.Delete(element.Id);
            }

            cs = new FilteredElementCollector(this.doc);
            eleCs = cs.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_ConduitFitting).ToElements();
            foreach (Element element in eleCs)
            {
                doc.Delete(element.Id);
            }
            // Regenerating after the deletions lets later collectors and connector queries see the
            // updated model.
            doc.Regenerate();
        }

        //创建管路及弯管
        private void CreateBothEndsConduit(Connector equConn, Connector conduitConnector, XYZ point, Wire wire, Level level, FamilySymbol symbo)
        {
            // The vertical conduit runs from the point on the horizontal run to the equipment
            // connector origin. Its connector at that point is then joined to the run's connector
            // by an elbow.
            Conduit conduit = Conduit.Create(doc, this.conduitType.Id, point, equConn.Origin, level.Id);
            List<Connector> conduitConnectors = this.GetConduitConnectors(conduit, point);
            FamilyInstance elbow = doc.Create.NewElbowFitting(conduitConnectors[0], conduitConnector);
            // When ClickEx is 1, the elbow takes the user-chosen symbol. Otherwise it keeps the
            // symbol that NewElbowFitting placed.
            if (dlgcreate.ClickEx == 1)
            {
                elbow.Symbol = symbo;
            }
            SetConduitSharePara(conduit, wire);
        }


        //获取所有平面视图
        public ICollection<Element> GetViewPlan(Document doc)
        {
            FilteredElementCollector fec = new FilteredElementCollector(doc);
            return fec.OfClass(typeof(ViewPlan)).ToElements();
        }

        //根据平面视图获取导线
        public ICollection<Element> GetWireByViewPlan(Document doc, ViewPlan v)
        {
            // Passing the view id limits the collector to elements visible in that plan view.
            FilteredElementCollector fec = new FilteredElementCollector(doc,v.Id);
            ICollection<Element> wireIds = fec.OfClass(typeof(Wire)).OfCategory(BuiltInCategory.OST_Wire).ToElements();            //获取平面视图导线
            
            return wireIds;
        }

        //获取项目
        public ICollection<Element> GetWireByProject(Document doc)
        {
            FilteredElementCollector fec = new FilteredElementCollector(doc);
            // Used only for the emptiness check at the start of the command.
            return fec.OfClass(typeof(Wire)).OfCategory(BuiltInCategory.OST_Wire).ToElements();
        }

        //获取线管两端连接点
        private List<Connector> GetConduitConnectors(Conduit conduit, XYZ point)
        {
            ConnectorSetIterator csi = conduit.ConnectorManager.Connectors.ForwardIterator();
            List<Connector> conduitCon = new List<Connector>();
            Connector conduitConnectorStart = null;
            Connector conduitConnectorEnd = null;
            while (csi.MoveNext())
            {
                // Copied into a list first so the classification below can run over a plain
                // collection.
                Connector conduitConnector = (Connector)csi.Current;
                conduitCon.Add(conduitConnector);
            }
            foreach (Connector c in conduitCon)
            {
                // The connector at the given point goes in slot 0, and any other connector goes in
                // slot 1. If none lies at the point, slot 0 stays null.
                if (c.Origin.IsAlmostEqualTo(point))
                {
                    conduitConnectorStart = c;
                }
                else
                    conduitConnectorEnd = c;
            }
            conduitCon.Clear();
            conduitCon.Add(conduitConnectorStart);
            conduitCon.Add(conduitConnectorEnd);

            return conduitCon;
        }

        //为管路加共享参数
        private void SetConduitSharePara(Conduit c, Wire wire)
        {
            // The same dictionary gives both the names to look up and the definitions to insert if
            // any are missing.
            Dictionary<string, ParameterType> paraset = new Dictionary<string, ParameterType>();
            paraset.Add("材质", ParameterType.Text);
            paraset.Add("管径", (ParameterType)143);
            paraset.Add("所含导线",ParameterType.Text);

            foreach (KeyValuePair<string, ParameterType> pt in paraset)
            {
                Parameter p = c.get_Parameter(pt.Key);//根据参数名称获取参数
                if (p == null)
                {
                    // One missing parameter triggers insertion of all three under the given group,
                    // and the loop stops so the insertion is done only once.
                    SharedParameter.InsertSharedParameter(doc, BuiltInCategory.OST_Conduit, "电气数据", paraset, true);
                    break;
                }
            }

            
            {
                // Values are read from the dialog on each call, so every conduit gets the current
                // selections. The diameter is converted from millimetres to feet, and the wire's
                // id is stored as text.
                string material = dlgcreate.cbxConduitMaterial.SelectedItem.ToString();
                c.get_Parameter("材质").Set(material);

                string diameter = dlgcreate.cbxConduitDiameter.SelectedItem.ToString();
                c.get_Parameter("管径").Set(AssistFunc.mmToFeet(Convert.ToDouble(diameter)));

                c.get_Parameter("所含导线").Set(wire.Id.ToString());
            }
        }

        //获取导线连接设备ID
        private List<Connector> GetEquipmentConnector(Wire wire)
        {
            // Clearing here empties any list this method returned earlier, because the same list
            // object is returned each time.
            equipmentConnSet.Clear();

            List<Connector> wireConnSet = new List<Connector>();
            ConnectorSetIterator csi = wire.ConnectorManager.Connectors.ForwardIterator();
            while (csi.MoveNext())
            {
                Connector wireConn = (Connector)csi.Current;
                wireConnSet.Add(wireConn);
            }


            //获取导线连接设备ID集合
            List<Element> equipmentElementSet = new List<Element>();
            foreach (Connector wireConn in wireConnSet)
            {
                // AllRefs gives the connectors attached to each wire end. Their owners are
                // collected once each if they are family instances.
                ConnectorSet refs = wireConn.AllRefs;

                if (refs.Size > 0)
                {
                    foreach (Connector refConn in refs)
                    {
                        Element element = refConn.Owner;
                        if (element is FamilyInstance)
                        {
                            if (!equipmentElementSet.Contains(element))
                                equipmentElementSet.Add(element);
                        }
                    }
                }
            }

            foreach (Element element in equipmentElementSet)
            {
                FamilyInstance fi = element as FamilyInstance;
                //获取连接器集合
                ConnectorSetIterator iter = fi.MEPModel.ConnectorManager.Connectors.ForwardIterator();
                while (iter.MoveNext())
                {
                    Connector connector = (Connector)iter.Current;
                    if (connector.Domain == Domain.DomainElectrical)
                    {
                        equipmentConnSet.Add(connector);
                    }
                }

            }

            return equipmentConnSet;
        }
    }
}

/*
 * Runs as a Revit external command that shows a dialog, deletes every electrical system in the
 * document, and then rebuilds systems by tracing wires outward from each electrical equipment
 * panel, all inside one manual transaction. Panels are processed either in one pass or grouped by
 * level in ascending elevation, and the level's position feeds into the naming prefix. For each
 * panel, the wires on its electrical connector lead to directly connected devices.
 * StructureElectricalSystem repeatedly widens each device's set through further wires until no new
 * device appears, and CreatePanelSystem then builds a system and assigns it to the panel. Instance
 * fields hold the dialog choices, the naming counter and the lists of equipment already reached,
 * so a panel reached while tracing is skipped if it comes up later in the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB;
using System.Windows.Forms;
using SolneRio;
using Autodesk.Revit.Attributes;
using WelviVio.Revit;
using WelviVio.Revit.Electric;


namespace CalriFen.PowerSystem
{
    /// <summary>
    /// 创建配电系统
    /// </summary>
    [Transaction(TransactionMode.Manual),
    Regeneration(RegenerationOption.Manual)]
    public class CreateSystem : IExternalCommand
    {
        /// <summary>
        /// Counter appended to numPrefix for generated panel names; CreatePanelSystemByPanel resets
        /// it, so in per-level mode numbering restarts on every level.
        /// </summary>
        private int panelIndex = 0;
        /// <summary>
        /// The dialog's radio buttons are read again by SetPanelName and SetSystemName while the
        /// systems are built, not only in Execute.
        /// </summary>
        private DlgPowerSys dlgSys = null;
        /// <summary>
        /// Counts systems whose panel had no distribution system and no matching distribution
        /// system type, so they were never assigned a panel.
        /// </summary>
        private int errorMessage = 0;
        private Document doc;
        /// <summary>
        /// Equipment found wired directly to a processed panel; it is never cleared, so it
        /// accumulates across levels and may hold repeats.
        /// </summary>
        private List<Element> firstNodePanelList = new List<Element>();
        /// <summary>
        /// Equipment found deeper in a trace; like firstNodePanelList, it only grows during the run
        /// and is consulted by RemoveDuplicatesPanels.
        /// </summary>
        private List<Element> nextNodePanel = new List<Element>();
        private string delimiter = "";
        /// <summary>
        /// When true, a new circuit prefix is taken from the panel name; otherwise it is taken from
        /// powerPrefix.
        /// </summary>
        private bool isWithPanel = true;
        private string powerPrefix = "";
        /// <summary>
        /// The dialog's raw prefix; numPrefix is the effective one, with the level number added in
        /// per-level mode.
        /// </summary>
        private string numberPrefix = "";
        private string numPrefix = "";

        private Dictionary<string, int> successMessage = new Dictionary<string, int>();  //配电箱生成电气系统成功信息  
        /// <summary>
        /// The transaction starts before the dialog appears, so a Cancel can roll back cleanly;
        /// every path except Cancel ends in a prompt and a commit.
        /// </summary>
        public Result Execute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            // 获取视图
            doc = cmdData.Application.ActiveUIDocument.ActiveView.Document;
            // A single transaction wraps the deletion, the renaming and the system creation, so
            // all of them commit or roll back together.
            Transaction xiangtrans = new Transaction(doc, "hy");
            xiangtrans.Start();
            using (dlgSys = new DlgPowerSys())
            {
                // A dialog result other than OK or Cancel skips all the work but still reaches the
                // prompt and the commit.
                dlgSys.DialogResult = dlgSys.ShowDialog();
                if (dlgSys.DialogResult == DialogResult.Cancel)
                {
                    xiangtrans.RollBack();
                    return Result.Cancelled;
                }
                else if (dlgSys.DialogResult == DialogResult.OK)
                {
                    // 删除项目中所有的电气系统
                    DeleteAllElectricalSys();
                    // The number prefix and the delimiter are trimmed, while powerPrefix is taken
                    // exactly as typed.
                    numberPrefix = dlgSys.txtNumberPrefix.Text.Trim();
                    delimiter = dlgSys.txtDelimiter.Text.Trim();
                    if (dlgSys.rdoWithPanel.Checked)
                    {
                        isWithPanel = true;
                    }
                    else
                    {
                        isWithPanel = false;
                        // powerPrefix is only filled in the "without panel" mode, and only that
                        // mode reads it.
                        powerPrefix = dlgSys.txtPowerPrefix.Text;
                    }
                    // Collects panels from the whole document, not from one view.
                    ICollection<Element> allPanel = GetAllPanel();
                    // Uniform numbering uses one prefix and a single pass over every panel.
                    if (dlgSys.rdoUniformNumber.Checked)
                    {
                        numPrefix = numberPrefix;
                        if (allPanel.Count > 0)
                        {
                            CreatePanelSystemByPanel(allPanel);
                        }
                    }
                    else
                    {
                        // One-based level position; it advances for every level, including levels
                        // with no panels, so prefixes follow each level's rank in elevation.
                        int j = 0;
                        FilteredElementCollector collector = new FilteredElementCollector(doc);
                        // The collected levels have no guaranteed order, so they are sorted next.
                        List<Element> levelList = collector.OfClass(typeof(Level)).ToList();
                        // Bubble sort ascending by elevation, parsing each level's
                        // display-formatted elevation string as a double; for example, displayed
                        // values 3000, 0 and -1500 end up in the order -1500, 0, 3000.
                        for (int i = 0; i < levelList.Count - 1; i++)
                        {
                            for (int m = 0; m < levelList.Count - 1 - i; m++)
                            {
                                if (Convert.ToDouble(levelList[m].get_Parameter(BuiltInParameter.LEVEL_ELEV).AsValueString()) > Convert.ToDouble(levelList[m + 1].get_Parameter(BuiltInParameter.LEVEL_ELEV).AsValueString()))
                                {
                                    Element oriElement = levelList[m];
                                    levelList[m] = levelList[m + 1];
                                    levelList[m + 1] = oriElement; ;
                                }
                            }
                        }
                        foreach (Element level in levelList)
                        {
                            j++;
                            if (dlgSys.rdoNumberAgo.Checked)
                            {
                                // With numberPrefix "AL" on the third level, this gives "3AL",
                                // while the other branch gives "AL3".
                                numPrefix = j + numberPrefix;
                            }
                            else
                            {
                                numPrefix = numberPrefix + j;
                            }
                            List<Element> fromPanelList = new List<Element>();
                            foreach (Element panel in allPanel)
                            {
                                if (panel != null)
                                {
                                    // Any exception while reading the level parameters is
                                    // swallowed, so that panel is left out of this level.
                                    try
                                    {
                                        //当前配电箱所在对象
                                        if (panel.get_Parameter(BuiltInParameter.FAMILY_LEVEL_PARAM) != null && panel.get_Parameter(BuiltInParameter.FAMILY_LEVEL_PARAM).AsElementId() == level.Id)
                                        {
                                            // A panel counts for this level if its family level
                                            // parameter points at the level.
                                            fromPanelList.Add(panel);
                                        }
                                        //当前配电箱所属对象
                                        else if (panel.get_Parameter(BuiltInParameter.INSTANCE_FREE_HOST_PARAM) != null && panel.get_Parameter(BuiltInParameter.INSTANCE_FREE_HOST_PARAM).AsElementId() == level.Id)
                                        {
                                            // Otherwise, a panel whose free host parameter points
                                            // at the level also counts.
                                            fromPanelList.Add(panel);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                    }

                                }
                            }
                            // Levels without panels create nothing, although j has still advanced
                            // for them.
                            if (fromPanelList.Count > 0)
                            {
                                CreatePanelSystemByPanel(fromPanelList);
                            }
                        }
                    }
                }
                // The summary is built from successMessage and errorMessage as they stand after
                // all levels.
                PromptInformation();     //弹出提示语句
                xiangtrans.Commit();
            }
            return Result.Succeeded;
        }
        /// <summary>
        /// 生成配电箱系统
        /// </summary>
        /// <param name="allPanel"></param>
        private void CreatePanelSystemByPanel(ICollection<Element> allPanel)
        {
            // Restarting the counter here means generated names are unique within one call only.
            panelIndex = 0;
            foreach (var panel in allPanel)
            {
                // Panels already reached from an earlier panel's trace are skipped, so their
                // systems are not built twice.
                bool boolvalue = RemoveDuplicatesPanels(panel);
                if (boolvalue == false)
                {
                    // Only wires attached to the panel's first electrical connector are
                    // considered.
                    List<Wire> wireList = GetAllWireByPanel(panel);
                    if (wireList.Count != 0)
                    {
                        // Besides returning the directly wired devices, this call adds any of them
                        // that are electrical equipment to firstNodePanelList.
                        List<ElementId> firstNodeEquipmentIdList = GetCurrentPanelFirstNodeEquipment(panel, wireList);
                        if (firstNodeEquipmentIdList.Count > 0)
                        {
                            // A panel is named only when it feeds at least one device.
                            SetPanelName(panel);
                            foreach (var firstNodeEquipmentId in firstNodeEquipmentIdList)
                            {
                                // Each direct device starts its own trace, so each one becomes the
                                // seed of a separate system.
                                List<ElementId> equipmentIdList = new List<ElementId>();
                                equipmentIdList.Add(firstNodeEquipmentId);
                                Element nodePanel = null;
                                // When the direct device is itself equipment, it becomes
                                // nodePanel, so its downstream devices get a system of their own
                                // under it.
                                if (((BuiltInCategory)doc.GetElementById(firstNodeEquipmentId).Category.Id.IntegerValue).ToString() == "OST_ElectricalEquipment")
                                {
                                    nodePanel = doc.GetElementById(firstNodeEquipmentId);
                                }
                                StructureElectricalSystem(panel, nodePanel, firstNodeEquipmentId, equipmentIdList);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 设置配电箱名称
        /// </summary>
        /// <param name="panel"></param>
        private void SetPanelName(Element panel)
        {
            // In renumber mode the name is always overwritten, for example "AL" plus a counter of
            // 3 gives "AL3"; circuit naming for this mode is set later by SetSystemName.
            if (dlgSys.rdoRenumbered.Checked)
            {
                panelIndex++;
                panel.get_Parameter(BuiltInParameter.RBS_ELEC_PANEL_NAME).Set(numPrefix + panelIndex.ToString());
            }
            else
            {
                //已经存在名称则不命名
                var panelName = panel.get_Parameter(BuiltInParameter.RBS_ELEC_PANEL_NAME).AsString();
                // Only panels without a name receive a generated one, so the counter advances only
                // for them.
                if (string.IsNullOrEmpty(panelName))
                {
                    panelIndex++;
                    panel.get_Parameter(BuiltInParameter.RBS_ELEC_PANEL_NAME).Set(numPrefix + panelIndex.ToString());
                }
                // The circuit naming value decides the path: with 2 only the separator is updated,
                // with 0 the prefix and separator are filled, and any other value leaves both
                // untouched.
                if (panel.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_NAMING).AsInteger() == 2)
                {
                    panel.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_PREFIX_SEPARATOR).Set(delimiter);
                }
                else if (panel.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_NAMING).AsInteger() == 0)
                {
                    panel.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_NAMING).Set(0);
                    //如果自动创建编号字段已存在
                    var newcircuitname = panel.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_PREFIX).AsString();
                    // An existing circuit prefix is kept, and a new one is written only when the
                    // prefix is empty.
                    if (string.IsNullOrEmpty(newcircuitname))
                    {
                        if (isWithPanel)
                        {
                            // Prefix is the panel's name: the existing one if kept, otherwise the
                            // generated one ("AL3").
                            panel.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_PREFIX).Set(panel.get_Parameter(BuiltInParameter.RBS_ELEC_PANEL_NAME).AsString());
                        }
                        else
                        {
                            // In the "without panel" mode every panel gets the same prefix from
                            // the dialog.
                            panel.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_PREFIX).Set(powerPrefix);
                        }
                    }
                    // In this branch the separator is written whether or not the prefix was
                    // replaced.
                    panel.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_PREFIX_SEPARATOR).Set(delimiter);
                }
            }
        }
        /// <summary>
        /// 配电系统设置
        /// </summary>
        /// <param name="panel"></param>
        private void SetSystemName(FamilyInstance panel)
        {
            // Runs after SelectPanel and acts only in renumber mode, rewriting the panel's circuit
            // naming value, prefix and separator for the chosen mode.
            if (isWithPanel)
            {
                if (dlgSys.rdoRenumbered.Checked)
                {
                    panel.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_NAMING).Set(2);
                    panel.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_PREFIX_SEPARATOR).Set(delimiter);
                }
            }
            else
            {
                if (dlgSys.rdoRenumbered.Checked)
                {
                    panel.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_NAMING).Set(0);
                    panel.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_PREFIX).Set(powerPrefix);
                    panel.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_PREFIX_SEPARATOR).Set(delimiter);
                }
            }
        }
        /// <summary>
        /// 弹出提示语句
        /// </summary>
        private void PromptInformation()
        {
            // The message is built as one line per panel key with its system count, followed by
            // the number of failures.
            string message = "";
            foreach (var key in successMessage.Keys)
            {
                message = message + "配电箱" + key + "下成功生成" + successMessage[key] + "个电力系统\n";
            }
            if (errorMessage > 0)
            {
                message = message + "没有制定配电箱的电气系统为：" + errorMessage + "个";
            }
            // An empty message means that no system was created and none failed, so a fallback
            // notice is shown instead.
            if (!string.IsNullOrEmpty(message))
            {
                MessageBox.Show(message, "鸿业提示");
            }
            else
            {
                MessageBox.Show("该项目不具备构造电气系统的条件！", "鸿业提示");
            }
        }
        /// <summary>
        /// 构造电气系统
        /// </summary>
        /// <param name="currentPanel">局部起始配电箱</param>
        /// <param name="nodePanel">中间局部的其他配电箱</param>
        /// <param name="currentEquipmentId">局部起始连接的设备或配电箱</param>
        /// <param name="equipmentIdList">局部配电箱联通的所有设备或配电箱</param>
        private void StructureElectricalSystem(Element currentPanel, Element nodePanel, ElementId currentEquipmentId, List<ElementId> equipmentIdList)
        {
            // Collects the devices that this pass newly reaches and that are not yet in
            // equipmentIdList.
            List<ElementId> otherPanelList = new List<ElementId>();//其他配电箱列表

            // 递归算法构建出局部的配电系统
            foreach (var equipmentId in equipmentIdList)
            {
                //获取元件可以用来连接线的连接件
                Connector deviceConnector = GetDeviceConnector(equipmentId);
                List<Connector> sysConnectorList = new List<Connector>();
                sysConnectorList.Add(deviceConnector);
                foreach (var sysConnector in sysConnectorList)
                {
                    // The references on a device connector lead to the wires attached to it; the
                    // device's other references are ignored.
                    ConnectorSet allRefs = sysConnector.AllRefs;
                    if (allRefs.Size > 0)
                    {
                        foreach (Connector allRef in allRefs)
                        {
                            Element sysEle = allRef.Owner;
                            if (sysEle is Wire)
                            {
                                Wire elewire = sysEle as Wire;
                                // Both ends of the wire are examined, so the device at the far end
                                // is found whichever end it sits on.
                                List<Connector> wireConnectorList = GetWireConnector(elewire);
                                foreach (var wireConnector in wireConnectorList)
                                {
                                    ConnectorSet allConnectorRefs = wireConnector.AllRefs;
                                    if (allConnectorRefs.Size > 0)
                                    {
                                        foreach (Connector connectorRef in allConnectorRefs)
                                        {
                                            Element sysweireConnectorEle = connectorRef.Owner;
                                            //非起始配电箱且非已经存在的配电箱
                                            if (sysweireConnectorEle.Id != currentPanel.Id && sysweireConnectorEle.Id != currentEquipmentId && sysweireConnectorEle is FamilyInstance)
                                            {
                                                // Family instances that have no electrical connector
                                                // are not part of the system.
                                                Connector deviceconnector = GetDeviceConnector(sysweireConnectorEle.Id);
                                                //可以与配线进行连接的构件
                                                if (deviceconnector != null)
                                                {
                                                    //验证是否已经存在设备元件列表中存在
                                                    if (!equipmentIdList.Contains(sysweireConnectorEle.Id))
                                                    {
                                                        // The same id can be added more than once in one
                                                        // pass; the merge below removes the repeats.
                                                        otherPanelList.Add(sysweireConnectorEle.Id);
                                                    }
                                                    //查询在上一级下级的配电箱中存在的配电箱
                                                    if (((BuiltInCategory)sysweireConnectorEle.Category.Id.IntegerValue).ToString() == "OST_ElectricalEquipment")
                                                    {
                                                        // Every piece of equipment met during the trace is
                                                        // recorded, so RemoveDuplicatesPanels skips it later
                                                        // as a starting panel.
                                                        nextNodePanel.Add(sysweireConnectorEle);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Each recursion rescans the whole widened list and stops only when a pass finds
            // nothing new. For example, from panel P to device A to device B, the first call on
            // [A] finds B, and the second call on [A, B] finds nothing new, so the system is
            // created.
            if (otherPanelList.Count() > 0)
            {
                foreach (var pane1lId in otherPanelList)
                {
                    if (!equipmentIdList.Contains(pane1lId))
                    {
                        equipmentIdList.Add(pane1lId);
                    }
                }
                // The recursion ends because each call adds at least one id not yet in the list,
                // and the model holds finitely many devices.
                StructureElectricalSystem(currentPanel, nodePanel, currentEquipmentId, equipmentIdList);
            }
            else
            {
                //断开线用于存在时会导致节点面板与父面板存在连通关系
                if (nodePanel != null)
                {
                    //创建电气系统
                    SetPanelName(nodePanel);
                    // If the node panel reached nothing further, it alone forms a system fed by
                    // the root panel.
                    if (equipmentIdList.Count == 1)
                    {
                        CreatePanelSystem(equipmentIdList, currentPanel, false);
                    }
                    else
                    {
                        //去除父面板
                        ElementId nodePanelId = null;
                        // The node panel is always the list's first entry, because the list was
                        // seeded with it, so the loop finds it.
                        foreach (ElementId id in equipmentIdList)
                        {
                            if (id == nodePanel.Id)
                            {
                                nodePanelId = id;
                                break;
                            }
                        }
                        equipmentIdList.Remove(nodePanelId);
                        // For example, from P to Q to lights L1 and L2, the list [Q, L1, L2] gives
                        // Q a system containing L1 and L2, and the next call gives P a system
                        // containing Q.
                        CreatePanelSystem(equipmentIdList, nodePanel, true);
                        //创建节点面板的父系统
                        List<ElementId> fatherPanelList = new List<ElementId>();
                        fatherPanelList.Add(nodePanel.Id);
                        CreatePanelSystem(fatherPanelList, currentPanel, false);
                    }
                }
                else
                {
                    // Without a node panel, the whole traced set becomes one system on the root
                    // panel.
                    CreatePanelSystem(equipmentIdList, currentPanel, false);
                }
            }
        }
        /// <summary>
        /// 创建配电系统
        /// </summary>
        /// <param name="allPanelEquipment">构造系统的设备</param>
        /// <param name="currentPanel">配电箱</param>
        /// <param name="isChild">是否为子系统</param>
        private void CreatePanelSystem(List<ElementId> allPanelEquipment, Element currentPanel, bool isChild)
        {
            // The isChild argument is not read in this method.
            FamilyInstance panelFi = currentPanel as FamilyInstance;
            ElementSet sysElements = new ElementSet();
            foreach (var equipment in allPanelEquipment)
            {
                Element equipmentEle = doc.GetElementById(equipment);
                sysElements.Insert(equipmentEle);
            }
            ElectricalSystem elecetricalSys = null;
            // When creation or parameter copying throws, the user is told and nothing is counted.
            try
            {
                //创建元件空的配电系统，type=Other
                elecetricalSys = doc.CreateHyElectricalSystem(sysElements, ElectricalSystemType.Other);
                //设置共有属性,并且添加到父过滤系统
                ElectricSystemCommand.AddShardParameters(doc, panelFi, elecetricalSys);
            }
            catch (Exception ex)
            {
                MessageBox.Show("创建电气系统出错，请检查链接是否完整！");
                return;
            }
            //配电箱是否已指定配电系统
            var electricalpale = panelFi.MEPModel as ElectricalEquipment;
            var distributionSys = electricalpale.DistributionSystem;
            //指定配电系统
            if (distributionSys == null)
            {
                // A panel without a distribution system is given the first type that matches its
                // phase count and voltage.
                DistributionSysType sysType = GetPanelDistributionSysType(panelFi);
                if (sysType != null)
                {
                    panelFi.get_Parameter(BuiltInParameter.RBS_FAMILY_CONTENT_DISTRIBUTION_SYSTEM).Set(sysType.Id);
                    // Counts are keyed by panelFi.Name, so panels that share a name share one
                    // tally.
                    if (!successMessage.Keys.Contains(panelFi.Name))
                    {
                        successMessage.Add(panelFi.Name, 1);
                    }
                    else
                    {
                        successMessage[panelFi.Name] = successMessage[panelFi.Name] + 1;
                    }
                    elecetricalSys.SelectPanel(panelFi);//特别重要，因为这个方法Revit会自动生成ElectricalSystemNumber和ElectricalSystemName
                }
                else
                {
                    // Returns before SelectPanel, so this system keeps no panel and SetSystemName
                    // is not run.
                    errorMessage++;
                    return;
                }
            }
            else
            {
                if (!successMessage.Keys.Contains(panelFi.Name))
                {
                    successMessage.Add(panelFi.Name, 1);
                }
                else
                {
                    successMessage[panelFi.Name] = successMessage[panelFi.Name] + 1;
                }
                elecetricalSys.SelectPanel(panelFi);//特别重要，因为这个方法Revit会自动生成ElectricalSystemNumber和ElectricalSystemName
            }
            //配电系统命名
            SetSystemName(panelFi);
        }
        /// <summary>
        /// 获取配电箱的电压等级
        /// </summary>
        /// <param name="panelFi"></param>
        /// <returns></returns>
        private DistributionSysType GetPanelDistributionSysType(FamilyInstance panelFi)
        {
            // Phase count and voltage are read from named parameters on the panel's type, not on
            // the instance.
            FamilySymbol panelSym = doc.GetElementById(panelFi.GetTypeId()) as FamilySymbol;
            int panelPhase = panelSym.get_Parameter("极数").AsInteger();
            double panelVoltage = 0.0;
            // If reading the first voltage parameter name throws, the second name is read instead.
            try
            {
                panelVoltage = panelSym.get_Parameter("配电盘电压").AsDouble();
            }
            catch (Exception ex)
            {
                panelVoltage = panelSym.get_Parameter("配电箱电压").AsDouble();
            }
            // With no distribution system types in the document there is nothing to match, so null
            // is returned.
            ICollection<Element> distSysTypeList = GetAllDistributionSysTypeList();
            if (distSysTypeList.Count == 0)
            {
                return null;
            }
            //遍历所有的配电系统
            foreach (var distSysType in distSysTypeList)
            {
                DistributionSysType sysTypeObj = distSysType as DistributionSysType;
                int sysTypePahe = sysTypeObj.get_Parameter(BuiltInParameter.RBS_DISTRIBUTIONSYS_PHASE_PARAM).AsInteger();
                try
                {
                    switch (panelPhase)
                    {
                        //相数
                        case 1:
                            //单相
                            ElementId voltageTypeLineId = sysTypeObj.get_Parameter(BuiltInParameter.RBS_DISTRIBUTIONSYS_VLG_PARAM).AsElementId();
                            if (voltageTypeLineId != null)
                            {
                                VoltageType voltageTypeLine = doc.GetElementById(voltageTypeLineId) as VoltageType;
                                // Both sides are internal double values, so, for example, a panel
                                // voltage of 220 matches a range from 200 to 250 inclusive.
                                if (panelVoltage >= voltageTypeLine.get_Parameter(BuiltInParameter.RBS_VOLTAGETYPE_MINVOLTAGE_PARAM).AsDouble() && panelVoltage <= voltageTypeLine.get_Parameter(BuiltInParameter.RBS_VOLTAGETYPE_MAXVOLTAGE_PARAM).AsDouble())
                                {
                                    return sysTypeObj;
                                }
                            }
                            break;
                        case 3:
                            //三相
                            ElementId voltageTypeId = sysTypeObj.get_Parameter(BuiltInParameter.RBS_DISTRIBUTIONSYS_VLL_PARAM).AsElementId();
                            if (voltageTypeId != null)
                            {
                                VoltageType voltageType = doc.GetElementById(voltageTypeId) as VoltageType;
                                if (panelVoltage >= voltageType.get_Parameter(BuiltInParameter.RBS_VOLTAGETYPE_MINVOLTAGE_PARAM).AsDouble() && panelVoltage <= voltageType.get_Parameter(BuiltInParameter.RBS_VOLTAGETYPE_MAXVOLTAGE_PARAM).AsDouble())
                                {
                                    return sysTypeObj;
                                }
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                }
            }
            return null;
        }    
        /// <summary>
        /// 获取配电箱直接连接构件
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="wireList"></param>
        /// <returns></returns>
        private List<ElementId> GetCurrentPanelFirstNodeEquipment(Element panel, List<Wire> wireList)
        {
            //可以与配线进行连接的电气设备ID
            List<ElementId> equipmentIdList = new List<ElementId>();
            //获取与配电箱的线路和构件连接情况
            foreach (var wire in wireList)
            {
                // Both wire ends are scanned, so the panel's own end is filtered out by id below.
                List<Connector> wireConnectorList = GetWireConnector(wire);
                if (wireConnectorList.Count == 0)
                {
                    continue;
                }
                foreach (var wireConnector in wireConnectorList)
                {
                    ConnectorSet allConnectorRefs = wireConnector.AllRefs;
                    foreach (Connector connectorRef in allConnectorRefs)
                    {
                        Element equipELe = connectorRef.Owner;
                        // Only family instances other than the panel itself can be devices; other
                        // wires are ignored here.
                        if (panel.Id != equipELe.Id && equipELe is FamilyInstance)
                        {
                            //不存在配电连接件则不属于配电系统
                            Connector deviceconnector = GetDeviceConnector(equipELe.Id);
                            //可以与配线进行连接的构件
                            if (deviceconnector != null)
                            {
                                //直接连接电器设备时直接跳转
                                if (((BuiltInCategory)equipELe.Category.Id.IntegerValue).ToString() == "OST_ElectricalEquipment")
                                {
                                    // Equipment is added once for every wire reference that
                                    // reaches it, so repeats are possible.
                                    this.firstNodePanelList.Add(equipELe);
                                }
                                // The returned list holds each device id only once.
                                if (!equipmentIdList.Contains(equipELe.Id))
                                {
                                    equipmentIdList.Add(equipELe.Id);
                                }
                            }
                        }
                    }
                }
            }
            return equipmentIdList;
        }
        /// <summary>
        /// 获取配线的连接信息
        /// </summary>
        /// <param name="wire"></param>
        /// <returns></returns>
        public List<Connector> GetWireConnector(Wire wire)
        {
            // Collects every connector the wire owns, in iterator order.
            List<Connector> connectorles = new List<Connector>();
            ConnectorSetIterator csi = wire.ConnectorManager.Connectors.ForwardIterator();
            while (csi.MoveNext())
            {
                Connector c = csi.Current as Connector;
                connectorles.Add(c);
            }
            return connectorles;
        }
        /// <summary>
        /// 查询可以与配线连接的构件
        /// 闭合Domain.DomainElectrical元件
        /// </summary>
        /// <param name="eleId">判断是否为元件</param>
        /// <returns>元件的连接件</returns>
        public Connector GetDeviceConnector(ElementId eleId)
        {
            // Returns the first electrical-domain connector, or null when the family instance has
            // none; the id must refer to a family instance.
            Connector Connec = null;
            FamilyInstance fi = doc.GetElementById(eleId) as FamilyInstance;
            ConnectorSetIterator csi = fi.MEPModel.ConnectorManager.Connectors.ForwardIterator();
            while (csi.MoveNext())
            {
                Connector c = csi.Current as Connector;
                //PowerAttribute可以连接电线
                if (c.Domain == Domain.DomainElectrical)
                {
                    Connec = c;
                    break;
                }
            }
            return Connec;
        }
        /// <summary>
        /// 查询一个配电箱直接连接的电线
        /// </summary>
        /// <param name="panel">配电箱</param>
        /// <returns>配电箱直接连接的电线</returns>
        private List<Wire> GetAllWireByPanel(Element panel)
        {
            List<Wire> wireList = new List<Wire>();
            // A panel without an electrical connector yields an empty list, so
            // CreatePanelSystemByPanel skips it.
            Connector panelConnec = GetDeviceConnector(panel.Id);
            if (panelConnec == null)
            {
                return wireList;
            }
            ConnectorSet cs = panelConnec.AllRefs;
            if (cs.Size > 0)
            {
                foreach (Connector c in cs)
                {
                    Element ele = c.Owner;
                    if (ele is Wire)
                    {
                        Wire wire = ele as Wire;
                        wireList.Add(wire);
                    }
                }
            }
            return wireList;
        }
        /// <summary>
        /// 删除项目中的所有配电箱系统
        /// </summary>
        private void DeleteAllElectricalSys()
        {
            // Every electrical system in the document is removed, not only those in one view,
            // before any system is rebuilt.
            ICollection<Element> panelSysList = GetAllElectricalSystem();
            ElementSet panelSysElementSet = new ElementSet();
            if (panelSysList.Count > 0)
            {
                foreach (var panelSys in panelSysList)
                {
                    panelSysElementSet.Insert(panelSys);
                }
                //删除已经存在的配电系统
                doc.DeleteElement(panelSysElementSet);
            }
        }
        /// <summary>
        /// 获取项目中的所有配电箱系统
        /// </summary>
        private ICollection<Element> GetAllElectricalSystem()
        {
            // Scans the whole document for electrical circuit systems.
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            return collector.OfClass(typeof(ElectricalSystem)).OfCategory(BuiltInCategory.OST_ElectricalCircuit).ToElements();
        }
        /// <summary>
        /// 获取项目中当前视图的配电箱
        /// </summary>
        /// <returns></returns>
        public ICollection<Element> GetAllPanel()
        {
            // Collects panels across the whole document, not only in the current view.
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            return collector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_ElectricalEquipment).ToElements();
        }
        /// <summary>
        /// 获取视图下所有的配电箱
        /// </summary>
        /// <param name="viewId"></param>
        /// <returns></returns>
        public ICollection<Element> GetAllPanelByView(ElementId viewId)
        {
            // Restricts the collection to elements that the given view can show.
            FilteredElementCollector collector = new FilteredElementCollector(doc, viewId);
            return collector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_ElectricalEquipment).ToElements();
        }
        /// <summary>
        /// 获取项目中的所有的平面视图
        /// </summary>
        /// <param name="doc">Revit文件</param>
        /// <returns>平面视图</returns>
        private ICollection<Element> GetViewPlan(Document doc)
        {
            // Collects every plan view in the given document.
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            return collector.OfClass(typeof(ViewPlan)).ToElements();
        }
        /// <summary>
        /// 获取项目中配电系统
        /// </summary>
        public ICollection<Element> GetAllDistributionSysTypeList()
        {
            // Returns every distribution system type in the document, which
            // GetPanelDistributionSysType searches in collector order.
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            return collector.OfClass(typeof(DistributionSysType)).ToElements();
        }
        /// <summary>
        /// 剔除重复的选中的配电箱
        /// </summary>
        /// <param name="panel"></param>
        /// <returns></returns>
        private bool RemoveDuplicatesPanels(Element panel)
        {
            // Returns true when the panel's id appears in either list of already reached
            // equipment; the first list is checked first.
            bool boolValue = false;
            if (firstNodePanelList.Count > 0)
            {
                foreach (var Element in this.firstNodePanelList)
                {
                    if (Element.Id == panel.Id)
                    {
                        boolValue = true;
                        break;
                    }
                }
            }
            if (boolValue)
            {
                return true;
            }
            if (nextNodePanel.Count > 0)
            {
                foreach (var Element in this.nextNodePanel)
                {
                    if (Element.Id == panel.Id)
                    {
                        boolValue = true;
                        break;
                    }
                }
            }
            return boolValue;
        }
    }
}

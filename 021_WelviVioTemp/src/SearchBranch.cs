/*
 * Builds an HYPipeSystem from connected pipe elements the user picks in Revit. Search.Run asks for
 * the far end of the first pipe and takes the connector nearest the picked point as the start.
 * SearchBranch then walks the connections into a chain of ElementNode objects with sub-branches.
 * Run must succeed before DumpIntoPipeSystem, which throws when no root was found.
 * DumpIntoPipeSystem converts the nodes recursively through the CreateObject extensions, linking
 * each resulting object to its Next node and, for tees and crosses, to side branches matched by
 * connector; DumpIntoXML writes the same structure as XML.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows;
using Autodesk.Revit.UI.Selection;
using WelviVio.LIB;
using WelviVio.Revit;
using WelviVio.Controls;

namespace WelviVio.Temp
{
    /// <summary>
    /// 搜索水系统分支
    /// </summary>
    class Search
    {
        /// <summary>
        /// Run sets the document and the search object. m_ndRoot is the root the search found and
        /// stays null until Run succeeds.
        /// </summary>
        Autodesk.Revit.UI.UIDocument m_UIDocument;
        WelviVio.Revit.SearchBranch m_searchbranch;
        WelviVio.Revit.ElementNode m_ndRoot;

        /// <summary>
        /// Run fills this from the starting element before searching, and DumpIntoPipeSystem copies
        /// it into the system's name.
        /// </summary>
        public string m_SystemName;

        /// <summary>
        /// 提示选择提示类型物体
        /// </summary>
        /// <param name="message"></param>
        /// <param name="uiDoc"></param>
        /// <returns></returns>
        public static Reference PickHvacElement(string message, UIDocument uiDoc)
        {
            Element elem = null;
            Reference pickResult = null;
            try
            {
                // Keeps prompting until the pick is a pipe-system object. A rejected pick switches
                // the prompt to the retry text, and a pick with an invalid id simply prompts
                // again. If the id resolves to no element, the loop also ends and that reference
                // is returned.
                while (true)
                {
                    pickResult = uiDoc.Selection.PickObject(ObjectType.Element, message);
                    if (pickResult != null)
                    {
                        if (pickResult.ElementId != ElementId.InvalidElementId)
                        {
                            elem = uiDoc.Document.GetElementById(pickResult.ElementId);
                            XYZ pt = pickResult.GlobalPoint;
                            if (elem == null || RevitUtils.IsPipeSystemObject(elem) )
                            {
                                break;
                            }
                            else
                            {
                                message = @"所选实体不是水系统实体，请重新选择";
                                continue;
                            }

                        }
                    }
                }
            }
            catch (Exception e)
            {            
                // Ending the pick, for example with Esc, makes PickObject throw. The exception is
                // absorbed and null is returned, which callers treat as a cancel.
                string msg = e.Message;
                pickResult = null;
            }
            return pickResult;
        }

        /// <summary>
        /// Chooses between the node's in and out connectors by distance from the picked point, and
        /// a tie goes to ConnectorIn. For example, distances of 2.0 to the in connector and 5.0 to
        /// the out connector return ConnectorIn.
        /// </summary>
        public static Connector GetNearestConnector(Element elem, XYZ ptSel)
        {
            ElementNode node = new ElementNode(elem);
            double dist1 = ptSel.DistanceTo(node.ConnectorIn.Origin);
            double dist2 = ptSel.DistanceTo(node.ConnectorOut.Origin);
            if (dist1 <= dist2)
                return node.ConnectorIn;
            else
                return node.ConnectorOut;
        }

        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="uiDoc"></param>
        /// <returns></returns>
        ElementNode PickFirst(UIDocument uiDoc)
        {
            //选择支管远端开始搜索
            Reference pickResult = PickHvacElement(@"请选择要计算分支的第一段管远端：", uiDoc);
            // A cancelled pick or an unresolved element returns null, which Run turns into false
            // without a message.
            if (pickResult == null)
                return null;

            Element elem = uiDoc.Document.GetElementById(pickResult.ElementId);
            if (elem == null)
                return null;

            XYZ ptSel = pickResult.GlobalPoint;
            // The end the user clicks decides which connector is handed to ElementNode as the
            // starting connector.
            Connector conSel = GetNearestConnector(elem, ptSel);
            return new ElementNode(elem, conSel);
        }

        /// <summary>
        /// 搜索水管分支
        /// </summary>
        /// <param name="uiDoc"></param>
        /// <returns></returns>
        public bool Run(UIDocument uiDoc)
        {
            if (uiDoc == null)
                return false;

            m_UIDocument = uiDoc;
            ElementNode node = PickFirst(uiDoc);
            if (node == null)
                return false;

            // Read from the starting element before the search, so DumpIntoPipeSystem can name the
            // system.
            m_SystemName = RevitUtils.GetSystemName(node.Element);

            try
            {
                m_searchbranch = new SearchBranch(node);
                // If DoSearch returns false, a message is shown and false returned. An exception
                // is caught and shown with its text. True comes back only when a root node
                // results.
                bool bSearched = m_searchbranch.DoSearch();
                if (!bSearched)
                {
                    HYMessageBox.Show("搜索失败,可能分支没有连上或者成环，请检查分支连接情况！");
                    return false;
                }
                m_ndRoot = m_searchbranch.GetListRoot();
                return null != m_ndRoot;

            }
            catch (Exception ex)
            {
                HYMessageBox.Show( "搜索失败，管道连接可能不正确!" + ex.Message);
                
                return false;
            }
        }



        public bool DumpIntoPipeSystem(out HYPipeSystem system)
        {
            // Calling this without a successful Run throws instead of returning false.
            if (m_ndRoot == null)
                throw new Exception("Has no root object，cannot DumpIntoPipeSystem");

            try
            {
                system = new HYPipeSystem();
                system.Name = m_SystemName;
                // CreateObject adds each created object to the system as it recurses. The root is
                // set only after the whole chain exists, and BuildBranches runs before BuildIndex.
                HYMEPObject objRoot = m_ndRoot.CreateObject(ref system);
                system.SetRootObject(objRoot);
                system.BuildBranches();
                system.BuildIndex();
                return true;
            }
            catch (Exception ex)
            {
                // Any exception during conversion is shown, system is set to null and false is
                // returned.
                string error = ex.Message;
                HYMessageBox.Show("分支搜索失败，请检查系统连接情况，保证管道连接完整！\n" + error);
                system = null;
                return false;
            }           
        }

    }

    static class HYElementNodeExtern
    {
        /// <summary>
        /// 寻找节点的对接口，按流量从大到小取前两个分支接口
        /// </summary>
        /// <param name="en"></param>
        /// <param name="side1"></param>
        /// <param name="side2"></param>
        public static bool GetSideConnector(this ElementNode en, out Connector side1, out Connector side2)
        {
            side1 = null;
            side2 = null;
            if (en.SubConnectors == null)
            {
                return false;
            }                

            var listConnector = from conn in en.SubConnectors orderby  conn.Flow descending select conn;
            int nCount = 0;
            foreach (Connector connect in listConnector)
            {
                nCount++;
                if (nCount == 1)
                {
                    side1 = connect;
                }
                else if (nCount == 2 )
                {
                    side2 = connect;
                }
                if (nCount >= 3)
                    break;           
            }      
            return true;
        }

        /// <summary>
        /// Adds one MEPObject element per node to xeParent with Id and Name, plus Type and,
        /// depending on the element kind, Category, PartType or Flow. The Next node is written into
        /// the same parent, so a chain becomes a flat run of siblings and only its last element
        /// gets Next="NULL". Each sub-branch gets its own Path child under this node's element.
        /// </summary>
        public static void DumpIntoXML(this ElementNode en, System.Xml.Linq.XElement xeParent)
        {
            FamilyInstance familyInst = en.Element as FamilyInstance;
            System.Xml.Linq.XElement xeMEP = new System.Xml.Linq.XElement("MEPObject");
            xeParent.Add(xeMEP);
            xeMEP.SetAttributeValue("Id", en.Element.Id.IntegerValue);
            xeMEP.SetAttributeValue("Name", en.Element.Name);


            if (familyInst != null)
            {
                MEPModel mepModel = familyInst.MEPModel;
                string strCateName = string.Empty;
                if (mepModel is Autodesk.Revit.DB.Mechanical.MechanicalEquipment)
                {
                    strCateName = "MechanicalEquipment";
                    xeMEP.SetAttributeValue("Type", strCateName);
                }
                else if (mepModel is Autodesk.Revit.DB.Mechanical.MechanicalFitting)
                {
                    var mechFitting = mepModel as Autodesk.Revit.DB.Mechanical.MechanicalFitting;
                    strCateName = "MechanicalFitting";
                    xeMEP.SetAttributeValue("Type", strCateName);
                    xeMEP.SetAttributeValue("Category", familyInst.Category.Name);
                    xeMEP.SetAttributeValue("PartType", mechFitting.PartType.ToString() );
                }
                else
                {
                    strCateName = "FamilyInstance";
                    xeMEP.SetAttributeValue("Type", strCateName);
                    xeMEP.SetAttributeValue("Category", familyInst.Category.Name);                   
                }
            }
            else
            {
                string strCateName = en.Element.GetType().Name;
                xeMEP.SetAttributeValue("Type", strCateName);
                // Flow is written only for elements that are not family instances.
                xeMEP.SetAttributeValue("Flow", RevitUtils.GetFlow(en.Element, BuiltInParameter.RBS_PIPE_FLOW_PARAM));
            }

            if (en.Next==null)
            {
                xeMEP.SetAttributeValue("Next", "NULL");
            }
            else
            {
                DumpIntoXML(en.Next, xeParent);
            }

            if (en.SubElementNode == null)
                return;

            System.Xml.Linq.XElement xePath;
            foreach (ElementNode subNd1 in en.SubElementNode)
            {
                xePath = new System.Xml.Linq.XElement("Path");
                xeMEP.Add(xePath);
                subNd1.DumpIntoXML(xePath);
            }
        }

        /// <summary>
        /// Converts the node, its Next chain and its sub-branches depth first, adding each object
        /// to the system before the objects that follow it. It returns null and adds nothing when
        /// the node has no element or its kind is not handled. A null from the Next node is still
        /// passed to SetNext.
        /// </summary>
        public static HYMEPObject CreateObject(this ElementNode en, ref HYPipeSystem system)
        {
            if (en.Element == null)
                return null;

            HYMEPObject objThis = en.CreateObject();
            if (objThis == null)
                return null;

            system.Add(objThis);
            ElementNode ndNext = en.Next;
            if (ndNext != null)
            {
                HYMEPObject objNext = ndNext.CreateObject(ref system);
                objThis.SetNext(objNext);
            }

            if (en.SubElementNode != null)
            {
                foreach (ElementNode ndSub in en.SubElementNode)
                {
                    AddSubObject(en, objThis, ndSub,ref system);
                }
            }

            return objThis;
        }

        /// <summary>
        /// Chooses the exchange builder by element kind, testing pipe, pipe fitting, pipe accessory
        /// and mechanical equipment in that order; any other kind yields null. Fittings receive the
        /// in and out connectors plus up to two side connectors from GetSideConnector, and both
        /// sides stay null when the node has no sub-connectors.
        /// </summary>
        public static HYMEPObject CreateObject(this ElementNode en)
        {
            Element elem = en.Element;
            if (DbUtils.IsPipe(elem))
            {
                Autodesk.Revit.DB.Plumbing.Pipe pipe = (elem as Autodesk.Revit.DB.Plumbing.Pipe);
                return RevitDataExchange.CreateStraight(pipe);
            }
            else if (DbUtils.IsPipeFitting(elem))
            {
                Autodesk.Revit.DB.FamilyInstance familyInstance = elem as Autodesk.Revit.DB.FamilyInstance;

                Autodesk.Revit.DB.Connector sideConn1 = null;
                Autodesk.Revit.DB.Connector sideConn2 = null;
                en.GetSideConnector(out sideConn1, out sideConn2);
                return RevitDataExchange.CreateFitting(familyInstance,en.ConnectorIn, en.ConnectorOut,sideConn1,sideConn2);
            }
            else if (DbUtils.IsPipeAccessory(elem))
            {
                Autodesk.Revit.DB.FamilyInstance familyInstance = elem as Autodesk.Revit.DB.FamilyInstance;
                return RevitDataExchange.CreateAccessory(familyInstance, en.ConnectorIn);
            }
            else if (DbUtils.IsMechanicalEquipment(elem))
            {
                Autodesk.Revit.DB.FamilyInstance familyInstance = elem as Autodesk.Revit.DB.FamilyInstance;
                return RevitDataExchange.CreateTerminal(familyInstance, en.ConnectorIn);
            }  
            return null;
        }

        /// <summary>
        /// Creates the sub-branch object, which also adds it to the system, and then links it
        /// according to the parent's kind. After a straight it becomes the Next object. A
        /// sub-object whose parent is neither a straight nor a tee stays in the system without
        /// being linked.
        /// </summary>
        public static void AddSubObject(this ElementNode enThis, HYMEPObject objThis, ElementNode ndSub, ref HYPipeSystem system)
        {
            if (ndSub == null)
                return;

            HYMEPObject objSub = ndSub.CreateObject(ref system);
            if (objSub == null)
                return;
            if (objThis is HYPipeStraight)
            {
                objThis.SetNext(objSub);
                return;
            }
            else if (objThis is HYPipeTee)
            {
                HYPipeTee objTee = objThis as HYPipeTee;

                Autodesk.Revit.DB.Connector sideConn1 = null;
                Autodesk.Revit.DB.Connector sideConn2 = null;
                enThis.GetSideConnector(out sideConn1, out sideConn2);
                // A tee takes the sub-object as its side object only when the sub-node's in
                // connector links to the first side connector. The cross test runs only for
                // objects that passed the tee test and matches the second side connector the same
                // way. A sub-object that matches neither side is left unlinked.
                if (RevitUtils.IsLink(sideConn1, ndSub.ConnectorIn))
                {
                    objTee.SetSideObject(objSub);
                    // The side coefficient is copied from the connector that matched.
                    objTee.SideCofficient = sideConn1.Coefficient;
                }
                if (objThis is HYPipeCross)
                {
                    HYPipeCross objCross = objThis as HYPipeCross;
                    if (RevitUtils.IsLink(sideConn2, ndSub.ConnectorIn))
                    {
                        objCross.SetSide2Object(objSub); //商业上的考虑，四元三通默认对象接到分支上
                        objCross.Side2Cofficient = sideConn2.Coefficient;                        
                    }
                }
            }
        }	
    }

}

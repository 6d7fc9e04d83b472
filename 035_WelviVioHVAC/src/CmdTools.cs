/*
 * Static Revit command helpers that resolve named selection sets into elements of the active
 * document and then select, pin, hide or show, isolate in a 3D view, or total them. Two kinds of
 * set are used. Category sets are SelSet nodes in XmlInfo.hyXmlDoc whose Cate children are turned
 * into elements by cdGetCateElment and the RevitTools collectors. Element-ID sets are per-document
 * Elements/Select nodes with ElementID children, read through XmlInfo.GetSelSet(path, title) and
 * written back with XmlInfo.AddSelSet. Most commands open a Transaction, start the progress-bar
 * thread from WinFormTools when one is returned, do their work, commit, and stop the thread with
 * DisThread; on an exception they roll back and show the exception text. CountGetResult adds up
 * pipe counts and lengths per material and spec into XmlInfo.xmlCountResult.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using WelviVio;
using WelviVio.Revit;

namespace WelviVio.HVAC
{
    partial class CmdTools
    {
        /// <summary>
        /// Command data that ThreadMethodSel3D reads the active document from; it must be assigned
        /// before that method runs, since it starts out null.
        /// </summary>
        public static ExternalCommandData cmdDataThread = null;

        /// <summary>
        /// Static and shared by all callers in the process; it starts as an empty name rather than
        /// null.
        /// </summary>
        public static string selectNameThread = "";

        /// <summary>
        /// Static element set shared process-wide; null until some caller assigns it.
        /// </summary>
        public static ElementSet elementSetThread = null;

        /// <summary>
        /// Reads the space-type value list stored under the default key in XmlInfo and hands it to
        /// RevitTools.SetSpaceData, which writes it into the model.
        /// </summary>
        public static void cdSetSpaceValue(ExternalCommandData revit)
        {
            XmlNodeList nl = XmlInfo.GetSpaceTypeValue("默认");
            RevitTools.SetSpaceData(revit, nl);
        }

        /// <summary>
        /// Finds the SelSet node whose Text attribute equals strCurrentSel, or returns null when
        /// the name is empty.
        /// </summary>
        public static XmlNode cdGetCurrSel(ExternalCommandData revit, string strCurrentSel)
        {
            if (strCurrentSel != "")
            {
                // An empty InnerXml means the shared document has not been loaded yet, so it is
                // loaded once here and later calls reuse it.
                if (XmlInfo.hyXmlDoc.InnerXml == "")
                {
                    XmlInfo.hyLoadXml();
                }
                // SelectSingleNode gives the first SelSet with a matching Text, or null when no
                // set has that name.
                return XmlInfo.hyXmlDoc.SelectSingleNode("SelSets/SelSet[@Text='" + strCurrentSel + "']");
            }

            return null;
        }

        /// <summary>
        /// Builds one ElementSet for a category set. It walks the Cate nodes in order and, for each
        /// InnerText it recognizes, calls the matching RevitTools collector with the active
        /// UIDocument and selectName, inserting every element returned. Text that matches no branch
        /// is skipped silently, and an empty node list gives an empty set, which callers test
        /// through Size.
        /// </summary>
        public static ElementSet cdGetCateElment(ExternalCommandData commandData, XmlNodeList nodeList, string selectName)
        {
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            //nodeList Cates**中Cate的列表
            ElementSet eltSet = new Autodesk.Revit.DB.ElementSet();

            // Each Cate node's InnerText is compared exactly against the fixed category texts
            // below, so extra whitespace or a different spelling matches no branch.
            foreach (XmlNode cateNode in nodeList)
            {
                if (cateNode.InnerText == "风管")
                {
                    foreach (Element elt in RevitTools.hyGetDuct(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "风管管件")
                {
                    foreach (Element elt in RevitTools.hyGetDuctFitting(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "风管阀件")
                {
                    foreach (Element elt in RevitTools.hyGetDuctAccessory(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "风口")
                {
                    // This category pulls from two collectors, the terminals themselves and their
                    // tags, so both end up in the one set.
                    foreach (Element elt in RevitTools.hyGetDuctTerminal(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                    foreach (Element elt in RevitTools.hyGetDuctTerminalTag(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "水管")
                {
                    foreach (Element elt in RevitTools.hyGetPipe(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "水管管件")
                {
                    foreach (Element elt in RevitTools.hyGetPipeFitting(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "水管阀件")
                {
                    foreach (Element elt in RevitTools.hyGetPipeAccessory(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "机械设备")
                {
                    foreach (Element elt in RevitTools.hyGetMech(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "风机")
                {
                    foreach (Element elt in RevitTools.hyGetFengJi(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "盘管")
                {
                    foreach (Element elt in RevitTools.hyGetPanGuan(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "墙")
                {
                    foreach (Element elt in RevitTools.hyGetWall(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "门")
                {
                    foreach (Element elt in RevitTools.hyGetDoor(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "窗")
                {
                    foreach (Element elt in RevitTools.hyGetWindows(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "楼板")
                {
                    foreach (Element elt in RevitTools.hyGetFloors(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "天花板")
                {
                    foreach (Element elt in RevitTools.hyGetCeilings(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "电缆桥架")
                {
                    foreach (Element elt in RevitTools.hyGetCableTray(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "导线")
                {
                    foreach (Element elt in RevitTools.hyGetWire(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "线管")
                {
                    foreach (Element elt in RevitTools.hyGetConduit(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "电缆桥架配件")
                {
                    foreach (Element elt in RevitTools.hyGetCableTrayFitting(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "线管配件")
                {
                    foreach (Element elt in RevitTools.hyGetConduitFitting(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "柱")
                {
                    foreach (Element elt in RevitTools.hyGetColumns(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "灯具")
                {
                    foreach (Element elt in RevitTools.hyGetLightingFixtures(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "开关")
                {
                    foreach (Element elt in RevitTools.hyGetLightingDevices(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "插座")
                {
                    foreach (Element elt in RevitTools.hyGetElectricalFixtures(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "动力")
                {
                    foreach (Element elt in RevitTools.hyGetDongli(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
                else if (cateNode.InnerText == "箱柜")
                {
                    foreach (Element elt in RevitTools.hyGetXiangGui(uiDoc, selectName))
                    {
                        eltSet.Insert(elt);
                    }
                }
            }
            // The set may be empty. cdSel3D and cdHide treat that as Cancelled, while the other
            // callers simply do nothing with it.
            return eltSet;
        }
        //选择器
        public static void ThreadMethodSel3D()
        {
            UIDocument uiDoc = cmdDataThread.Application.ActiveUIDocument;

            // The view is created inside this transaction, so it has to be open before
            // CreatBraleZa3D is called.
            Autodesk.Revit.DB.Transaction trans = new Transaction(uiDoc.Document, "FilterSelect");
            View3D view3D = null;

            try
            {
                trans.Start();

                //创建视图
                view3D = uiDoc.Document.CreatBraleZa3D(new XYZ(-1, 1, -1));
                uiDoc.ActiveView = view3D;
            }
            catch (Exception ex)
            {
                // The rollback happens only on an exception, which undoes the view creation.
                trans.RollBack();
            }
        }

        //3D视图
        public static Result cdSel3D(ExternalCommandData commandData, string selectName)
        {
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = commandData.Application.Application;
            //nodeList Cates**中Cate的列表

            Autodesk.Revit.DB.Transaction trans = new Transaction(uiDoc.Document, "FilterSelect");
            Thread thread = null;
            try
            {
                trans.Start();
                // ThreadShowProgressBar may return null, and the thread is started only when one
                // was returned. DisThread is later called with whatever value is held, null
                // included.
                thread = WinFormTools.ThreadShowProgressBar(commandData);
                if (thread != null)
                {
                    thread.Start();
                }
                //创建视图
                XmlInfo.View3D = uiDoc.Document.CreatBraleZa3D(new XYZ(-1, 1, -1));

                //视图里面隐藏所有


                ElementSet elements = RevitTools.hyGetAllElement(commandData);

                // When the model has no elements, the transaction commits, which keeps the created
                // view, and the method returns Cancelled.
                if (elements.Size == 0)
                {
                    TaskDialog.Show("鸿业提示", "元素为空");
                    trans.Commit();
                    return Result.Cancelled;
                }

                // Selects the Cate children of the SelSet whose Text equals selectName.
                // XmlInfo.hyXmlDoc must already be loaded, for example through cdGetCurrSel.
                XmlNodeList nodeList = XmlInfo.hyXmlDoc.SelectNodes("SelSets/SelSet[@Text='" + selectName + "']/Cates/Cate");
                ElementSet eltSet = cdGetCateElment(commandData, nodeList, selectName);
                if (eltSet.Size == 0)
                {
                    TaskDialog.Show("鸿业提示", "元素为空");
                    trans.Commit();
                    WinFormTools.DisThread(thread);
                    return Result.Cancelled;
                }
                // Shows the number of resolved elements as a message before the visibility change
                // is applied.
                WinFormTools.MsgBox(eltSet.Size.ToString());
                // Hiding everything first and then unhiding the set leaves only the set visible.
                // Swapping these two calls would hide the set again.
                XmlInfo.View3D.HideHYElements(elements);
                XmlInfo.View3D.UnHideHYElements(eltSet);

                // The view is activated only after the commit. A run that fails earlier therefore
                // leaves the current view active and returns Failed.
                trans.Commit();
                WinFormTools.DisThread(thread);
                uiDoc.ActiveView = XmlInfo.View3D;

            }
            catch (Exception ex)
            {
                trans.RollBack();
                WinFormTools.DisThread(thread);
                WinFormTools.MsgBox(ex.ToString());
                return Result.Failed;
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// Adds every element of a category set to the current selection when isSelect is true, and
        /// removes them when it is false. Elements already in the selection, or missing from it, go
        /// through the same Add or Erase calls.
        /// </summary>
        public static Result cdSelect(ExternalCommandData commandData, string selectName, bool isSelect)
        {
            UIApplication uiApp = commandData.Application;
            UIDocument uiDoc = uiApp.ActiveUIDocument;
            // This reaches the same active UIDocument as uiDoc, through the application.
            Autodesk.Revit.UI.Selection.Selection ss = uiDoc.Application.ActiveUIDocument.Selection;

            //nodeList Cates**中Cate的列表
            XmlNodeList nodeList = XmlInfo.hyXmlDoc.SelectNodes("SelSets/SelSet[@Text='" + selectName + "']/Cates/Cate");

            Autodesk.Revit.DB.Transaction trans = new Transaction(uiDoc.Document, "www.vendor.example");
            Thread thread = null;
            try
            {
                trans.Start();
                thread = WinFormTools.ThreadShowProgressBar(commandData);
                if (thread != null)
                {
                    thread.Start();
                }


                // The set is resolved inside the transaction, so a collector exception lands in
                // the catch below.
                ElementSet eltSet = cdGetCateElment(commandData, nodeList, selectName);

                foreach (Element elt in eltSet)
                {
                    if (isSelect)
                    {
                        ss.Elements.Add(elt);
                    }
                    else
                    {
                        ss.Elements.Erase(elt);
                    }
                }
                trans.Commit();
                WinFormTools.DisThread(thread);

            }
            catch (Exception ex)
            {
                trans.RollBack();
                WinFormTools.DisThread(thread);
                WinFormTools.MsgBox(ex.ToString());
            }

            // Succeeded is returned even when the catch ran; the only sign of failure is the
            // message box shown there.
            return Result.Succeeded;
        }

        /// <summary>
        /// Pins each element of a category set when isLock is true and unpins it when false, and
        /// leaves exactly those elements selected.
        /// </summary>
        public static Result cdLock(ExternalCommandData commandData, string selectName, bool isLock)
        {
            UIApplication uiApp = commandData.Application;
            UIDocument uiDoc = uiApp.ActiveUIDocument;
            Autodesk.Revit.UI.Selection.Selection ss = uiDoc.Selection;

            //nodeList Cates**中Cate的列表
            XmlNodeList nodeList = XmlInfo.hyXmlDoc.SelectNodes("SelSets/SelSet[@Text='" + selectName + "']/Cates/Cate");

            Autodesk.Revit.DB.Transaction trans = new Transaction(uiDoc.Document, "www.vendor.example");
            Thread thread = null;
            try
            {

                trans.Start();
                thread = WinFormTools.ThreadShowProgressBar(commandData);
                if (thread != null)
                {
                    thread.Start();
                }
                // Clearing first means the selection afterwards holds only this set's elements,
                // not whatever the user had picked before.
                ss.Elements.Clear();
                ElementSet eltSet = cdGetCateElment(commandData, nodeList, selectName);
                foreach (Element elt in eltSet)
                {
                    ss.Elements.Add(elt);
                    // Pinned is set on every element of the set, so the result is the same
                    // whatever state each element was in before.
                    if (isLock)
                    {
                        elt.Pinned = true;
                    }
                    else
                    {
                        elt.Pinned = false;
                    }
                }
                trans.Commit();
                WinFormTools.DisThread(thread);
            }
            catch (Exception ex)
            {
                trans.RollBack();
                WinFormTools.DisThread(thread);
                WinFormTools.MsgBox(ex.ToString());
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// Pins or unpins the complement of a category set: every element from hyGetAllElement
        /// except those in the set. For example, 500 elements and a set of 120 leave 380 elements
        /// whose Pinned flag changes.
        /// </summary>
        public static Result cdLockOther(ExternalCommandData commandData, string selectName, bool isLock)
        {
            UIApplication uiApp = commandData.Application;
            UIDocument uiDoc = uiApp.ActiveUIDocument;

            //nodeList Cates**中Cate的列表
            XmlNodeList nodeList = XmlInfo.hyXmlDoc.SelectNodes("SelSets/SelSet[@Text='" + selectName + "']/Cates/Cate");
            Autodesk.Revit.DB.Transaction trans = new Transaction(uiDoc.Document, "www.vendor.example");
            Thread thread = null;
            try
            {
                trans.Start();
                thread = WinFormTools.ThreadShowProgressBar(commandData);
                if (thread != null)
                {
                    thread.Start();
                }

                ElementSet eltSelSet = cdGetCateElment(commandData, nodeList, selectName);
                //所有elt
                ElementSet elementSet = RevitTools.hyGetAllElement(commandData);
                //选择集删除其中元素，剩余元素集


                foreach (Element elt in eltSelSet)
                {
                    // Erase removes the set's members from the full collection. Elements of the
                    // set that are not in that collection leave it unchanged.
                    elementSet.Erase(elt);
                }

                // When every element belongs to the set, nothing is left to change and the method
                // returns Cancelled before the commit.
                if (elementSet.Size == 0)
                {
                    return Result.Cancelled;
                }

                foreach (Element elt in elementSet)
                {
                    if (isLock)
                    {
                        elt.Pinned = true;
                    }
                    else
                    {
                        elt.Pinned = false;
                    }
                }
                trans.Commit();
                WinFormTools.DisThread(thread);

            }
            catch (Exception ex)
            {
                trans.RollBack();
                WinFormTools.DisThread(thread);
                WinFormTools.MsgBox(ex.ToString());
            }

            return Result.Succeeded;
        }
        //cdHide
        public static Result cdHide(ExternalCommandData commandData, string selectName, bool isShow)
        {
            UIApplication uiApp = commandData.Application;
            UIDocument uiDoc = uiApp.ActiveUIDocument;


            //nodeList Cates**中Cate的列表
            XmlNodeList nodeList = XmlInfo.hyXmlDoc.SelectNodes("SelSets/SelSet[@Text='" + selectName + "']/Cates/Cate");

            Autodesk.Revit.DB.Transaction trans = new Transaction(uiDoc.Document, "www.vendor.example");
            Thread thread = null;
            try
            {

                trans.Start();
                thread = WinFormTools.ThreadShowProgressBar(commandData);
                if (thread != null)
                {
                    thread.Start();
                }

                ElementSet eltSet = cdGetCateElment(commandData, nodeList, selectName);
                // An empty set rolls back and returns Cancelled, after showing a message that the
                // element set is empty.
                if (eltSet.Size == 0)
                {
                    WinFormTools.MsgBox("元素为空！");
                    trans.RollBack();
                    return Result.Cancelled;
                }
                // The change applies to the view active at call time, not to XmlInfo.View3D.
                if (isShow)
                {

                    uiApp.ActiveUIDocument.ActiveView.UnHideHYElements(eltSet);
                }
                else
                {
                    uiApp.ActiveUIDocument.ActiveView.HideHYElements(eltSet);

                }
                trans.Commit();
                WinFormTools.DisThread(thread);

            }
            catch (Exception ex)
            {
                trans.RollBack();
                WinFormTools.DisThread(thread);
                WinFormTools.MsgBox(ex.ToString());
            }

            return Result.Succeeded;
        }
        //cdHideOther
        public static Result cdHideOther(ExternalCommandData commandData, string selectName, bool isShow)
        {
            UIApplication uiApp = commandData.Application;
            UIDocument uiDoc = uiApp.ActiveUIDocument;
            //nodeList Cates**中Cate的列表
            XmlNodeList nodeList = XmlInfo.hyXmlDoc.SelectNodes("SelSets/SelSet[@Text='" + selectName + "']/Cates/Cate");
            // The set is resolved before the try block, so an exception from a collector goes to
            // the caller instead of the message box in the catch.
            ElementSet eltSelSet = cdGetCateElment(commandData, nodeList, selectName);
            Autodesk.Revit.DB.Transaction trans = new Transaction(uiDoc.Document, "www.vendor.example");
            Thread thread = null;
            try
            {
                trans.Start();
                thread = WinFormTools.ThreadShowProgressBar(commandData);
                if (thread != null)
                {
                    thread.Start();
                }

                //所有elt
                ElementSet elementSet = RevitTools.hyGetAllElement(commandData);
                //选择集删除其中元素，剩余元素集


                foreach (Element elt in eltSelSet)
                {
                    elementSet.Erase(elt);
                }

                // When the set covers all elements, the method returns Cancelled before the
                // commit.
                if (elementSet.Size == 0)
                {
                    return Result.Cancelled;
                }

                if (isShow)
                {

                    uiApp.ActiveUIDocument.ActiveView.UnHideHYElements(elementSet);
                }
                else
                {
                    uiApp.ActiveUIDocument.ActiveView.HideHYElements(elementSet);

                }
                trans.Commit();
                WinFormTools.DisThread(thread);

            }
            catch (Exception ex)
            {
                trans.RollBack();
                WinFormTools.DisThread(thread);
                WinFormTools.MsgBox(ex.ToString());
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// Creates a new element-ID set named selectName from the current selection. It loads the
        /// document's set XML, keyed by path and title, and builds a Select node with Show true,
        /// Lock false and Check false. One ElementID child is added per selected element, the node
        /// becomes the first child of the root, and the whole XML is saved back through AddSelSet.
        /// Existing set names are not checked, so the same name can be added twice.
        /// </summary>
        public static Result FormCreateColl(ExternalCommandData commandData, string selectName)
        {
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;

            string text = uiDoc.Document.Title;
            string path = uiDoc.Document.PathName;
            try
            {
                Autodesk.Revit.UI.Selection.Selection ss = uiDoc.Selection;
                // An empty selection shows a prompt and returns Cancelled before any XML is loaded
                // or saved.
                if (ss.Elements.IsEmpty)
                {
                    TaskDialog.Show("提示", "请选择元素");
                    return Result.Cancelled;
                }
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(XmlInfo.GetSelSet(path, text));

                //选择集列表定义
                XmlElement root = xmlDoc.DocumentElement;

                XmlElement xmlSelect = xmlDoc.CreateElement("Select");
                xmlSelect.SetAttribute("Name", selectName);
                xmlSelect.SetAttribute("Show", "true");
                xmlSelect.SetAttribute("Lock", "false");
                xmlSelect.SetAttribute("Check", "false");
                //将选择内容分类
                SelElementSet selPts = ss.Elements;
                foreach (Element elt in selPts)
                {
                    XmlElement xmlID = xmlDoc.CreateElement("ElementID");
                    xmlID.InnerText = elt.Id.ToString();
                    // Each ID is inserted before the current first child, so the stored order is
                    // the reverse of the iteration order: selecting A, B, C stores C, B, A.
                    xmlSelect.InsertBefore(xmlID, xmlSelect.FirstChild);
                }
                //选择集列表插入新节点

                //选择集列表保存到文件
                root.InsertBefore(xmlSelect, root.FirstChild);
                XmlInfo.AddSelSet(path, text, xmlDoc.InnerXml);
                return Result.Succeeded;
            }
            catch
            {
                // Any exception, including an XML load failure, ends in Failed with no message.
                return Result.Failed;
            }

        }

        /// <summary>
        /// Turns the named element-ID set of the current document into ElementIds and passes them
        /// to RevitTools.LockElements with isLock. The named set must exist, since selNode is used
        /// without a null check.
        /// </summary>
        public static void cmdLock(ExternalCommandData cmdDataForm, string selName, bool isLock)
        {
            string path = cmdDataForm.Application.ActiveUIDocument.Document.PathName;
            string text = cmdDataForm.Application.ActiveUIDocument.Document.Title;

            List<ElementId> elt = new List<ElementId>();

            XmlNode selNode = XmlInfo.GetSelectSetByName(selName, path, text);
            foreach (XmlNode xn in selNode.ChildNodes)
            {
                // Every child's InnerText must be an integer element id; Convert.ToInt32 throws on
                // non-numeric text.
                elt.Add(new ElementId(Convert.ToInt32(xn.InnerText)));
            }

            RevitTools.LockElements(cmdDataForm, elt, isLock);
        }
        /// <summary>
        /// Same ID resolution as cmdLock, but the ids are passed to RevitTools.ShowHideElement with
        /// isShow. The named set must exist here as well.
        /// </summary>
        public static void cmdShow(ExternalCommandData cmdDataForm, string selName, bool isShow)
        {
            string path = cmdDataForm.Application.ActiveUIDocument.Document.PathName;
            string text = cmdDataForm.Application.ActiveUIDocument.Document.Title;

            List<ElementId> elt = new List<ElementId>();

            XmlNode selNode = XmlInfo.GetSelectSetByName(selName, path, text);
            foreach (XmlNode xn in selNode.ChildNodes)
            {
                elt.Add(new ElementId(Convert.ToInt32(xn.InnerText)));
            }

            RevitTools.ShowHideElement(cmdDataForm, elt, isShow);
        }

        /// <summary>
        /// Reads the named element-ID set of the current document into a list of ElementIds.
        /// </summary>
        public static void cmdSelect(ExternalCommandData cmdDataForm, string selName)
        {
            string path = cmdDataForm.Application.ActiveUIDocument.Document.PathName;
            string text = cmdDataForm.Application.ActiveUIDocument.Document.Title;

            List<ElementId> elt = new List<ElementId>();

            XmlNode selNode = XmlInfo.GetSelectSetByName(selName, path, text);
            // An unknown set name ends the method with no effect, instead of throwing as cmdLock
            // and cmdShow do.
            if (selNode == null)
            {
                return;
            }
            foreach (XmlNode xn in selNode.ChildNodes)
            {
                elt.Add(new ElementId(Convert.ToInt32(xn.InnerText)));
            }
        }
        /// <summary>
        /// Resolves the named set like cmdSelect and then passes the ids to
        /// RevitTools.SelSelectSet; an unknown name returns without doing anything.
        /// </summary>
        public static void cmdSelect2(ExternalCommandData cmdDataForm, string selName)
        {
            string path = cmdDataForm.Application.ActiveUIDocument.Document.PathName;
            string text = cmdDataForm.Application.ActiveUIDocument.Document.Title;

            List<ElementId> elt = new List<ElementId>();

            XmlNode selNode = XmlInfo.GetSelectSetByName(selName, path, text);
            if (selNode == null)
            {
                return;
            }
            foreach (XmlNode xn in selNode.ChildNodes)
            {
                elt.Add(new ElementId(Convert.ToInt32(xn.InnerText)));
            }

            RevitTools.SelSelectSet(cmdDataForm, elt);
        }

        /// <summary>
        /// Adds the current selection to every checked element-ID set of the document and saves the
        /// result. For example, two checked sets and three selected elements produce six new
        /// ElementID nodes. IDs already present are not looked for, so repeating the command stores
        /// duplicates.
        /// </summary>
        public static Result FrmAddToColl(ExternalCommandData commandData)
        {
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            Autodesk.Revit.UI.Selection.Selection ss = uiDoc.Selection;
            SelElementSet selPts = ss.Elements;
            if (selPts.Size == 0)
            {
                TaskDialog.Show("鸿业提示", "未选择任何元素。");
                return Result.Cancelled;
            }

            XmlDocument xmlDoc = new XmlDocument();

            //当前文件路径，文件名
            string path = uiDoc.Document.PathName;
            string text = uiDoc.Document.Title;
            xmlDoc.LoadXml(XmlInfo.GetSelSet(path, text));

            //选择集列表
            XmlNodeList selList = xmlDoc.SelectNodes("Elements/Select[@Check=\"true\"]");
            // With no checked set, the method returns Cancelled and the stored XML is left
            // unchanged.
            if (selList.Count == 0)
            {
                return Result.Cancelled;
            }
            //将选择内容分类
            foreach (XmlNode rn in selList)
            {
                foreach (Element elt in selPts)
                {
                    XmlElement xmlID = xmlDoc.CreateElement("ElementID");
                    xmlID.InnerText = elt.Id.ToString();
                    // AppendChild adds to the end, unlike FormCreateColl, which prepends; new IDs
                    // therefore follow the existing ones.
                    rn.AppendChild(xmlID);
                }
            }
            //选择集列表插入新节点

            //选择集列表保存到文件

            XmlInfo.AddSelSet(path, text, xmlDoc.InnerXml);
            return Result.Succeeded;

        }
        //显示3D区分
        public static Result Sel3D(ExternalCommandData commandData)
        {
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            Document doc = uiDoc.Document;
            Autodesk.Revit.ApplicationServices.Application app = commandData.Application.Application;


            Autodesk.Revit.DB.Transaction trans = new Transaction(uiDoc.Document, "FilterSelect");
            // The view is created before the try block, so an exception from CreatBraleZa3D
            // reaches the caller instead of the dialog in the catch.
            View3D view3D = doc.CreatBraleZa3D(new XYZ(-1, 1, -1));
            Autodesk.Revit.DB.View view = view3D;

            try
            {
                trans.Start();

                ElementSet elements = RevitTools.GetAllElement(commandData);

                view.HideHYElements(elements);
                // After hiding, the same set object is emptied and reused to collect the elements
                // to show.
                elements.Clear();

                XmlDocument xmlDoc = new XmlDocument();

                //当前文件路径，文件名
                string path = uiDoc.Document.PathName;
                string text = uiDoc.Document.Title;
                xmlDoc.LoadXml(XmlInfo.GetSelSet(path, text));

                //选择集列表
                XmlNodeList selList = xmlDoc.SelectNodes("Elements/Select");
                bool check = false;
                foreach (XmlNode rn in selList)
                {
                    // Each Select must carry a Check attribute; if it is missing, the indexer
                    // gives null and the NullReferenceException ends in the catch.
                    if (rn.Attributes["Check"].Value == "true")
                    {
                        foreach (XmlNode xn in rn.ChildNodes)
                        {
                            Element elt = doc.GetElementById(new ElementId(Convert.ToInt32(xn.InnerText)));
                            elements.Insert(elt);
                        }
                        check = true;
                    }
                }
                // When no set is checked, the rollback undoes the hiding and the method returns
                // Cancelled.
                if (!check)
                {
                    trans.RollBack();
                    return Result.Cancelled;
                }
                view.UnHideHYElements(elements);
                trans.Commit();
                // The view is activated only after the commit.
                uiDoc.ActiveView = view3D;

            }
            catch (Exception ex)
            {
                TaskDialog.Show("view", ex.ToString());
                trans.RollBack();
                return Result.Failed;
            }
            return Result.Succeeded;
        }


        /// <summary>
        /// Selects elements by category and level. Category names come from XmlInfo.xmlCateStr and
        /// level names from XmlInfo.xmlLevelStr, keeping only entries whose Check attribute is
        /// "true". Each checked category that has a branch below is passed with the full level list
        /// to the matching RevitTools filter, and its results are added to the current selection;
        /// checked categories without a branch are ignored.
        /// </summary>
        public static Result FilterSel(ExternalCommandData commandData)
        {
            try
            {
                UIDocument uiDoc = commandData.Application.ActiveUIDocument;
                Autodesk.Revit.ApplicationServices.Application app = commandData.Application.Application;

                Autodesk.Revit.DB.Transaction trans = new Transaction(uiDoc.Document, "FilterSelect");
                trans.Start();

                XmlDocument docCate = new XmlDocument();
                docCate.LoadXml(XmlInfo.xmlCateStr);
                List<string> cateList = new List<string>();
                XmlNodeList cateListXml = docCate.SelectNodes("Elements/Cate");
                foreach (XmlNode xn in cateListXml)
                {
                    if (xn.Attributes["Check"].Value == "true")
                    {
                        cateList.Add(xn.Attributes["Name"].Value);
                    }
                }

                XmlDocument docLevel = new XmlDocument();
                docLevel.LoadXml(XmlInfo.xmlLevelStr);
                List<string> levelList = new List<string>();
                XmlNodeList levelListXml = docLevel.SelectNodes("Elements/Level");
                foreach (XmlNode xn in levelListXml)
                {
                    if (xn.Attributes["Check"].Value == "true")
                    {
                        levelList.Add(xn.Attributes["Name"].Value);
                    }
                }
                // 设置选择工具栏
                Autodesk.Revit.UI.Selection.Selection ss = uiDoc.Selection;

                // Only seven category texts have a filter, so checking any other category adds
                // nothing.
                foreach (string cate in cateList)
                {
                    if ("风管" == cate)
                    {
                        ElementSet elements = RevitTools.FilterDuct(commandData, levelList);
                        foreach (Element elt in elements)
                        {
                            ss.Elements.Add(elt);
                        }
                    }
                    else if ("水管" == cate)
                    {
                        ElementSet elements = RevitTools.FilterPipe(commandData, levelList);
                        foreach (Element elt in elements)
                        {
                            ss.Elements.Add(elt);
                        }
                    }
                    else if ("墙" == cate)
                    {
                        ElementSet elements = RevitTools.FilterWall(commandData, levelList);
                        foreach (Element elt in elements)
                        {
                            ss.Elements.Add(elt);
                        }
                    }
                    else if ("门" == cate)
                    {
                        ElementSet elements = RevitTools.FilterDoor(commandData, levelList);
                        foreach (Element elt in elements)
                        {
                            ss.Elements.Add(elt);
                        }
                    }
                    else if ("窗" == cate)
                    {
                        ElementSet elements = RevitTools.FilterWindow(commandData, levelList);
                        foreach (Element elt in elements)
                        {
                            ss.Elements.Add(elt);
                        }
                    }
                    else if ("风管管件" == cate)
                    {
                        ElementSet elements = RevitTools.FilterFitting(commandData, levelList);
                        foreach (Element elt in elements)
                        {
                            ss.Elements.Add(elt);
                        }
                    }
                    else if ("风口" == cate)
                    {
                        ElementSet elements = RevitTools.FilterDuctTerminal(commandData, levelList);
                        foreach (Element elt in elements)
                        {
                            ss.Elements.Add(elt);
                        }
                    }

                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                // Any exception, XML parsing included, returns Failed with no message.
                return Result.Failed;
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// Replaces the current selection with the elements of every checked element-ID set, taken
        /// from XmlInfo.GetCheckSelectSet.
        /// </summary>
        public static Result FrmSelSetSelect(ExternalCommandData commandData)
        {
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            Document doc = uiDoc.Document;
            Autodesk.Revit.ApplicationServices.Application app = commandData.Application.Application;

            List<ElementId> elementIds = new List<ElementId>();

            Autodesk.Revit.DB.Transaction trans = new Transaction(uiDoc.Document, "antiSelect");
            try
            {
                trans.Start();

                string path = uiDoc.Document.PathName;
                string text = uiDoc.Document.Title;

                //获取选中的选择集
                XmlNodeList selectList = XmlInfo.GetCheckSelectSet(path, text);
                foreach (XmlNode xn in selectList)
                {
                    foreach (XmlNode xItem in xn.ChildNodes)
                    {
                        // An ID found in two checked sets is added twice, which counts toward the
                        // 1000 limit below.
                        elementIds.Add(new ElementId(Convert.ToInt32(xItem.InnerText)));
                    }
                }


                //执行结果不限制
                bool bOk = true;
                //元素超过1000时需进行确认
                if (elementIds.Count > 1000)
                {
                    if (TaskDialog.Show("鸿业提示", "要操作的元素数量：" + elementIds.Count + "个，可能会导致死机，是否继续？", TaskDialogCommonButtons.Ok | TaskDialogCommonButtons.No) == TaskDialogResult.Ok)
                    {
                        bOk = true;
                    }
                    else
                    {
                        bOk = false;
                    }
                }

                if (bOk)
                {
                    Autodesk.Revit.UI.Selection.Selection ss = uiDoc.Selection;
                    // The selection is cleared first, so it ends up exactly equal to the sets'
                    // contents.
                    ss.Elements.Clear();
                    foreach (ElementId elt in elementIds)
                    {
                        // GetElementById returns null for an id no longer in the document, and
                        // that null is passed on to Add.
                        Element element = doc.GetElementById(elt);
                        ss.Elements.Add(element);
                    }
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.RollBack();
                TaskDialog.Show("ex", ex.ToString());
                return Result.Failed;
            }
            return Result.Succeeded;

        }

        /// <summary>
        /// Selects the inverse of the checked element-ID sets: every element from
        /// RevitTools.GetAllElement except those whose ids appear in a checked set. For example,
        /// 5000 elements and 300 checked ids give a selection of 4700.
        /// </summary>
        public static Result FrmAntiSelect(ExternalCommandData commandData)
        {
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            Document doc = uiDoc.Document;
            Autodesk.Revit.ApplicationServices.Application app = commandData.Application.Application;


            List<ElementId> elementIds = new List<ElementId>();
            Autodesk.Revit.DB.Transaction trans = new Transaction(uiDoc.Document, "antiSelect");
            try
            {
                trans.Start();

                XmlDocument docCate = new XmlDocument();
                string path = uiDoc.Document.PathName;
                string text = uiDoc.Document.Title;
                //获取选中的选择集
                docCate.LoadXml(XmlInfo.GetSelSet(path, text));
                XmlNodeList selectList = docCate.SelectNodes("Elements/Select");
                foreach (XmlNode xn in selectList)
                {
                    if (xn.Attributes["Check"].Value == "true")
                    {
                        foreach (XmlNode xItem in xn.ChildNodes)
                        {
                            elementIds.Add(new ElementId(Convert.ToInt32(xItem.InnerText)));
                        }
                    }
                }

                //所有的元素
                ElementSet elements = RevitTools.GetAllElement(commandData);
                //执行结果不限制
                bool bOk = true;
                //元素超过1000时需进行确认
                if (elements.Size > 1000)
                {
                    if (TaskDialog.Show("鸿业提示", "要操作的元素数量：" + elements.Size + "个，可能会导致死机，是否继续？", TaskDialogCommonButtons.Ok | TaskDialogCommonButtons.No) == TaskDialogResult.Ok)
                    {
                        bOk = true;
                    }
                    else
                    {
                        bOk = false;
                    }

                }

                if (bOk)
                {
                    Autodesk.Revit.UI.Selection.Selection ss = uiDoc.Selection;
                    foreach (ElementId elt in elementIds)
                    {
                        Element elet = doc.GetElementById(elt);
                        // Ids whose elements were deleted resolve to null and are skipped instead
                        // of being erased.
                        if (elet != null)
                        {
                            elements.Erase(elet);
                        }
                    }
                    // Clearing before adding makes the selection exactly the complement.
                    ss.Elements.Clear();
                    foreach (Element el in elements)
                    {
                        ss.Elements.Add(el);
                    }
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                TaskDialog.Show("ex", ex.ToString());
                trans.RollBack();
                return Result.Failed;
            }

            return Result.Succeeded;

        }

        /// <summary>
        /// Removes the currently selected elements from every checked element-ID set and saves the
        /// XML back. IDs are compared as text, so a node is removed when its InnerText equals the
        /// element's Id string.
        /// </summary>
        public static Result FrmMinusColl(ExternalCommandData commandData)
        {
            try
            {
                UIDocument uiDoc = commandData.Application.ActiveUIDocument;
                Autodesk.Revit.ApplicationServices.Application app = commandData.Application.Application;
                Autodesk.Revit.UI.Selection.Selection ss = uiDoc.Selection;
                SelElementSet selPts = ss.Elements;
                if (selPts.Size == 0)
                {
                    TaskDialog.Show("鸿业提示", "未选择任何元素。");
                    return Result.Cancelled;
                }

                XmlDocument xmlDoc = new XmlDocument();

                //当前文件路径，文件名
                string path = uiDoc.Document.PathName;
                string text = uiDoc.Document.Title;
                xmlDoc.LoadXml(XmlInfo.GetSelSet(path, text));

                //选择集列表
                XmlNodeList selList = xmlDoc.SelectNodes("Elements/Select[@Check=\"true\"]");
                // With no checked set, nothing is saved and the method returns Cancelled.
                if (selList.Count == 0)
                {
                    return Result.Cancelled;
                }
                //将选择内容减去后保存

                foreach (XmlNode xn in selList)
                {
                    // ToList takes a snapshot of the children. Removing nodes while iterating the
                    // live ChildNodes list would otherwise skip the node after each removed one.
                    foreach (XmlNode xItem in xn.ChildNodes.Cast<XmlNode>().ToList())
                    {
                        //node 
                        foreach (Element elt in selPts)
                        {
                            if (xItem.InnerText == elt.Id.ToString())
                            {
                                // The node is taken out of its parent; the remaining comparisons
                                // against the detached node do nothing further.
                                xItem.ParentNode.RemoveChild(xItem);
                            }
                        }
                    }
                }


                //选择集列表保存到文件
                XmlInfo.AddSelSet(path, text, xmlDoc.InnerXml);
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                TaskDialog.Show("minu", ex.ToString());
                // Errors are shown in a dialog and reported as Cancelled, not Failed.
                return Result.Cancelled;
            }
        }

        /// <summary>
        /// Lets the user pick elements in the drawing and records each one. For every picked
        /// element, an ElementID child holding its integer id is appended under the root of
        /// XmlInfo.xmlCountSel and the element is added to the current selection. The updated XML
        /// is stored back, and the form is shown again whether or not the pick was cancelled.
        /// </summary>
        public static Result FrmMultiSelect(ExternalCommandData commandData,Form frm)
        {
            UIApplication uiApp = commandData.Application;
            Document doc = uiApp.ActiveUIDocument.Document;
            Autodesk.Revit.UI.Selection.Selection selPts = uiApp.ActiveUIDocument.Selection;

            Autodesk.Revit.DB.Transaction trans = new Transaction(doc, "http://www.vendor.example");
            // The transaction starts before the try, so the rollback in the catch always has an
            // open transaction to undo.
            trans.Start();
            IList<Reference> pickFaceList = new List<Reference>();
            Result re = Result.Succeeded;
            try
            {
                // PickObjects blocks until the user finishes; pressing Escape raises
                // OperationCanceledException, the only exception handled here.
                pickFaceList = selPts.PickObjects(ObjectType.Element, "请从图面选择：");
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(XmlInfo.xmlCountSel);
                XmlNode root = xmlDoc.DocumentElement;
                foreach (Reference face in pickFaceList)
                {
                    XmlElement xmlID = xmlDoc.CreateElement("ElementID");
                    xmlID.InnerText = face.ElementId.IntegerValue.ToString();
                    root.AppendChild(xmlID);
                    Element elt = doc.GetElement(face);
                    selPts.Elements.Add(elt);
                }
                // The shared string is replaced only after all picks were added, so a cancelled
                // pick leaves it unchanged.
                XmlInfo.xmlCountSel = xmlDoc.InnerXml;
                trans.Commit();
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                trans.RollBack();
                // Cancelling the pick returns Failed, and frm is still shown below.
                re = Result.Failed;
            }
            frm.Show();
            return re;

        }

        /// <summary>
        /// Totals pipes per material and per spec for every set whose Check is not "false", plus a
        /// fixed-name Select for the current selection when it is not empty. Each pipe is counted
        /// only when XmlInfo accepts both its material and its spec. Num counts pipes and Length
        /// adds their lengths, for example two pipes of one material and spec with lengths 3.5 and
        /// 2.0 give Num 2 and Length 5.5 on both the Mater and its Spec node. The result goes only
        /// to XmlInfo.xmlCountResult, not to the stored sets.
        /// </summary>
        public static void CountGetResult(ExternalCommandData commandData)
        {
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            XmlDocument xmlDoc = new XmlDocument();
            string path = uiDoc.Document.PathName;
            string text = uiDoc.Document.Title;
            xmlDoc.LoadXml(XmlInfo.GetSelSet(path, text));
            //选择集列表
            XmlNodeList selList = xmlDoc.SelectNodes("Elements/Select");
            XmlElement cur = xmlDoc.DocumentElement;
            foreach (XmlNode sl in selList)
            {
                // Only an exact "false" is skipped, so any other Check value is counted.
                if (sl.Attributes["Check"].Value == "false")
                {
                    continue;
                }
                foreach (XmlNode rn in sl.ChildNodes)
                {
                    // This check also skips the Mater nodes appended to this same set further
                    // down. The live child list reaches them, and they hold no text of their own.
                    if (rn.InnerText == "")
                    {
                        continue;
                    }
                    // int.Parse throws on non-numeric text, and nothing in this method catches the
                    // exception.
                    ElementId elementID = new ElementId(int.Parse(rn.InnerText));
                    Element element = uiDoc.Document.GetElementById(elementID);
                    // Ids of deleted elements give null and other element types fail the cast, so
                    // only existing pipes are counted.
                    Pipe pipe = element as Pipe;
                    if (pipe != null)
                    {
                        string SForm = RevitTools.CountGetPipeMater(uiDoc.Document, pipe);
                        string SLength = RevitTools.getPipeLength(commandData.Application, pipe).ToString();
                        string SSize = RevitTools.CountGetPipeSpec(uiDoc.Document, pipe);
                        bool bIsOk = true;
                        bIsOk = (XmlInfo.CountMaterIsCheck(SForm) && XmlInfo.CountSpecIsCheck(SSize));

                        if (bIsOk)
                        {
                            bool bHasForm = false;
                            // The Mater node is looked up by the set's Name, so the totals for a
                            // set are found through its name rather than through sl itself.
                            XmlNode nodeXmlForm = xmlDoc.SelectSingleNode("Elements/Select[@Name='" + sl.Attributes["Name"].Value + "']/Mater[@Name='" + SForm + "']");
                            if (nodeXmlForm != null)
                            {
                                bHasForm = true;
                                nodeXmlForm.Attributes["Num"].Value = (int.Parse(nodeXmlForm.Attributes["Num"].Value) + 1).ToString();
                                // Length is carried as text and re-parsed with double.Parse on
                                // each addition, so it depends on the current culture's number
                                // format round-tripping.
                                nodeXmlForm.Attributes["Length"].Value = (double.Parse(nodeXmlForm.Attributes["Length"].Value) + double.Parse(SLength)).ToString();
                                XmlNode nodeXmlSize = xmlDoc.SelectSingleNode("Elements/Select[@Name='" + sl.Attributes["Name"].Value + "']/Mater[@Name='" + SForm + "']/Spec[@Name='" + SSize + "']");
                                if (nodeXmlSize != null)
                                {
                                    nodeXmlSize.Attributes["Num"].Value = (int.Parse(nodeXmlSize.Attributes["Num"].Value) + 1).ToString();
                                    nodeXmlSize.Attributes["Length"].Value = (double.Parse(nodeXmlSize.Attributes["Length"].Value) + double.Parse(SLength)).ToString();
                                }
                                else
                                {
                                    // The first pipe of a new spec under an existing material
                                    // starts its own Spec node at Num 1 and its own length.
                                    XmlElement xe = xmlDoc.CreateElement("Spec");
                                    xe.SetAttribute("Name", SSize);
                                    xe.SetAttribute("Num", "1");
                                    xe.SetAttribute("Length", SLength);
                                    nodeXmlForm.AppendChild(xe);
                                }
                            }
                            // The first pipe of a material creates both the Mater node and its
                            // first Spec node, each starting from this pipe's length.
                            if (!bHasForm)
                            {

                                XmlElement xe = xmlDoc.CreateElement("Mater");
                                xe.SetAttribute("Name", SForm);
                                xe.SetAttribute("Num", "1");
                                xe.SetAttribute("Length", SLength);
                                XmlElement xe2 = xmlDoc.CreateElement("Spec");
                                xe2.SetAttribute("Name", SSize);
                                xe2.SetAttribute("Num", "1");
                                xe2.SetAttribute("Length", SLength);
                                xe.AppendChild(xe2);
                                // rn.ParentNode is the current set, so the totals sit beside its
                                // ElementID children.
                                rn.ParentNode.AppendChild(xe);
                            }
                        }
                    }
                }
            }
            //图面选择增加
            if (uiDoc.Selection.Elements.Size > 0)
            {
                XmlElement xe1 = xmlDoc.CreateElement("Select");
                xe1.SetAttribute("Name", "图面选择");
                xe1.SetAttribute("Check", "true");
                cur.AppendChild(xe1);
            }

            // Selected pipes are totalled again under the fixed-name Select, even if they are also
            // members of a checked set.
            foreach (Element elte in uiDoc.Selection.Elements)
            {
                Pipe pipe = elte as Pipe;
                if (pipe != null)
                {
                    string SForm = RevitTools.CountGetPipeMater(uiDoc.Document, pipe);
                    string SLength = RevitTools.getPipeLength(commandData.Application, pipe).ToString();
                    string SSize = RevitTools.CountGetPipeSpec(uiDoc.Document, pipe);
                    bool bIsOk = true;
                    bIsOk = (XmlInfo.CountMaterIsCheck(SForm) && XmlInfo.CountSpecIsCheck(SSize));
                    if (bIsOk)
                    {
                        bool bHasForm = false;
                        XmlNode nodeXmlForm = xmlDoc.SelectSingleNode("Elements/Select[@Name='图面选择']/Mater[@Name='" + SForm + "']");
                        if (nodeXmlForm != null)
                        {
                            bHasForm = true;
                            nodeXmlForm.Attributes["Num"].Value = (int.Parse(nodeXmlForm.Attributes["Num"].Value) + 1).ToString();
                            nodeXmlForm.Attributes["Length"].Value = (double.Parse(nodeXmlForm.Attributes["Length"].Value) + double.Parse(SLength)).ToString();
                            XmlNode nodeXmlSize = xmlDoc.SelectSingleNode("Elements/Select[@Name='图面选择']/Mater[@Name='" + SForm + "']/Spec[@Name='" + SSize + "']");
                            if (nodeXmlSize != null)
                            {
                                nodeXmlSize.Attributes["Num"].Value = (int.Parse(nodeXmlSize.Attributes["Num"].Value) + 1).ToString();
                                nodeXmlSize.Attributes["Length"].Value = (double.Parse(nodeXmlSize.Attributes["Length"].Value) + double.Parse(SLength)).ToString();
                            }
                            else
                            {
                                XmlElement xe = xmlDoc.CreateElement("Spec");
                                xe.SetAttribute("Name", SSize);
                                xe.SetAttribute("Num", "1");
                                xe.SetAttribute("Length", SLength);
                                nodeXmlForm.AppendChild(xe);
                            }
                        }
                        if (!bHasForm)
                        {

                            XmlElement xe = xmlDoc.CreateElement("Mater");
                            xe.SetAttribute("Name", SForm);
                            xe.SetAttribute("Num", "1");
                            xe.SetAttribute("Length", SLength);
                            XmlElement xe2 = xmlDoc.CreateElement("Spec");
                            xe2.SetAttribute("Name", SSize);
                            xe2.SetAttribute("Num", "1");
                            xe2.SetAttribute("Length", SLength);
                            xe.AppendChild(xe2);
                            // The fixed-name Select was appended above, so this lookup finds it
                            // whenever the loop runs.
                            XmlNode node = xmlDoc.SelectSingleNode("Elements/Select[@Name='图面选择']");
                            node.AppendChild(xe);
                        }
                    }
                }
            }
            // The shared string is overwritten on every call, so it holds only the latest totals.
            XmlInfo.xmlCountResult = xmlDoc.InnerXml;
        }

    }
}

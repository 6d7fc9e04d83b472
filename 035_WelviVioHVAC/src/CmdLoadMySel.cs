/*
 * Revit external commands for an HVAC ribbon panel that manages named selection sets.
 * cmdLoadSelSet rebuilds the panel's selList combo box from SelSets.xml, and cmdSelManage records
 * the combo's current text in XmlInfo.currItem before opening or reactivating the form held in
 * WinFormTools.frmSelectSet. The show, hide, lock and unlock commands resolve the current set name
 * with RevitTools.hyGetCurrentSel and fetch its XML node with CmdTools.cdGetCurrSel. The four
 * single-set variants also write the flag into that node and save the XML before applying it in
 * the model. The remaining commands open modeless forms or delegate to RevitTools.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Reflection;
using System.Drawing;

namespace WelviVio.HVAC
{
    /// <summary>
    /// Reloads the selection-set combo box from disk so the ribbon reflects the sets currently
    /// stored in SelSets.xml.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cmdLoadSelSet : IExternalCommand
    {
        /// <summary>
        /// Finds the panel, then the combo box, then swaps its contents for the XML entries. When
        /// the combo box is not found it does nothing and still returns Succeeded.
        /// </summary>
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            RibbonPanel p = null;
            // Panels are read from the ribbon tab named "HVAC", and the panel is matched by its
            // exact name; the first match wins because of the break.
            List<RibbonPanel> Panels = revit.Application.GetRibbonPanels("HVAC");
            foreach (RibbonPanel i in Panels)
            {
                if (i.Name == "035 Selection sets")
                {
                    p = i;
                    break;
                }
            }
            ComboBox combox = null;
            // There is no break in this loop, so if several items were named selList the last one
            // would be used.
            IList<RibbonItem> items = p.GetItems();
            foreach (RibbonItem i in items)
            {
                if (i.Name == "selList")
                {
                    combox = i as ComboBox;
                }
            }
            if (combox != null)
            {
                // Earlier members are hidden rather than deleted, so after this method the visible
                // members are exactly the ones appended below in this run.
                IList<ComboBoxMember> itemxs = combox.GetItems();
                foreach (ComboBoxMember i in itemxs)
                {
                    i.Visible = false;
                }
                XmlDocument myXmlDoc = new XmlDocument();
                // With no resolver, loading the file does not fetch external DTDs or entities.
                myXmlDoc.XmlResolver = null;
                // The add-in's folder is climbed twice. For example, C:\Addins\Vio\bin\Vio.dll
                // becomes C:\Addins\Vio\bin and then C:\Addins\Vio, giving
                // C:\Addins\Vio\Data\SelSets.xml and C:\Addins\Vio\Res\selList.png.
                string dll = System.Reflection.Assembly.GetExecutingAssembly().Location;
                dll = Path.GetDirectoryName(dll);
                dll = Path.GetDirectoryName(dll);
                string strXmlPath = dll + @"\Data\SelSets.xml";
                myXmlDoc.Load(strXmlPath);
                // Only SelSet elements directly under a root named SelSets are read. Each one must
                // carry a Text attribute, or reading its Value below throws.
                XmlNodeList selsetList = myXmlDoc.SelectNodes("SelSets/SelSet");
                string bitPath = dll + @"\Res\selList.png";
                foreach (XmlNode i in selsetList)
                {
                    // Each member gets a fresh GUID as its internal name. Repeated reloads, or two
                    // sets with the same Text, never collide on name; only the displayed text
                    // repeats.
                    ComboBoxMember mb = combox.AddItem(new ComboBoxMemberData( Guid.NewGuid().ToString(), i.Attributes["Text"].Value));
                    mb.Image = new System.Windows.Media.Imaging.BitmapImage(new Uri(bitPath, UriKind.Absolute));
                    // Setting Current on every pass leaves the last added set selected. That is
                    // the fallback when no visible member matches XmlInfo.currItem below.
                    combox.Current = mb;
                }
                // The previously chosen set is restored by text. Hidden members from earlier loads
                // are skipped by the Visible check, so only the freshly added copy can be picked.
                foreach (ComboBoxMember i in combox.GetItems())
                {
                    if (i.Visible && i.ItemText == XmlInfo.currItem)
                    {
                        combox.Current = i;
                    }
                }
            }
            return Result.Succeeded;
        }
    }
    //管理

    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cmdSelManage : IExternalCommand
    {
        /// <summary>
        /// Prepares the shared XML state and shows the manage form. Any exception shows a plain
        /// "error" box and returns Failed.
        /// </summary>
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            try
            {
                    // Without administrator rights it only warns that data cannot be saved, then
                    // continues.
                    if (!WinFormTools.IsAdministrator())
                    {
                        TaskDialog.Show("鸿业提示", "请以管理员身份运行，否则无法保存数据。");
                    }
                    RibbonPanel p = null;
                    List<RibbonPanel> Panels = revit.Application.GetRibbonPanels("HVAC");
                    foreach (RibbonPanel i in Panels)
                    {
                        if (i.Name == "035 Selection sets")
                        {
                            p = i;
                            break;
                        }
                    }
                    ComboBox combox = null;
                    IList<RibbonItem> items = p.GetItems();
                    foreach (RibbonItem i in items)
                    {
                        if (i.Name == "selList")
                        {
                            combox = i as ComboBox;
                        }
                    }
                    if (combox != null)
                    {
                        // The combo box's current text is recorded before LoadAttrVal runs and
                        // before the form is created.
                        XmlInfo.currItem = combox.Current.ItemText;
                    }
                    XmlInfo.LoadAttrVal(revit);
                    // Only one manage form is kept at a time; a second click brings the existing
                    // one to the front. Passing the Revit window as owner keeps the form attached
                    // to Revit.
                    if (WinFormTools.frmSelectSet == null)
                    {
                        WinFormTools.frmSelectSet = new hyFrmManage(revit);
                        WinFormTools.frmSelectSet.Show((WinFormTools.GetRevitForm()));
                    }
                    else { WinFormTools.frmSelectSet.Activate(); }
                    return Result.Succeeded;
                }
            catch
            {
                System.Windows.Forms.MessageBox.Show("error");
                return Result.Failed;
            }
           
        }
    }

    //高亮显示
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cmdSelHighlight : IExternalCommand
    {
        /// <summary>
        /// Highlights the current set: it resolves the set name, fetches its node and calls
        /// cdSelect with true. Any exception is swallowed into Failed.
        /// </summary>
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            try
            {
                //取得项目名称
                string prjname = RevitTools.hyGetCurrentSel(revit);
                //取得选择集
                XmlNode currSel = CmdTools.cdGetCurrSel(revit, prjname);
                //选中当前项目
                CmdTools.cdSelect(revit, prjname, true);
                return Result.Succeeded;
            }
            catch
            {
                return Result.Failed;
            }
        }
    }


    //Show
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cmdSelShow : IExternalCommand
    {
        /// <summary>
        /// Applies the show state to the current set in both the XML and the model.
        /// </summary>
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            try
            {
                //取得项目名称
                string prjname = RevitTools.hyGetCurrentSel(revit);
                //取得选择集
                XmlNode currSel = CmdTools.cdGetCurrSel(revit, prjname);
                // The attribute is written and the file saved before cdHide runs. If cdHide
                // throws, the saved file already holds "true" while the command reports Failed.
                currSel.Attributes["Hide"].Value = "true";
                XmlInfo.hySaveXml();
                //当前项目可见
                CmdTools.cdHide(revit, prjname,true);
                return Result.Succeeded;
            }
            catch
            {
                return Result.Failed;
            }
        }
    }


    //hide
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cmdSelHide : IExternalCommand
    {
        /// <summary>
        /// Mirror of cmdSelShow: it writes "false" to the Hide attribute, saves, then calls cdHide
        /// with false.
        /// </summary>
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            try
            {
                //取得项目名称
                string prjname = RevitTools.hyGetCurrentSel(revit);
                //取得选择集
                XmlNode currSel = CmdTools.cdGetCurrSel(revit, prjname);
                // The same save-then-apply order as cmdSelShow holds here, so a failure in cdHide
                // leaves "false" already saved.
                currSel.Attributes["Hide"].Value = "false";
                XmlInfo.hySaveXml();
                //当前项目影藏
                CmdTools.cdHide(revit, prjname,false);
                return Result.Succeeded;
            }
            catch
            {
                return Result.Failed;
            }
        }
    }

    //Lock
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cmdSelLock : IExternalCommand
    {
        /// <summary>
        /// Marks the current set as locked: it sets Lock to "true", saves the XML, then calls
        /// cdLock with true.
        /// </summary>
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            try
            {
                //取得项目名称
                string prjname = RevitTools.hyGetCurrentSel(revit);
                //取得选择集
                XmlNode currSel = CmdTools.cdGetCurrSel(revit, prjname);
                currSel.Attributes["Lock"].Value = "true";
                XmlInfo.hySaveXml();
                //当前项目lock
                CmdTools.cdLock(revit, prjname, true);
                return Result.Succeeded;
            }
            catch
            {
                return Result.Failed;
            }
        }
    }

    //UnLock
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cmdSelUnLock : IExternalCommand
    {
        /// <summary>
        /// Unlocks the current set: it sets Lock to "false", saves, then calls cdLock with false.
        /// The node must already have a Lock attribute, or the write throws and Failed is returned.
        /// </summary>
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            try
            {
                //取得项目名称
                string prjname = RevitTools.hyGetCurrentSel(revit);
                //取得选择集
                XmlNode currSel = CmdTools.cdGetCurrSel(revit, prjname);
                currSel.Attributes["Lock"].Value = "false";
                XmlInfo.hySaveXml();
                //当前项目unlock
                CmdTools.cdLock(revit, prjname, false);
                return Result.Succeeded;
            }
            catch
            {
                return Result.Failed;
            }
        }
    }

    //ShowOther
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cmdSelShowOther : IExternalCommand
    {
        /// <summary>
        /// Acts on the sets other than the current one through cdHideOther with true. Unlike the
        /// single-set commands, it writes nothing to the XML file.
        /// </summary>
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            try
            {
                //取得项目名称
                string prjname = RevitTools.hyGetCurrentSel(revit);
                //取得选择集
                XmlNode currSel = CmdTools.cdGetCurrSel(revit, prjname);

                //其他项目可见
                CmdTools.cdHideOther(revit, prjname,true);
                return Result.Succeeded;
            }
            catch
            {
                return Result.Failed;
            }
        }
    }

    //hideother
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cmdSelHideOther : IExternalCommand
    {
        /// <summary>
        /// Counterpart of cmdSelShowOther: it calls cdHideOther with false and does not touch the
        /// XML.
        /// </summary>
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            try
            {
                //取得项目名称
                string prjname = RevitTools.hyGetCurrentSel(revit);
                //取得选择集
                XmlNode currSel = CmdTools.cdGetCurrSel(revit, prjname);              
                //其他项目影藏
                CmdTools.cdHideOther(revit, prjname, false);
                return Result.Succeeded;
            }
            catch
            {
                return Result.Failed;
            }
        }
    }

    //LockOther
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cmdSelLockOther : IExternalCommand
    {
        /// <summary>
        /// Locks the other sets through cdLockOther with true, leaving the XML unchanged.
        /// </summary>
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            try
            {
                //取得项目名称
                string prjname = RevitTools.hyGetCurrentSel(revit);
                //取得选择集
                XmlNode currSel = CmdTools.cdGetCurrSel(revit, prjname);
                CmdTools.cdLockOther(revit, prjname,true);
                return Result.Succeeded;
            }
            catch
            {
                return Result.Failed;
            }
        }
    }

    //UnLockOther
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cmdSelUnLockOther : IExternalCommand
    {
        /// <summary>
        /// Unlocks the other sets through cdLockOther with false, again with no XML write.
        /// </summary>
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            try
            {
                //取得项目名称
                string prjname = RevitTools.hyGetCurrentSel(revit);
                //取得选择集
                XmlNode currSel = CmdTools.cdGetCurrSel(revit, prjname);
                CmdTools.cdLockOther(revit, prjname, false);
                return Result.Succeeded;
            }
            catch
            {
                return Result.Failed;
            }
        }
    }

    //取得3D视图
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cmdSel3D : IExternalCommand
    {
        /// <summary>
        /// Opens a 3D view for the current set. The full exception text is shown to the user on
        /// failure.
        /// </summary>
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            try
            {
                //取得项目名称
                string prjname = RevitTools.hyGetCurrentSel(revit);
                // An empty set name means nothing to show, and the command still returns
                // Succeeded.
                if (prjname != "")
                {
                    // The shared XML is loaded on first use only, when its document is still
                    // empty.
                    if (XmlInfo.hyXmlDoc.InnerXml == "")
                    {
                        XmlInfo.hyLoadXml();
                    }
                    CmdTools.cdSel3D(revit, prjname);
                }
                return Result.Succeeded;
            }
            catch(Exception ex)
            {
                WinFormTools.MsgBox(ex.ToString());
                return Result.Failed;
            }
        }
    }

    //开窗
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class SelectWindow : IExternalCommand
    {
        /// <summary>
        /// Opens the level-selection form for the active document unless one is already registered
        /// for it. Its Journaling attribute keeps command data out of Revit's journal.
        /// </summary>
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            UIDocument uidoc = revit.Application.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = revit.Application.Application;
            if (!WinFormTools.IsAdministrator())
            {
                TaskDialog.Show("鸿业提示", "请以管理员身份运行，否则无法保存数据。");
            }
            // The transaction encloses reading the levels and showing the form. Show does not
            // block, so Commit runs as soon as the form appears, not when the user closes it.
            Autodesk.Revit.DB.Transaction tx = new Transaction(uidoc.Document, "selectWin");
            try
            {
                tx.Start();
                ICollection<Element> allLevel = RevitTools.GetAllLevel(revit);
                string filename = uidoc.Document.Title;
                string filepath = uidoc.Document.PathName;
                // An unsaved document has an empty PathName. The command rolls back and returns
                // Cancelled because the form is keyed on the file path.
                if (uidoc.Document.PathName == "")
                {
                    TaskDialog.Show("鸿业提示", "请先保存文件。");
                    tx.RollBack();
                    return Result.Cancelled;
                }
                // Existence is checked on the document title and path together, so two files with
                // the same title in different folders count as different.
                if (!XmlInfo.FormIsExist(filename, filepath))
                {
                    // The current foreground window handle is passed to the form as its string
                    // form.
                    FormSel form = new FormSel(revit, message, elements, allLevel, WinFormTools.GetForegroundWindow().ToString());
                    form.Show();
                }
                else
                {
                    TaskDialog.Show("info", "已经存在");
                }
                tx.Commit();
            }
            catch (Exception ex)
            {
                tx.RollBack();
                TaskDialog.Show("ex", ex.ToString());
            }

            // Succeeded is returned even after an exception was caught and shown above.
            return Result.Succeeded;
        }


    }

    //选择全部
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class SelectAll : IExternalCommand
    {
        /// <summary>
        /// Delegates to RevitTools.SelectAll and passes its result through. Any exception becomes
        /// Cancelled rather than Failed.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIDocument uidoc = commandData.Application.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = commandData.Application.Application;
            try
            {
                return RevitTools.SelectAll(commandData);
            }
            catch (Exception)
            {
                return Result.Cancelled;
            }

        }


    }




    /// <summary>
    /// Opens the counting form. Only the Transaction attribute is set on this command.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    public class cmdCount : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string messages, Autodesk.Revit.DB.ElementSet elements)
        {
           
           
            // The form gets the raw command data. Show is modeless, so Succeeded returns while the
            // form stays open.
            UIApplication uiapp = commandData.Application;
            Document doc = uiapp.ActiveUIDocument.Document;
            Autodesk.Revit.UI.Selection.Selection selection = uiapp.ActiveUIDocument.Selection;
            FrmCount winfrm = new FrmCount(commandData, messages, elements);
            winfrm.Show();
           
           return Result.Succeeded;

        }
    }

    //hello
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class Hello : IExternalCommand
    {
        /// <summary>
        /// Returns Succeeded without doing anything.
        /// </summary>
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
           
            return Result.Succeeded;
        }
    }
}

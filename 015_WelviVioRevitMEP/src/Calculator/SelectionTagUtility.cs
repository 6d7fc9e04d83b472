/*
 * Runs the modal lighting-calculation dialog in a loop. On OK it lets the user pick room lighting
 * tags in one of three ways, files each tag under the dialog tab for that tag's level, and copies
 * the tag's parameters into that tab's data set. On Cancel it writes the data back onto the tags,
 * one transaction per entry. The UI application, document and selection are captured once in the
 * constructor. The dialog is created lazily and kept, so tabs and entries survive between rounds.
 * AddRoomTagToDlg finds its tab by level name, so the tab for that level must already exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using WelviVio.Revit.MEP.Electric.Calculator;

namespace WelviVio.Revit.MEP.Calculator
{
    /// <summary>
    /// 照明标记
    /// </summary>
    public class SelectionTagUtility
    {
        //UIApplication
        private UIApplication uiApp;
        /// <summary>
        /// The active document, used for every element lookup and for the write-back transactions.
        /// </summary>
        private Document doc;
        private Selection selection;
        /// <summary>
        /// Built on the first successful ShowMainDlg call and reused by the later recursive calls,
        /// so picks from earlier rounds stay in its tabs.
        /// </summary>
        private DlgIllCalMain m_dlgIllCal = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="uiapplication"></param>
        public SelectionTagUtility(UIApplication uiapplication)
        {
            uiApp = uiapplication;
            // The constructor needs an active UI document, because it dereferences
            // ActiveUIDocument directly.
            doc = uiApp.ActiveUIDocument.Document;
            selection = uiApp.ActiveUIDocument.Selection;

        }

        /// <summary>
        /// 主对话框
        /// </summary>
        public void ShowMainDlg()
        {
            try
            {
                // The dialog is built only once, and only after the family library check passes;
                // if the check fails, no dialog is stored, so the next call checks again.
                if (m_dlgIllCal == null)
                {
                    if(!IsInstallFamily()) return;
                    m_dlgIllCal = new DlgIllCalMain(uiApp);
                }

                DialogResult result = m_dlgIllCal.ShowDialog();

                switch (result)
                {
                    case DialogResult.OK:
                        // selectionMethod is set inside the dialog and chooses the pick mode: 0
                        // picks one tag, 1 picks several tags, and 2 takes every matching tag in
                        // the document.
                        if (m_dlgIllCal.selectionMethod == 0)
                        {
                            // Returns null when the pick is cancelled or fails, so nothing is
                            // added in that case.
                            AnnotationSymbol tag = SelectRoomTag();

                            if (tag != null)
                            {
                                AddRoomTagToDlg(tag);
                            }
                        }
                        else if (m_dlgIllCal.selectionMethod == 1)
                        {
                            List<AnnotationSymbol> tags = SelectRoomTags();
                            // A null list means picking was aborted; an empty selection would
                            // still give a list.
                            if (tags != null)
                            {
                                foreach (AnnotationSymbol tag in tags)
                                {
                                    AddRoomTagToDlg(tag);
                                }
                            }
                        }
                        else if (m_dlgIllCal.selectionMethod == 2)
                        {
                            // Unlike the other two modes, this path also creates the level tabs
                            // before the tags are added.
                            List<AnnotationSymbol> tags = SelectAllRoomTags();

                            if (tags != null)
                            {
                                foreach (AnnotationSymbol tag in tags)
                                {
                                    AddRoomTagToDlg(tag);
                                }
                            }
                        }
                        break;
                    case DialogResult.Cancel:
                        // Cancel is the only result that writes the collected data back to the
                        // tags, and it ends the loop.
                        FormClosing();
                        return;
                    // Any other dialog result closes without writing anything back.
                    default:
                        return;
                }

                // Shows the dialog again after an OK round, so picking continues until Cancel or
                // another result; each round nests one more call.
                ShowMainDlg();
            }
            catch (Exception ex)
            {
                // An exception from picking, filling or writing back is shown as a message, and
                // the dialog is not shown again from this frame.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 选择单个标记
        /// </summary>
        /// <returns></returns>
        private AnnotationSymbol SelectRoomTag()
        {
            try
            {
                AnnotationSymbol tag = null;
                SelectionRoomTagFilter filter = new SelectionRoomTagFilter();
                // PickObject throws when the user cancels; the empty catch turns that into a null
                // return.
                Reference reroomFloor = selection.PickObject(ObjectType.Element, filter, "请选择一个房间照明标记");
                if (reroomFloor != null)
                {
                    // The 'as' cast yields null if the picked element is not an AnnotationSymbol.
                    tag = doc.GetElement(reroomFloor) as AnnotationSymbol;
                    return tag;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// 选择多个标记
        /// </summary>
        /// <returns></returns>
        private List<AnnotationSymbol> SelectRoomTags()
        {
            try
            {
                List<AnnotationSymbol> tags = new List<AnnotationSymbol>();
                SelectionRoomTagFilter filter = new SelectionRoomTagFilter();
                // Cancelling PickObjects throws, and the catch then returns null rather than an
                // empty list.
                IList<Reference> reroomFloors = selection.PickObjects(ObjectType.Element, filter, "请选择房间照明标记：");
                foreach (Reference reroomFloor in reroomFloors)
                {
                    AnnotationSymbol room = doc.GetElement(reroomFloor) as AnnotationSymbol;
                    tags.Add(room);
                }
                return tags;
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// 选择全部标记
        /// </summary>
        /// <returns></returns>
        private List<AnnotationSymbol> SelectAllRoomTags()
        {
            List<AnnotationSymbol> tags = new List<AnnotationSymbol>();

            // Gathers all generic annotations, then keeps only symbols whose Name matches the room
            // lighting tag name exactly.
            IList<Element> elements = Common.GetElementByCategory(doc, BuiltInCategory.OST_GenericAnnotation);
            foreach (Element element in elements)
            {
                AnnotationSymbol tag = element as AnnotationSymbol;
                if (tag != null) {
                    if (tag.Name == "房间照明标记")
                    {
                        tags.Add(tag);
                    }
                }
            }

            // Tabs must exist before AddRoomTagToDlg runs, because it looks up each tab by level
            // name and does not create one.
            CreateTabPage(tags);

            return tags;
        }

        /// <summary>
        /// 创建按标高标签页
        /// </summary>
        /// <param name="allRoomTag">标记的集合</param>
        private void CreateTabPage(List<AnnotationSymbol> allRoomTag)
        {
            List<Element> listLevels = new List<Element>();

            //筛选标记包含的标高
            foreach (AnnotationSymbol tag in allRoomTag)
            {
                // The tag stores its level as an integer element id held in a string parameter;
                // Convert.ToInt32 throws on non-numeric text.
                int id = Convert.ToInt32(tag.get_Parameter("房间照明标记标高").AsString());
                ElementId levelId = new ElementId(id);
                // If the id does not resolve to a Level, the result is null and the tag adds no
                // tab.
                Element level = doc.GetElementById(levelId) as Level;

                bool isExsit = false;

                // Linear duplicate check by element id, so tags on levels A, A and B give two
                // entries, A and B.
                foreach (Element l in listLevels)
                {
                    if (l.Id == levelId)
                    {
                        isExsit = true;
                    }
                }

                if (!isExsit && level != null)
                {
                    listLevels.Add(level);
                }
            }

            // 创建标记集对应的标签页
            foreach (Level level in listLevels)
            {
                // The key indexer returns null when no tab has that name, so repeated calls add no
                // duplicate tabs; two levels with the same name would share one tab.
                if (m_dlgIllCal.tabLevels.TabPages[level.Name] == null)
                {
                    TabPage tpLevel = new TabPage();
                    tpLevel.Text = level.Name;
                    tpLevel.Name = level.Name;
                    // The data form is embedded as a child control, not a top-level window; its
                    // Name "DlgIllCalData" is the key used later to find it in each tab.
                    DlgIllCalData dlgIllCalData = new DlgIllCalData(uiApp);
                    dlgIllCalData.Name = "DlgIllCalData";
                    dlgIllCalData.TopLevel = false;
                    tpLevel.Controls.Add(dlgIllCalData);
                    dlgIllCalData.Show();
                    m_dlgIllCal.tabLevels.TabPages.Add(tpLevel);
                }
            }
        }

        /// <summary>
        /// 将标记添加到对话框中
        /// </summary>
        /// <param name="tag"></param>
        private void AddRoomTagToDlg(AnnotationSymbol tag)
        {
            // Parses the level id the same way as CreateTabPage.
            int id = Convert.ToInt32(tag.get_Parameter("房间照明标记标高").AsString());
            ElementId levelId = new ElementId(id);
            Element level = doc.GetElementById(levelId) as Level;

            // Tags whose level cannot be resolved are skipped without a message.
            if (level != null)
            {
                bool isExsit = false;

                // If no tab exists for this level, the lookup gives null, and the resulting
                // exception is reported by the catch in ShowMainDlg.
                DlgIllCalData dlgIllCalData = m_dlgIllCal.tabLevels.TabPages[level.Name].Controls["DlgIllCalData"]
                    as DlgIllCalData;

                // A tag counts as a duplicate when an existing entry carries the same RoomTagID;
                // entries without a tag id are ignored in this comparison.
                for (int i = 0; i < dlgIllCalData.illCalDataSet.listIllCalData.Count; i++)
                {

                    if (dlgIllCalData.illCalDataSet.listIllCalData.ElementAt(i).roomData.RoomTagID != null)
                    {
                        if (tag.Id == dlgIllCalData.illCalDataSet.listIllCalData.ElementAt(i).roomData.RoomTagID)
                        {
                            isExsit = true;
                            break;
                        }
                    }
                }

                if (!isExsit)
                {
                    AddRoomTagAndFilldgv(dlgIllCalData,tag);
                }
                else
                {
                    // The message names the room as "name:number" taken from the tag's parameters.
                    string msg = "\"" + tag.get_Parameter("房间名称").AsString() + ":" + tag.get_Parameter("房间编号").AsString() + "\"";
                    MessageBox.Show(msg + "已经存在，不能重复添加！","Lumenix提示");
                }
            }
        }

        /// <summary>
        /// 添加标记，并填充dgv
        /// </summary>
        /// <param name="tag"></param>
        private void AddRoomTagAndFilldgv(DlgIllCalData dlgIllCalData,AnnotationSymbol tag)
        {
            // Must run first: InsertNewRow appends the new entry and makes it activeIllCalData,
            // which the following lines fill.
            InsertNewRow(dlgIllCalData,tag);

            RoomData roomData = dlgIllCalData.illCalDataSet.activeIllCalData.roomData;

            roomData.RoomNumber = tag.get_Parameter("房间编号").AsString();
            roomData.RoomName = tag.get_Parameter("房间名称").AsString();
            // AsDouble returns the parameter's stored value, which is copied without any unit
            // conversion.
            roomData.RoomArea = tag.get_Parameter("房间面积").AsDouble();
            roomData.RoomHeight = tag.get_Parameter("房间高度").AsDouble();
            roomData.WorkHeight = tag.get_Parameter("工作面高度").AsDouble();
            roomData.InstallHeight = tag.get_Parameter("安装高度").AsDouble();
            roomData.CeilingFactor = tag.get_Parameter("顶棚反射系数").AsDouble();
            roomData.WallUpFactor = tag.get_Parameter("墙上部反射系数").AsDouble();
            roomData.WallDownFactor = tag.get_Parameter("墙下部反射系数").AsDouble();
            roomData.FloorFactor = tag.get_Parameter("地面反射系数").AsDouble();
            roomData.Lux = tag.get_Parameter("标准照度").AsDouble();
            roomData.Lpd = tag.get_Parameter("标准功率密度").AsDouble();
            roomData.RoomPerimeter = tag.get_Parameter("房间周长").AsDouble();
            roomData.WallPerimeter = tag.get_Parameter("墙周长").AsDouble();
            roomData.WindowArea = tag.get_Parameter("窗面积").AsDouble();
            // The tag id is kept for duplicate detection and for writing back in WriteTag.
            roomData.RoomTagID = tag.Id;

            // The value 1 matches RoomCalState.eCaled, so saved lamp, light source and result data
            // are loaded only for rooms already calculated.
            if (tag.get_Parameter("房间计算状态").AsInteger() == 1)
            {
                GetCalInfo(dlgIllCalData,tag);
            }
        }

        /// <summary>
        /// 获取计算数据
        /// </summary>
        /// <param name="tag"></param>
        private void GetCalInfo(DlgIllCalData dlgIllCalData,AnnotationSymbol tag)
        {
            #region 灯具数据表

            LampData lampData = dlgIllCalData.illCalDataSet.activeIllCalData.lampData;

            // The Guid constructor throws on a malformed string, and that exception reaches the
            // catch in ShowMainDlg.
            Guid guid = new Guid(tag.get_Parameter("灯具GUID").AsString());

            lampData.GUID = guid;
            lampData.Type = tag.get_Parameter("灯具类型").AsString();
            lampData.Name = tag.get_Parameter("灯具名称").AsString();
            lampData.Spec = tag.get_Parameter("灯具规格").AsString();
            lampData.MaintenanceFactor = tag.get_Parameter("维护系数").AsDouble();
            lampData.UseFactor = tag.get_Parameter("利用系数").AsDouble();
            lampData.BallastPower = tag.get_Parameter("镇流器").AsDouble();
            
            #endregion


            #region 光源数据表

            LightSourceData lightSourceData = dlgIllCalData.illCalDataSet.activeIllCalData.lightSourceData;

            lightSourceData.Type = tag.get_Parameter("光源类型").AsString();
            lightSourceData.Model = tag.get_Parameter("光源型号").AsString();
            lightSourceData.Number = tag.get_Parameter("光源数量").AsInteger();
            lightSourceData.Power = tag.get_Parameter("光源功率").AsDouble();
            lightSourceData.LuminousFlux = tag.get_Parameter("光通量").AsDouble();

            #endregion

            
            #region 计算结果数据表

            CalResultData calResultData = dlgIllCalData.illCalDataSet.activeIllCalData.calResultData;

            calResultData.LampNumber = tag.get_Parameter("灯具套数").AsInteger();
            calResultData.Lux = tag.get_Parameter("照度").AsDouble();
            string sLuxChecked =tag.get_Parameter("照度校核").AsString();
            // Only the two known texts map to a state; any other text leaves LuxChecked as it was.
            if (sLuxChecked == "满足")
            {
                calResultData.LuxChecked = CheckedState.eMeet;
            }
            else if (sLuxChecked == "不满足")
            {
                calResultData.LuxChecked = CheckedState.eNoMeet;
            }

            calResultData.Lpd = tag.get_Parameter("功率密度").AsDouble();
            calResultData.LpdEx = tag.get_Parameter("换算功率密度").AsDouble();
            string sLpdChecked = tag.get_Parameter("功率密度校核").AsString();

            // Same mapping as for illuminance; unrecognised text leaves LpdChecked unchanged.
            if (sLpdChecked == "满足")
            {
                calResultData.LpdChecked = CheckedState.eMeet;
            }
            else if (sLpdChecked == "不满足")
            {
                calResultData.LpdChecked = CheckedState.eNoMeet;
            }

            #endregion
        }

        
        /// <summary>
        /// RoomIndex is one-based and taken from the grid row count before insertion; for example,
        /// 3 existing rows give index 4.
        /// </summary>
        public void InsertNewRow(DlgIllCalData dlgIllCalData,AnnotationSymbol tag)
        {
            IllCalData illCalData = new IllCalData();
           
            illCalData.roomData.RoomIndex = dlgIllCalData.dgvRoomData.Rows.Count + 1;
            illCalData.roomData.CalState = (RoomCalState)tag.get_Parameter("房间计算状态").AsInteger();
            
            dlgIllCalData.illCalDataSet.listIllCalData.Add(illCalData);
            // Making the new entry active is what lets AddRoomTagAndFilldgv and GetCalInfo fill it
            // without holding a reference.
            dlgIllCalData.illCalDataSet.activeIllCalData = dlgIllCalData.illCalDataSet.listIllCalData.Last();
            dlgIllCalData.RefreshDataGridView();

            // After the refresh, the last row's first cell is selected; for example, 4 rows give
            // row index 3.
            int n = dlgIllCalData.dgvRoomData.Rows.Count - 1;
            dlgIllCalData.dgvRoomData.CurrentCell = dlgIllCalData.dgvRoomData.Rows[n].Cells[0];

            dlgIllCalData.InitMaintenanceFactor();

            dlgIllCalData.InitLampType();
        }

        /// <summary>
        /// 窗口关闭
        /// </summary>
        private void FormClosing()
        {
            // Each tab page must contain a control named "DlgIllCalData", because the cast result
            // is used without a null check.
            foreach (TabPage tabPage in m_dlgIllCal.tabLevels.TabPages)
            {
                DlgIllCalData dlgIllCalData = tabPage.Controls["DlgIllCalData"] as DlgIllCalData;
                //回写标记
                foreach (IllCalData illCalData in dlgIllCalData.illCalDataSet.listIllCalData)
                {
                    // WriteTag opens and commits its own transaction, so each entry is written in
                    // a separate transaction.
                    WriteTag(illCalData);
                } 
            }
        }
        
        /// <summary>
        /// 标记回写功能
        /// </summary>
        /// <param name="illCalData">房间计算数据</param>
        public void WriteTag(IllCalData illCalData)
        {
            // The transaction is started and committed for every entry, even when nothing is
            // written because the room is not calculated.
            Transaction trans = new Transaction(doc,"hy");
            trans.Start();

            ElementId id = illCalData.roomData.RoomTagID;
            AnnotationSymbol symbol = doc.GetElementById(id) as AnnotationSymbol;

            // Only calculated rooms are written. Room number, name, area and window area are read
            // from the tag but never written back.
            if (illCalData.roomData.CalState == RoomCalState.eCaled)
            {
                // 房间数据
                symbol.get_Parameter("房间计算状态").Set((int)illCalData.roomData.CalState);
                symbol.get_Parameter("房间高度").Set(illCalData.roomData.RoomHeight);
                symbol.get_Parameter("工作面高度").Set(illCalData.roomData.WorkHeight);
                symbol.get_Parameter("安装高度").Set(illCalData.roomData.InstallHeight);
                symbol.get_Parameter("顶棚反射系数").Set(illCalData.roomData.CeilingFactor);
                symbol.get_Parameter("墙上部反射系数").Set(illCalData.roomData.WallUpFactor);
                symbol.get_Parameter("墙下部反射系数").Set(illCalData.roomData.WallDownFactor);
                symbol.get_Parameter("地面反射系数").Set(illCalData.roomData.FloorFactor);
                symbol.get_Parameter("标准照度").Set(illCalData.roomData.Lux);
                symbol.get_Parameter("标准功率密度").Set(illCalData.roomData.Lpd);
                symbol.get_Parameter("房间周长").Set(illCalData.roomData.RoomPerimeter);
                symbol.get_Parameter("墙周长").Set(illCalData.roomData.WallPerimeter);

                // 灯具数据
                symbol.get_Parameter("灯具GUID").Set(illCalData.lampData.GUID.ToString());
                symbol.get_Parameter("灯具类型").Set(illCalData.lampData.Type );
                symbol.get_Parameter("灯具名称").Set(illCalData.lampData.Name);
                symbol.get_Parameter("灯具规格").Set(illCalData.lampData.Spec);
                symbol.get_Parameter("维护系数").Set(illCalData.lampData.MaintenanceFactor);
                symbol.get_Parameter("利用系数").Set(illCalData.lampData.UseFactor);
                symbol.get_Parameter("镇流器").Set(illCalData.lampData.BallastPower);

                // 光源数据
                symbol.get_Parameter("光源类型").Set(illCalData.lightSourceData.Type);
                symbol.get_Parameter("光源型号").Set(illCalData.lightSourceData.Model);
                symbol.get_Parameter("光源数量").Set(illCalData.lightSourceData.Number);
                symbol.get_Parameter("光源功率").Set(illCalData.lightSourceData.Power);
                symbol.get_Parameter("光通量").Set(illCalData.lightSourceData.LuminousFlux);

                // 计算结果数据
                symbol.get_Parameter("灯具套数").Set(illCalData.calResultData.LampNumber);
                symbol.get_Parameter("照度").Set(illCalData.calResultData.Lux);
                // Maps the check state back to tag text; eUnknown writes an empty string.
                string luxChecked = "";
                CheckedState state = illCalData.calResultData.LuxChecked;
                if (state == CheckedState.eMeet)
                {
                    luxChecked = "满足";
                }
                else if (state == CheckedState.eNoMeet)
                {
                    luxChecked = "不满足";
                }

                symbol.get_Parameter("照度校核").Set(luxChecked);
                symbol.get_Parameter("功率密度").Set(illCalData.calResultData.Lpd);
                symbol.get_Parameter("换算功率密度").Set(illCalData.calResultData.LpdEx);

                state = illCalData.calResultData.LpdChecked;
                if (state == CheckedState.eMeet)
                {
                    luxChecked = "满足";
                }
                else if (state == CheckedState.eNoMeet)
                {
                    luxChecked = "不满足";
                }
                symbol.get_Parameter("功率密度校核").Set(luxChecked);
            }
            trans.Commit();
        }

        /// <summary>
        /// 是否安装族库
        /// </summary>
        private bool IsInstallFamily()
        {
            try
            {
                // Only success matters here: the returned database is discarded, and any exception
                // means the electric family library for this Revit version is not available.
                SolneRio.DataManager.FamilyLibDatabase.GetSqliteDB(SolneRio.DataManager.SubjectType.Electric, uiApp.Application.VersionNumber);
                return true;
            }
            catch (Exception ex)
            {
                // The exception text is shown to the user, and false stops the dialog from being
                // created.
                MessageBox.Show(ex.Message, "Lumenix提示");
                return false;
            }
        }
    }
}

/*
 * Finds or creates the drafting view for one kind of table and makes it the active view. The view
 * type given to the constructor picks a fixed view name. CreateDraftingView looks for an existing
 * ViewDrafting with exactly that name, and opens a transaction only when it has to create one.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TableTools.Kits
{
    /// <summary>
    /// 表格所在的绘图视图：每种表格一个，按名称取用，没有则新建，并设为当前视图
    /// </summary>
    public class ViewControler
    {
        public enum TableViewType
        {
            TVT_MATERIALTABLE,                  //材料表
            TVT_DOORWINDOWDETAILEDSTATEMENT,    //门窗详表
            TVT_GRAPHPAPERDIRECTORY             //图纸目录
        }

        private ExternalCommandData m_Revit;
        private TableViewType m_ViewType;

        public ViewControler(ExternalCommandData cmdData, TableViewType viewType)
        {
            m_Revit = cmdData;
            m_ViewType = viewType;
        }

        /// <summary>
        /// Any value other than the first two falls to the drawing-list name.
        /// </summary>
        private string ViewName()
        {
            switch (m_ViewType)
            {
                case TableViewType.TVT_MATERIALTABLE: return "材料表";
                case TableViewType.TVT_DOORWINDOWDETAILEDSTATEMENT: return "门窗详表";
                default: return "图纸目录";
            }
        }

        /// <summary>
        /// 取用或新建表格的绘图视图，并设为当前视图；新建失败时返回false
        /// </summary>
        public bool CreateDraftingView()
        {
            UIDocument uiDoc = m_Revit.Application.ActiveUIDocument;
            Document doc = uiDoc.Document;
            string viewName = ViewName();
            ViewDrafting view = new FilteredElementCollector(doc).OfClass(typeof(ViewDrafting)).Cast<ViewDrafting>()
                .FirstOrDefault(v => v.Name == viewName);
            if (view == null)
            {
                // The name is set inside the same transaction, so a failing rename also rolls back
                // the new view.
                Transaction t = new Transaction(doc, "Create drafting view");
                t.Start();
                try
                {
                    view = doc.Create.NewViewDrafting();
                    view.Name = viewName;
                    t.Commit();
                }
                catch (Exception)
                {
                    // Any exception undoes the creation and returns false before the active view
                    // is touched.
                    t.RollBack();
                    return false;
                }
            }
            // Reached both when a view was found and after a committed creation.
            uiDoc.ActiveView = view;
            return true;
        }
    }
}

/*
 * Request holds one pending action as an int that a dialog sets with Make and an idle-time handler
 * empties with Take. RequestHandler's static methods then carry out that action on the active
 * Revit document. Take swaps the stored value for 0 (None), so each request made is acted on at
 * most once.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using WelviVio.Revit.MEP.Opening;

namespace SolsaTo
{
    /// <summary>
    ///     请求Id
    /// </summary>
    public enum RequestId
    {
        /// <summary>
        /// None must stay first so its value is 0, the value Take writes back to mean nothing is
        /// pending.
        /// </summary>
        None,
        AddTag,
        ClearTag,
        ChangeOpeningStyle,
        NewTag,
        DelTag,
        SetVisible
    }

    /// <summary>
    ///     请求
    /// </summary>
    public class Request
    {
        /// <summary>
        /// Kept as an int because Interlocked.Exchange has no enum overload; it always holds a
        /// RequestId value.
        /// </summary>
        private int m_request;

        /// <summary>
        ///     释放请求
        /// </summary>
        /// <returns></returns>
        public RequestId Take()
        {
            // Atomically reads the pending id and resets it to None in one step. A second Take
            // returns None, and a Make issued before any Take replaces the earlier request.
            return (RequestId) Interlocked.Exchange(ref m_request, 0);
        }

        /// <summary>
        ///     下达请求
        /// </summary>
        /// <param name="request"></param>
        public void Make(RequestId request)
        {
            Interlocked.Exchange(ref m_request, (int) request);
        }
    }

    //The external event handler.
    public static class RequestHandler
    {
        /// <summary>
        ///     调用开洞类清除标记函数
        /// </summary>
        /// <param name="uiapp"></param>
        public static void ClearTag(UIApplication uiapp)
        {
            DbOpeningBase.ClearTag(uiapp.ActiveUIDocument.Document);
        }

        /// <summary>
        ///     调用开洞类添加标记函数
        /// </summary>
        /// <param name="uiapp"></param>
        /// <param name="opiningList"></param>
        public static void AddTag(UIApplication uiapp, BindingList<DbOpeningBase> opiningList)
        {
            foreach (DbOpeningBase OpiningToAddTag in opiningList)
            {
                // Every opening in the list is tagged with position and size; an empty list does
                // nothing.
                OpiningToAddTag.AddOpeningTag(uiapp.ActiveUIDocument.Document, TagStyle.PositionAndSize);
            }
        }

        /// <summary>
        ///     调用开洞类更新标记函数
        /// </summary>
        /// <param name="uiapp"></param>
        /// <param name="opining"></param>
        public static void ChangeTag(UIApplication uiapp, DbOpeningBase opining)
        {
            opining.UpdateTag(uiapp.ActiveUIDocument.Document, TagStyle.PositionAndSize);
        }

        /// <summary>
        ///     按模型浏览器的勾选在当前视图中显示或隐藏构件, 然后清空待处理的构件
        /// </summary>
        /// <param name="uiapp"></param>
        /// <param name="elementIds"></param>
        /// <param name="visible"></param>
        public static void SetVisible(UIApplication uiapp, List<ElementId> elementIds, bool visible)
        {
            Document doc = uiapp.ActiveUIDocument.Document;
            // Hiding or unhiding changes the view, so it must run inside a started transaction.
            Transaction trans = new Transaction(doc, "SetVisible");
            trans.Start();
            if (visible)
            {
                doc.ActiveView.UnhideElements(elementIds);
            }
            else
            {
                doc.ActiveView.HideElements(elementIds);
            }
            trans.Commit();
            // Runs only after Commit succeeds, so the caller's list is emptied and a repeat
            // request with the same list affects no elements.
            elementIds.Clear();
        }
    }
}

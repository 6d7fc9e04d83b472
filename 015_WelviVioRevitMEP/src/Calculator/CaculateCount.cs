/*
 * The modeless form shows one row per room lighting tag, with standard and actual illuminance and
 * power density and whether each is met. Its buttons only record a request id in the handler and
 * raise the external event. The static Range, CurrentViews and CurrentsProject gather candidate
 * elements and pass them to Check. Check replaces Results and rebinds the grid of the last
 * constructed form if that form is still open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WelleLio;
using WelviVio.Revit.MEP.Electric.Calculator;

namespace WelviVio.Revit.MEP.Calculator
{
    /// <summary>
    /// 照度校核（非模态）：校核框选的、当前视图的或整个项目的房间照明标记，一个标记一行
    /// （标准与实际照度、功率密度及是否满足）。对模型的读取经外部事件 RequestHandler 进行。
    /// </summary>
    public class CaculateCount : System.Windows.Forms.Form
    {
        /// <summary>
        /// 最近一次校核的结果
        /// </summary>
        public static List<CmdCaculaterDate> Results = new List<CmdCaculaterDate>();

        /// <summary>
        /// Set by each constructor to the newest form; the static Check methods reach the grid
        /// through it.
        /// </summary>
        private static CaculateCount s_form;
        private readonly ExternalEvent m_exEvent;
        private readonly RequestHandler m_handler;
        private readonly DataGridView dgvResult = new DataGridView();

        public CaculateCount(ExternalEvent exEvent, RequestHandler handler, UIApplication uiApp)
        {
            m_exEvent = exEvent;
            m_handler = handler;
            s_form = this;
            Text = "照度校核";
            SetBounds(0, 0, 900, 480);
            dgvResult.SetBounds(8, 40, 870, 390);
            dgvResult.ReadOnly = true;
            dgvResult.AllowUserToAddRows = false;
            Controls.Add(dgvResult);
            AddButton("框选校核", 8, HYElectricCommon.RequestId.Range);
            AddButton("当前视图", 108, HYElectricCommon.RequestId.CurrentViews);
            AddButton("整个项目", 208, HYElectricCommon.RequestId.CurrentsProject);
        }

        private void AddButton(string text, int left, HYElectricCommon.RequestId request)
        {
            Button button = new Button { Text = text };
            button.SetBounds(left, 8, 92, 25);
            button.Click += (sender, e) =>
            {
                m_handler.Request.Make(request);
                // The request is stored before the event is raised, so the handler can read which
                // check to run.
                m_exEvent.Raise();
            };
            Controls.Add(button);
        }

        public static void Range(UIApplication uiapp)
        {
            try
            {
                // Cancelling the rectangle pick leaves Results and the grid unchanged.
                Check(uiapp.ActiveUIDocument.Selection.PickElementsByRectangle(new SelectionRoomTagFilter(), "请框选房间照明标记："));
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
            }
        }

        public static void CurrentViews(UIApplication uiapp)
        {
            Document doc = uiapp.ActiveUIDocument.Document;
            // Keeps only annotations owned by the active view.
            Check(Common.GetElementByCategory(doc, BuiltInCategory.OST_GenericAnnotation).Where(e => e.OwnerViewId == doc.ActiveView.Id).ToList());
        }

        public static void CurrentsProject(UIApplication uiapp)
        {
            Check(Common.GetElementByCategory(uiapp.ActiveUIDocument.Document, BuiltInCategory.OST_GenericAnnotation));
        }

        private static void Check(IList<Element> elements)
        {
            // A new list is created each time rather than cleared, and the grid is rebound to it
            // below.
            Results = new List<CmdCaculaterDate>();
            // Only annotation symbols whose type name is 房间照明标记 are checked.
            foreach (AnnotationSymbol tag in elements.OfType<AnnotationSymbol>().Where(t => t.Name == "房间照明标记"))
            {
                int roomNumber;
                // A room number that does not parse as an integer becomes 0.
                int.TryParse(tag.get_Parameter("房间编号").AsString(), out roomNumber);
                CmdCaculaterDate row = new CmdCaculaterDate
                {
                    Num = Results.Count + 1,
                    RoomNum = roomNumber,
                    RoomName = tag.get_Parameter("房间名称").AsString(),
                    StantardIllumi = tag.get_Parameter("标准照度").AsDouble().ToString("0"),
                    StantardPowerDensity = tag.get_Parameter("标准功率密度").AsDouble().ToString("0.0"),
                    ErrorLog = ""
                };
                // Actual values and check states are filled only for rooms marked as calculated;
                // other rooms get an error note instead.
                if (tag.get_Parameter("房间计算状态").AsInteger() == (int)RoomCalState.eCaled)
                {
                    row.ActualIllumi = tag.get_Parameter("照度").AsDouble().ToString("0.00");
                    row.ActualPowerDensity = tag.get_Parameter("功率密度").AsDouble().ToString("0.00");
                    row.LuxCaculate = Checked(tag.get_Parameter("照度校核").AsString());
                    row.LpdCaculate = Checked(tag.get_Parameter("功率密度校核").AsString());
                }
                else
                {
                    row.ErrorLog = "房间未进行照度计算";
                }
                Results.Add(row);
            }
            if (s_form != null && !s_form.IsDisposed)
            {
                s_form.dgvResult.DataSource = Results;
            }
        }

        private static CheckedState Checked(string text)
        {
            // Any other text, including null, maps to eUnknown.
            return text == "满足" ? CheckedState.eMeet : text == "不满足" ? CheckedState.eNoMeet : CheckedState.eUnknown;
        }
    }
}

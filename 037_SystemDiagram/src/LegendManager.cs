/*
 * Runs the legend commands of the system diagram: it opens the mapping and management dialogs and
 * acts on how the management dialog was closed. SetLegendGraph turns picked detail lines and text
 * notes into a legend stored relative to a picked base point, then writes the whole group to the
 * legend data file. DrawLegend does the reverse and places that stored geometry in a view around a
 * new point at a chosen scale. Because both use the same base point, a legend drawn at scale 1
 * reproduces the picked geometry, shifted by the distance between the two points.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using SystemDiagram.SystemDiagramLegend;
using SystemDiagram.SystemDiagramLegend.DataDefine;
using SystemDiagram.Utils;

namespace SystemDiagram
{
    /// <summary>
    /// 系统图图例：族与图例的映射设置，图例管理（设置图例图形、绘制图例）。
    /// </summary>
    public class LegendManager
    {
        private ExternalCommandData m_Revit;

        public LegendManager(ExternalCommandData cmdData)
        {
            m_Revit = cmdData;
        }

        /// <summary>
        /// 打开族与图例的映射窗口；映射在窗口关闭时写入映射文件
        /// </summary>
        public void MappingWidthFamily2ndLegend()
        {
            LegendMappingForm form = new LegendMappingForm(m_Revit);
            form.ShowDialog();
        }

        /// <summary>
        /// 打开图例管理窗口，按关闭它的按钮设置所选图例的图形或在点取处绘制它
        /// </summary>
        public void LegendManage()
        {
            LegendManageForm form = new LegendManageForm(m_Revit);
            form.ShowDialog();
            // Any other result leaves the model untouched.
            switch (form.theResultType)
            {
                case LegendManageForm.ResultType.RT_OnSelect:
                    SetLegendGraph(form.CurrentSelectedLegendGroup, form.CurrentSelectedLegend);
                    break;
                case LegendManageForm.ResultType.RT_OnDrawing:
                    UIDocument uiDoc = m_Revit.Application.ActiveUIDocument;
                    XYZ position = uiDoc.Selection.PickPoint("选择图例插入点");
                    DrawLegend(uiDoc.Document, uiDoc.ActiveView, form.CurrentSelectedLegend, position, form.DrawLegendScale);
                    break;
            }
        }

        /// <summary>
        /// 框选视图中的详图线与文字，再点取基点，作为图例该方向的图形，写入图例文件
        /// </summary>
        public void SetLegendGraph(LegendGroup legendGroup, Legend legend)
        {
            UIDocument uiDoc = m_Revit.Application.ActiveUIDocument;
            IList<Element> elements = uiDoc.Selection.PickElementsByRectangle("框选图例图形");
            XYZ basePoint = uiDoc.Selection.PickPoint("选择图例基点");

            // Old content is cleared before the new pick is read, so the legend holds only what
            // was just picked. Fill regions are cleared and not refilled here, and selected
            // elements other than detail curves and text notes are ignored.
            legend.Position = basePoint;
            legend.CurveInfoList.Clear();
            legend.TextNoteInfoList.Clear();
            legend.FillRegionList.Clear();
            foreach (Element element in elements)
            {
                if (element is DetailCurve)
                {
                    EdgeInfo edge = EdgeInfo.FromCurve((element.Location as LocationCurve).Curve);
                    legend.CurveInfoList.Add(new CurveInfo(edge, PenColor.PC_Black, 1.0f));
                }
                else if (element is TextNote)
                {
                    TextNote text = element as TextNote;
                    // Every text gets the same fixed sizes, whatever the note's own size: the box
                    // height is Common.MMtoIntch(5) and the character height is 0.7 of it.
                    double height = Common.MMtoIntch(5);
                    legend.TextNoteInfoList.Add(new TextNoteInfo(text.Text, PenColor.PC_Black, height * 0.7, text.Coord, text.Width, height));
                }
            }

            // The whole legendGroup is written to the file, not just this legend.
            XMLKit.AddLegendInfoToLegendFile(LegendInfoFilePathKit.LegendDataFilePath(), legendGroup);
        }

        /// <summary>
        /// 在视图中画出图例：图例基点放在 position，按 scale 缩放；
        /// 曲线和填充区域的边画成详图线，文字画成文字注释
        /// </summary>
        public static void DrawLegend(Document doc, Autodesk.Revit.DB.View view, Legend legend, XYZ position, double scale)
        {
            // Read right to left: move the legend's base point to the origin, scale about it, then
            // move it to position. Example: base (1,1,0), scale 2 and position (10,0,0) send
            // (2,1,0) to (2,0,0) and then to (12,0,0).
            Transform transform = Transform.get_Translation(position).Multiply(Transform.Identity.ScaleBasis(scale)).Multiply(Transform.get_Translation(-legend.Position));
            foreach (CurveInfo curve in legend.CurveInfoList)
            {
                doc.Create.NewDetailCurve(view, curve.CurveObj.ToCurve(transform));
            }
            foreach (FillRegion region in legend.FillRegionList)
            {
                foreach (EdgeInfo edge in region.EdgeLoop)
                {
                    doc.Create.NewDetailCurve(view, edge.ToCurve(transform));
                }
            }
            foreach (TextNoteInfo text in legend.TextNoteInfoList)
            {
                // Only the centre point goes through the transform, so the box width is multiplied
                // by the scale by hand to match.
                doc.Create.NewTextNote(view, transform.OfPoint(text.m_Center), XYZ.BasisX, XYZ.BasisY, text.m_BoundingBoxWidth * scale, TextAlignFlags.TEF_ALIGN_CENTER, text.m_Text);
            }
        }
    }
}

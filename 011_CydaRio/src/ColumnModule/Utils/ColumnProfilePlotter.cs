using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace CydaRio.ColumnModule.Utils
{
    /// <summary>
    /// 柱截面预览: the profile's outline in black, the centre lines of the parts cut at the box in
    /// red and of the others in grey, each labelled with its part number, for the previewer.
    /// </summary>
    public class ColumnProfilePlotter
    {
        private readonly List<Curve> m_ProfileCurves;
        private readonly List<KeyValuePair<string, Curve>> m_PortCurves;
        private readonly List<KeyValuePair<string, Curve>> m_InsidePortCurves;
        private readonly double m_TextHeight;
        private readonly List<CurveInfo> m_Curves = new List<CurveInfo>();
        private readonly List<TextNoteInfo> m_Texts = new List<TextNoteInfo>();

        public ColumnProfilePlotter(List<Curve> profileCurves, List<KeyValuePair<string, Curve>> portCurves,
            List<KeyValuePair<string, Curve>> insidePortCurves, double textHeight)
        {
            m_ProfileCurves = profileCurves;
            m_PortCurves = portCurves;
            m_InsidePortCurves = insidePortCurves;
            m_TextHeight = textHeight;
        }

        public List<CurveInfo> Curves
        {
            get { return m_Curves; }
        }

        public List<TextNoteInfo> Texts
        {
            get { return m_Texts; }
        }

        public void Draw()
        {
            m_Curves.Clear();
            m_Texts.Clear();
            foreach (Curve curve in m_ProfileCurves)
            {
                m_Curves.Add(new CurveInfo(curve, PenColor.PC_Black, 2, true));
            }
            DrawPorts(m_PortCurves, PenColor.PC_Red);
            DrawPorts(m_InsidePortCurves, PenColor.PC_Gray);
        }

        private void DrawPorts(List<KeyValuePair<string, Curve>> ports, PenColor color)
        {
            foreach (KeyValuePair<string, Curve> port in ports)
            {
                CurveInfo info = new CurveInfo(port.Value, color, 1, true);
                m_Curves.Add(info);
                m_Texts.Add(new TextNoteInfo(port.Key, color, m_TextHeight, info.MidPoint(), m_TextHeight * port.Key.Length, m_TextHeight));
            }
        }
    }
}

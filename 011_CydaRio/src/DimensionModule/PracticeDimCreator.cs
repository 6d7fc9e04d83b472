/*
 * Draws a multi-line text annotation out of detail lines in the active view, either with a box
 * edge under each row or as a vertical leader with a horizontal branch per row. Create drives it:
 * two picked points give a leader line, then temporary arrow glyphs let the user pick a horizontal
 * side (±X) and a vertical side (±Y) at the second point. DrawingInit then reads the dialog's rows
 * and font into a SpecialCharactorDrawingKit, and one of the two drawing methods lays the rows
 * out. Every created element goes into m_AllElement, which is deleted on cancel and handed to
 * RevitVersionFuncs.NewGroup at the end. DetailCurveFilter restricts the direction pick to
 * line-category elements.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;

using Assist;

namespace CydaRio.DimensionModule
{
    /// <summary>
    /// Each instance holds the state of one annotation run, and the list of created elements grows
    /// across the whole run.
    /// </summary>
    public class PracticeDimCreator
    {
        /// <summary>
        /// Command context used to reach the active UI document, its document and its view on every
        /// call.
        /// </summary>
        private ExternalCommandData m_Revit;

        /// <summary>
        /// Dialog supplying the text rows, the style checkbox and the font type; it is only read in
        /// DrawingInit.
        /// </summary>
        private DlgPracticeDim m_Dlg;
        /// <summary>
        /// Built in DrawingInit, so it is null until Create reaches step 3; both drawing methods
        /// depend on it.
        /// </summary>
        private SpecialCharactorDrawingKit m_DrawingKit;
        /// <summary>
        /// Collects every element this run creates, so it can be deleted together on cancel or
        /// grouped together at the end.
        /// </summary>
        private List<Element> m_AllElement = new List<Element>();

        public PracticeDimCreator( DlgPracticeDim dlg, ExternalCommandData cmdData )
        {
            m_Dlg = dlg;
            m_Revit = cmdData;
        }

        /// <summary>
        /// Any failed or cancelled pick returns Cancelled, including a Failed result from
        /// SelectDirection when the user clicks an unrelated line.
        /// </summary>
        public Autodesk.Revit.UI.Result Create(ref string message)
        {
            //1.选择引出线的起始点
            XYZ ptBase = null;
            Result resSelPoint = SelectPoint("选择引出线的起始点", ref ptBase);
            if (Result.Succeeded != resSelPoint)
            {
                return Autodesk.Revit.UI.Result.Cancelled;
            }
            XYZ ptEnd = null;
            resSelPoint = SelectPoint("选择引出线的终点", ref ptEnd);
            if (Result.Succeeded != resSelPoint)
            {
                return Autodesk.Revit.UI.Result.Cancelled;
            }
            // The leader is recorded before the direction picks, so ClearElements can remove it if
            // either of them is abandoned.
            m_AllElement.Add(CreateDetailCurve(ptBase, ptEnd));
            //2.选择标注的水平及竖直方向
            XYZ selHorizontalDirection = null;
            // Arrows are drawn at ptEnd, and ptEnd is also the anchor from which both drawing
            // styles lay out the rows.
            Result resSel1 = SelectDirection(ptEnd, XYZ.BasisX, -XYZ.BasisX, "选择标注的水平方向", ref selHorizontalDirection);
            if (Result.Succeeded != resSel1)
            {
                ClearElements();
                return Autodesk.Revit.UI.Result.Cancelled;
            }
            XYZ selVerticalDirection = null;
            Result resSel2 = SelectDirection(ptEnd, XYZ.BasisY, -XYZ.BasisY, "选择标注的竖直方向", ref selVerticalDirection);
            if (Result.Succeeded != resSel2)
            {
                ClearElements();
                return Autodesk.Revit.UI.Result.Cancelled;
            }
            //3.初始化绘制数据
            List<string> textList = new List<string>();
            bool isUnderlineDim = false;
            // Must run before either drawing method because it creates m_DrawingKit, which both of
            // them use for sizes and glyphs.
            DrawingInit(ref textList, ref isUnderlineDim);
            // The flag is the inverse of the dialog's ischeck, so an unchecked box selects the
            // underline style.
            if (isUnderlineDim)
            {
                DrawAnnotation_Underline(ptEnd, selHorizontalDirection, selVerticalDirection, textList);
            }
            else
            {
                DrawAnnotation_Lead(ptEnd, selHorizontalDirection, selVerticalDirection, textList);
            }
            return Autodesk.Revit.UI.Result.Succeeded; 
        }

        /// <summary>
        /// A null text array leaves textList empty, so no rows are drawn. In the underline style
        /// only the leader from Create is then grouped.
        /// </summary>
        private void DrawingInit(ref List<string> textList, ref bool isUnderlineDim)
        {
            if (m_Dlg.textStrArray != null)
            {
                foreach (string str in m_Dlg.textStrArray)
                {
                    textList.Add(str);
                }
            }
            isUnderlineDim = !m_Dlg.ischeck;
            m_DrawingKit = new SpecialCharactorDrawingKit(m_Revit, m_Dlg.fontType);
        }

        /// <summary>
        /// Any exception from PickPoint, such as the user pressing Esc, becomes Cancelled and
        /// leaves point unchanged.
        /// </summary>
        private Autodesk.Revit.UI.Result SelectPoint(string statusPrompt, ref XYZ point)
        {
            try
            {
                point = m_Revit.Application.ActiveUIDocument.Selection.PickPoint(statusPrompt);
            }
            catch (System.Exception)
            {
                return Autodesk.Revit.UI.Result.Cancelled;
            }
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// Draws two temporary arrows from ptBase, one along each candidate direction. Each arrow
        /// is a shaft running from 500 mm to 1500 mm out, plus two 500 mm barbs at its tip turned
        /// ±150°. The user picks one of the six lines, its id decides which direction is returned,
        /// and all six are deleted on every exit path.
        /// </summary>
        private Autodesk.Revit.UI.Result SelectDirection(
            XYZ ptBase, XYZ dirFirst, XYZ dirSecond,
            string statusPrompt, ref XYZ selDirection )
        {
            Document doc = m_Revit.Application.ActiveUIDocument.Document;
            // Revit's internal length unit is feet, so millimetre sizes are converted; 500 mm is
            // about 1.64 ft.
            double lenMini = AssistFunc.mmToFeet(500);
            double lenMax = AssistFunc.mmToFeet(1500);
            List<Element> eleList = new List<Element>();
            XYZ ptRightFirstMini = ptBase + dirFirst * lenMini;
            XYZ ptRightFirstMax = ptBase + dirFirst * lenMax;
            Line lineRightFirst = Line.get_Bound(ptRightFirstMini, ptRightFirstMax);
            DetailCurve detailCurveRightFirst = doc.Create.NewDetailCurve(doc.ActiveView, lineRightFirst);
            eleList.Add(detailCurveRightFirst);
            // Turning dirFirst by 150° about Z makes the barb point back toward the base. For +X
            // this gives (cos150°, sin150°) ≈ (-0.866, 0.5).
            XYZ rotateRightFirst1 = RotateTo(dirFirst, Math.PI * 150 / 180, XYZ.BasisZ);
            Line lineRightFirst1 = Line.get_Bound(ptRightFirstMax, ptRightFirstMax + rotateRightFirst1 * lenMini);
            DetailCurve detailCurveRightFirst1 = doc.Create.NewDetailCurve(doc.ActiveView, lineRightFirst1);
            eleList.Add(detailCurveRightFirst1);
            XYZ rotateRightFirst2 = RotateTo(dirFirst, -Math.PI * 150 / 180, XYZ.BasisZ);
            Line lineRightFirst2 = Line.get_Bound(ptRightFirstMax, ptRightFirstMax + rotateRightFirst2 * lenMini);
            DetailCurve detailCurveRightFirst2 = doc.Create.NewDetailCurve(doc.ActiveView, lineRightFirst2);
            eleList.Add(detailCurveRightFirst2);

            XYZ ptRightSecondMini = ptBase + dirSecond * lenMini;
            XYZ ptRightSecondMax = ptBase + dirSecond * lenMax;
            Line lineRightSecond = Line.get_Bound(ptRightSecondMini, ptRightSecondMax);
            DetailCurve detailCurveRightSecond = doc.Create.NewDetailCurve(doc.ActiveView, lineRightSecond);
            eleList.Add(detailCurveRightSecond);
            XYZ rotateRightSecond1 = RotateTo(dirSecond, Math.PI * 150 / 180, XYZ.BasisZ);
            Line lineRightSecond1 = Line.get_Bound(ptRightSecondMax, ptRightSecondMax + rotateRightSecond1 * lenMini);
            DetailCurve detailCurveRightSecond1 = doc.Create.NewDetailCurve(doc.ActiveView, lineRightSecond1);
            eleList.Add(detailCurveRightSecond1);
            XYZ rotateRightSecond2 = RotateTo(dirSecond, -Math.PI * 150 / 180, XYZ.BasisZ);
            Line lineRightSecond2 = Line.get_Bound(ptRightSecondMax, ptRightSecondMax + rotateRightSecond2 * lenMini);
            DetailCurve detailCurveRightSecond2 = doc.Create.NewDetailCurve(doc.ActiveView, lineRightSecond2);
            eleList.Add(detailCurveRightSecond2);

            UIDocument uidoc = m_Revit.Application.ActiveUIDocument;
            Reference pickedRef = null;
            try
            {
                // The filter accepts any line-category element in the view, not only these arrows,
                // so the id checks below are needed.
                pickedRef = uidoc.Selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element,
                    new DetailCurveFilter(), statusPrompt);
            }
            catch (System.Exception)
            {
                doc.Delete(detailCurveRightFirst);
                doc.Delete(detailCurveRightSecond);
                doc.Delete(detailCurveRightFirst1);
                doc.Delete(detailCurveRightFirst2);
                doc.Delete(detailCurveRightSecond1);
                doc.Delete(detailCurveRightSecond2);
                return Autodesk.Revit.UI.Result.Cancelled;
            }
            Element reference = doc.GetElement(pickedRef);
            // A click on the shaft or on either barb counts as choosing that arrow's direction.
            if (reference.Id.IntegerValue == detailCurveRightFirst.Id.IntegerValue ||
                reference.Id.IntegerValue == detailCurveRightFirst1.Id.IntegerValue ||
                reference.Id.IntegerValue == detailCurveRightFirst2.Id.IntegerValue)
            {
                selDirection = dirFirst;
            }
            else if (reference.Id.IntegerValue == detailCurveRightSecond.Id.IntegerValue ||
                reference.Id.IntegerValue == detailCurveRightSecond1.Id.IntegerValue ||
                reference.Id.IntegerValue == detailCurveRightSecond2.Id.IntegerValue)
            {
                selDirection = dirSecond;
            }
            else
            {
                // The pick landed on some other line, so the arrows are removed and Failed is
                // returned; Create treats that as a cancel.
                doc.Delete(detailCurveRightFirst);
                doc.Delete(detailCurveRightSecond);
                doc.Delete(detailCurveRightFirst1);
                doc.Delete(detailCurveRightFirst2);
                doc.Delete(detailCurveRightSecond1);
                doc.Delete(detailCurveRightSecond2);
                return Result.Failed;
            }

            doc.Delete(detailCurveRightFirst);
            doc.Delete(detailCurveRightSecond);
            doc.Delete(detailCurveRightFirst1);
            doc.Delete(detailCurveRightFirst2);
            doc.Delete(detailCurveRightSecond1);
            doc.Delete(detailCurveRightSecond2); 
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// The curve is created in the document's active view, so it shows only in that view.
        /// </summary>
        private DetailCurve CreateDetailCurve(XYZ ptStart, XYZ ptEnd)
        {
            Document doc = m_Revit.Application.ActiveUIDocument.Document;
            Line line = Line.get_Bound(ptStart, ptEnd);
            return doc.Create.NewDetailCurve(doc.ActiveView, line);
        }

        /// <summary>
        /// Each row gets a rectangle one character-height tall, running from ptBase.X toward the
        /// chosen horizontal side. Its bottom edge and the side edge nearest the base are drawn,
        /// and the text is placed inside.
        /// </summary>
        private Autodesk.Revit.UI.Result DrawAnnotation_Underline(
            XYZ ptBase, 
            XYZ selHorizontalDirection, XYZ selVerticalDirection, 
            List<string> textList)
        {
            // All text sizes are multiplied by the view scale, so the annotation's model size
            // grows with a coarser scale.
            double scale = m_Revit.Application.ActiveUIDocument.ActiveView.Scale;
            // offsetX serves both as a per-character width unit and as the padding between the box
            // edge and the text.
            double offsetX = m_DrawingKit.TextHeigth * m_DrawingKit.TextWidthScale * scale / 2;
            double charHeigth = m_DrawingKit.TextHeigth * scale * m_DrawingKit.CharHeightCoefficient;
            for (int index = 0; index < textList.Count; ++index)
            {
                string text = textList[index];
                double xMin = ptBase.X;
                double xMax = ptBase.X;
                double yMin = ptBase.Y;
                double yMax = ptBase.Y;  
                if(selVerticalDirection.IsAlmostEqualTo(XYZ.BasisY))
                {
                    // Upward stacking puts the last row on ptBase and earlier rows above it. With
                    // 3 rows of height 1, the bottoms are at +2, +1 and 0.
                    yMin = yMin + (textList.Count - index - 1) * charHeigth ;
                }
                else
                {
                    // Downward stacking puts the first row just below ptBase. With height 1, the
                    // bottoms are at -1, -2 and -3.
                    yMin = yMin + (0 - index - 1) * charHeigth ;
                }
                yMax = yMin + charHeigth;
                // Width is the text's length in units times offsetX times CharWidthCoefficient. It
                // extends right for +X and left for -X, so rectangleMin.X never exceeds
                // rectangleMax.X.
                if (selHorizontalDirection.IsAlmostEqualTo(XYZ.BasisX))
                {
                    xMax = xMax + SpecialCharactorDrawingKit.GetLength(text) * offsetX * m_DrawingKit.CharWidthCoefficient;
                }
                else
                {
                    xMin = xMin - SpecialCharactorDrawingKit.GetLength(text) * offsetX * m_DrawingKit.CharWidthCoefficient;
                }
                XYZ rectangleMin = new XYZ(xMin, yMin, 0);
                XYZ rectangleMax = new XYZ(xMax, yMax, 0);
                // 绘制底部水平线及一侧竖直线
                m_AllElement.AddRange(DrawSingleRowAnnotationLeftBottomLine(rectangleMin, rectangleMax, selHorizontalDirection));
                // 绘制单行文字符
                m_AllElement.AddRange(DrawSingleRowAnnotation(text, rectangleMin, rectangleMax, offsetX, selHorizontalDirection));
            }
            // The set holds the leader from Create plus every row's lines and glyphs.
            if (m_AllElement.Count > 0)
            {
                ElementSet elementSet = new ElementSet();
                foreach (Element element in m_AllElement)
                {
                    elementSet.Insert(element);
                }
                RevitVersionFuncs.NewGroup(m_Revit.Application.ActiveUIDocument.Document, elementSet);
            }
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// Draws a vertical leader from ptBase spanning (Count-1) row heights, then for each row a
        /// 500 mm horizontal branch at that row's height. The text box sits beyond the branch's end
        /// and is centred vertically on the branch.
        /// </summary>
        private Autodesk.Revit.UI.Result DrawAnnotation_Lead(
            XYZ ptBase, 
            XYZ selHorizontalDirection, XYZ selVerticalDirection, 
            List<string> textList)
        {
            double scale = m_Revit.Application.ActiveUIDocument.ActiveView.Scale;
            double offsetX = m_DrawingKit.TextHeigth * m_DrawingKit.TextWidthScale * scale / 2;
            double charHeigth = m_DrawingKit.TextHeigth * scale * m_DrawingKit.CharHeightCoefficient;
            XYZ ptLeadEnd = null;
            if (selVerticalDirection.IsAlmostEqualTo(XYZ.BasisY))
            {
                ptLeadEnd = ptBase + new XYZ(0, (textList.Count - 1) * charHeigth, 0);
            }
            else
            {
                ptLeadEnd = ptBase - new XYZ(0, (textList.Count - 1) * charHeigth, 0);
            }
            // 绘制引出线
            if (!ptBase.IsAlmostEqualTo(ptLeadEnd))
            {
                m_AllElement.Add(CreateDetailCurve(ptBase, ptLeadEnd));
            }
            for (int index = 0; index < textList.Count; ++index)
            {
                string text = textList[index];
                // 绘制每行的水平引出线
                double yPos = ptBase.Y;
                if (selVerticalDirection.IsAlmostEqualTo(XYZ.BasisY))
                {
                    // Upward: the last row lies on ptBase.Y. Downward: the first row lies on
                    // ptBase.Y and the later rows step down one height each.
                    yPos = yPos + ( textList.Count - index - 1 ) * charHeigth;
                }
                else
                {
                    yPos = yPos - index * charHeigth;
                }
                double xPos1 = 0.0f;
                double length = AssistFunc.mmToFeet(500);
                double xPos2 = 0.0f;
                double xPos3 = 0.0f;
                // The box is centred on the branch, half a character height above and below it.
                double yMin = yPos - charHeigth / 2;
                double yMax = yPos + charHeigth / 2;
                // For +X the box spans xPos1 to xPos3, to the right of the branch end. For -X it
                // spans xPos2 to xPos1, to the left. Either way rectangleMin is the lower-left
                // corner. Unlike the underline style, the width here also includes TextWidthScale.
                if (selHorizontalDirection.IsAlmostEqualTo(XYZ.BasisX))
                {
                    xPos1 = ptBase.X + length;
                    xPos2 = xPos1;
                    xPos3 = xPos2 + SpecialCharactorDrawingKit.GetLength(text) * offsetX * m_DrawingKit.CharWidthCoefficient * m_DrawingKit.TextWidthScale;
                }
                else
                {
                    xPos1 = ptBase.X - length;
                    xPos3 = xPos1;
                    xPos2 = xPos3 - SpecialCharactorDrawingKit.GetLength(text) * offsetX * m_DrawingKit.CharWidthCoefficient * m_DrawingKit.TextWidthScale;
                }
                // The branch starts on the vertical leader at ptBase.X and ends where the text box
                // begins.
                m_AllElement.Add(CreateDetailCurve(new XYZ(ptBase.X, yPos, 0), new XYZ(xPos1, yPos, 0)));
                // 绘制标注文字单行
                XYZ rectangleMin = new XYZ(xPos2, yMin, 0);
                XYZ rectangleMax = new XYZ(xPos3, yMax, 0);
                m_AllElement.AddRange(DrawSingleRowAnnotation(text, rectangleMin, rectangleMax, offsetX, selHorizontalDirection));
            }
            if (m_AllElement.Count > 0)
            {
                ElementSet elementSet = new ElementSet();
                foreach (Element element in m_AllElement)
                {
                    elementSet.Insert(element);
                }
                RevitVersionFuncs.NewGroup(m_Revit.Application.ActiveUIDocument.Document, elementSet);
            }
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// Draws the rectangle's bottom edge plus the vertical edge on the base side: the min-X
        /// edge for +X and the max-X edge for -X. With min (0,0) and max (4,1) for +X, the lines
        /// are (0,0)-(4,0) and (0,0)-(0,1).
        /// </summary>
        private List<Element> DrawSingleRowAnnotationLeftBottomLine(XYZ rectangleMin, XYZ rectangleMax, XYZ selHorizontalDirection)
        {
            List<Element> elementList = new List<Element>();
            elementList.Add(CreateDetailCurve(
                rectangleMin,
                new XYZ(rectangleMax.X, rectangleMin.Y, 0)
                ));
            Document doc = m_Revit.Application.ActiveUIDocument.Document;
            if (selHorizontalDirection.IsAlmostEqualTo(XYZ.BasisX))
            {
                elementList.Add(CreateDetailCurve(
                    rectangleMin,
                    new XYZ(rectangleMin.X, rectangleMax.Y, 0)
                    ));
            }
            else
            {
                elementList.Add(CreateDetailCurve(
                    new XYZ(rectangleMax.X, rectangleMin.Y, 0),
                    rectangleMax
                    ));                
            }
            return elementList;
        }

        /// <summary>
        /// Anchors the row at the box's vertical middle, inset by offsetX from the edge nearest the
        /// base. It aligns left for +X and right for -X, so the text always runs away from the
        /// base. It returns whatever elements the kit creates for the row.
        /// </summary>
        private List<Element> DrawSingleRowAnnotation(
            string text,
            XYZ rectangleMin, XYZ rectangleMax,
            double offsetX, XYZ selHorizontalDirection)
        {
            List<Element> elements = new List<Element>();
            SpecialCharactorDrawingKit.TextHorizontalAlignment ha = SpecialCharactorDrawingKit.TextHorizontalAlignment.THA_LEFT;
            Document doc = m_Revit.Application.ActiveUIDocument.Document;
            if (selHorizontalDirection.IsAlmostEqualTo(XYZ.BasisX))
            {
                ha = SpecialCharactorDrawingKit.TextHorizontalAlignment.THA_LEFT;
                XYZ pt = rectangleMin + new XYZ(0, rectangleMax.Y - rectangleMin.Y, 0) / 2;
                pt = pt + new XYZ(offsetX, 0, 0);
                elements.AddRange(m_DrawingKit.DrawSingleRowCharactors(pt, text, ha, SpecialCharactorDrawingKit.TextVerticalAlignment.TVA_MIDDLE));
            }
            else
            {
                ha = SpecialCharactorDrawingKit.TextHorizontalAlignment.THA_RIGHT;
                XYZ pt = rectangleMax - new XYZ(0, rectangleMax.Y - rectangleMin.Y, 0) / 2;
                pt = pt - new XYZ(offsetX, 0, 0);
                elements.AddRange(m_DrawingKit.DrawSingleRowCharactors(pt, text, ha, SpecialCharactorDrawingKit.TextVerticalAlignment.TVA_MIDDLE));
            }
            return elements;
        }
        /// <summary>
        /// Deletes every element recorded so far; at the points Create calls it, that is only the
        /// leader.
        /// </summary>
        private void ClearElements()
        {
            Document doc = m_Revit.Application.ActiveUIDocument.Document;
            foreach (Element ele in m_AllElement)
            {
                doc.Delete(ele);
            }
        }

        /// <summary>
        /// The rotation axis passes through the origin, so the transform turns the vector about
        /// axis by angle and adds no offset.
        /// </summary>
        private XYZ RotateTo(XYZ vector, double angle, XYZ axis)
        {
            Transform rotate = Transform.get_Rotation(new XYZ(0, 0, 0), axis, angle);
            return TransformPoint(vector, rotate);
        }
        /// <summary>
        /// Applies the transform as a full affine map: each basis column is scaled by the matching
        /// coordinate and the origin is added. A 150° turn about Z sends (1,0,0) to its basisX,
        /// about (-0.866, 0.5, 0).
        /// </summary>
        private XYZ TransformPoint(XYZ point, Transform transform)
        {
            double x = point.X;
            double y = point.Y;
            double z = point.Z;

            XYZ basisX = transform.get_Basis(0);
            XYZ basisY = transform.get_Basis(1);
            XYZ basisZ = transform.get_Basis(2);
            XYZ origin = transform.Origin;

            double newX = (x * basisX.X) + (y * basisY.X) + (z * basisZ.X) + origin.X;//原始位置*变化的X、Y、Z
            double newY = (x * basisX.Y) + (y * basisY.Y) + (z * basisZ.Y) + origin.Y;
            double newZ = (x * basisX.Z) + (y * basisY.Z) + (z * basisZ.Z) + origin.Z;

            return new XYZ(newX, newY, newZ);
        }
    }

    /// <summary>
    /// 控制选择引出的方向时，仅允许选择详图线
    /// </summary>
    public class DetailCurveFilter : ISelectionFilter
    {
        /// <summary>
        /// Accepts only elements whose category is Lines; elements with no category or category id
        /// are refused.
        /// </summary>
        public bool AllowElement(Element elem)
        {
            if (null == elem.Category)
            {
                return false;
            }
            if (null == elem.Category.Id)
            {
                return false;
            }
            // 线
            if ((int)BuiltInCategory.OST_Lines == elem.Category.Id.IntegerValue)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rejects every reference, so element picks are decided by AllowElement alone.
        /// </summary>
        public bool AllowReference(Reference reference, XYZ pos)
        {
            return false;
        }
    }
}

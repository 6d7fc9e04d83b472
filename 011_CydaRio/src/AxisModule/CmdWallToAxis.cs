/*
 * Lets the user pick walls, takes each wall's curve and turns the curves into grids. Straight
 * curves are grouped greedily: the first pending line seeds a chain that absorbs every other line
 * Combine2Line can join to it, and the chain's final line becomes one grid. Each arc becomes its
 * own grid. Lines absorbed into a chain are dropped from the pending list, so they never seed or
 * join a second grid.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using CydaRio.Assist;
using CydaRio.WallModule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CydaRio.AxisModule
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdWallToAxis : global::Assist.HYCommandAuto
    {
        /// <summary>
        /// On success the result comes from the base HYExcute; cancelling the pick returns
        /// Cancelled, and any other exception returns Failed with its message.
        /// </summary>
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            WallFilter filter = new WallFilter();
            IList<Reference> ileRef;
            List<Curve> laWallCurve;

            try
            {
                // PickObjects throws OperationCanceledException when the user ends selection with
                // Esc, which the first catch turns into Cancelled.
                ileRef = m_uiDoc.Selection.PickObjects(ObjectType.Element, filter, "请选择墙体：");

                laWallCurve = new List<Curve>();

                foreach (Reference curRef in ileRef)
                {
                    Wall curWall = m_doc.GetElement(curRef) as Wall;
                    laWallCurve.Add(curWall.GetWallCurve());
                }

                CreateMode1(laWallCurve);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Cancelled;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }

           return base.HYExcute(cmdData, ref message, elements);
        }

        /// <summary>
        /// Curves that are neither Line nor Arc fall into neither list and get no grid.
        /// </summary>
        private void CreateMode1(List<Curve> arInput)
        {
            List<Line> laLine = new List<Line>();
            List<Arc> laArc = new List<Arc>();

            foreach (Curve curve in arInput)
            {
                Line l = curve as Line;
                if (l != null)
                {
                    laLine.Add(l);
                }
                Arc a = curve as Arc;
                if (a != null)
                {
                    laArc.Add(a);
                }
            }

            while (laLine.Count > 0)
            {
                List<Line> laOtherLine = new List<Line>();

                // Each pass removes at least the seed line from laLine, so the outer loop always
                // ends.
                Line curLine = laLine.First();

                laLine.Remove(curLine);
                // laOtherLine holds this seed's candidates; removing an entry from it leaves
                // laLine unchanged unless that line was merged.
                laOtherLine.AddRange(laLine);

                int iIndex = 0;

                while (laOtherLine.Count > 0)
                {
                    Line curOtherLine = laOtherLine.ElementAt(iIndex);

                    Line newLine = global::Assist.CurveAssistFunc.Combine2Line(m_uiApp, curLine, curOtherLine);

                    if (newLine != null)
                    {
                        // The merged line leaves both lists, so it is not tested again in this
                        // chain and cannot seed a later grid.
                        laOtherLine.Remove(curOtherLine);
                        laLine.Remove(curOtherLine);

                        curLine = newLine;

                        // The scan restarts because the longer line may now join lines rejected
                        // earlier. For example, with lines A, B and C where only A–C and C–B join,
                        // A–B fails, A–C gives AC, and the reset lets AC absorb B.
                        iIndex = 0;
                    }
                    else
                    {
                        iIndex++;
                    }

                    // The scan stops once it has passed every candidate without a merge, or when
                    // all candidates have been absorbed.
                    if (iIndex == laOtherLine.Count || laOtherLine.Count == 0)
                    {
                        break;
                    }
                }

                m_doc.Create.NewGrid(curLine);
            }

            foreach (Arc curArc in laArc)
            {
                // Arcs are never merged, so each selected arc yields exactly one grid.
                m_doc.Create.NewGrid(curArc);
            }
        }

        private void CreateMode2(List<Curve> arInput)
        {
            List<Curve> allCurve = new List<Curve>();
            allCurve.AddRange(arInput);

            CurveArray curveArray = new CurveArray();

            while (allCurve.Count > 0)
            {
                List<Curve> otherCurve = new List<Curve>();

                Curve curCurve = allCurve.First();

                allCurve.Remove(curCurve);
                otherCurve.AddRange(allCurve);

                int index = 0;

                while (otherCurve.Count > 0)
                {
                    Curve nextCurve = otherCurve.ElementAt(index);

                    Curve newCurve = global::Assist.CurveAssistFunc.Combine2Curve(m_uiApp, curCurve, nextCurve);

                    if (newCurve != null)
                    {
                        otherCurve.Remove(nextCurve);
                        allCurve.Remove(nextCurve);

                        curCurve = newCurve;

                        index = 0;
                    }
                    else
                    {
                        index++;
                    }

                    if (index == otherCurve.Count || otherCurve.Count == 0)
                    {
                        break;
                    }
                }

                curveArray.Append(curCurve);
            }

            m_doc.Create.NewGrids(curveArray);
        }
    }

    public enum DimType
    {
        Start,
        End,
        Both
    }

    /// <summary>
    /// Values are bit flags, so CHARTYPE_NUMERAL is 1|2|4 = 7 and CHARTYPE_ENGLISHCHAR is 8|16|32 =
    /// 56, letting one mask match any numeral or letter kind.
    /// </summary>
    public enum _tagCharType
    {
        CHARTYPE_OTHER = 0,			 //其它

        CHARTYPE_NUMERAL_MAIN = 1,	 //主要数字   
        CHARTYPE_NUMERAL_SECOND = 2,	 //主要数字第二匹配
        CHARTYPE_NUMERAL_REVERSE_SECOND = 4,	 //主要数字逆序第二匹配

        CHARTYPE_ENGLISHCHAR_MAIN = 8,	 //主要英文字母
        CHARTYPE_ENGLISHCHAR_SECOND = 16,		 //主要英文字母第二匹配
        CHARTYPE_ENGLISHCHAR_REVERSE_SECOND = 32, //主要英文字母逆序第二匹配

        CHARTYPE_NUMERAL = CHARTYPE_NUMERAL_MAIN | CHARTYPE_NUMERAL_SECOND | CHARTYPE_NUMERAL_REVERSE_SECOND,
        CHARTYPE_ENGLISHCHAR = CHARTYPE_ENGLISHCHAR_MAIN | CHARTYPE_ENGLISHCHAR_SECOND | CHARTYPE_ENGLISHCHAR_REVERSE_SECOND

    }
}

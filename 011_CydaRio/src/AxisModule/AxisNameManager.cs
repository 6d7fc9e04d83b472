/*
 * Renames Revit grid lines whose labels follow one scheme: plain numbers (1, 12), letter codes (A,
 * AA), and slash forms such as 1/A or 2/01. CharType parses each form into a type, a main code and
 * a second number. Adding, changing, removing and main/auxiliary conversion each upper-case and
 * parse their label, then collect the active view's grids of the same family (numeral or letter)
 * through GetAllAxis and GetGridInfosList. They sort those grids and find the target by label. The
 * operation rewrites the type and numbers held in the GridInfos entries, shifting neighbours so
 * the sequence stays continuous. ChangeGridName then writes every entry's new label back to the
 * document in two passes. GridSortInfos separately pairs an element with a sort value and can
 * rename a grid or every segment of a multi-segment grid.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CydaRio.AxisModule
{
    /// <summary>
    /// 存储轴线号和E线对应关系
    /// </summary>
    public class GridSortInfos
    {
        /// <summary>
        /// Only stored and returned through SortValue; nothing in this class uses it to order or
        /// rename anything.
        /// </summary>
        private double m_SortValue;
        private Element m_Grid;

        public double SortValue
        {
            set { m_SortValue = value; }
            get { return m_SortValue; }
        }

        public string Name()
        {
            return m_Grid.Name;
        }

        /// <summary>
        /// Renaming depends on the exact runtime type. A MultiSegmentGrid gets its Text set and
        /// then each member grid renamed to the same label, and a plain Grid is renamed directly.
        /// Any other element, including a subclass of either, is left unchanged. Member grids are
        /// resolved through doc.Document, so doc must belong to the model the grid is in.
        /// </summary>
        public void SetName(string name, UIDocument doc)
        {
            if (m_Grid.GetType() == typeof(MultiSegmentGrid))
            {
                MultiSegmentGrid multiGrid = m_Grid as MultiSegmentGrid;
                multiGrid.Text = name;

                ICollection<ElementId> ids = multiGrid.GetGridIds();

                foreach (ElementId id in ids)
                {
                    Element ele = global::Assist.RevitVersionFuncs.GetElement(doc.Document, id);
                    ele.Name = name;
                }
            }
            else if (m_Grid.GetType() == typeof(Grid))
            {
                m_Grid.Name = name;
            }
        }

        public GridSortInfos(double sortValue, Element grid)
        {
            m_SortValue = sortValue;
            m_Grid = grid;
        }
    }

    /// <summary>
    /// Holds only the command data. Every operation re-reads the grids from the active view, so no
    /// list survives between calls and each method sees the document as it is at that moment.
    /// </summary>
    public class AxisNameManager
    {
        private ExternalCommandData m_Revit;

        public AxisNameManager(ExternalCommandData cmdData)
        {
            m_Revit = cmdData;
        }

        //添加
        public void AddNewName(string name)
        {
            // Upper-casing comes first because CharType accepts only A–Z letters. The parsed codes
            // are then discarded, and only the type is used to choose the numeral or letter
            // family.
            name = name.ToUpper();

            int mainGenericCode = 0;
            int secondNumber = 0;
            _tagCharType charType = CharType(name, ref mainGenericCode, ref secondNumber);

            if (charType == _tagCharType.CHARTYPE_OTHER)
            {//若要加入的数据非法，则直接无动作
                return;
            }

            // Does nothing unless the label is already carried by a grid of that family; otherwise
            // AddOneNewAxisName frees that label.
            AddOneNewAxisName(name, charType);
        }

        //修改
        public void ChangeName(string oldName, string newName)
        {
            oldName = oldName.ToUpper();
            newName = newName.ToUpper();
            //去除非法数据
            int mainGenericCode = 0;
            int secondNumber = 0;
            _tagCharType charType = CharType(oldName, ref mainGenericCode, ref secondNumber);
            if (charType == _tagCharType.CHARTYPE_OTHER)
            {//若不存在该对象类型数据，则直接无动作
                return;
            }
            // The new label is not parsed or validated here; the private overload decides between
            // swapping two labels and renaming directly.
            ChangeName(oldName, newName, charType);
        }

        //删除
        public void RemoveName(string name)
        {
            name = name.ToUpper();
            //去除非法数据
            int mainGenericCode = 0;
            int secondNumber = 0;
            _tagCharType charType = CharType(name, ref mainGenericCode, ref secondNumber);
            if (charType == _tagCharType.CHARTYPE_OTHER)
            {//若不存在该对象类型数据，则直接无动作
                return;
            }

            // The grid carrying this label is not deleted; RemoveOneAxixName relabels it to the
            // end of the sequence.
            RemoveOneAxixName(name, charType);

        }

        //主附数转换函数
        public bool MainAuxiliaryConversion(string name, ref string message)
        {
            name = name.ToUpper();
            // Check if it is valid first.
            int mainGenericCode = 0;
            int secondNumber = 0;
            _tagCharType charType = CharType(name, ref mainGenericCode, ref secondNumber);
            if (charType == _tagCharType.CHARTYPE_OTHER)
            {
                message = "特殊符号轴线无法进行主附转换";
                return false;
            }

            // A label that parses but is not found among the active view's grids makes the
            // overload return false, with message left as passed in.
            return MainAuxiliaryConversion(name, charType, mainGenericCode, secondNumber, ref message);
        }

        /// <summary>
        /// Produces labels from startName onward by chaining GetNextGridInfos, without touching the
        /// document. The start is always included, so a count of 0 or less still yields one label.
        /// startName is not upper-cased, so a lower-case letter makes it unparseable and an empty
        /// list comes back.
        /// </summary>
        public List<string> CalculatSortedName(string startName, int count)
        {
            List<string> sortedNames = new List<string>();

            int mainGenericCode = 0;
            int secondNumber = 0;
            _tagCharType charType = CharType(startName, ref mainGenericCode, ref secondNumber);
            if (charType == _tagCharType.CHARTYPE_OTHER)
            {//若对象类型为空，则直接返回
                return sortedNames;
            }

            // The element is null here, so GridInfos.Name, used below, must derive each label from
            // the type and numbers alone.
            GridInfos gridInfos = new GridInfos(charType, mainGenericCode, secondNumber, null);

            List<GridInfos> sortedGridInfos = new List<GridInfos>();
            sortedGridInfos.Add(gridInfos);
            for (int i = 0; i < count - 1; i++)
            {
                GridInfos newGridInfos = sortedGridInfos[sortedGridInfos.Count - 1].GetNextGridInfos();
                sortedGridInfos.Add(newGridInfos);
            }

            foreach (GridInfos tempGridInfos in sortedGridInfos)
            {
                sortedNames.Add(tempGridInfos.Name());
            }

            return sortedNames;
        }


        /// <summary>
        /// Static check with no document access and no upper-casing, so "a" fails here even though
        /// AddNewName would accept it as "A". message is written only on failure.
        /// </summary>
        public static bool IsValidatingOfName(string name, ref string message)
        {
            int mainGenericCode = 0;
            int secondNumber = 0;
            _tagCharType charType = CharType(name, ref mainGenericCode, ref secondNumber);
            if (charType == _tagCharType.CHARTYPE_OTHER)
            {
                message = "轴号格式不符合，合法格式如下：A、AA、1、12、1/A、1/1";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Searches only the active view's grids and returns the first exact match, or null. The as
        /// Grid cast drops the MultiSegmentGrid entries that GetAllAxis returns, so only standalone
        /// grids can be found by name.
        /// </summary>
        public Grid FindNameGetGrid(string name)
        {
            Grid _grid = null;
            ICollection<Element> grids = GetAllAxis(m_Revit);
            foreach (Element gridTemp in grids)
            {
                Grid temp = gridTemp as Grid;
                if (temp != null && temp.Name.CompareTo(name) == 0)
                {
                    _grid = temp;
                    break;
                }
            }

            return _grid;
        }

        public bool FindName(string name)
        {
            if (FindNameGetGrid(name) != null)
                return true;

            return false;
        }

        /// <summary>
        /// Maps the fine type to its family and returns that family's active-view grids in
        /// GridInfoCompare order. The renumbering helpers shift positions in this list, so numeral
        /// and letter lines are never renumbered together.
        /// </summary>
        private List<GridInfos> GetSortSameKindGridInfosList(_tagCharType charType)
        {
            _tagCharType queryGridInfos = _tagCharType.CHARTYPE_OTHER;
            if (charType == _tagCharType.CHARTYPE_NUMERAL_MAIN || charType == _tagCharType.CHARTYPE_NUMERAL_SECOND
                || charType == _tagCharType.CHARTYPE_NUMERAL_REVERSE_SECOND)
            {
                queryGridInfos = _tagCharType.CHARTYPE_NUMERAL;
            }
            else if (charType == _tagCharType.CHARTYPE_ENGLISHCHAR_MAIN
                || charType == _tagCharType.CHARTYPE_ENGLISHCHAR_SECOND
                || charType == _tagCharType.CHARTYPE_ENGLISHCHAR_REVERSE_SECOND)
            {
                queryGridInfos = _tagCharType.CHARTYPE_ENGLISHCHAR;
            }

            // A grid is kept when its parsed type shares a bit with this family value.
            List<GridInfos> gridInfosList = GetGridInfosList(queryGridInfos);

            gridInfosList.Sort(GridInfos.GridInfoCompare);

            return gridInfosList;
        }

        /// <summary>
        /// Linear scan comparing each entry's Name with the label. findIndex receives the first
        /// match or -1, and the returned bool mirrors that.
        /// </summary>
        private bool FindGridInfos(string name, List<GridInfos> gridInfosList, ref int findIndex)
        {
            int i = 0;
            findIndex = -1;
            for (; i < gridInfosList.Count; i++)
            {
                GridInfos grid = gridInfosList[i];
                if (grid.Name().CompareTo(name) == 0)
                {
                    findIndex = i;
                    break;
                }
            }

            if (findIndex == -1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Dispatches on the parsed type. A main line becomes an auxiliary, and an ordinary
        /// auxiliary becomes a main. Anything else, meaning the reverse auxiliary forms such as
        /// 2/01, also becomes a main. The helpers change entries only in memory, and ChangeGridName
        /// writes all of them afterwards.
        /// </summary>
        private bool MainAuxiliaryConversion(string name, _tagCharType charType, int mainGenericCode, int secondNumber, ref string messgae)
        {
            List<GridInfos> gridInfosList = GetSortSameKindGridInfosList(charType);
            int findIndex = -1;
            if (!FindGridInfos(name, gridInfosList, ref findIndex))
            {
                return false;
            }

            if (charType == _tagCharType.CHARTYPE_NUMERAL_MAIN || charType == _tagCharType.CHARTYPE_ENGLISHCHAR_MAIN)
            {
                MainToSecond(charType, findIndex, ref gridInfosList);
            }
            else if (charType == _tagCharType.CHARTYPE_NUMERAL_SECOND || charType == _tagCharType.CHARTYPE_ENGLISHCHAR_SECOND)
            {
                SecondToMain(charType, findIndex, ref gridInfosList);
            }
            else
            {
                ReverseSecondToMain(charType, findIndex, ref gridInfosList);
            }

            ChangeGridName(gridInfosList);

            return true;
        }

        /// <summary>
        /// Opens a gap at the label. From the found index on, each entry takes the label of the
        /// entry after it, and the last entry steps one further. Example: with labels 1, 2, 3,
        /// adding 2 leaves the grids as 1, 3, 4, so label 2 is free.
        /// </summary>
        private void AddOneNewAxisName(string name, _tagCharType charType)
        {
            List<GridInfos> gridInfosList = GetSortSameKindGridInfosList(charType);
            int findIndex = -1;
            if (!FindGridInfos(name, gridInfosList, ref findIndex))
            {
                return;
            }

            // Walking forward is required: each entry copies its successor before that successor
            // is overwritten in the next iteration.
            for (int i = findIndex; i < gridInfosList.Count; i++)
            {
                GridInfos grid = gridInfosList[i];
                //等于最后一个，那么就加1
                if (i == gridInfosList.Count - 1)
                {
                    // An IsMain last entry moves to the next main code; an auxiliary instead moves
                    // to the next second number under the same main.
                    if (grid.IsMain)
                    {
                        grid.MainGenericCode = CharStringAndGenericCodeConvert.GeneticCodeAddition(grid.MainGenericCode, 1);
                    }
                    else
                    {
                        grid.SecondNumber = grid.SecondNumber + 1;
                    }
                }
                else
                {//不等于最后一个
                    GridInfos nextGrid = gridInfosList[i + 1];
                    grid.Set(nextGrid.TheGridType, nextGrid.MainGenericCode, nextGrid.SecondNumber);
                }
            }

            ChangeGridName(gridInfosList);
        }

        /// <summary>
        /// When both labels exist in the family, the two entries exchange type and numbers and then
        /// all labels are rewritten. Example: renaming 1 to 3 among 1, 2, 3 leaves the grids
        /// labelled 3, 2, 1.
        /// </summary>
        private void ChangeName(string oldName, string newName, _tagCharType charType)
        {
            List<GridInfos> gridInfosList = GetSortSameKindGridInfosList(charType);
            int oldFindIndex = -1;
            if (!FindGridInfos(oldName, gridInfosList, ref oldFindIndex))
            {
                return;
            }

            int newFindIndex = -1;
            // When the new label is not taken among lines of the same kind, including when it is
            // of the other kind, the old line is renamed directly and nothing is renumbered,
            // unless another grid in the document already has that name.
            if (!FindGridInfos(newName, gridInfosList, ref newFindIndex))
            {
                if (IsGridNameInDocument(newName))
                {
                    return;
                }
                gridInfosList[oldFindIndex].SetName(newName, m_Revit.Application.ActiveUIDocument.Document);
                return;
            }

            // Renaming a label to itself changes nothing.
            if (oldFindIndex == newFindIndex)
            {
                return;
            }

            GridInfos oldGridInfos = gridInfosList[oldFindIndex];
            GridInfos newGridInfos = gridInfosList[newFindIndex];
            // The new entry's values are saved first because the next Set overwrites them.
            _tagCharType charTypeTemp = newGridInfos.TheGridType;
            int mainGenericCodeTemp = newGridInfos.MainGenericCode;
            int secondNumberTemp = newGridInfos.SecondNumber;

            newGridInfos.Set(oldGridInfos.TheGridType, oldGridInfos.MainGenericCode, oldGridInfos.SecondNumber);

            oldGridInfos.Set(charTypeTemp, mainGenericCodeTemp, secondNumberTemp);

            ChangeGridName(gridInfosList);
        }

        /// <summary>
        /// Checks every Grid in the whole document, not just the active view, so a name held by a
        /// grid hidden from the view still blocks the direct rename.
        /// </summary>
        private bool IsGridNameInDocument(string name)
        {
            FilteredElementCollector collector = new FilteredElementCollector(m_Revit.Application.ActiveUIDocument.Document);
            foreach (Element ele in collector.OfClass(typeof(Grid)).ToElements())
            {
                if (ele.Name.CompareTo(name) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Moves the removed label to the end of the sequence. The last entry's label is saved, and
        /// entries from the end back to the found index each take their predecessor's label. The
        /// found entry then takes the saved last label. Example: 1, 2, 3, 4 with 2 removed gives 1,
        /// 4, 2, 3, so the later grids close the gap and the grid that had 2 now carries 4.
        /// </summary>
        private void RemoveOneAxixName(string name, _tagCharType charType)
        {
            List<GridInfos> gridInfosList = GetSortSameKindGridInfosList(charType);
            int findIndex = -1;
            if (!FindGridInfos(name, gridInfosList, ref findIndex))
            {
                return;
            }

            _tagCharType charTypeTemp = gridInfosList[gridInfosList.Count - 1].TheGridType;
            int mainGenericCodeTemp = gridInfosList[gridInfosList.Count - 1].MainGenericCode;
            int secondNumberTemp = gridInfosList[gridInfosList.Count - 1].SecondNumber;
            // Walking backward matters: each entry copies its predecessor before that predecessor
            // is overwritten.
            for (int i = gridInfosList.Count - 1; i >= findIndex; i--)
            {
                GridInfos grid = gridInfosList[i];
                if (i == findIndex)
                {
                    grid.Set(charTypeTemp, mainGenericCodeTemp, secondNumberTemp);
                    continue;
                }

                GridInfos preGrid = gridInfosList[i - 1];
                grid.Set(preGrid.TheGridType, preGrid.MainGenericCode, preGrid.SecondNumber);
            }

            ChangeGridName(gridInfosList);
        }

        /// <summary>
        /// Turns a main line into an auxiliary and renumbers around it. Main code 1 has no earlier
        /// main to attach to, so it becomes a reverse auxiliary with second number 1. Any other
        /// main line becomes the next auxiliary of the previous main.
        /// </summary>
        private void MainToSecond(_tagCharType charType, int currentIndex, ref List<GridInfos> gridInfosList)
        {
            GridInfos gridInfos = gridInfosList[currentIndex];
            //1
            if (gridInfos.MainGenericCode == 1)
            {
                gridInfos.SecondNumber = 1;
                gridInfos.TheGridType = MainAuxiliaryConversionWithType(gridInfos.TheGridType, true);
                 //修改前面的
                for (int i = 0; i < currentIndex; i++)
                {
                    gridInfosList[i].SecondNumber = gridInfosList[i].SecondNumber + 1;
                }

                // Counts the consecutive following entries with main code 1, which are this line's
                // auxiliaries.
                int nextSubsectedCount = GetNextSameMainNumberGridInfosCount(currentIndex, gridInfosList);
                if (nextSubsectedCount > 0)
                {
                    for (int i = currentIndex + 1; i <= currentIndex + nextSubsectedCount; i++)
                    {
                        if (i == currentIndex + 1)
                        {
                            // The first auxiliary takes over as main 1, and the rest lower their
                            // second number by one so their numbering restarts at 1.
                            gridInfosList[i].TheGridType = MainAuxiliaryConversionWithType(gridInfosList[i].TheGridType, false);
                        }
                        else
                        {
                            gridInfosList[i].SecondNumber -= 1;
                        }
                    }
                }
                else
                {
                    for (int i = currentIndex + 1; i < gridInfosList.Count; i++)
                    {
                        gridInfosList[i].MainGenericCode = CharStringAndGenericCodeConvert.GeneticCodeSubtraction(
                            gridInfosList[i].MainGenericCode, 1);
                    }
                }
            }
            else
            {//!1
                // Auxiliaries are counted before the main code changes, because afterwards they
                // would no longer share it.
                int mainEqualsNumber = GetNextSameMainNumberGridInfosCount(currentIndex, gridInfosList);
                gridInfos.MainGenericCode = CharStringAndGenericCodeConvert.GeneticCodeSubtraction(
                    gridInfos.MainGenericCode, 1);
                gridInfos.TheGridType = MainAuxiliaryConversionWithType(gridInfos.TheGridType, false);

                // This runs after the decrement, so it counts the earlier entries under the
                // previous main, reverse ones skipped; the line becomes the next auxiliary after
                // them. Example: converting 2 in 1, 1/1, 2, 1/2, 3 gives 1, 1/1, 2/1, 3/1, 2.
                int nextIndex = GetPreviousSameMainNumberGridInfosCount(currentIndex, gridInfosList);
                gridInfos.SecondNumber = nextIndex;

                if (mainEqualsNumber > 0)
                {//若同数字刚好存在，则执行这里
                    for (int i = currentIndex + 1; i <= currentIndex + mainEqualsNumber; i++)
                    {
                        // Former auxiliaries of this line join the previous main, numbered on from
                        // the converted line.
                        gridInfosList[i].SecondNumber = (++nextIndex);
                        gridInfosList[i].MainGenericCode = CharStringAndGenericCodeConvert.GeneticCodeSubtraction(
                            gridInfosList[i].MainGenericCode, 1);
                    }
                    for (int i = currentIndex + mainEqualsNumber + 1; i < gridInfosList.Count; i++)
                    {
                        gridInfosList[i].MainGenericCode = CharStringAndGenericCodeConvert.GeneticCodeSubtraction(
                            gridInfosList[i].MainGenericCode, 1);
                    }
                }
                else
                {
                    for (int i = currentIndex + 1; i < gridInfosList.Count; i++)
                    {
                        gridInfosList[i].MainGenericCode = CharStringAndGenericCodeConvert.GeneticCodeSubtraction(
                            gridInfosList[i].MainGenericCode, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Promotes an auxiliary to a main one above its current main. Following auxiliaries that
        /// share its main code become its own auxiliaries numbered from 1, and every entry further
        /// on moves up one main code. Example: converting 1/1 in 1, 1/1, 2/1, 2 gives 1, 2, 1/2, 3.
        /// </summary>
        private void SecondToMain(_tagCharType charType, int currentIndex, ref List<GridInfos> gridInfosList)
        {
            GridInfos gridInfos = gridInfosList[currentIndex];
            int nextIndex = GetNextSameMainNumberGridInfosCount(currentIndex, gridInfosList);
            if (nextIndex > 0)
            {
                int equals = 1;
                for (int i = currentIndex + 1; i <= currentIndex + nextIndex; i++)
                {
                    gridInfosList[i].SecondNumber = (equals);
                    gridInfosList[i].MainGenericCode
                        = CharStringAndGenericCodeConvert.GeneticCodeAddition(gridInfosList[i].MainGenericCode, 1);

                    equals++;
                }
                for (int i = currentIndex + nextIndex + 1; i < gridInfosList.Count; i++)
                {
                    gridInfosList[i].MainGenericCode
                        = CharStringAndGenericCodeConvert.GeneticCodeAddition(gridInfosList[i].MainGenericCode, 1);
                }
            }
            else
            {
                for (int i = currentIndex + 1; i < gridInfosList.Count; i++)
                {
                    gridInfosList[i].MainGenericCode = CharStringAndGenericCodeConvert.GeneticCodeAddition(
                        gridInfosList[i].MainGenericCode, 1);
                }
            }

            gridInfos.MainGenericCode = CharStringAndGenericCodeConvert.GeneticCodeAddition(gridInfos.MainGenericCode, 1);
            gridInfos.TheGridType = MainAuxiliaryConversionWithType(gridInfos.TheGridType, false);
        }

        /// <summary>
        /// Promotes a reverse auxiliary (the n/01 or n/0A forms) to a main with main code 1.
        /// Earlier entries are renumbered 1, 2, and so on, counting backward from the nearest. The
        /// entries after it that share its main code, including the old main, become its
        /// auxiliaries numbered from 1. Example: converting 1/01 in 2/01, 1/01, 1, 1/1, 2 gives
        /// 1/01, 1, 1/1, 2/1, 2.
        /// </summary>
        private void ReverseSecondToMain(_tagCharType charType, int currentIndex, ref List<GridInfos> gridInfosList)
        {
            GridInfos gridInfos = gridInfosList[currentIndex];
            int sequence = currentIndex - 1;
            int equals = 1;
            while (sequence >= 0)
            {
                gridInfosList[sequence].SecondNumber = (equals);

                --sequence;
                equals++;
            }

            int next = GetNextSameMainNumberGridInfosCount(currentIndex, gridInfosList);
            if (next > 0)
            {
                // Followers become ordinary auxiliaries; the numeral type is the default unless
                // this line is a letter reverse auxiliary.
                _tagCharType type = _tagCharType.CHARTYPE_NUMERAL_SECOND;
                if (gridInfos.TheGridType == _tagCharType.CHARTYPE_ENGLISHCHAR_REVERSE_SECOND)
                    type = _tagCharType.CHARTYPE_ENGLISHCHAR_SECOND;

                equals = 1;
                for (int i = currentIndex + 1; i <= currentIndex + next; i++)
                {
                    gridInfosList[i].SecondNumber = (equals);
                    gridInfosList[i].TheGridType = type;

                    equals++;
                }
            }

            gridInfos.MainGenericCode = 1;
            gridInfos.TheGridType = MainAuxiliaryConversionWithType(gridInfos.TheGridType, false);
        }

        //修改轴网名称
        private void ChangeGridName(List<GridInfos> gridInfosList)
        {
            // Renames in two passes: first every entry to "temp" plus its index, then to the label
            // its type and numbers now give. The first pass frees all the final labels, so a swap
            // such as 1 and 3 never gives one grid a name another grid in the list still holds.
            Document doc = m_Revit.Application.ActiveUIDocument.Document;
            for (int i = 0; i < gridInfosList.Count; i++)
            {
                GridInfos tempGridInfos = gridInfosList[i];
                string tempName = "temp" + i.ToString();
                tempGridInfos.SetName(tempName, doc);
            }

            foreach (GridInfos tempGridInfos in gridInfosList)
            {
                tempGridInfos.SetName(tempGridInfos.Name(), doc);
            }
        }

        /// <summary>
        /// Walks backward and counts entries whose main code equals the current entry's, skipping
        /// reverse auxiliaries and stopping at the first other main code. The current code is read
        /// at call time, so a caller that changed it first gets the count for the new code.
        /// </summary>
        private int GetPreviousSameMainNumberGridInfosCount(int currentIndex, List<GridInfos> gridInfosList)
        {
            GridInfos gridInfos = gridInfosList[currentIndex];
            int equalsTime = 0;    //同数字个数统计
            for (int i = currentIndex - 1; i >= 0; i--)
            {
                if (gridInfosList[i].TheGridType == _tagCharType.CHARTYPE_NUMERAL_REVERSE_SECOND
                    || gridInfosList[i].TheGridType == _tagCharType.CHARTYPE_ENGLISHCHAR_REVERSE_SECOND)
                {
                    continue;
                }

                if (gridInfosList[i].MainGenericCode != gridInfos.MainGenericCode)
                {
                    break;
                }

                equalsTime++;
            }

            return equalsTime;
        }

        /// <summary>
        /// Counts the entries right after currentIndex that share its main code, stopping at the
        /// first mismatch; the last entry gives 0. Unlike the backward count, it does not skip
        /// reverse auxiliaries.
        /// </summary>
        private int GetNextSameMainNumberGridInfosCount(int currentIndex, List<GridInfos> gridInfosList)
        {
            GridInfos gridInfos = gridInfosList[currentIndex];
           
            int equalsTime = 0;    //同数字个数统计
            for (int i = currentIndex + 1; i < gridInfosList.Count; i++)
            {
                if (gridInfosList[i].MainGenericCode != gridInfos.MainGenericCode)
                {
                    break;
                }

                equalsTime++;
            }

            return equalsTime;
        }

        /// <summary>
        /// toReverse matters only for main types, where it chooses a reverse auxiliary over an
        /// ordinary one. Both auxiliary kinds map back to main. Any other value, including
        /// CHARTYPE_OTHER, reaches the final branch and yields CHARTYPE_NUMERAL_MAIN.
        /// </summary>
        private _tagCharType MainAuxiliaryConversionWithType(_tagCharType charType, bool toReverse)
        {
            _tagCharType charTypeTemp = _tagCharType.CHARTYPE_OTHER;

            if (charType == _tagCharType.CHARTYPE_ENGLISHCHAR_MAIN)
            {
                if (toReverse)
                {
                    charTypeTemp = _tagCharType.CHARTYPE_ENGLISHCHAR_REVERSE_SECOND;
                }
                else
                {
                    charTypeTemp = _tagCharType.CHARTYPE_ENGLISHCHAR_SECOND;
                }
            }
            else if (charType == _tagCharType.CHARTYPE_ENGLISHCHAR_SECOND)
            {
                charTypeTemp = _tagCharType.CHARTYPE_ENGLISHCHAR_MAIN;
            }
            else if (charType == _tagCharType.CHARTYPE_ENGLISHCHAR_REVERSE_SECOND)
            {
                charTypeTemp = _tagCharType.CHARTYPE_ENGLISHCHAR_MAIN;
            }
            else if (charType == _tagCharType.CHARTYPE_NUMERAL_MAIN)
            {
                if (toReverse)
                {
                    charTypeTemp = _tagCharType.CHARTYPE_NUMERAL_REVERSE_SECOND;
                }
                else
                {
                    charTypeTemp = _tagCharType.CHARTYPE_NUMERAL_SECOND;
                }
            }
            else if (charType == _tagCharType.CHARTYPE_NUMERAL_SECOND)
            {
                charTypeTemp = _tagCharType.CHARTYPE_NUMERAL_MAIN;
            }
            else
            {//charType == _tagCharType.CHARTYPE_NUMERAL_REVERSE_SECOND
                charTypeTemp = _tagCharType.CHARTYPE_NUMERAL_MAIN;
            }

            return charTypeTemp;
        }
      

        //获取满足与currentCharType的数据
        private List<GridInfos> GetGridInfosList(_tagCharType currentCharType)
        {
            // Parses each active-view grid name as stored, without upper-casing, and returns the
            // matches unsorted; GetSortSameKindGridInfosList orders them.
            List<GridInfos> gridInfosList = new List<GridInfos>();

            ICollection<Element> grids = GetAllAxis(m_Revit);
            foreach (Element grid in grids)
            {
                string name = grid.Name;
                int mainGenericCode = 0;
                int secondNumber = 0;

                _tagCharType charType = CharType(name, ref mainGenericCode, ref secondNumber);
                if ((charType & currentCharType) == 0)
                {
                    continue;
                }

                GridInfos gridInfos = new GridInfos(
                    charType,
                    mainGenericCode,
                    secondNumber,
                    grid);

                gridInfosList.Add(gridInfos);
            }

            return gridInfosList;
        }

        /// <summary>
        /// With a slash, the part before it must parse as a plain number and becomes the second
        /// number, while the part after supplies the main. "01" or "0A" make a reverse auxiliary,
        /// so 2/01 gives main 1, second 2. A number or letter code after the slash makes an
        /// ordinary auxiliary, so 1/A gives A's code as main, second 1. Otherwise characters must
        /// be all A–Z or all 0–9. A mix, any other character, or a slash form that failed yields
        /// CHARTYPE_OTHER.
        /// </summary>
        private static _tagCharType CharType(string strChar, ref int mainGenericCode, ref int secondNumber)
        {
            _tagCharType charType = _tagCharType.CHARTYPE_OTHER;

            //分数的情况
            int pIndex = strChar.IndexOf("/");
            if (pIndex != -1)
            {
                string firstStr = strChar.Substring(0, pIndex);
                // 只能是数字
                int mainGenericCode1 = 0;
                int secondNumber1 = 0;
                if (CharType(firstStr,ref mainGenericCode1,ref secondNumber1) == _tagCharType.CHARTYPE_NUMERAL_MAIN)
                {
                    string lastStr = strChar.Substring(pIndex + 1, strChar.Length - pIndex - 1);

                    //1
                    if (lastStr.CompareTo("01") == 0)
                    {
                        mainGenericCode = 1;
                        secondNumber = mainGenericCode1;
                        return _tagCharType.CHARTYPE_NUMERAL_REVERSE_SECOND;
                    }

                    if (lastStr.CompareTo("0A") == 0)
                    {
                        mainGenericCode = CharStringAndGenericCodeConvert.EnglishToGenericCode("A");
                        secondNumber = mainGenericCode1;
                        return _tagCharType.CHARTYPE_ENGLISHCHAR_REVERSE_SECOND;
                    }

                    int mainGenericCode2 = 0;
                    int secondNumber2 = 0;
                    _tagCharType secondCharType = CharType(lastStr, ref mainGenericCode2, ref secondNumber2);
                    if (secondCharType == _tagCharType.CHARTYPE_NUMERAL_MAIN)
                    {
                        mainGenericCode = mainGenericCode2;
                        secondNumber = mainGenericCode1;
                        return _tagCharType.CHARTYPE_NUMERAL_SECOND;
                    }

                    if (secondCharType == _tagCharType.CHARTYPE_ENGLISHCHAR_MAIN)
                    {
                        mainGenericCode = mainGenericCode2;
                        secondNumber = mainGenericCode1;
                        return _tagCharType.CHARTYPE_ENGLISHCHAR_SECOND;
                    }
                }
            }

            //单个字符的情况,可能是数字，如：2，也可能是字母，如：A，还有可能是其它非法字符
            for (int i = 0; i < strChar.Length; i++)
            {
                string ch = new string(strChar[i], 1);
                int intTemp = CharAndNumberConvert.Chr2AscII(ch);

                _tagCharType charTemp = _tagCharType.CHARTYPE_OTHER;
                if (intTemp >= 'A' && intTemp <= 'Z')
                {
                    charTemp = _tagCharType.CHARTYPE_ENGLISHCHAR_MAIN;
                }
                else if (intTemp >= '0' && intTemp <= '9')
                {
                    charTemp = _tagCharType.CHARTYPE_NUMERAL_MAIN;
                }
                else
                {//既不是数字，也不是字母，则肯定为非法值
                    return _tagCharType.CHARTYPE_OTHER;
                }

                if (i == 0)
                {
                    charType = charTemp;
                }
                else if (charType != charTemp)
                {//既有字母又有数字，为非法值
                    mainGenericCode = 0;
                    secondNumber = 0;
                    return _tagCharType.CHARTYPE_OTHER;
                }
            }

            if (charType == _tagCharType.CHARTYPE_NUMERAL_MAIN)
            {
                // Digits become their integer value, so "01" and "1" give the same code. A digit
                // string beyond the int range makes Convert.ToInt32 throw OverflowException.
                mainGenericCode = Convert.ToInt32(strChar);
            }
            else
            {
                mainGenericCode = CharStringAndGenericCodeConvert.EnglishToGenericCode(strChar);
            }

            secondNumber = 0;

            return charType;
        }


        /// <summary>
        /// Returns the active view's MultiSegmentGrid elements plus every standalone Grid in that
        /// view that is not one of their segments, so a multi-segment grid appears once, as a
        /// single element. Grids outside the active view are not returned.
        /// </summary>
        public static ICollection<Element> GetAllAxis(ExternalCommandData mRevit)
        {
            ICollection<Element> grids = null;
            FilteredElementCollector multiCollector
                = new FilteredElementCollector(mRevit.Application.ActiveUIDocument.Document, mRevit.Application.ActiveUIDocument.ActiveView.Id);
            grids = multiCollector.OfClass(typeof(MultiSegmentGrid)).ToElements();

            List<ElementId> ids = new List<ElementId>();
            foreach (Element multiGridTemp in grids)
            {
                MultiSegmentGrid multiGrid = multiGridTemp as MultiSegmentGrid;
                if (multiGrid != null)
                {
                    ICollection<ElementId> idCollection = multiGrid.GetGridIds();
                    foreach (ElementId id in idCollection)
                    {
                        ids.Add(id);
                    }
                }
            }

            FilteredElementCollector collector = new FilteredElementCollector(mRevit.Application.ActiveUIDocument.Document, mRevit.Application.ActiveUIDocument.ActiveView.Id);
            ICollection<Element> ssgGrids = collector.OfClass(typeof(Grid)).ToElements();
            foreach (Element ele in ssgGrids)
            {
                // Linear search of the collected segment ids for each Grid; a match means the grid
                // is already represented by its multi-segment grid.
                int index = ids.FindIndex(s => { return (s.Compare(ele.Id) == 0); });
                if (index < 0)
                {
                    grids.Add(ele);
                }
            }

            return grids;
        }
    }
}

using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace CydaRio.AxisModule
{
    /// <summary>
    /// 轴号信息: a grid with its label split into kind, main code and auxiliary number. A main label
    /// is its code ("3", "C"); an auxiliary is "second/main" ("1/3", "1/C"); a reverse auxiliary,
    /// before the first main label, is "second/01" or "second/0A".
    /// </summary>
    public class GridInfos
    {
        private _tagCharType m_GridType;
        private int m_MainGenericCode;
        private int m_SecondNumber;
        private Element m_Grid;

        public GridInfos(_tagCharType gridType, int mainGenericCode, int secondNumber, Element grid)
        {
            Set(gridType, mainGenericCode, secondNumber);
            m_Grid = grid;
        }

        public _tagCharType TheGridType
        {
            get { return m_GridType; }
            set { m_GridType = value; }
        }

        public int MainGenericCode
        {
            get { return m_MainGenericCode; }
            set { m_MainGenericCode = value; }
        }

        public int SecondNumber
        {
            get { return m_SecondNumber; }
            set { m_SecondNumber = value; }
        }

        public bool IsMain
        {
            get { return m_GridType == _tagCharType.CHARTYPE_NUMERAL_MAIN || m_GridType == _tagCharType.CHARTYPE_ENGLISHCHAR_MAIN; }
        }

        private bool IsNumeral
        {
            get { return (m_GridType & _tagCharType.CHARTYPE_NUMERAL) != 0; }
        }

        private bool IsReverse
        {
            get { return m_GridType == _tagCharType.CHARTYPE_NUMERAL_REVERSE_SECOND || m_GridType == _tagCharType.CHARTYPE_ENGLISHCHAR_REVERSE_SECOND; }
        }

        public void Set(_tagCharType gridType, int mainGenericCode, int secondNumber)
        {
            m_GridType = gridType;
            m_MainGenericCode = mainGenericCode;
            m_SecondNumber = secondNumber;
        }

        /// <summary>
        /// The label built from the kind and codes.
        /// </summary>
        public string Name()
        {
            string main = IsNumeral ? m_MainGenericCode.ToString() : CharStringAndGenericCodeConvert.GenericCodeToEnglish(m_MainGenericCode);
            if (IsMain)
            {
                return main;
            }
            return m_SecondNumber.ToString() + (IsReverse ? "/0" : "/") + main;
        }

        /// <summary>
        /// Renames the grid (a multi-segment grid: its text and every segment).
        /// </summary>
        public void SetName(string name, Document doc)
        {
            MultiSegmentGrid multiGrid = m_Grid as MultiSegmentGrid;
            if (multiGrid != null)
            {
                multiGrid.Text = name;
                foreach (ElementId id in multiGrid.GetGridIds())
                {
                    global::Assist.RevitVersionFuncs.GetElement(doc, id).Name = name;
                }
            }
            else if (m_Grid != null)
            {
                m_Grid.Name = name;
            }
        }

        /// <summary>
        /// The label that follows in the order of the axes: the next main code, the next auxiliary
        /// number, and for reverse auxiliaries the one nearer the first main label, then that label.
        /// </summary>
        public GridInfos GetNextGridInfos()
        {
            if (IsMain)
            {
                return new GridInfos(m_GridType, CharStringAndGenericCodeConvert.GeneticCodeAddition(m_MainGenericCode, 1), 0, null);
            }
            if (!IsReverse)
            {
                return new GridInfos(m_GridType, m_MainGenericCode, m_SecondNumber + 1, null);
            }
            if (m_SecondNumber > 1)
            {
                return new GridInfos(m_GridType, m_MainGenericCode, m_SecondNumber - 1, null);
            }
            _tagCharType mainType = IsNumeral ? _tagCharType.CHARTYPE_NUMERAL_MAIN : _tagCharType.CHARTYPE_ENGLISHCHAR_MAIN;
            return new GridInfos(mainType, m_MainGenericCode, 0, null);
        }

        /// <summary>
        /// Order of the axes: by main code; under one main code the reverse auxiliaries first
        /// (highest number first), then the main label, then its auxiliaries by number.
        /// </summary>
        public static int GridInfoCompare(GridInfos first, GridInfos second)
        {
            int result = first.m_MainGenericCode.CompareTo(second.m_MainGenericCode);
            if (result != 0)
            {
                return result;
            }
            return first.Rank().CompareTo(second.Rank());
        }

        private int Rank()
        {
            if (IsMain)
            {
                return 0;
            }
            return IsReverse ? -m_SecondNumber : m_SecondNumber;
        }
    }
}

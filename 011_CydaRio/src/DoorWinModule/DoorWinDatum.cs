/*
 * Holds the settings for placing doors and windows: the insert mode, the chosen family symbol, the
 * buttress width, the number of equal divisions and the row spacing. The constructor and InitDatum
 * set the same defaults, and ConvertUnit rescales the two lengths in place between millimetres and
 * feet.
 */
using System.Windows;
using Autodesk.Revit.DB;
using SolneRio.DataManager;

namespace CydaRio.DoorWinModule
{
    internal class DoorWinDatum
    {
        /// <summary>
        /// 插入放置方式
        /// </summary>
        public InsertType m_nInsertType;

        /// <summary>
        /// 选择门窗族文件
        /// </summary>
        public DbFamilySymbol m_symbol;

        /// <summary>
        /// 窗墩宽度
        /// </summary>
        public double m_dButtressWidth;

        /// <summary>
        /// 等分份数
        /// </summary>
        public int m_nEqualNum;

        /// <summary>
        /// 成排布置间距
        /// </summary>
        public double m_dOrderDist;

        public DoorWinDatum()
        {
            m_nInsertType = InsertType.eByPickPoint;

            m_symbol = null;

            // The lengths start as millimetre values, 300 and 1000; ConvertUnit(true) turns them
            // into feet.
            m_dButtressWidth = 300;
            m_nEqualNum = 3;
            m_dOrderDist = 1000;
        }

        /// <summary>
        /// 数据初始化
        /// </summary>
        public void InitDatum()
        {
            // Repeats the constructor's defaults so a reused instance can be reset, which also
            // clears the chosen symbol.
            m_nInsertType = InsertType.eByPickPoint;

            m_symbol = null;

            m_dButtressWidth = 300;
            m_nEqualNum = 3;
            m_dOrderDist = 1000;
        }

        /// <summary>
        /// 单位换算
        /// </summary>
        /// <param name="mmToFeet"></param>
        public void ConvertUnit(bool mmToFeet)
        {
            // Only the two lengths change; the division count is unitless. No flag records the
            // current unit, so calls must alternate: two true calls in a row would convert twice.
            if (mmToFeet)
            {
                m_dButtressWidth = global::Assist.AssistFunc.mmToFeet(m_dButtressWidth);
                m_dOrderDist = global::Assist.AssistFunc.mmToFeet(m_dOrderDist);
            }
            else
            {
                m_dButtressWidth = global::Assist.AssistFunc.feetToMM(m_dButtressWidth);
                m_dOrderDist = global::Assist.AssistFunc.feetToMM(m_dOrderDist);
            }
        }
    }
}

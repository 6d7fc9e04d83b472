/*
 * Holds the data for batch-connecting parts to a duct or pipe. AutoConnectParameter records one
 * part's id and location, plus its placement: which side of the pipe it is on, its group along the
 * pipe, and its place within that group. EquipmentCoilDouble pairs two facing fan coils that share
 * a water pipe, with a position used to sort them. Callers fill in both types; they hold no logic.
 */
using Autodesk.Revit.DB;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 批量连接时一个构件（喷头等）相对于管道的参数
    /// </summary>
    public class AutoConnectParameter
    {
        public ElementId ElementId { get; set; }

        public LocationPoint LocationPoint { get; set; }

        /// <summary>
        /// 平面上从构件指向它在管道中心线上投影的向量
        /// </summary>
        public XYZ VectorToDuct { get; set; }

        /// <summary>
        /// 位置：1 在管道一侧，2 在管道端头以外，3 同一组的构件在管道两侧
        /// </summary>
        public int PositionFlag { get; set; }

        /// <summary>
        /// 组号：沿管道从起点排列，投影点相同的构件为一组，从 1 开始
        /// </summary>
        public int IndexOfDuct { get; set; }

        /// <summary>
        /// 组内序号，从 1 开始
        /// </summary>
        public int IndexOfElement { get; set; }
    }

    /// <summary>
    /// 成对的设备（风机盘管）：两台相对的设备共用一段水管，单台时第二台为 null
    /// </summary>
    public class EquipmentCoilDouble
    {
        /// <summary>
        /// Every value is fixed here, because the setters are private, so a pair cannot change
        /// after it is built.
        /// </summary>
        public EquipmentCoilDouble(FamilyInstance elemFirst, FamilyInstance elemSecond, bool isDouble, double position)
        {
            ElemFirst = elemFirst;
            ElemSecond = elemSecond;
            IsDouble = isDouble;
            Position = position;
        }

        public FamilyInstance ElemFirst { get; private set; }

        public FamilyInstance ElemSecond { get; private set; }

        public bool IsDouble { get; private set; }

        /// <summary>
        /// 到标准管起点的距离，设备按它排序
        /// </summary>
        public double Position { get; private set; }
    }
}

/*
 * Compares numbers with a fixed tolerance of 1e-9. IsEqual accepts differences below that
 * tolerance. LessThan needs the first value to be lower by more than the tolerance.
 * Lessthan_Or_Equal also accepts a value up to the tolerance above the second.
 */
using System;

namespace SystemDiagram.Utils
{
    /// <summary>
    /// 数值比较：在容差内比较两个长度（英尺）或比例。
    /// </summary>
    public class Geometry
    {
        private const double Epsilon = 1.0e-9;

        public static bool IsEqual(double value1, double value2)
        {
            return Math.Abs(value1 - value2) < Epsilon;
        }

        public static bool LessThan(double value1, double value2)
        {
            return value1 < value2 - Epsilon;
        }

        public static bool Lessthan_Or_Equal(double value1, double value2)
        {
            return value1 < value2 + Epsilon;
        }
    }
}

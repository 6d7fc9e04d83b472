namespace TableTools.Utilities
{
    /// <summary>
    /// 带容差的数值比较
    /// </summary>
    public class Geometry
    {
        private const double _epsDouble = 1.0e-9;

        public static bool IsEqual(double val1, double val2)
        {
            return !LessThan(val1, val2) && !LessThan(val2, val1);
        }

        public static bool LessThan(double val1, double val2)
        {
            return val1 - val2 < -_epsDouble;
        }

        public static bool Lessthan_Or_Equal(double val1, double val2)
        {
            return !LessThan(val2, val1);
        }

        public static bool Greaterthan_Or_Equal(double val1, double val2)
        {
            return !LessThan(val1, val2);
        }
    }
}

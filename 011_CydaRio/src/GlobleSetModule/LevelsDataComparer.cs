using System.Collections.Generic;

namespace CydaRio.GlobleSetModule
{
    /// <summary>
    /// 按标高排序: the highest level first, as the level lists show them.
    /// </summary>
    public class LevelsDataComparer : IComparer<LevelsDataSource>
    {
        public int Compare(LevelsDataSource x, LevelsDataSource y)
        {
            return y.Elevation.CompareTo(x.Elevation);
        }
    }
}

namespace CydaRio.GlobleSetModule
{
    /// <summary>
    /// 楼层数据: one row of the level lists, elevation and storey height in display units.
    /// </summary>
    public class LevelsDataSource
    {
        public int LevelIDValue { get; set; }

        public string Name { get; set; }

        public double Elevation { get; set; }

        /// <summary>
        /// 层高: the gap up to the level above.
        /// </summary>
        public double LevelHeight { get; set; }

        /// <summary>
        /// 标头类型名
        /// </summary>
        public string Type { get; set; }

        public bool IsEqual(LevelsDataSource other)
        {
            return other != null && LevelIDValue == other.LevelIDValue && Name == other.Name;
        }
    }
}

namespace Assist
{
    /// <summary>
    /// 数值扩展方法
    /// </summary>
    public static class DoubleExtension
    {
        public static bool IsEqual(this double value, double other)
        {
            // Uses GeoUtil's tolerance, so both spellings compare values alike.
            return GeoUtil.IsEqual(value, other);
        }
    }
}

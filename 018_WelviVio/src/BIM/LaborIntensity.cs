namespace WelviVio.BIM
{
	/// <summary>
	/// Labor Intensity 静坐 极轻劳动 轻度劳动 中度劳动 重度劳动
	/// </summary>
	public enum LaborIntensity
	{
		静坐,
		极轻劳动,
		轻度劳动,
		中度劳动,
		重度劳动
	}
}

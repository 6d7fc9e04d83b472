namespace WelviVio.BIM
{
	/// <summary>
	/// Add Sprinkler Diameter
	/// </summary>
	public enum AddSprinklerDiameter
	{
		YES,
		NO,
		Only1
	}
}
